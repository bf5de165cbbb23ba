/*
 * Two-button dialog whose OK and Cancel clicks are broadcast through Messenger before it destroys
 * itself.
 */
using UnityEngine;
public class MessageBoxWithButtons : MonoBehaviour {

	public tk2dTextMesh txtTitle;
	public tk2dTextMesh txtDesc;
	public QuadButton btnCancel;
	public QuadButton btnOK;
	
	MessageBoxType messageBoxType;
	
	void Start()
	{
		btnOK.AddEventListener("onOK");
		btnCancel.AddEventListener("onCancel");
	}
	
	public void Initialise(string title = "Title", string desc = "Desc",MessageBoxType type = MessageBoxType.ACCEPT_CANCEL)
	{
		txtTitle.text = title;
		txtDesc.text = desc;
		
		txtTitle.Commit();
		txtDesc.Commit();
		
		// ACCEPT and OK hide Cancel; OK_CANCEL labels both; any other type, including the
		// ACCEPT_CANCEL default, leaves the buttons as the prefab set them.
		switch (type) {
		case MessageBoxType.ACCEPT:
			btnCancel.Hide();
			btnOK.Text = "Accept";
			break;
		case MessageBoxType.OK:
			btnCancel.Hide();
			btnOK.Text = "OK";
			break;
		case MessageBoxType.OK_CANCEL:
			btnOK.Text = "OK";
			btnCancel.Text = "Cancel";
			break;
		default:
			break;
		}
		
	}
	
	/// <summary>
	/// Overrides whatever labels Initialise chose, so call it afterwards for custom text.
	/// </summary>
	public void InitialiseButtons(string okString = "OK", string cancelString = "Cancel")
	{
		btnOK.Text = okString;
		btnCancel.Text = cancelString;
	}
	
	public void Hide()
	{
		Destroy(gameObject);
	}
	
	public void onOK()
	{
		Messenger<bool>.Invoke("MessageBoxOKClicked", true);
		Hide();
	}
	
	public void onCancel()
	{
		Messenger<bool>.Invoke("MessageBoxCancelClicked", true);
		Hide();
	}
}
