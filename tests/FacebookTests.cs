using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using Xunit;

/// <summary>
/// Facebook: login, level requests sent to friends, received, deleted; share. The stand-in keeps
/// its accounts and requests in a file in the test's folder.
/// </summary>
public class FacebookTests : ServerGameTest
{
	public FacebookTests()
	{
		FB.LogOut();
		Environment.SetEnvironmentVariable("FB_DATA_PATH", dir);
	}

	public override void Dispose()
	{
		FB.LogOut();
		Environment.SetEnvironmentVariable("FB_ACCOUNT", null);
		Environment.SetEnvironmentVariable("FB_DATA_PATH", null);
		Environment.SetEnvironmentVariable("DEVICE_ID", null);
		base.Dispose();
	}

	static string account(string name)
	{
		return name + Guid.NewGuid().ToString("N").Substring(0, 6);
	}

	// a login on this device outside the game (an earlier session)
	void login(string name)
	{
		Environment.SetEnvironmentVariable("FB_ACCOUNT", name);
		FB.LogInWithReadPermissions(null, null);
		Do("frames 1");
	}

	string requests()
	{
		string raw = null;
		FB.API("/me", HttpMethod.GET, r => raw = r.RawResult, new Dictionary<string, string> { { "fields", "apprequests" } });
		Do("frames 1");
		return raw;
	}

	[Fact]
	public void LoginFromMainMenuKeepsTheAccount()
	{
		string name = account("ann");
		Environment.SetEnvironmentVariable("FB_ACCOUNT", name);
		Lay("MainMenu", "Button_FB_Login", -760, -340, 200, 100);
		ToMainMenu();
		Assert.False(FB.IsLoggedIn);

		Click("MainMenu/Button_FB_Login", 10);
		Assert.True(FB.IsLoggedIn);
		Assert.True(maingame.gamedata.FBLoggedIn);
		Assert.Equal(name, maingame.gamedata.UserName);
		Assert.NotEqual("", maingame.gamedata.FBID);
		Assert.Equal(name, Text("MainMenu/Name_Box/Name"));

		string id = maingame.gamedata.FBID;
		Restart();
		Assert.True(maingame.gamedata.FBLoggedIn);
		Assert.Equal(id, maingame.gamedata.FBID);
	}

	[Fact]
	public void LevelSharedWithFriendsReachesThemToDeleteOrPlay()
	{
		string amy = account("amy"), bob = account("bob");
		login(bob);
		FB.LogOut();

		// amy logs in and shares a level on the server with her friends, twice
		long level = Seed(7, "Swamp Run");
		Environment.SetEnvironmentVariable("FB_ACCOUNT", amy);
		Lay("MainMenu", "Button_FB_Login", -760, -340, 200, 100);
		ToMainMenu();
		Click("MainMenu/Button_FB_Login", 10);
		Call("FBShareLevel", level, "Swamp Run");
		Call("FBShareLevel", level, "Swamp Run");
		Do("frames 2");

		// bob's device: logged in before, the game starts on a fresh save folder
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", System.IO.Path.Combine(dir, "bob"));
		Environment.SetEnvironmentVariable("DEVICE_ID", "bob");
		Restart(() => login(bob));
		Lay("FB_Level_Request", "Button0", -250, 260, 200, 100);
		Lay("FB_Level_Request", "Button1", 0, 260, 200, 100);
		Do("click 960 540");
		Net();
		Assert.Equal(maingame.gamestatefblevelrequest, maingame.gamestate);
		Assert.Equal(amy, Text("FB_Level_Request/Text2"));
		Assert.Equal("Swamp Run", Text("FB_Level_Request/Text4"));
		Assert.Equal(level.ToString(), game.LevelRequestLevelID);

		// delete: one request gone, back to the main menu, whose check shows the other at once
		Click("FB_Level_Request/Button1", 4);
		Assert.Equal(maingame.gamestatemainmenu, maingame.gamestate);
		Assert.True(Until(() => maingame.gamestate == maingame.gamestatefblevelrequest));
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(requests(), "LevelID:" + level));

		// play: the level comes from the server, the request goes
		Click("FB_Level_Request/Button0", 90);
		Net();
		Assert.Equal(maingame.gamestatelistlevels, maingame.gamestate);
		Assert.Equal("Swamp Run,", Names());
		Assert.DoesNotContain("LevelID", requests());
	}

	[Fact]
	public void ShareIsOfferedOnlyWhenLoggedIn()
	{
		Lay("Hint_Popup", "Hint/Button1", 340, 200, 200, 80);
		ToMainMenu();
		string msg = " completed level 50 playing Match Voodoo!";

		Call("inithintpopup", "Level 50", "Done", "", "", msg, 960f, 540f);
		Assert.False(maingame.HintShareActive);
		CloseHints();

		login(account("cy"));
		Call("inithintpopup", "Level 50", "Done", "", "", msg, 960f, 540f);
		Assert.True(maingame.HintShareActive);
		Do("frames 60");
		Click("Hint_Popup/Hint/Button1");
		Assert.True(game.FBinputlock);
		Do("frames 1");
		Assert.False(game.FBinputlock);
		Assert.True(maingame.HintActive);
	}
}
