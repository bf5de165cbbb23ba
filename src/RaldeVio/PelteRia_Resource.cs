/*
 * Base class for the ad network's request objects. It holds name and description fields and
 * forwards Get and Post to the PelteRia_Connector scene instance, which builds the URL from
 * PelteRia_Config.
 */
using System;
using System.Collections;
using UnityEngine;

namespace RaldeVio
{
	public class PelteRia_Resource
	{
		private int id = new int();
		private string name = string.Empty;
		private string description = string.Empty;
		
		public PelteRia_Resource()
		{}
		
		// Getters and Setters
		public string Name { get { return name; } set { name = value; } }	
		public string Description { get { return description; } set { description = value; } }

		/// <summary>
		/// A PelteRia_Connector must exist in the scene; otherwise Instance logs a warning and
		/// returns null.
		/// </summary>
		protected void Get(string baseUrl, Hashtable data, Func<WWW, int> callbackFunction = null)
		{
			PelteRia_Connector.Instance.HttpGet(baseUrl, data, callbackFunction, false);
		}
		
		protected void Post(string baseUrl, Hashtable data, Func<WWW, int> callbackFunction = null)
		{
			PelteRia_Connector.Instance.HttpPost(baseUrl, data, callbackFunction, false);
		}
	} // End of Resource
}
