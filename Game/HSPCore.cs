using System;
using System.Collections.Generic;

using NE.Hsp;

/// <summary>
/// HSP 코어를 제어한다.
/// </summary>
public class HSPCore
{	
	/// <summary>
	/// Set only by CreateInstance after the native side reports success. Until then GetInstance
	/// returns null, and a later failed creation leaves the earlier object in place.
	/// </summary>
	private static HSPCore instance = null;
	
	/// <summary>
	/// HSP 코어의 로그인 이후 이벤트를 수신하는 리스너
	/// </summary>
	public interface HSPAfterLoginListener
	{
		/// <summary>
		/// 로그인 이후 진행 이벤트<br/>
		/// HSP 로그인이 성공한 이후에 호출된다.<br/>
		/// 이 콜백의 호출을 완료하지 전부터 게임측에서 HSP로그인이 끝났다고 판단하는 경우가 있으므로,<br/>
		/// 재시작 처리의 게임측의 재접속 결과를 정상적으로 받을 수 없게 되는 것으로 처리를 차단할 것.
		/// </summary>
		void OnAfterLogin();
	}

	/// <summary>
	/// HSP 코어의 로그아웃 이후 이벤트를 수신하는 리스너
	/// </summary>
	public interface HSPAfterLogoutListener
	{
		/// <summary>
		/// 로그아웃 이후 진행 이벤트<br/>
		/// 어플리케이션 종료 등에 의해 HSP 로그아웃이 성공한 이후에 호출된다.<br/>
		/// 이 콜백의 호출을 완료 하기 전에 게임측에서 로그아웃이 완료됐음을 판단하는 경우가 있으므로,<br/>
		/// 로그아웃 진행중임을 나타내는 유저 인터페이스 처리 등에서 블로킹 하지 마십시오.<br/>
		/// 내부 처리는 따로 호출하는 HSPGame.RestartApp의 처리와 거의 같으므로<br/>
		/// RestartApp의 직전 또는 직후에 호출되는 일이 많습니다.
		/// </summary>
		void OnAfterLogout();
	}

	/// <summary>
	/// HSP 코어의 계정 초기화 후 이벤트를 수신하는 리스너
	/// </summary>
	public interface HSPAfterResetAccountListener
	{
		/// <summary>
		/// 계정 초기화 후 이벤트<br/>
		/// 계정 초기화에 성공한 후 호출된다.
		/// </summary>
		void OnAfterResetAccount();
	}

	/// <summary>
	/// HSP 코어의 계정 매핑 후 이벤트를 수신하는 리스너
	/// </summary>
	public interface HSPAfterMappingToAccountListener
	{
		/// <summary>
		/// 계정 매핑 후 이벤트<br/>
		/// 계정 매핑에 성공한 후 호출된다.
		/// </summary>
		void OnAfterMappingToAccount();
	}

	/// <summary>
	/// HSP 코어의 로그인 전 이벤트를 수신하는 리스너
	/// </summary>
	public interface HSPBeforeLoginListener
	{
	    /// <summary>
	    /// 로그인 전 진행 이벤트<br/>
	    /// 로그인 실행 직후에 호출된다.
	    /// </summary>
		void OnBeforeLogin();
	}

	/// <summary>
	/// HSP 코어의 로그 아웃 전 이벤트를 수신하는 리스너
	/// </summary>
	public interface HSPBeforeLogoutListener
	{
		/// <summary>
		/// 로그아웃 전 진행 이벤트<br/>
		/// 로그아웃 실행 직후에 호출된다.
		/// </summary>
		void OnBeforeLogout();
	}

	/// <summary>
	/// HSP 코어의 계정 초기화 전 이벤트를 수신하는 리스너
	/// </summary>
	public interface HSPBeforeResetAccountListener
	{
		/// <summary>
		/// 계정 초기화 전 이벤트<br/>
		/// 계정 초기화 실행 직후에 호출된다.
		/// </summary>
		void OnBeforeResetAccount();
	}

