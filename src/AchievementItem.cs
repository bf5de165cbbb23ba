using UnityEngine;

/// <summary>
/// One row of the achievements list: its name, its description and a lock while it is still to
/// be earned.
/// </summary>
public class AchievementItem : MonoBehaviour 
{
	public tk2dTextMesh txtName;
	public tk2dTextMesh txtDescription;
	public GameObject Icon_Locked;
	
	public void Initialise(AchievementType type, string name, string desc)
	{
		txtName.text = name;
		txtDescription.text = desc;
		
		txtName.Commit();
		txtDescription.Commit();
		
		Icon_Locked.SetActive(!PlayerProfile.IsAchievementUnlocked(type));
	}
}
