using UnityEngine;

/// <summary>
/// The lucky draw panel with the coin and friendship point prices of a draw, and its two draws.
/// </summary>
public class PanelController_Gacha : MonoBehaviour
{
	static PanelController_Gacha _instance;
	public static PanelController_Gacha Instance{
		get{
			if(!_instance)
			{
				_instance = FindObjectOfType( typeof( PanelController_Gacha ) ) as PanelController_Gacha;
			}
			return _instance;
		}
	}

	[SerializeField] GameObject obj_GachaPanel;
	[SerializeField] UILabel label_DrawCoin;
	[SerializeField] UILabel label_DrawSocial;

	public void Refresh_GachaPanel()
	{
		obj_GachaPanel.SetActive(true);
		label_DrawCoin.text = _GD.I.gachaDrawCoin.ToString();
		label_DrawSocial.text = _GD.I.gachaDrawSocial.ToString();
	}

	public void Start_gachaPanelFromPopup()
	{
		Refresh_GachaPanel();
	}

	// 코인 뽑기: 코인이 모자라면 코인 상점으로
	public void BTN_CB_DrawCoin()
	{
		BgmManager.Instance.UI_Btn();
		if((int)_UD.I.myCoin < (int)_GD.I.gachaDrawCoin)
		{
			PopupManager.Instance.Show_CoinShopPopup_Default();
			return;
		}
		GameMaster.Instance.RequestBuyCoinGacha(_GD.I.gachaDrawCoin, Draw_CB);
	}

	// 우정 포인트 뽑기: 포인트가 모자라면 친구 초대로
	public void BTN_CB_DrawSocial()
	{
		BgmManager.Instance.UI_Btn();
		if((int)_UD.I.mySocialPoint < (int)_GD.I.gachaDrawSocial)
		{
			PopupManager.Instance.Show_NoSocialPopup(null, null);
			return;
		}
		GameMaster.Instance.RequestBuyFriendshipGacha(_GD.I.gachaDrawSocial, Draw_CB);
	}

	// 서버가 뽑힌 아이템("i03")과 뽑은 뒤의 잔액을 돌려준다
	void Draw_CB(TorretiaNetManager net)
	{
		if(!net.isSuccess)
			return;
		string itemId = net.result["item_id"].ToString();
		int index = int.Parse(itemId.Substring(1));
		_UD.I.myCoin = int.Parse(net.result["coin"].ToString());
		_UD.I.mySocialPoint = int.Parse(net.result["point"].ToString());
		_UD.I.myItem[index] = int.Parse(net.result["items"][itemId].ToString());
		PanelController_Main.Instance.Add_Coin(0);
		PopupManager.Instance.Show_GetItemPopup(_GD.I.gachaNameItemList[index], _GD.I.itemName[index], null);
	}
}
