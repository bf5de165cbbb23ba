/*
 * Shows the credits panel with a top layer and a back button, and closes back to the main menu.
 * Initialise builds three quads with bActive false, and a "ButtonInitialised" broadcast then arms
 * Escape and onBack. Destroy starts exit transitions on all three quads. The first
 * "ButtonDestroyed" broadcast that passes the guard calls Delete and passes nextMenu to
 * ChangeToNextMenu. Every handler checks MenuSystem's currentMenu because these broadcasts reach
 * all listening menus.
 */
using UnityEngine;

public class CreditsMenu : Menu
{

    #region Private Member Variables
    private QuadButton btnBack;
    private QuadBase CreditsBox;
    private QuadBase Quad_TopLayer;
    #endregion

    #region Public Functions
    /// <summary>
    /// Layers: the top layer shifts from y 0.03 to y -0.03 at z -10, and the credits box moves from
    /// y 1.5 to y 0.5 at z -11. The back button sits at z -12, and each uses
    /// GlobalVariables.transitionTime.
    /// </summary>
    public override void Initialise()
    {
        // Escape and onBack do nothing until ButtonInitialised sets bActive, so input is ignored
        // during the entry transitions.
        bActive = false;
        // The offset is subtracted from the back button's (0, 1) anchor below, so its placement
        // follows Utility.GetOffsetPos.
        Vector3 offsetPos = Utility.GetOffsetPos();

        //Create background
        Quad_TopLayer = UIManager.instance.CreateBaseObject(TransitionType.Movement,
                                                                 MenuResources.Quad_TopLayer,
                                                                 new Vector3(-0.26f, 0.03f, -10),
                                                                 new Vector3(-0.26f, -0.03f, -10),
                                                                 iTween.EaseType.easeOutQuart,
                                                                 GlobalVariables.transitionTime,
                                                                 0);

        //Create texture
        CreditsBox = UIManager.instance.CreateBaseObject(TransitionType.Movement,
                                                                 MenuResources.CreditsBox,
                                                                 new Vector3(0.5f, 1.5f, -11),
                                                                 new Vector3(0.5f, 0.5f, -11),
                                                                 iTween.EaseType.easeOutQuart,
                                                                 GlobalVariables.transitionTime,
                                                                 0);

        //Create buttons
        btnBack = UIManager.instance.CreateScaleButton(
                                             base.gameObject,
                                            TransitionType.Scale,
                                            MenuResources.btnBack,
                                            new Vector3(0.0f, 1.0f, -12) - offsetPos,
                                            0.0f, 0.75f,
                                            string.Empty,
                                            iTween.EaseType.spring,
                                            GlobalVariables.transitionTime,
                                            0);

        btnBack.ActivateIcon(IconType.Icon_Back);
        // The "onBack" string is the name of the public onBack method of this class.
        btnBack.AddEventListener("onBack");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && bActive && MenuSystem.instance.currentMenu == EMenu.CreditsMenu)
        {
            Destroy();
            // nextMenu is read only when a ButtonDestroyed broadcast is handled, not inside
            // Destroy, so setting it after the call is enough.
            nextMenu = EMenu.MainMenu;
        }

    }

    public override void Destroy()
    {
        if (bActive && MenuSystem.instance.currentMenu == EMenu.CreditsMenu)
        {
            // All three eases switch to easeInQuart before any Destroy call, so every exit
            // transition uses the same easing instead of the entry easing.
            Quad_TopLayer.EaseType = iTween.EaseType.easeInQuart;
            CreditsBox.EaseType = iTween.EaseType.easeInQuart;
            btnBack.EaseType = iTween.EaseType.easeInQuart;

            Quad_TopLayer.Destroy();
            CreditsBox.Destroy();
            btnBack.Destroy();

        }
    }

    public override void Delete()
    {
        // bActive is cleared before the objects go, so later ButtonDestroyed broadcasts fail the
        // guard in OnButtonDestroyed and Delete is not repeated.
        bActive = false;
        GameObject.Destroy(Quad_TopLayer.gameObject);
        GameObject.Destroy(CreditsBox.gameObject);
        GameObject.Destroy(btnBack.gameObject);
    }


    public void onBack()
    {
        Destroy();
        nextMenu = EMenu.MainMenu;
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
        // A new Callback for the same method and instance compares equal as a delegate to the one
        // added in OnEnable, so it matches that listener.
        Messenger<bool>.RemoveListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
        Messenger<bool>.RemoveListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
    }

    public void OnButtonDestroyed(bool changed)
    {
        if (MenuSystem.instance.currentMenu == EMenu.CreditsMenu && bActive)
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
