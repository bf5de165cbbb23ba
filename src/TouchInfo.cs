/*
 * Plain data holder pairing a game object with a touch position and index.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[AddComponentMenu("Quad UI/Quad UI (Main)")]
public class TouchInfo
{
	public GameObject objGame;
	public Vector2 touchPos;
	public int touchIndex;

}
