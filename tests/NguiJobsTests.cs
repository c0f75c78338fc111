// The game's NGUI widget scripts through the NGUI, tk2d and inventory replacements, in the "Widgets"
// scene: root height, menu and popup widgets, hearts and coin fall, skill cooldown, equipped items.
using System.Linq;
using Start.Scenes;
using UnityEngine;
using Xunit;

public class NguiJobsTests
{
	static void Load()
	{
		StubEngine.Reset();
		Registry.RegisterAll();
		StubEngine.LoadScene(WidgetsScene.Name);
	}

	static T Get<T>(string name) where T : Component { return StubEngine.Find(name).GetComponent<T>(); }

	[Fact]
	public void Job3_RootHeightFollowsTallScreens()
	{
		Load();
		// 720 x 1280 is taller than 1.67, so the 720-wide layout gets 720 * 1280 / 720 = 1280 high.
		UIRoot root = Get<UIRoot>("UI Root");
		root.androidManualHeight = 1000;
		root.gameObject.SetActive(false);
		root.gameObject.SetActive(true);
		Assert.Equal(1280, root.androidManualHeight);
		StubEngine.RunFrames(1);
		Assert.Equal(2f / 1280, root.transform.localScale.y, 6);

		// Up to the accepted ratio the inspector height stays.
		GameObject wide = new GameObject("WideRoot");
		wide.SetActive(false);
		wide.AddComponent<UIRoot>().androidManualHeight = 1000;
		UIRootHelper helper = wide.AddComponent<UIRootHelper>();
		helper.manualWidth = 720;
		helper.maxAcceptAspectRatio = 1.8f;
		wide.SetActive(true);
		Assert.Equal(1000, wide.GetComponent<UIRoot>().androidManualHeight);
	}

	[Fact]
	public void Job32_MenuButtonsSwapPanelsAndLockThemselves()
	{
		Load();
		UIButton shop = Get<UIButton>("ShopBtn"), rank = Get<UIButton>("RankBtn");
		GameObject shopPanel = shop.GetComponent<UIPlayAnimation>().target.gameObject;
		StubEngine.RunFrames(1);
		StubEngine.Click("ShopBtn");
		Assert.True(shopPanel.activeSelf);
		Assert.False(shop.isEnabled);
		Assert.Equal("PanelMove", Get<ButtonControl>("Menu").currentClip);
		// The second panel re-enables every menu button and parks the first below, hidden.
		StubEngine.Click("RankBtn");
		Assert.False(shopPanel.activeSelf);
		Assert.Equal(-1400f, shopPanel.transform.localPosition.y);
		Assert.True(shop.isEnabled);
		Assert.False(rank.isEnabled);
		// A disabled button takes no click; EnableBtn brings it back.
		StubEngine.Click("RankBtn");
		Assert.False(rank.isEnabled);
		Get<EnableBtn>("EnableShop").targetBtn = rank;
		StubEngine.Click("EnableShop");
		Assert.True(rank.isEnabled);
		// Back clears the current panel's name.
		StubEngine.Click("Back");
		Assert.Null(Get<ButtonControl>("Menu").currentGo.name);
	}

	[Fact]
	public void Job32_PopupAndOptionWidgets()
	{
		Load();
		StubEngine.Click("OpenPopup");
		Assert.NotNull(StubEngine.Find("Popup"));
		// The close animation's end hides the popup and the bottom buttons together.
		StubEngine.Click("ClosePopup");
		Assert.Null(StubEngine.Find("Popup"));
		Assert.Null(StubEngine.Find("BottomBtns"));

		// The first enable checked Toggle2 from the inspector list; after that every child toggle
		// comes back checked whenever the panel is shown again.
		UIToggle t1 = Get<UIToggle>("Toggle1"), t2 = Get<UIToggle>("Toggle2");
		Assert.True(t2.value);
		StubEngine.RunFrames(1);
		StubEngine.Click("Toggle1");
		StubEngine.Click("Toggle2");
		Assert.False(t1.value || t2.value);
		StubEngine.Click("ResetOptions");
		Assert.True(Get<findChkbox>("Options").willReset);
		StubEngine.Click("HideOptions");
		StubEngine.Click("ShowOptions");
		Assert.True(t1.value && t2.value);
	}

