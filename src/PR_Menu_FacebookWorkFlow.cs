/*
 * A test screen, drawn with Unity's immediate-mode GUI, that drives the gamer, score, ranking,
 * friend and challenge calls and shows their results. Start initialises the service and asks for
 * gamer info. Each OnGUI pass then reads the static state on PR_Facebook (profile, picture, gamer,
 * challenge) and fires requests from its buttons. Replies come back through CallbackGlobalRank and
 * CallbackFacebookRank, which store a rank for the right-hand panel, and through the
 * fbSortedScoreEvent override, which rebuilds the sorted challenge list. All three append to the
 * shared log text in PR_Config.Results.
 */
using UnityEngine;
using System;
using System.Collections;
using NorlaNo;

public class PR_Menu_FacebookWorkFlow : PR_Object {

    private bool bLoggingIn = false;

    /// <summary>
    /// Last ranks parsed from the rank replies; the right-hand panel shows them, and they stay 0
    /// until a successful reply arrives.
    /// </summary>
    private double globalRanking = 0;
    private double facebookRanking = 0;

    private string pictureURL = "http://images.example/albums/game/GameLogo.png";

    /// <summary>
    /// Score table keys passed to SetScore, GetGlobalRank, GetFacebookRank and CompareFriendsScore;
    /// the matching *Data strings are the editable text beside each set button.
    /// </summary>
    private string dailyScore = "daily_score";
    private string weeklyScore = "weekly_score";
    private string allTimeScore = "alltime_score";


    private string dailyScoreData = "4783";
    private string weeklyScoreData = "36835";
    private string allTimeScoreData = "78612";

    /// <summary>
    /// Receives the filtered, sorted scores from fbSortedScoreEvent; it is created in Start, so
    /// that event depends on Start having run.
    /// </summary>
    private ArrayList sortedScoreList;

	// Use this for initialization
	void Start () 
    {
        // Initialise is called before the first service request is made.
        NorlaNo.PlayRivals.Initialise();
        NorlaNo.PlayRivals.GetGamerInfo(true);

        sortedScoreList = new ArrayList();
	}


