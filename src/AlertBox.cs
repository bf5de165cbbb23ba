/*
 * Pops up a short text alert. Awake shrinks it to near zero, Show sets the text and springs it to
 * full scale, and Hide, run from a timer, shrinks it to zero. bShowed becomes true on the first
 * Show and stays true.
 */
using UnityEngine;

public class AlertBox : MonoBehaviour 
{
	public tk2dTextMesh txtAlert;
	
	//----------------------------------------------------
	// Singleton Pattern (1)
	//----------------------------------------------------
	private static AlertBox s_Instance = null;
	public static AlertBox instance {
		get {
			if (s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(AlertBox)) as AlertBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an AlertBox object. \n You have to have exactly one AlertBox in the scene.");
			}
			
			return s_Instance;
		}
	}
	void OnApplicationQuit() { 
		s_Instance = null;
	}
	
	
	public bool bShowed {get; set;}
	
	void Awake()
	{
		bShowed = false;
		// Starts at 0.001 scale so it is hidden until Show tweens it to 1.
		this.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
	}
	
	public void Show(string text)
	{
		txtAlert.text = text;
		txtAlert.Commit();
		
		iTweenUtility.ScaleObjectTo(this.gameObject, new Vector3(1f, 1f, 1f), iTween.EaseType.spring, GlobalVariables.transitionTime, 0f);
		bShowed = true;
		
		// Auto-hides 2.5 seconds after the last call; an earlier call's hide is cancelled.
		CancelInvoke("Hide");
		Invoke("Hide", 2.5f);
	}
	
	void Hide()
	{
		iTweenUtility.ScaleObjectTo(this.gameObject, Vector3.zero, iTween.EaseType.easeOutQuart, GlobalVariables.transitionTime, 0f);
	}	
}
