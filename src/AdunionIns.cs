/*
 * Lazily created singleton that forwards ad requests to a native Android Java class through
 * Unity's JNI bridge. Every public method returns at once on other platforms. InitAdunionInsCs has
 * to run first because only it loads the Java class and hands it the current activity. The show,
 * close and destroy calls then invoke static methods on that class, so on Android they depend on
 * mAdUnionCls having been set.
 */
using UnityEngine;
public class AdunionIns
{
    private AndroidJavaClass mAdUnionCls = null;
    private static AdunionIns mInstance = null;
    public static AdunionIns Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new AdunionIns();
            }
            return mInstance;
        }
    }

    public void InitAdunionInsCs()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        Debug.Log("Initialising Ad Union SDK");
        mAdUnionCls = new AndroidJavaClass("com.letang.adunion.JoyAd4Unity");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            // currentActivity is the Unity player's Android activity. The using blocks release
            // both local JNI references once InitAdunionUnity has received the activity.
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mAdUnionCls.CallStatic("InitAdunionUnity", jo);
            }
        }
		
        if (mAdUnionCls == null)
        {
            Debug.Log("Error initialising Ads SDK");
        }
        else
        {
            Debug.Log("AdUnion Initialised");
        }
    }

    public void ShowFullScreenAdCs(string adpoint)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        Debug.Log("Showing ads from Ads Union");
        mAdUnionCls.CallStatic("ShowAd", adpoint);
    }

    public void ShowBannerAdCs(int position)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        // Banners are skipped while PlayerProfile.HideAds is true; ShowFullScreenAdCs does not
        // check this flag.
        if (PlayerProfile.HideAds)
        {
            return;
        }
        Debug.Log("Showing Banner ads from Ads Union");
        mAdUnionCls.CallStatic("ShowBannerAd", position);
    }

    public void CloseBannerAdCs()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        mAdUnionCls.CallStatic("CloseBannerAd");
    }

    public void DestroyAdsCs()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        mAdUnionCls.CallStatic("DestroyAds");
    }
}
