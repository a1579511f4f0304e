using UnityEngine;
using Xunit;

public class SolverTests : EditorGameTest
{
	// The job: the editor's Solver button is bought with coins, then runs 50 attempts on the board
	// and shows their stats and the rating; back in the editor the level counts as completed.
	[Fact]
	public void SolverSolvesTheBoardInAttemptsAndRatesIt()
	{
		OpenEditor();
		int coins = maingame.gamedata.Credits;
		OptionButton(maingame.editoroptionbuttonsolve);
		Assert.Equal(maingame.gamestatepurchasesolveconfirm, maingame.gamestate);
		PopupButton(0);
		Assert.Equal(coins - maingame.buysolvercredits, maingame.gamedata.Credits);
		Assert.True(game.EditBoard.SolveActive);

		OptionButton(maingame.editoroptionbuttonsolve);
		Assert.Equal(maingame.gamestatesolvestats, maingame.gamestate);
		Do("place Solve_Stats/Button0 800 900 200 80", "place Solve_Stats/Button1 1100 900 200 80", "click 800 900");
		Until(() => maingame.gamestate != maingame.gamestatesolve, 3000);

		Assert.Equal(maingame.gamestatesolvestats, maingame.gamestate);
		Assert.Equal(maingame.maxsolvetry, game.solveattempt);
		Assert.Equal("50 / 50", Text("Solve_Stats/Text1/TextValue"));
		// the default board (25 potions of any colour in 25 moves) is solved every time
		int least = maingame.maxsolvemovecount;
		foreach (int m in game.solvetrymoves) { Assert.InRange(m, 1, game.EditBoard.Moves); least = Mathf.Min(least, m); }
		Assert.Equal("" + least, Text("Solve_Stats/Text2/TextValue"));
		Assert.Equal("50", Text("Solve_Stats/Text3/TextValue"));
		Assert.Equal("100%", Text("Solve_Stats/Text6/TextValue"));
		// all solved, in fewer moves than allowed: the lowest rating
		Assert.Equal(1, Pins());

		Do("click 1100 900", "frames 60");
		Assert.Equal(game.gamestateeditor, maingame.gamestate);
		Assert.True(game.EditBoard.Solved && game.EditBoard.Completed);
	}

	// The stats count an attempt within the board's moves as a solve, one that reached
	// maxsolvemovecount as given up and -1 as not started; the least moves skips both. The rating
	// (difficulty pins) comes from the share solved, one pin less when solves took fewer moves than
	// the board allows.
	[Fact]
	public void StatsCountAttemptsAndRateTheSolvedShare()
	{
		Call("initsolveboard");
		game.GameBoard.Moves = game.EditBoard.Moves = 20;
		Stats(3, maingame.maxsolvemovecount, -1, 30, 25, 30);
		Assert.Equal("3", Text("Solve_Stats/Text2/TextValue"));
		Assert.Equal("1", Text("Solve_Stats/Text3/TextValue"));
		Assert.Equal("1", Text("Solve_Stats/Text4/TextValue"));
		Assert.Equal("1", Text("Solve_Stats/Text5/TextValue"));
		Assert.Equal("25%", Text("Solve_Stats/Text6/TextValue"));
		Assert.Equal(4, Pins());
		Assert.True(game.solvesolved);

		// nothing solved: the hardest rating
		Stats(maingame.maxsolvemovecount, 21, -1);
		Assert.Equal("21", Text("Solve_Stats/Text2/TextValue"));
		Assert.Equal("0%", Text("Solve_Stats/Text6/TextValue"));
		Assert.Equal(5, Pins());
		Assert.False(game.solvesolved);

		// half solved: three pins, one less when the moves used stay under the board's
		Stats(10, 30);
		Assert.Equal(3, Pins());
		Stats(10, 22);
		Assert.Equal(2, Pins());
	}

	// A line special's event sweeps its row (column) from its own cell both ways: a block on
	// either side takes one hit, not two.
	[Fact]
	public void LineSweepsStartFromTheEventCell()
	{
		MVBoard b = Board();
		Block(b, 2, 5, 2);
		Block(b, 8, 5, 2);
		Event(b, maingame.solveeventtypeSnakeLR, 5, 5);
		Assert.Equal(1, b.Spots[2, 5].block);
		Assert.Equal(1, b.Spots[8, 5].block);
		Assert.False(b.Spots[1, 5].active || b.Spots[9, 5].active);
		Assert.True(b.Spots[5, 4].active && b.Spots[5, 6].active);

		b = Board();
		Block(b, 5, 2, 2);
		Block(b, 5, 8, 2);
		Event(b, maingame.solveeventtypeSnakeUD, 5, 5);
		Assert.Equal(1, b.Spots[5, 2].block);
		Assert.Equal(1, b.Spots[5, 8].block);
		Assert.False(b.Spots[5, 1].active || b.Spots[5, 9].active);
	}

