// Stand-in for the Graph API calls the game makes: profile, friends, app requests, feed and story posts, photos, token exchange, pictures.
using System;
using System.Collections.Generic;
using System.Linq;

public partial class StandInServer
{
	class FBUser
	{
		public string Id;
		public string Name;
		public string Email;
		public List<string> Friends = new List<string>();
	}

	readonly Dictionary<string, FBUser> fbUsers = new Dictionary<string, FBUser>();
	readonly Dictionary<string, string> tokens = new Dictionary<string, string>();	// access token -> user id
	readonly List<Dictionary<string, object>> appRequests = new List<Dictionary<string, object>>();
	readonly List<Dictionary<string, object>> posts = new List<Dictionary<string, object>>();	// feed, photo and story posts
	int graphIds = 5000;

	/// <summary>
	/// The two test accounts, friends of each other, and the user the dialogs test screen addresses. The Facebook
	/// stand-in signs in with "test-token-" + the id.
	/// </summary>
	void SeedGraph()
	{
		AddUser("100001", "Test Player", "test.player@example.com");
		AddUser("100002", "Test Friend", "test.friend@example.com");
		AddUser("100000001", "Test Recipient", "test.recipient@example.com");
		fbUsers["100001"].Friends.Add("100002");
		fbUsers["100002"].Friends.Add("100001");
	}

	void AddUser(string id, string name, string email)
	{
		fbUsers[id] = new FBUser { Id = id, Name = name, Email = email };
		tokens["test-token-" + id] = id;
	}

	static Reply GraphError(string message)
	{
		// Every failure here is typed OAuthException with code 190. The real Graph API keeps code
		// 190 for token errors and gives other codes, such as 100, for unknown objects.
		Reply reply = Json(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "message", message }, { "type", "OAuthException" }, { "code", 190 } } } });
		reply.Status = 400;
		return reply;
	}

	static Dictionary<string, object> Ref(FBUser user)
	{
		return new Dictionary<string, object> { { "id", user.Id }, { "name", user.Name } };
	}

	Reply Graph(Req req)
	{
		string[] parts = req.Path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0)
			return Error(404, "no such path");

		// Here the picture comes back as the image itself and "me" is not resolved, so
		// "me/picture" fails as an unknown user. The real Graph API accepts "me" and answers with
		// a redirect to the image.
		if (parts.Length == 2 && parts[1] == "picture")
			return fbUsers.ContainsKey(parts[0]) ? Png(parts[0]) : GraphError("Unknown user " + parts[0]);

		if (parts[0] == "oauth" && parts.Length == 2 && parts[1] == "access_token")
			return ExchangeToken(req);

		string meId;
		if (!tokens.TryGetValue(req.Arg("access_token"), out meId))
			return GraphError("Invalid OAuth access token.");
		FBUser me = fbUsers[meId];

		string id = parts[0] == "me" ? me.Id : parts[0];
		if (parts.Length == 1)
		{
			if (req.Method == "DELETE" || req.Arg("method") == "delete")
				return DeleteRequest(me, id);
			FBUser user;
			if (!fbUsers.TryGetValue(id, out user))
				return GraphError("Unknown object " + id);
			// A fields argument is ignored and these four fields always come back, where the Graph
			// API returns just the fields it is asked for.
			return Json(new Dictionary<string, object> { { "id", user.Id }, { "name", user.Name }, { "first_name", user.Name.Split(' ')[0] }, { "email", user.Email } });
		}

		FBUser target;
		if (!fbUsers.TryGetValue(id, out target))
			return GraphError("Unknown user " + id);

		switch (parts[1])
		{
		case "friends":
			return Json(new Dictionary<string, object> { { "data", target.Friends.Select(f => new Dictionary<string, object> { { "id", f }, { "name", fbUsers[f].Name }, { "installed", Gamer(f) != null } }).ToList() } });
		case "apprequests":
			if (req.Method == "GET")
				return Json(new Dictionary<string, object> { { "data", appRequests.Where(r => ((Dictionary<string, object>)r["to"])["id"].ToString() == target.Id).ToList() } });
			Dictionary<string, object> request = new Dictionary<string, object>
			{
				{ "id", (++graphIds).ToString() }, { "application", new Dictionary<string, object> { { "id", "app" }, { "name", "Candy Pop" } } },
				{ "from", Ref(me) }, { "to", Ref(target) }, { "message", req.Arg("message") }, { "created_time", Now() }
			};
			appRequests.Add(request);
			return Json(new Dictionary<string, object> { { "request", request["id"] }, { "to", new[] { target.Id } } });
		case "feed":
		case "photos":
			return Post(me, target, parts[1], req);
		default:
			if (parts[1].Contains(":") && target == me)
				return Post(me, target, parts[1], req);
			// This error body is a bare string under "error", unlike the Graph API, whose errors
			// always carry an object with message, type and code.
			return Error(404, "no such path");
		}
	}

	/// <summary>A feed, photo or story post: every field sent is kept, tokens aside. A GET lists the posts of that kind on target.</summary>
	Reply Post(FBUser me, FBUser target, string kind, Req req)
	{
		if (req.Method == "GET")
			return Json(new Dictionary<string, object> { { "data", posts.Where(p => (string)p["kind"] == kind && ((string)p["id"]).StartsWith(target.Id + "_")).ToList() } });
		Dictionary<string, object> post = new Dictionary<string, object> { { "id", target.Id + "_" + (++graphIds) }, { "kind", kind }, { "from", Ref(me) }, { "created_time", Now() } };
		foreach (KeyValuePair<string, string> arg in req.Args)
		{
			if (arg.Key != "access_token")
				post[arg.Key] = arg.Value;
		}
		posts.Add(post);
		return Json(new Dictionary<string, object> { { "id", post["id"] } });
	}

	/// <summary>The recipient or the sender may delete an app request.</summary>
	Reply DeleteRequest(FBUser me, string id)
	{
		Dictionary<string, object> request = appRequests.FirstOrDefault(r => r["id"].ToString() == id);
		if (request == null)
			return GraphError("Unknown request " + id);
		if (((Dictionary<string, object>)request["to"])["id"].ToString() != me.Id && ((Dictionary<string, object>)request["from"])["id"].ToString() != me.Id)
			return GraphError("Not allowed to delete request " + id);
		appRequests.Remove(request);
		return Text("true");
	}

	/// <summary>fb_exchange_token: a new long-lived token for the same user.</summary>
	Reply ExchangeToken(Req req)
	{
		string userId;
		if (req.Arg("grant_type") != "fb_exchange_token" || !tokens.TryGetValue(req.Arg("fb_exchange_token"), out userId))
			return GraphError("Invalid exchange token.");
		string token = "long-token-" + Guid.NewGuid().ToString("N");
		tokens[token] = userId;
		return Text("access_token=" + token + "&expires=5184000");
	}
}
