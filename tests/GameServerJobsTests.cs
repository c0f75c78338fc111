// A game-server command through NetGateway (hash, cipher, reply check, server clock) against
// the game-server stand-in, in the flow the start program runs (boot -> Login joins -> Shop).
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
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

	[Fact]
	public void Job58_RequestWaitsForTheServerAddressToLoad()
	{
		Boot.ToLobby();
		string address = Environment.GetEnvironmentVariable("HSP_GS_ADDRESS");
		try
		{
			// The service properties give no address yet: the request waits for it.
			Environment.SetEnvironmentVariable("HSP_GS_ADDRESS", null);
			TorretiaNetManager net = null;
			NetGateway.Instance.callChangeFlag("KR", n => net = n);
			StubEngine.RunFrames(10);
			Assert.Null(net);
			Environment.SetEnvironmentVariable("HSP_GS_ADDRESS", address);
			Assert.True(StubEngine.RunUntil(() => net != null, 60));
			Assert.True(net.isSuccess);
			Assert.Equal("KR", server.Player(_UD.I.localUserData.hsp_userSNO.ToString()).Flag);
		}
		finally
		{
			Environment.SetEnvironmentVariable("HSP_GS_ADDRESS", address);
		}
	}

	[Fact]
	public void Job58_ShortErrorBodyFailsTheRequest()
	{
		Boot.ToLobby();
		// A server in front of the game server answers with a short text instead of hash and cipher text.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		var front = new HttpListener();
		front.Prefixes.Add("http://127.0.0.1:" + port + "/");
		front.Start();
		Task.Run(async () => {
			while (front.IsListening)
			{
				HttpListenerContext context = await front.GetContextAsync();
				byte[] body = Encoding.UTF8.GetBytes("Bad Gateway");
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		});
		string address = Environment.GetEnvironmentVariable("HSP_GS_ADDRESS");
		try
		{
			Environment.SetEnvironmentVariable("HSP_GS_ADDRESS", "127.0.0.1:" + port);
			TorretiaNetManager net = null;
			NetGateway.Instance.callChangeFlag("KR", n => net = n);
			Assert.True(StubEngine.RunUntil(() => net != null, 60));
			Assert.False(net.isSuccess);
			Assert.Equal(-9001, net.resultCode);
		}
		finally
		{
			Environment.SetEnvironmentVariable("HSP_GS_ADDRESS", address);
			front.Close();
		}
	}
}
