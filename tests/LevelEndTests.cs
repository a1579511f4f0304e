using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LevelEndTests : MapTestBase
{
	public LevelEndTests()
	{
		StartServer();
		Lay("Level_Final", "Button0", -200, 400, 200, 80);
		Lay("Level_Final", "Button1", 200, 400, 200, 80);
		Lay("Level_Fail", "Button0", -300, 350, 200, 80);
		Lay("Level_Fail", "Button1", 300, 350, 200, 80);
		Lay("Level_Fail", "Button_Store", 450, -350, 100, 100);
		Lay("Level_Fail", "Purchases/Button_Video", -300, 150, 200, 80);
		Lay("Level_Fail", "Purchases/Video", -300, 50, 80, 80);
		Lay("Level_Fail", "Purchases/Button_Buy", 300, 150, 200, 80);
		Lay("Level_Fail", "Purchases/Buy", 300, 50, 80, 80);
		Lay("ExtraMoves_Confirm", "Button0", -200, 200, 200, 80);
		Lay("ExtraMoves_Confirm", "Button1", 200, 200, 200, 80);
		Lay("InfoPopup", "Button0", 0, 300, 200, 80);
		Lay("Top_Scores", "Button0", 0, 400, 200, 80);
	}

	/// <summary>Level 1 as shipped, with only two moves for a goal far out of reach.</summary>
	void hardlevel1()
	{
		string text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "levels", "level1.txt"));
		Resources.texts["levels/level1"] = text.Replace("\"Moves\":20", "\"Moves\":2").Replace("\"Bottle0\":15", "\"Bottle0\":99");
	}

	[Fact]
	public void CompletedMapLevelGivesPinsScoreProgressAndHighScores()
	{
		tomap();
		startlevel(0);
		Assert.Equal(4, data.Lives);
		playout();
		Assert.Equal(maingame.gamestatelevelfinal, maingame.gamestate);

		// stars: the solved pin always, the others as earned; the score as shown
		Assert.NotEqual(0, board.PinsEarned & maingame.pinearnedsolved);
		Assert.True(GameObject.Find("Level_Final/3stars_base/3stars_pin1").activeSelf);
		Assert.Equal((board.PinsEarned & maingame.pinearnedmoves) != 0, GameObject.Find("Level_Final/3stars_base/3stars_pin3").activeSelf);
		Assert.True(board.Score > 0);
		Assert.Equal(board.Score.ToString("#,#"), Text("Level_Final/Score"));

		// map progress, and the life that the level took is given back
		Assert.Equal(1, data.MapProgress);
		Assert.Equal(board.Score, data.MapScore[0]);
		Assert.Equal(board.PinsEarned, data.MapPins[0]);
		Assert.Equal(5, data.Lives);

		// the score goes to the server; its high scores come back onto the banner
		Assert.True(Until(() => GameObject.Find("Level_Final/Score_Banner/HighScores").activeSelf));
		Assert.Equal(board.Score.ToString("#,#"), Text("Level_Final/Score_Banner/HighScores/HS0/Score"));
		Assert.Equal(0, data.PostDataScoreLevelID[0]);

		// back to the map: level 2 is open, level 1 shows its pins
		Click("Level_Final/Button0");
		Assert.Equal(maingame.gamestatemap, maingame.gamestate);
		Assert.True(GameObject.Find("Map/Spot1/Box").activeSelf);
		Assert.Equal("2", Text("Map/Spot1/Box/Level"));
		Assert.True(GameObject.Find("Map/Spot0/Box/Pin1").activeSelf);
		int pins = 0;
		for (int bit = 1; bit <= 4; bit <<= 1) if ((board.PinsEarned & bit) != 0) pins++;
		Assert.Equal(pins + "/48", Text("Map/Plaque/Pins/Count"));
		Assert.False(GameObject.Find("Map/Spot2/Box").activeSelf);

		// held on level 1's box: the map's high scores for it, from the server
		Vector3 c = GameObject.Find("Map/Spot0/Box").GetComponent<Renderer>().bounds.center;
		Do("hold " + (maingame.wxsize / 2f + c.x) + " " + (maingame.wysize / 2f - c.y) + " 40");
		Assert.True(Until(() => maingame.gamestate == maingame.gamestatetopscoresmap));
		Do("frames 2");
		Assert.Equal(maingame.gamestatetopscoresmap, maingame.gamestate);
		Assert.Equal(board.Score.ToString("#,#"), Text("Top_Scores/HighScores/HS0/Score"));
		Click("Top_Scores/Button0");
		Assert.Equal(maingame.gamestatemap, maingame.gamestate);
		Assert.Null(GameObject.Find("Top_Scores"));

		// kept in the save file
		int score = data.MapScore[0];
		Restart();
		Assert.Equal(1, data.MapProgress);
		Assert.Equal(score, data.MapScore[0]);
	}

	[Fact]
	public void FailedLevelSellsFiveMovesThenGivesMovesForAVideoThenRetries()
	{
		hardlevel1();
		tomap();
		startlevel(0);
		Assert.Equal(2, board.Moves);
		playout();
		Assert.Equal(game.gamestatelevelfail, maingame.gamestate);
		Assert.Equal(4, data.Lives);
		Assert.Equal(0, data.MapProgress);

		// five more moves for coins: the price is taken, and doubles for the next time
		Click("Level_Fail/Purchases/Button_Buy");
		Assert.Equal(maingame.gamestatebuyextramovesconfirm, maingame.gamestate);
		Do("frames 40");
		Click("Popup/Button0");
		Assert.True(Until(() => maingame.gamestate == maingame.gamestateplay));
		Assert.Equal(5, board.Moves);
		Assert.Equal(90, data.Credits);
		Assert.Equal(20, data.FiveMovesCost);
		Assert.Null(GameObject.Find("Level_Fail"));

		// failed again: the moves were bought once for this board, so Buy does nothing now
		playout();
		Assert.Equal(game.gamestatelevelfail, maingame.gamestate);
		Click("Level_Fail/Purchases/Button_Buy");
		Assert.Equal(game.gamestatelevelfail, maingame.gamestate);
		Assert.Equal(90, data.Credits);

		// a video gives three moves
		Click("Level_Fail/Purchases/Button_Video");
		Assert.True(Until(() => maingame.gamestate == maingame.gamestateplay));
		Assert.Equal(3, board.Moves);
		Assert.True(board.UsedVideoAd);

		// failed once more: retry starts the level again from its intro, with a new life
		playout();
		Assert.Equal(game.gamestatelevelfail, maingame.gamestate);
		Click("Level_Fail/Button0");
		Assert.Equal(maingame.gamestatelevelintro, maingame.gamestate);
		Assert.Equal(2, board.Moves);
		Assert.False(board.UsedExtraMoves);
		CloseHints();
		Click("Level_Intro/Button0");
		Assert.Equal(3, data.Lives);
		Assert.True(Until(() => maingame.gamestate == maingame.gamestateplay));
	}

	[Fact]
	public void ReplayingAnOlderLevelKeepsProgressAndTheBestScoreAndAddsPins()
	{
		data.MapProgress = 3;
		data.MapScore[0] = 999999;
		data.MapPins[0] = maingame.pinearnedcharms;
		tomap();
		startlevel(0);
		playout();
		Assert.Equal(maingame.gamestatelevelfinal, maingame.gamestate);
		Assert.Equal(3, data.MapProgress);
		Assert.Equal(999999, data.MapScore[0]);
		Assert.Equal(maingame.pinearnedcharms | board.PinsEarned, data.MapPins[0]);
	}

	[Fact]
	public void FiveMovesNeedTheCoinsAndExitGoesBackToTheMapWithTheLifeSpent()
	{
		hardlevel1();
		data.Credits = 5;
		tomap();
		startlevel(0);
		playout();
		Assert.Equal(game.gamestatelevelfail, maingame.gamestate);
		Click("Level_Fail/Purchases/Buy");
		Assert.Equal(maingame.gamestateinfopopup, maingame.gamestate);
		Assert.Equal(5, data.Credits);
		Assert.False(board.UsedExtraMoves);
		Do("frames 40");
		Click("Popup/Button0");
		Assert.True(Until(() => maingame.gamestate == game.gamestatelevelfail));
		Click("Level_Fail/Button1");
		Assert.Equal(maingame.gamestatemap, maingame.gamestate);
		Assert.Equal(4, data.Lives);
		Assert.Equal(0, data.MapProgress);
		Assert.Equal(0, data.MapPins[0]);
	}
}
