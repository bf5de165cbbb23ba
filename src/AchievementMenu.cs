/*
 * Shows the achievements panel and runs its close sequence. Initialise clears bActive and moves
 * AchievementsBox in, and a "ButtonInitialised" broadcast later sets bActive, which arms Escape
 * and onBack. Closing takes two steps: Destroy starts the exit transitions, then a
 * "ButtonDestroyed" broadcast calls Delete to remove the objects and passes nextMenu to
 * ChangeToNextMenu. Each handler first checks that this menu is MenuSystem's current one, because
 * the broadcasts reach every listening menu.
 */
using UnityEngine;

public class AchievementMenu : Menu
{
    private QuadButton btnBack;

    private QuadBase AchievementsBox;
    private QuadBase Back_ButtonSmall;

    public override void Initialise()
    {
        // Input stays off until a ButtonInitialised broadcast sets bActive. The box below moves
        // from y -0.5 to y 0.5 at a fixed z of -3.
        bActive = false;
        
        //Create texture
        AchievementsBox = UIManager.instance.CreateBaseObject( TransitionType.Movement,
                                                                 MenuResources.AchievementsBox,
                                                                 new Vector3(0.5f, -0.5f, -3),
                                                                 new Vector3(0.5f, 0.5f, -3),
                                                                 iTween.EaseType.easeInBounce,
                                                                 GlobalVariables.transitionTime,
                                                                 0);


    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && bActive && MenuSystem.instance.currentMenu == EMenu.AchievementMenu)
        {
            Destroy();
            nextMenu = EMenu.MainMenu;
        }

    }

    public override void Destroy()
    {
        if (bActive && MenuSystem.instance.currentMenu == EMenu.AchievementMenu)
        {
            // The ease is switched before Destroy, so the exit uses easeInQuart rather than the
            // entry's easeInBounce.
            AchievementsBox.EaseType = iTween.EaseType.easeInQuart;
            // Initialise creates no back button here, so btnBack can be null and is then skipped.
            if (btnBack != null)
            {
                btnBack.EaseType = iTween.EaseType.easeInQuart;
                btnBack.Destroy();
            }
            AchievementsBox.Destroy();
        }
    }

    public override void Delete()
    {
        // Clearing bActive first makes later ButtonDestroyed broadcasts fail the guard in
        // OnButtonDestroyed, so deletion is not repeated.
        bActive = false;
        GameObject.Destroy(AchievementsBox.gameObject);
        if (btnBack != null)
        {
            GameObject.Destroy(btnBack.gameObject);
        }
    }

    public void onBack()
    {
      
        Destroy();
        nextMenu = EMenu.MainMenu;
        
    }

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
        if (MenuSystem.instance.currentMenu == EMenu.AchievementMenu && bActive)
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
}
