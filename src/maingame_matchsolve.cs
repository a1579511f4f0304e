/*
 * Simulates a candidate move on a solver board and gives it a score, so that candidate moves can
 * be compared. checkformatchsolve swaps the two spots named by matchx1/matchy1 and matchx2/matchy2
 * and then clears any matches. triggermergesolve instead picks a mergePU routine for two power-up
 * pieces. Both paths send every cell hit through destroypiecesolve, which applies power flags to
 * overs, blocks, removes, goop and the piece itself. Both then call addmovetosolvelist, which
 * scores the resulting board with scoremovesolve (gravity, one round of matching, then a grid sum)
 * and appends the move to solvemovelist. Matches, overlaps and events pass through shared fields:
 * matchlist/matchcount, overlapxc/overlapyc and solveevent/solveeventcount.
 */
using System;
using UnityEngine;
using Facebook.Unity;
using UnityEngine.Purchasing;



public partial class maingame : MonoBehaviour
{
// SOLVE TEST =========================================================================

	void triggermergesolve(MVBoard board){	// starts the merge
    // hitgoop is true only when the second spot currently carries goop as its remove; it is passed
    // on as addgoop, so the cells the merge destroys receive goop.
    bool hitgoop = false;

    if (board.Spots[matchx2, matchy2].removeactive && board.Spots[matchx2, matchy2].remove == removegoopID)
      hitgoop = true;
    // The checks run in a fixed order and the first hit returns, so a pair of specials is tested
    // before special-plus-normal, and those are tested before the line and explode combinations;
    // two special1 pieces go to mergePUspecial3solve.
    if (board.Spots[matchx1,matchy1].item == itemspecial1 && board.Spots[matchx1,matchy1].itemtype == itemtypespecial1 && board.Spots[matchx2,matchy2].item == itemspecial1 && board.Spots[matchx2,matchy2].itemtype == itemtypespecial1){
      mergePUspecial3solve(board, matchx1,matchy1,matchx2,matchy2, hitgoop);
      return;
    }
    if (board.Spots[matchx1,matchy1].item == itemspecial2 && board.Spots[matchx1,matchy1].itemtype == itemtypespecial2 && board.Spots[matchx2,matchy2].item == itemspecial2 && board.Spots[matchx2,matchy2].itemtype == itemtypespecial2){
      mergePUspecial4solve(board, matchx1,matchy1,matchx2,matchy2, hitgoop);
      return;
    }
    // A special1 with a special2 goes to mergePUspecial5solve in either order, so this check and
    // the next one are mirror images.
    if (board.Spots[matchx1,matchy1].item == itemspecial1 && board.Spots[matchx1,matchy1].itemtype == itemtypespecial1 && board.Spots[matchx2,matchy2].item == itemspecial2 && board.Spots[matchx2,matchy2].itemtype == itemtypespecial2){
      mergePUspecial5solve(board, matchx1,matchy1,matchx2,matchy2, hitgoop);
      return;
    }
    if (board.Spots[matchx1,matchy1].item == itemspecial2 && board.Spots[matchx1,matchy1].itemtype == itemtypespecial2 && board.Spots[matchx2,matchy2].item == itemspecial1 && board.Spots[matchx2,matchy2].itemtype == itemtypespecial1){
      mergePUspecial5solve(board, matchx1,matchy1,matchx2,matchy2, hitgoop);
      return;
    }
    // A special1 paired with any piece whose item value is below 8 uses mergePUspecial1solve; the
    // next check covers the reverse order.
    if (board.Spots[matchx1,matchy1].item == itemspecial1 && board.Spots[matchx1,matchy1].itemtype == itemtypespecial1 && board.Spots[matchx2, matchy2].item < 8){
      mergePUspecial1solve(board, matchx1,matchy1,matchx2,matchy2, hitgoop);
      return;
    }
    if (board.Spots[matchx1,matchy1].item < 8 && board.Spots[matchx2,matchy2].item == itemspecial1 && board.Spots[matchx2,matchy2].itemtype == itemtypespecial1){
      mergePUspecial1solve(board, matchx1,matchy1,matchx2,matchy2, hitgoop);
      return;
    }
    if (board.Spots[matchx1,matchy1].item == itemspecial2 && board.Spots[matchx1,matchy1].itemtype == itemtypespecial2 && board.Spots[matchx2, matchy2].item < 8){
      mergePUspecial2solve(board, matchx1,matchy1,matchx2,matchy2, hitgoop);
      return;
    }
    if (board.Spots[matchx1,matchy1].item < 8 && board.Spots[matchx2,matchy2].item == itemspecial2 && board.Spots[matchx2,matchy2].itemtype == itemtypespecial2){
      mergePUspecial2solve(board, matchx1,matchy1,matchx2,matchy2, hitgoop);
      return;
    }
    // Two line pieces, in any mix of LR and UD, become a crossing line; these checks use item <= 8
    // where the special checks use < 8.
    if (board.Spots[matchx1, matchy1].item <= 8){
      if (board.Spots[matchx1,matchy1].itemtype == itemtypelineLR || board.Spots[matchx1,matchy1].itemtype == itemtypelineUD){
        if (board.Spots[matchx2,matchy2].item <= 8){
          if (board.Spots[matchx2,matchy2].itemtype == itemtypelineLR || board.Spots[matchx2,matchy2].itemtype == itemtypelineUD){
            mergePUlinesolve(board, matchx1,matchy1,matchx2,matchy2, hitgoop);
            return;
          }
        }
      }
    }
    // Two explode pieces merge into mergePUexplodesolve; if no branch matches, nothing is
    // destroyed and no move is recorded.
    if (board.Spots[matchx1, matchy1].item <= 8 && board.Spots[matchx1,matchy1].itemtype == itemtypeexplode && board.Spots[matchx2, matchy2].item <= 8 && board.Spots[matchx2,matchy2].itemtype == itemtypeexplode){
      mergePUexplodesolve(board, matchx1,matchy1,matchx2,matchy2, hitgoop);
      return;
    }
    // An explode piece followed by a line piece, or (below) a line piece followed by an explode
    // piece, both use mergePUlineexplodesolve with the coordinates unchanged.
    if (board.Spots[matchx1, matchy1].item <= 8){
      if (board.Spots[matchx1,matchy1].itemtype == itemtypeexplode){
        if (board.Spots[matchx2,matchy2].item <= 8){
          if (board.Spots[matchx2,matchy2].itemtype == itemtypelineLR || board.Spots[matchx2,matchy2].itemtype == itemtypelineUD){
            mergePUlineexplodesolve(board, matchx1,matchy1,matchx2,matchy2, hitgoop);
            return;
          }
        }
      }
    }
    if (board.Spots[matchx1, matchy1].item <= 8){
      if (board.Spots[matchx1,matchy1].itemtype == itemtypelineLR || board.Spots[matchx1,matchy1].itemtype == itemtypelineUD){
        if (board.Spots[matchx2,matchy2].item <= 8){
          if (board.Spots[matchx2,matchy2].itemtype == itemtypeexplode){
            mergePUlineexplodesolve(board, matchx1,matchy1,matchx2,matchy2, hitgoop);
            return;
          }
        }
      }
    }
  }

