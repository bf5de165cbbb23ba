/*
 * Shows a loading box, may show a cached interstitial ad, and loads the Game scene four seconds
 * after Initialise. Destroy, Delete and the ButtonDestroyed and ButtonInitialised handlers follow
 * the same bActive handshake as the other menus, but the scene load does not wait for it.
 */
using UnityEngine;

public class LoadingMenu : Menu
{
	// base objects
	private QuadBase LoadingBox;
	
	// Use this for initialization
	public LoadingMenu () 
	{
	}
	
	public override void Initialise()
	{
		bActive = false;

		// The interstitial is shown only outside ad-union mode and only if one for the Menu
		// placement is already cached; MenuSystem.Start caches it.
		if (!GlobalVariables.bAdUnionOn && AdsManager.instance.HasCacheInterstitial("Menu"))
		{
			AdsManager.instance.ShowAds("Menu");
		}

		
		LoadingBox = UIManager.instance.CreateBaseObject(TransitionType.Movement, MenuResources.LoadingBox, 
														 new Vector3(0.5f, 0.5f, -15.0f), new Vector3(0.5f, 0.5f, -15.0f),   
														 iTween.EaseType.easeOutQuart, GlobalVariables.transitionTime, 0.0f);		
		
		// Invoke finds LoadGame by name, and it runs after 4 seconds whether or not the menu has
		// become active.
		Invoke("LoadGame", 4.0f);
	}
	
	public override void Destroy()
	{
		if(bActive && MenuSystem.instance.currentMenu == EMenu.LoadingMenu)
		{
			LoadingBox.EaseType = iTween.EaseType.easeInQuart;
			LoadingBox.Destroy();			
		}				
	}
	
	public override void Delete()
	{
		bActive = false;
		
		Destroy(LoadingBox.gameObject);		
	}
	
	private void LoadGame()
	{
		Application.LoadLevel("Game");
	}
	
	
	void OnEnable()
	{
		Messenger<bool>.AddListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
		Messenger<bool>.AddListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
	}
	
	void OnDisable()
	{
		Messenger<bool>.RemoveListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
		Messenger<bool>.RemoveListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
	}
	
	public void OnButtonDestroyed(bool changed)
	{
		// Only the first ButtonDestroyed while this menu is current and active is handled, because
		// Delete clears bActive.
		if(MenuSystem.instance.currentMenu == EMenu.LoadingMenu && bActive)
		{
			Delete();
			ChangeToNextMenu(nextMenu);
		}
	}
	
	public void OnButtonInitialised(bool changed)
	{
		bActive = true;
	}
}
