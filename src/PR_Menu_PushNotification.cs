/*
 * A test screen for push notifications. It registers or unregisters the device, refreshes gamer
 * info, and sends a typed message to a typed recipient ID, with the shared log drawn on the right.
 */
using UnityEngine;
using NorlaNo;

public class PR_Menu_PushNotification : PR_Object
{
    private float btnHeight = 60;
    private string status = string.Empty;

    private string recipientID = "665256952";
    private string pushMessage = "Hello! Welcome to PlayRivals";

	// Use this for initialization
	void Start () 
    {
	    
	}

    void OnGUI()
    {
        GUILayout.Label("Status : " + status);

        if (GUILayout.Button("Register Device", GUILayout.Height(40)))
        {
            // Registration passes the GCM ID held in PR_Config.
            NorlaNo.PlayRivals_Push.RegisterDevice(PR_Config.AndroidGCMID);
        }

        if (GUILayout.Button("UnRegister Device", GUILayout.Height(40)))
        {
            NorlaNo.PlayRivals_Push.UnRegisterDevice();
        }

        if (GUILayout.Button("Get Gamer Info", GUILayout.Height(btnHeight)))
        {
            NorlaNo.PlayRivals.GetGamerInfo(true);
        }

     
        GUILayout.Space(30);
        
        // Both fields are stored back from TextField every frame, so edits persist until Send is
        // pressed.
        recipientID = GUILayout.TextField(recipientID, GUILayout.Width(150));
        pushMessage = GUILayout.TextField(pushMessage, GUILayout.Width(300));

        GUILayout.Space(30);

        if (GUILayout.Button("Send Push Notification", GUILayout.Height(40)))
        {
            NorlaNo.PlayRivals.SendPushNotification(recipientID, pushMessage, null);
        }

        GUILayout.Space(30);

        if (GUILayout.Button("Go Back to Main Menu", GUILayout.Height(40)))
        {
            Application.LoadLevel("PR_Menu_Main");
        }

        // Only the log panel is in an explicit area; the controls above are laid out from the
        // top-left corner.
        GUILayout.BeginArea(new Rect(320, 10, 600, 500));
        GUILayout.TextArea(PR_Config.Results, GUILayout.Width(500), GUILayout.Height(400));
        GUILayout.EndArea();
    }
}
