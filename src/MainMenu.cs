/*
 * Builds the main menu: a logo, a button holder, an options box and eight buttons, each wired by
 * name to an on* handler. The login button's caption depends on whether a session is valid.
 * Handlers either act in place (settings toggle, links, sharing, login, sound) or leave through
 * the shared handshake: Destroy starts exit tweens, nextMenu is set, and the next ButtonDestroyed
 * message calls Delete and raises MenuDestroyed. Options-box buttons and the quit confirmation
 * arrive as Messenger events. bOptionsShow and bShowQuitMessageBox track the options box and the
 * quit dialog between calls.
 */
using UnityEngine;

public class MainMenu : Menu
{
	// buttons
	private QuadButton btnPlay;
	private QuadButton btnCredits;
	private QuadButton btnMoreGames;
	private QuadButton btnRateUs;
	private QuadButton btnSettings;
	
	// Facebook buttons
	private QuadButton btnFBInvite;
	private QuadButton btnFBLogin;
	private QuadButton btnFBShare;
	
	// base objects
	private QuadBase GameLogo;
	private QuadBase objOptionsBox;
	private QuadBase Back_Holder;		// New
	
	/// <summary>
	/// Holds the quit confirmation created in Update so that onMessageBoxClose can hide it.
	/// </summary>
	private GameObject objMessageBox;
	
	// variable to check if the options box is displaying
	private bool bOptionsShow;
	