	/// <summary>
	/// HSP 코어의 계정 매핑 전 이벤트를 수신하는 리스너
	/// </summary>
	public interface HSPBeforeMappingToAccountListener
	{
		/// <summary>
		/// 계정 매핑 전 이벤트<br/>
		/// 계정 매핑 실행 직후에 호출된다.
		/// </summary>
		void OnBeforeMappingToAccount();
	}
	
	/// <summary>
	/// HSP 로그인 유형
	/// </summary>
	public enum HSPLoginType
	{
		/// <summary>
		/// 미로그인<br/>
		/// 로그인하지 않은 상태를 나타냅니다.
		/// </summary>
		UNKNOWN,

		/// <summary>
		/// 게스트<br/>
		/// 만들어진 계정으로 로그인한 상태를 나타냅니다.
		/// </summary>
		GUEST,

		/// <summary>
		/// PRIVILIX IDP
		/// </summary>
		GSQUARE,

		/// <summary>
		/// 페이스북
		/// </summary>
		FACEBOOK,

		/// <summary>
		/// 카카오
		/// </summary>
		KAKAO,

		/// <summary>
		/// 계정 생성 중입니다.
		/// </summary>
		CREATING_ACCOUNT,

		/// <summary>
		/// Toast
		/// </summary>
		TOAST,

		/// <summary>
		/// PAYCO
		/// </summary>
		PAYCO,

		/// <summary>
		/// Google
		/// </summary>
		GOOGLE
	}
	
	/// <summary>
	/// 계정 매핑 타입
	/// </summary>
	public enum HSPMappingType
	{
		/// <summary>
		/// Hangame Account에 매핑 합니다.
		/// </summary>
		HANGAME,

		/// <summary>
		/// Email Account에 매핑 합니다.
		/// </summary>
		EMAIL,

		/// <summary>
		/// Facebook Account에 매핑 합니다.
		/// </summary>
		FACEBOOK,

		/// <summary>
		/// Twitter Account에 매핑 합니다.
		/// </summary>
		TWITTER,

		/// <summary>
		/// Band Account에 매핑 합니다.
		/// </summary>
		BAND,

		/// <summary>
		/// Google Account에 매핑 합니다.
		/// </summary>
		GOOGLE,

		/// <summary>
		/// Guest member of this device
		/// </summary>
		GUEST_MEMBER_BY_DEVICE,

		/// <summary>
		/// Guest member of a guest account
		/// </summary>
		GUEST_MEMBER_BY_GUEST
	}
	
	/// <summary>
	/// OAuth 제공 유형
	/// </summary>
	public enum HSPOAuthProviderType
	{
		/// <summary>
		/// Twitter (Deprecated)
		/// </summary>
		TWITTER,

		/// <summary>
		/// Mixi (Deprecated)
		/// </summary>
		MIXI,

		/// <summary>
		/// Facebook
		/// </summary>
		FACEBOOK,

		/// <summary>
		/// Yahoo (Deprecated)
		/// </summary>
		YAHOO,

		/// <summary>
		/// Google
		/// </summary>
		GOOGLE,

		/// <summary>
		/// Hangame (Deprecated)
		/// </summary>
		HANGAME,

		/// <summary>
		/// Naver
		/// </summary>
		NAVER,

		/// <summary>
		/// Line (Deprecated)
		/// </summary>
		LINE,

		/// <summary>
		/// Kakao
		/// </summary>
		KAKAO,

		/// <summary>
		/// Gree (Deprecated)
		/// </summary>
		GREE,

		/// <summary>
		/// Hangame Ex (Deprecated)
		/// </summary>
		HANGAME_EX,

		/// <summary>
		/// GSquare (Deprecated)
		/// </summary>
		GSQUARE,

		/// <summary>
		/// Poketroket (Deprecated)
		/// </summary>
		POKETROKET,

		/// <summary>
		/// NeID (Deprecated)
		/// </summary>
		NEID,

