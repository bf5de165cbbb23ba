/*
 * Spawns a centred box that springs in showing "Ready", switches to "Go!" after one second, then
 * shrinks and destroys itself half a second later. It holds LevelBehaviors.bShowingExplosion true
 * until "Go!", then clears it and starts the level timer in the same step. Show spawns it from the
 * prefab, and Start runs the sequence.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// "Ready", then "Go!" once the board is filled. The level's timer starts on "Go!", and the board
/// takes no taps before it.
/// </summary>
public class ReadyBox : MonoBehaviour 
{
	public tk2dTextMesh txtReady;
	
	public static void Show()
	{
		Instantiate(MenuResources.ReadyBox, Utility.ScreenToWorldPoint(new Vector3(0.5f, 0.5f, -50f)), Quaternion.identity);
	}
	
	void Start()
	{
		StartCoroutine(ReadyGo());
	}
	
	IEnumerator ReadyGo()
	{
		// Set before anything else, so the lock covers the whole time "Ready" is shown.
		LevelBehaviors.bShowingExplosion = true;
		
		SetText("Ready");
		SoundManager.instance.PlayAudioClip(MenuResources.SFX_Ready, Vector3.zero, 1f);
		transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		iTweenUtility.ScaleObjectTo(gameObject, new Vector3(1f, 1f, 1f), iTween.EaseType.spring, GlobalVariables.transitionTime, 0f);
		
		yield return new WaitForSeconds(1f);
		
		SetText("Go!");
		SoundManager.instance.PlayAudioClip(MenuResources.SFX_Go, Vector3.zero, 1f);
		LevelBehaviors.bShowingExplosion = false;
		LevelBehaviors.instance.StartTimer();
		
		yield return new WaitForSeconds(0.5f);
		
		iTweenUtility.ScaleObjectTo(gameObject, Vector3.zero, iTween.EaseType.easeInQuart, GlobalVariables.transitionTime, 0f);
		// The extra 0.1 s lets the shrink tween end before the object is removed.
		Destroy(gameObject, GlobalVariables.transitionTime + 0.1f);
	}
	
	void SetText(string text)
	{
		txtReady.text = text;
		txtReady.Commit();
	}
}
