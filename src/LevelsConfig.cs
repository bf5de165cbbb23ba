/*
 * Loads the level table once in Awake, turning each JSON object into a GameLevel in file order.
 * GetLevelInfo indexes that list directly, so an index past the end throws. The singleton is found
 * with FindObjectOfType and cleared on quit.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The level table (Resources/Levels/LevelsConfig), one GameLevel per zero-based level index.
/// </summary>
public class LevelsConfig : MonoBehaviour {

	#region Public Singleton 
	protected static LevelsConfig s_Instance = null;
	public static LevelsConfig instance{
		get{
			if(s_Instance == null){
				s_Instance = FindObjectOfType(typeof(LevelsConfig)) as LevelsConfig;
				if (s_Instance == null) 
					Debug.Log("Could not locate an LevelsConfig object. \n You have to have exactly one LevelsConfig in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit () {
		s_Instance = null; 
	}
	#endregion
	
	private ArrayList levels;
	
	void Awake () {
		levels = new ArrayList();
		
		TextAsset table = (TextAsset)Resources.Load("Levels/LevelsConfig");
		// The table's top level must be a JSON array of objects; anything else fails the casts.
		foreach(Hashtable data in (ArrayList)MiniJSON.jsonDecode(table.text)){
			GameLevel level = new GameLevel();
			level.SetData(data);
			levels.Add(level);
		}
	}
	
	public GameLevel GetLevelInfo(int levelIndex){
		return (GameLevel)levels[levelIndex];
	}
}
