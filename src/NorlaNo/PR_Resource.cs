using System;
using System.Collections;
using UnityEngine;

namespace NorlaNo
{
	/// <summary>
	/// Base of every backend resource: the fields the server sends for all of them, and the calls to the backend.
	/// </summary>
	public class PR_Resource
	{
		private int id = new int();
		private string resourceKey = string.Empty;
		private string gamerName = string.Empty;
		private string facebookID = string.Empty;
		private DateTime createdAt;
		private DateTime updatedAt;
		private DateTime expiredAt;
		
		public PR_Resource()
		{}
		
		// Getters and Setters
		public int ID { get { return id; } set { id = value; } }
		public string ResourceKey { get { return resourceKey; } protected set { resourceKey = value; } }
		public string GamerName { get { return gamerName; } set { gamerName = value; } }
		public string FacebookID { get { return facebookID; } set { facebookID = value; } }
		public DateTime CreatedAt { get { return createdAt; } set { createdAt = value; } }
		public DateTime UpdatedAt { get { return updatedAt; } set { updatedAt = value; } }
		public DateTime ExpiredAt { get { return expiredAt; } set { expiredAt = value; } }

		protected void Get(string baseUrl, Hashtable data, Func<WWW, int> callbackFunction = null)
		{
			PR_Connector.Instance.HttpGet(baseUrl, data, callbackFunction);
		}
		
		protected void Post(string baseUrl, Hashtable data, Func<WWW, int> callbackFunction = null)
		{
			PR_Connector.Instance.HttpPost(baseUrl, data, callbackFunction);
		}
		
		protected void Delete(string baseUrl, Hashtable data, Func<WWW, int> callbackFunction = null)
		{
			PR_Connector.Instance.HttpDelete(baseUrl, data, callbackFunction);
		}
		
		/// <summary>
		/// Lists are read with GET.
		/// </summary>
		protected void List(string baseUrl, Hashtable data, Func<WWW, int> callbackFunction = null)
		{
			PR_Connector.Instance.HttpGet(baseUrl, data, callbackFunction);
		}
	} // End of Resource
}