	/// <summary>
	/// Deactivates the first spot, destroys the second with item and block power 1, queues a
	/// SnakeSkull event at the second spot, resolves the queue on SolveBoard and records the result
	/// as a merge move, which also scores the board.
	/// </summary>
	void mergePUlineexplodesolve(MVBoard board, int tx1, int ty1, int tx2, int ty2, bool addgoop){	// special explode 1st and special line 2nd, so explode all cleared by the line
  	// Resetting both counters makes the queue that addsolveevent fills start empty for this
  	// candidate, so events from an earlier candidate are not handled again.
  	solveevent = 0;
  	solveeventcount = 0;

		board.Spots[tx1,ty1].active = false;

    destroypiecesolve(board, tx2, ty2, powerflagitems+powerflagblocks, 1, addgoop);
		addsolveevent(solveeventtypeSnakeSkull, tx2,ty2,addgoop);
		handlesolveevents(SolveBoard);

    addmovetosolvelist(solvetypemerge, tx1, ty1, tx2, ty2);
	}

	/// <summary>
	/// Does the same board change as mergePUlineexplodesolve but leaves the event counters alone,
	/// does not resolve events and records nothing, so the caller must handle the queued event
	/// itself.
	/// </summary>
	void mergePUlineexplodesolvefinal(MVBoard board, int tx1, int ty1, int tx2, int ty2, bool addgoop){	// special explode 1st and special line 2nd, so explode all cleared by the line
  	board.Spots[tx1,ty1].active = false;

    destroypiecesolve(board, tx2, ty2, powerflagitems+powerflagblocks, 1, addgoop);
		addsolveevent(solveeventtypeSnakeSkull, tx2,ty2,addgoop);
	}

	/// <summary>
	/// Follows the same sequence as the line-explode merge, but queues a SkullSkull event at the
	/// second spot.
	/// </summary>
	void mergePUexplodesolve(MVBoard board, int tx1, int ty1, int tx2, int ty2, bool addgoop){	// explode adjacent to both pieces.
  	solveevent = 0;
  	solveeventcount = 0;

		board.Spots[tx1,ty1].active = false;	// clear the pieces that got merged

    destroypiecesolve(board, tx2, ty2, powerflagitems+powerflagblocks, 1, addgoop);
		addsolveevent(solveeventtypeSkullSkull, tx2, ty2, addgoop);
		handlesolveevents(SolveBoard);

    addmovetosolvelist(solvetypemerge, tx1, ty1, tx2, ty2);
	}

	/// <summary>
	/// Queue-only variant of the explode merge; the caller resolves events and records the move.
	/// </summary>
	void mergePUexplodesolvefinal(MVBoard board, int tx1, int ty1, int tx2, int ty2, bool addgoop){	// explode adjacent to both pieces.
  	board.Spots[tx1,ty1].active = false;	// clear the pieces that got merged

    destroypiecesolve(board, tx2, ty2, powerflagitems+powerflagblocks, 1, addgoop);
		addsolveevent(solveeventtypeSkullSkull, tx2, ty2, addgoop);
	}

	/// <summary>
	/// Follows the same sequence as the other merges, with a SnakeLRUD event queued at the second
	/// spot.
	/// </summary>
	void mergePUlinesolve(MVBoard board, int tx1, int ty1, int tx2, int ty2, bool addgoop){	// crossing line
  	solveevent = 0;
  	solveeventcount = 0;

		board.Spots[tx1,ty1].active = false;

    destroypiecesolve(board, tx2, ty2, powerflagitems+powerflagblocks, 1, addgoop);
		addsolveevent(solveeventtypeSnakeLRUD, tx2,ty2,addgoop);
		handlesolveevents(SolveBoard);

    addmovetosolvelist(solvetypemerge, tx1, ty1, tx2, ty2);
	}

	/// <summary>
	/// Queue-only variant of the crossing-line merge.
	/// </summary>
	void mergePUlinesolvefinal(MVBoard board, int tx1, int ty1, int tx2, int ty2, bool addgoop){	// crossing line
  	board.Spots[tx1,ty1].active = false;

    destroypiecesolve(board, tx2, ty2, powerflagitems+powerflagblocks, 1, addgoop);
		addsolveevent(solveeventtypeSnakeLRUD, tx2,ty2,addgoop);
	}

