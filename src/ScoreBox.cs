/*
 * Singleton text popup that shows how many points a group of blocks earned. Show stores the block
 * count, and after 0.05 s the text is enabled, filled with the count and score, and animated. A
 * new Show stops the routine that is still pending. Points grow with the square of the group size.
 */
using UnityEngine;
using System.Collections;

public class ScoreBox : MonoBehaviour {
	
	#region Public Singleton 
	protected static ScoreBox s_Instance = null;
	public static ScoreBox instance{
		get{
			if(s_Instance == null){
				s_Instance = FindObjectOfType(typeof(ScoreBox)) as ScoreBox;
				if (s_Instance == null) 
					Debug.Log("Could not locate an ScoreBox object. \n You have to have exactly one ScoreBox in the scene.");
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit () {
		s_Instance = null; 
	}
	#endregion
	
	public tk2dTextMesh txtPointsReceived;
	
	private Coroutine curRoutine = null;
	
	private int[] targetScores = new int[]{5000,8000,10000,40,90,160,250,360,530,780,
						920,1050,1400,1750,2200,3000,3500,4800,6500,8900,10500,
						14500,22000,28000,36000,48000,56500,66000,85000,104500};
	
	private int[] twoStarScores = new int[]{0,0,20,40,90,160,250,360,530,780,
						920,1050,1400,1750,2200,3000,3500,4800,6500,8900,10500,
						14500,22000,28000,36000,48000,56500,66000,85000,104500};
	
	private int[] threeStarScores = new int[]{0,0,20,40,90,160,250,360,530,780,
						920,1050,1400,1750,2200,3000,3500,4800,6500,8900,10500,
						14500,22000,28000,36000,48000,56500,66000,85000,104500};
	
	
	public int numPoints{get;set;}
	public int numBlocks{get;set;}

	// Use this for initialization
	void Awake() {
		// The text stays hidden until the first Show. txtPointsReceived must be assigned in the
		// inspector before Awake runs.
		Hide();
	}
	
	public int GetScore(){
		// For example, 4 blocks give (4-1)*25*4 = 300 and a single block gives 0. GetCandyScore is
		// the per-block share, which is 75 for 4 blocks.
		int score = (numBlocks-1) * 25 * numBlocks;
		return score;
	}
	
	public int GetCandyScore(){
		int score = (numBlocks-1) * 25;
		return score;
	}
	
	public void Show(int numBlocks){
		this.numBlocks = numBlocks;
		
		// StopAllCoroutines cancels every coroutine on this object, not only curRoutine.
		if(curRoutine != null)
			StopAllCoroutines();
		
		curRoutine = StartCoroutine(ShowAfter(0.05f));
	}
	
	IEnumerator ShowAfter(float delay){
		yield return new WaitForSeconds(delay);
		
		txtPointsReceived.renderer.enabled = true;
		
		// This uses the same formula as GetScore.
		int score =  (numBlocks-1) * 25 * numBlocks;
		string strText = string.Format("{0}Blocks => {1} points",numBlocks,score);
		txtPointsReceived.text = strText;
		txtPointsReceived.Commit();
		PlayAnimation(OtherAnimType.Anim_ScoreChanged);
	}
	
	public void Hide(){
		txtPointsReceived.renderer.enabled = false;
	}
	
	public void PlayAnimation(OtherAnimType type){
		switch(type){
			case OtherAnimType.Anim_ScoreChanged:
				txtPointsReceived.animation.CrossFade("Anim_ScoreChanged",0.2f);
				break;
			default :
				break;
		}
	}
}
