/*
 * Holds one gamer's numeric score record for a Facebook challenge and requests the game's global
 * score list. SetData fills the fields from a response hashtable. IsScoreExpired then compares the
 * challenge week of that record's UpdatedAt with the current week, using the shared
 * PR_Facebook.prChallenge, so it needs both loaded data and loaded challenge data to answer
 * meaningfully. GlobalHighscoreList sends its parameters through the inherited List call and falls
 * back to a logging callback when none is given.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace NorlaNo
{
	/// <summary>
	/// Gamer score, this is to save a user score.
	/// </summary>
	public class PR_FBScore : PR_Resource
	{
		private string scoreDesc = string.Empty;
		private double scoreData;
		private DateTime daily_expiry_date;
		private DateTime weekly_expiry_date;
		private DateTime weekly_created_at;
		private double daysOld;

		public PR_FBScore ()
		{
		}

		public PR_FBScore (string scoreDesc)
		{
			this.scoreDesc = scoreDesc;
			this.scoreData = 0;
		}
		#region Facebook

		public string ScoreDesc
		{
			get { return this.scoreDesc; }
		}
		
		public double ScoreData
		{
			get { return this.scoreData; }
			set { this.scoreData = value; }
		}

		public DateTime WeeklyCreatedAt
		{
			get { return this.weekly_created_at; }
			set { this.weekly_created_at = value; }
		}
		
		public DateTime DailyExpiryDate
		{
			get { return this.daily_expiry_date; }
			set { this.daily_expiry_date = value; }
		}
		
		public DateTime WeeklyExpiryDate
		{
			get { return this.weekly_expiry_date; }
			set { this.weekly_expiry_date = value; }
		}

		/// <summary>
		/// Request the global score list of current game
		/// </summary>
		public void GlobalHighscoreList(string scoreDesc, int limit = 10, int page = 1, System.Func<UnityEngine.WWW, int> callbackFunction = null)
		{
			// The app key and game ID come from the shared PR_Config, so those must be set before
			// this request is built.
			Hashtable param = new Hashtable();
			param.Add("score_desc", scoreDesc);
			param.Add("app_key", PR_Config.AppKey);
			param.Add("game_id", PR_Config.GameID);
			param.Add("limit", limit);
			param.Add("page", page);

			// Without a caller callback the response is only written to the log and nothing is
			// parsed into this object.
			if(callbackFunction != null) {
				this.List("score/global_scores_list", param, callbackFunction);
			} else {
				this.List("score/global_scores_list", param, CallbackGlobalScoresList);
			}
		}
		
		public void SetData(Hashtable data)
		{
			this.ID = PR_Utility.ParseInt(data, "id");
			this.GamerName = PR_Utility.ParseString(data, "gamer_name");
			this.FacebookID = PR_Utility.ParseString(data, "facebook_id");
			this.scoreDesc = PR_Utility.ParseString(data, "score_desc");
			this.scoreData = PR_Utility.ParseDouble(data, "score_data");
			this.CreatedAt = PR_Utility.ParseDate(data, "created_at");
			this.ExpiredAt = PR_Utility.ParseDate(data, "expired_at");
			this.UpdatedAt = PR_Utility.ParseDate(data, "updated_at");
		}

		/// <summary>
		/// Check if score is old and expired to retrieve, respective of challenging duration
		/// </summary>
		public bool IsScoreExpired(string desc)
		{
			// Without challenge data the week numbers can't be computed, so the record is treated
			// as not expired.
			if(PR_Facebook.prChallenge == null) {
				UnityEngine.Debug.LogWarning("Challenge Datas are not loaded");
				return false;
			}

			int curWeek = PR_Facebook.prChallenge.GetChallengeWeeks(DateTime.Now);
			int updatedWeek = PR_Facebook.prChallenge.GetChallengeWeeks(UpdatedAt);

			// Only a later challenge week counts as expired: a record updated in week 4 is expired
			// once now falls in week 5, but not while now is still week 4.
			if(curWeek > updatedWeek) {
				return true;
			} else {
				return false;
			}
		}

		#endregion /* Facebook */

		#region Callback		
		/// <summary>
		/// Logs the response of a global score list request
		/// </summary>
		private int CallbackGlobalScoresList (UnityEngine.WWW www)
		{
			UnityEngine.Debug.Log ("Global Score List : " + www.text);
			return 0;
		}
		#endregion /* Callback */
	}
}
