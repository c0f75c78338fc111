// Runs the game-server stand-in on its own: port from the first argument or GAME_SERVER_PORT, a
// free one by default. Prints the address and serves until standard input closes or a line "quit".
using System;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
			int port = string.IsNullOrEmpty(setting) ? 0 : int.Parse(setting);
			GameServerStub server = GameServerStub.Start(port);
			Console.WriteLine("game server stand-in on " + server.Address);
			string line;
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			}
			server.Stop();
		}
	}
}
