using UnityEngine;

/// <summary>
/// One row of the achievements list: its localised name and description (text IDs built from the type's name,
/// as AchievementUtility does) and a lock while it is still to be earned.
/// </summary>
public class AchievementItem : MonoBehaviour 
{
	public tk2dTextMesh txtName;
	public tk2dTextMesh txtDescription;
	public GameObject Icon_Locked;
	
	public void Initialise(AchievementType type, string name, string desc)
	{
		txtName.text = Localisation.instance.GetText("ID_" + type.ToString() + "_Name");
		txtDescription.text = Localisation.instance.GetText("ID_" + type.ToString() + "_Desc");
		
		txtName.Commit();
		txtDescription.Commit();
		
		Icon_Locked.SetActive(!PlayerProfile.IsAchievementUnlocked(type));
	}
}
