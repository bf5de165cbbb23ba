/*
 * Drives the end-of-level summary panel. Start scales it and routes the three QuadButtons' events
 * back to this object as named messages. Initialise, called once a level has ended, fills in the
 * texts, grades the result into stars, credits coins, saves stars and high score, and advances the
 * level on a win. It shares GlobalVariables.curLevel and PlayerProfile with the rest of the game,
 * so Initialise reads curLevel before raising it and RestartLevel lowers it again. Leaving through
 * Continue, Restart or Exit fades to black for 0.5 s and invokes the scene change 0.6 s later,
 * after the fade has ended.
 */
using UnityEngine;
using System.Collections;
using System;

public class SummaryBox : MonoBehaviour
{
	public QuadButton btnContinue;
	public QuadButton btnRestart;
	public QuadButton btnLevelSelect;
	public tk2dTextMesh txtScore;
	public tk2dTextMesh txtLevelCompleted;
	public tk2dTextMesh txtRewards;
	public tk2dTextMesh txtBlockBonus;
	/// <summary>
	/// One spawn point per earned star; ShowStarsAnimation indexes it by star number, so a
	/// three-star result needs at least three entries.
	/// </summary>
	public Transform[] StarsSpawnPoint;
	
	
	
	/***************************/
	int numStars = 0;
	int curRewards = 0;
	private void Start ()
	{
		// The ratio from Utility.GetScaleRatio is applied on all three axes, so the panel keeps
		// its proportions.
		float ratio = Utility.GetScaleRatio();
		transform.localScale = new Vector3(ratio,ratio,ratio);
		
		numStars = 0;
		btnContinue.ActivateIcon(IconType.Icon_Next);
		btnRestart.ActivateIcon(IconType.Icon_Restart);
		btnLevelSelect.ActivateIcon(IconType.Icon_StageSelect);
		btnContinue.SetListenerObject(gameObject);
		btnRestart.SetListenerObject(gameObject);
		btnLevelSelect.SetListenerObject(gameObject);
		
		// These listener names match the handler methods further down, which run when the buttons
		// fire.
		btnContinue.AddEventListener("OnContinue");
		btnRestart.AddEventListener("OnRestart");
		btnLevelSelect.AddEventListener("OnExit");
	}
	
	
	void OnValueUpdate(float value)
	{
		// The value is truncated before display, so 37.8 shows as 37 followed by the localised
		// coin word.
		txtRewards.text = string.Format("{0} {1}",(int)value,Localisation.instance.GetText("ID_Coins"));
		txtRewards.Commit();
	}
	
