/*
 * Drives one item slot in an item list: a tap plays a button sound, toggles whether the item is
 * equipped and opens its description. Equipping spends one owned item or, if none is owned, buys
 * the item with coins at the discounted price. Unequipping returns the item or refunds the coins.
 * isCoinEquip records which way the item was paid for, and Set_Discard reads it to pick the
 * refund, so equip must come before discard. RefreshThisItemSlot redraws the count, sale banner
 * and equip marker after every change.
 */
using UnityEngine;
using System.Collections;

public class ItemSlotInfo : MonoBehaviour
{
	public ITEM_STATE thisItem;

	[SerializeField]
	GameObject obj_ItemEquip;
	[SerializeField]
	GameObject obj_ItemSaleBannel;
	[SerializeField]
	GameObject obj_ItemHighLight;
	[SerializeField]
	UILabel label_ItemCount;

	bool isFreeItem;
	bool isOnlyDraw = false;
	public bool isCoinEquip = false;

	float DOUBLE_CLICK_DELAY = 0.6f;
	bool onFirstClick = false;

	/// <summary>
	/// Reports the equip marker, which RefreshThisItemSlot keeps matching the saved
	/// GetBool_ItemSetting value.
	/// </summary>
	public bool Get_SlotActiveState () {
		return obj_ItemEquip.activeSelf;
	}

	public void Set_HighLight (bool state) {
		obj_ItemHighLight.SetActive(state);
	}

	public void Set_FreeItem (bool state) {
		isFreeItem = state;
	}

	public bool Get_FreeItem () {
		return isFreeItem;
	}

	public void Set_OnlyDraw (bool state) {
		isOnlyDraw = state;
	}

	public bool Get_OnlyDraw () {
		return isOnlyDraw;
	}
	
	public void BTN_CB_ItemSlot () 
	{
		BgmManager.Instance.UI_Btn();
		// Passes the current saved setting, so an equipped item is discarded and an unequipped one
		// is equipped.
		Check_EquipState (_LD.I.GetBool_ItemSetting (thisItem));
		PanelController_Start.Instance.Set_DescriptionPanel (thisItem);
	}

	IEnumerator WaitSecondTouch () {
		yield return new WaitForSeconds (DOUBLE_CLICK_DELAY);
		onFirstClick = false;
	}

	public void InitThisItemSlot ()
	{
		if (_LD.I.GetBool_ItemSetting (thisItem)) Set_Equip ();
		RefreshThisItemSlot ();
	}

	public void ReleaseThisItemSlot ()
	{
		// Refunds the item or coins but passes false, so the saved equip setting stays on.
		if (_LD.I.GetBool_ItemSetting (thisItem)) Set_Discard (false);
		RefreshThisItemSlot ();
	}

	public void Check_EquipState (bool equip)
	{
		if (equip) Set_Discard (true);
		else
			Set_Equip ();

		RefreshThisItemSlot ();
	}

	public void RefreshThisItemSlot ()
	{
		int itemCount = _UD.I.myItem[(int)thisItem];
		label_ItemCount.text = itemCount.ToString();
		bool hasItems = itemCount > 0 ? true : false;
		label_ItemCount.gameObject.SetActive(hasItems);
		bool isSaleBannelActive = _GD.I.discountItem[(int)thisItem] > 0 ? true : false;
		obj_ItemSaleBannel.SetActive(isSaleBannelActive);

		bool isActive = _LD.I.GetBool_ItemSetting (thisItem);
		obj_ItemEquip.SetActive(isActive);
	}

	void Set_Equip ()
	{
		int itemIndex = (int)thisItem;
		// A free item is first credited to myItem, so the owned-item branch below consumes it
		// instead of charging coins.
		if (isFreeItem) {
			_UD.I.myItem [itemIndex] += 1;
		}

		bool isMyItem = (int)_UD.I.myItem [itemIndex] > 0 ?true : false;

		if (isMyItem) {
			_UD.I.myItem [itemIndex] -= 1;
			isCoinEquip = false;

			_LD.I.SetBool_ItemSetting (thisItem, true);
		} else if (!isOnlyDraw) {
			// Example: a price of 50 with a discount of 25 gives 37.5; only the text before '.' is
			// parsed, so 37 coins are charged.
			float price = float.Parse (_GD.I.itemPrice [itemIndex].ToString ());
			float discount = float.Parse (_GD.I.discountItem [itemIndex].ToString ());
			float totalPrice = price * (1 - discount / 100);
			int iPrice = int.Parse (totalPrice.ToString (System.Globalization.CultureInfo.InvariantCulture).Split (new char[] { '.' })[0]);

			bool haveMoney = (int)_UD.I.myCoin >= iPrice ?true:false;
			if (haveMoney) {
				PanelController_Main.Instance.Add_Coin (-iPrice);
				isCoinEquip = true;

				_LD.I.SetBool_ItemSetting (thisItem, true);
			} else {
				PopupManager.Instance.Show_CoinShopPopup (() => {
					PanelController_CoinShop.Instance.Refresh_CoinPanel ();
				}, null);
				// Returning here leaves the setting off, so RefreshThisItemSlot then hides the
				// equip marker.
				return;
			}
		} else {
			PopupManager.Instance.Show_GoGachaPopup (() => {
				PanelController_Start.Instance.Exit_toGacha ();
				PanelController_Gacha.Instance.Refresh_GachaPanel ();
			}, null);
			return;
		}
	}


	void Set_Discard (bool save) 
	{
		int itemIndex = (int)thisItem;
		if (isCoinEquip) {
			float price = float.Parse (_GD.I.itemPrice [itemIndex].ToString ());
			float discount = float.Parse (_GD.I.discountItem [itemIndex].ToString ());
			float totalPrice = price * (1 - discount / 100);
			int iPrice = int.Parse (totalPrice.ToString (System.Globalization.CultureInfo.InvariantCulture).Split (new char[] { '.' })[0]);

			if (!isFreeItem) { 
				PanelController_Main.Instance.Add_Coin (iPrice);
			}
		} else {
			if (!isFreeItem) { 
				_UD.I.myItem [itemIndex] += 1;
			}
		}

		if (save) { 
			_LD.I.SetBool_ItemSetting (thisItem, false);
		}
	}
}
