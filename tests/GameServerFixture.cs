// The game-server stand-in (stubs/GameServer, also Facebook Graph) for a test class:
// IClassFixture<GameServerFixture> starts it on a free port of 127.0.0.1 and points this process's
// settings (HSP_GS_ADDRESS, WWW_HOST_MAP) at it.
using System;
using GameServer;

public class GameServerFixture : IDisposable
{
	public readonly GameServerStub Server = GameServerStub.Start();

	public GameServerFixture() { GameServerStub.SetEnvironment(Server.Port); }

	public void Dispose() { Server.Stop(); }
}
