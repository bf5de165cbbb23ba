/*
 * Handles one board piece: it keeps its grid cell, selects its connected group on a first click
 * and commits the clear on a second click of a selected piece, after which
 * CandyManager.DestroyNeighbourhoodCandies removes the group and applies gravity. Selection is a
 * recursive fill: SelectObject adds the piece to CandyManager's neighbourhood list and then calls
 * SelectObject on matching neighbours, stopping at pieces already selected. Power-ups selected in
 * PowerupsBox take over a click on an unselected piece and fill the same list themselves. The
 * static LevelBehaviors.bShowingExplosion flag is set before each clear and blocks further clicks
 * until the destroy coroutine resets it.
 */
using UnityEngine;
using System.Collections;

public class Candy : MonoBehaviour
{
    public CandyType type;
    protected Vector3 curPos;
    protected Vector3 tarPos;
    /// <summary>
    /// Row 0 is the ground row: CandyManager's gravity moves pieces toward lower row indexes, and
    /// "Up" in this class means row + 1.
    /// </summary>
    public int curRow;
    public int curColumn;
    /// <summary>
    /// Set by DestroyNeighbourhoodCandies just before Destroy; the gravity and left-shift passes in
    /// CandyManager skip pieces with this flag, and Initialise clears it when a pooled piece is
    /// reused.
    /// </summary>
    public bool bDestroyed;
    
    /// <summary>
    /// True while the piece is in the current group. SelectObject checks it before recursing, which
    /// is what stops the fill from revisiting pieces and looping; ReleaseNeighbourhoodCandies
    /// resets it.
    /// </summary>
    public bool bSelected
    {
        get;
        set;
    }
    /// <summary>
    /// CandyManager's spawn methods call this directly because pooled pieces are reused and Start
    /// runs only once per component, so Start alone would not reset a respawned piece.
    /// </summary>
    public virtual void Initialise()
    {        
        bSelected = false;
        bDestroyed = false;
    }
    
    protected virtual void CandyUpdate()
    {
    }
   
    private void Start()
    {
        Initialise();
    }
    
    private void Update()
    {
        CandyUpdate();
    }

    /// <summary>
    /// The piece is shrunk to zero scale after 0.5 s and returned to the pool by DeSpawn after 3 s.
    /// SpawnChocolates passes bAnimation = false to replace a piece quietly, with no firework and
    /// no score text.
    /// </summary>
    public void Destroy(bool bAnimation = true)
    {
        PlayAnimation(CandyAnimType.Anim_CandyDestroy, WrapMode.Once);       
        // Instead of destroying it, let use hide it
        Invoke("Hide", 0.5f);     
        
        if (bAnimation)
        {
            Vector3 pos = gameObject.transform.position + new Vector3(0, 0, -500f);
                
            // Play the fire works
            Transform fireWork = PoolManager.Pools["ObjectPool"].Spawn(GameResources.Particle_FireWorkA.transform, pos, Quaternion.identity);
            fireWork.GetComponent<ShurikenParticleController>().StartEmitter(2.0f);
            
            // Play the score text
            Transform score = PoolManager.Pools["ObjectPool"].Spawn(MenuResources.Txt_BradBunR.transform, pos, Quaternion.identity);
            score.GetComponent<TextPoolObject>().Spawn(ScoreBox.instance.GetCandyScore(), pos, 1.0f);
        }   
        
        // Because this is an else-if, a chocolate never reduces the jelly count. For other pieces,
        // only the first child is checked for jelly, then childCount is reported; SpawnJelly
        // parents each jelly under the piece in its cell.
        if (type == CandyType.Block_Chocolate)
        {
            LevelBehaviors.instance.ReduceChocolate(1);
        }

        else if (gameObject.transform.childCount > 0 && gameObject.transform.GetChild(0).GetComponent<Candy>().type == CandyType.Block_Jelly)     // If there is a jelly
        {        
            LevelBehaviors.instance.ReduceJelly(gameObject.transform.childCount);
        }

        // Runs on this piece, so it continues while the piece is hidden at zero scale and is still
        // active.
        StartCoroutine(DeSpawn());
    }

