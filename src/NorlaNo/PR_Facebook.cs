using System;
using System.Collections;
using UnityEngine;

namespace NorlaNo
{
	/// <summary>
	/// The signed-in Facebook user: profile, picture, gamer, installed friends and the weekly challenge,
	/// and the friends' score comparison.
	/// </summary>
	public static class PR_Facebook
	{
		public static PR_FBProfile fbProfile;
		public static Texture2D profilePicture;
		public static PR_Gamer prGamer;
		public static PR_Challenge prChallenge;
		public static ArrayList fbInstalledFriendsList;
		public static ArrayList sortedChallengeScores { get; set; }
		
		/// <summary>
		/// Raised when LoadProfile has loaded everything, with the user's name.
		/// </summary>
		public static event Action<string> fbProfileSucceedEvent;
		/// <summary>
		/// Raised with the friends' scores of CompareFriendsScore, best first.
		/// </summary>
		public static event Action<ArrayList> fbSortedScoreEvent;
		
		// Last replies for the profile and the gamer, as PlayRivals.SaveGamerInfo keeps them.
		internal static string profileText;
		internal static string gamerText;
		
		#region Friends
		public static ArrayList GetFriendsIDList()
		{
			ArrayList ids = new ArrayList();
			if (fbInstalledFriendsList != null)
			{
				foreach (Hashtable friend in fbInstalledFriendsList)
					ids.Add(PR_Utility.ParseString(friend, "id"));
			}
			return ids;
		}
		
		/// <summary>
		/// Loads the scores under scoreDesc of the given users and the gamer; the result comes with fbSortedScoreEvent.
		/// </summary>
		public static void CompareFriendsScore(string scoreDesc, ArrayList userIDs)
		{
			ArrayList ids = new ArrayList(userIDs);
			if (!ids.Contains(prGamer.FacebookID))
				ids.Add(prGamer.FacebookID);
			
			prGamer.FriendsScoreList(ids, scoreDesc, ids.Count, 1, CallbackCompareScores);
		}
		
		/// <summary>
		/// The Facebook picture of a user, large or small.
		/// </summary>
		public static void DownloadFriendPicture(string facebookID, bool bLarge, Func<WWW, int> callbackFunction)
		{
			Hashtable data = new Hashtable();
			data.Add("type", bLarge ? "large" : "square");
			
			PR_Connector.Instance.HttpGetWithUrl("https://graph.facebook.com/" + facebookID + "/picture", data, callbackFunction);
		}
		#endregion
		
		#region Profile
		/// <summary>
		/// With a valid session: loads the profile, the picture, the gamer (created on its first visit), the installed
		/// friends and the weekly challenge (started if none runs), then raises fbProfileSucceedEvent.
		/// </summary>
		internal static void LoadProfile()
		{
			Hashtable data = new Hashtable();
			data.Add("access_token", PR_Config.FBAccessToken);
			
			PR_Connector.Instance.HttpGetWithUrl("https://graph.facebook.com/me", data, CallbackProfile);
		}
		
		static int CallbackProfile(WWW www)
		{
			if (www.error != null)
				return 0;
			
			profileText = www.text;
			fbProfile = new PR_FBProfile();
			fbProfile.SetData((Hashtable)MiniJSON.jsonDecode(www.text));
			
			DownloadFriendPicture(fbProfile.id, true, CallbackProfilePicture);
			return 0;
		}
		
		static int CallbackProfilePicture(WWW www)
		{
			if (www.error == null)
				profilePicture = www.texture;
			
			prGamer = new PR_Gamer(fbProfile.name, fbProfile.email, fbProfile.id);
			prGamer.LoadGamer(CallbackLoadGamer);
			return 0;
		}
		
		static int CallbackLoadGamer(WWW www)
		{
			if (www.error != null)
				prGamer.CreateGamer(CallbackCreateGamer);
			else
				GamerLoaded(www);
			return 0;
		}
		
		static int CallbackCreateGamer(WWW www)
		{
			if (www.error == null)
				GamerLoaded(www);
			return 0;
		}
		
		static void GamerLoaded(WWW www)
		{
			gamerText = www.text;
			prGamer.SetData((Hashtable)MiniJSON.jsonDecode(www.text));
			
			PR_FBFriend friend = new PR_FBFriend();
			friend.GetInstalledFriendsList(CallbackInstalledFriends);
		}
		
		static int CallbackInstalledFriends(WWW www)
		{
			PR_Challenge challenge = new PR_Challenge(PR_Config.WeeklyChallenge);
			challenge.GetChallengeInfo(CallbackChallenge);
			return 0;
		}
		
		static int CallbackChallenge(WWW www)
		{
			if (www.error != null)
			{
				PR_Challenge challenge = new PR_Challenge(PR_Config.WeeklyChallenge);
				challenge.StartChallenge(DateTime.Today, CallbackStartChallenge);
				return 0;
			}
			
			ChallengeLoaded(www);
			return 0;
		}
		
		static int CallbackStartChallenge(WWW www)
		{
			if (www.error == null)
				ChallengeLoaded(www);
			return 0;
		}
		
		static void ChallengeLoaded(WWW www)
		{
			prChallenge = new PR_Challenge();
			prChallenge.SetData((Hashtable)MiniJSON.jsonDecode(www.text));
			
			if (fbProfileSucceedEvent != null)
				fbProfileSucceedEvent(fbProfile.name);
		}
		#endregion
		
		static int CallbackCompareScores(WWW www)
		{
			if (www.error != null)
				return 0;
			
			ArrayList scores = new ArrayList();
			foreach (Hashtable data in (ArrayList)MiniJSON.jsonDecode(www.text))
			{
				PR_FBScore score = new PR_FBScore();
				score.SetData(data);
				scores.Add(score);
			}
			scores.Sort(new SortByScoreHelper());
			sortedChallengeScores = scores;
			
			if (fbSortedScoreEvent != null)
				fbSortedScoreEvent(scores);
			return 0;
		}
	}
}
