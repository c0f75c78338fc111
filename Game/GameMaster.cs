/*
 * Forwards every game-server request to NetGateway.Instance, one method per call, and passes the
 * caller's callback through unchanged so the result is handled where the request started.
 * RequestBuyItem and RequestBragScore pass an empty callback instead, so their outcome never
 * reaches the caller. The only work done locally is downloading event banner pictures with a
 * coroutine that writes the texture into _GD.I.EventSlotInfo.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The game-server requests the game makes, handed to NetGateway, and the keys NetGateway sends
/// with each of them. callNumber orders the requests (below 0 turns the check off); prevCallNumber
/// counts the requests handed out.
/// </summary>
public class GameMaster : MonoBehaviour
{
	private static GameMaster _instance = null;
	public static GameMaster Instance
	{
		get
		{
			// Looked up again whenever the cached reference is null or its object has been
			// destroyed.
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(GameMaster)) as GameMaster;
				if (!_instance)
				{
					var obj = new GameObject("GameMaster");
					_instance = obj.AddComponent(typeof(GameMaster)) as GameMaster;
					// Only a GameMaster made here is kept across scene loads. One found in the
					// scene lives as long as its scene lets it.
					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}

	public string authKey = string.Empty;
	public string sessionKey = string.Empty;
	public int callNumber = 0;
	public int prevCallNumber = 0;

	/// <summary>
	/// Each Request method adds nothing of its own: arguments and callback go to the matching
	/// NetGateway call in the same order.
	/// </summary>
	public void RequestChangeFlag(string flagId, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callChangeFlag(flagId, cb);
	}

	public void RequestChangeNickName(string nickname, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callChangeNickname(nickname, cb);
	}

	public void RequestLeave(TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callLeave(cb);
	}

	public void RequestBuyJewel(int jewel, string itemId, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callBuyJewel(jewel, itemId, cb);
	}

	public void RequestBuyCoin(int coin, int useJewel, string itemId, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callBuyCoin(coin, useJewel, itemId, cb);
	}

	public void RequestBuyCharacter(string characterId, int useCoin, int useJewel, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callBuyCharacter(characterId, useCoin, useJewel, cb);
	}

	public void RequestLevelupCharacter(string characterId, int lv, int useCoin, int useJewel, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callLevelupCharacter(characterId, lv, useCoin, useJewel, cb);
	}

	public void RequestBuyCostume(string costumeId, int useCoin, int useJewel, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callBuyCostume(costumeId, useCoin, useJewel, cb);
	}

	public void RequestChangeCostume(string characterId, string costumeId, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callChangeCostume(characterId, costumeId, cb);
	}

	public void RequestBuyFriendshipGacha(int usePoint, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callBuyFriendshipGacha(usePoint, cb);
	}

	public void RequestBuyCoinGacha(int useCoin, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callBuyCoinGacha(useCoin, cb);
	}

	// 결과 처리 없음: 보석은 호출하는 쪽에서 먼저 차감.
	public void RequestBuyItem(string itemId, int qty, int useCoin, int useJewel)
	{
		// The delegate takes the TorretiaNetManager result and drops it, so neither success nor
		// failure is reported back here.
		NetGateway.Instance.callBuyItem(itemId, qty, useCoin, useJewel, delegate(TorretiaNetManager net) {});
	}

	public void RequestUseItem(string itemId, int useQty, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callUseItem(itemId, useQty, cb);
	}

	public void RequestBuyuseItem(string data, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callBuyuseItem(data, cb);
	}

	public void RequestBragScore(int gainPoint)
	{
		// Same empty delegate: the score brag is sent and its answer ignored.
		NetGateway.Instance.callBragScore(gainPoint, delegate(TorretiaNetManager net) {});
	}

	public void RequestSendHeart(string toSnsUid, string fromSnsUid, int gainPoint, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callSendHeart(toSnsUid, fromSnsUid, gainPoint, cb);
	}

	public void RequestRequestHeart(string toSnsUid, string fromSnsUid, int gainPoint, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callRequestHeart(toSnsUid, fromSnsUid, gainPoint, cb);
	}

	public void RequestReward(int type, int reasonType, string itemId, int val, TorretiaNetManager.Callback cb)
	{
		// Both ints are narrowed to short without a check, so values outside -32768..32767 wrap;
		// for example, 40000 arrives as -25536.
		NetGateway.Instance.callReward((short)type, (short)reasonType, itemId, val, cb);
	}

	public void RequestReward2(int reasonType, string data, string extra, TorretiaNetManager.Callback cb)
	{
		// Only reasonType is narrowed here; data and extra are passed as given.
		NetGateway.Instance.callReward2((short)reasonType, data, extra, cb);
	}

	public void RequestNoticeList(TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callNoticeList(cb);
	}

	public void RequestEventReward(int noticeSeq, int step, string extra, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callEventReward(noticeSeq, step, extra, cb);
	}

	public void RequestMailList(long lastMailSeq, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callMailList(lastMailSeq, cb);
	}

	public void RequestAcceptMail(int mailSeq, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callAcceptMail(mailSeq, cb);
	}

	public void RequestAcceptHeart(long mailSeq, int gainPoint, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callAcceptHeart(mailSeq, gainPoint, cb);
	}

	public void RequestSendHeartReply(string toSnsUid, string fromSnsUid, int gainPoint, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callSendHeartReply(toSnsUid, fromSnsUid, gainPoint, cb);
	}

	public void RequestInvite(int gainPoint, int gainCoin, string friendSns, TorretiaNetManager.Callback cb)
	{
		NetGateway.Instance.callInvite(gainPoint, gainCoin, friendSns, cb);
	}

	/// <summary>
	/// Downloads an event banner's picture into _GD.I.EventSlotInfo[index]: its bannerTexture, or
	/// its imageTexture when isBanner is false. A failed download leaves the texture unset.
	/// </summary>
	public void Get_BannerImage(string url, int index, bool isBanner)
	{
		// The coroutine runs on this object, so if the GameMaster is destroyed or its GameObject
		// deactivated before the download ends, nothing is written.
		StartCoroutine(LoadBannerImage(url, index, isBanner));
	}

	IEnumerator LoadBannerImage(string url, int index, bool isBanner)
	{
		WWW www = new WWW(url);
		// Yielding the WWW resumes the coroutine only after the download has finished or failed.
		yield return www;

		// An empty error means success. The texture then goes into the slot, so index must still
		// be valid in EventSlotInfo at that moment.
		if (string.IsNullOrEmpty(www.error))
		{
			if (isBanner)
				_GD.I.EventSlotInfo[index].bannerTexture = www.texture;
			else
				_GD.I.EventSlotInfo[index].imageTexture = www.texture;
		}
		else
		{
			Debug.Log("Banner image error : " + www.error);
		}
		// Dispose runs on both branches, after the texture has been read.
		www.Dispose();
	}
}
