// Scene set-up "InGame": the run (GameManager with IngameUiManager, PlayerMove, CurveShaderManager,
// RefContainer, the skill buttons, items, result marks, pause menu, more-play and pass-gogo popups,
// jewel shop, network error popup, tutorial panel), named as the code finds them, with the inspector
// values the code reads: blank placeholders for art, plainest values for the tables. The pool prefabs
// (Resources/Prefabs/Pools) and map blocks (Resources/Prefabs/...) are registered as blank objects with
// the components the code gets from them. Loaded straight from the start, it also makes sure what the
// boot and login scenes leave behind is there: the SpawnPools (CutScene's ResourcePool) and the data
// (Balance.txt and the session's user data, as the Login starter loads them). ResultPanel makes the
// lobby's result panel (ShopManager.resultView) for the "Shop" set-up. No game logic here.
using System.Collections.Generic;
using UnityEngine;

namespace Start.Scenes
{
	public static class InGameScene
	{
		public const string Name = "InGame";

		/// <summary>
		/// Sizes every per-lane array (dusts, score huds, time-stop huds); it matches the largest
		/// lane count among the map blocks registered in Build.
		/// </summary>
		const int Lanes = 7;
		/// <summary>
		/// Sizes the character buttons, their guides, the tutorial taps and the result panel's
		/// start characters.
		/// </summary>
		const int Buttons = 5;

