using System;
using System.Collections;

using UnityEngine;
using NorlaNo;

/// <summary>
/// HTTP calls of the PlayRivals SDK: to the backend at PR_Config's scheme, host and port, or to a full URL
/// (Graph API). WWW has no DELETE, so a DELETE is a form post with an X-HTTP-Method-Override header.
/// </summary>
public class PR_Connector : MonoBehaviour
{
	public PR_Connector()
	{}
	
	//holds the instance
	private static PR_Connector s_Instance = null;
	public static PR_Connector Instance 
	{
		get 
		{ 	
			if( s_Instance ==  null ) 
			{
				s_Instance = FindObjectOfType(typeof(PR_Connector)) as PR_Connector;
				if (s_Instance == null) 
				{
					UnityEngine.Debug.LogWarning("Could not locate an PR_Connector object. \n You have to have exactly one PR_Connector in the scene.");
				}
			}
			
			return s_Instance; 
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	#region Backend
	public void HttpGet(string url, Hashtable data, Func<WWW, int> callbackFunction = null)
	{
		StartCoroutine(HttpASyncCall(PR_HttpType.GET, BuildURL(PR_HttpType.GET, url, data), data, callbackFunction, true));
	}
	
	public void HttpPost(string url, Hashtable data, Func<WWW, int> callbackFunction = null)
	{
		StartCoroutine(HttpASyncCall(PR_HttpType.POST, BuildURL(PR_HttpType.POST, url, data), data, callbackFunction, true));
	}
	
	public void HttpDelete(string url, Hashtable data, Func<WWW, int> callbackFunction = null)
	{
		StartCoroutine(HttpASyncCall(PR_HttpType.DELETE, BuildURL(PR_HttpType.DELETE, url, data), data, callbackFunction, true));
	}
	
	/// <summary>
	/// The backend URL of an Open Graph object page, with its properties in the query.
	/// </summary>
	public string GetFBStoryURL(string baseUrl, Hashtable data)
	{
		return BuildURL(PR_HttpType.GET, baseUrl, data);
	}
	#endregion
	
	#region Full URL
	/// <summary>
	/// GET on a full URL; data (may be null) is added to its query.
	/// </summary>
	public void HttpGetWithUrl(string url, Hashtable data, Func<WWW, int> callbackFunction = null)
	{
		StartCoroutine(HttpASyncCall(PR_HttpType.GET, AddQuery(Escape(url), data), data, callbackFunction, false));
	}
	
	/// <summary>
	/// POST of data as a form to a full URL; the callback may be null.
	/// </summary>
	public void HttpPostWithUrl(string url, Hashtable data, Func<WWW, int> callbackFunction = null)
	{
		StartCoroutine(HttpASyncCall(PR_HttpType.POST, url, data, callbackFunction, false));
	}
	#endregion
	
	IEnumerator HttpASyncCall(PR_HttpType type, string url, Hashtable data, Func<WWW, int> callbackFunction, bool bBackend)
	{
		WWW www;
		if (type == PR_HttpType.GET)
		{
			www = new WWW(url);
		}
		else
		{
			WWWForm form = new WWWForm();
	        if(data != null)
	        {
		        foreach(DictionaryEntry pair in data) 
				{
		            form.AddField(pair.Key.ToString(), pair.Value.ToString());
		        }
	        }
			
			Hashtable headers = form.headers;
			if (bBackend)
				headers["Authorization"] = PR_Config.AppKey;
			if (type != PR_HttpType.POST)
				headers["X-HTTP-Method-Override"] = type.ToString();
			
			www = new WWW(url, form.data, headers);
		}
		yield return www;

		if (www.error != null)
		{
			UnityEngine.Debug.Log(www.error);
		}

		if (callbackFunction != null)
		{
			callbackFunction(www);
		}
	}
	
	string BuildURL(PR_HttpType type, string baseUrl, Hashtable data)
	{
		// Combine the root url
		string url = Escape(PR_Config.Scheme + PR_Config.Host + ":" + PR_Config.Port + "/" + baseUrl);

		// If the request is GET, attach the parameters.
		if (type == PR_HttpType.GET)
		{
			url = AddQuery(url, data);
			url += (url.Contains("?") ? "&" : "?") + "timestamp=" + Uri.EscapeDataString(System.DateTime.UtcNow.ToString());
		}

		UnityEngine.Debug.Log(type + " : " + url);
		
		return url;
	}
	
	static string AddQuery(string url, Hashtable data)
	{
		if (data != null) 
		{
			foreach (DictionaryEntry pair in data)
			{
				url += (url.Contains("?") ? "&" : "?") + pair.Key + "=" + Uri.EscapeDataString(Convert.ToString(pair.Value));
			}
		}
		return url;
	}
	
	static string Escape(string url)
	{
		return Uri.EscapeUriString(url).Replace("#", "%23");
	}
}
