// Scene set-up "CutScene", the boot scene: CutSceneManager with the two prefabs it instantiates,
// ResourceBGM (BgmManager with blank clips) and ResourcePool (SpawnPools with its three SpawnPool
// children). No game logic here.
using UnityEngine;

namespace Start.Scenes
{
	public static class CutSceneScene
	{
		public const string Name = "CutScene";

		public static void Build()
		{
			ShopScene.RegisterFont();

			GameObject bgm = StubEngine.CreatePrefab("ResourceBGM");
			BgmManager music = bgm.AddComponent<BgmManager>();
			music.bgmClips = Clips("Bgm", 4);
			music.introClips = Clips("Intro", 1);
			music.seasonClips = Clips("Season", 1);
			music.gameoverClip = Clip("Gameover");
			music.timeOffClip = Clip("TimeOff");
			music.coinClip = Clip("Coin");
			music.startShieldClip = Clip("StartShield");
			music.useShieldClip = Clip("UseShield");
			music.gogoBombClip = Clip("GogoBomb");
			music.charMotionClip = Clip("CharMotion");
			music.lostCharClip = Clip("LostChar");
			// One per character (the balance's CHAR_COUNT).
			music.addCharClips = Clips("AddChar", 23);
			music.comboClips = Clips("Combo", 23);
			music.feverReadyClips = Clips("FeverReady", 23);
			music.skillClips = Clips("Skill", 23);
			music.buttonClips = Clips("Button", 23);
			music.uiBtnClip = Clip("UI_Btn");
			music.uiYahoClip = Clip("UI_Yaho");

			GameObject pool = StubEngine.CreatePrefab("ResourcePool");
			AddPools(pool);

			CutSceneManager cut = new GameObject("CutSceneManager").AddComponent<CutSceneManager>();
			ShopScene.Set(cut, "ResourceBGM", bgm);
			ShopScene.Set(cut, "ResourcePool", pool);
		}

		/// <summary>The SpawnPools of ResourcePool, with its three SpawnPool children.</summary>
		internal static void AddPools(GameObject pool)
		{
			SpawnPools pools = pool.AddComponent<SpawnPools>();
			pools.spawnDust = ShopScene.Child(pool, "SpawnDust").AddComponent<SpawnPool>();
			pools.spawnPoolObject = ShopScene.Child(pool, "SpawnPoolObject").AddComponent<SpawnPool>();
			pools.spawnPoolParticle = ShopScene.Child(pool, "SpawnPoolParticle").AddComponent<SpawnPool>();
		}

		static AudioClip Clip(string name)
		{
			return new AudioClip { name = name };
		}

		static AudioClip[] Clips(string name, int count)
		{
			AudioClip[] clips = new AudioClip[count];
			for (int i = 0; i < count; i++) clips[i] = Clip(name + i);
			return clips;
		}
	}
}
