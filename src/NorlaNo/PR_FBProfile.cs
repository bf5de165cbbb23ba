using System.Collections;

namespace NorlaNo
{
	/// <summary>
	/// The signed-in Facebook user, as the Graph "me" call gives it.
	/// </summary>
	public class PR_FBProfile
	{
		public string id = string.Empty;
		public string name = string.Empty;
		public string email = string.Empty;
		
		public PR_FBProfile()
		{
		}
		
		public void SetData(Hashtable data)
		{
			this.id = PR_Utility.ParseString(data, "id");
			this.name = PR_Utility.ParseString(data, "name");
			this.email = PR_Utility.ParseString(data, "email");
		}
	}
}
