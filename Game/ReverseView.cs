using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Serializable holder for the panel that shows the player's profile, rank and score beside an
/// upper entry.
/// </summary>
[Serializable]
public class ReverseView {
	public GameObject reverseViewPanelGo;
	
	public UITexture myProfileTexture;
	public UILabel myRankLabel;
	public UILabel myScoreLabel;
	public UILabel myName;
	public UITexture upperProfileTexture;
	public UILabel upperRankLabel;
	public UILabel upperScoreLabel;
	public UILabel upperName;
	
	public GameObject boastPopupGo;
	public UIButton boastBtn;
	public int bragIndex;
	
	ShopManager mShopManager;
	
	public void Init() {
		boastBtn.onClick.Add(new EventDelegate(SendReverseMessage));
	}
	
	/// <summary>
	/// After a run: the highest friend ranked above the player whose best score the player's new best
	/// passed. The friend ranks are set again by best score, and the panel shows the player and that
	/// friend with their new ranks and scores, with the boast popup. Nothing shows when no friend was
	/// passed.
	/// </summary>
	public void InitFacebookReverse(ShopManager shopManager) {
		mShopManager = shopManager;
		User me = _UD.I.localUserData;
		User upper = _UD.I.appFriendUserList.Find(x => x.hsp_rank < me.hsp_rank && x.hsp_bestScore < me.hsp_bestScore);
		if (upper == null) {
			return;
		}

		List<User> ranked = _UD.I.appFriendUserList.OrderByDescending(x => (int)x.hsp_bestScore).ToList();
		_UD.I.appFriendUserList.Clear();
		for (int i = 0; i < ranked.Count; i++) {
			ranked[i].hsp_rank = i + 1;
			_UD.I.appFriendUserList.Add(ranked[i]);
		}

		SetUser(me, myProfileTexture, myRankLabel, myScoreLabel, myName);
		SetUser(upper, upperProfileTexture, upperRankLabel, upperScoreLabel, upperName);
		boastPopupGo.SetActive(true);
		reverseViewPanelGo.SetActive(true);
	}

	void SetUser(User user, UITexture profileTexture, UILabel rankLabel, UILabel scoreLabel, UILabel nameLabel) {
		string key = user.hsp_userSNO.ToString();
		profileTexture.mainTexture = _UD.I.profileImageDic.ContainsKey(key) ? _UD.I.profileImageDic[key] : mShopManager.defaultProfileImage;
		rankLabel.text = user.hsp_rank.ToString();
		scoreLabel.text = ((int)user.hsp_bestScore).ToString("n0");
		nameLabel.text = string.IsNullOrEmpty(user.gs_nickName) ? user.fb_Data.fb_nick : (string)user.gs_nickName;
	}
	
	/// <summary>
	/// Hides the boast popup first, then asks GameMaster to send a brag score request with the
	/// argument 10.
	/// </summary>
	public void SendReverseMessage() {
	
		boastPopupGo.SetActive(false);
		GameMaster.Instance.RequestBragScore(10);
	}
	
	private void OnSendHeartComplete(string sno)
	{

	}
	
	private void OnSendHeartError(string status, string message, string sno)
	{

	}	
	
	public void ReverseRankLabel() {
	
	}
}
