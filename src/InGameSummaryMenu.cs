/*
 * Builds the end-of-level summary. It decides whether the level was won, plays the matching sound,
 * records the result in LevelBehaviors.bLevelWon, and then creates and initialises the summary
 * box. Like the other in-game menus, it keeps bActive false until a "ButtonInitialised" broadcast
 * and starts exit transitions in Destroy. On the first guarded "ButtonDestroyed" broadcast, it
 * calls Delete and sends its nextMenu through ChangeToNextMenu to InGameMenuSystem.
 */
using UnityEngine;


public class InGameSummaryMenu : InGameMenu
{
    #region Private Member Variables
    private QuadBase Quad_TopLayer;
    private QuadBase SummaryBox;
    #endregion

    #region  Public Functions
    /// <summary>
    /// The top layer shifts from y 0.03 to y -0.03 at z -15 before the outcome is worked out.
    /// </summary>
    public override void Initialise()
    {
        //Init status
        bActive = false;

        //Create textures
        Quad_TopLayer = UIManager.instance.CreateBaseObject(
                                                            TransitionType.Movement,
                                                            MenuResources.Quad_TopLayer,
                                                            new Vector3(-0.26f, 0.03f, -15),
                                                            new Vector3(-0.26f, -0.03f, -15),
                                                            iTween.EaseType.easeOutQuart,
                                                            GlobalVariables.transitionTime,
                                                            0);

        //Determine if level won
        GameLevel level = GlobalVariables.gameLevel;

        // Each score is cast to int before adding, so fractions drop separately: 1200.7 and 300.6
        // give 1200 + 300 = 1500.
        int currentScore = (int)InGameGUIManager.instance.actualScore + (int)InGameGUIManager.instance.bonusScore;
        int remainingCandy = CandyManager.instance.GetRemainingCandy();
        int chocsLeft = LevelBehaviors.instance.ChocolatesLeft;
        int jellyLeft = LevelBehaviors.instance.JellyLeft;


        // Every mode needs the target score. The Blocks modes also need remaining candy at or
        // below CandyToRemain, the Chocolates modes need no chocolates left, the Jelly modes need
        // no jelly left, and any other type needs only the score. Example: TargetScore 5000, score
        // 5200 and one chocolate left under TargetChocolates gives a loss.
        bool bResult = false;
        
        switch (level.gameType)
	    {
		    case GameType.TargetScore:
                bResult = currentScore >= level.TargetScore ? true : false;
                break;

            case GameType.TargetBlocks:
                bResult = (currentScore >= level.TargetScore && remainingCandy <= level.CandyToRemain) ? true : false;
                break;

            case GameType.TargetBlocksAndMoves:
                bResult = (currentScore >= level.TargetScore && remainingCandy <= level.CandyToRemain) ? true : false;
                break;

            case GameType.TargetBlocksAndTime:
                bResult = (currentScore >= level.TargetScore && remainingCandy <= level.CandyToRemain) ? true : false;
                break;

            case GameType.TargetChocolates:
                bResult = (currentScore >= level.TargetScore && chocsLeft <= 0) ? true : false;
                break;

            case GameType.TargetChocolatesAndMoves:
                bResult = (currentScore >= level.TargetScore && chocsLeft <= 0) ? true : false;
                break;

            case GameType.TargetChocolatesAndTime:
                bResult = (currentScore >= level.TargetScore && chocsLeft <= 0) ? true : false;
                break;
		    case GameType.TargetJelly:
                bResult = (currentScore >= level.TargetScore && jellyLeft <= 0) ? true : false;
                break;

            case GameType.TargetJellyAndMoves:
                bResult = (currentScore >= level.TargetScore && jellyLeft <= 0) ? true : false;
                break;

            case GameType.TargetJellyAndTime:
                bResult = (currentScore >= level.TargetScore && jellyLeft <= 0) ? true : false;
                break;

            default:

                bResult = currentScore >= level.TargetScore ? true : false;
                break;
	    }

        // The result is stored before the summary box is created and its Initialise called, so
        // bLevelWon already holds this level's outcome by then.
        if (bResult)
            LevelWon();
        else
            LevelLost();


        //Create the summary Box 
        SummaryBox = UIManager.instance.CreateBaseObject(
                                                            TransitionType.Movement,
                                                            MenuResources.SummaryBox,
                                                            new Vector3(0.5f, -0.5f, -11),
                                                            new Vector3(0.5f, 0.5f, -11),
                                                            iTween.EaseType.easeInBounce,
                                                            GlobalVariables.transitionTime * 1.5f,
                                                            0);

        // The box enters from y -0.5 to y 0.5 over 1.5 times transitionTime with easeInBounce. Its
        // SummaryBox component is initialised straight after creation.
        SummaryBox.GetComponent<SummaryBox>().Initialise();
    }

    private void LevelWon()
    {
        SoundManager.instance.PlayAudioClip(MenuResources.SFX_Clappings, Vector3.zero, 1);  //Play the sound
        LevelBehaviors.bLevelWon = true;
    }

    private void LevelLost()
    {
        SoundManager.instance.PlayAudioClip(MenuResources.SFX_Death, Vector3.zero, 1);  //Play the sound
        LevelBehaviors.bLevelWon = false;
    }

    public override void Destroy()
    {
        // Closes only while this screen is the current menu.
        if (bActive && InGameMenuSystem.instance.currentMenu == EMenu.SummaryMenu)
        {
            // Unlike the other menus, no ease is switched before these Destroy calls.
            Quad_TopLayer.Destroy();
            SummaryBox.Destroy();
        }
    }

    public override void Delete()
    {
        // bActive is cleared first, so later ButtonDestroyed broadcasts fail the guard.
        bActive = false;
        GameObject.Destroy(Quad_TopLayer.gameObject);
        GameObject.Destroy(SummaryBox.gameObject);
    }
#endregion

    #region Private Functions
    private void OnEnable()
    {
        Messenger<bool>.AddListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
        Messenger<bool>.AddListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
    }

    private void OnDisable()
    {
        Messenger<bool>.RemoveListener("ButtonDestroyed", new Callback<bool>(OnButtonDestroyed));
        Messenger<bool>.RemoveListener("ButtonInitialised", new Callback<bool>(OnButtonInitialised));
    }

    public void OnButtonDestroyed(bool changed)
    {
        // Deletion only follows while this screen is the current menu.
        if (InGameMenuSystem.instance.currentMenu == EMenu.SummaryMenu && bActive)
        {
            Delete();
            base.ChangeToNextMenu(nextMenu);
        }
    }
#endregion

    public void OnButtonInitialised(bool changed)
    {
        // Any ButtonInitialised broadcast turns input on, whichever object sends it.
        bActive = true;
    }
}
