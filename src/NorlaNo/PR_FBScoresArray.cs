using System;
using System.Collections;

namespace NorlaNo
{
	/// <summary>
	/// Gamer score array, this is to save user scores as CSV string.
	/// </summary>
	public class PR_FBScoresArray : PR_Resource
	{
		private string scoreDesc = string.Empty;
		private string scoreData = string.Empty;
		private int curLevel;
		public int[] levelScores;

		public PR_FBScoresArray ()
		{
		}

		public PR_FBScoresArray (string scoreDesc)
		{
			this.scoreDesc = scoreDesc;
			this.scoreData = string.Empty;
		}

		#region Facebook
		public string ScoreDesc
		{
			get { return this.scoreDesc; }
		}
		
		public string ScoreData
		{
			get { return this.scoreData; }
			set { this.scoreData = value; }
		}

		public int CurLevel
		{
			get { return this.curLevel; }
			set { this.curLevel = value; }
		}
		
		public void SetData(Hashtable data)
		{
			this.ID = PR_Utility.ParseInt(data, "id");
			this.GamerName = PR_Utility.ParseString(data, "gamer_name");
			this.FacebookID = PR_Utility.ParseString(data, "facebook_id");
			this.scoreDesc = PR_Utility.ParseString(data, "score_desc");
			this.scoreData = PR_Utility.ParseString(data, "score_data");
			this.CreatedAt = PR_Utility.ParseDate(data, "created_at");
			this.UpdatedAt = PR_Utility.ParseDate(data, "updated_at");
			// Must run after scoreData is assigned, since the current level is derived from it.
			this.curLevel = this.CalculateLevelScores ();
		}

		/// <summary>
		/// Parses scoreData such as "120,80,0,0" into levelScores and returns the count of leading
		/// nonzero scores, here 2. Empty data returns 0 and leaves levelScores as it was.
		/// </summary>
		public int CalculateLevelScores ()
		{
			int i = 0;
			if (this.scoreData != string.Empty) {
				string[] array = this.scoreData.Split (','); // Split CSV string into array of score records
				if (array != null) {
					this.levelScores = new int[array.Length]; // Make an array of num level based on CSV record
					foreach (string number in array) {
						this.levelScores [i] = PR_Utility.ParseIntFromString (number); // Get each gamer level scores
						// A zero score marks the first unplayed level, so counting stops there and
						// later entries keep their default of zero.
						if (this.levelScores [i] == 0) {
							break;
						}
						i++;
					}
				}
			}
			return i;
		}

		#endregion /* Facebook */

	}
}
