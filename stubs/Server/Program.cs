// Stands in for the game's server: a plain HTTP loop on 127.0.0.1 that answers the JSON requests of
// ServerActions (login, saves, static saves, score posts, leaderboards, awards, purchases) from what it
// has stored, and serves Versions.json, Offers.xml and News.json from its files folder (the game fetches
// them after the login's "URL" reply).
// Usage: Server [port] [data folder] [files folder]; or GAME_SERVER_PORT, GAME_SERVER_DATA,
// GAME_SERVER_FILES. Defaults: 8080, "data" beside the program, "files" in the data folder.
// What it stores (users with their save, static data, name, last day and awards; the best score of
// each user on each map in each week) is kept in <data folder>/server.json, so a restart keeps it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;

static class Server
{
	const long NoMap = 255;

	const string GamePath = "/game/";

	static JsonObject store;

	static string storePath;

	static string filesPath;

	static void Main(string[] args)
	{
		string port = Setting(args, 0, "GAME_SERVER_PORT", "8080");
		string data = Setting(args, 1, "GAME_SERVER_DATA", Path.Combine(AppContext.BaseDirectory, "data"));
		filesPath = Setting(args, 2, "GAME_SERVER_FILES", Path.Combine(data, "files"));
		Directory.CreateDirectory(data);
		storePath = Path.Combine(data, "server.json");
		store = File.Exists(storePath) ? JsonNode.Parse(File.ReadAllText(storePath)).AsObject()
			: new JsonObject { ["users"] = new JsonObject(), ["scores"] = new JsonArray() };
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/ (data: " + data + ", files: " + filesPath + ")");
		while (true)
		{
			HttpListenerContext context = listener.GetContext();
			try
			{
				Handle(context);
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				context.Response.StatusCode = 500;
			}
			context.Response.Close();
		}
	}

	static string Setting(string[] args, int index, string variable, string fallback)
	{
		return args.Length > index ? args[index] : Environment.GetEnvironmentVariable(variable) ?? fallback;
	}

	// A GET is a file of the files folder; a POST is one JSON request, answered with JSON lines.
	static void Handle(HttpListenerContext context)
	{
		byte[] reply;
		if (context.Request.HttpMethod == "GET")
		{
			string file = Path.Combine(filesPath, Path.GetFileName(context.Request.Url.AbsolutePath));
			if (!File.Exists(file))
			{
				context.Response.StatusCode = 404;
				return;
			}
			reply = File.ReadAllBytes(file);
		}
		else
		{
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			reply = Encoding.UTF8.GetBytes(string.Join("\n", Answer(JsonNode.Parse(body).AsObject(), context.Request.Url).Select(line => line.ToJsonString())));
		}
		context.Response.OutputStream.Write(reply, 0, reply.Length);
	}

	static List<JsonObject> Answer(JsonObject query, Uri url)
	{
		string cmd = Text(query, "cmd");
		string uid = Text(query, "uid");
		Console.WriteLine((cmd == string.Empty ? "save" : cmd) + " " + uid);
		JsonObject user = uid == string.Empty ? null : User(uid);
		int place;
		switch (cmd)
		{
		case "login":
			// The game's first address answers with the one to use ("URL"), where the game logs in
			// again and fetches its files; the two logins differ only in the address they are sent to.
			if (url.AbsolutePath != GamePath)
			{
				return new List<JsonObject> { new JsonObject { ["result"] = "URL", ["URL"] = new Uri(url, GamePath).ToString() } };
			}
			return Login(user, query);
		case "":
			// The blocks of saves: the user's save is the last one sent.
			foreach (JsonNode item in query["data"] as JsonArray ?? new JsonArray())
			{
				if (Text(item, "binData") != string.Empty)
				{
					user["binData"] = Text(item, "binData");
				}
				user["queryId"] = Math.Max(Number(user, "queryId"), Number(item, "globalQueryId"));
			}
			return Stored();
		case "saveStatic":
			user["sd"] = Text(query, "staticData");
			return Stored();
		case "checkAwards":
			JsonObject awards = new JsonObject { ["result"] = "AWARDS", ["awards"] = TakeAwards(user) };
			Save();
			return new List<JsonObject> { awards };
		case "registerPurchase":
			return new List<JsonObject> { new JsonObject { ["result"] = "PURCHASERESULT", ["purchaseResult"] = false } };
		case "postScores":
			return Post(user, uid, query);
		case "getGlobalTopsByMap":
			JsonArray top = Board(Number(query, "mapId"), uid, (int)Number(query, "count"), out place);
			return new List<JsonObject> { new JsonObject { ["result"] = "GTOPSBM", ["resultData"] = top, ["lb2"] = new JsonArray(), ["bots"] = new JsonArray(), ["place"] = place } };
		case "getGlobalScores":
			JsonArray lb = Board(NoMap, uid, (int)Number(query, "count"), out place);
			JsonObject data = new JsonObject { ["lb"] = lb, ["lb2"] = new JsonArray(), ["bots"] = new JsonArray(), ["place"] = place, ["lang"] = Text(query, "lang") };
			return new List<JsonObject> { new JsonObject { ["result"] = "FLAGLB", ["data"] = data } };
		case "getFriendScores":
			// The friends' board is the week's: their best scores of this week, and its end.
			long week = WeekEnd();
			HashSet<string> friends = new HashSet<string>((query["friends"] as JsonArray ?? new JsonArray()).Select(f => f.ToString())) { Text(query, "fb") };
			JsonArray flb = Board(Number(query, "mapId"), Text(query, "fb"), (int)Number(query, "count"), out place, s => Text(s, "fb") != string.Empty && friends.Contains(Text(s, "fb")) && Number(s, "endingTime") == week, "fb");
			return new List<JsonObject> { new JsonObject { ["result"] = "FLAGFLB", ["resultData"] = flb, ["lb2"] = new JsonArray(), ["bots"] = new JsonArray(), ["endingTime"] = week } };
		default:
			return new List<JsonObject> { new JsonObject { ["result"] = "ERROR", ["data"] = query.DeepClone() } };
		}
	}

