/*
 * Connects the game to the HSP login, ranking and social SDK, the Facebook Graph API, Google Play
 * Game Services and AdX tracking, through one MonoBehaviour singleton. Startup work runs as a
 * queue of PluginListCommon steps. Each step name is sent through SendMessage to the method of the
 * same name, and that method ends in SuccessPhase to move on or FailedPhase to stay on the step.
 * SDK results come back through nested callback classes, which reach back through Instance to
 * write into _UD and _LD and then either advance the queue or fire a one-shot Action held in a
 * field. On platforms other than Android and iPhone, most steps skip the SDK, fill in sample data
 * and succeed at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Linq;

using CodeStage.AntiCheat.ObscuredTypes;
using SimpleJSON;


/// <summary>
/// Phase methods can be private because RunPhase reaches them by name through SendMessage, so a
/// renamed method must keep matching its PluginListCommon value's ToString.
/// </summary>
public class PluginManager : MonoBehaviour
{

	private const long   EDITOR_SNO			= 888996267596311117L;	//에디터용 하드코딩 디폴트값

	private const int		HSP_GAME_NUMBER		= 10335;				//HSP콘솔상에서 확인하기
	private const int		HSP_GAME_FACTOR		= 1;						//HSP Rank Factor
	private const string	HSP_GAME_NAME		= "SKPZRUNONE";			//HSP콘솔상에서 확인하기
	private const string	HSP_GAME_VERSION	= "1.0.5.KG";			//HSP콘솔상에서 확인하기

	/// <summary>
	/// With these values the world ranking is fetched in a single request for ranks 1 to 50.
	/// Raising MAX_CALL_COUNT to 2 would add a second request starting at rank 51.
	/// </summary>
	private const int		MAX_CALL_COUNT		= 1;						//실제 로드하는 순위리스트 count (+Local)
	private const int		ONE_CALL_LIMIT_COUNT	= 50;						// 1개 call하는 count 확인
	/// <summary>
	/// Friend IDs are sent to HSP in chunks of at most this many entries. See
	/// HSPSocial_MemberSigning_Divide and HSPRanking_LoadFriendsRank_Divide.
	/// </summary>
	private const int		FRIEND_MAX_LIMIT	= 40;						//친구리스트를 online 이후 한번에 받을수있는 숫자

	private const string	FB_FRONT_URL		= "https://graph.facebook.com/v1.0/";
	private const string	FB_TOKEN_URL		= "&access_token=";

	private const string	FACEBOOK_APP_ID		= "YOUR_FACEBOOK_APP_ID";
	private const string	FB_LOCAL_USER_URL	= "me?fields=id,name,picture";
	private const string	FB_FRIENDS_URL		= "me/friends?fields=id,name,picture";

	private const string	GPGS_IOS_ID			= "YOUR_GPGS_CLIENT_ID.apps.googleusercontent.com";
	private const string	GPGS_LEADERBOARD_ID	= "YOUR_GPGS_LEADERBOARD_ID";			//안드로이드 log DebugKey기준

	private const string	ADX_APP_ID			= "YOUR_ADX_APP_ID";

	private const string	ITUNES_ID			= "";							//테스트하세요!

	private const int		DEFAULT_PLAY_INDEX	= 0;
	/// <summary>
	/// Seconds OnApplicationFocus waits after focus returns before re-sending a phase that has not
	/// moved on.
	/// </summary>
	private const float		RETURN_FOCUS_DELAY	= 2f;


	// ###################################################### //
	public static bool DevelopBuild				= false;		// 라이브 native plugin 여부. 	false = 라이브 적용.
	public static ePerformance currentPerformance = ePerformance.Fantastic;
	// ###################################################### //


	private int callListCount;

	/// <summary>
	/// Set false at the start of HSPSocial_MemberSigning and true once every friend chunk has been
	/// processed. Other code polls it, because member signing never calls SuccessPhase.
	/// </summary>
	public bool hspSigningComplete		= false;

	/// HSP 스코어
	private HSPRanking.HSPRankingScope  HSP_RANK_SCOPE;

	/// HSP 랭크기간
	private HSPRanking.HSPRankingPeriod HSP_RANK_PERIOD			= HSPRanking.HSPRankingPeriod.Default;

	/// HSPRanking
	private HSPRanking					hsp_Ranking;

	/// <summary>
	/// Index of the next friend chunk to send for member signing. It counts down to 0, so chunks go
	/// from the end of the list to the front.
	/// </summary>
	private int							divideLeftCount			= 0;

	#region PHASE_PLAY_AREA

	/// <summary>
	/// Static, so it outlives any one run. CompletePhaseList clears it before invoking it.
	/// </summary>
	public static Action allCompletePhaseCB						= null;
	/// <summary>
	/// Outside a run, index 0 always holds the NONE sentinel added by ClearPhaseList. During a run,
	/// index 0 is the phase that is executing.
	/// </summary>
	private List<PluginListCommon> PhaseList					= new List<PluginListCommon>();

	/// <summary>
	/// Records the phase that was running when focus was lost. CheckTimeOut compares it with
	/// currentPhaseName to see whether the queue moved on while the app was in the background.
	/// </summary>
	private string pausePhaseName   = string.Empty;
	private string currentPhaseName = string.Empty;
	/// <summary>
	/// True from StartPhaseList until CompletePhaseList. While it is set, AddPhaseList and
	/// ClearPhaseList do nothing, and Update keeps the loading popup shown.
	/// </summary>
	private bool onProgressPhasePlayer							= false;
	private bool isWaitingCallbackMethod						= false;

	#endregion

	#region ALERT_PANEL_AREA

	[SerializeField] private GameObject		alertPopupGo;
	[SerializeField] private UILabel		alertPopupLabel;
	/// <summary>
	/// One-shot action run by ClickPopupOkBtn and then cleared.
	/// </summary>
	[SerializeField] private Action			popupOkEvent		= null;
	[SerializeField] private GameObject		loadingPopup;

	#endregion

	/// <summary>
	/// Cached by the Instance getter. Unity's overloaded bool test also treats a destroyed
	/// component as missing.
	/// </summary>
	private static PluginManager			_instance;

	/// <summary>
	/// Each of these holds a single pending caller. A second request issued before the SDK answers
	/// replaces the first caller's callback.
	/// </summary>
	private Action<HSPResult, bool>			callback_HSPLoginCB			= null;
	private Action<HSPResult, bool>			callback_HSPResumeCB		= null;
	private Action<User, bool>				callback_RefreshUser		= null;
	private Action<HSPResult>				callback_ReportCB			= null;
	private Action<HSPResult, bool>			callback_InviteCB			= null;

	/// <summary>
	/// Single-slot Play Game Services callbacks. The matching GPGEvent handler invokes each one
	/// once and then nulls it.
	/// </summary>
	private Action<string,bool>				unlockAchieveSuccess		= null;
	private Action<string,string>			unlockAchieveFailed			= null;
	private Action<string>					revealAchieveSuccess		= null;
	private Action<string, string>			revealAchieveFailed			= null;
	private Action<string>					submitScoreSuccess			= null;
	private Action<string, string>			submitScoreFailed			= null;

	/// <summary>
	/// Chooses where the next authentication result goes: true sends it to auth_Success or
	/// auth_Failed, false feeds it to the phase queue. Both result handlers reset it to false.
	/// </summary>
	private bool							isCustomAuthenticate		= false;
	private Action<string>					auth_Success				= null;
	private Action<string>					auth_Failed					= null;

	private bool							isCustomSignOut				= false;
	private Action							signout_Complete			= null;

	/// <summary>
	/// Stops GPGService_EventConnect from adding the handlers to the GPGManager events more than
	/// once.
	/// </summary>
	private bool							onGPGSEventConnect			= false;

	public string Get_LeaderboardID()
	{
		return GPGS_LEADERBOARD_ID;
	}

	public string Get_AdxAppID()
	{
		return ADX_APP_ID;
	}

	public string Get_ITunesID()
	{
		return ITUNES_ID;
	}

	public static PluginManager Instance
	{
		get
		{
			// The first access finds an existing PluginManager in the scene, or creates a
			// GameObject that carries one and keeps it across scene loads.
			if(!_instance)
			{
				_instance = FindObjectOfType( typeof( PluginManager ) ) as PluginManager;
				if(!_instance)
				{
					GameObject s_Object = new GameObject( "PluginManager" );
					_instance = s_Object.AddComponent( typeof( PluginManager ) ) as PluginManager;
					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}


	void Start()
	{
		// ClearPhaseList puts the NONE sentinel in place. The first RunNextPhase call then removes
		// the sentinel instead of a real phase.
		DontDestroyOnLoad(gameObject);
		ClearPhaseList();
	}

	void Update()
	{
		//로그인팝업 인터벌
		try
		{
			// The popup is only turned on here, never off. CompletePhaseList hides it.
			if(loadingPopup == null)
				return;
			
			if(!loadingPopup.activeSelf && onProgressPhasePlayer)
				loadingPopup.SetActive(onProgressPhasePlayer);
		}
		catch(System.Exception)
		{
			// If the popup object throws (for example after it was destroyed), the reference is
			// dropped so later frames return early instead of failing again.
			M_ScrText.Instance.AddFailed("LOADING_POPUP Exception");
			loadingPopup = null;
		}
	}

	void OnApplicationFocus(bool inFocus)
	{
		// Focus changes only matter while a phase queue is running.
		if(!onProgressPhasePlayer)	//페이즈 실행중이 아니면 스트립
			return;
		
		if(!inFocus)
		{
			pausePhaseName = currentPhaseName;
			
		}else
		{
			// PhaseList[0] is the phase still executing, because a phase is removed only when the
			// next one is started.
			M_ScrText.Instance.AddSucess("PAUSE_WHERE: " + PhaseList[0].ToString());
			StartCoroutine(CheckTimeOut(RETURN_FOCUS_DELAY));
		}
	}

	IEnumerator CheckTimeOut( float time )
	{
		yield return new WaitForSeconds(time);
		
		// The phase is re-sent only if the same phase is still current after the delay, which
		// means its callback did not arrive while the app was paused. Example:
		// HSPRanking_LoadWorldRank is waiting when the user switches apps; 2 s after returning it
		// is still current, so RunNextPhase(true) sends it again without removing it.
		if(currentPhaseName == pausePhaseName 
		   && onProgressPhasePlayer)
		{
			RunNextPhase(true);
		}
	}

	public void InitPhasePlayer()
	{
		// Drops the alert popup references, so AlertLoginError falls back to _GD.I.GS_ErrorCB
		// until Set_AlertPopup registers a new popup.
		Clear_AlertPopup();
	}

	//페이즈 진행
	public void StartPhaseList( Action completeCB = null )
	{
		// Call order is ClearPhaseList, then AddPhaseList for each step, then StartPhaseList. A
		// second start during a run is ignored, and so is its completeCB.
		if(onProgressPhasePlayer)	// 이미 돌고있으면 스킵
			return;

		onProgressPhasePlayer = true;

		// A null argument keeps any callback already stored in the static field.
		if(completeCB != null)
			allCompletePhaseCB = completeCB;

		if(completeCB == null)
			M_ScrText.Instance.AddText("CALLBACK IS NULL");

		// The list always holds at least the sentinel, so RunNextPhase removes it first. Example:
		// with only NONE queued, the removal leaves 0 entries and CompletePhaseList runs at once.
		// With NONE plus two steps, the first step starts.
		if(PhaseList.Count > 0)	// 페이즈에 등록된 함수가 있다면 실행
			RunNextPhase();

		else					// 페이즈에 함수가 없다면 종료
			onProgressPhasePlayer = false;
	}

	//페이즈 등록
	public void AddPhaseList( PluginListCommon method )
	{
		// Adding is rejected while running, because RunNextPhase always treats index 0 as the step
		// that just finished.
		if(onProgressPhasePlayer)
			return;
		
		PhaseList.Add(method);
	}

	//페이즈 리셋
	public void ClearPhaseList()
	{
		if(onProgressPhasePlayer)	// 이미 돌고있으면 스킵
			return;
		
		PhaseList.Clear();
		// The sentinel takes index 0 because RunNextPhase(false) removes index 0 before it starts
		// anything.
		PhaseList.Add(PluginListCommon.NONE);
	}

	//페이즈 종료
	void CompletePhaseList()
	{
		// The flag is cleared first, so ClearPhaseList is no longer blocked and can reset the list
		// to the sentinel.
		onProgressPhasePlayer = false;
		ClearPhaseList();

		if(loadingPopup != null)
			loadingPopup.SetActive(false);
		
		if(allCompletePhaseCB != null)
		{
			// Cleared before it is invoked, so a StartPhaseList call made inside it keeps its own
			// new callback.
			Action completeCB = allCompletePhaseCB;
			allCompletePhaseCB = null;
			completeCB();
		}
	}

	//다음 페이즈로
	public void RunNextPhase( bool isRetry = false )
	{
		// isRetry is true only from CheckTimeOut. It re-sends the head phase instead of removing
		// it as finished.
		if(!isRetry)
			PhaseList.RemoveAt(0);

		if(PhaseList.Count != 0)
			RunPhase(PhaseList[0]);
		else
			CompletePhaseList();
	}

	//페이즈페이즈
	void RunPhase( PluginListCommon where )
	{
		M_ScrText.Instance.AddSucess("RunNextPhase :: " + where.ToString());
		// Recorded before dispatch, so OnApplicationFocus and CheckTimeOut can tell which phase is
		// in flight.
		currentPhaseName = where.ToString();
		try
		{
			// Calls the method whose name equals the enum value's text. That method must later
			// call SuccessPhase, or the queue stays on this phase.
			gameObject.SendMessage(where.ToString());
		}
		catch(System.Exception ex)
		{
			M_ScrText.Instance.AddFailed("PlayMethod ExMessage " + ex.Message);
		}
	}

	//페이즈 성공시
	public void SuccessPhase( string name )
	{
		// Advances the queue. The name is only logged.
		M_ScrText.Instance.AddSucess(name);
		RunNextPhase();
	}

	//페이즈 실패시 - 종료하지 않고 다시시도
	void FailedPhase( string name, int code = 0, string detail = null )
	{
		M_ScrText.Instance.AddFailed(name + "Code " + code + " Detail " + detail);
		// The queue does not advance. A non-zero code opens the login error alert, while code 0
		// (used by several local checks and Graph failures) only logs.
		if(code != 0)
			AlertLoginError(code);
	}


	#region HSP_AREA


	/// <summary>
	/// HSP CORE CreateInstance
	/// Here, for communicate with serve, is used function of HSP "CreateInstance()"
	/// If creation and initialization of an instance are completed, callback will be delivered in OnCreate (HSPCreateCB)
	/// *참고* 테스트용 에디터에서는 즉시 리턴
	/// </summary>
	void HSPCore_CreateInstance()
	{
		// Off device the SDK is not created at all. The phase still reports success, so later
		// phases must not assume HSPCore.GetInstance() is set.
		if(Check_Editor_Play())
		{
			SuccessPhase("CreateInstance_EDITOR");
		}else
		{
			HSPCore.CreateInstance(HSP_GAME_NUMBER, HSP_GAME_NAME, HSP_GAME_VERSION);
			
			// Success depends only on a non-null instance after CreateInstance. No asynchronous
			// callback is awaited.
			if(HSPCore.GetInstance() != null)
				SuccessPhase("CreateInstance");
			else
				FailedPhase("CreateInstance => Instance NULL");
		}
	}

	/// <summary>
	/// HSP CORE Login
	/// Here, for communicate with serve, is used function of HSP "Login()"
	/// If success, callback will be delivered in OnLogin. (HSPLoginCB)
	/// *참고* 테스트용 에디터에서는 즉시 리턴, 디폴트데이터 EDITOR_SNO
	/// </summary>
	public void HSPCore_Login_Custom( HSPCore.HSPLoginType type, Action<HSPResult, bool> callback )
	{
		if(Check_Editor_Play())
		{
			// Off device, the editor member number and the requested login type are stored, and
			// the caller gets a result built from code 0 with false for the second argument,
			// without any SDK call.
			_UD.I.localUserData.hsp_userSNO = EDITOR_SNO;
			_LD.I.SetType_HspLType(type);
			HSPResult rs = new HSPResult(0);
			if(callback != null)
				callback(rs, false);
		}else
		{
			// HSPCore_Login_CB reads this field. When it is null, the login result advances the
			// phase queue instead.
			callback_HSPLoginCB = callback;

			if(type == HSPCore.HSPLoginType.FACEBOOK)
				HSPCore.GetInstance().Login(HSPCore.HSPOAuthProviderType.FACEBOOK, new HSPCore_Login_CB());
			else
				HSPCore.GetInstance().Login(HSPCore.HSPOAuthProviderType.GUEST, new HSPCore_Login_CB());
		}
	}

	/// <summary>
	/// HSP CORE Resume
	/// Here, for communicate with serve, is used function of HSP "Login()"
	/// If success, callback will be delivered in OnLogin. (HSPLoginCB)
	/// *참고* 테스트용 에디터에서는 즉시 리턴
	/// </summary>
	public void HSPCore_Resume_Custom( bool manual, Action<HSPResult, bool> callback )
	{
		if(Check_Editor_Play())
		{
			HSPResult rs = new HSPResult(0);
			if(callback != null)
				callback( rs, false );
		}else
		{
			// HSPCore_Resume_CB invokes this once on success. On failure it shows the login error
			// alert instead.
			callback_HSPResumeCB = callback;
			HSPCore.GetInstance().Login( manual, new HSPCore_Resume_CB() );
		}
	}
	/////// MEMBERSHIP MAPPING 기능
	public void HSPCore_Facebook_Custom_Mapping( HSPCore.HSPMappingType type, bool isOverride, HSPCore.HSPReMappingAndMemberNoCB callback )
	{
		// When the SDK is offline, a manual resume login runs first and the mapping request is
		// sent from its callback whatever the resume result was. Otherwise the mapping request is
		// sent directly.
		if( HSPCore.GetInstance().GetState() == HSPCore.HSPState.HSP_STATE_OFFLINE )
		{
			Instance.HSPCore_Resume_Custom( true, delegate(HSPResult result, bool isPlayable) {
				HSPCore.GetInstance().RequestMappingToAccount( type, isOverride, callback );
			});
		}else
			HSPCore.GetInstance().RequestMappingToAccount( type, isOverride, callback );
	}

	/// <summary>
	/// Logout
	/// Here, for communicate with member pages, is used function of HSP "Logout()"
	/// On return, if success, callback will be delievered in OnLogout. (HSPLogoutCB)
	/// * 로그아웃 팝업으로 인터벌 *
	/// </summary>
	public void HSPCore_Logout_Custom( HSPCore.HSPLogoutCB callback )
	{
		HSPCore.GetInstance().Logout( callback );
	}

	/// <summary>
	/// LoadGameRanking
	/// Here, for loading of a game rank, is used function of HSP "LoadRanking()"
	/// If you change with "HSPRankingScope" value among 3types, updated rank list is returned
	/// If load is completed, callback will be delivered in OnRankingLoad, you receive the object of a loaded HSPRanking. (HSPLoadRankingCB)
	/// *참고* 테스트용 에디터에서는 즉시 리턴, null 지우기
	/// </summary>
	void HSPRanking_LoadGameRanking()
	{
		if(Check_Editor_Play())
		{
			SuccessPhase("LoadGameRanking_EDITOR");
		}else
		{
			M_ScrText.Instance.AddSucess("SUCCESS_RANKING_A00");
			// Its callback stores the returned HSPRanking in hsp_Ranking. The my-rank, world-rank
			// and friend-rank loaders need it, so this phase must run before them.
			HSPRanking.LoadRanking( HSPCore.GetInstance().GetGameNo(), HSP_GAME_FACTOR, new HSPRanking_LoadGameRanking_CB() );
		}
	}

	/// <summary>
	/// HSPSocial_MemberSigning
	/// Here, for update of a friend list , is used function of HSP "QueryHSPMemberNos()"
	/// If save is completed, callback will be delivered in onHSPMemberNosReceive (HSPQueryHSPMemberNosCB)
	/// *참고* 테스트용 에디터에서는 즉시 리턴, null 지우기
	/// </summary>
	public void HSPSocial_MemberSigning()
	{
		hspSigningComplete = false;

		if(Check_Editor_Play())
		{
			// Off device, twenty entries are taken from friendUserList, which the editor branch of
			// Facebook_Get_Friends fills with 100. So that phase must have run first.
			_UD.I.appFriendsCount = 20;		// 에디터용으로 임시 친구숫자 강제입력

			for(int i=0; i<_UD.I.appFriendsCount; i++)	// 강제입력 될 친구데이터 임시세팅
			{
				User ft = new User();
				ft.fb_Data.fb_ID	= _UD.I.friendUserList[i].fb_ID;
				ft.fb_Data.fb_nick	= _UD.I.friendUserList[i].fb_nick;
				ft.fb_Data.fb_Url	= _UD.I.friendUserList[i].fb_Url;
				ft.hsp_rank = (i+1);
				ft.Set_ExtraFromTemp(i);

				_UD.I.appFriendUserList.Add(ft);

			}

			// Friends copied into appFriendUserList are removed from friendUserList, keeping the
			// two lists disjoint.
			_UD.I.friendUserList.RemoveRange(0, _UD.I.appFriendsCount);
			

			hspSigningComplete = true;
		}else
		{
			// Example: 95 friends give 95 / 40 = 2, so chunks start at indices 80, 40 and 0.
			divideLeftCount = 0;


			// With no friends the finishing step runs straight away, and it still removes invited
			// friends and sets the counts.
			if(_UD.I.friendUserList.Count <= 0)
			{
				HSPSocial_MemberSigning_Complete();
				return;
			}
			else
				divideLeftCount = (_UD.I.friendUserList.Count / FRIEND_MAX_LIMIT);

			// Only the first chunk is sent here. Each later chunk is sent from
			// HSPSocial_MemberSigning_Complete after the previous answer arrives, so the requests
			// never overlap.
			HSPSocial_MemberSigning_Divide();
		}
	}

	void HSPSocial_MemberSigning_Divide()
	{
		// Example with 95 friends and divideLeftCount 2: the start is 80 and the count is 15, so
		// IDs 80 to 94 are sent. With divideLeftCount 1 the count is 55, which is capped to 40.
		int startIndex = (divideLeftCount * FRIEND_MAX_LIMIT);
		int count = (_UD.I.friendUserList.Count - startIndex);

		// An empty last chunk happens when the size is an exact multiple of 40. Example: 80
		// friends give divideLeftCount 2, start 80 and count 0, so the counter drops to 1 and
		// indices 40 to 79 are sent instead.
		if(count == 0)
		{
			--divideLeftCount;

			startIndex = (divideLeftCount * FRIEND_MAX_LIMIT);
			count = FRIEND_MAX_LIMIT;

		}else if(count > FRIEND_MAX_LIMIT)
			count = FRIEND_MAX_LIMIT;

		List<string> ids = new List<string>();

		// The end bound is start plus count, which stays inside the list for every case above.
		for(int i=startIndex; i<(startIndex+count); i++)
			ids.Add( _UD.I.friendUserList[i].fb_ID );

			HSPSocial.QueryHSPMemberNos(ids, new HSPSocial_MemberSigning_CB());
	}

	void HSPSocial_MemberSigning_Complete()
	{
		// While chunks remain, the counter is decremented and the next lower chunk is requested.
		// Counter 0 means the chunk at index 0 has just been answered.
		if(divideLeftCount > 0)
		{
			--divideLeftCount;
			HSPSocial_MemberSigning_Divide();
		}else
		{
			// Each ID in inviteFriends removes at most one matching entry from friendUserList, the
			// first match. IDs with no match are skipped.
			for(int i=0; i<_UD.I.inviteFriends.Count; i++)
			{
				string fbId = _UD.I.inviteFriends[i];
				for(int j=0; j<_UD.I.friendUserList.Count; j++)
				{
					if(_UD.I.friendUserList[j].fb_ID == fbId)
					{
						_UD.I.friendUserList.RemoveAt(j);
						break;
					}
				}
			}
			
			_UD.I.inviteFriends.Clear();
			// The counts are recomputed from the lists only after all chunks have been merged by
			// _UD.I.Set_HSPSigningFacebook.
			_UD.I.friendsCount			= _UD.I.friendUserList.Count;
			_UD.I.appFriendsCount		= _UD.I.appFriendUserList.Count;
			hspSigningComplete = true;

		}
	}

	/// <summary>
	///  HSPRanking_LoadMyRank
	///  Here, to load your rank information, this uses function of HSP”QueryScoresByScope()”（HSPScopeCB）.
	/// For communication, system asks server the information again. It used the function of HSP “QueryScoresByScope()”.
	/// After response of server finishes, it passes the HSPScore to HSPQueryScoresByScopeCB.
	/// *참고* 테스트용 에디터에서는 즉시 리턴, null 지우기
	/// </summary>
	void HSPRanking_LoadMyRank()
	{
		if(Check_Editor_Play())
		{
			// Off device, the local user gets world rank 1, random score, combo and distance
			// values, and empty extra fields, marked as complete.
			_UD.I.userWorldRank							= 1;
			_UD.I.localUserData.hsp_bestScore			= UnityEngine.Random.Range(0,50);
			_UD.I.localUserData.gs_bestScore			= _UD.I.localUserData.hsp_bestScore;
			_UD.I.localUserData.gs_bestCombo			= UnityEngine.Random.Range(0,999);
			_UD.I.localUserData.gs_bestDistance			= UnityEngine.Random.Range(0,50000);
			_UD.I.localUserData.gs_combinations			= string.Empty;
			_UD.I.localUserData.hsp_rejectHeart			= false;
			_UD.I.localUserData.hsp_myCharName			= string.Empty;
			_UD.I.localUserData.completeExtraData		= true;
			SuccessPhase("LoadMyScore_EDITOR");
		}else
		{
			// hsp_Ranking comes from the LoadGameRanking phase. Code 1 makes FailedPhase show the
			// login error alert.
			if(hsp_Ranking == null)
			{
				FailedPhase("Ranking_NULL", 1, "Ranking_NULL");
			}else
			{
				// Asks for 3 entries starting at rank 1. Only the caller's own score from the
				// reply is used, by HSPRanking_LoadMyRank_CB.
				hsp_Ranking.QueryScoresByScope(HSP_RANK_SCOPE, HSP_RANK_PERIOD, 1, 3, new HSPRanking_LoadMyRank_CB());
			}
		}
	}

	/// <summary>
	/// HSPRanking_LoadWorldRank
	/// Here, to load game rank, this uses function of HSP”LoadRanking()”（HSPLoadRankingCB）.
	/// Rank info varies according to type. (3types of HSPRankingScope))
	/// For communication, system asks server the information again. It used the function of HSP “LoadRanking()”.
	/// After response of server finishes, it passes HSPRanking object, ie the list of rank, to HSPLoadRankingCB.
	/// *참고* 테스트용 에디터에서는 즉시 리턴, 랜덤 강제입력, null 지우기
	/// </summary>
	void HSPRanking_LoadWorldRank()
	{
		if(Check_Editor_Play())
		{
			// Off device, 80 sample users with ranks 0 to 79 are appended without clearing the
			// list first.
			_UD.I.worldRankUserCount	= 80;

			for(int i=0; i<_UD.I.worldRankUserCount; i++)
			{
				User n = new User();
				n.hsp_rank = i;
				n.Set_ExtraFromTemp(i);

				_UD.I.worldRankUserList.Add(n);
			}

			SuccessPhase("LoadWorldRank_EDITOR");
		}else
		{
			if(hsp_Ranking == null)
			{
				FailedPhase("Ranking_NULL", 1, "Ranking_NULL");
				return;
			}

			// The list is cleared here and filled by HSPRanking_LoadWorldRank_CB across one or
			// more pages.
			callListCount = 0;
			_UD.I.worldRankUserList.Clear();

			HSPRanking_LoadWorldRank_Divide();
		}
	}

	void HSPRanking_LoadWorldRank_Divide()
	{
		// Page requests are chained: the next one is issued only from
		// HSPRanking_LoadWorldRank_Complete, after the current page is stored.
		if(callListCount < MAX_CALL_COUNT)
		{
			// Ranks are 1-based. Page 0 starts at 0 * 50 + 1 = 1, and page 1 would start at 51.
			int startIndex	= (callListCount * ONE_CALL_LIMIT_COUNT)+1;	//for로 await 강제성으로 순차로딩을 유도한다.

			hsp_Ranking.QueryScoresByScope(HSP_RANK_SCOPE, HSP_RANK_PERIOD, startIndex, ONE_CALL_LIMIT_COUNT, new HSPRanking_LoadWorldRank_CB());
		}
	}

	void HSPRanking_LoadWorldRank_Complete()
	{
		// The page counter goes up after each stored page. Once it reaches MAX_CALL_COUNT, the
		// user count is taken from the list and the phase succeeds.
		++callListCount;
		if(callListCount < MAX_CALL_COUNT)
		{
			HSPRanking_LoadWorldRank_Divide();
		}else
		{
			_UD.I.worldRankUserCount	= _UD.I.worldRankUserList.Count;
			Instance.SuccessPhase("LoadWorldRank_Complete");
		}
	}
	/// <summary>
	///  HSPRanking_LoadFriendsRank
	/// Here, to load your rank information, this uses function of HSP”QueryScoresByScope()”（HSPScopeCB）.
	/// For communication, system asks server the information again. It used the function of HSP “QueryScoresByScopeInMembers()”.
	/// After response of server finishes, it passes the HSPScore to HSPQueryScoresByScopeCB.
	/// *참고* 테스트용 에디터에서는 랜덤 강제입력 => 친구가 응모했으면 HSP는 강제로 동일값 입력, null 지우기
	/// </summary>
	public void HSPRanking_LoadFriendsRank()
	{
		if(Check_Editor_Play())
		{
			// 에디터에서는 친구데이터는 이사람 이름하나로 박박 입력하지만 HSP에서는 다 다르게 입력된다.
			for(int i=0; i<_UD.I.appFriendsCount; i++)
			{
				User n = new User();
				n.Set_ExtraFromTemp(i);

				_UD.I.appFriendUserList[i]	= n;
			}

			//에디터일때는 렝킹이 없으므로 강제로 순위 입력한다.
			List<User> allFbUser	= _UD.I.appFriendUserList.ToList<User>();
			List<User> newFbUser	= allFbUser.OrderByDescending(x => (int)x.hsp_bestScore).ToList<User>();

			_UD.I.appFriendUserList.Clear();
			int count	= 1;
			foreach(var user in newFbUser)
			{
				user.hsp_rank = count;
				_UD.I.appFriendUserList.Add(user);
				++count;
			}

			Instance.SuccessPhase("LoadFriendsRank_EDITOR");
		}else
		{
			if(hsp_Ranking == null)
			{
				FailedPhase("Ranking_NULL", 1, "Ranking_NULL");
				return;
			}

			// The counter starts at appFriendsCount / 40. Example: 85 friends give 2, and chunk
			// starts at 80, 40, 0.
			callListCount = 0;

			if(_UD.I.appFriendsCount > 0)
			{
				// Old entries are dropped by _UD.I.removeUserFromAppFriendList before the divide
				// step indexes appFriendUserList, so chunk ranges follow the list's count after
				// that call.
				callListCount = (_UD.I.appFriendsCount / FRIEND_MAX_LIMIT);
				_UD.I.removeUserFromAppFriendList();	//로그인 시에만 가지고있는 데이터를 갱신전에 올드친구 인덱스에서 지운다.
				HSPRanking_LoadFriendsRank_Divide();
			}else
			{
				// With no app friends, the final step still runs and ranks the local user alone.
				_UD.I.appFriendUserList.Clear();
				HSPRanking_LoadFriendsRank_Complete();
			}
		}
	}

	void HSPRanking_LoadFriendsRank_Divide()
	{
		// Same chunking as HSPSocial_MemberSigning_Divide, applied to appFriendUserList. Example:
		// 45 entries and counter 1 give start 40 and count 5. With counter 0 the count is 45,
		// which is capped to 40.
		int startIndex	= callListCount * FRIEND_MAX_LIMIT;
		int count		= _UD.I.appFriendUserList.Count - startIndex;

		// An exact multiple of 40 leaves the top chunk empty, so the previous chunk is sent
		// instead and the counter moves down one step early.
		if(count == 0)
		{
			--callListCount;

			startIndex	= callListCount * FRIEND_MAX_LIMIT;
			count		= FRIEND_MAX_LIMIT;
		}else if(count >= FRIEND_MAX_LIMIT)
		{
			count = FRIEND_MAX_LIMIT;
		}

		List<long> hspIds = new List<long>();

		for(int i=startIndex; i<(startIndex+count); i++)
			hspIds.Add( _UD.I.appFriendUserList[i].hsp_userSNO );
		
		// Requests ranks 1 to Count + 1 within these members, which is one more slot than the
		// number of IDs sent.
		hsp_Ranking.QueryScoresByScopeInMembers(hspIds, HSP_RANK_PERIOD, 1, hspIds.Count+1, new HSPRanking_LoadFriendsRank_CB());
	}

	public void HSPRanking_LoadFriendsRank_Complete()
	{
		// Called from HSPRanking_LoadFriendsRank_CB after each chunk. Each call decrements and
		// sends the next lower chunk until the counter is 0.
		if(callListCount > 0)
		{
			--callListCount;
			HSPRanking_LoadFriendsRank_Divide();
		}else{

			// .. 본인 유저데이터도 append해서 같이 정렬해야한다
			_UD.I.appFriendUserList.Add(_UD.I.localUserData);

			// The local user is appended, then everyone is sorted by descending hsp_bestScore and
			// given ranks 1, 2, 3 and so on. Ties keep list order because LINQ's OrderByDescending
			// is stable.
			List<User> allFbUser	= _UD.I.appFriendUserList.ToList<User>();
			List<User> newFbUser	= allFbUser.OrderByDescending(x => (int)x.hsp_bestScore).ToList<User>();

			_UD.I.appFriendUserList.Clear();
			_UD.I.requestHeartFriends.Clear();

			int count	= 1;
			foreach(var user in newFbUser)
			{
				user.hsp_rank = count;
				_UD.I.appFriendUserList.Add(user);	// - 본인이 리스트에 올라있으면 서버에서 프우시 표시
				// The local user is ranked but never offered as a heart-request target.
				if(user.hsp_userSNO != _UD.I.localUserData.hsp_userSNO)
				{
					// .. 하트 요청 가능한 친구 리스트 구하기				
					int iTs = _LD.I.GetInt_RequestHeartRestTs(user.hsp_userSNO.ToString());
					int iNow = _GD.I.GetCurrTs();

					// The stored timestamp comes from _LD.I.GetInt_RequestHeartRestTs for this
					// friend's number. A friend qualifies once at least _GD.I.TIME_H24 has passed
					// since then.
					int iIntervalTs = iNow - iTs;
					// .. 해당 유저에게 하트 요청한 이력이 있는 남은시간이 24시간 이상이라면 하트요청 리스트에 추가한다.
					if(iIntervalTs >= _GD.I.TIME_H24)	// 1Day
					{
						_UD.I.requestHeartFriends.Add(user);
					}
				}
				++count;

			}

			Instance.SuccessPhase("LoadFriendsRank_Complete");
		}
	}

	/// <summary>
	///  HSPRanking_RefreshFriendData
	/// Here, call the latest your friend's rank information by calling this  function
	/// For communication, system asks server the information again. It used the function of HSP “QueryScoresByScopeInMembers()”.
	/// After response of server finishes, it passes the HSPScore to HSPQueryScoresByScopeCB.
	/// *참고* 테스트용 에디터에서는 즉시 리턴, null 지우기
	/// </summary>
	public void HSPRanking_RefreshFriendData( long friendSNO, Action<User,bool> refreshCB )
	{
		// Single-slot callback. A second refresh before the answer arrives replaces the first
		// caller's callback.
		callback_RefreshUser = refreshCB;

		List <long> hspIds = new List<long>();
		hspIds.Add(friendSNO);

		// Needs hsp_Ranking from the LoadGameRanking phase, because no null check is made here.
		hsp_Ranking.QueryScoresByScopeInMembers(hspIds, HSP_RANK_PERIOD, 1, hspIds.Count+1, new HSPRanking_RefreshFriendData_CB());
	}

	/// <summary>
	///  HSPRanking_ReportScore
	/// Here, for communication, is used function of HSP "ReportRankingScore()". Here, if success, is called function,  "SuccessPhase()", if failed, is called function "FailedPhase()" 
	/// *참고* 테스트용 에디터에서는 즉시 리턴
	/// </summary>
	void HSPRanking_ReportScore_Default()
	{
		if(Check_Editor_Play())
			Instance.SuccessPhase("ReportScore_Default");
		else
		{
			// Reports a score of 0 together with the local user's extra-data JSON.
			// HSPRanking_ReportScore_CB advances or stalls the phase queue.
			HSPRanking.ReportRankingScore(0, HSP_GAME_FACTOR, _UD.I.localUserData.Get_ExtraJSONFromData(), new HSPRanking_ReportScore_CB());
		}
	}

	public void HSPRanking_ReportScore_Custom( int score, Action<HSPResult> callback )
	{
		if(Check_Editor_Play())
		{
			// Off device the callback is invoked directly with a result built from 0, so callback
			// must not be null there.
			callback(new HSPResult(0));
		}else
		{
			// HSPRanking_ReportScore_CB_DePhase passes the result to this callback instead of
			// touching the phase queue.
			callback_ReportCB = callback;
			HSPRanking_ReportScore_Auto( score );
		}
	}

	public void HSPRanking_ReportScore_Auto(int score)
	{
		HSPRanking_ReportScore_Manual(score, _UD.I.localUserData.Get_ExtraJSONFromData() ); 
	}


	/// <summary>
	/// HSPRanking_ReportScore_Manual
	/// Here, for communication, is used function of HSP "ReportRankingScore()".
	/// </summary>
	/// <param name="score">Score.</param>
	/// <param name="extraData">Extra data.</param>
	public void HSPRanking_ReportScore_Manual(int score, string extraData)
	{
		if(Check_Editor_Play())
			Instance.SuccessPhase("ReportScore_Manual");
		else
		{

			// When the SDK is offline, a manual resume login runs first and the report is sent
			// from its callback whatever the resume result was.
			if( HSPCore.GetInstance().GetState() == HSPCore.HSPState.HSP_STATE_OFFLINE )
			{
				Instance.HSPCore_Resume_Custom( true, delegate(HSPResult result, bool isPlayable) {
					HSPRanking.ReportRankingScore(score, HSP_GAME_FACTOR, extraData, new HSPRanking_ReportScore_CB_DePhase());
				});

			}else
				HSPRanking.ReportRankingScore(score, HSP_GAME_FACTOR, extraData, new HSPRanking_ReportScore_CB_DePhase());
		}
	}

	/// <summary>
	/// HSPFacebook_AppRequest_Custom
	/// </summary>
	/// <param name="Id">Identifier.</param>
	/// <param name="message">Message.</param>
	/// <param name="callback">Callback.</param>
	public void HSPFacebook_AppRequest_Custom( string Id, string message, Action<HSPResult, bool> callback )
	{
		// Shared with HSPFacebook_InviteFriends. Request_CB fires it once with false as the second
		// argument. Off device it fires at once with code 1 and true.
		callback_InviteCB = callback;

		if(Check_Editor_Play())
		{
			if(callback_InviteCB != null)
			{
				callback_InviteCB(new HSPResult(1), true);
				callback_InviteCB = null;
			}
		}else
		{
			HSPFacebook.SendAppRequest(new List<string>{Id}, message, new Request_CB());
		}
	}
	/// <summary>
	/// HSPFacebook_InviteFriends
	/// *binding용 - callback of callback - callback 전환
	/// </summary>
	public void HSPFacebook_InviteFriends( int fIndex, string fName, Action<HSPResult, bool> callback )
	{
		callback_InviteCB = callback;

		if(Check_Editor_Play())
		{
			if(callback_InviteCB != null)
			{
				callback_InviteCB(new HSPResult(1), true);
				callback_InviteCB = null;
			}
		}else
		{
			// fIndex indexes friendUserList, so it must be taken from that list's current order.
			string msg = "[PuzzleRun] " + fName + _IDM.I.getString("msg_FB_invitesPuzzleRun");
			HSPFacebook.SendAppRequest(new List<string>{_UD.I.friendUserList[fIndex].fb_ID}, msg, new Request_CB());
		}
	}

	#endregion
	#region FACEBOOK_AREA


	/// <summary>
	/// GetAccessToken
	/// Here, to make flow of the other pages of Facebook, you call the function of  Facebook(token).
	/// </summary>
	string Facebook_GetAccessToken()
	{
		// The HSP login's OAuth token, used as the Graph API access token.
		return HSPCore.GetInstance().GetOAuthAccessToken();
	}

	/// <summary>
	/// GetLocalUser
	/// Here, to obtain local user information, this uses Facebook Graph API.
	/// If GetLocalUser is called again before user information is obtained, thread is in waiting state to handle the  next Graph API. 
	/// *참고* 테스트용 에디터에서는 페이스북창을 열지 않고 구추얼 강제입력
	/// </summary>
	void Facebook_Get_LocalUser()
	{
		if(Check_Editor_Play())
		{
			// Off device, fixed sample profile values are stored and the phase succeeds without
			// any network call.
			_UD.I.localUserData.fb_Data.fb_ID	= "100000000000001";
			_UD.I.localUserData.fb_Data.fb_nick	= "Sample Player";
			_UD.I.localUserData.fb_Data.fb_Url	= "https://images.example/profile_50x50.jpg";
			_UD.I.localUserData.fb_Data.completeFacebookData = true;
			SuccessPhase("Facebook_Get_LocalUser_EDITOR");

		}else {
			// The Graph coroutine calls SuccessPhase or FailedPhase itself, so the delegate only
			// parses the returned JSON.
			StartCoroutine(Facebook_GraphAPI_GET(FB_LOCAL_USER_URL, Facebook_GetAccessToken(), delegate(WWW tW) {

				_UD.I.localUserData.fb_Data.Set_FBDataFromJSON( JSON.Parse( tW.text ) );
			}));
		}
	}


	/// <summary>
	/// Facebook_Get_Friends
	/// Here, to obtain friend's information of user, this uses Facebook Graph API. 
	/// If Facebook_Get_Friends is called again before user information is obtained, thread is in waiting state to handle the  next Graph API.
	/// *참고* 테스트용 에디터에서는 페이스북창을 열지 않고 구추얼 강제입력
	/// </summary>
	void Facebook_Get_Friends()
	{
		// Off device, 100 sample friends with random ID suffixes are appended, so IDs can repeat.
		if(Check_Editor_Play())
		{
			//	친구리스트 더미 강제입력
			for(int i=0; i<100; i++)
			{
				FBUser f = new FBUser();
				f.fb_ID = "10000000000" + UnityEngine.Random.Range(1000, 9999).ToString();
				f.fb_nick = "Temp_User_" + i.ToString();
				f.fb_Url = "https://images.example/profile_50x50.jpg";
				f.completeFacebookData = true;
				_UD.I.friendUserList.Add(f);
			}

			_UD.I.friendsCount = 100;
			SuccessPhase("Facebook_Get_Friends_EDITOR");

		}else {
			StartCoroutine(Facebook_GraphAPI_GET(FB_FRIENDS_URL, Facebook_GetAccessToken(), delegate(WWW tW) {

				// The list is cleared only after a successful response. A missing data array
				// leaves it empty and sets the count to 0.
				JSONArray js = JSON.Parse( tW.text ) [ "data" ].AsArray;
				_UD.I.friendUserList.Clear();
				if( js != null )
				{
					for (int i = 0; i < js.Count; i++)
					{
						FBUser f = new FBUser();
						f.Set_FBDataFromJSON( js[i] );
						_UD.I.friendUserList.Add(f);
					}
				}
				_UD.I.friendsCount = _UD.I.friendUserList.Count;
			}));
		}

	}

	/// <summary>
	/// Facebook_Post_AppRequest
	/// Here, this sends App Request to the friend with friend’s id., to obtain friend's information of user, this uses Facebook  Graph API. 
	/// *참고* binding attacher 있음 해제됨
	/// </summary>
	public void Facebook_Post_AppRequest(string id, string message, Action<WWW> callback)
	{
		// Unlike the GET helper, the POST helper never touches the phase queue. The caller's
		// callback gets the WWW even when the request failed.
		Dictionary<string, string> post = new Dictionary<string, string>();
		post.Add("message", message);
		StartCoroutine( Facebook_GraphAPI_POST(id+"/apprequests", Facebook_GetAccessToken(), post, callback) );

	}

	IEnumerator Facebook_GraphAPI_GET(string graph, string token, Action<WWW> callback = null){
		
		// Both graph paths already contain a query string, so the token is joined with the leading
		// ampersand of FB_TOKEN_URL.
		WWW www = new WWW(FB_FRONT_URL + graph +  FB_TOKEN_URL + token);
		
		yield return www;
		// Every caller of this helper runs as a phase, so success invokes the parser callback and
		// then advances the queue.
		if (www.error == null)
		{
			if(callback != null)
				callback(www);

			SuccessPhase("FB_GRAPH_API");
		}
		else {
			// Code 0 means no alert is shown. The phase stays at the head of the queue until
			// CheckTimeOut re-sends it after a focus change.
			FailedPhase("FB_GRAPH_API_" + www.error);
		}
		
		www.Dispose();
	}
	
	
	IEnumerator Facebook_GraphAPI_POST(string graph, string token, Dictionary<string, string> post, Action<WWW> callback)
	{
		// Each key=value pair is URL-escaped and followed by an ampersand. A null value is sent as
		// an empty string.
		string url = FB_FRONT_URL + graph + "?";
		
		foreach(KeyValuePair<string, string> pd in post)
		{
			url = url + pd.Key + "=" + WWW.EscapeURL(pd.Value ?? string.Empty) + "&";
		}

		// The loop already ended with an ampersand, so the leading one is removed from the token
		// suffix. Example: message "hi" gives id/apprequests?message=hi&access_token=token.
		url = url + FB_TOKEN_URL.Remove(0,1) + token;

		WWW www = new WWW(url);

		yield return www;
		
		if(callback != null)
			callback(www);

		www.Dispose();
	}
	#endregion
	#region GOOGLE_PLAY_GAME_SERVICE_AREA


	/// <summary>
	/// These event handlers only write to the on-screen log, with no callback or phase side
	/// effects.
	/// </summary>
	void GPGEvent_LicenseCheck_Failed()
	{
		M_ScrText.Instance.AddFailed("GPGEvent_LicenseCheck_Failed");
	}

	void GPGEvent_FinishedSharingEvent(string errorOrNull)
	{
		M_ScrText.Instance.AddSucess("GPGEvent_FinishedSharingEvent : " + errorOrNull);
	}

	void GPGEvent_loadCloudDataForKeyFailedEvent(string error)
	{
		M_ScrText.Instance.AddFailed("GPGEvent_loadCloudDataForKeyFailedEvent : " + error);
	}

	void GPGEvent_loadCloudDataForKeySucceededEvent(int key, string data)
	{
		M_ScrText.Instance.AddSucess("GPGEvent_loadCloudDataForKeySucceededEvent : " + key+ data);
	}

	void GPGEvent_updateCloudDataForKeyFailedEvent(string error)
	{
		M_ScrText.Instance.AddFailed("GPGEvent_updateCloudDataForKeyFailedEvent : " + error);
	}

	void GPGEvent_updateCloudDataForKeySucceededEvent(int key, string data)
	{
		M_ScrText.Instance.AddSucess("GPGEvent_updateCloudDataForKeySucceededEvent : " + key + data);
	}

	void GPGEvent_clearCloudDataForKeyFailedEvent(string error)
	{
		M_ScrText.Instance.AddFailed("GPGEvent_clearCloudDataForKeyFailedEvent : " + error);
	}

	void GPGEvent_clearCloudDataForKeySucceededEvent(string param)
	{
		M_ScrText.Instance.AddSucess("GPGEvent_clearCloudDataForKeySucceededEvent : " + param);
	}

	void GPGEvent_deleteCloudDataForKeyFailedEvent(string error)
	{
		M_ScrText.Instance.AddFailed("GPGEvent_deleteCloudDataForKeyFailedEvent : " + error);
	}

	void GPGEvent_deleteCloudDataForKeySucceededEvent(string param)
	{
		M_ScrText.Instance.AddSucess("GPGEvent_deleteCloudDataForKeySucceededEvent : " + param);
	}

	void GPGEvent_incrementAchievementFailedEvent(string achievementId, string error)
	{
		M_ScrText.Instance.AddFailed("GPGEvent_incrementAchievementFailedEvent : " + achievementId + " " + error);
	}

	void GPGEvent_incrementAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
	{
		M_ScrText.Instance.AddSucess("GPGEvent_incrementAchievementSucceededEvent : " + achievementId + " " + newlyUnlocked);
	}


	public void GPGEvent_unlockAchievement( string achievementId, Action<string, bool> SuccessCB, Action<string,string> FailedCB )
	{
		// Both slots are overwritten on each call. A later call replaces callbacks still pending
		// from an earlier one.
		unlockAchieveSuccess = SuccessCB;
		unlockAchieveFailed = FailedCB;

		// The result arrives later through GPGEvent_unlockAchievementSucceededEvent or
		// GPGEvent_unlockAchievementFailedEvent.
		if(PlayGameServices.isSignedIn())
			PlayGameServices.unlockAchievement( achievementId, true );
		else
		{
			// When signed out, the failure callback gets "Error" in place of the achievement ID,
			// and then both slots are cleared.
			if(unlockAchieveFailed != null)
				unlockAchieveFailed( "Error", "Please, Login GooglePlay service" );

			unlockAchieveSuccess = null;
			unlockAchieveFailed = null;
		}

	}

	/// <summary>
	/// Clears only the success slot. The failure slot stays until the next unlock request
	/// overwrites it.
	/// </summary>
	void GPGEvent_unlockAchievementSucceededEvent(string achievementId, bool newlyUnlocked)
	{
		if(unlockAchieveSuccess != null)
		{
			unlockAchieveSuccess(achievementId, newlyUnlocked);
			unlockAchieveSuccess = null;
		}

		M_ScrText.Instance.AddSucess("GPGEvent_unlockAchievementSucceededEvent : " + achievementId + " / " + newlyUnlocked);
	}

	void GPGEvent_unlockAchievementFailedEvent(string achievementId, string error)
	{
		if(unlockAchieveFailed != null)
		{
			unlockAchieveFailed(achievementId, error);
			unlockAchieveFailed = null;
		}

		M_ScrText.Instance.AddFailed("GPGEvent_unlockAchievementFailedEvent : " + achievementId + " " + error);
	}

	public void GPGEvent_revealAchievement( string achievementId, Action<string> SuccessCB, Action<string, string> FailedCB )
	{
		revealAchieveSuccess = SuccessCB;
		revealAchieveFailed = FailedCB;

		// When signed out, both callbacks are dropped without being called, so the caller hears
		// nothing.
		if(PlayGameServices.isSignedIn())
			PlayGameServices.revealAchievement( achievementId );
		else
		{
			revealAchieveSuccess = null;
			revealAchieveFailed = null;
		}
	}

	void GPGEvent_revealAchievementSucceededEvent(string achievementId)
	{
		if(revealAchieveSuccess != null)
		{
			revealAchieveSuccess(achievementId);
			revealAchieveSuccess = null;
		}

		M_ScrText.Instance.AddSucess("GPGEvent_revealAchievementSucceededEvent : " + achievementId);
	}

	void GPGEvent_revealAchievementFailedEvent(string achievementId, string error)
	{
		if(revealAchieveFailed != null)
		{
			revealAchieveFailed(achievementId, error);
			revealAchieveFailed = null;
		}

		M_ScrText.Instance.AddFailed("GPGEvent_revealAchievementFailedEvent : " + achievementId + " " + error);
	}

	public void GPGEvent_submitScore( string leaderboardId, long score, Action<string> SuccessCB, Action<string, string> FailedCB )
	{
		submitScoreSuccess = SuccessCB;
		submitScoreFailed = FailedCB;

		// As with reveal, a signed-out submit calls neither callback.
		if(PlayGameServices.isSignedIn())
			PlayGameServices.submitScore( leaderboardId, score );
		else
		{
			submitScoreSuccess = null;
			submitScoreFailed = null;
		}
	}

	void GPGEvent_submitScoreSucceededEvent(string leaderboardId, Dictionary<string, object> scoreReport)
	{
		if(submitScoreSuccess != null)
		{
			submitScoreSuccess(leaderboardId);
			submitScoreSuccess = null;
		}

		M_ScrText.Instance.AddSucess("GPGEvent_submitScoreSucceededEvent : " + leaderboardId);
	}

	void GPGEvent_submitScoreFailedEvent(string leaderboardId, string error)
	{
		if(submitScoreFailed != null)
		{
			submitScoreFailed(leaderboardId, error);
			submitScoreFailed = null;
		}

		M_ScrText.Instance.AddFailed("GPGEvent_submitScoreFailedEvent : " + leaderboardId + " " + error);
	}	

	void GPGEvent_loadScoresFailedEvent(string leaderboardId, string error)
	{
		M_ScrText.Instance.AddFailed("GPGEvent_loadScoresFailedEvent : " + leaderboardId + " " + error);
	}

	void GPGEvent_loadScoresSucceededEvent(List<GPGScore> scores)
	{
		M_ScrText.Instance.AddSucess("GPGEvent_loadScoresSucceededEvent");
	}

	void GPGEvent_AcceptGameRequestSuccessedEvent(string result)
	{
		M_ScrText.Instance.AddText("GPGEvent_AcceptGameRequestSuccessedEvent / " + result);
	}

	void GPGEvent_GameRequestEvent(string result)
	{
		M_ScrText.Instance.AddText("GPGEvent_GameRequestEvent / " + result);

		// Indices 0, 1 and 2 hold hearts, jewels and coins, and the reward JSON below is written
		// in that field order.
		int[] addResource = new int[3] {0, 0, 0 };	// 하트, 보석, 코인 순서

		JSONClass json = JSON.Parse(result).AsObject;
		// Only successful responses of the gift request type are processed. Anything else is
		// ignored silently.
		if(json["Result"].Value == "Succeed" &&
		   json["RequestType"].Value == "3")	// RQ_HEART_GIFT
		{
			JSONArray array = json["Data"].AsArray;
			for(int i=0; i<array.Count; i++)
			{
				JSONClass content = array[i].AsObject;

				// Every request in the data array is accepted, whatever its type. Only entries of
				// the heart request type add to the reward.
				PlayGameServices.AcceptGameRequests(content["RequestId"].Value);

				if(content["RequestType"].Value == "1")	// Heart 요청시
				{
					// Example: two heart entries add 2 * _GD.I.GIFTING_HEART_COUNT to index 0.
					addResource[0] += (int)_GD.I.GIFTING_HEART_COUNT;
				}
			}

			// No server reward call is made when nothing was counted.
			if(addResource[0] > 0 ||
			   addResource[1] > 0 ||
			   addResource[2] > 0)
			{
				// Produces for example {"jewel":0,"coin":0,"heart":2}. Jewels and coins are never
				// increased in this method, so only the heart value can be non-zero.
				StringBuilder sb = new StringBuilder();
				sb.Append("{\"jewel\":");
				sb.Append(addResource[1].ToString());	
				sb.Append(",\"coin\":");
				sb.Append(addResource[2].ToString());
				sb.Append(",\"heart\":");
				sb.Append(addResource[0].ToString());
				sb.Append("}");

				// The reward goes to the server first. The local heart count changes only after
				// the server call succeeds and the player confirms the popup.
				GameMaster.Instance.RequestReward2 (
					2,											// 2 : 바인딩 팝업 떠있건 상관없이 무조건 진행
					sb.ToString(),
					string.Empty, 
					delegate(TorretiaNetManager net) {
						if(net.isSuccess)
						{
							string title = _IDM.I.getString("msg_youreceived");
							// Each positive entry adds a "+N" part. Every part is labelled with
							// the heart string, which matches because only index 0 can be positive
							// here.
							for(int i=0; i<addResource.Length; i++)
							{
								if(addResource[i] > 0)
								{
									title += "+" +(addResource[i]).ToString() + " " + _IDM.I.getString("HEART");
								}
							}

							PopupManager.Instance.Show_ConfirmPopup(  title + "!"  +"[-]", ()=>{
								// Only hearts are added locally, which matches the only resource
								// counted above.
								PanelController_Main.Instance.Add_Heart(addResource[0]);	// 하트만 인게임 저장 발생
								
							}, string.Empty);
						}
					}
				);
			}
		}
	}

	void GPGService_Init()
	{
		if(Check_Editor_Play())
			SuccessPhase("GPGService_Init");
		else
		{
			try
			{
				// Handlers are attached before init, so events raised during initialisation are
				// already received. The phase succeeds at once, without waiting for any event.
				GPGService_EventConnect();
				PlayGameServices.enableDebugLog(true);
				PlayGameServices.init(GPGS_IOS_ID, true, true, true);
				// A throw from init or event wiring keeps the queue on this phase and only logs,
				// because the code is 0.
				SuccessPhase("GPGService_Init");
			}catch(Exception ex)
			{
				FailedPhase("GPGService_Init_" + ex.Message);
			}
		}
	}

	public void GPGService_Authenticate_Custom( Action<string> SuccessCB, Action<string> FailedCB )
	{
		auth_Success = SuccessCB;
		auth_Failed = FailedCB;
		// The flag makes the next authentication event go to these callbacks instead of the phase
		// queue.
		isCustomAuthenticate = true;
		GPGService_Authenticate();
	}

	void GPGService_Authenticate()
	{
		GPGService_Authorized_Play(false);
	}
	
	void GPGService_AttemptSilentAuthentication()
	{
		GPGService_Authorized_Play(true);
	}

	void GPGService_Authorized_Play(bool withNoUI)
	{
		if(Check_Editor_Play())
		{
			SuccessPhase("GPGEvent_Authorized");
			
		}else
		{
			// withNoUI picks the silent attempt. The result comes back through
			// GPGEvent_Authorized_Success or GPGEvent_Authorized_Failed.
			if(!withNoUI)
				PlayGameServices.authenticate();
			else
				PlayGameServices.attemptSilentAuthentication();
		}
	}
	
	void GPGEvent_Authorized_Success(string param)
	{
		// In custom mode the caller's callback is invoked and the queue is left alone. Otherwise
		// the sign-in is remembered locally and the phase advances.
		if(isCustomAuthenticate)
		{
			if(auth_Success != null)
			{
				auth_Success(param);
				auth_Success = null;
			}
		}else{

			_LD.I.SetBool_GPGSLogin(true);

			SuccessPhase("GPGEvent_Authorized_" + param);
		}

		// Reset on every result, so a later authentication defaults to phase mode.
		isCustomAuthenticate = false;
	}

	void GPGEvent_Authorized_Failed(string error)
	{
		if(isCustomAuthenticate)
		{
			if(auth_Failed != null)
			{
				auth_Failed(error);
				auth_Failed = null;
			}
		}else
		{
			_LD.I.SetBool_GPGSLogin(false);
			// A failed sign-in in phase mode still calls SuccessPhase after storing false, so
			// startup carries on without Play Game Services.
			SuccessPhase("GPGEvent_Authorized_" + error);
		}

		isCustomAuthenticate = false;
	}
	
	bool GPGService_isSignedIn()
	{
		return PlayGameServices.isSignedIn();
	}

	public void GPGService_SignOut_Custom( Action CompleteCB )
	{
		signout_Complete = CompleteCB;
		// Same pattern as authentication: the flag routes the next sign-out event to CompleteCB
		// instead of the queue.
		isCustomSignOut = true;
		GPGService_SignOut();
	}

	void GPGService_SignOut()
	{
		if(Check_Editor_Play())
		{
			SuccessPhase("GPGService_SignOut");
		}else
		{
			PlayGameServices.signOut();
		}
	}
	
	void GPGEvent_userSignedOutEvent()
	{
		// In phase mode the stored login flag is cleared and the queue advances. In custom mode
		// only the callback runs. The flag is reset either way.
		if(isCustomSignOut)
		{
			if(signout_Complete != null)
			{
				signout_Complete();
				signout_Complete = null;
			}
		}else
		{
			_LD.I.SetBool_GPGSLogin(false);
			SuccessPhase("GPGEvent_userSignedOutEvent");
		}

		isCustomSignOut = false;
	}
	
	List<GPGLeaderboardMetadata> GPGService_getLeaderboard()
	{

		return PlayGameServices.getAllLeaderboardMetadata();
	}
	
	List<GPGAchievementMetadata> GPGService_getAchievements()
	{
		return PlayGameServices.getAllAchievementMetadata();
	}
	
	GPGPlayerInfo GPGService_getLocalPlayerInfo()
	{
		return PlayGameServices.getLocalPlayerInfo();
	}
	
	void GPGEvent_reloadDataForKeySucceededEvent(string param)
	{		
		M_ScrText.Instance.AddSucess("GPGEvent_reloadDataForKeySucceededEvent_" + param);
	}
	
	void GPGEvent_reloadDataForKeyFailedEvent(string error)
	{
		M_ScrText.Instance.AddFailed("GPGEvent_reloadDataForKeyFailedEvent_" + error);
	}
	
	void GPGService_loadProfileImageForUri()
	{
		// Needs a signed-in local player, because avatarUrl is read from the returned player info.
		// The image path arrives in GPGEvent_ProfileImageLoadedAtPath.
		PlayGameServices.loadProfileImageForUri( GPGService_getLocalPlayerInfo().avatarUrl );
	}

	void GPGEvent_ProfileImageLoadedAtPath(string path)
	{
		M_ScrText.Instance.AddSucess("GPGEvent_ProfileImageLoadedAtPath_" + path);
	}
	/// <summary>
	/// GPGService_GameRequest
	/// GPG 선물 시스템 요청 Wrapper
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="desc">Desc.</param>
	/// <param name="image">Image.</param>
	/// <param name="payload">Payload.</param>
	public void GPGService_GameRequest( GPGRequestType type, string desc = "", string image = "", string payload = "None")
	{
		// The request type is passed to the plugin as its integer value.
		PlayGameServices.GameRequestGift((int)type, desc, image, payload);
	}

	#endregion
	#region ETC_AREA

	//로그인 오류처리
	public void AlertLoginError(int code, Action callback = null)
	{	

		string msg = string.Empty;

		// Several codes share one localised message. Codes not listed fall to the unknown-error
		// text.
		switch(code)
		{
		case 4097						: msg = _IDM.I.getString("msg_AlertLoginError_Networkisnotstable"); break;            
		case 4098						: msg = _IDM.I.getString("msg_AlertLoginError_Networkisnotstable"); break;     
		case 4108						: msg = _IDM.I.getString("msg_AlertLoginError_Networkisnotstable"); break;            
		case 4099						: msg = _IDM.I.getString("msg_AlertLoginError_Initializationisfailed"); break;            
		case 4101						: msg = _IDM.I.getString("msg_AlertLoginError_Initializationisfailed"); break;            
		case 4103						: msg = _IDM.I.getString("msg_AlertLoginError_Initializationisfailed"); break;            
		case 4100						: msg = _IDM.I.getString("msg_AlertLoginError_Outofmemory"); break;            
		case 8193						: msg = _IDM.I.getString("msg_AlertLoginError_PleaseUpdate"); break;         
		case 8194						: msg = _IDM.I.getString("msg_AlertLoginError_PleaseUpdate"); break;           
		case 8195						: msg = _IDM.I.getString("msg_AlertLoginError_PleaseUpdate"); break;           
		case 8196						: msg = _IDM.I.getString("msg_AlertLoginError_HangameMaintenance"); break;         
		case 8197						: msg = _IDM.I.getString("msg_AlertLoginError_GSmaintenance"); break;              
		case 8198						: msg = _IDM.I.getString("msg_AlertLoginError_PSmaintenance"); break;                
		case 8199						: msg = _IDM.I.getString("msg_AlertLoginError_deviceblocked"); break;               
		case 8200						: msg = _IDM.I.getString("msg_AlertLoginError_doesn'tsupportdevice"); break;            
		case 8201						: msg = _IDM.I.getString("msg_AlertLoginError_Resourceupdatefailed"); break;            
		case 8202						: msg = _IDM.I.getString("msg_AlertLoginError_accountblocked"); break;             
		case 8203						: msg = _IDM.I.getString("msg_AlertLoginError_accountblocked"); break;              
		case 61440						: msg = _IDM.I.getString("msg_AlertLoginError_Unknownerror"); break;         
		case 61441						: msg = _IDM.I.getString("msg_AlertLoginError_Unknownerror"); break;         
		case -2130661376				: msg = _IDM.I.getString("msg_AlertLoginError_Unknownerror"); break;        
		case -2130661375				: msg = _IDM.I.getString("msg_AlertLoginError_Unknownerror"); break;        
		case -2130657280				: msg = _IDM.I.getString("msg_AlertLoginError_Unknownerror"); break;       
		case -2130657279				: msg = _IDM.I.getString("msg_AlertLoginError_Unknownerror"); break;        
		case -2130653184				: msg = _IDM.I.getString("msg_AlertLoginError_Unknownerror"); break;           
		default 						: msg = _IDM.I.getString("msg_AlertLoginError_Unknownerror"); break;           
		}
			

		// With a registered popup, its OK button quits the application, and the code is shown in
		// brackets after the message.
		if(alertPopupGo != null)	// 팝업이 등록되어있는 경우 팝업에 붙혀서 보여준다
		{
			callback = delegate() {
				Application.Quit();
			};

			if(callback != null)	// 팝업 ok 버튼 콜백 설정
			{
				popupOkEvent = callback;
			}

			alertPopupGo.SetActive(true);
			alertPopupLabel.text		= msg + "\n(" + code.ToString() + ")";
			alertPopupLabel.bitmapFont	= _IDM.I.getFont();

		}else // 팝업이 등록되어있지 않은 경우, 프리팹으로 불러와 보여준다.
		{
			Action quitCallback = delegate() {
				Application.Quit();
			};
			// Only these two codes show the fallback error with no quit action attached.
			if(code == 16385 || code == 4105)
				quitCallback = null ;

				// Without a registered popup, the message, code and optional quit action are
				// passed to _GD.I.GS_ErrorCB.
				_GD.I.GS_ErrorCB(msg, code, quitCallback);
		}
	}	
	//로그인 오류처리 팝업에서 확인버튼 클릭시 
	void ClickPopupOkBtn()
	{
		BgmManager.Instance.UI_Btn();

		// The stored action runs once and is cleared, so a second click only hides the popup.
		if(popupOkEvent != null)
		{
			popupOkEvent();
			popupOkEvent = null;
		}

		// Needs a registered popup, because alertPopupGo is used without a null check.
		alertPopupGo.SetActive(false);
	}
	public bool Check_Editor_Play ()
	{

		// Returns true on every platform except Android and iPhone, so desktop players take the
		// stub branches just as the editor does.
		if (Application.platform != RuntimePlatform.Android &&
			Application.platform != RuntimePlatform.IPhonePlayer)
			return true;
		
		else
			return false;
	}
	public void GPGService_EventConnect()
	{
		// Every handler is added once per component lifetime. Nothing here removes them.
		if(!onGPGSEventConnect)
		{
			GPGManager.authenticationSucceededEvent	+= GPGEvent_Authorized_Success;
			GPGManager.authenticationFailedEvent		+= GPGEvent_Authorized_Failed;
		
		
			GPGManager.licenseCheckFailedEvent			+= GPGEvent_LicenseCheck_Failed;
			GPGManager.profileImageLoadedAtPathEvent	+= GPGEvent_ProfileImageLoadedAtPath;
		
			GPGManager.finishedSharingEvent				+= GPGEvent_FinishedSharingEvent;
			GPGManager.userSignedOutEvent				+= GPGEvent_userSignedOutEvent;
		
			GPGManager.reloadDataForKeySucceededEvent	+= GPGEvent_reloadDataForKeySucceededEvent;
			GPGManager.reloadDataForKeyFailedEvent		+= GPGEvent_reloadDataForKeyFailedEvent;
		
			GPGManager.loadCloudDataForKeySucceededEvent+= GPGEvent_loadCloudDataForKeySucceededEvent;
			GPGManager.loadCloudDataForKeyFailedEvent	+= GPGEvent_loadCloudDataForKeyFailedEvent;
		
			GPGManager.updateCloudDataForKeySucceededEvent	+= GPGEvent_updateCloudDataForKeySucceededEvent;
			GPGManager.updateCloudDataForKeyFailedEvent		+= GPGEvent_updateCloudDataForKeyFailedEvent;
		
			GPGManager.clearCloudDataForKeySucceededEvent	+= GPGEvent_clearCloudDataForKeySucceededEvent;
			GPGManager.clearCloudDataForKeyFailedEvent		+= GPGEvent_clearCloudDataForKeyFailedEvent;
		
			GPGManager.deleteCloudDataForKeySucceededEvent	+= GPGEvent_deleteCloudDataForKeySucceededEvent;
			GPGManager.deleteCloudDataForKeyFailedEvent		+= GPGEvent_deleteCloudDataForKeyFailedEvent;

			GPGManager.unlockAchievementSucceededEvent		+= GPGEvent_unlockAchievementSucceededEvent;
			GPGManager.unlockAchievementFailedEvent			+= GPGEvent_unlockAchievementFailedEvent;

			GPGManager.incrementAchievementSucceededEvent	+= GPGEvent_incrementAchievementSucceededEvent;
			GPGManager.incrementAchievementFailedEvent		+= GPGEvent_incrementAchievementFailedEvent;		

			GPGManager.revealAchievementSucceededEvent		+= GPGEvent_revealAchievementSucceededEvent;
			GPGManager.revealAchievementFailedEvent			+= GPGEvent_revealAchievementFailedEvent;

			GPGManager.submitScoreSucceededEvent			+= GPGEvent_submitScoreSucceededEvent;
			GPGManager.submitScoreFailedEvent				+= GPGEvent_submitScoreFailedEvent;

			GPGManager.loadScoresSucceededEvent				+= GPGEvent_loadScoresSucceededEvent;
			GPGManager.loadScoresFailedEvent				+= GPGEvent_loadScoresFailedEvent;

			GPGManager.AcceptGameRequestSuccessedEvent		+= GPGEvent_AcceptGameRequestSuccessedEvent;
			GPGManager.GameRequestEvent						+= GPGEvent_GameRequestEvent;

			onGPGSEventConnect = true;
		}
	}
	/// <summary>
	/// Set_LoadingPopup
	/// 로그인 팝업 창 등록
	/// </summary>
	/// <param name="obj">Object.</param>
	public void Set_LoadingPopup(GameObject obj)
	{
		// Update turns this object on while a phase queue runs, and CompletePhaseList turns it
		// off.
		loadingPopup = obj;
	}
	/// <summary>
	/// Set_AlertPopup
	/// 로그인 오류 팝업 등록
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="label">Label.</param>
	public void Set_AlertPopup(GameObject obj, UILabel label)
	{
		alertPopupGo = obj;
		alertPopupLabel = label;
	}

	public void Clear_AlertPopup()
	{
		// The label is dropped together with the object, because AlertLoginError only uses the
		// label when the object is set.
		alertPopupGo = null;
		alertPopupLabel = null;
	}
	/// <summary>
	/// Get_CurrentPhaseName
	/// 현재 페이즈명 (StartSplash)
	/// </summary>
	public string Get_CurrentPhaseName()
	{
		// Upper-cased copy of the PluginListCommon name last dispatched by RunPhase. It is empty
		// before any phase runs.
		return currentPhaseName.ToUpper();
	}
	/// <summary>
	/// Get_GuestName
	/// 게스트 이름 리턴 "Guest [Id 7자리]"
	/// </summary>
	/// <returns>The guest name.</returns>
	public string Get_GuestName()
	{
		string guestPrefix 	= "GUEST ";

		// Member number 0 means no login yet, so only the prefix is returned.
		if(_UD.I.localUserData.hsp_userSNO != 0)
		{
			string memberNoTail = _UD.I.localUserData.hsp_userSNO.ToString();
			// Keeps the last seven digits, so the number needs at least seven digits or Substring
			// throws. Example: 123456789 gives "GUEST 3456789".
			memberNoTail		= memberNoTail.Substring(memberNoTail.Length-7, 7);
			return guestPrefix + memberNoTail;
		}else
		{
			return guestPrefix;
		}
	}
	/// <summary>
	/// Play_AlertOk_CB
	/// 로그인 팝업 확인 콜백
	/// </summary>
	public void Play_AlertOk_CB()
	{
		ClickPopupOkBtn();
	}

	public void GetImage(string key, string url, int count)
	{
		StartCoroutine(MakeImage(key, url, count));
	}

	IEnumerator MakeImage(string key, string url, int count)
	{
		// A key already in the cache makes the coroutine end without a request.
		if(!_UD.I.profileImageDic.ContainsKey(key))
		{
			// A failed download is retried once. Count 2 stops further attempts, so there are at
			// most two requests per call.
			if(count >= 2 || string.IsNullOrEmpty(url))
				yield break;

			WWW request = new WWW(url);
			yield return request;

			if(request.error == null)
			{
				// Checked again after the download, because another request for the same key may
				// have finished first.
				if(!_UD.I.profileImageDic.ContainsKey(key))
				{
					_UD.I.profileImageDic.Add(key, request.texture);
				}
			}else
			{
				++count;
				StartCoroutine(MakeImage(key, url, count));
			}
			request.Dispose();
		}
	}

	#endregion

	#region ADX_AREA

	/// <summary>
	/// SendAdXLaunchEvent
	/// GGP 전용 AdX Event
	/// 앱 실행
	/// </summary>
	public static void SendAdXLaunchEvent()
	{
		// Develop builds send no AdX events.
		if(!DevelopBuild)
			AdXTracking.SendAdXEvent(ADX_APP_ID, "launch", string.Empty, string.Empty);
	}

	/// <summary>
	/// SendAdXSaleEvent
	/// GGP 전용 AdX Event
	/// 스토어 결제
	/// </summary>
	public static void SendAdXSaleEvent(string value, string currency)
	{
		if(!DevelopBuild)
			AdXTracking.SendAdXEvent(ADX_APP_ID, "sale", value, currency);
	}
	
	/// <summary>
	/// SendAdXSignupEvent
	/// GPG 전용 AdX Event
	/// 계정 연동
	/// </summary>
	public static void SendAdXSignupEvent()
	{
		if(!DevelopBuild)
			AdXTracking.SendAdXEvent(ADX_APP_ID, "signup", string.Empty, string.Empty);
	}

	/// <summary>
	/// SendAdXEvent
	/// 내장 AdX - 이벤트 호출
	/// </summary>
	public static void SendAdXEvent( string eventname, string valuestr = "1" )
	{
		// The country code is fetched even in develop builds and is sent as the event's last
		// argument.
		string code = HSPUtil.GetCountryCode();

		if(!DevelopBuild)
			AdXTracking.SendAdXEvent(ADX_APP_ID, eventname, valuestr, code);
	}

	/// <summary>
	/// SendAdXEventOnce
	/// 이벤트 1회성
	/// </summary>
	/// <param name="eventname">Eventname.</param>
	/// <param name="valuestr">Valuestr.</param>
	public static void SendAdXEventOnce( string eventname, string valuestr = "1" )
	{
		// A per-event flag in local data limits each event name to one send. The flag is set after
		// the send call, including in develop builds where nothing is sent.
		if(!_LD.I.GetBool_isFirstAdxEvent(eventname))
		{
			SendAdXEvent(eventname, valuestr);
			_LD.I.SetBool_isFirstAdxEvent(eventname, true);
		}
	}

	#endregion
	#region CALLBACK_AREA - HSP

	/// <summary>
	/// Shared by phase logins and HSPCore_Login_Custom. The presence of callback_HSPLoginCB decides
	/// which path the result takes.
	/// </summary>
	class HSPCore_Login_CB: HSPCore.HSPLoginCB
	{
		public void OnLogin(HSPResult result, bool isPlayable)
		{
			if(result.IsSuccess())
			{
				M_ScrText.Instance.AddSucess("SUCCESS_LOGIN");
				// The member number, login type, after-login listener and push setup are handled
				// before either path runs, so both paths see a logged-in state.
				_UD.I.localUserData.hsp_userSNO = HSPCore.GetInstance().GetMemberNo();
				_LD.I.SetType_HspLType(HSPCore.GetInstance().GetLoginType());
				HSPCore.GetInstance().AddAfterLoginListener(new AfterLoginListener());
				PushNotification.Instance.Init ();

				// A custom callback takes the result instead of the queue and is cleared after
				// use.
				if(Instance.callback_HSPLoginCB != null)
				{
					M_ScrText.Instance.AddSucess("SUCCESS_LOGIN_A01");
					Instance.callback_HSPLoginCB(result, isPlayable);
					Instance.callback_HSPLoginCB = null;
				}else
				{
					M_ScrText.Instance.AddSucess("SUCCESS_LOGIN_A02");
					PluginManager.Instance.SuccessPhase("Login_CB_" + HSPCore.GetInstance().GetMemberNo() + " / " + HSPCore.GetInstance().GetLoginType() );
				}

			}else{

				// A failing login keeps the queue on its phase and shows the error alert for the
				// returned code.
				PluginManager.Instance.FailedPhase("Login_CB", result.GetCode(), result.GetDetail());
			}

			result.Dispose();
		}
	}

	/// <summary>
	/// Used only by HSPCore_Resume_Custom. It repeats the success setup of HSPCore_Login_CB but
	/// never touches the phase queue.
	/// </summary>
	class HSPCore_Resume_CB: HSPCore.HSPLoginCB
	{
		public void OnLogin(HSPResult result, bool isPlayable)
		{
			if(result.IsSuccess())
			{
				_UD.I.localUserData.hsp_userSNO = HSPCore.GetInstance().GetMemberNo();
				_LD.I.SetType_HspLType(HSPCore.GetInstance().GetLoginType());
				HSPCore.GetInstance().AddAfterLoginListener(new AfterLoginListener());
				PushNotification.Instance.Init ();
				if(Instance.callback_HSPResumeCB != null)
				{
					Instance.callback_HSPResumeCB(result, isPlayable);
					Instance.callback_HSPResumeCB = null;
				}

			}else
			{
				// A failed resume skips the caller's callback and shows the login error alert.
				PluginManager.Instance.AlertLoginError(result.GetCode(), delegate() {
					Application.Quit();
				});
			}
		}
	}
	// HSP return에 따라서 로그인 팝업처리
	class AfterLoginListener : HSPCore.HSPAfterLoginListener
	{
		/// <summary>
		/// Registered after each successful login or resume, so Promotion.Instance.Init runs once
		/// the SDK's after-login step fires.
		/// </summary>
		public void OnAfterLogin()
		{
			Promotion.Instance.Init();
		}
	}
	
	class HSPRanking_LoadGameRanking_CB : HSPRanking.HSPLoadRankingCB
	{
		public void OnRankingLoad(HSPRanking ranking, HSPResult result)
		{
			M_ScrText.Instance.AddSucess("SUCCESS_RANKING_A01");

			if(result.IsSuccess())
			{
				M_ScrText.Instance.AddSucess("SUCCESS_RANKING_A02");
				// Stored for the later ranking phases, which fail with code 1 while it is null.
				PluginManager.Instance.hsp_Ranking = ranking;
				PluginManager.Instance.SuccessPhase("LoadGameRanking");
			}else
			{
				PluginManager.Instance.FailedPhase("LoadGameRanking_CB", result.GetCode(), result.GetDetail());
			}
			result.Dispose();
		}
	}
	
	class HSPSocial_MemberSigning_CB : HSPSocial.HSPQueryHSPMemberNosCB
	{
		
		public void onHSPMemberNosReceive(Dictionary<string, long> memberNoMap, HSPResult result)
		{
			if(result.IsSuccess())
			{
				// _UD.I.Set_HSPSigningFacebook merges each returned pair of Facebook ID and member
				// number.
				foreach(KeyValuePair<string, long> kv in memberNoMap) {
					_UD.I.Set_HSPSigningFacebook(kv.Key, kv.Value);
				}
				// Moves on to the next friend chunk, or finishes member signing.
				PluginManager.Instance.HSPSocial_MemberSigning_Complete();
				
			}else
			{
				// A failed chunk stops the chain, so hspSigningComplete stays false.
				PluginManager.Instance.AlertLoginError(result.GetCode(), delegate() {
					Application.Quit();
				});
			}
			
			result.Dispose();
		}
	}
	
	class HSPRanking_LoadMyRank_CB : HSPRanking.HSPQueryScoresByScopeCB
	{	
		public void OnScoresReceive(HSPScore myScore, List<HSPScore> scores, HSPResult result)
		{	
			if(result.IsSuccess())
			{
				User me = _UD.I.localUserData;
				// The score is narrowed to int.
				me.hsp_bestScore = (int)myScore.GetScore();
				string extraData = myScore.GetExtraData();

				ExtraData ed = new ExtraData();

				// A null result or malformed JSON both fall back to a default ExtraData, so the
				// fields below read its defaults.
				try
				{
					ed = LitJson.JsonMapper.ToObject<ExtraData>(extraData) ?? new ExtraData();
					
				}catch
				{
					ed = new ExtraData();
				}

				// Each numeric flag maps 0 to false and any other value to true.
				me.hsp_rejectHeart		= ed.reject == 0 ? false : true;
				me.hsp_myCharName		= ed.myChar;
				me.clear_CharTuto		= (ed.cTuto == 0 ) ? false : true;
				me.clear_DrawTuto		= (ed.dTuto == 0 ) ? false : true;
				me.clear_ModeTuto		= (ed.mTuto == 0 ) ? false : true;
				me.clear_inGameTuto		= (ed.inTuto == 0 ) ? false : true;
				me.completeExtraData	= true;

				// Guest logins have no Facebook name, so the nickname becomes "GUEST " plus the
				// tail of the member number.
				if(HSPCore.GetInstance().GetLoginType() == HSPCore.HSPLoginType.GUEST)
					me.fb_Data.fb_nick = PluginManager.Instance.Get_GuestName();

				_UD.I.localUserData		= me;

				PluginManager.Instance.SuccessPhase("LoadMyScore");
			}else{

				PluginManager.Instance.FailedPhase("LoadMyScore", result.GetCode(), result.GetDetail());
			}
			
			result.Dispose();
		}
	}
	
	class HSPRanking_LoadWorldRank_CB : HSPRanking.HSPQueryScoresByScopeCB
	{	
		public void OnScoresReceive(HSPScore myScore, List<HSPScore> scores, HSPResult result)
		{
			if(result.IsSuccess())
			{
				// The caller's own grade is copied both to the world rank and to the local user's
				// rank.
				_UD.I.userWorldRank					= myScore.GetGrade();
				_UD.I.localUserData.hsp_rank		= myScore.GetGrade();
				for(int i=0; i<scores.Count; i++)
				{			
					User n = new User();
					n.hsp_rank	= scores[i].GetGrade();
					n.Set_ExtraFromHsp(scores[i]);

					_UD.I.worldRankUserList.Add(n);	
				}

				// Continues the page chain. A failure stops it and keeps the world-rank phase
				// current.
				PluginManager.Instance.HSPRanking_LoadWorldRank_Complete();
			}
			else{
				PluginManager.Instance.FailedPhase("LoadWorldRank_CB", result.GetCode(), result.GetDetail());
			}
			
			// Disposed on both paths, after the data has been copied into User objects.
			myScore.Dispose();
			result.Dispose();
			
			for(int i=0; i<scores.Count; ++i) {
				scores[i].Dispose();
			}
		}
	}
	
	public class HSPRanking_LoadFriendsRank_CB : HSPRanking.HSPQueryScoresByScopeCB
	{		
		public void OnScoresReceive(HSPScore myScore, List<HSPScore> scores, HSPResult result)
		{
			if(result.IsSuccess())
			{
				// Entries are read from index 1 on, and the local user's own entry is skipped.
				for(int i=1; i<scores.Count; i++)
				{
					if(scores[i].GetMemberNo() != _UD.I.localUserData.hsp_userSNO)
						_UD.I.setAppFriendsHSPScoreData( scores[i] );
				}

				// Sends the next lower chunk, or ranks and finishes once the counter is 0.
				PluginManager.Instance.HSPRanking_LoadFriendsRank_Complete();
			}else{
				PluginManager.Instance.FailedPhase("LoadFriendsRank_CB", result.GetCode(), result.GetDetail());
			}

			myScore.Dispose();
			result.Dispose();
			
			for(int i=0; i<scores.Count; ++i) {
				scores[i].Dispose();
			}
		}
	}

	class HSPRanking_RefreshFriendData_CB : HSPRanking.HSPQueryScoresByScopeCB
	{		
		public void OnScoresReceive(HSPScore myScore, List<HSPScore> scores, HSPResult result)
		{
			bool isSuccess = false;
			User friendUser = new User();
			
			if(result.IsSuccess())
			{
				isSuccess = true;
				// Reads from index 1 on and skips the local user. If several entries remain, the
				// last one wins.
				for(int i=1; i<scores.Count; i++)
				{
					if(scores[i].GetMemberNo() != _UD.I.localUserData.hsp_userSNO)
						friendUser.Set_ExtraFromHsp( scores[i] );
				}
				
			}else{

				isSuccess = false;
			}
			
			myScore.Dispose();
			result.Dispose();
			
			for(int i=0; i<scores.Count; ++i) {
				scores[i].Dispose();
			}
			
			// Always called back. isSuccess is false on failure, and friendUser then holds a blank User.
			if(PluginManager.Instance.callback_RefreshUser != null)
			{
				PluginManager.Instance.callback_RefreshUser(friendUser, isSuccess);
				PluginManager.Instance.callback_RefreshUser = null;
			}
		}
	}
	
	class HSPRanking_ReportScore_CB : HSPRanking.HSPReportRankingCB
	{
		/// <summary>
		/// Used only by the phase step HSPRanking_ReportScore_Default.
		/// </summary>
		public void OnRankingReport(HSPResult result)
		{
			if(result.IsSuccess())
			{
				PluginManager.Instance.SuccessPhase("ReportScore_Default");
			}else
			{
				PluginManager.Instance.FailedPhase("ReportScore_Default", result.GetCode(), result.GetDetail());
			}
			result.Dispose();
		}
	}
	
	class HSPRanking_ReportScore_CB_DePhase : HSPRanking.HSPReportRankingCB
	{
		public void OnRankingReport(HSPResult result)
		{
			// With a caller callback, the result is passed to it without being disposed here.
			// Otherwise a failure is only logged and the result is disposed.
			if(Instance.callback_ReportCB != null)
			{
				Instance.callback_ReportCB(result);
				Instance.callback_ReportCB = null;
				
			}else{
				
				if(!result.IsSuccess())
				{
					M_ScrText.Instance.AddFailed("ReportScore_Default_" + result.GetCode() + "_" + result.GetDetail());
				}
		        
		        result.Dispose();
			}
		}
	}
	
	class Request_CB : HSPFacebook.HSPFacebookSendAppRequestCB
	{		
		public void OnAppRequestSend(HSPResult result)
		{
			// The result goes to whichever caller last set callback_InviteCB, with false as the
			// second argument.
			if(PluginManager.Instance.callback_InviteCB != null)
			{
				PluginManager.Instance.callback_InviteCB(result, false);
				PluginManager.Instance.callback_InviteCB = null;
			}
		}
	}
	
	public class ServicePropertiesCallback : HSPServiceProperties.HSPLoadServicePropertiesCB
	{
		public void OnServicePropertiesLoad(HSPResult result)
		{
			if(result.IsSuccess())
			{
				HSPServiceProperties.HSPLaunchingState s = HSPCore.GetInstance().GetServiceProperties().GetLaunchingState();
				// Any launching state above 0 shows an error popup whose OK action quits. The
				// message is the enum name with its first 19 characters removed.
				if((int)s > 0)
				{
					_GD.I.GS_ErrorCB(s.ToString().Substring(19), (int)s, delegate() {
						Application.Quit();
					});
				}
				
				HSPCore.HSPState st = HSPCore.GetInstance().GetState();
				// Checked separately, so both popups can be requested. A state of 2 or more
				// triggers the second one, named by the enum text after its first 4 characters.
				if((int)st >= 2)
				{
					_GD.I.GS_ErrorCB(st.ToString().Substring(4), (int)st, delegate() {
						Application.Quit();
					});
				}
			}
		}
		
	}
	#endregion
}
