/*
 * Runs the pre-level briefing panel. Initialise loads the current level into a shared global and
 * fills in the objective, target score, level number and coins. It also spawns one heart per life
 * and lays out friends' scores followed by an invite button. Buttons call back by method name:
 * Play and Close broadcast messages, and the five power-up buttons spend coins or open a store
 * prompt. HideAndDestroy tweens back to the position and scale that Initialise saved, so
 * Initialise must run before it.
 */
using UnityEngine;
using System.Collections;
using NorlaNo;

public class BriefingBox : MonoBehaviour 
{
	public tk2dTextMesh Txt_LevelNum;
	public tk2dTextMesh Txt_Objectives;
	public tk2dTextMesh Txt_ScoreOneStar;
	public tk2dTextMesh Txt_Coins;
	public Transform SpawnPointLifes;
	
	public QuadButton btnPlay;
	public QuadButton btnClose;
	
	public QuadButton btnBomb;
	public QuadButton btnHorizontalClear;
	public QuadButton btnVerticalClear;
	public QuadButton btnMasterBomb;
	public QuadButton btnMagicCandy;
	
	public Transform FriendsProfileSpawnPoint;
 	
	/// <summary>
	/// Captured by Initialise; HideAndDestroy returns the panel to these.
	/// </summary>
	private Vector3 startPos;
	private Vector3 startScale;
	
	/// <summary>
	/// Keeps the last "not enough coins" box so the OK handler can hide it.
	/// </summary>
	private MessageBox objMessageBox;
	
	void Start () 
	{
		float ratio = Utility.GetScaleRatio();
		this.transform.localScale = new Vector3(ratio, ratio, ratio);
		
		// Buttons call back by method name on this object, so each name given to AddEventListener
		// below must match a handler method in this class.
		btnBomb.SetListenerObject(this.gameObject);
		btnHorizontalClear.SetListenerObject(this.gameObject);
		btnVerticalClear.SetListenerObject(this.gameObject);
		btnMasterBomb.SetListenerObject(this.gameObject);
		btnMagicCandy.SetListenerObject(this.gameObject);
		
		btnClose.SetListenerObject(this.gameObject);
		btnPlay.SetListenerObject(this.gameObject);
		
		btnClose.AddEventListener("OnClose");
		btnPlay.AddEventListener("OnPlay");
		
		btnBomb.AddEventListener("OnBomb");
		btnHorizontalClear.AddEventListener("OnHorizontalClear");
		btnVerticalClear.AddEventListener("OnVerticalClear");
		btnMasterBomb.AddEventListener("OnMasterBomb");
		btnMagicCandy.AddEventListener("OnMagicCandy");
	}
	
