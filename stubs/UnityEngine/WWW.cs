// Stands in for UnityEngine.WWW: real HTTP GET to loopback hosts only; any other host errors at once and sends nothing.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		Task<HttpResponseMessage> task;
		string err, body;

		public WWW(string url)
		{
			Uri uri;
			if (Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Host == "127.0.0.1" || uri.Host == "localhost"))
				task = client.GetAsync(uri);
			else
				err = "Could not resolve host: " + (uri == null ? url : uri.Host);
		}

		// The request completes before anyone reads it, so scripts run the same every time.
		void Finish()
		{
			if (task == null) return;
			try {
				HttpResponseMessage r = task.Result;
				body = r.Content.ReadAsStringAsync().Result;
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			} catch (Exception e) {
				err = e.GetBaseException().Message;
			}
			task = null;
		}

		public bool isDone { get { Finish(); return true; } }
		public string error { get { Finish(); return err; } }
		public string text { get { Finish(); return body ?? ""; } }
		public Texture2D texture { get { Finish(); return new Texture2D { name = "www" }; } }
		public void Dispose() { }
	}
}
