/*
 * Static helpers for the ad network client: a one-time cache of the promoted app list, and lenient
 * parsers for decoded JSON hashtables. CacheApps requests the list through PelteRia_Campaign.
 * CallbackAppList turns each JSON object into a PelteRia_App in pelteRiaItemsList, and marks the
 * cache only after a response decodes to an array. When a value is missing or unparsable, the
 * parsers log a warning and return a fallback: an empty string, 0, false or the current UTC time.
 */
using System;
using System.Collections;
using RaldeVio;

using UnityEngine;

public class PelteRia_Utility : MonoBehaviour
{	
	public PelteRia_Utility()
	{}
	
	static bool bCached = false;
	public static bool HasCached { get { return bCached; } }
	
	public static ArrayList pelteRiaItemsList;
	
	/// <summary>
	/// Caches the apps.
	/// </summary>
	public static void CacheApps()
	{
		// bCached is set only after a successful array reply, so a call made before that reply
		// arrives, or after a failed one, sends another request.
		if (bCached)
			return;
		
		pelteRiaItemsList = new ArrayList();
		RaldeVio.PelteRia_Campaign campaign = new RaldeVio.PelteRia_Campaign();
		campaign.GetAppList(CallbackAppList);
	}
	
	static int CallbackAppList(WWW www)
	{
		// Reset the app list
		if (pelteRiaItemsList != null)
			pelteRiaItemsList.Clear();
		else
			pelteRiaItemsList = new ArrayList();
		
		
		if (www.error == null)
		{ 	
			// An error-free body that is not a JSON array is logged, leaving the list empty and
			// the cache unset.
			if (!(MiniJSON.jsonDecode(www.text) is ArrayList))
			{
				UnityEngine.Debug.Log (www.text);
				return 0;				
			}

			bCached = true;
			ArrayList results = (ArrayList) MiniJSON.jsonDecode(www.text);
			// The foreach casts every element to Hashtable, so the array has to hold JSON objects.
			foreach (Hashtable data in results)
			{ 
				PelteRia_App app = new PelteRia_App();
				app.SetData(data);
				pelteRiaItemsList.Add(app);
			}
		}
		else
			UnityEngine.Debug.Log(www.error);
		
		return 0;
	}
	
    public static string ParseString(Hashtable data, string name)
    {
	    if (data[name] != null)
	    {
	    	// The value is cast rather than converted, so it has to be a string; for example
	    	// "a&#x0040;b" becomes "a@b".
	    	return ((string)data[name]).Replace("&#x0040;", "@");
		}
	    
	    UnityEngine.Debug.LogWarning("String : Cannot parse the value of " + name);
	    
	    return string.Empty;
    }
	
	public static int ParseInt(Hashtable data, string name)
	{
		
	    int result;
		
	    // Parses the value's ToString text: "42" or a boxed 42 gives 42, while "4.5" fails and
	    // gives 0.
	    if (data[name] != null && int.TryParse(data[name].ToString(), out result))
	    {	    	
	    	return int.Parse(data[name].ToString());
		}
		
	    UnityEngine.Debug.LogWarning("Integer : Cannot parse the value of " + name);
	    
	    return 0;
	}
	
	public static int ParseIntFromString(string value)
	{
	    int result;
		
	    if (int.TryParse(value, out result))
	    {	    	
	    	return int.Parse(value);
		}
		
	    UnityEngine.Debug.LogWarning("Integer : Cannot parse the value of " + value);
	    
	    return 0;
	}
	
	public static double ParseDouble(Hashtable data, string name)
	{
		
	    double result;
		
	    if (data[name] != null && double.TryParse(data[name].ToString(), out result))
	    {	    	
	    	return double.Parse(data[name].ToString());
		}
		
	    UnityEngine.Debug.LogWarning("Double : Cannot parse the value of " + name);
	    
	    return 0;
	}
	
	public static bool ParseBool(Hashtable data, string name)
	{
	    bool result;
		
	    // bool.TryParse accepts "true" or "False" in any case, but "1" fails and gives false.
	    if (data[name] != null && bool.TryParse(data[name].ToString(), out result))
	    {	    	
	    	return bool.Parse(data[name].ToString());
		}
		
	    UnityEngine.Debug.LogWarning("Boolean : Cannot parse the value of " + name);
	    
	    return false;
	}
	
	public static DateTime ParseDate(Hashtable data, string name)
	{
	    DateTime result;
		
	    // Parsed with the current culture's rules. A fallback DateTime.UtcNow looks the same to
	    // callers as a real value.
	    if (data[name] != null && DateTime.TryParse((string)data[name], out result))
		    return DateTime.Parse((string)data[name]);
		
	    UnityEngine.Debug.LogWarning("Date : Cannot parse the value of " + name);
	    
	    return DateTime.UtcNow;		
	}
	
	public static DateTime ParseDateFromString(string name)
	{
	    DateTime result;
		
	    if (DateTime.TryParse(name, out result))
		    return DateTime.Parse(name);
		
	    UnityEngine.Debug.LogWarning("Date : Cannot parse the value of " + name);
	    
	    return DateTime.UtcNow;		
	}
}
