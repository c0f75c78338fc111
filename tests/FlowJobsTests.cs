// The boot → Login → Shop flow and the lobby's popups, rankings, gifts and settings, through the
// scene set-ups of start/ with the game-server stand-in on 127.0.0.1. Popups whose caller is missing
// are opened through PopupManager's own public entries; clicks go through StubEngine.Click.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.Storage;
using GameServer;
using Start.Scenes;
using UnityEngine;
using Xunit;

public class FlowJobsTests : IClassFixture<GameServerFixture>
{
	readonly GameServerStub server;

	public FlowJobsTests(GameServerFixture fixture) { server = fixture.Server; }

	// A Facebook player whose Facebook friends are Ann and Ben, who play (best scores 500 and 300;
	// Ben refuses hearts), and Cid and Dee, who do not. A heart went to Ann 3475 s ago (the cool-down
	// is 3600 s). Returns Ann's member number.
	long BootWithFacebookFriends()
	{
		Boot.Start();
		_LD.I.SetType_HspLType(HSPCore.HSPLoginType.FACEBOOK);
		FacebookUser me = FacebookMe();
		me.Name = "Me";
		foreach (string name in new[] { "Ann", "Ben", "Cid", "Dee" })
			server.AddFacebookFriend(me.Id, "fb-" + name.ToLower(), name);
		long ann = HSPUnityPluginController.stubAddMember("FACEBOOK", "fb-ann", 1, 500, "{\"fbID\":\"fb-ann\",\"fbnick\":\"Ann\",\"nick\":\"Ann\",\"flag\":\"KR\",\"myChar\":\"c010\"}");
		HSPUnityPluginController.stubAddMember("FACEBOOK", "fb-ben", 1, 300, "{\"fbID\":\"fb-ben\",\"fbnick\":\"Ben\",\"nick\":\"Ben\",\"reject\":1}");
		_LD.I.SetInt_SendHeartRestTs(ann.ToString(), (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3475);
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == ShopScene.Name, 600));
		StubEngine.RunFrames(5);
		return ann;
	}

	// Waits for the platform's Facebook login and answers the Facebook user of its access token.
	FacebookUser FacebookMe()
	{
		Func<string> token = () => HSPCore.GetInstance() == null ? "" : HSPCore.GetInstance().GetOAuthAccessToken();
		Assert.True(StubEngine.RunUntil(() => token() != "", 300));
		return server.FacebookLogin(token());
	}

	static T Get<T>(string name) where T : Component { return StubEngine.Find(name).GetComponent<T>(); }
	static string Text(string name) { return Get<UILabel>(name).text; }
	static string Sprite(string name) { return Get<UISprite>(name).spriteName; }
	static bool Active(string name) { return StubEngine.Find(name) != null; }
	static string S(string key) { return _IDM.I.getString(key); }
	static PopupManager Popups { get { return PopupManager.Instance; } }

	static List<string> Phases()
	{
		return StubEngine.Log.Where(l => l.Contains("RunNextPhase :: ")).Select(l => l.Substring(l.IndexOf(":: ") + 3)).ToList();
	}

	[Fact]
	public void Job01_PerformanceTierFromCoresAndVideoMemory()
	{
		Boot.Start();
		// The stand-in reports 512 MB of video memory: Fantastic unless the machine has one core.
		bool oneCore = SystemInfo.processorCount <= 1;
		Assert.Equal(oneCore ? ePerformance.Fastest : ePerformance.Fantastic, PluginManager.currentPerformance);
		Assert.Equal(oneCore ? 2 : 4, QualitySettings.level);
		Assert.Equal(oneCore ? 2 : 0, QualitySettings.masterTextureLimit);
	}

	[Fact]
	public void Job02_BootReportsLaunchAndOpensLoginOnceTheResourcesAreIn()
	{
		Boot.Start();
		StubEngine.RunFrames(1);
		Assert.Equal(new[] { "appOpen", "launch" }, AdXTracking.Reports.Select(r => r.Name));
		Assert.True(Active("ResourceBGM(Clone)"));
		Assert.False(Active("ResourcePool(Clone)"));
		Assert.Equal(CutSceneScene.Name, StubEngine.LoadedLevel);
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == LoginScene.Name, 30));
		// Both resources live on into Login.
		Assert.True(Active("ResourceBGM(Clone)") && Active("ResourcePool(Clone)"));
		Assert.NotNull(SpawnPools.Instance);
		Assert.Same(StubEngine.Find("ResourceBGM(Clone)").GetComponent<BgmManager>(), BgmManager.Instance);
	}

	[Fact]
	public void Job04_PhasesRunInOrderBehindTheLoadingPopup()
	{
		Boot.Start();
		Assert.True(StubEngine.RunUntil(() => Phases().Contains("HSPRanking_LoadGameRanking"), 300));
		StubEngine.RunFrames(1);
		Assert.True(Active("LoadingPopup"));
		// A phase added while the list runs is ignored.
		PluginManager.Instance.AddPhaseList(PluginListCommon.GPGService_SignOut);
		// The popup goes with the last phase, before the lobby loads.
		Assert.True(StubEngine.RunUntil(() => Phases().Count == 8 && !Active("LoadingPopup"), 600));
		Assert.Equal(LoginScene.Name, StubEngine.LoadedLevel);
		Assert.Equal(new[] {
			"HSPCore_CreateInstance",
			"HSPRanking_LoadGameRanking", "HSPRanking_LoadMyRank", "HSPRanking_LoadWorldRank",
			"HSPRanking_LoadFriendsRank", "HSPRanking_ReportScore_Default", "GPGService_Init", "GPGService_Authenticate" }, Phases());
		Assert.Equal("GPGSERVICE_AUTHENTICATE", PluginManager.Instance.Get_CurrentPhaseName());
	}

	[Fact]
	public void Job05_06_GuestLoginCreatesTheCoreAndKeepsTheMemberNumber()
	{
		Boot.ToLobby();
		HSPCore core = HSPCore.GetInstance();
		Assert.Equal(10335, core.GetGameNo());
		Assert.Equal("SKPZRUNONE", core.GetGameID());
		Assert.Equal("1.0.5.KG", core.GetGameVersion());
		long sno = core.GetMemberNo();
		Assert.True(sno > 0);
		Assert.Equal(sno, (long)_UD.I.localUserData.hsp_userSNO);
		Assert.Equal(HSPCore.HSPLoginType.GUEST, _LD.I.GetType_HspLType());
		// A guest is shown as "GUEST " and the last 7 digits of the member number.
		string digits = sno.ToString();
		Assert.Equal("GUEST " + digits.Substring(digits.Length - 7), _UD.I.localUserData.fb_Data.fb_nick);
	}

	[Fact]
	public void Job06_FacebookLoginRunsTheFacebookPhases()
	{
		Boot.Start();
		_LD.I.SetType_HspLType(HSPCore.HSPLoginType.FACEBOOK);
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == ShopScene.Name, 600));
		Assert.Equal(HSPCore.HSPLoginType.FACEBOOK, HSPCore.GetInstance().GetLoginType());
		Assert.Contains("Facebook_Get_LocalUser", Phases());
		Assert.Contains("Facebook_Get_Friends", Phases());
		Assert.True(_UD.I.localUserData.fb_Data.completeFacebookData);
		Assert.NotEqual("", _UD.I.localUserData.fb_Data.fb_ID);
	}

	[Fact]
	public void Job07_FacebookFriendsWhoPlayAreRankedWithThePlayer()
	{
		long ann = BootWithFacebookFriends();
		Assert.Equal(new[] { "Ann", "Ben", "" }, _UD.I.appFriendUserList.Select(u => (string)u.gs_nickName));
		Assert.Equal(new[] { 1, 2, 3 }, _UD.I.appFriendUserList.Select(u => (int)u.hsp_rank));
		Assert.Equal(new[] { 500, 300, 0 }, _UD.I.appFriendUserList.Select(u => (int)u.hsp_bestScore));
		Assert.Equal("Me", _UD.I.appFriendUserList[2].fb_Data.fb_nick);
		Assert.True(_UD.I.appFriendUserList[1].hsp_rejectHeart);
		// Friends who do not play stay in the Facebook list (to invite); both players may be asked
		// for a heart, and the world list has the two scores.
		Assert.Equal(new[] { "Cid", "Dee" }, _UD.I.friendUserList.Select(f => f.fb_nick));
		Assert.Equal(new[] { "Ann", "Ben" }, _UD.I.requestHeartFriends.Select(u => (string)u.gs_nickName));
		Assert.Equal(new[] { 1, 2 }, _UD.I.worldRankUserList.Select(u => (int)u.hsp_rank));
		// A friend asked less than a day ago is not offered again.
		_LD.I.SetInt_RequestHeartRestTs(ann.ToString(), _GD.I.GetCurrTs() - 3600);
		Boot.Relogin();
		Assert.Equal(new[] { "Ben" }, _UD.I.requestHeartFriends.Select(u => (string)u.gs_nickName));
	}

	[Fact]
	public void Job08_ScoreReportCarriesTheAccount()
	{
		Boot.ToLobby();
		long sno = _UD.I.localUserData.hsp_userSNO;
		// The boot reported a score of 0; the account setup reports again with nickname and flag.
		StubEngine.Find("input_NicknameInput").GetComponent<UIInput>().value = "Tester";
		StubEngine.Click("BTN_CB_NationKR");
		StubEngine.Click("BTN_CB_AccountConfirm");
		Assert.True(StubEngine.RunUntil(() => Active("obj_ConfirmPopup"), 60));
		StubEngine.Click("BTN_CB_ConfirmOK");
		StubEngine.RunFrames(5);
		Boot.Relogin();
		User me = _UD.I.worldRankUserList.Single(u => u.hsp_userSNO == sno);
		Assert.Equal(1, (int)me.hsp_rank);
		Assert.Equal("Tester", (string)me.gs_nickName);
		Assert.Equal("KR", (string)me.gs_flag);
	}

	[Fact]
	public void Job12_LoginErrorsShowTheAlertWhoseOkQuits()
	{
		Boot.Start();
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == LoginScene.Name, 60));
		StubEngine.RunFrames(1);
		PluginManager.Instance.AlertLoginError(8202);
		Assert.Equal(S("msg_AlertLoginError_accountblocked") + "\n(8202)", Text("AlertLabel"));
		// An unknown code reads as an unknown error.
		PluginManager.Instance.AlertLoginError(12345, () => { });
		Assert.Equal(S("msg_AlertLoginError_Unknownerror") + "\n(12345)", Text("AlertLabel"));
		StubEngine.Click("AlertOk");
		Assert.True(StubEngine.QuitRequested);
		Assert.False(Active("AlertPopup"));
	}

	[Fact]
	public void Job16_LobbyPopupsAreLocalised()
	{
		Boot.ToLobby();
		Assert.Equal(S("sp_CREATENEWACCOUNT"), Sprite("PopSelectFlag_Title_sprite"));
		Assert.Equal(S("Account_Nickname"), Text("PopSelectFlag_Nickname"));
		Assert.NotNull(Get<UILabel>("PopSelectFlag_ok").bitmapFont);
		// A draw with too few coins opens the coin-shop prompt.
		StubEngine.Click("Btn_Gacha");
		StubEngine.Click("Btn_DrawCoin");
		Assert.Equal(S("msg_Buymorecoins"), Text("PopNoCoin_msg"));
		Assert.Equal(new[] { S("NO"), S("YES") }, new[] { Text("PopNoCoin_no"), Text("PopNoCoin_yes") });
	}

	[Fact]
	public void Job17_SelectAndConfirmPopupsAnswerButtonsAndBack()
	{
		Boot.ToLobby();
		string said = "";
		Popups.Show_SelectPopup("Leave?", () => said += "yes", () => said += "no");
		Assert.Equal("[A85300]Leave?", Text("label_SelectPopup"));
		StubEngine.PressKey(KeyCode.Escape);
		StubEngine.RunFrames(1);
		Assert.Equal("no", said);
		Assert.False(Active("obj_SelectPopup"));
		// Back with no popup open does nothing.
		StubEngine.PressKey(KeyCode.Escape);
		StubEngine.RunFrames(1);
		Assert.Equal("no", said);
		Popups.Show_ConfirmPopup("Done", () => said += ",ok", "sp_GEM");
		Assert.Equal(S("sp_GEM"), Sprite("PopOK_Title_sprite"));
		StubEngine.Click("BTN_CB_ConfirmOK");
		Assert.Equal("no,ok", said);
		Assert.False(Popups.onActivePopup);
		// Back on a popup whose answer opens another: the new popup answers the next back.
		Popups.Show_SelectPopup("Leave?", null, () => Popups.Show_ConfirmPopup("Sure", () => said += ",sure"));
		StubEngine.PressKey(KeyCode.Escape);
		StubEngine.RunFrames(1);
		Assert.True(Active("obj_ConfirmPopup"));
		StubEngine.PressKey(KeyCode.Escape);
		StubEngine.RunFrames(1);
		Assert.Equal("no,ok,sure", said);
		Assert.False(Active("obj_ConfirmPopup"));
	}

	[Fact]
	public void Job22_ShopPromptsOpenTheirShops()
	{
		Boot.ToLobby();
		int yes = 0;
		Popups.Show_HeartShopPopup(() => yes++, null);
		StubEngine.Click("BTN_CB_GoHeartShopYes");
		Assert.Equal(1, yes);
		Assert.True(Active("obj_HeartPanel"));
		Assert.Equal(new[] { "5", "1" }, new[] { Text("obj_HeartPanel/Row0/Qty"), Text("obj_HeartPanel/Row0/Price") });
		// A new player has no coins, friend points or gems: a coin draw, a coin-priced character or a
		// level-up opens the coin-shop prompt, a friend-point draw the no-friend-point prompt, the gem-priced
		// character (GOGO) the gem-shop prompt, and nothing goes to the server.
		StubEngine.Click("Btn_Gacha");
		StubEngine.Click("Btn_DrawCoin");
		Assert.True(Active("obj_NoCoin"));
		StubEngine.Click("BTN_CB_GoCoinShopNo");
		Assert.False(Active("obj_NoCoin"));
		Assert.False(Active("obj_CoinPanel"));
		StubEngine.Click("Btn_DrawSocial");
		Assert.True(Active("obj_NoSocialPoint"));
		StubEngine.Click("BTN_CB_NoSocialNo");
		StubEngine.Click("CharSlot5");
		StubEngine.Click("Btn_BuyChar");
		Assert.True(Active("obj_NoCoin"));
		StubEngine.Click("BTN_CB_GoCoinShopNo");
		StubEngine.Click("CharSlot0");
		StubEngine.Click("Btn_LevelUp");
		Assert.True(Active("obj_NoCoin"));
		StubEngine.Click("BTN_CB_GoCoinShopNo");
		StubEngine.Click("CharSlot22");
		StubEngine.Click("Btn_BuyChar");
		StubEngine.Click("BTN_CB_GoJewelShopYes");
		Assert.Equal(new[] { "10", _GD.I.jewelPrice[0].ToString() }, new[] { Text("obj_JewelPanel/Row0/Qty"), Text("obj_JewelPanel/Row0/Price") });
		StubEngine.RunFrames(30);
		Assert.DoesNotContain(StubEngine.Log, l => l.Contains("request Cmd : buy_"));
	}

	[Fact]
	public void Job23_RewardPopupsShowAndConfirm()
	{
		Boot.ToLobby();
		string done = "";
		Popups.Show_MissionCongrat("Mission clear", () => done += "mission,");
		Assert.Equal("Mission clear", Text("label_MissionCongrat"));
		StubEngine.Click("BTN_CB_CongratOk");
		Assert.Equal("mission,", done);
		Assert.False(Active("obj_MissionCongrat"));
	}

	[Fact]
	public void Job24_28_OwnRowPictureChoosesMyCharacterReportedWithTheScore()
	{
		Boot.ToLobby();
		_UD.I.myCharLv[5] = 1;	// c05 owned, c06 not
		// The picture on the player's own row (the only row of a guest) opens the popup.
		StubEngine.Click("FriendList/Grid/000item/Photo");
		Assert.Equal(S("sp_CHARACTER"), Sprite("sprite_characterTitle"));
		Assert.Equal(S("SELECT"), Text("BTN_CB_MyCharacterPopupSelect"));
		Assert.False(Active("BTN_CB_MyCharacter01/Lock"));
		Assert.True(Active("BTN_CB_MyCharacter02/Lock"));
		Assert.Equal(0.5f, Get<UISprite>("BTN_CB_MyCharacter02").color.r);
		// Exit chooses nothing.
		StubEngine.Click("BTN_CB_MyCharacter22");
		StubEngine.Click("BTN_CB_MyCharacterPopupExit");
		Assert.False(Active("obj_changeMyCharPopup"));
		Assert.Equal("c000_Btn", Sprite("FriendList/Grid/000item/Char"));
		// The last pick is selected: the row shows it, and the score report carries it to the next login.
		StubEngine.Click("FriendList/Grid/000item/Photo");
		StubEngine.Click("BTN_CB_MyCharacter03");
		StubEngine.Click("BTN_CB_MyCharacter06");
		StubEngine.Click("BTN_CB_MyCharacterPopupSelect");
		StubEngine.RunFrames(5);
		Assert.Equal("c050_Btn", Sprite("FriendList/Grid/000item/Char"));
		Boot.Relogin();
		Assert.Equal("c050", _UD.I.localUserData.hsp_myCharName);
		Assert.Equal("c050_Btn", Sprite("FriendList/Grid/000item/Char"));
	}

	[Fact]
	public void Job25_11_LobbyGiftButtonSendsTheChosenTypeToPlayGames()
	{
		Boot.ToLobby();
		Func<string[]> sent = () => StubEngine.Log.Where(l => l.StartsWith("GPG game request")).ToArray();
		StubEngine.Click("Btn_GoogleRequest");
		Assert.Equal(S("msg_GoogleRequest"), Text("label_GiftPopup"));
		StubEngine.Click("BTN_CB_GiftClick03");
		StubEngine.Click("BTN_CB_GiftClick02");
		StubEngine.Click("BTN_CB_GiftPopupOK");
		// The last pick (the second: gems) goes out as request type 2.
		Assert.Contains("type=2 ", Assert.Single(sent()));
		// Closing it sends nothing.
		StubEngine.Click("Btn_GoogleRequest");
		StubEngine.Click("BTN_CB_GiftClick03");
		StubEngine.Click("BTN_CB_GiftPopupExit");
		Assert.Single(sent());
		Assert.False(Active("obj_GiftPopup"));
	}

	[Fact]
	public void Job28_RankingRowsShowRankNameScoreAndGiftState()
	{
		long ann = BootWithFacebookFriends();
		// The lobby's friend list (RobbyRankLogic → FriendScroll): Ann, Ben, then the player.
		Assert.Equal(new[] { "!1", "!2", "!3" }, new[] { Text("FriendList/Grid/000item/Rank"), Text("FriendList/Grid/001item/Rank"), Text("FriendList/Grid/002item/Rank") });
		Assert.Equal(new[] { "Ann", "Ben", "Me" }, new[] { Text("FriendList/Grid/000item/Name"), Text("FriendList/Grid/001item/Name"), Text("FriendList/Grid/002item/Name") });
		Assert.Equal(new[] { "500", "300", "No Score" }, new[] { Text("FriendList/Grid/000item/Score"), Text("FriendList/Grid/001item/Score"), Text("FriendList/Grid/002item/Score") });
		Assert.Equal(new[] { "c010_Btn", "Flag_KR", "Flag_WW" }, new[] { Sprite("FriendList/Grid/000item/Char"), Sprite("FriendList/Grid/000item/Flag"), Sprite("FriendList/Grid/001item/Flag") });
		// Own row: items and best combo; friends: the heart state (waiting, mm:ss left, or refused).
		Assert.True(Active("FriendList/Grid/002item/MyItems") && !Active("FriendList/Grid/002item/Gift"));
		Assert.Matches("^02:0[0-9]$", Text("FriendList/Grid/000item/Gift/Wait/Time"));
		Assert.False(Active("FriendList/Grid/000item/Gift/Send"));
		Assert.True(Active("FriendList/Grid/001item/Gift/Reject"));
		// Ann's heart shows when the wait is over; sending it (10 friend points) starts the wait again.
		// Ben's row and the player's own send nothing.
		StubEngine.Click("FriendList/Grid/001item");
		StubEngine.Click("FriendList/Grid/002item");
		Assert.True(StubEngine.RunUntil(() => Active("FriendList/Grid/000item/Gift/Send"), 30 * 130));
		StubEngine.Click("FriendList/Grid/000item/Gift/Send");
		Assert.True(StubEngine.RunUntil(() => Active("FriendList/Grid/000item/Gift/Wait"), 60));
		Assert.Matches("^(60:00|59:5[0-9])$", Text("FriendList/Grid/000item/Gift/Wait/Time"));
		Assert.InRange(_GD.I.GetCurrTs() - _LD.I.GetInt_SendHeartRestTs(ann.ToString()), 0, 2);
		Assert.Equal(10, server.PlayerByKey(GameMaster.Instance.authKey).Point);
		// The world tab ranks without "!"; the friend tab comes back.
		StubEngine.Click("Tab_World");
		Assert.False(Active("FriendList"));
		Assert.Equal(new[] { "1", "2" }, new[] { Text("WorldList/Grid/000item/Rank"), Text("WorldList/Grid/001item/Rank") });
		Assert.Equal("Ben", Text("WorldList/Grid/001item/Name"));
		StubEngine.Click("Tab_Friend");
		Assert.False(Active("WorldList"));
		Assert.Equal("Ann", Text("FriendList/Grid/000item/Name"));
	}

	// The lobby entered after a run whose new best score is score (as GameManager leaves the result).
	static void LobbyAfterRun(int score)
	{
		_UD.I.localUserData.hsp_bestScore = score;
		_GD.I.result_gameScore = score;
		_GD.I.result_isBestScore = true;
		_GD.I.result_fromMainGame = true;
		StubEngine.LoadScene(ShopScene.Name);
		StubEngine.RunFrames(2);
	}

	[Fact]
	public void Job28_ARunPassingAFriendShowsTheReverseWhoseBoastBrags()
	{
		BootWithFacebookFriends();
		// 250 passes nobody (Ben has 300).
		LobbyAfterRun(250);
		Assert.False(Active("ReversePanel"));
		// 400 passes Ben: the player takes his rank 2, and the friend list follows.
		LobbyAfterRun(400);
		Assert.Equal(new[] { "2", "400", "Me" }, new[] { Text("ReversePanel/MyRank"), Text("ReversePanel/MyScore"), Text("ReversePanel/MyName") });
		Assert.Equal(new[] { "3", "300", "Ben" }, new[] { Text("ReversePanel/UpperRank"), Text("ReversePanel/UpperScore"), Text("ReversePanel/UpperName") });
		Assert.Equal(new[] { "Ann", "Me", "Ben" }, new[] { Text("FriendList/Grid/000item/Name"), Text("FriendList/Grid/001item/Name"), Text("FriendList/Grid/002item/Name") });
		Assert.Equal("!2", Text("FriendList/Grid/001item/Rank"));
		StubEngine.Click("BoastBtn");
		Assert.False(Active("BoastPopup"));
		Assert.True(StubEngine.RunUntil(() => server.PlayerByKey(GameMaster.Instance.authKey).Point == 10, 30));
	}

	[Fact]
	public void Job30_HeartRequestAndInviteRows()
	{
		server.AddNotice(new GameNotice { Seq = 40, Type = 4, Rewards = { new GameReward { Num = 1, Jewel = 1 }, new GameReward { Num = 3, Coin = 300 } } });
		BootWithFacebookFriends();
		// The lobby's button lists the friends who may be asked; asking Ben takes him off for a day.
		StubEngine.Click("Btn_RequestHeart");
		Assert.Equal(new[] { "Ann", "Ben" }, new[] { Text("HeartList/Grid/000item/Name"), Text("HeartList/Grid/001item/Name") });
		string ben = _UD.I.requestHeartFriends[1].hsp_userSNO.ToString();
		StubEngine.Click("HeartList/Grid/001item");
		Assert.True(StubEngine.RunUntil(() => !Active("HeartList/Grid/001item"), 60));
		Assert.Contains(StubEngine.Log, l => l.Contains("request Cmd : request_heart"));
		Assert.InRange(_GD.I.GetCurrTs() - _LD.I.GetInt_RequestHeartRestTs(ben), 0, 2);
		Assert.Equal("Ann", Text("HeartList/Grid/000item/Name"));

		// The lobby's invite button lists the Facebook friends who don't play; one whose Facebook
		// profile did not arrive keeps an empty row.
		_UD.I.friendUserList.Add(new FBUser { fb_ID = "fb-eve", fb_nick = "Eve" });
		StubEngine.Click("Btn_Invite");
		StubEngine.RunFrames(3);
		Assert.Equal(new[] { "Cid", "Dee", "" }, new[] { Text("InviteList/Grid/000item/Name"), Text("InviteList/Grid/001item/Name"), Text("InviteList/Grid/002item/Name") });
		Assert.Equal("+" + _GD.I.inviteRewardCoin, Text("InviteList/Grid/000item/Rank"));
		Assert.Equal("+" + _GD.I.inviteRewardSocialPoint, Text("InviteList/Grid/000item/Score"));
		Assert.Equal(S("InviteSlot_Invite"), Text("InviteList/Grid/000item/MaxCombo"));
		// The photo is downloaded from Facebook into the cache and shown.
		Assert.True(_UD.I.profileImageDic.ContainsKey("ffb-cid"));
		Assert.Same(_UD.I.profileImageDic["ffb-cid"], Get<UITexture>("InviteList/Grid/000item/Photo").mainTexture);

		// A row invites that friend: the app request goes, the server pays the invite reward, and the
		// invite-event notice (loaded on entering) counts it; its first step (1 invite) pays a jewel.
		GamePlayer me = server.Player(_UD.I.localUserData.hsp_userSNO.ToString());
		int coin = _UD.I.myCoin;
		StubEngine.Click("InviteList/Grid/000item");
		Assert.True(StubEngine.RunUntil(() => me.Jewel == 1, 60));
		StubEngine.RunFrames(2);
		Assert.Equal(new[] { "fb-cid" }, me.Invited);
		Assert.Equal(new[] { coin + (int)_GD.I.inviteRewardCoin, (int)_GD.I.inviteRewardSocialPoint, 1 }, new[] { _UD.I.myCoin, _UD.I.mySocialPoint, _UD.I.myJewel }.Select(x => (int)x));
		Assert.Equal(new[] { me.Coin, me.Point }, new[] { (int)_UD.I.myCoin, (int)_UD.I.mySocialPoint });
		Assert.Equal(1, _LD.I.GetInt_InviteEventCount("40"));
	}

	[Fact]
	public void Job33_SettingButtonsMuteMusicAndEffectsAtOnceAndKeepIt()
	{
		Boot.ToLobby();
		Assert.True(_LD.I.GetBool_BGMSetting() && _LD.I.GetBool_SoundSetting());
		BgmManager.Instance.BgmPlay(0, 1f);
		BgmManager.Instance.UI_Btn();
		AudioSource[] channels = BgmManager.Instance.GetComponentsInChildren<AudioSource>();
		// The lobby's option button opens the settings; music off mutes the music playing, not the effects.
		StubEngine.Click("Btn_Option");
		StubEngine.Click("BgmBtn");
		Assert.True(channels[(int)TotalAudioSource.BGM].mute);
		Assert.False(channels[(int)TotalAudioSource.UI_BTN].mute);
		StubEngine.Click("SoundBtn");
		Assert.True(channels[(int)TotalAudioSource.UI_BTN].mute);
		// Kept for the next start; music on again plays.
		Assert.False(ObscuredPrefs.GetBool("_OPTION_SOUND_", true));
		StubEngine.Click("BgmBtn");
		Assert.False(channels[(int)TotalAudioSource.BGM].mute);
		Assert.True(ObscuredPrefs.GetBool("_OPTION_BGM_", false));
	}

	[Fact]
	public void Job34_LoadingTipShowsATipAndACharacter()
	{
		Boot.ToLobby();
		ShopManager.Instance.d55LoadingFogGo.SetActive(true);
		StubEngine.RunFrames(2);
		string[] tips = Enumerable.Range(0, 11).Select(i => S("msg_ToolTip_" + i)).ToArray();
		Assert.Contains(Text("ToolTip"), tips);
		Assert.Matches("^c(0[0-9]|1[0-9]|20)0_Btn$", Sprite("ToolTipChar"));
		Assert.NotNull(Get<UILabel>("ToolTip").bitmapFont);
	}

	[Fact]
	public void Job59_ToastSceneGoesBackToLogin()
	{
		Boot.ToLobby();
		Application.runInBackground = false;
		StubEngine.LoadScene(ToastSceneScene.Name);
		StubEngine.RunFrames(1);
		Assert.True(Application.runInBackground);
		StubEngine.Click("BtnContinue");
		StubEngine.RunFrames(1);
		Assert.Equal(LoginScene.Name, StubEngine.LoadedLevel);
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == ShopScene.Name, 600));
	}

	[Fact]
	public void Job60_LoginTypeAndPlayGamesAreRememberedDeviceWide()
	{
		Boot.ToLobby();
		_LD.I.USER_KEY = "someone";
		try
		{
			Assert.True(_LD.I.GetBool_GPGSLogin());
			Assert.Equal("GUEST", ObscuredPrefs.GetString("_HSP_LOGIN_TYPE_"));
			// The next login signs in to Play Games silently.
			Boot.Relogin();
			Assert.Equal("GPGService_AttemptSilentAuthentication", Phases().Last());
			// An unknown stored type reads as a guest.
			ObscuredPrefs.SetString("_HSP_LOGIN_TYPE_", "KAKAO");
			Assert.Equal(HSPCore.HSPLoginType.GUEST, _LD.I.GetType_HspLType());
		}
		finally { _LD.I.USER_KEY = string.Empty; }
	}
}
