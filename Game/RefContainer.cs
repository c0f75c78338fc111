/*
 * Fills the localized text, fonts and sprites of the pause menu, gem shop, gem-shop prompt,
 * tutorial, and the sp_10moresec and sp_rush1000m popups once, in Start. Each reference is a
 * serialized field set in the inspector, and each lookup goes through _IDM.I by key after DataLoad
 * has run.
 */
using UnityEngine;

public class RefContainer : MonoBehaviour {
	[SerializeField] private UISprite sp_Pause;
	[SerializeField] private UISprite sp_Resume_Pause;
	[SerializeField] private UISprite sp_Retry_Pause;
	[SerializeField] private UISprite sp_MainMenu_Pause;
	[SerializeField] private UISprite sp_Title_moveGemShop;
	[SerializeField] private UILabel la_msg_moveGemShop;
	[SerializeField] private UILabel la_close_moveGemShop;
	[SerializeField] private UILabel la_ok_moveGemShop;
	[SerializeField] private UISprite	sp_GemShop;
	[SerializeField] private UILabel la_buy1_gemshop;
	[SerializeField] private UILabel la_buy2_gemshop;
	[SerializeField] private UILabel la_buy3_gemshop;
	[SerializeField] private UILabel la_buy4_gemshop;
	[SerializeField] private UILabel la_buy5_gemshop;
	[SerializeField] private UILabel la_price0_gemshop;
	[SerializeField] private UILabel la_price1_gemshop;
	[SerializeField] private UILabel la_price2_gemshop;
	[SerializeField] private UILabel la_price3_gemshop;
	[SerializeField] private UILabel la_price4_gemshop;
	[SerializeField] private UILabel la_bonus2_gemshop;
	[SerializeField] private UILabel la_bonus3_gemshop;
	[SerializeField] private UILabel la_bonus4_gemshop;
	[SerializeField] private UILabel la_bonus5_gemshop;
	[SerializeField] private UISprite	sp_10moresec;
	[SerializeField] private UILabel la_msg_10more;
	[SerializeField] private UILabel la_close_10more;
	[SerializeField] private UISprite sp_rush1000m;
	[SerializeField] private UILabel la_msg_rush1000m;
	[SerializeField] private UILabel la_close_rush1000m;
	[SerializeField] private UILabel la_tutorial_description;
	[SerializeField] private UILabel la_tutorial_TapGuide;

	// Use this for initialization
	void Start () {
		// Called first, so every key lookup below happens after the data load.
		_IDM.I.DataLoad ();

		// Only the font is set here; the description text itself is left as it is.
		la_tutorial_description.bitmapFont = _IDM.I.getFont ();
		_IDM.I.Set (la_tutorial_TapGuide, "msg_tapscreen");
		_IDM.I.Set (sp_10moresec, "sp_10SEC");
		_IDM.I.Set (la_msg_10more, "msg_10sec");
		// The CLOSE key is reused by every close label.
		_IDM.I.Set (la_close_10more, "CLOSE");
		_IDM.I.Set (sp_rush1000m, "sp_RUSH1000M");
		_IDM.I.Set (la_msg_rush1000m, "msg_1000m");
		_IDM.I.Set (la_close_rush1000m, "CLOSE");
		_IDM.I.Set (sp_GemShop, "sp_GEM");
		// All five buy labels share the BUY key.
		_IDM.I.Set (la_buy1_gemshop, "BUY");
		_IDM.I.Set (la_buy2_gemshop, "BUY");
		_IDM.I.Set (la_buy3_gemshop, "BUY");
		_IDM.I.Set (la_buy4_gemshop, "BUY");
		_IDM.I.Set (la_buy5_gemshop, "BUY");
		// Each price label is built from three looked-up strings: currency1 before the
		// jewelPrice_N value and currency2 after it, so a currency mark can go before or after the
		// number.
		la_price0_gemshop.text = _IDM.I.getString ("currency1") + _IDM.I.getString ("jewelPrice_0") + _IDM.I.getString ("currency2");
		// Labels filled through .text get their font from getFont right after.
		la_price0_gemshop.bitmapFont = _IDM.I.getFont ();
		la_price1_gemshop.text = _IDM.I.getString ("currency1") + _IDM.I.getString ("jewelPrice_1") + _IDM.I.getString ("currency2");
		la_price1_gemshop.bitmapFont = _IDM.I.getFont ();
		la_price2_gemshop.text = _IDM.I.getString ("currency1") + _IDM.I.getString ("jewelPrice_2") + _IDM.I.getString ("currency2");
		la_price2_gemshop.bitmapFont = _IDM.I.getFont ();
		la_price3_gemshop.text = _IDM.I.getString ("currency1") + _IDM.I.getString ("jewelPrice_3") + _IDM.I.getString ("currency2");
		la_price3_gemshop.bitmapFont = _IDM.I.getFont ();
		la_price4_gemshop.text = _IDM.I.getString ("currency1") + _IDM.I.getString ("jewelPrice_4") + _IDM.I.getString ("currency2");
		la_price4_gemshop.bitmapFont = _IDM.I.getFont ();
		// Bonus labels 2 to 5 map to the keys Bonus1, Bonus2, Bonus3 and Bonus5.
		_IDM.I.Set (la_bonus2_gemshop, "Bonus1");
		_IDM.I.Set (la_bonus3_gemshop, "Bonus2");
		_IDM.I.Set (la_bonus4_gemshop, "Bonus3");
		_IDM.I.Set (la_bonus5_gemshop, "Bonus5");
		_IDM.I.Set (sp_Pause, "sp_PAUSE");
		_IDM.I.Set (sp_Resume_Pause, "sp_RESUME");
		_IDM.I.Set (sp_MainMenu_Pause, "sp_MAINMENU");
		_IDM.I.Set (sp_Title_moveGemShop, "sp_NOTIFICATION");
		// The gem-shop prompt gets its title sprite, message and both button labels from separate
		// keys.
		_IDM.I.Set (la_msg_moveGemShop, "msg_MoveGemShop");
		_IDM.I.Set (la_close_moveGemShop, "CLOSE");
		_IDM.I.Set (la_ok_moveGemShop, "OK");
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
