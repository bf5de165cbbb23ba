using UnityEngine;
using System.Collections;

/// <summary>
/// This class defines a valid Achievement type. It helps to have everything
/// stored in one single class instead of making two lists, one for an enum
/// and other for its corresponding string
/// </summary>
public class AchievementInfo
{
	public AchievementType type;
	public string textID;
	
	public AchievementInfo(AchievementType type)
	{
		this.type = type;
		// For example CandyLearner gives the text key "ID_CandyLearner_Name".
		textID = "ID_" + type.ToString() + "_Name";
	}
}
//===============================================================================================================

/// <summary>
/// Managers for managing all the achievements
/// </summary>
public class AchievementsManager : MonoBehaviour 
{
	private static AchievementsManager s_Instance = null;
	
	/// <summary>
	/// Returns the instance of the singleton
	/// </summary>
	public static AchievementsManager instance 
	{
		get 
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType (typeof(AchievementsManager)) as AchievementsManager;
				if (s_Instance == null)
					Debug.Log ("Could not locate an AchievementsManager object. \n You have " + "to have exactly one AchievementsManager in the scene.");
			}
			
			return s_Instance;			
		}		
	}
	
	/// <summary>
	/// Gets or sets the list of Achievements to be updated
	/// </summary>
	/// <value>
	/// A <see cref="ArrayList"/>
	/// </value>
	public ArrayList AchievementUpdateList { get; set; }
	
	//--------------------------------------------------------------------------------------------------------
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () 
	{
		AchievementUpdateList = new ArrayList();
		// Started by name so the routine can start itself again by the same name at the end of
		// each cycle.
		StartCoroutine ("UpdateAchievements");
	}
	
	//--------------------------------------------------------------------------------------------------------
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () 
	{
		if (AchievementUpdateList.Count > 0)
		{
			// Unlocks and popups are applied here on the main loop; the list is then cleared so
			// none is shown twice.
			foreach (AchievementInfo info in AchievementUpdateList)
			{
				PlayerProfile.UnlockAchievement(info.type);
				AchievementUtility.instance.ShowAchievement(info.type);
			}
			
			AchievementUpdateList.Clear();
		}
	}
	
	//--------------------------------------------------------------------------------------------------------
	/// <summary>
	/// Routine to constantly keep updating an achievement
	/// </summary>
	/// <returns>
	/// A <see cref="IEnumerator"/>
	/// </returns>
	IEnumerator UpdateAchievements()
	{
		// One full pass of the checks takes about five seconds, one second per step.
		yield return new WaitForSeconds(1f);
		CheckCoins();
		
		yield return new WaitForSeconds(1f);
		CheckPowerups();
		
		yield return new WaitForSeconds(1f);
		CheckTotalCoins();
		
		yield return new WaitForSeconds(1f);
		CheckLevels();

		yield return new WaitForSeconds(1f);
		
		// start the coroutine all over again
		StartCoroutine("UpdateAchievements");
	}
	
	void CheckCoins()
	{
	}
	
	void CheckPowerups()
	{
	}
	
	void CheckTotalCoins()
	{
	}
	
	void CheckLevels()
	{
		// The else-if chain queues at most one achievement per pass, the lowest level first, so a
		// player far ahead earns them one per cycle. An entry is unlocked in Update well before
		// the next check, so the same one is not queued twice.
		if (PlayerProfile.CurLevel >= 1 &&
			!PlayerProfile.IsAchievementUnlocked(AchievementType.CandyLearner))
		{
			AchievementUpdateList.Add (new AchievementInfo(AchievementType.CandyLearner));
		}
		else if (PlayerProfile.CurLevel >= 2 &&
			!PlayerProfile.IsAchievementUnlocked(AchievementType.PowerupsLearner))
		{
			AchievementUpdateList.Add (new AchievementInfo(AchievementType.PowerupsLearner));
		}
		else if (PlayerProfile.CurLevel >= 3 &&
			!PlayerProfile.IsAchievementUnlocked(AchievementType.CandyPopper))
		{
			AchievementUpdateList.Add (new AchievementInfo(AchievementType.CandyPopper));		
		}
		else if (PlayerProfile.CurLevel >= 5 &&
			!PlayerProfile.IsAchievementUnlocked(AchievementType.FirstHouseTravelled))
		{
			AchievementUpdateList.Add (new AchievementInfo(AchievementType.FirstHouseTravelled));			
		}
		else if (PlayerProfile.CurLevel >= 25 &&
			!PlayerProfile.IsAchievementUnlocked(AchievementType.HalfEpisodesCompleted))
		{
			AchievementUpdateList.Add (new AchievementInfo(AchievementType.HalfEpisodesCompleted));			
		}
		else if (PlayerProfile.CurLevel >= 35 &&
			!PlayerProfile.IsAchievementUnlocked(AchievementType.Traveller))
		{
			AchievementUpdateList.Add (new AchievementInfo(AchievementType.Traveller));			
		}
		else if (PlayerProfile.CurLevel >= 50 &&
			!PlayerProfile.IsAchievementUnlocked(AchievementType.FullEpisodesCompleted))
		{
			AchievementUpdateList.Add (new AchievementInfo(AchievementType.FullEpisodesCompleted));			
		}
	}
}
