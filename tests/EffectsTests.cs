// The effect behaviours that work with the engine alone, in the "Effects" scene.
using Start.Scenes;
using UnityEngine;
using Xunit;

public class EffectsTests
{
	static void Load()
	{
		StubEngine.Reset();
		Registry.RegisterAll();
		StubEngine.LoadScene(EffectsScene.Name);
	}

	[Fact]
	public void RotatorsTurnAtTheirSpeed()
	{
		Load();
		GameObject camera = StubEngine.Find("Camera");
		StubEngine.RunFrames(30);
		Assert.Equal(40f, StubEngine.Find("Rotator").transform.eulerAngles.y, 2);
		// The demo camera orbits the rotator at 30 degrees a second, keeping its distance.
		Assert.Equal(-5f, camera.transform.position.x, 2);
		Assert.Equal(-8.66f, camera.transform.position.z, 2);
		CFX_Demo_RotateCamera.rotating = false;
		StubEngine.RunFrames(30);
		CFX_Demo_RotateCamera.rotating = true;
		Assert.Equal(-5f, camera.transform.position.x, 2);
	}

	[Fact]
	public void RandomDirGivesOnlyAYaw()
	{
		Load();
		Vector3 e = StubEngine.Find("RandomDir").transform.eulerAngles;
		Assert.Equal(0f, e.x, 2);
		Assert.Equal(0f, e.z, 2);
	}

	[Fact]
	public void OneShotEffectsGoOnceTheirParticlesStop()
	{
		Load();
		GameObject burst = StubEngine.Find("Burst"), pooled = StubEngine.Find("PooledBurst"), holder = StubEngine.Find("Holder");
		StubEngine.RunFrames(31);
		Assert.True(burst != null && burst.activeSelf);
		// The spark (0.5 s + 0.5 s) is gone at the 1 s poll, and its holder the next frame.
		Assert.True(holder == null);
		StubEngine.RunFrames(30);
		Assert.True(burst == null);
		Assert.True(pooled != null && pooled.activeSelf);
		StubEngine.RunFrames(30);
		Assert.True(pooled != null && !pooled.activeSelf);
	}

	[Fact]
	public void ThreadFixHoldsEmissionForOneFrame()
	{
		Load();
		ParticleSystem[] systems = StubEngine.Find("ThreadFix").GetComponentsInChildren<ParticleSystem>();
		Assert.Equal(2, systems.Length);
		Assert.All(systems, ps => Assert.False(ps.enableEmission));
		StubEngine.RunFrames(1);
		Assert.All(systems, ps => Assert.True(ps.enableEmission && ps.IsAlive(false)));
	}

	[Fact]
	public void SmallEffectsApplyTheirSettings()
	{
		Load();
		StubEngine.RunFrames(1);
		Assert.Equal(0, StubEngine.Find("Camera").GetComponent<Camera>().eventMask);
		Material[] materials = StubEngine.Find("Quad").GetComponent<Renderer>().sharedMaterials;
		Assert.Equal(3100, materials[0].renderQueue);
		Assert.Equal(3200, materials[1].renderQueue);
		GameMallCoinFall fall = StubEngine.Find("CoinFall").GetComponent<GameMallCoinFall>();
		Assert.InRange(fall.ranDomPly, 3, 24);
		Assert.InRange(fall.ranDomTime, 3, 6);
		Assert.Equal((float)fall.ranDomPly, fall.particleSystem.emissionRate);
		Assert.InRange(fall.transform.localPosition.z, -12f, -6f);
		// TempColControl hides its object half a second after it shows, also when it was hidden
		// during the wait and shown again.
		GameObject flash = StubEngine.Find("Flash");
		Assert.NotNull(flash);
		StubEngine.RunFrames(15);
		Assert.Null(StubEngine.Find("Flash"));
		flash.SetActive(true);
		StubEngine.RunFrames(5);
		flash.SetActive(false);
		flash.SetActive(true);
		StubEngine.RunFrames(20);
		Assert.False(flash.activeSelf);
	}
}
