// Stand-in for Unity's WWW and WWWForm (engine not rebuilt): real HTTP through HttpClient (GET, or a
// url-encoded POST with a form) and plain file paths. Hosts listed in the WWW_HOST_MAP setting
// ("host=127.0.0.1:PORT,...") are sent to that address instead. The frame loop waits for a request to
// finish before the next frame, so runs repeat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public WWWForm() { }
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task task;
		byte[] data;
		string errorText;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			string path = FilePath(url);
			if (path != null)
			{
				try { data = File.ReadAllBytes(path); }
				catch (Exception e) { errorText = "Couldn't open file " + path + ": " + e.Message; data = new byte[0]; }
				task = Task.CompletedTask;
				return;
			}
			task = Fetch(MapHost(url), form);
			StubEngine.pendingWww.Add(this);
		}

		static string FilePath(string url)
		{
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) return url.Substring(7);
			return url.Contains("://") ? null : url;
		}

		static string MapHost(string url)
		{
			string map = Environment.GetEnvironmentVariable("WWW_HOST_MAP");
			Uri uri;
			if (string.IsNullOrEmpty(map) || !Uri.TryCreate(url, UriKind.Absolute, out uri)) return url;
			foreach (string entry in map.Split(','))
			{
				string[] kv = entry.Split('=');
				if (kv.Length == 2 && kv[0].Trim().Equals(uri.Host, StringComparison.OrdinalIgnoreCase))
					return "http://" + kv[1].Trim() + uri.PathAndQuery;
			}
			return url;
		}

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage r = form == null ? await client.GetAsync(url).ConfigureAwait(false)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
				data = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!r.IsSuccessStatusCode) errorText = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception e)
			{
				data = new byte[0];
				errorText = e is TaskCanceledException ? "Request timeout" : e.Message;
			}
		}

		internal void WaitDone() { try { task.Wait(TimeSpan.FromSeconds(35)); } catch (Exception) { } }

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { WaitDone(); return errorText; } }
		public byte[] bytes { get { WaitDone(); return data ?? new byte[0]; } }
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		/// A blank placeholder texture (nothing is drawn) holding the downloaded bytes.
		public Texture2D texture { get { Texture2D t = new Texture2D(); t.data = bytes; return t; } }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }

		public void Dispose() { }
	}
}
