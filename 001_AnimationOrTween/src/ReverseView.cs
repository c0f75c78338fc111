using System;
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
	}
	
	public void InitFacebookReverse(ShopManager shopManager) {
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