		public static void Build()
		{
			// What the boot and login scenes leave behind, made here when the start loads the run directly.
			if (Object.FindObjectOfType(typeof(SpawnPools)) == null) CutSceneScene.AddPools(new GameObject("ResourcePool"));
			LoginScene.LoadData();
			// For example, with eight CHAR_LIST values chars is 7, covering indices 0 to 6 and
			// leaving the last value out.
			int chars = System.Enum.GetValues(typeof(CHAR_LIST)).Length - 1;	// every character and GOGO

			// Pool prefabs: one bubble per character, the coin (tag "coin", a trigger the runner's
			// collider meets).
			string[] crystals = new string[chars];
			for (int i = 0; i < chars; i++)
			{
				// The bare name, such as "Bubble_" plus the first CHAR_LIST name for i 0, is what
				// gm.crystals receives; the registered path adds the pool folder in front.
				crystals[i] = "Bubble_" + (CHAR_LIST)i;
				StubEngine.RegisterResource("Prefabs/Pools/" + crystals[i], StubEngine.CreatePrefab(crystals[i]));
			}
			GameObject coin = StubEngine.CreatePrefab("Coin");
			// The coin is the trigger side of a pickup; the Body colliders that Character makes
			// are not triggers.
			coin.tag = "coin";
			BoxCollider coinBox = coin.AddComponent<BoxCollider>();
			coinBox.isTrigger = true;
			coinBox.size = new Vector3(2, 2, 2);
			// Registered under "Coin", the same name gm.coinObjs lists later.
			StubEngine.RegisterResource("Prefabs/Pools/Coin", coin);

			// Map blocks 0{theme}_map_0{lanes}/block{n} and the checkpoint pieces.
			string[] longMaps = { "Spring", "Summer", "Winter", "Volcano" };
			// One entry per MAPLINE_STATE value before MAX, each holding five checkpoint pieces.
			ShortMap[] checkpointMaps = new ShortMap[(int)MAPLINE_STATE.MAX];
			for (int s = 0; s < checkpointMaps.Length; s++)
			{
				checkpointMaps[s] = new ShortMap();
				checkpointMaps[s].mapName = ((MAPLINE_STATE)s).ToString();
				checkpointMaps[s].shortMap = new string[5];
				for (int l = 0; l < 5; l++)
				{
					// l + 3 gives the suffixes _03 to _07, one per lane count from 3 to 7; for
					// example, l 0 for a state named X yields checkpoint_X_03.
					checkpointMaps[s].shortMap[l] = "checkpoint_" + checkpointMaps[s].mapName + "_0" + (l + 3);
					StubEngine.RegisterResource("Prefabs/" + checkpointMaps[s].shortMap[l], StubEngine.CreatePrefab(checkpointMaps[s].shortMap[l]));
				}
			}
			// 4 themes × 5 lane counts × 5 blocks makes 100 paths; theme 2, lanes 4, block 3 gives
			// Prefabs/02_map_04/block3. The literal 0 prefix holds only while theme and lane
			// numbers stay single-digit.
			for (int theme = 1; theme <= longMaps.Length; theme++)
				for (int lanes = 3; lanes <= 7; lanes++)
					for (int block = 1; block <= 5; block++)
					{
						string path = string.Format("0{0}_map_0{1}/block{2}", theme, lanes, block);
						StubEngine.RegisterResource("Prefabs/" + path, StubEngine.CreatePrefab("block" + block));
					}

			GameObject gmGo = new GameObject("GameManager");
			// AddComponent runs the GameManager's Awake immediately, before any field below is
			// set; the fields are all in place by Start.
			GameManager gm = gmGo.AddComponent<GameManager>();

			// The runner: moves forward, carries the characters, the dusts and the camera.
			GameObject player = new GameObject("Player");
			gm.playerController = player.transform;
			gm.playerMove = player.AddComponent<PlayerMove>();
			// The camera is a child of the runner, so it moves with it.
			GameObject camera = Child(player, "Main Camera");
			camera.transform.localPosition = new Vector3(0, 12, -14);
			camera.AddComponent<Camera>();
			gm.cameraMove = camera.AddComponent<CameraMove>();
			gm.runDusts = new Transform[Lanes];
			gm.walkDusts = new Transform[Lanes];
			gm.feverDust = new GameObject[Lanes];
			for (int i = 0; i < Lanes; i++)
			{
				// Every lane's dusts start hidden under the runner.
				gm.runDusts[i] = Hidden(player, "RunDust" + i).transform;
				gm.walkDusts[i] = Hidden(player, "WalkDust" + i).transform;
				gm.feverDust[i] = Hidden(player, "FeverDust" + i);
			}

			// Characters: one prefab each (every costume slot the same), with an Animation and, on a
			// child, the collider that picks up coins.
			gm.playerObjInfo = new PlayerObjectsInfo[chars];
			for (int i = 0; i < chars; i++)
			{
				Transform prefab = Character(((CHAR_LIST)i).ToString()).transform;
				gm.playerObjInfo[i] = new PlayerObjectsInfo();
				// Five costume slots, all pointing at the same prefab.
				gm.playerObjInfo[i].obj = new[] { prefab, prefab, prefab, prefab, prefab };
			}
			// GOGO is made like a character but also gets a CharInfos whose runDustGo and
			// effects.runDust name the same dust object.
			GameObject gogo = Character("GOGO");
			GameObject gogoDust = StubEngine.CreatePrefab("RunDust");
			gogoDust.transform.parent = gogo.transform;
			CharInfos gogoInfos = gogo.AddComponent<CharInfos>();
			gogoInfos.runDustGo = gogoDust;
			gogoInfos.effects = new CharHaveEffect();
			gogoInfos.effects.runDust = gogoDust.transform;
			gm.gogoObj = gogo.transform;
			// These are names, not objects: they must match the pool names registered above,
			// without the Prefabs/Pools/ folder.
			gm.crystals = crystals;
			gm.coinObjs = new[] { "Coin" };

			// Tables: three maps (3, 4 and 5 lanes), curves per checkpoint, two fever phases, the
			// needed colours per row width, more distance below level 3.
			gm.anyMapsForBeginner = Maps(28f);
			gm.anyMapsForNormal = Maps(34f);
			// This is the beginner list instance itself, so a change made through either field
			// shows in both.
			gm.anyMapsAt1000M = gm.anyMapsForBeginner;
			gm.mapCurves = new[] { Curve(MAPCURVE_UPDOWN.NORMAL, MAPCURVE_SIDE.NORMAL), Curve(MAPCURVE_UPDOWN.UP, MAPCURVE_SIDE.RIGHT), Curve(MAPCURVE_UPDOWN.DOWN, MAPCURVE_SIDE.LEFT) };
			// Two phases; their count also decides how many fever bars BuildUi makes.
			gm.feverOption = new[] { Fever(3, 3), Fever(5, 3) };
			gm.isFeverPhase = true;
			BubbleLvNum needed = new BubbleLvNum();
			needed.limitedLv = 0;
			needed.bubbleNum = new[] { 2, 2, 3, 3, 3 };
			gm.bubbleNumLimited = new[] { needed };
			ComboBubbleInterval more = new ComboBubbleInterval();
			more.limitedLv = 3;
			more.moreDistance = 10f;
			gm.comboBubbleMoreDist = new[] { more };
			gm.longMaps = longMaps;
			gm.checkpointMaps = checkpointMaps;
			// Empty arrays rather than null, here and for skillIcons below, so a loop over them
			// runs zero times.
			gm.flingFx = new GameObject[0];

			// Effects spawned from the particle pool.
			gm.fxParent = new GameObject("FxParent").transform;
			// ParticleQuality sits under FxParent, and its hi and lo children are left active.
			GameObject checker = Child(gm.fxParent.gameObject, "ParticleQuality");
			ParticleChecker quality = checker.AddComponent<ParticleChecker>();
			quality.ParticleHi = Child(checker, "ParticleHi");
			quality.ParticleLo = Child(checker, "ParticleLo");
			// Fx makes count prefabs named name plus index, for example CrashOther0 to
			// CrashOther5.
			gm.crashOther = Fx("CrashOther", 6, WHO_PARENT.NONE);
			gm.bubbleBounce = Fx("BubbleBounce", 6, WHO_PARENT.NONE);
			gm.skillEffects = Fx("SkillEffect", 1, WHO_PARENT.PLAYER);
			gm.coinEffects = Fx("CoinEffect", 2, WHO_PARENT.NONE);
			gm.kikiSmokeEffect = Effect("KikiSmoke");
			gm.gogoBombEffect = Effect("GogoBombEffect");
			gm.parrotFlyTail = Effect("FlyTail");
			gm.shieldEffect = Effect("ShieldEffect");
			gm.leonTripleShot = Effect("TripleShot");
			gm.duduDoubleShot = Effect("DoubleShot");
			gm.pipiFreezeEffect = Effect("FreezeEffect");
			gm.mumuCoinShotTarget = Effect("CoinShotTarget");
			gm.skillIcons = new Transform[0];
			// A null parent puts these hidden objects at the scene root.
			gm.luluSpeedBlur = Hidden(null, "FlyBlur");
			gm.totoSpeedBlur = Hidden(null, "SpeedBlur");
			gm.feverBlur = Hidden(null, "FeverBlur");
			gm.backgroundFeverPlane = Hidden(null, "BgFever");
			gm.backgroundPlane = new GameObject[longMaps.Length];
			// One background per long map, in the same order as longMaps.
			for (int i = 0; i < longMaps.Length; i++) gm.backgroundPlane[i] = Hidden(null, "Bg" + longMaps[i]);

			GameObject curveGo = new GameObject("CurveShader");
			CurveShaderManager curve = curveGo.AddComponent<CurveShaderManager>();
			curve.useCurveShader = true;
			curve.diffuse2Shader = new Shader();
			curve.diffuseParticle2Shader = new Shader();
			curve.inGameMaterials = new[] { new Material(), new Material() };
			curve.inGameParticleMaterials = new[] { new Material() };
			gm.curveShaderManager = curve;
			gm.uiManager = new GameObject("UIManager").AddComponent<UIManager>();

			// This comes last so BuildUi can read the tables set above, feverOption among them.
			BuildUi(gm);
		}

