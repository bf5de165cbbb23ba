/*
 * Drives the player status panel: lives with a timed refill, the coin count, the profile picture
 * and a polled count of social requests. Lives regenerate one per minutesPerLife; CalculateLifes
 * credits whole periods elapsed since the stored start time and seeds a countdown. Update
 * decrements that countdown each frame, adds a life when it reaches zero and stops once lives are
 * full. Start also schedules CheckMessages, whose response handler updates the request count and
 * may open the friends message box. Facebook dialog results arrive through dialogSucceedEvent,
 * which grants one-time coin rewards chosen by GlobalVariables.lastFBShareType.
 */
using UnityEngine;
using System;
using System.Collections;
using NorlaNo;

public class PlayerInfoBox : PR_Object 
{
    public GameObject profilePicture;
	public tk2dTextMesh txtLife;
	public tk2dTextMesh txtCoins;
	public tk2dTextMesh txtTimeLeft;

	public tk2dTextMesh txtMessageCount;
	public QuadButton btnMessages;
	
	/// <summary>
	/// The countdown maths truncates this to int, so only whole minutes take effect there.
	/// </summary>
	double minutesPerLife = 5;	//Life increases in minutes
	
	GameObject objMessageBox;
	
	/// <summary>
	/// Set by CalculateLifes while lives are below the maximum; Update runs the countdown only
	/// while it is true.
	/// </summary>
	bool bTimerStarted;
	DateTime nextLifeTime;
	/// <summary>
	/// Seconds until the next life; Update lowers it by the frame time and refills it to one full
	/// period after each life.
	/// </summary>
	float secondsLeftToAdd;
	
	/// <summary>
	/// Number of pending requests from the last successful poll.
	/// </summary>
	int messageCount;
	
