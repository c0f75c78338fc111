// The game's own classes as the lobby uses them, in the "LobbyPanels" scene (the "Shop" lobby entered
// without a login): strings and balance table, panels, item and character slots, saves, session clock.
using System;
using System.IO;
using Start.Scenes;
using UnityEngine;
using Xunit;

public class GameJobsTests
{
	// The coins of each new session here, as the login would have read them from the game server.
	const int Coins = 1000;

	// (On a restart, dataPath is the save folder of the run before.)
	static void Load(string dataPath = null)
	{
		StubEngine.Reset();
		if (dataPath != null) StubEngine.PersistentDataPath = dataPath;
		Registry.RegisterAll();
		// A new session with its coins, before the lobby's first frame.
		_UD.I = new _UserData();
		StubEngine.LoadScene(LobbyPanelsScene.Name);
		_UD.I.myCoin = Coins;
		StubEngine.RunFrames(1);
	}

	static T Get<T>(string name) where T : Component { return StubEngine.Find(name).GetComponent<T>(); }

	[Fact]
	public void Job15_LanguageStringsAndBalanceTableThroughIDM()
	{
		StubEngine.Reset();
		ShopScene.RegisterFont();
		IngameDataManager.ingameString.Clear();
		IngameDataManager.ingameAtlas.Clear();
		IngameDataManager.ingameBalence.Clear();
		_IDM.I = new IngameDataManager();

		// English device: Language_En.txt, read on Android through WWW and copied to persistentDataPath/db.
		_IDM.I.DataLoad();
		Assert.Equal("English", _IDM.I.currentLanguage);
		Assert.Equal("OK", _IDM.I.getString("OK"));
		Assert.Equal("Shield", _IDM.I.getString("GD_itemName_2"));
		Assert.Equal(string.Empty, _IDM.I.getString("NO_SUCH_KEY"));
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "db")));

		// The balance table: "key|type|value" entries split on the escaped line ends.
		string balance = File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Balance.txt"));
		_IDM.I.Setbalence(balance);
		Assert.True(_IDM.I.endLoad_Balence());
		Assert.Equal(23, _IDM.I.getBalence_int("CHAR_COUNT"));
		Assert.Equal("int[]|100,200,300,400,500,600,700,800,900,1000", _IDM.I.getBalence("itemPrice"));
		Assert.Equal("Item_02", _IDM.I.getBalence_string("gachaNameItemList_2"));
		Assert.Equal(0, _IDM.I.getBalence_int("NO_SUCH_KEY"));
	}

	[Fact]
	public void Job32_PanelButtonsOpenPanelsOverTheirFog()
	{
		Load();
		PanelControl control = Get<PanelControl>("PanelControl");
		StubEngine.Click("Btn_Start");
		GameObject start = control.currentPanel.gameObject;
		Assert.Equal("obj_StartPanel", start.name);
		Assert.True(start.activeSelf);
		Assert.NotNull(StubEngine.Find("Fog_Start"));
		Assert.Equal("Fog_Start", control.currentFog.name);

		// Another panel closes the first with its fog.
		StubEngine.Click("Btn_Gacha");
		Assert.False(start.activeSelf);
		Assert.Null(StubEngine.Find("Fog_Start"));
		Assert.Equal("obj_GachaPanel", control.currentPanel.name);
		Assert.Equal("Fog_Gacha", control.currentFog.name);

		// A close button names its fog as the current one.
		StubEngine.Click("Btn_CloseFog");
		Assert.Equal("Fog_Start", control.currentFog.name);
	}

	[Fact]
	public void Job26_EquipAnItemWithCoinsAndUnequipIt()
	{
		Load();
		StubEngine.Click("Btn_Start");
		int price = _GD.I.itemPrice[(int)ITEM_STATE.SHIELD];
		int coins = Coins;

		StubEngine.Click("SHIELD");
		Assert.Equal(coins - price, (int)_UD.I.myCoin);
		Assert.Equal((coins - price).ToString("n0"), Get<UILabel>("label_Coin").text);
		Assert.True(_LD.I.GetBool_ItemSetting(ITEM_STATE.SHIELD));
		Assert.NotNull(StubEngine.Find("SHIELD/Equip"));
		Assert.Equal("Shield", Get<UILabel>("label_ItemName").text);

		// Unequipping refunds the coins and clears the setting.
		StubEngine.Click("SHIELD");
		Assert.Equal(coins, (int)_UD.I.myCoin);
		Assert.False(_LD.I.GetBool_ItemSetting(ITEM_STATE.SHIELD));
		Assert.Null(StubEngine.Find("SHIELD/Equip"));

		// An owned item is used before coins.
		_UD.I.myItem[(int)ITEM_STATE.TOGETHER] = 1;
		StubEngine.Click("TOGETHER");
		Assert.Equal(coins, (int)_UD.I.myCoin);
		Assert.Equal(0, (int)_UD.I.myItem[(int)ITEM_STATE.TOGETHER]);
		Assert.True(_LD.I.GetBool_ItemSetting(ITEM_STATE.TOGETHER));

		// Without enough coins nothing is paid or saved, and the coin shop is offered.
		_UD.I.myCoin = price - 1;
		StubEngine.Click("SHIELD");
		Assert.Equal(price - 1, (int)_UD.I.myCoin);
		Assert.False(_LD.I.GetBool_ItemSetting(ITEM_STATE.SHIELD));
		Assert.NotNull(StubEngine.Find("obj_NoCoin"));
		StubEngine.Click("BTN_CB_GoCoinShopYes");
		Assert.Null(StubEngine.Find("obj_NoCoin"));
		Assert.NotNull(StubEngine.Find("obj_CoinPanel"));
		Assert.Equal("1000", Get<UILabel>("obj_CoinPanel/Row0/Qty").text);
	}

	[Fact]
	public void Job27_SelectAShopCharacterSlot()
	{
		Load();
		StubEngine.Click("CharSlot1");
		Assert.Equal(1, Get<PanelController_CharShop>("PanelController_CharShop").currSelectChar);
		Assert.NotNull(StubEngine.Find("CharSlot1/Outline"));
		Assert.Null(StubEngine.Find("CharSlot0/Outline"));
		Assert.Equal("Pullie", Get<UILabel>("label_CharName").text);

		StubEngine.Click("CharSlot0");
		Assert.NotNull(StubEngine.Find("CharSlot0/Outline"));
		Assert.Null(StubEngine.Find("CharSlot1/Outline"));
		Assert.Equal("Happy", Get<UILabel>("label_CharName").text);
	}

	[Fact]
	public void Jobs61to63_LocalSavesSurviveARestartAndSessionStateDoesNot()
	{
		Load();
		string dir = StubEngine.PersistentDataPath;
		StubEngine.Click("Btn_Start");
		StubEngine.Click("SHIELD");
		_LD.I.SetNum_CharCostume("c010", 3);
		_LD.I.SetNum_Starting(0, 7);
		_LD.I.SetString_MissionValue(1, 2, 5, 10, 1234);
		_LD.I.SetInt_WaitFreeRenewalTick(90);
		_LD.I.SetBool_isFirstAdxEvent("FIRST_LOGIN_FB", true);
		_LD.I.SetType_HspLType(HSPCore.HSPLoginType.FACEBOOK);

		// Restart on the same data folder: a new session (coins from the login again) re-equips the
		// saved item when the item panel opens.
		Load(dir);
		Assert.True(_LD.I.GetBool_ItemSetting(ITEM_STATE.SHIELD));
		Assert.Equal(Coins, (int)_UD.I.myCoin);
		StubEngine.Click("Btn_Start");
		Assert.Equal(Coins - _GD.I.itemPrice[(int)ITEM_STATE.SHIELD], (int)_UD.I.myCoin);
		Assert.NotNull(StubEngine.Find("SHIELD/Equip"));

		Assert.Equal(3, _LD.I.GetNum_CharCostume("c010"));
		Assert.Equal(0, _LD.I.GetNum_CharCostume("c020"));
		Assert.Equal(7, _LD.I.GetNum_Starting(0));
		Assert.Equal(4, _LD.I.GetNum_Starting(4));
		Assert.Equal("2,5,10,1234", _LD.I.GetString_MissionValue(1));
		Assert.True(_LD.I.GetBool_isFirstAdxEvent("FIRST_LOGIN_FB"));
		Assert.Equal(HSPCore.HSPLoginType.FACEBOOK, _LD.I.GetType_HspLType());
		// The free-draw wait (plain PlayerPrefs) counts down and stops at zero.
		_LD.I.MinInt_WaitFreeRenewalTick(30);
		Assert.Equal(60, _LD.I.GetInt_WaitFreeRenewalTick());
		_LD.I.MinInt_WaitFreeRenewalTick(100);
		Assert.Equal(0, _LD.I.GetInt_WaitFreeRenewalTick());
	}

	[Fact]
	public void Job63_SessionClockRunsFromTheServerTime()
	{
		StubEngine.Reset();
		ShopScene.RegisterFont();
		// 1970-01-04 01:00 on the server, then 2.5 s of frames.
		_GD.I.SetServerTs(3 * 86400 + 3600);
		StubEngine.RunFrames(75);
		Assert.Equal(3 * 86400 + 3600 + 2, _GD.I.GetCurrTs());
		Assert.Equal(new DateTime(1970, 1, 4), _GD.I.GetToday());
		Assert.Equal(new DateTime(1970, 1, 3), _GD.I.GetYesterday());
	}
}
