/*
 * Shows the challenge panel with a back button and a logout button, and both return to the main
 * menu. Initialise moves the box in and creates the buttons with bActive false, and a
 * "ButtonInitialised" broadcast arms Escape and the button handlers. Destroy starts the exit of
 * all three quads. The first guarded "ButtonDestroyed" broadcast then calls Delete and
 * ChangeToNextMenu(nextMenu). onLogout first calls PlayRivals.LogoutFacebook, then follows the
 * same close path as onBack.
 */
using UnityEngine;
using NorlaNo;

public class FBChallengeMenu : Menu
{
    #region Private Member Variables
    private QuadButton btnBack;
    private QuadButton btnLogout;

    private QuadBase ChallengeBox;
    private string dailyScore = "daily_score";
    private string weeklyScore = "weekly_score";
    private string authorisedID = string.Empty;
    #endregion

    #region Public Functions
    public override void Initialise()
    {
        // The box enters sideways, from x 1.4 to x 0.5 at z -3, with easeOutQuart.
        bActive = false;
        
        //Create texture
        ChallengeBox = UIManager.instance.CreateBaseObject(TransitionType.Movement,
                                                                 MenuResources.ChallengeBox,
                                                                 new Vector3(1.4f, 0.5f, -3),
                                                                 new Vector3(0.5f, 0.5f, -3),
                                                                 iTween.EaseType.easeOutQuart,
                                                                 GlobalVariables.transitionTime,
                                                                 0);

        // Only the back button is shifted by this offset from its (0, 1) anchor. The logout button
        // uses the fixed position (0.5, 0.9).
        Vector3 offsetPos = Utility.GetOffsetPos();

        //Create buttons
        btnBack = UIManager.instance.CreateScaleButton(base.gameObject, TransitionType.Scale, MenuResources.btnBack,
                                                       new Vector3(0.0f, 1.0f, -12) - offsetPos, 0.0f, 0.75f, string.Empty,
                                                       iTween.EaseType.spring, GlobalVariables.transitionTime, 0);
        btnBack.ActivateIcon(IconType.Icon_Back);
        btnBack.AddEventListener("onBack");

        // The logout label comes from the localisation key "ID_Logout", and its 1.3 size value is
        // larger than the back button's 0.75.
        btnLogout = UIManager.instance.CreateScaleButton(base.gameObject, TransitionType.Scale, MenuResources.btnFBMain,
                                                         new Vector3(0.5f, 0.9f, -12), 0.0f, 1.3f, Localisation.instance.GetText("ID_Logout"),
                                                         iTween.EaseType.spring, GlobalVariables.transitionTime, 0);
        btnLogout.AddEventListener("onLogout");
    }
    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && bActive && MenuSystem.instance.currentMenu == EMenu.FBChallengeMenu)
        {
            // Only the Escape path hides the busy indicator before closing. onBack and onLogout
            // leave it as it is.
            BusyIndicatorBox.instance.Hide();
            Destroy();
            nextMenu = EMenu.MainMenu;
        }
        
    }
    
    public override void Destroy()
    {
        if (bActive && MenuSystem.instance.currentMenu == EMenu.FBChallengeMenu)
        {
            // Eases switch to easeInQuart before the Destroy calls, so the exits use it instead of
            // the entry easing.
            btnBack.EaseType = iTween.EaseType.easeInQuart;
            btnLogout.EaseType = iTween.EaseType.easeInQuart;
            ChallengeBox.EaseType = iTween.EaseType.easeInQuart;
            
            ChallengeBox.Destroy();
            btnBack.Destroy();
            btnLogout.Destroy();
            
        }
    }
    
    public override void Delete()
    {
        // Clearing bActive makes later ButtonDestroyed broadcasts fail the guard, so the three
        // GameObjects are destroyed once.
        bActive = false;
        GameObject.Destroy(ChallengeBox.gameObject);
        GameObject.Destroy(btnBack.gameObject);
        GameObject.Destroy(btnLogout.gameObject);
        
    }
    #endregion
    
    #region Implementations
    private void OnEnable()
    {
        Messenger<bool>.AddListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
        Messenger<bool>.AddListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
    }
    
    private void OnDisable()
    {
        Messenger<bool>.RemoveListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
        Messenger<bool>.RemoveListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
    }
    
    public void OnButtonDestroyed(bool changed)
    {
        // The currentMenu check matters because every menu listening for ButtonDestroyed receives
        // the broadcast.
        if (bActive && MenuSystem.instance.currentMenu == EMenu.FBChallengeMenu)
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
    
    #region OnClicked
    public void onBack()
    {
        Destroy();
        nextMenu = EMenu.MainMenu;
    }
    
    public void onLogout()
    {
        // Destroy and the main-menu choice follow straight after the logout call, with no check of
        // its outcome.
        PlayRivals.LogoutFacebook();
        Destroy();
        nextMenu = EMenu.MainMenu;
    }
    #endregion
}
