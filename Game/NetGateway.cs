/*
 * Sends game commands to the server as signed, encrypted form posts and hands each decoded reply
 * to a caller callback. Each public call method in NetGateway builds a string dictionary and
 * starts callCommon, which holds the request until earlier ones are answered, adds the k, s and n
 * fields, and starts TorretiaNetManager.post. post serialises the fields to JSON, signs it with an
 * MD5 hash, encrypts it, posts it and checks the reply the same way. callCommon polls the
 * manager's isDone flag each frame, counts the elapsed time, shows error popups for large negative
 * result codes, advances the shared call number and then calls the callback.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using LitJson;

/// <summary>
/// One instance serves one request: post resets every field at its start, so a reused instance
/// loses the previous result.
/// </summary>
public class TorretiaNetManager
{
    /// <summary>
    /// Invoked by callCommon once the request has finished, whether it succeeded or not.
    /// </summary>
    public delegate void Callback(TorretiaNetManager net);

    private const string NET_GATEWAYURL = "http://www.gateway.example/pzrun/_server_/index.php";
	private const string NET_HASHKEY 	= "YOUR_HASH_KEY";
    private const string APP_VERSION 	= "KOR20130714";
    private const string NET_CRYPTKEY 	= "YOUR_CRYPT_KEY";
    private const string NET_CRYPTIV 	= "YOUR_CRYPT_IV";

    /// <summary>
    /// Parsed reply JSON; null after a transport error or a hash mismatch.
    /// </summary>
    private JsonData _result = null;
    public JsonData result {
		get { return _result;}
		set { _result = value;}
    }

    /// <summary>
    /// Server field "r" on a decoded reply; -9001 after a local hash mismatch and -9999 after a
    /// transport error.
    /// </summary>
    private short _resultCode = 0;
    public short resultCode {
		get { return _resultCode;}
		set { _resultCode = value;}
    }
    
    /// <summary>
    /// Polled every frame by callCommon; it is set true on every path through post that stores a
    /// result.
    /// </summary>
    private bool _isDone = false;
    public bool isDone {
		get { return _isDone;}
		set { _isDone = value;}
    }
    /// <summary>
    /// True only when the server returned r equal to 1.
    /// </summary>
    private bool _isSuccess = false;
    public bool isSuccess {
		get { return _isSuccess;}
		set { _isSuccess = value;}
    }
    private string _error = null;
    public string error {
		get { return _error;}
		set { _error = value;}
    }
	
    public TorretiaNetManager()
    {
    }

    /// <summary>
    /// The signature is the MD5 of the app version, then the data, then the hash key, so both sides
    /// must join them in this order.
    /// </summary>
    private string netHash(string dataStr)
    {
        return md5(APP_VERSION + dataStr + NET_HASHKEY);
    }

    /// <summary>
    /// Hashes the UTF-8 bytes and writes each byte as two lowercase hex digits, giving 32
    /// characters for the 16-byte digest.
    /// </summary>
    private string md5(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
        
        MD5CryptoServiceProvider md5CSP = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5CSP.ComputeHash(bytes);
        
        string hashString = "";
        for (int i = 0; i < hashBytes.Length; i++)
        {
            // ToString with base 16 drops the leading zero, so byte 10 becomes "a" and the padding
            // makes it "0a".
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }
        
        return hashString.PadLeft(32, '0');
    }

	/// <summary>
	/// Coroutine that results only in fields; callers must poll isDone rather than rely on a return
	/// value.
	/// </summary>
	public IEnumerator post(string cmd, Dictionary<string, string> param)
	{
		// Clears the previous outcome so that a poller never sees a stale isDone from an earlier
		// request.
		_isDone = false;
		_isSuccess = false;
		_result = null;
		_error = null;
		_resultCode = 0;

		string reqData = null;
		if (param == null) {
			param = new Dictionary<string, string>();
		}
		// Dictionary.Add throws if the caller already supplied a "c" key; the command name travels
		// inside the encrypted JSON.
		param.Add("c", cmd);
		reqData = JsonMapper.ToJson(param);

		// The same cipher object encrypts the request and decrypts the reply, so both use the same
		// key and IV.
		AESCipher aes = new AESCipher(NET_CRYPTKEY, NET_CRYPTIV);
		
		// Field "h" carries the hash of the plain JSON and "d" carries its cipher text; the hash
		// is taken before encryption.
		WWWForm form = new WWWForm();
		form.AddField("h", netHash(reqData));
		form.AddField("d", aes.Encrypt(reqData));

		// The post goes to the GS address from the service properties.
		HSPServiceProperties gateServerProp = HSPCore.GetInstance().GetServiceProperties();
		string serverAddress = gateServerProp.GetServerAddress(HSPServiceProperties.HSPServerName.GS);
		
		if((System.String.IsNullOrEmpty(serverAddress)))
		{
			gateServerProp.LoadServiceProperties(new PluginManager.ServicePropertiesCallback());
			// The request waits for the reloaded address; callCommon's network timer still runs.
			while (System.String.IsNullOrEmpty(serverAddress = gateServerProp.GetServerAddress(HSPServiceProperties.HSPServerName.GS)))
			{
				yield return null;
			}
		}
		string gameServerAddress = "http://" + serverAddress + "/_server_/index.php";

		WWW www = new WWW(gameServerAddress, form);
		
		// Yields one frame at a time until the download completes; no timeout applies here.
		while (!www.isDone)
		{
			yield return null;
		}

		// Read after the response arrives; any launching state above zero raises an error popup
		// whose action quits the app, and the reply is still processed below.
		HSPServiceProperties.HSPLaunchingState gateServerResult = gateServerProp.GetLaunchingState();
		
		if((int)gateServerResult > 0 ){
			_GD.I.GS_ErrorCB( gateServerResult.ToString().Substring(19),  (int)gateServerResult, ()=>{ Application.Quit();});
		}


		// An empty error string means the transport succeeded; the body is still untrusted until
		// the hash matches.
		if (string.IsNullOrEmpty(www.error))
		{
			UnityEngine.Debug.Log(www.text);
		    string result = www.text;
			string hash = string.Empty;
			string data = string.Empty;
			// An empty or short body, or an error page, is not hash + cipher text: it fails the hash check below.
			try {
				// The reply layout is 32 hex characters of hash followed by cipher text; a
				// 100-character body gives 32 hash characters and 68 cipher characters.
				hash = result.Substring(0, 32);
				data = aes.Decrypt(result.Substring(32));
			} catch (Exception) {
			}
			// The hash is recomputed over the decrypted plain text with the same version and key
			// as the request, so a tampered or truncated reply is rejected here.
			if (hash != netHash(data)) {
				UnityEngine.Debug.Log("Critical Error - Hash is not match.");
				_isDone = true;
				_isSuccess = false;
				_result = null;
				_error = "Critical Error - Hash is not match.";
				_resultCode = -9001; // 해시 미일치 오류
				yield break;
			}
			// Parsing happens only after the hash check, so only a verified payload reaches
			// JsonMapper.
			JsonData json = JsonMapper.ToObject(data);
			// short.Parse throws if "r" is not a number within the short range.
			_resultCode = short.Parse(json["r"].ToString());
			// Every verified reply must carry "ts" as an int; it is handed on before the result
			// code is judged.
			_GD.I.SetServerTs(int.Parse(json["ts"].ToString()));
			// Codes below 1 are failures that keep the JSON in result, so callers can read the
			// server's details.
			if (_resultCode < 1) {
				UnityEngine.Debug.Log("Critical Error.");
				_isDone = true;
				_isSuccess = false;
				_result = json;
				_error = "Critical Error";
				yield return false;
			} else {
			_isDone = true;
			// Codes above 1 finish with isSuccess false but error null, leaving their meaning to
			// the callback.
			_isSuccess = (_resultCode == 1 ? true : false);
			_result = json;
			_error = null;
		}
		}
		else
		{
			// A transport error sets the code to -9999, which callCommon turns into the page error
			// popup.
			_isDone = true;
			_isSuccess = false;
			_result = null;
			_error = www.error;
			_resultCode = -9999;
			UnityEngine.Debug.Log(www.error);
		}
	}
}

/// <summary>
/// Scene-persistent MonoBehaviour that runs the request coroutines and owns the indicator counter.
/// </summary>
public class NetGateway : MonoBehaviour
{
	/// <summary>
	/// Optional; without it showIndicator does nothing and callCount is not updated.
	/// </summary>
	public GameObject indicator = null;
	/// <summary>
	/// Number of requests currently holding the indicator on.
	/// </summary>
	private int callCount = 0;
	private static NetGateway _instance = null;
	/// <summary>
	/// Lazily finds an existing component or creates one on a new GameObject.
	/// </summary>
	public static NetGateway Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(NetGateway)) as NetGateway;
				if (!_instance)
				{
					var obj = new GameObject("NetGateway");
					_instance = obj.AddComponent(typeof(NetGateway)) as NetGateway;
					// Only a component created here is marked DontDestroyOnLoad; one found in the
					// scene keeps its own lifetime.
					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Reference-counts the indicator: with two requests in flight the count is 2, the first reply
	/// drops it to 1 and leaves it shown, and the second drops it to 0 and hides it.
	/// </summary>
	private void showIndicator(bool status) {
		if (indicator == null) {
			return;
		}
		if (status) {
			callCount++;
			indicator.GetComponent<NetIndicator>().isShow = true;
		} else {
			// 인디케이터 끔 연타하는 경우 대비
			callCount--;
			// Clamping at zero keeps an extra hide from making the next show need two hides.
			if (callCount <= 0) {
				callCount = 0;
				indicator.GetComponent<NetIndicator>().isShow = false;
			}
		}
	}

	/// <summary>
	/// Every public call funnels through here, so field injection, ordering, the timer, error
	/// popups and the callback apply to all commands.
	/// </summary>
	private IEnumerator callCommon(string cmd, Dictionary<string, string> inputDic, TorretiaNetManager.Callback cb)
	{
		GameMaster.Instance.prevCallNumber++;
		// Each request takes the next ticket and waits until callNumber reaches ticket minus one;
		// with callNumber 5, a request with ticket 6 goes at once and one with ticket 7 waits
		// until the first reply raises callNumber to 6.
		int requestNumber = GameMaster.Instance.prevCallNumber;
		UnityEngine.Debug.Log("========== request Cmd : " + cmd + ", prevCallNumber : " + requestNumber);
		// 패킷의 전송 순서가 서버 측에서 받은 순서와 맞지 않는 경우 처리 위해
		while (requestNumber - 1 > GameMaster.Instance.callNumber) {
			yield return null;
		}
		UnityEngine.Debug.Log("========== request Cmd : " + cmd + ", callNum : " + requestNumber);
		// These Add calls throw if the caller's dictionary already has k, s or n.
		inputDic.Add("k", GameMaster.Instance.authKey);
		inputDic.Add("s", GameMaster.Instance.sessionKey);
		// A negative callNumber sends an empty n, and the increment below is skipped so it stays
		// negative.
		if (GameMaster.Instance.callNumber < 0) {
			// 메시지 무결성 해제 
			inputDic.Add("n", string.Empty);
		} else {
			inputDic.Add("n", GameMaster.Instance.callNumber.ToString());
		}
		showIndicator(true);

		// The timer is reset per request and advanced only while this loop waits for the reply.
		_GD.I.networkTimer = 0f;
		TorretiaNetManager net = new TorretiaNetManager();
		StartCoroutine(net.post(cmd, inputDic));
		UnityEngine.Debug.Log ("========== send Post ");
		while (!net.isDone) 
		{
			_GD.I.networkTimer += Time.deltaTime;
			// Past the limit the -10001 popup is raised, and between the wait and the limit the
			// -10002 popup; both run on every frame the condition holds.
			if(_GD.I.networkTimer > _GD.I.networkTimerLimit) { 
				_GD.I.GS_ErrorCB( _IDM.I.getString("GD_networkAlert"),  -10001, ()=> {Application.Quit();});
			} else if(_GD.I.networkTimer > _GD.I.networkTimerWait) {
				_GD.I.GS_ErrorCB( _IDM.I.getString("GD_networkAlert"),  -10002, ()=> {Application.Quit();});
			}
			yield return null;
		}
		showIndicator(false);
		// Only failures at -1000 or lower get a popup; codes from -999 to 0 go straight to the
		// callback.
		if (!net.isSuccess && net.resultCode <= -1000) {
			// Unlisted codes keep this default, for example -5000 shows the GS error text followed
			// by -5000.
			string errorMessage = _IDM.I.getString("msg_GSError") + net.resultCode;
			int errorCode = net.resultCode;
			switch (net.resultCode) {
				case -8000:
					errorMessage = _IDM.I.getString("msg_Didnotanyproceed");
					break;
				case -8001:
					errorMessage = _IDM.I.getString("msg_mismatchhashClient");
					break;
				case -8002:
					errorMessage = _IDM.I.getString("msg_Authkeyerror");
					break;
				case -9001:
					errorMessage = _IDM.I.getString("msg_mismatchhashServer");
					break;
				case -9002:
					errorMessage = _IDM.I.getString("msg_Disconnectedduplicatedlogin");
					break;
				case -9003:
					errorMessage = _IDM.I.getString("msg_DuplicatePacket");
					break;
				case -9999: // 서버 종료
					errorMessage = _IDM.I.getString("msg_PageError") + "\n" + net.resultCode;
					break;
				case -1000: // 점검중
					errorMessage = _IDM.I.getString("msg_ServerMaintenance");
					break;
				case -4000:
					errorMessage = _IDM.I.getString("msg_DBError");
					break;
				case -6000:
					errorMessage = _IDM.I.getString("msg_Blockedthisaccount");
					break;
				case -7000:
					errorMessage = _IDM.I.getString("msg_Doesnotmatchthedata");
					break;
			}
			// The popup is raised only when a PopupManager instance exists; errorCode stays the
			// raw result code.
			if (PopupManager.Instance != null) {
				_GD.I.GS_ErrorCB( errorMessage,  errorCode, ()=> {Application.Quit();});
			}
		} 
		// The call number advances after every finished request, successful or not, which releases
		// the next waiting request.
		if (GameMaster.Instance.callNumber >= 0) {
			GameMaster.Instance.callNumber++;
		}
		// The callback runs after any error popup and receives the manager, so it can inspect
		// result, resultCode and error.
		cb(net);
	}

	/// <summary>
	/// flagId.ToString() throws on a null string.
	/// </summary>
	public void callChangeFlag(string flagId, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("flag_id", flagId.ToString());
		StartCoroutine(callCommon("change_flag", inputDic, cb));
	}

	public void callChangeNickname(string nickname, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("nickname", nickname.ToString());
		StartCoroutine(callCommon("change_nickname", inputDic, cb));
	}

	/// <summary>
	/// The nation field is the device country code in upper case.
	/// </summary>
	public void callJoin(string snsUid, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("sns_uid", snsUid);
        inputDic.Add("nation", HSPUtil.GetCountryCode().ToUpper());

        StartCoroutine(callCommon("join", inputDic, cb));
	}

	/// <summary>
	/// In editor play the nation is fixed to "KR"; otherwise it is the upper-cased device country
	/// code.
	/// </summary>
	public void callJoin(string snsUid, int memberType, string beforeSnsUid, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("sns_uid", snsUid);
		inputDic.Add("member_type", memberType.ToString());
		inputDic.Add("before_sns_uid", beforeSnsUid);
        if (PluginManager.Instance.Check_Editor_Play())
            inputDic.Add("nation", "KR");
        else
            inputDic.Add("nation", HSPUtil.GetCountryCode().ToUpper());
		StartCoroutine(callCommon("join", inputDic, cb));
	}
	/// <summary>
	/// Sends only the command plus the k, s and n fields added by callCommon.
	/// </summary>
	public void callLeave(TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		StartCoroutine(callCommon("leave", inputDic, cb));
	}

	public void callLogin(TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		StartCoroutine(callCommon("login", inputDic, cb));
	}

	public void callNoticeList(TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		StartCoroutine(callCommon("notice_list", inputDic, cb));
	}

	public void callEventReward(int noticeSeq, int step, string extra, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("notice_seq", noticeSeq.ToString());
		inputDic.Add("step", step.ToString());
		inputDic.Add("extra", extra);
		StartCoroutine(callCommon("event_reward", inputDic, cb));
	}


	public void callMailList(long lastMailSeq, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("last_mail_seq", lastMailSeq.ToString());
		StartCoroutine(callCommon("mail_list", inputDic, cb));
	}

	/// <summary>
	/// All numbers are sent as decimal strings and the best-score flag as "1" or "0".
	/// </summary>
	public void callWriteScore(string characterCombination, int score, int combo, int distance, int mode, int gainExp, int gainCoin, bool isBest, int friendCnt, int newLv, int userLv, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("combination", characterCombination.ToString());
		inputDic.Add("score", score.ToString());
		inputDic.Add("combo", combo.ToString());
		inputDic.Add("distance", distance.ToString());
		inputDic.Add("mode", mode.ToString());
		inputDic.Add("gain_exp", gainExp.ToString());
		inputDic.Add("gain_coin", gainCoin.ToString());
		inputDic.Add("is_best", (isBest ? "1" : "0"));
		inputDic.Add("friend_cnt", friendCnt.ToString());
		inputDic.Add("new_lv", newLv.ToString());
		inputDic.Add("lv", userLv.ToString());
		StartCoroutine(callCommon("write_score", inputDic, cb));
	}

	public void callBuyJewel(int jewel, string itemId, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("jewel", jewel.ToString());
        inputDic.Add("item_id", itemId);
		StartCoroutine(callCommon("buy_jewel", inputDic, cb));
	}

	public void callBuyCoin(int coin, int useJewel, string itemId, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("coin", coin.ToString());
		inputDic.Add("use_jewel", useJewel.ToString());
        inputDic.Add("item_id", itemId);
		StartCoroutine(callCommon("buy_coin", inputDic, cb));
	}

	public void callBuyHeart(int heart, int useCoin, int useJewel, string itemId, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("heart", heart.ToString());
		inputDic.Add("use_coin", useCoin.ToString());
		inputDic.Add("use_jewel", useJewel.ToString());
        inputDic.Add("item_id", itemId);
		StartCoroutine(callCommon("buy_heart", inputDic, cb));
	}

	public void callBuyCharacter(string characterId, int useCoin, int useJewel, TorretiaNetManager.Callback cb) 
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("character_id", characterId);
		inputDic.Add("use_coin", useCoin.ToString());
		inputDic.Add("use_jewel", useJewel.ToString());
		StartCoroutine(callCommon("buy_character", inputDic, cb));
	}

	public void callBuyCostume(string costumeId, int useCoin, int useJewel, TorretiaNetManager.Callback cb) 
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("costume_id", costumeId);
		inputDic.Add("use_coin", useCoin.ToString());
		inputDic.Add("use_jewel", useJewel.ToString());
		StartCoroutine(callCommon("buy_costume", inputDic, cb));
	}

	public void callBuyItem(string itemId, int qty, int useCoin, int useJewel, TorretiaNetManager.Callback cb) 
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("item_id", itemId);
		inputDic.Add("qty", qty.ToString());
		inputDic.Add("use_coin", useCoin.ToString());
		inputDic.Add("use_jewel", useJewel.ToString());
		StartCoroutine(callCommon("buy_item", inputDic, cb));
	}

	public void callBuyFriendshipGacha(int usePoint, TorretiaNetManager.Callback cb) 
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("use_point", usePoint.ToString());
		StartCoroutine(callCommon("buy_friendship_gacha", inputDic, cb));
	}

	public void callBuyCoinGacha(int useCoin, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("use_coin", useCoin.ToString());
		StartCoroutine(callCommon("buy_coin_gacha", inputDic, cb));
	}

	public void callBuyGachaRefresh(int useCoin, int useJewel, TorretiaNetManager.Callback cb) 
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("use_coin", useCoin.ToString());
		inputDic.Add("use_jewel", useJewel.ToString());
		StartCoroutine(callCommon("buy_gacha_refresh", inputDic, cb));
	}

	public void callUseItem(string itemId, int useQty, TorretiaNetManager.Callback cb) 
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("item_id", itemId);
		inputDic.Add("use_qty", useQty.ToString());
		StartCoroutine(callCommon("use_item", inputDic, cb));
	}

	public void callSendJewel(string toSnsUid, string fromSnsUid, int qty, int gainPoint, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("to_sns_uid", toSnsUid);
		inputDic.Add("from_sns_uid", fromSnsUid);
		inputDic.Add("qty", qty.ToString());
		inputDic.Add("gain_point", gainPoint.ToString());
		StartCoroutine(callCommon("send_jewel", inputDic, cb));
	}

	public void callInvite(int gainPoint, int gainCoin, string friendSns, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("gain_point", gainPoint.ToString());
		inputDic.Add("gain_coin", gainCoin.ToString());
        inputDic.Add("friend_sns", friendSns);
		StartCoroutine(callCommon("invite", inputDic, cb));
	}

	public void callAcceptHeart(long mailSeq, int gainPoint, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("mail_seq", mailSeq.ToString());
		inputDic.Add("gain_point", gainPoint.ToString());
		StartCoroutine(callCommon("accept_heart", inputDic, cb));
	}

	public void callShareScore(int gainPoint, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("gain_point", gainPoint.ToString());
		StartCoroutine(callCommon("share_score", inputDic, cb));
	}
	public void callBragScore(int gainPoint, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("gain_point", gainPoint.ToString());
		StartCoroutine(callCommon("brag_score", inputDic, cb));
	}

	public void callSendHeart(string toSnsUid, string fromSnsUid, int gainPoint, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("to_sns_uid", toSnsUid);
		inputDic.Add("from_sns_uid", fromSnsUid);
		inputDic.Add("gain_point", gainPoint.ToString());
		StartCoroutine(callCommon("send_heart", inputDic, cb));
	}

	public void callRequestHeart(string toSnsUid, string fromSnsUid, int gainPoint, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("to_sns_uid", toSnsUid);
		inputDic.Add("from_sns_uid", fromSnsUid);
		inputDic.Add("gain_point", gainPoint.ToString());
		StartCoroutine(callCommon("request_heart", inputDic, cb));
	}

	public void callSendHeartReply(string toSnsUid, string fromSnsUid, int gainPoint, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("to_sns_uid", toSnsUid);
		inputDic.Add("from_sns_uid", fromSnsUid);
		inputDic.Add("gain_point", gainPoint.ToString());
		StartCoroutine(callCommon("send_heart_reply", inputDic, cb));
	}

	public void callUseCoupon(string couponNum, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("coupon_num", couponNum);
		StartCoroutine(callCommon("use_coupon", inputDic, cb));
	}

	public void callReward(short type, short reasonType, string itemId, int val, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("type", type.ToString());
		inputDic.Add("reason_type", reasonType.ToString());
		inputDic.Add("item_id", itemId);
		inputDic.Add("val", val.ToString());
		StartCoroutine(callCommon("reward", inputDic, cb));
	}

	/// <summary>
	/// data.ToString() and extra.ToString() throw on null, unlike the wrappers that pass strings
	/// through unchanged.
	/// </summary>
	public void callReward2(short reasonType, string data, string extra, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("reason_type", reasonType.ToString());
		inputDic.Add("data", data.ToString());
		inputDic.Add("extra", extra.ToString());
		StartCoroutine(callCommon("reward2", inputDic, cb));
	}

	public void callChangeCostume(string characterId, string costumeId, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("character_id", characterId);
		inputDic.Add("costume_id", costumeId);
		StartCoroutine(callCommon("change_costume", inputDic, cb));
	}

	public void callLevelupCharacter(string characterId, int lv, int useCoin, int useJewel, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("character_id", characterId);
		inputDic.Add("lv", lv.ToString());
		inputDic.Add("use_coin", useCoin.ToString());
		inputDic.Add("use_jewel", useJewel.ToString());
		StartCoroutine(callCommon("levelup_character", inputDic, cb));
	}

	public void callBuyuseItem(string data, TorretiaNetManager.Callback cb) 
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("data", data);
		StartCoroutine(callCommon("buyuse_item", inputDic, cb));
	}

	public void callChangeMemberType(TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		StartCoroutine(callCommon("change_member_type", inputDic, cb));
	}

	/// <summary>
	/// The mail sequence is an int here, while callAcceptHeart takes a long.
	/// </summary>
	public void callAcceptMail(int mailSeq, TorretiaNetManager.Callback cb)
	{
		var inputDic = new Dictionary<string,string>();
		inputDic.Add("mail_seq", mailSeq.ToString());
		StartCoroutine(callCommon("accept_mail", inputDic, cb));
	}
}
