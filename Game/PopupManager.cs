/*
 * Drives the game's modal popups from one scene component reached through Instance. Each Show_
 * method fills and activates a popup object, stores the caller's callbacks and registers a
 * back-button handler. The matching BTN_CB_ method hides the popup, clears that handler and then
 * runs the stored callback. Several popups share callback_YES/callback_NO or callback_CONFIRM, so
 * opening a second popup of the same group before the first closes replaces its callbacks. Some
 * flows start network work through GameMaster or the nested HSPCore callback classes, and switch
 * ShopManager's d55LoadingFogGo on while that work runs.
 */
using UnityEngine;
using System.Collections;

public class PopupManager : MonoBehaviour
{
	static PopupManager _instance;
	/// <summary>
	/// Returns the first PopupManager in the loaded scene and caches it; the result is null if none
	/// exists, and the nested callback classes reach this object only through it.
	/// </summary>
	public static PopupManager Instance{
		get{
			// The bool test uses Unity's object comparison, so a destroyed PopupManager counts as
			// missing and the scene is searched again.
			if(!_instance)
			{
				_instance = FindObjectOfType( typeof( PopupManager ) ) as PopupManager;
			}
			return _instance;
		}
	}

	// Được sử dụng trong pop up chung nhất	
	[SerializeField] UISprite PopOK_Title_sprite;
	[SerializeField] UILabel PopOK_Btn_OK;

	// Được sử dụng trong pop up yes/ no,sell,buy
	[SerializeField] UISprite PopYesNo_Title_Sprite;
	[SerializeField] UILabel PopYesNO_NO;
	[SerializeField] UILabel PopYesNO_Yes;

	// Được sử dụng trong popup select trong mini game
	[SerializeField] UISprite PopGiftSelect_Title_sprite;
	[SerializeField] UILabel PopGiftSelect_Btn_OK;

	//Được sử dụng trong Select data popUp
	[SerializeField] UISprite PopDataSelect_Title_sprite;
	[SerializeField] UILabel PopDataSelect_msg;
	[SerializeField] UILabel PopDataSelect_NewData;
	[SerializeField] UILabel PopDataSelect_ExisData;

	//Được sử dụng trong Select Facebook LoginPopUp
	[SerializeField] UISprite PopFBLogIn_Title_sprite;	
	[SerializeField] UILabel PopFBLogIn_connect;

	// Sử dụng trong pop up của event
	[SerializeField] UILabel PopEvent_Bot_msg;

	//Sử dụng trong pop up go to gacha shop
	[SerializeField] UISprite PopGoToGacha_Title_sprite;	
	[SerializeField] UILabel PopGoToGacha_msg;
	[SerializeField] UILabel PopGoToGacha_no;
	[SerializeField] UILabel PopGoToGacha_yes;

	//Sử dụng trong pop up go to Coin Shop
	[SerializeField] UISprite PopNoCoin_Title_sprite;
	[SerializeField] UILabel PopNoCoin_msg;
	[SerializeField] UILabel PopNoCoin_no;
	[SerializeField] UILabel PopNoCoin_yes;

	//Sử dụng trong pop up go to Heart Shop
	[SerializeField] UISprite PopNoHeart_Title_sprite;
	[SerializeField] UILabel PopNoHeart_msg;
	[SerializeField] UILabel PopNoHeart_no;
	[SerializeField] UILabel PopNoHeart_yes;

	//Sử dụng trong pop up go to Jewel Shop
	[SerializeField] UISprite PopNoJewel_Title_sprite;
	[SerializeField] UILabel PopNoJewel_msg;
	[SerializeField] UILabel PopNoJewel_no;
	[SerializeField] UILabel PopNoJewel_yes;

	//Sử dụng trong pop up go to Get Congrat
	[SerializeField] UISprite PopCongrat_Title_sprite;
	[SerializeField] UILabel PopCongrat_ok;

	//Sử dụng trong pop up go to Get Character
	[SerializeField] UISprite PopChar_Title_sprite;
	[SerializeField] UILabel PopChar_ok;

	//Sử dụng trong pop up go to SocialPoint
	[SerializeField] UISprite PopNoCocialP_Title_sprite;
	[SerializeField] UILabel PopNoCocialP_msg;
	[SerializeField] UILabel PopNoCocialP_no;
	[SerializeField] UILabel PopNoCocialP_yes;

	//Sử dụng trong pop up go to Reward Complete
	[SerializeField] UISprite PopReward_Title_sprite;	
	[SerializeField] UILabel PopReward_ok;

	//Sử dụng trong pop up go to LoginEvent Help
	[SerializeField] UISprite PopLoginEvent_Title_sprite;
	[SerializeField] UILabel PopLoginEvent_ok;

	// Sử dụng trong select flag popupf	
	[SerializeField] UISprite PopSelectFlag_Title_sprite;
	[SerializeField] UILabel PopSelectFlag_Nickname;
	[SerializeField] UILabel PopSelectFlag_NicknameMsg;
	[SerializeField] UILabel PopSelectFlag_countryMsg;	
	[SerializeField] UILabel PopSelectFlag_ok;

