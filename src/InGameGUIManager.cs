using UnityEngine;
using System.Collections;

/// <summary>
/// Scene HUD for one level: score counter, target, level number, pause and summary menus. Other
/// scripts reach it through the lazy instance property.
/// </summary>
public class InGameGUIManager : MonoBehaviour {

	protected static InGameGUIManager s_Instance = null;

	public float curScore{get;set;}
	public float actualScore{get;set;}
	
	public float bonusScore{get;set;}
	
	private QuadButton btnPause;
	private tk2dTextMesh Txt_Score;
	private tk2dTextMesh Txt_TargetScore;
	private tk2dTextMesh Txt_LvlNo;
	
	private GameLevel gameLevel;
	
	private Transform leftSideGUI = null;
	private Transform rightSideGUI = null;
	private Transform Side_Middle = null;

	public int blocksLeft{get;set;}
	public int chocolatesLeft{get;set;}
	public int jellyLeft{get;set;}
	public int movesLeft{get;set;}

	
	// Use this for initialization
	void Start () {
		// Get Reference
		leftSideGUI = GameObject.Find("Side_Left").transform;
		rightSideGUI = GameObject.Find("Side_Right").transform;
		Side_Middle = GameObject.Find("Side_Middle").transform;
		Txt_Score = GameObject.Find("Txt_Score").GetComponent<tk2dTextMesh>();
		Txt_TargetScore = GameObject.Find("Txt_TargetScore").GetComponent<tk2dTextMesh>();
		Txt_LvlNo = GameObject.Find("Txt_LvlNo").GetComponent<tk2dTextMesh>();
		btnPause = GameObject.Find("btnPause").GetComponent<QuadButton>();
		btnPause.SetListenerObject(gameObject);
		btnPause.AddEventListener("onPause");
		
		//Position sides based on offset
		Vector3 offsetPos = Utility.GetOffsetPos();
		leftSideGUI.position -= Utility.ScreenToWorldPoint(offsetPos);
		rightSideGUI.position += Utility.ScreenToWorldPoint(offsetPos);
		
		//Scale middle GUI by offset
		float ratio = Utility.GetScaleRatio();
		// Uniform scale keeps the middle panel's proportions, while the side panels are moved
		// outward by the screen offset instead.
		Side_Middle.localScale = new Vector3(ratio, ratio, ratio);
		
		//Toggle level rendering depending episode
		if((GlobalVariables.curLevel) >= 25){
			// Level indexes 25 and up hide the episode A backdrop and lower ones hide episode B,
			// so exactly one backdrop stays rendered.
			GameObject.Find("Back_InGameEpisodeA").renderer.enabled = false;
		}
		else {
			GameObject.Find("Back_InGameEpisodeB").renderer.enabled = false;
		}
	}
	
	
	public void InitialiseGUIs(GameLevel gameLevel){
		this.gameLevel  = gameLevel;
		Txt_TargetScore.text = gameLevel.TargetScore.ToString();
		// curLevel is zero-based, so index 0 is shown as "1".
		Txt_LvlNo.text = (GlobalVariables.curLevel+1).ToString();
		ObjectiveBox.instance.Initialise(gameLevel);
		Txt_LvlNo.Commit();
		Txt_TargetScore.Commit();
	}
	
	
	/// <summary>
	/// scoreGained is a delta added to actualScore. curScore only catches up through the tween below.
	/// </summary>
	public void UpdateScore(float scoreGained){
		actualScore += scoreGained;
		int remainingCandy = CandyManager.instance.GetRemainingCandy();
		switch(GlobalVariables.gameLevel.gameType){
			case GameType.TargetBlocks:
			// TargetBlocks levels also need remaining candy at or below CandyToRemain. Every other
			// type needs only the score.
			if((actualScore >=  GlobalVariables.gameLevel.TargetScore)
					&& (remainingCandy <= GlobalVariables.gameLevel.CandyToRemain)){
						//Levelup achieved
						StartCoroutine(TargetAchievedBox.instance.Show());
			}
			break;
			default :if(actualScore >= GlobalVariables.gameLevel.TargetScore){
						//Levelup achieved
						StartCoroutine(TargetAchievedBox.instance.Show());
			}
			break;
		}
		
		
		// Send messages to Score_MainText to play animation
		Txt_Score.GetComponent<MyMonoBehaviors>().PlayOtherAnimation(OtherAnimType.Anim_MainScoreChanged,WrapMode.Once);
		
		// Tweens the shown value from curScore to the new total over 0.5 s. iTween calls
		// OnUpdatingScore by name on each step, so renaming that method stops the counter.
		Hashtable args = new Hashtable();
		args.Add("from",curScore);
		args.Add("to",actualScore);
		args.Add("time",0.5f);
		args.Add("easetype",iTween.EaseType.linear);
		args.Add("onupdate","OnUpdatingScore");
		
		iTween.ValueTo(gameObject,args);
	}

