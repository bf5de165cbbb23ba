/*
 * Pops up a one-button toast that grows from a tiny scale while moving from a start to an end
 * position, and closes on click. Create converts startPos from screen to world space, sets the
 * text, stores the ease and duration that Show uses, then starts the scale and move tweens
 * together.
 */
using UnityEngine;

public class MessageBoxSmall : MonoBehaviour {

	public tk2dTextMesh Txt_Description;
	public QuadButton btnMain;
	
	iTween.EaseType easeType;
	float transitionTime;
	
	public static void Create(string desc, Vector3 startPos, Vector3 endPos,iTween.EaseType easeType = iTween.EaseType.spring,float transitionTime = 0.5f)
	{
		Debug.Log("Creating Small Message box");
		
		GameObject msgBox = (GameObject)Instantiate(MenuResources.MessageBoxSmall);
		msgBox.transform.position = Utility.ScreenToWorldPoint(startPos);
		// Runs before Start, so Txt_Description must already be assigned on the prefab.
		msgBox.GetComponent<MessageBoxSmall>().Initialise(desc);
		msgBox.GetComponent<MessageBoxSmall>().easeType = easeType;
		msgBox.GetComponent<MessageBoxSmall>().transitionTime = transitionTime;
		msgBox.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		msgBox.GetComponent<MessageBoxSmall>().Show();
		iTweenUtility.MoveObjectTo(msgBox, endPos, easeType, transitionTime, 0);
	}
	
	void Start()
	{
		btnMain = transform.FindChild("btnMain").GetComponent<QuadButton>();
		Txt_Description = transform.FindChild ("Txt_Description").GetComponent<tk2dTextMesh> ();
		btnMain.SetListenerObject(gameObject);
		btnMain.AddEventListener("onClicked");
	}
	
	public void SetListenerObject(GameObject receiver) {
		btnMain.SetListenerObject(receiver);
	}
	
	void Initialise(string desc)
	{
		Txt_Description.text = desc;	
		Txt_Description.Commit();
	}
	
	void Show()
	{
		iTweenUtility.ScaleObjectTo(gameObject, new Vector3(1,1,1), easeType, transitionTime,0);
	}
	
	void Hide()
	{
		iTweenUtility.ScaleObjectTo(gameObject, new Vector3(0,0,0), iTween.EaseType.easeInQuart, GlobalVariables.transitionTime,0);
		// Destroy waits 0.1 s beyond the shrink tween so it completes before the object goes.
		Destroy(gameObject, GlobalVariables.transitionTime+0.1f);
	}
	
	void onClicked() {
		// Hide only starts the tween, so the broadcast still goes out while the box is visible.
		Hide ();
		Messenger<bool>.Invoke("MessageBoxSmall_OKClicked",true);
	}
}
