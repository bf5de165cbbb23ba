using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// The menu scene. Start runs in creation order: the managers and boxes come first (UIManager
		/// adds the UnityGUIManager in its Start), the MenuSystem last, since its Start builds the
		/// first menu with all of them.
		/// </summary>
		static void Menu_Main()
		{
			CreateCamera();
			Create<MenuResources>("MenuResources");
			Create<GameResources>("GameResources");
			MenuLocalisation();

			// MenuSystem's Start makes the PlayRivals SDK object (CP_Utility.StartPlayRivals); the
			// "more games" box talks to the campaign server through this one.
			Create<PelteRia_Connector>("PelteRia_Connector");
			Create<UIManager>("UIManager");
			Create<FadeManager>("FadeManager");
			Create<SoundManager>("SoundManager");
			Create<AdsManager>("AdsManager");
			Create<StoreKitManager>("StoreKitManager");
			Create<QuadUI>("QuadUI");	// INPUT

			Spawn("Scenes/PlayerInfoBox", "PlayerInfoBox");
			Spawn("Scenes/DailyRewardsBox", "DailyRewardsBox");
			Spawn("Scenes/BusyIndicatorBox", "BusyIndicatorBox");
			Spawn("Scenes/AchievementUtility", "AchievementUtility");
			Create<AchievementsManager>("AchievementsManager");
			// The level strip zooms by hanging itself under this point.
			new GameObject("ZoomStartPoint");

			GameObject menu = new GameObject("MenuSystem");
			menu.AddComponent<MainMenu>();
			menu.AddComponent<HighscoreMenu>();
			menu.AddComponent<CreditsMenu>();
			menu.AddComponent<StoreMenu>();
			menu.AddComponent<UpgradesMenu>();
			menu.AddComponent<AchievementMenu>();
			menu.AddComponent<FBChallengeMenu>();
			menu.AddComponent<LevelSelectionMenu>();
			menu.AddComponent<LoadingMenu>();
			menu.AddComponent<TutorialsMenu>();
			menu.AddComponent<MenuSystem>();
		}

		/// <summary>Localisation reads its tables in Awake, so they are set while its object is inactive.</summary>
		public static Localisation MenuLocalisation()
		{
			GameObject obj = new GameObject("Localisation");
			obj.SetActive(false);
			Localisation loc = obj.AddComponent<Localisation>();
			loc.LanguageConfig_Achievements = (TextAsset)Resources.Load("Localisation/LanguageConfig_Achievements");
			loc.LanguageConfig_Facebook = (TextAsset)Resources.Load("Localisation/LanguageConfig_Facebook");
			loc.LanguageConfig_MiscA = (TextAsset)Resources.Load("Localisation/LanguageConfig_MiscA");
			loc.LanguageConfig_MiscB = (TextAsset)Resources.Load("Localisation/LanguageConfig_MiscB");
			loc.LanguageConfig_Objectives = (TextAsset)Resources.Load("Localisation/LanguageConfig_Objectives");
			loc.LanguageConfig_Store = (TextAsset)Resources.Load("Localisation/LanguageConfig_Store");
			loc.LanguageConfig_Tips = (TextAsset)Resources.Load("Localisation/LanguageConfig_Tips");
			obj.SetActive(true);
			return loc;
		}
	}
}