	// A user seen for the first time is NEWUSER; one with no save yet gets INIT (the game then sends
	// its save); one with a save gets it back with its static data (USERLOADED).
	static List<JsonObject> Login(JsonObject user, JsonObject query)
	{
		List<JsonObject> lines = new List<JsonObject>();
		if (Text(user, "day") == string.Empty)
		{
			lines.Add(new JsonObject { ["result"] = "NEWUSER" });
		}
		if (Text(query, "fb") != string.Empty)
		{
			user["fb"] = Text(query, "fb");
		}
		string today = DateTime.UtcNow.ToString("yyyy-MM-dd");
		bool yesterday = Text(user, "day") == DateTime.UtcNow.AddDays(-1).ToString("yyyy-MM-dd");
		user["day"] = today;
		JsonObject data = new JsonObject { ["ts"] = today, ["name"] = Text(user, "name"), ["currentQueryId"] = Number(user, "queryId") };
		if (Text(user, "binData") == string.Empty)
		{
			lines.Add(new JsonObject { ["result"] = "INIT", ["data"] = data, ["awards"] = TakeAwards(user) });
		}
		else
		{
			data["yest"] = yesterday;
			data["sd"] = Text(user, "sd");
			data["staticData"] = new JsonObject();
			JsonArray resultData = new JsonArray(new JsonObject { ["binData"] = Text(user, "binData") });
			lines.Add(new JsonObject { ["result"] = "USERLOADED", ["data"] = data, ["resultData"] = resultData, ["awards"] = TakeAwards(user) });
		}
		Save();
		return lines;
	}

	// Keeps the best score of the user on the map in the week (by the week's end), with the player's
	// figures sent beside it.
	static List<JsonObject> Post(JsonObject user, string uid, JsonObject query)
	{
		JsonObject entry = (query["data"] as JsonObject ?? new JsonObject()).DeepClone().AsObject();
		entry["uid"] = uid;
		entry["mapId"] = Number(query, "mapId");
		entry["fb"] = Text(user, "fb");
		entry["endingTime"] = WeekEnd();
		if (Text(entry, "name") != string.Empty)
		{
			user["name"] = Text(entry, "name");
		}
		JsonArray scores = store["scores"].AsArray();
		JsonNode old = scores.FirstOrDefault(s => Text(s, "uid") == uid && Number(s, "mapId") == Number(entry, "mapId") && Number(s, "endingTime") == Number(entry, "endingTime"));
		if (old == null || Number(old, "points") < Number(entry, "points"))
		{
			scores.Remove(old);
			scores.Add(entry);
		}
		return Stored();
	}

	// Each user's best score on a map (or of all maps), best first, the first count of them
	// (count -1: all), and the place (from 1; 0 when absent) of the player named by who.
	static JsonArray Board(long mapId, string who, int count, out int place, Func<JsonNode, bool> filter = null, string whoKey = "uid")
	{
		IEnumerable<JsonNode> scores = store["scores"].AsArray().Where(s => (filter == null || filter(s)) && (mapId == NoMap || Number(s, "mapId") == mapId));
		List<JsonNode> sorted = scores.GroupBy(s => Text(s, "uid")).Select(g => g.OrderByDescending(s => Number(s, "points")).First())
			.OrderByDescending(s => Number(s, "points")).ToList();
		place = sorted.FindIndex(s => Text(s, whoKey) == who) + 1;
		return new JsonArray(sorted.Take(count < 0 ? sorted.Count : count).Select(s => s.DeepClone()).ToArray());
	}

	// The end of the current week (Monday 00:00 UTC), in seconds since 1970.
	static long WeekEnd()
	{
		DateTime today = DateTime.UtcNow.Date;
		return new DateTimeOffset(today.AddDays(7 - ((int)today.DayOfWeek + 6) % 7)).ToUnixTimeSeconds();
	}

	static JsonObject User(string uid)
	{
		JsonObject users = store["users"].AsObject();
		if (!users.ContainsKey(uid))
		{
			users[uid] = new JsonObject { ["awards"] = new JsonArray() };
		}
		return users[uid].AsObject();
	}

	// Awards put in the user's record (awardType, value, windowType) are handed out once.
	static JsonArray TakeAwards(JsonObject user)
	{
		JsonArray awards = user["awards"] as JsonArray ?? new JsonArray();
		user["awards"] = new JsonArray();
		return awards;
	}

	static List<JsonObject> Stored()
	{
		Save();
		return new List<JsonObject> { new JsonObject { ["result"] = "userUpdated" } };
	}

	static void Save()
	{
		File.WriteAllText(storePath + ".tmp", store.ToJsonString());
		File.Move(storePath + ".tmp", storePath, true);
	}

	static string Text(JsonNode node, string key)
	{
		JsonNode value = (node as JsonObject)?[key];
		return value == null ? string.Empty : value.ToString();
	}

	static long Number(JsonNode node, string key)
	{
		double number;
		return double.TryParse(Text(node, key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number) ? (long)number : 0;
	}
}