	/// <summary>
	/// The three swapcopytosolve calls through the temporary tswap exchange the contents of the two
	/// spots, and the swap is left on the board. If findamatch reports nothing the method returns
	/// without recording a move; otherwise the matches are cleared, events are resolved and the
	/// swap is stored as a normal move.
	/// </summary>
	void checkformatchsolve(MVBoard board){	// looks for normal 3 in a row matches, called after swaps
		MVSpot tswap = new MVSpot();

  	matchtempswap = false;

    board.Spots[matchx1,matchy1].swapcopytosolve(tswap);
    board.Spots[matchx2,matchy2].swapcopytosolve(board.Spots[matchx1,matchy1]);
    tswap.swapcopytosolve(board.Spots[matchx2,matchy2]);

    // The swap coordinates are copied into locals before matching begins, and the recorded move
    // uses these copies.
    int tx1 = matchx1;
    int ty1 = matchy1;
    int tx2 = matchx2;
    int ty2 = matchy2;

    if (!findamatch(board))
      return;

    // triggermatch fills matchlist/matchcount; the move is recorded only when it found at least
    // one match.
    triggermatch(SolveBoard);
    if (matchcount != 0){
      solveevent = 0;
      solveeventcount = 0;
      handlematchessolve(SolveBoard);
      handlesolveevents(SolveBoard);

      addmovetosolvelist(solvetypenormal, tx1, ty1, tx2, ty2);
    }
  }

  /// <summary>
  /// Walks matchlist once. An active match with a crossing match is cleared together with it, and
  /// then any further matches crossing either of them, or crossing those, are cleared without their
  /// shared cell. An active match with no crossing is cleared alone. Each match is marked inactive
  /// once cleared, so the outer loop never clears it twice.
  /// </summary>
  void handlematchessolve(MVBoard board){	// once 3 matches are found and crosses are found, this clears the matches out
  	int i, j, k, l;
    bool addgoop;

    for (i = 0; i < matchcount; ++i){
      if (matchlist[i].active){
        j = findoverlap(board, i);
        if (j != -1){
          // A pair carries goop if either match has a nonzero goop value; the same either-side
          // rule is applied to every later pair.
          addgoop = false;
          if (matchlist[i].goop != 0)
            addgoop = true;
          if (matchlist[j].goop != 0)
            addgoop = true;

          // handle first overlap
        	removematchoverlapsolve(board, i, j, addgoop);
          matchlist[i].active = false;
          matchlist[j].active = false;

          // handle any overlaps with first crossed match and do overlap on second crossed match with first
          while(true){
            // Keeps taking matches that cross the first match until findoverlap returns -1,
            // clearing each one and marking it inactive.
            k = findoverlap(board, i);
            if (k == -1)
              break;   // not found so done

            addgoop = false;
            if (matchlist[i].goop != 0)
              addgoop = true;
            if (matchlist[k].goop != 0)
              addgoop = true;

            removematchoverlapothersolve(board, i, k, addgoop);
            matchlist[k].active = false;
          }

          // handle any overlaps with second crossed match and do overlap on third and on third with second
          while(true){
            // Does the same for matches crossing the second match; each of those is then searched
            // in turn for matches crossing it.
            k = findoverlap(board, j);
            if (k == -1)
              break;   // not found so done

            addgoop = false;
            if (matchlist[j].goop != 0)
              addgoop = true;
            if (matchlist[k].goop != 0)
              addgoop = true;

            removematchoverlapothersolve(board, j, k, addgoop);
            matchlist[k].active = false;

            // find overlap with third and first
            while(true){
              l = findoverlap(board, k);
              if (l == -1)
                break;   // not found so done

              addgoop = false;
              if (matchlist[k].goop != 0)
                addgoop = true;
              if (matchlist[l].goop != 0)
                addgoop = true;

              removematchoverlapothersolve(board, k, l, addgoop);
              matchlist[l].active = false;
            }             
          }
        }else{  // no overlap so destroy
          // With no crossing, the match is cleared on its own and carries goop only if its own
          // goop value is nonzero.
          addgoop = false;
          if (matchlist[i].goop != 0)
            addgoop = true;

          removematchsinglesolve(board, i, addgoop);
          matchlist[i].active = false;
        }
      }
    }
  }

