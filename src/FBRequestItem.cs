/*
 * Shows one incoming friend request about lives and acts on it. Initialise reads the message to
 * tell whether it gives or asks for a life, strips the marker, sets the button label and starts
 * loading the sender's picture. Accepting a gift adds a life, capped at the maximum, while
 * accepting an ask sends a life back; either path may post a story through the Graph API. Accept
 * and Close both delete the request, then shrink and destroy the item.
 */
using UnityEngine;
using System.Collections;
using NorlaNo;

public class FBRequestItem : MonoBehaviour 
{
	public Transform IconSpawnPoint;
	public GameObject ProfilePicture;
	
	public tk2dTextMesh txtDescription;
	public QuadButton btnAccept;
	public QuadButton btnClose;
	
	private RequestType requestType;
	private string title;
	private string description;
	
	private PR_FacebookRequest fbRequest;
	
	void Start () 
	{
		btnAccept.SetListenerObject(this.gameObject);
		btnClose.SetListenerObject(this.gameObject);
		
		btnAccept.AddEventListener("onAccept");
		btnClose.AddEventListener("onClose");
	}

	// Initialise object with the data
	public void Initialise(PR_FacebookRequest fbRequest)
	{
		this.fbRequest = fbRequest;
		
		description = fbRequest.message;
		// The message text sets the type, with the "Asking Life" marker checked first. The
		// parenthesised marker is then removed from the shown text.
		if (description.Contains("Asking Life"))
		{
			description = description.Replace("(Asking Life)", string.Empty);
			requestType = RequestType.AskForLife;
			btnAccept.Text = "Help";
		}
		else if (description.Contains("Sending Life"))
		{
			description = description.Replace("(Sending Life)", string.Empty);
			requestType = RequestType.SendLife;
			btnAccept.Text = "Accept";
		}
		
		txtDescription.text = description;
        txtDescription.Commit();

		// The picture is applied later, in CallbackProfilePicture.
		PR_Facebook.DownloadFriendPicture(fbRequest.sender_id, false, CallbackProfilePicture);
	}
	
	void Hide()
	{
		// Deletes the request before animating, so it is consumed whether accepted or dismissed.
		fbRequest.DeleteAppRequest();
		
		iTweenUtility.ScaleObjectTo(gameObject, Vector3.zero, iTween.EaseType.easeInQuart, GlobalVariables.transitionTime, 0f);
		Destroy(this.gameObject, GlobalVariables.transitionTime + 0.2f);
	}
	
	public void onAccept()
	{
		if (requestType == RequestType.SendLife)
		{//for request to life, add life
			PlayerProfile.Lifes++;
			// Keeps lives within 0 to MaxLifes; at the maximum the increment is undone.
			PlayerProfile.Lifes = Mathf.Clamp(PlayerProfile.Lifes, 0, PlayerProfile.MaxLifes);
			PlayerInfoBox.instance.UpdateLife();
			
			// The story is posted only when autosharing is on; the life is added either way.
			if (CP_Utility.bFacebookAutoshare)
			{//publish action story for accepting a life
				Hashtable param = new Hashtable();
				param.Add("prefix", "candy-pop");
		        param.Add("fb_app_id", PR_Config.FBAppID);
		        param.Add("type", "candy-pop:life");
		        param.Add("title", "A wonderful heart that can be used in Candy Pop game.");
		        param.Add("image", Config_Links.pictureLink_Heart);
				
				string FB_URL = "https://graph.facebook.com/me/candy-pop:received";

				Hashtable paramURL = new Hashtable();	
				paramURL.Add ("access_token", PR_Config.FBAccessToken);
				// The story object goes in as a URL built from param.
				paramURL.Add ("life", PR_Connector.Instance.GetFBStoryURL("fb_story", param));
				
				PR_Connector.Instance.HttpPostWithUrl(FB_URL, paramURL, null);
			}			
		}
		else if (requestType == RequestType.AskForLife)
		{//for ask for life, accept to help
			// Sending a life back needs a valid session; otherwise GetGamerInfo(true) is called,
			// and Hide still deletes the request.
			if (PlayRivals.IsSessionValid())
			{
				PlayRivals.SendAppRequest(fbRequest.sender_id, Localisation.instance.GetText("ID_SendLife"));
				
				Hashtable param = new Hashtable();
				param.Add("prefix", "candy-pop");
		        param.Add("fb_app_id", PR_Config.FBAppID);
		        param.Add("type", "candy-pop:life");
		        param.Add("title", "A precious Life");
		        param.Add("image", Config_Links.pictureLink_Heart);
				
				string FB_URL = "https://graph.facebook.com/me/candy-pop:gave";

				Hashtable paramURL = new Hashtable();	
				paramURL.Add ("access_token", PR_Config.FBAccessToken);
				paramURL.Add ("life", PR_Connector.Instance.GetFBStoryURL("fb_story", param));
				
				PR_Connector.Instance.HttpPostWithUrl(FB_URL, paramURL, null);
			}
			else
			{
				PlayRivals.GetGamerInfo(true);
			}
		}
		
		Hide();
	}
	
	public void onClose()
	{
		Hide();
	}
	
	// Callback for display of this profile picture
	// @www		Profile picture
	int CallbackProfilePicture(WWW www)
	{
		// On error a warning is logged and the texture is left unchanged; both paths return 0.
		if (www.error == null)
		{
			// Skips applying the texture when no picture object is assigned.
			if (ProfilePicture != null)
			{
				ProfilePicture.renderer.material.mainTexture = www.texture;
			}
		}
		else
		{
			Debug.LogWarning(www.error);
		}

		return 0;
	}	
}
