/*
 * Wraps one named challenge on the challenge web service. Each request builds parameters from
 * PR_Config and the challenge description, then sends them through the Get, Post and Delete
 * helpers inherited from PR_Resource. Every request method takes an optional callback. When it is
 * null, a private default callback logs the response text (unless PR_Config.bReleaseVersion is
 * set) and appends it to the shared PR_Config.Results string. SetData fills the object from a
 * decoded response, and StartedAt is the base for the local day and week counters.
 */
using System;
using System.Collections;
using UnityEngine;

namespace NorlaNo
{
	public class PR_Challenge : PR_Resource 
	{
		/// <summary>
		/// Stays default(DateTime) until it is set directly or by SetData, and both counters
		/// measure from it.
		/// </summary>
		private DateTime startedAt;
		private string challengeDesc = string.Empty;
		
		public PR_Challenge()
		{
			
		}
		
		public PR_Challenge(string challengeDesc)
		{
			this.challengeDesc = challengeDesc;
		}
		
		public string ChallengeDesc { get { return challengeDesc; } }
		public DateTime StartedAt { get { return startedAt; } set { startedAt = value; } }
		
		/// <summary>
		/// Checks whether the challenge exists.
		/// </summary>
		public void IsChallengeExist(Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = new Hashtable();
			data.Add("app_key", PR_Config.AppKey);
			data.Add("game_id", PR_Config.GameID);
			data.Add("challenge_desc", challengeDesc);
			
			// A supplied callback replaces the default one entirely, so PR_Config.Results is not
			// appended to for that request.
			if (callbackFunction != null)
				this.Get("challenge/is_challenge_exist", data, callbackFunction);
			else
				this.Get("challenge/is_challenge_exist", data, CallbackChallengeExist);
		}
		
		/// <summary>
		/// Gets the challenge info.
		/// </summary>
		/// <param name='callbackFunction'>
		/// Callback function.
		/// </param>
		public void GetChallengeInfo(Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = new Hashtable();
			data.Add("app_key", PR_Config.AppKey);
			data.Add("game_id", PR_Config.GameID);
			data.Add("challenge_desc", challengeDesc);
			
			if (callbackFunction != null)
				Get("challenge", data, callbackFunction);
			else
				Get("challenge", data, CallbackChallengeInfo);
		}
		
		public int GetChallengeWeeks(DateTime time)
		{
			// The cast applies before the division, so whole days are counted first and then
			// integer-divided. For example, 20.9 days gives 20, then 2 weeks. A time 3.5 days
			// before StartedAt truncates toward zero to -3 and gives 0.
			TimeSpan ts = time - StartedAt; 
			return (int)ts.TotalDays / 7;
		}
		
		public int GetChallengeDays()
		{
			// Measured against the local clock; 6.9 elapsed days truncates to 6.
			TimeSpan ts = DateTime.Now - StartedAt;
			return (int)ts.TotalDays;
		}
		
		/// <summary>
		/// Starts the challenge.
		/// </summary>
		public void StartChallenge(DateTime startDate, Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = new Hashtable();
			data.Add("game_id", PR_Config.GameID);
			data.Add("app_key", PR_Config.AppKey);
			data.Add("challenge_desc", this.ChallengeDesc);
			data.Add("started_at", startDate);
			
			// The parameters are built first but sent only when the game id is non-zero and both
			// the app key and the description are non-empty. Otherwise a warning is logged and no
			// callback runs.
			if (PR_Config.GameID == 0 || PR_Config.AppKey == string.Empty || ChallengeDesc == string.Empty)
			{
				UnityEngine.Debug.LogWarning("Missing fields in creating Challenge Start function");
				return;
			}
			
			if (callbackFunction != null)
				Post("challenge/start_challenge", data, callbackFunction);
			else
				Post("challenge/start_challenge", data, CallbackStartChallenge);
		}
		
		/// <summary>
		/// Deletes the challenge.
		/// </summary>
		/// This should be only used by the administrator of your game.
		public void DeleteChallenge(Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = new Hashtable();
			data.Add("app_key", PR_Config.AppKey);
			data.Add("resource_key", this.ResourceKey);
			data.Add("game_id", PR_Config.GameID);
			
			// Deletion is addressed by resource key rather than description, so the key has to be
			// set first, for example by SetData. With a null or empty key nothing is sent.
			if (ResourceKey == null || ResourceKey == string.Empty)
			{
				UnityEngine.Debug.LogWarning("Resource Key shouldn't be null while deleting the challenge");
				return;
			}
			
			if (callbackFunction != null)
				Delete("challenge/delete_challenge", data, callbackFunction);
			else
				Delete("challenge/delete_challenge", data, CallbackDeleteChallenge); 
		}

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name='data'>
		/// Data.
		/// </param>
		public void SetData(Hashtable data, bool bDebug = false) // Challenge
		{
			// Parsing PR_Challenge Data
			this.ID = PR_Utility.ParseInt(data, "id");
			this.ResourceKey = PR_Utility.ParseString(data, "resource_key");
			// Overwrites the description given to the constructor, so later requests from this
			// object use the server's value.
			this.challengeDesc = PR_Utility.ParseString(data, "challenge_desc"); 
			this.StartedAt = PR_Utility.ParseDate(data, "started_at"); 
			this.CreatedAt = PR_Utility.ParseDate(data, "created_at");
			this.UpdatedAt = PR_Utility.ParseDate(data, "updated_at");
			
			if (bDebug)
			{
			}
		}		

		int CallbackChallengeExist(WWW www)
		{
			if (!PR_Config.bReleaseVersion){
				UnityEngine.Debug.Log("Challenge Exist? : " + www.text);
			}
			// Each response is appended with no separator, so several responses run together in
			// the shared string.
			PR_Config.Results += www.text;
			return 0;
		}
		
		int CallbackChallengeInfo(WWW www)
		{
			if (!PR_Config.bReleaseVersion){
			UnityEngine.Debug.Log("Challenge Info : " + www.text);
			}
			PR_Config.Results += www.text;
			return 0;
		}
		
		int CallbackStartChallenge(WWW www)
		{	
			if (!PR_Config.bReleaseVersion){
			UnityEngine.Debug.Log("Create Challenge status : " + www.text);
			}
			PR_Config.Results += www.text;
	        return 0;
		}
		
		int CallbackDeleteChallenge(WWW www)
		{	
			if (!PR_Config.bReleaseVersion){
			UnityEngine.Debug.Log("Delete Challenge status : " + www.text);
			}
			PR_Config.Results += www.text;
	        return 0;
		}
		
	} // PR_Challenge
}
