/*
 * Shows the heart shop panel and fills each row's quantity and jewel price labels from _GD.I's
 * heart tables.
 */
using UnityEngine;

/// <summary>
/// The heart shop: each row's hearts and its price in jewels.
/// </summary>
public class PanelController_HeartShop : MonoBehaviour
{
	static PanelController_HeartShop _instance;
	public static PanelController_HeartShop Instance{
		get{
			if(!_instance)
			{
				_instance = FindObjectOfType( typeof( PanelController_HeartShop ) ) as PanelController_HeartShop;
			}
			return _instance;
		}
	}

	[SerializeField] GameObject obj_HeartPanel;
	[SerializeField] UILabel[] label_Qty;
	[SerializeField] UILabel[] label_Price;

	public void Refresh_HeartPanel()
	{
		obj_HeartPanel.SetActive(true);
		// label_Qty sets the row count; label_Price and both _GD.I arrays need at least as many
		// entries.
		for (int i = 0; i < label_Qty.Length; i++)
		{
			label_Qty[i].text = _GD.I.heartBuyQty[i].ToString();
			label_Price[i].text = _GD.I.heartBuyUseJewel[i].ToString();
		}
	}
}
