/*
 * Drives a test harness for the gamer backend API through eight draggable IMGUI windows, each
 * drawn every frame by OnGUI under a fixed window id from 0 to 7. Start sizes myGamers to the 11
 * seed ids and copies five of them into friendList. The slots stay null until Load Gamers, Load
 * Gamer or Create Gamer fills them, so the buttons that call into myGamers need a filled slot
 * first. The text fields gamerIndex, score, limit and page are shared across windows and parsed
 * with int.Parse only when a button is clicked. The last window shows the text held in
 * PR_Config.Results.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NorlaNo;

public class PR_Menu_APITests : MonoBehaviour 
{
	/// <summary>
	/// One slot per entry in facebook_ids, filled only by Load Gamers, Load Gamer and the single
	/// Create Gamer button; the batch Create gamers button does not store the gamers it builds.
	/// </summary>
	PR_Gamer [] myGamers;
	/// <summary>
	/// Holds the five ids from strFriendIDs and is passed as the friend set to the friend score and
	/// Facebook rank calls.
	/// </summary>
	ArrayList friendList;
	
	/// <summary>
	/// Edited in the Gamer window and used to index myGamers, names and facebook_ids, so it must
	/// parse as an integer from 0 to 10.
	/// </summary>
	string gamerIndex = "0";	
	
	/// <summary>
	/// Button widths in pixels; several windows use btnWidth*1.5f, which is 225.
	/// </summary>
	float btnWidth = 150;
	float btnWidthBig = 200;
	float btnHeight = 80;
	
	string gamer_fb_email = "gamer01@mail.example";
	string gamer_fb_id = "655233";
	
	// demo of PlayRivals API Integration in Unity game.
	// this creates 11 dummy gamers to analyse the demo. 
	
	string[] names = new string[]{"Ethan", "Wade", "Noreen", "Lynn", "Santiago", "Madyson",
									"Zackery", "Bonnie", "Andre", "Cora", "Brett"};
	
	/// <summary>
	/// Parallel to names: entry i of each array describes the same dummy gamer, and
	/// facebook_ids.Length sets the array size and every loop bound.
	/// </summary>
	string[] facebook_ids = new string[]{"655231", "655232", "655233", "655234", "655235", "655236",
									"655237", "655238", "655239", "655240", "655241"};
	
	/// <summary>
	/// Each id here also appears in facebook_ids, so the friend queries refer to seed gamers.
	/// </summary>
	string[] strFriendIDs = new string[] {"655231", "655233", "655234", "655236", "655240"};
	
	/// <summary>
	/// These three keys name the score tables that SetScore, the score lists and the rank calls
	/// write and read.
	/// </summary>
	string dailyScore = "daily_score";
	string weeklyScore = "weekly_score";
	string allTimeScore = "allTime_score";
	/// <summary>
	/// Defaults only; the text fields in the GamePrefs and Custom Object windows overwrite them.
	/// </summary>
	string prefsDesc = "prefs_desc01";
	string objectDesc = "object_desc01";	
	string objectData = "data can be strings or anything";
	
	string score = "12345";
	
	/// <summary>
	/// Shared by the global list, friend list and neighbourhood buttons; with limit 10 and page 1 a
	/// list call asks for up to ten entries of the first page.
	/// </summary>
	string limit = "10";
	string page = "1";
	
	void Start() 
	{
		// Every slot starts null, so Load Gamers, or Load Gamer or Create Gamer for one index,
		// must run before the buttons that use a slot.
		myGamers = new PR_Gamer[facebook_ids.Length];
		friendList = new ArrayList();
		
		foreach (string k in strFriendIDs)		
			friendList.Add(k);
	}
	
	
	void Update() 
	{
		// On Android the back button arrives as Escape and returns to the main menu scene; on
		// other platforms the key is ignored.
		if(Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKey(KeyCode.Escape))
			{
				Application.LoadLevel("PR_Menu_Main");
			}
		}
	}
	
	
	



	/// <summary>
	/// Each window rect is reassigned from GUILayout.Window every frame so a dragged position
	/// persists; the height of 50 is only a start that the layout grows to fit.
	/// </summary>
	Rect windowSeedData = new Rect(20, 10, 800, 50);
	Vector2 scrollPos = Vector2.zero;
	
	void OnGUI() 
	{
		// The ids 0 to 7 must stay distinct, since IMGUI keeps each window's focus and drag state
		// by id.
		windowSeedData = GUILayout.Window(0, windowSeedData, UpdateWindow_SeedData, "Seeds and Test data");
		windowGamer = GUILayout.Window(1, windowGamer, UpdateWindow_Gamer, "Gamer Data and scores");
		windowScoreList = GUILayout.Window(2, windowScoreList, UpdateWindow_GlobalScoresList, "Global and facebook score lists");
		windowRanking = GUILayout.Window(3, windowRanking, UpdateWindow_GlobalAndFacebookRanking, "Global and facebook Rankings");
		windowNeighbourhoodRanking = GUILayout.Window(4, windowNeighbourhoodRanking, UpdateWindow_NeighbourhoodRanking, "Neighbourhood Rankings and Challenges");
		windowGamePrefs = GUILayout.Window(5, windowGamePrefs, UpdateWindow_GamePrefs, "GamePrefs");
		windowCustomObject = GUILayout.Window(6, windowCustomObject, UpdateWindow_CustomObject, "Custom Object Field");
		windowResults = GUILayout.Window(7, windowResults, UpdateWindow_Results, "API Call results");
	}
	
	void UpdateWindow_SeedData(int id) 
	{
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		// Create 
		if (GUILayout.Button("Create gamers", GUILayout.Width(btnWidth))) 
		{			
			for(int i=0; i<facebook_ids.Length; i++)
			{	
				// Each gamer gets an address built from its name; the object is dropped after
				// CreateGamer, so Load Gamers is still needed to fill myGamers.
				PR_Gamer myGamer = new PR_Gamer(names[i], string.Format("{0}@gmail.com", names[i]), facebook_ids[i]);
				myGamer.CreateGamer();
			}
		}
		// Load
		if (GUILayout.Button("Load Gamers", GUILayout.Width(btnWidth))) 
		{
			for(int i=0; i<facebook_ids.Length; i++)
			{	
				// Loading needs only the id; the rest of the gamer's data comes from LoadGamer.
				myGamers[i] = new PR_Gamer(facebook_ids[i]);
				myGamers[i].LoadGamer();
				
			}
		}
		
		// Delete gamers
		if (GUILayout.Button("Delete gamers", GUILayout.Width(btnWidth))) 
		{
			// Acts on all 11 slots, so every slot must be loaded first.
			for(int i=0; i<facebook_ids.Length; i++)
				myGamers[i].DeleteGamer();
			
		}
		
		// Create scores
		if (GUILayout.Button("Create Scores", GUILayout.Width(btnWidth))) 
		{
			for(int i=0; i<facebook_ids.Length; i++)
			{	
				// Random.Range with int arguments excludes the upper bound: daily and weekly
				// scores fall in 100 to 4999 and all-time scores in 4000 to 9999.
				myGamers[i].SetScore(	
					dailyScore, 
					Random.Range(100, 5000));
				
				myGamers[i].SetScore(	
					weeklyScore, 
					Random.Range(100, 5000));
				
				myGamers[i].SetScore(	
					allTimeScore, 
					Random.Range(4000, 10000));
			}
		}		
		
		// Create gamer prefs
		if (GUILayout.Button("Create Prefs", GUILayout.Width(btnWidth))) 
		{
			for(int i=0; i<facebook_ids.Length; i++)
			{
				// A new table per gamer, encoded by MiniJSON as a JSON object with CurLevel and
				// LevelStars and stored under the current prefsDesc key.
				Hashtable hash = new Hashtable();
				
				hash.Add("CurLevel", Random.Range(10, 30));
				hash.Add("LevelStars", Random.Range(100, 200));
				
				myGamers[i].SetGamePrefs(prefsDesc, MiniJSON.jsonEncode(hash));
			}		
		}
		
		// Create custom object
		if (GUILayout.Button("Create Custom objects", GUILayout.Width(btnWidth))) 
		{
			for(int i=0; i<facebook_ids.Length; i++)
			{
				myGamers[i].SetCustomObject(objectDesc, "Testing custom field");
			}
		}
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		// Called last so the whole window acts as a drag handle while the buttons drawn above
		// still take their clicks.
		GUI.DragWindow();
	}
	
	
	
	Rect windowGamer = new Rect(20, 70, 1000, 50);	
	
	void UpdateWindow_Gamer(int id) 
	{
		// Two rows: the first creates, loads, deletes and counts gamers by index, the second sets
		// and queries that gamer's scores.
		GUILayout.BeginVertical();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		GUILayout.Label("Gamer Index : ");
		// The field edits gamerIndex in place every frame; the text is parsed only when a button
		// is clicked.
		gamerIndex = GUILayout.TextField(gamerIndex, GUILayout.Width(100));
	
		// show score field
		GUILayout.Label("Score : ");
		score = GUILayout.TextField(score, GUILayout.Width(100));
		
		// Create
		if (GUILayout.Button("Create Gamer", GUILayout.Width(btnWidth))) 
		{	
			// Replaces any object already in the slot, so the later buttons act on this new gamer.
			int gamerIdx = int.Parse(gamerIndex);
			
			myGamers[gamerIdx] = new PR_Gamer(names[gamerIdx], string.Format("{0}@gmail.com", names[gamerIdx]), facebook_ids[gamerIdx]);
			myGamers[gamerIdx].CreateGamer();
		}
		
		// Load
		if (GUILayout.Button("Load Gamer", GUILayout.Width(btnWidth))) 
		{
			int gamerIdx = int.Parse(gamerIndex);
			
			myGamers[gamerIdx] = new PR_Gamer(facebook_ids[gamerIdx]);
			myGamers[gamerIdx].LoadGamer();
		}
		
		// Delete
		if (GUILayout.Button("Delete gamer", GUILayout.Width(btnWidth))) 
		{
			myGamers[int.Parse(gamerIndex)].DeleteGamer();
		}
		
		if (GUILayout.Button("COUNT", GUILayout.Width(btnWidth))) 
		{
			// Count is called on a gamer built with no data, so it does not depend on gamerIndex
			// or a loaded slot.
			PR_Gamer g = new PR_Gamer();
			g.Count();
		}
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		
		// Reset
		if (GUILayout.Button("Reset", GUILayout.Width(btnWidth))) 
			myGamers[int.Parse(gamerIndex)].ResetGamer();
		
		
		// Set Score Ranking List
		if (GUILayout.Button("Set Daily Scores List", GUILayout.Width(btnWidth))) 
		{
			// Fixed test data: ten values sent as one array under the daily key.
			int[] ary = new int[]{112, 22, 3, 4, 5, 6, 7, 8, 9, 10};
			
			myGamers[int.Parse(gamerIndex)].SetScoresArray(	dailyScore, ary);
		}
		
		// Set Score Ranking List
		if (GUILayout.Button("Set Weekly Scores List", GUILayout.Width(btnWidth))) 
		{
			int[] ary = new int[]{10, 20, 30, 940, 50, 60, 70, 890, 90, 100};
			
			myGamers[int.Parse(gamerIndex)].SetScoresArray(	weeklyScore, ary);
		}		
			
		// Get score Ranking List
		if (GUILayout.Button("Weekly Friends scores List", GUILayout.Width(btnWidthBig)))
		{	
			// Friend calls combine friendList with the limit and page typed in the score list
			// window.
			myGamers[int.Parse(gamerIndex)].FriendsScoresArrayList(friendList, weeklyScore, int.Parse(limit), int.Parse(page));
		}
		
		// Set score
		if (GUILayout.Button("Set Daily Score", GUILayout.Width(btnWidth))) 
		{
			// The score field must parse as an integer; its default is 12345.
			myGamers[int.Parse(gamerIndex)].SetScore(dailyScore, int.Parse(score));
		}
		
		// Set score
		if (GUILayout.Button("Set Weekly Score", GUILayout.Width(btnWidth))) 
		{
			myGamers[int.Parse(gamerIndex)].SetScore(weeklyScore, int.Parse(score));
		}
		
		// Get score
		if (GUILayout.Button("Get Gamer Score List", GUILayout.Width(btnWidth))) 
		{
			// ScoreList takes no key, unlike the friend queries beside it.
			myGamers[int.Parse(gamerIndex)].ScoreList();
		}
		
		// Get score
		if (GUILayout.Button("Weekly Friends scores", GUILayout.Width(btnWidthBig)))
		{	
			myGamers[int.Parse(gamerIndex)].FriendsScoreList(friendList, weeklyScore, int.Parse(limit), int.Parse(page));
		}		
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();		
		
		GUILayout.EndVertical();
		GUI.DragWindow();
	}
	

	Rect windowScoreList = new Rect(20, 160, 800, 50);	
	
	void UpdateWindow_GlobalScoresList(int id) 
	{
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		
		GUILayout.Label("Limit :");
		limit = GUILayout.TextField(limit, GUILayout.Width(50));
		
		GUILayout.Label("Page:");
		page = GUILayout.TextField(page, GUILayout.Width(50));		
				
		if (GUILayout.Button("Daily Scores List", GUILayout.Width(btnWidth)))
		{	
			// The global lists need no gamer, so these buttons work before any load; each click
			// builds a new PR_FBScore.
			PR_FBScore s = new PR_FBScore();			
			s.GlobalHighscoreList(dailyScore, int.Parse(limit), int.Parse(page));
		}
		
		if (GUILayout.Button("Weekly scores List", GUILayout.Width(btnWidthBig)))
		{	
			PR_FBScore s = new PR_FBScore();			
			s.GlobalHighscoreList(weeklyScore, int.Parse(limit), int.Parse(page));
		}
		
		if (GUILayout.Button("AllTime scores List", GUILayout.Width(btnWidth)))
		{	
			PR_FBScore s = new PR_FBScore();			
			s.GlobalHighscoreList(allTimeScore, int.Parse(limit), int.Parse(page));
		}
	
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUI.DragWindow();
	}
	
	Rect windowRanking = new Rect(20, 230, 800, 50);	
	
	void UpdateWindow_GlobalAndFacebookRanking(int id) 
	{
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button("Daily Global Rank", GUILayout.Width(btnWidth)))
		{	
			// Global rank takes only the score key, while Facebook rank also passes friendList.
			myGamers[int.Parse(gamerIndex)].GetGlobalRank(dailyScore);
		}				

		if (GUILayout.Button("Daily Facebook Rank", GUILayout.Width(btnWidth)))
		{	
			myGamers[int.Parse(gamerIndex)].GetFacebookRank(dailyScore, friendList);
		}
		
		if (GUILayout.Button("AllTime Global Rank", GUILayout.Width(btnWidth))) 
		{
			myGamers[int.Parse(gamerIndex)].GetGlobalRank(allTimeScore);
		}				

		if (GUILayout.Button("AllTime Facebook Rank", GUILayout.Width(btnWidth)))
		{	
			myGamers[int.Parse(gamerIndex)].GetFacebookRank(allTimeScore, friendList);
		}
		
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUI.DragWindow();
	}
	
	
	Rect windowNeighbourhoodRanking = new Rect(20, 295, 800, 50);	
	
	void UpdateWindow_NeighbourhoodRanking(int id) 
	{
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		if (GUILayout.Button("AllTime Global Rank List", GUILayout.Width(btnWidth*1.5f))) 
		{
			myGamers[int.Parse(gamerIndex)].GetGlobalScoresList(allTimeScore, int.Parse(limit));
		}
		
		if (GUILayout.Button("AllTime Facebook Rank List", GUILayout.Width(btnWidth*1.5f))) 
		{
			// This call takes the raw strFriendIDs array rather than the friendList ArrayList used
			// elsewhere.
			myGamers[int.Parse(gamerIndex)].GetFacebookScoresList(allTimeScore, strFriendIDs,
					int.Parse(limit));
		}		
		
		// start challenge
		if (GUILayout.Button("Start Weekly Challenge", GUILayout.Width(btnWidth*1.5f))) 
		{
			PR_Challenge challenge = new PR_Challenge("weekly_challenge");
			// Starts the challenge named weekly_challenge with today's local date; Get Weekly
			// Challenge builds a new object with the same name to read it back.
			challenge.StartChallenge(System.DateTime.Today);
		}		
		if (GUILayout.Button("Get Weekly Challenge", GUILayout.Width(btnWidth*1.5f))) 
		{
			PR_Challenge challenge = new PR_Challenge("weekly_challenge");
			challenge.GetChallengeInfo();
		}		
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUI.DragWindow();
	}
	
	
	Rect windowGamePrefs = new Rect(20, 360, 800, 50);
	
	void UpdateWindow_GamePrefs(int id) 
	{
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		// Editing this key changes which prefs entry the Set and Get buttons use.
		prefsDesc = GUILayout.TextField(prefsDesc, GUILayout.Width(150));
		
		// set prefs
		if (GUILayout.Button("Set Game Prefs", GUILayout.Width(btnWidth*1.5f))) 
		{
			Hashtable hash = new Hashtable();
			
			hash.Add("CurLevel", 10);
			hash.Add("LevelStars", 63);
			
			// Fixed values 10 and 63, unlike the random ones from Create Prefs.
			myGamers[int.Parse(gamerIndex)].SetGamePrefs(prefsDesc, MiniJSON.jsonEncode(hash));
		}
		
		// get prefs
		if (GUILayout.Button("Get Game Prefs", GUILayout.Width(btnWidth*1.5f))) 
		{
			myGamers[int.Parse(gamerIndex)].GetGamePrefs(prefsDesc);
		}		
		
		// get prefs
		if (GUILayout.Button("Gamer Prefs List", GUILayout.Width(btnWidth*1.5f))) 
		{
			myGamers[int.Parse(gamerIndex)].PrefsList();
		}		

		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUI.DragWindow();
	}
		
	
	Rect windowCustomObject = new Rect(20, 420, 800, 50);
	
	void UpdateWindow_CustomObject(int id) 
	{
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		// objectDesc names the entry; objectData is sent as typed by Set Custom Object data.
		objectDesc = GUILayout.TextField(objectDesc, GUILayout.Width(150));
		objectData = GUILayout.TextField(objectData, GUILayout.Width(250));
		
		// set data
		if (GUILayout.Button("Set Custom Object data", GUILayout.Width(btnWidth*1.5f))) 
		{
			myGamers[int.Parse(gamerIndex)].SetCustomObject(objectDesc, objectData);
		}
		
		// get data
		if (GUILayout.Button("Get Custom Object data", GUILayout.Width(btnWidth*1.5f))) 
		{
			myGamers[int.Parse(gamerIndex)].GetCustomObject(objectDesc);
		}		
		
		// get list
		if (GUILayout.Button("Gamer Objects List", GUILayout.Width(btnWidth*1.5f))) 
		{
			myGamers[int.Parse(gamerIndex)].CustomObjectsList();
		}		

		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUI.DragWindow();
	}
	
	
	
	Rect windowResults = new Rect(20, 480, 1000, 100);	
	
	void UpdateWindow_Results(int id) 
	{
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		
		// Empties the shared PR_Config.Results text drawn in the scroll view below.
		if (GUILayout.Button("Clear")) 
			PR_Config.Results = string.Empty;
		
		
		scrollPos = GUILayout.BeginScrollView(
        	scrollPos);
	
		// The 1000-wide label grows with the results, so the scroll view scrolls long results.
		GUILayout.Label(PR_Config.Results,
			GUILayout.Width(1000));
		
		GUILayout.EndScrollView();
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		

		GUI.DragWindow();
	}	
}
