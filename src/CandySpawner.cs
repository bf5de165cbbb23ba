/*
 * Keeps a single scene-wide candy spawner and fills its inherited objectsList with the candy
 * prefabs for the current level. The candy count is read from GlobalVariables.gameLevel, clamped
 * to 3 to 6, and mapped to that many prefab transforms from GameResources, whose static fields
 * must already be loaded.
 */
using UnityEngine;

/// <summary>
/// The spawner which would actually initialise the candy types used by the level
/// </summary>
public class CandySpawner : ObjectsSpawner 
{
	private static CandySpawner s_Instance = null;
	/// <summary>
	/// Finds the spawner on first use and caches it; when none is in the scene it logs and returns
	/// null, and the search runs again on the next access.
	/// </summary>
	public static CandySpawner instance {
		get {
			if(s_Instance == null) {
				s_Instance = GameObject.FindObjectOfType(typeof(CandySpawner)) as CandySpawner;	
				if (s_Instance == null)
					Debug.Log("Could not locate an CandySpawner object. \n You have to have exactly one CandySpawner in the scene.");
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit() {
		s_Instance = null;	
	}
	
	/// <summary>
	/// numTypes is # of types
	/// </summary>
	/// <param name="numTypes">
	/// A <see cref="System.Int32"/>
	/// of each candy types
	/// </param>
	public override void Initialise(int numTypes = 5)	
	{
		GameLevel info = GlobalVariables.gameLevel;
		numTypes = info.CandyTypes;
		
		// Example: CandyTypes 8 becomes 6 and adds all six prefabs, while 1 or 2 becomes 3 and
		// adds Apple, Blueberry and Grape.
		numTypes = Mathf.Clamp (numTypes, 3, 6);
		
		// Each case adds a prefix of the same fixed order (Apple, Blueberry, Grape, Mango, Pear,
		// Orange), appending to objectsList without clearing it.
		switch (numTypes)
		{
			case 2:
				objectsList.Add (GameResources.Candy_Apple.transform);
				objectsList.Add (GameResources.Candy_Blueberry.transform);
			
				break;
			case 3:
				objectsList.Add (GameResources.Candy_Apple.transform);
				objectsList.Add (GameResources.Candy_Blueberry.transform);
				objectsList.Add (GameResources.Candy_Grape.transform);
				break;
			case 4:
				objectsList.Add (GameResources.Candy_Apple.transform);
				objectsList.Add (GameResources.Candy_Blueberry.transform);
				objectsList.Add (GameResources.Candy_Grape.transform);
				objectsList.Add (GameResources.Candy_Mango.transform);
				break;
			case 5:
				objectsList.Add (GameResources.Candy_Apple.transform);
				objectsList.Add (GameResources.Candy_Blueberry.transform);
				objectsList.Add (GameResources.Candy_Grape.transform);
				objectsList.Add (GameResources.Candy_Mango.transform);
				objectsList.Add (GameResources.Candy_Pear.transform);				
				break;
			case 6:
				objectsList.Add (GameResources.Candy_Apple.transform);
				objectsList.Add (GameResources.Candy_Blueberry.transform);
				objectsList.Add (GameResources.Candy_Grape.transform);
				objectsList.Add (GameResources.Candy_Mango.transform);
				objectsList.Add (GameResources.Candy_Pear.transform);
				objectsList.Add (GameResources.Candy_Orange.transform);
				break;
			default:
				break;
		}
	}
}
