/*
 * Reports campaign events to the ad network. Each method posts the configured campaign key and id
 * to its own analytics endpoint through the inherited Post helper. If no callback is given, a
 * default one logs the response text or the error.
 */
using System;
using System.Collections;
using UnityEngine;

namespace RaldeVio
{
	public class PelteRia_Analytics : PelteRia_Resource 
	{
		public PelteRia_Analytics()
		{
		}
		
		/// <summary>
		/// Increases the clicked count.
		/// </summary>
		public void IncreaseClickedCount(Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = new Hashtable();
			data.Add("campaign_key", RaldeVio.PelteRia_Config.CampaignKey);
			data.Add("campaign_id", RaldeVio.PelteRia_Config.CampaignID);
			
			// A supplied callback replaces the logging default; the request itself is sent the
			// same way in either case.
			if (callbackFunction != null)
				Post("analytics/increase_clicked_count", data, callbackFunction);
			else
				Post("analytics/increase_clicked_count", data, callbackDefaults);
		}
		
		/// <summary>
		/// Increases the showed count.
		/// </summary>
		public void IncreaseShowedCount(Func<WWW, int> callbackFunction = null)
		{
			Hashtable data = new Hashtable();
			data.Add("campaign_key", RaldeVio.PelteRia_Config.CampaignKey);
			data.Add("campaign_id", RaldeVio.PelteRia_Config.CampaignID);
			
			if (callbackFunction != null)
				Post("analytics/increase_showed_count", data, callbackFunction);
			else
				Post("analytics/increase_showed_count", data, callbackDefaults);
		}
		
		int callbackDefaults(WWW www)
		{
			if (www.error == null)
				UnityEngine.Debug.Log(www.text);
			else
				UnityEngine.Debug.Log(www.error);
			
			// Always 0, so the value carries no status.
			return 0;
		}
	}
}
