// Scene set-up "Widgets": the game's small NGUI widget scripts (UI aspect fix, panel navigation buttons,
// lobby hearts and coin fall, skill button, label-matched sprite, tk2d UI animator, inventory demo) on
// named objects with the inspector values they read. No game logic here.
using System.Collections.Generic;
using UnityEngine;

namespace Start.Scenes
{
	public static class WidgetsScene
	{
		public const string Name = "Widgets";

		/// <summary>
		/// Creates the UI root first, then the four widget groups. None of the groups uses an
		/// object made by another.
		/// </summary>
		public static void Build()
		{
			// UI root for a 720-wide layout; the helper stretches its height on tall screens.
			GameObject root = new GameObject("UI Root");
			root.AddComponent<UIRoot>().androidManualHeight = 1280;
			root.AddComponent<UIRootHelper>().manualWidth = 720;

			BuildPanelNavigation();
			BuildLobby();
			BuildInGameWidgets();
			BuildInventory();
		}

		/// <summary>
		/// Makes a new GameObject with the given name. With a null parent it is left at the scene
		/// root, which is how the panels and the popup in this scene are placed.
		/// </summary>
		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent.transform;
			return go;
		}

		/// <summary>
		/// Adds a child called "Label" that carries a UILabel with the given text, then returns the
		/// outer object. Components the caller adds therefore land on the outer object and never on
		/// the label.
		/// </summary>
		static GameObject Labelled(GameObject parent, string name, string text)
		{
			GameObject go = Child(parent, name);
			Child(go, "Label").AddComponent<UILabel>().text = text;
			return go;
		}

		/// <summary>
		/// The UIButton sits on the outer object next to its "Label" child. Callers that need the
		/// GameObject reach it through btn.gameObject.
		/// </summary>
		static UIButton Button(GameObject parent, string name, string text)
		{
			return Labelled(parent, name, text).AddComponent<UIButton>();
		}

		static void BuildPanelNavigation()
		{
			// Two lobby panels, hidden until their menu button plays them in.
			GameObject shopPanel = Labelled(null, "ShopPanel", "Shop panel");
			// The Animation is added before the panel is hidden, so MenuButton can find it with
			// GetComponent and use it as the play target.
			shopPanel.AddComponent<Animation>();
			shopPanel.SetActive(false);
			GameObject rankPanel = Labelled(null, "RankPanel", "Rank panel");
			rankPanel.AddComponent<Animation>();
			rankPanel.SetActive(false);

			GameObject menu = new GameObject("Menu");
			ButtonControl control = menu.AddComponent<ButtonControl>();
			UIButton shopBtn = Button(menu, "ShopBtn", "Shop");
			UIButton rankBtn = Button(menu, "RankBtn", "Rank");
			// Both menu buttons are listed on the one ButtonControl, and MenuButton gives each of
			// them a ManageBtn that points back at this same control.
			control.btns = new[] { shopBtn, rankBtn };
			MenuButton(shopBtn, shopPanel, "PanelMove", control);
			MenuButton(rankBtn, rankPanel, "PanelSlide", control);

			// EnableBtn gets the shop button itself, while btnBack gets the ButtonControl shared
			// by the menu buttons.
			Labelled(menu, "EnableShop", "Enable shop").AddComponent<EnableBtn>().targetBtn = shopBtn;
			Labelled(menu, "Back", "Back").AddComponent<btnBack>().tempBtn = control;

			// A popup opened by a button event and closed by its close animation's end.
			GameObject bottom = Labelled(null, "BottomBtns", "Bottom buttons");
			GameObject popup = Labelled(null, "Popup", "Popup");
			popup.AddComponent<Animation>();
			// PanelActivation on the popup keeps the BottomBtns object, which lives at the scene
			// root rather than under the popup.
			PanelActivation activation = popup.AddComponent<PanelActivation>();
			activation.bottomBtns = bottom;
			UIPlayAnimation close = Button(popup, "ClosePopup", "Close").gameObject.AddComponent<UIPlayAnimation>();
			close.target = popup.GetComponent<Animation>();
			close.clipName = "PopupClose";
			// The finish callback names AfterMove as a string, so PanelActivation must keep a
			// method of exactly that name for the close animation's end to reach it.
			close.onFinished.Add(new EventDelegate(activation, "AfterMove"));
			popup.SetActive(false);
			ShopScene.Activates(Button(null, "OpenPopup", "Open popup"), popup, true);

			// Option checkboxes that come back checked each time the panel is shown.
			GameObject options = new GameObject("Options");
			findChkbox chk = options.AddComponent<findChkbox>();
			List<UIToggle> toggles = new List<UIToggle>();
			for (int i = 1; i <= 2; i++)
			{
				UIToggle t = Labelled(options, "Toggle" + i, "Option " + i).AddComponent<UIToggle>();
				// i runs from 1 to 2, so Toggle1 starts checked and Toggle2 unchecked. The array
				// built below keeps that order.
				t.value = i == 1;
				toggles.Add(t);
			}
			chk.selectBoxes = toggles.ToArray();
			// DeactivateBtn's field named shopPanel receives the options' findChkbox here, not the
			// ShopPanel object.
			Labelled(options, "ResetOptions", "Reset").AddComponent<DeactivateBtn>().shopPanel = chk;
			ShopScene.Activates(Button(null, "HideOptions", "Hide options"), options, false);
			ShopScene.Activates(Button(null, "ShowOptions", "Show options"), options, true);
		}

