// The in-game run (tutorial, lines, skills, items, pause, time up) through GameManager in the "InGame"
// scene, loaded straight from the start and, for the parts that need the servers, from the lobby.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using GameServer;
using Start.Scenes;
using UnityEngine;
using Xunit;

public partial class InGameJobsTests : IClassFixture<GameServerFixture>
{
	readonly GameServerStub server;

	public InGameJobsTests(GameServerFixture fixture) { server = fixture.Server; }

	// ---- driving the run ----

	// Loads the run straight from the start with the player and game data as a fresh install has
	// them; before runs before the scene's first frame (GameManager.Start).
	static GameManager Load(Action before = null, int[] members = null)
	{
		StubEngine.Reset();
		StubEngine.Echo = false;
		Registry.RegisterAll();
		ResetData(members);
		steeredRow = float.MinValue;
		StubEngine.LoadScene(InGameScene.Name);
		if (before != null) before();
		StubEngine.RunFrames(1);
		return GameManager.Instance;
	}

	static void ResetData(int[] members)
	{
		if (_IDM.I.endLoad_Balence())
		{
			for (int i = 0; i < _GD.I.equipItem.Length; i++) _GD.I.equipItem[i] = 0;
			_GD.I.run_startingMember = members ?? new[] { 0, 1, 2, 3, 4 };
			_GD.I.run_startingCostume = new[] { 0, 1, 2, 3, 4 };
			_GD.I.ingameTutoTotal = false;
			_GD.I.ingameTutoTotalComplete = -1;
			_GD.I.ingamePauseMainmenu = false;
			_GD.I.result_fromMainGame = false;
			_UD.I.myExpLv = 0;
			_UD.I.myJewel = 0;
			_UD.I.localUserData.hsp_bestScore = 0;
		}
		else if (members != null) throw new InvalidOperationException("load once before choosing members");
	}

	// Runs to the go (after the offer wait and the READY/GO marks).
	static GameManager Go(Action before = null, int[] members = null)
	{
		GameManager gm = Load(before, members);
		Assert.True(StubEngine.RunUntil(() => gm.gameStage == GAME_STAGE.INGAME_GO, 300));
		return gm;
	}

	// A careful player: for each coming row it picks, with the colour buttons, a colour that no bubble
	// in an occupied lane has, preferring one that lies next to the line (so it joins); a careless one
	// picks the colour that meets the most of its characters.
	static float steeredRow = float.MinValue;

	static void Steer(GameManager gm, bool careless = false)
	{
		BearLineInfo row = gm.comingBearInfo;
		if (row == null || (gm.crash != CRASH.READY && gm.crash != CRASH.COIN_CRASH) || row.bearNumPosZ == steeredRow) return;
		if (gm.gameStage != GAME_STAGE.INGAME_GO || gm.playerState != PLAYER_STATE.WALK || gm.isPause) return;
		steeredRow = row.bearNumPosZ;
		int best = -1, bestScore = int.MinValue;
		for (int k = 0; k < 5; k++)
		{
			CHAR_LIST c = (CHAR_LIST)_GD.I.run_startingMember[k];
			int score = c == gm.currSelectChar ? 1 : 0;
			for (int i = 0; i < gm.lineObjs.Length; i++)
			{
				if (row.myColors[i] != c) continue;
				if (gm.lineObjs[i] != null) score += careless ? 100 : -100;
				else if ((i > 0 && gm.lineObjs[i - 1] != null) || (i < 6 && gm.lineObjs[i + 1] != null)) score += 10;
			}
			if (score > bestScore) { bestScore = score; best = k; }
		}
		if ((CHAR_LIST)_GD.I.run_startingMember[best] != gm.currSelectChar) StubEngine.Click("Btn" + best);
	}

	static bool Play(GameManager gm, Func<bool> until, int maxFrames, bool careless = false)
	{
		for (int f = 0; f < maxFrames; f++)
		{
			if (until()) return true;
			Steer(gm, careless);
			StubEngine.RunFrames(1);
		}
		return until();
	}

	static object Private(object o, string field)
	{
		return o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	}

	static int Int(object o, string field) { return (ObscuredInt)Private(o, field); }
	static float Time(GameManager gm) { return (ObscuredFloat)Private(gm, "currTime"); }
	static string Text(string path) { return StubEngine.Find(path).GetComponent<UILabel>().text; }
	static bool Shown(string path) { return StubEngine.Find(path) != null; }
	static List<string> Events(GameObject go) { return go.GetComponent<PlayMakerFSM>().Fsm.sentEvents; }

	static string Line(GameManager gm)
	{
		string s = "";
		foreach (GameObject go in gm.lineObjs) s += go != null ? "#" : ".";
		return s;
	}

