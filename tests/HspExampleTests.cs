// The HSP SDK sample screens (login, profiles, amigos, rankings, payment, member data, push, promotion)
// in the "HSPExample" scene, through the SDK's C# layer (its files in Game/ and the classes in stubs/HSP) and the
// platform stand-in. Buttons are pressed as the start does; results are read from the result text.
using System.Collections.Generic;
using System.Reflection;
using Start.Scenes;
using UnityEngine;
using Xunit;

public class HspExampleTests : IClassFixture<GameServerFixture>
{
	// Facebook's Graph (the game-server stand-in) names the device's Facebook account at its login.
	public HspExampleTests(GameServerFixture fixture) { }

	static void Load()
	{
		StubEngine.Reset();
		HSPUnityPluginController.stubReset();
		// HSPExample makes the plugin object and the SDK instance once a process (a static flag);
		// Reset destroyed the object, so the flag is cleared for Start to make them again.
		typeof(HSPExample).GetField("isInit", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Registry.RegisterAll();
		StubEngine.LoadScene(HSPExampleScene.Name);
		StubEngine.RunFrames(1);
	}

	/// <summary>Presses an OnGUI button and runs the frames the platform's reply takes.</summary>
	static string Press(string text)
	{
		StubEngine.PressButton(text);
		StubEngine.RunFrames(3);
		return StubEngine.Show();
	}

	static void Type(int field, string text)
	{
		StubEngine.TypeText(field, text);
		StubEngine.RunFrames(1);
	}

	/// <summary>Auto login on the Core screen, back on the main menu.</summary>
	static long LogIn()
	{
		Press("Core");
		Press("Auto Login");
		Press("Back to main");
		return HSPCore.GetInstance().GetMemberNo();
	}

	[Fact]
	public void Job66_MainMenuOffersTheScreensOnlyWhenLoggedIn()
	{
		Load();
		Press("Core");
		Press("Logout");
		string menu = Press("Back to main");
		Assert.Contains("Game number : 9104", menu);
		Assert.Contains("button \"Core\"", menu);
		Assert.DoesNotContain("button \"Profile\"", menu);

		LogIn();
		menu = StubEngine.Show();
		Assert.Contains("button \"Member data\"", menu);
		// The Util screen (written for issue 4) opens and leaves like its siblings.
		Assert.Contains("button \"Get country code\"", Press("Util"));
		Assert.Contains("[Country code] : KR", Press("Get country code"));
		Assert.Contains("button \"Util\"", Press("Back to main"));

		StubEngine.PressKey(KeyCode.Escape);
		StubEngine.RunFrames(1);
		Assert.True(StubEngine.QuitRequested);
	}

	[Fact]
	public void Job67_CoreLogsInWithTheDeviceOrAProviderAndLogsOut()
	{
		Load();
		Press("Core");
		string s = Press("Auto Login");
		long guest = HSPCore.GetInstance().GetMemberNo();
		Assert.Contains("[Member No] : " + guest, s);
		Assert.Contains("[State] : HSP_STATE_ONLINE", s);
		Assert.Contains("[Login type] : GUEST", s);

		Press("FACEBOOK");
		s = Press("Login with OAuth provider");
		Assert.Contains("Code:0", s);
		Assert.Contains("[Login type] : FACEBOOK", s);

		Assert.Contains("Code:0", Press("Logout"));
		Assert.Equal(HSPCore.HSPState.HSP_STATE_OFFLINE, HSPCore.GetInstance().GetState());
		// Logged out, the platform turns the mapping down.
		Assert.DoesNotContain("Code:0", Press("Mapping account"));
		// Auto login takes this device's last account back.
		Assert.Contains("[Login type] : FACEBOOK", Press("Auto Login"));
	}

	[Fact]
	public void Job68_ProfileNeedsMyProfileFirstThenReportsShow()
	{
		Load();
		long me = LogIn();
		Press("Profile");
		typeof(ProfileExample).GetField("_myProfile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Assert.Contains("LoadMyProfile must be called.", Press("Report nickname"));

		Assert.Contains("[Member No] : " + me, Press("Load MyProfile"));
		Type(3, "Bear");
		Assert.Contains("Code:0", Press("Report nickname"));
		Type(0, me.ToString());
		Assert.Contains("[Nickname] : Bear", Press("Load profile"));
		Type(4, "F");
		Press("Report gender");
		Type(2, me.ToString());
		Press("Load detail profile");
		Assert.Contains("[Gender] : HSP_GENDER_FEMALE", StubEngine.Show());
	}

	[Fact]
	public void Job69_AmigoProposalsReachTheOtherMember()
	{
		Load();
		long first = LogIn();
		Press("Core");
		Press("Change Guest member number");
		Press("Auto Login");
		Press("Back to main");
		Assert.NotEqual(first, HSPCore.GetInstance().GetMemberNo());

		Press("Friend(Amigo)");
		Type(0, first.ToString());
		string s = Press("Propose mates");
		Assert.Contains("[Total count] : 1", s);
		Assert.Contains("[count] : 1", Press("Query ProposedMatesCount"));
		// One of the six requests whose reply handler issue 4 added.
		Assert.Contains("Code:0", Press("Query MatesLimitCount"));
	}

	[Fact]
	public void Job70_ReportedScoreComesBackInTheRanking()
	{
		Load();
		long me = LogIn();
		Press("Ranking");
		Assert.Contains("[Total count] : 2", Press("Load ranking info"));
		Type(0, "1500");
		Assert.Contains("Code:0", Press("Report ranking score"));
		Press("Load ranking");
		string s = Press("Query score with all");
		Assert.Contains("[Score] : 1500", s);
		Assert.Contains("[Member No] : " + me, s);
	}

	[Fact]
	public void Job71_PurchaseAndCoinChargeAnswerUnpaid()
	{
		Load();
		LogIn();
		Press("Purchase");
		// An empty product id sends nothing.
		Assert.DoesNotContain(">>>> Result", Press("Purchase"));
		Type(0, "hsp.banana.10");
		Assert.Contains("Code:80008", Press("Purchase"));
		Press("Back to main");
		Press("Coin(For Hangame JP)");
		Assert.Contains("Code:80008", Press("Charge coin"));
		Assert.Contains("[Total charge balance] : 0", Press("Query coin balances"));
	}

	[Fact]
	public void Job71_MemberDataIsSavedLoadedAndRemoved()
	{
		Load();
		LogIn();
		Press("Member data");
		Type(2, "level");
		Type(3, "7");
		Press("Save member data");
		Type(0, "level");
		Assert.Contains("[Data value] : 7", Press("Load member data"));
		Type(4, "level");
		Press("Remove member data");
		Assert.Contains("[Total count] : 0", Press("Load member data"));
	}

	[Fact]
	public void Job71_CgpSocialAndUiScreensReachThePlatform()
	{
		Load();
		long me = LogIn();
		Press("CGP(Promotion)");
		// Before a check there is no promotion to get.
		typeof(CGPExample).GetField("currentPromotionStateDic", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Assert.Contains("Normal promotion is none.", Press("Get promotion "));
		Assert.Contains("[Promotion state] : STATE_NO_PROMOTION", Press("Check promotion"));
		Assert.Contains("Normal promotion is none.", Press("Get promotion "));
		Press("Back to main");
		Press("Social Service");
		Type(1, me.ToString());
		Assert.Contains("Code:0", Press("Query IDP ID using member No"));
		Press("Back to main");
		Press("UI/Web view");
		Assert.Contains("UI view [supports.cscenter] is launched.", Press("Launch UI view"));
	}

	[Fact]
	public void Jobs64_65_PushAndPromotionSetUpAfterLogin()
	{
		Load();
		LogIn();
		HSPMessage.sReceiveMessageListenerSet.Clear();
		// A fresh process: no promotion kept from an earlier test.
		typeof(Promotion).GetField("_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		PushNotification.Instance.Init();
		Promotion.Instance.Init();
		StubEngine.RunFrames(3);
		// Push is on, so its listeners are registered; no promotion runs on this platform.
		Assert.Single(HSPMessage.sReceiveMessageListenerSet);
		Assert.False(Promotion.Instance.ExistPromotion());
	}
}