    void Hide()
    {
        transform.localScale = Vector3.zero;
    }

    public IEnumerator DeSpawn()
    {
        // Wait a while
        yield return new WaitForSeconds(3f);

        PoolManager.Pools["ObjectPool"].Despawn(transform);

        yield break;
    }

    /// <summary>
    /// The tween takes 0.5 s, but curRow and curColumn change at once, so grid logic sees the new
    /// cell straight away. candyArray is not written here; callers store the piece with AddCandy or
    /// UpdateCandyIndex. SpawnJelly passes offsetZ = -2 to set a jelly at a different depth from
    /// the piece it covers.
    /// </summary>
    public void MoveCandyTo(int row, int column, iTween.EaseType type = iTween.EaseType.easeOutQuart, float delay = 0, float offsetZ = 0)
    {
        Vector3 pos = GridManager.instance.GetGridCellCenter(row, column);
        pos.z += offsetZ;

        iTweenUtility.MoveObjectTo(gameObject, pos, type, 0.5f, delay, false);        
        
        curRow = row;
        curColumn = column;
    }

    /// <summary>
    /// Keeps the column and changes only the row, e.g. a piece at row 4 with ground row 1 tweens
    /// down to row 1.
    /// </summary>
    public void MoveDown(int groundRowIndex)
    {
        MoveCandyTo(groundRowIndex, curColumn, iTween.EaseType.easeOutQuart);
     }

    /// <summary>
    /// Looks at the four orthogonal cells within bounds and returns on the first match. With the
    /// default bCheckChocolate = false, only an exact type match counts, e.g. a red piece at (0,0)
    /// with a red piece at (1,0) returns true on the Up check. HasPossibleMoves and the click
    /// handler both rely on this.
    /// </summary>
    public bool HasNeighbourhoodCandy(bool bCheckChocolate = false)
    {
        GameObject tempObj = null;

        // Left
        if (curColumn - 1 >= 0)
        {
            tempObj = CandyManager.instance.GetCandy(curRow, curColumn-1);
            if (tempObj != null && bIsSameType(tempObj, bCheckChocolate))
            {
                return true;
            }
            
        }

        // Right
        if (curColumn + 1 < CandyManager.instance.numColumns)
        {
            tempObj = CandyManager.instance.GetCandy(curRow, curColumn + 1);
            if (tempObj != null && bIsSameType(tempObj, bCheckChocolate))
            {
                return true;
            }

        }

        // Up
        if (curRow +1 < CandyManager.instance.numRows)
        {
            tempObj = CandyManager.instance.GetCandy(curRow + 1, curColumn);
            if (tempObj != null && bIsSameType(tempObj, bCheckChocolate))
            {
                return true;
            }
        }
            
        // Down
        if (curRow - 1 >= 0)
        {
            tempObj = CandyManager.instance.GetCandy(curRow - 1, curColumn);
            if (tempObj != null && bIsSameType(tempObj, bCheckChocolate))
            {
                return true;
            }
        }
            
        return false;
    }

    /// <summary>
    /// bIsSameType is called with its default bCheckChocolate = true, so a chocolate next to a
    /// normal piece is drawn into the group. Calling SelectObject on a neighbour recurses through
    /// that neighbour's own neighbours.
    /// </summary>
    public void SelectNeighbourhoodCandies()
    {
        GameObject tempObj = null;

        // Left
        if (curColumn - 1 >= 0)
        {
            tempObj = CandyManager.instance.GetCandy(curRow, curColumn - 1);
            if (tempObj != null && bIsSameType(tempObj))
            {
                tempObj.GetComponent<Candy>().SelectObject();
            }
        }

        // Right
        if (curColumn + 1 < CandyManager.instance.numColumns)
        {
            tempObj = CandyManager.instance.GetCandy(curRow, curColumn + 1);
            if (tempObj != null && bIsSameType(tempObj))
            {
                tempObj.GetComponent<Candy>().SelectObject();
            }            
        }

        // Up
        if (curRow + 1 < CandyManager.instance.numRows)
        {
            tempObj = CandyManager.instance.GetCandy(curRow+1, curColumn);
            if (tempObj != null && bIsSameType(tempObj))
            {
                tempObj.GetComponent<Candy>().SelectObject();
            }            
        }
        
        // Down
        if (curRow - 1 >= 0)
        {
            tempObj = CandyManager.instance.GetCandy(curRow-1, curColumn);
            if (tempObj != null && bIsSameType(tempObj))
            {
                tempObj.GetComponent<Candy>().SelectObject();
            }
        }
    }

