/*
 * Runs the menu state machine. Start gathers every menu component from its own GameObject, opens
 * the menu recorded in GlobalVariables.lastMenu and sets up ads. After that, each MenuDestroyed
 * message from a menu's ChangeToNextMenu calls CreateMenu for the next menu. currentMenu is the
 * value every menu's guards compare against, so it decides which menu reacts to Escape and button
 * messages.
 */
using UnityEngine;

public class MenuSystem : MonoBehaviour 
{
	private MainMenu mainMenu;
	private HighscoreMenu highscoreMenu;
	private CreditsMenu creditsMenu;
	private StoreMenu storeMenu;
	private UpgradesMenu upgradesMenu;
	private AchievementMenu achievementMenu;
	private FBChallengeMenu fbChallengeMenu;
	private LevelSelectionMenu levelSelectionMenu;
	private LoadingMenu loadingMenu;
	private TutorialsMenu tutorialsMenu;
	
	public EMenu currentMenu;
	public EMenu nextMenu;
	
	private static MenuSystem s_Instance = null;
	/// <summary>
	/// Finds the scene's MenuSystem on first access and caches it; if there is none, it logs a
	/// message and returns null.
	/// </summary>
	public static MenuSystem instance
	{
		get
		{
			if(s_Instance == null)	
			{
				s_Instance = FindObjectOfType(typeof(MenuSystem)) as MenuSystem;
				if (s_Instance == null)
					Debug.Log("Could not locate an MenuSystem object. \n You have to have exactly one MenuSystem in the scene.");
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() 
	{
		// Drops the cached reference when the application quits.
		s_Instance = null;
	}
	
	void Start()
	{
		CP_Utility.StartPlayRivals();
		
		// Each menu is looked up on this same GameObject; a menu placed elsewhere leaves its field
		// null.
		mainMenu = gameObject.GetComponent<MainMenu>();		
		highscoreMenu = gameObject.GetComponent<HighscoreMenu>();
		creditsMenu = gameObject.GetComponent<CreditsMenu>();
		storeMenu = gameObject.GetComponent<StoreMenu>();
		upgradesMenu = gameObject.GetComponent<UpgradesMenu>();
		achievementMenu = gameObject.GetComponent<AchievementMenu>();
		fbChallengeMenu = gameObject.GetComponent<FBChallengeMenu>();
		levelSelectionMenu = gameObject.GetComponent<LevelSelectionMenu>();
		loadingMenu = gameObject.GetComponent<LoadingMenu>();
		tutorialsMenu = gameObject.GetComponent<TutorialsMenu>();
		
		CreateMenu(GlobalVariables.lastMenu);
		
		Screen.showCursor = true;
		
		// Update current variables
		UnityGUIManager.instance.SetGUIFadeTo(EFadeType.FadeToNormal);
		FadeManager.instance.FadeTo(EFadeType.FadeToNormal, 0.0f);
		
		AdsManager.instance.InitialiseAds();
		
		
		// The flag is set before the shortcut request, so the request happens once per saved
		// profile.
		if(!PlayerProfile.ShortCutCreated)
		{
			PlayerProfile.ShortCutCreated = true;
			NorlaNo.PlayRivals.CreateShortcut("Candy Pop");
		}	
		
		if (GlobalVariables.bAdUnionOn)
		{			
			Debug.Log(		("Trying to show banner ads"));
			AdunionIns.Instance.ShowBannerAdCs (2);
			AdsManager.instance.ShowAds("gamestart");
		}
		else
		{
			AdsManager.instance.ShowAds("Menu");
			
			// Caches a Menu interstitial when none is ready; LoadingMenu.Initialise checks this
			// before showing one.
			if(!AdsManager.instance.HasCacheInterstitial("Menu"))
			{
				AdsManager.instance.CacheInterstitial("Menu");
			}
		}
	}
	
	public void CreateMenu(EMenu type)
	{
		// A type without a case initialises nothing, but currentMenu is still set below.
		switch(type)
		{
		case EMenu.MainMenu:
			mainMenu.Initialise();		
			break;
		case EMenu.HighscoreMenu:
			highscoreMenu.Initialise();		
			break;
		case EMenu.CreditsMenu:
			creditsMenu.Initialise();		
			break;
		case EMenu.StoreMenu:
			storeMenu.Initialise();
			break;
		case EMenu.UpgradesMenu:
			upgradesMenu.Initialise();
			break;
		case EMenu.AchievementMenu:
			achievementMenu.Initialise();
			break;
		case EMenu.FBChallengeMenu:
			fbChallengeMenu.Initialise();
			break;
		case EMenu.LevelSelectionMenu:
			levelSelectionMenu.Initialise();
			break;
		case EMenu.LoadingMenu:
			loadingMenu.Initialise();
			break;
		case EMenu.TutorialsMenu:
			tutorialsMenu.Initialise();
			break;
		}		
		
		DailyRewardsBox.instance.CheckRewards();
		
		// Assigned after Initialise, so during Initialise currentMenu still names the previous
		// menu.
		currentMenu = type;
	}
	
	void OnEnable()
	{
		Messenger<EMenu>.AddListener("MenuDestroyed", new Callback<EMenu>(OnMenuDestroyed));
	}
	
	void OnDisable()
	{
		Messenger<EMenu>.RemoveListener("MenuDestroyed", new Callback<EMenu>(OnMenuDestroyed));
	}
	
	public void OnMenuDestroyed(EMenu type)
	{
		CreateMenu(type);
	}
}
