using UnityEngine;
using LitJson;

/// <summary>
/// The lobby ("Shop" scene): its blocking fogs, default pictures and the Android back button,
/// which is handed to the open popup's back handler while onActiveBackButton is set; the notices
/// loaded on entering (banners, login events, daily login, invite events) and the mailbox.
/// </summary>
public class ShopManager : MonoBehaviour
{
	static ShopManager _instance;
	public static ShopManager Instance{
		get{
			if(!_instance)
			{
				_instance = FindObjectOfType( typeof( ShopManager ) ) as ShopManager;
			}
			return _instance;
		}
	}

	public GameObject d40ColGo;			// 팝업 애니메이션 중 입력 막기
	public GameObject d55LoadingFogGo;	// 로딩 중 입력 막기
	public bool onActiveBackButton = true;

	public Texture defaultProfileImage;
	public Texture defaultGMImage;
	public Texture texture_DefaultBanner;

	public ResultView resultView;
	public ReverseView reverseView;		// 친구를 앞지른 판의 결과
	public GameObject settingPanelGo;	// 설정 패널 (SettingUI는 직렬화되지 않아 여기서 찾아 채운다)
	SettingUI settingUI = new SettingUI();

	public InfiniteListPopulator mailList;		// 우편함
	public InfiniteListPopulator eventList;		// 이벤트 배너

	// 공지(notice_list)의 notice_type
	const int NOTICE_BANNER = 1;
	const int NOTICE_LOGIN_EVENT = 2;
	const int NOTICE_DAILY_LOGIN = 3;
	const int NOTICE_INVITE_EVENT = 4;

	// 게임서버 오류는 로비의 확인 팝업으로 보여준다 (OK -> 넘겨받은 동작)
	void Awake()
	{
		_GD.I.GS_ErrorCB = new System.Action<string, int, System.Action>((error, code, confirmCB) => PopupManager.Instance.Show_ConfirmPopup(error, confirmCB));
		reverseView.Init();
		Init_SettingUI();
	}

	// 인게임에서 돌아왔으면 결과를 보여주고 코인과 경험치를 받는다. 점수는 게임서버(write_score)와 최고점이면 HSP 랭킹에 올린다.
	// 그 다음 공지를 받는다.
	void Start()
	{
		// 인게임 튜토리얼을 마쳤으면 HSP 랭킹의 추가 데이터(inTuto)에 남겨 다음 게임은 보통 게임으로.
		if(_GD.I.ingameTutoTotal && _GD.I.ingameTutoTotalComplete == 1)
		{
			_GD.I.ingameTutoTotal = false;
			_UD.I.localUserData.clear_inGameTuto = true;
			PluginManager.Instance.HSPRanking_ReportScore_Auto(0);
		}
		if(!_GD.I.result_fromMainGame)
		{
			Load_NoticeList();
			return;
		}
		_GD.I.result_fromMainGame = false;

		int score = _GD.I.result_gameScore + _GD.I.result_costumeScore + _GD.I.result_levelScore;
		int exp = _GD.I.result_gameExp + _GD.I.result_costumeExp;
		int coin = _GD.I.result_gameCoin + _GD.I.result_costumeCoin;
		resultView.totalScoreLabel.text = score.ToString("n0");
		resultView.bestScoreLabel.text = _UD.I.localUserData.hsp_bestScore.ToString("n0");
		resultView.gameScoreLabel.text = _GD.I.result_gameScore.ToString("n0");
		resultView.levelBonusLabel.text = _GD.I.result_levelScore.ToString("n0");
		resultView.distanceLabel.text = _GD.I.result_gameDistance.ToString("n0") + "m";
		resultView.maxComboLabel.text = _GD.I.result_gameMaxCombo.ToString();
		resultView.coinCountLabel.text = coin.ToString("n0");
		resultView.gameExpLabel.text = exp.ToString("n0");
		for(int i = 0; i < resultView.startCharSprite.Length; i++)
		{
			resultView.startCharSprite[i].spriteName = _GD.I.C_Info[_GD.I.run_startingMember[i]].sprite + "0";
		}
		resultView.resultPanelGo.SetActive(true);

		PanelController_Main.Instance.Add_Coin(coin);
		// 경험치는 쌓이고, 레벨 lv 는 경험치가 expArray[lv] 에 이르면 오른다.
		int lv = _UD.I.myExpLv;
		_UD.I.myExp += exp;
		while(_UD.I.myExpLv < _GD.I.expArray.Length && _UD.I.myExp >= _GD.I.expArray[_UD.I.myExpLv])
			_UD.I.myExpLv++;
		NetGateway.Instance.callWriteScore(_UD.I.localUserData.gs_combinations, score, _GD.I.result_gameMaxCombo, _GD.I.result_gameDistance, _GD.I.run_modeSpeed,
			exp, coin, _GD.I.result_isBestScore, _UD.I.appFriendsCount, _UD.I.myExpLv, lv, delegate(TorretiaNetManager net) {});
		if(_GD.I.result_isBestScore)
		{
			PluginManager.Instance.HSPRanking_ReportScore_Auto(score);
		}
		reverseView.InitFacebookReverse(this);
		Load_NoticeList();
	}

