using UnityEngine;

/// <summary>
/// The lucky draw panel with the coin and friendship point prices of a draw.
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
}
