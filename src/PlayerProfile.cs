using UnityEngine;
using System;

/// <summary>
/// The player's saved progress. Every value lives in PlayerPrefs: getters read it, setters write and save it.
/// </summary>
public static class PlayerProfile
{
	#region Keys
	/// <summary>
	/// Score descriptor of the level scores on the server, and the PlayerPrefs key prefix of each level's best score.
	/// </summary>
	public const string prefLevelScores = "level_scores";
	const string prefLevelStars = "level_stars";
	const string prefAchievement = "achievement_";
	
	/// <summary>
	/// Number of playable levels (indices 0 to 59).
	/// </summary>
	public const int prefMaxLevel = 60;
	#endregion
	
	#region Lives
	public static int MaxLifes
	{
		get { return 5; }
	}
	
	public static int Lifes
	{
		get { return PlayerPrefs.GetInt("Lifes", MaxLifes); }
		set { SetInt("Lifes", value); }
	}
	
	/// <summary>
	/// UTC time the life timer started, as DateTime.ToString() writes it; empty for a profile never cleared.
	/// </summary>
	public static string LifeStartTime
	{
		get { return PlayerPrefs.GetString("LifeStartTime", string.Empty); }
		set { PlayerPrefs.SetString("LifeStartTime", value); PlayerPrefs.Save(); }
	}
	#endregion
	
	#region Progress
	public static int CurLevel
	{
		get { return PlayerPrefs.GetInt("CurLevel", 0); }
		set { SetInt("CurLevel", value); }
	}
	
	public static int Coins
	{
		get { return PlayerPrefs.GetInt("Coins", 0); }
		set { SetInt("Coins", value); }
	}
	
	public static int CurDay
	{
		get { return PlayerPrefs.GetInt("CurDay", 0); }
		set { SetInt("CurDay", value); }
	}
	
	public static int GetLevelStars(int level)
	{
		return PlayerPrefs.GetInt(prefLevelStars + level, 0);
	}
	
	public static void SetLevelStars(int level, int stars)
	{
		SetInt(prefLevelStars + level, stars);
	}
	
	public static int GetLevelScores(int level)
	{
		return PlayerPrefs.GetInt(prefLevelScores + level, 0);
	}
	
	public static void SetLevelScores(int level, int score)
	{
		SetInt(prefLevelScores + level, score);
	}
	
	/// <summary>
	/// Best scores of levels 0 to prefMaxLevel - 1.
	/// </summary>
	public static int[] GetLevelScoresArray()
	{
		int[] scores = new int[prefMaxLevel];
		for (int i = 0; i < prefMaxLevel; i++)
			scores[i] = GetLevelScores(i);
		return scores;
	}
	#endregion
	
	#region Powerups
	public static int PowerupsHCAmount
	{
		get { return PlayerPrefs.GetInt("PowerupsHCAmount", 0); }
		set { SetInt("PowerupsHCAmount", value); }
	}
	
	public static int PowerupsVCAmount
	{
		get { return PlayerPrefs.GetInt("PowerupsVCAmount", 0); }
		set { SetInt("PowerupsVCAmount", value); }
	}
	
	public static int PowerupsBombsAmount
	{
		get { return PlayerPrefs.GetInt("PowerupsBombsAmount", 0); }
		set { SetInt("PowerupsBombsAmount", value); }
	}
	
	public static int PowerupsMasterBombsAmount
	{
		get { return PlayerPrefs.GetInt("PowerupsMasterBombsAmount", 0); }
		set { SetInt("PowerupsMasterBombsAmount", value); }
	}
	
	public static int PowerupsMagicCandyAmount
	{
		get { return PlayerPrefs.GetInt("PowerupsMagicCandyAmount", 0); }
		set { SetInt("PowerupsMagicCandyAmount", value); }
	}
	#endregion
	
	#region Flags
	public static bool TutorialDone
	{
		get { return GetBool("TutorialDone"); }
		set { SetBool("TutorialDone", value); }
	}
	
	public static bool MuteSound
	{
		get { return GetBool("MuteSound"); }
		set { SetBool("MuteSound", value); }
	}
	
	public static bool ShortCutCreated
	{
		get { return GetBool("ShortCutCreated"); }
		set { SetBool("ShortCutCreated", value); }
	}
	
	public static bool HideAds
	{
		get { return GetBool("HideAds"); }
		set { SetBool("HideAds", value); }
	}
	
	public static bool FBInviteFriends
	{
		get { return GetBool("FBInviteFriends"); }
		set { SetBool("FBInviteFriends", value); }
	}
	
	public static bool FBWallPost
	{
		get { return GetBool("FBWallPost"); }
		set { SetBool("FBWallPost", value); }
	}
	
	public static bool FBLiked
	{
		get { return GetBool("FBLiked"); }
		set { SetBool("FBLiked", value); }
	}
	#endregion
	
	#region Achievements
	public static bool IsAchievementUnlocked(AchievementType type)
	{
		return GetBool(prefAchievement + type);
	}
	
	public static void UnlockAchievement(AchievementType type)
	{
		SetBool(prefAchievement + type, true);
	}
	#endregion
	
	#region Reset
	/// <summary>
	/// Fresh profile: everything deleted, full lives with the timer started now, level 0 and no coins.
	/// </summary>
	public static void ClearSavedData()
	{
		PlayerPrefs.DeleteAll();
		Lifes = MaxLifes;
		LifeStartTime = DateTime.UtcNow.ToString();
		CurLevel = 0;
		Coins = 0;
	}
	#endregion
	
	#region Private Functions
	static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
	
	static bool GetBool(string key)
	{
		return PlayerPrefs.GetInt(key, 0) != 0;
	}
	
	static void SetBool(string key, bool value)
	{
		SetInt(key, value ? 1 : 0);
	}
	#endregion
}
