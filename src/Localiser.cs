/*
 * Writes the localised text for textID onto the tk2dTextMesh on the same object, wrapped at
 * CharactersPerLine, either at Start or whenever Activate is called.
 */
using UnityEngine;

public class Localiser : MonoBehaviour {
	
	public string textID = "ID_None";
	public int CharactersPerLine = 50;
	public bool bActivateOnStart = true;
	private tk2dTextMesh txtMesh;
	
	
	void Start () {
		txtMesh = GetComponent<tk2dTextMesh>();
		if(bActivateOnStart)
			Activate();
	}
	
	public void Activate(){
		string loc = "Error";
		if(textID != "ID_None")
			loc = Localisation.instance.GetText(textID);
		
		loc = Utility.lineWrap(loc,CharactersPerLine,true);
		
		txtMesh.text = loc;
		txtMesh.Commit();
	}
}