    /// <summary>
    /// With bCheckChocolate, a chocolate neighbour matches any piece that is not itself chocolate,
    /// and other neighbours match only on equal type. A chocolate therefore joins a group but never
    /// spreads it: its own check rejects chocolate neighbours and rejects every other type.
    /// </summary>
    bool bIsSameType(GameObject candy, bool bCheckChocolate = true)
    {          
        if (bCheckChocolate)          
        {           
            if (candy.GetComponent<Candy>().type == CandyType.Block_Chocolate)
            {
                return type == CandyType.Block_Chocolate ? false : true;
            }
            else if (candy.GetComponent<Candy>().type == type)              // This is the normal case
            {
                return true;
            }
        }
        else            // Normal type, don't check chocolate
        {
            if (candy.GetComponent<Candy>().type == type)              
            {
                return true;
            }
        }
        return false;
    }
    
    /// <summary>
    /// The clip name is the enum value's name, so each CandyAnimType value needs a legacy Animation
    /// clip with exactly that name; the clip is cross-faded over 0.2 s.
    /// </summary>
    public void PlayAnimation(CandyAnimType type, WrapMode mode = WrapMode.Loop)
    {        
        animation.CrossFade(type.ToString(), 0.2f);
        animation[type.ToString()].wrapMode = mode;
    }

    /// <summary>
    /// Rather than stopping the clip, this switches its wrap mode to Once so it no longer loops.
    /// </summary>
    public void StopAnimation(CandyAnimType type)
    {
        animation[type.ToString()].wrapMode = WrapMode.Once;
    }

    /// <summary>
    /// The piece is added to the list before the recursion. Each level of the recursion calls
    /// ScoreBox.Show, and the outermost call comes last, so the final count shown includes the
    /// whole group.
    /// </summary>
    public void SelectObject()
    {
        if (!bSelected)
        {
            PlayAnimation(CandyAnimType.Anim_CandySelected, WrapMode.Loop);
            bSelected = true;
            CandyManager.instance.AddNeighbourhoodCandy(this.gameObject);
            SelectNeighbourhoodCandies();

            ScoreBox.instance.Show(CandyManager.instance.NeighbourhoodCount);
        }
    }
    
    /// <summary>
    /// The vertical and horizontal clears are the power-up actions. Each releases any selected
    /// group, adds every occupied cell in its line to the neighbourhood list, then runs the same
    /// destroy coroutine used by a normal clear.
    /// </summary>
    void ClearVerticalObjects()
    {
        // Clears any group the player had selected, so that it is not mixed into the power-up's
        // cells.
        CandyManager.instance.ReleaseNeighbourhoodCandies();
        // Every occupied cell in the column is taken, whatever its type, chocolates and this piece
        // included.
        for (int rowIndex = 0; rowIndex < CandyManager.instance.numRows; rowIndex++)
        {
            // If an Object is detected in the candy array            
            if (CandyManager.instance.candyArray[rowIndex, curColumn] != null)
            {
                CandyManager.instance.AddNeighbourhoodCandy(CandyManager.instance.candyArray[rowIndex, curColumn]);
            }
        }

        // numBlocks is set before GetScore so that the score shown reflects the number of cleared
        // cells.
        ScoreBox.instance.numBlocks = CandyManager.instance.NeighbourhoodCount;
        InGameGUIManager.instance.UpdateScore(ScoreBox.instance.GetScore());

        // Set before the coroutine starts so clicks are blocked until the coroutine clears the
        // flag at its end.
        LevelBehaviors.bShowingExplosion = true;
        CandyManager.instance.StartCoroutine(CandyManager.instance.DestroyNeighbourhoodCandies());
    }

