/*
 * Debug screen with one button per ad network request. Its app list callback decodes the JSON
 * reply and logs each app's name.
 */
using UnityEngine;
using System.Collections;
using RaldeVio;

public class TestPelteRia : MonoBehaviour 
{	 
	/// <summary>
	/// Each click creates a fresh request object. The analytics buttons pass no callback, so they
	/// rely on the default logging callbacks.
	/// </summary>
	void OnGUI () 
	{
		if (GUILayout.Button("Get App List", GUILayout.Width(150)))
		{
			RaldeVio.PelteRia_Campaign campaign = new RaldeVio.PelteRia_Campaign();
			campaign.GetAppList(CallbackAppList);
		}
		
		if (GUILayout.Button("Increase Show Count", GUILayout.Width(150)))
		{
			RaldeVio.PelteRia_Analytics analytics = new RaldeVio.PelteRia_Analytics();
			analytics.IncreaseShowedCount();
		}
		
		if (GUILayout.Button("Increase Click Count", GUILayout.Width(150)))
		{
			RaldeVio.PelteRia_Analytics analytics = new RaldeVio.PelteRia_Analytics();
			analytics.IncreaseClickedCount();
		}
	}
	
	int CallbackAppList(WWW www)
	{
		if (www.error == null)
		{  	
			// Any reply that is not a JSON array, such as an error object, is logged raw instead
			// of being parsed.
			if (!(MiniJSON.jsonDecode(www.text) is ArrayList))
			{
				UnityEngine.Debug.Log (www.text);
				return 0;				
			}
			
			ArrayList results = (ArrayList) MiniJSON.jsonDecode(www.text);
			foreach (Hashtable data in results)
			{
				RaldeVio.PelteRia_App app = new RaldeVio.PelteRia_App();
				app.SetData(data);
				
				UnityEngine.Debug.Log(app.Name);
			}
		}
		else
			UnityEngine.Debug.Log(www.error);
		
		return 0;
	}
}