    /// <summary>
    /// True while a popup has registered a back handler through Set_ActivePopup; it can stay true
    /// with a null handler, as the event popup does during its image preload.
    /// </summary>
    public bool onActivePopup = false;
	/// <summary>
	/// Only one back handler is held and each Set_ActivePopup overwrites it, so when a popup opens
	/// over another and then closes, the one below has no handler until it is shown again.
	/// </summary>
	System.Action callback_BackBTN;
	/// <summary>
	/// Runs _IDM.I.DataLoad before any _IDM.I.Set call, then passes each fixed title sprite and
	/// button label with its key to _IDM.I.Set; none of these are set again here except
	/// PopOK_Title_sprite, which Show_ConfirmPopup resets on every call.
	/// </summary>
	void Start()
	{
		_IDM.I.DataLoad();

		// Được sử dụng trong UI chung		
		_IDM.I.Set(PopOK_Title_sprite, "sp_NOTIFICATION");
		_IDM.I.Set(PopOK_Btn_OK, "OK");

		// Được sử dụng trong UI chung		
		_IDM.I.Set(PopYesNo_Title_Sprite, "sp_NOTIFICATION");
		_IDM.I.Set(PopYesNO_NO, "NO");
		_IDM.I.Set(PopYesNO_Yes, "YES");

		// Được sử dụng trong UI chung		
		_IDM.I.Set(PopGiftSelect_Title_sprite, "sp_NOTIFICATION");
		_IDM.I.Set(PopGiftSelect_Btn_OK, "OK");

		// Được sử dụng trong popup facebook data select
		_IDM.I.Set(PopDataSelect_Title_sprite, "sp_NOTIFICATION");
		_IDM.I.Set(PopDataSelect_msg, "msg_PopDataSelect");
		_IDM.I.Set(PopDataSelect_NewData, "NewData");
		_IDM.I.Set(PopDataSelect_ExisData, "ExistingData");

		//Được sử dụng trong Select Facebook LoginPopUp
		_IDM.I.Set(PopFBLogIn_Title_sprite, "sp_NOTIFICATION");		
		_IDM.I.Set(PopFBLogIn_connect, "CONNECT");

		// Sử dụng trong pop up của event
		_IDM.I.Set(PopEvent_Bot_msg, "msg_Dont3days");

		//Sử dụng trong pop up go to gacha shop
		_IDM.I.Set(PopGoToGacha_Title_sprite, "sp_NOTIFICATION");		
		_IDM.I.Set(PopGoToGacha_msg, "msg_Gotodraw");
		_IDM.I.Set(PopGoToGacha_no, "NO");
		_IDM.I.Set(PopGoToGacha_yes, "YES");

		//Sử dụng trong pop up go to Coin Shop
		_IDM.I.Set(PopNoCoin_Title_sprite, "sp_NOTIFICATION");		
		_IDM.I.Set(PopNoCoin_msg, "msg_Buymorecoins");
		_IDM.I.Set(PopNoCoin_no, "NO");
		_IDM.I.Set(PopNoCoin_yes, "YES");

		//Sử dụng trong pop up go to Heart Shop
		_IDM.I.Set(PopNoHeart_Title_sprite, "sp_NOTIFICATION");		
		_IDM.I.Set(PopNoHeart_msg, "msg_Buymoreheart");
		_IDM.I.Set(PopNoHeart_no, "NO");
		_IDM.I.Set(PopNoHeart_yes, "YES");

		//Sử dụng trong pop up go to Jewel Shop
		_IDM.I.Set(PopNoJewel_Title_sprite, "sp_NOTIFICATION");		
		_IDM.I.Set(PopNoJewel_msg, "msg_Buymorejewel");
		_IDM.I.Set(PopNoJewel_no, "NO");
		_IDM.I.Set(PopNoJewel_yes, "YES");

		//Sử dụng trong pop up go to Get Congrat
		_IDM.I.Set(PopCongrat_Title_sprite, "sp_NOTIFICATION");		
		_IDM.I.Set(PopCongrat_ok, "OK");

		//Sử dụng trong pop up go to Get Character
		_IDM.I.Set(PopChar_Title_sprite, "sp_NOTIFICATION");		
		_IDM.I.Set(PopChar_ok, "OK");

		//Sử dụng trong pop up go to SocialPoint
		_IDM.I.Set(PopNoCocialP_Title_sprite, "sp_NOTIFICATION");		
		_IDM.I.Set(PopNoCocialP_msg, "msg_Gotogetsocial");
		_IDM.I.Set(PopNoCocialP_no, "NO");
		_IDM.I.Set(PopNoCocialP_yes, "YES");

		//Sử dụng trong pop up go to Reward Complete
		_IDM.I.Set(PopReward_Title_sprite, "sp_NOTIFICATION");		
		_IDM.I.Set(PopReward_ok, "OK");

		//Sử dụng trong pop up go to LoginEvent Help
		_IDM.I.Set(PopLoginEvent_Title_sprite, "sp_DAILYLOGINEVENT");		
		_IDM.I.Set(PopLoginEvent_ok, "OK");

		// Sử dụng trong select flag popupf	
		_IDM.I.Set(PopSelectFlag_Title_sprite, "sp_CREATENEWACCOUNT");		
		_IDM.I.Set(PopSelectFlag_Nickname, "Account_Nickname");
		_IDM.I.Set(PopSelectFlag_NicknameMsg, "Account_NicknameMsg");
		_IDM.I.Set(PopSelectFlag_countryMsg, "Account_countryMsg");	
		_IDM.I.Set(PopSelectFlag_ok, "OK");
	}

	// Active Popup에 BackEvent 부여하는 부분 처리
	public void Set_ActivePopup(System.Action BackCB)
	{
		// Passing null still marks a popup active; Play_BackButtonEvent then does nothing, so back
		// presses are ignored until a real handler is set.
		onActivePopup = true;
		callback_BackBTN = BackCB;
	}

	/// <summary>
	/// Drops the back handler whichever popup registered it, since no owner is recorded; close
	/// handlers call it before running their callbacks.
	/// </summary>
	public void Clear_ActivePopup()
	{
		onActivePopup = false;
		callback_BackBTN = null;
	}

	/// <summary>
	/// The handler is dropped and then runs once, so a popup it opens keeps its own handler. Popup
	/// handlers also call Clear_ActivePopup themselves.
	/// </summary>
	public void Play_BackButtonEvent()
	{
		// With no handler set this does nothing, and onActivePopup is left unchanged.
		if(callback_BackBTN != null)
		{
			Debug.LogError("BACK_EVENT_NOT_NULL");
			onActivePopup = false;
			System.Action backCB = callback_BackBTN;
			callback_BackBTN = null;
			backCB();
		}
	}

	// Select Popup
	[SerializeField] GameObject obj_SelectPopup;
	[SerializeField] UILabel label_SelectPopup;
	System.Action callback_YES;
	System.Action callback_NO;

	/// <summary>
	/// Back acts as No, because BTN_CB_SelectNo is registered, so pressing back hides the popup and
	/// runs NoCB. The text gets the NGUI colour tag [A85300] in front, and the label font is
	/// replaced by _IDM.I.getFont() on each show.
	/// </summary>
	public void Show_SelectPopup(string text, System.Action YesCB, System.Action NoCB)
	{
		text = "[A85300]" + text;
		callback_YES = YesCB;
		callback_NO = NoCB;
		Set_ActivePopup(BTN_CB_SelectNo);
		label_SelectPopup.text = text;
		label_SelectPopup.bitmapFont = _IDM.I.getFont();
		obj_SelectPopup.SetActive(true);
	}

	public void BTN_CB_SelectYes()
	{
		BgmManager.Instance.UI_Btn();
		obj_SelectPopup.SetActive(false);
		Clear_ActivePopup();

		// Cleared before this callback, so a popup that the callback opens keeps its back handler.
		if (callback_YES != null)
		{
			callback_YES();
		}
	}

	public void BTN_CB_SelectNo()
	{
		BgmManager.Instance.UI_Btn();
		obj_SelectPopup.SetActive(false);
		Clear_ActivePopup();

		if (callback_NO != null)
		{
			callback_NO();
		}
	}

	// Confirm Popup
	[SerializeField] GameObject obj_ConfirmPopup;
	[SerializeField] UILabel label_ConfirmPopup;
	System.Action callback_CONFIRM;
	System.Action callback_EXIT;

	/// <summary>
	/// An empty or omitted spriteKey sets the title back to sp_NOTIFICATION, so a custom title from
	/// an earlier call does not carry over. ConfirmCB shares callback_CONFIRM with the daily login,
	/// mission, character and item popups; a null ConfirmCB just closes the popup on OK.
	/// </summary>
	public void Show_ConfirmPopup(string text, System.Action ConfirmCB, string spriteKey = "")
	{
		if(!string.IsNullOrEmpty(spriteKey))
		{
			_IDM.I.Set(PopOK_Title_sprite,spriteKey);
		}
		else
		{
			_IDM.I.Set(PopOK_Title_sprite,"sp_NOTIFICATION");
		}

		text = "[A85300]" + text;
		callback_CONFIRM = ConfirmCB;
		// Back acts like OK and runs the same callback.
		Set_ActivePopup(BTN_CB_ConfirmOK);
		label_ConfirmPopup.text = text;
		label_ConfirmPopup.bitmapFont = _IDM.I.getFont();
		obj_ConfirmPopup.SetActive(true);
	}

	public void BTN_CB_ConfirmOK()
	{
		BgmManager.Instance.UI_Btn();
		obj_ConfirmPopup.SetActive(false);
		Clear_ActivePopup();

		if (callback_CONFIRM != null)
		{
			callback_CONFIRM();
		}
	}

	// DailyLogin Popup
	[SerializeField] GameObject obj_DailyLoginPopup;
	[SerializeField] UISprite[] sprite_DailyLogin;
	[SerializeField] UILabel[] label_DailyLoginQty;
	[SerializeField] UILabel[] label_DailyLogin;
	[SerializeField] GameObject[] obj_complete;

