// Scene set-up "Login": the LoginManager that starts the scene, with the loading popup and the login
// error popup it hands to PluginManager (the popup's OK button calls PluginManager's
// Play_AlertOk_CB), and the "HSPUnityPlugin" object with HSPUnityPluginController that the HSP SDK
// needs (HSPCore.CreateInstance names it to the platform, which answers through it), made as
// HSPExample.Start makes it: once per run, kept across scenes. No game logic here.
using System.IO;
using UnityEngine;

namespace Start.Scenes
{
	public static class LoginScene
	{
		public const string Name = "Login";

		public static void Build()
		{
			ShopScene.RegisterFont();
			if (StubEngine.Find("HSPUnityPlugin") == null)
			{
				GameObject plugin = new GameObject("HSPUnityPlugin");
				plugin.AddComponent<HSPUnityPluginController>();
				Object.DontDestroyOnLoad(plugin);
			}

			GameObject root = new GameObject("UI Root");
			GameObject loading = ShopScene.Child(root, "LoadingPopup", false);
			ShopScene.Child(loading, "LoadingLabel").AddComponent<UILabel>().text = "Loading...";
			GameObject alert = ShopScene.Child(root, "AlertPopup", false);
			UILabel alertLabel = ShopScene.Child(alert, "AlertLabel").AddComponent<UILabel>();
			ShopScene.Child(alert, "AlertOk").AddComponent<UIButton>().onClick.Add(new EventDelegate(() => PluginManager.Instance.Play_AlertOk_CB()));

			LoginManager login = new GameObject("LoginManager").AddComponent<LoginManager>();
			ShopScene.Set(login, "loadingPopup", loading);
			ShopScene.Set(login, "alertPopup", alert);
			ShopScene.Set(login, "alertLabel", alertLabel);
		}

		/// <summary>The balance table and the session's user data as LoginManager loads them, for the
		/// set-ups the start loads directly; nothing when they are there already.</summary>
		internal static void LoadData()
		{
			if (!_IDM.I.endLoad_Balence())
			{
				// The language file names this font; it is looked up when the data is first loaded.
				if (!_IDM.I.endLoad()) ShopScene.RegisterFont();
				_IDM.I.Setbalence(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Balance.txt")));
				_GD.I.InitGameData();
				_GD.I.CreateValue();
			}
			if (_UD.I.myItem == null) _UD.I.clearAllUserData();
		}
	}
}
