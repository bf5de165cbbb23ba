// Stand-in for the game backend (NorlaNo.PR_Config's host): gamers, scores and score arrays, ranks, prefs, custom objects, challenges, the game, push, Open Graph story objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;

public partial class StandInServer
{
	const string GameId = "20";

	Dictionary<string, object> game;
	readonly List<Dictionary<string, object>> gamers = new List<Dictionary<string, object>>();
	readonly List<Dictionary<string, object>> scores = new List<Dictionary<string, object>>();
	readonly List<Dictionary<string, object>> scoreArrays = new List<Dictionary<string, object>>();
	readonly List<Dictionary<string, object>> prefs = new List<Dictionary<string, object>>();
	readonly List<Dictionary<string, object>> objects = new List<Dictionary<string, object>>();
	readonly List<Dictionary<string, object>> challenges = new List<Dictionary<string, object>>();
	readonly List<Dictionary<string, object>> devices = new List<Dictionary<string, object>>();
	readonly List<Dictionary<string, object>> pushes = new List<Dictionary<string, object>>();
	int backendIds;

	/// <summary>The game, and the second test account as a gamer who has played the first levels.</summary>
	void SeedBackend()
	{
		game = Row();
		game["id"] = int.Parse(GameId);
		game["name"] = "CandyPop";
		game["app_key"] = "YOUR_APP_KEY";

		Dictionary<string, object> friend = NewGamer("Test Friend", "test.friend@example.com", "100002");
		Upsert(scoreArrays, friend, "score_desc", "level_scores", "score_data", "2400,4100,3900");
		Upsert(scores, friend, "score_desc", "weekly_score", "score_data", 2500.0);
	}

	Dictionary<string, object> Row()
	{
		string now = Now();
		return new Dictionary<string, object> { { "id", ++backendIds }, { "created_at", now }, { "updated_at", now } };
	}

	Dictionary<string, object> NewGamer(string name, string email, string facebookId)
	{
		Dictionary<string, object> gamer = Row();
		gamer["resource_key"] = Guid.NewGuid().ToString("N");
		gamer["gamer_name"] = name;
		gamer["email"] = email;
		gamer["facebook_id"] = facebookId;
		gamers.Add(gamer);
		return gamer;
	}

	Dictionary<string, object> Gamer(string facebookId)
	{
		return gamers.FirstOrDefault(g => (string)g["facebook_id"] == facebookId);
	}

	/// <summary>Sets the one record a gamer keeps under a description.</summary>
	Dictionary<string, object> Upsert(List<Dictionary<string, object>> table, Dictionary<string, object> gamer, string descKey, string desc, string dataKey, object data)
	{
		Dictionary<string, object> row = table.FirstOrDefault(r => (string)r["facebook_id"] == (string)gamer["facebook_id"] && (string)r[descKey] == desc);
		if (row == null)
		{
			row = Row();
			row["facebook_id"] = gamer["facebook_id"];
			row[descKey] = desc;
			table.Add(row);
		}
		row[dataKey] = data;
		row["updated_at"] = Now();
		if (table == scores)
			row["expired_at"] = Expiry(desc);
		return row;
	}

	/// <summary>Daily scores run out at the next UTC midnight, weekly ones at the next Monday, others never.</summary>
	static string Expiry(string desc)
	{
		DateTime today = DateTime.UtcNow.Date;
		if (desc.Contains("daily"))
			return Date(today.AddDays(1));
		if (desc.Contains("weekly"))
			return Date(today.AddDays(7 - ((int)today.DayOfWeek + 6) % 7));
		return Date(DateTime.MaxValue.Date);
	}

	/// <summary>A stored score or array as sent: with the gamer's current name, and a 1-based rank when it is given.</summary>
	Dictionary<string, object> Out(Dictionary<string, object> row, int rank = 0)
	{
		Dictionary<string, object> copy = new Dictionary<string, object>(row);
		Dictionary<string, object> gamer = Gamer((string)row["facebook_id"]);
		copy["gamer_name"] = gamer == null ? string.Empty : gamer["gamer_name"];
		if (rank > 0)
			copy["rank"] = rank;
		return copy;
	}

