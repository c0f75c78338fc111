// The way in for the tests of the flow (boot -> Login -> Shop): a fresh install (new save folder,
// fresh platform) started at the boot scene, as the start loads it, and run on into the lobby.
using System;
using System.Reflection;
using Start.Scenes;
using UnityEngine;
using Xunit;

static class Boot
{
	/// <summary>A fresh install started at the boot scene.</summary>
	public static void Start()
	{
		StubEngine.Reset();
		StubEngine.Echo = false;
		HSPUnityPluginController.stubReset();
		// Play Games' events are static: the PluginManagers of earlier tests in this process stay hooked.
		foreach (FieldInfo f in typeof(GPGManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
		Registry.RegisterAll();
		AdXTracking.Reports.Clear();
		StubEngine.LoadScene(CutSceneScene.Name);
	}

	/// <summary>... run through Login into the lobby.</summary>
	public static void ToLobby()
	{
		Start();
		WaitForLobby();
	}

	public static void WaitForLobby()
	{
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == ShopScene.Name, 600));
		StubEngine.RunFrames(2);
	}

	/// <summary>Logs in again (as ToastScene or a Facebook mapping does) and waits for the lobby.</summary>
	public static void Relogin()
	{
		StubEngine.LoadScene(LoginScene.Name);
		StubEngine.RunFrames(1);
		WaitForLobby();
	}
}
