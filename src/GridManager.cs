using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Singleton grid manager
/// </summary>
public class GridManager : MonoBehaviour 
{
	
	// handle the instance
	private static GridManager s_Instance = null;
	
	/// <summary>
	/// Returns the instance of this singleton.
	/// </summary>
	public static GridManager instance {
		get {
			if(s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(GridManager)) as GridManager;	
				if (s_Instance == null)
					Debug.Log("Could not locate an GridManager object. \n You have " +
					          "to have exactly one GridManager in the scene.");
			}
			return s_Instance;
		}
	}
	void OnApplicationQuit() {
		s_Instance = null;	
	}
	
	
	public GridType gridType;			// currently shows the grid type in use
	public int testLevelToLoad = -1;
	public bool bDebug = true;
		
	Transform Grid;					// stores the container game object
	int numOfRows;
	int numOfColumns;
	GameObject[] obstacleList;
	QuadBase objBriefingBox;
	/// <summary>
	/// 120 units per cell; the grid drawing code uses it for row spacing too.
	/// </summary>
	float gridCellSize = 120f;
	bool showGrid = true;
	Vector3 origin = new Vector3();
	public Node[,] nodes{get;set;}
	
	/// <summary>
	/// The bottom left corner of the grid
	/// </summary>
	public Vector3 Origin
	{
		get { return transform.position; }
	}
	
	//----------------------------------------------------------------------------------------------------------------
	void Start () 
	{
		// Needs a scene object named "Grid" to hold the spawned tiles and borders.
		Grid = GameObject.Find("Grid").transform;			// prepare the transform container
		
		// A test level set in the inspector replaces the level chosen from the menu.
		if (testLevelToLoad != -1)
		{
			GlobalVariables.gameLevel = LevelsConfig.instance.GetLevelInfo(testLevelToLoad);
			GlobalVariables.curLevel = testLevelToLoad;
		}
		else
			GlobalVariables.gameLevel = LevelsConfig.instance.GetLevelInfo(GlobalVariables.curLevel);
		
		// creating the briefing box
		objBriefingBox = UIManager.instance.CreateBaseObject (TransitionType.Movement, MenuResources.BriefingBox, 
			new Vector3(0.5f, -0.7f, -50f), new Vector3(0.5f, 0.5f, -50f), iTween.EaseType.easeInBounce, GlobalVariables.transitionTime*2, 0f);
		objBriefingBox.GetComponent<BriefingBox>().Initialise();
		
		// CandySpawner reads the candy count from the level itself, so this argument does not
		// decide it.
		CandySpawner.instance.Initialise (GlobalVariables.gameLevel.CandyTypes);
		TopLayerBox.instance.Show();
		
	}
	
	//----------------------------------------------------------------------------------------------------------------
	void Update () 
	{
	}
	
	IEnumerator DrawGrid()
	{
		InGameGUIManager.instance.InitialiseGUIs (GlobalVariables.gameLevel);
		LevelBehaviors.instance.InitialiseLevel (GlobalVariables.gameLevel);
		
		numOfRows = GlobalVariables.gameLevel.Row;
		numOfColumns = GlobalVariables.gameLevel.Column;
		
		// Centres boards smaller than 9x9: with 7 columns the grid shifts right by (9-7)*60 = 120,
		// half of two cells.
		float transX = (9-numOfColumns) * 60;
		float transY = (9-numOfRows) * 30;		
		transform.Translate(new Vector3(transX, transY, 0f));
		
		// instantiate the border
		Vector3 borderPos = transform.position - new Vector3(0, 30f, 0f);
		
		// 540 is half of the 1080 reference width, so the border sits centred on screen.
		borderPos.x = 540f;
		GameObject objBorder = (GameObject)Instantiate (MenuResources.Border_HorizontalBottom, borderPos, Quaternion.identity);
		objBorder.transform.parent = Grid;
		
		// The top border sits 30 units above the last of numOfRows rows of 120.
		borderPos = transform.position + new Vector3(0, gridCellSize * numOfRows + 30f, 0f);
		borderPos.x = 540f;
		
		objBorder = (GameObject)Instantiate (MenuResources.Border_HorizontalTop, borderPos, Quaternion.identity);
		objBorder.transform.parent = Grid;
		ObjectiveBox.instance.Position = borderPos;
		
		// Starts one row below, because the loop adds a row before placing each tile.
		Vector3 gridPos = transform.position - new Vector3(0, gridCellSize, 0f);
		gridPos.x = 0;
		for (int row=0; row<numOfRows; row++)
		{
			gridPos += new Vector3(0, gridCellSize, 0f);
			GameObject objToForm = null;
			
			if (row%2 == 0)
				objToForm = MenuResources.Back_GridA;
			else
				objToForm = MenuResources.Back_GridB;
			
			GameObject objGrid = (GameObject)Instantiate (objToForm, gridPos, Quaternion.identity);
			// Each row starts at zero scale and springs up, with a 0.05 second gap per row.
			objGrid.transform.localScale = Vector3.zero;
			objGrid.transform.parent = Grid;
				
		
			iTweenUtility.ScaleObjectTo(objGrid, new Vector3(0.84f, 0.84f, 0.84f), iTween.EaseType.spring, 0.3f, 0f);
			
			yield return new WaitForSeconds(0.05f);
		}			

		// Candies are created only after every row tile has been placed.
		CandyManager.instance.Initialise(numOfRows, numOfColumns);
	}

	/// <summary>
	/// Gets the center position of the tile on the grid at the given row and column.
	/// You have to add half of the cell size to get the center, since GetGridCellPosition will give
	/// the bottom left of the cell.
	/// </summary>
	public Vector3 GetGridCellCenter(int row, int column)
	{
		Vector3 pos = GetGridCellPosition (row, column);
		pos.x += (gridCellSize / 2);
		pos.y += (gridCellSize / 2);
		
		return pos;
	}

	/// <summary>
	/// Gives us the position of the grid at the given row and column.
	/// Calculates the offsets based upon the tile size.
	/// That is, one tile = one grid square on the board
	/// </summary>
	/// <remarks>
	/// The position given by the function is of the bottom left corner of the grid. If you
	/// want the center of the grid, then you need to add gridCellSize/2.
	/// </remarks>
	/// <param name="Row">
	/// A <see cref="System.Int32"/>
	/// </param>
	/// <param name="Column">
	/// A <see cref="System.Int32"/>
	/// </param>
	/// <returns>
	/// A <see cref="Vector3"/>
	/// </returns>
	public Vector3 GetGridCellPosition(int row, int col)
	{	
		float x = (col * gridCellSize) + Origin.x;
		float y = (row * gridCellSize) + Origin.y;
		
		return new Vector3(x, y, -10);

	}

	/// <summary>
	/// Gets the row and column of a grid tile at the given world position.
	/// </summary>
	public void GetGridRowColumn (Vector3 pos, out int row, out int column)
	{
		pos -= Origin;
		
		// The cast truncates toward zero: x = 250 gives column 2, and points slightly left of or
		// below the origin give 0 rather than -1.
		int c = (int)(pos.x / gridCellSize);
		int r = (int)(pos.y / gridCellSize);
		
		column = c;
		row = r;
	}

	/// <summary>
	/// Gets the grid index based upon the position given. Think of this as
	/// index number of our 6*6 grid in terms of 36 indices
	/// </summary>
	/// <param name="pos">
	/// A <see cref="Vector3"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Int32"/>
	/// </returns>
	public int GetGridIndex(Vector3 pos)
	{
		//Check if the pos is contained in the grid's bounds
		if(!IsInBounds(pos))
			return(-1);
		
		pos-=Origin;
		int col=(int)(pos.x/gridCellSize);
		int row=(int)(pos.y/gridCellSize);
		return(row * numOfColumns + col );
	}

	/// <summary>
	/// Gets the row number of a grid tile at the specified index
	/// </summary>
	/// <param name="index">
	/// A <see cref="System.Int32"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Int32"/>
	/// </returns>
	public int GetRow(int index)
	{
		// With 6 columns, index 13 is row 2 and, in GetColumn, column 1.
		int row=index/numOfColumns;
		return(row);
	}
	
	/// <summary>
	/// Gets the column number of a grid tile at a specified index
	/// </summary>
	/// <param name="index">
	/// A <see cref="System.Int32"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Int32"/>
	/// </returns>
	public int GetColumn(int index)
	{
		int col=index%numOfColumns;
		return(col);
		
	}

	public bool IsInBounds(Vector3 pos)
	{
		float w = numOfColumns * gridCellSize;
		float h = numOfRows * gridCellSize;
		
		return (pos.x >= Origin.x && pos.x <= Origin.x+w && pos.y <= Origin.y+h && pos.y >= Origin.y);
	}
	
	public void GetNeighbours(Node node, ArrayList neighbors)
	{
		Vector3 neighbor =node.position;
		
		int neighborIndex = GetGridIndex (neighbor);
		int currentRow = GetRow (neighborIndex);
		int currentCol = GetColumn (neighborIndex);
		
		int nRow;
		int nCol;
		
		nRow = currentRow - 1;
		nCol = currentCol;
		AssignNeighbour(nRow, nCol, neighbors);
		
		nRow = currentRow + 1;
		nCol = currentCol;
		AssignNeighbour(nRow, nCol, neighbors);
		
		nRow = currentRow;
		nCol = currentCol + 1;
		AssignNeighbour(nRow, nCol, neighbors);
		
		nRow = currentRow;
		nCol = currentCol - 1;
		AssignNeighbour(nRow, nCol, neighbors);
		
	}
	
	/**
	 * A utility function to reduce the if statement clutter in GetNeighbours() function
	 * above. It assigns a node to the specified array
	 */
	void AssignNeighbour(int row, int column, ArrayList neighbors)
	{
		// Skips cells off the board and cells marked as obstacles.
		if (row != -1 && column != -1 &&
			row < numOfRows && column < numOfColumns)
		{
			Node Neighbour = nodes[row, column];
			if(Neighbour.bObstacle == false)
				neighbors.Add(Neighbour);
		}
	}

	void OnDrawGizmos()
	{
		if(showGrid)
		{
			DebugDrawGrid(transform.position, numOfRows, numOfColumns, gridCellSize, Color.blue);
		}
		
		Gizmos.DrawSphere(transform.position, 50);
	}
	
	public void DebugDrawGrid(Vector3 origin, int numRows, int numCols, float cellSize, Color color)
	{
		float width=(numCols*cellSize);
		float height=(numRows*cellSize);
		
		//Draw the horizontal grid lines
		for(int i=0; i<numRows+1; i++)
		{
			Vector3 startPos=origin+i * cellSize * new Vector3(0, 1, 0);
			Vector3 endPos=startPos+ width * new Vector3(1, 0, 0);
			Debug.DrawLine(startPos, endPos, color);
		}
		
		//Draw the vertical grid lines
		for(int i=0; i<numCols+1; i++)
		{
			Vector3 startPos=origin+i * cellSize * new Vector3(1, 0, 0);
			Vector3 endPos=startPos+ height * new Vector3(0, 1, 0);
			Debug.DrawLine(startPos, endPos, color);
		}
	}
	 
	//=============================================================================================================
	// REGION: MESSENGER
	//=============================================================================================================
	
	void OnEnable()
	{
		Messenger<bool>.AddListener("BriefingBox_Play_Clicked", OnBriefingBox_Play_Clicked);
		Messenger<bool>.AddListener("BriefingBox_Cancel_Clicked", OnBriefingBox_Cancel_Clicked);
		Messenger<bool>.AddListener("BriefingBox_Close_Clicked", OnBriefingBox_Close_Clicked);
	}
	
	void OnDisable()
	{
		Messenger<bool>.RemoveListener("BriefingBox_Play_Clicked", OnBriefingBox_Play_Clicked);
		Messenger<bool>.RemoveListener("BriefingBox_Cancel_Clicked", OnBriefingBox_Cancel_Clicked);
		Messenger<bool>.RemoveListener("BriefingBox_Close_Clicked", OnBriefingBox_Close_Clicked);
	}
	
	void OnBriefingBox_Play_Clicked(bool val)
	{
		objBriefingBox.GetComponent<BriefingBox>().HideAndDestroy();
		
		StartCoroutine(DrawGrid());
	}
	
	void OnBriefingBox_Cancel_Clicked(bool val)
	{
		FadeManager.instance.FadeTo(EFadeType.FadeToBlack, 0.5f);
		Invoke("LoadMenu", 0.6f);
	}
	
	void OnBriefingBox_Close_Clicked(bool val)
	{
		FadeManager.instance.FadeTo(EFadeType.FadeToBlack, 0.5f);
		Invoke("LoadMenu", 0.6f);
		
		// reset the lives here
		if (PlayerProfile.CurLevel <= GlobalVariables.curLevel)
			PlayerProfile.Lifes++;
		
		PlayerProfile.Lifes = Mathf.Clamp (PlayerProfile.Lifes, 0, PlayerProfile.MaxLifes);
	}
	
	void LoadMenu()
	{
		Application.LoadLevel("Menu_Main");
	}
}
