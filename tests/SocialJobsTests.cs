// The lobby's social and account parts (server error, account set-up, Facebook connect, friends and
// invites, Play Games hearts) through the scene set-ups of start/ (boot -> Login -> Shop) with the
// game-server and Facebook Graph stand-in on 127.0.0.1. Entries with no caller are called directly.
using System;
using System.Linq;
using GameServer;
using Start.Scenes;
using UnityEngine;
using Xunit;

public class SocialJobsTests : IClassFixture<GameServerFixture>
{
	readonly GameServerStub server;

	public SocialJobsTests(GameServerFixture fixture) { server = fixture.Server; }

	// After a Facebook mapping: Login runs again and the lobby comes back.
	static void WaitForRelogin()
	{
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == LoginScene.Name, 60));
		Boot.WaitForLobby();
	}

	static string Token() { return HSPCore.GetInstance() == null ? "" : HSPCore.GetInstance().GetOAuthAccessToken(); }
	static long MemberNo() { return _UD.I.localUserData.hsp_userSNO; }
	GamePlayer Player() { return server.Player(MemberNo().ToString()); }
	static bool Active(string name) { return StubEngine.Find(name) != null; }
	static string Text(string name) { return StubEngine.Find(name).GetComponent<UILabel>().text; }
	static string S(string key) { return _IDM.I.getString(key); }

	// The AdX reports after the boot's app-open and launch: name, value, country.
	static string[] AdX()
	{
		return AdXTracking.Reports.Where(r => r.Name != "appOpen" && r.Name != "launch")
			.Select(r => r.Name + " " + r.Data + " " + r.Currency).ToArray();
	}

	// The confirm popup's message (shown in its colour tag, returned without it), closed with OK.
	static string ConfirmText()
	{
		Assert.True(StubEngine.RunUntil(() => Active("obj_ConfirmPopup"), 60));
		string text = Text("label_ConfirmPopup");
		Assert.StartsWith("[A85300]", text);
		StubEngine.Click("BTN_CB_ConfirmOK");
		return text.Replace("[A85300]", "");
	}

	[Fact]
	public void Job58_AShortBalanceShowsTheServerError()
	{
		Boot.ToLobby();
		GamePlayer player = Player();
		// 5 jewels short: -7000 shown by the lobby's confirm popup, whose OK quits; the caller still hears.
		TorretiaNetManager net = null;
		NetGateway.Instance.callBuyCoin(300, 5, "cs1", n => net = n);
		Assert.True(StubEngine.RunUntil(() => net != null, 60));
		Assert.Equal(-7000, net.resultCode);
		Assert.Equal(S("msg_Doesnotmatchthedata"), ConfirmText());
		Assert.True(StubEngine.QuitRequested);
		Assert.Equal(0, player.Coin);
	}

	[Fact]
	public void Job18_AccountSetupChecksEachRuleThenSetsFlagAndNickname()
	{
		Boot.ToLobby();
		// A new member joined the game server, whose auth key is kept under the member number.
		Assert.NotEqual("", PlayerPrefs.GetString(MemberNo().ToString(), ""));
		Assert.True(Active("obj_AccountPopup"));
		Func<string, string> confirm = nick => {
			StubEngine.Find("input_NicknameInput").GetComponent<UIInput>().value = nick;
			StubEngine.Click("BTN_CB_AccountConfirm");
			return ConfirmText();
		};
		Assert.Equal(S("NEED_SELECT_NATION_POPUP"), confirm("Bob"));
		StubEngine.Click("BTN_CB_NationJP");
		StubEngine.Click("BTN_CB_NationKR");
		Assert.Equal(S("NEED_INPUT_NICKNAME"), confirm(""));
		Assert.Equal(S("WRONG_NICKNAME"), confirm("Bob!"));
		Assert.Equal(S("ONLY_SPACE_OR_FIRST_SPACE"), confirm(" Bob"));
		Assert.Equal("", Player().Nickname);
		// Hangul syllables, digits and inner spaces pass; the last nation chosen is sent.
		Assert.Equal(S("SUCCESS_ACCOUNT_SETTING"), confirm("밥 Bob 7"));
		Assert.False(Active("obj_AccountPopup"));
		Assert.Equal(new[] { "KR", "밥 Bob 7" }, new[] { Player().Flag, Player().Nickname });
		Assert.Equal(new[] { "KR", "밥 Bob 7" }, new[] { (string)_UD.I.myFlag, (string)_UD.I.myNickName });
		StubEngine.RunFrames(1);
		Assert.Equal(new[] { "밥 Bob 7", "Flag_KR" }, new[] { Text("FriendList/Grid/000item/Name"), StubEngine.Find("FriendList/Grid/000item/Flag").GetComponent<UISprite>().spriteName });
		// The next login finds the nickname: no account popup.
		Boot.Relogin();
		Assert.Equal("밥 Bob 7", (string)_UD.I.myNickName);
		Assert.False(Active("obj_AccountPopup"));
	}

	[Fact]
	public void Job19_14_ConnectFacebookRewardsAndLogsInWithFacebook()
	{
		Boot.ToLobby();
		long member = MemberNo();
		StubEngine.Click("Btn_FBConnect");
		Assert.Equal(S("msg_FBConnectPop1") + S("msg_FBConnectPop2") + "500" + S("msg_FBConnectPop3"), Text("label_facebookLogin"));
		StubEngine.Click("BTN_CB_Connect");
		WaitForRelogin();
		// The same member, now logged in through Facebook; its Facebook profile came from Graph.
		Assert.Equal(member, MemberNo());
		Assert.Equal(HSPCore.HSPLoginType.FACEBOOK, HSPCore.GetInstance().GetLoginType());
		Assert.Equal(server.FacebookLogin(Token()).Id, _UD.I.localUserData.fb_Data.fb_ID);
		Assert.Equal(500, Player().Coin);
		Assert.Equal(new[] { "FIRST_LOGIN_FB 1 KR", "LOGIN_FB 1 KR" }, AdX());

		// Connecting again: the platform refuses (the member is mapped already), with no second reward.
		StubEngine.Click("Btn_FBConnect");
		StubEngine.Click("BTN_CB_Connect");
		Assert.True(StubEngine.RunUntil(() => Active("obj_ConfirmPopup"), 30));
		Assert.Contains(S("msg_HSPMappingError"), Text("label_ConfirmPopup"));
		Assert.Equal(500, Player().Coin);
		Assert.Equal(new[] { "FIRST_LOGIN_FB 1 KR", "LOGIN_FB 1 KR" }, AdX());
	}

	// This device's Facebook account already belongs to another member: the data-select popup.
	long ConnectFacebookHeldElsewhere()
	{
		Boot.ToLobby();
		long other = HSPUnityPluginController.stubAddMember("FACEBOOK", null, 1, 700, "");
		StubEngine.Click("Btn_FBConnect");
		StubEngine.Click("BTN_CB_Connect");
		Assert.True(StubEngine.RunUntil(() => Active("obj_selectData"), 30));
		Assert.False(Active("D55LoadingFog"));
		return other;
	}

	[Fact]
	public void Job19_NewDataMovesTheFacebookAccountToThisMember()
	{
		long other = ConnectFacebookHeldElsewhere();
		long member = MemberNo();
		StubEngine.Click("BTN_CB_SelectNewData");
		WaitForRelogin();
		Assert.Equal(member, MemberNo());
		Assert.NotEqual(other, MemberNo());
		Assert.Equal(500, Player().Coin);
	}

	[Fact]
	public void Job19_ExistingDataWithdrawsAndLeavesThenLogsInAsTheOtherMember()
	{
		long other = ConnectFacebookHeldElsewhere();
		string guest = MemberNo().ToString();
		StubEngine.Click("BTN_CB_SelectExistingData");
		WaitForRelogin();
		Assert.Null(server.Player(guest));
		Assert.Equal(other, MemberNo());
		Assert.Equal(700, (int)_UD.I.localUserData.hsp_bestScore);
		Assert.Equal(HSPCore.HSPLoginType.FACEBOOK, _LD.I.GetType_HspLType());
	}

	[Fact]
	public void Jobs09_10_FacebookProfileFriendsAndInvite()
	{
		Boot.Start();
		_LD.I.SetType_HspLType(HSPCore.HSPLoginType.FACEBOOK);
		Assert.True(StubEngine.RunUntil(() => Token() != "", 300));
		FacebookUser player = server.FacebookLogin(Token());
		player.Name = "Me";
		server.AddFacebookFriend(player.Id, "fb-ann", "Ann");
		server.AddFacebookFriend(player.Id, "fb-cid", "Cid");
		long ann = HSPUnityPluginController.stubAddMember("FACEBOOK", "fb-ann", 1, 500, "{\"fbID\":\"fb-ann\",\"fbnick\":\"Ann\"}");
		Boot.WaitForLobby();
		FBUser me = _UD.I.localUserData.fb_Data;
		Assert.Equal(new[] { player.Id, "Me", "https://graph.facebook.com/v1.0/" + player.Id + "/picture" }, new[] { me.fb_ID, me.fb_nick, me.fb_Url });
		// Ann plays (signed to her member number); Cid is left to invite.
		Assert.Contains(_UD.I.appFriendUserList, u => u.hsp_userSNO == ann && u.fb_Data.fb_nick == "Ann");
		Assert.Equal(new[] { "Cid" }, _UD.I.friendUserList.Select(f => f.fb_nick));

		bool? sent = null, editor = null;
		PluginManager.Instance.HSPFacebook_InviteFriends(0, "Me", (result, isEditor) => { sent = result.IsSuccess(); editor = isEditor; });
		Assert.True(StubEngine.RunUntil(() => sent != null, 30));
		Assert.True(sent);
		Assert.False(editor);
	}

	[Fact]
	public void Job11_PlayGamesSignInAndHeartGifts()
	{
		Boot.ToLobby();
		Assert.True(PlayGameServices.isSignedIn());
		Assert.True(_LD.I.GetBool_GPGSLogin());
		int hearts = _UD.I.myHeart;
		// Two gifts and a wish: each gift is worth GIFTING_HEART_COUNT (1) hearts, all three are accepted.
		PlayGameServices.QueueIncomingGameRequest("gift-1", 1);
		PlayGameServices.QueueIncomingGameRequest("gift-2", 1);
		PlayGameServices.QueueIncomingGameRequest("wish-1", 2);
		Assert.Equal(S("msg_youreceived") + "+2 " + S("HEART") + "![-]", ConfirmText());
		Assert.Equal(2, Player().Heart);
		Assert.Equal(hearts + 2, (int)_UD.I.myHeart);
		Assert.True(StubEngine.RunUntil(() => StubEngine.Log.Contains("Warning: >> AddText : GPGEvent_AcceptGameRequestSuccessedEvent / wish-1"), 5));

		// The sign-out phase signs out and forgets the Play Games login.
		bool done = false;
		PluginManager.Instance.ClearPhaseList();
		PluginManager.Instance.AddPhaseList(PluginListCommon.GPGService_SignOut);
		PluginManager.Instance.StartPhaseList(() => done = true);
		Assert.True(StubEngine.RunUntil(() => done, 30));
		Assert.False(PlayGameServices.isSignedIn());
		Assert.False(_LD.I.GetBool_GPGSLogin());
	}
}