	// 배경음, 효과음 켜고 끄기: 저장하고(_LD) 지금 나는 소리에도 바로 적용
	void Init_SettingUI()
	{
		settingUI.onBgmBtn = settingPanelGo.transform.Find("BgmBtn").GetComponent<UIButton>();
		settingUI.onSoundBtn = settingPanelGo.transform.Find("SoundBtn").GetComponent<UIButton>();
		settingUI.onBgmBtn.onClick.Add(new EventDelegate(delegate() {
			_LD.I.SetBool_BGMSetting(!_LD.I.GetBool_BGMSetting());
			BgmManager.Instance.Apply_Setting();
			Debug.Log("BGM : " + _LD.I.GetBool_BGMSetting());
		}));
		settingUI.onSoundBtn.onClick.Add(new EventDelegate(delegate() {
			_LD.I.SetBool_SoundSetting(!_LD.I.GetBool_SoundSetting());
			BgmManager.Instance.Apply_Setting();
			Debug.Log("SOUND : " + _LD.I.GetBool_SoundSetting());
		}));
	}

	void Update()
	{
		if(onActiveBackButton && Input.GetKeyDown(KeyCode.Escape))
		{
			PopupManager.Instance.Play_BackButtonEvent();
		}
	}

	// Play Games 선물 요청: 고른 종류(0 하트, 1 보석, 2 코인)는 요청 종류 1, 2, 3 으로 보낸다.
	// 받는 쪽(PluginManager.GPGEvent_GameRequestEvent)은 종류 1 을 하트로 센다.
	public void BTN_CB_GoogleRequest()
	{
		BgmManager.Instance.UI_Btn();
		PopupManager.Instance.Show_GoogleRequestPopup(_IDM.I.getString("msg_GoogleRequest"), delegate(int type) {
			PluginManager.Instance.GPGService_GameRequest((GPGRequestType)(type + 1));
		});
	}

	// 로비 입장: 공지를 종류별로 _GD 목록에 받고, 배너를 보여주고, 출석 보상과 로그인 이벤트 팝업을 띄운다.
	void Load_NoticeList()
	{
		GameMaster.Instance.RequestNoticeList(delegate(TorretiaNetManager net) {
			if(!net.isSuccess)
				return;
			_GD.I.EventSlotInfo.Clear();
			_GD.I.loginEventMailInfo.Clear();
			_GD.I.dailyLoginMailInfo.Clear();
			_GD.I.inviteEventMailInfo.Clear();
			JsonData list = net.result["list"];
			for(int i = 0; i < list.Count; i++)
			{
				NoticeInfo notice = new NoticeInfo();
				notice.notice_seq = int.Parse(list[i]["notice_seq"].ToString());
				notice.notice_type = int.Parse(list[i]["notice_type"].ToString());
				notice.img_url = list[i]["img_url"].ToString();
				notice.link = list[i]["link"].ToString();
				notice.end_ts = list[i]["end_ts"].ToString();

				switch(notice.notice_type)
				{
				case NOTICE_BANNER:
					EventBanner_Info banner = new EventBanner_Info();
					banner.imageUrl = notice.img_url;
					banner.bannerUrl = notice.img_url;
					banner.linkUrl = notice.link;
					banner.endTs = int.Parse(notice.end_ts);
					_GD.I.EventSlotInfo.Add(banner);
					break;
				case NOTICE_LOGIN_EVENT:
					_GD.I.loginEventMailInfo.Add(notice);
					break;
				// 출석과 초대 이벤트는 단계별 보상을 갖는다 (마지막 공지의 것)
				case NOTICE_DAILY_LOGIN:
					_GD.I.dailyLoginMailInfo.Add(notice);
					Set_EventSteps(_GD.I.dailyLoginInfo, list[i]["json_data"]);
					break;
				case NOTICE_INVITE_EVENT:
					_GD.I.inviteEventMailInfo.Add(notice);
					Set_EventSteps(_GD.I.inviteEventInfo, list[i]["json_data"]);
					break;
				}
			}
			eventList.Init(_GD.I.EventSlotInfo.Count, (slot, index) => slot.Set_EventSlotData(index, Click_EventBanner));
			Check_DailyLogin();
		});
	}