    void ClearHorizontalObjects()
    {
        CandyManager.instance.ReleaseNeighbourhoodCandies();
        for (int columnIndex = 0; columnIndex < CandyManager.instance.numColumns; columnIndex++)
        {
            // If an Object is detected in the candy array            
            if (CandyManager.instance.candyArray[curRow, columnIndex] != null)
            {
                CandyManager.instance.AddNeighbourhoodCandy(CandyManager.instance.candyArray[curRow, columnIndex]);
            }
        }

        ScoreBox.instance.numBlocks = CandyManager.instance.NeighbourhoodCount;
        InGameGUIManager.instance.UpdateScore(ScoreBox.instance.GetScore());

        LevelBehaviors.bShowingExplosion = true;
        CandyManager.instance.StartCoroutine(CandyManager.instance.DestroyNeighbourhoodCandies());
    }

    /// <summary>
    /// Takes the 3×3 block centred on this piece, clipped at the board edges. For example, at (0,0)
    /// only the centre, Top, Top-Right and Right are in range, so four cells are cleared.
    /// </summary>
    void ClearEightDirections()
    {
        CandyManager.instance.ReleaseNeighbourhoodCandies();
        int numRows = CandyManager.instance.numRows;
        int numColumns = CandyManager.instance.numColumns;

        // Center 
        if (CandyManager.instance.candyArray[curRow, curColumn] != null)
        {
            CandyManager.instance.AddNeighbourhoodCandy(CandyManager.instance.candyArray[curRow, curColumn]);
        }

        // Left
        if (curColumn - 1 >= 0 && CandyManager.instance.candyArray[curRow, curColumn - 1] != null)
        {
            CandyManager.instance.AddNeighbourhoodCandy(CandyManager.instance.candyArray[curRow, curColumn - 1]);
        }

        // Top-Left
        if (curRow + 1 < numRows && curColumn - 1 >= 0 && CandyManager.instance.candyArray[curRow + 1, curColumn - 1] != null)
        {
            CandyManager.instance.AddNeighbourhoodCandy(CandyManager.instance.candyArray[curRow + 1, curColumn - 1]);
        }

        // Top
        if (curRow + 1 < numRows && CandyManager.instance.candyArray[curRow + 1, curColumn] != null)
        {
            CandyManager.instance.AddNeighbourhoodCandy(CandyManager.instance.candyArray[curRow + 1, curColumn]);
        }

        // Top-Right
        if (curRow + 1 < numRows && curColumn + 1 < numColumns && CandyManager.instance.candyArray[curRow + 1, curColumn + 1] != null)
        {
            CandyManager.instance.AddNeighbourhoodCandy(CandyManager.instance.candyArray[curRow + 1, curColumn + 1]);
        }

        // Right
        if (curColumn + 1 < numColumns && CandyManager.instance.candyArray[curRow, curColumn + 1] != null)
        {
            CandyManager.instance.AddNeighbourhoodCandy(CandyManager.instance.candyArray[curRow, curColumn + 1]);
        }

        // Bottom-Right
        if (curRow - 1 >= 0 && curColumn + 1 < numColumns && CandyManager.instance.candyArray[curRow - 1, curColumn + 1] != null)
        {
            CandyManager.instance.AddNeighbourhoodCandy(CandyManager.instance.candyArray[curRow - 1, curColumn + 1]);
        }

        // Bottom
        if (curRow - 1 >= 0 && CandyManager.instance.candyArray[curRow - 1, curColumn] != null)
        {
            CandyManager.instance.AddNeighbourhoodCandy(CandyManager.instance.candyArray[curRow - 1, curColumn]);
        }

        // Bottom-Left
        if (curRow - 1 >= 0 && curColumn - 1 >= 0 && CandyManager.instance.candyArray[curRow - 1, curColumn - 1] != null)
        {
            CandyManager.instance.AddNeighbourhoodCandy(CandyManager.instance.candyArray[curRow - 1, curColumn - 1]);
        }

        LevelBehaviors.bShowingExplosion = true;
       
        ScoreBox.instance.numBlocks = CandyManager.instance.NeighbourhoodCount;
        InGameGUIManager.instance.UpdateScore(ScoreBox.instance.GetScore());
        CandyManager.instance.StartCoroutine(CandyManager.instance.DestroyNeighbourhoodCandies());
    }

