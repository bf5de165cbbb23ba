/*
 * Holds a scene singleton for the share call and static helpers that read values from decoded
 * reply tables. The singleton is found with FindObjectOfType on first access and cleared on quit.
 * The parse helpers never throw on a missing key. They log a warning and return a fallback: an
 * empty string, 0, or the current UTC time.
 */
using System;
using System.Collections;
using NorlaNo;

using UnityEngine;

/// <summary>
/// Parsing helpers for the SDK's replies, and the screenshot share.
/// </summary>
public class PR_Utility : MonoBehaviour
{	
	public PR_Utility()
	{}
	
	private static PR_Utility s_Instance = null;
	public static PR_Utility instance 
	{
		get 
		{
			if (s_Instance == null) 
			{
				// When no PR_Utility is in the scene, this logs a warning and returns null, so
				// callers of instance would throw.
				s_Instance = FindObjectOfType(typeof(PR_Utility)) as PR_Utility;
				if (s_Instance == null) 
				{
					UnityEngine.Debug.LogWarning("Could not locate an PR_Utility object. \n You have to have exactly one PR_Utility in the scene.");
				}
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		// Clearing the cache makes the next access search the scene again.
		s_Instance = null;
	}
	
	#region Share
	/// <summary>
	/// Posts a photo to the wall of "to" (Graph photos) with the message. The callback gets the reply; without one
	/// it is logged and added to PR_Config.Results.
	/// </summary>
	public void ShareScreenshotOnWall(string to, string message, Func<WWW, int> callbackFunction)
	{
		// The post carries the message; no screen image is read here (nothing is drawn to read).
		Hashtable data = new Hashtable();
		data.Add("access_token", PR_Config.FBAccessToken);
		data.Add("message", message);
		
		// The "to" id goes into the path as it is, and data is sent as form fields.
		PR_Connector.Instance.HttpPostWithUrl("https://graph.facebook.com/" + to + "/photos", data, callbackFunction != null ? callbackFunction : CallbackShare);
	}
	
	int CallbackShare(WWW www)
	{
		if (!PR_Config.bReleaseVersion){
			UnityEngine.Debug.Log("Screenshot shared : " + www.text);
		}
		PR_Config.Results += www.text;
		return 0;
	}
	#endregion
	
	#region Parse
    public static string ParseString(Hashtable data, string name)
    {
	    if (data[name] != null)
	    {
	    	// A non-string value, such as a number, throws InvalidCastException here. The entity
	    	// is turned back into "@", so "a&#x0040;b" becomes "a@b".
	    	return ((string)data[name]).Replace("&#x0040;", "@");
		}
	    
	    UnityEngine.Debug.LogWarning("String : Cannot parse the value of " + name);
	    
	    return string.Empty;
    }
	
	public static int ParseInt(Hashtable data, string name)
	{
	    int result;
		
	    // The value is parsed from its text, so "12" gives 12 but "12.5" fails and gives 0.
	    if (data[name] != null && int.TryParse(data[name].ToString(), out result))
	    {	    	
	    	return result;
		}
		
	    UnityEngine.Debug.LogWarning("Integer : Cannot parse the value of " + name);
	    
	    return 0;
	}
	
	public static int ParseIntFromString(string value)
	{
	    int result;
		
	    if (int.TryParse(value, out result))
	    {	    	
	    	return result;
		}
		
	    UnityEngine.Debug.LogWarning("Integer : Cannot parse the value of " + value);
	    
	    return 0;
	}
	
	public static double ParseDouble(Hashtable data, string name)
	{
	    double result;
		
	    if (data[name] != null && double.TryParse(data[name].ToString(), out result))
	    {	    	
	    	return result;
		}
		
	    UnityEngine.Debug.LogWarning("Double : Cannot parse the value of " + name);
	    
	    return 0;
	}
	
	public static DateTime ParseDate(Hashtable data, string name)
	{
	    DateTime result;
		
	    // A non-string value throws on the cast. The fallback of the current UTC time makes a
	    // missing date look like "now".
	    if (data[name] != null && DateTime.TryParse((string)data[name], out result))
		    return result;
		
	    UnityEngine.Debug.LogWarning("Date : Cannot parse the value of " + name);
	    
	    return DateTime.UtcNow;		
	}
	
	/// <summary>
	/// Here name holds the date text itself, and a failed parse falls back to the current UTC time,
	/// the same as ParseDate.
	/// </summary>
	public static DateTime ParseDateFromString(string name)
	{
	    DateTime result;
		
	    if (DateTime.TryParse(name, out result))
		    return result;
		
	    UnityEngine.Debug.LogWarning("Date : Cannot parse the value of " + name);
	    
	    return DateTime.UtcNow;		
	}
	#endregion
}