		/// <summary>
		/// Guest
		/// </summary>
		GUEST,

		/// <summary>
		/// Email
		/// </summary>
		EMAIL,

		/// <summary>
		/// Hangame JP
		/// </summary>
		HANGAME_JP,

		/// <summary>
		/// Hangame JP Email
		/// </summary>
		HANGAME_JP_EMAIL,

		/// <summary>
		/// Payco
		/// </summary>
		PAYCO,

		/// <summary>
		/// Band
		/// </summary>
		BAND,

		/// <summary>
		/// Apple
		/// </summary>
		APPLE,

		/// <summary>
		/// Test IDP
		/// </summary>
		TESTIDP
	}
	
	/// <summary>
	/// HSP 상태
	/// </summary>
	public enum HSPState
	{
		/// <summary>
		/// HSP 초기화 중입니다.<br/>
		/// 내부에서 사용되는 상태입니다.
		/// </summary>
		HSP_STATE_INIT,

		/// <summary>
		/// HSP 계정으로 로그인 되어 있는 상태
		/// </summary>
		HSP_STATE_ONLINE,

		/// <summary>
		/// HSP 로그아웃 상태
		/// </summary>
		HSP_STATE_OFFLINE,

		/// <summary>
		/// HSP 에서 비정상 상태
		/// </summary>
		HSP_STATE_UNAVAILABLE
	}

	/// <summary>
	/// 로그인 콜백 인터페이스
	/// </summary>
	public interface HSPLoginCB
	{
		/// <summary>
		/// 로그인 콜백
		/// </summary>
		/// <param name="result">요청 결과</param>
		/// <param name="isPlayable">서비스 대상 게임 유저인지 여부 (true : 게임유저, false : 비게임유저)</param>
		void OnLogin(HSPResult result, bool isPlayable);
	}

	/// <summary>
	/// 로그아웃 콜백 인터페이스
	/// </summary>
	public interface HSPLogoutCB
	{
		/// <summary>
		/// 로그아웃 콜백
		/// </summary>
		/// <param name="result">요청 결과</param>
		void OnLogout(HSPResult result);
	}

	/// <summary>
	/// 일시 중지 콜백 인터페이스
	/// </summary>
	public interface HSPSuspendCB
	{
		/// <summary>
		/// 일시 중지 콜백
		/// </summary>
		/// <param name="result">요청 결과</param>
		void OnSuspend(HSPResult result);
	}

	/// <summary>
	/// 계정 초기화 콜백 인터페이스
	/// </summary>
	public interface HSPResetAccountCB
	{
		/// <summary>
		/// 계정 초기화 콜백
		/// </summary>
		/// <param name="result">요청 결과</param>
		void OnAccountReset(HSPResult result);
	}

	/// <summary>
	/// 계정 삭제 콜백 인터페이스
	/// </summary>
	public interface HSPWithdrawAccountCB
	{
		/// <summary>
		/// 계정 삭제 콜백
		/// </summary>
		/// <param name="result">요청 결과</param>
		void OnAccountWithdraw(HSPResult result);
	}

	/// <summary>
	/// 계정 매핑 시 호출될 콜백 인터페이스
	/// </summary>
	public interface HSPRequestMappingToAccountCB
	{
		/// <summary>
		/// 계정 매핑 시 호출될 콜백
		/// </summary>
		/// <param name="result">요청결과</param>
		void OnIdpIDMap(HSPResult result);
	}

	/// <summary>
	/// 계정 매핑 시 호출될 콜백 인터페이스
	/// </summary>
	public interface HSPReMappingAndMemberNoCB
	{
		/// <summary>
		/// 계정 매핑 시 호출될 콜백
		/// </summary>
		/// <param name="result">요청결과</param>
		/// <param name="prevMemberNo">기존 MemberNo</param>
		void OnIdpIDMap(HSPResult result, long prevMemberNo);
	}

