using UnityEngine;

/// <summary>
/// Screen fade: keeps a fade alpha (0 normal, 1 black) that moves to its target over the given time. It only
/// keeps the value; nothing waits on it.
/// </summary>
public class FadeManager : MonoBehaviour
{
	#region Public Singleton
	protected static FadeManager s_Instance = null;
	public static FadeManager instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(FadeManager)) as FadeManager;
				if (s_Instance == null)
					Debug.Log("Could not locate a FadeManager object. \n You have to have exactly one FadeManager in the scene.");
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	#endregion
	
	public float fadeAlpha;
	private float targetAlpha;
	private float fadeSpeed;
	
	/// <summary>
	/// FadeToBlack goes to alpha 1, FadeToNormal to 0; a time of 0 sets it at once.
	/// </summary>
	public void FadeTo(EFadeType type, float time)
	{
		targetAlpha = (type == EFadeType.FadeToBlack) ? 1.0f : 0.0f;
		
		if (time <= 0)
		{
			fadeAlpha = targetAlpha;
			return;
		}
		fadeSpeed = Mathf.Abs(targetAlpha - fadeAlpha) / time;
	}
	
	void Update()
	{
		fadeAlpha = Mathf.MoveTowards(fadeAlpha, targetAlpha, fadeSpeed * Time.deltaTime);
	}
}
