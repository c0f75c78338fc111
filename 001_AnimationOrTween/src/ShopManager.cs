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

	// 게임서버 오류는 로비의 확인 팝업으로 보여준다 (OK -> 넘겨받은 동작)
	void Awake()
	{
		_GD.I.GS_ErrorCB = new System.Action<string, int, System.Action>((error, code, confirmCB) => PopupManager.Instance.Show_ConfirmPopup(error, confirmCB));
	}

	// 인게임에서 돌아왔으면 결과를 보여주고 코인과 경험치를 받는다. 점수는 게임서버(write_score)와 최고점이면 HSP 랭킹에 올린다.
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
	}

	void Update()
	{
		if(onActiveBackButton && Input.GetKeyDown(KeyCode.Escape))
		{
			PopupManager.Instance.Play_BackButtonEvent();
		}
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
