using System;
using System.Collections;
using UnityEngine;

namespace NorlaNo
{
	/// <summary>
	/// The SDK's entry: Facebook sign-in, dialogs and requests, push, in-app billing and the home-screen shortcut.
	/// The native work goes to the native plug-ins; their results come back through PR_PluginsManager and PR_StoreKitManager.
	/// </summary>
	public static class PlayRivals
	{
		#region Facebook
		/// <summary>
		/// Starts the Facebook plug-in and brings back the profile and gamer saved by SaveGamerInfo.
		/// </summary>
		public static void Initialise()
		{
			FacebookNative.Init(PR_Config.FBAppID);
			
			string profile = PlayerPrefs.GetString(PR_Prefs.FacebookProfile.ToString(), string.Empty);
			string gamer = PlayerPrefs.GetString(PR_Prefs.GamerProfile.ToString(), string.Empty);
			if (PR_Facebook.fbProfile == null && profile != string.Empty)
			{
				PR_Facebook.profileText = profile;
				PR_Facebook.fbProfile = new PR_FBProfile();
				PR_Facebook.fbProfile.SetData((Hashtable)MiniJSON.jsonDecode(profile));
			}
			if (PR_Facebook.prGamer == null && gamer != string.Empty)
			{
				PR_Facebook.gamerText = gamer;
				PR_Facebook.prGamer = new PR_Gamer();
				PR_Facebook.prGamer.SetData((Hashtable)MiniJSON.jsonDecode(gamer));
			}
		}
		
		public static bool IsSessionValid()
		{
			return FacebookNative.IsSessionValid();
		}
		
		/// <summary>
		/// Loads the user (see PR_Facebook); without a session it signs in first when bLogin is set.
		/// </summary>
		public static void GetGamerInfo(bool bLogin)
		{
			if (IsSessionValid())
				PR_Facebook.LoadProfile();
			else if (bLogin)
				FacebookNative.Login(PR_Config.androidPermissions);
		}
		
		public static void LogoutFacebook()
		{
			FacebookNative.Logout();
			PR_Config.FBAccessToken = string.Empty;
			
			PR_Facebook.fbProfile = null;
			PR_Facebook.profilePicture = null;
			PR_Facebook.prGamer = null;
			PR_Facebook.fbInstalledFriendsList = null;
			PR_Facebook.profileText = null;
			PR_Facebook.gamerText = null;
			SaveGamerInfo(false);
		}
		
		/// <summary>
		/// Saves the loaded profile and gamer to the player prefs, or clears them.
		/// </summary>
		public static void SaveGamerInfo(bool bSave)
		{
			if (bSave && PR_Facebook.profileText != null && PR_Facebook.gamerText != null)
			{
				PlayerPrefs.SetString(PR_Prefs.FacebookProfile.ToString(), PR_Facebook.profileText);
				PlayerPrefs.SetString(PR_Prefs.GamerProfile.ToString(), PR_Facebook.gamerText);
			}
			else if (!bSave)
			{
				PlayerPrefs.DeleteKey(PR_Prefs.FacebookProfile.ToString());
				PlayerPrefs.DeleteKey(PR_Prefs.GamerProfile.ToString());
			}
			PlayerPrefs.Save();
		}
		
		public static void SendAppRequest(string toFacebookID, string message)
		{
			FacebookNative.AppRequestDialog(toFacebookID, message);
		}
		
		public static void SendAppRequestToFriends(string message)
		{
			FacebookNative.AppRequestDialog(null, message);
		}
		
		/// <summary>
		/// The app requests sent to the user; the reply is {"data":[request, ...]}.
		/// </summary>
		public static void GetAppRequests(Func<WWW, int> callbackFunction)
		{
			Hashtable data = new Hashtable();
			data.Add("access_token", PR_Config.FBAccessToken);
			
			PR_Connector.Instance.HttpGetWithUrl("https://graph.facebook.com/me/apprequests", data, callbackFunction);
		}
		
		public static void FacebookPostDialog(string to, string name, string caption, string description, string link, string picture, string message)
		{
			FacebookNative.FeedDialog(to, name, caption, description, link, picture, message);
		}
		
		/// <summary>
		/// Posts to the wall of "to" without a dialog.
		/// </summary>
		public static void BragMessage(string to, string name, string caption, string description, string link, string picture, string message, Func<WWW, int> callbackFunction)
		{
			Hashtable data = new Hashtable();
			data.Add("access_token", PR_Config.FBAccessToken);
			data.Add("name", name);
			data.Add("caption", caption);
			data.Add("description", description);
			data.Add("link", link);
			data.Add("picture", picture);
			data.Add("message", message);
			
			PR_Connector.Instance.HttpPostWithUrl("https://graph.facebook.com/" + to + "/feed", data, callbackFunction != null ? callbackFunction : CallbackBrag);
		}
		#endregion
		
		#region Push
		public static void SendPushNotification(string recipientID, string message, Func<WWW, int> callbackFunction)
		{
			Hashtable data = new Hashtable();
			data.Add("app_key", PR_Config.AppKey);
			data.Add("game_id", PR_Config.GameID);
			data.Add("sender_id", PR_Facebook.prGamer != null ? PR_Facebook.prGamer.FacebookID : string.Empty);
			data.Add("recipient_id", recipientID);
			data.Add("message", message);
			
			PR_Connector.Instance.HttpPost("push/send_push", data, callbackFunction != null ? callbackFunction : CallbackPush);
		}
		#endregion
		
		#region Billing
		public static void StartInAppBilling()
		{
			BillingNative.Start(PR_Config.AndroidPublicKey);
		}
		
		public static void StopInAppBilling()
		{
			BillingNative.Stop();
		}
		
		public static void PurchaseItem(string productID)
		{
			BillingNative.Purchase(productID);
		}
		
		public static void RequestProducts()
		{
			BillingNative.RequestProducts();
		}
		
		public static void RestoreTransaction()
		{
			BillingNative.RestoreTransactions();
		}
		#endregion
		
		#region Device
		public static void CreateShortcut(string appName)
		{
			ShortcutNative.CreateShortcut(appName);
		}
		#endregion
		
		#region Callback
		static int CallbackBrag(WWW www)
		{
			if (!PR_Config.bReleaseVersion){
				UnityEngine.Debug.Log("Brag : " + www.text);
			}
			PR_Config.Results += www.text;
			return 0;
		}
		
		static int CallbackPush(WWW www)
		{
			if (!PR_Config.bReleaseVersion){
				UnityEngine.Debug.Log("Push : " + www.text);
			}
			PR_Config.Results += www.text;
			return 0;
		}
		#endregion
	}
}
