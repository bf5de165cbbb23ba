/*
 * Shows a menu of buttons for Facebook dialogs, app requests and story posts made through
 * PlayRivals and PR_Connector, plus a scrolling area that lists received app requests. Start calls
 * PlayRivals.Initialise and creates requestsList before the first OnGUI. Get App Requests passes
 * CallbackRequests, which refills requestsList from the response, and OnGUI draws each entry with
 * an Accept button every frame.
 */
using UnityEngine;
using System.Collections;
using NorlaNo;

public class PR_Menu_FacebookDialogs : PR_Object
{
	/// <summary>
	/// Holds PR_FacebookRequest objects built from the last successful Get App Requests response.
	/// </summary>
	ArrayList requestsList;
	
	float btnHeight = 60;	
	
	Vector2 scrollPosition = Vector2.zero;

	// post message
	string strMessage = "I am using PlayRivals API for mobile facebook data backend and it's really cool.";

	void Start() 
	{
		PlayRivals.Initialise();
		requestsList = new ArrayList();

	}
	
	void OnGUI()
	{	
		GUILayout.BeginArea(new Rect(10, 10, 400, 800));
		
		if (GUILayout.Button("Get Gamer Info", GUILayout.Height(btnHeight)))
		{
			PlayRivals.GetGamerInfo(true);
		}		
		
		GUILayout.BeginHorizontal();
		GUILayout.Label("Message : ", GUILayout.Width(100));
		// The typed text is shared by the post dialog and both app request buttons.
		strMessage = GUILayout.TextArea(strMessage, GUILayout.Width(500), GUILayout.Height(100));
		GUILayout.EndHorizontal();
		
		if (GUILayout.Button("Post Dialog Test", GUILayout.Height(btnHeight)))
		{
			string picture = "http://images.example/albums/game/GameLogo.png";
			
			// Sends the dialog to the fixed id shown, with the typed message as its last argument.
			PlayRivals.FacebookPostDialog(
				"100000001", 
				"Dialog Test", "Dialog Caption", 
				"This is a test post dialog message", 
				"http://playrivals.com", 
				picture, 
				strMessage);
		}
		
		
		if (GUILayout.Button("Send App Request", GUILayout.Height(btnHeight)))
		{
			PlayRivals.SendAppRequest("100000001", strMessage);
		}

		if (GUILayout.Button("Send App Requests to friends", GUILayout.Height(btnHeight)))
		{
			PlayRivals.SendAppRequestToFriends(strMessage);
		}		
		
		if (GUILayout.Button("Get App Requests", GUILayout.Height(btnHeight)))
		{
			PlayRivals.GetAppRequests(CallbackRequests);
		}				
		
		if (GUILayout.Button("Publish Story", GUILayout.Height(btnHeight)))
		{
			// article describes the story object; GetFBStoryURL turns it into the value of the
			// action's level field, which is posted with the access token to the action endpoint.
			Hashtable article = new Hashtable();
			article.Add("prefix", "candy-pop");
			article.Add("fb_app_id", PR_Config.FBAppID);
			article.Add("type", "candy-pop:level");
			article.Add("title", "Level " + PlayerProfile.CurLevel);
			article.Add("image", Config_Links.pictureLink_Level);	
			
			string postURL = "https://graph.facebook.com/me/candy-pop:completed";
			
			Hashtable action = new Hashtable();
			action.Add("access_token", PR_Config.FBAccessToken);
			action.Add("level", PR_Connector.Instance.GetFBStoryURL("fb_story", article));

			PR_Connector.Instance.HttpPostWithUrl(postURL, action, null);
		}

		if (GUILayout.Button("Give Life", GUILayout.Height(btnHeight)))
		{
			// Same steps as Publish Story with a life object and the gave action; Receive Life
			// differs only in its title and action.
			Hashtable article = new Hashtable();
			article.Add("prefix", "candy-pop");
			article.Add("fb_app_id", PR_Config.FBAppID);
			article.Add("type", "candy-pop:life");
			article.Add("title", "A  precious Life");
			article.Add("image", Config_Links.pictureLink_Heart);
			
			string postURL = "https://graph.facebook.com/me/candy-pop:gave";
			
			Hashtable action = new Hashtable();
			action.Add("access_token", PR_Config.FBAccessToken);
			action.Add("life", PR_Connector.Instance.GetFBStoryURL("fb_story", article));
			
			PR_Connector.Instance.HttpPostWithUrl(postURL, action, null);
		}
		
		if (GUILayout.Button("Receive Life", GUILayout.Height(btnHeight)))
		{
			Hashtable article = new Hashtable();
			article.Add("prefix", "candy-pop");
			article.Add("fb_app_id", PR_Config.FBAppID);
			article.Add("type", "candy-pop:life");
			article.Add("title", "A precious heart that can be used in Candy Pop game.");
			article.Add("image", Config_Links.pictureLink_Heart);
			
			string postURL = "https://graph.facebook.com/me/candy-pop:received";
			
			Hashtable action = new Hashtable();
			action.Add("access_token", PR_Config.FBAccessToken);
			action.Add("life", PR_Connector.Instance.GetFBStoryURL("fb_story", article));
			
			PR_Connector.Instance.HttpPostWithUrl(postURL, action, null);
		}		
		GUILayout.Space(40);
		
		if (GUILayout.Button("Go Back", GUILayout.Height(btnHeight)))
		{
			Application.LoadLevel("PR_Menu_Main");
		}		
		
		GUILayout.EndArea();
		
		
		GUILayout.BeginArea(new Rect(420, 10, 600, 500));
		
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(600),GUILayout.Height(500));

		// Accept calls DeleteAppRequest but leaves the entry in requestsList until
		// CallbackRequests refills it.
		foreach(PR_FacebookRequest req in requestsList)
		{
			GUILayout.BeginHorizontal();
				GUILayout.Box(req.app_name);
				GUILayout.TextArea(req.message, 
					GUILayout.Width(200), GUILayout.Height(60));
			
				if (GUILayout.Button("Accept"))
				{
					req.DeleteAppRequest();
				}
			GUILayout.EndHorizontal();
		}
		GUILayout.EndScrollView();
		
		GUILayout.EndArea();
	}
	
	/// <summary>
	/// Rebuilds requestsList only when the request has no error, so a failure keeps the previous
	/// list. The response must be a JSON object whose data key holds an array of objects. The
	/// return value is always 0.
	/// </summary>
	int CallbackRequests(WWW www) 
	{
		if (www.error == null)  
		{				
			requestsList.Clear();
			
			Hashtable hash = (Hashtable)MiniJSON.jsonDecode(www.text);
			
			ArrayList data = (ArrayList)hash["data"];  // Data array
			
			foreach (Hashtable item in data) 
			{
				PR_FacebookRequest req = new PR_FacebookRequest();
				req.SetData(item);
				requestsList.Add(req);
			}				
			
			Debug.Log(www.text);
		} 
		else 
		{
			Debug.Log(www.error.ToString());
		}
		
		return 0;
	}
	
}
