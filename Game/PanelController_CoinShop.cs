using UnityEngine;

/// <summary>
/// The coin shop: each row's coins and its price in jewels; a row is bought for its jewels.
/// </summary>
public class PanelController_CoinShop : MonoBehaviour
{
	static PanelController_CoinShop _instance;
	public static PanelController_CoinShop Instance{
		get{
			if(!_instance)
			{
				_instance = FindObjectOfType( typeof( PanelController_CoinShop ) ) as PanelController_CoinShop;
			}
			return _instance;
		}
	}

	[SerializeField] GameObject obj_CoinPanel;
	[SerializeField] UILabel[] label_Qty;
	[SerializeField] UILabel[] label_Price;

	public void Refresh_CoinPanel()
	{
		obj_CoinPanel.SetActive(true);
		for (int i = 0; i < label_Qty.Length; i++)
		{
			label_Qty[i].text = _GD.I.coinBuyQty[i].ToString();
			label_Price[i].text = _GD.I.coinBuyUseJewel[i].ToString();
		}
	}

	// 고른 묶음의 코인을 보석으로 산다. 보석이 모자라면 보석 상점으로
	public void BTN_CB_BuyCoin(int index)
	{
		BgmManager.Instance.UI_Btn();
		if((int)_UD.I.myJewel < (int)_GD.I.coinBuyUseJewel[index])
		{
			PopupManager.Instance.Show_GoJewelPopup(null, null);
			return;
		}
		GameMaster.Instance.RequestBuyCoin(_GD.I.coinBuyQty[index], _GD.I.coinBuyUseJewel[index], index.ToString(), delegate(TorretiaNetManager net) {
			if(!net.isSuccess)
				return;
			PanelController_Main.Instance.Set_Balance(net);
		});
	}
}
