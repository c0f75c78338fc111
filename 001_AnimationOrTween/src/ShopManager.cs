using UnityEngine;

/// <summary>
/// The lobby ("Shop" scene): its blocking fogs, default pictures and the Android back button,
/// which is handed to the open popup's back handler while onActiveBackButton is set.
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

	// 게임서버 오류는 로비의 확인 팝업으로 보여준다 (OK -> 넘겨받은 동작)
	void Awake()
	{
		_GD.I.GS_ErrorCB = new System.Action<string, int, System.Action>((error, code, confirmCB) => PopupManager.Instance.Show_ConfirmPopup(error, confirmCB));
		reverseView.Init();
		Init_SettingUI();
	}

	// 인게임에서 돌아왔으면 결과를 보여주고 코인을 받는다. 점수는 게임서버(write_score)와 최고점이면 HSP 랭킹에 올린다.
	void Start()
	{
		if(!_GD.I.result_fromMainGame)
			return;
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
		NetGateway.Instance.callWriteScore(_UD.I.localUserData.gs_combinations, score, _GD.I.result_gameMaxCombo, _GD.I.result_gameDistance, _GD.I.run_modeSpeed,
			exp, coin, _GD.I.result_isBestScore, _UD.I.appFriendsCount, _UD.I.myExpLv, _UD.I.myExpLv, delegate(TorretiaNetManager net) {});
		if(_GD.I.result_isBestScore)
		{
			PluginManager.Instance.HSPRanking_ReportScore_Auto(score);
		}
		reverseView.InitFacebookReverse(this);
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
