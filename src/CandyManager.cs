using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

/// <summary>
/// RowCol is a plain grid coordinate, used to shuffle cell positions for random placement.
/// </summary>
public class RowCol
{
    public int row;
    public int col;

    public RowCol(int row, int col)
    {
		this.row = row;
		this.col = col;
    }
}

/// <summary>
/// CandyManager owns the board array, where a null cell is empty. It also runs the clear, fall and
/// shift-left sequence.
/// </summary>
public class CandyManager : MonoBehaviour
{
    protected static CandyManager s_Instance = null;

    protected GameObject selectedObj;
    /// <summary>
    /// neighbourhoodList holds the group that is selected or about to be cleared, and the power-ups
    /// share it. It is emptied only by ReleaseNeighbourhoodCandies or at the end of
    /// DestroyNeighbourhoodCandies.
    /// </summary>
    protected ArrayList neighbourhoodList;
    protected ArrayList moveList;
    protected ArrayList columnCheckList;        // This is to check which column has been cleared
    protected ArrayList columnClearedList;      // This is a temporary list used for each clearance
    protected GameLevel gameLevel;

    protected List<RowCol> rowList;     // This is to store all the rows and column indexes

    protected string cellRow = "8";
    protected string cellColumn = "8";
    protected string strStatus = "null";