		// ---- the UI ----

		static void BuildUi(GameManager gm)
		{
			GameObject root = new GameObject("UI Root");
			// The RefContainer on the root is passed to BuildPopups and BuildTutorial, which
			// register their labels and sprites on it.
			RefContainer refs = root.AddComponent<RefContainer>();

			// Score, distance, combo, time.
			gm.newScoreLabel = Label(root, "ScoreLabel", "0");
			gm.meterLabel = Label(root, "MeterLabel", "0m");
			// The score's PlayMakerFSM sits on the root itself, not on the score label.
			gm.scoreScaleUp = root.AddComponent<PlayMakerFSM>();
			gm.maxComboLabel = Label(root, "MaxComboLabel", "0");
			gm.maxComboFSM = gm.maxComboLabel.gameObject.AddComponent<PlayMakerFSM>();
			gm.timeProgressBar = Child(root, "TimeBar").AddComponent<UISlider>();
			gm.timeLabel = Label(root, "TimeLabel", "");
			gm.timeOffPlayMaker = gm.timeLabel.gameObject.AddComponent<PlayMakerFSM>();
			gm.timeoffFSM = Child(root, "TimeOff").AddComponent<PlayMakerFSM>();
			gm.bigWarning = Mark(root, "BigWarning", "Warning_Big");
			gm.timeoffWarning = Mark(root, "TimeOffWarning", "Warning_Time");
			gm.popoStopPlayMaker = Child(root, "TimeStop").AddComponent<PlayMakerFSM>();
			gm.freezePanel = Hidden(root, "FreezePanel");
			gm.freezeTexture = gm.freezePanel.AddComponent<UITexture>();

			// The marks shown for a while.
			ShopScene.Set(gm, "animation_TimePlus", Mark(root, "TimePlusMark", "Mark_TimePlus"));
			ShopScene.Set(gm, "animation_Ready", Mark(root, "ReadyMark", "Mark_Ready"));
			ShopScene.Set(gm, "animation_Go", Mark(root, "GoMark", "Mark_Go"));
			ShopScene.Set(gm, "animation_GameOver", Mark(root, "GameOverMark", "Mark_GameOver"));
			ShopScene.Set(gm, "animation_TimeUp", Mark(root, "TimeUpMark", "Mark_TimeUp"));
			ShopScene.Set(gm, "animation_Fever", Mark(root, "FeverMark", "Mark_Fever"));

			// Combo popups, score huds over the lanes, fever bars (one per fever phase).
			gm.comboPopupLabel = Label(root, "ComboPopup", "");
			gm.comboPopupFSM = gm.comboPopupLabel.gameObject.AddComponent<PlayMakerFSM>();
			gm.doubleComboGo = Mark(root, "DoubleCombo", "DoubleCombo_Mark");
			// This works because Mark put a UISprite on the object.
			gm.doubleComboSprite = gm.doubleComboGo.GetComponent<UISprite>();
			gm.scoreplusPopupLabel = Label(root, "ScorePlusPopup", "");
			gm.scoreplusPopupFSM = gm.scoreplusPopupLabel.gameObject.AddComponent<PlayMakerFSM>();
			gm.scoreHudColor = new Color(1, 1, 0, 1);
			// One score hud and one time-stop effect per lane, all hidden.
			gm.scoreHud = new HUDText[Lanes];
			gm.popoHudEffect = new GameObject[Lanes];
			for (int i = 0; i < Lanes; i++)
			{
				gm.scoreHud[i] = Hidden(root, "ScoreHud" + i).AddComponent<HUDText>();
				gm.popoHudEffect[i] = Hidden(root, "TimeStopHud" + i);
			}
			// One bar per fever phase: with the two phases set in Build, this makes FeverBar0 and
			// FeverBar1.
			gm.feverbarFSM = new PlayMakerFSM[gm.feverOption.Length];
			for (int i = 0; i < gm.feverbarFSM.Length; i++)
			{
				GameObject bar = Hidden(root, "FeverBar" + i);
				bar.AddComponent<UISlider>();
				gm.feverbarFSM[i] = bar.AddComponent<PlayMakerFSM>();
			}
			gm.faultFSM = Child(root, "Fault").AddComponent<PlayMakerFSM>();
			gm.watchoutFSM = Child(root, "Watchout").AddComponent<PlayMakerFSM>();

			// BuildButtons must run before BuildItems, which targets the IngameUiManager that
			// BuildButtons creates.
			BuildButtons(gm, root);
			BuildItems(gm, root);
			BuildPopups(gm, root, refs);
			BuildTutorial(gm, root, refs);
		}

