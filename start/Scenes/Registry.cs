// Registers every scene set-up of this namespace (a static class with `const string Name` and
// `static void Build()`) with the engine stand-in under its scene name.
using System;
using System.Reflection;
using UnityEngine;

namespace Start.Scenes
{
	public static class Registry
	{
		public static void RegisterAll()
		{
			foreach (Type t in typeof(Registry).Assembly.GetTypes())
			{
				if (t.Namespace != "Start.Scenes" || !t.IsAbstract || !t.IsSealed) continue;
				FieldInfo name = t.GetField("Name", BindingFlags.Public | BindingFlags.Static);
				MethodInfo build = t.GetMethod("Build", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
				if (name != null && name.IsLiteral && build != null)
					StubEngine.RegisterScene((string)name.GetValue(null), (Action)Delegate.CreateDelegate(typeof(Action), build));
			}
			// 2D Toolkit's UI manager, which is not here, steps the UI clock every frame.
			StubEngine.EachFrame = tk2dUITime.Update;
		}
	}
}
