/*
 * Checks levels in the level editor and finds hint moves during play, all on an 11x11 grid of
 * board.Spots. checkboardtype counts walls, spawn points and type-specific features, then sets
 * board.CanTest and shows popups for failed rules. clearboardtype removes features that do not fit
 * a board type, and doclearboard resets a board to default settings. For hints, findmoves copies
 * the live board into the temp grids, tries swaps and power-up pairs, and stores each distinct
 * result in matchlist (64 at most). It picks one entry as helpindex, and handlehelp then grows,
 * holds and shrinks it through helpstate 1 to 3. The match helpers share matchdata, matchlist,
 * matchcount and the temp grids, so they only make sense while findmoves has those grids filled.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener {

	/// <summary>
	/// Starts the dream catcher fade-out and stops the SpiritAnimation on its three parts. The
	/// board is left as it is.
	/// </summary>
	private void changeboardtypecancel(MVBoard board) {
		dreamcatcherstate = dreamcatcherstatefadeout;
		gobjDreamCatcherPart[0].GetComponent<SpiritAnimation>().active = false;
		gobjDreamCatcherPart[1].GetComponent<SpiritAnimation>().active = false;
		gobjDreamCatcherPart[2].GetComponent<SpiritAnimation>().active = false;
	}

	/// <summary>
	/// Removes every placed feature tied to the old board type (type). When the new type (newtype)
	/// is burlap, wax or web, it also removes claw blocks, and for wax or web the orb and cage
	/// overlays, so the board fits its new type. Each test checks the layer's active flag again, so
	/// once a layer on a spot is cleared, later tests on that layer skip it.
	/// </summary>
	private void clearboardtype(MVBoard board, int type, int newtype) {
		int a, b;
		
		for (b = 0; b < 11; b++) {
			for (a = 0; a < 11; a++) {
				// Pins are pieces, so only the piece layer is cleared. Other pieces on the board
				// stay.
				if ( type == boardtypepins && board.Spots[a, b].pieceactive && board.Spots[a, b].piece == edititemPin) {
					board.Spots[a, b].pieceactive = false;
					board.Spots[a, b].gobjPiece.SetActive(false);
				}

				if ( type == boardtypegoop && board.Spots[a, b].removeactive && board.Spots[a, b].remove == removegoopID) {
					board.Spots[a, b].removeactive = false;
					board.Spots[a, b].gobjRemove.SetActive(false);
				}

				// Burlap uses three clean levels as remove items, and each level is cleared
				// separately.
				if (type == boardtypeburlap) {
					if (board.Spots[a, b].removeactive && board.Spots[a, b].remove == removeclean0ID) {
						board.Spots[a, b].removeactive = false;
						board.Spots[a, b].gobjRemove.SetActive(false);
					}
					if (board.Spots[a, b].removeactive && board.Spots[a, b].remove == removeclean1ID) {
						board.Spots[a, b].removeactive = false;
						board.Spots[a, b].gobjRemove.SetActive(false);
					}
					if (board.Spots[a, b].removeactive && board.Spots[a, b].remove == removeclean2ID) {
						board.Spots[a, b].removeactive = false;
						board.Spots[a, b].gobjRemove.SetActive(false);
					}
				}

				if (newtype == boardtypeburlap) { 
					if (board.Spots[a, b].blockactive && board.Spots[a, b].block == blockclawID) {
						board.Spots[a, b].blockactive = false;
						board.Spots[a, b].gobjBlock.SetActive(false);
					}
					if (board.Spots[a, b].blockactive && board.Spots[a, b].block == blockemptyclawID) {
						board.Spots[a, b].blockactive = false;
						board.Spots[a, b].gobjBlock.SetActive(false);
					}
				}




                if (type == boardtypewax)
                {
                    if (board.Spots[a, b].blockactive && board.Spots[a, b].block == blockIDwax_white0)
                    {
                        board.Spots[a, b].blockactive = false;
                        board.Spots[a, b].gobjBlock.SetActive(false);
                    }
                    if (board.Spots[a, b].blockactive && board.Spots[a, b].block == blockIDwax_red0)
                    {
                        board.Spots[a, b].blockactive = false;
                        board.Spots[a, b].gobjBlock.SetActive(false);
                    }
                    if (board.Spots[a, b].blockactive && board.Spots[a, b].block == blockIDwax_red1)
                    {
                        board.Spots[a, b].blockactive = false;
                        board.Spots[a, b].gobjBlock.SetActive(false);
                    }
                }

                if (newtype == boardtypewax)
                {
                    if (board.Spots[a, b].blockactive && board.Spots[a, b].block == blockclawID)
                    {
                        board.Spots[a, b].blockactive = false;
                        board.Spots[a, b].gobjBlock.SetActive(false);
                    }
                    if (board.Spots[a, b].blockactive && board.Spots[a, b].block == blockemptyclawID)
                    {
                        board.Spots[a, b].blockactive = false;
                        board.Spots[a, b].gobjBlock.SetActive(false);
                    }
                    if (board.Spots[a, b].overactive && board.Spots[a, b].over == overorbID)
                    {
                        board.Spots[a, b].overactive = false;
                        board.Spots[a, b].gobjOver.SetActive(false);
                    }
                }

                if (type == boardtypeweb) { 
					if (board.Spots[a, b].overactive && board.Spots[a, b].over == overwebID) {
						board.Spots[a, b].overactive = false;
						board.Spots[a, b].gobjOver.SetActive(false);
					}
					if (board.Spots[a, b].removeactive && board.Spots[a, b].remove == removewebID) {
						board.Spots[a, b].removeactive = false;
						board.Spots[a, b].gobjRemove.SetActive(false);
					}
					if (board.Spots[a, b].techactive == true && board.Spots[a, b].tech == techtypespider) {
						board.Spots[a, b].techactive = false;
						board.Spots[a, b].gobjTech.SetActive(false);
					}
				}
				
				if (newtype == boardtypeweb) {
					if (board.Spots[a, b].blockactive && board.Spots[a, b].block == blockclawID) {
						board.Spots[a, b].blockactive = false;
						board.Spots[a, b].gobjBlock.SetActive(false);
					}
					if (board.Spots[a, b].blockactive && board.Spots[a, b].block == blockemptyclawID) {
						board.Spots[a, b].blockactive = false;
						board.Spots[a, b].gobjBlock.SetActive(false);
					}

					if (board.Spots[a, b].overactive && board.Spots[a, b].over == overorbID) {
						board.Spots[a, b].overactive = false;
						board.Spots[a, b].gobjOver.SetActive(false);
					}
					if (board.Spots[a, b].overactive && board.Spots[a, b].over == overcage1ID) {
						board.Spots[a, b].overactive = false;
						board.Spots[a, b].gobjOver.SetActive(false);
					}
					if (board.Spots[a, b].overactive && board.Spots[a, b].over == overcage2ID) {
						board.Spots[a, b].overactive = false;
						board.Spots[a, b].gobjOver.SetActive(false);
					}
				}

				// Only spots whose dollID2 is 1 have their doll object hidden. Other doll spots
				// just lose the flag.
				if (type == boardtypedoll)
                {
					if (board.Spots[a, b].dollactive) {
                        board.Spots[a, b].dollactive = false;
                        if (board.Spots[a, b].dollID2 == 1) {
                            board.Spots[a, b].gobjDoll.SetActive(false);
						}
					}
				}


				if (type == boardtypebossdoll)
				{
					if (board.Spots[a, b].dollactive) {
						board.Spots[a, b].dollactive = false;
						if (board.Spots[a, b].dollID2 == 1) {
                            board.Spots[a, b].gobjDoll.SetActive(false);
						}
					}
				}

				// Spirit blocks are a range of block IDs, first to last inclusive. Their objects
				// are destroyed, while the other features here are only hidden.
				if (type == boardtypespirit)
                {
					if (board.Spots[a, b].blockactive && board.Spots[a, b].block >= blockspiritIDspiritfirst && board.Spots[a, b].block <= blockspiritIDspiritlast)
                    {
						board.Spots[a, b].blockactive = false;
						board.Spots[a, b].gobjBlock.SetActive(false);
						// Destroy with a delay of 0 removes the object at the end of this frame.
						// gobjBlock still points to it after this method returns.
						Destroy(board.Spots[a, b].gobjBlock, 0);
					}
				}
			}
		}
	}

	/// <summary>
	/// Checks whether a level built in the editor can be tested. It scans every non-wall spot to
	/// fill the counters, then runs the global rules in order and stops at the first failure. If
	/// those pass, it checks for features from other board types and then the rules for this
	/// board's own type. Each failure sets board.CanTest to false and calls initinfopopup.
	/// </summary>
	private void checkboardtype(MVBoard board) {
        int     b,
                c,
                i,
                j,
                k,
                l,
                m;
		// Feature counts indexed by board type constant, so n[boardtypegoop] holds the number of
		// goop spots. It has 11 entries, and the conflict loop below scans all of them.
		int[]   n = new int[11];

        board.CanTest = true;
        k = 0;
        l = 0;
        m = 0;
        i=0;
        // OpenSpots is recounted from zero here. legalpotions and blankpotions are only
        // incremented below and are not reset in this method.
        board.OpenSpots = 0;

        for (c = 0; c < 11; c++) {
            n[c] = 0;
        }

        for (b = 0; b < 11; b++) {
            for (j = 0; j < 11; j++) {
                // Wall spots add to no counter at all.
                if (board.Spots[b, j].wall != walliswall) {
                    board.OpenSpots++;

                    // A spot can hold a starting potion if it has no block and no overlay, and
                    // either has no piece or has one that is not a pin, blank, empty or poison.
                    if (!board.Spots[b, j].blockactive && !board.Spots[b, j].overactive) {
                        if (board.Spots[b, j].pieceactive) {
                            if (board.Spots[b, j].piece == edititemPin || board.Spots[b, j].piece == edititemBlank || board.Spots[b, j].piece == edititemEmpty || board.Spots[b, j].piece == edititemPoison) {
                            } else {
                                board.legalpotions++;
                            }
                        } else {
                            board.legalpotions++;
                        }
                    }

                    if (board.Spots[b, j].techactive && board.Spots[b, j].tech == techtypespider) {
                        m++;
                    }                    

                    // techtypespawnvalue maps each tech type to a spawn value, and a value of 0 or
                    // more marks a potion spawn point. k counts these spots, and the level needs
                    // at least one.
                    if (board.Spots[b, j].techactive && techtypespawnvalue[board.Spots[b, j].tech] >= 0) {
                        k++;
                    }

                    if (board.Spots[b, j].hiddenactive) {
                        l++;
                    }

                    // Dolls are counted only under the board's own doll type, so they can never
                    // cause a board-type conflict.
                    if (board.Spots[b, j].dollactive) {
                        if (board.Type == boardtypedoll) {
                            n[boardtypedoll]++;
                        }

                        if (board.Type == boardtypebossdoll) {
                            n[boardtypebossdoll]++;
                        }
                    }

                    if (board.Spots[b, j].removeactive) {
                        if (board.Spots[b, j].remove ==  removegoopID) {
                            n[boardtypegoop]++;
                        }

                        if (board.Spots[b, j].remove == removeclean0ID) {
                            n[boardtypeburlap] += 1;
                        }
                        if (board.Spots[b, j].remove == removeclean1ID) {
                            n[boardtypeburlap] += 1;
                        }
                        if (board.Spots[b, j].remove == removeclean2ID) {
                            n[boardtypeburlap] += 1;
                        }
                    }

                    if (board.Spots[b, j].blockactive && board.Spots[b, j].block >= blockspiritIDspiritfirst && board.Spots[b, j].block <= blockspiritIDspiritlast) {
                        n[boardtypespirit]++;
                        i++;
                    }


                    if (board.Spots[b, j].blockactive && board.Spots[b, j].block >= blockIDwax_white0 && board.Spots[b, j].block <= blockIDwax_red1)
                    {
                        n[boardtypewax]++;
                    }

                    if (board.Spots[b, j].removeactive && board.Spots[b, j].remove == removewebID)
                    {
                        n[boardtypeweb]++;
                    }

                    if (board.Spots[b, j].pieceactive) {
                        if (board.Spots[b, j].piece == edititemPin)
                        {
                            n[boardtypepins]++;
                        }

                        if (board.Spots[b, j].piece == edititemBlank)
                        {
                            board.blankpotions++;
                        }
                    }

                }
             }
         }

        // The global rules run in a fixed order (spawn points, then OpenSpots against
        // mingridspots, then legalpotions against minopenspots), and only the first failure gets a
        // popup.
        if (k == 0) {
            board.CanTest = false;
            initinfopopup("Potion Spawn Points", "You have not added any places for Potions to be created on the level.", gamestatedestinationnone);
        } else if (board.OpenSpots < mingridspots) {
            board.CanTest = false;
            initinfopopup("Level Size", "The level shape or size is too small and will make playing the level difficult.", gamestatedestinationnone);
        } else if (board.legalpotions < minopenspots) {
            board.CanTest = false;
            initinfopopup("Start Locations", "The level shape or size is too small to place starting potions or there are not enough places to start potions.", gamestatedestinationnone);
        } else {
            boardconflict = false;

            // The loop breaks at the first type that has features but is not board.Type. Example:
            // on a wax board with one goop spot, n[boardtypegoop] is 1, the loop stops there, c
            // stays below 11 and a conflict is reported.
            for (c = 0; c < 11; c++) {
                if (n[c] != 0 && c != board.Type) {
                    break;
                }
            }

            // c reaches 11 only when the loop found no features of other types.
            if (c != 11) {
                board.CanTest = false;
                boardconflict = true;
                initinfopopup("Board Type", "Conflict", gamestatedestinationnone);
            } else {
                if (board.Type == boardtypedoll) {
                    if (!aredollscovered(board)) {
                        board.CanTest = false;
                        initinfopopup("Dolls", "One or more of your Dolls is not fully covered.", gamestatedestinationnone);
                    } else if (n[boardtypedoll] < 1) {
                        board.CanTest = false;
                        initinfopopup("Dolls", "You must place 1 or more starting points for hidden Dolls on the level.", gamestatedestinationnone);
                    }
                }

                if (board.Type == boardtypebossdoll) {
                    if (!aredollscovered(board)) {
						board.CanTest = false;
                        initinfopopup("Dolls", "One or more of your Dolls is not fully covered.", gamestatedestinationnone);
					} else if (n[boardtypebossdoll] < 1) {
						board.CanTest = false;
						initinfopopup("Dolls", "You must place 1 or more starting points for hidden Dolls on the level.", gamestatedestinationnone);
					}
				}

                if (board.Type == boardtypegoop) {
					if (n[boardtypegoop] < 1) {
						board.CanTest = false;
						initinfopopup("Mojo", "You must place 1 or more starting points for Mojo on the level.", gamestatedestinationnone);
                    } else if (n[boardtypegoop] > ((board.OpenSpots / 2))) {
						board.CanTest = false;
						initinfopopup("Mojo", "You have too much Mojo on the level.", gamestatedestinationnone);
                    }
				}

                if (board.Type == boardtypeburlap)
                {
                    if (n[boardtypeburlap] < 1)
                    {
                        board.CanTest = false;
                        initinfopopup("Burlap", "You must place 1 or more pieces of Burlap on the level.", gamestatedestinationnone);
                    } 
                }


                if (board.Type == boardtypewax)
                {
                    if (n[boardtypewax] < 1)
                    {
                        board.CanTest = false;
                        initinfopopup("Wax", "You must place 1 or more starting points for Wax on the level.", gamestatedestinationnone);
                    }
                }

                if (board.Type == boardtypespirit) {
					if (n[boardtypespirit] < 1) {
						board.CanTest = false;
						initinfopopup("Spirits", "You must place 1 or more Spirits on the level.", gamestatedestinationnone);
                    }
				}

                if (board.Type == boardtypeweb) {
					if (n[boardtypeweb] < 1) {
						board.CanTest = false;
						initinfopopup("Webs", "You must place 1 or more Spider Webs on the level.", gamestatedestinationnone);
					} else if (m < 1) {
						board.CanTest = false;
						initinfopopup("Webs", "You must place 1 or more starting points for Spiders on the level.", gamestatedestinationnone);
					}
				}

				if (board.Type == boardtypepins) {
					if (n[boardtypepins] < 1) {
						board.CanTest = false;
						initinfopopup("Pins", "You must place 1 or more Pins on the level.", gamestatedestinationnone);
                    }

                    // This check is not an else branch, so a pin board with no pins that also
                    // fails arepinsvalid shows two popups.
                    if (!arepinsvalid(board))
                    {
                        board.CanTest = false;
                        initinfopopup("Pins", "Pins only fall straight down.\n\nOne or more of your Pins is blocked by an open space or is open to the bottom of the level.", gamestatedestinationnone);
                    }
				}
			}   
        }
    }


	/// <summary>
	/// Resets the board to editor defaults (a potions board with 25 moves, 6 colours and one
	/// bottle) and clears every spot's layers, flags and marker objects.
	/// </summary>
	private void doclearboard(MVBoard board) {
		int a,
			b;

		board.AdminFlag = 0;
		board.Touched = false;
		board.Completed = false;
		board.Solved = false;
		board.SolveActive = false;

        board.TutorialActive = false;

        board.Type = boardtypepotions;
		board.Moves = 25;

		board.PotionColors = 6;

		board.Dolls = 0;
		board.DollsMax = 0;

        board.BottleCount = 1;
        board.Bottles[0] = 25;

        board.BottlesColor[0] = 8;

        board.Difficulty = 3;
        board.Rating1 = 0;
        board.Rating2 = 0;
        board.Rating3 = 0;
        board.Name = "Level Name...";
        board.Description = "Level description...";
        board.LevelID = 0;
        // The timestamp comes from the current time, and the creator name from gamedata.UserName.
        board.TimeStamp = CurrentTimeMillis();
		board.CreatorName = gamedata.UserName;
		board.CreatorID = 0;
		board.RemixFromName = string.Empty;
		board.RemixFromLID = 0;

		for (b = 0; b < 11; b++) {
			for (a = 0; a < 11; a++) {
				board.Spots[a, b].active = false;
				board.Spots[a, b].miscstatus = miscnone;

				board.Spots[a, b].gobjT.SetActive(false);
                board.Spots[a, b].gobjP.SetActive(false);

                // Mark objects are destroyed and nulled, not hidden, so each new mark needs a new
                // object.
                if (board.Spots[a, b].gobjMark != null) {
                    Destroy(board.Spots[a, b].gobjMark, 0); 
                    board.Spots[a, b].gobjMark = null;  
                } 

                // Each spot has up to four gobjC objects, and any slot may be null.
                for (int c = 0; c < 4; c++) {
                    if (board.Spots[a, b].gobjC[c] != null) {
                        board.Spots[a, b].gobjC[c].SetActive(false);
                    }
                }

                if (board.Spots[a, b].pieceactive) {
					board.Spots[a, b].pieceactive = false;
					board.Spots[a, b].gobjPiece.SetActive(false);
				}

				if (board.Spots[a, b].blockactive) {
					board.Spots[a, b].blockactive = false;
					board.Spots[a, b].gobjBlock.SetActive(false);
					// Spirit block objects are destroyed and nulled, and other block objects are
					// only hidden. This matches clearboardtype, which also destroys spirit blocks.
					if (board.Spots[a, b].block >= blockspiritIDspiritfirst && board.Spots[a, b].block <= blockspiritIDspiritlast) {
                        Destroy(board.Spots[a, b].gobjBlock, 0);
                        board.Spots[a, b].gobjBlock = null;                        
                    }
				}

				if (board.Spots[a, b].removeactive) {
					board.Spots[a, b].removeactive = false;
					board.Spots[a, b].gobjRemove.SetActive(false);
				}

				if (board.Spots[a, b].techactive) {
					board.Spots[a, b].techactive = false;
					board.Spots[a, b].gobjTech.SetActive(false);
				}

				// Overlay objects are always destroyed and nulled here, so code that places an
				// overlay again must create a new object.
				if (board.Spots[a, b].overactive) {
					board.Spots[a, b].overactive = false;
					Destroy(board.Spots[a, b].gobjOver, 0);
					board.Spots[a, b].gobjOver = null;
				}

				if (board.Spots[a, b].hiddenactive) {
					board.Spots[a, b].hiddenactive = false;
					board.Spots[a, b].gobjHidden.SetActive(false);
				}

				if (board.Spots[a, b].dollactive) {
					board.Spots[a, b].dollactive = false;
                    if (board.Spots[a, b].dollID2 == 1) {
                        board.Spots[a, b].gobjDoll.SetActive(false);
                    }
                }

                // All layer flags are cleared again whether or not they were set above. miscactive
                // is cleared here only, and its object is not changed.
                board.Spots[a, b].pieceactive = false;
                board.Spots[a, b].blockactive = false;
                board.Spots[a, b].removeactive = false;
                board.Spots[a, b].techactive = false;
                board.Spots[a, b].overactive = false;
                board.Spots[a, b].hiddenactive = false;
                board.Spots[a, b].dollactive = false;
				board.Spots[a, b].miscactive = false;
			}
		}
	}


	/// <summary>
	/// Rebuilds the editor grid for a clean board, then opens board type selection. The options
	/// menu is turned off while the build grid, blank cells and edge grid are created, and turned
	/// back on afterwards.
	/// </summary>
	private void initcleanboard(MVBoard board) {
		fixhidden(board);

		deactivateoptionsmenu();
		initbuildgrid(board);
        createbuildgridblank(board);
        createedgegrid(board);
        activateoptionsmenu(board);

		initselectboardtype(board);
	}


	/// <summary>
	/// Builds the hint list on a timer. It returns until helptimer has counted down to zero or
	/// below. Then it clears matchlist and adds special items that can match, pairs of touching
	/// power-ups, and every neighbour swap that makes a run of 3 or more. If any were found it
	/// picks one to animate. If none were found, helptimer stays at zero or below, so the next call
	/// searches again.
	/// </summary>
	private void findmoves(MVBoard board) {
		int a, b, c;

		helptimer -= Time.deltaTime;
		if (helptimer > 0) {
			return;
		}

		// Entries from the last search are only marked inactive and are reused later through
		// copyto in addmatchtolisthelp.
		for (a = 0; a < 64; a++) {
			if (matchlist[a] != null) {
				matchlist[a].active = false;
			}
		}
		matchcount = 0;


		for (b = 0; b < 11; b++) {
			for (c = 0; c < 11; c++) {
				// Only idle, unblocked, unoverlaid special items are checked, through
				// isthereaspecialmatch. Each one found becomes a one-cell hint.
				if (board.Spots[b, c].active && !board.Spots[b, c].blockactive && !board.Spots[b, c].overactive && board.Spots[b, c].status == pieceidle) {
					if (board.Spots[b, c].item == itemspecial1 && isthereaspecialmatch(board, b, c)) {
						addmatchtolisthelp2PU(b, c);
					}
					if (board.Spots[b, c].item == itemspecial2 && isthereaspecialmatch(board, b, c)) {
						addmatchtolisthelp2PU(b, c);
					}
				}
			}
		}


		// Fills the temp grids from the board. Blocked or inactive spots, and overlays whose
		// overcanmatch entry is 0, become inactive. Other overlaid spots stay active with
		// tempgridover set, so they can sit in a run but are never swapped.
		for (b = 0; b < 11; b++) {
			for (c = 0; c < 11; c++) {
				if (board.Spots[b, c].active && !board.Spots[b, c].blockactive) {
					if (board.Spots[b, c].overactive && overcanmatch[board.Spots[b, c].over] == 0) {
						tempgridactive[b, c] = false;
						tempgridover[b, c] = false;
					} else {
						tempgridactive[b, c] = true;
						tempgridover[b, c] = board.Spots[b, c].overactive;
						tempgriditem[b, c] = board.Spots[b, c].item;
						tempgridPU[b, c] = board.Spots[b, c].itemtype;
					}     
				}
				else {
					tempgridactive[b, c] = false;
					tempgridover[b, c] = false;
				}
			}
		}			

		// Starts at 1 and stops before 10 so that each neighbour index (b-1, b+1, c-1, c+1) stays
		// inside 0..10. Cells on the outer ring can be swap targets but never swap sources.
		for(b = 1; b < 10; b++) {
			for(c = 1; c < 10; c++) {
				// Source cell rule for power-ups: an active, non-overlaid cell with a colour item
				// below 8 whose itemtype is not basic, empty or poison. isPUtouchingPUhelp tests
				// the neighbour by the same rule.
				if ( tempgridactive[b,c] && tempgriditem[b,c] < 8 && tempgridPU[b,c] != itemtypebasic && tempgridPU[b,c] != itemtypeempty && tempgridPU[b,c] != itemtypepoison && !tempgridover[b,c] ) {
					if ( isPUtouchingPUhelp(b,c,b-1,c) ){ 	addmatchtolisthelpPU(b,c,b-1,c); }
					if ( isPUtouchingPUhelp(b,c,b+1,c) ){ 	addmatchtolisthelpPU(b,c,b+1,c); }
					if ( isPUtouchingPUhelp(b,c,b,c-1) ){ 	addmatchtolisthelpPU(b,c,b,c-1); }
					if ( isPUtouchingPUhelp(b,c,b,c+1) ){ 	addmatchtolisthelpPU(b,c,b,c+1); }
				}
			}
		}

		for(b = 1; b < 10; b++) {
			for(c = 1; c < 10; c++) { 
				bool    d = false;

                // Cells that can swap are active, non-overlaid cells holding a colour item below
                // 8, or holding itemempty or itempoison. All other items of 8 or above cannot
                // swap.
                if (tempgridactive[b,c] && !tempgridover[b,c] && tempgriditem[b,c] < 8) {
                    d = true;
                }
				if (tempgridactive[b,c] && !tempgridover[b,c] && tempgriditem[b,c] >= 8) {
                    if (tempgriditem[b,c] == itemempty || tempgriditem[b,c] == itempoison) {
                        d = true;
                    }
                }

                // Each pair is tried from both sides, for example (2,3) with (3,3) and later (3,3)
                // with (2,3). addmatchtolisthelp drops the second result because it has the same
                // cells.
                if (d) {
					checktempmatchhelp(b, c, b-1, c);
					checktempmatchhelp(b, c, b+1, c);
					checktempmatchhelp(b, c, b, c-1);
					checktempmatchhelp(b, c, b, c+1);
				}
			}
		}
			 

		if (matchcount > 0) {
			// Random.Range with int arguments excludes the maximum, so helpindex always falls in
			// 0..matchcount-1.
			helpindex = UnityEngine.Random.Range(0, matchcount);
			helpstate = 1;
			helpscale = 0;
			helptimer = helptimerstate1;

            // During a tutorial the random pick is replaced by the move that starts at the
            // tutorial cell.
            if (board.TutorialActive) {
                helpindex = gettutorialmoveindex(board);
            }
		}
	}


    /// <summary>
    /// Returns the index of the longest match whose source cell (sxc, syc) is the tutorial cell.
    /// With a tie, the earliest index is kept because the comparison is strict. If no match starts
    /// there, it returns 0.
    /// </summary>
    int gettutorialmoveindex(MVBoard board) {
        int     a, 
                b, 
                c = 0, 
                d = 0;

        for (b = 0; b < matchcount; b++) {
            for (a = 0; a < matchlist[b].length; a++) {
                if (matchlist[b].sxc == board.TutorialX && matchlist[b].syc == board.TutorialY && matchlist[b].length > d) {
                    d = matchlist[b].length;
                    c = b;
                }

            }
        }

        return c;
    }


    /// <summary>
    /// Tries swapping the source cell with one neighbour. It rejects targets that are inactive,
    /// overlaid, or hold an item of 8 or above other than empty or poison, and any swap involving a
    /// pin. It swaps the two temp items, scans the whole board for runs, then swaps them back so
    /// the grid is unchanged for the next test.
    /// </summary>
    private void checktempmatchhelp(int tx1, int ty1, int tx2, int ty2) {
		if ( !tempgridactive[tx2, ty2] ) { 
			return; 
		}

		if (tempgridover[tx2, ty2]) { 
			return; 
		}		

		if (tempgriditem[tx2, ty2] >= 8 && tempgriditem[tx2, ty2] != itemempty && tempgriditem[tx2, ty2] != itempoison) { 
			return; 
		}

		if (tempgriditem[tx1, ty1] == itempin || tempgriditem[tx2, ty2] == itempin) {
			return;
		}
		
		// sxc/syc and oxc/oyc are set before the scan because tempfindamatchhelp only rewrites the
		// cells, item and length of matchdata. Every run found during this swap carries these
		// coordinates.
		matchdata.sxc = tx1;
		matchdata.syc = ty1;
		matchdata.oxc = tx2;
		matchdata.oyc = ty2;

		int a = tempgriditem[tx1, ty1];
		tempgriditem[tx1, ty1] = tempgriditem[tx2, ty2];
		tempgriditem[tx2, ty2] = a;

		tempfindamatchhelp();

		a = tempgriditem[tx1, ty1];
		tempgriditem[tx1, ty1] = tempgriditem[tx2, ty2];
		tempgriditem[tx2, ty2] = a;
	}


	/// <summary>
	/// Scans every active colour cell (item below 8) across the row and down the column. Any run of
	/// 3 or more goes to addmatchtolisthelp. A run is found once from each of its cells, and the
	/// duplicate filter keeps one copy.
	/// </summary>
	private void tempfindamatchhelp() {
		int a, b;

		for(b = 0; b < 11; b++) {
			for(a = 0; a < 11; a++) {
                if (tempgridactive[a, b] && tempgriditem[a, b] < 8) {
                    tempfindhorizontalmatchhelp(a, b);
                    if (matchdata.length >= 3) {
                        addmatchtolisthelp(matchdata);
                    }

                    tempfindverticalmatchhelp(a, b);
                    if (matchdata.length >= 3) {
                        addmatchtolisthelp(matchdata);
                    }
                }
			}	
		}
	}


	/// <summary>
	/// Builds the row run through (tx, ty) in matchdata. It records the start cell first, then
	/// walks left and then right until the edge, an inactive cell or a different item. Example: the
	/// same item at x=3,4,5 and a start of x=4 gives xc = {4,3,5} and length 3.
	/// </summary>
	private void tempfindhorizontalmatchhelp(int tx, int ty) {
		matchdata.item = tempgriditem[tx, ty];
		matchdata.length = 0;

		matchdata.xc[matchdata.length] = tx;
		matchdata.yc[matchdata.length] = ty;
		matchdata.length++;

		int a = tx;
		while (true) {
			a--;
			if (a < 0) {
				break;
			}
			if ( !tempgridactive[a,ty] ) {
				break;
			}

			if (tempgriditem[a, ty] != matchdata.item) {
				break;
			}
			matchdata.xc[matchdata.length] = a;
			matchdata.yc[matchdata.length] = ty;
			matchdata.length++;
		}

		a = tx;
		while (true) {
			a++;
			if (a >= 11) {
				break;
			}
			if ( !tempgridactive[a,ty] ) {
				break;
			}

			if (tempgriditem[a, ty] != matchdata.item) {
				break;
			}
			matchdata.xc[matchdata.length] = a;
			matchdata.yc[matchdata.length] = ty;
			matchdata.length++;
		}
	}


	/// <summary>
	/// Same as the row scan but along the column: it walks up (y-1) and then down (y+1) within
	/// 0..10.
	/// </summary>
	private void tempfindverticalmatchhelp(int tx, int ty) {
		matchdata.item = tempgriditem[tx, ty];
		matchdata.length = 0;

		matchdata.xc[matchdata.length] = tx;
		matchdata.yc[matchdata.length] = ty;
		matchdata.length++;

		int a = ty;
		while (true) {
			a--;
			if (a < 0) {
				break;
			}
			if ( !tempgridactive[tx,a] ) {
				break;
			}
			if (tempgriditem[tx, a] != matchdata.item) {
				break;
			}
			matchdata.xc[matchdata.length] = tx;
			matchdata.yc[matchdata.length] = a;
			matchdata.length++;
		}

		a = ty;
		while (true) {
			a++;
			if (a >= 11) {
				break;
			}
			if ( !tempgridactive[tx,a] ) {
				break;
			}

			if (tempgriditem[tx, a] != matchdata.item) {
				break;
			}
			matchdata.xc[matchdata.length] = tx;
			matchdata.yc[matchdata.length] = a;
			matchdata.length++;
		}
	}


	/// <summary>
	/// Records two touching power-ups as a two-cell hint with source (tx1, ty1) and other (tx2,
	/// ty2). Its length is 2, so the reorientation in addmatchtolisthelp never applies to it.
	/// </summary>
	private void addmatchtolisthelpPU(int tx1, int ty1, int tx2, int ty2) {
		matchdata.item = tempgriditem[tx1, ty1];
		matchdata.length = 0;

		matchdata.xc[matchdata.length] = tx1;
		matchdata.yc[matchdata.length] = ty1;
		matchdata.length++;

		matchdata.xc[matchdata.length] = tx2;
		matchdata.yc[matchdata.length] = ty2;
		matchdata.length++;

		matchdata.sxc = tx1;
		matchdata.syc = ty1;
		matchdata.oxc = tx2;
		matchdata.oyc = ty2;

		addmatchtolisthelp(matchdata);
	}


	/// <summary>
	/// Records a single special item as a one-cell hint in which source and other are the same
	/// cell.
	/// </summary>
	private void addmatchtolisthelp2PU(int tx1, int ty1) {
		matchdata.item = tempgriditem[tx1, ty1];
		matchdata.length = 0;

		matchdata.xc[matchdata.length] = tx1;
		matchdata.yc[matchdata.length] = ty1;
		matchdata.length++;

		matchdata.sxc = tx1;
		matchdata.syc = ty1;
		matchdata.oxc = tx1;
		matchdata.oyc = ty1;

		addmatchtolisthelp(matchdata);
	}


	/// <summary>
	/// Appends match to matchlist unless the list already holds 64 entries or has an entry with the
	/// same length and the same cells. Order does not matter, so {4,3,5} equals {3,4,5}. When the
	/// list is full, new matches are dropped without notice.
	/// </summary>
	private void addmatchtolisthelp(MVMatch match) {
		bool    b;

        if (matchcount >= 64) {
            return;
        }

        int a, c, d, e;
        b = true;

        // The duplicate test reads matchdata, and every caller in this file passes matchdata as
        // match.
        for (a = 0; a < matchcount; a++) {
            if (matchlist[a].length == matchdata.length) {
                e = 0;

                // Count all matching Potions
                for (c = 0; c < matchdata.length; c++) {
                    for (d = 0; d < matchlist[a].length; d++) {
                        if (matchdata.xc[c] == matchlist[a].xc[d] && matchdata.yc[c] == matchlist[a].yc[d]) {
                            e++;
                        }
                    }
                }

                // If the count is the same as the size this is a duplicate match.
                if (e == matchdata.length) {
                    b = false;
                }
            }
        }


        // Don't save duplicates
        if (!b) {
			return;
		}

		if (matchlist[matchcount] == null) {
            matchlist[matchcount] = new MVMatch();
        }

		match.copyto(matchlist[matchcount]);

		// This runs while checktempmatchhelp still has the swap applied. If the swapped-in item at
		// (sxc, syc) equals the run's item, then the piece completing the run came from (oxc,
		// oyc), so the two ends are exchanged. Afterwards, (sxc, syc) is always the cell whose
		// piece must move, and (oxc, oyc) is the run cell it moves into.
		if (matchlist[matchcount].length > 2 && tempgriditem[matchlist[matchcount].sxc, matchlist[matchcount].syc] == matchlist[matchcount].item) {
			int f = matchlist[matchcount].sxc;
			int g = matchlist[matchcount].syc;
			matchlist[matchcount].sxc = matchlist[matchcount].oxc;
			matchlist[matchcount].syc = matchlist[matchcount].oyc;
			matchlist[matchcount].oxc = f;
			matchlist[matchcount].oyc = g;
		}

		matchlist[matchcount].active = true;

		matchcount++;		
	}


	/// <summary>
	/// Animates the hint at helpindex. In state 1 it grows the run's pieces and the piece to move
	/// over helptimerstate1 seconds. State 2 holds for helptimerstate2, and state 3 shrinks them
	/// over helptimerstate3 before resethelptimer. The states are separate ifs, so one call can
	/// finish a state and start the next.
	/// </summary>
	private void handlehelp(MVBoard board) {
		int    a;

		if (helpstate == 1) {
			helptimer -= Time.deltaTime;
			// The growth rate spreads helpscaleamount over the phase. Example: if helpscaleamount
			// is 0.2 and helptimerstate1 is 0.5, helpscale rises by 0.4 per second and reaches
			// about 0.2, a scale of 1.2, when the timer runs out.
			helpscale += (helpscaleamount / helptimerstate1) * Time.deltaTime;
			for (a = 0; a < matchlist[helpindex].length; a++) {
				// The run cell the moving piece goes into is skipped, and the moving piece at
				// (sxc, syc) is scaled separately below. The hint shows the piece to move plus the
				// pieces it will join.
				if (matchlist[helpindex].xc[a] != matchlist[helpindex].oxc || matchlist[helpindex].yc[a] != matchlist[helpindex].oyc) {
                    board.Spots[matchlist[helpindex].xc[a], matchlist[helpindex].yc[a]].gobjP.transform.localScale = new Vector3(1 + helpscale, 1 + helpscale, 1);

                    // convertscreentodisplayxy writes its result to convx and convy, so it must
                    // run before those fields are read on the next line.
                    convertscreentodisplayxy(board.Spots[matchlist[helpindex].xc[a], matchlist[helpindex].yc[a]].scrxloc, board.Spots[matchlist[helpindex].xc[a], matchlist[helpindex].yc[a]].scryloc, 1);
					board.Spots[matchlist[helpindex].xc[a], matchlist[helpindex].yc[a]].gobjP.transform.position = new Vector3(convx, convy, zoomlayer);
				}
			}

            board.Spots[matchlist[helpindex].sxc, matchlist[helpindex].syc].gobjP.transform.localScale = new Vector3(1 + helpscale, 1 + helpscale, 1);

            convertscreentodisplayxy(board.Spots[matchlist[helpindex].sxc, matchlist[helpindex].syc].scrxloc, board.Spots[matchlist[helpindex].sxc, matchlist[helpindex].syc].scryloc, 1);
			board.Spots[matchlist[helpindex].sxc, matchlist[helpindex].syc].gobjP.transform.position = new Vector3(convx, convy, zoomlayer);

			if (helptimer < 0) {
				helptimer = helptimerstate2;
				helpstate++;
			}
		}


		if (helpstate == 2) {
			helptimer -= Time.deltaTime;
			if (helptimer < 0) {
				helptimer = helptimerstate3;
				helpstate++;
			}
		}


		if (helpstate == 3) {
			helptimer -= Time.deltaTime;
			// The shrink rate uses the state 3 duration, so helpscale falls back by about
			// helpscaleamount by the end of this phase.
			helpscale -= (helpscaleamount / helptimerstate3) * Time.deltaTime;
			for (a = 0; a < matchlist[helpindex].length; a++) {
                if (matchlist[helpindex].xc[a] != matchlist[helpindex].oxc || matchlist[helpindex].yc[a] != matchlist[helpindex].oyc) {
                    board.Spots[matchlist[helpindex].xc[a], matchlist[helpindex].yc[a]].gobjP.transform.localScale = new Vector3(1 + helpscale, 1 + helpscale, 1);
                }
			}

			board.Spots[matchlist[helpindex].sxc, matchlist[helpindex].syc].gobjP.transform.localScale = new Vector3(1 + helpscale, 1 + helpscale, 1);

			if (helptimer < 0) {
				resethelptimer();
			}
		}
	}


	/// <summary>
	/// Returns true when the neighbour is an active, non-overlaid colour cell (item below 8) whose
	/// itemtype is a power-up, that is not basic, empty or poison.
	/// </summary>
	private bool isPUtouchingPUhelp(int tx, int ty, int tx2, int ty2) {
		if ( tempgridactive[tx2,ty2] && tempgriditem[tx2,ty2] < 8 && tempgridPU[tx2,ty2] != itemtypebasic && tempgridPU[tx2,ty2] != itemtypeempty && tempgridPU[tx2,ty2] != itemtypepoison && !tempgridover[tx2,ty2] ) {
			return true;
		}
		return false;
	}


	/// <summary>
	/// Returns the hint system to idle. findmoves does not search again until helptimerset seconds
	/// have been counted off helptimer.
	/// </summary>
	private void resethelptimer() {
		helpstate = 0;
		helptimer = helptimerset;
	}

}
