/*
 * Runs the level selection screen. Initialise builds the selection box and a back button, and
 * stage picks, back presses and briefing-box clicks then arrive as Messenger events or button
 * callbacks. Leaving uses the handshake shared with the other menus: Destroy starts exit
 * transitions and the caller sets nextMenu. The next ButtonDestroyed message then makes
 * OnButtonDestroyed delete the objects and pass nextMenu to MenuSystem. bActive gates every step;
 * it is false until a ButtonInitialised message arrives and false again after Delete.
 */
using UnityEngine;

public class LevelSelectionMenu : Menu
{
	// buttons
	private QuadButton btnBack;
	
	// base objects
	private QuadBase lblTitle;
	private QuadBase LevelSelectionBox;
	private QuadBase Quad_TopLayer;
	private QuadBase objBriefingBox;
	
	// Use this for initialization
	public LevelSelectionMenu () 
	{
		
	}
	
	public override void Initialise()
	{
		// Escape, Destroy and OnButtonDestroyed all do nothing until a ButtonInitialised message
		// sets bActive.
		bActive = false;
		// MenuSystem.Start calls CreateMenu(GlobalVariables.lastMenu), so recording this reopens
		// level selection when the menu scene starts again.
		GlobalVariables.lastMenu = EMenu.LevelSelectionMenu;
		
		// fading stuff
		FadeManager.instance.FadeTo(EFadeType.FadeToNormal, GlobalVariables.transitionTime);
		
		Vector3 offsetPos = Utility.GetOffsetPos();
		var offsetPos_inv = -offsetPos;
		
		LevelSelectionBox = UIManager.instance.CreateBaseObject(TransitionType.Movement, MenuResources.LevelSelectionBox, 
																new Vector3(0.0f, 1.0f, -2.0f), new Vector3(0.0f, 1.0f, -2.0f),   
																iTween.EaseType.linear, GlobalVariables.transitionTime, 0.0f);
		
		// The back button is placed with the inverted offset, the opposite correction from
		// MainMenu's settings button, which adds offsetPos.
		btnBack = UIManager.instance.CreateScaleButton(gameObject, TransitionType.Scale, MenuResources.btnBack, 
													   new Vector3(0.0f, 1.0f, -9.0f) + offsetPos_inv, 0.0f, 1.0f, string.Empty, iTween.EaseType.spring, 
													   GlobalVariables.transitionTime, 0.1f);
		
		btnBack.ActivateIcon(IconType.Icon_Back);
		// The string matches the public method onBack below; rename the two together.
		btnBack.AddEventListener("onBack");
		
		Debug.Log("Current Level : " + PlayerProfile.CurLevel.ToString());
		
		PlayerInfoBox.instance.Hide();
	}
	
	void Update()
	{
		// Back func
		if(Input.GetKeyDown(KeyCode.Escape) && bActive && MenuSystem.instance.currentMenu == EMenu.LevelSelectionMenu)
		{
			// Destroy only starts the exit transitions, and nextMenu is read later in
			// OnButtonDestroyed, so it has to be assigned before that message is handled.
			Destroy();
			nextMenu = EMenu.MainMenu;
		}
	}
	
	public override void Destroy()
	{
		// Does nothing before ButtonInitialised, after Delete, or while MenuSystem reports a
		// different current menu.
		if(bActive && MenuSystem.instance.currentMenu == EMenu.LevelSelectionMenu)
		{
			LevelSelectionBox.EaseType = iTween.EaseType.easeInQuart;
			btnBack.EaseType = iTween.EaseType.easeInQuart;		
						
			LevelSelectionBox.Destroy();
			btnBack.Destroy();		
		}
	}
	
	public override void Delete()
	{
		bActive = false;
		// This is Unity's Object.Destroy on the GameObjects, not this class's Destroy override, so
		// the objects are removed without any exit transition.
		Destroy(LevelSelectionBox.gameObject);
		
		Destroy(btnBack.gameObject);
	}
	
