/*
 * Shows or hides a busy overlay. Show enables the top layer's renderer and collider and the
 * spinner's renderer, and Hide disables them. Update turns the spinner every frame, whether shown
 * or not.
 */
using UnityEngine;
using NorlaNo;

public class BusyIndicatorBox : MonoBehaviour 
{
	public Transform TopLayer;
	public Transform BusyIndicator;
	
	//----------------------------------------------------
	// Singleton Pattern (1)
	//----------------------------------------------------
	private static BusyIndicatorBox s_Instance = null;
	public static BusyIndicatorBox instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(BusyIndicatorBox)) as BusyIndicatorBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an BusyIndicatorBox object. \n You have to have exactly one BusyIndicatorBox in the scene.");
			}
			
			return s_Instance;
		}
	}
	void OnApplicationQuit() { 
		s_Instance = null;
	}
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Spins at 50 degrees per second about negative z, scaled by frame time so speed does not
		// depend on frame rate.
		BusyIndicator.Rotate(new Vector3(0,0, -50) * Time.deltaTime);
	}
	
	public void Show() {
		TopLayer.renderer.enabled 		= true;
		// The collider is toggled together with the renderer, so the top layer only catches input
		// while shown.
		TopLayer.collider.enabled 		= true;
		BusyIndicator.renderer.enabled 	= true;
	}
	
	public void Hide()
	{
		TopLayer.renderer.enabled 			= false;
		TopLayer.collider.enabled 			= false;
		BusyIndicator.renderer.enabled 		= false;
	}
}