	public void UpdateGUIScore(){
	}

	public void UpdateTime(string txtTime,bool bAnimate){
	}
	
	
	private void LoadMenu(){
		Application.LoadLevel("Menu_Main");
	}
	
	private void RestartLevel(){
		Application.LoadLevel(Application.loadedLevel);
	}
	
	private void ResumeLevel(){
		
	}
	
	
	private void OnUpdatingScore(float score){
		curScore = score;
		
		// For example, 7 shows as "007", 42 as "0042" and 500 as "0500". From 1000 up there is no
		// padding.
		if(curScore < 100){
			Txt_Score.text = "00"+((int)curScore).ToString();
		}
		else if(curScore < 1000){
			Txt_Score.text = "0"+((int)curScore).ToString();
		}
		else {
			Txt_Score.text = ((int)curScore).ToString();
		}
		Txt_Score.Commit();
	}
	
	void Update(){
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			onPause();
		}
		
#if UNITY_EDITOR
		if(Input.GetKeyDown(KeyCode.Space)){
			actualScore = 2000;
			ShowSummaryMenu(0);
		}
#endif
	}
	
	public void ShowSummaryMenu(float delay = 0){
		StartCoroutine(ShowSummaryMenuWithDelay(delay));
	}
	
	/// <summary>
	/// After the delay, the summary opens only if nothing has set bGamePaused yet. A pause menu
	/// that is already open suppresses it.
	/// </summary>
	IEnumerator ShowSummaryMenuWithDelay(float delay = 1f){
		yield return new WaitForSeconds(delay);
		
		// Create Pause Menu
		if(GlobalVariables.bGamePaused == false){
			GlobalVariables.bGamePaused = true;
			InGameMenuSystem.instance.CreateMenu(EMenu.SummaryMenu);
		}
	}
	
	
	
	#region  Listeners
	/// <summary>
	/// Added in OnEnable and removed in OnDisable with matching callbacks, so a disabled manager
	/// receives no menu clicks.
	/// </summary>
	public void OnEnable(){
		Messenger<bool>.AddListener("OptionsBox_Help_Clicked",new Callback<bool>(OnHelp));
		Messenger<bool>.AddListener("OptionsBox_Resume_Clicked",new Callback<bool>(OnResume));
		Messenger<bool>.AddListener("OptionsBox_Restart_Clicked",new Callback<bool>(OnRestart));
		Messenger<bool>.AddListener("OptionsBox_Exit_Clicked",new Callback<bool>(OnExit));
	}
	
	void OnDisable(){
		Messenger<bool>.RemoveListener("OptionsBox_Help_Clicked",new Callback<bool>(OnHelp));
		Messenger<bool>.RemoveListener("OptionsBox_Resume_Clicked",new Callback<bool>(OnResume));
		Messenger<bool>.RemoveListener("OptionsBox_Restart_Clicked",new Callback<bool>(OnRestart));
		Messenger<bool>.RemoveListener("OptionsBox_Exit_Clicked",new Callback<bool>(OnExit));

	}
	
	/// <summary>
	/// Cached after the first FindObjectOfType. If none is in the scene it returns null and only
	/// logs.
	/// </summary>
	public static InGameGUIManager instance{
		get{
			if(s_Instance == null){
				s_Instance = FindObjectOfType(typeof(InGameGUIManager)) as InGameGUIManager;
				if (s_Instance == null) 
					Debug.Log("Could not locate an InGameGUIManager object. \n You have to have exactly one InGameGUIManager in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit () {
		s_Instance = null; 
	}
	
	/// <summary>
	/// The bGamePaused flag keeps a second press, from the button or Escape, from stacking another
	/// menu.
	/// </summary>
	public void onPause(){
		// Create Pause Menu
		if(GlobalVariables.bGamePaused == false){
			GlobalVariables.bGamePaused = true;
			InGameMenuSystem.instance.CreateMenu(EMenu.MainMenu);
		}
	}

	/*
	 * 
	 * Click Events from Pause Menu
	 * 
	 */
	void OnHelp(bool value){
		
	}
	
	void OnResume(bool value){
	}
	
	void OnRestart(bool value){
		// GlobalVariables is static and outlives the scene load, so the pause flag is cleared
		// before reloading.
		GlobalVariables.bGamePaused = false;
		FadeManager.instance.FadeTo(EFadeType.FadeToBlack,0.5f);
		// The fade takes 0.5 s and the reload runs at 0.7 s, so the screen is black first. Invoke
		// uses the method name.
		Invoke("RestartLevel",0.7f);
	}

	void OnExit(bool value){
		GlobalVariables.bGamePaused = false;
		FadeManager.instance.FadeTo(EFadeType.FadeToBlack,0.5f);
		// Same timing as restart. LoadMenu must keep its name for Invoke.
		Invoke("LoadMenu",0.7f);
	}
	#endregion
}