  /// <summary>
  /// Clears every cell of one match and may leave a new piece at the match's chosen cell (sxc,
  /// syc). A 4-long match of type lineUD leaves a lineUD piece there, and any other type leaves
  /// lineLR. A match of 5 or more leaves special2 when findanotch is true and special1 otherwise.
  /// findanotch runs before the loop, while the match cells are still on the board.
  /// </summary>
  void removematchsinglesolve(MVBoard board, int tem1, bool addgoop){ // destroy a normal match
    int i, j, k;

    bool anotch = findanotch(board, tem1);
    for (i = 0; i < matchlist[tem1].length; ++i) {
      j = matchlist[tem1].xc[i];
      k = matchlist[tem1].yc[i];

      // rocket
      checktriggerspecialpiecessolve(board, j, k, addgoop);

      // new piece
      if (matchlist[tem1].length > 3 && j == matchlist[tem1].sxc && k == matchlist[tem1].syc){ // scoop replacement
        // destroypiecesolve clears active and status but not item, so the replacement keeps the
        // destroyed piece's item value; a 4-long line replacement therefore keeps its colour.
        destroypiecewithsplashsolve(board, j, k, powerflagitems | powerflagblocks, 1, addgoop);
       
       	// no spoon replacement
        if (matchlist[tem1].length < 5){
          if (matchlist[tem1].type == itemtypelineUD){
            board.Spots[j,k].active = true;  // start it at match location
            board.Spots[j,k].status = pieceidle;
            board.Spots[j,k].itemtype = itemtypelineUD;
            board.Spots[j,k].itemplus = itempluslineUD;
          }else{
            board.Spots[j,k].active = true;  // start it at match location
            board.Spots[j,k].status = pieceidle;
            board.Spots[j,k].itemtype = itemtypelineLR;
            board.Spots[j,k].itemplus = itempluslineLR;
          }
        }else{ // left and right end in a notch, targetted, so 5 pop, 4alt pop, or 5 in a row gets exploder
          if (anotch){ // spoon replacement
            board.Spots[j,k].active = true;  // start it at match location
            board.Spots[j,k].status = pieceidle;
            // The old item is stored in itemextra before item is overwritten with itemspecial2.
            board.Spots[j,k].itemextra = board.Spots[j,k].item;
            board.Spots[j,k].item = itemspecial2;
            board.Spots[j,k].itemtype = itemtypespecial2;
            board.Spots[j,k].itemplus = itemplusspecial2;
          }else{  // scoop replacement
            board.Spots[j,k].active = true;  // start it at match location
            board.Spots[j,k].status = pieceidle;
            board.Spots[j,k].item = itemspecial1;
            board.Spots[j,k].itemtype = itemtypespecial1;
            board.Spots[j,k].itemplus = itemplusspecial1;
          }
        }
      }else{
        if (i == 1 && matchlist[tem1].length < 4){ // bonus creator
        }
        // All cells other than the chosen one are simply destroyed with the splash pattern.
        destroypiecewithsplashsolve(board, j, k, powerflagitems | powerflagblocks, 1, addgoop);
      }
    }
  }

  /// <summary>
  /// Clears two crossing matches and puts a new piece on the crossing cell held in
  /// overlapxc/overlapyc. If either match is 5 or longer and the other is at least 3, the piece is
  /// special2. If one is 5 or longer but the other is shorter than 3, it is special1. Otherwise it
  /// is an explode piece that keeps its item; for example, a 3-long crossing a 4-long gives an
  /// explode piece.
  /// </summary>
  void removematchoverlapsolve(MVBoard board, int match1, int match2, bool addgoop){ // destroy a cross match
    int i = 0;
    int j, k;

    for (;i < matchlist[match1].length; ++i) {      
      j = matchlist[match1].xc[i];
      k = matchlist[match1].yc[i];

      // rocket
      checktriggerspecialpiecessolve(board, j, k, addgoop);
      if (overlapxc == j && overlapyc == k){
        // The first two branches mirror each other, so a 5-long crossing a 3-long gives special2
        // whichever list is match1.
        if (matchlist[match1].length >= 5 && matchlist[match2].length >= 3){
          // create cross, spoon replacement
          destroypiecewithsplashsolve(board, j, k, powerflagitems | powerflagblocks, 1, addgoop);
          board.Spots[j,k].active = true;  // start it at match location
          board.Spots[j,k].status = pieceidle;
          board.Spots[j,k].itemextra = board.Spots[j,k].item;
          board.Spots[j,k].item = itemspecial2;
          board.Spots[j,k].itemtype = itemtypespecial2;
          board.Spots[j,k].itemplus = itemplusspecial2;
        }
        else if (matchlist[match1].length >= 3 && matchlist[match2].length >= 5){
          // create cross, spoon replacement
          destroypiecewithsplashsolve(board, j, k, powerflagitems | powerflagblocks, 1, addgoop);
          board.Spots[j,k].active = true;  // start it at match location
          board.Spots[j,k].status = pieceidle;
          board.Spots[j,k].itemextra = board.Spots[j,k].item;
          board.Spots[j,k].item = itemspecial2;
          board.Spots[j,k].itemtype = itemtypespecial2;
          board.Spots[j,k].itemplus = itemplusspecial2;
        }
        else if (matchlist[match1].length >= 5 || matchlist[match2].length >= 5){
          // create exploder, scoop replacement
          destroypiecewithsplashsolve(board, j, k, powerflagitems | powerflagblocks, 1, addgoop);
          board.Spots[j,k].active = true;  // start it at match location
          board.Spots[j,k].status = pieceidle;
          board.Spots[j,k].item = itemspecial1;
          board.Spots[j,k].itemtype = itemtypespecial1;
          board.Spots[j,k].itemplus = itemplusspecial1;
        }else{
          destroypiecewithsplashsolve(board, j, k, powerflagitems | powerflagblocks, 1, addgoop);
          board.Spots[j,k].active = true;  // start it at match location
          board.Spots[j,k].status = pieceidle;
          board.Spots[j,k].itemtype = itemtypeexplode;
          board.Spots[j,k].itemplus = itemplusexplode;
        }
      }else{
        destroypiecewithsplashsolve(board, j, k, powerflagitems | powerflagblocks, 1, addgoop);
      }
    }

    // The crossing cell was already handled in the first loop, so the second match skips it, both
    // for triggering specials and for destroying.
    for (i = 0; i < matchlist[match2].length; ++i){
      j = matchlist[match2].xc[i];
      k = matchlist[match2].yc[i];

      if (overlapxc != j || overlapyc != k){
        checktriggerspecialpiecessolve(board, j, k, addgoop);
        destroypiecewithsplashsolve(board, j, k, powerflagitems | powerflagblocks, 1, addgoop);
      }
    }
  }

