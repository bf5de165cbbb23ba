/*
 * Demo screen for the native ad SDK wrapper. It initialises the SDK in Awake and draws one
 * full-width button per full-screen ad point, plus one for a bottom-left banner. It releases the
 * ads before quitting on Escape or Home.
 */
using UnityEngine;
public class AdunionEntry : MonoBehaviour
{
    private long mPreTime = 0;
    private long mCurTime = 0;
    private long mFps = 0;
    // Use this for initialization
    void Awake()
    {
        // Runs in Awake so the wrapper has loaded its Java class before the first OnGUI click can
        // use it.
        AdunionIns.Instance.InitAdunionInsCs();
    }

    void Start()
    {
    }
    void OnGUI()
    {
        // OnGUI runs on every GUI event, but a button returns true only on the event that
        // completes its click, so each press sends one request.
        if (GUILayout.Button("Show game start ad", GUILayout.Height(80), GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("gamestart");
        }
        if (GUILayout.Button("Show game pause ad", GUILayout.Height(80), GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("gamepause");
        }
        if (GUILayout.Button("Show game exit ad", GUILayout.Height(80), GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("gameexit");
        }
        if (GUILayout.Button("Show game gift", GUILayout.Height(80), GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("gamegift");
        }
		if (GUILayout.Button("Show default", GUILayout.Height(80), GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowFullScreenAdCs("gamedefault");
        }
        if (GUILayout.Button("Show banner ad", GUILayout.Height(80), GUILayout.Width(Screen.width)))
        {
            AdunionIns.Instance.ShowBannerAdCs(AdUnionBannerPos.POS_LEFT_BOTTOM);
        }
        GUILayout.Label("Joymeng adunion for unity.");
    }

    // Update is called once per frame
    void Update()
    {
        // On Android the back button arrives as KeyCode.Escape, so pressing back also releases the
        // ads and quits.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            AdunionIns.Instance.DestroyAdsCs();
            Application.Quit();
        }
    }
}
