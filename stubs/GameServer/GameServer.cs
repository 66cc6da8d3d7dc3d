// The game's server stand-in: a small HTTP server on 127.0.0.1 that answers web_Main's commands
// (GET ?cmd=<WEB_CMD code>&uid&token&fbId&fbName&gold&...; JSON replies, {"error":text} on failure),
// keeping users, waiting messages, challenges and pay records in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameServer
{
	public class User { public string uid, token, fbId = "", fbName = ""; public int gold, pvpPoint; }
	public class Message { public string to, sender, data, pvp; public int type; public long time; }
	public class Challenge { public string pvpId, from, to, data; public int? scoreFrom, scoreTo; public long time; }
	public class PayRecord { public string uid, goldId; public long time; }

	// The command codes web_Main sends (Constants.WEB_CMD_*, WEB_MSG_CMD_START_CHALLENGE).
	const int LOCAL_LOGIN = 3, FB_LOGIN = 5, READ_MESSAGE_LIST = 17, WRITE_MESSAGE = 19, MY_OWN_GOLD = 21,
		PVP_RANK_LIST = 25, PVP_MY_POINT = 27, WRITE_PVP_RESULT = 29, READ_PVP_RESULT = 31, RADEON_CODE = 33,
		PAY_RECORD = 35, MSG_START_CHALLENGE = 10;

	public readonly Dictionary<string, User> users = new Dictionary<string, User>();
	public readonly Dictionary<string, User> usersByFbId = new Dictionary<string, User>();
	public readonly List<Message> messages = new List<Message>();
	public readonly List<Challenge> challenges = new List<Challenge>();
	public readonly List<PayRecord> payRecords = new List<PayRecord>();
	public string adUrl = "";
	public readonly int port;
	private HttpListener listener;

	/// <summary>Port 0 picks a free loopback port.</summary>
	public GameServer(int port = 0)
	{
		if (port == 0) {
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		this.port = port;
	}

	public string Url { get { return "http://127.0.0.1:" + port + "/"; } }

	public GameServer Start()
	{
		listener = new HttpListener();
		listener.Prefixes.Add(Url);
		listener.Start();
		new Thread(Loop) { IsBackground = true }.Start();
		return this;
	}

	public void Stop() { listener.Close(); }

	private void Loop()
	{
		while (true) {
			HttpListenerContext ctx;
			try { ctx = listener.GetContext(); } catch (Exception) { return; }
			string reply;
			lock (this) {
				try { reply = JsonSerializer.Serialize(Handle(ctx.Request.QueryString)); }
				catch (Exception e) { reply = JsonSerializer.Serialize(Error(e.Message)); }
			}
			byte[] body = Encoding.UTF8.GetBytes(reply);
			ctx.Response.ContentType = "application/json; charset=utf-8";
			ctx.Response.OutputStream.Write(body, 0, body.Length);
			ctx.Response.Close();
		}
	}

	private static object Error(string text) { return new { error = text }; }

	private static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

	private static string TimeStr(long time) { return DateTimeOffset.FromUnixTimeSeconds(time).ToLocalTime().ToString("yyyy/MM/dd HH:mm"); }

	private string NameOf(string fbId) { User u; return usersByFbId.TryGetValue(fbId, out u) ? u.fbName : fbId; }

	/// <summary>Answers one command (the query of a request); callers hold the lock.</summary>
	public object Handle(NameValueCollection q)
	{
		int cmd = int.Parse(q["cmd"] ?? "0");
		User u = null;
		if (q["uid"] != null && users.TryGetValue(q["uid"], out u) && u.token != q["token"]) u = null;
		if (cmd == LOCAL_LOGIN || cmd == FB_LOGIN) return Login(cmd, u, q);
		if (u == null) return Error("not logged in");
		if (q["gold"] != null) u.gold = int.Parse(q["gold"]);
		long now = Now();
		switch (cmd) {
		case READ_MESSAGE_LIST:
			List<Message> mine = messages.FindAll(m => u.fbId != "" && m.to == u.fbId);
			messages.RemoveAll(mine.Contains);
			return new { data = mine.Select(m => new { m.sender, m.type, m.data, m.pvp, m.time, timeStr = TimeStr(m.time) }) };
		case WRITE_MESSAGE:
			if (u.fbId == "") return Error("not linked to Facebook");
			int type = int.Parse(q["type"]);
			string pvp = "";
			if (type == MSG_START_CHALLENGE) {
				pvp = "pvp" + (challenges.Count + 1);
				challenges.Add(new Challenge { pvpId = pvp, from = u.fbId, to = q["to"], data = q["data"], time = now });
			}
			foreach (string to in (q["to"] ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
				messages.Add(new Message { to = to, sender = u.fbId, type = type, data = q["data"] ?? "", pvp = pvp, time = now });
			return new { pvpId = pvp };
		case MY_OWN_GOLD:
			return new { u.gold };
		case PVP_RANK_LIST:
			return new { data = users.Values.Where(r => r.fbId != "").OrderByDescending(r => r.pvpPoint).Take(10)
				.Select((r, i) => new { rank = i + 1, point = r.pvpPoint, name = r.fbName, r.fbId }) };
		case PVP_MY_POINT:
			return new { point = u.pvpPoint };
		case WRITE_PVP_RESULT:
			Challenge c = challenges.Find(x => x.pvpId == q["pvpId"]);
			if (c == null) return Error("no such challenge");
			bool finished = c.scoreFrom != null && c.scoreTo != null;
			int score = int.Parse(q["score"]);
			if (u.fbId == c.from) c.scoreFrom = score;
			else if (u.fbId == c.to) c.scoreTo = score;
			else return Error("not in this challenge");
			if (!finished && c.scoreFrom != null && c.scoreTo != null) {
				// a win gives 3 points, a draw 1 each
				int res = Result(c, c.from);
				if (res != 2) usersByFbId[c.from].pvpPoint += res == 1 ? 3 : 1;
				if (res != 1) usersByFbId[c.to].pvpPoint += res == 2 ? 3 : 1;
			}
			return new { };
		case READ_PVP_RESULT:
			return new { data = challenges.Where(x => x.scoreFrom != null && x.scoreTo != null && u.fbId != "" && (x.from == u.fbId || x.to == u.fbId))
				.Select(x => { string other = x.from == u.fbId ? x.to : x.from;
					return new { result = Result(x, u.fbId), time = TimeStr(x.time), name = NameOf(other), fbId = other, x.pvpId }; }) };
		case RADEON_CODE:
			return Error("invalid code");
		case PAY_RECORD:
			payRecords.Add(new PayRecord { uid = u.uid, goldId = q["goldId"], time = now });
			return new { };
		}
		return Error("unknown command " + cmd);
	}

	/// <summary>0 draw, 1 win, 2 loss, for the player fbId.</summary>
	private static int Result(Challenge c, string fbId)
	{
		int mine = (fbId == c.from ? c.scoreFrom : c.scoreTo).Value, theirs = (fbId == c.from ? c.scoreTo : c.scoreFrom).Value;
		return mine == theirs ? 0 : mine > theirs ? 1 : 2;
	}

	/// <summary>Finds the player by fbId, else by uid and token, else makes a new one.</summary>
	private object Login(int cmd, User u, NameValueCollection q)
	{
		string fbId = q["fbId"] ?? "";
		if (cmd == FB_LOGIN && fbId == "") return Error("no Facebook id");
		User byFb;
		if (fbId != "" && usersByFbId.TryGetValue(fbId, out byFb)) u = byFb;
		if (u == null) {
			u = new User { uid = (users.Count + 1).ToString(), token = Guid.NewGuid().ToString("N") };
			users[u.uid] = u;
		}
		if (fbId != "" && u.fbId != fbId) {
			usersByFbId.Remove(u.fbId);
			u.fbId = fbId;
			usersByFbId[fbId] = u;
		}
		if (!string.IsNullOrEmpty(q["fbName"])) u.fbName = q["fbName"];
		if (q["gold"] != null) u.gold = int.Parse(q["gold"]);
		return new { u.uid, u.token, u.gold, u.pvpPoint, adUrl };
	}

	public static void Main(string[] args)
	{
		int i = Array.IndexOf(args, "--port");
		GameServer server = new GameServer(i >= 0 ? int.Parse(args[i + 1]) : 5081).Start();
		Console.WriteLine("GameServer listening on " + server.Url);
		Thread.Sleep(Timeout.Infinite);
	}
}