	/// <summary>
	/// Set when Escape opens the quit dialog and cleared in onMessageBoxClose, so repeated Escape
	/// presses create only one dialog at a time.
	/// </summary>
	private bool bShowQuitMessageBox;
	
	
	// Use this for initialization
	public MainMenu () 
	{
		
	}
	
	
	public override void Initialise()
	{
		// reset variables
		bActive = false;
		// Reset so the first onSettings call after entering the menu shows the options box.
		bOptionsShow = false;
		// Lets MenuSystem.Start reopen the main menu when the menu scene loads again.
		GlobalVariables.lastMenu = EMenu.MainMenu;
		bShowQuitMessageBox = false;
		
		Vector3 offsetPos = Utility.GetOffsetPos();
		var offsetPos_inv = -offsetPos;
		
		
		GameLogo = UIManager.instance.CreateBaseObject(TransitionType.Movement, MenuResources.GameLogo, 
													   new Vector3(0.5f, -0.3f, -1.0f), new Vector3(0.5f, 0.25f, -1.0f), 										 
													   iTween.EaseType.easeInBounce, GlobalVariables.transitionTime, 0.0f);
		
		float scaleRatio = Utility.GetScaleRatio();
		// The logo is scaled uniformly on all three axes by the ratio from Utility.GetScaleRatio.
		GameLogo.transform.localScale = new Vector3(scaleRatio, scaleRatio, scaleRatio);
		
		Back_Holder = UIManager.instance.CreateBaseObject(TransitionType.Movement, MenuResources.Back_MainMenuButtonHolder, 
														  new Vector3(0.5f, 1.54f, -1.0f), new Vector3(0.5f, 0.54f, -1.0f), 
														  iTween.EaseType.easeOutQuart, GlobalVariables.transitionTime, 0.0f);
		
		
		// The options box and the settings button share the corner position (1, 1) plus offsetPos.
		objOptionsBox = UIManager.instance.CreateBaseObject(TransitionType.Movement, MenuResources.OptionsBox, 
															new Vector3(1.0f, 1.0f, -2.0f), new Vector3(1.0f, 1.0f, -2.0f) + offsetPos,   
															iTween.EaseType.linear, GlobalVariables.transitionTime, 0.0f);
		
		
		string strLogin = Localisation.instance.GetText("ID_Login");
		string strPlay = Localisation.instance.GetText("ID_Play");
		string strCredits = Localisation.instance.GetText("ID_Credits");
		string strMoreGames = Localisation.instance.GetText("ID_MoreGames");
		string strRateUs = Localisation.instance.GetText("ID_RateUs");
		string strShare = Localisation.instance.GetText("ID_Share");
		string strInvites = Localisation.instance.GetText("ID_Invites");
		
		
		btnPlay = UIManager.instance.CreateScaleButton(gameObject, TransitionType.Scale, MenuResources.btnMain, 
													   new Vector3(0.5f, 0.42f, -2.0f), 0.0f, 0.8f, strPlay, 
													   iTween.EaseType.spring, GlobalVariables.transitionTime, 0.0f);
		
		btnCredits = UIManager.instance.CreateScaleButton(gameObject, TransitionType.Scale, MenuResources.btnMain, 
														  new Vector3(0.5f, 0.54f, -2.0f), 0.0f, 0.8f, strCredits, 
														  iTween.EaseType.spring, GlobalVariables.transitionTime, 0.2f);
		
		btnMoreGames = UIManager.instance.CreateScaleButton(gameObject, TransitionType.Scale, MenuResources.btnMainSmall, 
															new Vector3(0.28f, 0.67f, -2.0f), 0.0f, 0.6f, strMoreGames, 
															iTween.EaseType.spring, GlobalVariables.transitionTime, 0.2f);
		
		btnRateUs = UIManager.instance.CreateScaleButton(gameObject, TransitionType.Scale, MenuResources.btnMainSmall, 
														 new Vector3(0.7f, 0.67f, -2.0f), 0.0f, 0.6f, strRateUs, 
														 iTween.EaseType.spring, GlobalVariables.transitionTime, 0.2f);		
		
		// The settings button has no caption; ActivateIcon below gives it an icon instead.
		btnSettings = UIManager.instance.CreateScaleButton(gameObject, TransitionType.Scale, MenuResources.btnCorner, 
														   new Vector3(1.0f, 1.0f, -2.0f) + offsetPos, 0.0f, 1.0f, string.Empty, 
														   iTween.EaseType.spring, GlobalVariables.transitionTime, 0.1f);
		
		btnSettings.ActivateIcon(IconType.Icon_Settings);
		
		// Facebook Buttons
		
		btnFBInvite = UIManager.instance.CreateScaleButton(gameObject, TransitionType.Scale, MenuResources.btnFBMain, 
														   new Vector3(0.2f, 0.80f, -2.0f) + offsetPos_inv, 0.0f, 1.3f, strInvites, 
														   iTween.EaseType.spring, GlobalVariables.transitionTime, 0.3f);
		
		// The invite, share and login buttons stack at y 0.80, 0.88 and 0.96, all shifted by the
		// inverted offset.
		btnFBShare = UIManager.instance.CreateScaleButton(gameObject, TransitionType.Scale, MenuResources.btnFBMain, 
														  new Vector3(0.2f, 0.88f, -2.0f) + offsetPos_inv, 0.0f, 1.3f, strShare, 
														  iTween.EaseType.spring, GlobalVariables.transitionTime, 0.3f);
		
		
		// The caption reflects the session when the menu is built; onLogin and OnFBLoggedIn change
		// it later.
		if(NorlaNo.PlayRivals.IsSessionValid())
		{
			strLogin = Localisation.instance.GetText("ID_Logout");
		}
		
		btnFBLogin = UIManager.instance.CreateScaleButton(gameObject, TransitionType.Scale, MenuResources.btnFBMain, 
														  new Vector3(0.2f, 0.96f, -2.0f) + offsetPos_inv, 0.0f, 1.3f, strLogin, 
														  iTween.EaseType.spring, GlobalVariables.transitionTime, 0.2f);
		
		// Each string matches one of the public on* handlers below; rename the handler and its
		// string together.
		btnPlay.AddEventListener("onPlay");
		btnCredits.AddEventListener("onCredits");
		btnMoreGames.AddEventListener("onMoreGames");
		btnRateUs.AddEventListener("onRateUs");
		btnSettings.AddEventListener("onSettings");
		btnFBInvite.AddEventListener("onInvites");
		btnFBShare.AddEventListener("onShare");
		btnFBLogin.AddEventListener("onLogin");
		
		
		// Update current variables
		FadeManager.instance.FadeTo(EFadeType.FadeToNormal, GlobalVariables.transitionTime);
		
		// The main menu shows the player info box, while play, store, achievements and level
		// selection hide it.
		PlayerInfoBox.instance.Show();
	}
	
	
	
	
	void Update()
	{
		// show the quit box function
		if(Input.GetKeyDown(KeyCode.Escape) && !bShowQuitMessageBox && MenuSystem.instance.currentMenu == EMenu.MainMenu && bActive)
		{
			bShowQuitMessageBox = true;
			
			// Guarded by bShowQuitMessageBox so only one confirmation exists; this GameObject is
			// registered as its listener.
			objMessageBox = (GameObject)Instantiate(MenuResources.MessageBoxConfirmation);
			objMessageBox.GetComponent<MessageBoxConfirmation>().Initialise("Warning!", "Are you sure you want to quit the application?");
			objMessageBox.GetComponent<MessageBoxConfirmation>().SetListenerObject(gameObject);
		}
	}
	
	
	/// <summary>
	/// Every animated element is switched to easeInQuart before its Destroy call so the exit uses
	/// that curve. The options box is not animated here and is removed only in Delete.
	/// </summary>
	public override void Destroy()
	{
		if(bActive && MenuSystem.instance.currentMenu == EMenu.MainMenu)
		{
			btnPlay.EaseType = iTween.EaseType.easeInQuart;
			btnCredits.EaseType = iTween.EaseType.easeInQuart;
			btnSettings.EaseType = iTween.EaseType.easeInQuart;
			btnMoreGames.EaseType = iTween.EaseType.easeInQuart;
			btnRateUs.EaseType = iTween.EaseType.easeInQuart;
			btnFBInvite.EaseType = iTween.EaseType.easeInQuart;
			btnFBShare.EaseType = iTween.EaseType.easeInQuart;
			btnFBLogin.EaseType = iTween.EaseType.easeInQuart;
			GameLogo.EaseType = iTween.EaseType.easeInQuart;
			Back_Holder.EaseType = iTween.EaseType.easeInQuart;
			
			
			// call destroy function on all buttons
			btnPlay.Destroy();
			btnCredits.Destroy();
			btnSettings.Destroy();
			btnMoreGames.Destroy();
			btnRateUs.Destroy();
			btnFBInvite.Destroy();
			btnFBShare.Destroy();
			btnFBLogin.Destroy();
			GameLogo.Destroy();
			Back_Holder.Destroy();
		}
	}
	
