using UnityEngine;

/// <summary>
/// One grid cell for GridManager's neighbour search.
/// </summary>
public class Node
{
	public Vector3 position;
	public bool bObstacle;
}