	// A mimic hit while solving turns every potion of one other colour into its own colour, then
	// goes.
	[Fact]
	public void MimicEventTurnsOneColourIntoItsOwn()
	{
		MVBoard b = Board();
		b.Spots[5, 5].item = maingame.itemspecial2;
		b.Spots[5, 5].itemtype = maingame.itemtypespecial2;
		b.Spots[5, 5].itemextra = 1;
		Event(b, maingame.solveeventtypeSpecial2, 5, 5);
		Assert.False(b.Spots[5, 5].active);
		int[] count = new int[4];
		for (int y = 1; y <= 9; y++) for (int x = 1; x <= 9; x++) if (b.Spots[x, y].active) count[b.Spots[x, y].item]++;
		Assert.Contains(0, new[] { count[0], count[2], count[3] });
		Assert.Equal(80, count[0] + count[1] + count[2] + count[3]);
	}

	// Settling after a diagonal slide: a drop reports that a piece fell into the cell.
	[Fact]
	public void DropReportsThePieceThatFell()
	{
		MVBoard b = Board();
		for (int y = 5; y <= 9; y++) b.Spots[3, y].active = false;
		Assert.True((bool)Call("checkdroppiecesolve", b, 3, 9));
		Assert.True(b.Spots[3, 9].active);
		Assert.False(b.Spots[3, 4].active);

		// nothing above to fall: no drop
		for (int y = 1; y <= 9; y++) b.Spots[3, y].active = false;
		Assert.False((bool)Call("checkdroppiecesolve", b, 3, 9));
	}

	// A hidden charm under a piece that the solver destroys is found, once.
	[Fact]
	public void SolverTakesTheHiddenCharmOfADestroyedPiece()
	{
		MVBoard b = Board();
		b.Spots[4, 4].hiddenactive = true;
		b.Spots[6, 6].hiddenactive = true;
		b.Spots[6, 6].blockactive = true;
		b.Spots[6, 6].block = 2;
		Call("destroypiecesolve", b, 4, 4, maingame.powerflagitems, 1, false);
		Call("destroypiecesolve", b, 6, 6, maingame.powerflagitems | maingame.powerflagblocks, 1, false);
		Assert.False(b.Spots[4, 4].hiddenactive);
		Assert.False(b.Spots[4, 4].active);
		// under a block the hit takes the block, and the charm stays hidden
		Assert.True(b.Spots[6, 6].hiddenactive);
	}

	int Pins()
	{
		int n = 0;
		for (int i = 1; i <= 5; i++) if (GameObject.Find("Solve_Stats/Difficulty/Pin" + i).activeSelf) n++;
		return n;
	}

	// the recorded attempts, then the stats screen worked out from them
	void Stats(params int[] moves)
	{
		game.solveattempt = moves.Length;
		game.solvesolved = false;
		moves.CopyTo(game.solvetrymoves, 0);
		Call("updatesolvestats");
	}

	// the solver's board: every inner cell open and holding an idle plain potion, in a pattern
	// that makes no line of three
	MVBoard Board()
	{
		MVBoard b = game.GameBoard;
		b.Type = maingame.boardtypenone;
		for (int y = 1; y <= 9; y++)
		{
			for (int x = 1; x <= 9; x++)
			{
				MVSpot s = b.Spots[x, y];
				s.wall = maingame.wallisopen;
				s.active = true;
				s.status = 0;
				s.item = (x + 2 * y) % 4;
				s.itemtype = maingame.itemtypebasic;
				s.blockactive = s.overactive = s.removeactive = s.hiddenactive = s.techactive = false;
			}
		}
		return b;
	}

	static void Block(MVBoard b, int x, int y, int block)
	{
		b.Spots[x, y].blockactive = true;
		b.Spots[x, y].block = block;
	}

	// one queued event, handled as the solver handles a move's events
	void Event(MVBoard b, int type, int x, int y)
	{
		game.solveevent = 0;
		game.solveeventcount = 0;
		Call("addsolveevent", type, x, y, false);
		Call("handlesolveevents", b);
	}
}