		// The five character buttons (colour change / skill), the skill bar, the fever (gogo) button,
		// the guides over them, pause.
		static void BuildButtons(GameManager gm, GameObject root)
		{
			// IngameUiManager lives on its own object, outside the UI root.
			IngameUiManager ui = new GameObject("IngameUiManager").AddComponent<IngameUiManager>();
			gm.ingameUiManager = ui;
			ui.btnSprtie = new UISprite[Buttons];
			ui.btnOutlineSprite = new UISprite[Buttons];
			ui.btnSkillNameSprite = new UISprite[Buttons];
			ui.btnStackLabel = new UILabel[Buttons];
			ui.charColor = new[] { new Color(1, 1, 1, 1), new Color(1, 0.4f, 0.7f, 1), new Color(0.3f, 1, 0, 1), new Color(0.7f, 0.3f, 1, 1), new Color(0.2f, 0.7f, 1, 1), new Color(1, 0.8f, 0, 1) };
			// One skill bar timer per button, all zero.
			ShopScene.Set(ui, "skillBarTime", new float[Buttons]);
			gm.btnSkillFSM = new PlayMakerFSM[Buttons];
			gm.skillPlusBtnEffect = new GameObject[Buttons];
			gm.touchGuide = new GameObject[Buttons];
			gm.skillTouchGuideGo = new GameObject[Buttons];
			GameObject buttons = Child(root, "CharButtons");
			gm.touchGuideParent = Hidden(root, "TouchGuide");
			gm.skillTouchGuideParent = Hidden(root, "SkillTouchGuide");
			for (int i = 0; i < Buttons; i++)
			{
				// Button i calls ClickButton0 to ClickButton4 on the IngameUiManager, by name.
				UIButton btn = Button(buttons, "Btn" + i, ui, "ClickButton" + i);
				ui.btnSprtie[i] = Child(btn.gameObject, "Sprite").AddComponent<UISprite>();
				ui.btnOutlineSprite[i] = Child(btn.gameObject, "Outline").AddComponent<UISprite>();
				ui.btnSkillNameSprite[i] = Child(btn.gameObject, "SkillName").AddComponent<UISprite>();
				ui.btnStackLabel[i] = Label(btn.gameObject, "Stack", "");
				gm.btnSkillFSM[i] = btn.gameObject.AddComponent<PlayMakerFSM>();
				gm.skillPlusBtnEffect[i] = Hidden(btn.gameObject, "SkillPlus");
				// The guides sit under hidden parents, so they stay out of view even when active
				// themselves, until the parent is shown.
				gm.touchGuide[i] = Hidden(gm.touchGuideParent, "TouchGuide" + i);
				gm.skillTouchGuideGo[i] = Hidden(gm.skillTouchGuideParent, "SkillTouchGuide" + i);
			}
			Button(root, "SkillBarBtn", ui, "ClickSkillBarBtn");
			Button(root, "GogoBtn", ui, "ClickGogoBtn");
			// Pause goes to the GameManager, unlike the skill bar and gogo buttons.
			Button(root, "PauseBtn", gm, "ClickPauseButton");
			// PauseBtnCollider is a visible object with no component added.
			gm.pauseBtnCollider = Child(root, "PauseBtnCollider");
		}