	public override void Delete()
	{
		// Clearing bActive makes the remaining ButtonDestroyed messages fall through
		// OnButtonDestroyed; all eleven objects, the options box included, are then removed
		// without transitions.
		bActive = false;
		
		Destroy(objOptionsBox.gameObject);
		Destroy(GameLogo.gameObject);
		Destroy(Back_Holder.gameObject);
		Destroy(btnPlay.gameObject);
		Destroy(btnCredits.gameObject);
		Destroy(btnSettings.gameObject);
		Destroy(btnMoreGames.gameObject);
		Destroy(btnRateUs.gameObject);
		Destroy(btnFBInvite.gameObject);
		Destroy(btnFBLogin.gameObject);
		Destroy(btnFBShare.gameObject);
	}
	
	public void onPlay()
	{		
		FadeManager.instance.FadeTo(EFadeType.FadeToBlack, GlobalVariables.transitionTime);
		
		PlayerInfoBox.instance.Hide();
		
		// Groups levels in fives: CurLevel 12 gives 12 / 5 = 2.4, floored to 2, and CurLevel 4
		// gives 0.
		GlobalVariables.lastLevelGroup = Mathf.FloorToInt(PlayerProfile.CurLevel / 5.0f);
		print ("Last selection group : " + GlobalVariables.lastLevelGroup);
		
		// The fade and the info-box hide happen now; Destroy waits 0.3 s in
		// LoadLevelSelectionMenu, which Invoke finds by name.
		Invoke("LoadLevelSelectionMenu", 0.3f);
	}
	
	public void onCredits()
	{
		Destroy();
		nextMenu = EMenu.CreditsMenu;
		
		// The options box is closed as well, and the flag is cleared to match.
		OptionsBox.instance.Hide();
		
		bOptionsShow = false;
	}
	
