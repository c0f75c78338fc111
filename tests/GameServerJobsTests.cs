// A game-server command through NetGateway (hash, cipher, reply check, server clock) against
// the game-server stand-in, in the flow the start program runs (boot -> Login joins -> Shop).
using System;
using GameServer;
using Start.Scenes;
using UnityEngine;
using Xunit;

public class GameServerJobsTests : IClassFixture<GameServerFixture>
{
	readonly GameServerStub server;

	public GameServerJobsTests(GameServerFixture fixture) { server = fixture.Server; }

	[Fact]
	public void Job58_CommandRoundTripThroughNetGateway()
	{
		Boot.Start();
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == ShopScene.Name, 600));
		// Login joined: the server's account holds the auth key the client now sends.
		GamePlayer player = server.Player(_UD.I.localUserData.hsp_userSNO.ToString());
		Assert.Equal(GameMaster.Instance.authKey, player.AuthKey);

		player.Jewel = 5;
		_GD.I.SetServerTs(0);
		TorretiaNetManager net = null;
		NetGateway.Instance.callBuyCoin(300, 5, "cs1", n => net = n);
		Assert.True(StubEngine.RunUntil(() => net != null, 60));
		Assert.True(net.isSuccess);
		Assert.Equal(1, net.resultCode);
		// The reply's ts set the client's server clock.
		Assert.InRange(_GD.I.GetCurrTs() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -5, 5);
	}

	[Fact]
	public void Job58_ReplyWhoseHashDoesNotMatchIsRejected()
	{
		server.HashKey = "NOT_THE_CLIENTS_KEY";
		try
		{
			Boot.Start();
			// Login's join gets a reply hashed with another key: -9001, shown by the login alert.
			Assert.True(StubEngine.RunUntil(() => StubEngine.Find("AlertPopup") != null, 600));
			Assert.Contains("Critical Error - Hash is not match.", StubEngine.Log);
			Assert.EndsWith("(-9001)", StubEngine.Find("AlertLabel").GetComponent<UILabel>().text);
			Assert.Equal(LoginScene.Name, StubEngine.LoadedLevel);
		}
		finally
		{
			server.HashKey = GameServerStub.NET_HASHKEY;
		}
	}
}
