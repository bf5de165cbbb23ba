using System.Collections;
using System.Collections.Generic;

namespace NorlaNo
{
	/// <summary>
	/// Custom object, this is to save a description with its data string.
	/// </summary>
	public class PR_CustomObject : PR_Resource
	{
		/// <summary>
		/// Both fields start empty, so a default-built object exposes empty strings rather than
		/// null until SetData fills it.
		/// </summary>
		private string objectDesc = string.Empty;
		private string objectData = string.Empty;

		public PR_CustomObject ()
		{
		}

		public PR_CustomObject (string objectDesc)
		{
			this.objectDesc = objectDesc;
			this.objectData = string.Empty;
		}

		#region Resource
		public string ObjectDesc
		{
			get { return this.objectDesc; }
		}
		
		public string ObjectData
		{
			get { return this.objectData; }
		}
		
		/// <summary>
		/// Overwrites every field, including ID and timestamps, from one server record, so the keys
		/// here must match the server's field names.
		/// </summary>
		public void SetData(Hashtable data)
		{
			this.ID = PR_Utility.ParseInt(data, "id");
			this.objectDesc = PR_Utility.ParseString(data, "object_desc");
			this.objectData = PR_Utility.ParseString(data, "object_data");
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
