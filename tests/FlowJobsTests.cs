// Issue 7: the boot → Login → Shop flow and the lobby's jobs (shared/jobs.md numbers), through the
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
		FacebookToken("");
		foreach (string name in new[] { "Ann", "Ben", "Cid", "Dee" })
			server.AddFacebookFriend("fb-me", "fb-" + name.ToLower(), name);
		long ann = HSPUnityPluginController.stubAddMember("FACEBOOK", "fb-ann", 1, 500, "{\"fbID\":\"fb-ann\",\"fbnick\":\"Ann\",\"nick\":\"Ann\",\"flag\":\"KR\",\"myChar\":\"c010\"}");
		HSPUnityPluginController.stubAddMember("FACEBOOK", "fb-ben", 1, 300, "{\"fbID\":\"fb-ben\",\"fbnick\":\"Ben\",\"nick\":\"Ben\",\"reject\":1}");
		_LD.I.SetInt_SendHeartRestTs(ann.ToString(), (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3475);
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == ShopScene.Name, 600));
		StubEngine.RunFrames(5);
		return ann;
	}

	// Waits for the platform's Facebook login and tells the Facebook stand-in that its access token is
	// the player "fb-me".
	void FacebookToken(string previous)
	{
		Func<string> token = () => HSPCore.GetInstance() == null ? "" : HSPCore.GetInstance().GetOAuthAccessToken();
		Assert.True(StubEngine.RunUntil(() => token() != "" && token() != previous, 300));
		server.FacebookLogin(token(), "fb-me", "Me");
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
		string token = HSPCore.GetInstance().GetOAuthAccessToken();
		StubEngine.LoadScene(LoginScene.Name);
		FacebookToken(token);
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == ShopScene.Name, 600));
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
		Popups.Show_CoinShopPopup_Default();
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
		Popups.Show_CoinShopPopup_Default();
		Assert.True(Active("obj_NoCoin"));
		StubEngine.Click("BTN_CB_GoCoinShopNo");
		Assert.False(Active("obj_NoCoin"));
		Assert.False(Active("obj_CoinPanel"));
		Popups.Show_GoJewelPopup(() => yes++, null);
		StubEngine.Click("BTN_CB_GoJewelShopYes");
		Assert.Equal(2, yes);
		Assert.Equal(new[] { "10", _GD.I.jewelPrice[0].ToString() }, new[] { Text("obj_JewelPanel/Row0/Qty"), Text("obj_JewelPanel/Row0/Price") });
	}

	[Fact]
	public void Job23_RewardPopupsShowAndConfirm()
	{
		Boot.ToLobby();
		string done = "";
		Popups.Show_MissionCongrat("Mission clear", () => done += "mission,");
		Assert.Equal("Mission clear", Text("label_MissionCongrat"));
		StubEngine.Click("BTN_CB_CongratOk");
		Popups.Show_GetCharacterPopup("c05_Btn", "Pinky joins", () => done += "char,");
		Assert.Equal("c05_Btn", Sprite("sprite_GetCharacterPopup"));
		StubEngine.Click("BTN_CB_GetCharacterPopup");
		Popups.Show_GetItemPopup("Item_03", "+1", () => done += "item");
		Assert.Equal("+1", Text("label_GetItemPopup"));
		StubEngine.Click("BTN_CB_GetItemOk");
		Assert.Equal("mission,char,item", done);
		Assert.False(Active("obj_GetItemPopup"));
	}

	[Fact]
	public void Job24_MyCharacterPopupLocksUnownedAndReturnsTheLastPick()
	{
		Boot.ToLobby();
		_UD.I.myCharLv[5] = 1;	// c05 owned, c06 not
		string picked = null;
		bool exited = false;
		Popups.Show_MyCharacterPopup(s => picked = s, () => exited = true);
		Assert.Equal(S("sp_CHARACTER"), Sprite("sprite_characterTitle"));
		Assert.Equal(S("SELECT"), Text("BTN_CB_MyCharacterPopupSelect"));
		Assert.False(Active("BTN_CB_MyCharacter01/Lock"));
		Assert.True(Active("BTN_CB_MyCharacter02/Lock"));
		Assert.Equal(0.5f, Get<UISprite>("BTN_CB_MyCharacter02").color.r);
		StubEngine.Click("BTN_CB_MyCharacter03");
		StubEngine.Click("BTN_CB_MyCharacter06");
		StubEngine.Click("BTN_CB_MyCharacterPopupSelect");
		Assert.Equal("c050", picked);
		// Exit forgets the pick.
		Popups.Show_MyCharacterPopup(s => picked = s, () => exited = true);
		StubEngine.Click("BTN_CB_MyCharacter22");
		StubEngine.Click("BTN_CB_MyCharacterPopupExit");
		Assert.True(exited);
		Popups.Show_MyCharacterPopup(s => picked = s, null);
		StubEngine.Click("BTN_CB_MyCharacterPopupSelect");
		Assert.Equal("c000", picked);
	}

	[Fact]
	public void Job25_GiftTypeForAGoogleRequest()
	{
		Boot.ToLobby();
		int chosen = -1;
		Popups.Show_GoogleRequestPopup("Ask a friend", t => chosen = t);
		Assert.Equal("Ask a friend", Text("label_GiftPopup"));
		StubEngine.Click("BTN_CB_GiftClick03");
		StubEngine.Click("BTN_CB_GiftClick02");
		StubEngine.Click("BTN_CB_GiftPopupOK");
		Assert.Equal(1, chosen);
		// Closing it chooses nothing.
		Popups.Show_GoogleRequestPopup("Ask a friend", t => chosen = t);
		StubEngine.Click("BTN_CB_GiftClick03");
		StubEngine.Click("BTN_CB_GiftPopupExit");
		Assert.Equal(1, chosen);
		Assert.False(Active("obj_GiftPopup"));
	}

	[Fact]
	public void Job28_RankingRowsShowRankNameScoreAndGiftState()
	{
		BootWithFacebookFriends();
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
		// The world list ranks without "!", and a click on a photo hands over that player.
		User profile = null;
		Get<InfiniteListPopulator>("WorldList").Init(_UD.I.worldRankUserCount, (slot, i) => slot.Set_WorldSlotData(i, u => profile = u));
		Assert.Equal(new[] { "1", "2" }, new[] { Text("WorldList/Grid/000item/Rank"), Text("WorldList/Grid/001item/Rank") });
		StubEngine.Click("WorldList/Grid/001item/Photo");
		Assert.Equal("Ben", (string)profile.gs_nickName);
	}

	[Fact]
	public void Job30_HeartRequestAndInviteRows()
	{
		server.AddNotice(new GameNotice { Seq = 40, Type = 4, Steps = { new GameNoticeStep { Num = 1, Jewel = 1 }, new GameNoticeStep { Num = 3, Coin = 300 } } });
		BootWithFacebookFriends();
		int asked = -1;
		Get<InfiniteListPopulator>("HeartList").Init(_UD.I.requestHeartFriends.Count, (slot, i) => slot.Set_RequestHeartData(i, (index, s) => asked = index));
		Assert.Equal(new[] { "Ann", "Ben" }, new[] { Text("HeartList/Grid/000item/Name"), Text("HeartList/Grid/001item/Name") });
		StubEngine.Click("HeartList/Grid/001item");
		Assert.Equal(1, asked);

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
	public void Job33_SoundOptionsMuteMusicAndEffects()
	{
		Boot.ToLobby();
		Assert.True(_LD.I.GetBool_BGMSetting() && _LD.I.GetBool_SoundSetting());
		_LD.I.SetBool_BGMSetting(false);
		BgmManager.Instance.BgmPlay(0, 1f);
		BgmManager.Instance.UI_Btn();
		AudioSource[] channels = BgmManager.Instance.GetComponentsInChildren<AudioSource>();
		Assert.True(channels[(int)TotalAudioSource.BGM].mute);
		Assert.False(channels[(int)TotalAudioSource.UI_BTN].mute);
		_LD.I.SetBool_SoundSetting(false);
		BgmManager.Instance.UI_Btn();
		Assert.True(channels[(int)TotalAudioSource.UI_BTN].mute);
		Assert.False(ObscuredPrefs.GetBool("_OPTION_SOUND_", true));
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
