/*
 * Holds the game's shared configuration and session state in one object: balance tables, localized
 * text, purchase and reward settings, result values from a run, and a clock derived from server
 * time. Constructing it calls _IDM.I.DataLoad. After that, InitGameData reads every setting back
 * through _IDM.I getters. Each balance entry has a tag and a payload separated by '|', and lists
 * inside the payload are separated by ','. CreateValue must run after InitGameData, because it
 * sizes per-character arrays here and on _UD.I from CHAR_COUNT and the item arrays. SetServerTs
 * anchors the clock, and GetCurrTs and the date helpers count forward from that anchor using
 * Unity's realtimeSinceStartup.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
public class _GameData
{
	public bool isFirstLogin = true;
	public bool onHSPLogin = false;
    public bool onFacebookLogin = false;
    public bool onGPGSLogin = false;
	
	/// <summary>
	/// Six colors whose channels are written as 0 to 255 values and divided by 255 to fit Unity's 0
	/// to 1 range, e.g. 254/255f gives about 0.996; index 0 is plain white, marked NONE.
	/// </summary>
	public Color[] charColor = new Color[6]{
	    new Color(255/255f, 255/255f, 255/255f,1.0f),//NONE
	    new Color(254/255f, 102/255f, 181/255f,1.0f),
	    new Color(084/255f, 255/255f, 3/255f,1.0f),
	    new Color(182/255f, 084/255f, 255/255f,1.0f),
	    new Color(43/255f, 170/255f, 255/255f,1.0f),
	    new Color(255/255f, 210/255f, 1/255f,1.0f),
	    };
	//char데이터 크기 선언.
	
	public List<Char_Info> C_Info = new List<Char_Info>();
	public bool activeFacebookPopup = false;
	
	/// <summary>
	/// Loaded from balance data in InitGameData and stays 0 until then.
	/// </summary>
	public int CHAR_MAX_LEVEL;
	/// <summary>
	/// Number of characters. It sets the size of C_Info, the bound of every per-character loop in
	/// InitGameData and the sizes of the arrays built by CreateValue, so it must be loaded before
	/// any of those run.
	/// </summary>
	public int CHAR_COUNT;
	/// <summary>
	/// Five slots holding 0 to 4 by default; run_startingCostume below uses the same layout.
	/// </summary>
	public int[] run_startingMember = new int[5]{0,1,2,3,4};
	public int[] run_startingCostume = new int[5]{0,1,2,3,4};
	/// <summary>
	/// Starts with 8 slots, but CreateValue replaces it with one slot per gachaNameItemList entry,
	/// which is 10 here.
	/// </summary>
	public int[] equipItem = new int[8]; // 끼고 있는 아이템
	public int run_modeSpeed = 1;
	
	//RESULT
	public bool result_fromMainGame;//mainGame에서 넘어왔는지 상태체크
	public bool result_isReverse = false;
	public bool result_isBestScore = false;
	public bool result_isLevelUp = false;
	public bool result_isSaveGetReward = false;
	public bool ingamePauseMainmenu = false;
	public bool ingamePlayEnd = false;
	public bool result_readyButton = false;
	
	//VALUE
	public ObscuredInt result_costumeExp = 0;
	public ObscuredInt result_costumeCoin = 0;
	public ObscuredInt result_costumeScore = 0;
	public ObscuredInt result_levelScore = 0;
	public ObscuredInt result_gameExp = 0;
	public ObscuredInt result_gameCoin = 0;
	public ObscuredInt result_gameScore = 0;
	public ObscuredInt result_gameDistance = 0;
	public ObscuredInt result_gameMaxCombo = 0;
	public string result_SaveRewardSprite = string.Empty;
	/// <summary>
	/// These four defaults are overwritten from balance data near the end of InitGameData.
	/// </summary>
	public ObscuredInt ACTIVE_ITEM_MOREPLAY = 99;
	public ObscuredInt FREE_ITEM_MOREPLAY = 20;
	public ObscuredInt ACTIVE_ITEM_GOGORUN = 20;
	public ObscuredInt FREE_ITEM_GOGORUN = 20;
	
	//INVITE
	public ObscuredInt inviteRewardCoin;
	public ObscuredInt inviteRewardSocialPoint;
	
	public ObscuredInt gachaRenewalJewel;
	public ObscuredInt gachaDrawCoin;
	public ObscuredInt gachaDrawSocial;
	public ObscuredInt fbLoginRewardCoin;
	
	public ObscuredInt EXP_DEFAULT;
	public ObscuredInt EXP_TUTORIAL;
	public ObscuredInt EXP_BONUS_SCOREUNIT;
	public ObscuredInt EXP_BONUS_LIMIT;
	public ObscuredInt LV_BONUS_COIN;
	public ObscuredInt LV_BONUS_JEWEL;
	
	public ObscuredInt MISSION_LIMIT_COUNT;
	public ObscuredInt MISSION_REWARD_COIN;
	public ObscuredInt MISSION_TYPE_COUNT;
	/// <summary>
	/// Seven mission rows of up to three values each, filled from keys mission_Value_0 to
	/// mission_Value_6. A row that lists more than three values throws IndexOutOfRangeException.
	/// </summary>
	public ObscuredInt[,] mission_Value = new ObscuredInt[7,3]; //행 7 / 열 3 
	public ObscuredString[] mission_Ment = new ObscuredString[7];
	public ObscuredString mission_defaultValue;
	public ObscuredString mission_EndMent;
	public ObscuredString mission_rewardMent;
	
	public ObscuredInt GIFTING_HEART_COUNT = 0;
	public ObscuredInt GIFTING_JEWEL_COUNT = 0;
	public ObscuredInt GIFTING_COIN_COUNT = 0;
	
	public int sendHeartCoolTimeTs;
	public int requestHeartCoolTimeTs;
	/// <summary>
	/// 86400 = 24 × 60 × 60, in the same whole-second unit that GetCurrTs returns.
	/// </summary>
	public int TIME_H24 = 86400; // 하루(초)
	
	//ETC
	public ObscuredInt passGogoPrice;
	public ObscuredInt morePlayPrice;
	public ObscuredInt coinUnit;
	public string myCharDefault;
	public int freeLimitLv;
	public int skillTouchGuideFreeLv;
	//TS
	public int serverTs;
	/// <summary>
	/// Whole seconds of realtimeSinceStartup captured in the same SetServerTs call, so serverTs and
	/// this value form one anchor pair.
	/// </summary>
	public int tsSinceStartup;

	// 1~5 중 높은 확률로 보여주기
	public int[,] discountChar;
	public int[] discountItem;
	public int[] discountDraw;
	public int[] discountSet;
	public int Event_GoldenTimeBonus;

	// #BackgroundApp
	public Action<string, int, Action> GS_ErrorCB;
	public int backgroundTimeTick;
	/// <summary>
	/// Starts at 300; this class stores it next to backgroundTimeTick but never reads it itself.
	/// </summary>
	public int backgroundTimeLimit = 300;
	public float networkTimer;
	/// <summary>
	/// Both timer defaults, 4 and 8, are replaced with 2 and 4 in InitGameData.
	/// </summary>
	public float networkTimerWait = 4;
	public float networkTimerLimit = 8;

	// #HSPQueue
	// #ItemDelivery
	public bool getDeliveryInfoFromHsp = true;
	public ObscuredString deliveryStr = "deliver";
	public long itemDeliveryTransactionId;
	public List<long> itemDeliveryList = new List<long>();

	//최초 접속시 보여줄 공지사항 보기
	public List<NoticeInfo> dailyLoginMailInfo = new List<NoticeInfo>(); //유저가 보고잇는 우편
	public List<InviteEventInfo> dailyLoginInfo = new List<InviteEventInfo>(); //유저에게 해당하는 우편
	
	public List<NoticeInfo> loginEventMailInfo = new List<NoticeInfo>();
	
	public List<NoticeInfo> inviteEventMailInfo = new List<NoticeInfo>(); //초대 목록
	public List<InviteEventInfo> inviteEventInfo = new List<InviteEventInfo>();
	
	public List<NoticeInfo> recommendEventMailInfo = new List<NoticeInfo>();
	
	public List<EventBanner_Info> EventSlotInfo = new List<EventBanner_Info>();
	
	public List<MailInfo> mailList = new List<MailInfo>();

	// #Background
	public bool inBackgroundApp = false;

	//INGAME TUTORIAL
	public bool ingameTutoFromOption = false;
	public bool ingameTutoTotal = false;
	public int ingameTutoTotalComplete = -1;

	//INGAME JEWEL
	public bool ingameJewelItem_Test = false;
	
	/// <summary>
	/// The seven purchase arrays from here to jewelBuyQty stay null until InitGameData sizes each
	/// one to the number of comma-separated entries in its balance value. jewelPrice is filled from
	/// five localized strings instead.
	/// </summary>
	public ObscuredInt[] itemPrice;
	public ObscuredInt[] itemPriceUnit;
	public ObscuredInt[] heartBuyQty;
	public ObscuredInt[] heartBuyUseJewel;
	public ObscuredInt[] coinBuyQty;
	public ObscuredInt[] coinBuyUseJewel;
	public ObscuredInt[] jewelBuyQty;
	public ObscuredString[] jewelPrice;
	
	/// <summary>
	/// Fixed at 10 entries. InitGameData's gacha name, file name and index loops run over these
	/// lengths, and CreateValue sizes equipItem and discountItem from them.
	/// </summary>
	public ObscuredString[] gachaNameItemList = new ObscuredString[10];
	public ObscuredString[] itemFileName = new ObscuredString[10];
	public ObscuredString[] itemIndex = new ObscuredString[10];
	public ObscuredString[] itemName = new ObscuredString[10];
	public ObscuredString[] itemEffect = new ObscuredString[10];
	/// <summary>
	/// Forty-two tutorial lines, filled from keys GD_tutorialMentArray_0 to
	/// GD_tutorialMentArray_41.
	/// </summary>
	public string[] tutorialMentArray = new string[42];
	
	public ObscuredFloat[] luluLvStat;
	public ObscuredInt[] nextMeter;
	public ObscuredInt[] meterScore;
	public ObscuredInt[] comboScoreMini;
	public ObscuredFloat[] scoreByLv;
	public ObscuredFloat[] expArray;

    /// <summary>
    /// The preload counts and the two map counts below are also replaced by balance values in
    /// InitGameData.
    /// </summary>
    public ObscuredInt PRELOAD_COUNT_BUBBLE = 35;
    public ObscuredInt PRELOAD_COUNT_COIN = 120;

	public ObscuredInt MAP_FOR_BEGINNER = 12;
	/// <summary>
	/// InitGameData adds MAP_FOR_BEGINNER entries here without clearing the list first, and its
	/// per-index writes assume the list starts empty.
	/// </summary>
	public List<AnyMapAtPos> MAP_POS_BEGINNER = new List<AnyMapAtPos>();
	public ObscuredInt MAP_FOR_NORMAL = 12;
	public List<AnyMapAtPos> MAP_POS_NORMAL = new List<AnyMapAtPos>();

    public int[] charBtnPosNum;

    public int saveMeEventCount = 0;
    /// <summary>
    /// Three rows of three strings, kept unparsed, from keys saveMeValue_0 to saveMeValue_2.
    /// Get_NormalizedSavemeValue parses column 0 of each row as a stage length.
    /// </summary>
    public string[,] saveMeValue = new string[3,3];

    /// <summary>
    /// This class never sets this flag.
    /// </summary>
    public bool completeMapDataSetting = false;
    
    /// <summary>
    /// Loading happens here so that the balance and string getters used by InitGameData have data.
    /// Each new instance runs DataLoad again.
    /// </summary>
    public _GameData()
    {
		//Balance 받아오기
		_IDM.I.DataLoad();
	}
	
	/// <summary>
	/// Reads settings in a fixed order and stops at the first malformed entry, leaving the later
	/// fields unset. A value without '|' fails at loadParse[1] with IndexOutOfRangeException, and a
	/// non-numeric item fails int.Parse or float.Parse with FormatException.
	/// </summary>
	public void InitGameData()
	{
		// CHAR_COUNT must be read first, because every character loop below runs up to it.
		CHAR_MAX_LEVEL = _IDM.I.getBalence_int("CHAR_MAX_LEVEL");
		CHAR_COUNT = _IDM.I.getBalence_int("CHAR_COUNT");
		
		// Clearing first means repeated calls rebuild the list instead of growing it. Each loop
		// below then writes C_Info[i] for every i below CHAR_COUNT.
		C_Info.Clear ();
		// List<Char_Info>에 null을 넣어주면 데이터가 있음?(x) -> 원하진 않은 결과 발생
		for (int i = 0; i < CHAR_COUNT; i++) {
			Char_Info info = new Char_Info();
			C_Info.Add (info);
		}
		
		///////////////////////////////////////
		//*************COLOR***************//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i++) {
			// The key prefix is the CHAR_LIST member name for index i, so keys follow enum order
			// as "<member>.color". An index with no named member turns into its digits, e.g.
			// "7.color".
			string character = ((CHAR_LIST)i).ToString();
			string balenceKey = character+".color";
			// Only the segment after the first '|' is used; anything after a second '|' is
			// ignored.
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			// The parsed integer is cast straight to C_COLOR with no range check.
			C_Info[i].color = (C_COLOR)(int.Parse(loadParse[1]));
		}
		
		///////////////////////////////////////
		//*************EFFECT***************//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string balenceKey = character+".effect";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			C_Info[i].effect = int.Parse(loadParse[1]);
		}
		
		///////////////////////////////////////
		//*************SPRITE***************//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string balenceKey = character+".sprite";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			// The payload is stored unchanged as the sprite name that Find_IndexBySpriteName later
			// matches against.
			C_Info[i].sprite = (ObscuredString)loadParse[1];
		}
		
		///////////////////////////////////////
		//*************Skill_Count**********//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string balenceKey = character+".skill_Count";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');//구분자로 태그, 내용 구분
			string[] skill_Count_Parse = loadParse[1].Split(',');//목록구분 ,
			// The array length follows the payload, e.g. "2,3,5" gives three entries. An empty
			// payload splits into one empty string, which int.Parse rejects.
			C_Info[i].skill_Count = new ObscuredInt[skill_Count_Parse.Length];
			for(int j=0; j<C_Info[i].skill_Count.Length; j++)
			{
				C_Info[i].skill_Count[j] = int.Parse(skill_Count_Parse[j]);
			}
		}
		
		///////////////////////////////////////
		//*************Skill_Time**********//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string balenceKey = character+".skill_Time";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] skill_Time_Parse = loadParse[1].Split(',');
			C_Info[i].skill_Time = new ObscuredFloat[skill_Time_Parse.Length];
			for(int j=0; j<C_Info[i].skill_Time.Length; j++)
			{
				// Same list shape as skill_Count, but parsed as floats.
				C_Info[i].skill_Time[j] = float.Parse(skill_Time_Parse[j]);
			}
		}
		
		///////////////////////////////////////
		//*************사용 코스튬**********//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string balenceKey = character+".cos_SType";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] cos_SType_Parse = loadParse[1].Split(',');
			C_Info[i].cos_SType = new ObscuredInt[cos_SType_Parse.Length];
			for(int j=0; j<C_Info[i].cos_SType.Length; j++)
			{
				C_Info[i].cos_SType[j] = int.Parse(cos_SType_Parse[j]);
			}
		}
		
		///////////////////////////////////////
		//*************코스튬 스탯**********//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string balenceKey = character+".cos_Stat";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] cos_Stat_Parse = loadParse[1].Split(',');
			C_Info[i].cos_Stat = new ObscuredInt[cos_Stat_Parse.Length];
			for(int j=0; j<C_Info[i].cos_Stat.Length; j++)
			{
				C_Info[i].cos_Stat[j] = int.Parse(cos_Stat_Parse[j]);
			}
		}
		
		///////////////////////////////////////
		//*************가격**********//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string balenceKey = character+".price";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			C_Info[i].price = int.Parse(loadParse[1]);
		}
		
		///////////////////////////////////////
		//*************가격단위**********//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string balenceKey = character+".price_Unit";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			C_Info[i].price_Unit = int.Parse(loadParse[1]);
		}
		
		///////////////////////////////////////
		//*************레벨업**********//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string balenceKey = character+".lvUp_Price";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] lvUp_Price_Parse = loadParse[1].Split(',');
			C_Info[i].lvUp_Price = new ObscuredInt[lvUp_Price_Parse.Length];
			for(int j=0; j<C_Info[i].lvUp_Price.Length; j++)
			{
				C_Info[i].lvUp_Price[j] = int.Parse(lvUp_Price_Parse[j]);
			}
		}
		
		///////////////////////////////////////
		//*************코스튬단위 가격**********//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string balenceKey = character+".cos_Price_Unit";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] cos_Price_Unit_Parse = loadParse[1].Split(',');
			C_Info[i].cos_Price_Unit = new ObscuredInt[cos_Price_Unit_Parse.Length];
			for(int j=0; j<C_Info[i].cos_Price_Unit.Length; j++)
			{
				C_Info[i].cos_Price_Unit[j] = int.Parse(cos_Price_Unit_Parse[j]);
			}
		}

		///////////////////////////////////////
		//*************코스튬 가격**********//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string balenceKey = character+".cos_Price";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] cos_Price_Parse = loadParse[1].Split(',');
			C_Info[i].cos_Price = new ObscuredInt[cos_Price_Parse.Length];
			for(int j=0; j<C_Info[i].cos_Price.Length; j++)
			{
				C_Info[i].cos_Price[j] = int.Parse(cos_Price_Parse[j]);
			}
		}
		
		///////////////////////////////////////
		//*************캐릭터 이름**********//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string localkey = "GD_CharName_"+character;
			
			// Localized text comes from getString with GD_-prefixed keys, while the balance values
			// above come from getBalence.
			C_Info[i].char_Name = _IDM.I.getString(localkey);
		}
		
		///////////////////////////////////////
		//*************캐릭터 기본 스킬설명**********//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string localkey = "GD_CharSkillDesc_"+character;
			
			C_Info[i].char_Desc = _IDM.I.getString(localkey);
		}
		
		///////////////////////////////////////
		//*************코스튬별 이름**********//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string localKey;
			C_Info[i].cos_Name = new ObscuredString[5];
			// Slot 0 holds a fixed placeholder, so only slots 1 to 4 are read from localized keys
			// ending in _1 to _4.
			C_Info[i].cos_Name[0] = "N";
			for(int j=1; j<5; j++)
			{
				localKey = "GD_"+character+"_CosName_"+j;
				C_Info[i].cos_Name[j] = _IDM.I.getString(localKey);
			}
		}
		
		///////////////////////////////////////
		//*************코스튬별 스킬설명**********//
		///////////////////////////////////////
		for (int i = 0; i < CHAR_COUNT; i ++) {
			string character = ((CHAR_LIST)i).ToString();
			string localKey;
			C_Info[i].cos_Skill = new ObscuredString[5];
			// Same layout as cos_Name: slot 0 is fixed, and slots 1 to 4 are localized.
			C_Info[i].cos_Skill[0] = "S";
			for(int j=1; j<5; j++)
			{
				localKey = "GD_"+character+"_CosSkill_"+j;
				C_Info[i].cos_Skill[j] = _IDM.I.getString(localKey);
			}
		}
		
		///////////////////////////////////////
		//*************미션텍스트**********//
		///////////////////////////////////////
		for (int i = 0; i < 7; i ++) {
			string indexText = i.ToString();
			string localkey = "GD_Mission_Ment_"+indexText;
			
			// The count of seven matches the sizes of mission_Ment and of the mission_Value rows.
			mission_Ment[i] = _IDM.I.getString(localkey);
		}

		////////////////////////////////////////////
		//***********아이템이름텍스트*************//
		////////////////////////////////////////////
		for (int i = 0; i < 10; i ++) {
			string indexText = i.ToString();
			string localkey = "GD_itemName_"+indexText;
			
			itemName[i] = _IDM.I.getString(localkey);
		}

		////////////////////////////////////////////
		//***********아이템이펙트*************//
		////////////////////////////////////////////
		for (int i = 0; i < 10 ; i ++) {
			string indexText = i.ToString();
			string localkey = "GD_itemEffect_"+indexText;
			
			itemEffect[i] = _IDM.I.getString(localkey);
		}

		////////////////////////////////////////////
		//***********튜토리얼텍스트*************//
		////////////////////////////////////////////
		for (int i = 0; i < 42; i ++) {
			string indexText = i.ToString();
			string localkey = "GD_tutorialMentArray_"+indexText;
			
			tutorialMentArray[i] = _IDM.I.getString(localkey);
		}
		
		///////////////////////////////////////
		//*************미션밸류**********//
		///////////////////////////////////////
		for (int i = 0; i < 7; i++)
		{
			string balenceKey = "mission_Value_"+i;

			// Mission rows use the same tag|payload shape, with one key per row.
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] valueParse = loadParse[1].Split(',');

			// A row with fewer than three values leaves its remaining columns as they were.
			for(int j=0; j<valueParse.Length; j++)
			{
				mission_Value[i, j] = int.Parse(valueParse[j]);
			}
		}
		
		///////////////////////////////////////
		//*************보석가격**********//
		///////////////////////////////////////
		for(int i=0; i<1; i++)
		{
			// Each of these single-pass loops reads one balance key and reallocates its array to
			// the payload length, so the length can change between data sets.
			string balenceKey = "itemPrice";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] priceParse = loadParse[1].Split(',');
		    itemPrice = new ObscuredInt[priceParse.Length];
		    for(int j=0; j<itemPrice.Length; j++)
            {
                itemPrice[j] = int.Parse(priceParse[j]);
            }
		}
		///////////////////////////////////////
		//*************보석가격통화단위**********//
		///////////////////////////////////////
		for(int i=0; i<1; i++)
		{
			string balenceKey = "itemPriceUnit";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] priceParse = loadParse[1].Split(',');
		    itemPriceUnit = new ObscuredInt[priceParse.Length];
		    for(int j=0; j<itemPriceUnit.Length; j++)
            {
                itemPriceUnit[j] = int.Parse(priceParse[j]);
            }
		}
		
		///////////////////////////////////////
		//*************구매량_하트**********//
		///////////////////////////////////////
		for(int i=0; i<1; i++)
		{
			string balenceKey = "heartBuyQty";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] valueParse = loadParse[1].Split(',');
		    heartBuyQty = new ObscuredInt[valueParse.Length];
		    for(int j=0; j<heartBuyQty.Length; j++)
            {
                heartBuyQty[j] = int.Parse(valueParse[j]);
            }
		}
		///////////////////////////////////////
		//*************구매량_하트 보석가격**********//
		///////////////////////////////////////
		for(int i=0; i<1; i++)
		{
			string balenceKey = "heartBuyUseJewel";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] priceParse = loadParse[1].Split(',');
		    heartBuyUseJewel = new ObscuredInt[priceParse.Length];
		    for(int j=0; j<heartBuyUseJewel.Length; j++)
            {
                heartBuyUseJewel[j] = int.Parse(priceParse[j]);
            }
		}
		
		///////////////////////////////////////
		//*************구매량_코인**********//
		///////////////////////////////////////
		for(int i=0; i<1; i++)
		{
			string balenceKey = "coinBuyQty";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] valueParse = loadParse[1].Split(',');
		    coinBuyQty = new ObscuredInt[valueParse.Length];
		    for(int j=0; j<coinBuyQty.Length; j++)
            {
                coinBuyQty[j] = int.Parse(valueParse[j]);
            }
		}
		///////////////////////////////////////
		//*************구매량_코인 보석가격**********//
		///////////////////////////////////////
		for(int i=0; i<1; i++)
		{
			string balenceKey = "coinBuyUseJewel";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] priceParse = loadParse[1].Split(',');
		    coinBuyUseJewel = new ObscuredInt[priceParse.Length];
		    for(int j=0; j<coinBuyUseJewel.Length; j++)
            {
                coinBuyUseJewel[j] = int.Parse(priceParse[j]);
            }
		}
		
		///////////////////////////////////////
		//*************구매량_보석**********//
		///////////////////////////////////////
		for(int i=0; i<1; i++)
		{
			string balenceKey = "jewelBuyQty";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] valueParse = loadParse[1].Split(',');
		    jewelBuyQty = new ObscuredInt[valueParse.Length];
		    for(int j=0; j<jewelBuyQty.Length; j++)
            {
                jewelBuyQty[j] = int.Parse(valueParse[j]);
            }
		}

		///////////////////////////////////////
		//*************레벨별 스탯**********//
		///////////////////////////////////////
		for(int i=0; i<1; i++)
		{
			string balenceKey = "luluLvStat";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] valueParse = loadParse[1].Split(',');
		    // The level stat, score-by-level and exp arrays are parsed as floats; the other
		    // single-key arrays are parsed as ints.
		    luluLvStat = new ObscuredFloat[valueParse.Length];
		    for(int j=0; j<luluLvStat.Length; j++)
            {
                luluLvStat[j] = float.Parse(valueParse[j]);
            }
		}

		///////////////////////////////////////
		//*************다음 미터**********//
		///////////////////////////////////////
		for(int i=0; i<1; i++)
		{
			string balenceKey = "nextMeter";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] valueParse = loadParse[1].Split(',');
		    nextMeter = new ObscuredInt[valueParse.Length];
		    for(int j=0; j<nextMeter.Length; j++)
            {
                nextMeter[j] = int.Parse(valueParse[j]);
            }
		}

		///////////////////////////////////////
		//*************미터 점수**********//
		///////////////////////////////////////
		for(int i=0; i<1; i++)
		{
			string balenceKey = "meterScore";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] valueParse = loadParse[1].Split(',');
		    meterScore = new ObscuredInt[valueParse.Length];
		    for(int j=0; j<meterScore.Length; j++)
            {
                meterScore[j] = int.Parse(valueParse[j]);
            }
		}

		///////////////////////////////////////
		//*************콤보 점수**********//
		///////////////////////////////////////
		for(int i=0; i<1; i++)
		{
			string balenceKey = "comboScoreMini";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] valueParse = loadParse[1].Split(',');
		    comboScoreMini = new ObscuredInt[valueParse.Length];
		    for(int j=0; j<comboScoreMini.Length; j++)
            {
                comboScoreMini[j] = int.Parse(valueParse[j]);
            }
		}

		///////////////////////////////////////
		//*************레벨별 점수**********//
		///////////////////////////////////////
		for(int i=0; i<1; i++)
		{
			string balenceKey = "scoreByLv";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] valueParse = loadParse[1].Split(',');
		    scoreByLv = new ObscuredFloat[valueParse.Length];
		    for(int j=0; j<scoreByLv.Length; j++)
            {
                scoreByLv[j] = float.Parse(valueParse[j]);
            }
		}

		///////////////////////////////////////
		//*************경험치**********//
		///////////////////////////////////////
		for(int i=0; i<1; i++)
		{
			string balenceKey = "expArray";
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] valueParse = loadParse[1].Split(',');
		    expArray = new ObscuredFloat[valueParse.Length];
		    for(int j=0; j<expArray.Length; j++)
            {
                expArray[j] = float.Parse(valueParse[j]);
            }
		}

		///////////////////////////////////////
		//*************아이템 목록**********//
		///////////////////////////////////////
		for(int i=0; i<gachaNameItemList.Length; i++)
		{
			string balenceKey = "gachaNameItemList_"+i;
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			// Each of the ten slots reads its own key, gachaNameItemList_0 to gachaNameItemList_9,
			// and stores the payload without splitting it.
			gachaNameItemList[i] = (ObscuredString)loadParse[1];
		}

		for(int i=0; i<itemFileName.Length; i++)
		{
			string balenceKey = "itemFileName_"+i;
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			itemFileName[i] = (ObscuredString)loadParse[1];
		}

		for(int i=0; i<itemIndex.Length; i++)
		{
			string balenceKey = "itemIndex_"+i;
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			itemIndex[i] = (ObscuredString)loadParse[1];
		}

		///////////////////////////////////////
		//*************세이브미 값**********//
		///////////////////////////////////////
		for(int i=0; i<3; i++)
		{
			string balenceKey = "saveMeValue_"+i;
			string[] loadParse = _IDM.I.getBalence(balenceKey).Split('|');
			string[] valueParse = loadParse[1].Split(',');
			for(int j=0; j<3; j++)
			{
				// Values stay as strings. Each row needs at least three entries, or valueParse[j]
				// throws.
				saveMeValue[i, j] = valueParse[j];
			}
		}

		///////////////////////////////////////
		//*************보석 통화결제금액**********//
		///////////////////////////////////////
		jewelPrice = new ObscuredString[5];
	    // Five localized price strings, kept as text rather than parsed.
	    for(int j=0; j<5; j++)
        {
            jewelPrice[j] = _IDM.I.getString("jewelPrice_"+j);
        }
	
		///////////////////////////////////////
		//*************설정값**********//
		///////////////////////////////////////
		//초대 완료시 보상(코인)
		inviteRewardCoin = _IDM.I.getBalence_int("inviteRewardCoin");
		//초대 입력시 보상(사회공헌도(우정신청))
		inviteRewardSocialPoint = _IDM.I.getBalence_int("inviteRewardSocialPoint");
		//가챠 리뉴얼 비용
		gachaRenewalJewel = _IDM.I.getBalence_int("gachaRenewalJewel");
		//코인 일반 뽑기 비용
		gachaDrawCoin = _IDM.I.getBalence_int("gachaDrawCoin");
		//사회공헌도 일반뽑기 비용
		gachaDrawSocial = _IDM.I.getBalence_int("gachaDrawSocial");
		//페이스북 초회보너스 코인
		fbLoginRewardCoin = _IDM.I.getBalence_int("fbLoginRewaldCoin");

		///////////////////////////////////////
		//*************게임경험치설정**********//
		///////////////////////////////////////
		//기본게임경험치
		EXP_DEFAULT = _IDM.I.getBalence_int("EXP_DEFAULT");
		//튜토리얼 달성경험치
		EXP_TUTORIAL = _IDM.I.getBalence_int("EXP_TUTORIAL");
		//보너스점수별 경험치
		EXP_BONUS_SCOREUNIT = _IDM.I.getBalence_int("EXP_BONUS_SCOREUNIT");
		//보너스경험치 제한단위
		EXP_BONUS_LIMIT = _IDM.I.getBalence_int("EXP_BONUS_LIMIT");
		//레벨별 보너스 코인
		LV_BONUS_COIN = _IDM.I.getBalence_int("LV_BONUS_COIN");
		//레벨별 보너스 보석
		LV_BONUS_JEWEL = _IDM.I.getBalence_int("LV_BONUS_JEWEL");

		///////////////////////////////////////
		//*************미션 설정값**********//
		///////////////////////////////////////
		//미션 제한 수
		MISSION_LIMIT_COUNT = _IDM.I.getBalence_int("MISSION_LIMIT_COUNT");
		//미션달성시 보상코인
		MISSION_REWARD_COIN = _IDM.I.getBalence_int("MISSION_REWARD_COIN");
		//미션 타입 수
		MISSION_TYPE_COUNT = _IDM.I.getBalence_int("MISSION_TYPE_COUNT");
		//미션 달성 못했을때 메세지
		mission_defaultValue = _IDM.I.getBalence_string("mission_defaultValue");
		//미션 끝났을시 메세지
		mission_EndMent = _IDM.I.getString("GD_Mission_EndMent");
		//미션 보상받았을시 메세지
		mission_rewardMent = _IDM.I.getString("GD_Mission_rewardMent");

		///////////////////////////////////////
		//*************선물하기관련 설정값**********//
		///////////////////////////////////////
		//하트선물가격
		GIFTING_HEART_COUNT = _IDM.I.getBalence_int("GIFTING_HEART_COUNT");
		//보석선물가격
		GIFTING_JEWEL_COUNT = _IDM.I.getBalence_int("GIFTING_JEWEL_COUNT");
		//동전선물가격
		GIFTING_COIN_COUNT = _IDM.I.getBalence_int("GIFTING_COIN_COUNT");

		//하트선물요청 시간제한
		sendHeartCoolTimeTs = _IDM.I.getBalence_int("sendHeartCoolTimeTs");
		//하트받기 시간제한
		requestHeartCoolTimeTs = _IDM.I.getBalence_int("requestHeartCoolTimeTs");
		
		///////////////////////////////////////
		//*************ETC**********//
		///////////////////////////////////////
		//고고런 구매할때 가격
		passGogoPrice = _IDM.I.getBalence_int("passGogoPrice");
		//모어플레이 구매 가격
		morePlayPrice = _IDM.I.getBalence_int("morePlayPrice");
		//코인단위 표시
		coinUnit = _IDM.I.getBalence_int("coinUnit");
		//캐릭터 풀고 퀘스트준 캐릭터id
		myCharDefault = _IDM.I.getBalence_string("myCharDefault");
		//무료화 제한 레벨
		freeLimitLv = _IDM.I.getBalence_int("freeLimitLv");
		//스킬터치 가이드 해주는 무료레벨
		skillTouchGuideFreeLv = _IDM.I.getBalence_int("skillTouchGuideFreeLv");

		//*******tmp*******//
		networkTimerWait = 2;
		// These overwrite the field defaults of 4 and 8.
		networkTimerLimit = 4;
		// Get_NormalizedSavemeValue loops up to this count over the three saveMeValue rows, so a
		// value above 3 makes it throw IndexOutOfRangeException.
		saveMeEventCount = _IDM.I.getBalence_int("saveMeEventCount");
		ACTIVE_ITEM_MOREPLAY = _IDM.I.getBalence_int("ACTIVE_ITEM_MOREPLAY");
		FREE_ITEM_MOREPLAY = _IDM.I.getBalence_int("FREE_ITEM_MOREPLAY");
		ACTIVE_ITEM_GOGORUN = _IDM.I.getBalence_int("ACTIVE_ITEM_GOGORUN");
		FREE_ITEM_GOGORUN = _IDM.I.getBalence_int("FREE_ITEM_GOGORUN");

		///////////////////////////////////////
		//*************MAP**********//
		///////////////////////////////////////
		MAP_FOR_BEGINNER = _IDM.I.getBalence_int("MAP_FOR_BEGINNER");
		// Both map counts must be loaded before the position loops below, which run up to them.
		MAP_FOR_NORMAL = _IDM.I.getBalence_int("MAP_FOR_NORMAL");

		PRELOAD_COUNT_BUBBLE = _IDM.I.getBalence_int("PRELOAD_COUNT_BUBBLE");
		PRELOAD_COUNT_COIN = _IDM.I.getBalence_int("PRELOAD_COUNT_COIN");

		for(int i=0; i<MAP_FOR_BEGINNER; i++)
		{
			AnyMapAtPos anyMap = new AnyMapAtPos();
			anyMap.val_1 = 0; //초기화 꼭 해줘야함, 이하 동문
			anyMap.val_2 = 0;
			// The entry is added before parsing, so a parse failure still leaves a zeroed entry in
			// the list. Writing through MAP_POS_BEGINNER[i] reaches the same object as anyMap only
			// because AnyMapAtPos is a reference type; a struct element could not be assigned
			// through the list indexer.
			MAP_POS_BEGINNER.Add(anyMap);
			
			string key = "MAP_POS_BEGINNER_"+i;
			string[] loadParse = _IDM.I.getBalence(key).Split('|');
			string[] value = loadParse[1].Split(',');

			// Split always returns at least one element, so val_1 is always parsed. val_2 is set
			// only when a comma is present, e.g. "3,5" gives 3 and 5, while "3" leaves val_2 at 0.
			if(value.Length > 0)
				MAP_POS_BEGINNER[i].val_1 = int.Parse(value[0]);
			if(value.Length > 1)
				MAP_POS_BEGINNER[i].val_2 = int.Parse(value[1]);
		}

		// Same scheme for normal maps, using MAP_POS_NORMAL_ keys.
		for(int i=0; i<MAP_FOR_NORMAL; i++)
		{
			AnyMapAtPos anyMap = new AnyMapAtPos();
			anyMap.val_1 = 0; //초기화 꼭 해줘야함, 이하 동문
			anyMap.val_2 = 0;
			MAP_POS_NORMAL.Add(anyMap);
			
			string key = "MAP_POS_NORMAL_"+i;
			string[] loadParse = _IDM.I.getBalence(key).Split('|');
			string[] value = loadParse[1].Split(',');

			if(value.Length > 0)
				MAP_POS_NORMAL[i].val_1 = int.Parse(value[0]);
			if(value.Length > 1)
				MAP_POS_NORMAL[i].val_2 = int.Parse(value[1]);
		}
	}
	
	//이미지의 이름을 통해 C_Info List의 값을 반환하는 함수
	public int Find_IndexBySpriteName(string sprite)
	{
		// Scans only the first CHAR_COUNT entries and returns the first match, so it needs C_Info
		// to have been filled by InitGameData.
		for (int i = 0; i < CHAR_COUNT; i++)
		{
			if(C_Info[i].sprite == sprite)
			{
				return i;
			}
		}
		// A miss returns 0, the same result as a match on the first character, so callers cannot
		// tell the two apart.
		return 0; //캐릭문제시 기본캐릭 반환해줌
	}
	
	public bool Check_HaveCharByType(CHAR_LIST character)
	{
		int charNo = (int)character;

        // Indices at or beyond the length of the level array return false instead of throwing.
        if(charNo >= _UD.I.myCharLv.Length)
            return false;
		
		// A level above 0 counts as owned. CreateValue sets every character's level to 0.
		if((int)_UD.I.myCharLv[charNo]>0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Allocates the per-user and per-character arrays at their final sizes. Call it after
	/// InitGameData, since the sizes come from CHAR_COUNT and the ten-entry item arrays. Calling it
	/// again discards stored levels and costumes by replacing those arrays.
	/// </summary>
	public void CreateValue()
	{
		// Its length equals CHAR_COUNT, so Check_HaveCharByType returns false for any CHAR_LIST
		// index at or above CHAR_COUNT.
		_UD.I.myCharLv = new ObscuredInt[CHAR_COUNT];
		// Five costume slots per character, matching the five-entry cos_Name and cos_Skill arrays.
		_UD.I.myCostume = new ObscuredInt[CHAR_COUNT,5];
		charBtnPosNum = new int[CHAR_COUNT];
		// equipItem and discountItem both get 10 slots here, which lets the zeroing loop below
		// index both with the same i.
		equipItem = new int[gachaNameItemList.Length];
        discountChar = new int[CHAR_COUNT,5];
        discountItem = new int[itemIndex.Length];
        discountDraw = new int[3];
        discountSet = new int[3];

		for(int i=0; i<_UD.I.myCharLv.Length; i++)
		{
			_UD.I.myCharLv[i] = 0;
			charBtnPosNum[i] = 0;
		}

		for(int i=0; i<equipItem.Length; i++)
		{
			equipItem[i] = 0;
            discountItem[i] = 0;
		}

        for(int i=0; i<3; i++)
		{
			discountDraw[i] = 0;
			discountSet[i] = 0;
		}

		for(int i=0; i<CHAR_COUNT; i++)
		{
			for(int j=0; j<5; j++)
			{
				_UD.I.myCostume[i,j] = 0;
				discountChar[i,j] = 0;
			}
		}
	}

	///////////////////////////
	//****서버시간 가져오기*****//
	///////////////////////////
	//서버시간 얻기
	// #ServerTime
	public void SetServerTs(int ts)
	{
		// Both anchor values are replaced together, so GetCurrTs measures elapsed time from this
		// call.
		serverTs = ts;
		tsSinceStartup = (int)Time.realtimeSinceStartup;
	}

	// #ServerTime
	//현재 서버시간을 초단위(sec)로 리턴
	public int GetCurrTs()
	{
		// Adds whole seconds of local uptime since the anchor. Example: serverTs 1000 set at 50.7
		// s (stored as 50) and read at 80.2 s (read as 80) gives 1030. Before SetServerTs runs,
		// both fields are 0, so the result is just the uptime in seconds.
		return serverTs + ((int)Time.realtimeSinceStartup - tsSinceStartup);
	}
	
	// #ServerTime
	//현재시간 리턴
	public DateTime GetCurrTime()
	{
		// Adds the timestamp to 1970-01-01 00:00, parsed with DateTimeKind.Unspecified, so no
		// local time-zone shift is applied to the result.
		return DateTime.Parse("1970-01-01 00:00").AddSeconds(GetCurrTs());
	}
	
	// #ServerTime
	public DateTime TsToDate(int ts){
		// Same conversion for any timestamp, e.g. 86400 gives 1970-01-02 00:00.
		return DateTime.Parse("1970-01-01 00:00").AddSeconds(ts);
	}
	
	//오늘 00시 시간 리턴
	public DateTime GetToday()
	{
		DateTime currTime = GetCurrTime();
		// Drops the time of day, so midnight falls in the same zone the epoch-based timestamp
		// counts in.
		return new DateTime(currTime.Year, currTime.Month, currTime.Day, 0, 0, 0);
	}
	
	//어제 00시 시간 리턴
	public DateTime GetYesterday()
	{
		// Subtracts exactly one day of ticks from today's midnight, which is the same as
		// AddDays(-1).
		return GetToday().AddTicks(new System.TimeSpan(-1,0,0,0).Ticks);
	}

    /// <summary>
    /// Turns a distance into stage progress: one point for each fully passed stage, plus the
    /// fraction reached of the current stage. Each stage's length is saveMeValue[i,0].
    /// </summary>
    public float Get_NormalizedSavemeValue(int Distance)
    {
        float value = 0;

        // A distance of 0 returns 0 without reading saveMeValue.
        if(Distance == 0)
            return value;

        for(int i=0; i<saveMeEventCount; i++)
        {
            // Example with stage lengths 100, 200 and 300 and Distance 250: stage 0 is passed
            // (value 1, Distance now 150), then stage 1 adds 150/200 = 0.75 and the loop stops,
            // giving 1.75.
            int stageLength = int.Parse( saveMeValue[i,0] );
            if(Distance >= stageLength)
            {
                value += 1;
                // The remaining distance carries into the next stage. Passing every stage returns
                // saveMeEventCount itself, e.g. 3.0.
                Distance -= stageLength;
                continue;
            }
            else
            {
                // This branch runs only when Distance is below the stage length, so a stage length
                // of 0 counts as passed and is never a divisor here. A negative Distance gives a
                // negative fraction, e.g. -50/100 = -0.5.
                value += (float.Parse(Distance.ToString()) / float.Parse(stageLength.ToString()));
            }
            // The loop stops after the first partial stage, so later stages never add to the
            // value.
            break;
        }

        return value;
    }
}
