using System.Net.Http;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;

/// <summary>
/// The game started as the player does, with the server stand-in in-process; the prefabs' buttons
/// laid out; helpers that play, wait for replies and ask the server as another client would.
/// </summary>
public abstract class ServerGameTest : GameTest
{
	static readonly HttpClient http = new HttpClient();
	string packed;

	protected ServerGameTest()
	{
		StartServer();
		// the prefabs' buttons, laid out as the prefabs would have them
		Lay("MainMenu", "Daily", -500, 360, 150, 150);
		Lay("InfoPopup", "Button0", 0, 310, 200, 80);
		Lay("InfoPopupWShare", "Button0", 0, 310, 200, 80);
		Lay("Network_Error", "Button0", 0, 310, 200, 80);
		// editor (its panel at the right edge): test, upload, exit, the level's name
		Lay("Editor_Info", "editor_button0", -204, -440, 150, 60);
		Lay("Editor_Info", "editor_button2", -204, -340, 150, 60);
		Lay("Editor_Info", "editor_button3", -204, -140, 150, 60);
		Lay("Editor_Info", "Name_Background", -204, -240, 300, 60);
		Lay("Name_Board", "Button0", -204, 160, 200, 80);
		// play: start, end (continue, rating stars)
		Lay("Level_Intro", "Button0", 0, 360, 200, 80);
		Lay("Level_Final", "Button0", 0, 260, 200, 80);
		for (int i = 1; i < 6; i++) Lay("Level_Final", "Rating_Stars/Star_" + i, -260 + 80 * i, 60, 60, 60);
		// online: the choice of lists, the type filter, the list and its entries, level info
		for (int i = 0; i < 9; i++) Lay("Level_Choice", "Button" + i, -810 + 200 * i, 410, 160, 60);
		for (int i = 0; i < 11; i++) Lay("Level_Type_Filter", "GameTypes/Type" + i, -810 + 150 * i, -40, 120, 120);
		for (int i = 0; i < 3; i++) Lay("List_Levels", "Button" + i, 730, 160 + 100 * i, 200, 80);
		// a list entry is hit-tested on its root
		Lay("List_Levels_Level", ".", 0, 0, 400, 200);
		for (int i = 1; i < 5; i++)
		{
			Lay("List_Levels_Level_Large", "Button" + i, -460 + 200 * i, 410, 160, 60);
			Lay("List_Levels_Level_Large", "Button" + i + "/HL", -460 + 200 * i, 410, 160, 60);
		}
		Lay("List_Levels_Level_Large", "Button_Scores", -760, -440, 160, 60);
		Lay("List_Levels_Level_Large", "Button_MoreBy", -760, -340, 160, 60);
		Lay("List_Levels_Level_Large", "Button_Report", -760, -240, 160, 60);
		Lay("Report_Level", "Button0", -100, 260, 160, 60);
		Lay("Remix_Info", "Button0", -100, 260, 160, 60);
		Lay("Load_Save_List", "Button0/HL", 0, 410, 160, 60);
		for (int i = 0; i < 10; i++) Lay("Load_Save_List", "Save" + i, -760 + 150 * i, -140, 120, 120);
		Lay("Admin_Menu", "Button0", 0, 260, 200, 80);
		Lay("Admin_Purge", "Button0", 0, 260, 200, 80);
		// daily challenge and rewards, map, rate nag
		Lay("Daily_Challenge", "Button1", 140, 310, 200, 80);
		Lay("Daily_Complete", "Button0", 0, 260, 200, 80);
		Lay("Daily_Reward", "Button0", 0, 310, 200, 80);
		Lay("World_Reward", "Button0", 0, 310, 200, 80);
		Lay("Map00", "Spot15/Box", 0, -40, 120, 120);
		Lay("Map00", "Button0/HL", -860, -440, 120, 80);
		Lay("Map00", "Left", -860, 0, 120, 120);
		Lay("Rate_Game", "Button0", -100, 310, 160, 80);
		Lay("Rate_Game", "Button1", 100, 310, 160, 80);
	}

	protected static bool Shown(string path)
	{
		return GameObject.Find(path).activeInHierarchy;
	}

	// the reply comes in a later frame: frames run until no call is out
	protected void Net()
	{
		Do("frames 2");
		Assert.True(Until(() => !game.networkactive, 0));
		Do("frames 2");
	}

	protected new void ToMainMenu()
	{
		base.ToMainMenu();
		Net();
	}

	protected void PlayToEnd(int end = maingame.gamestatelevelfinal)
	{
		for (int i = 0; i < 40 && maingame.gamestate == maingame.gamestateplay; i++)
			if (!Move()) Do("frames 30");
		Assert.True(Until(() => maingame.gamestate == end, 3000));
	}