	static int Occupied(GameManager gm)
	{
		int n = 0;
		foreach (GameObject go in gm.lineObjs) if (go != null) n++;
		return n;
	}

	// ---- the jobs ----

	[Fact]
	public void SetUpLocalisesAndGoesThroughReadyAndGo()
	{
		GameManager gm = Load();
		// Awake: the pools of the five starting members' bubbles and of the coin.
		Assert.Equal(6, gm.ObjPools.Count);
		Assert.Equal(35, GameObject.Find("ObjPoolIns/Bubble_TIKI").transform.GetChildCount());
		Assert.Equal(120, GameObject.Find("ObjPoolIns/Coin").transform.GetChildCount());
		// Start: the buttons show the members, their stacks are the level-0 skill count plus the
		// costume stat for the first three characters (costumes 0, 1, 2); time is 60 + Sammie's costume.
		Assert.Equal("c020_Btn", StubEngine.Find("Btn2/Sprite").GetComponent<UISprite>().spriteName);
		Assert.Equal("Sk_c040", StubEngine.Find("Btn4/SkillName").GetComponent<UISprite>().spriteName);
		Assert.Equal(new[] { 1, 2, 3, 1, 1 }, gm.ingameUiManager.btnStackNum);
		Assert.Equal("63", Text("TimeLabel"));
		Assert.Equal(1, Occupied(gm));
		// RefContainer localised the pause menu, the gem shop and the offers.
		RefContainer refs = GameObject.Find("UI Root").GetComponent<RefContainer>();
		Assert.Equal("Buy", ((UILabel)Private(refs, "la_buy1_gemshop")).text);
		Assert.Equal("$0.99", ((UILabel)Private(refs, "la_price0_gemshop")).text);
		Assert.Equal("Btn_Pause", ((UISprite)Private(refs, "sp_Pause")).spriteName);
		// The effects' quality set follows the device tier found at boot.
		bool high = PluginManager.currentPerformance == ePerformance.Fantastic;
		Assert.True(Shown("ParticleHi") == high && Shown("ParticleLo") == !high);
		Assert.Equal(GAME_STAGE.WAIT_TAP, gm.gameStage);
		Assert.True(StubEngine.RunUntil(() => Shown("ReadyMark"), 60));
		Assert.Equal(GAME_STAGE.INGAME_READY, gm.gameStage);
		Assert.True(StubEngine.RunUntil(() => Shown("GoMark"), 90));
		Assert.True(StubEngine.RunUntil(() => gm.gameStage == GAME_STAGE.INGAME_GO, 20));
		Assert.False(Shown("PauseBtnCollider"));
		StubEngine.RunFrames(30);
		Assert.Equal(28f, gm.playerController.position.z, 0);
		Assert.Equal("280", Text("ScoreLabel"));
	}

	[Fact]
	public void TutorialWaitsForTapSlideAndButtonThenCompletes()
	{
		GameManager gm = Load(() => { _GD.I.ingameTutoTotal = true; _GD.I.ingameTutoTotalComplete = 0; });
		// Three Pullies, 20 s, the first text; the lines do not move right in the tutorial.
		Assert.True(Shown("TutoPanel/TutoDesc"));
		Assert.Equal(_GD.I.tutorialMentArray[0], Text("TutoDesc"));
		Assert.Equal(3, Occupied(gm));
		Assert.Equal(CHAR_LIST.PULLIE, gm.currSelectChar);
		Assert.Equal("20", Text("TimeLabel"));
		StubEngine.Swipe("right");
		StubEngine.RunFrames(4);
		Assert.Equal("..###..", Line(gm));
		Assert.True(FinishTutorial(gm));
		Assert.Equal(1, _GD.I.ingameTutoTotalComplete);
		Assert.NotEqual(GAME_STAGE.GAMEOVER, gm.gameStage);
	}

	// Taps, slides and presses the first button as the tutorial asks, until it completes; true if
	// each was asked for and taken.
	static bool FinishTutorial(GameManager gm)
	{
		bool tapped = false, slid = false, pressed = false;
		for (int f = 0; f < 4000 && _GD.I.ingameTutoTotalComplete == 0; f++)
		{
			if (Shown("TutoAnyTouch") && gm.gameStage == GAME_STAGE.FREEZE)
			{
				StubEngine.Tap(360, 640);
				tapped = true;
			}
			else if (Shown("TutoSlide"))
			{
				StubEngine.Swipe("left");
				StubEngine.RunFrames(4);
				slid = !Shown("TutoSlide");
			}
			else if (Shown("TutoTap/TutoTap0") && gm.gameStage == GAME_STAGE.FREEZE)
			{
				StubEngine.Click("Btn0");
				pressed = !Shown("TutoTap");
			}
			StubEngine.RunFrames(1);
		}
		return tapped && slid && pressed;
	}