	public void Initialise()
	{
		txtScore.text = InGameGUIManager.instance.actualScore.ToString();
		
		if (LevelBehaviors.bLevelWon)
		{
			// curLevel is zero-based, so index 0 is shown as Level 1.
			txtLevelCompleted.text = string.Format("Level {0}\nCompleted",GlobalVariables.curLevel+1);
		}
		else
		{
			txtLevelCompleted.text = "Sorry!\nYou Failed :( ";
		}
		
		txtScore.Commit();
		txtLevelCompleted.Commit();
		
		GameLevel gLvl = GlobalVariables.gameLevel;
		// Stars are graded on actual plus bonus score. With thresholds 1000, 2000 and 3000, a
		// score of 2500 gives 2 stars, and anything under the target leaves numStars at 0.
		float score = InGameGUIManager.instance.actualScore + InGameGUIManager.instance.bonusScore;
		if (score >= gLvl.ThreeStarsScore)
			numStars = 3;
		else if (score >= gLvl.TwoStarsScore)
			numStars = 2;
		else if (score >= gLvl.TargetScore)
			numStars = 1;
		
		txtBlockBonus.text = InGameGUIManager.instance.bonusScore.ToString();
		txtBlockBonus.Commit();
		
		int rewardCoins = 0;
		if (LevelBehaviors.bLevelWon)	
		{
			// A replay of an already unlocked level pays a flat 50 if it beats the saved stars and
			// 30 otherwise. A new furthest level scales RewardCoins instead: with 100 it pays 200,
			// 150 or 50 for three, two, or fewer stars. The int casts truncate, so 25 * 1.5 pays
			// 37.
			if (PlayerProfile.CurLevel > GlobalVariables.curLevel)
			{
				//updating from old level, get more coins
				if ( numStars > PlayerProfile.GetLevelStars(GlobalVariables.curLevel)) //if new star - you get extra
					rewardCoins = 50;
				else
					rewardCoins = 30;	
			}
			else
			{
				//this is a new high level
				if (numStars == 3)
					rewardCoins= gLvl.RewardCoins * 2;
				else if (numStars == 2)
					rewardCoins= (int)(gLvl.RewardCoins * 1.5f);
				else
					rewardCoins = (int)(gLvl.RewardCoins * 0.5f);
			}
		}
		else
		{
			// A failure pays a tenth of RewardCoins, so 100 pays 10. It also zeroes the stars, so
			// none are shown or saved.
			rewardCoins = (int)(gLvl.RewardCoins * 0.10f); //10% of original coins 
			numStars = 0;
		}
		
		iTweenUtility.ValueTo(gameObject,0,rewardCoins,iTween.EaseType.easeInQuad,2.0f,0);
		// The coins are credited in full right away, whatever the tween above is still displaying.
		PlayerProfile.Coins += rewardCoins;
		ShowStarsAnimation();
		
		//ONLY SHARE ON LEVEL COMPLETED
		if (CP_Utility.bFacebookAutoshare && NorlaNo.PlayRivals.IsSessionValid())
		{
			ShareStatusOnFacebook();
		}
		
		// The saved rating only ever rises, so a weaker replay or a failure never lowers it.
		if (PlayerProfile.GetLevelStars(GlobalVariables.curLevel) < numStars)
			PlayerProfile.SetLevelStars(GlobalVariables.curLevel,numStars);
		
		// The saved score includes the bonus and is truncated to int. It is stored only on a win
		// that beats the record, and then the whole score array is pushed to the online gamer
		// record when that is loaded.
		if (PlayerProfile.GetLevelScores(GlobalVariables.curLevel) < (int)score && LevelBehaviors.bLevelWon) //ignore failed stage
		{
			Debug.Log("Highscore detected and now updating scores.");
			PlayerProfile.SetLevelScores(GlobalVariables.curLevel,(int)score);
			
			if (NorlaNo.PR_Facebook.prGamer != null)
			{
				NorlaNo.PR_Facebook.prGamer.SetScoresArray(PlayerProfile.prefLevelScores,PlayerProfile.GetLevelScoresArray(),null);
			}
			else
			{
				Debug.LogWarning("PR Gamer for facebook is not loaded");
			}
		}
		else
		{
			Debug.Log("No Highscore detected and not updating scores.");
		}
		
		if (LevelBehaviors.bLevelWon)
		{
			print ("Level Won");
			// This is raised only after the share and saves above, which need the finished level's
			// index. NextLevel then loads from the new value, and RestartLevel undoes it.
			GlobalVariables.curLevel++;
			btnContinue.Activate();
			
			if (PlayerProfile.CurLevel < GlobalVariables.curLevel)
			{
				PlayerProfile.CurLevel = GlobalVariables.curLevel;
				Debug.Log("Adding current level : " + PlayerProfile.CurLevel);
			}
			
			// A win returns one life, capped at MaxLifes.
			PlayerProfile.Lifes++;
			PlayerProfile.Lifes = Mathf.Clamp(PlayerProfile.Lifes,0,PlayerProfile.MaxLifes);
		}
		else
		{
			print ("Level Failed");
			Debug.Log("Current level : " + PlayerProfile.CurLevel);
			// OnContinue ignores presses while Continue is deactivated, so after a failure only
			// Restart and Exit lead on.
			btnContinue.Deactivate();
		}
	}
	