	// the editor's blank board, packed, with a short goal: six potions in eight moves
	protected string Board()
	{
		if (packed == null)
		{
			Call("createbuildgridblank", game.EditBoard);
			game.EditBoard.Moves = 8;
			game.EditBoard.Bottles[0] = 6;
			Call("packboard", game.EditBoard, true);
			packed = game.EditBoard.BoardPacked;
		}
		return packed;
	}

	// a level that another player uploaded, straight to the server
	protected long Seed(long aid, string name, int type = maingame.boardtypepotions, int diff = 3)
	{
		JsonObject b = JsonNode.Parse(Board()).AsObject();
		b["Name"] = name;
		b["Type"] = type;
		b["Difficulty"] = diff;
		b["CreatorName"] = "Player" + aid;
		return (long)Ask(new JsonObject { ["Action"] = maingame.mvactionupload, ["AID"] = aid, ["LevelData"] = b.ToJsonString() })["LevelID"];
	}

	protected string Names()
	{
		string r = "";
		for (int i = 0; i < game.listcount; i++) r += Text("List_Levels_Level(" + i + ")/LevelName_Text") + ",";
		return r;
	}

	protected void Online()
	{
		Click("MainMenu/button3", 30);
		Assert.Equal(maingame.gamestatelistlevelssearch, maingame.gamestate);
	}

	// Level_Choice buttons: 1 saved, 2 new, 3 editor picks, 4 top rated, 5 most played,
	// 6 most difficult, 7 mine, 8 by type
	protected void Choose(int button)
	{
		Click("Level_Choice/Button" + button);
		Net();
	}

	protected void Info(int entry)
	{
		Click("List_Levels_Level(" + entry + ")");
		Net();
		Do("frames 120");
		Assert.Equal(maingame.gamestatelistlevelinfo, maingame.gamestate);
	}

	// a request of another client, straight to the server
	protected JsonObject Ask(JsonObject q)
	{
		HttpResponseMessage r = http.PostAsync(server.Url, new StringContent(q.ToJsonString())).Result;
		return JsonNode.Parse(r.Content.ReadAsStringAsync().Result).AsObject();
	}

	// the editor's name box: the old name deleted, the new one typed and taken
	protected void NameLevel(string name)
	{
		Click("Editor_Info/Name_Background", 60);
		Do("type " + new string('\b', 20) + name);
		Click("Enter_Board/Button0", 60);
	}

	// from the main menu; the first visit's hint closed
	protected void ToEditor()
	{
		Click("MainMenu/button2", 60);
		CloseHints();
		Assert.Equal(game.gamestateeditor, maingame.gamestate);
	}
}

/// <summary>
/// Job 12, online levels.
/// </summary>
public class OnlineTests : ServerGameTest
{
	[Fact]
	public void EditorLevelUploadsListsPlaysAndComesBackWithScoreAndRating()
	{
		ToMainMenu();
		Assert.NotEqual(0, maingame.gamedata.AccountID);
		// the editor's first board, tested to its end, named and uploaded
		ToEditor();
		Click("Editor_Info/editor_button0", 60);
		PlayToEnd();
		Click("Level_Final/Button0", 60);
		Assert.True(game.EditBoard.Completed);
		NameLevel("My Level");
		Click("Editor_Info/editor_button2");
		Net();
		Assert.Equal(1, game.EditBoard.LevelID);
		Assert.Equal("Success", Text("Popup/Text1"));
		Click("Popup/Button0", 60);
		Click("Editor_Info/editor_button3", 60);
		// the new levels list shows it; it downloads and plays
		Online();
		Choose(2);
		Assert.Equal("New Levels", Text("List_Levels/Header/Text"));
		Assert.Equal("My Level,", Names());
		Info(0);
		Assert.Equal("My Level", Text("List_Levels_Level_Large/LevelName_Text"));
		Click("List_Levels_Level_Large/Button1", 60);
		Click("Level_Intro/Button0", 120);
		Assert.Equal(maingame.gamestateplay, maingame.gamestate);
		PlayToEnd();
		int score = game.GameBoard.Score;
		Net();
		Do("frames 10");
		Assert.Equal(score.ToString("#,#"), Text("Level_Final/Score_Banner/HighScores/HS0/Score"));
		// four stars, then back to the list; the rating goes out after the score
		Click("Level_Final/Rating_Stars/Star_4");
		Click("Level_Final/Button0", 10);
		Net();
		Do("frames 10");
		Net();
		Assert.Equal(maingame.gamestatelistlevels, maingame.gamestate);
		Assert.Equal(0, maingame.gamedata.PostDataRatingLevelID[0]);
		// level info: the rating and the best score; top scores
		Info(0);
		Assert.True(Shown("List_Levels_Level_Large/Rating_Stars/Star_4"));
		Assert.False(Shown("List_Levels_Level_Large/Rating_Stars/Star_5"));
		Assert.Equal(maingame.gamedata.UserName, Text("List_Levels_Level_Large/High_Score/Name"));
		Assert.Equal(score.ToString("#,#"), Text("List_Levels_Level_Large/High_Score/Score"));
		Click("List_Levels_Level_Large/Button_Scores");
		Net();
		Assert.Equal(maingame.gamestatetopscores, maingame.gamestate);
		Assert.Equal(maingame.gamedata.UserName, Text("Top_Scores/HighScores/HS0/Name"));
		Assert.Equal(score.ToString("#,#"), Text("Top_Scores/HighScores/HS0/Score"));
		Assert.False(Shown("Top_Scores/HighScores/HS1"));
	}