	private static PlayerInfoBox s_Instance = null;
	public static PlayerInfoBox instance {
		get {
			if( s_Instance == null ) {
				s_Instance = FindObjectOfType( typeof(PlayerInfoBox) ) as PlayerInfoBox;
				if( s_Instance == null ) {
					Debug.Log( "Could not locate an PlayerInfoBox object. \n You have to have exactly one PlayerInfoBox in the scene."  );
				} 
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit() {
		s_Instance = null;
	}
	
	/// <summary>
	/// Set when the message box is opened from the button; this class never clears it, and while it
	/// is true the poll response shows 0 instead of the count.
	/// </summary>
	public bool bShowingMessages
	{
		get;set;
	}

	/// <summary>
	/// Set when the poll opens the message box by itself; while true CheckMessages stops polling,
	/// and this class never clears it.
	/// </summary>
	public bool bShowingAuto
	{
		get;set;
	}
	
	void Start()
	{
		// Runs first so lives and coins reflect time spent away before anything else reads them.
		CalculateLifes();
		
		float scaleRatio = Utility.GetScaleRatio();
		transform.localScale = new Vector3(scaleRatio,scaleRatio,scaleRatio);
		bShowingMessages = false;
		bShowingAuto = false;
		
		btnMessages.SetListenerObject(gameObject);
		btnMessages.AddEventListener("OnMessages");
		
		// A picture cached from an earlier login is reused; friend scores and levels reload only
		// when the session is valid and a gamer record exists.
		if(PR_Facebook.profilePicture != null)
		{
			print("FB Score loaded and set the profile picture only");
			profilePicture.renderer.material.mainTexture = PR_Facebook.profilePicture;
			
			if (PlayRivals.IsSessionValid() && PR_Facebook.prGamer != null)
			{
				print ("Reloading friend's score");
				
				CP_Utility.instance.LoadFriendsScoreList();
				CP_Utility.instance.SyncLevels();
			}			
		}
		
		// First poll after 2 s, then every 10 s.
		InvokeRepeating("CheckMessages",2.0f,10.0f);
	}
	
	public void ClearFBInfo()
	{
		profilePicture.renderer.material.mainTexture = null;
	}
	
	void CheckMessages()
	{
		if(PlayRivals.IsSessionValid() && !bShowingAuto)
		{
			PlayRivals.GetAppRequests(CallbackRequests);
		}
	}
	
	void CalculateLifes()
	{
		// Example with a 5-minute period and 12 min 30 s elapsed: lifeToAdd = 2, minutesPassed =
		// 12 % 5 = 2, secondsLeftToAdd = (5 − 2) × 60 − 30 = 150, and the start time moves forward
		// 10 minutes.
		if(PlayerProfile.Lifes < PlayerProfile.MaxLifes)
		{
			DateTime oldTime = PR_Utility.ParseDateFromString(PlayerProfile.LifeStartTime);
			TimeSpan diff = DateTime.UtcNow  - oldTime;
			
			int lifeToAdd = (int)(diff.TotalMinutes / minutesPerLife);
			print ("Times passed from the last time ---- " + diff.Minutes + " : " + diff.Seconds);
			print ("Life to add : " + lifeToAdd);
			
			// diff.Minutes is only the 0–59 minute component, but since 60 is a multiple of 5 the
			// remainder equals total minutes modulo the period.
			int minutesPassed = diff.Minutes % (int)minutesPerLife;
			int secondsPassed = diff.Seconds;
			
			print (string.Format("Minutes Passed ---- {0} : {1}",minutesPassed,secondsPassed));
			
			secondsLeftToAdd = ((int)minutesPerLife - minutesPassed) * 60 - secondsPassed ; 
			print (string.Format("Seconds Timer---- {0}",secondsLeftToAdd));
			
			if(lifeToAdd > 0)
			{
				PlayerProfile.Lifes += lifeToAdd;
				PlayerProfile.Lifes = Mathf.Clamp(PlayerProfile.Lifes,0,PlayerProfile.MaxLifes);
				// The start moves on by the whole periods added, so the part of a period already
				// elapsed is carried over.
				PlayerProfile.LifeStartTime = oldTime.AddMinutes(lifeToAdd * minutesPerLife).ToString();
			}
			
			bTimerStarted = true;
			
		}
		else
		{
			// Lives already full: no timer starts and the time text shows the localised full
			// label.
			txtTimeLeft.text = Localisation.instance.GetText("ID_Full");
			txtTimeLeft.Commit();
		}
		
	
		txtCoins.text = PlayerProfile.Coins.ToString();
		txtLife.text  = PlayerProfile.Lifes.ToString();
		
		txtCoins.Commit();
		txtLife.Commit();
	}
	
	void Update()
	{
		if(bTimerStarted)
		{
			secondsLeftToAdd -= Time.deltaTime;			
			int minutes = (int)(secondsLeftToAdd / 60);
			int seconds = (int)(secondsLeftToAdd % 60);
			
			// Mathf.Abs drops any minus sign and the fields are not zero-padded, so 125 s reads
			// 2:5.
			txtTimeLeft.text = string.Format("{0}:{1}",Mathf.Abs(minutes),Mathf.Abs(seconds));
			txtTimeLeft.Commit();
			
			// Once lives reach the maximum the countdown stops and the full label replaces the
			// time.
			if(PlayerProfile.Lifes >= PlayerProfile.MaxLifes)
			{
				UpdateLife();
				txtTimeLeft.text = Localisation.instance.GetText("ID_Full");	//Lifes are full
				txtTimeLeft.Commit();
				bTimerStarted = false;
			}
			
			if(secondsLeftToAdd <= 0)	//Add one at at a time as it can give wrong result if the device is set to the future
			{								//Or in the past to test something so don't compare the exact time
				PlayerProfile.Lifes += 1;
				// Restarts the period from now rather than from the old start, so any overshoot
				// past zero is dropped.
				PlayerProfile.LifeStartTime = DateTime.UtcNow.ToString();
				PlayerProfile.Lifes = Mathf.Clamp(PlayerProfile.Lifes,0,PlayerProfile.MaxLifes);
				txtLife.text = PlayerProfile.Lifes.ToString();
				txtLife.Commit();
				secondsLeftToAdd = (int)minutesPerLife * 60;
			}
		}
	}
	
	/// <summary>
	/// Slides the panel into view; with ads on it stops at y 0.1 instead of 0.05, and Hide moves it
	/// to y −0.3 with the same transition time.
	/// </summary>
	public void Show()
	{
		if(GlobalVariables.bAdUnionOn)
		{
			iTweenUtility.MoveObjectTo(gameObject,new Vector3(0.5f, 0.1f,-5),iTween.EaseType.easeOutQuart,GlobalVariables.transitionTime,0.0f);
		}
		else
		{
			iTweenUtility.MoveObjectTo(gameObject,new Vector3(0.5f, 0.05f,-5),iTween.EaseType.easeOutQuart,GlobalVariables.transitionTime,0.0f);
		}
	}
	
	public void Hide()
	{
		iTweenUtility.MoveObjectTo(gameObject,new Vector3(0.5f, -0.3f,-5),iTween.EaseType.easeInQuart,GlobalVariables.transitionTime,0.0f);
	}
	
	public void UpdateLife()
	{
		txtLife.text = PlayerProfile.Lifes.ToString();
		txtLife.Commit();
	}
	
	public void UpdateCoins()
	{
		txtCoins.text = PlayerProfile.Coins.ToString();
		txtCoins.Commit();
	}
	
	/// <summary>
	/// Gaining and losing focus, like pausing and resuming, both recompute lives; the bool argument
	/// is ignored.
	/// </summary>
	void OnApplicationFocus(bool focusStatus)
	{
  		CalculateLifes();		
    }
	
	void OnApplicationPause(bool focusStatus)
	{
		CalculateLifes();
    }
	
	/// <summary>
	/// Opens the friends message box only once; the flag stays set here.
	/// </summary>
	void OnMessages()
	{
		if(!bShowingMessages)
		{
			bShowingMessages = true;
			FriendsMessageBox.Create();	
		}
	}
	
	public void onFBLikes()
	{
		Application.OpenURL(Config_Links.fanPageURL);
		// Recording the share type lets dialogSucceedEvent pick the like reward.
		GlobalVariables.lastFBShareType = FacebookShareType.LikeOnFacebook;
		
		PR_PluginsManager.Instance.FBDialogSucceed(string.Empty);	//Just use to close eventually
		

	}

	public void onFBInvites()
	{
		PlayRivals.SendAppRequestToFriends(Localisation.instance.GetText(FBTextID.ID_MessageInvite.ToString()));
		GlobalVariables.lastFBShareType = FacebookShareType.InviteFriends;		
	}

	public void onShare()
	{	
		// Posts to the player's own wall; the share type is recorded before the dialog opens so
		// the success handler grants the wall-post reward.
		string to = "me";
		
		string name = Localisation.instance.GetText(FBTextID.ID_GameTitle.ToString());
		string caption = Localisation.instance.GetText(FBTextID.ID_GameCaption.ToString());	
		string description = Localisation.instance.GetText(FBTextID.ID_GameDescription.ToString());
		string link = Config_Links.fanPageURL;;
		string picture = Config_Links.pictureLink;	//300 by 300 size
		
		string message = Localisation.instance.GetText(FBTextID.ID_MessageInvite.ToString());
		
		GlobalVariables.lastFBShareType = FacebookShareType.ShareOnWall;		
		
		PlayRivals.FacebookPostDialog(to,name,caption,description,link,picture,message);

	}
	
	void PopupMessage(string title,string message, MessageBoxType type = MessageBoxType.OK)
	{
		// Each call creates a new message box; objMessageBox keeps only the latest one.
		objMessageBox = (GameObject)Instantiate(MenuResources.MessageBoxWithButtons);
		objMessageBox.GetComponent<MessageBoxWithButtons>().Initialise(title,message,type);
	}
	
	
	/// <summary>
	/// The challenge ends at the start of the following week: with challengeWeeks = 2 the end is
	/// StartedAt + 21 days. With no challenge the fixed placeholder string is shown.
	/// </summary>
	void TickChallengeTimeLeft()
	{
		string timeString = "0 days 99:99:99";
		
		if(PR_Facebook.prChallenge != null)
		{
		    int challengeWeeks = PR_Facebook.prChallenge.GetChallengeWeeks(DateTime.Now); 			//Always tick the real time
			DateTime endtime = PR_Facebook.prChallenge.StartedAt.AddDays((challengeWeeks+1) * 7);	//Add one for recording the end time
			DateTime currentTime = DateTime.UtcNow;  
		    
			//Subtract the current time from the challege end real time
			TimeSpan time = endtime - currentTime;
		    
			//Get the string from the localisation
			string messageID = Localisation.instance.GetText(TextID.ID_ChallengeEndTime.ToString());
			
			timeString = string.Format(messageID,time.Days,time.Hours,time.Minutes,time.Seconds);
		}
		
		txtTimeLeft.text = timeString;
		txtTimeLeft.Commit();
	}
	
	void OnItemBought(bool val)
	{
		UpdateCoins();
	}
	
	/// <summary>
	/// Subscriptions made here are removed in OnScriptDisable, so a disabled panel gets no dialog
	/// results or purchase notices and re-enabling does not register twice.
	/// </summary>
	protected override void OnScriptEnable()
	{
		Debug.Log("Enabling Script for player info");
		PR_PluginsManager.dialogSucceedEvent+=dialogSucceedEvent;
		Messenger<bool>.AddListener("ItemBought",OnItemBought);
	}

	protected override void OnScriptDisable()
	{
		PR_PluginsManager.dialogSucceedEvent-=dialogSucceedEvent;
		Messenger<bool>.RemoveListener("ItemBought",OnItemBought);
	}

	/// <summary>
	/// After a profile loads it saves gamer info, shows the picture and broadcasts FBLoggedIn to
	/// other listeners.
	/// </summary>
	protected override void fbProfileSucceedEvent(string message)
	{
		PlayRivals.SaveGamerInfo(true);
		profilePicture.renderer.material.mainTexture = PR_Facebook.profilePicture;
		Messenger<bool>.Invoke("FBLoggedIn",true);
	}
	
	void dialogSucceedEvent(string message)
	{
		Debug.Log("Facebook Dialog Succeed : " + GlobalVariables.lastFBShareType);
		if(GlobalVariables.lastFBShareType == FacebookShareType.InviteFriends)
		{
			if(!PlayerProfile.FBInviteFriends)
			{
				PlayerProfile.FBInviteFriends = true;
				PlayerProfile.Coins += 1000;
				UpdateCoins();
				print ("Showing Invitation award");
				
				PopupMessage(
				Localisation.instance.GetText(MiscTextID.ID_Congratulations.ToString()),		//Title
				Localisation.instance.GetText(FBTextID.ID_AwardInvitation.ToString()),			//Message
				MessageBoxType.OK);
			}
		}	
		else if(GlobalVariables.lastFBShareType == FacebookShareType.ShareOnWall)
		{
			if(!PlayerProfile.FBWallPost)
			{
				PlayerProfile.FBWallPost = true;
				PlayerProfile.Coins += 500;
				UpdateCoins();
				print ("Showing Share award");
				PopupMessage(
					Localisation.instance.GetText(MiscTextID.ID_Congratulations.ToString()),		//Title
					Localisation.instance.GetText(FBTextID.ID_AwardShare.ToString()),				//Message
					MessageBoxType.OK);
			}
		}
		else if(GlobalVariables.lastFBShareType == FacebookShareType.LikeOnFacebook)
		{
			Invoke("PopUpLikeMessage",2.0f);
		}
		
		GlobalVariables.lastFBShareType = FacebookShareType.None;
	}
	
	void PopUpLikeMessage()
	{
		// Same one-time pattern as the other rewards, granting 500 coins.
		if(!PlayerProfile.FBLiked)
		{
			PlayerProfile.FBLiked = true;
			PlayerProfile.Coins += 500;
		
			PopupMessage(
				Localisation.instance.GetText(MiscTextID.ID_Congratulations.ToString()),		//Title
				Localisation.instance.GetText(FBTextID.ID_AwardLike.ToString()),				//Message
				MessageBoxType.OK);
		}
	}
	
	//Message FB requests
	int CallbackRequests(WWW www)
	{
		// Counts pending requests from the JSON data array. With no requests, or while the message
		// box is open, the counter shows 0 and the button's border animation stops. Otherwise any
		// request whose message contains a life phrase opens the box and sets bShowingAuto, which
		// halts polling. Every path returns 0.
		if(www.error == null)
		{
			var dict = (Hashtable) MiniJSON.jsonDecode(  www.text );
			var resultObject = (ArrayList) dict["data"];
			
			// A missing data entry ends here and leaves the counter unchanged.
			if(resultObject == null)
			{
				print ("Facebook requests error");
				return 0;
			}
			
			messageCount = resultObject.Count;
			
			//Don;t show anything if i has sent already or has any other asking for life
			if(resultObject.Count > 0 && !bShowingMessages)	
			{
				int lifeReqCount = 0;
				
				foreach(Hashtable request in resultObject)
				{
					
					PR_FacebookRequest fbRequest = new PR_FacebookRequest();
					fbRequest.SetData(request);
					
					if(fbRequest.message.Contains("Asking Life")  || fbRequest.message.Contains("Sending Life"))
					{
						lifeReqCount++;
					}	
					
				}
				
				txtMessageCount.text = resultObject.Count.ToString();
				if(lifeReqCount > 0)
				{
					bShowingAuto = true;
					FriendsMessageBox.Create();	
				}
			}
			else
			{
				txtMessageCount.text = "0";
				btnMessages.GetComponent<MyMonoBehaviors>().StopOtherAnimation(OtherAnimType.Anim_MenuBorder);
			}
			
			txtMessageCount.Commit();
			
		}
		else
		{
			print ("Facebook requests error");
		}
		
		return 0;
	}
}
