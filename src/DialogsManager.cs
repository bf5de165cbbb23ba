/*
 * Runs a three-step tutorial as a chain of small message boxes that game events move forward.
 * StartTutorialDialog records the tutorial kind, covers the screen with a top-layer quad and shows
 * step 0. After that, the CandySelected, CandyDestroyed and MessageBoxSmall_OKClicked messages
 * call ShowNextDialog when curDialogNum matches the step they wait for. Each shown step increments
 * curDialogNum, and ShowNextDialog does nothing once it reaches numDialogs.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Singleton dialog manager.
/// </summary>
public class DialogsManager : MonoBehaviour 
{
	// handle the instance
	private static DialogsManager s_Instance = null;
	
	/// <summary>
	/// Returns the instance of this singleton.
	/// </summary>
	public static DialogsManager instance 
	{
		get 
		{
			if (s_Instance == null) 
			{
				s_Instance = FindObjectOfType (typeof(DialogsManager)) as DialogsManager;
				if (s_Instance == null)
					Debug.Log ("Could not locate an DialogsManager object. \n You have " + "to have exactly one DialogsManager in the scene.");
			}
			
			return s_Instance;
			
		}
		
	}

	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	/// <summary>
	/// Count of steps already shown, which is also the index of the next one; with numDialogs at 3
	/// the shown indices are 0 to 2.
	/// </summary>
	int curDialogNum = 0;
	int numDialogs = 3;
	GameType gameType;
	GameObject objTopLayer;
		
	public void StartTutorialDialog(GameType gameType)
	{
		this.gameType = gameType;
		objTopLayer = (GameObject)Instantiate(MenuResources.Quad_TopLayerA);
		
		StartCoroutine(GoToNextDialog());
		LevelBehaviors.bShowingExplosion = false;
	}

	public void ShowNextDialog()
	{
		LevelBehaviors.bShowingExplosion = false;			// enabling clicks

		print (curDialogNum + " : " + numDialogs);
		if (curDialogNum < numDialogs)
		{			
			objTopLayer = (GameObject)Instantiate(MenuResources.Quad_TopLayerA);
			StartCoroutine(GoToNextDialog(1f));
		}
	}
	
	void ShowTutorialPopDialog(int num)
	{
		string text1 = string.Empty;
		string text2 = string.Empty;
		string text3 = string.Empty;
		
		Vector3 pos = new Vector3(0.5f, 0.4f, -16f);
		
		// A gameType other than the two tutorials leaves all three texts empty, and a num outside
		// 0 to 2 leaves toShow empty.
		switch (gameType)
		{
			case GameType.TutorialPop:			
				text1 = "Tap on a group of 2 or more candies with same color.";
				text2 = "Now tap that group again to clear it from the board.";
				text3 = "Nice job! Each level has its own objectives. Clear " + "the candies and collect points to pass the level.";
				break;
			case GameType.TutorialPowerups:
				text1 = "Tap on a group of 5 or more candies with same color.";
				text2 = "Awesome! You will get various special candies based on the number of candies you cleared each time.";
				text3 = "Now select the special candy from below, and tap on the board again to use it.";
				break;
			
		}
		
		string toShow = string.Empty;
		switch(num)
		{
		case 0:
			toShow = text1;
			break;
		case 1:
			toShow = text2;
			break;
		case 2:
			toShow = text3;
			break;
		}
		
		MessageBoxSmall.Create (toShow, pos, pos, iTween.EaseType.spring, 0.5f);
	}
	
	IEnumerator GoToNextDialog (float delay = 0f)
	{
		// StartTutorialDialog passes no delay and ShowNextDialog passes one second; curDialogNum
		// rises only after the box is created.
		yield return new WaitForSeconds(delay);
		
		ShowTutorialPopDialog (curDialogNum);
		curDialogNum++;
	}
	
	
	void OnEnable()
	{
		Messenger<bool>.AddListener("MessageBoxSmall_OKClicked", OnOKClicked);
		Messenger<int>.AddListener("CandySelected", OnCandySelected);
		Messenger<int>.AddListener("CandyDestroyed", OnCandyDestroyed);
	}
		
	
	void OnDisable()
	{
		Messenger<bool>.RemoveListener("MessageBoxSmall_OKClicked", OnOKClicked);
		Messenger<int>.RemoveListener("CandySelected", OnCandySelected);
		Messenger<int>.RemoveListener("CandyDestroyed", OnCandyDestroyed);
	}
	
	/// <summary>
	/// Example for TutorialPop: step 0 shows at start (count 1), selecting a candy shows step 1
	/// (count 2), then destroying candies shows step 2 (count 3) and ends the chain.
	/// </summary>
	void OnCandySelected(int val)
	{
		if (gameType == GameType.TutorialPop)
		{
			if (curDialogNum == 1)
				ShowNextDialog();
		}
	}
	
	void OnCandyDestroyed(int val)
	{
		if (gameType == GameType.TutorialPop)
		{
			if (curDialogNum == 2)
			{
				print ("Destroying candy and showing next dialog");
				ShowNextDialog();
			}
		}
		else if (gameType == GameType.TutorialPowerups)
		{
			// val must be at least 5, matching step 0's instruction to clear five or more candies.
			if (curDialogNum == 1 && val >= 5)
			{
				ShowNextDialog();
			}
		}
	}
	
	void OnOKClicked(bool val)
	{	
		if (objTopLayer)
			Destroy(objTopLayer, 0.5f);
		
		LevelBehaviors.bShowingExplosion = false;
		
		if (gameType == GameType.TutorialPowerups)
		{
			if (curDialogNum == 2)
			{
				ShowNextDialog();
				
				// Guarded by TutorialDone so the extra powerup and the PowerupsBox refresh happen
				// at most once per profile.
				if (!PlayerProfile.TutorialDone)
				{
					PlayerProfile.PowerupsHCAmount++;
					PowerupsBox.instance.CheckPowerups(false);
					
					PlayerProfile.TutorialDone = true;
				}
			}
		}
	}
}
