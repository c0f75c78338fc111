// The stand-ins' state as input. This device's Facebook account is the same Facebook user
// on every login; a cross promotion and a reward written in the platform's state file, and Play Games
// gifts written in the data folder, reach the game.
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

public class StandInStateTests : IClassFixture<GameServerFixture>
{
	readonly GameServerStub server;

	public StandInStateTests(GameServerFixture fixture) { server = fixture.Server; }

	[Fact]
	public void SecondFacebookLoginKeepsTheFriends()
	{
		Boot.Start();
		_LD.I.SetType_HspLType(HSPCore.HSPLoginType.FACEBOOK);
		Boot.WaitForLobby();
		FacebookUser me = server.FacebookLogin(HSPCore.GetInstance().GetOAuthAccessToken());
		Assert.Equal(me.Id, _UD.I.localUserData.fb_Data.fb_ID);
		server.AddFacebookFriend(me.Id, "fb-ann", "Ann");
		HSPUnityPluginController.stubAddMember("FACEBOOK", "fb-ann", 1, 500, "{\"fbID\":\"fb-ann\",\"fbnick\":\"Ann\"}");
		Boot.Relogin();
		Assert.Equal(me.Id, _UD.I.localUserData.fb_Data.fb_ID);
		Assert.Contains(_UD.I.appFriendUserList, u => u.fb_Data.fb_nick == "Ann" && u.hsp_bestScore == 500);
	}

	[Fact]
	public void PromotionRewardThenPromotionFromTheStateFile()
	{
		Boot.Start();
		string file = Path.Combine(StubEngine.PersistentDataPath, "hsp-platform.json");
		File.WriteAllText(file, "{ \"promotion\": { \"rewardCode\": \"coin\", \"rewardValue\": \"100\" }, \"promotionRewards\": [ 4100000001 ] }");
		HSPUnityPluginController.stubKeepState(file);
		Boot.WaitForLobby();
		// The waiting reward is told first and used up; the next login finds the promotion.
		Assert.Contains("HSP platform: promotion reward given to member 4100000001", StubEngine.Log);
		Assert.False(Promotion.Instance.ExistPromotion());
		Boot.Relogin();
		Assert.True(Promotion.Instance.ExistPromotion());
		Assert.Equal("100", Promotion.Instance.GetPromotion().GetRewardValue());
	}

	[Fact]
	public void PlayGamesGiftWrittenInTheDataFolderComesWhenTheAppReturns()
	{
		Boot.ToLobby();
		string file = Path.Combine(StubEngine.PersistentDataPath, "playgames.json");
		File.WriteAllText(file, "{ \"IncomingRequests\": [ { \"RequestId\": \"gift-1\", \"RequestType\": 1 } ] }");
		StubEngine.Background(1);
		Assert.True(StubEngine.RunUntil(() => StubEngine.Find("obj_ConfirmPopup") != null, 60));
		string text = StubEngine.Find("label_ConfirmPopup").GetComponent<UILabel>().text;
		Assert.Equal("[A85300]" + _IDM.I.getString("msg_youreceived") + "+1 " + _IDM.I.getString("HEART") + "![-]", text);
	}
}
