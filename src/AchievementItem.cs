using UnityEngine;

/// <summary>
/// One row of the achievements list: its localised name and description (the config's text IDs, built from the
/// type's name as AchievementUtility does) and a lock while it is still to be earned.
/// </summary>
public class AchievementItem : MonoBehaviour 
{
	public tk2dTextMesh txtName;
	public tk2dTextMesh txtDescription;
	public GameObject Icon_Locked;
	
	public void Initialise(AchievementType type, string name, string desc)
	{
		txtName.text = Localisation.instance.GetText(name);
		txtDescription.text = Localisation.instance.GetText(desc);
		
		txtName.Commit();
		txtDescription.Commit();
		
		Icon_Locked.SetActive(!PlayerProfile.IsAchievementUnlocked(type));
	}
}
