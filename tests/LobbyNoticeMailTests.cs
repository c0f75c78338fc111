// The mailbox, the notices with their login-event popups and event banners, and the daily login,
// reached as the player reaches them: by entering the lobby (ShopManager loads the notices) and by the
// lobby's mail button. Each test has its own game-server stand-in, since the notices it is given pop up
// on every later entry.
using System;
using System.IO;
using System.Linq;
using GameServer;
using Start.Scenes;
using UnityEngine;
using Xunit;

public class LobbyNoticeMailTests : IDisposable
{
	readonly GameServerStub server = GameServerStub.Start();

	public LobbyNoticeMailTests() { GameServerStub.SetEnvironment(server.Port); }

	public void Dispose() { server.Stop(); }

	static T Get<T>(string name) where T : Component { return StubEngine.Find(name).GetComponent<T>(); }
	static string Text(string name) { return Get<UILabel>(name).text; }
	static string Sprite(string name) { return Get<UISprite>(name).spriteName; }
	static bool Active(string name) { return StubEngine.Find(name) != null; }
	static string S(string key) { return _IDM.I.getString(key); }
	GamePlayer Me() { return server.Player(_UD.I.localUserData.hsp_userSNO.ToString()); }

	// A picture file in the save folder, as a notice's img_url.
	static string Picture(string name)
	{
		string path = Path.Combine(StubEngine.PersistentDataPath, name);
		File.WriteAllBytes(path, new byte[] { 1, 2, 3 });
		return path;
	}

	[Fact]
	public void Job20_DailyLoginOnTheDaysFirstEntryTakesThatDaysReward()
	{
		server.AddNotice(new GameNotice { Seq = 3, Type = 3, Rewards = { new GameReward { Coin = 100 }, new GameReward { Items = "i03x12" }, new GameReward() } });
		Boot.Start();
		_LD.I.SetInt_DailyLastLoginDay(1, 3);	// day 1 taken before
		Boot.WaitForLobby();
		// The fog goes up, then the popup shows day 2 ticked after 1.08 s.
		Assert.True(StubEngine.RunUntil(() => Active("D55LoadingFog"), 30));
		Assert.False(Active("obj_DailyLoginPopup"));
		Assert.True(StubEngine.RunUntil(() => Active("obj_DailyLoginPopup"), 40));
		StubEngine.RunFrames(1);
		Assert.False(Active("D55LoadingFog"));
		Assert.Equal(new[] { "Icon_Coin_Big", "Item_03", "" }, new[] { Sprite("Day1/Icon"), Sprite("Day2/Icon"), Sprite("Day3/Icon") });
		Assert.Equal(new[] { "+100", "+12", "+0" }, new[] { Text("Day1/Qty"), Text("Day2/Qty"), Text("Day3/Qty") });
		Assert.Equal("DAY 2", Text("Day2/Day"));
		Assert.True(Active("Day1/Complete") && Active("Day2/Complete") && !Active("Day3/Complete"));
		Assert.Contains(BgmManager.Instance.GetComponentsInChildren<AudioSource>(), s => s.clip != null && s.clip.name == "UI_Yaho");
		// The stamp of the day (FindCheckDaily 2: the first) shows, then fades while it grows.
		StubEngine.Click("SkipBg");
		UISprite stamp = Get<UISprite>("Stamp1");
		Assert.Equal(1f, stamp.color.a);
		StubEngine.RunFrames(31);
		Assert.Equal(0f, stamp.color.a, 2);
		Assert.Equal(2f, stamp.transform.localScale.x, 2);
		Assert.Equal(0.01f, Get<UISprite>("Stamp2").color.a, 3);
		// OK takes day 2's reward (12 of item 3) from the server.
		StubEngine.Click("BTN_CB_DailyConfirm");
		Assert.False(Active("obj_DailyLoginPopup"));
		Assert.True(StubEngine.RunUntil(() => Me().ItemCount("i03") == 12, 30));
		StubEngine.RunFrames(1);
		Assert.Equal(12, (int)_UD.I.myItem[3]);
		Assert.Equal(2, _LD.I.GetInt_DailyLastLoginDay(3));
		// The day's next entry shows no popup.
		Boot.Relogin();
		StubEngine.RunFrames(60);
		Assert.False(Active("obj_DailyLoginPopup"));
		Assert.Equal(2, Me().EventSteps[3]);
	}