	List<Dictionary<string, object>> Ranked(string desc, ICollection<string> ids)
	{
		return scores.Where(s => (string)s["score_desc"] == desc && (ids == null || ids.Contains((string)s["facebook_id"])))
			.OrderByDescending(s => (double)s["score_data"]).ToList();
	}

	static List<string> Ids(Req req, bool withSelf)
	{
		List<string> ids = req.Arg("friend_ids").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
		if (withSelf && !ids.Contains(req.Arg("facebook_id")))
			ids.Add(req.Arg("facebook_id"));
		return ids;
	}

	static List<object> Page(IEnumerable<object> rows, Req req)
	{
		int limit = Math.Max(1, req.Int("limit", 10));
		int page = Math.Max(1, req.Int("page", 1));
		return rows.Skip((page - 1) * limit).Take(limit).ToList();
	}

	Reply Rank(Req req, List<Dictionary<string, object>> ranked)
	{
		int index = ranked.FindIndex(s => (string)s["facebook_id"] == req.Arg("facebook_id"));
		if (index < 0)
			return Error(404, "no " + req.Arg("score_desc") + " score for this gamer");
		Dictionary<string, object> reply = Out(ranked[index], index + 1);
		reply["total"] = ranked.Count;
		return Json(reply);
	}

	/// <summary>The neighbourhood: up to limit ranked scores around the gamer's own.</summary>
	Reply RankList(Req req, List<Dictionary<string, object>> ranked)
	{
		int index = ranked.FindIndex(s => (string)s["facebook_id"] == req.Arg("facebook_id"));
		if (index < 0)
			return Error(404, "no " + req.Arg("score_desc") + " score for this gamer");
		int limit = Math.Max(1, req.Int("limit", 10));
		int first = Math.Max(0, Math.Min(index - limit / 2, ranked.Count - limit));
		return Json(ranked.Skip(first).Take(limit).Select((s, i) => Out(s, first + i + 1)).ToList());
	}