  /// <summary>
  /// Clears only the cells of match2, skipping the current overlap cell, so a piece that was just
  /// created there survives.
  /// </summary>
  void removematchoverlapothersolve(MVBoard board, int match1, int match2, bool addgoop){ // destroy a cross match where is skips the spot it hit previously
    int i;
    for (i = 0; i < matchlist[match2].length; i++){
      int j = matchlist[match2].xc[i];
      int k = matchlist[match2].yc[i];

      if (overlapxc != j || overlapyc != k){
      	checktriggerspecialpiecessolve(board, j, k, addgoop);
        destroypiecewithsplashsolve(board, j, k, powerflagitems | powerflagblocks, 1, addgoop);
      }
    }
  }

  /// <summary>
  /// Only the centre cell gets the caller's flags and goop. The four orthogonal neighbours get
  /// block power only and no goop, so neighbouring normal pieces survive while their overs and
  /// blocks take a hit; empty items and poison pieces next to the centre are still removed.
  /// </summary>
  void destroypiecewithsplashsolve(MVBoard board, int tx, int ty, int powerflags, int power, bool addgoop){    // destroy a piece with the normal 5 spot pattern
		destroypiecesolve(board, tx, ty, powerflags, power, addgoop);
		destroypiecesolve(board, tx, ty-1, powerflagblocks, power, false);
		destroypiecesolve(board, tx-1, ty, powerflagblocks, power, false);
		destroypiecesolve(board, tx+1, ty, powerflagblocks, power, false);
		destroypiecesolve(board, tx, ty+1, powerflagblocks, power, false);
  }

	/// <summary>
	/// Destroys only the given spot with both kinds of power at strength 1 and always returns 0.
	/// </summary>
	int triggerspotlinesolve(MVBoard board, int tx, int ty, bool addgoop){	// destroy a snake
  	int dx = 1;
  	destroypiecesolve(board, tx, ty, powerflagitems|powerflagblocks, dx, addgoop);
    return 0;
  }
  
	/// <summary>
	/// Order of effects: a pin is never destroyed and only loses an over stage. Block power is
	/// absorbed first by an over that cannot match, then by a block. If neither is present, block
	/// power removes empty items and poison. Goop is then added where requested. Item power is
	/// absorbed by any over, steps down a non-goop remove, and finally destroys an idle active
	/// piece.
	/// </summary>
	void destroypiecesolve(MVBoard board, int tx, int ty, int powerflags, int power, bool addgoop){	// handles destroy of the piece, goop, block, remove and over

    if (board.Spots[tx, ty].active){
	    if (board.Spots[tx, ty].item == itempin){
	      if ((powerflags & powerflagblocks) != 0 && board.Spots[tx, ty].overactive)
	        handleremoveoversolve(board, tx, ty, power);
	      return;
	    }
	  }
		if ((powerflags & powerflagblocks) != 0){    // block and over pieces
			// An over whose overcanmatch entry is 0 takes the hit, and any block under it is left
			// untouched for this call.
			if (board.Spots[tx,ty].overactive && overcanmatch[board.Spots[tx,ty].over] == 0){
				handleremoveoversolve(board, tx, ty, power);
				return;	// dont handle blocks underneath
			}
			if (board.Spots[tx,ty].blockactive){
    		handleremoveblocksolve(board, tx, ty, power);
				return;
			}

			if (board.Type == boardtypeweb && board.Spots[tx, ty].wall == wallisopen && !solvefindingmove)	// dont do destroy on real moves
				checkdestroyspidersolve(board, tx, ty);

      // An idle empty-item spot is cleared by block power alone, without any item power.
      if (board.Spots[tx,ty].active && board.Spots[tx,ty].item == itemempty && board.Spots[tx,ty].status == pieceidle){
        board.Spots[tx,ty].active = false;
        board.Spots[tx,ty].status = pieceidle;
        return;
      }

      // Clearing a poison piece also calls createpoisonspiritsolve at that spot.
      if (board.Spots[tx,ty].active && board.Spots[tx,ty].item == itempoison && board.Spots[tx,ty].status == pieceidle){
        board.Spots[tx,ty].active = false;
        board.Spots[tx,ty].status = pieceidle;
				createpoisonspiritsolve(board,tx,ty);
        return;
      }
		}

		// not needed to store the goop, since now we are doing goop one swap at a time
		if (board.Spots[tx, ty].wall == wallisopen && addgoop)	// add goop or destroy goop
			addgooptopiecesolve(board, tx, ty);

		// Any active over absorbs item power here, so neither the remove nor the piece underneath
		// is touched.
		if ((powerflags & powerflagitems) != 0){	//  goops, remove pieces and piece itself
			if (board.Spots[tx,ty].overactive){
				handleremoveoversolve(board, tx, ty, power);
				return;	// dont handle removes underneath
			}

			if (board.Spots[tx,ty].removeactive){
        handleremoveremovesolve(board, tx, ty, power);
			}
		}

		if ((powerflags & powerflagitems) != 0){
      if (board.Spots[tx,ty].active && board.Spots[tx,ty].status == pieceidle){
      	// On potion boards each bottle that still has a count left loses one when the destroyed
      	// item is below 8. A bottle whose colour is 8 counts every such item; any other bottle
      	// counts only its own item. For example, a bottle of colour 3 with 2 left drops to 1 when
      	// an item-3 piece is destroyed.
      	if (board.Type == boardtypepotions && board.Spots[tx,ty].item < 8){	// count number of specific color pops
	        for (int i = 0; i < board.BottleCount; ++i){
	          if (board.BottlesLeft[i] > 0){
	            if (board.BottlesColor[i] == 8)
	              board.BottlesLeft[i] -= 1;
	            else if (board.BottlesColor[i] == board.Spots[tx,ty].item)
	              board.BottlesLeft[i] -= 1;
	          }
	        }
	      }

        board.Spots[tx,ty].active = false;
        board.Spots[tx,ty].status = pieceidle;

				// hidden items under destroyed pieces
				if (board.Spots[tx,ty].hiddenactive && (powerflags & powerflagitems) != 0 && !board.Spots[tx,ty].blockactive && !board.Spots[tx,ty].overactive){
					if (!board.Spots[tx,ty].removeactive)
						createspecialhiddensolve(board, tx,ty);
					if (board.Spots[tx,ty].removeactive && board.Spots[tx,ty].remove == removegoopID)
						createspecialhiddensolve(board, tx,ty);
				}

      }
    }
	}

