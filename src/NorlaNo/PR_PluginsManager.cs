using System;
using UnityEngine;

namespace NorlaNo
{
	/// <summary>
	/// Receives the native Facebook plug-in's results: sign-in and dialogs.
	/// </summary>
	public class PR_PluginsManager : MonoBehaviour
	{
		public static event Action<string> dialogSucceedEvent;
		
		private static PR_PluginsManager s_Instance = null;
		public static PR_PluginsManager Instance 
		{
			get 
			{
				if (s_Instance == null) 
				{
					s_Instance = FindObjectOfType(typeof(PR_PluginsManager)) as PR_PluginsManager;
					if (s_Instance == null) 
					{
						UnityEngine.Debug.LogWarning("Could not locate an PR_PluginsManager object. \n You have to have exactly one PR_PluginsManager in the scene.");
					}
				}
				return s_Instance;
			}
		}
		
		void OnApplicationQuit()
		{
			s_Instance = null;
		}
		
		/// <summary>
		/// Signed in: keeps the token and loads the user (see PR_Facebook).
		/// </summary>
		public void FBLoginSucceed(string accessToken)
		{
			PR_Config.FBAccessToken = accessToken;
			PR_Facebook.LoadProfile();
		}
		
		/// <summary>
		/// A feed or request dialog was sent.
		/// </summary>
		public void FBDialogSucceed(string message)
		{
			if (!PR_Config.bReleaseVersion){
				UnityEngine.Debug.Log("Facebook dialog succeeded : " + message);
			}
			
			if (dialogSucceedEvent != null)
				dialogSucceedEvent(message);
		}
	}
}
