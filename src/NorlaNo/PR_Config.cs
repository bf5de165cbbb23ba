using UnityEngine;

namespace NorlaNo
{
	/// <summary>
	/// Static settings for the challenge service. Everything is read through getters, except
	/// FBAccessToken, which can be set at runtime.
	/// </summary>
	public static class PR_Config
	{
		private static string appTitle = "CandyPop";
		
		// GCM Config
		private static string androidGCMID = "YOUR_GCM_SENDER_ID";
		private static string androidGCM_API_Key = "YOUR_GCM_API_KEY";
		private static string device_token_android = "this_is_a_device_token_for_android";
		private static string androidPublicKey = "YOUR_ANDROID_PUBLIC_KEY";
		
		// Turn on/off the push notification
		public static bool EnablePush = true;
		
		// Challenge Names
		public static string weeklyChallenge = "weekly_challenge";
		
		//Facebook Config 
		private static string fb_AppID = "YOUR_FACEBOOK_APP_ID";
		private static string fb_AppSecret = "YOUR_FACEBOOK_APP_SECRET";
		private static string fb_AccessToken = "YOUR_FACEBOOK_ACCESS_TOKEN";
		
		// Game Access Tokens
		private static string scheme = "http://";
		/// <summary>
		/// StartChallenge refuses to send while the game id is 0.
		/// </summary>
		private static int game_id = 20;
		private static string app_key = "YOUR_APP_KEY";
		private static string app_secret = "YOUR_APP_SECRET";
		private static string app_master_key = "YOUR_APP_MASTER_KEY";
		
		private static string host = "api.challenges.example";
		private static string port = "80";
		
		// FB Permissions for iOS
		public static string iOSPermissions = "publish_stream, offline_access, email";
		// FB Permissions for Android
		public static string[] androidPermissions = { "publish_stream", "offline_access", "email" };
		
		// This should be false, as test mode.
		// If this is false, results of the api results will be written to Config.Results
		public static bool bReleaseVersion = false;
		// This holds the result of the not-validated response from networking.
		public static string Results = string.Empty;
		
		//-- Getters and Setters
		public static string AppTitle { get { return appTitle; } }
		
		public static string AndroidGCMID { get { return androidGCMID; } }
		public static string DeviceTokenAndroid { get { return device_token_android; } }
		public static string AndroidPublicKey { get { return androidPublicKey; } }
		
		/// <summary>
		/// Returns the public field, so reassigning weeklyChallenge changes this value too.
		/// </summary>
		public static string WeeklyChallenge { get { return weeklyChallenge; } }
		
		//-- FB Access Tokens
		public static string FBAppID { get { return fb_AppID; } }
		public static string FBAppSecret { get { return fb_AppSecret; } }
		/// <summary>
		/// The only writable setting, so a token obtained at runtime can replace the configured
		/// one.
		/// </summary>
		public static string FBAccessToken { get { return fb_AccessToken; } set { fb_AccessToken = value; } }
		
		public static int GameID { get { return game_id; } }
		/// <summary>
		/// StartChallenge also refuses to send while the app key is empty.
		/// </summary>
		public static string AppKey { get { return app_key; } }
		public static string AppSecret { get { return app_secret; } }
		public static string AppMasterKey { get { return app_master_key; } }
		
		public static string Scheme { get { return scheme; } }
		public static string Host { get { return host; } }
		public static string Port { get { return port; } }
	} // Config
}
