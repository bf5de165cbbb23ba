/*
 * Fills a friend entry: requests the friend's picture, whose callback textures the picture object,
 * then writes first name, score and rank and activates the box.
 */
using UnityEngine;
using NorlaNo;


public class FriendInfoBox : MonoBehaviour
{
	public GameObject profilePicture;
	public tk2dTextMesh  txtName;
	public tk2dTextMesh  txtScore;
	public tk2dTextMesh  txtRank;
	void Start()
	{}

	public void Initialise(string fbID, string name="", int score = 0, int rank=0)
	{
		PR_Facebook.DownloadFriendPicture(fbID, false, CallbackProfilePicture);

		// Score and rank are written only when txtName is assigned.
		if(txtName)
		{
			if(name != string.Empty)
			{
				string[] nameArr = name.Split(' ');
				txtName.text = nameArr[0];
			}

			txtScore.text = score.ToString();
			// Rank arrives zero-based, so 0 shows as "1".
			txtRank.text = (rank+1).ToString();

			txtName.Commit();
			txtScore.Commit();
			txtRank.Commit();
		}

		Show();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
	
	int CallbackProfilePicture(WWW www)
	{
		// On a download error the picture keeps its texture and the error is only logged.
		if(www.error == null)
		{
			if(profilePicture != null)
			{
				profilePicture.renderer.material.mainTexture = www.texture;
			}
		}
		else
		{
			Debug.Log(www.error);
		}
		return 0;
	}

}