	Reply Backend(Req req)
	{
		string path = req.Path;
		if (path == "fb_story")
			return Story(req);
		if (path.StartsWith("game/"))
			return Game(req);
		if (path == "challenge" || path.StartsWith("challenge/"))
			return Challenge(req);
		if (path.StartsWith("push/"))
			return Push(req);
		if (path == "gamer/count")
			return Json(new Dictionary<string, object> { { "count", gamers.Count } });
		if (path == "gamer/create_gamer")
		{
			if (req.Arg("facebook_id") == string.Empty)
				return Error(400, "facebook_id is required");
			if (Gamer(req.Arg("facebook_id")) != null)
				return Error(409, "a gamer with this facebook_id exists");
			return Json(NewGamer(req.Arg("gamer_name"), req.Arg("email"), req.Arg("facebook_id")));
		}
		if (path == "gamer/delete_gamer" || path == "gamer/reset_gamer")
		{
			Dictionary<string, object> keyed = gamers.FirstOrDefault(g => (string)g["resource_key"] == req.Arg("resource_key"));
			if (keyed == null)
				return Error(404, "no gamer with this resource_key");
			foreach (List<Dictionary<string, object>> table in new[] { scores, scoreArrays, prefs, objects })
				table.RemoveAll(r => (string)r["facebook_id"] == (string)keyed["facebook_id"]);
			if (path == "gamer/reset_gamer")
				return Json(keyed);
			gamers.Remove(keyed);
			return Json(new Dictionary<string, object> { { "deleted", true }, { "id", keyed["id"] } });
		}
		if (!(path.StartsWith("gamer/") || path.StartsWith("score/") || path.StartsWith("prefs/") || path.StartsWith("object/")))
			return null;

		if (path == "score/global_scores_list")
			return Json(Page(Ranked(req.Arg("score_desc"), null).Select((s, i) => (object)Out(s, i + 1)), req));
		if (path == "score/friends_scores_list")
			return Json(Page(Ranked(req.Arg("score_desc"), Ids(req, false)).Select((s, i) => (object)Out(s, i + 1)), req));
		if (path == "score/friends_scores_array_list")
		{
			List<string> ids = Ids(req, false);
			return Json(Page(scoreArrays.Where(a => (string)a["score_desc"] == req.Arg("score_desc") && ids.Contains((string)a["facebook_id"])).Select(a => (object)Out(a)), req));
		}

		// The rest works on one gamer, found by facebook_id.
		Dictionary<string, object> gamer = Gamer(req.Arg("facebook_id"));
		if (gamer == null)
			return Error(404, "no gamer with this facebook_id");

		switch (path)
		{
		case "gamer/load_gamer":
			return Json(gamer);
		case "score/set_score":
			double score;
			if (!double.TryParse(req.Arg("score_data"), NumberStyles.Float, CultureInfo.InvariantCulture, out score))
				return Error(400, "score_data must be a number");
			return Json(Out(Upsert(scores, gamer, "score_desc", req.Arg("score_desc"), "score_data", score)));
		case "score/set_scores_array":
			return Json(Out(Upsert(scoreArrays, gamer, "score_desc", req.Arg("score_desc"), "score_data", req.Arg("score_data"))));
		case "score/scores_list":
			return Json(scores.Where(s => (string)s["facebook_id"] == (string)gamer["facebook_id"]).Select(s => Out(s)).ToList());
		case "score/global_rank":
			return Rank(req, Ranked(req.Arg("score_desc"), null));
		case "score/facebook_rank":
			return Rank(req, Ranked(req.Arg("score_desc"), Ids(req, true)));
		case "score/global_rank_list":
			return RankList(req, Ranked(req.Arg("score_desc"), null));
		case "score/facebook_rank_list":
			return RankList(req, Ranked(req.Arg("score_desc"), Ids(req, true)));
		case "prefs/set_prefs":
			return Json(Upsert(prefs, gamer, "prefs_desc", req.Arg("prefs_desc"), "prefs_data", req.Arg("prefs_data")));
		case "object/set_object":
			return Json(Upsert(objects, gamer, "object_desc", req.Arg("object_desc"), "object_data", req.Arg("object_data")));
		case "prefs/get_prefs":
			return One(prefs, gamer, "prefs_desc", req.Arg("prefs_desc"));
		case "object/get_object":
			return One(objects, gamer, "object_desc", req.Arg("object_desc"));
		case "prefs/prefs_list":
			return Json(prefs.Where(p => (string)p["facebook_id"] == (string)gamer["facebook_id"]).ToList());
		case "object/objects_list":
			return Json(objects.Where(o => (string)o["facebook_id"] == (string)gamer["facebook_id"]).ToList());
		}
		return Error(404, "no such path");
	}

	Reply One(List<Dictionary<string, object>> table, Dictionary<string, object> gamer, string descKey, string desc)
	{
		Dictionary<string, object> row = table.FirstOrDefault(r => (string)r["facebook_id"] == (string)gamer["facebook_id"] && (string)r[descKey] == desc);
		return row == null ? Error(404, "nothing stored under " + desc) : Json(row);
	}

	Reply Game(Req req)
	{
		bool known = game != null && req.Arg("game_id") == GameId;
		switch (req.Path)
		{
		case "game/is_game_exist":
			return Json(new Dictionary<string, object> { { "exist", known } });
		case "game/load_game":
			return known ? Json(game) : Error(404, "no such game");
		case "game/reset_game":
			if (!known)
				return Error(404, "no such game");
			foreach (List<Dictionary<string, object>> table in new[] { gamers, scores, scoreArrays, prefs, objects, challenges, devices, pushes })
				table.Clear();
			game["updated_at"] = Now();
			return Json(game);
		}
		return Error(404, "no such path");
	}

