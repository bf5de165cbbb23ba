/*
 * Spawns a modal message box prefab, fills its title and description, scales it in, and relays its
 * three button clicks to a caller-supplied receiver. Create instantiates the prefab and calls
 * Initialise at once, which points every button back at this object; each click handler then
 * forwards a same-named message to the receiver. Cancel and Close also run Hide, but OK does not,
 * so the receiver must close the box itself.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour {

	public tk2dTextMesh txtTile;
	public tk2dTextMesh txtDescription;
	public QuadButton btnOK;
	public QuadButton btnCancel;
	public QuadButton btnClose;	
	public GameObject objBox;
	
	GameObject receiver;
	
	public static GameObject Create(GameObject receiver, string title, string desc, MessageBoxType type = MessageBoxType.OK_CANCEL,float autoDestroyDelay = 2.0f)
	{
		Debug.Log("Creating Message box");
		
		GameObject msgBox = (GameObject)Instantiate(MenuResources.MessageBox);
		msgBox.GetComponent<MessageBox>().Initialise(receiver, title, desc, type, autoDestroyDelay);
		return msgBox;
	}
	
	public void Initialise(GameObject receiver, string title, string desc, MessageBoxType type = MessageBoxType.OK_CANCEL,float autoDestroyDelay = 3.0f)
	{
		// Starts almost invisible so Show's tween grows the box up to the screen scale ratio.
		objBox.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		
		this.receiver = receiver;				
		txtTile.text = title;
		txtDescription.text = desc;			
		txtTile.Commit();
		txtDescription.Commit();
		
		if(type == MessageBoxType.OK_CANCEL)
		{
			
		}
		else if(type == MessageBoxType.OK)
		{
			// Single-button mode: the OK label comes from the localisation table and Cancel is
			// hidden.
			btnOK.Text = Localisation.instance.GetText("ID_OK");
			
			btnCancel.Hide();
		}				
		
		btnOK.SetListenerObject(gameObject);
		btnCancel.SetListenerObject(gameObject);
		btnClose.SetListenerObject(gameObject);
		
		btnOK.AddEventListener("OnMessageBoxOKClicked");
		btnCancel.AddEventListener("OnMessageBoxCancelClicked");
		btnClose.AddEventListener("OnMessageBoxCloseClicked");
		
		Show();
	}
	
	public void SetOKText(string text)
	{
		btnOK.Text = text;
	}
	
	public void SetCancelText(string text)
	{
		btnCancel.Text = text;
	}
	
	public void Show()
	{
		float ScaleRatio = Utility.GetScaleRatio();
		iTweenUtility.ScaleObjectTo(objBox, new Vector3(ScaleRatio, ScaleRatio, ScaleRatio), iTween.EaseType.spring, GlobalVariables.transitionTime, 0);
	}
	
	public void Hide()
	{
		iTweenUtility.ScaleObjectTo(objBox, new Vector3(0, 0, 0), iTween.EaseType.easeInQuart, GlobalVariables.transitionTime, 0);
		// Destruction waits 0.2 s past the shrink tween so the animation finishes first.
		Destroy(gameObject, GlobalVariables.transitionTime+0.2f);
	}
	
	void OnMessageBoxOKClicked()
	{
		// A destroyed or unset receiver tests false and the forward is skipped;
		// DontRequireReceiver avoids an error when the receiver lacks the method.
		if(receiver)
			receiver.SendMessage("OnMessageBoxOKClicked", gameObject, SendMessageOptions.DontRequireReceiver);
		
	}
	
	void OnMessageBoxCancelClicked()
	{
		if(receiver)
			receiver.SendMessage("OnMessageBoxCancelClicked", gameObject, SendMessageOptions.DontRequireReceiver);
		Hide();
	}
	
	void OnMessageBoxCloseClicked()
	{
		if(receiver)
			receiver.SendMessage("OnMessageBoxCloseClicked", gameObject, SendMessageOptions.DontRequireReceiver);
		Hide();
	}
}
