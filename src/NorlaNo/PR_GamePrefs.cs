using System.Collections;
using System.Collections.Generic;

namespace NorlaNo
{
	/// <summary>
	/// Gamer general prefs, this is to save user preferences or game status like facebook, etc.
	/// </summary>
	public class PR_GamePrefs : PR_Resource
	{
		/// <summary>
		/// Both fields start empty, so a default-built instance exposes empty strings rather than
		/// null until SetData runs.
		/// </summary>
		private string prefsDesc = string.Empty;
		private string prefsData = string.Empty;

		public PR_GamePrefs ()
		{
		}

		public PR_GamePrefs (string prefsDesc)
		{
			this.prefsDesc = prefsDesc;
			this.prefsData = string.Empty;
		}

		#region Resource
		public string PrefsDesc
		{
			get { return this.prefsDesc; }
		}
		
		public string PrefsData
		{
			get { return this.prefsData; }
		}
		
		/// <summary>
		/// Overwrites every field, including ID and timestamps, from one server record keyed by the
		/// server's field names.
		/// </summary>
		public void SetData(Hashtable data)
		{
			this.ID = PR_Utility.ParseInt(data, "id");
			this.prefsDesc = PR_Utility.ParseString(data, "prefs_desc");
			this.prefsData = PR_Utility.ParseString(data, "prefs_data");
			this.CreatedAt = PR_Utility.ParseDate(data, "created_at");
			this.UpdatedAt = PR_Utility.ParseDate(data, "updated_at");
		}
		
		#endregion /* Resource */
		
		#region Callback
		/// <summary>
		/// Logs the response of a Gamer Prefs list request
		/// </summary>
		private int CallbackPrefsList (UnityEngine.WWW www)
		{
			UnityEngine.Debug.Log ("Gamer Prefs List : " + www.text);
			return 0;
		}
		#endregion /* Callback */
	}
}
