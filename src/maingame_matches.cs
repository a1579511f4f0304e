/*
 * Finds runs of three or more equal, idle pieces on the 11x11 board, turns them into power pieces
 * or clears them, and fires the effects of power pieces that get cleared. triggermatch scans every
 * cell with findhorizontalmatch and findverticalmatch, which fill the shared matchdata buffer;
 * addmatchtolist copies each new run into matchlist and counts it in matchcount. handlematches
 * then walks matchlist, using findoverlap to join runs that share a cell, and passes each run or
 * group to a remove method. Those remove methods call checktriggerspecialpieces on each cell
 * before destroying it, so power pieces in a run spawn their snakes, explosions or specials.
 * handlepostmove runs per-move board upkeep: claw counters, spiders and wax.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener {

	/// <summary>
	/// Builds the horizontal run through (tx,ty) in matchdata and returns true when it has at least
	/// three cells. matchdata is overwritten even when false is returned, so callers must read it
	/// only after a true result.
	/// </summary>
	bool findhorizontalmatch(MVBoard board, int tx, int ty){

		int x;
		bool found=false;

		// The start cell must be active, idle, hold an item value below 8, have no block, and have
		// no overlay whose overcanmatch entry is 0; otherwise matchdata is left as it was.
		if (!board.Spots[tx,ty].active){
			return found;
		}
		if (board.Spots[tx,ty].status!=pieceidle){
			return found;
		}
		if (board.Spots[tx,ty].item>=8){
			return found;
		}
		if (board.Spots[tx,ty].blockactive){
			return found;
		}
		if (board.Spots[tx,ty].overactive && overcanmatch[board.Spots[tx,ty].over]==0){
			return found;
		}
		// goop starts from the start cell and is set to 1 later if any cell in the run carries the
		// goop remove layer; it is never reset to 0 partway through the scan.
		if (board.Spots[tx,ty].removeactive && board.Spots[tx,ty].remove==removegoopID){
			matchdata.goop=1;
		}
		else{
			matchdata.goop=0;
		}
		matchdata.item=board.Spots[tx,ty].item;
		// A horizontal run records itemtypelineUD, so a four-long horizontal run later turns its
		// key cell into the UD snake in removematchsingle.
		matchdata.type=itemtypelineUD;
		matchdata.length=0;
		matchdata.xc[matchdata.length]=tx;
		matchdata.yc[matchdata.length]=ty;
		matchdata.length++;

		// Walks left until the board edge or the first cell that is inactive, blocked, covered by
		// a non-matching overlay, not idle, or holding a different item. Cells are appended in
		// scan order, so xc/yc is not sorted.
		x=tx;
		while (true){
			x--;
			if (x<0){
				break;
			}
			if (!board.Spots[x,ty].active){
				break;
			}
			if (board.Spots[x,ty].blockactive){
				break;
			}
			if (board.Spots[x,ty].overactive && overcanmatch[board.Spots[x,ty].over]==0){
				break;
			}
			if (board.Spots[x,ty].status!=pieceidle){
				break;
			}
			if (board.Spots[x,ty].item!=matchdata.item){
				break;
			}
			if (board.Spots[x,ty].removeactive && board.Spots[x,ty].remove==removegoopID){
				matchdata.goop=1;
			}
			matchdata.xc[matchdata.length]=x;
			matchdata.yc[matchdata.length]=ty;
			matchdata.length++;
		}

		// Walks right using the same stop rules; x stops at 10 because the board has 11 columns.
		// Example: equal items at x=3..6 with start at 4 give xc = 4,3,5,6 and length 4.
		x=tx;
		while (true){
			x++;
			if (x>=11){
				break;
			}
			if (!board.Spots[x,ty].active){
				break;
			}
			if (board.Spots[x,ty].blockactive){
				break;
			}
			if (board.Spots[x,ty].overactive && overcanmatch[board.Spots[x,ty].over]==0){
				break;
			}
			if (board.Spots[x,ty].status!=pieceidle){
				break;
			}
			if (board.Spots[x,ty].item!=matchdata.item){
				break;
			}
			if (board.Spots[x,ty].removeactive && board.Spots[x,ty].remove==removegoopID){
				matchdata.goop=1;
			}
			matchdata.xc[matchdata.length]=x;
			matchdata.yc[matchdata.length]=ty;
			matchdata.length++;
		}

		if (matchdata.length>=3){
			found=true;
		}
		return found;
	}

	/// <summary>
	/// Vertical counterpart of findhorizontalmatch; it records itemtypelineLR, the opposite line
	/// type, and uses the same start and stop rules along the column.
	/// </summary>
	bool findverticalmatch(MVBoard board, int tx, int ty){

		int y;
		bool found=false;

		if (!board.Spots[tx,ty].active){
			return found;
		}
		if (board.Spots[tx,ty].status!=pieceidle){
			return found;
		}
		if (board.Spots[tx,ty].item>=8){
			return found;
		}
		if (board.Spots[tx,ty].blockactive){
			return found;
		}
		if (board.Spots[tx,ty].overactive && overcanmatch[board.Spots[tx,ty].over]==0){
			return found;
		}
		if (board.Spots[tx,ty].removeactive && board.Spots[tx,ty].remove==removegoopID){
			matchdata.goop=1;
		}
		else{
			matchdata.goop=0;
		}
		matchdata.item=board.Spots[tx,ty].item;
		matchdata.type=itemtypelineLR;
		matchdata.length=0;
		matchdata.xc[matchdata.length]=tx;
		matchdata.yc[matchdata.length]=ty;
		matchdata.length++;

		// Scans upward to y=0, then downward to y=10; both directions stop on the same five
		// conditions, only checked in a different order.
		y=ty;
		while (true){
			y--;
			if (y<0){
				break;
			}
			if (!board.Spots[tx,y].active){
				break;
			}
			if (board.Spots[tx,y].blockactive){
				break;
			}
			if (board.Spots[tx,y].overactive && overcanmatch[board.Spots[tx,y].over]==0){
				break;
			}
			if (board.Spots[tx,y].status!=pieceidle){
				break;
			}
			if (board.Spots[tx,y].item!=matchdata.item){
				break;
			}
			if (board.Spots[tx,y].removeactive && board.Spots[tx,y].remove==removegoopID){
				matchdata.goop=1;
			}
			matchdata.xc[matchdata.length]=tx;
			matchdata.yc[matchdata.length]=y;
			matchdata.length++;
		}

		y=ty;
		while (true){
			y++;
			if (y>=11){
				break;
			}
			if (!board.Spots[tx,y].active){
				break;
			}
			if (board.Spots[tx,y].status!=pieceidle){
				break;
			}
			if (board.Spots[tx,y].blockactive){
				break;
			}
			if (board.Spots[tx,y].overactive && overcanmatch[board.Spots[tx,y].over]==0){
				break;
			}
			if (board.Spots[tx,y].item!=matchdata.item){
				break;
			}
			if (board.Spots[tx,y].removeactive && board.Spots[tx,y].remove==removegoopID){
				matchdata.goop=1;
			}
			matchdata.xc[matchdata.length]=tx;
			matchdata.yc[matchdata.length]=y;
			matchdata.length++;
		}

		if (matchdata.length>=3){
			found=true;
		}
		return found;
	}

	/// <summary>
	/// Rebuilds matchlist from scratch for the current board; call it before handlematches, which
	/// reads matchcount and the active flags it sets.
	/// </summary>
	void triggermatch(MVBoard board){

		int x,y;

		// Only the first 64 matchlist slots are cleared, so 64 is the expected capacity of
		// matchlist.
		for (int i=0;i<64;i++){
			if (matchlist[i]!=null){
				matchlist[i].active=false;
			}
		}
		matchcount=0;

		// Resets every cell's marked field to -1 across the 11x11 board.
		for (y=0;y<11;y++){
			for (x=0;x<11;x++){
				board.Spots[x,y].marked=-1;
			}
		}

		// Every cell of a run finds that same run again, so the duplicates are dropped by
		// addmatchtolist. Example: a row run at x=2..4 is added when x=2 is scanned; at x=3 and
		// x=4 it has the same length and three shared cells, so it is rejected and matchcount does
		// not grow.
		for (y=0;y<11;y++){
			for (x=0;x<11;x++){
				if (findhorizontalmatch(board,x,y) && addmatchtolist(matchcount,matchdata)){
					matchcount++;
				}
				if (findverticalmatch(board,x,y) && addmatchtolist(matchcount,matchdata)){
					matchcount++;
				}
			}
		}
	}

	/// <summary>
	/// Stores the run in matchdata at slot mcnt unless an earlier slot already holds the same
	/// cells, and picks the run's key cell (sxc,syc). Returns true only when the run was stored, so
	/// the caller should advance matchcount only then.
	/// </summary>
	bool addmatchtolist(int mcnt, MVMatch match){

		int i,j,k,common;
		bool isnew=true;

		// A run counts as a duplicate only if an earlier run has the same length and every cell of
		// the new run appears in it; runs of different lengths that share cells are both kept, and
		// findoverlap joins them later.
		for (i=0;i<mcnt;i++){
			if (matchlist[i].length==matchdata.length){
				common=0;
				for (j=0;j<matchdata.length;j++){
					for (k=0;k<matchlist[i].length;k++){
						if (matchdata.xc[j]==matchlist[i].xc[k] && matchdata.yc[j]==matchlist[i].yc[k]){
							common++;
						}
					}
				}
				if (common==matchdata.length){
					isnew=false;
				}
			}
		}
		if (!isnew){
			return false;
		}

		// The key cell is the swapped cell (matchx1,matchy1 or matchx2,matchy2) when the run
		// contains one; if both are in the run, the one met last in xc/yc wins.
		bool swapped=false;
		for (i=0;i<matchdata.length;i++){
			if (matchx1==matchdata.xc[i] && matchy1==matchdata.yc[i]){
				matchdata.sxc=matchx1;
				matchdata.syc=matchy1;
				swapped=true;
			}
			else if (matchx2==matchdata.xc[i] && matchy2==matchdata.yc[i]){
				matchdata.sxc=matchx2;
				matchdata.syc=matchy2;
				swapped=true;
			}
		}
		// With no swapped cell in the run, as with cascades after pieces fall, a random cell of
		// the run becomes the key cell.
		if (!swapped){
			i=Random.Range(0,matchdata.length);
			matchdata.sxc=matchdata.xc[i];
			matchdata.syc=matchdata.yc[i];
		}

		// Slots are allocated once and reused, so copyto overwrites the previous contents of the
		// slot.
		if (matchlist[mcnt]==null){
			matchlist[mcnt]=new MVMatch();
		}
		match.copyto(matchlist[mcnt]);
		matchlist[mcnt].active=true;
		return true;
	}

	/// <summary>
	/// Returns the index of an active match other than matchind that shares a cell with matchind,
	/// or -1 if there is none. Both matches involved are retyped to itemtypeexplode, and
	/// overlapxc/overlapyc are set to the shared cell.
	/// </summary>
	int findoverlap(MVBoard board, int matchind){

		int overlap=-1;

		// The breaks leave only the cell loops, so scanning continues over later matches. Every
		// overlapping active match is retyped, but the result and overlapxc/overlapyc come from
		// the last one found.
		for (int other=0;other<matchcount;other++){
			if (matchind!=other && matchlist[other].active){
				for (int i=0;i<matchlist[matchind].length;i++){
					for (int j=0;j<matchlist[other].length;j++){
						if (matchlist[matchind].xc[i]==matchlist[other].xc[j] && matchlist[matchind].yc[i]==matchlist[other].yc[j]){
							overlap=other;
							overlapxc=matchlist[matchind].xc[i];
							overlapyc=matchlist[matchind].yc[i];
							matchlist[matchind].type=itemtypeexplode;
							matchlist[other].type=itemtypeexplode;
							break;
						}
					}
					if (overlap!=-1){
						break;
					}
				}
			}
		}
		return overlap;
	}

	/// <summary>
	/// Clears every active match in matchlist once. A match with no overlap is cleared alone;
	/// otherwise the overlapping pair is cleared with a special piece at the shared cell, and
	/// further matches linked to either one are then cleared.
	/// </summary>
	void handlematches(MVBoard board){

		for (int i=0;i<matchcount;i++){
			if (matchlist[i].active){
				int other=findoverlap(board,i);
				int next,nextother;
				bool goop;

				// The cleared matches are set inactive at once, because findoverlap only reports
				// active matches; that is what makes the following loops end.
				if (other!=-1){
					goop=false;
					if (matchlist[i].goop!=0){
						goop=true;
					}
					if (matchlist[other].goop!=0){
						goop=true;
					}
					removematchoverlap(board,i,other,goop);
					matchlist[i].active=false;
					matchlist[other].active=false;

					// Other active matches that still overlap i are cleared one at a time with
					// removematchoverlapother, which skips the cell stored by the latest
					// findoverlap call.
					while (true){
						next=findoverlap(board,i);
						if (next==-1){
							break;
						}
						goop=false;
						if (matchlist[i].goop!=0){
							goop=true;
						}
						if (matchlist[next].goop!=0){
							goop=true;
						}
						removematchoverlapother(board,i,next,goop);
						matchlist[next].active=false;
					}

					// Matches overlapping the partner are cleared next, and the inner loop follows
					// one more link from each of those. Longer chains are cleared when the outer
					// loop reaches them or by their own later matches.
					while (true){
						next=findoverlap(board,other);
						if (next==-1){
							break;
						}
						goop=false;
						if (matchlist[other].goop!=0){
							goop=true;
						}
						if (matchlist[next].goop!=0){
							goop=true;
						}
						removematchoverlapother(board,other,next,goop);
						matchlist[next].active=false;

						while (true){
							nextother=findoverlap(board,next);
							if (nextother==-1){
								break;
							}
							goop=false;
							if (matchlist[next].goop!=0){
								goop=true;
							}
							if (matchlist[nextother].goop!=0){
								goop=true;
							}
							removematchoverlapother(board,next,nextother,goop);
							matchlist[nextother].active=false;
						}
					}
				}
				else{
					// goop is passed on when the match carries the goop flag from the find step.
					goop=false;
					if (matchlist[i].goop!=0){
						goop=true;
					}
					removematchsingle(board,i,goop);
					matchlist[i].active=false;
				}
			}
		}
	}

	/// <summary>
	/// Clears one match. At the key cell of a run longer than three, the piece becomes a special:
	/// length 4 gives a snake whose direction comes from the match type, and length 5 or more gives
	/// the special2 mimic when findanotch is true or the special1 destroyer otherwise.
	/// </summary>
	void removematchsingle(MVBoard board, int tem1, bool addgoop){

		int i,x,y;
		// findanotch is evaluated before any cell is destroyed, so it sees the board as it was
		// when the run was found.
		bool notch=findanotch(board,tem1);

		for (i=0;i<matchlist[tem1].length;i++){
			x=matchlist[tem1].xc[i];
			y=matchlist[tem1].yc[i];
			// Each cell's power piece is triggered before the cell is destroyed, so its effect
			// starts from the intact piece.
			checktriggerspecialpieces(board,x,y,addgoop);
			if (matchlist[tem1].length>3 && x==matchlist[tem1].sxc && y==matchlist[tem1].syc){
				destroypiecewithsplash(board,x,y,powerflagitems+powerflagblocks,1,addgoop);
				// The piece object is shown again after destroypiecewithsplash, so the key cell
				// keeps a visible piece that then plays its transform.
				board.Spots[x,y].gobjP.SetActive(true);
				if (matchlist[tem1].length<5){
					playsound(4);
					createscorepopup(board,x,y,makesnakescore,board.Mult,true);
					if (matchlist[tem1].type==itemtypelineUD){
						board.Spots[x,y].status=piecetransformsnakeUD0;
						board.Spots[x,y].timer=itemtypetransformsnakeLRUD0time;
						board.Spots[x,y].scale=0f;
					}
					else{
						board.Spots[x,y].status=piecetransformsnakeLR0;
						board.Spots[x,y].timer=itemtypetransformsnakeLRUD0time;
						board.Spots[x,y].scale=0f;
					}
				}
				else if (notch){
					playsound(4);
					createscorepopup(board,x,y,makespecial2score,board.Mult,true);
					// itemextra keeps the matched item before item is replaced by itemspecial2, so
					// the mimic can still refer to the original piece.
					board.Spots[x,y].status=piecemimicform;
					board.Spots[x,y].substatus=0;
					board.Spots[x,y].itemextra=board.Spots[x,y].item;
					board.Spots[x,y].item=itemspecial2;
					board.Spots[x,y].itemtype=itemtypespecial2;
					board.Spots[x,y].itemplus=itemplusspecial2;
					setpiecetexture(board,x,y,board.Spots[x,y].item,matchlist[tem1].goop,false);
					initmimicform(board,x,y);
				}
				else{
					playsound(4);
					createscorepopup(board,x,y,makespecial1score,board.Mult,true);
					board.Spots[x,y].status=piecedestroyerform;
					board.Spots[x,y].substatus=0;
					board.Spots[x,y].item=itemspecial1;
					board.Spots[x,y].itemtype=itemtypespecial1;
					board.Spots[x,y].itemplus=itemplusspecial1;
					setpiecetexture(board,x,y,board.Spots[x,y].item,matchlist[tem1].goop,false);
					initdestroyerform(board,x,y);
				}
			}
			else{
				// A plain three-run shows one basic score popup, at its second cell (i==1); longer
				// runs score through the special created at the key cell.
				if (i==1 && matchlist[tem1].length<4){
					playsound(4);
					createscorepopup(board,x,y,basicmatchscore,board.Mult,true);
				}
				destroypiecewithsplash(board,x,y,powerflagitems+powerflagblocks,1,addgoop);
			}
		}
	}

	/// <summary>
	/// Clears two matches that cross at (overlapxc,overlapyc) and places a special at the shared
	/// cell. In check order: either length 5 or more with the other at least 3 gives the special2
	/// mimic, another case with a length of 5 or more gives special1, and otherwise a skull
	/// transform.
	/// </summary>
	void removematchoverlap(MVBoard board, int match1, int match2, bool addgoop){

		int i,x,y;

		for (i=0;i<matchlist[match1].length;i++){
			x=matchlist[match1].xc[i];
			y=matchlist[match1].yc[i];
			checktriggerspecialpieces(board,x,y,addgoop);
			if (overlapxc==x && overlapyc==y){
				// Every match in matchlist has length 3 or more, so when one length is 5 or more
				// the first two branches already match. Example: lengths 3 and 3 give the skull;
				// lengths 5 and 3 give the mimic.
				if (matchlist[match1].length>=5 && matchlist[match2].length>=3){
					playsound(4);
					createscorepopup(board,x,y,makespecial2score,board.Mult,true);
					destroypiecewithsplash(board,x,y,powerflagitems+powerflagblocks,1,addgoop);
					board.Spots[x,y].gobjP.SetActive(true);
					board.Spots[x,y].status=piecemimicform;
					board.Spots[x,y].substatus=0;
					board.Spots[x,y].itemextra=board.Spots[x,y].item;
					board.Spots[x,y].item=itemspecial2;
					board.Spots[x,y].itemtype=itemtypespecial2;
					board.Spots[x,y].itemplus=itemplusspecial2;
					setpiecetexture(board,x,y,board.Spots[x,y].item,matchlist[match1].goop,false);
					initmimicform(board,x,y);
				}
				else if (matchlist[match1].length>=3 && matchlist[match2].length>=5){
					playsound(4);
					createscorepopup(board,x,y,makespecial2score,board.Mult,true);
					destroypiecewithsplash(board,x,y,powerflagitems+powerflagblocks,1,addgoop);
					board.Spots[x,y].gobjP.SetActive(true);
					board.Spots[x,y].status=piecemimicform;
					board.Spots[x,y].substatus=0;
					board.Spots[x,y].itemextra=board.Spots[x,y].item;
					board.Spots[x,y].item=itemspecial2;
					board.Spots[x,y].itemtype=itemtypespecial2;
					board.Spots[x,y].itemplus=itemplusspecial2;
					setpiecetexture(board,x,y,board.Spots[x,y].item,matchlist[match1].goop,false);
					initmimicform(board,x,y);
				}
				else if (matchlist[match1].length>=5 || matchlist[match2].length>=5){
					playsound(4);
					createscorepopup(board,x,y,makespecial1score,board.Mult,true);
					destroypiecewithsplash(board,x,y,powerflagitems+powerflagblocks,1,addgoop);
					board.Spots[x,y].gobjP.SetActive(true);
					board.Spots[x,y].status=piecedestroyerform;
					board.Spots[x,y].substatus=0;
					board.Spots[x,y].item=itemspecial1;
					board.Spots[x,y].itemtype=itemtypespecial1;
					board.Spots[x,y].itemplus=itemplusspecial1;
					setpiecetexture(board,x,y,board.Spots[x,y].item,matchlist[match1].goop,true);
					initdestroyerform(board,x,y);
				}
				else{
					playsound(4);
					createscorepopup(board,x,y,makeskullscore,board.Mult,true);
					destroypiecewithsplash(board,x,y,powerflagitems+powerflagblocks,1,addgoop);
					board.Spots[x,y].gobjP.SetActive(true);
					board.Spots[x,y].status=piecetransformskull0;
					board.Spots[x,y].timer=itemtypetransformskull0time;
					board.Spots[x,y].scale=0f;
					// killPUeffects runs on the shared cell once it starts turning into the skull.
					killPUeffects(board,x,y);
				}
			}
			else{
				destroypiecewithsplash(board,x,y,powerflagitems+powerflagblocks,1,addgoop);
			}
		}

		// The shared cell belongs to both matches, so match2 skips it to avoid destroying the new
		// special that match1's loop just placed.
		for (i=0;i<matchlist[match2].length;i++){
			x=matchlist[match2].xc[i];
			y=matchlist[match2].yc[i];
			if (overlapxc!=x || overlapyc!=y){
				checktriggerspecialpieces(board,x,y,addgoop);
				destroypiecewithsplash(board,x,y,powerflagitems+powerflagblocks,1,addgoop);
			}
		}
	}

	/// <summary>
	/// Clears the cells of match2 except the stored shared cell, so match1's cells and any special
	/// placed there are left untouched.
	/// </summary>
	void removematchoverlapother(MVBoard board, int match1, int match2, bool addgoop){

		for (int i=0;i<matchlist[match2].length;i++){
			int x=matchlist[match2].xc[i];
			int y=matchlist[match2].yc[i];
			if (overlapxc!=x || overlapyc!=y){
				checktriggerspecialpieces(board,x,y,addgoop);
				destroypiecewithsplash(board,x,y,powerflagitems+powerflagblocks,1,addgoop);
			}
		}
	}

	/// <summary>
	/// Sets marked=1 on (tx,ty) and on the active cells on each side in its row with the same item,
	/// and records in matchx3/matchy3 whichever swapped cell lies among those neighbours. It reads
	/// and writes GameBoard, whatever board is passed in.
	/// </summary>
	void markhorizontalmatch(MVBoard board, int tx, int ty){

		int x;
		int item=GameBoard.Spots[tx,ty].item;

		GameBoard.Spots[tx,ty].marked=1;

		x=tx;
		while (true){
			x--;
			if (x<0){
				break;
			}
			if (!GameBoard.Spots[x,ty].active){
				break;
			}
			// Unlike findhorizontalmatch, the scan stops only on the board edge, an inactive cell
			// or a different item; blocks, overlays and piece status are not checked.
			if (GameBoard.Spots[x,ty].item!=item){
				break;
			}
			GameBoard.Spots[x,ty].marked=1;
			// The start cell itself is never compared with the swapped cells, so matchx3/matchy3
			// keep their old value when the only swapped cell in the row is (tx,ty).
			if (x==matchx1 && ty==matchy1){
				matchx3=matchx1;
				matchy3=matchy1;
			}
			else if (x==matchx2 && ty==matchy2){
				matchx3=matchx2;
				matchy3=matchy2;
			}
		}

		x=tx;
		while (true){
			x++;
			if (x>=11){
				break;
			}
			if (!GameBoard.Spots[x,ty].active){
				break;
			}
			if (GameBoard.Spots[x,ty].item!=item){
				break;
			}
			GameBoard.Spots[x,ty].marked=1;
			if (x==matchx1 && ty==matchy1){
				matchx3=matchx1;
				matchy3=matchy1;
			}
			else if (x==matchx2 && ty==matchy2){
				matchx3=matchx2;
				matchy3=matchy2;
			}
		}
	}

	/// <summary>
	/// Column version of markhorizontalmatch, with the same marking and matchx3/matchy3 rules, on
	/// GameBoard.
	/// </summary>
	void markverticalmatch(MVBoard board, int tx, int ty){

		int y;
		int item=GameBoard.Spots[tx,ty].item;

		GameBoard.Spots[tx,ty].marked=1;

		y=ty;
		while (true){
			y--;
			if (y<0){
				break;
			}
			if (!GameBoard.Spots[tx,y].active){
				break;
			}
			if (GameBoard.Spots[tx,y].item!=item){
				break;
			}
			GameBoard.Spots[tx,y].marked=1;
			if (tx==matchx1 && y==matchy1){
				matchx3=matchx1;
				matchy3=matchy1;
			}
			else if (tx==matchx2 && y==matchy2){
				matchx3=matchx2;
				matchy3=matchy2;
			}
		}

		y=ty;
		while (true){
			y++;
			if (y>=11){
				break;
			}
			if (!GameBoard.Spots[tx,y].active){
				break;
			}
			if (GameBoard.Spots[tx,y].item!=item){
				break;
			}
			GameBoard.Spots[tx,y].marked=1;
			if (tx==matchx1 && y==matchy1){
				matchx3=matchx1;
				matchy3=matchy1;
			}
			else if (tx==matchx2 && y==matchy2){
				matchx3=matchx2;
				matchy3=matchy2;
			}
		}
	}

	/// <summary>
	/// Spawns the TouchScreen prefab at the display position of screen point (tx,ty) on touchlayer
	/// and activates its EditorTouch component.
	/// </summary>
	void touchscreen(float tx, float ty){

		GameObject touch=Instantiate(Resources.Load("prefab/TouchScreen",typeof(GameObject))) as GameObject;

		// convertscreentodisplayxy leaves its result in convx/convy, so it must run before the
		// position is set.
		convertscreentodisplayxy(tx,ty,1f);
		touch.transform.position=new Vector3(convx,convy,touchlayer);
		touch.GetComponent<EditorTouch>().active=true;
	}

	/// <summary>
	/// Fires the power carried by the piece at (tx,ty) just before that cell is cleared. Only
	/// active, idle cells without an overlay or block are considered; inactive, busy or covered
	/// cells do nothing.
	/// </summary>
	void checktriggerspecialpieces(MVBoard board, int tx, int ty, bool addgoop){

		if (!board.Spots[tx,ty].active){
			return;
		}
		if (board.Spots[tx,ty].status!=pieceidle){
			return;
		}
		if (board.Spots[tx,ty].overactive){
			return;
		}
		if (board.Spots[tx,ty].blockactive){
			return;
		}
		// A goop cell forces goop onto the effects it starts, even if the caller passed false.
		if (board.Spots[tx,ty].removeactive && board.Spots[tx,ty].remove==removegoopID){
			addgoop=true;
		}

		// itemtype 0 is a plain piece; the three line and explode types spawn entries in Specials,
		// and the two special item types below are checked separately.
		if (board.Spots[tx,ty].itemtype!=0){
			int index;

			if (board.Spots[tx,ty].itemtype==itemtypelineLR){
				// getspecialindex returns -1 when no slot is free; that half of the effect is then
				// skipped without a retry.
				index=getspecialindex();
				if (index!=-1){
					Specials[index].active=true;
					Specials[index].status=speciallineleft;
					Specials[index].alive=specialsnakealive;
					Specials[index].movespeed=speciallinemovespeed;
					Specials[index].xloc=tx;
					Specials[index].yloc=ty;
					Specials[index].addgoop=addgoop;
					Specials[index].alpha=0.25f;
					Specials[index].scale=0.1f;
					Specials[index].xoff=speciallineoff;
					Specials[index].yoff=0f;
					Specials[index].scrxloc=board.Spots[tx,ty].scrxloc;
					Specials[index].tempxloc=board.Spots[tx,ty].scrxloc;
					Specials[index].scryloc=board.Spots[tx,ty].scryloc;
					Specials[index].tempyloc=board.Spots[tx,ty].scryloc;
					// The left head's target is one piece width to the left of its start, taken
					// from the width of the first piece texture.
					Specials[index].finalxloc=Specials[index].scrxloc-((Texture)texturepieces[0]).width;
					Specials[index].gobj=Instantiate(Resources.Load("prefab/Snakehead_Left",typeof(GameObject))) as GameObject;
					convertscreentodisplayxy(Specials[index].scrxloc,Specials[index].scryloc,1f);
					Specials[index].gobj.transform.position=new Vector3(convx,convy,specialslayer);
					// Score popup and sound are tied only to the first head, so a pair plays them
					// once, and not at all if that slot was unavailable.
					createscorepopup(board,tx,ty,usesnakescore,board.Mult,true);
					playsound(1);
				}
				index=getspecialindex();
				if (index!=-1){
					Specials[index].active=true;
					Specials[index].status=speciallineright;
					Specials[index].alive=specialsnakealive;
					Specials[index].movespeed=speciallinemovespeed;
					Specials[index].xloc=tx;
					Specials[index].yloc=ty;
					Specials[index].addgoop=addgoop;
					Specials[index].alpha=0.25f;
					Specials[index].scale=0.1f;
					Specials[index].xoff=-speciallineoff;
					Specials[index].yoff=0f;
					Specials[index].scrxloc=board.Spots[tx,ty].scrxloc;
					Specials[index].tempxloc=board.Spots[tx,ty].scrxloc;
					Specials[index].scryloc=board.Spots[tx,ty].scryloc;
					Specials[index].tempyloc=board.Spots[tx,ty].scryloc;
					Specials[index].finalxloc=Specials[index].scrxloc+((Texture)texturepieces[0]).width;
					Specials[index].gobj=Instantiate(Resources.Load("prefab/Snakehead_Right",typeof(GameObject))) as GameObject;
					convertscreentodisplayxy(Specials[index].scrxloc,Specials[index].scryloc,1f);
					Specials[index].gobj.transform.position=new Vector3(convx,convy,specialslayer);
				}
			}

			if (board.Spots[tx,ty].itemtype==itemtypelineUD){
				index=getspecialindex();
				if (index!=-1){
					Specials[index].active=true;
					Specials[index].status=speciallineup;
					Specials[index].alive=specialsnakealive;
					Specials[index].movespeed=speciallinemovespeed;
					Specials[index].xloc=tx;
					Specials[index].yloc=ty;
					Specials[index].addgoop=addgoop;
					Specials[index].alpha=0.25f;
					Specials[index].scale=0.1f;
					Specials[index].xoff=0f;
					Specials[index].yoff=speciallineoff;
					Specials[index].scrxloc=board.Spots[tx,ty].scrxloc;
					Specials[index].tempxloc=board.Spots[tx,ty].scrxloc;
					Specials[index].scryloc=board.Spots[tx,ty].scryloc;
					Specials[index].tempyloc=board.Spots[tx,ty].scryloc;
					// Vertical heads use the piece texture height: up ends one piece height above,
					// down one below.
					Specials[index].finalyloc=Specials[index].scryloc-((Texture)texturepieces[0]).height;
					Specials[index].gobj=Instantiate(Resources.Load("prefab/Snakehead_Up",typeof(GameObject))) as GameObject;
					convertscreentodisplayxy(Specials[index].scrxloc,Specials[index].scryloc,1f);
					Specials[index].gobj.transform.position=new Vector3(convx,convy,specialslayer);
					createscorepopup(board,tx,ty,usesnakescore,board.Mult,true);
					playsound(1);
				}
				index=getspecialindex();
				if (index!=-1){
					Specials[index].active=true;
					Specials[index].status=speciallinedown;
					Specials[index].alive=specialsnakealive;
					Specials[index].movespeed=speciallinemovespeed;
					Specials[index].xloc=tx;
					Specials[index].yloc=ty;
					Specials[index].addgoop=addgoop;
					Specials[index].alpha=0.25f;
					Specials[index].scale=0.1f;
					Specials[index].xoff=0f;
					Specials[index].yoff=-speciallineoff;
					Specials[index].scrxloc=board.Spots[tx,ty].scrxloc;
					Specials[index].tempxloc=board.Spots[tx,ty].scrxloc;
					Specials[index].scryloc=board.Spots[tx,ty].scryloc;
					Specials[index].tempyloc=board.Spots[tx,ty].scryloc;
					Specials[index].finalyloc=Specials[index].scryloc+((Texture)texturepieces[0]).height;
					Specials[index].gobj=Instantiate(Resources.Load("prefab/Snakehead_Down",typeof(GameObject))) as GameObject;
					convertscreentodisplayxy(Specials[index].scrxloc,Specials[index].scryloc,1f);
					Specials[index].gobj.transform.position=new Vector3(convx,convy,specialslayer);
				}
			}

			if (board.Spots[tx,ty].itemtype==itemtypeexplode){
				index=getspecialindex();
				if (index!=-1){
					Specials[index].active=true;
					Specials[index].status=specialexplode;
					Specials[index].timer=specialexplodemovespeed;
					Specials[index].xloc=tx;
					Specials[index].yloc=ty;
					Specials[index].addgoop=addgoop;
					Specials[index].scrxloc=board.Spots[tx,ty].scrxloc;
					Specials[index].scryloc=board.Spots[tx,ty].scryloc;
					// finalyloc is set here too, from the piece texture height, in the same way as
					// for the down-moving head.
					Specials[index].finalyloc=Specials[index].scryloc+((Texture)texturepieces[0]).height;
					Specials[index].gobj=Instantiate(Resources.Load("effects/3x",typeof(GameObject))) as GameObject;
					convertscreentodisplayxy(Specials[index].scrxloc,Specials[index].scryloc,1f);
					Specials[index].gobj.transform.position=new Vector3(convx,convy,bomblayer);
					createscorepopup(board,tx,ty,useskullscore,board.Mult,true);
					playsound(2);
				}
			}
		}

		// Both the item and the itemtype must match, so a cell holding only one of the two special
		// values does not trigger.
		if (board.Spots[tx,ty].item==itemspecial1 && board.Spots[tx,ty].itemtype==itemtypespecial1){
			createscorepopup(board,tx,ty,usespecial1score,board.Mult,true);
			triggeractivatespecial1(board,tx,ty);
			playsound(14);
		}
		if (board.Spots[tx,ty].item==itemspecial2 && board.Spots[tx,ty].itemtype==itemtypespecial2){
			createscorepopup(board,tx,ty,usespecial2score,board.Mult,true);
			triggeractivatespecial2(board,tx,ty);
			playsound(15);
		}
	}

	/// <summary>
	/// Destroys the eight neighbours of (tx,ty) after triggering their power pieces; the centre is
	/// skipped. Only cells with both coordinates between 1 and 9 are touched, so row and column 0
	/// and 10 are never hit. Example: a centre at (1,5) skips the three cells at x=0.
	/// </summary>
	void explodepiece(MVBoard board, int tx, int ty, bool addgoop){

		tx--;
		ty--;
		for (int i=0;i<3;i++){
			for (int j=0;j<3;j++){
				if (tx+i>0 && tx+i<10 && ty+j>0 && ty+j<10){
					if (i!=1 || j!=1){
						// Triggering before destroying lets a neighbouring power piece start its
						// own effect, so explosions can chain.
						checktriggerspecialpieces(board,tx+i,ty+j,addgoop);
						destroypiece(board,tx+i,ty+j,powerflagitems+powerflagblocks,1,addgoop);
					}
				}
			}
		}
	}

	/// <summary>
	/// Same as explodepiece over a 5x5 area without the centre and the four corners, at most 20
	/// cells, with the same 1 to 9 coordinate limit.
	/// </summary>
	void explodepiecebig(MVBoard board, int tx, int ty, bool addgoop){

		tx-=2;
		ty-=2;
		for (int i=0;i<5;i++){
			for (int j=0;j<5;j++){
				if (tx+i>0 && tx+i<10 && ty+j>0 && ty+j<10){
					if ((i==2 && j==2) || (i==0 && j==0) || (i==0 && j==4) || (i==4 && j==0) || (i==4 && j==4)){
						continue;
					}
					checktriggerspecialpieces(board,tx+i,ty+j,addgoop);
					destroypiece(board,tx+i,ty+j,powerflagitems+powerflagblocks,1,addgoop);
				}
			}
		}
	}

	/// <summary>
	/// Per-move board upkeep: counts down claw2 misc layers, updates poison spirits and spiders,
	/// tops up spiders on web boards and advances wax on wax boards.
	/// </summary>
	void handlepostmove(MVBoard board){

		int i,spiders;
		int x,y;

		for (y=0;y<11;y++){
			for (x=0;x<11;x++){
				if (board.Spots[x,y].miscactive && board.Spots[x,y].misc==spritemiscclaw2){
					board.Spots[x,y].misccount--;
					// When a claw2 counter runs out, its misc sprite is removed and a claw block
					// is placed on that cell.
					if (board.Spots[x,y].misccount<=0){
						board.Spots[x,y].miscactive=false;
						if (board.Spots[x,y].gobjMisc!=null){
							Destroy(board.Spots[x,y].gobjMisc,0f);
							board.Spots[x,y].gobjMisc=null;
						}
						setblockspot(board,x,y,blockclawID,buildtypeset,true);
					}
				}
			}
		}

		spiders=0;
		// Specials has 81 slots; empty (null) slots and inactive entries are skipped.
		for (i=0;i<81;i++){
			if (Specials[i]!=null && Specials[i].active){
				if (Specials[i].status==specialpoisonspiritfloat){
					setpoisonspiritfinaldestination(board,i);
				}
				if (Specials[i].status==specialspider){
					spiders++;
					handlespiderpostmove(board,i);
					// handlespiderpostmove can deactivate the spider, so the sprite is only
					// repositioned, rescaled and faded if the spider is still active.
					if (Specials[i].active){
						convertscreentodisplayxy(Specials[i].scrxloc+Specials[i].xoff,Specials[i].scryloc+Specials[i].yoff,1f);
						if (Specials[i].gobj==null){
							print("null gobj");
						}
						else{
							Specials[i].gobj.transform.position=new Vector3(convx,convy,specialslayer);
							Specials[i].gobj.transform.localScale=new Vector3(Specials[i].scale,Specials[i].scale,1f);
							Specials[i].gobj.GetComponent<Renderer>().material.color=new Color(1f,1f,1f,Specials[i].alpha);
						}
					}
				}
			}
		}

		// spiders counts only live spiders seen this pass, so new ones are spawned whenever fewer
		// than board.spidercount remain.
		if (board.Type==boardtypeweb && spiders<board.spidercount){
			spawnspiders(board);
		}
		if (board.Type==boardtypewax){
			// Each wax colour advances only while its hit flag is false.
			if (!hitwhitewax){
				handlewhitewax(board);
			}
			if (!hitredwax){
				handleredwax(board);
			}
		}
	}
}