	/// <summary>started_at comes as the client's DateTime.ToString(); it is kept as a plain date and time.</summary>
	Reply Challenge(Req req)
	{
		string desc = req.Arg("challenge_desc");
		Dictionary<string, object> challenge = challenges.FirstOrDefault(c => (string)c["challenge_desc"] == desc);
		switch (req.Path)
		{
		case "challenge/is_challenge_exist":
			return Json(new Dictionary<string, object> { { "exist", challenge != null } });
		case "challenge":
			return challenge == null ? Error(404, "no challenge " + desc) : Json(challenge);
		case "challenge/start_challenge":
			DateTime started;
			if (!DateTime.TryParse(req.Arg("started_at"), CultureInfo.CurrentCulture, DateTimeStyles.None, out started)
				&& !DateTime.TryParse(req.Arg("started_at"), CultureInfo.InvariantCulture, DateTimeStyles.None, out started))
				return Error(400, "started_at is not a date");
			if (challenge == null)
			{
				challenge = Row();
				challenge["resource_key"] = Guid.NewGuid().ToString("N");
				challenge["challenge_desc"] = desc;
				challenges.Add(challenge);
			}
			challenge["started_at"] = started.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
			challenge["updated_at"] = Now();
			return Json(challenge);
		case "challenge/delete_challenge":
			Dictionary<string, object> keyed = challenges.FirstOrDefault(c => (string)c["resource_key"] == req.Arg("resource_key"));
			if (keyed == null)
				return Error(404, "no challenge with this resource_key");
			challenges.Remove(keyed);
			return Json(new Dictionary<string, object> { { "deleted", true }, { "id", keyed["id"] } });
		}
		return Error(404, "no such path");
	}

	/// <summary>Devices are registered by token with the gamer's facebook_id; a push counts the recipient's devices.</summary>
	Reply Push(Req req)
	{
		string token = req.Arg("device_token");
		switch (req.Path)
		{
		case "push/register_device":
			devices.RemoveAll(d => (string)d["device_token"] == token);
			Dictionary<string, object> device = Row();
			device["device_token"] = token;
			device["facebook_id"] = req.Arg("facebook_id");
			device["platform"] = req.Arg("platform");
			devices.Add(device);
			return Json(device);
		case "push/unregister_device":
			return Json(new Dictionary<string, object> { { "deleted", devices.RemoveAll(d => (string)d["device_token"] == token) > 0 } });
		case "push/send_push":
			Dictionary<string, object> push = Row();
			push["sender_id"] = req.Arg("sender_id");
			push["recipient_id"] = req.Arg("recipient_id");
			push["message"] = req.Arg("message");
			push["devices"] = devices.Count(d => (string)d["facebook_id"] == req.Arg("recipient_id"));
			pushes.Add(push);
			return Json(push);
		}
		return Error(404, "no such path");
	}

	/// <summary>The Open Graph object page a story points at, made from its query.</summary>
	static Reply Story(Req req)
	{
		string html = "<html><head><meta property=\"fb:app_id\" content=\"" + WebUtility.HtmlEncode(req.Arg("fb_app_id")) + "\" />"
			+ "<meta property=\"og:type\" content=\"" + WebUtility.HtmlEncode(req.Arg("type")) + "\" />"
			+ "<meta property=\"og:title\" content=\"" + WebUtility.HtmlEncode(req.Arg("title")) + "\" />"
			+ "<meta property=\"og:image\" content=\"" + WebUtility.HtmlEncode(req.Arg("image")) + "\" />"
			+ "</head><body>" + WebUtility.HtmlEncode(req.Arg("title")) + "</body></html>";
		return Text(html, "text/html");
	}
}
