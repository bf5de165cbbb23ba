/*
 * Shows a one-time banner. The instance property finds and caches the single scene object, and
 * Start parks it to the left at x -0.8. The Show coroutine, run through StartCoroutine, waits one
 * second, slides the banner in and schedules Hide a second later to slide it out to x 1.8.
 * bTargetMet makes every later Show do nothing.
 */
using UnityEngine;
using System.Collections;

public class TargetAchievedBox : MonoBehaviour 
{
	private static TargetAchievedBox s_Instance = null;
	
	public static TargetAchievedBox instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof (TargetAchievedBox)) as TargetAchievedBox;
				if (s_Instance == null)
					Debug.Log("Could not locate an TargetAchievedBox object. \n You have to have exactly one TargetAchievedBox in the scene.");
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	
	/**********************************************************/
	private bool bTargetMet = false;
	
	void Start()
	{
		transform.position = Utility.ScreenToWorldPoint(new Vector3(-0.8f,0.5f,-50.0f));
	}
	
	public IEnumerator Show()
	{
		yield return new WaitForSeconds(1.0f);
		if (!bTargetMet)
		{
			iTweenUtility.MoveObjectTo(gameObject,new Vector3(0.5f,0.5f,-50.0f),iTween.EaseType.easeOutQuart,GlobalVariables.transitionTime,0.0f,true);
			Invoke("Hide",1.0f);
			bTargetMet = true;
		}
	}
	
	void Hide()
	{
		iTweenUtility.MoveObjectTo(gameObject,new Vector3(1.8f,0.5f,-50.0f),iTween.EaseType.easeInQuart,GlobalVariables.transitionTime,0.0f,true);
	}
}
