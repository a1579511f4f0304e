/*
 * Holds the board-level logic for stuck boards, level goals and the main menu of the maingame
 * component. isthereamove copies the live board into the shared temp grid (tempgridactive,
 * tempgridover, tempgriditem, tempgridPU) and tries neighbor swaps there through checktempmatch
 * and the run finders, so those tests leave the board spots alone. The shuffle runs as a staged
 * sequence. initshuffle saves the game state and sends plain pieces to the hand, and
 * checkallshufflepiecesout advances once they have all left. shuffleboard then picks a temp-grid
 * layout with no ready run but at least one move, setnewshuffle sends the pieces back, and
 * checkallshufflepiecesin restores the saved state.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Facebook.Unity;
using UnityEngine.Advertisements;

public partial class maingame : MonoBehaviour , IStoreListener {

	/// <summary>
	/// Copies all five effect slots from spot (sx,sy) to (dx,dy); gobjEffect entries are GameObject
	/// references, so both spots then point at the same effect objects, and the source slots are
	/// left as they were.
	/// </summary>
	private void copyPUeffects(MVBoard board, int dx, int dy, int sx, int sy) {
		for (int tempeffect = 0; tempeffect < 5; tempeffect++) {
			board.Spots [dx, dy].gobjEffect [tempeffect] = board.Spots [sx, sy].gobjEffect [tempeffect];
			board.Spots [dx, dy].PUeffect [tempeffect] = board.Spots [sx, sy].PUeffect [tempeffect];
			board.Spots [dx, dy].rotation [tempeffect] = board.Spots [sx, sy].rotation [tempeffect];
			board.Spots [dx, dy].rotx [tempeffect] = board.Spots [sx, sy].rotx [tempeffect];
			board.Spots [dx, dy].roty [tempeffect] = board.Spots [sx, sy].roty [tempeffect];
			board.Spots [dx, dy].rotz [tempeffect] = board.Spots [sx, sy].rotz [tempeffect];

		}
	}
	/// <summary>
	/// Zeroes all five PUeffect codes, destroys any effect object and nulls its slot so later null
	/// checks treat it as gone; the rotation values are left in place.
	/// </summary>
	private void clearPUeffectsLeavegobj(MVBoard board, int sx, int sy) {
		for (int tempeffect = 0; tempeffect < 5; tempeffect++) {
			board.Spots [sx, sy].PUeffect [tempeffect] = 0;
			if (board.Spots [sx, sy].gobjEffect [tempeffect] != null) {
				Destroy (board.Spots [sx, sy].gobjEffect [tempeffect], 0f);
				board.Spots [sx, sy].gobjEffect [tempeffect] = null;
			}
		}
	}

	/// <summary>
	/// Fills hiddenitems with a random ordering of 0 through 4 by rejection sampling, then resets
	/// currenthidden to the first slot.
	/// </summary>
	private void inithidden()
	{
		// Every slot starts at -1, a value Random.Range(0, 5) never returns, so the duplicate scan
		// below only matches values already drawn.
		for (int i = 0; i < 5; i++)
		{
			hiddenitems [i] = -1;
		}
		for (int i = 0; i < 5; i++)
		{
			int r = Random.Range(0, 5);
			int j;
			for (j = 0; j < 5; j++)
			{
				if (r == hiddenitems [j])
				{
					break;
				}
			}
			// j reaching 5 means r was not found and is kept; otherwise i-- repeats the slot with
			// a new draw. Example: draws 3, 3, 1 put 3 in slot 0, reject the second 3, then put 1
			// in slot 1.
			if (j == 5)
			{
				hiddenitems[i] = r;
			}
			else
			{
				i--;
			}
		}
		currenthidden = 0;
	}
	/// <summary>
	/// Returns true when the player has a move or pieces are still moving. It tests, in order: any
	/// active piece not idle, an idle free special that isthereaspecialmatch accepts, two touching
	/// power-ups, then a swap with a neighbor that makes a run of three in the temp grid.
	/// </summary>
	private bool isthereamove(MVBoard board) {
		int	x;
		int	y;
		bool amove = false;

		for (x = 0; x < 11; x++) {
			for (y = 0; y < 11; y++) {
				if (board.Spots [x, y].active) {
					if ( board.Spots [x, y].status != pieceidle) {		// dont want to start anything until sitting still
						amove = true;
					}
				}
			}
		}
		if ( amove == true) {
			return true;
		}
		for (x = 0; x < 11; x++) {
			for (y = 0; y < 11; y++) {
				if (board.Spots [x, y].active) {
					if ( board.Spots [x, y].blockactive == false) {
						if ( board.Spots [x, y].overactive == false) {
							if ( board.Spots [x, y].status == pieceidle) {
								if ( board.Spots [x, y].item == itemspecial1 || board.Spots [x, y].item == itemspecial2) {
									if ( isthereaspecialmatch( board, x,y)) amove = true;
								}
							}
						}
					}
				}
			}
		}
		if ( amove == true) {
			return true;
		}
		amove = false;
		for (x = 0; x < 11; x++) {
			for (y = 0; y < 11; y++) {
				if (board.Spots [x, y].active) {
					if ( board.Spots [x, y].blockactive == false) {
						// Spots under an over that cannot match, blocked spots and inactive spots
						// become inactive in the temp grid; their item and PU entries keep earlier
						// values, which the readers below skip by testing tempgridactive first.
						if ( board.Spots [x, y].overactive &&overcanmatch[board.Spots [x, y].over] == 0) {
							tempgridactive[x,y] = false;
							tempgridover[x,y] = false;
						}
						else {
							tempgridactive[x,y] = true;
							tempgridover[x,y] = board.Spots [x, y].overactive;
							tempgriditem[x,y] = board.Spots [x, y].item;
							tempgridPU[x,y] = board.Spots [x, y].itemtype;
						}
					}
					else {
						tempgridactive[x,y] = false;
						tempgridover[x,y] = false;
					}
				}
				else {
					tempgridactive[x,y] = false;
					tempgridover[x,y] = false;
				}
			}
		}
		// checking for power up to power up matches
		for (x = 1; x < 10; x++) {
			// The scan stays in 1..9 because isPUtouchingPU and checktempmatch index x±1 and y±1
			// without bounds checks, so edge cells are reached only as neighbors.
			for (y = 1; y < 10; y++) {
				if ( tempgridactive[x,y] &&
					tempgriditem[x,y] < 8 &&		// not special or empty or pin
					tempgridPU[x,y] != itemtypebasic &&
					tempgridPU[x,y] != itemtypeempty &&
					tempgridPU[x,y] != itemtypepoison &&
					tempgridover[x,y] == false &&
					isPUtouchingPU(x,y)== true) {
					amove = true;
				}
			}
		}
		if ( amove == true) {
			return true;
		}
		for (x = 1; x < 10; x++) {
			for (y = 1; y < 10; y++) {
				bool nopower = false;
				// A cell may start a swap if it is uncovered and holds a colored piece (below 8),
				// an empty or a poison; other values of 8 and up count as specials here.
				if ( tempgridactive[x,y] && !tempgridover[x,y] && tempgriditem[x,y] < 8) {
					nopower = true;
				}
				if ( tempgridactive[x,y] && !tempgridover[x,y] && tempgriditem[x,y] >= 8) {
					if ( tempgriditem[x,y] == itemempty || tempgriditem[x,y] == itempoison) {
						nopower = true;
					}
				}
				if ( nopower == true) {
					if ( checktempmatch(x, y, x-1, y) == true) {
						amove = true;
					}
					if ( checktempmatch(x, y, x+1, y) == true) {
						amove = true;
					}
					if ( checktempmatch(x, y, x, y-1) == true) {
						amove = true;
					}
					if ( checktempmatch(x, y, x, y+1) == true) {
						amove = true;
					}
				}
			}
		}
		if ( amove == true) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Tests whether swapping (tx1,ty1) with (tx2,ty2) makes a run of three. Only the second cell
	/// is checked for being active, uncovered and swappable; the first is left to the caller.
	/// </summary>
	private bool checktempmatch(int tx1, int ty1, int tx2, int ty2)
	{
		if ( tempgridactive[tx2,ty2] == false) {
			return false;
		}
		if ( tempgridover[tx2,ty2] == true) {
			return false;
		}
		if ( tempgriditem[tx2,ty2] >= 8 && tempgriditem[tx2,ty2] != itemempty && tempgriditem[tx2,ty2] != itempoison) {
			return false;
		}
		if ( tempgriditem[tx1,ty1] == itempin || tempgriditem[tx2,ty2] == itempin) {	// no pins in tempboard
			return false;
		}
		bool	retval;
		int tempcolor = tempgriditem[tx1,ty1];
		// The swap is undone before returning so callers can test many pairs against the same
		// grid; leaving between the two swaps would keep the grid altered.
		tempgriditem[tx1,ty1] = tempgriditem[tx2,ty2];
		tempgriditem[tx2,ty2] = tempcolor;
		retval = tempfindamatch();
		tempcolor = tempgriditem[tx1,ty1];
		tempgriditem[tx1,ty1] = tempgriditem[tx2,ty2];
		tempgriditem[tx2,ty2] = tempcolor;
		return retval;
	}
	/// <summary>
	/// Scans every active non-special cell in both directions and returns true if any run reaches
	/// three, without stopping at the first. It also resets tempmatchcount and matchdata.length,
	/// which other match code shares.
	/// </summary>
	private bool tempfindamatch()
	{
		int	x,y;
		bool retval = false;

		tempmatchcount = 0;
		matchdata.length = 0;
		for (y = 0; y < 11; y++) {
			for (x = 0; x < 11; x++) {
				if (tempgridactive[x,y] && tempgriditem[x,y] < 8) { // not special
					if (tempfindhorizontalmatch(x,y)) {
						retval = true;
					}
					if (tempfindverticalmatch(x,y)) {
						retval = true;
					}
				}
			}
		}
		return retval;
	}
	/// <summary>
	/// Counts the run of cells matching (tx,ty) along row ty, starting at 1 for the cell itself and
	/// walking left then right until the edge, an inactive cell or a different item. Example: item
	/// 2 at x 3..5, called at x=4, gives 1+1+1 = 3, so true. Covered cells are not excluded.
	/// </summary>
	private bool tempfindhorizontalmatch(int tx, int ty)
	{
		int	x;
		bool retval = false;
		int color = tempgriditem[tx,ty];
		int thismatchlength = 0;

		thismatchlength++;
		x = tx;
			while ( true) {
				x--;
				if (x < 0) {
					break;
				}
				if ( tempgridactive[x,ty] == false) {
					break;
				}
				if ( tempgriditem[x,ty] != color) {
					break;
				}
				thismatchlength++;
			}
		x = tx;
		while ( true) {
			x++;
			if (x >= 11) {
				break;
			}
			if (tempgridactive[x,ty] == false) {
				break;
			}
			if ( tempgriditem[x,ty] != color) {
				break;
			}
			thismatchlength++;
		}
		if (thismatchlength >= 3) {
			retval = true;
		}
		return retval;
	}

	/// <summary>
	/// Same run count as the horizontal version, along column tx toward y 0 and then toward y 10.
	/// </summary>
	private bool tempfindverticalmatch(int tx, int ty)
	{
		int	y;
		bool retval = false;
		int color = tempgriditem[tx,ty];
		int thismatchlength = 0;

		thismatchlength++;
		y = ty;
			while ( true) {
				y--;
				if (y < 0) {
					break;
				}
				if (tempgridactive[tx,y] == false) {
					break;
				}
				if ( tempgriditem[tx,y] != color) {
					break;
				}
				thismatchlength++;
			}
		y = ty;
		while ( true) {
			y++;
			if (y >= 11) {
				break;
			}
			if (tempgridactive[tx,y] == false) {
				break;
			}
			if ( tempgriditem[tx,y] != color) {
				break;
			}
			thismatchlength++;
		}
		if (thismatchlength >= 3) {
			retval = true;
		}
		return retval;
	}
	/// <summary>
	/// True when any orthogonal neighbor is active, not a special, uncovered, and has an itemtype
	/// other than basic, empty or poison; tx and ty must be 1..9 since neighbors are indexed
	/// unchecked.
	/// </summary>
	private bool isPUtouchingPU(int tx, int ty)
	{
		if (tempgridactive[tx-1,ty]) {
			if ( tempgriditem[tx-1,ty] < 8) { // not a special
				if ( tempgridPU[tx-1,ty] != itemtypebasic &&
					tempgridPU[tx-1,ty] != itemtypeempty && tempgridPU[tx-1,ty] != itemtypepoison &&
					tempgridover[tx-1,ty] == false) {
					return true;
				}
			}
		}
		if (tempgridactive[tx+1,ty]) {
			if ( tempgriditem[tx+1,ty] < 8) { // not a special
				if ( tempgridPU[tx+1,ty] != itemtypebasic &&
					tempgridPU[tx+1,ty] != itemtypeempty && tempgridPU[tx+1,ty] != itemtypepoison &&
					tempgridover[tx+1,ty] == false) {
					return true;
				}
			}
		}
		if (tempgridactive[tx,ty-1]) {
			if ( tempgriditem[tx,ty-1] < 8) { // not a special
				if ( tempgridPU[tx,ty-1] != itemtypebasic &&
					tempgridPU[tx,ty-1] != itemtypeempty && tempgridPU[tx,ty-1] != itemtypepoison &&
					tempgridover[tx,ty-1] == false) {
					return true;
				}
			}
		}
		if (tempgridactive[tx,ty+1]) {
			if ( tempgriditem[tx,ty+1] < 8) { // not a special
				if ( tempgridPU[tx,ty+1] != itemtypebasic &&
					tempgridPU[tx,ty+1] != itemtypeempty && tempgridPU[tx,ty+1] != itemtypepoison &&
					tempgridover[tx,ty+1] == false) {
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// Starts the shuffle: saves gamestate for checkallshufflepiecesin to restore, enters
	/// gamestateshuffle1, shows the hand from zero alpha and scale, and sends every active, idle,
	/// uncovered, unblocked basic colored piece toward it.
	/// </summary>
	private void initshuffle(MVBoard board) {
		gamestaterestore = gamestate;
		gamestate = gamestateshuffle1;
		shufflecount = 0;
		activateshufflehand();
		shufflehandalpha = 0f;
		shufflehandscale = 0f;
		for (int x = 0; x < 11; x++) {
			for (int y = 0; y < 11; y++) {
				if (board.Spots [x, y].active) {
					if ( board.Spots [x, y].status == pieceidle) {
						if ( board.Spots [x, y].item <8) {
							if ( board.Spots [x, y].itemtype == itemtypebasic) {
								if ( board.Spots [x, y].overactive == false) {
									if ( board.Spots [x, y].blockactive == false) {
							// Each chosen piece takes the next pool index in x-then-y scan order,
							// storing its object and color, and the spot keeps that index.
							shufflegobj[shufflecount] = board.Spots [x, y].gobjP;
										shufflecolor[shufflecount] = board.Spots [x, y].item;
										board.Spots [x,y].shuffleindex = shufflecount;
										shufflecount++;
										board.Spots [x,y].status = pieceshuffleout;
										board.Spots [x, y].timer = pieceshuffletime;
										// The current screen position is saved for the return
										// trip. The target is random near the hand:
										// Random.Range(0,150) yields 0..149, so the x offset runs
										// from +75 down to -74, and y from +50 to -49.
										board.Spots [x,y].shufflereturnx = board.Spots [x, y].scrxloc;
										board.Spots [x,y].shufflereturny = board.Spots [x, y].scryloc;
										board.Spots [x,y].finalxloc = shufflehandx + ( 75 - Random.Range (0,150));
										board.Spots [x,y].finalyloc = shufflehandy + ( 50 - Random.Range (0,100));

										board.Spots [x,y].shufflexdist = board.Spots [x,y].finalxloc - board.Spots [x,y].scrxloc;
										board.Spots [x,y].shuffleydist = board.Spots [x,y].finalyloc - board.Spots [x,y].scryloc;
									}
								}
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Moves to gamestateshuffle2 once no active spot is still pieceshuffleout; thereisstillone
	/// ends true only when none remain, so the call does nothing until the last piece has left that
	/// status.
	/// </summary>
	private void checkallshufflepiecesout(MVBoard board) {
		int x,y;
		bool thereisstillone = true;

		for (x = 0; x < 11; x++) {
			for (y = 0; y < 11; y++) {
				if (board.Spots [x, y].active) {
					if ( board.Spots [x, y].status == pieceshuffleout) {
						thereisstillone = false;
					}
				}
			}
		}
		if ( thereisstillone == true) {
			gamestate = gamestateshuffle2;
		}
	}
	/// <summary>
	/// Mirror of the check above for pieceshufflein; when none remain it restores the state saved
	/// by initshuffle and removes the hand.
	/// </summary>
	private void checkallshufflepiecesin(MVBoard board) {
		int x,y;
		bool thereisstillone = true;

		for (x = 0; x < 11; x++) {
			for (y = 0; y < 11; y++) {
				if (board.Spots [x, y].active) {
					if ( board.Spots [x, y].status == pieceshufflein) {
						thereisstillone = false;
					}
				}
			}
		}
		if ( thereisstillone == true) {
			gamestate = gamestaterestore;
			destroyshufflehand();
		}
	}
	/// <summary>
	/// Forces a repeated color in the first pool entries and updates the sprite: if entry 1 differs
	/// from entry 0 it takes entry 0's color, otherwise entry 2 does. Example: 4,2,5 becomes 4,4,5;
	/// 4,4,5 becomes 4,4,4. Only slots 0 through 2 are read.
	/// </summary>
	private void shuffleboardfix() {
		if (shufflecolor [1] != shufflecolor [0]) {
			shufflecolor [1] = shufflecolor [0];
			shufflegobj [1].GetComponent<SpriteRenderer>().sprite = spritepieces [shufflecolor [1]];
		} else {
			if (shufflecolor [2] != shufflecolor [0]) {
				shufflecolor [2] = shufflecolor [0];
				shufflegobj [2].GetComponent<SpriteRenderer>().sprite = spritepieces [shufflecolor [2]];
			}
		}
	}
	/// <summary>
	/// Tries up to maxshuffleattempts random layouts of the pool colors in the temp grid and
	/// returns true at the first with no ready run but at least one swap that makes one; false if
	/// all fail. The board itself is written later by setnewshuffle.
	/// </summary>
	private bool shuffleboard(MVBoard board) {
		int x,y;
		bool amove = false;
		int	i;
		int shattempt;
		int pickindex;

		for (shattempt = maxshuffleattempts; shattempt > 0; shattempt--) {
			for (i = 0; i < shufflecount; i++) {
				shuffleused [i] = false;
			}
			for (x = 0; x < 11; x++) {
				for (y = 0; y < 11; y++) {
					if (board.Spots [x, y].active) {
						if ( board.Spots [x, y].blockactive == false) {
							if ( board.Spots [x, y].overactive && overcanmatch[board.Spots [x, y].over] == 0) {
								tempgridactive[x,y] = false;
							}
							else {
								// Spots in pieceshuffleidle are the pool's slots and get a random
								// unused color, with shufflenewx/shufflenewy recording where that
								// entry lands; other spots copy their real state.
								if ( board.Spots [x, y].status == pieceshuffleidle) {
									tempgridactive[x,y] = true;
									tempgridover[x,y] = false;
									tempgriditem[x,y] = 8;		// default to special
									tempgridPU[x,y] = itemtypebasic;
									// Picks a random start and walks forward, wrapping at
									// shufflecount, to the next unused entry. Example:
									// shufflecount 4, entries 1 and 2 used, pick 1 lands on 3. The
									// walk ends only while some entry is unused, so shuffle-idle
									// spots must not outnumber shufflecount.
									pickindex = Random.Range(0,shufflecount);
									while ( shuffleused[pickindex] == true) {
										pickindex++;
										if ( pickindex >= shufflecount) {
											pickindex = 0;
										}
									}
									tempgriditem[x, y] = shufflecolor [pickindex];
									shuffleused [pickindex] = true;
									shufflenewx [pickindex] = x;
									shufflenewy [pickindex] = y;
								}
								else {
									tempgridactive[x,y] = true;
									tempgridover[x,y] = board.Spots [x, y].overactive;
									tempgriditem[x,y] = board.Spots [x, y].item;
									tempgridPU[x,y] = board.Spots [x, y].itemtype;
								}
							}
						}
						else {
							tempgridactive[x,y] = false;
						}
					}
				}
			}
			// A layout with a run already in place skips the swap search; amove is set only right
			// before the break, so it stays false across failed attempts.
			if ( tempfindamatch() == false) {
				for (x = 1; x < 10; x++) {
					for (y = 1; y < 10; y++) {
						if ( tempgridactive[x,y] && tempgridover[x,y] == false) {
							if ( checktempmatch(x, y, x-1, y) == true) {
								amove = true;
							}
							if ( checktempmatch(x, y, x+1, y) == true) {
								amove = true;
							}
							if ( checktempmatch(x, y, x, y-1) == true) {
								amove = true;
							}
							if ( checktempmatch(x, y, x, y+1) == true) {
								amove = true;
							}
						}
					}
				}
			}
			if ( amove == true) {
				break;
			}
		}
		// shattempt reaches 0 only when no attempt was accepted; a break leaves it at 1 or more.
		if ( shattempt <= 0) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Enters gamestateshuffle5 and, for each shuffle-idle spot, takes the object and color of the
	/// pool entry shuffleboard placed there, sending it from shufflescrxloc/shufflescryloc to this
	/// spot's saved screen position in pieceshufflein.
	/// </summary>
	private void setnewshuffle(MVBoard board) {
		gamestate = gamestateshuffle5;
		for (int x = 0; x < 11; x++) {
			for (int y = 0; y < 11; y++) {
				if (board.Spots [x, y].active) {
					if ( board.Spots [x, y].status == pieceshuffleidle) {
						for (int i=0; i < shufflecount; i++) {
							if ( x == shufflenewx[i] && y == shufflenewy[i]) {
								board.Spots [x, y].gobjP = shufflegobj [i];
								board.Spots [x, y].item = shufflecolor [i];
								board.Spots [x,y].finalxloc = board.Spots [x,y].shufflereturnx;
								board.Spots [x,y].finalyloc = board.Spots [x,y].shufflereturny;
								board.Spots [x,y].scrxloc = shufflescrxloc[i];
								board.Spots [x,y].scryloc = shufflescryloc[i];
								board.Spots [x, y].status = pieceshufflein;
								board.Spots [x, y].timer = pieceshuffletime;
								board.Spots [x,y].shufflexdist = board.Spots [x,y].finalxloc - board.Spots [x,y].scrxloc;
								board.Spots [x,y].shuffleydist = board.Spots [x,y].finalyloc - board.Spots [x,y].scryloc;
								// Each position is held by at most one entry per attempt, so the
								// search stops at the first hit.
								break;
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Returns whether the level goal is met; false outside gamestateplay or while any special is
	/// active. Per-spot goals are checked only on open-wall spots.
	/// </summary>
	private bool checkboardcomplete(MVBoard board) {
		int	x,y;
		bool	complete = true;

		if (gamestate != gamestateplay) {
			return false;
		}
		if (anyspecialsactive(board)) {
			return false;
		}
		for (x = 0; x < 11; x++) {
			for (y = 0; y < 11; y++) {
				if (board.Spots [x, y].wall == wallisopen) {
					if ( board.Type == boardtypebossdoll) {
						if (board.Spots [x, y].dollactive) {
							complete = false;
						}
					}
					if ( board.Type == boardtypedoll) {
						if (board.Spots [x, y].dollactive) {
							complete = false;
						}
					}
					if ( board.Type == boardtypeweb) {
						if ( board.Spots [x, y].removeactive == true &&
							board.Spots [x, y].remove == removewebID) {
							complete = false;
						}
					}
					if ( board.Type == boardtypeburlap) {
						if ( board.Spots [x, y].removeactive == true) {
							if (board.Spots [x, y].remove == removeclean0ID) {
								complete = false;
							}
							if (board.Spots [x, y].remove == removeclean1ID) {
								complete = false;
							}
							if (board.Spots [x, y].remove == removeclean2ID) {
								complete = false;
							}
						}
					}
					if ( board.Type == boardtypewax) {
						if ( board.Spots [x, y].blockactive == true) {
							if (board.Spots [x, y].block == blockIDwax_white0) {
								complete = false;
							}
							if (board.Spots [x, y].block == blockIDwax_red0) {
								complete = false;
							}
							if (board.Spots [x, y].block == blockIDwax_red1) {
								complete = false;
							}
						}
					}
					// Goop is reversed: the board is complete only when every open spot has goop
					// as its remove layer, so a spot with no remove layer also fails.
					if ( board.Type == boardtypegoop) {
						if ( board.Spots [x, y].removeactive == true) {
							if ( board.Spots [x, y].remove !=removegoopID) {
								complete = false;
							}
						}
						else {
							complete = false;
						}
					}
				}
			}
		}
		// Pins, spirit and potion goals use board counters, not spots. A board type with no branch
		// here returns true once the first two checks pass.
		if ( board.Type == boardtypepins) {
			if (board.pinsfound < board.Pins) {
				complete = false;
			}
		}
		if ( board.Type == boardtypespirit) {
			if (board.spiritsonboard > 0) {
				complete = false;
			}
		}
		if ( board.Type == boardtypepotions) {
			for ( int i=0; i < board.BottleCount; i++) {
				if ( board.BottlesLeft[i] > 0) {
					complete = false;
				}
			}
		}
		return complete;
	}
	/// <summary>
	/// Enters the main menu state, builds or shows the menu, and chooses which buttons show for the
	/// platform and Facebook state before starting music.
	/// </summary>
	private void initmainmenu() {
		Resources.UnloadUnusedAssets();
		GameActive = true;
		checkfornewaccount();
		checkpingserver();

		gamestate = gamestatemainmenu;
		activatemainmenu();
		// The exit button is hidden except on Android, iPhone and the Windows editor, where only
		// its highlight is hidden.
		if(Application.platform != RuntimePlatform.Android
			&& Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.WindowsEditor){
			GameObject.Find ("MainMenu/Button_Exit").SetActive (false);
		} 
		else{
			GameObject.Find ("MainMenu/Button_Exit/HL").SetActive (false);
		}
		GameObject.Find ("MainMenu/Button_Store/HL").SetActive (false);
		// GameObject.Find skips inactive objects, so panels are stored before being hidden so that
		// later code can show them again.
		gobjChangeName = GameObject.Find ("MainMenu/ChangeName");
		gobjChangeName.SetActive (false);
		gobjDaily = GameObject.Find("MainMenu/Daily");
		gobjDaily.SetActive(false);

		gobjButton_FB_Login = GameObject.Find ("MainMenu/Button_FB_Login");
		gobjButton_FB_Invite = GameObject.Find ("MainMenu/Button_FB_Invite");

		GameObject.Find ("MainMenu/Button_FB_Login/HL").SetActive(false);
		GameObject.Find ("MainMenu/Button_FB_Invite/HL").SetActive(false);

		// if FB isn't initialized, make sure FB buttons are not active.
		if (!FB.IsInitialized) {
			gobjButton_FB_Login.SetActive(false);
			gobjButton_FB_Invite.SetActive(false);
		}

		playmusic(0,0.2f,true);
        
		checkconsecutivedays();

		// Request ids are checked only if gamestate is still the main menu after the calls above.
		if ( gamestate == gamestatemainmenu) {
			checkforrequestids();
		}
	}
	/// <summary>
	/// Instantiates the MainMenu prefab only on first use; every call then shows the four buttons
	/// with highlights off, refreshes coins and hides the admin and purge buttons.
	/// </summary>
	private void activatemainmenu() {
		if ( gobjMainMenu == null) {
			gobjMainMenu = Instantiate (Resources.Load ("prefab/MainMenu", typeof(GameObject))) as GameObject;
			gobjMainMenu.name = "MainMenu";
			gobjUnlimitedSale = GameObject.Find("MainMenu/UnlimitedSale");
			gobjUnlimitedSale.SetActive(false);
			// convertscreentodisplayxy writes its result into convx and convy, which are read
			// right after each conversion; here the menu is placed at screen center.
			convertscreentodisplayxy(wxsize/2, wysize/2, 1);
			gobjMainMenu.transform.position = new Vector3(convx, convy, mainmenulayer);
			for (int i=0; i < 4; i++) {
				gobjMainMenuButtons[i,0] = GameObject.Find("MainMenu/button" + (i+1));
				gobjMainMenuButtons[i,1] = GameObject.Find("MainMenu/button" + (i+1) + "/HL");
				gobjMainMenuButtons[i,2] = GameObject.Find("MainMenu/button" + (i+1) + "/Text");

				// Each button's renderer center is converted back to screen coordinates, and
				// bounds at half its renderer width and height either side are stored.
				convertdisplaytoscreenxy( gobjMainMenuButtons [i,0].GetComponent<Renderer> ().bounds.center.x,
				                          gobjMainMenuButtons [i,0].GetComponent<Renderer> ().bounds.center.y, 1);
                mainmenubuttonx1[i] = convx - gobjMainMenuButtons[i, 0].GetComponent<Renderer> ().bounds.size.x/2;
                mainmenubuttonx2[i] = convx + gobjMainMenuButtons[i, 0].GetComponent<Renderer> ().bounds.size.x/2;
                mainmenubuttony1[i] = convy - gobjMainMenuButtons[i, 0].GetComponent<Renderer> ().bounds.size.y/2;
                mainmenubuttony2[i] = convy + gobjMainMenuButtons[i, 0].GetComponent<Renderer> ().bounds.size.y/2;
			}
		}

		for (int i=0; i < 4; i++) {
			gobjMainMenuButtons[i,0].SetActive(true);
			gobjMainMenuButtons[i,1].SetActive(false);
			gobjMainMenuButtons[i,2].SetActive(true);
		}

		updatecoins();
		GameObject.Find ("MainMenu/Button_Admin").SetActive (false);
		GameObject.Find ("MainMenu/Button_Purge").SetActive (false);
	}
	/// <summary>
	/// Removes the life banner and destroys the menu; nulling gobjMainMenu makes the next
	/// activatemainmenu build a fresh instance.
	/// </summary>
	private void deactivatemainmenu() {
		destroylifebanner();
		if ( gobjMainMenu != null) {
			Destroy( gobjMainMenu,0f);
			gobjMainMenu = null;
		}
	}
}
