/*
 * Builds the parameter tables for one gamer's backend calls and sends them through PR_Resource's
 * Get, Post, Delete and List, which hand them to PR_Connector's coroutines. Every table starts
 * from NewData, so FacebookID must be set, by a constructor or by SetData, before any call. A
 * passed callback replaces the default one, and then nothing here logs the reply, appends it to
 * PR_Config.Results or fills this object. Calls return at once, so this gamer's fields change only
 * later, when CallbackGamer runs on a create or load reply.
 */
using System;
using System.Collections;
using UnityEngine;

namespace NorlaNo
{
	/// <summary>
	/// A player on the backend, known by its Facebook id, with its scores, score arrays, ranks, prefs and custom objects.
	/// Without a callback, a reply is logged and added to PR_Config.Results; a gamer reply also fills this gamer.
	/// </summary>
	public class PR_Gamer : PR_Resource 
	{
		/// <summary>
		/// Sent by CreateGamer. SetData overwrites it with the server's "gamer_name".
		/// </summary>
		private string name = string.Empty;
		private string email = string.Empty;
		
		/// <summary>
		/// Leaves FacebookID empty. PlayRivals.Initialise uses this constructor and then fills the
		/// gamer with SetData.
		/// </summary>
		public PR_Gamer()
		{
		}
		
		public PR_Gamer(string facebookID)
		{
			this.FacebookID = facebookID;
		}
		
		public PR_Gamer(string name, string email, string facebookID)
		{
			this.name = name;
			this.email = email;
			this.FacebookID = facebookID;
		}
		
		public string Name { get { return name; } }
		public string Email { get { return email; } }
		
		#region Gamer
		public void CreateGamer(Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = NewData();
			data.Add("gamer_name", name);
			data.Add("email", email);
			
			// With the default CallbackGamer, the reply fills ID and ResourceKey, which
			// DeleteGamer and ResetGamer send later.
			Post("gamer/create_gamer", data, callbackFunction != null ? callbackFunction : CallbackGamer);
		}
		
		public void LoadGamer(Func<WWW, int> callbackFunction = null)
		{
			Get("gamer/load_gamer", NewData(), callbackFunction != null ? callbackFunction : CallbackGamer);
		}
		
		public void DeleteGamer(Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = NewData();
			// ResourceKey stays empty until a gamer reply has been read by SetData, so calling
			// this earlier sends an empty key.
			data.Add("resource_key", this.ResourceKey);
			
			// PR_Connector sends this as a form post with the header X-HTTP-Method-Override set to
			// DELETE.
			Delete("gamer/delete_gamer", data, callbackFunction != null ? callbackFunction : CallbackGamerStatus);
		}
		
		public void Count(Func<WWW, int> callbackFunction = null)
		{
			Get("gamer/count", NewData(), callbackFunction != null ? callbackFunction : CallbackGamerStatus);
		}
		
		/// <summary>
		/// Clears the gamer's scores, prefs and custom objects.
		/// </summary>
		public void ResetGamer(Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = NewData();
			data.Add("resource_key", this.ResourceKey);
			
			Post("gamer/reset_gamer", data, callbackFunction != null ? callbackFunction : CallbackGamerStatus);
		}
		
		/// <summary>
		/// Fills the gamer from a gamer reply.
		/// </summary>
		public void SetData(Hashtable data)
		{
			// A missing or unparsable key does not throw: the parse helpers log a warning and give
			// 0, an empty string or the current UTC time.
			this.ID = PR_Utility.ParseInt(data, "id");
			this.ResourceKey = PR_Utility.ParseString(data, "resource_key");
			this.name = PR_Utility.ParseString(data, "gamer_name");
			// Copies the name into the base class's field as well, so GamerName and Name agree.
			this.GamerName = this.name;
			this.email = PR_Utility.ParseString(data, "email");
			// A reply without "facebook_id" sets this to empty, and every later NewData then sends
			// an empty id.
			this.FacebookID = PR_Utility.ParseString(data, "facebook_id");
			this.CreatedAt = PR_Utility.ParseDate(data, "created_at");
			this.UpdatedAt = PR_Utility.ParseDate(data, "updated_at");
		}
		#endregion
		
		#region Scores
		public void SetScore(string scoreDesc, int score, Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = NewData();
			data.Add("score_desc", scoreDesc);
			// The int reaches the form through ToString in PR_Connector.
			data.Add("score_data", score);
			
			Post("score/set_score", data, callbackFunction != null ? callbackFunction : CallbackScores);
		}
		
		/// <summary>
		/// The scores go as one CSV string, e.g. "120,80,0".
		/// </summary>
		public void SetScoresArray(string scoreDesc, int[] scores, Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = NewData();
			data.Add("score_desc", scoreDesc);
			// For example, {120, 80, 0} gives "120,80,0". An empty array gives an empty string.
			data.Add("score_data", string.Join(",", Array.ConvertAll(scores, s => s.ToString())));
			
			Post("score/set_scores_array", data, callbackFunction != null ? callbackFunction : CallbackScores);
		}
		
		public void FriendsScoresArrayList(ArrayList friendIDs, string scoreDesc, int limit, int page, Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = FriendsData(friendIDs, scoreDesc);
			data.Add("limit", limit);
			data.Add("page", page);
			
			// List is a GET, so every parameter, limit and page included, goes into the URL query,
			// followed by a timestamp.
			List("score/friends_scores_array_list", data, callbackFunction != null ? callbackFunction : CallbackScores);
		}
		
		public void ScoreList(Func<WWW, int> callbackFunction = null)
		{
			List("score/scores_list", NewData(), callbackFunction != null ? callbackFunction : CallbackScores);
		}
		
