// The start: loads a scene (default "CutScene") and reads commands from standard input, one a line,
// printing the game's Debug.Log lines as they come (see README.md).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Start
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string scene = "CutScene";
			string data = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--data" && i + 1 < args.Length) StubEngine.PersistentDataPath = data = Path.GetFullPath(args[++i]);
				else scene = args[i];
			}
			// The game-server stand-in (also Facebook Graph), unless HSP_GS_ADDRESS names one already, and
			// the HSP platform stand-in keep their state in the --data folder, as the device keeps its saves.
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("HSP_GS_ADDRESS")))
				GameServer.GameServerStub.SetEnvironment(GameServer.GameServerStub.Start(0, data == null ? null : Path.Combine(data, "gameserver.json")).Port);
			if (data != null) HSPUnityPluginController.stubKeepState(Path.Combine(data, "hsp-platform.json"));
			Scenes.Registry.RegisterAll();
			StubEngine.LoadScene(scene);
			string line;
			while (!StubEngine.QuitRequested && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				if (line == "quit") break;
				try { Execute(line); }
				catch (Exception e) { Console.WriteLine("command failed: " + e.Message); }
			}
			if (StubEngine.QuitRequested) Console.WriteLine("Application.Quit");
			return 0;
		}

		// Input commands run the frames that deliver them (press/type/key 1, tap 2, swipe 4).
		static void Execute(string line)
		{
			string[] p = line.Split(' ', 2);
			string arg = p.Length > 1 ? p[1].Trim() : "";
			switch (p[0])
			{
				case "load": StubEngine.LoadScene(arg); break;
				case "run": StubEngine.RunFrames(int.Parse(arg)); break;
				case "click": if (!StubEngine.Click(arg)) Console.WriteLine("no active object '" + arg + "'"); break;
				case "press": StubEngine.PressButton(arg); StubEngine.RunFrames(1); break;
				case "type":
					string[] t = arg.Split(' ', 2);
					StubEngine.TypeText(int.Parse(t[0]), t.Length > 1 ? t[1] : "");
					StubEngine.RunFrames(1);
					break;
				case "input": SetInput(arg); break;
				case "swipe": StubEngine.Swipe(arg); StubEngine.RunFrames(4); break;
				case "tap":
					string[] xy = arg.Split(' ');
					StubEngine.Tap(float.Parse(xy[0]), float.Parse(xy[1]));
					StubEngine.RunFrames(2);
					break;
				case "key": StubEngine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); StubEngine.RunFrames(1); break;
				case "background": StubEngine.Background(float.Parse(arg)); StubEngine.RunFrames(1); break;
				case "show": Console.WriteLine(StubEngine.Show()); ShowComing(); break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}

		// In a run, the bubbles and coins out of GameManager's pools (active, named after a pool) ahead of
		// the player, nearest first: name, lane (0-6: GameManager spaces its 7 lanes 4 apart, lane 3 in
		// the middle) and distance.
		static void ShowComing()
		{
			GameManager gm = (GameManager)UnityEngine.Object.FindObjectOfType(typeof(GameManager));
			if (gm == null || gm.ObjPools == null) return;
			float z = gm.playerController.position.z;
			List<GameObject> coming = StubEngine.Objects().FindAll(go => go.activeInHierarchy && gm.ObjPools.ContainsKey(go.name) && go.transform.position.z > z);
			coming.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
			Console.WriteLine("coming:");
			foreach (GameObject go in coming)
				Console.WriteLine("  " + go.name + " lane " + ((int)Math.Round(go.transform.position.x / 4f) + 3) + " distance " + (go.transform.position.z - z).ToString("F1"));
		}

		// input NAME TEXT: sets the value of the UIInput on the active object NAME.
		static void SetInput(string arg)
		{
			string[] p = arg.Split(' ', 2);
			GameObject go = StubEngine.Find(p[0]);
			UIInput[] inputs = go == null ? new UIInput[0] : go.GetComponentsInChildren<UIInput>();
			if (inputs.Length == 0) { Console.WriteLine("no active UIInput on '" + p[0] + "'"); return; }
			inputs[0].value = p.Length > 1 ? p[1] : "";
		}
	}
}