	[Fact]
	public void Job21_LoginEventPopupsShowOnceAndTheCheckboxRejectsThem()
	{
		Boot.ToLobby();
		server.AddNotice(new GameNotice { Seq = 2, Type = 2, ImgUrl = Picture("event_EN.png"), Link = "http://event.example/" });
		// Only lower-case jpg and png pictures are taken: this one fails and the lobby goes on.
		server.AddNotice(new GameNotice { Seq = 5, Type = 2, ImgUrl = "http://event.example/banner.JPG" });
		// The game's first lobby entry of this start (_GD lives on through the tests of the process).
		_GD.I.isFirstLogin = true;
		Boot.Relogin();
		Assert.True(StubEngine.RunUntil(() => Active("obj_EventPopup"), 30));
		Assert.True(Active("D55LoadingFog"));
		Assert.NotNull(Get<UITexture>("texture_EventPopup").mainTexture);
		// The popup's opening ends and lifts the fog.
		Assert.True(StubEngine.RunUntil(() => !Active("D55LoadingFog"), 30));
		StubEngine.Click("BTN_CB_EventCheckBox");
		Assert.True(Get<UIToggle>("BTN_CB_EventCheckBox").value);
		StubEngine.Click("BTN_CB_EventLink");
		Assert.Contains("OpenURL: http://event.example/", StubEngine.Log);
		// Back plays the exit animation, whose end closes the popup; the checked notice is rejected.
		StubEngine.PressKey(KeyCode.Escape);
		StubEngine.RunFrames(1);
		Assert.False(Active("obj_EventPopup"));
		Assert.False(Active("D55LoadingFog"));
		Assert.True(_LD.I.Checkbool_NoticeReject(2));
		Assert.False(_LD.I.Checkbool_NoticeReject(5));
		// Neither shows again in this run, and the rejected one not on the next start either.
		Boot.Relogin();
		StubEngine.RunFrames(30);
		Assert.False(Active("obj_EventPopup"));
		_GD.I.isFirstLogin = true;
		Boot.Relogin();
		StubEngine.RunFrames(30);
		Assert.False(Active("obj_EventPopup"));
	}

	[Fact]
	public void Job31_EventBannersShowTimeLeftAndOpenOnClick()
	{
		Boot.Start();
		int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		server.AddNotice(new GameNotice { Seq = 1, Type = 1, ImgUrl = Picture("banner1_EN.png"), Link = "http://event.example/1", EndTs = (now + 100000).ToString() });
		server.AddNotice(new GameNotice { Seq = 4, Type = 1, ImgUrl = Picture("banner2_EN.png"), EndTs = (now + 5 * 3600 + 30).ToString() });
		Boot.WaitForLobby();
		Assert.True(StubEngine.RunUntil(() => Active("EventList/Grid/001item"), 30));
		Assert.Equal(S("EventSlot_Remained") + " 1D / 3H", Text("EventList/Grid/000item/Name"));
		Assert.Equal(S("EventSlot_Remained") + " 0D / 5H", Text("EventList/Grid/001item/Name"));
		Assert.Same(ShopManager.Instance.texture_DefaultBanner, Get<UITexture>("EventList/Grid/001item/Photo").mainTexture);
		StubEngine.RunFrames(2);
		Assert.NotNull(_GD.I.EventSlotInfo[0].bannerTexture);
		// A banner opens the event popup with its picture, and its link if it has one.
		StubEngine.Click("EventList/Grid/001item/Photo");
		Assert.True(StubEngine.RunUntil(() => Active("obj_EventPopup"), 10));
		Assert.False(Active("BTN_CB_EventLink"));
		StubEngine.Click("BTN_CB_EventExit");
		StubEngine.Click("EventList/Grid/000item/Photo");
		Assert.True(StubEngine.RunUntil(() => Active("BTN_CB_EventLink"), 10));
	}