    void OnGUI()
    {
        // Left column: profile details first, then one button per request.
        GUILayout.BeginArea(new Rect(10, 10, 300, 600));

        // Each block is drawn only once its static field has been filled, so the column grows as
        // replies come in.
        if (PR_Facebook.fbProfile != null)
        {
            GUILayout.Label("ID : "+PR_Facebook.fbProfile.id);
            GUILayout.Label("Name : " + PR_Facebook.fbProfile.name);
            GUILayout.Label("Email : " + PR_Facebook.fbProfile.email);
        }

        if (PR_Facebook.profilePicture != null)
        {
            GUILayout.Label(PR_Facebook.profilePicture);
        }

        if (PR_Facebook.prGamer != null)
        {
            GUILayout.Label("ID : " + PR_Facebook.prGamer.ID);
            GUILayout.Label("PR_Facebook ID : " + PR_Facebook.prGamer.FacebookID);
            GUILayout.Label("Name : " + PR_Facebook.prGamer.Name);
            GUILayout.Label("Email : " + PR_Facebook.prGamer.Email);
        }


        if(GUILayout.Button("Get Gamer Info"))
        {
            NorlaNo.PlayRivals.GetGamerInfo(true);
        }
        
        GUILayout.BeginHorizontal();
        // TextField returns the edited text each frame, so it must be stored back to keep the
        // user's typing; int.Parse below throws if the text is not a whole number.
        dailyScoreData = GUILayout.TextField(dailyScoreData, GUILayout.Width(150));
        if (GUILayout.Button("Set daily score"))
        {
            PR_Facebook.prGamer.SetScore(dailyScore, int.Parse(dailyScoreData), null );
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        weeklyScoreData = GUILayout.TextField(weeklyScoreData, GUILayout.Width(150));
        if (GUILayout.Button("Set weekly score"))
        {
            PR_Facebook.prGamer.SetScore(weeklyScore, int.Parse(weeklyScoreData), null );
        }
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        allTimeScoreData = GUILayout.TextField(allTimeScoreData, GUILayout.Width(150));
        if (GUILayout.Button("Set All Time score"))
        {
            PR_Facebook.prGamer.SetScore(allTimeScore, int.Parse(allTimeScoreData), null );
        }
        GUILayout.EndHorizontal();

        if (GUILayout.Button("Get Global Rank"))
        {
            // The global rank is read from the all-time table, and the reply goes to
            // CallbackGlobalRank.
            PR_Facebook.prGamer.GetGlobalRank(allTimeScore, CallbackGlobalRank); 
        }

        if (GUILayout.Button("Get Facebook Weekly Rank"))
        {
            // The weekly friends rank is sent only once the installed-friends list is loaded, with
            // the IDs from GetFriendsIDList; otherwise only a hint is printed.
            if (PR_Facebook.fbInstalledFriendsList != null)
            {
                PR_Facebook.prGamer.GetFacebookRank(weeklyScore, PR_Facebook.GetFriendsIDList(), CallbackFacebookRank);
            }
            else
            {
                print("Friend list not loaded.. Refresh the gamer profile");
            }
        }

        if (GUILayout.Button("Compare daily score"))
        {
            // Fixed sample user IDs are copied into an ArrayList, the collection type
            // CompareFriendsScore is given.
            string[] strIDList = { "655231", "655233", "655234", "655241", };
            ArrayList userIDList = new ArrayList();

            foreach (string strUserID in strIDList)
            {
                userIDList.Add(strUserID);    
            }
            PR_Facebook.CompareFriendsScore(dailyScore, userIDList);
        }

        if (GUILayout.Button("Compare weekly score"))
        {
            string[] strIDList = { "655231", "655233", "655234", "655241", };
            ArrayList userIDList = new ArrayList();

            foreach (string strUserID in strIDList)
            {
                userIDList.Add(strUserID);
            }
            PR_Facebook.CompareFriendsScore(weeklyScore, userIDList);
        }

        if (GUILayout.Button("Logout"))
        {
            NorlaNo.PlayRivals.LogoutFacebook();
        }

        if (GUILayout.Button("Go Back to Main Menu"))
        {
            Application.LoadLevel("PR_Menu_Main");    
        }
        GUILayout.EndArea();


        // Right column: the two ranks, the shared log and the challenge timing.
        GUILayout.BeginArea(new Rect(320, 10, 600, 500));

        GUILayout.BeginHorizontal();
        GUILayout.Label("Global Ranking : " + globalRanking);
        GUILayout.Label("Facebook Weekly Ranking : " + facebookRanking);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        if (GUILayout.Button("Clear", GUILayout.Width(150)))
        {
            // Results is the same static text shown by the other test screens, so clearing it here
            // empties their log too.
            PR_Config.Results = string.Empty;
        }

        if (GUILayout.Button("Get Installed Friends list", GUILayout.Width(150)))
        {
            PR_FBFriend friend = new PR_FBFriend();
            friend.GetInstalledFriendsList(null);
        }


        if (GUILayout.Button("Test Brag"))
        {
            NorlaNo.PlayRivals.BragMessage("me", "Test", "Title Test", "Message description test", "http://game-portal.example", pictureURL, "Hello Message", null);
        }

        if (GUILayout.Button("Share screenshot"))
        {
            PR_Utility.instance.ShareScreenshotOnWall("me", "This is a screenshot test", null);
        }
        GUILayout.EndHorizontal(); 

        GUILayout.TextArea(PR_Config.Results, GUILayout.Width(500), GUILayout.Height(400));

        // calculate the time remaining + remaining daysxs.
        GUILayout.BeginHorizontal();
        GUILayout.Label("Time to challenge Ending : ");
        // Placeholder text, shown until PR_Facebook.prChallenge is set.
        string strTimeRemaining = "6 days 5 hours and 2 seconds";

        if (PR_Facebook.prChallenge != null)
        {
            // A challenge lasts seven days from StartedAt. For example, a challenge started 2 days
            // 3 hours ago gives ts = 4 days 21 hours and the label "4days ... 21:0:0". The fields
            // are not zero-padded, and once the end has passed every part is negative.
            DateTime endTime = PR_Facebook.prChallenge.StartedAt.AddDays(7); 
            DateTime currentTime = DateTime.UtcNow;

            TimeSpan ts = endTime - currentTime;

            strTimeRemaining = string.Format("{0}days ... {1}:{2}:{3}", ts.Days, ts.Hours, ts.Minutes, ts.Seconds); 
        }
        GUILayout.Label(strTimeRemaining);
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal();
        GUILayout.Label("Challenge Weeks : ");
        string strChallengeWeeks = "0";
        if (PR_Facebook.prChallenge != null)
        {
            // Week number for the current moment; stays "0" while no challenge is loaded.
            strChallengeWeeks = PR_Facebook.prChallenge.GetChallengeWeeks(DateTime.Now).ToString();
        }
        GUILayout.Label(strChallengeWeeks);
        GUILayout.EndHorizontal();

        GUILayout.EndArea();
    }


    /// <summary>
    /// Callback for GetGlobalRank. On success it decodes the JSON body as a Hashtable, stores its
    /// "rank" and appends that rank to the log. On error it changes nothing. The returned int is
    /// always 0.
    /// </summary>
    private int CallbackGlobalRank(WWW www)
    {
        if (www.error == null)
        {
            Hashtable ht = MiniJSON.jsonDecode(www.text) as Hashtable;
            globalRanking = PR_Utility.ParseDouble(ht, "rank");

            PR_Config.Results += "\nGlobal Ranking : " + globalRanking;

            Debug.Log(www.text);
        }
        return 0;
    }

    /// <summary>
    /// Same pattern as CallbackGlobalRank, but it fills facebookRanking from the GetFacebookRank
    /// reply.
    /// </summary>
    private int CallbackFacebookRank(WWW www)
    {
        if (www.error == null)
        {
            Hashtable ht = MiniJSON.jsonDecode(www.text) as Hashtable;
            facebookRanking = PR_Utility.ParseDouble(ht, "rank");

            PR_Config.Results += "\nFacebook Ranking : " + facebookRanking;

            Debug.Log(www.text);
        }
        return 0;
    }

    /// <summary>
    /// Hook from PR_Object, called with the friends' scores; it needs PR_Facebook.prChallenge to be
    /// set. Any score last updated in an earlier challenge week than now is zeroed before sorting,
    /// so it ranks as no score. For example, with the current week at 3, a score updated in week 2
    /// becomes 0. The list is then ordered by SortByScoreHelper and published.
    /// </summary>
    protected override void fbSortedScoreEvent(ArrayList scoreList)
    {
        Debug.Log("Sorted score list retrieved");
        int currentChallengeWeeks = PR_Facebook.prChallenge.GetChallengeWeeks(DateTime.Now);

        sortedScoreList.Clear();

        PR_Config.Results += "\nFriend's score list";
        foreach (PR_FBScore score in scoreList)
        {
            // here if the score updated case is for different week.. then discard the score
            int updatedChallengeWeeks = PR_Facebook.prChallenge.GetChallengeWeeks(score.UpdatedAt);
            if ( currentChallengeWeeks > updatedChallengeWeeks)
            {
                score.ScoreData = 0;
            }

            sortedScoreList.Add(score);
        }


        sortedScoreList.Sort(new SortByScoreHelper());

        if (PR_Facebook.sortedChallengeScores == null)
        {
            PR_Facebook.sortedChallengeScores = new ArrayList();
        }

        // The static field now refers to this component's own list rather than a copy, so the next
        // event's Clear also empties PR_Facebook.sortedChallengeScores.
        PR_Facebook.sortedChallengeScores = sortedScoreList;

        PR_Config.Results += "\nSorting the weekly scores.";
        foreach (PR_FBScore score in sortedScoreList)
        {
            string strData = score.GamerName + " : " + score.ScoreData;
            PR_Config.Results += "\n" + strData;
        }
    }
}
