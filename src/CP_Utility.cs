using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using NorlaNo;

/// <summary>
/// The game's glue to the PlayRivals SDK: starts it, holds the prices, and loads the friends' level scores
/// (by level for the briefing, by level group for the level selection).
/// </summary>
public class CP_Utility : PR_Object
{
	#region Settings
	// Share Open Graph stories (a life received or given, a level completed) without asking.
	public static bool bFacebookAutoshare = true;
	
	// Coins per power-up, in PowerupsType order: horizontal, vertical, bomb, master bomb, magic candy.
	public static int[] candyPrices = { 200, 200, 300, 500, 400 };
	public static int buyLifePrice = 300;
	public static int removeAdsPrice = 5000;
	
	// As many levels in a level group as LevelGroup shows.
	const int levelsPerGroup = 5;
	#endregion
	
	#region Friends
	/// <summary>
	/// The friends' level scores (PR_FBScoresArray), loaded by LoadFriendsScoreList.
	/// </summary>
	public static ArrayList FriendsScoresArrayList;
	/// <summary>
	/// The same friends by the level group of their current level, drawn from FriendsScoresArrayList.
	/// </summary>
	public static List<PR_FBScoresArray>[] friendsProfileList
	{
		get
		{
			if (FriendsScoresArrayList == null)
				return null;
			List<PR_FBScoresArray>[] groups = new List<PR_FBScoresArray>[(PlayerProfile.prefMaxLevel + levelsPerGroup - 1) / levelsPerGroup];
			for (int i = 0; i < groups.Length; i++)
				groups[i] = new List<PR_FBScoresArray>();
			foreach (PR_FBScoresArray scores in FriendsScoresArrayList)
				groups[Mathf.Clamp(scores.CurLevel / levelsPerGroup, 0, groups.Length - 1)].Add(scores);
			return groups;
		}
	}
	public static event Action<string> fbFriendsProfilesLoaded;
	#endregion
	
	private static CP_Utility s_Instance = null;
	public static CP_Utility instance 
	{
		get 
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType(typeof(CP_Utility)) as CP_Utility;
				if (s_Instance == null) 
				{
					Debug.Log("Could not locate an CP_Utility object. \n You have to have exactly one CP_Utility in the scene.");
				}
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	/// <summary>
	/// Once per run, makes the SDK's object (kept across scenes), then initialises the SDK.
	/// </summary>
	public static void StartPlayRivals()
	{
		if (FindObjectOfType(typeof(CP_Utility)) == null)
		{
			GameObject sdk = new GameObject("PlayRivals");
			sdk.AddComponent<PR_Connector>();
			sdk.AddComponent<PR_Utility>();
			sdk.AddComponent<PR_PluginsManager>();
			sdk.AddComponent<PR_StoreKitManager>();
			sdk.AddComponent<CP_Utility>();
			DontDestroyOnLoad(sdk);
		}
		
		PlayRivals.Initialise();
	}
	
	/// <summary>
	/// The friends' scores of one level, best first.
	/// </summary>
	public static ArrayList GetFriendScores(int levelIndex)
	{
		ArrayList friendScores = new ArrayList();
		if (FriendsScoresArrayList != null)
		{
			foreach (PR_FBScoresArray scores in FriendsScoresArrayList)
			{
				if (scores.levelScores != null && levelIndex < scores.levelScores.Length)
				{
					PR_FBScore score = new PR_FBScore(PlayerProfile.prefLevelScores);
					score.GamerName = scores.GamerName;
					score.FacebookID = scores.FacebookID;
					score.ScoreData = scores.levelScores[levelIndex];
					friendScores.Add(score);
				}
			}
		}
		friendScores.Sort(new SortByScoreHelper());
		return friendScores;
	}
	
	public void LoadFriendsScoreList()
	{
		ArrayList friendIDs = PR_Facebook.GetFriendsIDList();
		PR_Facebook.prGamer.FriendsScoresArrayList(friendIDs, PlayerProfile.prefLevelScores, Mathf.Max(friendIDs.Count, 1), 1, CallbackFriendsScores);
	}
	
	/// <summary>
	/// Brings the level scores and the current level up to the best of this device and the gamer's saved scores,
	/// and saves them back when this device has better ones.
	/// </summary>
	public void SyncLevels()
	{
		ArrayList ids = new ArrayList();
		ids.Add(PR_Facebook.prGamer.FacebookID);
		PR_Facebook.prGamer.FriendsScoresArrayList(ids, PlayerProfile.prefLevelScores, 1, 1, CallbackSyncLevels);
	}
	
	/// <summary>
	/// Signed in: the friends and the levels are loaded again.
	/// </summary>
	protected override void fbProfileSucceedEvent(string message)
	{
		LoadFriendsScoreList();
		SyncLevels();
	}
	
	#region Callback
	int CallbackFriendsScores(WWW www)
	{
		if (www.error != null)
			return 0;
		
		FriendsScoresArrayList = new ArrayList();
		foreach (Hashtable data in (ArrayList)MiniJSON.jsonDecode(www.text))
		{
			PR_FBScoresArray scores = new PR_FBScoresArray();
			scores.SetData(data);
			FriendsScoresArrayList.Add(scores);
		}
		
		if (fbFriendsProfilesLoaded != null)
			fbFriendsProfilesLoaded(www.text);
		return 0;
	}
	
	int CallbackSyncLevels(WWW www)
	{
		if (www.error != null)
			return 0;
		
		int[] savedScores = new int[0];
		foreach (Hashtable data in (ArrayList)MiniJSON.jsonDecode(www.text))
		{
			PR_FBScoresArray saved = new PR_FBScoresArray();
			saved.SetData(data);
			if (saved.levelScores != null)
				savedScores = saved.levelScores;
			if (saved.CurLevel > PlayerProfile.CurLevel)
				PlayerProfile.CurLevel = saved.CurLevel;
		}
		
		bool bUpload = false;
		int[] localScores = PlayerProfile.GetLevelScoresArray();
		for (int i = 0; i < localScores.Length; i++)
		{
			int savedScore = i < savedScores.Length ? savedScores[i] : 0;
			if (savedScore > localScores[i])
				PlayerProfile.SetLevelScores(i, savedScore);
			else if (savedScore < localScores[i])
				bUpload = true;
		}
		
		if (bUpload)
			PR_Facebook.prGamer.SetScoresArray(PlayerProfile.prefLevelScores, PlayerProfile.GetLevelScoresArray(), null);
		return 0;
	}
	#endregion
}
