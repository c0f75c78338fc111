// Stand-in for the HSP native platform plugin (the device SDK and its servers, not rebuilt): the
// `hsp_*` functions the SDK's C# layer calls. A plain in-memory platform: the game's registration,
// the login state and member numbers, profiles, rankings and reported scores, mates, member data,
// coin balances and CGP promotion state live in static fields of this process. Every request is
// answered on a later frame: the reply string is built with HSPUnityPlugin's Add*Value in the order
// the reply handler reads it (callback key first, result code last) and sent with SendMessage to
// that handler on the plugin object, as the device plugin does through the engine. Payment and coin
// charging answer "cancelled by the user"; only a test's own call sets a purchase paid
// (stubPurchasePaid). The game server address ("GS") comes from the setting HSP_GS_ADDRESS.
// When the start names a state file (stubKeepState), what the platform keeps between requests (games,
// members, this device's accounts, rankings and scores, relations, deliveries, custom data, the cross
// promotion, the products) is loaded from it and saved to it with every reply, as plain JSON a person
// may edit; the login session is not kept. This device's Facebook account is one access token; its
// Facebook id is the one Facebook's Graph (WWW, graph.facebook.com) answers for that token.
// This part holds the state, the reply sending, the core (login, mapping, ...), the configuration
// and the game list; PlatformMembers.cs and PlatformServices.cs hold the rest.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

public partial class HSPUnityPluginController
{
	// Listener sets filled by HSPCore.Add*Listener; this platform calls them around login, logout,
	// account reset and mapping.
	public static HashSet<HSPCore.HSPAfterLoginListener> sReceiveAfterLoginListenerSet = new HashSet<HSPCore.HSPAfterLoginListener>();
	public static HashSet<HSPCore.HSPAfterLogoutListener> sReceiveAfterLogoutListenerSet = new HashSet<HSPCore.HSPAfterLogoutListener>();
	public static HashSet<HSPCore.HSPAfterResetAccountListener> sReceiveAfterResetAccountListenerSet = new HashSet<HSPCore.HSPAfterResetAccountListener>();
	public static HashSet<HSPCore.HSPAfterMappingToAccountListener> sReceiveAfterMappingToAccountListenerSet = new HashSet<HSPCore.HSPAfterMappingToAccountListener>();
	public static HashSet<HSPCore.HSPBeforeLoginListener> sReceiveBeforeLoginListenerSet = new HashSet<HSPCore.HSPBeforeLoginListener>();
	public static HashSet<HSPCore.HSPBeforeLogoutListener> sReceiveBeforeLogoutListenerSet = new HashSet<HSPCore.HSPBeforeLogoutListener>();
	public static HashSet<HSPCore.HSPBeforeResetAccountListener> sReceiveBeforeResetAccountListenerSet = new HashSet<HSPCore.HSPBeforeResetAccountListener>();
	public static HashSet<HSPCore.HSPBeforeMappingToAccountListener> sReceiveBeforeMappingToAccountListenerSet = new HashSet<HSPCore.HSPBeforeMappingToAccountListener>();

	/// <summary>Set only by a test: the next purchase or coin charge is paid (used up by it).</summary>
	public static bool stubPurchasePaid = false;

	// Result codes of this platform. 0 is success; the cancel and already-mapped codes are the ones
	// the game checks (GameManager.cs OnPurchase, PopupManager.cs FB_Mapping_CB).
	const int RESULT_SUCCESS = 0;
	const int RESULT_NOT_INITIALIZED = 4099;
	const int RESULT_CANCELED = 524296;
	const int RESULT_ALREADY_MAPPED = 1310829;
	const int RESULT_NOT_LOGGED_IN = 0x10001;
	const int RESULT_INVALID_PARAMETER = 0x10002;
	const int RESULT_NOT_FOUND = 0x10003;
	const int RESULT_NOT_ENOUGH_COIN = 0x10004;
	const int RESULT_NOT_GUEST = 0x10005;
	const int RESULT_IDP_FAILED = 0x10006;
	const int RESULT_MAPPED_ALREADY = 0x10007;

