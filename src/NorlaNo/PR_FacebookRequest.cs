using System.Collections;

namespace NorlaNo
{
	/// <summary>
	/// One Facebook app request sent to the signed-in user.
	/// </summary>
	public class PR_FacebookRequest
	{
		public string message = string.Empty;
		public string sender_id = string.Empty;
		public string app_name = string.Empty;
		
		private string request_id = string.Empty;
		
		public PR_FacebookRequest()
		{
		}
		
		/// <summary>
		/// Reads one element of the Graph "data" array of app requests.
		/// </summary>
		public void SetData(Hashtable data)
		{
			this.request_id = PR_Utility.ParseString(data, "id");
			this.message = PR_Utility.ParseString(data, "message");
			
			if (data["from"] != null)
				this.sender_id = PR_Utility.ParseString((Hashtable)data["from"], "id");
			if (data["application"] != null)
				this.app_name = PR_Utility.ParseString((Hashtable)data["application"], "name");
		}
		
		/// <summary>
		/// Deletes the request on Facebook (a Graph post with method=delete).
		/// </summary>
		public void DeleteAppRequest()
		{
			Hashtable data = new Hashtable();
			data.Add("access_token", PR_Config.FBAccessToken);
			data.Add("method", "delete");
			
			PR_Connector.Instance.HttpPostWithUrl("https://graph.facebook.com/" + request_id, data, null);
		}
	}
}