	void Set_EventSteps(System.Collections.Generic.List<InviteEventInfo> steps, JsonData data)
	{
		steps.Clear();
		for(int i = 0; i < data.Count; i++)
		{
			InviteEventInfo step = new InviteEventInfo();
			step.num = int.Parse(data[i]["num"].ToString());
			step.jewel = int.Parse(data[i]["jewel"].ToString());
			step.coin = int.Parse(data[i]["coin"].ToString());
			step.heart = int.Parse(data[i]["heart"].ToString());
			step.point = int.Parse(data[i]["point"].ToString());
			step.items = data[i]["items"].ToString();
			steps.Add(step);
		}
	}

	void Click_EventBanner(int index, string url)
	{
		PopupManager.Instance.Show_EventPopupAfterPreload(url, _GD.I.EventSlotInfo[index].linkUrl, null, null);
	}

	// 오늘 첫 입장이면 출석 팝업을 다음 날짜까지 채워 보여주고, 확인하면 그 날의 보상을 받는다.
	void Check_DailyLogin()
	{
		int today = _GD.I.GetCurrTime().Day;
		if(_GD.I.dailyLoginMailInfo.Count == 0 || _LD.I.GetBool_DailyLoginReward(today))
		{
			Show_LoginEvent(0);
			return;
		}
		int seq = _GD.I.dailyLoginMailInfo[_GD.I.dailyLoginMailInfo.Count - 1].notice_seq;
		int step = _LD.I.GetInt_DailyLastLoginDay(seq) + 1;
		if(step > _GD.I.dailyLoginInfo.Count)
		{
			Show_LoginEvent(0);
			return;
		}
		PopupManager.Instance.Show_DailyLoginPopup(step, _GD.I.dailyLoginInfo.Count, delegate() {
			GameMaster.Instance.RequestEventReward(seq, step, string.Empty, delegate(TorretiaNetManager net) {
				if(!net.isSuccess)
					return;
				_LD.I.SetInt_DailyLastLoginDay(step, seq);
				// 오늘만 받은 날로 남긴다 (다음 달 같은 날은 새 날)
				for(int day = 1; day <= 31; day++)
				{
					_LD.I.SetBool_DailyLoginReward(day, day == today);
				}
				Add_EventReward(_GD.I.dailyLoginInfo[step - 1]);
				Show_LoginEvent(0);
			});
		});
	}

	// 로그인 이벤트 공지를 차례로 한 번씩 띄운다. 체크박스로 닫으면 그 날부터 3일은 띄우지 않는다.
	void Show_LoginEvent(int index)
	{
		if(!_GD.I.isFirstLogin || index >= _GD.I.loginEventMailInfo.Count)
		{
			_GD.I.isFirstLogin = false;
			return;
		}
		NoticeInfo notice = _GD.I.loginEventMailInfo[index];
		if(_LD.I.Checkbool_NoticeReject(notice.notice_seq))
		{
			int days = _GD.I.GetCurrTime().Day - _LD.I.GetInt_NoticeReject(notice.notice_seq);
			if(days >= 0 && days < 3)
			{
				Show_LoginEvent(index + 1);
				return;
			}
			_LD.I.DeleteInt_NoticeReject(notice.notice_seq);
		}
		PopupManager.Instance.Show_EventPopupAfterPreload(notice.img_url, notice.link, delegate(bool isChecked) {
			if(isChecked)
			{
				_LD.I.SetInt_NoticeReject(notice.notice_seq, _GD.I.GetCurrTime().Day);
			}
			Show_LoginEvent(index + 1);
		}, delegate(string error) {
			Show_LoginEvent(index + 1);
		});
	}