    /// <summary>
    /// Scans the whole board for pieces of this piece's type, this one included. Because power-ups
    /// are checked before the chocolate test in OnClickedOnObject, using it on a chocolate clears
    /// every chocolate.
    /// </summary>
    void ClearSameColor()
    {
        CandyManager.instance.ReleaseNeighbourhoodCandies();
        int numRows = CandyManager.instance.numRows;
        int numColumns = CandyManager.instance.numColumns;

        for (int rowIndex = 0; rowIndex < numRows; rowIndex++)
        {
            for (int columnIndex = 0; columnIndex < numColumns; columnIndex++)
            {
                // If an object is detected in the candy array
                if (CandyManager.instance.candyArray[rowIndex, columnIndex] != null)
                {
                    Candy candy = CandyManager.instance.candyArray[rowIndex, columnIndex].GetComponent<Candy>();

                    // If the candy is of the same type
                    if (candy.type == type)
                    {
                        CandyManager.instance.AddNeighbourhoodCandy(candy.gameObject);                        
                    }
                }
            }
        }

        ScoreBox.instance.numBlocks = CandyManager.instance.NeighbourhoodCount;
        InGameGUIManager.instance.UpdateScore(ScoreBox.instance.GetScore());

        LevelBehaviors.bShowingExplosion = true;
        CandyManager.instance.StartCoroutine(CandyManager.instance.DestroyNeighbourhoodCandies());
    }

