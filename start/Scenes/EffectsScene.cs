// Scene set-up "Effects": the effect behaviours that work with the engine alone, on plain objects
// with the inspector values the code reads. No game logic here.
using UnityEngine;

namespace Start.Scenes
{
	public static class EffectsScene
	{
		public const string Name = "Effects";

		public static void Build()
		{
			GameObject rotator = new GameObject("Rotator");
			rotator.AddComponent<CFX2_AutoRotate>();

			GameObject camera = new GameObject("Camera");
			camera.transform.position = new Vector3(0, 2, -10);
			camera.AddComponent<ClearEventMask>();
			camera.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = rotator.transform;

			new GameObject("RandomDir").AddComponent<CFX_Demo_RandomDir>();

			// A one-shot burst (1 s of emission, particles live 0.5 s) that removes itself.
			GameObject burst = new GameObject("Burst");
			ParticleSystem ps = burst.AddComponent<ParticleSystem>();
			ps.loop = false; ps.duration = 1f; ps.lifetime = 0.5f;
			burst.AddComponent<CFX_AutoDestructShuriken>();

			// The same, only deactivated, as a pooled effect is.
			GameObject pooled = new GameObject("PooledBurst");
			ps = pooled.AddComponent<ParticleSystem>();
			ps.loop = false; ps.duration = 2f; ps.lifetime = 0.5f;
			pooled.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;

			// A holder that goes once its one-shot child has gone.
			GameObject holder = new GameObject("Holder");
			holder.AddComponent<CFX_AutodestructWhenNoChildren>();
			GameObject spark = new GameObject("Spark");
			spark.transform.parent = holder.transform;
			ps = spark.AddComponent<ParticleSystem>();
			ps.loop = false; ps.duration = 0.5f; ps.lifetime = 0.5f;
			spark.AddComponent<CFX_AutoDestructShuriken>();

			// Two child systems started together a frame after Awake.
			GameObject fix = new GameObject("ThreadFix");
			fix.AddComponent<CFX_ShurikenThreadFix>();
			for (int i = 0; i < 2; i++)
			{
				GameObject child = new GameObject("Child" + i);
				child.transform.parent = fix.transform;
				child.AddComponent<ParticleSystem>();
			}

			GameObject flash = new GameObject("Flash");
			flash.AddComponent<TempColControl>();

			GameObject quad = new GameObject("Quad");
			quad.AddComponent<Renderer>().sharedMaterials = new[] { new Material(), new Material() };
			SetRenderQueue queue = quad.AddComponent<SetRenderQueue>();
			queue.queue = 3000;
			queue.queues = new[] { 3100, 3200 };

			GameObject mall = new GameObject("Mall");
			GameObject coins = new GameObject("CoinFall");
			coins.transform.parent = mall.transform;
			coins.AddComponent<ParticleSystem>();
			coins.AddComponent<GameMallCoinFall>();
		}
	}
}