	// 우편함 버튼: 서버의 우편을 _GD.I.mailList 에 받아 보여준다.
	public void Open_MailBox()
	{
		GameMaster.Instance.RequestMailList(0, delegate(TorretiaNetManager net) {
			if(!net.isSuccess)
				return;
			_GD.I.mailList.Clear();
			JsonData list = net.result["list"];
			for(int i = 0; i < list.Count; i++)
			{
				MailInfo mail = new MailInfo();
				mail.mailSeq = int.Parse(list[i]["mail_seq"].ToString());
				mail.type = int.Parse(list[i]["type"].ToString());
				mail.from = list[i]["from"].ToString();
				mail.nickname = list[i]["nickname"].ToString();
				mail.msg = list[i]["msg"].ToString();
				mail.itemId = list[i]["item_id"].ToString();
				mail.val = int.Parse(list[i]["val"].ToString());
				_GD.I.mailList.Add(mail);
			}
			Refresh_MailList();
		});
	}

	void Refresh_MailList()
	{
		mailList.Init(_GD.I.mailList.Count, (slot, index) => slot.Set_MailSlotData(index, Click_Mail));
	}

	// 우편 받기: 하트는 accept_heart, 하트 요청은 하트로 답하고(send_heart_reply), 그 외는 accept_mail.
	void Click_Mail(int index, int type)
	{
		MailInfo mail = _GD.I.mailList[index];
		TorretiaNetManager.Callback accepted = delegate(TorretiaNetManager net) {
			if(!net.isSuccess)
				return;
			_GD.I.mailList.Remove(mail);
			Refresh_MailList();
			Add_Reward(mail.itemId, mail.val);
			if(mail.itemId.StartsWith("i"))
			{
				PopupManager.Instance.Show_GetItemPopup(_GD.I.gachaNameItemList[int.Parse(mail.itemId.Substring(1, 2))], "+" + mail.val, null);
			}
		};
		if(type == 2 || type == 12)
			GameMaster.Instance.RequestAcceptHeart(mail.mailSeq, 0, accepted);
		else if(type == 5)
			GameMaster.Instance.RequestSendHeartReply(mail.from, _UD.I.localUserData.hsp_userSNO.ToString(), 0, accepted);
		else
			GameMaster.Instance.RequestAcceptMail(mail.mailSeq, accepted);
	}

	// 서버가 더한 만큼 잔액에 더한다: "jewel", "coin", "heart", "point" 또는 아이템 id ("i03")
	public void Add_Reward(string itemId, int val)
	{
		switch(itemId)
		{
		case "jewel": _UD.I.myJewel += val; break;
		case "coin": PanelController_Main.Instance.Add_Coin(val); break;
		case "heart": PanelController_Main.Instance.Add_Heart(val); break;
		case "point": _UD.I.mySocialPoint += val; break;
		default:
			for(int i = 0; i < _GD.I.itemIndex.Length; i++)
			{
				if((string)_GD.I.itemIndex[i] == itemId)
					_UD.I.myItem[i] += val;
			}
			break;
		}
	}

	// 이벤트 단계의 보상, 아이템은 "i03x12" (3번 아이템 12개)
	public void Add_EventReward(InviteEventInfo reward)
	{
		Add_Reward("jewel", reward.jewel);
		Add_Reward("coin", reward.coin);
		Add_Reward("heart", reward.heart);
		Add_Reward("point", reward.point);
		if(reward.items.StartsWith("i"))
			Add_Reward(reward.items.Substring(0, 3), int.Parse(reward.items.Substring(4)));
	}

	// 국가 코드(예: "KR") -> 국기 스프라이트, 국가 없음은 "WW"(전세계)
	public string GetFlagSpriteName(string flag)
	{
		if(string.IsNullOrEmpty(flag))
		{
			flag = "WW";
		}
		return "Flag_" + flag;
	}
}
