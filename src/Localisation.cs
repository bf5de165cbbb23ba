/*
 * Loads localised strings from seven JSON text assets into one table keyed by ID during Awake,
 * then returns the text for the current language on request. Each asset must decode to a JSON
 * array of objects that LanguageText reads. All entries share one map, so an ID must be unique
 * across every asset. A failed lookup logs a warning and returns "Error".
 */
using UnityEngine;
using System.Collections;

public class Localisation : MonoBehaviour
{
	
	
	#region Public Singleton 
	protected static Localisation s_Instance = null;
	public static Localisation instance{
		get{
			if(s_Instance == null){
				s_Instance = FindObjectOfType(typeof(Localisation)) as Localisation;
				if (s_Instance == null) 
					Debug.Log("Could not locate an Localisation object. \n You have to have exactly one Localisation in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit () {
		s_Instance = null; 
	}
	#endregion
	
	public TextAsset LanguageConfig_Achievements;
	public TextAsset LanguageConfig_Facebook;
	public TextAsset LanguageConfig_MiscA;
	public TextAsset LanguageConfig_MiscB;
	public TextAsset LanguageConfig_Objectives;
	public TextAsset LanguageConfig_Store;
	public TextAsset LanguageConfig_Tips;
	
	protected Hashtable stringIDMap;
	
	protected ELanguage curLanguage;
	
	
	
	/// <summary>
	/// Every lookup reads this value, so changing it needs no reload and the next GetText returns
	/// text in the new language.
	/// </summary>
	public ELanguage Language{  
		get{
			return curLanguage;
		}
		set{
			curLanguage =value;
		}
	}
	
	void Awake(){
		stringIDMap = new Hashtable();
		
		SetupLanguages();
		
	}
	
	public string GetText(string textID){
		return GetLocalisedText(textID.ToString());
	}
	
	/// <summary>
	/// The map is cleared first, so calling this again reloads the strings instead of adding
	/// duplicates. A repeated ID makes Hashtable.Add throw, which stops loading the rest of that
	/// asset.
	/// </summary>
	public void SetupLanguages (){		
		stringIDMap.Clear();
		
		SetupLanguage(LanguageConfig_Achievements);
		SetupLanguage(LanguageConfig_Facebook);
		SetupLanguage(LanguageConfig_MiscA);
		SetupLanguage(LanguageConfig_MiscB);
		SetupLanguage(LanguageConfig_Objectives);
		SetupLanguage(LanguageConfig_Store);
		SetupLanguage(LanguageConfig_Tips);
	}
	
	private void SetupLanguage(TextAsset config){
		if(config == null){
			Debug.LogWarning("TextAsset Doesn't exist");
			return;
		}
		
		ArrayList stringsToLoad = new ArrayList();
		stringsToLoad =  MiniJSON.jsonDecode(config.text) as ArrayList;
		
		foreach(Hashtable stringData in stringsToLoad){
			LanguageText newString = new LanguageText();
			newString.SetData(stringData);
			stringIDMap.Add(newString.ID.ToString(),newString);
		}
	}
	
	private string GetLocalisedText(string key)
	{
		LanguageText textData = null;
		string text = "Error";
		
		if(stringIDMap == null){
			Debug.LogWarning("StringID Map is null");
			return text;
		}
		
		if(stringIDMap.ContainsKey(key)){
			textData = (LanguageText)(stringIDMap[key]);
			
		}else{
			Debug.LogWarning(string.Format("ID with {0} currently not existed in the list",key));
			return text;
		}
		if(textData == null){
			Debug.LogWarning(string.Format("ID with {0} currently not existed in the list",key));
			return text;
		}
		
		// A language with no case here leaves the result as "Error".
		switch(Language){
			case ELanguage.ELang_English: text = textData.English; break;
			case ELanguage.ELang_Myanmar: text = textData.Myanmar; break;
			case ELanguage.ELang_China: text = textData.Chinese; break;
		}
		
		return text;
	}
	
}
