/*
 * Owns the in-game menu flow. It finds the main and summary menu components on its own GameObject,
 * builds whichever one is requested and records it as currentMenu, which the menus' guards check.
 * Each menu ends by sending "MenuDestroyed" with its nextMenu, and OnMenuDestroyed answers by
 * calling CreateMenu with it, chaining one screen into the next. Start also fades in from black,
 * sets up ads and starts PlayRivals.
 */
using UnityEngine;

public class InGameMenuSystem : MonoBehaviour
{
    #region Private Member Variables
    private InGameMainMenu mainMenu;
    private InGameSummaryMenu summaryMenu;
    #endregion

    #region Public Member Variables
    public EMenu currentMenu;
    public EMenu nextMenu;
    #endregion

    #region Singleton Instance
    static InGameMenuSystem s_Instance = null;
    public static InGameMenuSystem instance
    {
        get
        {
            if (s_Instance == null)
            {
                // The lookup runs only while nothing is cached. With no instance in the scene, it
                // logs and returns null.
                s_Instance = FindObjectOfType(typeof(InGameMenuSystem)) as InGameMenuSystem;
                if (s_Instance == null)
                    Debug.Log("Could not locate an InGameMenuSystem object. \n You have to have exactly one InGameMenuSystem in the scene.");
            }

            return s_Instance;
        }
    }
    #endregion

    #region Unity Functions
    void Start()
    {
        //Get components
        mainMenu = this.gameObject.GetComponent<InGameMainMenu>();
        // Both menus must sit on this same GameObject, or these fields stay null.
        summaryMenu = this.gameObject.GetComponent<InGameSummaryMenu>();

        //Show mouse
        Screen.showCursor = true;

        //Fade from black
        FadeManager.instance.FadeTo(EFadeType.FadeToNormal, 1);

        AdsManager.instance.InitialiseAds();

        // With AdUnion on, the banner is closed. Otherwise the "Game" interstitial is cached here
        // for onRestart in InGameMainMenu to check.
        if (GlobalVariables.bAdUnionOn)
        {
            Debug.Log("Not showing banner ads in game");
            AdunionIns.Instance.CloseBannerAdCs();
        }
        else if (!AdsManager.instance.HasCacheInterstitial("Game"))
        {
            AdsManager.instance.CacheInterstitial("Game");
        }

        CP_Utility.StartPlayRivals();
    }
    #endregion

    #region Public Functions
    public void CreateMenu(EMenu type)
    {
        switch (type)
        {
            case EMenu.MainMenu:
                mainMenu.Initialise();
                break;

            case EMenu.SummaryMenu:
                summaryMenu.Initialise();
                break;
        }
        // currentMenu is set after Initialise and for any value, so a type with no case, such as
        // None, builds nothing but still becomes current.
        currentMenu = type;
    }
    #endregion

    #region Private Functions
    private void OnEnable()
    {
        Messenger<EMenu>.AddListener("MenuDestroyed", new Callback<EMenu>(OnMenuDestroyed));
    }

    private void OnDisable()
    {
        Messenger<EMenu>.RemoveListener("MenuDestroyed", new Callback<EMenu>(OnMenuDestroyed));
    }

    public void OnMenuDestroyed(EMenu type)
    {
        CreateMenu(type);
    }
    #endregion
}