	void ShareStatusOnFacebook()
	{
		// Runs before curLevel and CurLevel are raised further down, so only a first clear of a new
		// level shares, and not for the first two levels.
		if (LevelBehaviors.bLevelWon && PlayerProfile.CurLevel <= GlobalVariables.curLevel && GlobalVariables.curLevel >= 2 && NorlaNo.PlayRivals.IsSessionValid())
		{
			print ("Sharing Story on facebook");
			Hashtable props = new Hashtable();
			props.Add("prefix","candy-pop");
			props.Add("fb_app_id",NorlaNo.PR_Config.FBAppID);
			props.Add("type","candy-pop:level");
			// The title adds one to the zero-based CurLevel, so 4 is shared as Level 5.
			props.Add("title","Level " + (PlayerProfile.CurLevel + 1));
			props.Add("image",Config_Links.pictureLink_Level);
			
			string graphAPIURL = "https://graph.facebook.com/me/candy-pop:completed";
			
			Hashtable formParam = new Hashtable();
			formParam.Add("access_token",NorlaNo.PR_Config.FBAccessToken);
			formParam.Add("level",PR_Connector.Instance.GetFBStoryURL("fb_story",props));
			
			PR_Connector.Instance.HttpPostWithUrl(graphAPIURL,formParam,null);
		}
	}

	private void Hide()
	{
		// Hide and Show use the same move settings and differ only in the target y: -0.7 against
		// 0.5.
		iTweenUtility.MoveObjectTo(gameObject,Utility.ScreenToWorldPoint(new Vector3(0.5f,-0.7f,-10.0f)),iTween.EaseType.easeInQuart,GlobalVariables.transitionTime,0.0f,true);
	}
	
	private void Show()
	{
		iTweenUtility.MoveObjectTo(gameObject,Utility.ScreenToWorldPoint(new Vector3(0.5f,0.5f,-10.0f)),iTween.EaseType.easeInQuart,GlobalVariables.transitionTime,0.0f,true);
	}
	
	
	private void ShowStarsAnimation()
	{
		
		for (int i = 0 ; i < numStars ; i++)
		{
			// Each star starts at zero scale on its spawn point, is parented to it, and springs up
			// to 1.7.
			GameObject obj = Instantiate(GameResources.Star_Full,StarsSpawnPoint[i].position,Quaternion.identity) as GameObject;
			obj.transform.localScale = Vector3.zero;
			obj.transform.parent = StarsSpawnPoint[i];
			iTweenUtility.ScaleObjectTo(obj,new Vector3(1.7f,1.7f,1.7f),iTween.EaseType.spring,GlobalVariables.transitionTime,0.0f);
		}
	}
	
	void NextLevel()
	{
		// Past the last level allowed by prefMaxLevel, the player is sent to the main menu
		// instead.
		if (GlobalVariables.curLevel >= PlayerProfile.prefMaxLevel)
		{
			LoadMenu();
		}
		else
		{
			GameLevel tempLevel = LevelsConfig.instance.GetLevelInfo(GlobalVariables.curLevel);

			// Application.LoadLevel takes effect at the end of the frame, so the life deduction
			// below still runs.
			Application.LoadLevel("Game");
			//subtract lifes
			PlayerProfile.Lifes--;
			PlayerProfile.Lifes = Mathf.Clamp(PlayerProfile.Lifes,0,PlayerProfile.MaxLifes);
			
		}
	}
	
	void RestartLevel()
	{
		print ("Loaded level : " + Application.loadedLevel);
		Application.LoadLevel(Application.loadedLevel);
		
		if (LevelBehaviors.bLevelWon)
		{
			// Initialise already advanced curLevel on a win, so this steps back to replay the same
			// level.
			GlobalVariables.curLevel--;
		}
		if (!GlobalVariables.bAdUnionOn)
		{
			if (AdsManager.instance.HasCacheInterstitial("Game"))
				AdsManager.instance.ShowAds("Game");
		}
	}
	
