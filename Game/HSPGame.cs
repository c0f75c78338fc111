using System;
using System.Collections.Generic; //List 객체를 사용하기 위해

using NE.Hsp;

/// <summary>
/// 하나의 Game에 대한 정보를 갖는다.
/// </summary>
public class HSPGame : IDisposable
{
	/// <summary>
	/// Handle to a native game object. All getters and launch calls go through it, and Dispose
	/// releases it.
	/// </summary>
	private int gameNum; //Game객체 Num

	/// <summary>
	/// Game Info 취득
	/// </summary>
	/// <param name="gameNum">game 객체접근을 위한 객체번호 </param>
	public HSPGame(int gameNum) 
	{
	    this.gameNum = gameNum;
	}

	/// <summary>
	/// 객체 소멸자
	/// </summary>
	public void Dispose ()
	{
		// After this the handle names a released object, so no other member should be called on
		// this instance.
		HSPUnityPluginController.hsp_global_releaseObject(gameNum);
	}

	/// <summary>
	/// 객체의 String 표현을 반환한다.
	/// </summary>
	/// <returns>String으로 된 객체</returns>
	public override string ToString ()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_game_toString(gameNum));
	}

	/// <summary>
	/// 게임 번호(gn)를 반환
	/// </summary>
	/// <returns>Game No</returns>
	public int GetGameNo()
	{
		return HSPUnityPluginController.hsp_game_getGameNo(gameNum);
	}

	/// <summary>
	/// 게임 ID를 반환
	/// </summary>
	/// <returns>Game ID</returns>
	public string GetGameID()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_game_getGameID(gameNum));
	}

	/// <summary>
	/// 게임 이름 반환
	/// </summary>
	/// <returns>Game Name</returns>
	public string GetGameName()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_game_getGameName(gameNum));
	}

	/// <summary>
	/// 게임 아이콘 URL 반환
	/// </summary>
	/// <returns>Game IconURL</returns>
	public string GetGameIconURL()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_game_getGameIconURL(gameNum));
	}

	/// <summary>
	/// 게임 상태 코드 반환
	/// </summary>
	/// <returns>StatusCode</returns>
	public string GetStatusCode()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_game_getStatusCode(gameNum));
	}

	/// <summary>
	/// 게임 관리자 member no 반환
	/// </summary>
	/// <returns>Game admin member no</returns>
	public long GetAdminMemberNo()
	{
		return HSPUnityPluginController.hsp_game_getAdminMemberNo(gameNum);
	}

	/// <summary>
	/// 게임 Redirect URL 반환
	/// </summary>
	/// <returns>Game RedirectionURL</returns>
	public string GetRedirectionURL()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_game_getRedirectionURL(gameNum));
	}

	/// <summary>
	/// 게임 번들 ID 반환
	/// </summary>
	/// <returns>Game Bundle ID</returns>
	public string GetBundleID ()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_game_getBundleID(gameNum));
	}

	/// <summary>
	/// 게임 Custom URL 반환
	/// </summary>
	/// <returns>Game Custom URL</returns>
	public string GetCustomURL()
	{
		return Util.GetSystemString(HSPUnityPluginController.hsp_game_getCustomURL(gameNum));
	}

	/// <summary>
	/// iOS 버전 지원여부 반환
	/// </summary>
	/// <returns>iOS 버전 지원여부</returns>
	public bool IsSupported()
	{
		return HSPUnityPluginController.hsp_game_isSupported(gameNum);
	}

	/// <summary>
	/// Available check
	/// </summary>
	/// <returns>Available여부</returns>
	public bool IsInstalled()
	{
		return HSPUnityPluginController.hsp_game_isInstalled(gameNum);
	}

	/// <summary>
	/// 앱 실행
	/// </summary>
	/// <param name="requesterURI">앱 실행 후 처리될 리퀘스트</param>
	/// <returns>앱 실행 성공여부</returns>
	public bool LaunchApp(string requesterURI)
	{
		HSPLog.Debug ("Launch App. Requester URI : " + requesterURI);

		// Returns the native result directly. No callback is registered, so the bool is the only
		// report of whether the launch started.
		return HSPUnityPluginController.hsp_game_launchApp(gameNum, requesterURI);
	}

	/// <summary>
	/// Store 연결
	/// </summary>
	/// <param name="requesterURI">Store 실행후 처리될 리퀘스트</param>
	/// <returns>Store 연결 성공여부</returns>
	public bool LaunchStore(string requesterURI)
	{
		HSPLog.Debug ("Launch Store. Requester URI : " + requesterURI);

		return HSPUnityPluginController.hsp_game_launchStore(gameNum, requesterURI);
	}

	/// <summary>
	/// 앱실행 후 실행할 수 없을경우 Store 연결
	/// </summary>
	/// <param name="requesterURI">앱 실행 및 Store 연결 후 처리될 리퀘스트</param>
	/// <returns></returns>
	public bool LaunchAppOrStore(string requesterURI)
	{
		HSPLog.Debug ("Launch AppOrStore. Requester URI : " + requesterURI);

		// The fallback from app to store is decided on the native side. This wrapper only forwards
		// the URI and returns one bool for both steps.
		return HSPUnityPluginController.hsp_game_launchAppOrStore(gameNum, requesterURI);
	}

	/// <summary>
	/// 게임 Load 요청 콜백 인터페이스
	/// </summary>
	public interface HSPLoadGamesCB
	{
		/// <summary>
		/// 게임 Load 요청 콜백 함수
		/// </summary>
		/// <param name="games">요청받은 게임 리스트</param>
		/// <param name="result">요청 결과</param>
		void OnGamesLoad(List<HSPGame> games, HSPResult result);
	}

	/// <summary>
	/// 게임 Load (index : 0, count : 10)
	/// </summary>
	/// <param name="index">index</param>
	/// <param name="count">count</param>
	/// <param name="callback">callback</param>
	public static void LoadGames(int index, int count, HSPLoadGamesCB callback) 
	{
		HSPLog.Debug (string.Format ("Load Games. index : {0}, count : {1}",
		                             index, count));

		int key = HSPCallbackHandler.RegisterCallback(callback);
		// index and count are forwarded without any range check here, so the native side decides
		// what out-of-range values mean.
		HSPUnityPluginController.hsp_game_loadGames(index, count, key);
	}

	/// <summary>
	/// 게임 Load (List<int>)
	/// </summary>
	/// <param name="gameNos">List<int></param>
	/// <param name="callback">callback</param>
	public static void LoadGames(List<int> gameNos, HSPLoadGamesCB callback) 
	{
		HSPLog.Debug ("Load Games. GameNos : " + gameNos);

		int key = HSPCallbackHandler.RegisterCallback(callback);
		// Copied into an int array in list order for the native call. An empty list sends a
		// zero-length array, and duplicates are kept.
		int[] gameNosArray = new int[gameNos.Count];
		int index = 0;
		foreach (int gameNo in gameNos) {
			gameNosArray[index] = gameNo;
			index++;
		}

		HSPUnityPluginController.hsp_game_loadGames2(gameNosArray, key);
	}
}
