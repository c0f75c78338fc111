/*
 * Shows the jewel shop panel and fills each pack's quantity and price labels from _GD.I's jewel
 * tables.
 */
using UnityEngine;

/// <summary>
/// The jewel shop: each pack's jewels and its price.
/// </summary>
public class PanelController_JewelShop : MonoBehaviour
{
	static PanelController_JewelShop _instance;
	public static PanelController_JewelShop Instance{
		get{
			if(!_instance)
			{
				_instance = FindObjectOfType( typeof( PanelController_JewelShop ) ) as PanelController_JewelShop;
			}
			return _instance;
		}
	}

	[SerializeField] GameObject obj_JewelPanel;
	[SerializeField] UILabel[] label_Qty;
	[SerializeField] UILabel[] label_Price;

	public void Refresh_JewelPanel()
	{
		obj_JewelPanel.SetActive(true);
		// label_Qty sets the row count; label_Price and both _GD.I arrays need at least as many
		// entries.
		for (int i = 0; i < label_Qty.Length; i++)
		{
			label_Qty[i].text = _GD.I.jewelBuyQty[i].ToString();
			label_Price[i].text = _GD.I.jewelPrice[i].ToString();
		}
	}
}
