// Stand-in for the "more games" campaign server (RaldeVio.PelteRia_Config's host): a campaign's apps, its show and click counts, app icons.
using System.Collections.Generic;

public partial class StandInServer
{
	const string CampaignKey = "YOUR_CAMPAIGN_KEY";
	const string CampaignId = "1";

	readonly List<Dictionary<string, object>> apps = new List<Dictionary<string, object>>();
	int showedCount;
	int clickedCount;

	void SeedCampaign()
	{
		AddApp("Jelly Jump", "Bounce the jelly to the top.");
		AddApp("Block Tower", "Stack the blocks as high as you can.");
		AddApp("Word Hunt", "Find the hidden words against the clock.");
	}

	void AddApp(string name, string description)
	{
		string id = (apps.Count + 1).ToString();
		string slug = name.ToLowerInvariant().Replace(" ", string.Empty);
		apps.Add(new Dictionary<string, object>
		{
			{ "id", id }, { "name", name }, { "short_description", description }, { "description", description },
			{ "icon_url", "http://" + CampaignHost + "/icons/" + id + ".png" },
			{ "small_banner_url", "http://" + CampaignHost + "/icons/banner_small_" + id + ".png" },
			{ "large_banner_url", "http://" + CampaignHost + "/icons/banner_large_" + id + ".png" },
			{ "website_url", "http://" + slug + ".example" },
			{ "appstore_url", "http://appstore.example/app/" + slug },
			{ "playstore_url", "market://details?id=com.example." + slug },
			{ "marketplace_url", string.Empty }, { "windows_store_url", string.Empty }, { "blackberrymarket_url", string.Empty }
		});
	}

	Reply Campaign(Req req)
	{
		if (req.Path.StartsWith("icons/") && req.Path.EndsWith(".png"))
			return Png(req.Path);

		switch (req.Path)
		{
		case "campaign/apps":
			return req.Arg("resource_key") == CampaignKey ? Json(apps) : Error(404, "no such campaign");
		case "analytics/increase_showed_count":
		case "analytics/increase_clicked_count":
			if (req.Arg("campaign_key") != CampaignKey || req.Arg("campaign_id") != CampaignId)
				return Error(404, "no such campaign");
			if (req.Path.EndsWith("showed_count"))
				showedCount++;
			else
				clickedCount++;
			return Json(new Dictionary<string, object> { { "campaign_id", CampaignId }, { "showed_count", showedCount }, { "clicked_count", clickedCount } });
		}
		return null;
	}
}