	public void Initialise()
	{
		startPos = this.transform.position;
		startScale = this.transform.localScale;
		
		// Writes the current level's info into GlobalVariables.gameLevel before reading it.
		GlobalVariables.gameLevel = LevelsConfig.instance.GetLevelInfo(GlobalVariables.curLevel);
		GameLevel info = GlobalVariables.gameLevel;

		string objectives = string.Empty;
		// Each game type picks its own localised template and argument order, which must match
		// that template's placeholders. A type not listed leaves the objectives empty. Times show
		// as minutes:seconds, e.g. 125 gives 2:05.
		switch (info.gameType)
		{
			case GameType.TutorialChocolate: 	objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TutorialChocolates"), info.TargetScore); 	break;
			case GameType.TutorialPop:    		objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TutorialPop"), info.TargetScore);    		break;
			case GameType.TutorialPowerups: 	objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TutorialPowerups"), info.TargetScore); 	break;
			case GameType.TargetMove:       	objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TargetMove"), info.TargetScore, info.Moves);       	break;
			case GameType.TargetScore:       	objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TargetScore"), info.TargetScore);       	break;
			// Time is shown as minutes:seconds, e.g. 125 gives "2:05".
			case GameType.TargetTime:       	objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TargetTime"), info.TargetScore, string.Format("{0}:{1:00}", info.Time/60, info.Time %60));       	break;
			case GameType.TargetBlocks:       	objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TargetBlocks"), info.TargetScore, info.CandyToRemain);      	break;
			case GameType.TargetBlocksAndMoves:	objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TargetBlocksAndMoves"), info.TargetScore, info.Moves, info.CandyToRemain);      	break;
			case GameType.TargetBlocksAndTime:  objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TargetBlocksAndTime"), info.TargetScore, string.Format("{0}:{1:00}", info.Time/60, info.Time %60), info.CandyToRemain);      	break;
			case GameType.TargetChocolates:     objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TargetChocolates"), info.TargetScore, info.NumChocolates);    		break;
			// Here Moves comes before TargetScore, unlike TargetMove.
			case GameType.TargetChocolatesAndMoves:	objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TargetChocolatesAndMoves"), info.Moves, info.TargetScore);      	break;
			case GameType.TargetChocolatesAndTime:  objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TargetChocolatesAndTime"), string.Format("{0}:{1:00}", info.Time/60, info.Time %60));  break;
			case GameType.TargetJelly:   		objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TargetJelly"), info.TargetScore, info.NumJelly);   		break;
			case GameType.TargetJellyAndMoves:  objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TargetJellyAndMoves"), info.Moves, info.TargetScore);      	break;
			case GameType.TargetJellyAndTime:   objectives 	= string.Format(Localisation.instance.GetText("ID_Objective_TargetJellyAndTime"), string.Format("{0}:{1:00}", info.Time/60, info.Time %60), info.TargetScore);      	break;
		}

		Txt_ScoreOneStar.text 	= info.TargetScore.ToString();
		Txt_Objectives.text 	= objectives;
		// Level IDs are zero-based, so ID 0 shows as 1.
		Txt_LevelNum.text 		= (info.ID + 1).ToString();
		Txt_Coins.text 			= PlayerProfile.Coins.ToString();
		
		Vector3 SpawnPoint = SpawnPointLifes.position;
		Vector3 offset = Utility.ScreenToWorldPoint(new Vector3(0.08f, 0, 0));
		// Hearts go in rows of five. The sixth starts a second row 80 units lower at the left
		// edge, e.g. 7 lives give 5 hearts then 2.
		for (int i = 0; i < PlayerProfile.Lifes; i++)
		{
			if (i == 5)
			{//Double rows of life
				SpawnPoint.y 	-= 80f;
				SpawnPoint.x 	= SpawnPointLifes.position.x;
			}
			
			GameObject heart = (GameObject) Instantiate(MenuResources.Icons[(int)IconType.Icon_Life], SpawnPoint, Quaternion.identity);
			heart.transform.localScale = new Vector3(0.27f, 0.27f, 0.27f);
			heart.transform.parent = SpawnPointLifes;	
			
			SpawnPoint +=  offset;
		}
		
		Txt_Objectives.Commit();
		Txt_LevelNum.Commit();
		Txt_ScoreOneStar.Commit();
		Txt_Coins.Commit();
		
		// Friend scores are fetched by the same zero-based level ID.
		LoadFriendProfiles(info.ID);
	}
	
	void TestProfiles()
	{
		int numOfFriends = 0;
		Vector3 SpawnPoint = FriendsProfileSpawnPoint.position;
		Vector3 offset = Utility.ScreenToWorldPoint(new Vector3(0.29f, 0, 0));
		
		for (int i = 0; i < 6; i++)
		{
			GameObject obj = (GameObject) Instantiate(MenuResources.FriendInfoBox, SpawnPoint, Quaternion.identity);
			obj.GetComponent<FriendInfoBox>().Initialise(string.Empty, "Test", 346, i);
			obj.transform.parent = FriendsProfileSpawnPoint;
			
			SpawnPoint +=  offset;
		}
	}
	
