using UnityEngine;
using System.Collections;

/// <summary>
/// Shown when the level ends: the candies left on the board and the block bonus they earn, which
/// InGameGUIManager.bonusScore carries to the summary.
/// </summary>
public class RemainingBlocksBox : MonoBehaviour 
{
	public tk2dTextMesh txtRemaining;
	public tk2dTextMesh txtBonus;
	
	/// <summary>
	/// Each candy fewer than this many left on the board is worth bonusPerBlock.
	/// </summary>
	int bonusBlocks = 10;
	int bonusPerBlock = 100;
	
	public static RemainingBlocksBox Create()
	{
		GameObject obj = (GameObject)Instantiate(MenuResources.RemainingBlocksBox, Utility.ScreenToWorldPoint(new Vector3(0.5f, 0.5f, -50f)), Quaternion.identity);
		obj.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		return obj.GetComponent<RemainingBlocksBox>();
	}
	
	/// <summary>
	/// Runs on LevelBehaviors. The count waits for the last clear to leave the board; the summary
	/// opens 3.5 s after the level ends.
	/// </summary>
	public IEnumerator Initialise()
	{
		while (LevelBehaviors.bShowingExplosion)
			yield return null;
		
		// The board takes no more taps, so it stays as counted until the summary.
		LevelBehaviors.bShowingExplosion = true;
		
		int remaining = CandyManager.instance.GetRemainingCandy();
		int bonus = Mathf.Max(0, bonusBlocks - remaining) * bonusPerBlock;
		InGameGUIManager.instance.bonusScore = bonus;
		
		txtRemaining.text = string.Format("{0} Blocks Left", remaining);
		txtBonus.text = string.Format("Bonus {0}", bonus);
		txtRemaining.Commit();
		txtBonus.Commit();
		
		iTweenUtility.ScaleObjectTo(gameObject, new Vector3(1f, 1f, 1f), iTween.EaseType.spring, GlobalVariables.transitionTime, 0f);
		
		yield return new WaitForSeconds(2f);
		
		iTweenUtility.ScaleObjectTo(gameObject, Vector3.zero, iTween.EaseType.easeInQuart, GlobalVariables.transitionTime, 0f);
		Destroy(gameObject, GlobalVariables.transitionTime + 0.1f);
	}
}
