using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// The level scene. Start runs in creation order: the HUD (TopLayerBox hides itself) and the
		/// CandySpawner (its Start makes the candy list) come before GridManager, whose Start fills the
		/// list and shows the top layer under the briefing box.
		/// </summary>
		static void Game()
		{
			CreateCamera();
			Create<MenuResources>("MenuResources");
			Create<GameResources>("GameResources");
			MenuLocalisation();
			Create<LevelsConfig>("LevelsConfig");
			Create<UIManager>("UIManager");
			Create<FadeManager>("FadeManager");
			Create<SoundManager>("SoundManager");
			Create<AdsManager>("AdsManager");
			Create<QuadUI>("QuadUI");	// INPUT

			Spawn("Scenes/GameHUD", "GameHUD");
			Spawn("Scenes/AchievementUtility", "AchievementUtility");
			Create<AchievementsManager>("AchievementsManager");

			GameObject menus = new GameObject("InGameMenuSystem");
			menus.AddComponent<InGameMainMenu>();
			menus.AddComponent<InGameSummaryMenu>();
			menus.AddComponent<InGameMenuSystem>();

			Create<DialogsManager>("DialogsManager");
			Create<SpecialEffectsManager>("SpecialEffectsManager").coinTargetTransform = GameObject.Find("Txt_Score").transform;
			Create<LevelBehaviors>("LevelBehaviors");
			Create<InGameGUIManager>("InGameGUIManager");
			Create<CandyManager>("CandyManager");
			Create<CandySpawner>("CandySpawner");

			// The board's bottom-left corner: a 9x9 board reaches from y -1500 up to -420.
			new GameObject("Grid");
			Create<GridManager>("GridManager").transform.position = new Vector3(0, -1500, 0);
		}
	}
}