	[Fact]
	public void SwipesMoveTheLineButNotWhilePaused()
	{
		GameManager gm = Go();
		Assert.Equal("...#...", Line(gm));
		StubEngine.Swipe("right");
		StubEngine.RunFrames(4);
		Assert.Equal("....#..", Line(gm));
		Assert.Equal("rm", gm.lineObjs[4].GetComponent<Animation>().clipPlaying);
		StubEngine.RunFrames(20);
		Assert.Equal(4f, gm.playerController.position.x, 1);
		Assert.Equal("walk", gm.lineObjs[4].GetComponent<Animation>().clipPlaying);
		// Lanes 2 to 4 of three: no further right; two steps left.
		StubEngine.Swipe("right");
		StubEngine.RunFrames(4);
		Assert.Equal("....#..", Line(gm));
		StubEngine.Swipe("left");
		StubEngine.RunFrames(24);
		StubEngine.Swipe("left");
		StubEngine.RunFrames(24);
		Assert.Equal("..#....", Line(gm));
		Assert.Equal(-4f, gm.playerController.position.x, 1);
		// A swipe while paused moves nothing, and the run stands still.
		StubEngine.Click("PauseBtn");
		float z = gm.playerController.position.z;
		StubEngine.Swipe("right");
		StubEngine.RunFrames(24);
		Assert.Equal("..#....", Line(gm));
		Assert.Equal(z, gm.playerController.position.z);
	}

	[Fact]
	public void ColourButtonsDecideWhichBubblesTakeCharactersAway()
	{
		GameManager gm = Go();
		// Rows keep coming; picking colours the bubbles in the line's lanes lack, the line loses no one
		// and same-coloured bubbles beside it join.
		int most = 0;
		Assert.True(Play(gm, () => { most = Math.Max(most, Occupied(gm)); return gm.playerController.position.z > 450; }, 900));
		Assert.Equal(GAME_STAGE.INGAME_GO, gm.gameStage);
		Assert.Equal(3, most);
		// Now take the colour of the bubble coming at a character: that character is lost.
		Assert.True(StubEngine.RunUntil(() => gm.crash == CRASH.READY && gm.playerState == PLAYER_STATE.WALK && gm.comingBearInfo.bearNumPosZ != steeredRow, 300));
		int lane = Array.FindIndex(gm.lineObjs, go => go != null);
		CHAR_LIST colour = gm.comingBearInfo.myColors[lane];
		int before = Occupied(gm);
		if (colour != gm.currSelectChar) StubEngine.Click("Btn" + Array.IndexOf(_GD.I.run_startingMember, (int)colour));
		float rowZ = gm.comingBearInfo.bearNumPosZ;
		Assert.True(StubEngine.RunUntil(() => gm.playerController.position.z > rowZ + 1, 200));
		Assert.True(Occupied(gm) < before);
	}

	[Fact]
	public void FullLineCombosScoreAndFillTheFeverBarUntilFever()
	{
		GameManager gm = Go();
		// The first combo on a full line: +comboScoreMini[0] over each of the three lanes.
		Assert.True(Play(gm, () => Text("MaxComboLabel") == "1", 1500));
		Assert.Equal("1", Text("ComboPopup"));
		for (int lane = 2; lane < 5; lane++)
			Assert.Equal("+10", StubEngine.Find("ScoreHud" + lane).GetComponentsInChildren<UILabel>()[0].text);
		PlayMakerFSM bar = gm.feverbarFSM[0];
		Assert.Contains("ADD FEVER", bar.Fsm.sentEvents);
		Assert.Equal(1f / 3f, bar.Fsm.Variables.GetFsmFloat("addValue").Value, 3);
		// needComboMax (3) combos in a row: fever. The coming rows turn into coins and time stops.
		Assert.True(Play(gm, () => gm.playerState == PLAYER_STATE.FEVER, 1500));
		Assert.True(Shown("FeverMark") && Shown("FeverBlur") && Shown("BgFever"));
		Assert.Equal(CHAR_LIST.GOGO, gm.comingBearInfo.myColors[3]);
		string time = Text("TimeLabel");
		StubEngine.RunFrames(60);
		Assert.Equal(time, Text("TimeLabel"));
		// feverMax (3) rows later the run goes on in the next fever phase.
		Assert.True(StubEngine.RunUntil(() => gm.playerState == PLAYER_STATE.WALK, 900));
		StubEngine.RunFrames(5);
		Assert.Equal(1, (int)gm.feverPhase);
		Assert.True(gm.feverbarFSM[1].gameObject.activeSelf && !gm.feverbarFSM[0].gameObject.activeSelf);
		Assert.False(Shown("FeverBlur"));
	}

