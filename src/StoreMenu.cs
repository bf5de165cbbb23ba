/*
 * Runs the store screen's enter and exit cycle. Initialise builds a store panel that moves in and
 * a back button that scales in, and the screen counts as active only once a ButtonInitialised
 * message arrives. The back button or Escape starts the outro through Destroy and queues MainMenu.
 * When a ButtonDestroyed message follows, OnButtonDestroyed deletes the objects and switches to
 * the queued menu.
 */
using UnityEngine;

public class StoreMenu : Menu
{
    private QuadButton btnBack;
    private QuadBase StoreBox;
    private QuadBase Back_Store;

    public StoreMenu()
    {

    }

    public override void Initialise()
    {
        // Escape, onBack and Destroy have no effect until a ButtonInitialised message sets this
        // back to true.
        bActive = false;

        StoreBox = UIManager.instance.CreateBaseObject(TransitionType.Movement, MenuResources.StoreBox,
                                    new Vector3(0.5f, -0.5f, -3.0f),
                                    new Vector3(0.5f, 0.5f, -3.0f),
                                    iTween.EaseType.easeInBounce,
                                    GlobalVariables.transitionTime,
                                    0.0f);
        
        // Subtracting this offset moves the button from (0, 1) by the opposite of whatever vector
        // GetOffsetPos returns.
        Vector3 offset=Utility.GetOffsetPos();

        btnBack = UIManager.instance.CreateScaleButton(this.gameObject, TransitionType.Scale, MenuResources.btnBack,
                                    new Vector3(0.0f, 1.0f, -12.0f)-offset,
                                    0.0f,
                                    0.75f,
                                    string.Empty,
                                    iTween.EaseType.spring, GlobalVariables.transitionTime, 0.0f);
        btnBack.ActivateIcon(IconType.Icon_Back);
        btnBack.AddEventListener("onBack");
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) && bActive && MenuSystem.instance.currentMenu == EMenu.StoreMenu)
        {
            Destroy();
            // nextMenu must hold the target before ButtonDestroyed is handled, because
            // OnButtonDestroyed passes it to ChangeToNextMenu.
            nextMenu = EMenu.MainMenu;
        }
    }

    // Start the process of unloading to another menu
    // Note: We cannot destroy the menu automatically because iTween needs to finish the outro motion
    public override void Destroy()
    {
        if (bActive && MenuSystem.instance.currentMenu == EMenu.StoreMenu)
        {
            StoreBox.EaseType = iTween.EaseType.easeInQuart;
            btnBack.EaseType = iTween.EaseType.easeInQuart;

            StoreBox.Destroy();
            btnBack.Destroy();
        }
    }

    // Unload this menu
    public override void Delete()
    {
        bActive = false;

        Destroy(StoreBox.gameObject);
        Destroy(btnBack.gameObject);
    }

    /// <summary>
    /// Its name matches the string given to AddEventListener in Initialise.
    /// </summary>
    public void onBack()
    {
        Destroy();
        nextMenu = EMenu.MainMenu;
    }

    void OnEnable()
    {
        Messenger<bool>.AddListener("ButtonDestroyed", OnButtonDestroyed);
        Messenger<bool>.AddListener("ButtonInitialised",OnButtonInitialised);
    }

    void OnDisable()
    {
        Messenger<bool>.RemoveListener("ButtonDestroyed", OnButtonDestroyed);
        Messenger<bool>.RemoveListener("ButtonInitialised", OnButtonInitialised);
    }

    // Intermediate between Menu Destruction and Loading
    public void OnButtonDestroyed(bool changed)
    {
        // The currentMenu test makes this instance ignore the broadcast while another menu is
        // current. Delete clears bActive, so a later ButtonDestroyed message fails this test
        // unless bActive has been set again.
        if (MenuSystem.instance.currentMenu == EMenu.StoreMenu && bActive)
        {
            Delete();
            ChangeToNextMenu(nextMenu);
        }
    }

    public void OnButtonInitialised(bool changed)
    {
        bActive = true;
    }
}
