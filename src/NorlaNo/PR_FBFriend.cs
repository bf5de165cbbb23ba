using System;
using System.Collections;
using UnityEngine;

namespace NorlaNo
{
	/// <summary>
	/// The signed-in user's Facebook friends.
	/// </summary>
	public class PR_FBFriend
	{
		private Func<WWW, int> callbackFunction;
		
		public PR_FBFriend()
		{
		}
		
		/// <summary>
		/// Loads the friends who play the game into PR_Facebook.fbInstalledFriendsList, then calls the callback
		/// (without one, the reply is logged and added to PR_Config.Results).
		/// </summary>
		public void GetInstalledFriendsList(Func<WWW, int> callbackFunction)
		{
			this.callbackFunction = callbackFunction;
			
			Hashtable data = new Hashtable();
			data.Add("fields", "id,name,installed");
			data.Add("access_token", PR_Config.FBAccessToken);
			
			PR_Connector.Instance.HttpGetWithUrl("https://graph.facebook.com/me/friends", data, CallbackFriends);
		}
		
		int CallbackFriends(WWW www)
		{
			if (www.error == null)
			{
				ArrayList friends = new ArrayList();
				foreach (Hashtable friend in (ArrayList)((Hashtable)MiniJSON.jsonDecode(www.text))["data"])
				{
					if (friend["installed"] != null && (bool)friend["installed"])
						friends.Add(friend);
				}
				PR_Facebook.fbInstalledFriendsList = friends;
			}
			
			if (callbackFunction != null)
				return callbackFunction(www);
			
			if (!PR_Config.bReleaseVersion){
				UnityEngine.Debug.Log("Installed Friends : " + www.text);
			}
			PR_Config.Results += www.text;
			return 0;
		}
	}
}