	[Fact]
	public void EachCharactersSkillFiresFromItsButton()
	{
		Func<GameManager, bool> speed = g => g.playerMove.isToto && Shown("SpeedBlur");
		Func<GameManager, bool> coins = g => g.comingBearInfo.myColors[2] == CHAR_LIST.GOGO && g.comingBearInfo.myColors[4] == CHAR_LIST.GOGO;
		Func<GameManager, bool> stop = g => Events(GameObject.Find("TimeStop")).Contains("StartEffect");
		Func<GameManager, bool> twice = g => (bool)Private(g, "skill_doubleCombo");
		Func<GameManager, bool> freeze = g => g.gameStage == GAME_STAGE.FREEZE && Shown("FreezePanel");
		Func<GameManager, bool> immune = g => (bool)Private(g, "isImmuneCrash");
		Dictionary<CHAR_LIST, Func<GameManager, bool>[]> skills = new Dictionary<CHAR_LIST, Func<GameManager, bool>[]>
		{
			{ CHAR_LIST.HAPPY, new[] { speed } }, { CHAR_LIST.PULLIE, new[] { coins } },
			{ CHAR_LIST.TIKI, new Func<GameManager, bool>[] { g => g.skillActive[(int)CHAR_LIST.TIKI] && Shown("FlyBlur") } },
			{ CHAR_LIST.SAMMIE, new[] { stop } }, { CHAR_LIST.DODO, new[] { twice } }, { CHAR_LIST.COOKIE, new[] { speed, stop } },
			{ CHAR_LIST.PINKY, new[] { speed, coins } }, { CHAR_LIST.TOADY, new[] { twice, stop } }, { CHAR_LIST.BOING, new[] { speed, twice } },
			{ CHAR_LIST.KOBE, new[] { stop, coins } }, { CHAR_LIST.SHUSHU, new[] { speed, immune } }, { CHAR_LIST.NINA, new[] { twice, coins } },
			{ CHAR_LIST.MELON, new[] { coins, freeze } }, { CHAR_LIST.HODI, new[] { stop } },
			{ CHAR_LIST.LEON, new Func<GameManager, bool>[] { g => (bool)Private(g, "skill_tripleCombo") } },
			{ CHAR_LIST.MACKY, new Func<GameManager, bool>[] { g => Occupied(g) == 3 } }, { CHAR_LIST.PEPE, new[] { freeze } },
			{ CHAR_LIST.DELPHY, new[] { stop } }, { CHAR_LIST.CORY, new[] { immune } }, { CHAR_LIST.SHARKIE, new[] { twice, immune } },
			{ CHAR_LIST.OWLY, new[] { stop, immune } }, { CHAR_LIST.COCO, new[] { twice, coins } },
		};
		Load();
		foreach (KeyValuePair<CHAR_LIST, Func<GameManager, bool>[]> skill in skills)
		{
			int c = (int)skill.Key;
			// The character on the first button; Dodo's skill wants a full line (the TOGETHER item),
			// Macky's one that is not full.
			GameManager gm = Go(() => _GD.I.equipItem[(int)ITEM_STATE.TOGETHER] = skill.Key == CHAR_LIST.MACKY ? 0 : 1,
				new[] { c, (c + 1) % 22, (c + 2) % 22, (c + 3) % 22, (c + 4) % 22 });
			if (gm.currSelectChar != skill.Key) StubEngine.Click("Btn0");
			Assert.Equal(skill.Key, gm.currSelectChar);
			Assert.Contains("SKILL ON", gm.btnSkillFSM[0].Fsm.sentEvents);
			int stack = gm.ingameUiManager.btnStackNum[0];
			StubEngine.Click("Btn0");
			StubEngine.RunFrames(1);
			Assert.Equal((stack - 1).ToString(), gm.ingameUiManager.btnStackLabel[0].text);
			foreach (Func<GameManager, bool> effect in skill.Value) Assert.True(effect(gm), skill.Key.ToString());
		}
	}

