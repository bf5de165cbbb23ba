/*
 * Holds one localised string entry, an ID with its English, Myanmar and Chinese texts, filled from
 * one parsed JSON row by SetData.
 */
using UnityEngine;
using System.Collections;

public class LanguageText
{
	public string ID;
	public string English;
	public string Myanmar;
	public string Chinese;
	
	
	public LanguageText(){
		
	}
	
	
	public void SetData(Hashtable data){
		ID = PR_Utility.ParseString(data,"ID");
		English = PR_Utility.ParseString(data,"English");
		Myanmar = PR_Utility.ParseString(data,"Myanmar");
		Chinese = PR_Utility.ParseString(data,"Chinese");
	}
	
	
}
