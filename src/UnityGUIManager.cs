/*
 * Scene-wide GUI manager found on demand, holding a skin, a colour and a fade target. Start sets
 * the colour to transparent white, and SetGUIFadeTo records a target alpha of 0 for In and 1 for
 * any other value.
 */
using UnityEngine;

public class UnityGUIManager : MonoBehaviour {

	public GUISkin thisMetalGUISkin;

	public float transitionTime = 1f;
	public Color guiColor;
	float curAlpha;
	bool fadingOut = false;
	float targetAlpha = 1f;
	
	private static UnityGUIManager s_Instance = null;
	public static UnityGUIManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				// The search runs only while no reference is cached; if none exists, the getter
				// logs and returns null.
				s_Instance = FindObjectOfType(typeof(UnityGUIManager)) as UnityGUIManager;
				if (s_Instance == null)
					Debug.Log("Could not locate an UnityGUIManager object. \n You have to have exactly one UnityGUIManager in the scene.");
			}
			return s_Instance;
		}
	}
	
	// Make sure the instance isn't referenced anymore when the user quit, just in case.
	void OnApplicationQuit () 
	{
		s_Instance = null;
	}

    void Start()
    {
        guiColor = new Color(1f, 1f, 1f, 0f);
    }

    void OnGUI()
    {

    }

	public void SetGUIFadeTo(EFadeType type)
	{
		switch (type)
		{
		case EFadeType.In: 
				targetAlpha = 0f;
				fadingOut = true;
				break;

			default: 
				targetAlpha = 1f;
				fadingOut = false;
				break;
		}

	}


}