	[Fact]
	public void ItemsTakeEffectInTheRun()
	{
		GameManager gm = Load(() =>
		{
			foreach (ITEM_STATE item in new[] { ITEM_STATE.TOGETHER, ITEM_STATE.FEVER_PLUS, ITEM_STATE.SHIELD, ITEM_STATE.SKILL_PLUS,
				ITEM_STATE.GOGO_BOMB, ITEM_STATE.WILD_GOGO, ITEM_STATE.CHECK_TIMEUP, ITEM_STATE.PAINT_BUBBLE })
				_GD.I.equipItem[(int)item] = 1;
		});
		// SKILL_PLUS: one more stack a button; shield 3 charges; FEVER_PLUS 2 more fever rows;
		// CHECK_TIMEUP 3 s more at each checkpoint; the paint bubble mark.
		Assert.Equal(new[] { 2, 3, 4, 2, 2 }, gm.ingameUiManager.btnStackNum);
		Assert.Equal("3", Text("ShieldBtn/ShieldCount"));
		Assert.True(Shown("FeverPlusBtn") && Shown("PaintBubbleBtn"));
		Assert.Equal(2, Int(gm, "itemMoreFever"));
		Assert.Equal(3f, (float)Private(gm, "itemPlusTime"));
		Assert.True(StubEngine.RunUntil(() => Shown("SkillPlusMark") && Shown("TogetherMark"), 60));
		Assert.True(StubEngine.RunUntil(() => gm.gameStage == GAME_STAGE.INGAME_GO, 300));
		// TOGETHER fills the line, the shield is up, the gogo bomb and wild gogo buttons show.
		Assert.Equal("..###..", Line(gm));
		Assert.Equal(USEITEM_STATE.USING, gm.shieldState);
		Assert.True(Shown("GogoBombBtn") && Shown("WildGogoBtn"));
		// A bubble of the line's own colour hits: the shield takes it (one charge less) and no one goes.
		StubEngine.Click("Btn" + Array.IndexOf(_GD.I.run_startingMember, (int)gm.comingBearInfo.myColors[3]));
		float rowZ = gm.comingBearInfo.bearNumPosZ;
		Assert.True(StubEngine.RunUntil(() => gm.playerController.position.z > rowZ + 1, 200));
		Assert.Equal("2", Text("ShieldBtn/ShieldCount"));
		Assert.Equal("..###..", Line(gm));
		// GOGO_BOMB turns every queued bubble into coins, once.
		StubEngine.Click("GogoBombBtn");
		StubEngine.RunFrames(8);
		Assert.False(Shown("GogoBombBtn"));
		Assert.Equal(CHAR_LIST.GOGO, gm.comingBearInfo.myColors[3]);
		// WILD_GOGO: a gogo line through five rows, then the line comes back.
		Assert.True(StubEngine.RunUntil(() => gm.playerState == PLAYER_STATE.WALK && gm.crash == CRASH.READY, 600));
		StubEngine.Click("WildGogoBtn");
		Assert.Equal(PLAYER_STATE.WILD_GOGO, gm.playerState);
		Assert.Equal("GOGO(Clone)", gm.lineObjs[3].name);
		Assert.True(StubEngine.RunUntil(() => gm.playerState == PLAYER_STATE.WALK, 1500));
		Assert.False(Shown("WildGogoBtn"));
		Assert.NotEqual("GOGO(Clone)", gm.lineObjs[3].name);
	}

