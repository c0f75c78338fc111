/*
 * A character shop slot that stores its character index and display objects. A click plays the UI
 * button sound, then asks the shop panel to select char_Index.
 */
using UnityEngine;

public class ShopCharSlotInfo : MonoBehaviour {
	public int char_Index;
	
	public GameObject char_LvObj;
	public UILabel char_LvLabel;
	public UISprite char_LvSprite;
	public UISprite char_Sprite;
	public GameObject char_LockObj;
	public GameObject char_OutlineObj;
	public GameObject char_ReadyBanner;
	
	public void BTN_CB_ClickCharSlot(){
		BgmManager.Instance.UI_Btn();
		PanelController_CharShop.Instance.Set_CharSlotSelect(char_Index);
	}
}
