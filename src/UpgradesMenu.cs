/*
 * Shows the upgrades screen: a panel slides in sideways and a back button scales in, using the
 * shared enter and exit cycle. Escape and the back button start the outro with MainMenu queued. A
 * NotEnoughCoins broadcast while this screen is active starts the same outro but queues StoreMenu,
 * so the exit ends in the store.
 */
using UnityEngine;

public class UpgradesMenu : Menu
{
    private QuadButton backButton;
    
    private QuadBase UpgradesBox;
    private QuadBase Back_ButtonSmall;

    public UpgradesMenu()
    {

    }

    public override void Initialise()
    {
        bActive = false;

        // The two positions differ only in x (1.4 and 0.5), so this panel moves horizontally,
        // while the store panel moves vertically.
        UpgradesBox=UIManager.instance.CreateBaseObject(TransitionType.Movement, MenuResources.UpgradesBox,
                                    new Vector3(1.4f, 0.5f, -3.0f),
                                    new Vector3(0.5f, 0.5f, -3.0f),
                                    iTween.EaseType.easeOutQuart,
                                    GlobalVariables.transitionTime,
                                    0.0f);

        Vector3 offset=Utility.GetOffsetPos();

        backButton = UIManager.instance.CreateScaleButton(this.gameObject, TransitionType.Scale, MenuResources.btnBack,
                                    new Vector3(0.0f, 1.0f, -12.0f)-offset,
                                    0.0f,
                                    0.75f,
                                    string.Empty,
                                    iTween.EaseType.spring, GlobalVariables.transitionTime, 0.0f);
        backButton.ActivateIcon(IconType.Icon_Back);
        backButton.AddEventListener("onBack");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && bActive && MenuSystem.instance.currentMenu == EMenu.UpgradesMenu)
        {
            Destroy();
            nextMenu = EMenu.MainMenu;
        }
    }

    // Start the process of unloading to another menu
    // Note: We cannot destroy the menu automatically because iTween needs to finish the outro motion
    public override void Destroy()
    {
        // The guard makes Escape, the back button and NotEnoughCoins do nothing until a
        // ButtonInitialised message has set bActive.
        if (bActive && MenuSystem.instance.currentMenu == EMenu.UpgradesMenu)
        {
            UpgradesBox.EaseType = iTween.EaseType.easeInQuart;
            backButton.EaseType = iTween.EaseType.easeInQuart;

            UpgradesBox.Destroy();
            backButton.Destroy();
        }
    }

    // Unload this menu
    public override void Delete()
    {
        bActive = false;
        
        // Nothing creates the small button's backing, so it may not exist.
        if (Back_ButtonSmall != null)
        {
            Destroy(Back_ButtonSmall.gameObject);
        }
        
        Destroy(UpgradesBox.gameObject);
        Destroy(backButton.gameObject);
    }

    public void onBack()
    {
        Destroy();
        nextMenu = EMenu.MainMenu;
    }

    void OnEnable()
    {
        Messenger<bool>.AddListener("ButtonDestroyed", OnButtonDestroyed);
        Messenger<bool>.AddListener("ButtonInitialised", OnButtonInitialised);
        // All three subscriptions are undone in OnDisable with the same handler methods.
        Messenger<bool>.AddListener("NotEnoughCoins", OnNotEnoughCoins);
    }

    void OnDisable()
    {
        Messenger<bool>.RemoveListener("ButtonDestroyed", OnButtonDestroyed);
        Messenger<bool>.RemoveListener("ButtonInitialised", OnButtonInitialised);
        Messenger<bool>.RemoveListener("NotEnoughCoins", OnNotEnoughCoins);
    }

    // Intermediate between Menu Destruction and Loading
    public void OnButtonDestroyed(bool changed)
    {
        // Because Delete clears bActive first, the teardown and menu switch run once per exit.
        if (MenuSystem.instance.currentMenu == EMenu.UpgradesMenu && bActive)
        {
            Delete();
            ChangeToNextMenu(nextMenu);
        }
    }

    public void OnButtonInitialised(bool changed)
    {
        bActive = true;
    }

    private void OnNotEnoughCoins(bool value)
    {
        // The bool payload is ignored. The same guards as Escape apply, and nextMenu becomes
        // StoreMenu, so OnButtonDestroyed switches there when the outro's ButtonDestroyed message
        // arrives.
        if (MenuSystem.instance.currentMenu == EMenu.UpgradesMenu && bActive)
        {
            Destroy();
            nextMenu = EMenu.StoreMenu;
        }
    }
}
