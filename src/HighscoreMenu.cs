/*
 * Drives the high-score screen: closing to the main menu, sharing a screenshot with a result
 * message, and clearing saved data after a confirm box. Initialise only clears bActive. A
 * "ButtonInitialised" broadcast sets it, after which Escape and onBack call Destroy to start the
 * exit of the four quads held in fields. The first guarded "ButtonDestroyed" broadcast then calls
 * Delete and ChangeToNextMenu(nextMenu). onReset opens a message box prefab, and a
 * "MessageBoxOKClicked" broadcast clears the player's saved data while this menu is active and
 * current.
 */
using UnityEngine;

public class HighscoreMenu : Menu
{
    #region Private Member Variables

    private QuadButton backButton;
    private QuadButton btnFacebookShare;
    private QuadBase HighScore;
    private QuadBase Back_ButtonSmall;
    #endregion

    public override void Initialise()
    {
        bActive = false;
    }
    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && bActive && MenuSystem.instance.currentMenu == EMenu.HighscoreMenu)
        {
            Destroy();
            nextMenu = EMenu.MainMenu;
        }
        
    }
    
    public override void Destroy()
    {
        if (bActive && MenuSystem.instance.currentMenu == EMenu.HighscoreMenu)
        {
            // Eases switch to easeInQuart before the Destroy calls, so all four exits share it.
            Back_ButtonSmall.EaseType = iTween.EaseType.easeInQuart;
            HighScore.EaseType = iTween.EaseType.easeInQuart;
            backButton.EaseType = iTween.EaseType.easeInQuart;
            btnFacebookShare.EaseType = iTween.EaseType.easeInQuart;

            Back_ButtonSmall.Destroy();
            HighScore.Destroy();
            backButton.Destroy();
            btnFacebookShare.Destroy();

        }
    }
    
    public override void Delete()
    {
        // bActive is cleared first, so repeated ButtonDestroyed broadcasts fail the guard and the
        // objects are destroyed once.
        bActive = false;
        GameObject.Destroy(Back_ButtonSmall.gameObject);
        GameObject.Destroy(HighScore.gameObject);
        GameObject.Destroy(backButton.gameObject);
        GameObject.Destroy(btnFacebookShare.gameObject);

    }
    
    public void onBack()
    {
        Destroy();
        nextMenu = EMenu.MainMenu;
    }

    private void onFacebookShare()
    {
        // The "me" target and the fixed message go straight to PR_Utility, and
        // callBackUploadScreenshot is handed over to receive the WWW result.
        PR_Utility.instance.ShareScreenshotOnWall("me", "This is the score that I just received from NgaTatPyarr Game. Can you beat my score?", callBackUploadScreenshot);
    }

    private int callBackUploadScreenshot(WWW www)
    {
        BusyIndicatorBox.instance.Hide();
        if (www.error == null)
        {
            MessageBox.Create(this.gameObject, Localisation.instance.GetText(MenuResources.Text_Successful),
                Localisation.instance.GetText(MenuResources.Text_MessageShareSuccessful),
                MessageBoxType.OK_CANCEL, 2.0f);
        }
        else
        {
            MessageBox.Create(this.gameObject, Localisation.instance.GetText(MenuResources.Text_Error),
                Localisation.instance.GetText(MenuResources.Text_MessageShareError),
                MessageBoxType.OK_CANCEL, 2.0f);
        }
        // The returned 0 is a constant and carries no status.
        return 0;
    }

    #region OnClicked
    public void onReset()
    {
        // Nothing is cleared here. Clearing happens only in OnMessageBoxOKClicked.
        GameObject.Instantiate(MenuResources.MessageBoxWithButtons);
    }
    #endregion

    #region Implementations
    private void OnEnable()
    {
        Messenger<bool>.AddListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
        Messenger<bool>.AddListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
        Messenger<bool>.AddListener("MessageBoxOKClicked", new Callback<bool>(OnMessageBoxOKClicked));
    }

    private void OnDisable()
    {
        Messenger<bool>.RemoveListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
        Messenger<bool>.RemoveListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
        Messenger<bool>.RemoveListener("MessageBoxOKClicked", new Callback<bool>(OnMessageBoxOKClicked));
    }

    public void OnButtonDestroyed(bool changed)
    {
        if (MenuSystem.instance.currentMenu == EMenu.HighscoreMenu && bActive)
        {
            Delete();
            base.ChangeToNextMenu(nextMenu);
        }
    }
    #endregion
    
    public void OnButtonInitialised(bool changed)
    {
        bActive = true;
    }

    public void OnMessageBoxOKClicked(bool changed)
    {
        // Without this guard, an OK broadcast meant for another screen would wipe the saved data.
        if (bActive && MenuSystem.instance.currentMenu == EMenu.HighscoreMenu)
        {
            PlayerProfile.ClearSavedData();
        }
    }
}