		// Item buttons (shield, gogo bomb, wild gogo) and item marks.
		static void BuildItems(GameManager gm, GameObject root)
		{
			// ItemUI is built with new and filled field by field, not added as a component.
			ItemUI item = new ItemUI();
			gm.itemUI = item;
			item.itemIcons = new Transform[(int)ITEM_STATE.MAX];
			// One icon per ITEM_STATE value before MAX, named ItemIcon_ plus the state name and
			// made at the scene root.
			for (int i = 0; i < item.itemIcons.Length; i++) item.itemIcons[i] = Effect("ItemIcon_" + (ITEM_STATE)i);
			item.shieldItemEffect = Effect("ShieldItemEffect");
			GameObject grid = Child(root, "ItemBtnGrid");
			item.itemBtnGrid = grid.AddComponent<UIGrid>();
			// The shield button calls IngameUiManager; the gogo bomb and wild gogo buttons call
			// the GameManager.
			item.shieldBtn = Button(grid, "ShieldBtn", gm.ingameUiManager, "ClickShieldBtn").gameObject;
			item.shieldBtnLabel = Label(item.shieldBtn, "ShieldCount", "");
			item.gogoBombBtn = Button(grid, "GogoBombBtn", gm, "ClickGogoBombBtn").gameObject;
			item.wildGogoBtn = Button(grid, "WildGogoBtn", gm, "ClickWildGogoBtn").gameObject;
			// Fever plus and paint bubble are sprite marks with no click handler, already hidden
			// by Mark.
			item.feverPlusBtn = Mark(grid, "FeverPlusBtn", "Item_FeverPlus");
			item.paintBubbleBtn = Mark(grid, "PaintBubbleBtn", "Item_PaintBubble");
			// The three real buttons are hidden too, after their children are made.
			foreach (GameObject b in new[] { item.shieldBtn, item.gogoBombBtn, item.wildGogoBtn }) b.SetActive(false);

			GameObject marks = Child(root, "StartItems");
			gm.gridFeverGo = Mark(marks, "FeverPlusMark", "Item_FeverPlus");
			gm.gridSkillPlusGo = Mark(marks, "SkillPlusMark", "Item_SkillPlus");
			gm.gridTogetherGo = Mark(marks, "TogetherMark", "Item_Together");
		}

