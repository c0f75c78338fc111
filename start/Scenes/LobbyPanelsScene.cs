// Scene set-up "LobbyPanels": the lobby of "Shop" (ShopScene, reused as it is) reached straight from
// the start, without a login: the balance table is loaded and the session's user data set up as the
// Login starter (LoginManager) does, when nothing did so before. No game logic here.

namespace Start.Scenes
{
	public static class LobbyPanelsScene
	{
		public const string Name = "LobbyPanels";

		public static void Build()
		{
			LoginScene.LoadData();
			ShopScene.Build();
		}
	}
}
