// Stand-in for the native interstitial ad network SDK behind AdsManager: logs what it is asked, no network.
using UnityEngine;

public static class AdNetwork
{
	public static void Initialise()
	{
		Debug.Log("AdNetwork: initialise");
	}

	public static void CacheInterstitial(string location)
	{
		Debug.Log("AdNetwork: cache interstitial " + location);
	}

	public static void ShowInterstitial(string location)
	{
		Debug.Log("AdNetwork: show interstitial " + location);
	}
}