	[Fact]
	public void CoinsPickedUpCountAndAreTheResultsCoins()
	{
		GameManager gm = Go();
		// A coin row has a coin in every lane: each character picks up the one in its lane.
		Assert.True(Play(gm, () => Int(gm, "coinCount") > 0, 1500));
		Assert.Equal(Occupied(gm) * _GD.I.coinUnit, Int(gm, "coinCount"));
		Assert.True(Play(gm, () => Int(gm, "coinCount") >= 10, 3000));
		// A crash ends the run; the result carries the coins picked up.
		Assert.True(Play(gm, () => gm.gameStage == GAME_STAGE.GAMEOVER, 3000, true));
		Assert.Equal("........", Line(gm) + ".");
		Assert.True(Shown("GameOverMark"));
		Assert.Equal(Int(gm, "coinCount"), (int)_GD.I.result_gameCoin);
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == gm.nextSceneName, 300));
	}

	[Fact]
	public void CheckpointAddsTimeAndBendsTheWorld()
	{
		GameManager gm = Go();
		CurveShaderManager curve = gm.curveShaderManager;
		Assert.Same(curve.diffuse2Shader, curve.inGameMaterials[0].shader);
		float before = 0;
		// The metres count on a device whose decimal mark is a comma.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Assert.True(Play(gm, () => { bool at = Shown("TimePlusMark"); if (!at) before = Time(gm); return at; }, 1500));
		}
		finally
		{
			CultureInfo.CurrentCulture = culture;
		}
		// 1000 m: timeUpArray[0] seconds more, the next map curve (right and up) eases in.
		Assert.InRange((int)gm.playerMove.meter, 980, 1000);
		Assert.Equal(before + 10f, Time(gm), 0);
		Assert.Equal(0.3f, curve.targetOffset.x, 3);
		Assert.Equal(-0.2f, curve.targetOffset.y, 3);
		StubEngine.RunFrames(30);
		Assert.InRange(curve.currOffset.x, 0.0001f, 0.29f);
		Assert.Equal(curve.currOffset.x, curve.inGameMaterials[1].vectors["_QOffset"].x);
	}

	[Fact]
	public void TimeUpEndsTheRunWithItsResultSaved()
	{
		// A short run: the inspector's timeMax at 5 s (plus Sammie's costume 3 s).
		GameManager gm = Go(() => GameManager.Instance.timeMax = 5f);
		// Under timelessUnit (20 s) the hurry warning runs.
		StubEngine.RunFrames(1);
		Assert.True(Shown("BigWarning"));
		Assert.Contains("HURRY", Events(GameObject.Find("TimeOff")));
		Assert.True(StubEngine.RunUntil(() => gm.gameStage == GAME_STAGE.GAMEOVER, 400));
		Assert.True(Shown("TimeUpMark"));
		Assert.False(Shown("BigWarning"));
		// The result: score and distance of the run, the level-0 score bonus (0), exp 10 + score/1000,
		// the best score saved with the five members' sprites.
		int score = gm.playerMove.score;
		Assert.Equal(score, (int)_GD.I.result_gameScore);
		Assert.Equal((int)gm.playerMove.meter, (int)_GD.I.result_gameDistance);
		Assert.Equal(10, (int)_GD.I.result_gameExp);
		Assert.Equal(score / 1000, (int)_GD.I.result_costumeExp);
		Assert.True(_GD.I.result_isBestScore);
		Assert.Equal(score + (int)_GD.I.result_costumeScore, (int)_UD.I.localUserData.hsp_bestScore);
		Assert.Equal("c000,c010,c020,c030,c040", (string)_UD.I.localUserData.gs_combinations);
		Assert.True(StubEngine.RunUntil(() => Shown("LoadingTip"), 120));
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == "Shop", 60));
	}

	[Fact]
	public void PauseResumeBackKeyAndMainMenu()
	{
		GameManager gm = Go();
		StubEngine.Click("PauseBtn");
		Assert.True(gm.isPause && Shown("PauseMenu"));
		Assert.Contains("Pause", Events(GameObject.Find("PauseMenu")));
		string time = Text("TimeLabel");
		float z = gm.playerController.position.z;
		StubEngine.RunFrames(60);
		Assert.Equal(time, Text("TimeLabel"));
		Assert.Equal(z, gm.playerController.position.z);
		StubEngine.Click("ResumeBtn");
		Assert.False(gm.isPause || Shown("PauseMenu"));
		// Escape, and A, are Back: pause and resume.
		StubEngine.PressKey(KeyCode.Escape);
		StubEngine.RunFrames(1);
		Assert.True(gm.isPause);
		StubEngine.PressKey(KeyCode.A);
		StubEngine.RunFrames(1);
		Assert.False(gm.isPause);
		// Main menu from the pause menu: the run ends with no result and the lobby comes.
		StubEngine.Click("PauseBtn");
		StubEngine.Click("MainMenuBtn");
		Assert.Equal(GAME_STAGE.GAMEOVER, gm.gameStage);
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == "Shop", 300));
		Assert.Equal(0, (int)_GD.I.result_gameScore);
	}

	[Fact]
	public void BackgroundPausesAndOverFiveMinutesGoesToToastScene()
	{
		GameManager gm = Go();
		StubEngine.Background(10);
		Assert.True(gm.isPause && Shown("PauseMenu"));
		StubEngine.Click("ResumeBtn");
		StubEngine.RunFrames(10);
		StubEngine.Background(_GD.I.backgroundTimeLimit + 1);
		StubEngine.RunFrames(1);
		Assert.Equal("ToastScene", StubEngine.LoadedLevel);
	}

	[Fact]
	public void NetworkErrorPopupShowsAndRunsItsCallback()
	{
		GameManager gm = Go();
		bool confirmed = false;
		_GD.I.GS_ErrorCB("Network error", -10001, () => confirmed = true);
		Assert.Equal("Network error", Text("NetworkErrorPopup/NetworkErrorLabel"));
		StubEngine.Click("NetworkErrorOkBtn");
		Assert.True(confirmed);
		Assert.False(Shown("NetworkErrorPopup"));
	}

	[Fact]
	public void NewPlayersGetTouchAndSkillGuidesAndTheFaultMark()
	{
		GameManager gm = Go();
		// Below freeLimitLv the buttons whose colour the next row lacks light up.
		Assert.True(Play(gm, () => Shown("TouchGuide"), 1500));
		for (int k = 0; k < 5; k++)
		{
			bool inRow = false;
			for (int i = 0; i < (int)gm.lineNumMax + (int)gm.lineNumStart; i++)
				inRow |= gm.comingBearInfo.bears[i] != null && (int)gm.comingBearInfo.myColors[i] == _GD.I.run_startingMember[k];
			Assert.Equal(!inRow, gm.touchGuide[k].activeSelf);
		}
		Assert.Contains("WARNING", Events(GameObject.Find("Watchout")));
		// A ready skill of the line's colour is pointed at.
		Assert.True(Play(gm, () => Shown("SkillTouchGuide"), 1500));
		Assert.True(gm.skillTouchGuideGo[_GD.I.charBtnPosNum[(int)gm.currSelectChar]].activeSelf);
		// Losing a character on the way to a combo shows the fault mark.
		Assert.True(Play(gm, () => Events(GameObject.Find("Fault")).Contains("FAULT"), 1500, true));
	}

	// ---- from the lobby (boot, HSP login, game-server login) ----

	// A fresh install booted into the lobby, of a player who has done the in-game tutorial; before
	// runs there; then the lobby's Btn_Start opens the item panel, whose run-start button loads the
	// run; during runs once the run's scene is there, before its first frame.
	GameManager RunFromLobby(Action before = null, Action during = null)
	{
		steeredRow = float.MinValue;
		Boot.ToLobby();
		_UD.I.localUserData.clear_inGameTuto = true;
		if (before != null) before();
		Assert.True(StubEngine.Click("Btn_Start"));
		Assert.True(StubEngine.Click("Btn_GameStart"));
		StubEngine.RunFrames(1);
		Assert.Equal(InGameScene.Name, StubEngine.LoadedLevel);
		if (during != null) during();
		StubEngine.RunFrames(1);
		return GameManager.Instance;
	}

	GamePlayer Me { get { return server.PlayerByKey(GameMaster.Instance.authKey); } }

	// Offers as the balance table has them.
	static void ResetOffers()
	{
		_GD.I.ACTIVE_ITEM_GOGORUN = _IDM.I.getBalence_int("ACTIVE_ITEM_GOGORUN");
		_GD.I.FREE_ITEM_GOGORUN = _IDM.I.getBalence_int("FREE_ITEM_GOGORUN");
		_GD.I.ACTIVE_ITEM_MOREPLAY = _IDM.I.getBalence_int("ACTIVE_ITEM_MOREPLAY");
		_GD.I.FREE_ITEM_MOREPLAY = _IDM.I.getBalence_int("FREE_ITEM_MOREPLAY");
	}

	[Fact]
	public void FromTheLobbyTheRunEndsInTheLobbyWithItsResultShownAndReported()
	{
		int coinsBefore = 0;
		GameManager gm = RunFromLobby(() => coinsBefore = _UD.I.myCoin);
		Assert.True(StubEngine.RunUntil(() => gm.gameStage == GAME_STAGE.INGAME_GO, 300));
		Assert.True(Play(gm, () => gm.gameStage == GAME_STAGE.GAMEOVER, 3000, true));
		int score = _GD.I.result_gameScore + _GD.I.result_costumeScore + _GD.I.result_levelScore;
		int coins = _GD.I.result_gameCoin + _GD.I.result_costumeCoin;
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == ShopScene.Name, 300));
		StubEngine.RunFrames(2);
		// The lobby shows the result and credits the coins.
		Assert.Equal(score.ToString("n0"), Text("ResultPanel/TotalScore"));
		Assert.Equal(score.ToString("n0"), Text("ResultPanel/BestScore"));
		Assert.Equal(((int)_GD.I.result_gameDistance).ToString("n0") + "m", Text("ResultPanel/Distance"));
		Assert.Equal("c000", StubEngine.Find("ResultPanel/StartChar0").GetComponent<UISprite>().spriteName);
		Assert.Equal(coinsBefore + coins, (int)_UD.I.myCoin);
		// write_score reached the game server; the best score went to the HSP ranking, where the
		// next login reads it back.
		Assert.Equal(score, Me.BestScore);
		Assert.Equal(coinsBefore + coins, Me.Coin);
		StubEngine.Click("ResultOkBtn");
		Assert.False(Shown("ResultPanel"));
		_UD.I.localUserData.hsp_bestScore = 0;
		StubEngine.LoadScene(LoginScene.Name);
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == ShopScene.Name, 600));
		Assert.Equal(score, (int)_UD.I.localUserData.hsp_bestScore);
		Assert.False(Shown("ResultPanel"));
	}

	[Fact]
	public void PassGogoAndMorePlayOffersBuyThroughBuyItem()
	{
		try
		{
			// A level-3 player with 20 jewels; both offers come and are not free.
			GameManager gm = RunFromLobby(() =>
			{
				_UD.I.myExpLv = 3;
				_UD.I.myJewel = Me.Jewel = 20;
				_GD.I.ACTIVE_ITEM_GOGORUN = 100;
				_GD.I.FREE_ITEM_GOGORUN = 0;
				_GD.I.ACTIVE_ITEM_MOREPLAY = 100;
				_GD.I.FREE_ITEM_MOREPLAY = 0;
			}, () => GameManager.Instance.timeMax = 10f);
			Assert.True(StubEngine.RunUntil(() => Shown("PassGogoPopup/PassGogoBtn"), 100));
			Assert.Equal("20", Text("TopView/JewelLabel"));
			StubEngine.Click("PassGogoBtn");
			Assert.Equal(PLAYER_STATE.PASS_GOGO, gm.playerState);
			Assert.Equal(GAME_STAGE.INGAME_GO, gm.gameStage);
			Assert.Equal("GOGO(Clone)", gm.lineObjs[3].name);
			Assert.Equal(15, (int)_UD.I.myJewel);
			StubEngine.RunFrames(2);
			Assert.Equal(15, Me.Jewel);
			Assert.Equal(1, Me.ItemCount("i09"));
			// Time runs out with a score just under the best: the 10 more seconds are offered.
			Assert.True(StubEngine.RunUntil(() => Time(gm) < 0.1f, 600));
			_UD.I.localUserData.hsp_bestScore = gm.playerMove.score + gm.playerMove.score / 10;
			Assert.True(StubEngine.RunUntil(() => Shown("MorePlayPopup/MorePlayBtn"), 10));
			StubEngine.Click("MorePlayBtn");
			Assert.True(Shown("TimePlusMark"));
			Assert.InRange(Time(gm), 9f, 10f);
			StubEngine.RunFrames(20);
			Assert.Equal(GAME_STAGE.INGAME_GO, gm.gameStage);
			Assert.Equal(10, (int)_UD.I.myJewel);
			Assert.Equal(10, Me.Jewel);
			Assert.Equal(1, Me.ItemCount("i08"));
			// Offered once a run: the next time up ends it.
			Assert.True(StubEngine.RunUntil(() => gm.gameStage == GAME_STAGE.GAMEOVER, 600));
			Assert.True(Shown("TimeUpMark"));
		}
		finally { ResetOffers(); }
	}

	[Fact]
	public void JewelShopCreditsJewelsOnlyForAPaidPurchase()
	{
		try
		{
			// No jewels for the paid pass-gogo offer: the notice leads to the jewel shop.
			GameManager gm = RunFromLobby(() =>
			{
				_UD.I.myExpLv = 3;
				_GD.I.ACTIVE_ITEM_GOGORUN = 100;
				_GD.I.FREE_ITEM_GOGORUN = 0;
			});
			Assert.True(StubEngine.RunUntil(() => Shown("PassGogoPopup/PassGogoBtn"), 100));
			StubEngine.Click("PassGogoBtn");
			Assert.True(Shown("NeedJewelPopup"));
			Assert.Equal(_IDM.I.getString("msg_MoveGemShop"), Text("NeedJewelMsg"));
			StubEngine.Click("NeedJewelOkBtn");
			Assert.True(Shown("JewelShopPopup") && !Shown("NeedJewelPopup"));
			Assert.Equal("+10", Text("Jewel1/Qty"));
			Assert.Equal("+400", Text("Jewel5/Qty"));
			// The store screen is cancelled: nothing changes.
			StubEngine.Click("BuyJewel1Btn");
			StubEngine.RunFrames(5);
			Assert.Equal(0, (int)_UD.I.myJewel);
			Assert.Equal(0, Me.Jewel);
			Assert.False(Shown("NetworkErrorPopup"));
			// This test's own purchase is paid: buy_jewel credits 30 jewels (pack 2, no event bonus).
			HSPUnityPluginController.stubPurchasePaid = true;
			StubEngine.Click("BuyJewel2Btn");
			StubEngine.RunFrames(5);
			Assert.Equal(30, (int)_UD.I.myJewel);
			Assert.Equal(30, Me.Jewel);
			Assert.Equal("30", Text("TopView/JewelLabel"));
			// Back to the offer, now bought.
			StubEngine.Click("JewelShopCloseBtn");
			StubEngine.Click("PassGogoBtn");
			Assert.Equal(PLAYER_STATE.PASS_GOGO, gm.playerState);
			Assert.Equal(25, (int)_UD.I.myJewel);
		}
		finally { ResetOffers(); }
	}
}
