/*
 * A menu that loads one test scene per button; each name passed to Application.LoadLevel must
 * match a scene added to the build.
 */
using UnityEngine;

public class PR_Menu_Main : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI()
    {
        // All five buttons sit in a 400-by-600 area at (200, 200), each 40 pixels high.
        GUILayout.BeginArea(new Rect(200, 200, 400, 600));

        if (GUILayout.Button("APIs Test", GUILayout.Height(40)))
        { 
            Application.LoadLevel("PR_Menu_APITests"); 
        }

        if (GUILayout.Button("Facebook Dialog Test", GUILayout.Height(40)))
        {
            Application.LoadLevel("PR_Menu_FacebookDialogs"); 
        }

        if (GUILayout.Button("Facebook WorkFlow", GUILayout.Height(40)))
        {
            Application.LoadLevel("PR_Menu_FacebookWorkFlow");   
        }

        if (GUILayout.Button("In App Purchases", GUILayout.Height(40)))
        {
            Application.LoadLevel("PR_Menu_InAppPurchases");
        }

        if (GUILayout.Button("Push Notification", GUILayout.Height(40)))
        {
            Application.LoadLevel("PR_Menu_PushNotification");
        }

        GUILayout.EndArea();
    }
}