	class Member
	{
		public long memberNo;
		public string nickname;
		public bool nicknameChanged;
		public int gender;
		public int age;
		public string todayWords = string.Empty;
		public string lastLoginDate = string.Empty;
		public Dictionary<string, string> idpIds = new Dictionary<string, string>();	// idp name -> id
		public HashSet<int> playedGameNos = new HashSet<int>();
		public Dictionary<string, string> data = new Dictionary<string, string>();
		public long[] coinBalances = new long[4];
		public List<CoinHistory> chargeHistory = new List<CoinHistory>();
		public List<CoinHistory> useHistory = new List<CoinHistory>();
	}

	class CoinHistory
	{
		public string paySeq, pkgSeq, trType, pgId, cpId, itemId, memo, mgrId, title, payDate, location, currency;
		public long payAmt, coinBal;
		public long[] amounts = new long[4];
		public long[] balances = new long[4];
		public int rowCnt, totalCnt;
	}

	class GameInfo { public int gameNo; public string gameID, gameVersion; }

	// Platform state.
	static bool sInitialized;
	static GameInfo sGame;
	static string sPluginObjectName = "HSPUnityPlugin";
	static Dictionary<int, GameInfo> sGames = new Dictionary<int, GameInfo>();
	static Dictionary<long, Member> sMembers = new Dictionary<long, Member>();
	static long sNextMemberNo = 4100000001L;
	static long sDeviceMemberNo;			// member this device logs in as, 0 = none yet
	static HSPCore.HSPLoginType sDeviceLoginType;
	static long sDeviceGuestMemberNo;		// this device's guest member, 0 = none yet
	static string sDeviceFacebookToken;		// access token of this device's Facebook account, null = none yet
	static Member sMember;					// logged-in member, null when logged out
	static HSPCore.HSPLoginType sLoginType = HSPCore.HSPLoginType.UNKNOWN;
	static string sTicket = string.Empty;
	static string sAccessToken = string.Empty;
	static int sSerial;
	static bool sSuspended;

	/// <summary>
	/// For tests: the platform forgets its games, members and everything they did, and the device its
	/// accounts, as a fresh install on a fresh platform.
	/// </summary>
	public static void stubReset()
	{
		sInitialized = false;
		sGame = null;
		sGames.Clear();
		sMembers.Clear();
		sDeviceMemberNo = sDeviceGuestMemberNo = 0;
		sDeviceFacebookToken = null;
		SignOut();
		sSuspended = false;
		sFacebookLoggedIn = false;
		sObjects.Clear();
		sRankings.Clear();
		sScores.Clear();
		sRelations.Clear();
		sDeliveries.Clear();
		sCustomData.Clear();
		sPromotion = null;
		sPromotionRewards.Clear();
		sProducts.Clear();
		sPushEnabled = true;
		stubPurchasePaid = false;
		sStateFile = null;
	}

