// Stand-in for UnityFB, the Facebook sign-in plug-in: accounts come from a JSON file (FB.accountsFile);
// the session (the signed-in account and its authorization) is kept in fb_session.json in the save folder
// until FB.Logout, as a device keeps it between starts; every call answers a second of game time later,
// as the real SDK answers over the network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;

namespace UnityFB
{
	public enum FBLoginStatus { Unknown, NotLoggedIn, NotAuthorized, Authorized, Connected, Logout }

	public delegate void FBCallback(FBResponse response);

	public class FBResponse
	{
		public string error;
		public string result;
	}

	public static class FB
	{
		// The accounts file: [{"email","password","id","name","friends":[ids]}, ...].
		public static string accountsFile = Environment.GetEnvironmentVariable("FB_ACCOUNTS") ?? Path.Combine(AppContext.BaseDirectory, "fb_accounts.json");

		// Every feed post made, its query decoded (message, picture, link, name); tests read it.
		public static readonly List<Dictionary<string, string>> feedPosts = new List<Dictionary<string, string>>();

		class Account
		{
			public string email, password, id, name;
			public string[] friends;
		}

		class Session
		{
			public string id;
			public bool authorized;
		}

		static readonly JsonSerializerOptions Fields = new JsonSerializerOptions { IncludeFields = true };

		static string SessionFile { get { return Path.Combine(UnityEngine.Application.persistentDataPath, "fb_session.json"); } }

		static Session session
		{
			get { return File.Exists(SessionFile) ? JsonSerializer.Deserialize<Session>(File.ReadAllText(SessionFile), Fields) : null; }
			set {
				if (value == null) File.Delete(SessionFile);
				else File.WriteAllText(SessionFile, JsonSerializer.Serialize(value, Fields));
			}
		}

		static Account user { get { Session s = session; return s == null ? null : Accounts().FirstOrDefault(a => a.id == s.id); } }

		static List<Account> Accounts()
		{
			return JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(accountsFile), Fields);
		}

		static void Answer(FBCallback cb, string error, object result)
		{
			FBResponse response = new FBResponse { error = error, result = error == null ? JsonSerializer.Serialize(result) : null };
			UnityEngine.Engine.RunAfter(1f, () => cb(response));
		}

		public static void Connect(string appId, string permissions, FBCallback cb)
		{
			Answer(cb, string.IsNullOrEmpty(appId) ? "no app id" : null, new { });
		}

		// Nobody signed in: Unknown. Signed in but the app not yet authorized: Logout. Authorized: Connected.
		public static FBLoginStatus GetLoginStatus()
		{
			Session s = session;
			if (s == null) return FBLoginStatus.Unknown;
			return s.authorized ? FBLoginStatus.Connected : FBLoginStatus.Logout;
		}

		public static void Login(string account, string password, FBCallback cb)
		{
			if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password)) { Answer(cb, "empty account or password", null); return; }
			Account found = Accounts().FirstOrDefault(a => a.email == account);
			if (found == null) { Answer(cb, "unknown account", null); return; }
			if (found.password != password) { Answer(cb, "wrong password", null); return; }
			Session before = session;
			session = new Session { id = found.id, authorized = before != null && before.id == found.id && before.authorized };
			Answer(cb, null, new { id = found.id });
		}

		public static void Logout(FBCallback cb)
		{
			session = null;
			Answer(cb, null, new { });
		}

		public static void Authorize(FBCallback cb)
		{
			Session s = session;
			if (s == null) { Answer(cb, "not logged in", null); return; }
			s.authorized = true;
			session = s;
			Answer(cb, null, new { });
		}

		public static void API(string path, FBCallback cb)
		{
			Account user = FB.user;
			if (user == null) { Answer(cb, "not logged in", null); return; }
			if (path == "/me") { Answer(cb, null, new { id = user.id, name = user.name }); return; }
			if (path == "/me/friends")
			{
				List<Account> all = Accounts();
				var data = user.friends.Select(id => new { id = id, name = all.Where(a => a.id == id).Select(a => a.name).FirstOrDefault() ?? "" });
				Answer(cb, null, new { data = data });
				return;
			}
			if (path.StartsWith("/me/feed?"))
			{
				Dictionary<string, string> post = new Dictionary<string, string>();
				foreach (string pair in path.Substring(9).Split('&', StringSplitOptions.RemoveEmptyEntries))
				{
					string[] kv = pair.Split('=', 2);
					post[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
				}
				feedPosts.Add(post);
				Answer(cb, null, new { id = user.id + "_" + feedPosts.Count });
				return;
			}
			Answer(cb, "unknown path " + path, null);
		}
	}
}