		public void FriendsScoreList(ArrayList friendIDs, string scoreDesc, int limit, int page, Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = FriendsData(friendIDs, scoreDesc);
			data.Add("limit", limit);
			data.Add("page", page);
			
			List("score/friends_scores_list", data, callbackFunction != null ? callbackFunction : CallbackScores);
		}
		#endregion
		
		#region Ranks
		/// <summary>
		/// The reply holds "rank", 1 for the best score of all gamers.
		/// </summary>
		public void GetGlobalRank(string scoreDesc, Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = NewData();
			data.Add("score_desc", scoreDesc);
			
			Get("score/global_rank", data, callbackFunction != null ? callbackFunction : CallbackRanks);
		}
		
		/// <summary>
		/// The rank among the friends and the gamer.
		/// </summary>
		public void GetFacebookRank(string scoreDesc, ArrayList friendIDs, Func<WWW, int> callbackFunction = null)
		{
			Get("score/facebook_rank", FriendsData(friendIDs, scoreDesc), callbackFunction != null ? callbackFunction : CallbackRanks);
		}
		
		/// <summary>
		/// Up to limit ranked scores around the gamer's own.
		/// </summary>
		public void GetGlobalScoresList(string scoreDesc, int limit, Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = NewData();
			data.Add("score_desc", scoreDesc);
			data.Add("limit", limit);
			
			List("score/global_rank_list", data, callbackFunction != null ? callbackFunction : CallbackRanks);
		}
		
		public void GetFacebookScoresList(string scoreDesc, string[] friendIDs, int limit, Func<WWW, int> callbackFunction = null)
		{
			// The array is wrapped in an ArrayList so that FriendsData can join it like the
			// ArrayList overloads do.
			Hashtable data = FriendsData(new ArrayList(friendIDs), scoreDesc);
			data.Add("limit", limit);
			
			List("score/facebook_rank_list", data, callbackFunction != null ? callbackFunction : CallbackRanks);
		}
		#endregion
		
		#region Prefs and Custom Objects
		public void SetGamePrefs(string prefsDesc, string prefsData, Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = NewData();
			data.Add("prefs_desc", prefsDesc);
			data.Add("prefs_data", prefsData);
			
			Post("prefs/set_prefs", data, callbackFunction != null ? callbackFunction : CallbackPrefs);
		}
		
		public void GetGamePrefs(string prefsDesc, Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = NewData();
			data.Add("prefs_desc", prefsDesc);
			
			Get("prefs/get_prefs", data, callbackFunction != null ? callbackFunction : CallbackPrefs);
		}
		
		public void PrefsList(Func<WWW, int> callbackFunction = null)
		{
			List("prefs/prefs_list", NewData(), callbackFunction != null ? callbackFunction : CallbackPrefs);
		}
		
		public void SetCustomObject(string objectDesc, string objectData, Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = NewData();
			data.Add("object_desc", objectDesc);
			data.Add("object_data", objectData);
			
			Post("object/set_object", data, callbackFunction != null ? callbackFunction : CallbackCustomObject);
		}
		
		public void GetCustomObject(string objectDesc, Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = NewData();
			data.Add("object_desc", objectDesc);
			
			Get("object/get_object", data, callbackFunction != null ? callbackFunction : CallbackCustomObject);
		}
		
		public void CustomObjectsList(Func<WWW, int> callbackFunction = null)
		{
			List("object/objects_list", NewData(), callbackFunction != null ? callbackFunction : CallbackCustomObject);
		}
		#endregion
		
		#region Data
		/// <summary>
		/// Every call names the game and the gamer.
		/// </summary>
		Hashtable NewData()
		{
			// A new table for each call. Hashtable.Add throws on a duplicate key, so callers must
			// not add app_key, game_id or facebook_id again.
			Hashtable data = new Hashtable();
			data.Add("app_key", PR_Config.AppKey);
			data.Add("game_id", PR_Config.GameID);
			data.Add("facebook_id", this.FacebookID);
			return data;
		}
		
		/// <summary>
		/// The friends' ids go as one CSV string.
		/// </summary>
		Hashtable FriendsData(ArrayList friendIDs, string scoreDesc)
		{
			Hashtable data = NewData();
			data.Add("score_desc", scoreDesc);
			// For example, ["11", "22"] gives "11,22". A null list throws NullReferenceException,
			// and a non-string element makes the typed ToArray throw InvalidCastException.
			data.Add("friend_ids", string.Join(",", (string[])friendIDs.ToArray(typeof(string))));
			return data;
		}
		#endregion
		
		#region Callback
		int CallbackGamer(WWW www)
		{
			// Only a reply without a transport error fills the gamer. A failed reply is still
			// logged and appended below.
			if (www.error == null)
				SetData((Hashtable)MiniJSON.jsonDecode(www.text));
			
			// The int result is not read by PR_Connector. All the defaults return 0.
			return CallbackResults("Gamer : ", www);
		}
		
		int CallbackGamerStatus(WWW www)
		{
			return CallbackResults("Gamer status : ", www);
		}
		
		int CallbackScores(WWW www)
		{
			return CallbackResults("Scores : ", www);
		}
		
		int CallbackRanks(WWW www)
		{
			return CallbackResults("Ranks : ", www);
		}
		
		int CallbackPrefs(WWW www)
		{
			return CallbackResults("Game Prefs : ", www);
		}
		
		int CallbackCustomObject(WWW www)
		{
			return CallbackResults("Custom Object : ", www);
		}
		
		int CallbackResults(string title, WWW www)
		{
			// Logging is skipped in release builds, but the reply is always appended.
			if (!PR_Config.bReleaseVersion){
				UnityEngine.Debug.Log(title + www.text);
			}
			// Replies are appended one after another with no separator between them.
			PR_Config.Results += www.text;
			return 0;
		}
		#endregion
	} // PR_Gamer
}
