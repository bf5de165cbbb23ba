/*
 * Static connection settings for the ad network: the campaign key and id, plus the scheme, host
 * and port from which PelteRia_Connector.BuildURL assembles every request URL.
 */
using UnityEngine;

namespace RaldeVio
{
	public class PelteRia_Config
	{
		public PelteRia_Config ()
		{
		}

		private static string campaignKey = "YOUR_CAMPAIGN_KEY";
		private static string campaignID = "1";
		
		private static string scheme = "http://";
		private static string host = "api.adnetwork.example";
		private static string port = "80";
		
		//-- Getters and Setters
		public static string CampaignKey { get { return campaignKey; } }
		public static string CampaignID { get { return campaignID; } }
		public static string Scheme { get { return scheme; } }
		public static string Host { get { return host; } }
		public static string Port { get { return port; } }
	} // Config
}