	/// <summary>
	/// 서버 UTC 타임을 받아올 때 호출될 콜백 인터페이스
	/// </summary>
	public interface HSPRequestServerUTCCB
	{
		/// <summary>
		/// 서버 UTC 타임을 받아올 때 호출될 콜백
		/// </summary>
		/// <param name="serverTime">서버 시간</param>
		/// <param name="result">요청 결과</param>
		void OnServerUTCReceive(DateTime serverTime, HSPResult result);
	}

	/// <summary>
	/// 게스트 데이터 캡슐화 시 호출될 콜백 인터페이스
	/// </summary>
	public interface HSPRequestChangeGuestMemberNoCB
	{
		/// <summary>
		/// 게스트 데이터 캡슐화 시 호출될 콜백
		/// </summary>
		/// <param name="result">요청 결과</param>
		void OnChangeGuestMemberNo(HSPResult result);
	}


	/// <summary>
	/// Holds no state of its own. Every member reads from or calls into the plugin controller, so
	/// separate HSPCore objects all act on the same native core.
	/// </summary>
	public HSPCore()
	{

	}
	
	/// <summary>
	/// One object shared by all callers. GetServiceProperties hands back this same instance on
	/// every successful call rather than building a new one.
	/// </summary>
	private static HSPServiceProperties serviceProperties = new HSPServiceProperties();

	/// <summary>
	/// HSP 코어의 인스턴스를 생성한다.
	/// </summary>
	/// <param name="gameNo">HSP 게임 번호</param>
	/// <param name="gameID">HSP 게임 ID</param>
	/// <param name="gameVersion">게임 버전</param>
	/// <returns>HSP 코어 인스턴스가 정상 생성되면 <code>true</code> 반환</returns>
	public static bool CreateInstance(int gameNo, string gameID, string gameVersion) 
	{
		// HSPUnityPlugin.instance and its controller must already exist, or this line throws
		// before the native core is touched. The controller's object name is passed to the native
		// side along with the game number, ID and version.
		bool result = HSPUnityPluginController.hsp_core_createInstance(
			gameNo, gameID, gameVersion, HSPUnityPlugin.instance.controller.name);

		// Log settings and the singleton are set up only when native creation succeeds. On failure
		// the caller gets false and the logging configuration is left as it was.
		if (result) {	
			NE.Hsp.HSPLog.ComponentName = "HSPUnitySDK";
			// Maps the configured level onto the log library. HIGH becomes DEBUG, MIDDLE becomes
			// INFO, and every other value falls back to ERROR.
			if (HSPConfiguration.GetInstance().GetLogLevel() == HSPLogLevelType.HIGH) {
				NE.Hsp.HSPLog.LogLevel = NE.Hsp.LogLevelType.DEBUG;
			} else if (HSPConfiguration.GetInstance().GetLogLevel() == HSPLogLevelType.MIDDLE) {
				NE.Hsp.HSPLog.LogLevel = NE.Hsp.LogLevelType.INFO;
			} else {
				NE.Hsp.HSPLog.LogLevel = NE.Hsp.LogLevelType.ERROR;
			}

			// Logged after the level is set, so this line appears only when the configured level
			// lets debug output through.
			HSPLog.Debug("Create HSPCore instance");
			
			// Assigned last, so GetInstance turns non-null only once logging has been configured.
			instance = new HSPCore();
		}

		return result;
	}

	/// <summary>
	/// HSP 코어 인스턴스를 반환한다.
	/// </summary>
	/// <returns>HSP 코어 인스턴스</returns>
	public static HSPCore GetInstance()
	{
		// Null until CreateInstance has succeeded at least once, so callers need to check before
		// use.
		return instance;
	}

	/// <summary>
	/// HSP 서비스 정보를 반환한다.
	/// </summary>
	/// <returns>HSP 서비스 정보</returns>
	public HSPServiceProperties GetServiceProperties() 
	{
		// A negative handle means the native side has no service properties to offer, and null is
		// returned.
		int handle = HSPUnityPluginController.hsp_core_getServiceProperties();

		if (handle < 0) {
		    return null;
		}

		// The handle value itself is not stored. Every successful call returns the one shared
		// static object.
		return serviceProperties;
	}
	
