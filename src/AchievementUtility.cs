/*
 * Shows a sliding achievement banner. ShowAchievement fills both text meshes from localisation
 * keys built from the enum name, slides the object on screen and schedules HideAchievement for 3
 * seconds later. HideAchievement slides it off to the left, then schedules RepositionAchievement
 * to jump it back beyond the right edge for the next banner. Other code reaches it through the
 * lazily found static instance.
 */
using UnityEngine;

public class AchievementUtility : MonoBehaviour 
{	
	public tk2dTextMesh Txt_AchievementName;	
	public tk2dTextMesh Txt_AchievementUnlocked;
	
	//----------------------------------------------------
	// Singleton Pattern (1)
	//----------------------------------------------------
	private static AchievementUtility s_Instance = null;
	/// <summary>
	/// Looks the object up in the scene on first access and caches it; if none is found it logs and
	/// returns null.
	/// </summary>
	public static AchievementUtility instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(AchievementUtility)) as AchievementUtility;
				if (s_Instance == null)
					Debug.Log("Could not locate an AchievementUtility object. \n You have to have exactly one AchievementUtility in the scene.");
			}
			
			return s_Instance;
		}
	}
	void OnApplicationQuit() { 
		s_Instance = null;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	void TestAchievement()
	{
		ShowAchievement(AchievementType.CandyPopper);
	}
	
	public void ShowAchievement(AchievementType type)
	{
		GlobalVariables.showRewards = true;
		
		// The key comes from the enum name, e.g. CandyPopper gives ID_CandyPopper_Name.
		Txt_AchievementName.text = Localisation.instance.GetText("ID_" + type.ToString() + "_Name");
		Txt_AchievementName.Commit();
		
		Txt_AchievementUnlocked.text = Localisation.instance.GetText("ID_AchievementUnlocked");
		Txt_AchievementUnlocked.Commit();
		
		// The 3 second delay below counts from this call, so the banner rests fully shown for 3
		// seconds minus the transition time.
		iTweenUtility.MoveObjectTo(this.gameObject, new Vector3(0.5f, 0.19f, -90f), iTween.EaseType.easeOutQuart, GlobalVariables.transitionTime, 0, true);
		Invoke("HideAchievement", 3f);
	}
	
	
	public void HideAchievement()
	{
		iTweenUtility.MoveObjectTo(this.gameObject, new Vector3(-0.95f, 0.19f, -90f), iTween.EaseType.easeOutQuart, GlobalVariables.transitionTime, 0, true);
		// Waits 0.1 seconds past the slide-out so the jump happens after the tween has ended.
		Invoke("RepositionAchievement", GlobalVariables.transitionTime +0.1f);
	}
	
	void RepositionAchievement()
	{
		// Parks the banner at x 1.95, so the next show slides in from the right, while hiding
		// leaves it at -0.95 on the left.
		this.transform.position = Utility.ScreenToWorldPoint(new Vector3(1.95f, 0.19f, -90f));
	}	
}