		// Pause menu, top view, more-play and pass-gogo offers, the jewel shop and its notice, the
		// network error popup, the end fog and loading tip.
		static void BuildPopups(GameManager gm, GameObject root, RefContainer refs)
		{
			gm.fogGo = Hidden(root, "Fog");

			gm.pauseMenuPanel = Hidden(root, "PauseMenu");
			gm.pausePlayMake = gm.pauseMenuPanel.AddComponent<PlayMakerFSM>();
			ShopScene.Set(refs, "sp_Pause", Sprite(gm.pauseMenuPanel, "PauseTitle"));
			// Resume calls the same ClickPauseButton as the HUD's PauseBtn, and the UISprite goes
			// on the button object itself.
			ShopScene.Set(refs, "sp_Resume_Pause", Button(gm.pauseMenuPanel, "ResumeBtn", gm, "ClickPauseButton").gameObject.AddComponent<UISprite>());
			ShopScene.Set(refs, "sp_MainMenu_Pause", Button(gm.pauseMenuPanel, "MainMenuBtn", gm, "ClickMainmenuBtn").gameObject.AddComponent<UISprite>());

			// TopView is the only panel here left visible.
			gm.topViewGo = Child(root, "TopView");
			gm.topViewJewelLabel = Label(gm.topViewGo, "JewelLabel", "");
			gm.topViewCoinLabel = Label(gm.topViewGo, "CoinLabel", "");
			gm.topViewExpLvLabel = Label(gm.topViewGo, "LevelLabel", "");
			gm.topViewExpLabel = Label(gm.topViewGo, "ExpLabel", "");
			gm.topViewExpBar = Child(gm.topViewGo, "ExpBar").AddComponent<UIProgressBar>();

			gm.morePlayGo = Hidden(root, "MorePlayPopup");
			ShopScene.Set(refs, "sp_10moresec", Sprite(gm.morePlayGo, "MorePlayTitle"));
			ShopScene.Set(refs, "la_msg_10more", Label(gm.morePlayGo, "MorePlayMsg", ""));
			// The free and paid buttons both call ClickMorePlayOKBtn.
			gm.morePlayFreeBtnGo = Button(gm.morePlayGo, "MorePlayFreeBtn", gm, "ClickMorePlayOKBtn").gameObject;
			gm.morePlayBtnGo = Button(gm.morePlayGo, "MorePlayBtn", gm, "ClickMorePlayOKBtn").gameObject;
			// The cancel label is a child of the cancel button's own object.
			ShopScene.Set(refs, "la_close_10more", Label(Button(gm.morePlayGo, "MorePlayCancelBtn", gm, "ClickMorePlayCancelBtn").gameObject, "Label", ""));

			gm.passGogoGo = Hidden(root, "PassGogoPopup");
			ShopScene.Set(refs, "sp_rush1000m", Sprite(gm.passGogoGo, "PassGogoTitle"));
			ShopScene.Set(refs, "la_msg_rush1000m", Label(gm.passGogoGo, "PassGogoMsg", ""));
			gm.passGogoFreeBtnGo = Button(gm.passGogoGo, "PassGogoFreeBtn", gm, "ClickPassGogoOKBtn").gameObject;
			gm.passGogoBtnGo = Button(gm.passGogoGo, "PassGogoBtn", gm, "ClickPassGogoOKBtn").gameObject;
			ShopScene.Set(refs, "la_close_rush1000m", Label(Button(gm.passGogoGo, "PassGogoCancelBtn", gm, "ClickPassGogoCancelBtn").gameObject, "Label", ""));

			// The jewel shop: five packs (BuyJewel1Btn..5), their amount and event bonus.
			gm.jewelShopPopupGo = Hidden(root, "JewelShopPopup");
			ShopScene.Set(refs, "sp_GemShop", Sprite(gm.jewelShopPopupGo, "JewelShopTitle"));
			GameObject[] bonusGo = new GameObject[5];
			UILabel[] qty = new UILabel[5], bonus = new UILabel[5];
			// Rows and buttons are numbered from 1, but price keys from 0, and bonus text keys
			// start at row 2. For i 0 this gives Jewel1, BuyJewel1Btn, la_price0_gemshop and
			// la_buy1_gemshop with no la_bonus key; for i 1 it gives la_bonus2_gemshop and
			// la_price1_gemshop.
			for (int i = 0; i < 5; i++)
			{
				GameObject row = Child(gm.jewelShopPopupGo, "Jewel" + (i + 1));
				qty[i] = Label(row, "Qty", "");
				bonusGo[i] = Hidden(row, "Bonus");
				bonus[i] = Label(bonusGo[i], "BonusQty", "");
				UILabel bonusText = Label(bonusGo[i], "BonusText", "");
				if (i > 0) ShopScene.Set(refs, "la_bonus" + (i + 1) + "_gemshop", bonusText);
				ShopScene.Set(refs, "la_price" + i + "_gemshop", Label(row, "Price", ""));
				UIButton buy = Button(row, "BuyJewel" + (i + 1) + "Btn", gm, "ClickBuyJewel" + (i + 1) + "Btn");
				ShopScene.Set(refs, "la_buy" + (i + 1) + "_gemshop", Label(buy.gameObject, "Label", ""));
			}
			// The three arrays are indexed like the rows, so entry 0 belongs to Jewel1.
			ShopScene.Set(gm, "obj_AdditiveJewel", bonusGo);
			ShopScene.Set(gm, "label_PurchaseJewel", qty);
			ShopScene.Set(gm, "label_AdditiveJewel", bonus);
			// The close button has no method target; ShopScene.Activates wires it to set the popup
			// inactive.
			ShopScene.Activates(Button(gm.jewelShopPopupGo, "JewelShopCloseBtn", null, null), gm.jewelShopPopupGo, false);

			// "Not enough jewels: go to the gem shop?"
			gm.needJewelPopupGo = Hidden(root, "NeedJewelPopup");
			ShopScene.Set(refs, "sp_Title_moveGemShop", Sprite(gm.needJewelPopupGo, "NeedJewelTitle"));
			ShopScene.Set(refs, "la_msg_moveGemShop", Label(gm.needJewelPopupGo, "NeedJewelMsg", ""));
			UIButton close = Button(gm.needJewelPopupGo, "NeedJewelCloseBtn", null, null);
			ShopScene.Set(refs, "la_close_moveGemShop", Label(close.gameObject, "Label", ""));
			ShopScene.Activates(close, gm.needJewelPopupGo, false);
			UIButton ok = Button(gm.needJewelPopupGo, "NeedJewelOkBtn", null, null);
			ShopScene.Set(refs, "la_ok_moveGemShop", Label(ok.gameObject, "Label", ""));
			// OK is wired twice: it shows the jewel shop, then hides this popup.
			ShopScene.Activates(ok, gm.jewelShopPopupGo, true);
			ShopScene.Activates(ok, gm.needJewelPopupGo, false);

			gm.networkErrorPopupGo = Hidden(root, "NetworkErrorPopup");
			gm.networkErrorLabel = Label(gm.networkErrorPopupGo, "NetworkErrorLabel", "");
			UIButton alertOk = Button(gm.networkErrorPopupGo, "NetworkErrorOkBtn", gm, "ClickAlertOKBtn");
			// OK runs ClickAlertOKBtn and also hides the popup.
			ShopScene.Activates(alertOk, gm.networkErrorPopupGo, false);

			gm.goEndingFogPanel = Hidden(root, "EndingFog");
			gm.loadingTipPanel = Hidden(root, "LoadingTip");
			// The text is set even though the panel starts hidden.
			gm.loadingTipLabel = Label(gm.loadingTipPanel, "LoadingTipLabel", "Loading...");
		}