	#region State file
	static string sStateFile;
	// Plain JSON a person can edit: a part left out (or an empty file) is what a new platform has.
	static readonly JsonSerializerOptions sStateJson = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
		ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true, Converters = { new JsonStringEnumConverter() } };

	/// <summary>A member's best score in a ranking (game number and factor) with its extra data.</summary>
	class ScoreRow { public int gameNo, factor; public long memberNo; public double score; public string extraData = string.Empty; }

	class State
	{
		public Dictionary<int, GameInfo> games = new Dictionary<int, GameInfo>();
		public Dictionary<long, Member> members = new Dictionary<long, Member>();
		public long nextMemberNo = 4100000001L, deviceMemberNo, deviceGuestMemberNo;
		public HSPCore.HSPLoginType deviceLoginType;
		public string deviceFacebookToken;
		public int serial;
		public List<Ranking> rankings = new List<Ranking>();
		public List<ScoreRow> scores = new List<ScoreRow>();
		public List<Relation> relations = new List<Relation>();
		public List<DeliveryItem> deliveries = new List<DeliveryItem>();
		public Dictionary<string, long> customData = new Dictionary<string, long>();
		public PromotionInfo promotion;
		public List<long> promotionRewards = new List<long>();
		public List<ProductInfo> products = new List<ProductInfo>();
		public bool pushEnabled = true;
	}

	/// <summary>For the start: the platform keeps its state in this file, and takes up what it holds now.</summary>
	public static void stubKeepState(string file)
	{
		sStateFile = file;
		if (!File.Exists(file) || File.ReadAllText(file).Trim() == string.Empty) return;
		State s = JsonSerializer.Deserialize<State>(File.ReadAllText(file), sStateJson);
		sGames = s.games;
		sMembers = s.members;
		sDeviceMemberNo = s.deviceMemberNo;
		sDeviceGuestMemberNo = s.deviceGuestMemberNo;
		sDeviceLoginType = s.deviceLoginType;
		sDeviceFacebookToken = s.deviceFacebookToken;
		sSerial = s.serial;
		sRankings = s.rankings;
		sScores = new Dictionary<Ranking, Dictionary<long, ScoreEntry>>();
		foreach (ScoreRow row in s.scores) {
			Ranking r = RankingFor(row.gameNo, row.factor);
			if (!sScores.ContainsKey(r)) sScores[r] = new Dictionary<long, ScoreEntry>();
			sScores[r][row.memberNo] = new ScoreEntry { score = row.score, extraData = row.extraData ?? string.Empty };
		}
		sRelations = s.relations;
		sDeliveries = s.deliveries;
		sCustomData = s.customData;
		sPromotion = s.promotion;
		sPromotionRewards = s.promotionRewards;
		sProducts = s.products;
		sPushEnabled = s.pushEnabled;
		// Keys name what a person may leave out inside; new members follow the ones written.
		sNextMemberNo = s.nextMemberNo;
		foreach (KeyValuePair<long, Member> pair in sMembers) {
			pair.Value.memberNo = pair.Key;
			sNextMemberNo = Math.Max(sNextMemberNo, pair.Key + 1);
		}
		foreach (KeyValuePair<int, GameInfo> pair in sGames) pair.Value.gameNo = pair.Key;
	}

	static void SaveState()
	{
		if (sStateFile == null) return;
		State s = new State { games = sGames, members = sMembers, nextMemberNo = sNextMemberNo, deviceMemberNo = sDeviceMemberNo,
			deviceGuestMemberNo = sDeviceGuestMemberNo, deviceLoginType = sDeviceLoginType, deviceFacebookToken = sDeviceFacebookToken,
			serial = sSerial, rankings = sRankings, relations = sRelations, deliveries = sDeliveries, customData = sCustomData,
			promotion = sPromotion, promotionRewards = sPromotionRewards, products = sProducts, pushEnabled = sPushEnabled };
		foreach (KeyValuePair<Ranking, Dictionary<long, ScoreEntry>> ranking in sScores) {
			foreach (KeyValuePair<long, ScoreEntry> pair in ranking.Value) {
				s.scores.Add(new ScoreRow { gameNo = ranking.Key.gameNo, factor = ranking.Key.factor, memberNo = pair.Key,
					score = pair.Value.score, extraData = pair.Value.extraData });
			}
		}
		File.WriteAllText(sStateFile, JsonSerializer.Serialize(s, sStateJson));
	}
	#endregion

	// Objects handed out by number (rankings, scores, profiles, ...), released by hsp_global_releaseObject.
	static readonly Dictionary<int, object> sObjects = new Dictionary<int, object>();
	static int sNextHandle = 1;

	static int NewHandle(object o)
	{
		int handle = sNextHandle++;
		sObjects[handle] = o;
		return handle;
	}

	static T Obj<T>(int handle) where T : class
	{
		object o;
		sObjects.TryGetValue(handle, out o);
		return o as T;
	}

	static IntPtr Str(string s)
	{
		return Marshal.StringToCoTaskMemUTF8(s ?? string.Empty);
	}

	/// <summary>Builds a reply string; ints, longs, bools (as 0/1) and strings in the given order.</summary>
	static string Fields(params object[] values)
	{
		string s = string.Empty;
		foreach (object v in values) {
			if (v is int) HSPUnityPlugin.AddIntValue(ref s, (int)v);
			else if (v is long) HSPUnityPlugin.AddLongValue(ref s, (long)v);
			else if (v is bool) HSPUnityPlugin.AddIntValue(ref s, (bool)v ? 1 : 0);
			else HSPUnityPlugin.AddStringValue(ref s, (string)v);
		}
		return s;
	}

	/// <summary>Saves the state (when kept), sends the reply to the handler on the plugin object one frame later, then runs after.</summary>
	static void Reply(string handler, string reply, Action after = null)
	{
		SaveState();
		GameObject go = GameObject.Find(sPluginObjectName);
		if (go == null) {
			Debug.Log("HSP platform: no plugin object \"" + sPluginObjectName + "\" to answer " + handler);
			return;
		}
		HSPUnityPluginController controller = go.GetComponent<HSPUnityPluginController>();
		controller.StartCoroutine(controller.AnswerLater(handler, reply, after));
	}

	IEnumerator AnswerLater(string handler, string reply, Action after)
	{
		yield return null;
		gameObject.SendMessage(handler, reply);
		if (after != null) after();
	}

	static string Now() { return DateTime.Now.ToString("yyyyMMddHHmmss"); }

	static bool LoggedIn { get { return sMember != null; } }

	/// <summary>Code for a request that needs the core created and a member logged in.</summary>
	static int SessionCode()
	{
		if (!sInitialized) return RESULT_NOT_INITIALIZED;
		return LoggedIn ? RESULT_SUCCESS : RESULT_NOT_LOGGED_IN;
	}

	static Member FindMember(long memberNo)
	{
		Member m;
		sMembers.TryGetValue(memberNo, out m);
		return m;
	}

	static Member NewMember()
	{
		Member m = new Member();
		m.memberNo = sNextMemberNo++;
		m.nickname = "GUEST" + m.memberNo;
		sMembers[m.memberNo] = m;
		return m;
	}

	static void SignIn(Member m, HSPCore.HSPLoginType type)
	{
		sMember = m;
		sDeviceMemberNo = m.memberNo;
		sDeviceLoginType = type;
		if (type == HSPCore.HSPLoginType.GUEST) sDeviceGuestMemberNo = m.memberNo;
		sLoginType = type;
		sSuspended = false;
		m.lastLoginDate = Now();
		m.playedGameNos.Add(sGame.gameNo);
		sSerial++;
		sTicket = "ticket-" + m.memberNo + "-" + sSerial;
		sAccessToken = type == HSPCore.HSPLoginType.GUEST ? string.Empty
			: type == HSPCore.HSPLoginType.FACEBOOK ? DeviceFacebookToken() : "token-" + m.memberNo + "-" + sSerial;
	}

	static void SignOut()
	{
		sMember = null;
		sLoginType = HSPCore.HSPLoginType.UNKNOWN;
		sTicket = string.Empty;
		sAccessToken = string.Empty;
	}

	/// <summary>
	/// Id of this device's account at an identity provider (one account per provider name). For
	/// Facebook it is the id Facebook's Graph gives the device's access token; null if Graph does not answer.
	/// </summary>
	static string DeviceIdpId(string idp)
	{
		if (idp != "FACEBOOK") return idp.ToLowerInvariant() + "-device-user";
		try {
			WWW me = new WWW("https://graph.facebook.com/v1.0/me?fields=id&access_token=" + DeviceFacebookToken());
			using (JsonDocument reply = JsonDocument.Parse(me.text)) return reply.RootElement.GetProperty("id").GetString();
		} catch (Exception) {
			return null;
		}
	}

	/// <summary>The device's Facebook access token, made the first time; the same on every login.</summary>
	static string DeviceFacebookToken()
	{
		if (sDeviceFacebookToken == null) sDeviceFacebookToken = "fb-" + Guid.NewGuid().ToString("N");
		return sDeviceFacebookToken;
	}

	static Member MemberByIdp(string idp, string idpId)
	{
		foreach (Member m in sMembers.Values) {
			string id;
			if (m.idpIds.TryGetValue(idp, out id) && id == idpId) return m;
		}
		return null;
	}

	static HSPCore.HSPLoginType LoginTypeOf(string idp)
	{
		HSPCore.HSPLoginType type;
		return Enum.TryParse(idp, out type) ? type : HSPCore.HSPLoginType.UNKNOWN;
	}

	#region Listeners
	static void Notify<T>(HashSet<T> set, Action<T> call)
	{
		foreach (T listener in new List<T>(set)) call(listener);
	}
	#endregion

	#region Core
	public static bool hsp_core_createInstance(int gameNo, string gameID, string gameVersion, string objectName)
	{
		GameInfo game;
		if (!sGames.TryGetValue(gameNo, out game)) {
			game = new GameInfo();
			sGames[gameNo] = game;
		}
		game.gameNo = gameNo;
		game.gameID = gameID;
		game.gameVersion = gameVersion;
		sGame = game;
		sPluginObjectName = objectName;
		sInitialized = true;
		return true;
	}

	public static int hsp_core_getGameNo() { return sInitialized ? sGame.gameNo : 0; }
	public static IntPtr hsp_core_getGameID() { return Str(sInitialized ? sGame.gameID : string.Empty); }
	public static IntPtr hsp_core_getGameVersion() { return Str(sInitialized ? sGame.gameVersion : string.Empty); }
	public static int hsp_core_getLoginType() { return (int)sLoginType; }
	public static long hsp_core_getMemberNo() { return LoggedIn ? sMember.memberNo : 0; }
	public static IntPtr hsp_core_getOAuthAccessToken() { return Str(sAccessToken); }
	public static IntPtr hsp_core_getTicket() { return Str(sTicket); }
	public static int hsp_core_getServiceProperties() { return sInitialized ? 0 : -1; }

	public static int hsp_core_getState()
	{
		// Online while a member is logged in (and not suspended), offline otherwise.
		if (!sInitialized) return (int)HSPCore.HSPState.HSP_STATE_INIT;
		return (int)(LoggedIn && !sSuspended ? HSPCore.HSPState.HSP_STATE_ONLINE : HSPCore.HSPState.HSP_STATE_OFFLINE);
	}

	public static void hsp_core_login(bool useManualLogin, int key)
	{
		// No login screen on this machine: manual and automatic login both resume this device's last
		// login, or make a new guest member on the first login.
		Member m = FindMember(sDeviceMemberNo);
		LoginAs(m, m == null ? HSPCore.HSPLoginType.GUEST : sDeviceLoginType, key);
	}

	public static void hsp_core_login_oauthprovider(int oauthProviderType, int key)
	{
		string idp = ((HSPCore.HSPOAuthProviderType)oauthProviderType).ToString();
		if (idp == HSPCore.HSPOAuthProviderType.GUEST.ToString()) {
			// A guest login takes the device's guest member; a new one is made the first time.
			LoginAs(FindMember(sDeviceGuestMemberNo), HSPCore.HSPLoginType.GUEST, key);
			return;
		}
		// The provider account of this device logs in as the member mapped to it, or as a new member.
		string idpId = sInitialized ? DeviceIdpId(idp) : null;
		if (sInitialized && idpId == null) {
			Reply("hsp_core_login_onLogin", Fields(key, false, RESULT_IDP_FAILED));
			return;
		}
		Member m = MemberByIdp(idp, idpId);
		if (m == null && sInitialized) {
			m = NewMember();
			m.idpIds[idp] = idpId;
		}
		LoginAs(m, LoginTypeOf(idp), key);
	}

	static void LoginAs(Member m, HSPCore.HSPLoginType type, int key)
	{
		if (!sInitialized) {
			Reply("hsp_core_login_onLogin", Fields(key, false, RESULT_NOT_INITIALIZED));
			return;
		}
		Notify(sReceiveBeforeLoginListenerSet, l => l.OnBeforeLogin());
		SignIn(m ?? NewMember(), type);
		Reply("hsp_core_login_onLogin", Fields(key, true, RESULT_SUCCESS),
			() => Notify(sReceiveAfterLoginListenerSet, l => l.OnAfterLogin()));
	}

	public static void hsp_core_logout(int key)
	{
		int code = SessionCode();
		if (code != RESULT_SUCCESS) {
			Reply("hsp_core_logout_onLogout", Fields(key, code));
			return;
		}
		Notify(sReceiveBeforeLogoutListenerSet, l => l.OnBeforeLogout());
		SignOut();
		Reply("hsp_core_logout_onLogout", Fields(key, RESULT_SUCCESS),
			() => Notify(sReceiveAfterLogoutListenerSet, l => l.OnAfterLogout()));
	}

	public static void hsp_core_suspend(int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS) sSuspended = true;
		Reply("hsp_core_suspend_onSuspend", Fields(key, code));
	}

	public static void hsp_core_resetAccount(int key)
	{
		int code = SessionCode();
		if (code != RESULT_SUCCESS) {
			Reply("hsp_core_resetAccount_onAccountReset", Fields(key, code));
			return;
		}
		// The device forgets its member; the next login makes a new guest member.
		Notify(sReceiveBeforeResetAccountListenerSet, l => l.OnBeforeResetAccount());
		SignOut();
		sDeviceMemberNo = sDeviceGuestMemberNo = 0;
		Reply("hsp_core_resetAccount_onAccountReset", Fields(key, RESULT_SUCCESS),
			() => Notify(sReceiveAfterResetAccountListenerSet, l => l.OnAfterResetAccount()));
	}

	public static void hsp_core_withdrawAccount(int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS) {
			// The member is deleted with its data, scores and relations; the device has no member left.
			long memberNo = sMember.memberNo;
			sMembers.Remove(memberNo);
			foreach (Dictionary<long, ScoreEntry> scores in sScores.Values) scores.Remove(memberNo);
			sRelations.RemoveAll(r => r.memberNo == memberNo || r.opponentMemberNo == memberNo);
			SignOut();
			sDeviceMemberNo = 0;
		}
		Reply("hsp_core_withdrawAccount_onAccountWithdraw", Fields(key, code));
	}

	public static void hsp_core_requestChangeGuestMemberNo(int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && sLoginType != HSPCore.HSPLoginType.GUEST) code = RESULT_NOT_GUEST;
		if (code == RESULT_SUCCESS) {
			// The device leaves its guest member behind and goes on as a new guest member.
			SignIn(NewMember(), HSPCore.HSPLoginType.GUEST);
		}
		Reply("hsp_core_requestChangeGuestMemberNo_onChangeGuestMemberNo", Fields(key, code));
	}

	public static void hsp_core_requestMappingToAccount(int key)
	{
		long prev;
		int code = MapTo(HSPCore.HSPMappingType.HANGAME.ToString(), false, out prev);
		Reply("hsp_core_requestMappingToAccount_onIdpIDMap", Fields(key, code), AfterMapping(code));
	}

	public static void hsp_core_requestMappingToAccountByType(int mappingType, int key)
	{
		long prev;
		int code = MapTo(((HSPCore.HSPMappingType)mappingType).ToString(), false, out prev);
		Reply("hsp_core_requestMappingToAccountByType_onIdpIDMap", Fields(key, code), AfterMapping(code));
	}

	public static void hsp_core_requestMappingToAccountByTypeOverwrite(int mappingType, bool overwrite, int key)
	{
		long prev;
		int code = MapTo(((HSPCore.HSPMappingType)mappingType).ToString(), overwrite, out prev);
		Reply("hsp_core_requestMappingToAccountByTypeOverwrite_onIdpIDMap", Fields(key, prev, code), AfterMapping(code));
	}

	/// <summary>
	/// Maps the logged-in member to this device's account of the given kind. If that account already
	/// belongs to another member the request fails with the already-mapped code, unless overwrite is
	/// set: then the account moves to the logged-in member. prevMemberNo is the member that held the
	/// account before (the logged-in member when nobody did).
	/// </summary>
	static int MapTo(string idp, bool overwrite, out long prevMemberNo)
	{
		prevMemberNo = LoggedIn ? sMember.memberNo : 0;
		int code = SessionCode();
		if (code != RESULT_SUCCESS) return code;
		Notify(sReceiveBeforeMappingToAccountListenerSet, l => l.OnBeforeMappingToAccount());
		string idpId = DeviceIdpId(idp);
		if (idpId == null) return RESULT_IDP_FAILED;
		Member holder = MemberByIdp(idp, idpId);
		if (holder == sMember) return RESULT_MAPPED_ALREADY;
		if (holder != null) {
			if (!overwrite) return RESULT_ALREADY_MAPPED;
			holder.idpIds.Remove(idp);
			prevMemberNo = holder.memberNo;
		}
		sMember.idpIds[idp] = idpId;
		HSPCore.HSPLoginType type = LoginTypeOf(idp);
		if (type != HSPCore.HSPLoginType.UNKNOWN) sLoginType = sDeviceLoginType = type;
		return RESULT_SUCCESS;
	}

	static Action AfterMapping(int code)
	{
		if (code != RESULT_SUCCESS) return null;
		return () => Notify(sReceiveAfterMappingToAccountListenerSet, l => l.OnAfterMappingToAccount());
	}

	public static void hsp_core_requestServerUTC(int key)
	{
		long unixSeconds = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
		Reply("hsp_core_requestServerUTC_onServerUTCReceive", Fields(key, unixSeconds, sInitialized ? RESULT_SUCCESS : RESULT_NOT_INITIALIZED));
	}

	public static void hsp_global_releaseObject(int objectNum)
	{
		sObjects.Remove(objectNum);
	}
	#endregion

	#region Configuration
	static string sAddressLaunching = string.Empty;
	static string sLaunchingZone = "REAL";
	static string sDebugLevel = "HIGH";
	static string sLocale = "KR";
	static string sMarketCode = "KG";
	static long sHeartBeatTimeInterval = 60000, sLncRefreshTimeInterval = 3600000, sTimeoutTCP = 10000, sTimeoutHTTP = 10000;
	static bool sEnforcedDeviceLogin, sResendFailedData, sShowUiMaintenance = true, sShowUiVersionCheck = true,
		sShowUiWelcomeMessage, sUsePush = true, sWebviewHardwareAccelerate = true;
	static readonly Dictionary<string, string> sConfigurationItems = new Dictionary<string, string>();

	public static IntPtr hsp_configuration_getAddressLaunching() { return Str(sAddressLaunching); }
	public static IntPtr hsp_configuration_getLaunchingZone() { return Str(sLaunchingZone); }
	public static IntPtr hsp_configuration_getDebugLevel() { return Str(sDebugLevel); }
	public static IntPtr hsp_configuration_getLocale() { return Str(sLocale); }
	public static IntPtr hsp_configuration_getMarketCode() { return Str(sMarketCode); }
	public static long hsp_configuration_getHeartBeatTimeInterval() { return sHeartBeatTimeInterval; }
	public static long hsp_configuration_getLncRefreshTimeInterval() { return sLncRefreshTimeInterval; }
	public static long hsp_configuration_getTimeoutTCP() { return sTimeoutTCP; }
	public static long hsp_configuration_getTimeoutHTTP() { return sTimeoutHTTP; }
	public static bool hsp_configuration_isEnforcedDeviceLogin() { return sEnforcedDeviceLogin; }
	public static bool hsp_configuration_isRealLaunchingZone() { return sLaunchingZone == "REAL"; }
	public static bool hsp_configuration_isResendFailedData() { return sResendFailedData; }
	public static bool hsp_configuration_isShowUiMaintenance() { return sShowUiMaintenance; }
	public static bool hsp_configuration_isShowUiVersionCheck() { return sShowUiVersionCheck; }
	public static bool hsp_configuration_isShowUiWelcomeMessage() { return sShowUiWelcomeMessage; }
	public static bool hsp_configuration_isUsePush() { return sUsePush; }
	public static bool hsp_configuration_isWebviewHardwareAccelerate() { return sWebviewHardwareAccelerate; }

	public static IntPtr hsp_configuration_getConfigurationItem(string key)
	{
		string val;
		sConfigurationItems.TryGetValue(key, out val);
		return Str(val);
	}

	public static void hsp_configuration_setConfigurationItem(string key, string val) { sConfigurationItems[key] = val; }
	public static void hsp_configuration_setAddressLaunching(string addressLaunching) { sAddressLaunching = addressLaunching; }
	public static void hsp_configuration_setLaunchingZone(string launchingZone) { sLaunchingZone = launchingZone; }
	public static void hsp_configuration_setDebugLevel(string debugLevel) { sDebugLevel = debugLevel; }
	public static void hsp_configuration_setLocale(string locale) { sLocale = locale; }
	public static void hsp_configuration_setMarketCode(string marketCode) { sMarketCode = marketCode; }
	public static void hsp_configuration_setHeartBeatTimeInterval(long time) { sHeartBeatTimeInterval = time; }
	public static void hsp_configuration_setLncRefreshTimeInterval(long lncRefreshTimeInterval) { sLncRefreshTimeInterval = lncRefreshTimeInterval; }
	public static void hsp_configuration_setTimeoutTCP(long timeoutTCP) { sTimeoutTCP = timeoutTCP; }
	public static void hsp_configuration_setTimeoutHTTP(long timeoutHTTP) { sTimeoutHTTP = timeoutHTTP; }
	public static void hsp_configuration_setEnforcedDeviceLogin(bool enforcedDeviceLogin) { sEnforcedDeviceLogin = enforcedDeviceLogin; }
	public static void hsp_configuration_setResendFailedData(bool isResendFailedData) { sResendFailedData = isResendFailedData; }
	public static void hsp_configuration_setShowUiMaintenance(bool isShowUiMaintenance) { sShowUiMaintenance = isShowUiMaintenance; }
	public static void hsp_configuration_setShowUiVersionCheck(bool isShowUiVersionCheck) { sShowUiVersionCheck = isShowUiVersionCheck; }
	public static void hsp_configuration_setUiWelcomeMessage(bool isShowUiWelcomeMessage) { sShowUiWelcomeMessage = isShowUiWelcomeMessage; }
	public static void hsp_configuration_setUsePush(bool isUsePush) { sUsePush = isUsePush; }
	public static void hsp_configuration_setWebviewHardwareAccelerate(bool webviewHardwareAccelerate) { sWebviewHardwareAccelerate = webviewHardwareAccelerate; }
	#endregion

	#region Game
	public static void hsp_game_loadGames(int index, int count, int key)
	{
		// The games registered on this platform, in game number order; index counts from 0.
		List<int> gameNos = new List<int>(sGames.Keys);
		gameNos.Sort();
		List<int> page = new List<int>();
		for (int i = Math.Max(index, 0); i < gameNos.Count && page.Count < count; i++) page.Add(gameNos[i]);
		ReplyGames(page, key);
	}

	public static void hsp_game_loadGames2(int[] gameNosArray, int key)
	{
		List<int> found = new List<int>();
		foreach (int gameNo in gameNosArray) {
			if (sGames.ContainsKey(gameNo)) found.Add(gameNo);
		}
		ReplyGames(found, key);
	}

	static void ReplyGames(List<int> gameNos, int key)
	{
		int code = sInitialized ? RESULT_SUCCESS : RESULT_NOT_INITIALIZED;
		List<object> fields = new List<object> { key, code == RESULT_SUCCESS ? gameNos.Count : 0 };
		if (code == RESULT_SUCCESS) {
			foreach (int gameNo in gameNos) fields.Add(NewHandle(sGames[gameNo]));
		}
		fields.Add(code);
		Reply("hsp_game_loadGames_onGamesLoad", Fields(fields.ToArray()));
	}

	static GameInfo Game(int gameNum) { return Obj<GameInfo>(gameNum) ?? new GameInfo { gameID = string.Empty, gameVersion = string.Empty }; }

	public static int hsp_game_getGameNo(int gameNum) { return Game(gameNum).gameNo; }
	public static IntPtr hsp_game_getGameID(int gameNum) { return Str(Game(gameNum).gameID); }
	public static IntPtr hsp_game_getGameName(int gameNum) { return Str(Game(gameNum).gameID); }
	public static IntPtr hsp_game_getGameIconURL(int gameNum) { return Str(string.Empty); }
	public static IntPtr hsp_game_getStatusCode(int gameNum) { return Str(string.Empty); }
	public static long hsp_game_getAdminMemberNo(int gameNum) { return 0; }
	public static IntPtr hsp_game_getRedirectionURL(int gameNum) { return Str(string.Empty); }
	public static IntPtr hsp_game_getBundleID(int gameNum) { return Str(Game(gameNum).gameID); }
	public static IntPtr hsp_game_getCustomURL(int gameNum) { return Str(string.Empty); }
	public static bool hsp_game_isSupported(int gameNum) { return sGames.ContainsKey(Game(gameNum).gameNo); }
	// Only the running game is installed on this machine; there is no app store to open.
	public static bool hsp_game_isInstalled(int gameNum) { return sInitialized && Game(gameNum).gameNo == sGame.gameNo; }
	public static bool hsp_game_launchApp(int gameNum, string requesterURI) { return hsp_game_isInstalled(gameNum); }
	public static bool hsp_game_launchStore(int gameNum, string requesterURI) { return false; }
	public static bool hsp_game_launchAppOrStore(int gameNum, string requesterURI) { return hsp_game_isInstalled(gameNum); }

	public static IntPtr hsp_game_toString(int gameNum)
	{
		GameInfo g = Game(gameNum);
		return Str(string.Format("HSPGame [gameNo={0}, gameID={1}, version={2}]", g.gameNo, g.gameID, g.gameVersion));
	}
	#endregion
}
