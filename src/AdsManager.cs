using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Interstitial ads by location ("Menu", "Game", "gamestart", "gamepause"). With the ad union on, ads go to
/// AdunionIns; otherwise to the ad network, which shows only what was cached for that location.
/// </summary>
public class AdsManager : MonoBehaviour
{
	#region Public Singleton
	protected static AdsManager s_Instance = null;
	public static AdsManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(AdsManager)) as AdsManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an AdsManager object. \n You have to have exactly one AdsManager in the scene.");
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion
	
	private List<string> cachedLocations = new List<string>();
	
	public void InitialiseAds()
	{
		if (GlobalVariables.bAdUnionOn)
			AdunionIns.Instance.InitAdunionInsCs();
		else
			AdNetwork.Initialise();
	}
	
	/// <summary>
	/// Nothing shows once ads were removed. A cached interstitial is used up by showing it.
	/// </summary>
	public void ShowAds(string location)
	{
		if (PlayerProfile.HideAds)
			return;
		
		if (GlobalVariables.bAdUnionOn)
		{
			AdunionIns.Instance.ShowFullScreenAdCs(location);
		}
		else if (HasCacheInterstitial(location))
		{
			AdNetwork.ShowInterstitial(location);
			cachedLocations.Remove(location);
		}
	}
	
	public bool HasCacheInterstitial(string location)
	{
		return cachedLocations.Contains(location);
	}
	
	public void CacheInterstitial(string location)
	{
		AdNetwork.CacheInterstitial(location);
		if (!cachedLocations.Contains(location))
			cachedLocations.Add(location);
	}
}
