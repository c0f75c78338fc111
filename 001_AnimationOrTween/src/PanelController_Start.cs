using UnityEngine;

/// <summary>
/// The pre-run panel where items are equipped (ItemSlotInfo rows), with the chosen item's name and
/// effect.
/// </summary>
public class PanelController_Start : MonoBehaviour
{
	static PanelController_Start _instance;
	public static PanelController_Start Instance{
		get{
			if(!_instance)
			{
				_instance = FindObjectOfType( typeof( PanelController_Start ) ) as PanelController_Start;
			}
			return _instance;
		}
	}

	[SerializeField] GameObject obj_StartPanel;
	[SerializeField] UILabel label_ItemName;
	[SerializeField] UILabel label_ItemEffect;

	public void Set_DescriptionPanel(ITEM_STATE item)
	{
		label_ItemName.text = _GD.I.itemName[(int)item];
		label_ItemEffect.text = _GD.I.itemEffect[(int)item];
	}

	// 뽑기 패널로 가기 전에 닫는다. 뽑기 패널은 PanelController_Gacha 가 연다.
	public void Exit_toGacha()
	{
		obj_StartPanel.SetActive(false);
	}
}