	void LoadFriendProfiles(int levelIndex)
	{
		// Only friends with a positive score get a box. numOfFriends counts the boxes placed and
		// is passed as each box's index, so indices stay consecutive when entries are skipped.
		ArrayList friendList = CP_Utility.GetFriendScores(levelIndex);
		Vector3 SpawnPoint = FriendsProfileSpawnPoint.position;
		int numOfFriends = 0;
		Vector3 offset = Utility.ScreenToWorldPoint(new Vector3(0.29f, 0, 0));
		foreach (PR_FBScore value in friendList)
		{
			if (value.ScoreData > 0)
			{
				GameObject obj = (GameObject) Instantiate(MenuResources.FriendInfoBox, SpawnPoint, Quaternion.identity);
				obj.GetComponent<FriendInfoBox>().Initialise(value.FacebookID, value.GamerName, (int)value.ScoreData, numOfFriends);
				obj.transform.parent = FriendsProfileSpawnPoint;
				
				SpawnPoint +=  offset;
				numOfFriends++;
			}
		}
		
		// The invite button lands right after the last friend box, or at the start point if none
		// were placed.
		GameObject invBtn = (GameObject) Instantiate(MenuResources.btnFBMain, SpawnPoint, Quaternion.identity);
		QuadButton btnInvite = invBtn.GetComponent<QuadButton>();
		btnInvite.transform.parent = FriendsProfileSpawnPoint;
		btnInvite.Text = Localisation.instance.GetText("ID_Invites");
		btnInvite.AddEventListener("OnInvites");
		btnInvite.SetListenerObject(this.gameObject);
	}
	
	public void HideAndDestroy()
	{
		// The saved world position is converted back to screen space, the form MoveObjectTo is
		// given elsewhere when its last argument is true.
		iTweenUtility.MoveObjectTo(this.gameObject, Utility.WorldToScreenPoint(startPos), iTween.EaseType.easeInQuart, GlobalVariables.transitionTime, 0f, true);
		iTweenUtility.ScaleObjectTo(this.gameObject, startScale, iTween.EaseType.easeInQuart, GlobalVariables.transitionTime, 0f);
		// Destruction waits 0.2 seconds beyond the tween so the animation completes first.
		Destroy(this.gameObject, GlobalVariables.transitionTime + 0.2f);
		
		// Stops the friends scroller updating while the panel closes.
		FriendsProfileSpawnPoint.GetComponent<HorizontalScroll>().bCanUpdate = false;
	}
	
	void OnPlay()
	{
		Messenger<bool>.Invoke("BriefingBox_Play_Clicked", true);
		
		// Play also hides the top layer; Close does not.
		TopLayerBox.instance.Hide();
	}
	
	void OnClose()
	{
		Messenger<bool>.Invoke("BriefingBox_Close_Clicked", true);
	}
	
	void OnInvites()
	{
		// With a valid session the invite request is sent; otherwise GetGamerInfo(true) is called
		// and no request goes out.
		if (PlayRivals.IsSessionValid())
		{
			string msg = Localisation.instance.GetText("ID_MessageInviteShort");
	    	GlobalVariables.lastFBShareType = FacebookShareType.InviteFriends;
			PlayRivals.SendAppRequestToFriends(msg);
		}
		else
		{
			PlayRivals.GetGamerInfo(true);
		}
	}
	
	void OnHorizontalClear()
	{
		// All five purchase handlers share this pattern. If coins cover the price at that
		// power-up's index in candyPrices, they play an effect, add one to the owned count, deduct
		// the price and refresh the labels; otherwise they offer the store. E.g. a price of 300
		// with 500 coins leaves 200, while 299 coins opens the prompt.
		if (PlayerProfile.Coins >= CP_Utility.candyPrices[(int)PowerupsType.HorizontalClear])
		{
			ShowParticleEffect(btnHorizontalClear.transform.position);
			
			PlayerProfile.PowerupsHCAmount ++;
			PlayerProfile.Coins -= CP_Utility.candyPrices[(int)PowerupsType.HorizontalClear];
			UpdateCoins();
			
			// Refreshes this button's shown count after the purchase.
			btnHorizontalClear.GetComponent<StoreItem>().UpdateAmount();
		}
		else
			ShowMessageBox();
	}
	
