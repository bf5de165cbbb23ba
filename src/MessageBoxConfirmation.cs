/*
 * Shows a confirmation box with OK and Close buttons and reports clicks through the global
 * Messenger instead of a receiver object. Create calls Initialise right after instantiation,
 * before Start runs, so both text meshes must already be assigned on the prefab.
 */
using UnityEngine;

public class MessageBoxConfirmation : MonoBehaviour {

	public tk2dTextMesh Txt_Title;
	public tk2dTextMesh Txt_Description;
	public QuadButton btnOK;
	public QuadButton btnClose;
	
	iTween.EaseType easeType;
	
	public static void Create(string title, string desc)
	{
		Debug.Log("Creating Small Message box");
		
		GameObject msgBox = (GameObject)Instantiate(MenuResources.MessageBoxConfirmation);
		msgBox.GetComponent<MessageBoxConfirmation>().Initialise(title, desc);
	}
	
	void Start()
	{
		// Start finds the buttons by child name and routes their clicks to the handlers below.
		btnOK = transform.FindChild("btnOK").GetComponent<QuadButton>();
		btnClose = transform.FindChild("btnClose").GetComponent<QuadButton>();					
		Txt_Description = transform.FindChild("Txt_Description").GetComponent<tk2dTextMesh>();	
		
		btnOK.SetListenerObject (gameObject);
		btnClose.SetListenerObject (gameObject);
		
		btnOK.AddEventListener ("onMessageBoxOKClicked");
		btnClose.AddEventListener ("onMessageBoxClose");
	}
	
	/// <summary>
	/// If called before Start, this is overwritten when Start points the buttons back at this
	/// object.
	/// </summary>
	public void SetListenerObject(GameObject receiver) {
		btnOK.SetListenerObject (receiver);
		btnClose.SetListenerObject (receiver);
	}
	
	public void Initialise(string title, string desc)
	{
		Txt_Title.text = title;
		Txt_Description.text = desc;	
		
		Txt_Title.Commit ();
		Txt_Description.Commit ();
	}
	
	void Show()
	{
		iTweenUtility.ScaleObjectTo(gameObject, new Vector3(1,1,1), easeType, GlobalVariables.transitionTime,0);
	}
	
	public void Hide()
	{
		Destroy (gameObject);
	}
	
	void onMessageBoxOKClicked() {
		Messenger<bool>.Invoke("onMessageBoxOKClicked",true);
	}
	
	void onMessageBoxClose() {
		Messenger<bool>.Invoke("onMessageBoxClose",true);
		Hide ();
	}
}
