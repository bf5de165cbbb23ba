/*
 * Builds the achievements list one transition-time after Start. It decodes the JSON array in the
 * assigned text asset and spawns one item per entry, stacked downward from the spawn point and
 * parented to it. It then tells the vertical scroller to recompute its limits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AchievementsBox : MonoBehaviour 
{
	public TextAsset achievementConfig;
	public Transform SpawnpointAchievements;
	
	private List<GameObject> achList;
	private string dataPath = string.Empty;

	void Start () 
	{
		achList = new List<GameObject>();
		Invoke("SpawnAchievements", GlobalVariables.transitionTime);
	}
	
	void SpawnAchievements()
	{
		ArrayList arrGameData = (ArrayList)MiniJSON.jsonDecode(achievementConfig.text);
		Vector3 SpawnPoint = SpawnpointAchievements.position;
		Vector3 offset = Utility.ScreenToWorldPoint(new Vector3(0f, 0.11f, 0));
		
		foreach (Hashtable ht in arrGameData)
		{
			// Type must exactly match an AchievementType name; otherwise Enum.Parse throws and the
			// remaining items and the scroll update are skipped.
			AchievementType type = (AchievementType)System.Enum.Parse(typeof(AchievementType), (string)ht["Type"]);
			string name = (string)ht["Name"];
			string desc = (string)ht["Description"];
			
			GameObject obj = (GameObject) Instantiate(MenuResources.AchievementItem, SpawnPoint, Quaternion.identity);
			obj.GetComponent<AchievementItem>().Initialise(type, name, desc);
			
			obj.transform.parent = SpawnpointAchievements;
			
			// Each entry steps the spawn point by the converted 0.11 screen offset.
			SpawnPoint +=  offset;
			achList.Add(obj);
		}
		
		SpawnpointAchievements.GetComponent<VerticalScroll>().CalculateMaxPosition();
	}
}
