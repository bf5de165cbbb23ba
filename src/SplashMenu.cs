/*
 * Clears saved profile data when LifeStartTime is empty, then loads the Menu_Main scene two
 * seconds later.
 */
using UnityEngine;

public class SplashMenu : MonoBehaviour 
{
	public tk2dSprite	CompanySplash;

	// Use this for initialization
	void Start () 
	{
		if (PlayerProfile.LifeStartTime == string.Empty)
			PlayerProfile.ClearSavedData();
		
		Invoke ("LoadMenu", 2.0f);
	}
	
	private void LoadMenu()
	{
		Application.LoadLevel ("Menu_Main");
	}
}