	[Fact]
	public void Job29_23_MailboxAcceptsEachMailByItsType()
	{
		Boot.ToLobby();
		string me = _UD.I.localUserData.hsp_userSNO.ToString();
		server.AddMail(me, 1, "", "", "", "coin", 100);
		server.AddMail(me, 2, "4100000009", "Ann", "", "heart", 1);
		server.AddMail(me, 3, "", "", "A gift/선물", "i02", 2);
		server.AddMail(me, 5, "4100000009", "Ann", "", "", 0);
		StubEngine.Click("Btn_Mail");
		Assert.True(StubEngine.RunUntil(() => Active("MailList/Grid/003item"), 30));
		Assert.Equal(S("MailSlotMeat_Coin1") + S("MailSlotMeat_Coin2"), Text("MailList/Grid/000item/Name"));
		Assert.Equal("Btn02", Sprite("MailList/Grid/000item/MailButton"));
		Assert.Equal(new[] { "A gift", "Btn01", "Icon_Event_Gift" }, new[] { Text("MailList/Grid/002item/Name"), Sprite("MailList/Grid/002item/MailButton"), Sprite("MailList/Grid/002item/Char") });
		// A friend's mail shows the friend's photo (none cached: the default), the operators' the GM's.
		Assert.Same(ShopManager.Instance.defaultGMImage, Get<UITexture>("MailList/Grid/000item/Photo").mainTexture);
		Assert.Same(ShopManager.Instance.defaultProfileImage, Get<UITexture>("MailList/Grid/001item/Photo").mainTexture);

		// Coins (accept_mail), then the heart (accept_heart): the balances follow and the row goes.
		int coin = _UD.I.myCoin, heart = _UD.I.myHeart;
		StubEngine.Click("MailList/Grid/000item");
		Assert.True(StubEngine.RunUntil(() => _GD.I.mailList.Count == 3, 30));
		StubEngine.RunFrames(1);
		Assert.Equal(new[] { coin + 100, Me().Coin }, new[] { (int)_UD.I.myCoin, (int)_UD.I.myCoin });
		StubEngine.Click("MailList/Grid/000item");
		Assert.True(StubEngine.RunUntil(() => _GD.I.mailList.Count == 2, 30));
		StubEngine.RunFrames(1);
		Assert.Equal(new[] { heart + 1, Me().Heart }, new[] { (int)_UD.I.myHeart, (int)_UD.I.myHeart });
		// An item ends in the item popup.
		StubEngine.Click("MailList/Grid/000item");
		Assert.True(StubEngine.RunUntil(() => Active("obj_GetItemPopup"), 30));
		Assert.Equal(new[] { "Item_02", "+2" }, new[] { Sprite("sprite_GetItemPopup"), Text("label_GetItemPopup") });
		Assert.Equal(new[] { 2, 2 }, new[] { (int)_UD.I.myItem[2], Me().ItemCount("i02") });
		StubEngine.Click("BTN_CB_GetItemOk");
		StubEngine.RunFrames(1);
		// A heart request is answered with a heart (send_heart_reply), and the request goes.
		StubEngine.Click("MailList/Grid/000item");
		Assert.True(StubEngine.RunUntil(() => _GD.I.mailList.Count == 0, 30));
		StubEngine.Click("Btn_Mail");
		StubEngine.RunFrames(10);
		Assert.False(Active("MailList/Grid/000item"));
		Assert.Contains(StubEngine.Log, l => l.Contains("request Cmd : send_heart_reply"));
	}
}