  /// <summary>
  /// Goop is added only to a spot with no remove; an existing remove of any kind is kept as it is.
  /// </summary>
  void addgooptopiecesolve(MVBoard board, int tx, int ty){	// add goop to pieces that dont have goop ( goop on blocks could be ok, because pop goop when goop on piece gets destroyed )
    if (!board.Spots[tx,ty].removeactive){
      board.Spots[tx,ty].removeactive = true;
      board.Spots[tx,ty].remove = removegoopID;
    }
  }

	/// <summary>
	/// nextblockstage maps the current block to its next stage, and a negative value means the
	/// block is gone. A value of -2 also refreshes the spirit count and -6 creates an open claw at
	/// the spot. The wax flags are set from the block as it was before the hit.
	/// </summary>
	void handleremoveblocksolve(MVBoard board, int tx, int ty, int power){	// handle block on spot replacing them with the new stages of destroy
		int stage = nextblockstage[board.Spots[tx,ty].block];
		
		if (board.Spots[tx,ty].block == blockIDwax_white0)
			hitwhitewax = true;
		if (board.Spots[tx,ty].block == blockIDwax_red0 || board.Spots[tx,ty].block == blockIDwax_red1)
			hitredwax = true;
		
		if (stage < 0){	// block removed
			board.Spots[tx,ty].blockactive = false;
			board.Spots[tx,ty].block = 0;
			if (stage == -2)	// spirit cage cleared
      	setspiritsleft(board);
			if (stage == -6)	// stone cage
      	createopenclaw(board, tx, ty, true);
		}else{
			board.Spots[tx,ty].block = stage;
		}
	}

	/// <summary>
	/// Goop is not reduced by hits. Other removes step through nextremovestage, and both -1 and -2
	/// clear the remove.
	/// </summary>
	void handleremoveremovesolve(MVBoard board, int tx, int ty, int power){	// handle goop and other removes
		if (board.Spots[tx,ty].remove == removegoopID)
			return;

		int stage = nextremovestage[board.Spots[tx,ty].remove];

		if (stage == -1){	// remove removed
			board.Spots[tx,ty].removeactive = false;
			board.Spots[tx,ty].remove = 0;
		}else if (stage == -2){	// remove removed
			board.Spots[tx,ty].removeactive = false;
			board.Spots[tx,ty].remove = 0;
		}else{
			if (stage == removeclean0ID){
			}
			board.Spots[tx,ty].remove = stage;
		}
	}

	/// <summary>
	/// nextoverstage works the same way: any negative next stage clears the over, and any other
	/// value becomes the new over.
	/// </summary>
	void handleremoveoversolve(MVBoard board, int tx, int ty, int power){	// handle destroying overs underneath, or if connected to 3 matches
		int stage = nextoverstage[board.Spots[tx,ty].over];

		if (stage < 0){
			board.Spots[tx,ty].overactive = false;
			board.Spots[tx,ty].over = 0;
			if (stage == -1){
			}else if (stage == -2){
			}else if (stage == -3){
			}
		}else{	// next stage
			board.Spots[tx,ty].over = stage;
		}
	}

  /// <summary>
  /// Appends a move with its score. The list entry is created on first use. A normal swap is
  /// dropped when an earlier entry is the same swap with its ends reversed: once (2,3)-&gt;(2,4) is
  /// stored, (2,4)-&gt;(2,3) is skipped. Merge moves are never dropped.
  /// </summary>
  void addmovetosolvelist(int type, int tx1, int ty1, int tx2, int ty2){	// adds the move to the list to be scored
    int i;

    bool dothis = false;

    if (solvemovelist[solvecount] == null)
      solvemovelist[solvecount] = new MVSolveMove();

    if (type == solvetypenormal){
      for (i = 0; i < solvecount; i++){
        if (solvemovelist[i].tx1 == tx2 && solvemovelist[i].ty1 == ty2 && solvemovelist[i].tx2 == tx1 && solvemovelist[i].ty2 == ty1){
          dothis = true;
          break;
        }
      }
      if (dothis)
        return;
    }

    solvemovelist[solvecount].active = true;
    solvemovelist[solvecount].type = type;
    solvemovelist[solvecount].tx1 = tx1;
    solvemovelist[solvecount].ty1 = ty1;
    solvemovelist[solvecount].tx2 = tx2;
    solvemovelist[solvecount].ty2 = ty2;
    // The score is taken from SolveBoard as it stands now, so every change the move makes must
    // already be applied before this call.
    solvemovelist[solvecount].score = scoremovesolve(SolveBoard);

    ++solvecount;
  }  