	public void onBack()
	{	
		FadeManager.instance.FadeTo(EFadeType.FadeToBlack, GlobalVariables.transitionTime);

		// Unity's object null check skips the zoom reset if the box is already gone.
		if(LevelSelectionBox) LevelSelectionBox.GetComponent<LevelSelectionBox>().ResetZoomPoint();
		
		Destroy();
		nextMenu = EMenu.MainMenu;
	}
	
	
	void OnEnable()
	{
		Messenger<bool>.AddListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
		Messenger<bool>.AddListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
		Messenger<int>.AddListener("StageSelected", new Callback<int>(OnStageSelected));
		Messenger<bool>.AddListener("BriefingBox_Play_Clicked", new Callback<bool>(OnBriefingBox_Play_Clicked));
		Messenger<bool>.AddListener("BriefingBox_Cancel_Clicked", new Callback<bool>(OnBriefingBox_Cancel_Clicked));
	}
	
	void OnDisable()
	{
		Messenger<bool>.RemoveListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
		Messenger<bool>.RemoveListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
		Messenger<int>.RemoveListener("StageSelected", new Callback<int>(OnStageSelected));
		Messenger<bool>.RemoveListener("BriefingBox_Play_Clicked", new Callback<bool>(OnBriefingBox_Play_Clicked));
		Messenger<bool>.RemoveListener("BriefingBox_Cancel_Clicked", new Callback<bool>(OnBriefingBox_Cancel_Clicked));
	}
	
	private void OnStageSelected(int level)
	{
		// The chosen stage is stored globally before the life check, so it is set even when the
		// player is refused.
		GlobalVariables.curLevel = level;
		
		print (string.Format("Profile Level {0} : Cur level{1}", PlayerProfile.CurLevel,GlobalVariables.curLevel ));
		
		// Check if player has enough life to proceed
		if(PlayerProfile.Lifes > 0 || PlayerProfile.CurLevel > GlobalVariables.curLevel)
		{
			Destroy();
			nextMenu = EMenu.LoadingMenu;
			
			// The life timer is stamped only when lives are full, before the decrement below; with
			// MaxLifes 5 and 5 lives the time is recorded and lives drop to 4.
			if(PlayerProfile.Lifes >= PlayerProfile.MaxLifes)
				PlayerProfile.LifeStartTime = System.DateTime.UtcNow.ToString();
			
			// Stages below PlayerProfile.CurLevel are replays and cost nothing: with CurLevel 7,
			// stage 3 is free and stage 7 costs one life.
			if(PlayerProfile.CurLevel <= GlobalVariables.curLevel)
				PlayerProfile.Lifes--;			
		}
		else
		{			
			// Reached only when no lives remain and the stage is not a replay, e.g. Lifes 0,
			// CurLevel 7, stage 7.
			MessageBox.Create(this.gameObject
							  , Localisation.instance.GetText("ID_Sorry")
							  , Localisation.instance.GetText("ID_Message_LifeRunOut")
							  , MessageBoxType.OK_CANCEL, 2.0f);
			// Show more life popup
			Debug.LogWarning("No More lives");
		}
	}
	
	private void OnBriefingBox_Play_Clicked(bool val)
	{
		Destroy();
		nextMenu = EMenu.LoadingMenu;
	}
	
	private void OnBriefingBox_Cancel_Clicked(bool val)
	{
		objBriefingBox.GetComponent<BriefingBox>().HideAndDestroy();
	}

	
	public void OnButtonDestroyed(bool changed)
	{
		// Every button sends ButtonDestroyed. Delete clears bActive, so only the first message
		// while this menu is current deletes it and switches menus.
		if(MenuSystem.instance.currentMenu == EMenu.LevelSelectionMenu && bActive)
		{
			Delete();
			ChangeToNextMenu(nextMenu);
		}
	}
	
	public void OnButtonInitialised(bool changed)
	{
		// Any ButtonInitialised message activates the menu, so the first button to report enables
		// input.
		bActive = true;
	}
	
	
	
	private void OnMessageBoxOKClicked(GameObject sender)
	{
		Destroy();
		
		// The store becomes the next menu; the switch itself happens when ButtonDestroyed follows
		// the Destroy call.
		nextMenu = EMenu.StoreMenu;		
		sender.GetComponent<MessageBox>().Hide();
	}

	private void OnMessageBoxCancelClicked(GameObject sender)
	{		
		// With a valid session a request asking friends for a life is sent; otherwise
		// GetGamerInfo(true) is called, the same call MainMenu uses to log in.
		if(NorlaNo.PlayRivals.IsSessionValid())
		{
			NorlaNo.PlayRivals.SendAppRequestToFriends(Localisation.instance.GetText("ID_AskForLife"));	
		}		
		else
		{
			NorlaNo.PlayRivals.GetGamerInfo(true);
		}
	}
}
