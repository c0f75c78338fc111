// The lucky draw, the character shop and the coin shop, from the lobby's buttons (Shop scene
// set-up) through the game server's buy commands to the reward popups and the coin label. The balances
// given to the client here differ from the server's, so the ones after a purchase show whose they are.
using System.Linq;
using GameServer;
using UnityEngine;
using Xunit;

public class LobbyShopTests : IClassFixture<GameServerFixture>
{
	readonly GameServerStub server;

	public LobbyShopTests(GameServerFixture fixture) { server = fixture.Server; }

	static string Text(string name) { return StubEngine.Find(name).GetComponent<UILabel>().text; }
	static string Sprite(string name) { return StubEngine.Find(name).GetComponent<UISprite>().spriteName; }

	static bool Shows(string popup) { return StubEngine.RunUntil(() => StubEngine.Find(popup) != null, 60); }

	GamePlayer Me() { return server.Player(_UD.I.localUserData.hsp_userSNO.ToString()); }

	[Fact]
	public void Job22_23_CoinAndFriendPointDrawsEndInTheItemDrawn()
	{
		Boot.ToLobby();
		GamePlayer me = Me();
		me.Coin = 1200;
		me.Point = 100;
		_UD.I.myCoin = 1000;
		_UD.I.mySocialPoint = 100;
		StubEngine.Click("Btn_Gacha");
		Assert.Equal(new[] { "1000", "100" }, new[] { Text("label_DrawCoin"), Text("label_DrawSocial") });
		StubEngine.Click("Btn_DrawCoin");
		Assert.True(Shows("obj_GetItemPopup"));
		string drawn = me.Items.Keys.Single();
		int index = int.Parse(drawn.Substring(1));
		Assert.Equal((string)_GD.I.gachaNameItemList[index], Sprite("sprite_GetItemPopup"));
		Assert.Equal((string)_GD.I.itemName[index], Text("label_GetItemPopup"));
		Assert.Equal(1, (int)_UD.I.myItem[index]);
		Assert.Equal("200", Text("label_Coin"));
		StubEngine.Click("BTN_CB_GetItemOk");
		Assert.False(PopupManager.Instance.onActivePopup);

		StubEngine.Click("Btn_DrawSocial");
		Assert.True(Shows("obj_GetItemPopup"));
		Assert.Equal(2, me.Items.Values.Sum());
		Assert.Equal(0, (int)_UD.I.mySocialPoint);
		Assert.Equal(200, (int)_UD.I.myCoin);
	}

	[Fact]
	public void Job22_23_CharacterShopBuysTheSelectedCharacterForCoinsOrGems()
	{
		Boot.ToLobby();
		GamePlayer me = Me();
		me.Coin = 1500;
		me.Jewel = 12;
		_UD.I.myCoin = 1000;
		_UD.I.myJewel = 10;
		// PINKY costs 1000 coins.
		StubEngine.Click("CharSlot5");
		StubEngine.Click("Btn_BuyChar");
		Assert.True(Shows("obj_GetCharacterPopup"));
		Assert.Equal(new[] { "c050", "Pinky" }, new[] { Sprite("sprite_GetCharacterPopup"), Text("label_GetCharacterPopup") });
		Assert.Equal("500", Text("label_Coin"));
		Assert.Equal(1, (int)_UD.I.myCharLv[5]);
		Assert.Equal("1", Text("CharSlot5/Lv/LvLabel"));
		Assert.Null(StubEngine.Find("CharSlot5/Lock"));
		StubEngine.Click("BTN_CB_GetCharacterPopup");
		// GOGO costs 10 gems.
		StubEngine.Click("CharSlot22");
		StubEngine.Click("Btn_BuyChar");
		Assert.True(Shows("obj_GetCharacterPopup"));
		Assert.Equal("Gogo", Text("label_GetCharacterPopup"));
		Assert.Equal(new[] { 500, 2 }, new[] { (int)_UD.I.myCoin, (int)_UD.I.myJewel });
		StubEngine.Click("BTN_CB_GetCharacterPopup");
		// The characters bought are the player's after a restart, and not bought again.
		Boot.Relogin();
		Assert.Equal(1, (int)_UD.I.myCharLv[5]);
		StubEngine.Click("CharSlot5");
		StubEngine.Click("Btn_BuyChar");
		Assert.False(Shows("obj_GetCharacterPopup"));
		Assert.Equal("500", Text("label_Coin"));
	}

	[Fact]
	public void CoinShopRowBuysItsCoinsForGemsOnTheServer()
	{
		Boot.ToLobby();
		GamePlayer me = Me();
		me.Coin = 200;
		me.Jewel = 4;
		_UD.I.myCoin = 0;
		_UD.I.myJewel = 3;
		// Too few coins for PINKY: the coin-shop prompt, whose Yes opens the coin shop.
		StubEngine.Click("CharSlot5");
		StubEngine.Click("Btn_BuyChar");
		Assert.True(Shows("obj_NoCoin"));
		StubEngine.Click("BTN_CB_GoCoinShopYes");
		Assert.Equal(new[] { "3000", "3" }, new[] { Text("obj_CoinPanel/Row1/Qty"), Text("obj_CoinPanel/Row1/Price") });
		// 3000 coins for 3 gems: the balances are the server's after the purchase.
		StubEngine.Click("obj_CoinPanel/Row1");
		Assert.True(StubEngine.RunUntil(() => Text("label_Coin") == 3200.ToString("n0"), 60));
		Assert.Equal(new[] { 3200, 1 }, new[] { (int)_UD.I.myCoin, (int)_UD.I.myJewel });
		Assert.Equal(new[] { 3200, 1 }, new[] { me.Coin, me.Jewel });
		// 10000 coins for 10 gems, with 1: the gem-shop prompt, and nothing sent.
		int sent = StubEngine.Log.Count;
		StubEngine.Click("obj_CoinPanel/Row2");
		Assert.True(Shows("obj_NoJewel"));
		StubEngine.RunFrames(30);
		Assert.DoesNotContain(StubEngine.Log.Skip(sent), l => l.Contains("request Cmd : buy_coin"));
		Assert.Equal(3200, me.Coin);
	}
}