    /// <summary>
    /// Checks in a fixed order: vertical, horizontal, bomb, then master bomb. Only the first
    /// selected power-up is used and consumed. The magic candy is not handled here.
    /// </summary>
    bool CheckPowerupsUsage()
    {
        // If we are using Vertical clear
        if (PowerupsBox.instance.bVerticalClearSelected)    
        {
            PowerupsBox.instance.UseVerticalClear();
            ClearVerticalObjects();
            return true;
        }
        // If we are using Horizontal clear
        else if (PowerupsBox.instance.bHorizontalClearSelected)    
        {
            PowerupsBox.instance.UseHorizontalClear();
            ClearHorizontalObjects();
            return true;
        }
        else if (PowerupsBox.instance.bBombSelected)
        {
            PowerupsBox.instance.UseBomb();
            ClearEightDirections();
            return true;
        }
        else if (PowerupsBox.instance.bMasterBombSelected)
        {
            PowerupsBox.instance.UseMasterBomb();
            ClearSameColor();
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Every enabled piece listens to the same message, so OnClickedOnObject compares the touched
    /// object with its own GameObject.
    /// </summary>
    void OnEnable()
    {
        Messenger<TouchInfo>.AddListener("ClickedOnObject", OnClickedOnObject);
    }

    void OnDisable()
    {
        Messenger<TouchInfo>.RemoveListener("ClickedOnObject", OnClickedOnObject);
    }

    /// <summary>
    /// A click on an unselected piece selects its group or fires a power-up. A second click on any
    /// piece of that group commits the clear.
    /// </summary>
    void OnClickedOnObject(TouchInfo touchInfo)
    {
        // If the game is paused, we return the function
        if (GlobalVariables.bGamePaused)
            return;

        if (touchInfo.objGame == gameObject)
        {
            // If we are selected
            if (bSelected)
            {
                // If we aren't showing the explosion
                if (!LevelBehaviors.bShowingExplosion)
                {
                    // Sent while the list still holds the group, since the destroy coroutine
                    // clears it at its end.
                    Messenger<int>.Invoke("CandyDestroyed", CandyManager.instance.NeighbourhoodCount);
                    LevelBehaviors.bShowingExplosion = true;
                         
                    // Check magic candy
                    if (GlobalVariables.curLevel >= 5)
                    {
                        int num = CandyManager.instance.NeighbourhoodCount;
                        // Thresholds are tested from high to low, so the first one met decides the
                        // reward. For example, 15 pieces fails 28 and 16, passes 14, and adds a
                        // horizontal clear; 9 or fewer adds nothing. Rewards apply only from level
                        // 5.
                        if (num >= 28)            // Add a master bomb
                            PlayerProfile.PowerupsMasterBombsAmount ++;
                        else if (num >=16)        // Add a bomb 
                            PlayerProfile.PowerupsBombsAmount++;
                        else if (num >= 14)       // Add a horizontal clear
                            PlayerProfile.PowerupsHCAmount ++;
                        else if (num >= 12)       // Add a magic candy
                            PlayerProfile.PowerupsMagicCandyAmount ++;
                        else if (num >= 10)       // Add a vertical clear                       
                            PlayerProfile.PowerupsVCAmount ++;                        
                    }
                    PowerupsBox.instance.CheckPowerups(true);

                    
                    // Started on CandyManager rather than on this piece, so the coroutine keeps
                    // running after this piece is despawned and its GameObject deactivated.
                    CandyManager.instance.StartCoroutine(CandyManager.instance.DestroyNeighbourhoodCandies());
                    
                    InGameGUIManager.instance.UpdateScore(ScoreBox.instance.GetScore());

                    LevelBehaviors.instance.ReduceMove();
                }
            }
            // Else if we are not selected
            else
            {
                // If we are showing the explosion, we won't allow to select anything
                if (LevelBehaviors.bShowingExplosion)
                {
                    Debug.Log("Showing explosion and can't select the candy right now");
                    return;
                }

                // If a powerup is selected, cancel the select candy process
                if(CheckPowerupsUsage())
                    return;

                // If this candy has no neighbourhood candy, OR is a chocolate
                if (!HasNeighbourhoodCandy() || type == CandyType.Block_Chocolate)
                {
                    print("Doesn't have neighbourhood candy");
                    // if we are using magic candy, we can still clear it, otherwise ignore
                    if (PowerupsBox.instance.bMagicCandySelected)
                    {
                        print("Using Magic Candy");
                        PowerupsBox.instance.UseMagicCandy();
                        CandyManager.instance.ReleaseNeighbourhoodCandies();
                        CandyManager.instance.AddNeighbourhoodCandy(this.gameObject);
                        Messenger<int>.Invoke("CandyDestroyed", CandyManager.instance.NeighbourhoodCount);                        
                        ScoreBox.instance.numBlocks = CandyManager.instance.NeighbourhoodCount;
                        InGameGUIManager.instance.UpdateScore(ScoreBox.instance.GetScore());

                        LevelBehaviors.bShowingExplosion = true;                        
                        CandyManager.instance.StartCoroutine(CandyManager.instance.DestroyNeighbourhoodCandies());
                    }

                    return;
                }

                // Clicking another group switches the selection: the old group is unselected
                // first, then the new fill builds the list from empty.
                CandyManager.instance.ReleaseNeighbourhoodCandies();                
                SelectObject();
                Messenger<int>.Invoke("CandySelected", CandyManager.instance.NeighbourhoodCount);
                SoundManager.instance.PlayAudioClip(MenuResources.SFX_Appear007, Vector3.zero, 1f);                
            }
        }
    }
}