	/// <summary>
	/// completeStep counts days from 1 and must be at least 1, since completeStep-1 indexes
	/// obj_complete. The four arrays are indexed together and need at least as many entries as
	/// sprite_DailyLogin. The popup is not shown here: d55LoadingFogGo is switched on and
	/// ShopManager.onActiveBackButton off until Active_CurrComplete runs.
	/// </summary>
	public void Show_DailyLoginPopup(int completeStep, int maxDay, System.Action ExitCB)
	{
		callback_CONFIRM = ExitCB;
		ShopManager.Instance.d55LoadingFogGo.SetActive(true);
		ShopManager.Instance.onActiveBackButton = false;

		for(int i=0; i<sprite_DailyLogin.Length; i++)
		{
			sprite_DailyLogin[i].spriteName = Get_DailyItemSprite(i);
			sprite_DailyLogin[i].MakePixelPerfect();
			// A slot past the end of dailyLoginInfo gets an empty sprite name and the text +0.
			label_DailyLoginQty[i].text = "+" + Get_DailyItemQty(i);
			// Labels are 1-based, so slot 0 reads DAY 1.
			label_DailyLogin[i].text = "DAY " + (i+1).ToString();

			// Only earlier days are marked at once, and the current day is left for
			// Active_CurrComplete: with completeStep 3, slots 0 and 1 are marked here and slot 2
			// after the delay.
			if(i < completeStep-1)
			{
				obj_complete[i].SetActive(true);
			}
			else
			{
				obj_complete[i].SetActive(false);
			}
		}
		
		Set_ActivePopup(BTN_CB_DailyConfirm);
		StartCoroutine(Active_CurrComplete(completeStep-1));
	}

	/// <summary>
	/// Waits 1.08 seconds, plays UI_Yaho and marks the current day, then shows the popup and
	/// restores d55LoadingFogGo and onActiveBackButton, undoing what Show_DailyLoginPopup switched.
	/// </summary>
	IEnumerator Active_CurrComplete(int index)
	{
		yield return new WaitForSeconds(1.08f);
		BgmManager.Instance.UI_Yaho();
		obj_complete[index].SetActive(true);

		obj_DailyLoginPopup.SetActive(true);
		ShopManager.Instance.d55LoadingFogGo.SetActive(false);
		ShopManager.Instance.onActiveBackButton = true;
	}

