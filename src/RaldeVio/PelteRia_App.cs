using System.Collections;

namespace RaldeVio
{
	public class PelteRia_App : PelteRia_Resource 
	{
		private string short_description = string.Empty;
		private string icon_url = string.Empty;
		private string small_banner_url = string.Empty;
		private string large_banner_url = string.Empty;
		private string website_url = string.Empty;
		private string appstore_url = string.Empty;
		private string playstore_url = string.Empty;
		private string marketplace_url = string.Empty;
		private string windows_store_url = string.Empty;
		private string blackberrymarket_url = string.Empty;
		
		public PelteRia_App()
		{
			
		}
		
		// Getters & Setters
		public string ShortDescription { get { return short_description; } set { short_description = value; } }
		public string IconURL { get { return icon_url; } set { icon_url = value; } }
		public string SmallBannerURL { get { return small_banner_url; } set { small_banner_url = value; } }
		public string LargeBannerURL { get { return large_banner_url; } set { large_banner_url = value; } }
		
		public string WebsiteURL { get { return website_url; } set { website_url = value; } }
		public string AppStoreURL { get { return appstore_url; } set { appstore_url = value; } }
		public string PlayStoreURL { get { return playstore_url; } set { playstore_url = value; } }
		public string MarketplaceURL { get { return marketplace_url; } set { marketplace_url = value; } }
		public string WindowsStoreURL { get { return windows_store_url; } set { windows_store_url = value; } }
		public string BlackberryMarketURL { get { return blackberrymarket_url; } set { blackberrymarket_url = value; } }
		
		public string StoreURL 
		{
			get
			{
#if UNITY_IPHONE
				return appstore_url;
#elif UNITY_ANDROID
				return playstore_url;
#else
				return string.Empty;
#endif
			}
		}
		
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name='data'>
		/// Data.
		/// </param>
		public void SetData(Hashtable data)
		{
			this.Name = PelteRia_Utility.ParseString(data, "name"); 
			this.ShortDescription = PelteRia_Utility.ParseString(data, "short_description"); 
			this.Description = PelteRia_Utility.ParseString(data, "description"); 
			this.IconURL = PelteRia_Utility.ParseString(data, "icon_url"); 
			this.SmallBannerURL = PelteRia_Utility.ParseString(data, "small_banner_url"); 
			this.LargeBannerURL = PelteRia_Utility.ParseString(data, "large_banner_url"); 
			
			this.WebsiteURL = PelteRia_Utility.ParseString(data, "website_url"); 
			this.AppStoreURL = PelteRia_Utility.ParseString(data, "appstore_url"); 
			this.PlayStoreURL = PelteRia_Utility.ParseString(data, "playstore_url"); 
			this.MarketplaceURL = PelteRia_Utility.ParseString(data, "marketplace_url"); 
			this.WindowsStoreURL = PelteRia_Utility.ParseString(data, "windows_store_url"); 
			this.BlackberryMarketURL = PelteRia_Utility.ParseString(data, "blackberrymarket_url"); 
		}
	}
}