    /// <summary>
    /// The first access finds the instance by scene search and caches it. If no CandyManager
    /// exists, this logs a message and returns null.
    /// </summary>
    public static CandyManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(CandyManager)) as CandyManager;
                if (s_Instance == null)
                {
                    Debug.Log("Could not locate an CandyManager object. \n You have to have exactly one CandyManager in the scene.");
                }
            }

            return s_Instance;
        }
    }
    
    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    public int NeighbourhoodCount
    {
        get
        {
            return neighbourhoodList.Count;
        }
    }

    public int numRows
    {
        get;
        set;
    }

    public int numColumns
    {
        get;
        set;
    }

    public int remainingCandy
    {
        get;
        set;
    }

    public GameObject[,] candyArray
    {
        get;
        set;
    }

    // Initialise the Candy Manager
    public void Initialise(int row, int column)
    {
        numRows = row;
        numColumns = column;
        candyArray = new GameObject[row, column];

        neighbourhoodList = new ArrayList();
        moveList = new ArrayList();
        columnCheckList = new ArrayList();
        columnClearedList = new ArrayList();

        // The board fills row by row with 0.1 seconds between rows, so candyArray is only partly
        // filled until the coroutine ends.
        StartCoroutine(InitialiseWithAnimation());
    }
    
    IEnumerator InitialiseWithAnimation()
    {
        rowList = new List<RowCol>();

        for (int rowIndex = 0; rowIndex < numRows; rowIndex++)
        {
            // Loop through all the objects and create them            
            for (int columnIndex = 0; columnIndex < numColumns; columnIndex++)
            {
                // Generate a random candy and add it to the candyArray
                SpawnCandy(rowIndex, columnIndex);
                
                RowCol rowCol = new RowCol(rowIndex, columnIndex);
                rowList.Add(rowCol);
            }

            // Play a sound effect
            SoundManager.instance.PlayAudioClip(MenuResources.SFX_Appear013, Vector3.zero, 1f);

            yield return new WaitForSeconds(0.1f);
        }

        gameLevel = GlobalVariables.gameLevel;
        // The shuffled cell list is used by both SpawnChocolates and SpawnJellies starting from
        // index 0, so jelly lands on the same first cells as chocolate.
        rowList = Utility.ShuffleList<RowCol>(rowList);

        // Spawn chocolates randomly
        SpawnChocolates();

        // Spawn Jelly randomly
        SpawnJellies();

        // If this level is just a tutorial level
        if (gameLevel.gameType == GameType.TutorialPop || gameLevel.gameType == GameType.TutorialPowerups || gameLevel.gameType == GameType.TutorialChocolate)
        {
            DialogsManager.instance.StartTutorialDialog(gameLevel.gameType);
        }
        else // Zoom up the stage, display the text material
        {
            ReadyBox.Show();
        }

        ObjectiveBox.instance.UpdateGUIScore();
    }

    void SpawnChocolates()
    {
        int totalChocolates = gameLevel.NumChocolates;

        // These counts are assumed to be no larger than rows times columns, since rowList holds
        // exactly one entry per cell.
        for (int i = 0; i < totalChocolates; i++)
        {
            RowCol rowCol = rowList[i];
            // The candy already in the cell is removed silently before the chocolate takes its
            // place in the array.
            candyArray[rowCol.row, rowCol.col].GetComponent<Candy>().Destroy(false);
            SpawnChocolate(rowCol.row, rowCol.col);
        }
    }

    void SpawnJellies()
    {
        int totalJelly = gameLevel.NumJelly;

        for (int i = 0; i < totalJelly; i++)
        {
            RowCol rowCol = rowList[i];
            SpawnJelly(rowCol.row, rowCol.col);
        }
    }

    void SpawnCandy(int row, int column)
    {
        Vector3 pos = GridManager.instance.GetGridCellCenter(row, column);
        // A spawn begins one screen unit below its cell and tweens up into place.
        pos += Utility.ScreenToWorldPoint(new Vector3(0, -1, 0));        
        Transform trans = CandySpawner.instance.GetRandomObject(pos);
        
        trans.GetComponent<Candy>().MoveCandyTo(row, column, iTween.EaseType.easeOutQuart, 0, 0);
        trans.GetComponent<Candy>().Initialise();

        Candy candy = trans.GetComponent<Candy>();
        candy.PlayAnimation(CandyAnimType.Anim_CandyInitialise, WrapMode.Once);                

        instance.AddCandy(row, column, trans.gameObject);        
    }

    void SpawnChocolate(int row, int column)
    {
        Vector3 pos = GridManager.instance.GetGridCellCenter(row, column);
        pos += Utility.ScreenToWorldPoint(new Vector3(0, -1, 0));         

        Transform trans = CandySpawner.instance.GetChocolate(pos);

        trans.GetComponent<Candy>().MoveCandyTo(row, column, iTween.EaseType.easeOutQuart, 0, 0);
        trans.GetComponent<Candy>().Initialise();

        Candy candy = trans.GetComponent<Candy>();
        candy.PlayAnimation(CandyAnimType.Anim_CandyInitialise, WrapMode.Once);                

        instance.AddCandy(row, column, trans.gameObject);
    }

    void SpawnJelly(int row, int column)
    {
        Vector3 pos = GridManager.instance.GetGridCellCenter(row, column);
        pos += Utility.ScreenToWorldPoint(new Vector3(0, -1, 0));
                
        Transform trans = CandySpawner.instance.GetJelly(pos);
        
        // The -2 z offset places jelly in front of its candy. Jelly is never added to candyArray,
        // and it only follows its parent through the transform hierarchy.
        trans.GetComponent<Candy>().MoveCandyTo(row, column, iTween.EaseType.easeOutQuart, 0, -2f);
        trans.GetComponent<Candy>().Initialise();
                                            
        Candy candy = trans.GetComponent<Candy>();
        candy.PlayAnimation(CandyAnimType.Anim_CandyInitialise, WrapMode.Once);                

        // Get the randomly chosen object
        GameObject parent = candyArray[row, column];

        if (parent != null)
        {
            trans.parent = parent.transform;
        }        
    }

    public void AddCandy(int row, int column, GameObject obj)
    {        
        candyArray[row, column] = obj;
    }
    
    public void UpdateCandyIndex(int row, int column, GameObject obj)
    {
        if (row >= numRows || column >= numColumns)
        {
            Debug.LogWarning(String.Format("Rows Greater than index at Rows {0} : Columns {1}", row, column));
        }

        candyArray[row, column] = obj;
    }

    // This method is used to get access to the candy
    public GameObject GetCandy(int row, int column)
    {
        return candyArray[row, column];
    }

    /// <summary>
    /// DestroyNeighbourhoodCandies clears the group one piece every 0.08 seconds, then drops the
    /// pieces above, closes empty columns, checks for the end of the game, and finally unlocks
    /// input.
    /// </summary>
    public IEnumerator DestroyNeighbourhoodCandies()
    {
         // wait before attempting to destroy
         yield return new WaitForSeconds(0);

        // Destroy the Object in the candyManager
        foreach (GameObject obj in neighbourhoodList)
        {
            // bDestroyed is set before the later passes, so falling and shifting skip these pieces
            // while they are still animating.
            obj.GetComponent<Candy>().bDestroyed = true;
            obj.GetComponent<Candy>().Destroy(true);
            
            // Play a sound effect
            SoundManager.instance.PlayAudioClip(MenuResources.SFX_DestructionMedium, Vector3.zero, 1f);
            
            yield return new WaitForSeconds(0.08f);            
        }

        // Detect how many candies are cleared
        if (neighbourhoodList.Count >= 15)
        {
            SoundManager.instance.PlayAudioClip(MenuResources.SFX_Appear024, Vector3.zero, 1f);
        }
        else if (neighbourhoodList.Count >= 12)
        {
            SoundManager.instance.PlayAudioClip(MenuResources.SFX_Appear024, Vector3.zero, 1f);
        }
        else if (neighbourhoodList.Count >= 9)
        {
            SoundManager.instance.PlayAudioClip(MenuResources.SFX_Appear024, Vector3.zero, 1f);
        }
        else if (neighbourhoodList.Count >= 6)
        {
            SoundManager.instance.PlayAudioClip(MenuResources.SFX_Appear024, Vector3.zero, 1f);
        }

        Hashtable dataColumn = new Hashtable();

        // Get one single list and loop through our list to move candies
        foreach (GameObject obj in neighbourhoodList)
        {
            // Let us first get the row and column index
            int row = obj.GetComponent<Candy>().curRow;
            int col = obj.GetComponent<Candy>().curColumn;

            // If there is a different candy above this candy and is not destroyed
            if (row + 1 < numRows && candyArray[row + 1, col] != null)      
            {
                Candy objToMove = candyArray[row + 1, col].GetComponent<Candy>();

                if (!objToMove.bDestroyed)
                {
                    // If this is the first time we haven't found the object we want to destroy, add it
                    if (!dataColumn.Contains(col))
                    {
                        dataColumn.Add(col, objToMove);
                        moveList.Add(objToMove);
                    }
                    // We have found a lower rows, we will move use that one
                    else
                    {
                        Candy lastCandy = (Candy)dataColumn[col];

                        // A lower survivor replaces the previous one in moveList and in dataColumn.
                        if (objToMove.curRow <= lastCandy.curRow)
                        {
                            dataColumn[col] = objToMove;
                            moveList.Remove(lastCandy);

                            moveList.Add(objToMove);
                        }
                    }
                }
            }
            else
            {
                // A cleared cell with nothing above it is a candidate for a column that became
                // empty.
                if (!columnCheckList.Contains(col))
                {
                    columnCheckList.Add(col);
                }
            }
            
            // The cell is emptied only after the piece above it has been checked, so later entries
            // in the same loop see the board partly cleared.
            candyArray[row, col] = null;
        }

        foreach (Candy objToMove in moveList)
        {
            // The ground is the lowest empty cell in the column, which is found only after every
            // cleared cell has been nulled.
            int groundRowIndex = GetGroundRowIndex(objToMove.curColumn);
            MoveRelatedCandiesToGround(groundRowIndex, objToMove.curRow, objToMove.curColumn);            
        }

        // Check which columns have been removed
        CheckAndMoveCandiesToLeft();

        // Check if the game ended
        if (!HasPossibleMoves())
        {
            // Game end

            Debug.LogWarning("No Possible moves are found and the game ended");
            LevelBehaviors.instance.EndLevel();
        }
            
        moveList.Clear();        
        neighbourhoodList.Clear();
        
        ScoreBox.instance.Hide();
        ObjectiveBox.instance.UpdateGUIScore();

        yield return new WaitForSeconds(0.1f);

        LevelBehaviors.bShowingExplosion = false;
     }
    
    /// <summary>
    /// Columns whose bottom cell is empty are treated as empty. All columns from the first empty
    /// one onward are packed to the left in their order.
    /// </summary>
    public void CheckAndMoveCandiesToLeft()
    {
        columnCheckList.Sort();     // Sort it in ascending order
        
        // Check if the column has been cleared, we will get the list
        foreach (int column in columnCheckList)
        {
            if (ColumnCleared(column))
            {
                columnClearedList.Add(column);
            }
        }
        
        int start = 0;
        int end = 0;
        
        if (columnClearedList.Count > 0)
        {
            // start is computed but never used. Only end, the first cleared column, decides where
            // the packing begins.
            start = (int)columnClearedList[columnClearedList.Count - 1] + 1;       // Get the next column (Note: notice this the lastone, not the firstone)
            end = (int)columnClearedList[0];                                       // We will place the candy starting there

            // We want to detect the candy up to here
            int index = end;    
            bool bCandyFound = false;

            // The check looks at row 0 only, because pieces have already fallen and any column
            // with a piece in it has one at the bottom.
            for (int i = index; i < numColumns; i++)
            {
                // If any candy is found
                if (candyArray[0, i] != null)
                { 
                    for (int j = 0; j < numRows; j++)
                    {
                        if (candyArray[j, i] != null)
                        {
                            Candy candy = candyArray[j, i].GetComponent<Candy>();
                            
                            // Move the candy
                            if (candy != null && !candy.bDestroyed)
                            {
                                candy.MoveCandyTo(j, end, iTween.EaseType.easeOutQuart);
                                UpdateCandyIndex(j, end, candy.gameObject);
                            }

                            // The source cell is nulled after the copy, so when a column does not
                            // move, the piece is left with no cell on the board.
                            candyArray[j, i] = null;
                        }
                    }
                    end++;                                              // When moving the next columns, we will use the next column                    
                }
            }
        }

        columnClearedList.Clear();
        columnCheckList.Clear();
    }

    public void MoveRelatedCandiesToGround(int groundRowIndex, int curRow, int curColumn)
    {
        Candy obj = null;
        
        // If this candy is the ground, simply return
        if (curRow + 1 > numRows)
            return;
            
        // First get the a ground row index location to moveTo
        int rowIndex = groundRowIndex;
        
        // Loop with the rest of  the candies from bottom to top
        for (; curRow < numRows; curRow++)                       
        {
            // If this candy is null, we will continue
            if (candyArray[curRow, curColumn] != null)
            {
                // If it is a candy - Get access to it
                obj = candyArray[curRow, curColumn].GetComponent<Candy>();
                // Every visited cell is emptied before survivors are rewritten downward from
                // rowIndex, so the gaps above close in order.
                candyArray[curRow, curColumn] = null;

                // If this candy is destroyed, we will continue loop
                if (obj != null && !obj.bDestroyed)
                {
                    // Move the candy to the position we want
                    obj.MoveDown(rowIndex);
                    
                    UpdateCandyIndex(rowIndex, curColumn, obj.gameObject);
                    rowIndex++;         // Update that next row index we want to put the candy
                }
            }
        }
    }

    public void ReleaseNeighbourhoodCandies()
    {
        // For each candy, unselect it
        foreach(GameObject candyObj in neighbourhoodList)
        {
            candyObj.GetComponent<Candy>().bSelected = false;
            candyObj.GetComponent<Candy>().StopAnimation(CandyAnimType.Anim_CandySelected);
        }

        // Clear the list so that we can add more objects
        neighbourhoodList.Clear();
    }

    public void AddNeighbourhoodCandy(GameObject obj)
    {
        neighbourhoodList.Add(obj);
    }
	
	/// <summary>
	/// This returns 0 when the column is full. MoveRelatedCandiesToGround is only called for
	/// columns that have just had a cell cleared.
	/// </summary>
	public int GetGroundRowIndex(int curColumn)
    {
        for ( int i = 0; i < numRows; i++)
        {
            if (candyArray[i, curColumn] == null)
            {
                return i;
            }
        }

        return 0;
    }

    /// <summary>
    /// Only the bottom cell is checked, which is valid only after gravity has been applied.
    /// </summary>
    public bool ColumnCleared(int columnIndex)
    {
        GameObject tempObj = candyArray[0, columnIndex];

        if (tempObj == null)    // All objects are cleared in the column
        {
            return true;
        }
        
        return false;
    }

    public int GetRemainingCandy()
    {
        int count = 0;

        for (int rowIndex = 0; rowIndex < numRows; rowIndex++)
        {
            for (int columnIndex = 0; columnIndex < numColumns; columnIndex++)
            {
                GameObject tempObj = candyArray[rowIndex, columnIndex];

                if (tempObj != null)
                {
                    count ++;
                }
            }
        }

        return count;
    }

    /// <summary>
    /// The game ends when no piece has a matching orthogonal neighbour. A single chocolate does not
    /// count as a move on its own.
    /// </summary>
    public bool HasPossibleMoves()
    {
        for (int rowIndex = 0; rowIndex < numRows; rowIndex ++)
        {
            for (int columnIndex=0; columnIndex < numColumns; columnIndex ++)
            {
                GameObject tempObj = candyArray[rowIndex, columnIndex];

                if (tempObj != null)
                {
                    Candy candy = tempObj.GetComponent<Candy>();                            // Get the candy

                    if (candy.type != CandyType.Block_Chocolate && candy.HasNeighbourhoodCandy())
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    void Update()
    {
    }

    /// <summary>
    /// The columns 1, 3 and 5 are fixed and not checked against numColumns.
    /// </summary>
    void ClearColumns()
    {
        ClearColumn(1);
        ClearColumn(3);
        ClearColumn(5);

        LevelBehaviors.bShowingExplosion = true;
        StartCoroutine(CandyManager.instance.DestroyNeighbourhoodCandies());
    }

    void ClearColumn(int colNum)
    {
        for (int i = 0; i < numRows; i++)
        {
            // If an Object is detected in the candy array            
            if (CandyManager.instance.candyArray[i, colNum] != null)
            {
                CandyManager.instance.AddNeighbourhoodCandy(CandyManager.instance.candyArray[i, colNum]);
            }
        }
    }
}
