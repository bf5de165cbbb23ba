/*
 * Pages through the children of StartPoint with Next and Back buttons, whose events return here as
 * OnNext and OnBack. Each press keeps the index within 0 to childCount-1. StartPoint then slides
 * to startPos shifted left 1200 units per page, keeping its own current y, so index 2 targets
 * startPos.x - 2400.
 */
using UnityEngine;

public class TutorialsBox : MonoBehaviour 
{
	public QuadButton btnNext;
	public QuadButton btnBack;
	
	public Transform StartPoint;
	
	private int numTutorials;
	private int curIndex; //index to determine which part to scroll
	
	private Vector3 startPos;
	private Vector3 targetPos;
	private bool bCanUpdate;
	
	void Start()
	{
		btnNext.SetListenerObject(gameObject);
		btnBack.SetListenerObject(gameObject);
		
		btnNext.AddEventListener("OnNext");
		btnBack.AddEventListener("OnBack");
		
		bCanUpdate = true;
		
		//default at start
		curIndex = 0;
		// This object's position is captured once, so every page offset is measured from the same
		// origin.
		startPos = transform.position;
		numTutorials = StartPoint.childCount;
	}
	
	void OnBack()
	{
		if (!bCanUpdate)
			return;
		
		// Back lowers the index and Next raises it; both are clamped to the valid pages.
		curIndex--;
		curIndex = Mathf.Clamp(curIndex,0,StartPoint.childCount-1);
		
		//targetPos
		Vector3 tPos = startPos - new Vector3(1200*curIndex,0,0);
		tPos.y = StartPoint.position.y;
		
		iTweenUtility.MoveObjectTo(StartPoint.gameObject,Utility.WorldToScreenPoint(tPos),iTween.EaseType.easeOutQuart,GlobalVariables.transitionTime,0.0f,true);
	}
	
	void OnNext()
	{
		if (!bCanUpdate)
			return;
		
		curIndex++;
		curIndex = Mathf.Clamp(curIndex,0,StartPoint.childCount-1);

		Vector3 tPos = startPos - new Vector3(1200*curIndex,0,0);
		tPos.y = StartPoint.position.y;
		
		iTweenUtility.MoveObjectTo(StartPoint.gameObject,Utility.WorldToScreenPoint(tPos),iTween.EaseType.easeOutQuart,GlobalVariables.transitionTime,0.0f,true);
	}
}
