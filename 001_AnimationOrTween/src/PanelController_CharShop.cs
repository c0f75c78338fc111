using UnityEngine;

/// <summary>
/// The character shop: the selected slot is outlined and its character's name and skill shown;
/// the selected character is bought at its price.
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

	// 고른 캐릭터를 그 가격에 산다 (price_Unit 0 코인, 1 보석). 모자라면 코인/보석 상점으로
	public void BTN_CB_BuyChar()
	{
		BgmManager.Instance.UI_Btn();
		int index = currSelectChar;
		// 이미 가진 캐릭터는 다시 사지 않는다
		if(_GD.I.Check_HaveCharByType((CHAR_LIST)index))
			return;
		Char_Info info = _GD.I.C_Info[index];
		bool isCoin = (int)info.price_Unit == 0;
		if(isCoin && (int)_UD.I.myCoin < (int)info.price)
		{
			PopupManager.Instance.Show_CoinShopPopup_Default();
			return;
		}
		if(!isCoin && (int)_UD.I.myJewel < (int)info.price)
		{
			PopupManager.Instance.Show_GoJewelPopup(null, null);
			return;
		}
		GameMaster.Instance.RequestBuyCharacter(info.sprite, isCoin ? (int)info.price : 0, isCoin ? 0 : (int)info.price, delegate(TorretiaNetManager net) {
			if(!net.isSuccess)
				return;
			// 잔액은 서버 응답을 따른다
			_UD.I.myCoin = int.Parse(net.result["coin"].ToString());
			_UD.I.myJewel = int.Parse(net.result["jewel"].ToString());
			PanelController_Main.Instance.Add_Coin(0);
			_UD.I.myCharLv[index] = 1;
			PopupManager.Instance.Show_GetCharacterPopup(info.sprite + "0", info.char_Name, null);
		});
	}
}