	[Fact]
	public void EachListAsksForItsKind()
	{
		ToMainMenu();
		long me = maingame.gamedata.AccountID;
		long alpha = Seed(50, "Alpha", maingame.boardtypepotions, 2);
		long beta = Seed(50, "Beta", maingame.boardtypeweb, 5);
		Seed(me, "Mine", maingame.boardtypepotions, 1);
		Ask(new JsonObject { ["Action"] = maingame.mvactionpostrating, ["AID"] = 7, ["LevelID"] = alpha, ["Rating"] = 5 });
		Ask(new JsonObject { ["Action"] = maingame.mvactiongetlevel, ["LevelID"] = beta });
		Online();
		string[] lists = { null, null, "New Levels:Mine,Beta,Alpha,", "Editor Picks:", "Top Rated Levels:Alpha,Mine,Beta,",
			"Most Played Levels:Beta,Mine,Alpha,", "Most Difficult Levels:Beta,Alpha,Mine,", "My Levels:Mine," };
		for (int k = 2; k < 8; k++)
		{
			Choose(k);
			Assert.Equal(maingame.gamestatelistlevels, maingame.gamestate);
			Assert.Equal(lists[k], Text("List_Levels/Header/Text") + ":" + Names());
			Click("List_Levels/Button1", 10);
		}
		// by type: the filter's web button
		Choose(8);
		Assert.Equal(maingame.gamestatelistlevelssearchtype, maingame.gamestate);
		Click("Level_Type_Filter/GameTypes/Type" + maingame.boardtypeweb);
		Net();
		Assert.Equal("Levels by Type:Beta,", Text("List_Levels/Header/Text") + ":" + Names());
		// more by the level's creator
		Info(0);
		Click("List_Levels_Level_Large/Button_MoreBy", 120);
		Net();
		Assert.Equal("Levels from : Player50:Beta,Alpha,", Text("List_Levels/Header/Text") + ":" + Names());
	}

	[Fact]
	public void LevelInfoReportsSavesToASlotAndRemixes()
	{
		ToMainMenu();
		long beta = Seed(50, "Beta");
		int credits = maingame.gamedata.Credits;
		Online();
		Choose(2);
		Info(0);
		// report
		Click("List_Levels_Level_Large/Button_Report", 60);
		Click("Report_Level/Button0", 60);
		Net();
		Assert.Equal(1, server.Reports(beta));
		Assert.Equal(maingame.gamestatelistlevelinfo, maingame.gamestate);
		// save to the first play slot, then back
		Click("List_Levels_Level_Large/Button3", 60);
		Click("Load_Save_List/Save0", 10);
		Click("Load_Save_List/Button0/HL", 60);
		Assert.Equal(1, maingame.gamedata.PlayBoardsActive[0]);
		Assert.Equal(maingame.gamestatelistlevelinfo, maingame.gamestate);
		// cancel; the saved list holds it and opens it from the slot
		Click("List_Levels_Level_Large/Button4", 120);
		Click("List_Levels/Button1", 10);
		Choose(1);
		Assert.Equal("My Saved Levels:Beta,", Text("List_Levels/Header/Text") + ":" + Names());
		Info(0);
		// remix another player's level: a new level in the editor, for coins
		Click("List_Levels_Level_Large/Button2", 60);
		Click("Remix_Info/Button0", 120);
		Assert.Equal(game.gamestateeditor, maingame.gamestate);
		Assert.Equal("Beta (Remix)", game.EditBoard.Name);
		Assert.Equal(0, game.EditBoard.LevelID);
		Assert.Equal(beta, game.EditBoard.RemixFromLID);
		Assert.Equal(maingame.gamedata.AccountID, game.EditBoard.CreatorID);
		Assert.Equal(credits - maingame.RemixCost, maingame.gamedata.Credits);
	}

