using UnityEngine;

/// <summary>
/// The coin shop: each row's coins and its price in jewels.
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
}
