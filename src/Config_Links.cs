/// <summary>
/// Links the game opens or shares.
/// </summary>
public static class Config_Links
{
	public static string fanPageURL = "http://fanpage.example/CandyPop";
	// 300 by 300
	public static string pictureLink = "http://images.example/albums/game/GameLogo.png";
	public static string pictureLink_Heart = "http://images.example/albums/game/Heart.png";
	public static string pictureLink_Level = "http://images.example/albums/game/Level.png";
	// The maker's page in the store
	public static string AppStoreLink_QuataNex = "market://search?q=pub:QuataNex";
	
	/// <summary>
	/// The game's page in the store of this platform.
	/// </summary>
	public static string GetStoreLink()
	{
#if UNITY_IPHONE
		return "http://appstore.example/app/candypop";
#elif UNITY_ANDROID
		return "market://details?id=com.example.candypop";
#else
		return "http://candypop.example";
#endif
	}
}