		static void BuildTutorial(GameManager gm, GameObject root, RefContainer refs)
		{
			gm.tutoPanelGo = Hidden(root, "TutoPanel");
			gm.tutoDescLabel = Label(gm.tutoPanelGo, "TutoDesc", "");
			// The GameManager and the RefContainer both hold this same label.
			ShopScene.Set(refs, "la_tutorial_description", gm.tutoDescLabel);
			gm.tutoAnyTouchGo = Hidden(gm.tutoPanelGo, "TutoAnyTouch");
			ShopScene.Set(refs, "la_tutorial_TapGuide", Label(gm.tutoAnyTouchGo, "TapGuide", ""));
			gm.tutoTapParentGo = Hidden(gm.tutoPanelGo, "TutoTap");
			gm.tutoTapGo = new GameObject[Buttons];
			// TutoTap0 to TutoTap4, one per character button, under a hidden parent.
			for (int i = 0; i < Buttons; i++) gm.tutoTapGo[i] = Hidden(gm.tutoTapParentGo, "TutoTap" + i);
			gm.tutoSlideGo = Hidden(gm.tutoPanelGo, "TutoSlide");
		}

		// ---- the run's result, shown in "Shop" ----

		/// <summary>The lobby's result panel (ShopManager.resultView), hidden until a run's result is
		/// shown; its OK button hides it again.</summary>
		public static ResultView ResultPanel(GameObject parent)
		{
			ResultView r = new ResultView();
			// Hidden under the given parent; every part made below is its child.
			r.resultPanelGo = Hidden(parent, "ResultPanel");
			GameObject panel = r.resultPanelGo;
			r.totalScoreLabel = Label(panel, "TotalScore", "");
			// The position fields point at the label transforms themselves, not at separate marker
			// objects.
			r.totalScorePos = r.totalScoreLabel.transform;
			r.bestScoreLabel = Label(panel, "BestScore", "");
			r.gameScoreLabel = Label(panel, "GameScore", "");
			r.levelBonusLabel = Label(panel, "LevelBonus", "");
			r.distanceLabel = Label(panel, "Distance", "");
			r.maxComboLabel = Label(panel, "MaxCombo", "");
			r.coinCountLabel = Label(panel, "CoinCount", "");
			r.coinCountPos = r.coinCountLabel.transform;
			r.gameExpLabel = Label(panel, "GameExp", "");
			r.gameExpPos = r.gameExpLabel.transform;
			r.startCharSpriteGo = new GameObject[Buttons];
			r.startCharSprite = new UISprite[Buttons];
			r.startCharOutline = new GameObject[Buttons];
			r.startCharPropLabel = new UILabel[Buttons];
			// One start character per button, each with a hidden outline.
			for (int i = 0; i < Buttons; i++)
			{
				r.startCharSpriteGo[i] = Child(panel, "StartChar" + i);
				r.startCharSprite[i] = r.startCharSpriteGo[i].AddComponent<UISprite>();
				r.startCharOutline[i] = Hidden(r.startCharSpriteGo[i], "Outline");
				r.startCharPropLabel[i] = Label(r.startCharSpriteGo[i], "Prop", "");
			}
			r.gameScorePlayMaker = r.gameScoreLabel.gameObject.AddComponent<PlayMakerFSM>();
			r.gameComboPlayMaker = r.maxComboLabel.gameObject.AddComponent<PlayMakerFSM>();
			r.scoreAddPlayMaker = r.totalScoreLabel.gameObject.AddComponent<PlayMakerFSM>();
			r.coinAddPlayMaker = r.coinCountLabel.gameObject.AddComponent<PlayMakerFSM>();
			r.expAddPlayMaker = r.gameExpLabel.gameObject.AddComponent<PlayMakerFSM>();
			UIButton ok = Button(panel, "ResultOkBtn", null, null);
			// OK hides the panel through ShopScene.Activates and also carries both the confirm and
			// the again FSMs.
			ShopScene.Activates(ok, panel, false);
			r.normalBtnGo = ok.gameObject;
			r.btnNormalConfirmPlayMaker = ok.gameObject.AddComponent<PlayMakerFSM>();
			r.btnNormalAgainPlayMaker = ok.gameObject.AddComponent<PlayMakerFSM>();
			// The reverse button starts hidden, so at first only the normal OK shows.
			r.reverseBtnGo = Hidden(panel, "ResultReverseBtn");
			r.btnReversUpPlayMaker = r.reverseBtnGo.AddComponent<PlayMakerFSM>();
			// Returned for the caller to store; nothing here keeps a reference to it.
			return r;
		}

