// Stand-in for the game server that NetGateway (TorretiaNetManager.post) talks to, and for the
// Facebook Graph v1.0 paths PluginManager calls over WWW (both servers are outside the tree).
// An HTTP server on 127.0.0.1: POST /_server_/index.php takes the form fields h and d, checks
// h = md5(APP_VERSION + json + hash key), undoes d with the game's own AESCipher, runs the command
// "c" on the account of the auth key "k", and answers md5 + AESCipher(reply json) with
// "r" (1 = done, the client's error codes otherwise) and "ts" (server clock, seconds since 1970).
// join opens an account and gives its auth key; an unknown key is answered -8002.
// Given a state file, the server loads its state from it at start and saves it after each request:
// plain JSON, where a person may write players, mails, notices, coupons and Facebook users and friends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace GameServer
{
	public partial class GameServerStub
	{
		// The client's own placeholder values (NetGateway.cs:15-18 TorretiaNetManager constants,
		// private there), repeated here so both ends compute the same hash and cipher.
		public const string NET_HASHKEY = "YOUR_HASH_KEY";
		public const string APP_VERSION = "KOR20130714";
		public const string NET_CRYPTKEY = "YOUR_CRYPT_KEY";
		public const string NET_CRYPTIV = "YOUR_CRYPT_IV";

		// Result codes the client knows (NetGateway.cs:240-273).
		public const int R_OK = 1;
		public const int R_DATA_MISMATCH = -7000;	// short balance, item not owned, unknown mail/notice/coupon
		public const int R_NOT_PROCEEDED = -8000;	// unknown command
		public const int R_HASH_MISMATCH = -8001;	// the request's hash did not match
		public const int R_AUTH_KEY = -8002;		// no account has this auth key

		private HttpListener listener;
		private readonly object sync = new object();
		private readonly AESCipher aes = new AESCipher(NET_CRYPTKEY, NET_CRYPTIV);
		private readonly Random random = new Random();
		private string stateFile;

		public int Port { get; private set; }
		public string Address { get { return "127.0.0.1:" + Port; } }

		/// <summary>Key the server hashes with (both ways). A test may set another to see the client
		/// reject the reply (-9001).</summary>
		public string HashKey = NET_HASHKEY;

		/// <summary>Starts the server on 127.0.0.1:port; port 0 takes a free one. With a state file, the
		/// state saved there is loaded, and saved again after each request.</summary>
		public static GameServerStub Start(int port = 0, string stateFile = null)
		{
			var stub = new GameServerStub { stateFile = stateFile };
			stub.Load();
			if (port == 0) {
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			stub.Port = port;
			stub.listener = new HttpListener();
			stub.listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			stub.listener.Start();
			Task.Run(stub.Serve);
			return stub;
		}

		public void Stop()
		{
			listener.Close();
		}

		/// <summary>Points this process's settings at a server on 127.0.0.1:port: HSP_GS_ADDRESS (the HSP
		/// "GS" address) and the graph.facebook.com entry of WWW_HOST_MAP (other entries kept).</summary>
		public static void SetEnvironment(int port)
		{
			string address = "127.0.0.1:" + port;
			Environment.SetEnvironmentVariable("HSP_GS_ADDRESS", address);
			var entries = new List<string>();
			string map = Environment.GetEnvironmentVariable("WWW_HOST_MAP") ?? "";
			foreach (string entry in map.Split(',', StringSplitOptions.RemoveEmptyEntries)) {
				if (!entry.Trim().StartsWith(FACEBOOK_HOST + "=")) {
					entries.Add(entry.Trim());
				}
			}
			entries.Add(FACEBOOK_HOST + "=" + address);
			Environment.SetEnvironmentVariable("WWW_HOST_MAP", string.Join(",", entries));
		}

		private async Task Serve()
		{
			while (listener.IsListening) {
				HttpListenerContext context;
				try {
					context = await listener.GetContextAsync();
				} catch (Exception) {
					return;	// stopped
				}
				try {
					Handle(context);
					Save();
				} catch (Exception e) {
					Console.Error.WriteLine("GameServerStub: " + e);
					context.Response.StatusCode = 500;
				}
				try {
					context.Response.Close();
				} catch (Exception) {
				}
			}
		}

		private void Handle(HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath;
			string body;
			using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) {
				body = reader.ReadToEnd();
			}
			if (path == "/_server_/index.php" && context.Request.HttpMethod == "POST") {
				var form = ParseQuery(body);
				string reply;
				lock (sync) {
					reply = GameRequest(form.GetValueOrDefault("h"), form.GetValueOrDefault("d"));
				}
				Write(context, 200, "text/plain", Encoding.UTF8.GetBytes(reply));
				return;
			}
			if (path.StartsWith("/v1.0/")) {
				var query = ParseQuery(context.Request.Url.Query.TrimStart('?'));
				if (context.Request.HttpMethod == "POST") {
					foreach (var pair in ParseQuery(body)) {
						query[pair.Key] = pair.Value;
					}
				}
				lock (sync) {
					GraphRequest(context, path.Substring("/v1.0/".Length), query);
				}
				return;
			}
			Write(context, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
		}

		private static void Write(HttpListenerContext context, int status, string type, byte[] bytes)
		{
			context.Response.StatusCode = status;
			context.Response.ContentType = type;
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		}

		private static Dictionary<string, string> ParseQuery(string text)
		{
			var result = new Dictionary<string, string>();
			foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? "" : pair.Substring(eq + 1);
				result[WebUtility.UrlDecode(key)] = WebUtility.UrlDecode(value);
			}
			return result;
		}

		// ---- state file ----

		// Plain JSON a person can edit: a part left out (or an empty file) is what a new server has.
		private static readonly JsonSerializerOptions STATE_JSON = new JsonSerializerOptions {
			IncludeFields = true, WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };

		private class State
		{
			public Dictionary<string, GamePlayer> Players = new Dictionary<string, GamePlayer>();	// auth key -> player
			public Dictionary<string, List<GameMail>> Mailboxes = new Dictionary<string, List<GameMail>>();	// sns_uid -> mails
			public List<GameNotice> Notices = new List<GameNotice>();
			public Dictionary<string, GameCoupon> Coupons = new Dictionary<string, GameCoupon>();
			public int NextMailSeq = 1, NextRequestId = 1;
			public Dictionary<string, string> FacebookTokens = new Dictionary<string, string>();	// access token -> user id
			public Dictionary<string, FacebookUser> FacebookUsers = new Dictionary<string, FacebookUser>();	// id -> user
			public List<FacebookAppRequest> AppRequests = new List<FacebookAppRequest>();
			public long NextFacebookId = 100000000000001;
		}

		private void Load()
		{
			if (stateFile == null || !File.Exists(stateFile) || File.ReadAllText(stateFile).Trim() == "") {
				return;
			}
			var state = JsonSerializer.Deserialize<State>(File.ReadAllText(stateFile), STATE_JSON);
			players = state.Players;
			mailboxes = state.Mailboxes;
			notices = state.Notices;
			coupons = state.Coupons;
			facebookTokens = state.FacebookTokens;
			facebookUsers = state.FacebookUsers;
			appRequests = state.AppRequests;
			nextFacebookId = state.NextFacebookId;
			nextRequestId = state.NextRequestId;
			// Keys name what a person may leave out inside; new mails follow the ones written.
			foreach (var pair in players) pair.Value.AuthKey = pair.Key;
			foreach (var pair in coupons) pair.Value.Number = pair.Key;
			foreach (var pair in facebookUsers) pair.Value.Id = pair.Key;
			nextMailSeq = Math.Max(state.NextMailSeq, mailboxes.Values.SelectMany(x => x).Select(x => x.Seq + 1).DefaultIfEmpty(1).Max());
		}

		private void Save()
		{
			if (stateFile == null) {
				return;
			}
			lock (sync) {
				var state = new State { Players = players, Mailboxes = mailboxes, Notices = notices, Coupons = coupons,
					NextMailSeq = nextMailSeq, FacebookTokens = facebookTokens, FacebookUsers = facebookUsers,
					AppRequests = appRequests, NextFacebookId = nextFacebookId, NextRequestId = nextRequestId };
				File.WriteAllText(stateFile, JsonSerializer.Serialize(state, STATE_JSON));
			}
		}

		// ---- game server framing ----

		private string Md5(string text)
		{
			byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
			return Convert.ToHexString(hash).ToLowerInvariant();
		}

		private string GameRequest(string hash, string data)
		{
			string json = null;
			try {
				json = aes.Decrypt(data ?? "");
			} catch (Exception) {
			}
			if (json == null || hash != Md5(APP_VERSION + json + HashKey)) {
				return Reply(R_HASH_MISMATCH, null);
			}
			var param = new Dictionary<string, string>();
			foreach (var prop in JsonDocument.Parse(json).RootElement.EnumerateObject()) {
				param[prop.Name] = prop.Value.ValueKind == JsonValueKind.String ? prop.Value.GetString() : prop.Value.ToString();
			}
			var reply = new JsonObject();
			int r = RunCommand(param.GetValueOrDefault("c") ?? "", param, reply);
			return Reply(r, reply);
		}

		private string Reply(int r, JsonObject fields)
		{
			var json = new JsonObject();
			json["r"] = r;
			json["ts"] = Now();
			if (r == R_OK && fields != null) {
				foreach (var pair in fields) {
					json[pair.Key] = pair.Value == null ? null : pair.Value.DeepClone();
				}
			}
			string text = json.ToJsonString();
			return Md5(APP_VERSION + text + HashKey) + aes.Encrypt(text);
		}

		private static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}
	}
}