	public void onMoreGames()
	{
		// Ad-union mode opens a fixed external page; otherwise the in-game more-games box is
		// created.
		if (GlobalVariables.bAdUnionOn )
		{
			Application.OpenURL("http://list.moregames.example/android? language=en&tag=moregames");
		}
		else
		{
			MoreGamesBox.Create();
		}
		
	}
	
	public void onRateUs()
	{
		// Ad-union mode uses a fixed store link; otherwise Config_Links.GetStoreLink supplies one.
		if (GlobalVariables.bAdUnionOn )
		{
			Application.OpenURL(Config_Links.AppStoreLink_QuataNex);
		}
		else
		{
			Application.OpenURL(Config_Links.GetStoreLink ());
		}
	}
	
	public void onSettings()
	{
		// The toggle follows bOptionsShow rather than the box itself, so any code that shows or
		// hides OptionsBox has to update the flag too, as onCredits does.
		if(!bOptionsShow)
		{
			OptionsBox.instance.Show();
		}
		else
		{
			OptionsBox.instance.Hide();
		}
		
		bOptionsShow = !bOptionsShow;
	}
	
	public void onInvites()
	{
		if(NorlaNo.PlayRivals.IsSessionValid())
		{
			// Records the kind of social action that was started, as onShare does with
			// ShareOnWall.
			GlobalVariables.lastFBShareType = FacebookShareType.InviteFriends;
			NorlaNo.PlayRivals.SendAppRequestToFriends(Localisation.instance.GetText("ID_MessageInviteShort"));	
		}		
		else
		{
			// Without a session only a login is started through GetGamerInfo(true); the invite is
			// not sent afterwards by this code.
			NorlaNo.PlayRivals.GetGamerInfo(true);
		}
	}	
	
	public void onShare()
	{
		if(NorlaNo.PlayRivals.IsSessionValid())
		{	
			// Posts to the player's own target "me" with the localised title, caption and
			// description plus the configured link and picture.
			string to = "me";	
			string title = Localisation.instance.GetText(FBTextID.ID_GameTitle.ToString());
			string caption = Localisation.instance.GetText(FBTextID.ID_GameCaption.ToString());
			string message = Localisation.instance.GetText (FBTextID.ID_GameDescription.ToString());
			string linkString = Config_Links.fanPageURL;
			string pictureString = Config_Links.pictureLink;
			string messageString = Localisation.instance.GetText("ID_MessageInvite");
			
			GlobalVariables.lastFBShareType = FacebookShareType.ShareOnWall;
			NorlaNo.PlayRivals.FacebookPostDialog(to, title, caption, message, linkString, pictureString, messageString);
		}	
		else
		{
			NorlaNo.PlayRivals.GetGamerInfo(true);
		}
	}	
	
	public void onLogin()
	{
		if(NorlaNo.PlayRivals.IsSessionValid())
		{		
			// Logging out also clears the profile box's social info and any cached friend scores,
			// then resets the caption to Login.
			NorlaNo.PlayRivals.LogoutFacebook();
			
			PlayerInfoBox.instance.ClearFBInfo();
			
			// The scores list is cleared only if it exists.
			if(CP_Utility.FriendsScoresArrayList != null)
			
				CP_Utility.FriendsScoresArrayList.Clear();
			
			btnFBLogin.Text = Localisation.instance.GetText("ID_Login");	
		}		
		else
		{
			//Login to facebook
			NorlaNo.PlayRivals.GetGamerInfo(true);			
		}	
	}		
	
	void OnEnable()
	{
		// Every subscription here has a matching removal in OnDisable; add or remove them in
		// pairs.
		Messenger<bool>.AddListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
		Messenger<bool>.AddListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
		Messenger<bool>.AddListener("OptionsBox_Help_Clicked", new Callback<bool>(OnOptionsBoxHelp));
		Messenger<bool>.AddListener("OptionsBox_Store_Clicked", new Callback<bool>(OnOptionsBoxStore));
		Messenger<bool>.AddListener("OptionsBox_Achievement_Clicked", new Callback<bool>(OnOptionsBoxAchievement));
		Messenger<bool>.AddListener("OptionsBox_Music_Clicked", new Callback<bool>(OnOptionsBoxMusic));
		// FBLoggedIn lets a login started from any button update this menu's login caption.
		Messenger<bool>.AddListener("FBLoggedIn", new Callback<bool>(OnFBLoggedIn));
		Messenger<bool>.AddListener("onMessageBoxOKClicked", new Callback<bool>(onMessageBoxOKClicked));
		Messenger<bool>.AddListener("onMessageBoxClose", new Callback<bool>(onMessageBoxClose));
	}
	
