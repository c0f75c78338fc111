// Stand-in for the HSP native platform plugin (the device SDK and its servers, not rebuilt): the
// `hsp_*` functions the SDK's C# layer calls. A plain in-memory platform: the game's registration,
// the login state and member numbers, profiles, rankings and reported scores, mates, member data,
// coin balances and CGP promotion state live in static fields of this process. Every request is
// answered on a later frame: the reply string is built with HSPUnityPlugin's Add*Value in the order
// the reply handler reads it (callback key first, result code last) and sent with SendMessage to
// that handler on the plugin object, as the device plugin does through the engine. Payment and coin
// charging answer "cancelled by the user"; only a test's own call sets a purchase paid
// (stubPurchasePaid). The game server address ("GS") comes from the setting HSP_GS_ADDRESS.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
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
	static readonly Dictionary<int, GameInfo> sGames = new Dictionary<int, GameInfo>();
	static readonly Dictionary<long, Member> sMembers = new Dictionary<long, Member>();
	static long sNextMemberNo = 4100000001L;
	static long sDeviceMemberNo;			// member this device logs in as, 0 = none yet
	static Member sMember;					// logged-in member, null when logged out
	static HSPCore.HSPLoginType sLoginType = HSPCore.HSPLoginType.UNKNOWN;
	static string sTicket = string.Empty;
	static string sAccessToken = string.Empty;
	static int sSerial;
	static bool sSuspended;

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

	/// <summary>Sends the reply to the handler on the plugin object one frame later, then runs after.</summary>
	static void Reply(string handler, string reply, Action after = null)
	{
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
		sLoginType = type;
		sSuspended = false;
		m.lastLoginDate = Now();
		m.playedGameNos.Add(sGame.gameNo);
		sSerial++;
		sTicket = "ticket-" + m.memberNo + "-" + sSerial;
		sAccessToken = type == HSPCore.HSPLoginType.GUEST ? string.Empty : "token-" + m.memberNo + "-" + sSerial;
	}

	static void SignOut()
	{
		sMember = null;
		sLoginType = HSPCore.HSPLoginType.UNKNOWN;
		sTicket = string.Empty;
		sAccessToken = string.Empty;
	}

	/// <summary>Id of this device's account at an identity provider (one account per provider name).</summary>
	static string DeviceIdpId(string idp)
	{
		return idp.ToLowerInvariant() + "-device-user";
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
		if (!sInitialized) return (int)HSPCore.HSPState.HSP_STATE_INIT;
		if (sSuspended) return (int)HSPCore.HSPState.HSP_STATE_OFFLINE;
		return (int)(LoggedIn ? HSPCore.HSPState.LOGIN : HSPCore.HSPState.NOT_MEMBER);
	}

	public static void hsp_core_login(bool useManualLogin, int key)
	{
		// No login screen on this machine: manual and automatic login both take this device's
		// member, or make a new guest member on the first login.
		Member m = FindMember(sDeviceMemberNo);
		LoginAs(m, m == null ? HSPCore.HSPLoginType.GUEST : LoginTypeOfMember(m), key);
	}

	public static void hsp_core_login_oauthprovider(int oauthProviderType, int key)
	{
		string idp = ((HSPCore.HSPOAuthProviderType)oauthProviderType).ToString();
		if (idp == HSPCore.HSPOAuthProviderType.GUEST.ToString()) {
			// A guest login keeps the device's guest member; a new one is made the first time.
			Member guest = FindMember(sDeviceMemberNo);
			if (guest != null && guest.idpIds.Count > 0) guest = null;
			LoginAs(guest, HSPCore.HSPLoginType.GUEST, key);
			return;
		}
		// The provider account of this device logs in as the member mapped to it, or as a new member.
		Member m = MemberByIdp(idp, DeviceIdpId(idp));
		if (m == null && sInitialized) {
			m = NewMember();
			m.idpIds[idp] = DeviceIdpId(idp);
		}
		LoginAs(m, LoginTypeOf(idp), key);
	}

	static HSPCore.HSPLoginType LoginTypeOfMember(Member m)
	{
		foreach (string idp in m.idpIds.Keys) {
			HSPCore.HSPLoginType type = LoginTypeOf(idp);
			if (type != HSPCore.HSPLoginType.UNKNOWN) return type;
		}
		return HSPCore.HSPLoginType.GUEST;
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
		sDeviceMemberNo = 0;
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
		if (code == RESULT_SUCCESS && sLoginType != HSPCore.HSPLoginType.GUEST) code = RESULT_INVALID_PARAMETER;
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
		Member holder = MemberByIdp(idp, idpId);
		if (holder != null && holder != sMember) {
			if (!overwrite) return RESULT_ALREADY_MAPPED;
			holder.idpIds.Remove(idp);
			prevMemberNo = holder.memberNo;
		}
		sMember.idpIds[idp] = idpId;
		HSPCore.HSPLoginType type = LoginTypeOf(idp);
		if (type != HSPCore.HSPLoginType.UNKNOWN) sLoginType = type;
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

	#region Detailed profile
	/// <summary>A profile handed out by number: the member it shows.</summary>
	class ProfileRef { public Member member; }

	static Member ProfileMember(int num)
	{
		ProfileRef p = Obj<ProfileRef>(num);
		return p != null && p.member != null ? p.member : new Member { nickname = string.Empty };
	}

	public static IntPtr hsp_detailedProfile_toString(int detailedProfileNum)
	{
		Member m = ProfileMember(detailedProfileNum);
		return Str(string.Format("HSPDetailedProfile [memberNo={0}, age={1}, gender={2}, todayWords={3}]", m.memberNo, m.age, m.gender, m.todayWords));
	}

	public static bool hsp_detailedProfile_isAdmin(int detailedProfileNum) { return false; }
	public static int hsp_detailedProfile_getRelationTypeFromMe(int detailedProfileNum) { return RelationType(sMember, ProfileMember(detailedProfileNum)); }
	public static int hsp_detailedProfile_getRelationTypeToMe(int detailedProfileNum) { return RelationType(ProfileMember(detailedProfileNum), sMember); }
	public static bool hsp_detailedProfile_isNicknameChanged(int detailedProfileNum) { return ProfileMember(detailedProfileNum).nicknameChanged; }
	public static int hsp_detailedProfile_getAge(int detailedProfileNum) { return ProfileMember(detailedProfileNum).age; }
	public static int hsp_detailedProfile_getGender(int detailedProfileNum) { return ProfileMember(detailedProfileNum).gender; }
	public static IntPtr hsp_detailedProfile_getTodayWords(int detailedProfileNum) { return Str(ProfileMember(detailedProfileNum).todayWords); }
	public static bool hsp_detailedProfile_isAgeExposed(int detailedProfileNum) { return ProfileMember(detailedProfileNum).age > 0; }
	public static bool hsp_detailedProfile_isGenderExposed(int detailedProfileNum) { return ProfileMember(detailedProfileNum).gender != 0; }
	// Nobody is punished on this platform.
	public static int hsp_detailedProfile_getPunishmentCount(int detailedProfileNum, int type) { return 0; }
	public static IntPtr hsp_detailedProfile_getPunishmentEndDate(int detailedProfileNum, int type) { return Str("00010101000000"); }
	public static IntPtr hsp_detailedProfile_getGameUserData(int detailedProfileNum) { return Str(string.Empty); }

	public static bool hsp_detailedProfile_isIdpIDExposed(int detailedProfileNum, int code)
	{
		return ProfileMember(detailedProfileNum).idpIds.ContainsKey(IdpOfCode(code));
	}

	public static IntPtr hsp_detailedProfile_getIdpID(int detailedProfileNum, int code)
	{
		string id;
		ProfileMember(detailedProfileNum).idpIds.TryGetValue(IdpOfCode(code), out id);
		return Str(id);
	}

	/// <summary>HSPIDPCode names are HSP_IDP_&lt;provider&gt;; the member's ids are kept by provider name.</summary>
	static string IdpOfCode(int code)
	{
		return ((HSPDetailedProfile.HSPIDPCode)code).ToString().Replace("HSP_IDP_", string.Empty);
	}

	public static IntPtr hsp_detailedProfile_getPlayedGameNoList(int detailedProfileNum)
	{
		List<int> gameNos = new List<int>(ProfileMember(detailedProfileNum).playedGameNos);
		List<object> fields = new List<object> { gameNos.Count };
		foreach (int gameNo in gameNos) fields.Add(gameNo);
		return Str(Fields(fields.ToArray()));
	}
	#endregion

	#region Facebook
	// The Facebook account of this device and its session with the platform.
	static bool sFacebookLoggedIn;

	static int FacebookCode(bool doAuthentication)
	{
		if (!sInitialized) return RESULT_NOT_INITIALIZED;
		if (doAuthentication) sFacebookLoggedIn = true;
		return sFacebookLoggedIn ? RESULT_SUCCESS : RESULT_NOT_LOGGED_IN;
	}

	public static void hsp_facebook_login(bool force, int key)
	{
		Reply("hsp_facebook_login_onLogin", Fields(key, FacebookCode(true)));
	}

	public static void hsp_facebook_logout(int key)
	{
		int code = FacebookCode(false);
		sFacebookLoggedIn = false;
		Reply("hsp_facebook_logout_onLogout", Fields(key, code));
	}

	public static void hsp_facebook_verifyAuthentication(int key)
	{
		Reply("hsp_facebook_verifyAuthentication_onAuthenticationVerify", Fields(key, FacebookCode(false)));
	}

	public static void hsp_facebook_feed(bool doAuthentication, string message, string imageURL, string name, string link, string captionLink, string descriptionLink, int key)
	{
		Reply("hsp_facebook_feed_onFeed", Fields(key, FacebookCode(doAuthentication)));
	}

	public static void hsp_facebook_feedByUI(bool doAuthentication, string message, string imageURL, string name, string link, string captionLink, string descriptionLink, int key)
	{
		Reply("hsp_facebook_feedByUI_onFeed", Fields(key, FacebookCode(doAuthentication)));
	}

	public static void hsp_facebook_uploadImagePath(bool doAuthentication, string message, string imagePath, int key)
	{
		Reply("hsp_facebook_uploadImagePath_onImageUpload", Fields(key, FacebookCode(doAuthentication)));
	}

	public static void hsp_facebook_uploadImagePathByUI(bool doAuthentication, string message, string imagePath, int key)
	{
		Reply("hsp_facebook_uploadImagePathByUI_onImageUpload", Fields(key, FacebookCode(doAuthentication)));
	}

	public static void hsp_facebook_uploadScreenShot(bool doAuthentication, string message, int key)
	{
		Reply("hsp_facebook_uploadScreenShot_onImageUpload", Fields(key, FacebookCode(doAuthentication)));
	}

	public static void hsp_facebook_uploadScreenShotByUI(bool doAuthentication, string message, int key)
	{
		Reply("hsp_facebook_uploadScreenShotByUI_onImageUpload", Fields(key, FacebookCode(doAuthentication)));
	}

	public static void hsp_facebook_requestUserName(string idCode, int key)
	{
		int code = FacebookCode(false);
		Member m = MemberByIdp("FACEBOOK", idCode);
		if (code == RESULT_SUCCESS && m == null) code = RESULT_NOT_FOUND;
		Reply("hsp_facebook_requestUserName_onUserNameReceive", Fields(key, m != null ? m.nickname : string.Empty, code));
	}

	class FacebookProfileInfo { public string facebookId; public long memberNo; }

	public static void hsp_facebook_queryHSPMemberNos(string[] fbIdsArray, int key)
	{
		int code = sInitialized ? RESULT_SUCCESS : RESULT_NOT_INITIALIZED;
		List<object> fields = new List<object> { key, code == RESULT_SUCCESS ? fbIdsArray.Length : 0 };
		if (code == RESULT_SUCCESS) {
			foreach (string fbId in fbIdsArray) {
				Member m = MemberByIdp("FACEBOOK", fbId);
				fields.Add(NewHandle(new FacebookProfileInfo { facebookId = fbId, memberNo = m != null ? m.memberNo : 0 }));
			}
		}
		fields.Add(code);
		Reply("hsp_facebook_queryHSPMemberNos_onHSPMemberNosReceive", Fields(fields.ToArray()));
	}

	public static void hsp_facebook_sendAppRequest(string[] fbIdsArray, string message, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && fbIdsArray.Length == 0) code = RESULT_INVALID_PARAMETER;
		Reply("hsp_facebook_sendAppRequest_onAppRequestSend", Fields(key, code));
	}

	public static int hsp_facebook_getOAuthInfo()
	{
		return sFacebookLoggedIn ? NewHandle(new FacebookProfileInfo { facebookId = DeviceIdpId("FACEBOOK") }) : -1;
	}

	static FacebookProfileInfo FacebookProfile(int num) { return Obj<FacebookProfileInfo>(num) ?? new FacebookProfileInfo { facebookId = string.Empty }; }

	public static IntPtr hsp_facebookProfile_getFacebookId(int facebookProfileNum) { return Str(FacebookProfile(facebookProfileNum).facebookId); }
	public static long hsp_facebookProfile_getMemberNo(int facebookProfileNum) { return FacebookProfile(facebookProfileNum).memberNo; }
	// This device's Facebook account has no friends on this platform.
	public static bool hsp_facebookProfile_isMyFriend(int facebookProfileNum) { return false; }

	public static IntPtr hsp_facebookProfile_toString(int facebookProfileNum)
	{
		FacebookProfileInfo p = FacebookProfile(facebookProfileNum);
		return Str(string.Format("HSPFacebookProfile [facebookId={0}, memberNo={1}]", p.facebookId, p.memberNo));
	}
	#endregion

	#region Coin (Hangame JP)
	static string ReadString(ref string data) { string v = string.Empty; HSPUnityPlugin.GetStringValue(ref data, ref v); return v ?? string.Empty; }
	static long ReadLong(ref string data) { long v = 0; HSPUnityPlugin.GetLongValue(ref data, ref v); return v; }
	static int ReadInt(ref string data) { int v = 0; HSPUnityPlugin.GetIntValue(ref data, ref v); return v; }

	/// <summary>Code for a coin request about memberNo: it must be the logged-in member.</summary>
	static int CoinCode(long memberNo)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && memberNo != sMember.memberNo) code = RESULT_INVALID_PARAMETER;
		return code;
	}

	static CoinHistory NewCoinHistory(Member m, string trType, long amount)
	{
		sSerial++;
		CoinHistory h = new CoinHistory();
		h.paySeq = "P" + sSerial;
		h.pkgSeq = "K" + sSerial;
		h.trType = trType;
		h.payAmt = amount;
		h.payDate = Now();
		h.currency = "JPY";
		Array.Copy(m.coinBalances, h.balances, 4);
		foreach (long b in m.coinBalances) h.coinBal += b;
		return h;
	}

	public static void hsp_coin_jp_requestChargeCoin(string data, int callbackKey)
	{
		string chnl = ReadString(ref data);
		long memberNo = ReadLong(ref data);
		string pgId = ReadString(ref data);
		string coinType = ReadString(ref data);
		int payAmt = ReadInt(ref data);
		string location = ReadString(ref data);
		string title = ReadString(ref data);
		string memo = ReadString(ref data);
		string mgrId = ReadString(ref data);
		int code = CoinCode(memberNo);
		if (code == RESULT_SUCCESS && payAmt <= 0) code = RESULT_INVALID_PARAMETER;
		// Charging is a payment: the user cancels it unless a test set this one paid.
		if (code == RESULT_SUCCESS && !stubPurchasePaid) code = RESULT_CANCELED;
		int dataNum = -1;
		if (code == RESULT_SUCCESS) {
			stubPurchasePaid = false;
			sMember.coinBalances[0] += payAmt;
			CoinHistory h = NewCoinHistory(sMember, "CHARGE", payAmt);
			h.amounts[0] = payAmt;
			h.pgId = pgId;
			h.location = location;
			h.title = title;
			h.memo = memo;
			h.mgrId = mgrId;
			sMember.chargeHistory.Add(h);
			dataNum = NewHandle(h);
		}
		Reply("hsp_coin_jp_requestChargeCoin_onCoin", Fields(callbackKey, dataNum, code));
	}

	public static void hsp_coin_jp_requestUseCoin(string data, int callbackKey)
	{
		string chnl = ReadString(ref data);
		long memberNo = ReadLong(ref data);
		string coinType = ReadString(ref data);
		string cpId = ReadString(ref data);
		string itemId = ReadString(ref data);
		int useAmt = ReadInt(ref data);
		string location = ReadString(ref data);
		string title = ReadString(ref data);
		string memo = ReadString(ref data);
		string mgrId = ReadString(ref data);
		int code = CoinCode(memberNo);
		if (code == RESULT_SUCCESS && useAmt <= 0) code = RESULT_INVALID_PARAMETER;
		long total = 0;
		if (code == RESULT_SUCCESS) foreach (long b in sMember.coinBalances) total += b;
		if (code == RESULT_SUCCESS && total < useAmt) code = RESULT_NOT_ENOUGH_COIN;
		int dataNum = -1;
		if (code == RESULT_SUCCESS) {
			// Spent from the first charge kind on, as far as each balance goes.
			long[] used = new long[4];
			long left = useAmt;
			for (int i = 0; i < 4 && left > 0; i++) {
				used[i] = Math.Min(left, sMember.coinBalances[i]);
				sMember.coinBalances[i] -= used[i];
				left -= used[i];
			}
			CoinHistory h = NewCoinHistory(sMember, "USE", useAmt);
			h.amounts = used;
			h.cpId = cpId;
			h.itemId = itemId;
			h.location = location;
			h.title = title;
			h.memo = memo;
			h.mgrId = mgrId;
			sMember.useHistory.Add(h);
			dataNum = NewHandle(h);
		}
		Reply("hsp_coin_jp_requestUseCoin_onCoin", Fields(callbackKey, dataNum, code));
	}

	public static void hsp_coin_jp_queryCoinBalance(string channel, long memberNo, string coinType, string reserved, int callbackKey)
	{
		int code = CoinCode(memberNo);
		long[] b = code == RESULT_SUCCESS ? sMember.coinBalances : new long[4];
		Reply("hsp_coin_jp_queryCoinBalance_onQueryCoinBalance",
			Fields(callbackKey, b[0], b[1], b[2], b[3], b[0] + b[1] + b[2] + b[3], reserved ?? string.Empty, code));
	}

	public static void hsp_coin_jp_queryChargeCoinHistory(bool shortTerm, string data, int callbackKey)
	{
		string chnl = ReadString(ref data);
		long memberNo = ReadLong(ref data);
		string coinType = ReadString(ref data);
		string stDt = ReadString(ref data);
		string edDt = ReadString(ref data);
		int pageNo = ReadInt(ref data);
		int pageSize = ReadInt(ref data);
		List<string> excludePgIds = new List<string>(ReadString(ref data).Split(','));
		string reserved = ReadString(ref data);
		int code = CoinCode(memberNo);
		List<CoinHistory> found = new List<CoinHistory>();
		if (code == RESULT_SUCCESS) {
			foreach (CoinHistory h in sMember.chargeHistory) {
				if (InDates(h, stDt, edDt) && !excludePgIds.Contains(h.pgId)) found.Add(h);
			}
		}
		ReplyHistory("hsp_coin_jp_queryChargeCoinHistory_onQueryChargeCoinHistory", found, pageNo, pageSize, reserved, code, callbackKey);
	}

	public static void hsp_coin_jp_queryUseCoinHistory(string data, int callbackKey)
	{
		string chnl = ReadString(ref data);
		long memberNo = ReadLong(ref data);
		string coinType = ReadString(ref data);
		string stDt = ReadString(ref data);
		string edDt = ReadString(ref data);
		int pageNo = ReadInt(ref data);
		int pageSize = ReadInt(ref data);
		string itemId = ReadString(ref data);
		string reserved = ReadString(ref data);
		int code = CoinCode(memberNo);
		List<CoinHistory> found = new List<CoinHistory>();
		if (code == RESULT_SUCCESS) {
			foreach (CoinHistory h in sMember.useHistory) {
				if (InDates(h, stDt, edDt) && (itemId == string.Empty || h.itemId == itemId)) found.Add(h);
			}
		}
		ReplyHistory("hsp_coin_jp_queryUseCoinHistory_onQueryUseCoinHistory", found, pageNo, pageSize, reserved, code, callbackKey);
	}

	/// <summary>Dates are yyyyMMdd; the range includes both ends.</summary>
	static bool InDates(CoinHistory h, string stDt, string edDt)
	{
		string day = h.payDate.Substring(0, 8);
		return string.CompareOrdinal(day, stDt) >= 0 && string.CompareOrdinal(day, edDt) <= 0;
	}

	/// <summary>Reply: key, count, that many history numbers, reserved, result. Pages count from 1.</summary>
	static void ReplyHistory(string handler, List<CoinHistory> found, int pageNo, int pageSize, string reserved, int code, int callbackKey)
	{
		if (code == RESULT_SUCCESS && (pageNo < 1 || pageSize < 1)) code = RESULT_INVALID_PARAMETER;
		List<object> fields = new List<object> { callbackKey };
		List<int> page = new List<int>();
		if (code == RESULT_SUCCESS) {
			for (int i = (pageNo - 1) * pageSize; i < found.Count && page.Count < pageSize; i++) {
				found[i].rowCnt = i + 1;
				found[i].totalCnt = found.Count;
				page.Add(NewHandle(found[i]));
			}
		}
		fields.Add(page.Count);
		foreach (int num in page) fields.Add(num);
		fields.Add(reserved);
		fields.Add(code);
		Reply(handler, Fields(fields.ToArray()));
	}

	public static IntPtr hsp_coin_jp_toString(int coinNum)
	{
		CoinHistory h = Obj<CoinHistory>(coinNum);
		if (h == null) return Str(string.Empty);
		return Str(string.Format("HSPCoin [paySeq={0}, trType={1}, payAmt={2}, coinBal={3}]", h.paySeq, h.trType, h.payAmt, h.coinBal));
	}
	#endregion

	#region Ranking
	/// <summary>A ranking of a game, handed out by a new number with every reply.</summary>
	class Ranking { public int gameNo; public int factor; public string name; public string unit; }

	class ScoreEntry { public double score; public string extraData = string.Empty; }

	/// <summary>A score handed out by number: member, score, grade (1 = best) and extra data.</summary>
	class ScoreRef { public long memberNo; public double score; public int grade; public string extraData; }

	static readonly List<Ranking> sRankings = new List<Ranking>();
	// Reported scores: ranking -> member number -> best score and the last extra data.
	static readonly Dictionary<Ranking, Dictionary<long, ScoreEntry>> sScores = new Dictionary<Ranking, Dictionary<long, ScoreEntry>>();

	/// <summary>Every game on this platform has two rankings: factor 0 (score) and factor 1 (best score).</summary>
	static List<Ranking> RankingsOf(int gameNo)
	{
		List<Ranking> list = sRankings.FindAll(r => r.gameNo == gameNo);
		if (list.Count == 0 && sGames.ContainsKey(gameNo)) {
			string[] names = { "Score", "Best score" };
			for (int factor = 0; factor < names.Length; factor++) {
				Ranking r = new Ranking { gameNo = gameNo, factor = factor, name = names[factor], unit = "pt" };
				sRankings.Add(r);
				list.Add(r);
			}
		}
		return list;
	}

	static Ranking RankingOf(int gameNo, int factor)
	{
		return RankingsOf(gameNo).Find(r => r.factor == factor);
	}

	public static void hsp_ranking_loadRankings(int gameNo, int key)
	{
		int code = SessionCode();
		List<Ranking> rankings = code == RESULT_SUCCESS ? RankingsOf(gameNo) : new List<Ranking>();
		List<object> fields = new List<object> { key, rankings.Count };
		foreach (Ranking r in rankings) fields.Add(NewHandle(r));
		// The first ranking represents the game; its period is all time.
		fields.Add(rankings.Count > 0 ? rankings[0].factor : 0);
		fields.Add((int)HSPRanking.HSPRankingPeriod.HSP_RANKING_PERIOD_ALLTIME);
		fields.Add(code);
		Reply("hsp_ranking_loadRankings_onRankingsLoad", Fields(fields.ToArray()));
	}

	public static void hsp_ranking_loadRanking(int gameNo, int factor, int key)
	{
		int code = SessionCode();
		Ranking r = code == RESULT_SUCCESS ? RankingOf(gameNo, factor) : null;
		if (code == RESULT_SUCCESS && r == null) code = RESULT_NOT_FOUND;
		Reply("hsp_ranking_loadRanking_onRankingLoad", Fields(key, r != null ? NewHandle(r) : -1, code));
	}

	public static void hsp_ranking_reportRankingScore(double score, int factor, string extraData, int key)
	{
		int code = SessionCode();
		Ranking r = code == RESULT_SUCCESS ? RankingOf(sGame.gameNo, factor) : null;
		if (code == RESULT_SUCCESS && r == null) code = RESULT_NOT_FOUND;
		if (code == RESULT_SUCCESS) {
			// The ranking keeps a member's best score and the extra data of the last report.
			Dictionary<long, ScoreEntry> scores;
			if (!sScores.TryGetValue(r, out scores)) sScores[r] = scores = new Dictionary<long, ScoreEntry>();
			ScoreEntry entry;
			if (!scores.TryGetValue(sMember.memberNo, out entry)) {
				scores[sMember.memberNo] = entry = new ScoreEntry { score = score };
			}
			entry.score = Math.Max(entry.score, score);
			entry.extraData = extraData ?? string.Empty;
		}
		Reply("hsp_ranking_reportRankingScore_onRankingReport", Fields(key, code));
	}

	/// <summary>Scores of a ranking, best first, each with its grade; only the members given (all if null).</summary>
	static List<ScoreRef> Standings(Ranking r, ICollection<long> members)
	{
		List<ScoreRef> list = new List<ScoreRef>();
		Dictionary<long, ScoreEntry> scores;
		if (r == null || !sScores.TryGetValue(r, out scores)) return list;
		foreach (KeyValuePair<long, ScoreEntry> pair in scores) {
			if (members == null || members.Contains(pair.Key)) {
				list.Add(new ScoreRef { memberNo = pair.Key, score = pair.Value.score, extraData = pair.Value.extraData });
			}
		}
		list.Sort((a, b) => a.score != b.score ? b.score.CompareTo(a.score) : a.memberNo.CompareTo(b.memberNo));
		for (int i = 0; i < list.Count; i++) {
			// Equal scores share a grade.
			list[i].grade = i > 0 && list[i].score == list[i - 1].score ? list[i - 1].grade : i + 1;
		}
		return list;
	}

	/// <summary>Reply: key, own score number (-1 none), count, score numbers, result. Index counts from 1.</summary>
	static void ReplyScopeScores(string handler, int rankingNum, List<long> members, bool previous, int index, int count, int key)
	{
		int code = SessionCode();
		Ranking r = Obj<Ranking>(rankingNum);
		if (code == RESULT_SUCCESS && r == null) code = RESULT_NOT_FOUND;
		if (code == RESULT_SUCCESS && (index < 1 || count < 1)) code = RESULT_INVALID_PARAMETER;
		// No ranking period has closed on this platform yet, so previous periods hold no scores.
		List<ScoreRef> standings = code == RESULT_SUCCESS && !previous ? Standings(r, members) : new List<ScoreRef>();
		int myScore = -1;
		List<object> page = new List<object>();
		for (int i = 0; i < standings.Count; i++) {
			if (LoggedIn && standings[i].memberNo == sMember.memberNo) myScore = NewHandle(standings[i]);
			if (i >= index - 1 && page.Count < count) page.Add(NewHandle(standings[i]));
		}
		List<object> fields = new List<object> { key, myScore, page.Count };
		fields.AddRange(page);
		fields.Add(code);
		Reply(handler, Fields(fields.ToArray()));
	}

	/// <summary>Members in the social scope: the logged-in member and its mates and followees.</summary>
	static List<long> SocialMembers()
	{
		List<long> members = new List<long>();
		if (!LoggedIn) return members;
		members.Add(sMember.memberNo);
		foreach (Relation rel in sRelations) {
			if (rel.memberNo == sMember.memberNo && (rel.kind == RelationKind.Mate || rel.kind == RelationKind.Follow)) {
				members.Add(rel.opponentMemberNo);
			}
		}
		return members;
	}

	static List<long> ScopeMembers(int scope)
	{
		return scope == (int)HSPRanking.HSPRankingScope.HSP_RANKING_SCOPE_SOCIAL ? SocialMembers() : null;
	}

	public static void hsp_ranking_queryScoresByScope(int rankingNum, int scope, int period, int index, int count, int key)
	{
		ReplyScopeScores("hsp_ranking_queryScoresByScope_onScoresReceive", rankingNum, ScopeMembers(scope), false, index, count, key);
	}

	public static void hsp_ranking_queryPreviousScoresByScope(int rankingNum, int scope, int period, int index, int count, int key)
	{
		ReplyScopeScores("hsp_ranking_queryPreviousScoresByScope_onScoresReceive", rankingNum, ScopeMembers(scope), true, index, count, key);
	}

	public static void hsp_ranking_queryScoresByScopeInMembers(int rankingNum, long[] memberNos, int period, int index, int count, int key)
	{
		ReplyScopeScores("hsp_ranking_queryScoresByScopeInMembers_onScoresReceive", rankingNum, new List<long>(memberNos), false, index, count, key);
	}

	public static void hsp_ranking_queryPreviousScoresByScopeInMembers(int rankingNum, long[] memberNos, int period, int index, int count, int key)
	{
		ReplyScopeScores("hsp_ranking_queryPreviousScoresByScopeInMembers_onScoresReceive", rankingNum, new List<long>(memberNos), true, index, count, key);
	}

	/// <summary>
	/// Reply: key, count, score numbers, result. The window starts index-1 places above the member
	/// (index counts from 1, so index 1 starts at the member) and holds count scores.
	/// </summary>
	static void ReplyScoresAround(string handler, int rankingNum, long memberNo, bool previous, int index, int count, int key)
	{
		int code = SessionCode();
		Ranking r = Obj<Ranking>(rankingNum);
		if (code == RESULT_SUCCESS && r == null) code = RESULT_NOT_FOUND;
		if (code == RESULT_SUCCESS && (index < 1 || count < 1)) code = RESULT_INVALID_PARAMETER;
		List<ScoreRef> standings = code == RESULT_SUCCESS && !previous ? Standings(r, null) : new List<ScoreRef>();
		int at = standings.FindIndex(sc => sc.memberNo == memberNo);
		List<object> page = new List<object>();
		if (at >= 0) {
			for (int i = Math.Max(0, at - (index - 1)); i < standings.Count && page.Count < count; i++) page.Add(NewHandle(standings[i]));
		}
		List<object> fields = new List<object> { key, page.Count };
		fields.AddRange(page);
		fields.Add(code);
		Reply(handler, Fields(fields.ToArray()));
	}

	public static void hsp_ranking_queryScoresAroundMemberNo(int rankingNum, long memberNo, int period, int index, int count, int key)
	{
		ReplyScoresAround("hsp_ranking_queryScoresAroundMemberNo_onScoresReceive", rankingNum, memberNo, false, index, count, key);
	}

	public static void hsp_ranking_queryPreviousScoresAroundMemberNo(int rankingNum, long memberNo, int period, int index, int count, int key)
	{
		ReplyScoresAround("hsp_ranking_queryPreviousScoresAroundMemberNo_onScoresReceive", rankingNum, memberNo, true, index, count, key);
	}

	static Ranking RankingObj(int num) { return Obj<Ranking>(num) ?? new Ranking { name = string.Empty, unit = string.Empty }; }

	public static int hsp_ranking_getFactor(int rankingNum) { return RankingObj(rankingNum).factor; }
	public static IntPtr hsp_ranking_getName(int rankingNum) { return Str(RankingObj(rankingNum).name); }
	public static IntPtr hsp_ranking_getUnit(int rankingNum) { return Str(RankingObj(rankingNum).unit); }

	public static IntPtr hsp_ranking_toString(int rankingNum)
	{
		Ranking r = RankingObj(rankingNum);
		return Str(string.Format("HSPRanking [gameNo={0}, factor={1}, name={2}, unit={3}]", r.gameNo, r.factor, r.name, r.unit));
	}

	static ScoreRef ScoreObj(int num) { return Obj<ScoreRef>(num) ?? new ScoreRef { extraData = string.Empty }; }

	public static long hsp_score_getScore(int scoreNum) { return (long)ScoreObj(scoreNum).score; }
	public static int hsp_score_getGrade(int scoreNum) { return ScoreObj(scoreNum).grade; }
	public static long hsp_score_getMemberNo(int scoreNum) { return ScoreObj(scoreNum).memberNo; }
	public static IntPtr hsp_score_getExtraData(int scoreNum) { return Str(ScoreObj(scoreNum).extraData); }
	#endregion

	#region Amigo (mates, blocks, follows)
	enum RelationKind { Proposal, Mate, Block, ProposalBlock, Follow }

	/// <summary>A relation from memberNo to opponentMemberNo; mates hold one each way.</summary>
	class Relation
	{
		public long memberNo, opponentMemberNo;
		public RelationKind kind;
		public long socialPoint;
		public string extraData = string.Empty;
		public string regDate;
	}

	const int MATES_LIMIT = 100;
	static readonly List<Relation> sRelations = new List<Relation>();

	static Relation FindRelation(long from, long to, RelationKind kind)
	{
		return sRelations.Find(r => r.memberNo == from && r.opponentMemberNo == to && r.kind == kind);
	}

	static void AddRelation(long from, long to, RelationKind kind)
	{
		if (FindRelation(from, to, kind) == null) {
			sRelations.Add(new Relation { memberNo = from, opponentMemberNo = to, kind = kind, regDate = Now() });
		}
	}

	static void RemoveRelation(long from, long to, RelationKind kind)
	{
		sRelations.RemoveAll(r => r.memberNo == from && r.opponentMemberNo == to && r.kind == kind);
	}

	/// <summary>How from relates to to, as a detailed profile tells it: blocking, following (or mates) or none.</summary>
	static int RelationType(Member from, Member to)
	{
		if (from == null || to == null) return (int)HSPDetailedProfile.HSPRelationType.HSP_RELATIONTYPE_NONE;
		if (FindRelation(from.memberNo, to.memberNo, RelationKind.Block) != null) return (int)HSPDetailedProfile.HSPRelationType.HSP_RELATIONTYPE_BLOCK;
		if (FindRelation(from.memberNo, to.memberNo, RelationKind.Follow) != null || FindRelation(from.memberNo, to.memberNo, RelationKind.Mate) != null) {
			return (int)HSPDetailedProfile.HSPRelationType.HSP_RELATIONTYPE_FOLLOW;
		}
		return (int)HSPDetailedProfile.HSPRelationType.HSP_RELATIONTYPE_NONE;
	}

	static int CountRelations(long from, RelationKind kind)
	{
		return sRelations.FindAll(r => r.memberNo == from && r.kind == kind).Count;
	}

	/// <summary>
	/// Runs change for every member number (after the checks every change shares) and replies with
	/// key, count, (member, opponent, per-member result) each, result code.
	/// </summary>
	static void ChangeRelations(string handler, long[] memberNos, int key, Func<long, long, HSPAmigo.RelationResultType> change)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && memberNos.Length == 0) code = RESULT_INVALID_PARAMETER;
		List<object> fields = new List<object> { key, code == RESULT_SUCCESS ? memberNos.Length : 0 };
		if (code == RESULT_SUCCESS) {
			long me = sMember.memberNo;
			foreach (long other in memberNos) {
				HSPAmigo.RelationResultType result;
				if (other == me || FindMember(other) == null) result = AmigoNotExist;
				else result = change(me, other);
				fields.Add(me);
				fields.Add(other);
				fields.Add((int)result);
			}
		}
		fields.Add(code);
		Reply(handler, Fields(fields.ToArray()));
	}

	static bool Blocked(long me, long other)
	{
		return FindRelation(other, me, RelationKind.Block) != null || FindRelation(me, other, RelationKind.Block) != null;
	}

	static void MakeMates(long me, long other)
	{
		RemoveRelation(me, other, RelationKind.Proposal);
		RemoveRelation(other, me, RelationKind.Proposal);
		AddRelation(me, other, RelationKind.Mate);
		AddRelation(other, me, RelationKind.Mate);
	}

	public static void hsp_amigo_proposeMates(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_proposeMates_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.Mate) != null) return AmigoAlready;
			if (Blocked(me, other) || FindRelation(other, me, RelationKind.ProposalBlock) != null) return AmigoBlocked;
			if (CountRelations(me, RelationKind.Mate) >= MATES_LIMIT) return AmigoLimit;
			// A proposal to someone who proposed first makes both mates at once.
			if (FindRelation(other, me, RelationKind.Proposal) != null) MakeMates(me, other);
			else if (FindRelation(me, other, RelationKind.Proposal) != null) return AmigoAlready;
			else AddRelation(me, other, RelationKind.Proposal);
			return AmigoSuccess;
		});
	}

	public static void hsp_amigo_acceptMates(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_acceptMates_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(other, me, RelationKind.Proposal) == null) return AmigoNoRelation;
			if (CountRelations(me, RelationKind.Mate) >= MATES_LIMIT) return AmigoLimit;
			MakeMates(me, other);
			return AmigoSuccess;
		});
	}

	public static void hsp_amigo_rejectMates(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_rejectMates_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(other, me, RelationKind.Proposal) == null) return AmigoNoRelation;
			RemoveRelation(other, me, RelationKind.Proposal);
			return AmigoSuccess;
		});
	}

	public static void hsp_amigo_dismissMates(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_dismissMates_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.Mate) == null) return AmigoNoRelation;
			RemoveRelation(me, other, RelationKind.Mate);
			RemoveRelation(other, me, RelationKind.Mate);
			return AmigoSuccess;
		});
	}

	public static void hsp_amigo_deleteMatesProposal(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_deleteMatesProposal_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.Proposal) == null) return AmigoNoRelation;
			RemoveRelation(me, other, RelationKind.Proposal);
			return AmigoSuccess;
		});
	}

	public static void hsp_amigo_blockMates(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_blockMates_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.Block) != null) return AmigoAlready;
			// Blocking ends being mates and any proposal between the two.
			RemoveRelation(me, other, RelationKind.Mate);
			RemoveRelation(other, me, RelationKind.Mate);
			RemoveRelation(me, other, RelationKind.Proposal);
			RemoveRelation(other, me, RelationKind.Proposal);
			AddRelation(me, other, RelationKind.Block);
			return AmigoSuccess;
		});
	}

	public static void hsp_amigo_blockProposalMates(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_blockProposalMates_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.ProposalBlock) != null) return AmigoAlready;
			// The proposal from the other member goes, and no new one can come.
			RemoveRelation(other, me, RelationKind.Proposal);
			AddRelation(me, other, RelationKind.ProposalBlock);
			return AmigoSuccess;
		});
	}

	public static void hsp_amigo_cancelBlockMates(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_cancelBlockMates_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.Block) == null && FindRelation(me, other, RelationKind.ProposalBlock) == null) return AmigoNoRelation;
			RemoveRelation(me, other, RelationKind.Block);
			RemoveRelation(me, other, RelationKind.ProposalBlock);
			return AmigoSuccess;
		});
	}

	public static void hsp_amigo_requestSetFollowers(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_requestSetFollowers_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.Follow) != null) return AmigoAlready;
			if (Blocked(me, other)) return AmigoBlocked;
			AddRelation(me, other, RelationKind.Follow);
			return AmigoSuccess;
		});
	}

	public static void hsp_amigo_dismissFollowers(long[] memberNos, int key)
	{
		ChangeRelations("hsp_amigo_dismissFollowers_onReceive", memberNos, key, (me, other) => {
			if (FindRelation(me, other, RelationKind.Follow) == null) return AmigoNoRelation;
			RemoveRelation(me, other, RelationKind.Follow);
			return AmigoSuccess;
		});
	}

	public static void hsp_amigo_requestAutoAddMates(long[] memberNos, int key)
	{
		// Mates without a proposal; members that do not exist, are blocked or are over the limit are
		// left out.
		int code = SessionCode();
		if (code == RESULT_SUCCESS && memberNos.Length == 0) code = RESULT_INVALID_PARAMETER;
		if (code == RESULT_SUCCESS) {
			long me = sMember.memberNo;
			foreach (long other in memberNos) {
				if (other != me && FindMember(other) != null && !Blocked(me, other) && CountRelations(me, RelationKind.Mate) < MATES_LIMIT) {
					MakeMates(me, other);
				}
			}
		}
		Reply("hsp_amigo_requestAutoAddMates_onResult", Fields(key, code));
	}

	/// <summary>Member numbers on the other side of the logged-in member's relations of a kind.</summary>
	static List<long> Opponents(RelationKind kind, bool toMe)
	{
		List<long> list = new List<long>();
		if (!LoggedIn) return list;
		foreach (Relation r in sRelations) {
			if (r.kind != kind) continue;
			if (!toMe && r.memberNo == sMember.memberNo) list.Add(r.opponentMemberNo);
			if (toMe && r.opponentMemberNo == sMember.memberNo) list.Add(r.memberNo);
		}
		return list;
	}

	static void ReplyCount(string handler, List<long> members, int key)
	{
		int code = SessionCode();
		Reply(handler, Fields(key, code == RESULT_SUCCESS ? (long)members.Count : 0L, code));
	}

	/// <summary>Reply: key, count, member numbers, result. The index counts from 0.</summary>
	static void ReplyMembers(string handler, List<long> members, long index, long count, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && (index < 0 || count < 1)) code = RESULT_INVALID_PARAMETER;
		List<object> page = new List<object>();
		if (code == RESULT_SUCCESS) {
			for (long i = index; i < members.Count && page.Count < count; i++) page.Add(members[(int)i]);
		}
		List<object> fields = new List<object> { key, page.Count };
		fields.AddRange(page);
		fields.Add(code);
		Reply(handler, Fields(fields.ToArray()));
	}

	static bool ToMe(int proposedType) { return proposedType == (int)HSPAmigo.ProposedType.TO_ME; }

	public static void hsp_amigo_queryProposedMatesCount(int proposedType, int key)
	{
		ReplyCount("hsp_amigo_queryProposedMatesCount_onReceive", Opponents(RelationKind.Proposal, ToMe(proposedType)), key);
	}

	public static void hsp_amigo_queryProposedMates(int proposedType, long index, long count, int key)
	{
		ReplyMembers("hsp_amigo_queryProposedMates_onReceive", Opponents(RelationKind.Proposal, ToMe(proposedType)), index, count, key);
	}

	public static void hsp_amigo_queryAmigoMatesCount(int key)
	{
		ReplyCount("hsp_amigo_queryAmigoMatesCount_onReceive", Opponents(RelationKind.Mate, false), key);
	}

	public static void hsp_amigo_queryAmigoMates(long index, long count, int key)
	{
		ReplyMembers("hsp_amigo_queryAmigoMates_onReceive", Opponents(RelationKind.Mate, false), index, count, key);
	}

	public static void hsp_amigo_queryAmigoBlockingMembersCount(int key)
	{
		ReplyCount("hsp_amigo_queryAmigoBlockingMembersCount_onReceive", Opponents(RelationKind.Block, false), key);
	}

	public static void hsp_amigo_queryAmigoBlockingMembers(long index, long count, int key)
	{
		ReplyMembers("hsp_amigo_queryAmigoBlockingMembers_onReceive", Opponents(RelationKind.Block, false), index, count, key);
	}

	/// <summary>FROM_ME: members the logged-in member follows; TO_ME: its followers; USER: both ways.</summary>
	static List<long> Following(int followingType)
	{
		List<long> fromMe = Opponents(RelationKind.Follow, false);
		if (followingType == (int)HSPAmigo.FollowingType.FROM_ME) return fromMe;
		List<long> toMe = Opponents(RelationKind.Follow, true);
		if (followingType == (int)HSPAmigo.FollowingType.TO_ME) return toMe;
		return fromMe.FindAll(m => toMe.Contains(m));
	}

	public static void hsp_amigo_queryFollowingCount(int followingType, int key)
	{
		ReplyCount("hsp_amigo_queryFollowingCount_onReceive", Following(followingType), key);
	}

	public static void hsp_amigo_queryFollowingList(int followingType, long index, long count, int key)
	{
		ReplyMembers("hsp_amigo_queryFollowingList_onReceive", Following(followingType), index, count, key);
	}

	public static void hsp_amigo_queryMatesLimitCount(int key)
	{
		int code = SessionCode();
		Reply("hsp_amigo_queryMatesLimitCount_onReceive", Fields(key, (long)MATES_LIMIT, code));
	}

	/// <summary>
	/// Reply: key, count, then per relation group id, member, opponent, relation code, social point,
	/// extra data, registration date; result. Only relations of the logged-in member to the members
	/// given, or (all) every relation between the given members and anyone.
	/// </summary>
	static void ReplyRelations(string handler, long[] memberNos, bool all, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && memberNos.Length == 0) code = RESULT_INVALID_PARAMETER;
		List<Relation> found = new List<Relation>();
		if (code == RESULT_SUCCESS) {
			List<long> given = new List<long>(memberNos);
			foreach (Relation r in sRelations) {
				bool mine = r.memberNo == sMember.memberNo && given.Contains(r.opponentMemberNo);
				bool theirs = given.Contains(r.memberNo) && (all || r.opponentMemberNo == sMember.memberNo);
				if (mine || theirs) found.Add(r);
			}
		}
		List<object> fields = new List<object> { key, found.Count };
		foreach (Relation r in found) {
			fields.Add("AMIGO");
			fields.Add(r.memberNo);
			fields.Add(r.opponentMemberNo);
			fields.Add((int)CodeOf(r.kind));
			fields.Add(r.socialPoint);
			fields.Add(r.extraData);
			fields.Add(r.regDate);
		}
		fields.Add(code);
		Reply(handler, Fields(fields.ToArray()));
	}

	public static void hsp_amigo_queryRelations(long[] memberNos, int key)
	{
		ReplyRelations("hsp_amigo_queryRelations_onReceive", memberNos, false, key);
	}

	public static void hsp_amigo_queryRelationsAll(long[] memberNos, int key)
	{
		ReplyRelations("hsp_amigo_queryRelationsAll_onReceive", memberNos, true, key);
	}

	/// <summary>The logged-in member's mate relation to memberNo, which holds social point and extra data.</summary>
	static int MateCode(long memberNo, out Relation mate)
	{
		mate = null;
		int code = SessionCode();
		if (code != RESULT_SUCCESS) return code;
		mate = FindRelation(sMember.memberNo, memberNo, RelationKind.Mate);
		return mate != null ? RESULT_SUCCESS : RESULT_NOT_FOUND;
	}

	public static void hsp_amigo_requestSetSocialPoint(int socialPointType, long memberNo, long socialPoint, int key)
	{
		Relation mate;
		int code = MateCode(memberNo, out mate);
		if (code == RESULT_SUCCESS) {
			// ADD adds to the point, UPDATE replaces it.
			if (socialPointType == (int)HSPAmigo.SocialPointType.ADD) mate.socialPoint += socialPoint;
			else mate.socialPoint = socialPoint;
		}
		Reply("hsp_amigo_requestSetSocialPoint_onResult", Fields(key, code));
	}

	public static void hsp_amigo_querySocialPoint(long memberNo, int key)
	{
		Relation mate;
		int code = MateCode(memberNo, out mate);
		Reply("hsp_amigo_querySocialPoint_onReceive", Fields(key, mate != null ? mate.socialPoint : 0L, code));
	}

	public static void hsp_amigo_requestSetExtraData(long memberNo, string extraData, int key)
	{
		Relation mate;
		int code = MateCode(memberNo, out mate);
		if (code == RESULT_SUCCESS) mate.extraData = extraData ?? string.Empty;
		Reply("hsp_amigo_requestSetExtraData_onResult", Fields(key, code));
	}

	public static void hsp_amigo_queryExtraData(long memberNo, int key)
	{
		Relation mate;
		int code = MateCode(memberNo, out mate);
		Reply("hsp_amigo_queryExtraData_onReceive", Fields(key, mate != null ? mate.extraData : string.Empty, code));
	}
	#endregion

	#region Social
	public static void hsp_social_queryHSPMemberNos(string[] idpIds, int key)
	{
		int code = SessionCode();
		List<object> found = new List<object>();
		if (code == RESULT_SUCCESS) {
			foreach (string idpId in idpIds) {
				foreach (Member m in sMembers.Values) {
					if (m.idpIds.ContainsValue(idpId)) {
						found.Add(idpId);
						found.Add(m.memberNo);
						break;
					}
				}
			}
		}
		List<object> fields = new List<object> { key, found.Count / 2 };
		fields.AddRange(found);
		fields.Add(code);
		Reply("hsp_social_queryHSPMemberNos_onHSPMemberNosReceive", Fields(fields.ToArray()));
	}

	public static void hsp_social_queryIdpIds(long[] memberNos, int key)
	{
		int code = SessionCode();
		List<object> found = new List<object>();
		if (code == RESULT_SUCCESS) {
			foreach (long memberNo in memberNos) {
				Member m = FindMember(memberNo);
				if (m == null || m.idpIds.Count == 0 || found.Contains(memberNo)) continue;
				found.Add(memberNo);
				found.Add(new List<string>(m.idpIds.Values)[0]);
			}
		}
		List<object> fields = new List<object> { key, found.Count / 2 };
		fields.AddRange(found);
		fields.Add(code);
		Reply("hsp_social_queryIdpIds_onOauthIDsReceive", Fields(fields.ToArray()));
	}

	public static void hsp_social_loadFriends(int globalIdp, int index, int count, int key)
	{
		// This device's accounts at Facebook, Google and the like have no friends on this platform.
		int code = SessionCode();
		if (code == RESULT_SUCCESS && (index < 0 || count < 1)) code = RESULT_INVALID_PARAMETER;
		Reply("hsp_social_loadFriends_onCompletion", Fields(key, 0, code));
	}
	#endregion

	#region Profiles
	public static void hsp_profile_loadProfiles(long[] memberNos, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && memberNos.Length == 0) code = RESULT_INVALID_PARAMETER;
		List<object> found = new List<object>();
		if (code == RESULT_SUCCESS) {
			foreach (long memberNo in memberNos) {
				Member m = FindMember(memberNo);
				if (m != null) found.Add(NewHandle(new ProfileRef { member = m }));
			}
		}
		List<object> fields = new List<object> { key, found.Count };
		fields.AddRange(found);
		fields.Add(code);
		Reply("hsp_profile_loadProfiles_onProfilesLoad", Fields(fields.ToArray()));
	}

	public static void hsp_profile_loadDetailedProfile(int profileNum, int key)
	{
		int code = SessionCode();
		ProfileRef p = Obj<ProfileRef>(profileNum);
		if (code == RESULT_SUCCESS && (p == null || !sMembers.ContainsKey(p.member.memberNo))) code = RESULT_NOT_FOUND;
		Reply("hsp_profile_loadDetailedProfile_onDetailedProfileLoad", Fields(key, code == RESULT_SUCCESS ? NewHandle(p) : -1, code));
	}

	public static long hsp_profile_getMemberNo(int profileNum) { return ProfileMember(profileNum).memberNo; }
	public static IntPtr hsp_profile_getNickname(int profileNum) { return Str(ProfileMember(profileNum).nickname); }
	public static IntPtr hsp_profile_getLastLoginDate(int profileNum) { return Str(ProfileMember(profileNum).lastLoginDate); }
	// Nobody can upload a picture on this machine, so members have no profile image.
	public static IntPtr hsp_profile_getProfileImageURL(int profileNum, bool thumbnail) { return Str(string.Empty); }

	public static void hsp_myProfile_loadMyProfile(int key)
	{
		int code = SessionCode();
		int num = code == RESULT_SUCCESS ? NewHandle(new ProfileRef { member = sMember }) : -1;
		Reply("hsp_myProfile_loadMyProfile_onMyProfileLoad", Fields(key, num, code));
	}

	/// <summary>A report changes the logged-in member, whose profile it must be.</summary>
	static int MyProfileCode(int myProfileNum)
	{
		int code = SessionCode();
		ProfileRef p = Obj<ProfileRef>(myProfileNum);
		if (code == RESULT_SUCCESS && (p == null || p.member != sMember)) code = RESULT_INVALID_PARAMETER;
		return code;
	}

	public static void hsp_myProfile_reportNickname(int myProfileNum, string nickname, int key)
	{
		int code = MyProfileCode(myProfileNum);
		if (code == RESULT_SUCCESS && string.IsNullOrEmpty(nickname)) code = RESULT_INVALID_PARAMETER;
		if (code == RESULT_SUCCESS) {
			sMember.nickname = nickname;
			sMember.nicknameChanged = true;
		}
		Reply("hsp_myProfile_reportNickname_onReport", Fields(key, code));
	}

	public static void hsp_myProfile_reportGender(int myProfileNum, int gender, int key)
	{
		int code = MyProfileCode(myProfileNum);
		if (code == RESULT_SUCCESS) sMember.gender = gender;
		Reply("hsp_myProfile_reportGender_onReport", Fields(key, code));
	}

	public static void hsp_myProfile_reportTodayWords(int myProfileNum, string todayWords, int key)
	{
		int code = MyProfileCode(myProfileNum);
		if (code == RESULT_SUCCESS) sMember.todayWords = todayWords ?? string.Empty;
		Reply("hsp_myProfile_reportTodayWords_onReport", Fields(key, code));
	}

	public static void hsp_myProfile_uploadProfileImage(int myProfileNum, int key)
	{
		// The device would open its picture picker; there is none here, so the user cancels.
		int code = MyProfileCode(myProfileNum);
		Reply("hsp_myProfile_uploadProfileImage_onUpload", Fields(key, code == RESULT_SUCCESS ? RESULT_CANCELED : code));
	}

	public static long hsp_myProfile_getMemberNo(int myProfileNum) { return ProfileMember(myProfileNum).memberNo; }
	public static IntPtr hsp_myProfile_getNickname(int myProfileNum) { return Str(ProfileMember(myProfileNum).nickname); }
	public static IntPtr hsp_myProfile_getProfileImageURL(int myProfileNum, bool thumbnail) { return Str(string.Empty); }
	#endregion

	#region Member data storage
	public static void hsp_memberDataStorage_loadMemberData(string[] keys, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && keys.Length == 0) code = RESULT_INVALID_PARAMETER;
		List<object> found = new List<object>();
		if (code == RESULT_SUCCESS) {
			foreach (string dataKey in keys) {
				string value;
				if (sMember.data.TryGetValue(dataKey, out value) && !found.Contains(dataKey)) {
					found.Add(dataKey);
					found.Add(value);
				}
			}
		}
		List<object> fields = new List<object> { key, found.Count / 2 };
		fields.AddRange(found);
		fields.Add(code);
		Reply("hsp_memberDataStorage_loadMemberData_onMemberDataLoad", Fields(fields.ToArray()));
	}

	public static void hsp_memberDataStorage_saveMemberData(string[] keys, string[] values, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && (keys.Length == 0 || keys.Length != values.Length)) code = RESULT_INVALID_PARAMETER;
		if (code == RESULT_SUCCESS) {
			for (int i = 0; i < keys.Length; i++) sMember.data[keys[i]] = values[i] ?? string.Empty;
		}
		Reply("hsp_memberDataStorage_saveMemberData_onMemberDataSave", Fields(key, code));
	}

	public static void hsp_memberDataStorage_removeMemberData(string[] keys, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && keys.Length == 0) code = RESULT_INVALID_PARAMETER;
		if (code == RESULT_SUCCESS) {
			foreach (string dataKey in keys) sMember.data.Remove(dataKey);
		}
		Reply("hsp_memberDataStorage_removeMemberData_onMemberDataRemove", Fields(key, code));
	}
	#endregion

	#region Payment and item delivery
	/// <summary>An item bought and waiting to be delivered to a member.</summary>
	class DeliveryItem { public long itemSeq; public long memberNo; public long sentMemberNo; public string itemId; public string storeId; public int quantity; }

	static readonly List<DeliveryItem> sDeliveries = new List<DeliveryItem>();

	/// <summary>
	/// The store's payment screen: the user cancels, unless a test set this purchase paid. A paid
	/// product waits as an item for the receiver until the game finishes its delivery.
	/// </summary>
	static int Purchase(string productId, long receiverNo, long senderNo)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && (string.IsNullOrEmpty(productId) || FindMember(receiverNo) == null)) code = RESULT_INVALID_PARAMETER;
		if (code == RESULT_SUCCESS && !stubPurchasePaid) code = RESULT_CANCELED;
		if (code == RESULT_SUCCESS) {
			stubPurchasePaid = false;
			sSerial++;
			sDeliveries.Add(new DeliveryItem { itemSeq = sSerial, memberNo = receiverNo, sentMemberNo = senderNo, itemId = productId, storeId = sMarketCode, quantity = 1 });
		}
		return code;
	}

	public static void hsp_payment_purchase(string productId, int key)
	{
		int code = Purchase(productId, LoggedIn ? sMember.memberNo : 0, LoggedIn ? sMember.memberNo : 0);
		Reply("hsp_payment_purchase_onPurchase", Fields(key, code));
	}

	public static void hsp_payment_purchaseForGift(string productId, long memberNo, int key)
	{
		int code = Purchase(productId, memberNo, LoggedIn ? sMember.memberNo : 0);
		Reply("hsp_payment_purchase_onPurchase", Fields(key, code));
	}

	public static void hsp_payment_requestProductInfos(int key)
	{
		// No products are registered for the game on this platform.
		Reply("hsp_payment_requestProductInfos_onProductInfos", Fields(key, 0, SessionCode()));
	}

	public static void hsp_payment_requestGoogleIabProductInfos(string[] productIds, int key)
	{
		// There is no Google Play store on this machine to describe the products.
		Reply("hsp_payment_requestGoogleIabProductInfos_onProductInfos", Fields(key, 0));
	}

	public static void hsp_itemDelivery_requestItemDelivery(int key)
	{
		int code = SessionCode();
		List<DeliveryItem> items = code == RESULT_SUCCESS ? sDeliveries.FindAll(d => d.memberNo == sMember.memberNo) : new List<DeliveryItem>();
		// The transaction id is the sequence of the first waiting item (0 when nothing waits).
		long transactionId = items.Count > 0 ? items[0].itemSeq : 0;
		List<object> fields = new List<object> { key, transactionId, items.Count };
		foreach (DeliveryItem d in items) fields.Add(NewHandle(d));
		fields.Add(items.Count > 0 ? "receipt-" + transactionId : string.Empty);
		fields.Add(code);
		Reply("hsp_itemDelivery_requestItemDelivery_onRequestItemDelivery", Fields(fields.ToArray()));
	}

	public static void hsp_itemDelivery_finishItemDelivery(long transactionId, long[] itemSeqs)
	{
		if (!LoggedIn) return;
		List<long> seqs = new List<long>(itemSeqs);
		sDeliveries.RemoveAll(d => d.memberNo == sMember.memberNo && seqs.Contains(d.itemSeq));
	}

	static DeliveryItem Delivery(int num) { return Obj<DeliveryItem>(num) ?? new DeliveryItem { itemId = string.Empty, storeId = string.Empty }; }

	public static IntPtr hsp_itemInfo_getItemId(int itemNum) { return Str(Delivery(itemNum).itemId); }
	public static long hsp_itemInfo_getItemSequence(int itemNum) { return Delivery(itemNum).itemSeq; }
	public static int hsp_itemInfo_getQuantity(int itemNum) { return Delivery(itemNum).quantity; }
	public static long hsp_itemInfo_getSentMemberNo(int itemNum) { return Delivery(itemNum).sentMemberNo; }
	public static IntPtr hsp_itemInfo_getStoreId(int itemNum) { return Str(Delivery(itemNum).storeId); }
	#endregion

	#region CGP promotion, messages, util, service properties
	// No cross promotion runs on this platform: every shape has none. Custom data is kept.
	static readonly Dictionary<string, long> sCustomData = new Dictionary<string, long>();
	static bool sPushEnabled = true;

	public static void hsp_cgp_checkPromotion(int key)
	{
		int code = SessionCode();
		List<object> fields = new List<object> { key };
		Array shapes = Enum.GetValues(typeof(HSPCGP.HSPShapeType));
		fields.Add(code == RESULT_SUCCESS ? shapes.Length : 0);
		if (code == RESULT_SUCCESS) {
			foreach (object shape in shapes) {
				fields.Add((int)shape);
				fields.Add((int)HSPCGP.HSPPromotionState.STATE_NO_PROMOTION);
			}
		}
		fields.Add(code);
		Reply("hsp_cgp_checkPromotion_onCheckPromotion", Fields(fields.ToArray()));
	}

	public static void hsp_cgp_sendCustomData(string dataKey, long value, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS && string.IsNullOrEmpty(dataKey)) code = RESULT_INVALID_PARAMETER;
		if (code == RESULT_SUCCESS) sCustomData[dataKey] = value;
		Reply("hsp_cgp_sendCustomData_onSendCustomData", Fields(key, code));
	}

	public static void hsp_message_queryNewNoticeCount(int key)
	{
		// Nobody posts notices on this platform.
		Reply("hsp_message_queryNewNoticeCount_onNewNoticeCountReceive", Fields(key, 0, SessionCode()));
	}

	public static bool hsp_message_isEnablePushNotification() { return sPushEnabled; }

	public static void hsp_message_setPushNotification(bool enable, int key)
	{
		int code = SessionCode();
		if (code == RESULT_SUCCESS) sPushEnabled = enable;
		Reply("hsp_message_setPushNotification_onPushNotificationSet", Fields(key, code));
	}

	public static IntPtr hsp_util_getCountryCode() { return Str(sLocale); }
	public static IntPtr hsp_util_getHSPVersion() { return Str("stand-in"); }

	public static void hsp_serviceProperties_loadServiceProperties(int key)
	{
		Reply("hsp_serviceProperties_loadServiceProperties_onServicePropertiesLoad", Fields(key, sInitialized ? RESULT_SUCCESS : RESULT_NOT_INITIALIZED));
	}

	/// <summary>The game server ("GS") is the one the setting HSP_GS_ADDRESS names.</summary>
	public static IntPtr hsp_serviceProperties_getServerAddress(int serverName)
	{
		string address = null;
		if (serverName == (int)HSPServiceProperties.HSPServerName.GS) {
			address = Environment.GetEnvironmentVariable("HSP_GS_ADDRESS");
			if (string.IsNullOrEmpty(address)) address = "127.0.0.1:8080";
		}
		return Str(address);
	}

	public static int hsp_serviceProperties_getLaunchingState() { return 0; }
	#endregion
}
