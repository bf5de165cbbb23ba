// Stand-in for the native Facebook SDK plug-in: signs in a test account the stand-in server knows; its feed and request dialogs post to the server's Graph paths and report to PR_PluginsManager.
using System.Collections;
using UnityEngine;
using NorlaNo;

public static class FacebookNative
{
	/// <summary>
	/// The account that signs in: "100001" (Test Player) or "100002" (Test Friend); its token is "test-token-" + the id.
	/// </summary>
	public static string TestUserID = "100001";

	static string accessToken;

	public static void Init(string appID)
	{
		Debug.Log("FacebookNative: init " + appID);
	}

	public static bool IsSessionValid()
	{
		return accessToken != null;
	}

	/// <summary>
	/// Signs in at once; the token reaches PR_PluginsManager.FBLoginSucceed on the next frame.
	/// </summary>
	public static void Login(string[] permissions)
	{
		Debug.Log("FacebookNative: login " + TestUserID + " (" + string.Join(", ", permissions) + ")");
		PR_PluginsManager receiver = PR_PluginsManager.Instance;
		if (receiver == null)
			return;
		accessToken = "test-token-" + TestUserID;
		receiver.StartCoroutine(LoginResult(receiver, accessToken));
	}

	public static void Logout()
	{
		Debug.Log("FacebookNative: logout");
		accessToken = null;
	}

	/// <summary>
	/// The feed dialog, sent as the user would send it: a post on the wall of "to".
	/// </summary>
	public static void FeedDialog(string to, string name, string caption, string description, string link, string picture, string message)
	{
		Hashtable fields = new Hashtable();
		fields["name"] = name;
		fields["caption"] = caption;
		fields["description"] = description;
		fields["link"] = link;
		fields["picture"] = picture;
		fields["message"] = message;
		Dialog("https://graph.facebook.com/" + to + "/feed", fields);
	}

	/// <summary>
	/// The request dialog, sent as the user would send it: to one user, or with to null to every friend.
	/// </summary>
	public static void AppRequestDialog(string to, string message)
	{
		Debug.Log("FacebookNative: request dialog to " + (to ?? "all friends") + ": " + message);
		PR_PluginsManager receiver = PR_PluginsManager.Instance;
		if (receiver != null)
			receiver.StartCoroutine(SendRequests(receiver, to, message));
	}

	static void Dialog(string url, Hashtable fields)
	{
		Debug.Log("FacebookNative: dialog " + url);
		PR_PluginsManager receiver = PR_PluginsManager.Instance;
		if (receiver != null)
			receiver.StartCoroutine(Send(receiver, url, fields));
	}

	static IEnumerator LoginResult(PR_PluginsManager receiver, string token)
	{
		yield return null;
		receiver.FBLoginSucceed(token);
	}

	static IEnumerator SendRequests(PR_PluginsManager receiver, string to, string message)
	{
		ArrayList ids = new ArrayList();
		if (to != null)
		{
			ids.Add(to);
		}
		else
		{
			WWW friends = new WWW("https://graph.facebook.com/me/friends?access_token=" + accessToken);
			yield return friends;
			if (friends.error != null)
			{
				Debug.Log("FacebookNative: request dialog failed: " + friends.error);
				yield break;
			}
			foreach (Hashtable friend in (ArrayList)((Hashtable)MiniJSON.jsonDecode(friends.text))["data"])
				ids.Add(friend["id"]);
		}

		// One result for the dialog, as the native one gives: the last request sent.
		string sent = null;
		foreach (string id in ids)
		{
			Hashtable fields = new Hashtable();
			fields["message"] = message;
			WWW www = Post("https://graph.facebook.com/" + id + "/apprequests", fields);
			yield return www;
			if (www.error != null)
				Debug.Log("FacebookNative: request to " + id + " failed: " + www.error);
			else
				sent = www.text;
		}
		if (sent != null)
			receiver.FBDialogSucceed(sent);
	}

	static IEnumerator Send(PR_PluginsManager receiver, string url, Hashtable fields)
	{
		WWW www = Post(url, fields);
		yield return www;
		if (www.error != null)
			Debug.Log("FacebookNative: dialog failed: " + www.error);
		else
			receiver.FBDialogSucceed(www.text);
	}

	static WWW Post(string url, Hashtable fields)
	{
		WWWForm form = new WWWForm();
		form.AddField("access_token", accessToken ?? string.Empty);
		foreach (DictionaryEntry field in fields)
			form.AddField((string)field.Key, field.Value == null ? string.Empty : field.Value.ToString());
		return new WWW(url, form.data, form.headers);
	}
}
