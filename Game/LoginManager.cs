using UnityEngine;
using System.Collections;
using System.IO;
using LitJson;

/// <summary>
/// Starts the "Login" scene: loads the balance table once, runs PluginManager's phases around the
/// HSP login, logs in to the game server (joins on the first login of a member) and opens the lobby.
/// A player without a nickname gets the account setup popup there.
/// </summary>
public class LoginManager : MonoBehaviour
{
	[SerializeField] GameObject loadingPopup;
	[SerializeField] GameObject alertPopup;
	[SerializeField] UILabel alertLabel;

	IEnumerator Start()
	{
		PluginManager plugin = PluginManager.Instance;
		plugin.Set_LoadingPopup(loadingPopup);
		plugin.Set_AlertPopup(alertPopup, alertLabel);

		if(!_IDM.I.endLoad_Balence())
		{
			WWW reader = new WWW(Path.Combine(Application.streamingAssetsPath, "Balance.txt"));
			yield return reader;
			_IDM.I.Setbalence(reader.text);
			_GD.I.InitGameData();
			_GD.I.CreateValue();
		}
		// Each login starts a new session.
		_UD.I.clearAllUserData();

		yield return StartCoroutine(RunPhases(PluginListCommon.HSPCore_CreateInstance));

		// A failed login shows PluginManager's alert, whose OK quits.
		bool isLogin = false;
		plugin.HSPCore_Login_Custom(_LD.I.GetType_HspLType(), delegate(HSPResult result, bool isPlayable) {
			isLogin = true;
		});
		while(!isLogin)
			yield return null;

		// Game server: a member with no auth key stored under its number joins first. The server's
		// clock it sets is what the friend ranks below measure heart requests with.
		string sno = _UD.I.localUserData.hsp_userSNO.ToString();
		TorretiaNetManager net = null;
		GameMaster.Instance.authKey = PlayerPrefs.GetString(sno, string.Empty);
		if(string.IsNullOrEmpty(GameMaster.Instance.authKey))
		{
			NetGateway.Instance.callJoin(sno, delegate(TorretiaNetManager join) {
				if(join.isSuccess)
				{
					GameMaster.Instance.authKey = join.result["k"].ToString();
					PlayerPrefs.SetString(sno, GameMaster.Instance.authKey);
				}
				net = join;
			});
		}
		else
		{
			NetGateway.Instance.callLogin(delegate(TorretiaNetManager login) {
				net = login;
			});
		}
		while(net == null)
			yield return null;

		if(!net.isSuccess)
		{
			plugin.AlertLoginError(net.resultCode);
			yield break;
		}
		Set_UserData(net.result);

		// The friend ranks need the Facebook friends signed to member numbers, and the score report
		// carries the Facebook profile in its extra data, so both follow the Facebook phases.
		bool isFacebook = _LD.I.GetType_HspLType() == HSPCore.HSPLoginType.FACEBOOK;
		if(isFacebook)
			yield return StartCoroutine(RunPhases(PluginListCommon.HSPRanking_LoadGameRanking, PluginListCommon.HSPRanking_LoadMyRank, PluginListCommon.HSPRanking_LoadWorldRank, PluginListCommon.Facebook_Get_LocalUser, PluginListCommon.Facebook_Get_Friends));
		else
			yield return StartCoroutine(RunPhases(PluginListCommon.HSPRanking_LoadGameRanking, PluginListCommon.HSPRanking_LoadMyRank, PluginListCommon.HSPRanking_LoadWorldRank));

		plugin.HSPSocial_MemberSigning();
		while(!plugin.hspSigningComplete)
			yield return null;

		PluginListCommon gpgLogin = _LD.I.GetBool_GPGSLogin() ? PluginListCommon.GPGService_AttemptSilentAuthentication : PluginListCommon.GPGService_Authenticate;
		yield return StartCoroutine(RunPhases(PluginListCommon.HSPRanking_LoadFriendsRank, PluginListCommon.HSPRanking_ReportScore_Default, PluginListCommon.GPGService_Init, gpgLogin));

		bool isNewPlayer = string.IsNullOrEmpty(_UD.I.myNickName);
		DontDestroyOnLoad(gameObject);
		Application.LoadLevel("Shop");
		yield return null;

		// A player without a nickname sets up the account in the lobby; the ranking then shows the new name and flag.
		if(isNewPlayer)
			PopupManager.Instance.Show_SetAccountPopup(((FriendScroll)FindObjectOfType(typeof(FriendScroll))).SetInit);
		Destroy(gameObject);
	}

	IEnumerator RunPhases(params PluginListCommon[] phases)
	{
		bool isComplete = false;
		PluginManager.Instance.ClearPhaseList();
		foreach(PluginListCommon phase in phases)
			PluginManager.Instance.AddPhaseList(phase);
		PluginManager.Instance.StartPhaseList(delegate() {
			isComplete = true;
		});
		while(!isComplete)
			yield return null;
	}

	void Set_UserData(JsonData data)
	{
		_UD.I.myNickName = _UD.I.localUserData.gs_nickName = data["nickname"].ToString();
		_UD.I.myFlag = _UD.I.localUserData.gs_flag = data["flag"].ToString();
		_UD.I.myJewel = int.Parse(data["jewel"].ToString());
		_UD.I.myCoin = int.Parse(data["coin"].ToString());
		_UD.I.myHeart = int.Parse(data["heart"].ToString());
		_UD.I.mySocialPoint = int.Parse(data["point"].ToString());
		_UD.I.myExp = float.Parse(data["exp"].ToString());
		_UD.I.myExpLv = int.Parse(data["lv"].ToString());

		JsonData items = data["items"];
		for(int i=0; i<_GD.I.itemIndex.Length; i++)
		{
			string id = _GD.I.itemIndex[i];
			if(items.ContainsKey(id))
				_UD.I.myItem[i] = int.Parse(items[id].ToString());
		}

		// 산 캐릭터("c05")와 그 레벨
		JsonData characters = data["characters"];
		for(int i=0; i<_GD.I.C_Info.Count; i++)
		{
			string id = _GD.I.C_Info[i].sprite;
			if(characters.ContainsKey(id))
				_UD.I.myCharLv[i] = int.Parse(characters[id].ToString());
		}

		// 산 코스튬("c013": 캐릭터 c01 의 코스튬 3)
		JsonData costumes = data["costumes"];
		for(int n=0; n<costumes.Count; n++)
		{
			string id = costumes[n].ToString();
			for(int i=0; i<_GD.I.C_Info.Count; i++)
			{
				if(id.Length == 4 && id.StartsWith(_GD.I.C_Info[i].sprite))
					_UD.I.myCostume[i, int.Parse(id.Substring(3))] = 1;
			}
		}
	}
}
