// Scene set-up "LobbyPanels": the lobby of "Shop" (ShopScene, reused as it is) reached straight from
// the start, without a login: the balance table is loaded and the session's user data set up as the
// Login starter (LoginManager) does, when nothing did so before. No game logic here.
using System.IO;
using UnityEngine;

namespace Start.Scenes
{
	public static class LobbyPanelsScene
	{
		public const string Name = "LobbyPanels";

		public static void Build()
		{
			// The language file names this font; it is looked up when the data is first loaded.
			ShopScene.RegisterFont();
			if (!_IDM.I.endLoad_Balence())
			{
				_IDM.I.Setbalence(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Balance.txt")));
				_GD.I.InitGameData();
				_GD.I.CreateValue();
			}
			if (_UD.I.myItem == null) _UD.I.clearAllUserData();
			ShopScene.Build();
		}
	}
}
