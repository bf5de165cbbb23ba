/*
 * Shows a friends-messages popup that grows into view, then, once the transition time has passed,
 * fetches app requests through PlayRivals if the session is valid, or calls GetGamerInfo(true) if
 * not. The request callback decodes the JSON "data" array and spawns one FBRequestItem for each
 * request whose message mentions asking for or sending a life, stacking them from Spawnpoints.
 * Button presses reach the handlers by event name. Closing shrinks and destroys the box and clears
 * the PlayerInfoBox message flags.
 */
using NorlaNo;
using System;
using System.Collections;
using UnityEngine;

public class FriendsMessageBox : MonoBehaviour
{
	public QuadButton btnClose;
	public QuadButton btnSendLifes;
	public QuadButton btnAskFriends;

	public Transform Spawnpoints;

	public tk2dTextMesh Txt_NewMessage;

	private ArrayList requestsList;

	public static void Create()
	{
		// The box starts at 0.01 scale so that the spring tween in Show grows it to full size.
		FriendsMessageBox box = ((GameObject)Instantiate(MenuResources.FriendsMessageBox)).GetComponent<FriendsMessageBox>();
		box.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		box.Show();
	}

	// UnityEngine methods
	private void Start()
	{
		requestsList = new ArrayList();
		btnClose.SetListenerObject(base.gameObject);
		btnSendLifes.SetListenerObject(base.gameObject);
		btnAskFriends.SetListenerObject(base.gameObject);
		
		btnClose.AddEventListener("OnClose");
		// These event names must match the handler method names exactly, including their case.
		btnSendLifes.AddEventListener("onSendLifes");
		btnAskFriends.AddEventListener("onAskFriends");

		// The fetch is delayed by the same transition time as the opening tween.
		base.Invoke("RequestMessages", GlobalVariables.transitionTime);
	}

	private void RequestMessages()
	{
		if (PlayRivals.IsSessionValid())
		{
			PlayRivals.GetAppRequests(CallbackRequests);
		}
		else
		{
			PlayRivals.GetGamerInfo(true);
		}
	}

	// Methods
	public void Show()
	{
		iTweenUtility.ScaleObjectTo(base.gameObject, new Vector3(1f, 1f, 1f), iTween.EaseType.spring, GlobalVariables.transitionTime, 0f);
	}

	private void Hide()
	{
		iTweenUtility.ScaleObjectTo(base.gameObject, Vector3.zero, iTween.EaseType.easeInQuart, GlobalVariables.transitionTime, 0f);
		// The extra 0.2 seconds lets the shrink tween finish before the object is destroyed.
		Destroy(base.gameObject, GlobalVariables.transitionTime + 0.2f);
	}

	private void OnClose()
	{
		Hide();
		PlayerInfoBox.instance.bShowingMessages = false;
		PlayerInfoBox.instance.bShowingAuto = false;
	}

	private void onAskFriends()
	{
		if (PlayRivals.IsSessionValid())
		{
			PlayRivals.SendAppRequestToFriends(Localisation.instance.GetText("ID_AskForLife"));
		}
		else
		{
			PlayRivals.GetGamerInfo(true);
		}
	}

	private void onSendLifes()
	{
		if (PlayRivals.IsSessionValid())
		{
			PlayRivals.SendAppRequestToFriends(Localisation.instance.GetText("ID_SendLife"));
		}
		else
		{
			PlayRivals.GetGamerInfo(true);
		}
	}

	// Callbacks
	private int CallbackRequests(WWW www)
	{
		if (Spawnpoints == null)
		{
			return 0;
		}

		if (www.error == null)
		{
			// Only a successful response clears the list, so an error leaves the list and the
			// notice text as they were.
			this.requestsList.Clear();

			Hashtable response = (Hashtable)MiniJSON.jsonDecode(www.text);
			ArrayList data = (ArrayList)response["data"];

			Vector3 position = this.Spawnpoints.position;

			// Each matching item sits one offset further along, so the third match lands at the
			// spawn point plus two offsets.
			Vector3 offset = Utility.ScreenToWorldPoint(new Vector3(0f, 0.12f, 0f));

			int count = 0;

			foreach (Hashtable item in data)
			{
				PR_FacebookRequest request = new PR_FacebookRequest();
				request.SetData(item);
				if (request.message.Contains("Asking Life") || request.message.Contains("Sending Life"))
				{
					GameObject obj = (GameObject)Instantiate(MenuResources.FBRequestItem, position, Quaternion.identity);
					obj.GetComponent<FBRequestItem>().Initialise(request);
					obj.transform.parent = this.Spawnpoints;
					position += offset;
					this.requestsList.Add(request);
					count++;
				}
			}

			// With an empty data array or no matching request, count stays 0 and the notice is
			// shown.
			if (count <= 0)
			{
				Txt_NewMessage.text = "No New Messages";
			}
			else
			{
				Txt_NewMessage.text = string.Empty;
			}
			Txt_NewMessage.Commit();
		}
		else
		{
			Debug.Log(www.error.ToString());
		}
		return 0;
	}
}
