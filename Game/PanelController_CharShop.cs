using UnityEngine;

/// <summary>
/// The character shop: each slot shows its character, its level when owned, the lock when not and
/// the ready banner when in the starting line-up; the selected slot is outlined and its character's
/// name, skill and costumes shown. The selected character is bought at its price, levelled up, put
/// into a starting slot, and its costumes bought and worn.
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
	// 스타팅 다섯 자리
	[SerializeField] UISprite[] sprite_Starting;
	// 코스튬 0(기본) ~ 4
	[SerializeField] UILabel[] label_CosName;
	[SerializeField] UILabel[] label_CosPrice;
	[SerializeField] UISprite[] sprite_CosPriceUnit;
	[SerializeField] GameObject[] obj_CosOwned;
	[SerializeField] GameObject[] obj_CosWorn;
	public int currSelectChar;

	void Start()
	{
		Refresh_CharSlots();
	}

	public void Refresh_CharSlots()
	{
		for (int i = 0; i < charSlots.Length; i++)
		{
			ShopCharSlotInfo slot = charSlots[i];
			int lv = (int)_UD.I.myCharLv[slot.char_Index];
			slot.char_Sprite.spriteName = Get_CostumeSprite(slot.char_Index);
			slot.char_LvObj.SetActive(lv > 0);
			slot.char_LvLabel.text = lv.ToString();
			slot.char_LockObj.SetActive(lv == 0);
			slot.char_ReadyBanner.SetActive(Get_StartingSlot(slot.char_Index) >= 0);
		}
		for (int i = 0; i < sprite_Starting.Length; i++)
		{
			sprite_Starting[i].spriteName = Get_CostumeSprite(_LD.I.GetNum_Starting(i));
		}
	}

	// 입고 있는 코스튬 스프라이트 ("c013")
	string Get_CostumeSprite(int index)
	{
		string sprite = _GD.I.C_Info[index].sprite;
		return sprite + _LD.I.GetNum_CharCostume(sprite);
	}

	// 스타팅 자리, 없으면 -1
	int Get_StartingSlot(int index)
	{
		for (int i = 0; i < _GD.I.run_startingMember.Length; i++)
		{
			if(_LD.I.GetNum_Starting(i) == index)
				return i;
		}
		return -1;
	}

	// 기본 코스튬(0)은 캐릭터와 함께 가진다
	bool Check_HaveCostume(int index, int costume)
	{
		return _GD.I.Check_HaveCharByType((CHAR_LIST)index) && (costume == 0 || (int)_UD.I.myCostume[index, costume] > 0);
	}

	public void Set_CharSlotSelect(int index)
	{
		currSelectChar = index;
		for (int i = 0; i < charSlots.Length; i++)
		{
			charSlots[i].char_OutlineObj.SetActive(charSlots[i].char_Index == index);
		}
		Char_Info info = _GD.I.C_Info[index];
		label_CharName.text = info.char_Name;
		label_CharDesc.text = info.char_Desc;
		int worn = _LD.I.GetNum_CharCostume(info.sprite);
		for (int i = 0; i < label_CosName.Length; i++)
		{
			label_CosName[i].text = info.cos_Name[i];
			label_CosPrice[i].text = info.cos_Price[i].ToString();
			sprite_CosPriceUnit[i].spriteName = (int)info.cos_Price_Unit[i] == 0 ? "Icon_Coin" : "Icon_Jewel";
			obj_CosOwned[i].SetActive(Check_HaveCostume(index, i));
			obj_CosWorn[i].SetActive(i == worn);
		}
	}

	// 가격이 모자라면 코인/보석 상점 팝업을 열고 false (unit 0 코인, 1 보석)
	bool Check_Price(int price, int unit)
	{
		if(unit == 0 && (int)_UD.I.myCoin < price)
		{
			PopupManager.Instance.Show_CoinShopPopup_Default();
			return false;
		}
		if(unit != 0 && (int)_UD.I.myJewel < price)
		{
			PopupManager.Instance.Show_GoJewelPopup(null, null);
			return false;
		}
		return true;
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
		if(!Check_Price((int)info.price, (int)info.price_Unit))
			return;
		GameMaster.Instance.RequestBuyCharacter(info.sprite, isCoin ? (int)info.price : 0, isCoin ? 0 : (int)info.price, delegate(TorretiaNetManager net) {
			if(!net.isSuccess)
				return;
			PanelController_Main.Instance.Set_Balance(net);
			_UD.I.myCharLv[index] = 1;
			Refresh_CharSlots();
			PopupManager.Instance.Show_GetCharacterPopup(info.sprite + "0", info.char_Name, null);
		});
	}

	// 가진 캐릭터를 한 레벨 올린다. 값은 지금 레벨의 lvUp_Price 코인
	public void BTN_CB_LevelUpChar()
	{
		BgmManager.Instance.UI_Btn();
		int index = currSelectChar;
		int lv = (int)_UD.I.myCharLv[index];
		if(lv == 0 || lv >= _GD.I.CHAR_MAX_LEVEL)
			return;
		Char_Info info = _GD.I.C_Info[index];
		int price = (int)info.lvUp_Price[lv];
		if(!Check_Price(price, 0))
			return;
		GameMaster.Instance.RequestLevelupCharacter(info.sprite, lv + 1, price, 0, delegate(TorretiaNetManager net) {
			if(!net.isSuccess)
				return;
			PanelController_Main.Instance.Set_Balance(net);
			_UD.I.myCharLv[index] = int.Parse(net.result["characters"][(string)info.sprite].ToString());
			Refresh_CharSlots();
		});
	}

	// 고른(가진) 캐릭터를 스타팅 slot 자리에. 이미 라인업에 있으면 두 자리를 바꾼다
	public void BTN_CB_SetStarting(int slot)
	{
		BgmManager.Instance.UI_Btn();
		int index = currSelectChar;
		if(!_GD.I.Check_HaveCharByType((CHAR_LIST)index))
			return;
		int before = Get_StartingSlot(index);
		if(before >= 0)
			_LD.I.SetNum_Starting(before, _LD.I.GetNum_Starting(slot));
		_LD.I.SetNum_Starting(slot, index);
		Refresh_CharSlots();
	}

	// 가진 코스튬은 입고, 아니면 cos_Price 에 산다 (cos_Price_Unit 0 코인, 1 보석)
	public void BTN_CB_Costume(int costume)
	{
		BgmManager.Instance.UI_Btn();
		int index = currSelectChar;
		if(!_GD.I.Check_HaveCharByType((CHAR_LIST)index))
			return;
		Char_Info info = _GD.I.C_Info[index];
		string costumeId = info.sprite + costume;
		if(Check_HaveCostume(index, costume))
		{
			GameMaster.Instance.RequestChangeCostume(info.sprite, costumeId, delegate(TorretiaNetManager net) {
				if(!net.isSuccess)
					return;
				_LD.I.SetNum_CharCostume(info.sprite, costume);
				Refresh_CharSlots();
				Set_CharSlotSelect(index);
			});
			return;
		}
		int price = (int)info.cos_Price[costume];
		bool isCoin = (int)info.cos_Price_Unit[costume] == 0;
		if(!Check_Price(price, (int)info.cos_Price_Unit[costume]))
			return;
		GameMaster.Instance.RequestBuyCostume(costumeId, isCoin ? price : 0, isCoin ? 0 : price, delegate(TorretiaNetManager net) {
			if(!net.isSuccess)
				return;
			PanelController_Main.Instance.Set_Balance(net);
			_UD.I.myCostume[index, costume] = 1;
			Set_CharSlotSelect(index);
		});
	}
}