  /// <summary>
  /// Settles the board, resolves one round of matches, and then sums a score over the 11x11 grid
  /// starting from 10000. After this single matching round there is no further drop, so cascades
  /// beyond the first are not counted.
  /// </summary>
  int scoremovesolve(MVBoard board){    // simulates a gravity fall, then scores the board looking for goop items, etc

    // Straight drops repeat until nothing moves. Then one diagonal pass runs, and the loop ends
    // only when both the straight and the diagonal drops leave every piece still.
    while (true){ // drop pieces into empty spots, look for web cornes !!!
      piecesstillmoving = false;
      droppiecessolve(SolveBoard);
      if (!piecesstillmoving && !piecesstillmoving){
        if (nextdiag == 0){
          droppiecesdiagrightsolve(SolveBoard);
        }else{
          droppiecesdiagleftsolve(SolveBoard);
        }
        // nextdiag flips between 0 and 1, and because it is a field the direction keeps
        // alternating across passes and across calls.
        nextdiag = 1 - nextdiag;
        if (!piecesstillmoving)
          break;
      }
    }

    triggermatch(board);
    if (matchcount != 0){
      solveevent = 0;
      solveeventcount = 0;
      handlematchessolve(board);
      handlesolveevents(board);
    }

    int i, j;
    int tscore = 10000;
    int k;

    for (i = 0; i < 11; i++){
      for (j = 0; j < 11; j++){
        int multscore = 1;
        // On pin boards, blocks and overs on cells where tempgridpinpath is 1 count double;
        // removes are never multiplied.
        if (board.Type == boardtypepins && tempgridpinpath[i,j] == 1)	// blocks and overs on the pin path count double
        	multscore = 2;

        if (board.Spots[i, j].wall == wallisopen){    // block destrucion is normal score
					tscore += countblocksonspotbasic(board, i, j) * multscore;
					tscore += countoversonspotbasic(board, i, j) * multscore;
					tscore += countremovesonspotbasic(board, i, j); // removes are not effected
        }
      	if (board.Spots[i, j].active){              // special items are gold
					if (board.Spots[i, j].item == itemempty)
						tscore += solveemptyscore;	// boxed item
					// A pin in row 9 adds solvepinatbottmscore; any other row adds solvepinscore
					// times (9 - j), so a pin in row 7 adds twice solvepinscore.
					if (board.Spots[i, j].item == itempin){
						if (j == 9)
							tscore += solvepinatbottmscore;	// pins close to the bottom are worth more
						else
							tscore += solvepinscore * (9-j);	// pin forward is worth more
					}
          // Each line or explode piece with an item below 8 adds solvesnakeskullscore, and each
          // special1 or special2 adds solvespecialscore.
          if (board.Spots[i, j].item < 8 && (board.Spots[i, j].itemtype == itemtypelineLR || board.Spots[i, j].itemtype == itemtypelineUD || board.Spots[i, j].itemtype == itemtypeexplode))
            tscore += solvesnakeskullscore;
          if (board.Spots[i, j].item == itemspecial1 && board.Spots[i, j].itemtype == itemtypespecial1)
            tscore += solvespecialscore;
          if (board.Spots[i, j].item == itemspecial2 && board.Spots[i, j].itemtype == itemtypespecial2)
            tscore += solvespecialscore;
        }
        // A spirit block adds its distance from blockspiritIDspiritfirst plus one, times
        // solveurnlevelscore; blockspiritIDspiritfirst + 2 adds 3 times that score.
        if (board.Type == boardtypespirit && board.Spots[i,j].blockactive && board.Spots[i,j].block >= blockspiritIDspiritfirst && board.Spots[i,j].block <= blockspiritIDspiritlast)
	        tscore += (board.Spots[i,j].block - blockspiritIDspiritfirst + 1) * solveurnlevelscore;
        if (board.Type == boardtypewax && board.Spots[i,j].blockactive){
        	if (board.Spots[i,j].block == blockIDwax_white0)
        		tscore += solvewax1score;
        	if (board.Spots[i,j].block == blockIDwax_red0)
        		tscore += solvewax1score;
        	if (board.Spots[i,j].block == blockIDwax_red1)
        		tscore += solvewax2score;
        }
        // Each of these remove kinds adds its own fixed score plus the block stages on the same
        // spot, counted by countblocksonspot.
        if (board.Spots[i, j].removeactive){
          if (board.Spots[i,j].remove == removegoopID){
            tscore += solvemojoscore;
            tscore += countblocksonspot(board, i, j);
          }
          if (board.Spots[i,j].remove == removeclean0ID){
            tscore += solveclean1score;
            tscore += countblocksonspot(board, i, j);
          }
          if (board.Spots[i,j].remove == removeclean1ID){
            tscore += solveclean2score;
            tscore += countblocksonspot(board, i, j);
          }
          if (board.Spots[i,j].remove == removeclean2ID){
            tscore += solveclean3score;
            tscore += countblocksonspot(board, i, j);
          }
          if (board.Spots[i,j].remove == removewebID){
            tscore += solveweb0score;
            tscore += countblocksonspot(board, i, j);
          }
        }
        if (board.Spots[i, j].overactive){
          if (board.Spots[i,j].over == overwebID)
            tscore += solveweb1score;
          if (board.Spots[i,j].over == overrope0ID){
            tscore += solverope0score;
          }
          if (board.Spots[i,j].over == overrope1ID){
            tscore += solverope1score;
          }
          if (board.Spots[i,j].over == overorbID)
            tscore += solveorbscore;
          if (board.Spots[i,j].over == overcage1ID)
            tscore += solvegatescore;
          if (board.Spots[i,j].over == overcage2ID)
            tscore += solvegatescore;
        }
        // A doll adds the block and remove stages on its spot, plus solvedollscore when dollID2 is
        // 1.
        if (board.Spots[i, j].dollactive){
          tscore += countblocksonspot(board, i, j);
          tscore += countremovesonspot(board, i, j);
          if (board.Spots[i,j].dollID2 == 1)
            tscore += solvedollscore;
        }
      }
    }
    // count potion bottles left and reward
    if (board.Type == boardtypepotions){
      // Each bottle adds the count it still has left times solvebottlescore.
      for (k = 0; k < board.BottleCount; ++k){
        tscore += board.BottlesLeft[k] * solvebottlescore;
      }
    }
    return tscore;
  }