	/// <summary>
	/// Picks an icon from the first positive field in the order coin, jewel, heart, point, and
	/// reads items only when all four are zero or less. An items code starting with i uses
	/// characters 1 and 2 as an index into gachaNameItemList, so i05x12 yields entry 5. A code
	/// starting with c and exactly four characters long is itself the sprite name. Any other code,
	/// an empty items value or a day past the list gives an empty string.
	/// </summary>
	string Get_DailyItemSprite(int day)
	{
		if(day < _GD.I.dailyLoginInfo.Count)
		{
			if(_GD.I.dailyLoginInfo[day].coin > 0)
			{
				return "Icon_Coin_Big";
			}
			else if(_GD.I.dailyLoginInfo[day].jewel > 0)
			{
				return "Icon_Gem_Big";
			}
			else if(_GD.I.dailyLoginInfo[day].heart > 0)
			{
				return "Icon_Heart_Big";
			}
			else if(_GD.I.dailyLoginInfo[day].point > 0)
			{
				return "p3_friend";
			}
			else
			{
				if(!string.IsNullOrEmpty(_GD.I.dailyLoginInfo[day].items))
				{
					string _item = _GD.I.dailyLoginInfo[day].items;				
					if(_item.Substring(0,1) == "i")
					{
						// An i code must be at least three characters long for this Substring.
						return (string)_GD.I.gachaNameItemList[int.Parse(_item.Substring(1,2))];
					}
					else if(_item.Substring(0,1) == "c" && _item.Length == 4)
					{
						return _item;
					}
					else
					{
						return string.Empty;
					}
				}
				else
				{
					return string.Empty;
				}
			}
		}
		else
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Uses the same priority as Get_DailyItemSprite, so the number belongs to the icon shown. For
	/// an i code everything from index 4 on is parsed, so i05x12 gives 12 and character 3 is
	/// skipped. Any other non-empty code counts as 1, including codes for which Get_DailyItemSprite
	/// returns an empty name.
	/// </summary>
	int Get_DailyItemQty(int day)
	{
		if(day < _GD.I.dailyLoginInfo.Count)
		{
			if(_GD.I.dailyLoginInfo[day].coin > 0)
			{
				return _GD.I.dailyLoginInfo[day].coin;
			}
			else if(_GD.I.dailyLoginInfo[day].jewel > 0)
			{
				return _GD.I.dailyLoginInfo[day].jewel;
			}
			else if(_GD.I.dailyLoginInfo[day].heart > 0)
			{
				return _GD.I.dailyLoginInfo[day].heart;
			}
			else if(_GD.I.dailyLoginInfo[day].point > 0)
			{
				return _GD.I.dailyLoginInfo[day].point;
			}
			else
			{
				// A day with no reward at all shows 0, as a day past the list does.
				string _item = _GD.I.dailyLoginInfo[day].items;				
				if(string.IsNullOrEmpty(_item))
				{
					return 0;
				}
				else if(_item.Substring(0,1) == "i")
				{
					return int.Parse(_item.Substring(4));
				}
				else
				{
					return 1;
				}
			}
		}
		else
		{
			return 0;
		}
	}

	/// <summary>
	/// Runs the ExitCB that Show_DailyLoginPopup stored in callback_CONFIRM; any confirm-style
	/// popup opened in between would have replaced it.
	/// </summary>
	public void BTN_CB_DailyConfirm()
	{
		BgmManager.Instance.UI_Btn();
		obj_DailyLoginPopup.SetActive(false);
		Clear_ActivePopup();

		if (callback_CONFIRM != null)
		{
			callback_CONFIRM();
		}
	}

	// Event Popup
	[SerializeField] GameObject obj_EventPopup;
	[SerializeField] UITexture texture_EventPopup;
	[SerializeField] GameObject obj_EventLinkButton;
	[SerializeField] UIToggle toggle_EventPopup;
	[SerializeField] UIPlayAnimation anim_exitEventPopup;
	string eventLinkUrl = string.Empty;
	System.Action<bool> callback_ExitCB;
	System.Action<string> callback_FailCB;
	/// <summary>
	/// Reset to false on each show and passed to the exit callback, so the caller learns the
	/// checkbox state.
	/// </summary>
	bool onCheckBox = false;

	/// <summary>
	/// Nothing is shown until the image loads: d55LoadingFogGo goes on,
	/// ShopManager.onActiveBackButton goes off and the back handler is null, so back does nothing.
	/// The link button is visible only when link is non-empty. On success PreloadImage activates
	/// the popup and the fog stays on until BTN_CB_EventEnterComplete; on failure PreloadFailEvent
	/// undoes these settings.
	/// </summary>
	public void Show_EventPopupAfterPreload(string url, string link, System.Action<bool> ExitCB, System.Action<string> FailCB)
	{
		ShopManager.Instance.d55LoadingFogGo.SetActive(true);
		ShopManager.Instance.onActiveBackButton = false;
		callback_ExitCB = ExitCB;
		callback_FailCB = FailCB;
		obj_EventLinkButton.SetActive(!string.IsNullOrEmpty(link));
		eventLinkUrl = link;
		onCheckBox = false;
		// Both the flag and the toggle widget are reset so they start equal; BTN_CB_EventCheckBox
		// flips only the flag, not the widget.
		toggle_EventPopup.value = onCheckBox;
		Set_ActivePopup(null);
		StartCoroutine(PreloadImage(url));
	}
	
	/// <summary>
	/// Validates the URL, swaps in the Korean image when needed, downloads it and either shows the
	/// popup or reports failure; each early exit goes through PreloadFailEvent.
	/// </summary>
	IEnumerator PreloadImage(string url)
	{
		if(string.IsNullOrEmpty(url))
		{
			PreloadFailEvent("Empty Url");
			yield break;
		}

		// The extension test uses the last three characters and is case-sensitive, so a name
		// ending in .JPG fails as Invalid Url.
		string extension = url.Substring(url.Length-3,3);
		if(extension != "jpg" && extension != "png")
		{
			PreloadFailEvent("Invalid Url");
			yield break;
		}

		// When the three characters seven from the end are _EN and the device language is Korean,
		// the suffix is swapped: banner_EN.png loses its last seven characters, _EN.png, and
		// becomes banner_KR.png.
		if(url.Substring(url.Length-7,3) == "_EN" && Application.systemLanguage.ToString() == "Korean")
		{
			url = url.Remove(url.Length-7) + "_KR." + extension;
		}

		// Yielding the WWW request resumes the coroutine once the download finishes or fails.
		WWW request = new WWW(url);

		yield return request;
		
		// A null error means the download worked; the texture is applied before the popup is
		// activated.
		if (request.error == null)
		{
			texture_EventPopup.mainTexture = request.texture;
			obj_EventPopup.SetActive(true);
		}
		else
		{
			PreloadFailEvent("Preload Fail\n" + request.error);
		}
		
		request.Dispose();
	}

	/// <summary>
	/// Reverses the setup of Show_EventPopupAfterPreload by turning the fog off, enabling back and
	/// clearing back state. FailCB then receives Empty Url, Invalid Url, or Preload Fail followed
	/// by the download error.
	/// </summary>
	void PreloadFailEvent(string error)
	{
		ShopManager.Instance.d55LoadingFogGo.SetActive(false);
		ShopManager.Instance.onActiveBackButton = true;
		Clear_ActivePopup();
		Debug.LogError("EVENT_FAIL");

		if(callback_FailCB != null)
		{
			callback_FailCB(error);
		}
	}

	/// <summary>
	/// Ends the preload state and only now installs a real back handler. While the popup is still
	/// active, back turns on d40ColGo and fires anim_exitEventPopup's click event.
	/// </summary>
	public void BTN_CB_EventEnterComplete()
	{
		ShopManager.Instance.d55LoadingFogGo.SetActive(false);
		ShopManager.Instance.onActiveBackButton = true;

		Set_ActivePopup(()=>
		                {
			               	if(obj_EventPopup.activeSelf)
			                {
								ShopManager.Instance.d40ColGo.SetActive(true);
								anim_exitEventPopup.OnClick_Event();
			                }
		                });
	}

	/// <summary>
	/// Only plays the sound and turns d40ColGo on; hiding, clearing and the exit callback happen in
	/// BTN_CB_EventExitComplete.
	/// </summary>
	public void BTN_CB_EventExit()
	{
		BgmManager.Instance.UI_Btn();
		ShopManager.Instance.d40ColGo.SetActive(true);
	}

	/// <summary>
	/// Drops the texture reference, clears back state and hides both the popup and d40ColGo before
	/// reporting onCheckBox to ExitCB.
	/// </summary>
	public void BTN_CB_EventExitComplete()
	{
		texture_EventPopup.mainTexture = null;
		Clear_ActivePopup();
		obj_EventPopup.SetActive(false);
		ShopManager.Instance.d40ColGo.SetActive(false);

		if(callback_ExitCB != null)
		{
			callback_ExitCB(onCheckBox);
		}
	}

	public void BTN_CB_EventCheckBox()
	{
		BgmManager.Instance.UI_Btn();
		onCheckBox = !onCheckBox;
	}

	/// <summary>
	/// Opens whatever link was last passed to Show_EventPopupAfterPreload; the button is hidden
	/// when that link was empty.
	/// </summary>
	public void BTN_CB_EventLink()
	{
		BgmManager.Instance.UI_Btn();
		Application.OpenURL(eventLinkUrl);
	}
	
	// Social Item Request Select Popup
	System.Action<int> callback_GiftPopupOK;
	/// <summary>
	/// Holds 0, 1 or 2 from the three item buttons; it is reset to 0 on every show, so a new popup
	/// starts on the first choice.
	/// </summary>
	int requestItemType = 0;
	[SerializeField] GameObject obj_GiftPopup;
	[SerializeField] UILabel label_GiftPopup;
	
	/// <summary>
	/// Back and the exit button close the popup without calling OkCB; only BTN_CB_GiftPopupOK
	/// reports the chosen type.
	/// </summary>
	public void Show_GoogleRequestPopup(string text, System.Action<int> OkCB)
	{
		requestItemType = 0;
		callback_GiftPopupOK = OkCB;
		Set_ActivePopup(BTN_CB_GiftPopupExit);
		label_GiftPopup.text = text;
		label_GiftPopup.bitmapFont = _IDM.I.getFont();
		obj_GiftPopup.SetActive(true);
	}
	
	public void BTN_CB_GiftClick01()
	{
		BgmManager.Instance.UI_Btn();
		requestItemType = 0;
	}
	
	public void BTN_CB_GiftClick02()
	{
		BgmManager.Instance.UI_Btn();
		requestItemType = 1;
	}
	
	public void BTN_CB_GiftClick03()
	{
		BgmManager.Instance.UI_Btn();
		requestItemType = 2;
	}
	
	public void BTN_CB_GiftPopupOK()
	{
		BgmManager.Instance.UI_Btn();
		obj_GiftPopup.SetActive(false);
		Clear_ActivePopup();
		
		if(callback_GiftPopupOK != null)
		{
			callback_GiftPopupOK(requestItemType);
		}
	}
	
	public void BTN_CB_GiftPopupExit()
	{
		BgmManager.Instance.UI_Btn();
		obj_GiftPopup.SetActive(false);
		Clear_ActivePopup();
	}

	// FB Mapping Popup
	[SerializeField] GameObject obj_facebookLogin;
	[SerializeField] UILabel label_facebookLogin;

	/// <summary>
	/// With show true the popup asks first, its text built from three _IDM.I.getString parts with
	/// the reward coin count between the second and third. With show false it skips the popup and
	/// starts the same mapping call as BTN_CB_Connect. The mapping flag is false here; only
	/// BTN_CB_SelectNewData passes true.
	/// </summary>
	public void Show_FBConnectPopup(bool show)
	{		
		if(show)
		{
			Set_ActivePopup(BTN_CB_ConnectExit);
			int fbRewCoin = (int)_GD.I.fbLoginRewardCoin;
			label_facebookLogin.text = _IDM.I.getString("msg_FBConnectPop1") + _IDM.I.getString("msg_FBConnectPop2") + fbRewCoin + _IDM.I.getString("msg_FBConnectPop3");
			label_facebookLogin.bitmapFont = _IDM.I.getFont();	
			obj_facebookLogin.SetActive(true);
		}
		else
		{
			ShopManager.Instance.d55LoadingFogGo.SetActive(true);
			PluginManager.Instance.HSPCore_Facebook_Custom_Mapping(HSPCore.HSPMappingType.FACEBOOK, false, new FB_Mapping_CB());
		}
	}

	/// <summary>
	/// The popup closes and the fog goes on before the request. FB_Mapping_CB turns the fog off on
	/// failure and loads the Login scene on full success.
	/// </summary>
	public void BTN_CB_Connect()
	{
		BgmManager.Instance.UI_Btn();

		obj_facebookLogin.SetActive(false);
		Clear_ActivePopup();
		ShopManager.Instance.d55LoadingFogGo.SetActive(true);		
		PluginManager.Instance.HSPCore_Facebook_Custom_Mapping(HSPCore.HSPMappingType.FACEBOOK, false, new FB_Mapping_CB());
	}

	public void BTN_CB_ConnectExit()
	{
		BgmManager.Instance.UI_Btn();
		obj_facebookLogin.SetActive(false);
		Clear_ActivePopup();
	}


	// FB Mapping CB 구현
	class FB_Mapping_CB : HSPCore.HSPReMappingAndMemberNoCB
	{	
		/// <summary>
		/// On success, asks GameMaster for the reward with arguments 3 and 6 and the
		/// fbLoginRewardCoin amount. When that succeeds it sends two events through PluginManager,
		/// records the Facebook login type, sets activeFacebookPopup and reloads Login; otherwise
		/// it shows the error code and turns the fog off. On mapping failure the fog goes off: code
		/// 1310829 opens the data-select popup, 4098 ends silently, and any other code shows an
		/// error with the code appended.
		/// </summary>
		public void OnIdpIDMap (HSPResult result, long prevMemberNo)
		{							
			if (result.IsSuccess())
			{ 	
				string CurrentNo 	= HSPCore.GetInstance().GetMemberNo().ToString();
				string Prev_No 	 	= prevMemberNo.ToString();		

				int FBReward = (int)_GD.I.fbLoginRewardCoin;
				GameMaster.Instance.RequestReward(3, 6, string.Empty, FBReward, 
				                                  delegate(TorretiaNetManager rewardResult){
					
						if(rewardResult.isSuccess)
						{							
							PluginManager.SendAdXEventOnce("FIRST_LOGIN_FB","1");
                                                                PluginManager.SendAdXEvent("LOGIN_FB","1");
							_LD.I.SetType_HspLType(HSPCore.HSPLoginType.FACEBOOK);
							_GD.I.activeFacebookPopup = true;
							// This path ends by loading the Login scene, so the fog is not
							// switched off here.
							Application.LoadLevel("Login");
						}
						else
						{
							PopupManager.Instance.Show_ConfirmPopup(_IDM.I.getString("msg_GSError") + rewardResult.resultCode.ToString(), null);
							ShopManager.Instance.d55LoadingFogGo.SetActive(false);
						}

				});
			}
			else 
			{							
				int code		= result.GetCode();			
				string detail	= result.GetDetail();					
				ShopManager.Instance.d55LoadingFogGo.SetActive(false);
				

				if (code == 1310829)
				{	
					PopupManager.Instance.Show_DataSelectPopup();
				}	
				else if(code != 4098)
				{
					PopupManager.Instance.Show_ConfirmPopup(_IDM.I.getString("msg_HSPMappingError") + code.ToString(), null);
				}
			}
			// The reward delegate never touches result, so it can still run after result is
			// disposed here.
			result.Dispose();			
		}
	}

	//FB DataSelect StepPopUp

	[SerializeField] GameObject obj_selectData;

	/// <summary>
	/// Reached from FB_Mapping_CB on code 1310829. Back and the exit button only hide it and start
	/// no request.
	/// </summary>
	void Show_DataSelectPopup()
	{
		ShopManager.Instance.d55LoadingFogGo.SetActive(false);
		
		Set_ActivePopup(BTN_CB_SelectDataExit);
		obj_selectData.SetActive(true);
	}

	/// <summary>
	/// Repeats the Facebook mapping with the flag set to true and a fresh FB_Mapping_CB, so the
	/// same success and failure routing applies again.
	/// </summary>
	public void BTN_CB_SelectNewData()
	{
		BgmManager.Instance.UI_Btn();

		obj_selectData.SetActive(false);
		Clear_ActivePopup();
		ShopManager.Instance.d55LoadingFogGo.SetActive(true);

		PluginManager.Instance.HSPCore_Facebook_Custom_Mapping(HSPCore.HSPMappingType.FACEBOOK, true, new FB_Mapping_CB());		
	}

	/// <summary>
	/// Withdraws the current HSPCore account; ExistingData_CB then asks GameMaster to leave and
	/// returns to the Login scene.
	/// </summary>
	public void BTN_CB_SelectExistingData()
	{
		BgmManager.Instance.UI_Btn();

		obj_selectData.SetActive(false);
		Clear_ActivePopup();
		ShopManager.Instance.d55LoadingFogGo.SetActive(true);

		HSPCore.GetInstance().WithdrawAccount(new ExistingData_CB());
	}
		
	public void BTN_CB_SelectDataExit()
	{
		BgmManager.Instance.UI_Btn();

		obj_selectData.SetActive(false);
		Clear_ActivePopup();
	}

	// Sudden GoHeartShop
	[SerializeField] GameObject obj_NoHeart;

	/// <summary>
	/// Shares callback_YES and callback_NO with the select, coin, gacha, jewel and social popups;
	/// back acts as No.
	/// </summary>
	public void Show_HeartShopPopup(System.Action YesCB, System.Action NoCB)
	{
		callback_YES = YesCB;
		callback_NO = NoCB;

		Set_ActivePopup(BTN_CB_GoHeartShopNo);
		obj_NoHeart.SetActive(true);
	}

	public void BTN_CB_GoHeartShopYes()
	{
		BgmManager.Instance.UI_Btn();

		// The heart panel is refreshed before the popup hides and before YesCB runs.
		PanelController_HeartShop.Instance.Refresh_HeartPanel();
		obj_NoHeart.SetActive(false);
		Clear_ActivePopup();

		if (callback_YES != null)
		{
			callback_YES();
		}
	}

	public void BTN_CB_GoHeartShopNo()
	{
		BgmManager.Instance.UI_Btn();
		obj_NoHeart.SetActive(false);
		Clear_ActivePopup();

		if (callback_NO != null)
		{
			callback_NO();
		}
	}
	
	// Not Enough Sudden GoCoinShop
	[SerializeField] GameObject obj_NoCoin;

	/// <summary>
	/// Opens the coin popup with no callbacks, so Yes only refreshes the coin panel and No only
	/// closes it.
	/// </summary>
	public void Show_CoinShopPopup_Default()
	{
		Show_CoinShopPopup(null, null);
	}

	public void Show_CoinShopPopup(System.Action YesCB, System.Action NoCB)
	{
		callback_YES = YesCB;
		callback_NO = NoCB;

		Set_ActivePopup(BTN_CB_GoCoinShopNo);
		obj_NoCoin.SetActive(true);
	}

	public void BTN_CB_GoCoinShopYes()
	{
		BgmManager.Instance.UI_Btn();

		PanelController_CoinShop.Instance.Refresh_CoinPanel();
		obj_NoCoin.SetActive(false);
		Clear_ActivePopup();

		if (callback_YES != null)
		{
			callback_YES();
		}
	}

	public void BTN_CB_GoCoinShopNo()
	{
		BgmManager.Instance.UI_Btn();
		obj_NoCoin.SetActive(false);
		Clear_ActivePopup();

		if (callback_NO != null)
		{
			callback_NO();
		}
	}
	
	//Not Enough Sudden GoGachaShop
	[SerializeField] GameObject obj_GoToGacha;
	
	public void Show_GoGachaPopup(System.Action YesCB, System.Action NoCB)
	{
		callback_YES = YesCB;
		callback_NO = NoCB;
		
		Set_ActivePopup(BTN_CB_GoGachaShopNo);
		obj_GoToGacha.SetActive(true);
	}
	
	public void BTN_CB_GoGachaShopYes()
	{
		BgmManager.Instance.UI_Btn();
		
		PanelController_Gacha.Instance.Start_gachaPanelFromPopup();
		obj_GoToGacha.SetActive(false);
		Clear_ActivePopup();
		
		if (callback_YES != null)
		{
			callback_YES();
		}
	}
	
	public void BTN_CB_GoGachaShopNo()
	{
		BgmManager.Instance.UI_Btn();
		obj_GoToGacha.SetActive(false);
		Clear_ActivePopup();
		
		if (callback_NO != null)
		{
			callback_NO();
		}
	}
	
	// Not Enough Sudden GoJewelShop
	[SerializeField] GameObject obj_NoJewel;
	
	public void Show_GoJewelPopup(System.Action YesCB, System.Action NoCB)
	{
		callback_YES = YesCB;
		callback_NO = NoCB;
		
		Set_ActivePopup(BTN_CB_GoJewelShopNo);
		obj_NoJewel.SetActive(true);
	}
	
	public void BTN_CB_GoJewelShopYes()
	{
		BgmManager.Instance.UI_Btn();
		
		PanelController_JewelShop.Instance.Refresh_JewelPanel();
		obj_NoJewel.SetActive(false);
		Clear_ActivePopup();
		
		if (callback_YES != null)
		{
			callback_YES();
		}
	}
	
	public void BTN_CB_GoJewelShopNo()
	{
		BgmManager.Instance.UI_Btn();
		obj_NoJewel.SetActive(false);
		Clear_ActivePopup();
		
		if (callback_NO != null)
		{
			callback_NO();
		}
	}
	

	// Cleared Mission Congrat
	[SerializeField] GameObject obj_MissionCongrat;
	[SerializeField] UILabel label_MissionCongrat;
	
	/// <summary>
	/// The text is used as given, without the colour prefix that Show_ConfirmPopup adds. OkCB goes
	/// into callback_CONFIRM, which back also runs.
	/// </summary>
	public void Show_MissionCongrat(string text, System.Action OkCB)
	{
		callback_CONFIRM = OkCB;
		Set_ActivePopup(BTN_CB_CongratOk);
		label_MissionCongrat.text = text;
		label_MissionCongrat.bitmapFont = _IDM.I.getFont();
		obj_MissionCongrat.SetActive(true);
	}
	
	public void BTN_CB_CongratOk()
	{
		BgmManager.Instance.UI_Btn();
		obj_MissionCongrat.SetActive(false);
		Clear_ActivePopup();
		
		if(callback_CONFIRM != null)
		{
			callback_CONFIRM();
		}
	}

	// GetCharacter PopUp
	[SerializeField] GameObject obj_GetCharacterPopup;
	[SerializeField] UISprite sprite_GetCharacterPopup;
	[SerializeField] UILabel label_GetCharacterPopup;
	
	/// <summary>
	/// MakePixelPerfect resizes the widget to the sprite just assigned, so it has to come after the
	/// spriteName change.
	/// </summary>
	public void Show_GetCharacterPopup(string spriteName, string text, System.Action OkCB)
	{
		callback_CONFIRM = OkCB;
		Set_ActivePopup(BTN_CB_GetCharacterPopup);
		sprite_GetCharacterPopup.spriteName = spriteName;
		sprite_GetCharacterPopup.MakePixelPerfect();
		label_GetCharacterPopup.text = text;
		label_GetCharacterPopup.bitmapFont = _IDM.I.getFont();
		obj_GetCharacterPopup.SetActive(true);
	}
	
	public void BTN_CB_GetCharacterPopup()
	{
		BgmManager.Instance.UI_Btn();
		obj_GetCharacterPopup.SetActive(false);
		Clear_ActivePopup();
		
		if(callback_CONFIRM != null)
		{
			callback_CONFIRM();
		}
	}

	//No SocialPoint PopUp
	[SerializeField] GameObject obj_NoSocialPoint;

	/// <summary>
	/// Shows the generic confirm popup with the msg_Gotogetsocial text instead of
	/// obj_NoSocialPoint, so it offers only OK and does not open the invite panel.
	/// </summary>
	public void Show_NoSocialPopup_Default()
	{
		Show_ConfirmPopup(_IDM.I.getString("msg_Gotogetsocial"),null);
	}

	public void Show_NoSocialPopup(System.Action YesCB, System.Action NoCB)
	{
		callback_YES = YesCB;
		callback_NO = NoCB;
		
		Set_ActivePopup(BTN_CB_NoSocialNo);
		obj_NoSocialPoint.SetActive(true);
	}
	
	public void BTN_CB_NoSocialYes()
	{
		BgmManager.Instance.UI_Btn();
		
		obj_NoSocialPoint.SetActive(false);
		Clear_ActivePopup();
		PanelController_Invite.Instance.Start_InvitePanelFromPopup();

		if (callback_YES != null)
		{
			callback_YES();
		}
	}
	
	public void BTN_CB_NoSocialNo()
	{
		BgmManager.Instance.UI_Btn();
		obj_NoSocialPoint.SetActive(false);
		Clear_ActivePopup();
		
		if (callback_NO != null)
		{
			callback_NO();
		}
	}

	// GetItem CPopUp
	[SerializeField] GameObject obj_GetItemPopup;
	[SerializeField] UISprite sprite_GetItemPopup;
	[SerializeField] UILabel label_GetItemPopup;
	
	/// <summary>
	/// Follows the same steps as Show_GetCharacterPopup on its own objects, and OkCB also goes into
	/// callback_CONFIRM.
	/// </summary>
	public void Show_GetItemPopup(string spriteName, string text, System.Action OkCB)
	{
		callback_CONFIRM = OkCB;
		Set_ActivePopup(BTN_CB_GetItemOk);
		sprite_GetItemPopup.spriteName = spriteName;
		sprite_GetItemPopup.MakePixelPerfect();
		label_GetItemPopup.text = text;
		label_GetItemPopup.bitmapFont = _IDM.I.getFont();
		obj_GetItemPopup.SetActive(true);
	}
	
	public void BTN_CB_GetItemOk()
	{
		BgmManager.Instance.UI_Btn();
		obj_GetItemPopup.SetActive(false);
		Clear_ActivePopup();

		if (callback_CONFIRM != null)
		{
			callback_CONFIRM();
		}
	}


	// Change MyCharacter Popup
	[SerializeField] GameObject obj_changeMyCharPopup;
	[SerializeField] Color color_lockChar;
	[SerializeField] Color color_openChar;
	[SerializeField] GameObject[] obj_characterLock;
	[SerializeField] UISprite[] sprite_character;
	[SerializeField] UILabel label_selectBtn;
	[SerializeField] UISprite sprite_characterTitle;
	[SerializeField] UISprite sprite_selectTitle;

	System.Action<string> callback_myCharOK;
	/// <summary>
	/// Holds the chosen code. It returns to c000 only on exit, so after a Select the next opening
	/// starts with the last choice.
	/// </summary>
	string currSelect = "c000";
	
	/// <summary>
	/// On a Korean device the two title sprites swap keys, so the two words appear in the opposite
	/// order. Lock state is rebuilt from _UD.I.myCharLv on every show.
	/// </summary>
	public void Show_MyCharacterPopup(System.Action<string> SelectCB, System.Action ExitCB)
	{
		callback_myCharOK = SelectCB;
		callback_EXIT = ExitCB;


		if(Application.systemLanguage.ToString() == "Korean")
		{
			_IDM.I.Set(sprite_characterTitle, "sp_SELECT");
			_IDM.I.Set(sprite_selectTitle, "sp_CHARACTER");
		}
		else
		{
			_IDM.I.Set(sprite_characterTitle, "sp_CHARACTER");
			_IDM.I.Set(sprite_selectTitle, "sp_SELECT");
		}

		_IDM.I.Set(label_selectBtn, "SELECT");

		Set_ActivePopup(BTN_CB_MyCharacterPopupExit);
		// Slot i is checked by the name c followed by i+5 as two digits, so slot 0 uses c05 and
		// slot 1 uses c06. That name goes to Find_IndexBySpriteName, and a level above 0 at the
		// returned index unlocks the slot. obj_characterLock and sprite_character are indexed
		// together.
		for(int i=0; i<obj_characterLock.Length; i++)
		{
			int charIndex = _GD.I.Find_IndexBySpriteName("c" + (i+5).ToString("00"));
			bool isLock = (int)_UD.I.myCharLv[charIndex] > 0 ? false : true;
			obj_characterLock[i].SetActive(isLock);
			sprite_character[i].color = isLock ? color_lockChar : color_openChar;
		}
		obj_changeMyCharPopup.SetActive(true);
	}
	
	/// <summary>
	/// Passes currSelect on unchanged; unlike exit, it does not reset the choice.
	/// </summary>
	public void BTN_CB_MyCharacterPopupSelect()
	{
		BgmManager.Instance.UI_Btn();
		obj_changeMyCharPopup.SetActive(false);
		Clear_ActivePopup();
		
		if(callback_myCharOK != null)
		{
			callback_myCharOK(currSelect);
		}
	}
	
	/// <summary>
	/// Resets the choice to c000 before ExitCB runs.
	/// </summary>
	public void BTN_CB_MyCharacterPopupExit()
	{
		BgmManager.Instance.UI_Btn();
		obj_changeMyCharPopup.SetActive(false);
		Clear_ActivePopup();
		currSelect = "c000";

		if(callback_EXIT != null)
		{
			callback_EXIT();
		}
	}

	/// <summary>
	/// Each BTN_CB_MyCharacterNN button maps to a code in steps of ten: 01 is c000, 02 is c010, and
	/// so on up to 22, which is c210.
	/// </summary>
	void ChangeSelect(string select)
	{
		BgmManager.Instance.UI_Btn();
		currSelect = select;
	}

	public void BTN_CB_MyCharacter01()
	{
		ChangeSelect("c000");
	}

	public void BTN_CB_MyCharacter02()
	{
		ChangeSelect("c010");
	}

	public void BTN_CB_MyCharacter03()
	{
		ChangeSelect("c020");
	}

	public void BTN_CB_MyCharacter04()
	{
		ChangeSelect("c030");
	}

	public void BTN_CB_MyCharacter05()
	{
		ChangeSelect("c040");
	}

	public void BTN_CB_MyCharacter06()
	{
		ChangeSelect("c050");
	}

	public void BTN_CB_MyCharacter07()
	{
		ChangeSelect("c060");
	}

	public void BTN_CB_MyCharacter08()
	{
		ChangeSelect("c070");
	}

	public void BTN_CB_MyCharacter09()
	{
		ChangeSelect("c080");
	}

	public void BTN_CB_MyCharacter10()
	{
		ChangeSelect("c090");
	}

	public void BTN_CB_MyCharacter11()
	{
		ChangeSelect("c100");
	}
	
	public void BTN_CB_MyCharacter12()
	{
		ChangeSelect("c110");
	}

	public void BTN_CB_MyCharacter13()
	{
		ChangeSelect("c120");
	}
	
	public void BTN_CB_MyCharacter14()
	{
		ChangeSelect("c130");
	}

	public void BTN_CB_MyCharacter15()
	{
		ChangeSelect("c140");
	}
	
	public void BTN_CB_MyCharacter16()
	{
		ChangeSelect("c150");
	}

	public void BTN_CB_MyCharacter17()
	{
		ChangeSelect("c160");
	}
	
	public void BTN_CB_MyCharacter18()
	{
		ChangeSelect("c170");
	}

	public void BTN_CB_MyCharacter19()
	{
		ChangeSelect("c180");
	}
	
	public void BTN_CB_MyCharacter20()
	{
		ChangeSelect("c190");
	}

	public void BTN_CB_MyCharacter21()
	{
		ChangeSelect("c200");
	}
	
	public void BTN_CB_MyCharacter22()
	{
		ChangeSelect("c210");
	}

	//AccountSelect Popup
	[SerializeField] GameObject obj_AccountPopup;
	[SerializeField] UIInput input_NicknameInput;
	
	System.Action callback_AccountConfirmCB;
	bool isSelectNation = false;
	string currNation = string.Empty;

	/// <summary>
	/// Clears the nation choice but not the nickname input, and sets no back handler, so back does
	/// not close this popup.
	/// </summary>
	public void Show_SetAccountPopup(System.Action ConfirmCB)
	{
		callback_AccountConfirmCB = ConfirmCB;		
		isSelectNation = false;
		currNation = string.Empty;	
		obj_AccountPopup.SetActive(true);
	}

	/// <summary>
	/// The checks run in order, and the first one to fail shows its message and returns: nation
	/// chosen, nickname non-empty, only allowed characters, then no leading space. Only after all
	/// pass does it send the flag and then the nickname. The nickname request is nested, so it
	/// starts only after the flag request succeeds.
	/// </summary>
	public void BTN_CB_AccountConfirm()
	{
		BgmManager.Instance.UI_Btn();

		if(!isSelectNation)
		{
			Show_ConfirmPopup(_IDM.I.getString("NEED_SELECT_NATION_POPUP"), null);
			return;
		}

		string nickname = input_NicknameInput.value;

		// This length check has to come before CheckOnlySpace, which reads index 0.
		if(nickname.Length <= 0)
		{
			Show_ConfirmPopup(_IDM.I.getString("NEED_INPUT_NICKNAME"), null);
			return;
		}

		if(!CheckValidString(nickname))
		{
			Show_ConfirmPopup(_IDM.I.getString("WRONG_NICKNAME"), null);
			return;
		}

		if(CheckOnlySpace(nickname))
		{
			Show_ConfirmPopup(_IDM.I.getString("ONLY_SPACE_OR_FIRST_SPACE"), null);
			return;
		}

		// The fog stays on across both requests and is turned off in each branch that ends the
		// flow.
		ShopManager.Instance.d55LoadingFogGo.SetActive(true);
		GameMaster.Instance.RequestChangeFlag(currNation, delegate(TorretiaNetManager netA) {
			if(netA.isSuccess)
			{
				GameMaster.Instance.RequestChangeNickName(nickname, delegate(TorretiaNetManager netB) {
					ShopManager.Instance.d55LoadingFogGo.SetActive(false);

					if(netB.isSuccess)
					{
						// Local values change only after both requests succeed, and each value is
						// written to both the _UD.I field and the localUserData field.
						_UD.I.myFlag = _UD.I.localUserData.gs_flag = currNation;
						_UD.I.myNickName = _UD.I.localUserData.gs_nickName = nickname;
						CompleteAccountSetting();
					}
					else
					{
						// A failure of either request shows the error code, and confirming it
						// quits the application; the message replaces callback_CONFIRM.
						string msg = _IDM.I.getString("msg_GSError") + netB.resultCode.ToString();
						Show_ConfirmPopup(msg, delegate {
							Application.Quit();
						});
					}
				});
			}
			else
			{
				ShopManager.Instance.d55LoadingFogGo.SetActive(false);
				string msg = _IDM.I.getString("msg_GSError") + netA.resultCode.ToString();
				Show_ConfirmPopup(msg, delegate {
					Application.Quit();
				});
			}
		});
	}

	/// <summary>
	/// The account popup stays open under the success message and closes only after OK. OK first
	/// reports a score of 0 through PluginManager, then runs the stored callback once and nulls it,
	/// so a repeat press cannot run it twice.
	/// </summary>
	void CompleteAccountSetting()
	{
		string msg = _IDM.I.getString("SUCCESS_ACCOUNT_SETTING");

		Show_ConfirmPopup(msg, delegate {
			PluginManager.Instance.HSPRanking_ReportScore_Auto(0);	

			if(callback_AccountConfirmCB != null)
			{
				callback_AccountConfirmCB();
				callback_AccountConfirmCB = null;
			}
			
			obj_AccountPopup.SetActive(false);		
		});
	}

	/// <summary>
	/// Accepts only space (32), digits 48–57, ASCII A–Z and a–z, and the precomposed Hangul
	/// syllable range 44032–55203 (U+AC00 to U+D7A3). Kim 7 passes, while kim_7 fails on the
	/// underscore (95); an empty string passes because the loop never runs.
	/// </summary>
	bool CheckValidString(string nValue)
	{
		foreach (char a in nValue.ToCharArray()) 
		{ 
			bool spacebar 	= a == 32;
			bool number 	= 48 <= a && a <= 57;
			bool isLowerCase 		= 97 <= a && a <= 122;
			bool isUpperCase 		= 65 <= a && a <= 90;
			bool isHangul 	= 44032 <= a && a <= 55203;

			if(!spacebar && !number && !isLowerCase && !isUpperCase && !isHangul)
			{
				return false;
			}
		}
		
		return true;
	}

	/// <summary>
	/// Needs a non-empty string. Because index 0 is tested first, the result is whether the first
	/// character is a space: a leading space or all spaces give true, and a string like "a " gives
	/// false as the loop returns at i = 0.
	/// </summary>
	bool CheckOnlySpace(string nValue)
	{
		char[] array = nValue.ToCharArray();
		
		if(array[0] == ' ')
		{
			return true;
		}
		
		for(int i=0; i<array.Length; i++)
		{
			if(array[i] != ' ')
			{
				return false;
			}
		}
		
		return true;
	}
	
	public void BTN_CB_NationWW()	{	ChangeNation("WW");	}
	public void BTN_CB_NationBR()	{	ChangeNation("BR");	}
	public void BTN_CB_NationCA()	{	ChangeNation("CA");	}
	public void BTN_CB_NationCN()	{	ChangeNation("CN");	}
	public void BTN_CB_NationFR()	{	ChangeNation("FR");	}
	public void BTN_CB_NationDE()	{	ChangeNation("DE");	}
	public void BTN_CB_NationHK()	{	ChangeNation("HK");	}
	public void BTN_CB_NationID()	{	ChangeNation("ID");	}
	public void BTN_CB_NationIE()	{	ChangeNation("IE");	}
	public void BTN_CB_NationIT()	{	ChangeNation("IT");	}
	public void BTN_CB_NationJP()	{	ChangeNation("JP");	}
	public void BTN_CB_NationKR()	{	ChangeNation("KR");	}
	public void BTN_CB_NationMY()	{	ChangeNation("MY");	}
	public void BTN_CB_NationMX()	{	ChangeNation("MX");	}
	public void BTN_CB_NationNZ()	{	ChangeNation("NZ");	}
	public void BTN_CB_NationPH()	{	ChangeNation("PH");	}
	public void BTN_CB_NationRU()	{	ChangeNation("RU");	}
	public void BTN_CB_NationSA()	{	ChangeNation("SA");	}
	public void BTN_CB_NationSG()	{	ChangeNation("SG");	}
	public void BTN_CB_NationES()	{	ChangeNation("ES");	}
	public void BTN_CB_NationTW()	{	ChangeNation("TW");	}
	public void BTN_CB_NationTH()	{	ChangeNation("TH");	}
	public void BTN_CB_NationTR()	{	ChangeNation("TR");	}
	public void BTN_CB_NationAE()	{	ChangeNation("AE");	}
	public void BTN_CB_NationGB()	{	ChangeNation("GB");	}
	public void BTN_CB_NationUS()	{	ChangeNation("US");	}
	public void BTN_CB_NationVN()	{	ChangeNation("VN");	}
	public void BTN_CB_NationAR()	{	ChangeNation("AR");	}
	public void BTN_CB_NationAU()	{	ChangeNation("AU");	}
	
	/// <summary>
	/// Any nation button sets isSelectNation, which BTN_CB_AccountConfirm requires. The last button
	/// pressed wins, and its two-letter code is what RequestChangeFlag sends.
	/// </summary>
	void ChangeNation(string nation)
	{
		BgmManager.Instance.UI_Btn();

		if(!isSelectNation)
		{
			isSelectNation = true;
		}

		currNation = nation;
	}


	// CheckData CB 구현 
	class ExistingData_CB : HSPCore.HSPWithdrawAccountCB
	{
		/// <summary>
		/// Every outcome ends the same way: it removes the PlayerPrefs entry keyed by hsp_userSNO,
		/// records the Facebook login type and loads the Login scene. The two failure paths first
		/// show an error and wait for OK. result.GetCode is read before Dispose runs, and the later
		/// delegates do not use result.
		/// </summary>
		public void OnAccountWithdraw(HSPResult result)
		{
			if(result.IsSuccess())
			{
				GameMaster.Instance.RequestLeave(delegate(TorretiaNetManager leave){
					if(leave.isSuccess)
					{
						PlayerPrefs.DeleteKey(_UD.I.localUserData.hsp_userSNO.ToString());
						_LD.I.SetType_HspLType(HSPCore.HSPLoginType.FACEBOOK);
						Application.LoadLevel("Login");
					}
					else
					{
						string msg = _IDM.I.getString("msg_GSError") + leave.resultCode.ToString();
						PopupManager.Instance.Show_ConfirmPopup(msg, delegate {
							PlayerPrefs.DeleteKey(_UD.I.localUserData.hsp_userSNO.ToString());
							_LD.I.SetType_HspLType(HSPCore.HSPLoginType.FACEBOOK);
							Application.LoadLevel("Login");
						});
					}
				});
			}
			else
			{
				string msg = _IDM.I.getString("msg_HSPDrawError") + result.GetCode().ToString();
				PopupManager.Instance.Show_ConfirmPopup(msg, delegate {
					PlayerPrefs.DeleteKey(_UD.I.localUserData.hsp_userSNO.ToString());
					_LD.I.SetType_HspLType(HSPCore.HSPLoginType.FACEBOOK);
					Application.LoadLevel("Login");
				});
			}

			result.Dispose();
		}
	}
}