	void LoadMenu()
	{
		Application.LoadLevel("Menu_Main");	
	}
	
	/*============================
	//BUTTON LISTENERS
	============================*/
	void OnContinue()
	{
		if (!btnContinue.bActivated)
			return;
		
		// The 0.5 s fade ends before the 0.6 s invoke, so the scene changes behind a black screen.
		FadeManager.instance.FadeTo(EFadeType.FadeToBlack,0.5f);
		Invoke("NextLevel",0.6f);
		
		ShowAds("gamepause");
	}
	
	void ShowAds(string adsName = "gamestart")
	{
		// With the ad union flag set, the ad is requested unconditionally. Otherwise it is shown
		// only if an interstitial is already cached.
		if (GlobalVariables.bAdUnionOn)
			AdsManager.instance.ShowAds(adsName);
		else
		{
			if (AdsManager.instance.HasCacheInterstitial(adsName))
				AdsManager.instance.ShowAds(adsName);
		}
	}
	
	
	void OnRestart()
	{
		// Restart needs a life. With none left, a message box offers the store and a request to
		// friends.
		if (PlayerProfile.Lifes > 0)
		{
			//restart timer
			if (PlayerProfile.Lifes >= PlayerProfile.MaxLifes)
				PlayerProfile.LifeStartTime = Convert.ToString(DateTime.UtcNow);
			//subtract lifes
			if (PlayerProfile.CurLevel <= GlobalVariables.curLevel)
				PlayerProfile.Lifes--;
			FadeManager.instance.FadeTo(EFadeType.FadeToBlack,0.5f);
			Invoke("RestartLevel",0.6f);
			
			if (GlobalVariables.bAdUnionOn)
				AdsManager.instance.ShowAds("gamepause");
			else
			{
				if (AdsManager.instance.HasCacheInterstitial("Game"))
					AdsManager.instance.ShowAds("Game");
			}
			
		}
		else
		{
			// The OK and Cancel choices come back to this object through the OnMessageBox handlers
			// below.
			MessageBox.Create(gameObject,Localisation.instance.GetText("ID_Sorry"),Localisation.instance.GetText("ID_Message_LifeRunOut"),MessageBoxType.OK_CANCEL,2.0f);
			
			Debug.LogWarning("No More lives");
		}
		
	}
	
	void OnExit()
	{
		FadeManager.instance.FadeTo(EFadeType.FadeToBlack,0.5f);
		Invoke("LoadMenu",0.6f);
	}
	
	void OnMessageBoxOKClicked(GameObject sender)
	{
		// Setting lastMenu before loading the main menu sends the player on to the store menu.
		GlobalVariables.lastMenu = EMenu.StoreMenu;
		sender.GetComponent<MessageBox>().Hide();
		FadeManager.instance.FadeTo(EFadeType.FadeToBlack,0.5f);
		Invoke("LoadMenu",0.6f);
	}
	
	void OnMessageBoxCancelClicked(GameObject sender)
	{
		// Without a valid session, this asks for the gamer info instead of sending the request for
		// a life.
		if (NorlaNo.PlayRivals.IsSessionValid())
		{
			NorlaNo.PlayRivals.SendAppRequestToFriends(Localisation.instance.GetText("ID_AskForLife"));
		}
		else
		{
			NorlaNo.PlayRivals.GetGamerInfo(true);
		}
		
	}
	
	void OnMessageBoxCloseClicked(GameObject sender)
	{
		// Closing hides the box and returns to the main menu, leaving lastMenu unchanged.
		sender.GetComponent<MessageBox>().Hide();
		FadeManager.instance.FadeTo(EFadeType.FadeToBlack,0.5f);
		Invoke("LoadMenu",0.6f);
	}
}