  /// <summary>
  /// Adds solveblockscore once for the current block and once for each later stage, following
  /// nextblockstage until a negative entry; a block whose chain is b, then c, then a negative value
  /// adds 2 × solveblockscore. The loop ends only when the chain reaches a negative entry.
  /// </summary>
  int countblocksonspot(MVBoard board, int tx, int ty){		// stages on blocks, so 1, 2, 3 == 1 + 2 + 3
    int tscore = 0;
    if (!board.Spots[tx,ty].blockactive)
      return tscore;

    int tnum = board.Spots[tx,ty].block;
    while(true){
      tscore += solveblockscore;
      if (nextblockstage[tnum] < 0)
        break;
      else
        tnum = nextblockstage[tnum];
    }
    return tscore;
  }

  /// <summary>
  /// Clean, web and goop removes add nothing here because scoremovesolve scores them separately;
  /// any other remove adds solveremovescore for each stage left in its nextremovestage chain.
  /// </summary>
  int countremovesonspot(MVBoard board, int tx, int ty){    // staging on removes, so  1, 2, 3 == 1 + 2 + 3
    int tscore = 0;
    if (!board.Spots[tx,ty].removeactive)
      return tscore;

    int tnum = board.Spots[tx,ty].remove;
    if (tnum == removeclean0ID || tnum == removeclean1ID || tnum == removeclean2ID || tnum == removewebID || tnum == removegoopID)
      return tscore;

    while(true){
      tscore += solveremovescore;
      if (nextremovestage[tnum] < 0)
        break;
      else
        tnum = nextremovestage[tnum];
    }
    return tscore;
  }

  /// <summary>
  /// Counts the same stages as countblocksonspot but uses solveblockbasicscore for each one.
  /// </summary>
  int countblocksonspotbasic(MVBoard board, int tx, int ty){  // is basic version of the count above
    int tscore = 0;
    if (!board.Spots[tx,ty].blockactive)
      return tscore;

    int tnum = board.Spots[tx,ty].block;
    while(true){
      tscore += solveblockbasicscore;
      if (nextblockstage[tnum] < 0)
        break;
      else
        tnum = nextblockstage[tnum];
    }
    return tscore;
  }

  /// <summary>
  /// Adds solveoverbasicscore once for each over stage left, following nextoverstage until a
  /// negative entry.
  /// </summary>
  int countoversonspotbasic(MVBoard board, int tx, int ty){
    int tscore = 0;
    if (!board.Spots[tx,ty].overactive)
      return tscore;

    int tnum = board.Spots[tx,ty].over;
    while(true){
      tscore += solveoverbasicscore;
      if (nextoverstage[tnum] < 0)
        break;
      else
        tnum = nextoverstage[tnum];
    }
    return tscore;
  }

  /// <summary>
  /// Uses the same exclusions as countremovesonspot but adds solveremovebasicscore for each
  /// remaining stage.
  /// </summary>
  int countremovesonspotbasic(MVBoard board, int tx, int ty){
    int tscore = 0;
    if (!board.Spots[tx,ty].removeactive)
      return tscore;

    int tnum = board.Spots[tx,ty].remove;
    if (tnum == removeclean0ID || tnum == removeclean1ID || tnum == removeclean2ID || tnum == removewebID || tnum == removegoopID)
      return tscore;

    while(true){
      tscore += solveremovebasicscore;
      if (nextremovestage[tnum] < 0)
        break;
      else
        tnum = nextremovestage[tnum];
    }
    return tscore;
  }

  /// <summary>
  /// For each spot in the 11x11 grid, hides the objects of inactive layers. An active piece is
  /// given the texture for item + itemplus, and active removes and blocks get their textures;
  /// active overs get no texture call here. The counters that follow are refreshed from GameBoard,
  /// not from the board argument.
  /// </summary>
  void drawplayboardsolve(MVBoard board)
  {
    int i, j;
    for (j = 0; j < 11; j++){
      for (i = 0; i < 11; i++){
        if (!board.Spots[i, j].active){
          board.Spots[i, j].gobjP.SetActive(false);
        }else{
					setpiecetexturesolve(board, i, j, board.Spots[i, j].item+board.Spots[i, j].itemplus);
        }
        // show removes
        if (!board.Spots[i, j].removeactive){
          if (board.Spots[i, j].gobjRemove != null)
            board.Spots[i, j].gobjRemove.SetActive(false);
        }else{
          setremovetexturesolve(board, i, j);
        }
        // show overs
        if (!board.Spots[i, j].overactive){
          if (board.Spots[i, j].gobjOver != null)
            board.Spots[i, j].gobjOver.SetActive(false);
        }
        // show blocks
        if (!board.Spots[i, j].blockactive){
          if (board.Spots[i, j].gobjBlock != null)
            board.Spots[i, j].gobjBlock.SetActive(false);
        }else{
          setblocktexturesolve(board, i, j);
        }
      }
    }

    // Exactly one counter refresh matches the board type, and board types not listed refresh
    // nothing.
    if (GameBoard.Type == boardtypeweb){
      setwebsleft(GameBoard);
    }
    if (GameBoard.Type == boardtypepotions){
    	showbottlefill(GameBoard);
    }
    if (GameBoard.Type == boardtypegoop){
      setmojoleft(GameBoard);
    }
    if (GameBoard.Type == boardtypeburlap){
      setcleanleft(GameBoard);
    }
    if (GameBoard.Type == boardtypewax){
      setwaxleft(GameBoard);
    }
    if (GameBoard.Type == boardtypespirit){
      setspiritsleft(GameBoard);
    }
  }

}
