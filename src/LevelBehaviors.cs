/*
 * Tracks the objective counters and the countdown for the current level, and decides when the
 * level ends. InitialiseLevel copies the level's moves, candy, chocolates, jelly and time into
 * this object and mirrors the counts into ObjectiveBox. ReduceMove, ReduceChocolate and
 * ReduceJelly then count down only for game types that include that objective, refreshing
 * ObjectiveBox each time. Update runs the countdown once StartTimer has been called for a timed
 * type, and running out of moves or time calls EndLevel, which shows the remaining blocks and
 * schedules the summary menu.
 */
using UnityEngine;


public class LevelBehaviors : MonoBehaviour {

	
	#region Public Singleton 
	protected static LevelBehaviors s_Instance = null;
	public static LevelBehaviors instance{
		get{
			if(s_Instance == null){
				s_Instance = FindObjectOfType(typeof(LevelBehaviors)) as LevelBehaviors;
				if (s_Instance == null) 
					Debug.Log("Could not locate an LevelBehaviors object. \n You have to have exactly one LevelBehaviors in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit () {
		s_Instance = null; 
	}
	#endregion
	
	public GameType gameType = GameType.None;
	
	/// <summary>
	/// These flags are static, so they are shared by every instance and keep their values until
	/// InitialiseLevel resets them for the next level.
	/// </summary>
	public static bool 	bLevelFinished 		= false;
	public static bool	bLevelWon			= false;
	private bool		bTimerStarted		= false;
	public static bool	bShowingExplosion	= false;

	private double timeLeft;
	private float elapsedTime;
	
	//Amount remaining from the beginning of current level
	public int BlocksLeft{get;set;}
	public int MovesLeft{get;set;}
	public int ChocolatesLeft{get;set;}
	public int JellyLeft{get;set;}
	
	void Start () {
		
	}
	
	void Update () {
		
		// The countdown runs only after StartTimer has accepted a timed game type, and it stops
		// once EndLevel has set bLevelFinished.
		if(!bTimerStarted || bLevelFinished)
			return;
		
		timeLeft -= Time.deltaTime;
		
		// For example, 75.4 s gives "1:15" and 65 s gives "1:05".
		int minutes = (int)(timeLeft/60);
		int seconds = (int)(timeLeft % 60);
		// Mathf.Abs keeps a slightly negative timeLeft in the final frame from printing a minus
		// sign.
		string txtTime = string.Format("{0}:{1:00}",Mathf.Abs(minutes),Mathf.Abs(seconds));
		
		// The warning fires once six seconds or less remain, and it is skipped while AlertBox
		// reports bShowed.
		if(!AlertBox.instance.bShowed  && timeLeft <= 6){
			AlertBox.instance.Show(Localisation.instance.GetText("ID_TimeLeft"));
		}
		
		// bTimerStarted is cleared before EndLevel, so this branch runs only once, and EndLevel
		// itself also returns early if the level is already finished.
		if(timeLeft <= 0 && bTimerStarted){				
			bTimerStarted = false;
			EndLevel();
		}
		
		elapsedTime += Time.deltaTime;

		
		// These are the same four timed types that StartTimer accepts, so the objective clock
		// updates only for levels whose countdown can run.
		if(gameType == GameType.TargetTime
				|| gameType == GameType.TargetBlocksAndTime
				|| gameType == GameType.TargetChocolatesAndTime
				|| gameType == GameType.TargetJellyAndTime){
			ObjectiveBox.instance.UpdateTime(txtTime,false);
		}
	}
	
	/// <summary>
	/// Call this before StartTimer or any Reduce method, because it sets the gameType they check
	/// and resets the timer to stopped. BlocksLeft is taken from the level's CandyToRemain.
	/// </summary>
	public void InitialiseLevel(GameLevel level){
		
		//Unpause game to make sure buttons are clickable
		GlobalVariables.bGamePaused = false;
		
		gameType = level.gameType;
		MovesLeft = level.Moves;
		BlocksLeft = level.CandyToRemain;
		ChocolatesLeft = level.NumChocolates;
		JellyLeft = level.NumJelly;		
		
		//Propagate amount to objectivebox
		ObjectiveBox.instance.movesLeft = MovesLeft;
		ObjectiveBox.instance.blocksLeft = BlocksLeft;
		ObjectiveBox.instance.chocolatesLeft = ChocolatesLeft;
		ObjectiveBox.instance.jellyLeft = JellyLeft;
		
		
		timeLeft = level.Time;
		
		bLevelFinished = false;			
		bLevelWon = false;
		bShowingExplosion = false;
		bTimerStarted = false;
		elapsedTime = 0;
		
		ObjectiveBox.instance.UpdateGUIScore();
	}
	
	
	/// <summary>
	/// Calls made for non-chocolate game types are ignored. Unlike ReduceMove, reaching zero here
	/// does not call EndLevel.
	/// </summary>
	public void ReduceChocolate(int num = 1){
		
		print("Reducing chocolates :"+num);
		
		if(gameType == GameType.TargetChocolates
				|| gameType == GameType.TargetChocolatesAndMoves
				|| gameType == GameType.TargetChocolatesAndTime){
			
			ChocolatesLeft -= num;
			
			ObjectiveBox.instance.chocolatesLeft = ChocolatesLeft;
			
			ObjectiveBox.instance.UpdateGUIScore();
		}
		
	}
	
	public void ReduceJelly(int num = 1){
		
		if(gameType == GameType.TargetJelly 
				|| gameType == GameType.TargetJellyAndMoves
				|| gameType == GameType.TargetJellyAndTime){
			
			JellyLeft -= num;
			
			ObjectiveBox.instance.jellyLeft = JellyLeft;
			
			ObjectiveBox.instance.UpdateGUIScore();
		}
		
	}
	
	/// <summary>
	/// For example, with 6 moves left, one move leaves 5 and shows the moves alert, and the move
	/// that reaches 0 ends the level.
	/// </summary>
	public void ReduceMove(){
		
		if(gameType == GameType.TargetMove 
				|| gameType == GameType.TargetBlocksAndMoves
				|| gameType == GameType.TargetChocolatesAndMoves
				|| gameType == GameType.TargetJellyAndMoves){
			
			MovesLeft --;
			
			ObjectiveBox.instance.movesLeft = MovesLeft;
			
			ObjectiveBox.instance.UpdateGUIScore();
			
			//If moves are less than 5
			if(!AlertBox.instance.bShowed  && MovesLeft <= 5){
				AlertBox.instance.Show(Localisation.instance.GetText("ID_MovesLeft"));
			}
			
			//Check if move reach zero
			if(MovesLeft <= 0){
				EndLevel();
			}
		}
		
	}
	
	public void StartTimer(){
		
		if(gameType == GameType.TargetTime
				|| gameType == GameType.TargetBlocksAndTime
				|| gameType == GameType.TargetChocolatesAndTime
				|| gameType == GameType.TargetJellyAndTime)
			bTimerStarted = true;
	}
	
	
	/// <summary>
	/// The bLevelFinished guard makes the level end only once, even if the last move and the
	/// timeout land in the same frame. The summary menu waits 3.5 s, so the remaining-blocks box
	/// runs first.
	/// </summary>
	public void EndLevel(){
		
		if(bLevelFinished)
			return;
		
		bLevelFinished = true;
		print("Level ended");
		
		// Show Remaining Blocks
		RemainingBlocksBox resBox = RemainingBlocksBox.Create();
		StartCoroutine(resBox.Initialise());
		InGameGUIManager.instance.ShowSummaryMenu(3.5f);
		
		
	}
	
	
	
}
