/*
 * Shows the tutorials screen with the same enter and exit cycle as the other menus, here over
 * three objects. A top-layer quad and the tutorials panel move into place, and a back button
 * scales in. Escape or the back button eases all three out through Destroy with MainMenu queued.
 * The ButtonDestroyed message then triggers Delete and the menu switch.
 */
using UnityEngine;

public class TutorialsMenu : Menu
{
    private QuadButton btnBack;
   
    private QuadBase TutorialsBox;
    private QuadBase Quad_TopLayer;
    
    public TutorialsMenu()
    {

    }

    public override void Initialise()
    {
        bActive = false;

        Vector3 offset = Utility.GetOffsetPos();

        // The z values step from -10 for this top layer to -11 for the panel and -12 for the
        // button, giving each object its own depth. The top layer's two positions differ only in
        // y, by 0.06.
        Quad_TopLayer = UIManager.instance.CreateBaseObject(TransitionType.Movement, MenuResources.Quad_TopLayer,
                                                            new Vector3(-0.26f, 0.03f, -10.0f),
                                                            new Vector3(-0.26f, -0.03f, -10.0f),
                                                            iTween.EaseType.easeOutQuart,
                                                            GlobalVariables.transitionTime,
                                                            0.0f);

        TutorialsBox = UIManager.instance.CreateBaseObject(TransitionType.Movement, MenuResources.TutorialsBox,
                                    new Vector3(0.5f, -0.6f, -11.0f),
                                    new Vector3(0.5f, 0.5f, -11.0f),
                                    iTween.EaseType.easeInBounce,
                                    GlobalVariables.transitionTime,
                                    0.0f);

        // The store and upgrades screens pass 0.75 after the 0.0 argument; this back button is
        // given 1.0.
        btnBack = UIManager.instance.CreateScaleButton(this.gameObject, TransitionType.Scale, MenuResources.btnBack,
                                    new Vector3(0.0f, 1.0f, -12.0f) - offset,
                                    0.0f,
                                    1.0f,
                                    string.Empty,
                                    iTween.EaseType.spring, GlobalVariables.transitionTime, 0.0f);
        btnBack.ActivateIcon(IconType.Icon_Back);
        btnBack.AddEventListener("onBack");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && bActive && MenuSystem.instance.currentMenu == EMenu.TutorialsMenu)
        {
            Destroy();
            nextMenu = EMenu.MainMenu;
        }
    }

    // Start the process of unloading to another menu
    // Note: We cannot destroy the menu automatically because iTween needs to finish the outro motion
    public override void Destroy()
    {
        if (bActive && MenuSystem.instance.currentMenu == EMenu.TutorialsMenu)
        {
            // Each object's ease type is set before its Destroy call, so all three leave with
            // easeInQuart rather than the ease used to bring them in.
            Quad_TopLayer.EaseType = iTween.EaseType.easeInQuart;
            TutorialsBox.EaseType = iTween.EaseType.easeInQuart;
            btnBack.EaseType = iTween.EaseType.easeInQuart;


            Quad_TopLayer.Destroy();
            TutorialsBox.Destroy();
            btnBack.Destroy();
        }
    }

    // Unload this menu
    public override void Delete()
    {
        bActive = false;

        // Delete must remove every object that Initialise created. Adding an object to this screen
        // means adding it to Initialise, Destroy and Delete.
        Destroy(Quad_TopLayer.gameObject);
        Destroy(TutorialsBox.gameObject);
        Destroy(btnBack.gameObject);
        
    }

    public void onBack()
    {
        Destroy();
        nextMenu = EMenu.MainMenu;
    }

    void OnEnable()
    {
        // Subscribing here and removing the same handlers in OnDisable keeps a disabled menu from
        // reacting to these global broadcasts.
        Messenger<bool>.AddListener("ButtonDestroyed", OnButtonDestroyed);
        Messenger<bool>.AddListener("ButtonInitialised", OnButtonInitialised);
    }

    void OnDisable()
    {
        Messenger<bool>.RemoveListener("ButtonDestroyed", OnButtonDestroyed);
        Messenger<bool>.RemoveListener("ButtonInitialised", OnButtonInitialised);
    }

    // Intermediate between Menu Destruction and Loading
    public void OnButtonDestroyed(bool changed)
    {
        // Delete clears bActive before ChangeToNextMenu runs, so a repeated ButtonDestroyed
        // message finds it false and does nothing.
        if (MenuSystem.instance.currentMenu == EMenu.TutorialsMenu && bActive)
        {
            Delete();
            ChangeToNextMenu(nextMenu);
        }
    }

    public void OnButtonInitialised(bool changed)
    {
        // This runs for any ButtonInitialised broadcast without a currentMenu test, and the bool
        // argument is unused.
        bActive = true;
    }
}