	[Fact]
	public void Job35_HeartsLaidOutAndCoinFallRerolled()
	{
		Load();
		StubEngine.RunFrames(1);
		Transform[] hearts = StubEngine.Find("Hearts").GetComponentsInChildren<UISprite>().Select(s => s.transform).ToArray();
		Assert.Equal(new[] { "1", "2", "3", "4", "5" }, hearts.Select(h => h.name));
		Assert.Equal(new[] { 0f, 60f, 120f, 180f, 240f }, hearts.Select(h => h.localPosition.x));
		Assert.All(hearts, h => Assert.Equal("Heart_Icon", h.GetComponent<UISprite>().spriteName));

		GameMallCoinFall fall = Get<GameMallCoinFall>("CoinFall");
		for (int i = 0; i < 20; i++)
		{
			fall.gameObject.SendMessage("OnTriggerEnter", (Collider)null);
			Assert.InRange(fall.particleSystem.emissionRate, 3f, 24f);
			Assert.InRange(fall.particleSystem.lifetime, 3f, 6f);
			Assert.InRange(fall.particleSystem.startColor.a, .3f, 1f);
			Assert.InRange(fall.transform.localPosition.y, 1f, 4f);
		}
	}

	[Fact]
	public void Job57_SkillCooldownLabelSpriteAndUiAnimator()
	{
		Load();
		StubEngine.RunFrames(1);
		SkillButton skill = Get<SkillButton>("SkillBtn");
		Assert.False(skill.isFire());
		// A new button is usable before its first fire.
		Assert.True(skill.IsUseSkill());
		skill.Fire(2f);
		StubEngine.RunFrames(30);
		Assert.Equal(0.5f, Get<UISlider>("SkillBtn").sliderValue, 2);
		Assert.False(skill.IsUseSkill());
		StubEngine.RunFrames(31);
		Assert.False(skill.isFire());
		Assert.Equal(1f, Get<UISlider>("SkillBtn").sliderValue);
		// Usable once the cooldown ran out; using it starts the wait again.
		Assert.True(skill.IsUseSkill());
		Assert.False(skill.IsUseSkill());

		// "Touch to start" is 14 glyphs at half the font size: 20 * 7 + 10 wide, 20 * 1 + 4 high.
		Transform bg = StubEngine.Find("TipBg").transform;
		Assert.Equal(150f, bg.localScale.x);
		Assert.Equal(24f, bg.localScale.y);
		Get<UILabel>("TipLabel").text = "Go";
		StubEngine.RunFrames(1);
		Assert.Equal(30f, bg.localScale.x);

		// The UI animator keeps going at UI time (real time) when the game is paused: 15 frames of 1/30 s.
		Time.timeScale = 0f;
		tk2dUISpriteAnimator spinner = Get<tk2dUISpriteAnimator>("Spinner");
		float before = spinner.clipTime;
		StubEngine.RunFrames(15);
		Assert.Equal(0.5f, spinner.clipTime - before, 4);
		Time.timeScale = 1f;

		// The pulse grows towards twice its size and is back at its base size once disabled.
		Transform pulse = StubEngine.Find("Pulse").transform;
		StubEngine.RunFrames(5);
		Assert.InRange(pulse.localScale.x, 1.01f, 2f);
		pulse.GetComponent<EffectScale>().enabled = false;
		Assert.Equal(1f, pulse.localScale.x);
	}

	[Fact]
	public void Job72_ItemsEquippedFromTheDatabase()
	{
		Load();
		StubEngine.RunFrames(1);
		GameObject hero = StubEngine.Find("Hero");
		Assert.Null(hero.GetComponent<EquipItems>());
		Assert.Contains("Warning: Can't resolve the item ID of 99", StubEngine.Log);
		InvGameItem[] worn = hero.GetComponent<InvEquipment>().equippedItems;
		InvGameItem sword = worn[(int)InvBaseItem.Slot.Weapon - 1], helm = worn[(int)InvBaseItem.Slot.Head - 1];
		Assert.Equal("Sword", sword.baseItem.name);
		Assert.InRange(sword.itemLevel, 1, 10);
		Assert.InRange((int)sword.quality, 0, 11);
		Assert.Equal(3, helm.itemLevel);
		Assert.Equal(2, worn.Count(i => i != null));

		// Each click wears a random item of the first database.
		for (int i = 0; i < 10; i++) StubEngine.Click("RandomItem");
		Assert.True(worn.Count(i => i != null) > 2);
	}
}