	void OnDisable()
	{
		Messenger<bool>.RemoveListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
		Messenger<bool>.RemoveListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
		Messenger<bool>.RemoveListener("OptionsBox_Help_Clicked", new Callback<bool>(OnOptionsBoxHelp));
		Messenger<bool>.RemoveListener("OptionsBox_Store_Clicked", new Callback<bool>(OnOptionsBoxStore));
		Messenger<bool>.RemoveListener("OptionsBox_Achievement_Clicked", new Callback<bool>(OnOptionsBoxAchievement));
		Messenger<bool>.RemoveListener("OptionsBox_Music_Clicked", new Callback<bool>(OnOptionsBoxMusic));
		Messenger<bool>.RemoveListener("FBLoggedIn", new Callback<bool>(OnFBLoggedIn));
		Messenger<bool>.RemoveListener("onMessageBoxOKClicked", new Callback<bool>(onMessageBoxOKClicked));
		Messenger<bool>.RemoveListener("onMessageBoxClose", new Callback<bool>(onMessageBoxClose));
	}
	
	/// <summary>
	/// Runs 0.3 s after onPlay and uses the same Destroy-then-nextMenu order as the other exits.
	/// </summary>
	private void LoadLevelSelectionMenu()
	{
		Destroy();
		nextMenu = EMenu.LevelSelectionMenu;
	}
	
	private void OnFBLoggedIn(bool val)
	{
		// The session is checked again, so a login that did not produce a valid session leaves the
		// caption unchanged.
		if(NorlaNo.PlayRivals.IsSessionValid())
		{		
			btnFBLogin.Text = Localisation.instance.GetText("ID_Logout");
		}		
	}	
	
	public void OnButtonDestroyed(bool changed)
	{
		// Only the first ButtonDestroyed while this menu is current and active acts, because
		// Delete clears bActive for the rest.
		if(MenuSystem.instance.currentMenu == EMenu.MainMenu && bActive)
		{
			Delete();
			ChangeToNextMenu(nextMenu);
		}
	}
	
	public void OnButtonInitialised(bool changed)
	{
		// The first ButtonInitialised message from any button enables Escape, Destroy and the exit
		// handshake.
		bActive = true;
	}
	
	private void OnOptionsBoxHelp(bool value)
	{
		print ("Help button clicked");
		Destroy();
		nextMenu = EMenu.TutorialsMenu;
	}
	
	private void OnOptionsBoxStore(bool value)
	{
		print ("Store button clicked");
		Destroy();
		nextMenu = EMenu.StoreMenu;		
		// Store and achievements hide the player info box; help leaves it visible.
		PlayerInfoBox.instance.Hide();
	}
	
	private void OnOptionsBoxAchievement(bool value)
	{
		print ("Achievement button clicked");
		Destroy();
		nextMenu = EMenu.AchievementMenu;
		PlayerInfoBox.instance.Hide();
	}
	
	private void OnOptionsBoxMusic(bool value)	
	{
		print ("Music button clicked");
		// Flips the saved mute flag and applies the new value to the sound manager at once.
		PlayerProfile.MuteSound = !PlayerProfile.MuteSound;
		
		SoundManager.instance.MuteSound(PlayerProfile.MuteSound);
	}
	
	private void onMessageBoxOKClicked(bool val)
	{
		print ("Quitting application");
		QuitTheApplication();
	}
	
	private void onMessageBoxClose(bool val)
	{
		// Clearing the flag lets Escape open the quit dialog again.
		bShowQuitMessageBox = false;
		
		objMessageBox.GetComponent<MessageBoxConfirmation>().Hide();
	}
	
	private void QuitTheApplication()
	{
		// Application.Quit has no effect inside the Unity editor.
		Application.Quit();
	}
}
