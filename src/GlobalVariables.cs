using UnityEngine;

/// <summary>
/// Global static class for handling all the different variables
/// </summary>
public class GlobalVariables : MonoBehaviour 
{
	public static bool bAdUnionOn;
	public static ELanguage curLanguage;
	public static EMenu lastMenu;
	
	public static GameLevel gameLevel;
	public static int curLevel;
	
	public static bool bBannerAds = true;
	public static bool bGameStarted;			// is the game running
	public static bool bGamePaused;
	public static bool bPlayerDead;				// controls whether the game should re-spawn
	public static int livesLeft;				// lives left
	public static bool bSoundMute;				// controls whether the sound is muted
	public static bool bShowAds;
	public static bool showRewards;
	
	public static ScreenAspectRatio aspectRatio = ScreenAspectRatio.WideScreen_16x9;
	/// <summary>
	/// -1 means no finger is being tracked.
	/// </summary>
	public static int touchIndex = -1;			// the finger index on the touch device
	
	// reference resolution width and height
	public static int ScreenWidth = 1080;
	/// <summary>
	/// Layout code relies on this 1080 wide reference, for example centring at x = 540.
	/// </summary>
	public static int ScreenHeight = 1920;
	
	public static int lastLevelGroup = 0;
	
	/// <summary>
	/// Useful for signalling the transition between two menus
	/// </summary>
	public static float transitionTime = 0.5f;		// use this for tweens and delays, etc
	
	public static PurchaseType lastPurchaseType = PurchaseType.None;
	public static FacebookShareType lastFBShareType = FacebookShareType.None;
}
