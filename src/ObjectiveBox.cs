/*
 * Shows a level's goal on two tk2d text meshes, a title and an objective value. Other code reaches
 * it through a scene singleton that is looked up lazily. Initialise must run first, because it
 * stores the GameLevel that UpdateGUIScore and UpdateTime switch on. Callers set the public
 * counters, then call UpdateGUIScore for count-based goals or UpdateTime with a ready-formatted
 * time string for timed goals. Each of these writes the text and commits the mesh so the change is
 * drawn.
 */
using UnityEngine;

public class ObjectiveBox: MonoBehaviour {

    public tk2dTextMesh txtTitle , txtObjective;

    private static ObjectiveBox s_Instance = null;
    public static ObjectiveBox instance{
        get{
            // The scene search runs only while the cached reference is null. If no ObjectiveBox
            // exists, it logs and returns null, so callers must handle null.
            if(s_Instance == null ){
                s_Instance = FindObjectOfType(typeof(ObjectiveBox)) as ObjectiveBox;

                if (s_Instance == null ){
                    Debug.Log("Could not locate an ObjectiveBox object. \n You have to have exactly one ObjectiveBox in the scene.");
                }
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Clears the static cache at quit so it does not keep pointing at a destroyed object.
    /// </summary>
    void OnApplicationQuit (){
        s_Instance = null;
    }

    public Vector3 Position{
        get{
            return transform.position;
        }

        set{
            transform.position = value;
        }
    }

    public GameLevel gameLevel{get; set;}
    /// <summary>
    /// These counters are written by outside code and only read here when text is built; nothing in
    /// this class changes them.
    /// </summary>
    public int chocolatesLeft{get; set;}
    public int jellyLeft{get; set;}
    public int movesLeft{get; set;}
    public int blocksLeft{get; set;}

    /// <summary>
    /// Sets the title per game type. Cases that read the counters show whatever values were set
    /// before this call. TargetBlocks writes no objective text, so the mesh keeps its existing
    /// text. The default case leaves the title unchanged and shows "0".
    /// </summary>
    public void Initialise(GameLevel gameLevel ){
        this.gameLevel = gameLevel;
        switch (gameLevel.gameType) {
            case GameType.TargetMove:
                txtTitle.text = "Moves";
                txtObjective.text = gameLevel.Moves.ToString();
                break;

            case GameType.TargetTime:
                txtTitle.text = "Time";
                txtObjective.text = "00:00";
                break;

            case GameType.TargetBlocks:
                txtTitle.text = "Candy to remain";
                break;

            case GameType.TargetBlocksAndMoves:
                txtTitle.text = "Candy Left/Moves";
                txtObjective.text = gameLevel.CandyToRemain.ToString() +"/"+ gameLevel.Moves.ToString();
                break;

            case GameType.TargetBlocksAndTime:
                txtTitle.text = "Candy/Time";
                txtObjective.text = gameLevel.CandyToRemain + "in00:00";
                break;


            case GameType.TargetChocolates:
                txtTitle.text = "Chocolates";
                // For example, chocolatesLeft 0 and NumChocolates 5 gives "0/5".
                txtObjective.text = chocolatesLeft.ToString()+ "/"+ gameLevel.NumChocolates.ToString();
                break;

            case GameType.TargetChocolatesAndMoves:
                txtTitle.text = "Chocs/Moves";
                txtObjective.text = chocolatesLeft.ToString();
                break;

            case GameType.TargetChocolatesAndTime:
                txtTitle.text = "Chocs/Time";
                txtObjective.text = chocolatesLeft.ToString();
                break;

            case GameType.TargetJelly:
                txtTitle.text = "Jellies";
                txtObjective.text = jellyLeft.ToString();
                break;

            case GameType.TargetJellyAndMoves:
                txtTitle.text = "Jelly/Moves";
                txtObjective.text = jellyLeft + "/" + gameLevel.NumJelly + " in " + movesLeft + " moves";
                break;

            case GameType.TargetJellyAndTime:
                txtTitle.text = "Jelly/Time";
                txtObjective.text = jellyLeft.ToString();
                break;

            default:
                txtObjective.text = "0";
                break;
        }

        // Commit rebuilds the mesh; without it the new text would not appear.
        txtTitle.Commit ();
        txtObjective.Commit ();
    }

    public void UpdateGUIScore() {

        // Plays the change animation on every call, whatever the game type. The objective mesh
        // must carry a MyMonoBehaviors component.
        txtObjective.GetComponent<MyMonoBehaviors>().PlayOtherAnimation(OtherAnimType.Anim_MainScoreChanged, WrapMode.Once);

         switch(gameLevel.gameType){
            case GameType.TargetMove:
                  txtObjective.text = movesLeft.ToString();
                 break;

         // TargetScore only gets its title here, since Initialise's default case leaves the title
         // as it was.
         case GameType.TargetScore:
                    txtObjective.text = gameLevel.TargetScore.ToString();
              txtTitle.text = "Target Scores";
                    break;

         case GameType.TargetBlocks:
                 txtObjective.text = blocksLeft.ToString() + "/" + CandyManager.instance.GetRemainingCandy ();
                 break;

         case GameType.TargetBlocksAndMoves:
                 txtObjective.text = gameLevel.CandyToRemain +"..."+ movesLeft;
                 break;

             case GameType.TargetChocolates:
                 // Shows the amount cleared rather than the amount left: NumChocolates 10 and
                 // chocolatesLeft 4 gives "6/10".
                 txtObjective.text = (gameLevel.NumChocolates - chocolatesLeft) + "/" + gameLevel.NumChocolates;
                 break;

             case GameType.TargetChocolatesAndMoves:
                 txtObjective.text = (gameLevel.NumChocolates - chocolatesLeft) + "/" + gameLevel.NumChocolates + ".." + movesLeft;
                 break;

             case GameType.TargetJelly:
                 txtObjective.text = (gameLevel.NumJelly - jellyLeft) + "/" + gameLevel.NumJelly;
                 break;

             case GameType.TargetJellyAndMoves:
                 txtObjective.text = (gameLevel.NumJelly - jellyLeft) + "/" + gameLevel.NumJelly + ".." + movesLeft;
                 break;

             default:
                 break;
         }

        txtTitle.Commit ();
        txtObjective.Commit ();
    }

    /// <summary>
    /// Only timed game types change the text; any other type does nothing beyond the optional
    /// animation. Only the objective mesh is committed, because the title is not touched.
    /// </summary>
    public void UpdateTime(string txtTime ,bool bAnimate) {
        if (bAnimate) {
            txtObjective.GetComponent<MyMonoBehaviors>().PlayOtherAnimation(OtherAnimType.Anim_MainScoreChanged, WrapMode.Once);
        }

        switch(gameLevel.gameType){
            case GameType.TargetTime:
                txtObjective.text = txtTime;
                txtObjective.Commit ();
                break;

            case GameType.TargetBlocksAndTime:
                // For example, CandyToRemain 20 and txtTime "01:30" gives "20..01:30".
                txtObjective.text = gameLevel.CandyToRemain +".."+ txtTime;
                txtObjective.Commit ();
                break;

            case GameType.TargetChocolatesAndTime:
                txtObjective.text = (gameLevel.NumChocolates - chocolatesLeft) + "/" + gameLevel.NumChocolates + ".." + txtTime;
                txtObjective.Commit ();
                break;

            case GameType.TargetJellyAndTime:
                txtObjective.text = (gameLevel.NumJelly - jellyLeft) + "/" + gameLevel.NumJelly + ".." + txtTime;
                txtObjective.Commit ();
                break;

        }
    }
}
