// Scene set-up "LobbyPanels": the lobby of "Shop" (ShopScene, reused as it is) reached straight from
// the start, plus the popup-panel buttons of the lobby: "Btn_Start" and "Btn_Gacha" (BtnAction with a
// UIPlayAnimation that opens the item panel / the lucky draw panel, and the fog shown behind it), a
// "PanelControl" they report to, and "Btn_CloseFog" (CloseFogControl). The balance table is loaded and
// the session's user data set up as the login does, with a coin balance, when nothing did so before.
// No game logic here.
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Start.Scenes
{
	public static class LobbyPanelsScene
	{
		public const string Name = "LobbyPanels";
		// The coins of the session when the lobby is entered without a login.
		public const int Coins = 1000;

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
			if (_UD.I.myItem == null)
			{
				_UD.I.clearAllUserData();
				_UD.I.myCoin = Coins;
			}

			ShopScene.Build();
			GameObject root = StubEngine.Find("UI Root");
			PanelControl control = ShopScene.Child(root, "PanelControl").AddComponent<PanelControl>();
			GameObject startFog = PanelButton(root, control, "Btn_Start", Panel(typeof(PanelController_Start), "obj_StartPanel"), "Fog_Start");
			PanelButton(root, control, "Btn_Gacha", Panel(typeof(PanelController_Gacha), "obj_GachaPanel"), "Fog_Gacha");
			CloseFogControl close = ShopScene.Child(root, "Btn_CloseFog").AddComponent<CloseFogControl>();
			close.panelControl = control;
			close.controlFog = startFog;
		}

		// A lobby panel (inactive under its controller), given the Animation a button plays on it.
		static Animation Panel(System.Type controller, string field)
		{
			Object ctrl = Object.FindObjectOfType(controller);
			GameObject panel = (GameObject)controller.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ctrl);
			return panel.AddComponent<Animation>();
		}

		// A button that opens the panel over its fog; returns the fog.
		static GameObject PanelButton(GameObject root, PanelControl control, string name, Animation panel, string fog)
		{
			GameObject button = ShopScene.Child(root, name);
			UIPlayAnimation play = button.AddComponent<UIPlayAnimation>();
			play.target = panel;
			play.clipName = "PanelOpen";
			play.enableThenPlay = true;
			BtnAction action = button.AddComponent<BtnAction>();
			action.panelControl = control;
			action.activeFog = ShopScene.Child(root, fog, false);
			return action.activeFog;
		}
	}
}
