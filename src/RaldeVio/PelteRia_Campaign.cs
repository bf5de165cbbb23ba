/*
 * Requests the campaign's app list with a GET to campaign/apps, passing the campaign key as
 * resource_key. With no callback given, the response or error is only logged.
 */
using System;
using System.Collections;
using UnityEngine;

namespace RaldeVio
{
	public class PelteRia_Campaign : PelteRia_Resource 
	{
		public PelteRia_Campaign()
		{
		}
		
		/// <summary>
		/// Get the App List
		/// </summary>
		public void GetAppList(Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = new Hashtable();
			data.Add("resource_key", RaldeVio.PelteRia_Config.CampaignKey);
			if (callbackFunction != null)
				Get("campaign/apps", data, callbackFunction);
			else
				Get("campaign/apps", data, callbackDefaults);
		}
		
		int callbackDefaults(WWW www)
		{
			if (www.error == null)
				UnityEngine.Debug.Log(www.text);
			else
				UnityEngine.Debug.Log(www.error);
			
			return 0;
		}
	}
}
