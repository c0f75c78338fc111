// The joins between the lobby and the run, through the lobby's buttons and GameManager as
// the scene set-ups join them: the in-game tutorial on a new player's first run, exp and level kept by
// the game server, the starting members, levels and costumes saved or chosen in the character shop,
// items bought with coins paid on the server, and the run's bubbles given back to GameManager's pools.
using System.Linq;
using Start.Scenes;
using UnityEngine;
using Xunit;

public partial class InGameJobsTests
{
	// The lobby's run-start: the item panel, then its start button, to the run's first frames.
	static GameManager StartRun()
	{
		Assert.True(StubEngine.Click("Btn_Start"));
		Assert.True(StubEngine.Click("Btn_GameStart"));
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == InGameScene.Name, 30));
		StubEngine.RunFrames(1);
		return GameManager.Instance;
	}

	[Fact]
	public void ANewPlayersFirstRunIsTheTutorialAndFinishingItIsSaved()
	{
		Boot.ToLobby();
		// A line-up changed before (Pinky for Tiki) leaves the tutorial's own characters: its bubbles.
		_UD.I.myCharLv[(int)CHAR_LIST.PINKY] = 1;
		Click("CharSlot5");
		Click("ReadySlot2");
		GameManager gm = StartRun();
		Assert.Equal(new[] { 0, 1, 2, 3, 4 }, _GD.I.run_startingMember);
		Assert.True(Shown("TutoPanel/TutoDesc"));
		Assert.Equal("20", Text("TimeLabel"));
		Assert.True(FinishTutorial(gm));
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == ShopScene.Name, 3000));
		StubEngine.RunFrames(2);
		// Reported in the ranking's extra data, where the next login reads it: the next run is a normal one.
		Boot.Relogin();
		Assert.True(_UD.I.localUserData.clear_inGameTuto);
		StartRun();
		Assert.False(Shown("TutoPanel"));
		Assert.Equal("60", Text("TimeLabel"));
	}

	[Fact]
	public void EnoughExpRaisesTheLevelOnTheServerAndBringsTheOffers()
	{
		try
		{
			// 5 exp short of level 3 (expArray 100, 200, 300), where the offers start (freeLimitLv).
			GameManager gm = RunFromLobby(() => { _UD.I.myExp = Me.Exp = 295; _UD.I.myExpLv = Me.Level = 2; });
			Assert.True(StubEngine.RunUntil(() => gm.gameStage == GAME_STAGE.INGAME_GO, 300));
			Assert.Equal("2", Text("TopView/LevelLabel"));
			Assert.Equal("98 %", Text("TopView/ExpLabel"));
			Assert.True(Play(gm, () => gm.gameStage == GAME_STAGE.GAMEOVER, 3000, true));
			int exp = _GD.I.result_gameExp + _GD.I.result_costumeExp;
			Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == ShopScene.Name, 300));
			StubEngine.RunFrames(2);
			Assert.Equal(3, (int)_UD.I.myExpLv);
			Assert.Equal(295 + exp, Me.Exp);
			Assert.Equal(3, Me.Level);
			// The login reads them back; the next run offers pass-gogo.
			Boot.Relogin();
			Assert.Equal(295 + exp, (float)_UD.I.myExp);
			Assert.Equal(3, (int)_UD.I.myExpLv);
			_UD.I.localUserData.clear_inGameTuto = true;
			_GD.I.ACTIVE_ITEM_GOGORUN = 100;
			StartRun();
			Assert.True(StubEngine.RunUntil(() => Shown("PassGogoPopup"), 100));
			Assert.Equal("3", Text("TopView/LevelLabel"));
		}
		finally { ResetOffers(); }
	}

	// The character shop's buttons, each waited for until the game server has answered.
	static void Click(string name, string cmd = null)
	{
		int sent = StubEngine.Log.Count(l => l.Contains("request Cmd : " + cmd + ","));
		Assert.True(StubEngine.Click(name));
		if (cmd != null)
			Assert.True(StubEngine.RunUntil(() => StubEngine.Log.Count(l => l.Contains("request Cmd : " + cmd + ",")) > sent, 60));
		StubEngine.RunFrames(30);
	}

	[Fact]
	public void TheRunStartsWithTheLineUpChosenInTheCharacterShop()
	{
		// Sammie into the first starting slot: Happy, who was there, takes Sammie's place.
		GameManager gm = RunFromLobby(() =>
		{
			Click("CharSlot3");
			Click("ReadySlot0");
			Assert.Equal("c030", StubEngine.Find("ReadySlot0/Char").GetComponent<UISprite>().spriteName);
			Assert.True(Shown("CharSlot3/Ready") && Shown("CharSlot0/Ready"));
		});
		Assert.Equal(new[] { 3, 1, 2, 0, 4 }, _GD.I.run_startingMember);
		Assert.Equal("c030_Btn", StubEngine.Find("Btn0/Sprite").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void ALevelUpIsPaidOnTheServerAndRaisesTheRunsSkillStacks()
	{
		// Happy from level 1 to 2 for lvUp_Price[1] (200) coins: skill_Count[2] is 2.
		GameManager gm = RunFromLobby(() =>
		{
			_UD.I.myCoin = Me.Coin = 1000;
			Click("CharSlot0");
			Click("Btn_LevelUp", "levelup_character");
			Assert.Equal("2", Text("CharSlot0/Lv/LvLabel"));
			Assert.Equal(2, Me.Characters["c00"]);
			Assert.Equal("800", Text("label_Coin"));
		});
		Assert.Equal(new[] { 2, 1, 1, 1, 1 }, gm.ingameUiManager.btnStackNum);
	}

	[Fact]
	public void ACostumeBoughtThenWornIsWornInTheNextRun()
	{
		// Pullie's costume 3 (300 coins, +3 skill stacks): bought, then, after a restart, worn.
		GameManager gm = RunFromLobby(() =>
		{
			_UD.I.myCoin = Me.Coin = 1000;
			Click("CharSlot1");
			Click("Costume3", "buy_costume");
			Assert.True(Shown("Costume3/Owned") && !Shown("Costume3/Worn"));
			Assert.Equal(700, Me.Coin);
			Boot.Relogin();
			_UD.I.localUserData.clear_inGameTuto = true;
			Click("CharSlot1");
			Click("Costume3", "change_costume");
			Assert.True(Shown("Costume3/Worn"));
			Assert.Equal("c013", StubEngine.Find("CharSlot1/Char").GetComponent<UISprite>().spriteName);
			Assert.Equal(700, Me.Coin);
		});
		Assert.Equal(new[] { 0, 3, 0, 0, 0 }, _GD.I.run_startingCostume);
		Assert.Equal(new[] { 1, 4, 1, 1, 1 }, gm.ingameUiManager.btnStackNum);
	}

	[Fact]
	public void TheRunTakesTheSavedStartingMembersAndCostumes()
	{
		// Toady in slot 4; Pullie wears costume 3 (+3 skill stacks), Sammie costume 2 (+2 s).
		GameManager gm = RunFromLobby(() =>
		{
			_LD.I.SetNum_Starting(4, (int)CHAR_LIST.TOADY);
			_LD.I.SetNum_CharCostume("c01", 3);
			_LD.I.SetNum_CharCostume("c03", 2);
		});
		Assert.Equal(new[] { 0, 1, 2, 3, 7 }, _GD.I.run_startingMember);
		Assert.Equal(new[] { 0, 3, 0, 2, 0 }, _GD.I.run_startingCostume);
		Assert.Equal("c070_Btn", StubEngine.Find("Btn4/Sprite").GetComponent<UISprite>().spriteName);
		Assert.Equal(new[] { 1, 4, 1, 1, 1 }, gm.ingameUiManager.btnStackNum);
		Assert.Equal("62", Text("TimeLabel"));
	}

	[Fact]
	public void EquippedItemsArePaidOrUsedOnTheServerAndOnlyWhenThePanelOpens()
	{
		steeredRow = float.MinValue;
		Boot.ToLobby();
		_UD.I.localUserData.clear_inGameTuto = true;
		_UD.I.myCoin = Me.Coin = 1000;
		// A fever plus of the player's own, equipped from before, is used up on the server too.
		_UD.I.myItem[(int)ITEM_STATE.FEVER_PLUS] = Me.Items["i01"] = 1;
		_LD.I.SetBool_ItemSetting(ITEM_STATE.FEVER_PLUS, true);
		int paid = 1000 - _GD.I.itemPrice[(int)ITEM_STATE.SHIELD];
		// Closing the panel without a run gives the coins back and keeps the setting; opening it pays again.
		StubEngine.Click("Btn_Start");
		StubEngine.Click("SHIELD");
		Assert.Equal(paid, (int)_UD.I.myCoin);
		StubEngine.Click("Btn_StartClose");
		Assert.False(Shown("obj_StartPanel") || Shown("Fog_Start"));
		Assert.Equal(1000, (int)_UD.I.myCoin);
		Assert.True(_LD.I.GetBool_ItemSetting(ITEM_STATE.SHIELD));
		GameManager gm = StartRun();
		Assert.Equal(paid, (int)_UD.I.myCoin);
		Assert.Equal(paid, Me.Coin);
		Assert.True(Play(gm, () => gm.gameStage == GAME_STAGE.GAMEOVER, 6000, true));
		int coins = _GD.I.result_gameCoin + _GD.I.result_costumeCoin;
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == ShopScene.Name, 300));
		StubEngine.RunFrames(2);
		// Back in the lobby nothing is paid before the panel opens; a restart finds the same coins.
		Assert.Equal(paid + coins, (int)_UD.I.myCoin);
		Boot.Relogin();
		Assert.Equal(paid + coins, (int)_UD.I.myCoin);
		Assert.Equal(paid + coins, Me.Coin);
		Assert.Equal(0, (int)_UD.I.myItem[(int)ITEM_STATE.FEVER_PLUS]);
	}

	[Fact]
	public void ALongRunGivesItsBubblesBackToThePools()
	{
		// Careful, but careless for a moment every 10 s once three characters run: characters are lost
		// (each a bubble from the pools on the crash, and one left in its place).
		GameManager gm = RunFromLobby();
		Assert.True(StubEngine.RunUntil(() => gm.gameStage == GAME_STAGE.INGAME_GO, 300));
		for (int f = 0; f < 3000 && gm.gameStage != GAME_STAGE.GAMEOVER; f++)
		{
			Steer(gm, Occupied(gm) >= 3 && f % 300 < 30);
			StubEngine.RunFrames(1);
		}
		Assert.True(gm.playerMove.meter > 2000);
		// None is left behind the player, and none, then or at the run's end, is handed to the SpawnPool.
		float z = gm.playerController.position.z;
		Assert.DoesNotContain(StubEngine.Objects(), go => go.activeInHierarchy && go.name.StartsWith("Bubble_")
			&& go.transform.parent != null && gm.ObjPools.ContainsKey(go.transform.parent.name) && go.transform.position.z < z - 150);
		Assert.True(Play(gm, () => gm.gameStage == GAME_STAGE.GAMEOVER, 3000, true));
		Assert.True(StubEngine.RunUntil(() => StubEngine.LoadedLevel == ShopScene.Name, 300));
		Assert.DoesNotContain(StubEngine.Log, l => l.Contains("was not spawned by this pool"));
	}
}