	[Fact]
	public void AdminMenuSetsTheServerMessageAndPurgesAName()
	{
		ToMainMenu();
		long lid = Seed(50, "Beta");
		Ask(new JsonObject { ["Action"] = maingame.mvactionpostscore, ["LevelID"] = lid, ["UserName"] = "Cheater", ["Score"] = 999999 });
		Ask(new JsonObject { ["Action"] = maingame.mvactionpostscore, ["LevelID"] = lid, ["UserName"] = "Fair", ["Score"] = 100 });
		// nothing on the menus opens it (its buttons are hidden): from its own start
		Call("initadminmenu");
		Net();
		Assert.Equal(maingame.gamestateadminmenu, maingame.gamestate);
		Do("type Server down at noon");
		Click("Admin_Menu/Button0", 5);
		Net();
		Assert.Equal(maingame.gamestatemainmenu, maingame.gamestate);
		Assert.Equal("News", Text("Hint_Popup/Hint/Title"));
		Assert.Contains("noon", Text("Hint_Popup/Hint/Text"));
		CloseHints();
		Call("initadminpurge");
		Net();
		Do("type Cheater");
		Click("Admin_Menu/Button0", 5);
		Net();
		JsonObject hs = JsonNode.Parse((string)Ask(new JsonObject { ["Action"] = maingame.mvactiongettopscores, ["LevelID"] = lid })["HighScores"]).AsObject();
		Assert.Equal("Fair", (string)hs["Name0"]);
		Assert.Null(hs["Name1"]);
	}

	[Fact]
	public void NetworkErrorShowsItsPopupAndGoesBackToItsScreen()
	{
		ToMainMenu();
		Seed(50, "Beta");
		Online();
		Choose(2);
		Assert.Equal("Beta,", Names());
		// the server goes away: the list's error, then the list as it was
		int port = server.Port;
		server.Stop();
		Click("List_Levels/Button1", 10);
		Choose(2);
		Assert.Equal(maingame.gamestatenetworkerror, maingame.gamestate);
		Assert.Contains("level list", Text("Network_Error/Text2").Replace("\n", " "));
		Click("Network_Error/Button0", 120);
		Assert.Equal(maingame.gamestatelistlevels, maingame.gamestate);
		Assert.Equal("Beta,", Names());
		// an upload's error goes back to the editor
		Click("List_Levels/Button0", 10);
		ToEditor();
		// an admin's upload needs no test play
		maingame.gamedata.Admin = 1;
		Click("Editor_Info/editor_button2");
		Net();
		Assert.Equal(maingame.gamestatenetworkerror, maingame.gamestate);
		Click("Network_Error/Button0", 120);
		Assert.Equal(game.gamestateeditor, maingame.gamestate);
		Assert.Equal(0, game.EditBoard.LevelID);
		// a server is back on the port: the same upload goes through
		server = GameServer.Start(port);
		Click("Editor_Info/editor_button2");
		Net();
		Assert.Equal(1, game.EditBoard.LevelID);
	}

	[Fact]
	public void UploadNeedsACompletedLevelExceptForAdminsAndNamesKeepTheirLetters()
	{
		ToMainMenu();
		ToEditor();
		NameLevel("Zaubertr\u00e4nke \u0151\u00df\u00e7");
		// not tested to its end: refused
		Click("Editor_Info/editor_button2", 10);
		Assert.False(game.networkactive);
		Assert.Equal("Complete Level", Text("Popup/Text1"));
		Click("Popup/Button0", 60);
		Assert.Equal(game.gamestateeditor, maingame.gamestate);
		// an admin uploads it as it is
		maingame.gamedata.Admin = 1;
		Click("Editor_Info/editor_button2");
		Net();
		Assert.Equal(1, game.EditBoard.LevelID);
		Click("Popup/Button0", 60);
		Click("Editor_Info/editor_button3", 60);
		Online();
		Choose(2);
		Assert.Equal("Zaubertr\u00e4nke \u0151\u00df\u00e7,", Names());
	}

	[Fact]
	public void MoreButtonOnlyAfterAFullPage()
	{
		ToMainMenu();
		for (int i = 0; i < maingame.ListLimit; i++) Seed(50, "L" + i);
		Online();
		Choose(2);
		Assert.Equal(maingame.ListLimit, game.listcount);
		Assert.False(Shown("List_Levels/Button2"));
		Seed(50, "Last");
		Click("List_Levels/Button1", 10);
		Choose(2);
		Assert.Equal(maingame.ListLimit, game.listcount);
		Assert.True(Shown("List_Levels/Button2"));
		Assert.Equal("Last", Text("List_Levels_Level(0)/LevelName_Text"));
		Click("List_Levels/Button2");
		Net();
		Assert.Equal("L0,", Names());
		Assert.False(Shown("List_Levels/Button2"));
	}
}
