using System;
using System.Collections;
using System.Diagnostics;

using UnityEngine;
using RaldeVio;

#if UNITY_WP8
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
#endif

public class PelteRia_Connector : MonoBehaviour
{
	public PelteRia_Connector()
	{}
	
	//holds the instance
	private static PelteRia_Connector s_Instance = null;
	public static PelteRia_Connector Instance 
	{
		get 
		{ 	
			if( s_Instance ==  null ) 
			{
				s_Instance = FindObjectOfType(typeof(PelteRia_Connector)) as PelteRia_Connector;
				if (s_Instance == null) 
				{
					UnityEngine.Debug.LogWarning("Could not locate an PelteRia_Connector object. \n You have to have exactly one PelteRia_Connector in the scene.");
				}
			}
			
			return s_Instance; 
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	public void HttpGet(string url, Hashtable data, Func<WWW, int> callbackFunction = null, bool bPlainUrl = false)
	{
		StartCoroutine(HttpASyncCall(PelteRia_HttpType.GET, url, data, callbackFunction, bPlainUrl));
	}
	
	public void HttpPost(string url, Hashtable data, Func<WWW, int> callbackFunction = null, bool bPlainUrl = false)
	{
		StartCoroutine(HttpASyncCall(PelteRia_HttpType.POST, url, data, callbackFunction, bPlainUrl));
	}
	
	public void DownloadPicture(string url, Func<WWW, int> callbackFunction)
	{
		StartCoroutine(DownloadPictureASync(url, callbackFunction));
	}
	
	IEnumerator HttpASyncCall(PelteRia_HttpType type, string baseUrl, Hashtable data, Func<WWW, int> callbackFunction, bool bPlainUrl = false)
	{
		string url = baseUrl;
		
		if (!bPlainUrl)
			url = BuildURL(type, baseUrl, data);
		
		if (type == PelteRia_HttpType.GET)
		{
			WWW www = new WWW(url);
			yield return www;

			if (www.error != null)
			{
				UnityEngine.Debug.Log(www.error);
			}

			if (callbackFunction != null)
				callbackFunction(www);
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
			byte[] rawData = form.data;

			headers["Authorization"] = PelteRia_Config.CampaignKey;

			WWW www = new WWW(url, rawData, headers);
			yield return www;

			if (www.error != null)
			{
				UnityEngine.Debug.Log(www.error);
			}

			if (callbackFunction != null)
				callbackFunction(www);
		}
	}
	
	IEnumerator DownloadPictureASync(string url, Func<WWW, int> callbackFunction = null)
	{	
		WWW www = new WWW(url);
		yield return www;

		if (www.error != null)
		{
			UnityEngine.Debug.LogWarning(www.error);
		}
		
		if (callbackFunction != null)
		{
			callbackFunction(www);
		}

	}
	
	string BuildURL(PelteRia_HttpType type, string baseUrl, Hashtable data)
	{
		// Combine the root url
		string url 		= PelteRia_Config.Scheme + PelteRia_Config.Host + ":" + PelteRia_Config.Port + "/";

		// Append URI
		url 		   += baseUrl;

		// If the request is GET, attachi the parameters.
		if (type == PelteRia_HttpType.GET)
		{
			if (data != null) 
			{
				int iCount = 0;
				foreach (DictionaryEntry pair in data)
				{
					if (iCount == 0)
						url += "?" + pair.Key + "=" + Uri.EscapeDataString(Convert.ToString(pair.Value));
					else
						url += "&" + pair.Key + "=" + Uri.EscapeDataString(Convert.ToString(pair.Value));
					iCount++;
				}
				url += "&timestamp=" + Uri.EscapeDataString(System.DateTime.UtcNow.ToString());	
			}
			else
				url +=  "?timestamp=" + Uri.EscapeDataString(System.DateTime.UtcNow.ToString());	
		}

		url = url.Replace("\r\n", "\n");
		
		UnityEngine.Debug.Log(type + " : " + url);
		
		return url;
	}
}