		// ---- small makers ----

		static List<AnyMapAtPos> Maps(float speed)
		{
			// Three maps with 3, 4 and 5 lanes, all at the given speed with a zero bubble
			// interval; each call returns a new list.
			List<AnyMapAtPos> maps = new List<AnyMapAtPos>();
			for (int lanes = 3; lanes <= 5; lanes++)
			{
				AnyMapAtPos m = new AnyMapAtPos();
				m.lineNum = lanes;
				m.defaultSpeed = speed;
				m.bubbleInterval = 0f;
				maps.Add(m);
			}
			return maps;
		}

		static MapCurve Curve(MAPCURVE_UPDOWN updown, MAPCURVE_SIDE side)
		{
			MapCurve c = new MapCurve();
			c.updown = updown;
			c.side = side;
			return c;
		}

		static FeverOptByPhase Fever(int needComboMax, int feverMax)
		{
			FeverOptByPhase f = new FeverOptByPhase();
			f.needComboMax = needComboMax;
			f.feverMax = feverMax;
			return f;
		}

		static FxPrefs Fx(string name, int count, WHO_PARENT parent)
		{
			FxPrefs fx = new FxPrefs();
			fx.whoParent = parent;
			fx.fxPrefabs = new Transform[count];
			for (int i = 0; i < count; i++) fx.fxPrefabs[i] = Effect(name + i);
			return fx;
		}

		/// <summary>
		/// A fresh StubEngine prefab on every call, returned as its transform.
		/// </summary>
		static Transform Effect(string name) { return StubEngine.CreatePrefab(name).transform; }

		/// <summary>
		/// Animation goes on the root, plus a Body child with PlayerInfo and a solid 2×2×2 box
		/// collider that meets the coin triggers.
		/// </summary>
		static GameObject Character(string name)
		{
			GameObject c = StubEngine.CreatePrefab(name);
			c.AddComponent<Animation>();
			GameObject body = StubEngine.CreatePrefab("Body");
			body.transform.parent = c.transform;
			body.AddComponent<PlayerInfo>();
			body.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
			return c;
		}

		static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			// Without a parent, the object stays at the scene root.
			if (parent != null) go.transform.parent = parent.transform;
			return go;
		}

		static GameObject Hidden(GameObject parent, string name)
		{
			GameObject go = Child(parent, name);
			// Deactivated after parenting. Components added later to it or its children do not get
			// Awake until it is shown.
			go.SetActive(false);
			return go;
		}

		static GameObject Mark(GameObject parent, string name, string sprite)
		{
			GameObject go = Hidden(parent, name);
			// Starts hidden, with the sprite name set on a new UISprite.
			go.AddComponent<UISprite>().spriteName = sprite;
			return go;
		}

		static UISprite Sprite(GameObject parent, string name) { return Child(parent, name).AddComponent<UISprite>(); }

		static UILabel Label(GameObject parent, string name, string text)
		{
			UILabel label = Child(parent, name).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		// A button whose click runs target.method (none when target is null).
		static UIButton Button(GameObject parent, string name, MonoBehaviour target, string method)
		{
			UIButton btn = Child(parent, name).AddComponent<UIButton>();
			// The method is given by name, so the compiler does not catch a misspelling.
			if (target != null) btn.onClick.Add(new EventDelegate(target, method));
			return btn;
		}
	}
}
