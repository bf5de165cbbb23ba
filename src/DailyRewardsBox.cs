/*
 * Offers one coin reward per day over five days. CheckRewards compares whole days elapsed since
 * the stored start time with the count of rewards already given. When one is due, it shows the
 * amount and advances the day counter. OnClaim adds those coins, refreshes the player's coin
 * display and slides the box away.
 */
using UnityEngine;
using System;
using NorlaNo;

public class DailyRewardsBox : MonoBehaviour 
{
	public tk2dTextMesh Txt_Coins;
	public tk2dTextMesh Txt_Day;
	public QuadButton btnClaim;
	
	/// <summary>
	/// Coins by day index; once CurDay reaches 5, CheckRewards returns at once.
	/// </summary>
	private int[] rewards = new int[] {300, 500, 800, 1200, 2000};
	private int days;
	private int curRewards;
	private bool bShowed = false;
	
	//----------------------------------------------------
	// Singleton Pattern (1)
	//----------------------------------------------------
	private static DailyRewardsBox s_Instance = null;
	public static DailyRewardsBox instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(DailyRewardsBox)) as DailyRewardsBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an DailyRewardsBox object. \n You have to have exactly one DailyRewardsBox in the scene.");
			}
			
			return s_Instance;
		}
	}
	void OnApplicationQuit() { 
		s_Instance = null;
	}
	
	void Start () 
	{
		btnClaim.SetListenerObject(this.gameObject);
		btnClaim.AddEventListener("OnClaim");
	}
	
	public void CheckRewards()
	{
		print("Daily rewards Days : " + PlayerProfile.CurDay);

		//all daily rewards already claimed
		if (PlayerProfile.CurDay >=rewards.Length)
			return;

		//get lastlife for for days
		DateTime lastLifeTime = PR_Utility.ParseDateFromString(PlayerProfile.LifeStartTime);
		TimeSpan span = DateTime.UtcNow - lastLifeTime;
		
		print("Time Difference Days : " + span.Days);
		
		if (PlayerProfile.CurDay == 0)
		{//initialise lifeStartTime
			// On day 0 the start time is reset to now, after span was already computed from the
			// previously stored value.
			PlayerProfile.LifeStartTime = DateTime.UtcNow.ToString();
		}
		
		// A reward is due once at least CurDay whole days have passed. E.g. CurDay 2 needs
		// span.Days of 2 or more and offers 800 coins, labelled Day 3.
		if (span.Days >= PlayerProfile.CurDay)
		{//if moved to next day
			curRewards = rewards[PlayerProfile.CurDay];
			
			Txt_Day.text = "Day " + (PlayerProfile.CurDay + 1);
			Txt_Coins.text = curRewards + " Coins";
			
			Txt_Day.Commit();
			Txt_Coins.Commit();
			
			Show();
			
			// The counter advances when the reward is shown, not when it is claimed.
			PlayerProfile.CurDay ++;
		}
	}
	
	void Show()
	{
		// bShowed is never cleared, so the box slides in at most once per instance.
		if (bShowed)
			return;
		
		iTweenUtility.MoveObjectTo(this.gameObject, new Vector3(0.5f, 0.5f, -50f),
											 iTween.EaseType.easeInBounce, GlobalVariables.transitionTime, 0f, true);
		
		bShowed = true;
	}
	
	void Hide()
	{
		iTweenUtility.MoveObjectTo(this.gameObject, new Vector3(0.5f, -0.6f, -50f),
											 iTween.EaseType.easeInQuart, GlobalVariables.transitionTime, 0f, true);
	}
	
	void OnClaim()
	{
		PlayerProfile.Coins += curRewards;
		PlayerInfoBox.instance.UpdateCoins();
		
		Hide();
	}
}
