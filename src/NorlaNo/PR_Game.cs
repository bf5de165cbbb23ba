/*
 * Queries and resets the current game's record on the server. Each request builds a hashtable with
 * the app key and game ID from PR_Config, so those must be set first, and then sends it with the
 * inherited Get or Post. When the caller supplies no callback, a private callback only writes the
 * response text to the log. The existence check and LoadGame use Get, while the reset uses Post.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace NorlaNo
{
	/// <summary>
	/// General game information: name, desc, key, tutorial, etc.
	/// </summary>
	public class PR_Game : PR_Resource
	{
		/// <summary>
		/// Nothing in this class assigns these, so AppUsername and AppPassword return an empty
		/// string here.
		/// </summary>
		private string app_username = string.Empty;
		private string app_password = string.Empty;

		public PR_Game ()
		{
		}

		public string AppUsername
		{
			get { return this.app_username; }
		}
		
		public string AppPassword
		{
			get { return this.app_password; }
		}

		/// <summary>
		/// Check if current game is exists from current account
		/// </summary>
		public void IsGameExist (System.Func<UnityEngine.WWW, int> callbackFunction = null)
		{
			Hashtable param = new Hashtable ();
			param.Add ("app_key", PR_Config.AppKey);
			param.Add ("game_id", PR_Config.GameID);

			if (callbackFunction != null) {
				this.Get ("game/is_game_exist", param, callbackFunction);
			} else {
				this.Get ("game/is_game_exist", param, CallbackGameExist);
			}
		}
		
		/// <summary>
		/// Request Game info from current game
		/// </summary>
		public void LoadGame (System.Func<UnityEngine.WWW, int> callbackFunction = null)
		{
			Hashtable param = new Hashtable ();
			param.Add ("app_key", PR_Config.AppKey);
			param.Add ("game_id", PR_Config.GameID);

			if (callbackFunction != null) {
				this.Get ("game/load_game", param, callbackFunction);
			} else {
				this.Get ("game/load_game", param, CallbackGameInfo);
			}
		}
		
		/// <summary>
		/// Request Reset a game data from current game
		/// </summary>
		public void ResetGameData (System.Func<UnityEngine.WWW, int> callbackFunction = null)
		{
			Hashtable param = new Hashtable ();
			param.Add ("app_key", PR_Config.AppKey);
			param.Add ("game_id", PR_Config.GameID);

			// The reset changes server data and goes out as Post; its default callback is the same
			// logger used by LoadGame.
			if (callbackFunction != null) {
				this.Post ("game/reset_game", param, callbackFunction);
			} else {
				this.Post ("game/reset_game", param, CallbackGameInfo);
			}
		}

		#region Callback

		private int CallbackGameExist (UnityEngine.WWW www)
		{
			UnityEngine.Debug.Log ("Gamer List : " + www.text);
			return 0;
		}
		
		/// <summary>
		/// Shared by LoadGame and ResetGameData; it logs the raw response and returns 0 without
		/// parsing anything.
		/// </summary>
		private int CallbackGameInfo (UnityEngine.WWW www)
		{
			UnityEngine.Debug.Log ("Gamer List : " + www.text);
			return 0;
		}

		#endregion /* Callback */
	}
}