	void OnVerticalClear()
	{

		if (PlayerProfile.Coins >= CP_Utility.candyPrices[(int)PowerupsType.VerticalClear])
		{
			ShowParticleEffect(btnVerticalClear.transform.position);
			
			PlayerProfile.PowerupsVCAmount ++;
			PlayerProfile.Coins -= CP_Utility.candyPrices[(int)PowerupsType.VerticalClear];
			UpdateCoins();
			
			btnVerticalClear.GetComponent<StoreItem>().UpdateAmount();
		}
		else
			ShowMessageBox();
	}
	
	void OnMasterBomb()
	{
		if (PlayerProfile.Coins >= CP_Utility.candyPrices[(int)PowerupsType.MasterBomb])
		{
			ShowParticleEffect(btnMasterBomb.transform.position);
			
			PlayerProfile.PowerupsMasterBombsAmount ++;
			PlayerProfile.Coins -= CP_Utility.candyPrices[(int)PowerupsType.MasterBomb];
			UpdateCoins();
			
			btnMasterBomb.GetComponent<StoreItem>().UpdateAmount();
		}
		else
			ShowMessageBox();
	}
	
	void OnBomb()
	{
		if (PlayerProfile.Coins >= CP_Utility.candyPrices[(int)PowerupsType.Bomb])
		{
			ShowParticleEffect(btnBomb.transform.position);
			
			PlayerProfile.PowerupsBombsAmount ++;
			PlayerProfile.Coins -= CP_Utility.candyPrices[(int)PowerupsType.Bomb];
			UpdateCoins();
			
			btnBomb.GetComponent<StoreItem>().UpdateAmount();
		}
		else
			ShowMessageBox();
	}
	
	void OnMagicCandy()
	{
		if (PlayerProfile.Coins >= CP_Utility.candyPrices[(int)PowerupsType.MagicCandy])
		{
			ShowParticleEffect(btnMagicCandy.transform.position);
			
			PlayerProfile.PowerupsMagicCandyAmount ++;
			PlayerProfile.Coins -= CP_Utility.candyPrices[(int)PowerupsType.MagicCandy];
			UpdateCoins();
			
			btnMagicCandy.GetComponent<StoreItem>().UpdateAmount();
		}
		else
			ShowMessageBox();
	}
	
	void ShowParticleEffect(Vector3 pos)
	{
		Vector3 position = pos + new Vector3(0, 0, -500);
		// Spawns from the shared object pool rather than instantiating, 500 units in -z from the
		// button.
		Transform fireObj = PoolManager.Pools["ObjectPool"].Spawn(GameResources.Particle_FireWorkA.transform, position, Quaternion.identity);
		fireObj.GetComponent<ShurikenParticleController>().StartEmitter(1f);
	}
	
	void ShowMessageBox()
	{
		// This object is passed to Create, and OnMessageBoxOKClicked below handles the OK click.
		// OK is relabelled as the store and Cancel as thanks.
		objMessageBox = MessageBox.Create(this.gameObject, "Oops", Localisation.instance.GetText("ID_NotEnoughtCoins"), MessageBoxType.OK_CANCEL, 2f).GetComponent<MessageBox>();
		objMessageBox.SetOKText(Localisation.instance.GetText("ID_Store"));
		objMessageBox.SetCancelText(Localisation.instance.GetText("ID_Thanks"));
	}
	
	private void UpdateCoins()
	{
		// Asks PowerupsBox to re-check power-ups after each purchase, then updates this panel's
		// coin label.
		PowerupsBox.instance.CheckPowerups(false);
		
		Txt_Coins.text = PlayerProfile.Coins.ToString();
		Txt_Coins.Commit();
	}
	
	void OnMessageBoxOKClicked()
	{
		// Records the store as lastMenu before broadcasting the same close message that the Close
		// button sends.
		GlobalVariables.lastMenu = EMenu.StoreMenu;
		
		Messenger<bool>.Invoke("BriefingBox_Close_Clicked", true);
		objMessageBox.Hide();
	}
}