	/// <summary>
	/// HSP 게임 번호를 반환한다.
	/// </summary>
	/// <returns>HSP 게임 번호</returns>
	public int GetGameNo()
	{
		return HSPUnityPluginController.hsp_core_getGameNo ();
	}

	/// <summary>
	/// 게임 ID를 반환한다.
	/// </summary>
	/// <returns>HSP 게임 ID</returns>
	public string GetGameID()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_core_getGameID ());
	}

	/// <summary>
	/// 게임 버전을 반환한다.
	/// </summary>
	/// <returns>게임 버전</returns>
	public string GetGameVersion()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_core_getGameVersion ());
	}

	/// <summary>
	/// 로그인 이후 이벤트 리스너를 등록한다.
	/// </summary>
	/// <param name="listener">로그인 이후 이벤트 처리기</param>
	public void AddAfterLoginListener(HSPAfterLoginListener listener)
	{
		// Listeners live in static sets on the plugin controller, not on this instance. They stay
		// registered until removed explicitly and are shared by all HSPCore objects.
		HSPUnityPluginController.sReceiveAfterLoginListenerSet.Add(listener);
	}

	/// <summary>
	/// 로그아웃 이후 이벤트 리스너를 등록한다.
	/// </summary>
	/// <param name="listener"></param>
	public void AddAfterLogoutListener(HSPAfterLogoutListener listener)
	{
		HSPUnityPluginController.sReceiveAfterLogoutListenerSet.Add(listener);
	}

	/// <summary>
	/// 계정 초기화 이후 이벤트 리스너를 등록한다.
	/// </summary>
	/// <param name="listener">계정 초기화 이후 이벤트 처리기</param>
	public void AddAfterResetAccountListener(HSPAfterResetAccountListener listener)
	{
		HSPUnityPluginController.sReceiveAfterResetAccountListenerSet.Add(listener);
	}

	/// <summary>
	/// 계정 매핑 이후 이벤트 리스너를 등록한다.
	/// </summary>
	/// <param name="listener">계정 매핑 이후 이벤트 리스너</param>
	public void AddAfterMappingToAccountListener(HSPAfterMappingToAccountListener listener)
	{
		HSPUnityPluginController.sReceiveAfterMappingToAccountListenerSet.Add(listener);
	}

	/// <summary>
	/// 로그인 직후 이벤트 리스너를 등록한다.
	/// </summary>
	/// <param name="listener">로그인 직후 이벤트 처리기</param>
	public void AddBeforeLoginListener(HSPBeforeLoginListener listener)
	{
		HSPUnityPluginController.sReceiveBeforeLoginListenerSet.Add(listener);
	}

	/// <summary>
	/// 로그아웃 직후 이벤트 리스너를 등록한다.
	/// </summary>
	/// <param name="listener">로그아웃 직후 이벤트 처리기</param>
	public void AddBeforeLogoutListener(HSPBeforeLogoutListener listener)
	{
		HSPUnityPluginController.sReceiveBeforeLogoutListenerSet.Add(listener);
	}

	/// <summary>
	/// 계정 초기화 직후 이벤트 리스너를 등록한다.
	/// </summary>
	/// <param name="listener">계정 초기화 직후 이벤트 처리기</param>
	public void AddBeforeResetAccountListener(HSPBeforeResetAccountListener listener)
	{
		HSPUnityPluginController.sReceiveBeforeResetAccountListenerSet.Add(listener);
	}

	/// <summary>
	/// 계정 매핑 직후 이벤트 리스너를 등록한다.
	/// </summary>
	/// <param name="listener">계정 매핑 직후 이벤트 리스너</param>
	public void AddBeforeMappingToAccountListener(HSPBeforeMappingToAccountListener listener)
	{
		HSPUnityPluginController.sReceiveBeforeMappingToAccountListenerSet.Add(listener);
	}

	/// <summary>
	/// HSP 코어의 로그인 직후 이벤트 처리기를 제거한다.
	/// </summary>
	/// <param name="listener">로그인 직후 이벤트 처리기</param>
	public void RemoveAfterLoginListener(HSPAfterLoginListener listener)
	{
		// The Contains check makes removing a listener that was never added a no-op.
		if (HSPUnityPluginController.sReceiveAfterLoginListenerSet.Contains(listener))
		{
			HSPUnityPluginController.sReceiveAfterLoginListenerSet.Remove(listener);
		}
	}

	/// <summary>
	/// HSP 코어의 로그아웃 이후 이벤트 처리기를 제거한다.
	/// </summary>
	/// <param name="listener">로그아웃 이후 이벤트 처리기</param>
	public void RemoveAfterLogoutListener(HSPAfterLogoutListener listener)
	{
		if (HSPUnityPluginController.sReceiveAfterLogoutListenerSet.Contains(listener))
		{
			HSPUnityPluginController.sReceiveAfterLogoutListenerSet.Remove(listener);
		}
	}

	/// <summary>
	/// HSP 코어의 계정 초기화 이후 이벤트 처리기를 제거한다.
	/// </summary>
	/// <param name="listener">계정 초기화 이후 이벤트 처리기</param>
	public void RemoveAfterResetAccountListener(HSPAfterResetAccountListener listener)
	{
		if (HSPUnityPluginController.sReceiveAfterResetAccountListenerSet.Contains(listener))
		{
			HSPUnityPluginController.sReceiveAfterResetAccountListenerSet.Remove(listener);
		}
	}

	/// <summary>
	/// HSP 코어의 계정 매핑 이후 이벤트 처리기를 제거한다.
	/// </summary>
	/// <param name="listener">계정 매핑 이후 이벤트 리스너</param>
	public void RemoveAfterMappingToAccountListener(HSPAfterMappingToAccountListener listener)
	{
		if (HSPUnityPluginController.sReceiveAfterMappingToAccountListenerSet.Contains(listener))
		{
			HSPUnityPluginController.sReceiveAfterMappingToAccountListenerSet.Remove(listener);
		}
	}

	/// <summary>
	/// HSP 코어의 로그인 직후 이벤트 처리기를 제거한다.
	/// </summary>
	/// <param name="listener">로그인 직후 이벤트 처리기</param>
	public void RemoveBeforeLoginListener(HSPBeforeLoginListener listener)
	{
		if (HSPUnityPluginController.sReceiveBeforeLoginListenerSet.Contains(listener))
		{
			HSPUnityPluginController.sReceiveBeforeLoginListenerSet.Remove(listener);
		}
	}

	/// <summary>
	/// HSP 코어의 로그 아웃 직후 이벤트 처리기를 제거한다.
	/// </summary>
	/// <param name="listener">로그 아웃 직후 이벤트 처리기</param>
	public void RemoveBeforeLogoutListener(HSPBeforeLogoutListener listener)
	{
		if (HSPUnityPluginController.sReceiveBeforeLogoutListenerSet.Contains(listener))
		{
			HSPUnityPluginController.sReceiveBeforeLogoutListenerSet.Remove(listener);
		}
	}

	/// <summary>
	/// HSP 코어의 계정 초기화 직후 이벤트 처리기를 제거한다.
	/// </summary>
	/// <param name="listener">계정 초기화 직후 이벤트 처리기</param>
	public void RemoveBeforeResetAccountListener(HSPBeforeResetAccountListener listener)
	{
		if (HSPUnityPluginController.sReceiveBeforeResetAccountListenerSet.Contains(listener))
		{
			HSPUnityPluginController.sReceiveBeforeResetAccountListenerSet.Remove(listener);
		}
	}

	/// <summary>
	/// HSP 코어의 계정 매핑 직후 이벤트 처리기를 제거한다.
	/// </summary>
	/// <param name="listener">계정 매핑 직후 이벤트 처리기</param>
	public void RemoveBeforeMappingToAccountListener(HSPBeforeMappingToAccountListener listener)
	{
		if (HSPUnityPluginController.sReceiveBeforeMappingToAccountListenerSet.Contains(listener))
		{
			HSPUnityPluginController.sReceiveBeforeMappingToAccountListenerSet.Remove(listener);
		}
	}

	/// <summary>
	/// HSP 로그인 무조건 실행. 자동로그인이 실행되지 않는다.
	/// </summary>
	/// <param name="useManualLogin">HSP 로그인 진행시 수동 로그인 여부</param>
	/// <param name="callback">콜백</param>
	public void Login(bool useManualLogin, HSPLoginCB callback) 
	{
		HSPLog.Debug (string.Format ("Login automatically. Use manual login? {0}", useManualLogin));

		// Every request method here follows the same order. First the callback is registered to
		// obtain an integer key, then that key goes with the native call so the result can be
		// matched back to this callback. The key must exist before the native call starts.
		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPluginController.hsp_core_login (useManualLogin, key);
	}

	/// <summary>
	/// HSP OAuth IDP 로그인 로그인 진행
	/// </summary>
	/// <param name="oauthProviderType">OAuth 인증 제공 회사</param>
	/// <param name="callback">OAuth 로그인 콜백</param>
	public void Login (HSPOAuthProviderType oauthProviderType, HSPLoginCB callback)
	{
		HSPLog.Debug (string.Format ("Login with OAuth provider [{0}]", oauthProviderType));

		int key = HSPCallbackHandler.RegisterCallback (callback);
		// The enum's ordinal is what crosses to the native side, so the member order of
		// HSPOAuthProviderType is part of that contract. Inserting or reordering members shifts
		// every value after them. This is also why the members marked deprecated keep their
		// places.
		HSPUnityPluginController.hsp_core_login_oauthprovider ((int)oauthProviderType, key);
	}

	/// <summary>
	/// HSP 로그아웃
	/// </summary>
	/// <param name="callback">로그아웃 콜백</param>
	public void Logout(HSPLogoutCB callback) 
	{
		HSPLog.Debug ("Logout");

		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPluginController.hsp_core_logout (key);
	}

	/// <summary>
	/// 일시 중지 (OnPause 와 동일한 역활)
	/// </summary>
	/// <param name="callback">일시 중지 콜백</param>
	public void Suspend(HSPSuspendCB callback) 
	{
		HSPLog.Debug ("Suspend");

		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPluginController.hsp_core_suspend (key);
	}

	/// <summary>
	/// 계정 초기화
	/// </summary>
	/// <param name="callback">계정 초기화 콜백</param>
	public void ResetAccount(HSPResetAccountCB callback) 
	{
		HSPLog.Debug ("Reset account");

		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPluginController.hsp_core_resetAccount (key);
	}

	/// <summary>
	/// 계정 삭제
	/// </summary>
	/// <param name="callback">계정 삭제 콜백</param>
	public void WithdrawAccount(HSPWithdrawAccountCB callback) 
	{
		HSPLog.Debug ("Withdraw account");

		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPluginController.hsp_core_withdrawAccount (key);
	}


	/// <summary>
	/// 계정 매핑을 요청한다.
	/// </summary>
	/// <param name="callback"></param>
	public void RequestMappingToAccount(HSPRequestMappingToAccountCB callback)
	{
		HSPLog.Debug ("Mapping to account");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		HSPUnityPluginController.hsp_core_requestMappingToAccount(key);
	}

	/// <summary>
	/// 계정 매핑을 요청한다.
	/// </summary>
	/// <param name="mappingType">계정 매핑 유형</param>
	/// <param name="callback">응답 받을 콜백</param>
	public void RequestMappingToAccount(HSPMappingType mappingType, HSPRequestMappingToAccountCB callback)
	{
		HSPLog.Debug (string.Format ("Mapping to account by mapping type. Type : {0}", mappingType));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		// Same ordinal rule as the OAuth login. The member order of HSPMappingType must match what
		// the native side expects.
		HSPUnityPluginController.hsp_core_requestMappingToAccountByType((int) mappingType, key);
	}

	/// <summary>
	/// 계정 매핑을 요청한다.
	/// </summary>
	/// <param name="mappingType">계정 매핑 유형</param>
	/// <param name="overwrite">기존 계정 존재시 덮어쓰기 여부</param>
	/// <param name="callback">응답 받을 콜백</param>
	public void RequestMappingToAccount(HSPMappingType mappingType, bool overwrite, HSPReMappingAndMemberNoCB callback)
	{
		HSPLog.Debug(string.Format("Mapping to account by mapping type. Type : {0}, Is overwrite? {1}", mappingType, overwrite));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		// Unlike the other overloads, this callback type also receives the member number held
		// before the mapping.
		HSPUnityPluginController.hsp_core_requestMappingToAccountByTypeOverwrite((int)mappingType, overwrite, key);
	}

	/// <summary>
	/// 서버로부터 UTC 시간을 받아옵니다.
	/// </summary>
	/// <param name="callback">서버로부터 UTC 시간을 받을 콜백</param>
	public void RequestServerUTC(HSPRequestServerUTCCB callback)
	{
		HSPLog.Debug ("Request server UTC");

		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPluginController.hsp_core_requestServerUTC (key);
	}

	/// <summary>
	/// 게스트 계정 캡슐화를 위해 기존의 계정 MemberNo로 변경을 요청합니다.
	/// 변경할 계정 MemberNo 는 이전에 로그인 또는 계정 매핑 등이 되어있어야 합니다.
	/// </summary>
	/// <param name="callback">계정 캡슐화의 결과를 받을 콜백</param>
	public void RequestChangeGuestMemberNo(HSPRequestChangeGuestMemberNoCB callback)
	{
		HSPLog.Debug ("Change guest member number");

		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPluginController.hsp_core_requestChangeGuestMemberNo (key);
	}

	/// <summary>
	/// 로그인 정보를 포함한 일회용 Ticket 값을 얻어옵니다.
	/// </summary>
	/// <returns>로그인 된 유저의 Ticket String</returns>
	public string GetTicket()
	{
	    // Asked from the native side on every call. Nothing is cached here, so each call can
	    // return a different ticket.
	    return Util.GetSystemString(HSPUnityPluginController.hsp_core_getTicket());
	}

	/// <summary>
	/// HSP 상태
	/// </summary>
	/// <returns>HSP 상태</returns>
	public HSPState GetState()
	{
		// Casting an int to an enum never fails in C#. A number outside the defined members comes
		// back as an unnamed HSPState, so switches on the result need a default branch.
		return (HSPState) HSPUnityPluginController.hsp_core_getState ();
	}

	/// <summary>
	/// 로그인된 유저의 유저 번호 MemberNo를 반환합니다.
	/// </summary>
	/// <returns>로그인 된 유저의 유저 번호</returns>
	public long GetMemberNo()
	{
		return HSPUnityPluginController.hsp_core_getMemberNo ();
	}

	/// <summary>
	/// 현재 로그인 타입을 반환합니다.
	/// </summary>
	/// <returns>로그인 타입</returns>
	public HSPLoginType GetLoginType()
	{
		// Same cast rule as GetState. The order of HSPLoginType members must line up with the
		// native numbering, and an unknown number yields an unnamed value rather than an
		// exception.
		return (HSPLoginType) HSPUnityPluginController.hsp_core_getLoginType ();
	}

	/// <summary>
	/// 현재 OAuth Accesss Token 을 반환합니다. OAuth 로그인 전이거나 로그인에 실패했다면 null 값을 리턴합니다.
	/// </summary>
	/// <returns>OAuth Access Token</returns>
	public string GetOAuthAccessToken()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_core_getOAuthAccessToken ());
	}
}