		/// <summary>
		/// The panel must already carry an Animation, because the play target is read with
		/// GetComponent; without one, target is left null. Each call adds one UIPlayAnimation and
		/// one ManageBtn to the button.
		/// </summary>
		static void MenuButton(UIButton btn, GameObject panel, string clip, ButtonControl control)
		{
			UIPlayAnimation play = btn.gameObject.AddComponent<UIPlayAnimation>();
			play.target = panel.GetComponent<Animation>();
			play.clipName = clip;
			// Set on every menu button, since each panel passed in has been deactivated before
			// this call.
			play.enableThenPlay = true;
			btn.gameObject.AddComponent<ManageBtn>().tempBtn = control;
		}

		static void BuildLobby()
		{
			GameObject heart = StubEngine.CreatePrefab("Heart");
			heart.AddComponent<UISprite>().spriteName = "Heart_Icon";
			GameObject hearts = new GameObject("Hearts");
			UIGrid grid = hearts.AddComponent<UIGrid>();
			grid.cellWidth = 60;
			grid.cellHeight = 60;
			// SortHeart and the UIGrid share the Hearts object. The Heart template it receives is
			// not parented under Hearts.
			SortHeart sort = hearts.AddComponent<SortHeart>();
			sort.heart = heart;
			sort.heartCount = 5;

			GameObject mall = new GameObject("Mall");
			GameObject coins = Child(mall, "CoinFall");
			// The ParticleSystem is added first, so it is already on CoinFall when
			// GameMallCoinFall is attached.
			coins.AddComponent<ParticleSystem>();
			coins.AddComponent<GameMallCoinFall>();
		}

		static void BuildInGameWidgets()
		{
			GameObject skill = new GameObject("SkillBtn");
			skill.AddComponent<UISlider>();
			// SkillButton sits on the same object as the UISlider. Its foreground field points at
			// the child GameObject, not at the UISprite on it.
			SkillButton sb = skill.AddComponent<SkillButton>();
			GameObject fg = Child(skill, "Foreground");
			fg.AddComponent<UISprite>().spriteName = "Skill_Cool";
			sb.foreground = fg;

			GameObject tip = new GameObject("Tip");
			UILabel label = Child(tip, "TipLabel").AddComponent<UILabel>();
			label.text = "Touch to start";
			label.transform.localScale = new Vector3(20, 20, 1);
			UISlicedSprite bg = Child(tip, "TipBg").AddComponent<UISlicedSprite>();
			bg.spriteName = "Tip_Bg";
			// The matcher sits on the parent Tip, while the label and the sliced background it
			// links are sibling children beneath it.
			SpriteMatchTextLength match = tip.AddComponent<SpriteMatchTextLength>();
			match.textToMatch = label;
			match.slicedTexture = bg;
			match.xOffset = 10;
			match.yOffset = 4;

			tk2dUISpriteAnimator spinner = new GameObject("Spinner").AddComponent<tk2dUISpriteAnimator>();
			spinner.clipFrames = new[] { "Spin0", "Spin1", "Spin2", "Spin3" };
			spinner.fps = 8;

			GameObject pulse = new GameObject("Pulse");
			pulse.AddComponent<UISprite>().spriteName = "Go_Mark";
			// EffectScale is added with no fields set, so it keeps its defaults alongside the
			// Go_Mark sprite.
			pulse.AddComponent<EffectScale>();
		}

		static void BuildInventory()
		{
			InvDatabase db = new GameObject("ItemDB").AddComponent<InvDatabase>();
			// Ids 0 to 3 follow list order. Helm's level range of 3 to 3 allows a single level,
			// while Boots spans 1 to 20.
			db.items.Add(Item(0, "Sword", InvBaseItem.Slot.Weapon, 1, 10));
			db.items.Add(Item(1, "Shield", InvBaseItem.Slot.Shield, 5, 15));
			db.items.Add(Item(2, "Helm", InvBaseItem.Slot.Head, 3, 3));
			db.items.Add(Item(3, "Boots", InvBaseItem.Slot.Feet, 1, 20));

			GameObject hero = new GameObject("Hero");
			InvEquipment equipment = hero.AddComponent<InvEquipment>();
			// Ids 0 and 2 are the Sword and the Helm in the database above; 99 matches no item
			// there.
			hero.AddComponent<EquipItems>().itemIDs = new[] { 0, 2, 99 };
			// EquipRandomItem is handed the InvEquipment created just above on the Hero object.
			Labelled(null, "RandomItem", "Random item").AddComponent<EquipRandomItem>().equipment = equipment;
		}

		/// <summary>
		/// Builds a fresh InvBaseItem on each call with only id, name, slot and the minimum and
		/// maximum item level set. Every other field keeps its default.
		/// </summary>
		static InvBaseItem Item(int id, string name, InvBaseItem.Slot slot, int minLevel, int maxLevel)
		{
			InvBaseItem item = new InvBaseItem();
			item.id = id;
			item.name = name;
			item.slot = slot;
			item.minItemLevel = minLevel;
			item.maxItemLevel = maxLevel;
			return item;
		}
	}
}
