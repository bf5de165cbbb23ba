/*
 * Controls a singleton overlay that the instance property finds and caches. Start hides it. Show
 * fades it to 0.9 alpha over half the transition time and enables its collider. Hide fades it out
 * over 0.3 of that time and disables the collider, so the collider is on only while the overlay is
 * shown.
 */
using UnityEngine;

public class TopLayerBox : MonoBehaviour 
{
	private static TopLayerBox s_Instance = null;
	
	public static TopLayerBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (TopLayerBox)) as TopLayerBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an TopLayerBox object. \n You have to have exactly one TopLayerBox in the scene.");
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	/**********************************************************/
	void Start()
	{
		Hide();
	}
	
	public void Show()
	{
		print ("Showing TopLayer Box");
		iTween.FadeTo(gameObject,0.9f,GlobalVariables.transitionTime*0.5f);
		
		if (collider)
		{
			collider.enabled = true;
		}
	}
	
	public void Hide()
	{
		iTween.FadeTo(gameObject,0.0f,GlobalVariables.transitionTime*0.3f);
		
		if (collider)
		{
			collider.enabled = false;
		}
	}
}
