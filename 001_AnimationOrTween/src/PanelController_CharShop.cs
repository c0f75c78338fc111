using UnityEngine;

/// <summary>
/// The character shop: the selected slot is outlined and its character's name and skill shown.
/// </summary>
public class PanelController_CharShop : MonoBehaviour
{
	static PanelController_CharShop _instance;
	public static PanelController_CharShop Instance{
		get{
			if(!_instance)
			{
				_instance = FindObjectOfType( typeof( PanelController_CharShop ) ) as PanelController_CharShop;
			}
			return _instance;
		}
	}

	[SerializeField] ShopCharSlotInfo[] charSlots;
	[SerializeField] UILabel label_CharName;
	[SerializeField] UILabel label_CharDesc;
	public int currSelectChar;

	public void Set_CharSlotSelect(int index)
	{
		currSelectChar = index;
		for (int i = 0; i < charSlots.Length; i++)
		{
			charSlots[i].char_OutlineObj.SetActive(charSlots[i].char_Index == index);
		}
		label_CharName.text = _GD.I.C_Info[index].char_Name;
		label_CharDesc.text = _GD.I.C_Info[index].char_Desc;
	}
}
