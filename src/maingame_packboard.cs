public partial class maingame : UnityEngine.MonoBehaviour, UnityEngine.Purchasing.IStoreListener {
	/// <summary>
	/// Sets up the editor's item strip for tech items. When init is true it first resets the
	/// selection state: type, item count, visible slot count, current item, scroll top and drag
	/// offset. It always redraws the visible slots from editoritemtop, moves the selection box and
	/// shows the scroll arrows, so it can be called again after scrolling with init false.
	/// </summary>
	private void initeditortech(bool init) {
		int a;
		if (init) {
			editoritemtype = editoritemtypetech;
			editoritemsactive = techactive;
			editoritemsdisplay = techdisplay;
			// gridpiecenone marks "nothing chosen yet", so the first index the loop visits (index
			// 0 when techactive is above zero) becomes current. If techactive is zero, current
			// stays gridpiecenone.
			editoritemcurrent = gridpiecenone;
			editoritemtop = 0;
			editoritemdragy = 0;
			a = 0;
			// Every item up to techactive is enabled except the spider, which only web boards
			// may use.
			for (; a < techactive; a++) {
				editoritemactive[a] = true;
				if (EditBoard.Type != boardtypeweb && a == techtypespider) {
					editoritemactive[a] = false;
				}

				if (editoritemcurrent == gridpiecenone) {
					editoritemcurrent = a;
				}
			}
		}

		a = 0;
		// All six icon slots are hidden first, so slots past editoritemsdisplay stay hidden.
		// gobjEditorSelectorIcon is indexed up to 5 here and up to editoritemsdisplay - 1 below,
		// so it needs at least that many entries.
		for (; a < 6; a++) {
			{
				gobjEditorSelectorIcon[a].SetActive(false);
			}
		}

		// The box is shown again only if the current item falls inside the visible window;
		// otherwise it stays hidden.
		gobjEditorSelectorBox.SetActive(false);
		a = 0;
		for (; a < editoritemsdisplay; a++) {
			{
				// b maps a visible slot to an item index. For example, top 2 with 4 slots shows
				// items 2 to 5. editoritemtop + editoritemsdisplay must stay within
				// spriteeditortech and editoritemactive.
				int b = editoritemtop + a;
				gobjEditorSelectorIcon[a].GetComponent<UnityEngine.SpriteRenderer>().sprite = spriteeditortech[b];
				gobjEditorSelectorIcon[a].SetActive(true);
				if (b == editoritemcurrent) {
					// The box is centred on the icon's renderer bounds, with its z set from
					// editorbannerlayer.
					gobjEditorSelectorBox.transform.position = new UnityEngine.Vector3(gobjEditorSelectorIcon[a].GetComponent<UnityEngine.Renderer>().bounds.center.x, gobjEditorSelectorIcon[a].GetComponent<UnityEngine.Renderer>().bounds.center.y, editorbannerlayer - 3);
					gobjEditorSelectorBox.SetActive(true);
				}

				// Disabled items stay visible but are drawn at a quarter alpha rather than hidden.
				if (editoritemactive[b]) {
					gobjEditorSelectorIcon[a].GetComponent<UnityEngine.Renderer>().material.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
				} else {
					gobjEditorSelectorIcon[a].GetComponent<UnityEngine.Renderer>().material.color = new UnityEngine.Color(1f, 1f, 1f, 0.25f);
				}

			}
		}

		gobjEditorSelectorArrowUp.SetActive(false);
		gobjEditorSelectorArrowDown.SetActive(false);
		// Arrows appear only when there are more items than slots. With 8 items and 6 slots, top 0
		// shows only the down arrow. Top 2 shows only the up arrow, since 2 < 8 - 6 is false.
		if (editoritemsactive > editoritemsdisplay) {
			if (editoritemtop != 0) {
				gobjEditorSelectorArrowUp.SetActive(true);
			}

			if (editoritemtop < editoritemsactive - editoritemsdisplay) {
				gobjEditorSelectorArrowDown.SetActive(true);
			}

		}
	}

	/// <summary>
	/// Does the same job as initeditortech for the doll list. The difference is which entries are
	/// enabled: that depends on the board type being edited.
	/// </summary>
	private void initeditordolls(bool init) {
		int a;
		if (init) {
			editoritemtype = editoritemtypedoll;
			// The doll count is reset to the non-admin count each time the list is initialised.
			dollsactive = dollsactivenonadmin;
			editoritemsactive = dollsactive;
			editoritemsdisplay = dollsdisplay;
			editoritemcurrent = gridpiecenone;
			editoritemtop = 0;
			editoritemdragy = 0;
			a = 0;
			// All flags are cleared first, so only the branch below enables anything. On a board
			// of any other type, no doll is enabled and current stays gridpiecenone.
			for (; a < dollsactive; a++) {
				{
					editoritemactive[a] = false;
				}
			}

			a = 0;
			// Doll boards get indices 0 to 5 and boss doll boards get index 6 upward. In each case
			// the first enabled index becomes current: 0 or 6 respectively, provided dollsactive
			// reaches it.
			for (; a < dollsactive; a++) {
				if (EditBoard.Type == boardtypedoll && a < 6) {
					editoritemactive[a] = true;
					if (editoritemcurrent == gridpiecenone) {
						editoritemcurrent = a;
					}
				} else if (EditBoard.Type == boardtypebossdoll && a >= 6) {
					editoritemactive[a] = true;
					if (editoritemcurrent == gridpiecenone) {
						editoritemcurrent = a;
					}
				}
			}
		}

		a = 0;
		for (; a < 6; a++) {
			{
				gobjEditorSelectorIcon[a].SetActive(false);
			}
		}

		gobjEditorSelectorBox.SetActive(false);
		a = 0;
		for (; a < editoritemsdisplay; a++) {
			{
				// Same window mapping as the tech strip, but the icons come from spritedolls,
				// which must cover editoritemtop + editoritemsdisplay entries.
				int b = editoritemtop + a;
				gobjEditorSelectorIcon[a].GetComponent<UnityEngine.SpriteRenderer>().sprite = spritedolls[b];
				gobjEditorSelectorIcon[a].SetActive(true);
				if (b == editoritemcurrent) {
					gobjEditorSelectorBox.transform.position = new UnityEngine.Vector3(gobjEditorSelectorIcon[a].GetComponent<UnityEngine.Renderer>().bounds.center.x, gobjEditorSelectorIcon[a].GetComponent<UnityEngine.Renderer>().bounds.center.y, editorbannerlayer - 3);
					gobjEditorSelectorBox.SetActive(true);
				}

				if (editoritemactive[b]) {
					gobjEditorSelectorIcon[a].GetComponent<UnityEngine.Renderer>().material.color = new UnityEngine.Color(1f, 1f, 1f, 1f);
				} else {
					gobjEditorSelectorIcon[a].GetComponent<UnityEngine.Renderer>().material.color = new UnityEngine.Color(1f, 1f, 1f, 0.25f);
				}

			}
		}

		gobjEditorSelectorArrowUp.SetActive(false);
		gobjEditorSelectorArrowDown.SetActive(false);
		if (editoritemsactive > editoritemsdisplay) {
			if (editoritemtop != 0) {
				gobjEditorSelectorArrowUp.SetActive(true);
			}

			if (editoritemtop < editoritemsactive - editoritemsdisplay) {
				gobjEditorSelectorArrowDown.SetActive(true);
			}

		}
	}

	/// <summary>
	/// Serialises a board into JSON text stored in board.BoardPacked. Header fields go into one
	/// object. The 9×9 interior spots go into an array under "Board", which unpackboard reads back.
	/// </summary>
	private void packboard(MVBoard board, bool updatespots) {
		int a;
		int b;
		int c;
		JSONArray jArraySpot = new JSONArray();
		JSONObject jObjSpot;
		JSONObject jObjBoard = new JSONObject();
		jArraySpot = new JSONArray();
		if (board.TutorialActive) {
			// Flags are written as the strings "true"/"false", not JSON booleans; unpackboard
			// compares them with Equals("true"). The tutorial coordinates are written only when
			// the tutorial is active.
			jObjBoard.put("TutorialActive", "true");
			jObjBoard.put("TutorialX", board.TutorialX);
			jObjBoard.put("TutorialY", board.TutorialY);
		} else {
			jObjBoard.put("TutorialActive", "false");
		}

		if (board.SolveActive) {
			jObjBoard.put("SolveActive", "true");
		} else {
			jObjBoard.put("SolveActive", "false");
		}

		if (board.Touched) {
			jObjBoard.put("Touched", "true");
		} else {
			jObjBoard.put("Touched", "false");
		}

		if (board.Completed) {
			jObjBoard.put("Completed", "true");
		} else {
			jObjBoard.put("Completed", "false");
		}

		if (board.Solved) {
			jObjBoard.put("Solved", "true");
		} else {
			jObjBoard.put("Solved", "false");
		}

		jObjBoard.put("AdminFlag", board.AdminFlag);
		jObjBoard.put("Type", board.Type);
		jObjBoard.put("Moves", board.Moves);
		jObjBoard.put("Colors", board.PotionColors);
		// This writes to the board itself, not just the output: a boss doll board always ends up
		// with Dolls = 1 after packing.
		if (board.Type == boardtypebossdoll) {
			board.Dolls = 1;
		}

		jObjBoard.put("Dolls", board.Dolls);
		jObjBoard.put("DollsMax", board.DollsMax);
		jObjBoard.put("Spirits", board.Spirits);
		jObjBoard.put("SpiritsMax", board.SpiritsMax);
		jObjBoard.put("Pins", board.Pins);
		jObjBoard.put("BottleCount", board.BottleCount);
		a = 0;
		// Four bottle slots are written whatever BottleCount is, so Bottles and BottlesColor need
		// at least four entries.
		for (; a < 4; a++) {
			jObjBoard.put("Bottle" + a, board.Bottles[a]);
			jObjBoard.put("BottleColor" + a, board.BottlesColor[a]);
		}

		jObjBoard.put("Name", board.Name);
		jObjBoard.put("Desc", board.Description);
		jObjBoard.put("LevelID", board.LevelID);
		jObjBoard.put("TimeStamp", board.TimeStamp);
		jObjBoard.put("Difficulty", board.Difficulty);
		jObjBoard.put("PRLike", board.PRLike);
		jObjBoard.put("CreatorName", board.CreatorName);
		jObjBoard.put("CreatorID", board.CreatorID);
		// Remix fields are written only for a nonzero RemixFromLID. unpackboard resets
		// RemixFromLID to 0, so a board without these keys reads back as not remixed.
		if (board.RemixFromLID != 0) {
			jObjBoard.put("RemixFromName", board.RemixFromName);
			jObjBoard.put("RemixFromLevel", board.RemixFromLevel);
			jObjBoard.put("RemixFromCID", board.RemixFromCID);
			jObjBoard.put("RemixFromLID", board.RemixFromLID);
		}

		// Row c is the outer loop and column b the inner, both 1 to 9, giving 81 entries in
		// row-major order. The border ring at 0 and 10 is skipped. unpackboard consumes the array
		// with a running counter in this same order, so the two loops must stay in step.
		c = 1;
		for (; c < 10; c++) {
			{
				b = 1;
				for (; b < 10; b++) {
					{
						jObjSpot = new JSONObject();
						// Wall and wall piece are written for every spot, and tech even on spots
						// with wall 0. The other layers are written only when wall is nonzero.
						jObjSpot.put("sW", board.Spots[b, c].wall);
						jObjSpot.put("sP", board.Spots[b, c].wallpiece);
						// An "…A" key is written, as 1, only when its layer is active. A missing
						// key means inactive on load.
						if (board.Spots[b, c].techactive) {
							jObjSpot.put("tA", 1);
							jObjSpot.put("tID", board.Spots[b, c].tech);
						}

						if (board.Spots[b, c].wall != 0) {
							if (board.Spots[b, c].dollactive) {
								jObjSpot.put("dA", 1);
								jObjSpot.put("dID", board.Spots[b, c].doll);
								jObjSpot.put("dID1", board.Spots[b, c].dollID1);
								jObjSpot.put("dID2", board.Spots[b, c].dollID2);
							}

							if (board.Spots[b, c].blockactive) {
								jObjSpot.put("bA", 1);
								jObjSpot.put("bID", board.Spots[b, c].block);
							}

							if (board.Spots[b, c].overactive) {
								jObjSpot.put("oA", 1);
								jObjSpot.put("oID", board.Spots[b, c].over);
							}

							if (board.Spots[b, c].pieceactive) {
								jObjSpot.put("pA", 1);
								jObjSpot.put("pID", board.Spots[b, c].piece);
							}

							if (board.Spots[b, c].removeactive) {
								jObjSpot.put("rA", 1);
								jObjSpot.put("rID", board.Spots[b, c].remove);
							}

							if (board.Spots[b, c].hiddenactive) {
								jObjSpot.put("hA", 1);
								jObjSpot.put("hID", board.Spots[b, c].hidden);
							}
						}

						jArraySpot.put(jObjSpot);
					}
				}
			}
		}

		// With updatespots false, the array just built is discarded and the previous SpotsPacked
		// text is parsed instead. That text must already hold a valid array, for example from an
		// earlier call with updatespots true.
		if (updatespots) {
			jObjBoard.put("Board", jArraySpot);
			board.SpotsPacked = jArraySpot.toString();
		} else {
			jArraySpot = new JSONArray(board.SpotsPacked);
			jObjBoard.put("Board", jArraySpot);
		}

		// BoardPacked always gets the fresh header fields, even when the spot data is reused.
		board.BoardPacked = jObjBoard.toString();
	}

	/// <summary>
	/// Rebuilds a board from board.BoardPacked, the reverse of packboard. It resets the grid and
	/// clears old objects and counters, reads the header, then walks the 81 packed spots. Along the
	/// way it recounts spiders and pins and registers dolls and spirits.
	/// </summary>
	private void unpackboard(MVBoard board) {
		int a;
		int b;
		int c;
		int d;
		JSONArray jArraySpot = new JSONArray();
		// Order matters. initbuildgrid resets walls, positions and tiles. clearboard destroys old
		// objects and zeroes pinsonboard and spidercount, which the spot loop then increments.
		// Calling them after the loop would wipe the loaded state.
		initbuildgrid(board);
		clearboard(board);
		JSONObject jObjSpot;
		JSONObject jObjBoard = new JSONObject(board.BoardPacked);
		string strTemp;
		// Keys guarded by isNull are optional and keep the board's current value when absent.
		// Type, Moves, Colors, Dolls, DollsMax and Board are read without a guard, so they must be
		// present.
		if (!jObjBoard.isNull("TutorialActive")) {
			strTemp = jObjBoard.getString("TutorialActive");
			// Any string other than exactly "true" loads as false.
			if (strTemp.Equals("true")) {
				board.TutorialActive = true;
				board.TutorialX = jObjBoard.getInt("TutorialX");
				board.TutorialY = jObjBoard.getInt("TutorialY");
			} else {
				board.TutorialActive = false;
			}

		}

		if (!jObjBoard.isNull("SolveActive")) {
			strTemp = jObjBoard.getString("SolveActive");
			if (strTemp.Equals("true")) {
				board.SolveActive = true;
			} else {
				board.SolveActive = false;
			}

		}

		if (!jObjBoard.isNull("Touched")) {
			strTemp = jObjBoard.getString("Touched");
			if (strTemp.Equals("true")) {
				board.Touched = true;
			} else {
				board.Touched = false;
			}

		}

		if (!jObjBoard.isNull("Completed")) {
			strTemp = jObjBoard.getString("Completed");
			if (strTemp.Equals("true")) {
				board.Completed = true;
			} else {
				board.Completed = false;
			}

		}

		if (!jObjBoard.isNull("Solved")) {
			strTemp = jObjBoard.getString("Solved");
			if (strTemp.Equals("true")) {
				board.Solved = true;
			} else {
				board.Solved = false;
			}

		}

		if (!jObjBoard.isNull("AdminFlag")) {
			board.AdminFlag = jObjBoard.getInt("AdminFlag");
		}

		board.Type = jObjBoard.getInt("Type");
		board.Moves = jObjBoard.getInt("Moves");
		board.PotionColors = jObjBoard.getInt("Colors");
		board.Dolls = jObjBoard.getInt("Dolls");
		board.DollsMax = jObjBoard.getInt("DollsMax");
		if (!jObjBoard.isNull("Difficulty")) {
			board.Difficulty = jObjBoard.getInt("Difficulty");
		}

		if (!jObjBoard.isNull("PRLike")) {
			board.PRLike = jObjBoard.getInt("PRLike");
		}

		if (!jObjBoard.isNull("CreatorName")) {
			board.CreatorName = jObjBoard.getString("CreatorName");
		}

		if (!jObjBoard.isNull("CreatorID")) {
			board.CreatorID = jObjBoard.getLong("CreatorID");
		}

		// Only RemixFromLID is reset. RemixFromName, RemixFromLevel and RemixFromCID keep their
		// previous values when their keys are missing.
		board.RemixFromLID = 0;
		if (!jObjBoard.isNull("RemixFromName")) {
			board.RemixFromName = jObjBoard.getString("RemixFromName");
		}

		if (!jObjBoard.isNull("RemixFromLevel")) {
			board.RemixFromLevel = jObjBoard.getString("RemixFromLevel");
		}

		if (!jObjBoard.isNull("RemixFromCID")) {
			board.RemixFromCID = jObjBoard.getInt("RemixFromCID");
		}

		if (!jObjBoard.isNull("RemixFromLID")) {
			board.RemixFromLID = jObjBoard.getInt("RemixFromLID");
		}

		if (!jObjBoard.isNull("Spirits")) {
			board.Spirits = jObjBoard.getInt("Spirits");
		}

		if (!jObjBoard.isNull("SpiritsMax")) {
			board.SpiritsMax = jObjBoard.getInt("SpiritsMax");
		}

		if (!jObjBoard.isNull("Pins")) {
			board.Pins = jObjBoard.getInt("Pins");
		}

		if (!jObjBoard.isNull("BottleCount")) {
			board.BottleCount = jObjBoard.getInt("BottleCount");
		}

		a = 0;
		for (; a < 4; a++) {
			if (!jObjBoard.isNull("Bottle" + a)) {
				board.Bottles[a] = jObjBoard.getInt("Bottle" + a);
			}

			if (!jObjBoard.isNull("BottleColor" + a)) {
				board.BottlesColor[a] = jObjBoard.getInt("BottleColor" + a);
			}

		}

		if (!jObjBoard.isNull("Name")) {
			board.Name = jObjBoard.getString("Name");
		}

		if (!jObjBoard.isNull("Desc")) {
			board.Description = jObjBoard.getString("Desc");
		}

		// A stored LevelID of 0 does not overwrite the board's existing LevelID.
		if (!jObjBoard.isNull("LevelID")) {
			if (jObjBoard.getInt("LevelID") != 0) {
				board.LevelID = jObjBoard.getInt("LevelID");
			}
		}

		if (!jObjBoard.isNull("TimeStamp")) {
			board.TimeStamp = jObjBoard.getLong("TimeStamp");
		}

		// The raw "Board" text is kept in SpotsPacked, so a later packboard call with updatespots
		// false can reuse it. It is then parsed as the 81-entry array.
		board.SpotsPacked = jObjBoard.getString("Board");
		jArraySpot = new JSONArray(board.SpotsPacked);
		jObjSpot = new JSONObject();
		// d is the running index into the spot array. It needs at least 81 entries in the
		// row-major order packboard writes.
		d = 0;
		c = 1;
		for (; c < 10; c++) {
			{
				b = 1;
				for (; b < 10; b++) {
					{
						// Per-spot flags are cleared before reading, so a key absent from the JSON
						// leaves that layer inactive.
						board.Spots[b, c].dollactive = false;
						board.Spots[b, c].dollID1 = 0;
						board.Spots[b, c].dollID2 = 0;
						board.Spots[b, c].hiddenactive = false;
						board.Spots[b, c].overactive = false;
						board.Spots[b, c].techactive = false;
						board.Spots[b, c].removeactive = false;
						board.Spots[b, c].blockactive = false;
						board.Spots[b, c].pieceactive = false;
						jObjSpot = jArraySpot.getJSONObject(d);
						d++;
						board.Spots[b, c].wall = jObjSpot.getInt("sW");
						board.Spots[b, c].wallpiece = jObjSpot.getInt("sP");
						// Hidden and tech are read for every spot, including those with wall 0,
						// matching packboard writing tech for every spot.
						if (!jObjSpot.isNull("hA")) {
							if (jObjSpot.getInt("hA") == 0) {
								board.Spots[b, c].hiddenactive = false;
							} else {
								board.Spots[b, c].hiddenactive = true;
								board.Spots[b, c].hidden = jObjSpot.getInt("hID");
							}
						}

						if (!jObjSpot.isNull("tA")) {
							if (jObjSpot.getInt("tA") == 0) {
								board.Spots[b, c].techactive = false;
							} else {
								board.Spots[b, c].techactive = true;
								board.Spots[b, c].tech = jObjSpot.getInt("tID");
								// Spiders are counted only in this first tech read. The repeat
								// read for nonzero walls below sets the same values without
								// counting, so each spider adds one.
								if (board.Spots[b, c].tech == techtypespider) {
									board.spidercount++;
								}

							}
						}

						if (board.Spots[b, c].wall != 0) {
							// The stored "sP" value is replaced by checkerboard parity. For
							// example, (1,2) sums to 3 (odd) and gets piece 0, while (2,2) gets
							// piece 1. The same rule as initbuildgrid, so the tile sprite below
							// matches.
							if ((b + c) % 2 == 1) {
								board.Spots[b, c].wallpiece = 0;
							} else {
								board.Spots[b, c].wallpiece = 1;
							}

							board.Spots[b, c].gobjT.GetComponent<UnityEngine.SpriteRenderer>().sprite = spritegrid[board.Spots[b, c].wallpiece];
							if (!jObjSpot.isNull("dA")) {
								if (jObjSpot.getInt("dA") != 0) {
									// A doll is registered only when dID2 equals 1; dID1 is not
									// read back. dollactive was cleared above and is not set in
									// this method.
									if (jObjSpot.getInt("dID2") == 1) {
										adddollentry(board, jObjSpot.getInt("dID"), b, c);
									}
								}
							}

							if (!jObjSpot.isNull("rA")) {
								if (jObjSpot.getInt("rA") == 0) {
									board.Spots[b, c].removeactive = false;
								} else {
									board.Spots[b, c].removeactive = true;
									board.Spots[b, c].remove = jObjSpot.getInt("rID");
								}
							}

							if (!jObjSpot.isNull("tA")) {
								if (jObjSpot.getInt("tA") == 0) {
									board.Spots[b, c].techactive = false;
								} else {
									board.Spots[b, c].techactive = true;
									board.Spots[b, c].tech = jObjSpot.getInt("tID");
								}
							}

							if (!jObjSpot.isNull("bA")) {
								if (jObjSpot.getInt("bA") == 0) {
									board.Spots[b, c].blockactive = false;
								} else {
									board.Spots[b, c].block = jObjSpot.getInt("bID");
									// Block IDs in the spirit range are handed to addspiritentry
									// instead. They are left with blockactive false, so they are
									// not treated as ordinary blocks.
									if (board.Spots[b, c].block >= blockspiritIDspiritfirst && board.Spots[b, c].block <= blockspiritIDspiritlast) {
										addspiritentry(board.Spots[b, c].block, b, c);
										board.Spots[b, c].blockactive = false;
									} else {
										board.Spots[b, c].blockactive = true;
										board.Spots[b, c].block = jObjSpot.getInt("bID");
									}
								}
							}

							if (!jObjSpot.isNull("oA")) {
								if (jObjSpot.getInt("oA") == 0) {
									board.Spots[b, c].overactive = false;
								} else {
									board.Spots[b, c].overactive = true;
									board.Spots[b, c].over = jObjSpot.getInt("oID");
								}
							}

							if (!jObjSpot.isNull("pA")) {
								if (jObjSpot.getInt("pA") == 0) {
									board.Spots[b, c].pieceactive = false;
								} else {
									board.Spots[b, c].pieceactive = true;
									board.Spots[b, c].piece = jObjSpot.getInt("pID");
									// pinsonboard counts loaded pin pieces; it was zeroed by
									// clearboard.
									if (board.Spots[b, c].piece == edititemPin) {
										board.pinsonboard++;
									}

									// Tutorial move pieces keep their piece ID but load inactive.
									if (board.Spots[b, c].piece == edititemtutorialmove) {
										board.Spots[b, c].pieceactive = false;
									}

								}
							}

						} else {
							// Spots with wall 0 get piece, doll, remove, block and over forced
							// off. Hidden and tech keep whatever was read above.
							board.Spots[b, c].pieceactive = false;
							board.Spots[b, c].dollactive = false;
							board.Spots[b, c].removeactive = false;
							board.Spots[b, c].blockactive = false;
							board.Spots[b, c].overactive = false;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Resets a board to an empty state. It clears spirit entries, zeroes the counters and header
	/// defaults, and destroys every spawned object on the interior spots. Unpackboard relies on
	/// this before it recounts.
	/// </summary>
	private void clearboard(MVBoard board) {
		int a;
		int b;
		int c;
		clearspiritentries();
		board.AdminFlag = 0;
		board.pinsonboard = 0;
		board.spidercount = 0;
		board.spiritsonboard = 0;
		board.DollsCount = 0;
		board.TutorialActive = false;
		board.blankpotions = 0;
		board.legalpotions = 0;
		board.OpenSpots = 0;
		// Bottles reset to one, with slot 0 given fixed values. Slots 1 to 3 keep their old
		// contents.
		board.BottleCount = 1;
		board.BottlesColor[0] = 8;
		board.Bottles[0] = soundidaddmoves;
		board.TimeStamp = 0;
		// Only interior spots 1 to 9 are cleared. The border ring and the gobjT tile objects are
		// left alone.
		b = 1;
		for (; b < 10; b++) {
			{
				a = 1;
				for (; a < 10; a++) {
					{
						if (board.Spots[a, b].gobjBlock != null) {
							// Unity defers destruction to the end of the frame. Nulling the field
							// right away is what makes later null checks, here and in
							// removeboardandspots, skip the object.
							UnityEngine.Object.Destroy(board.Spots[a, b].gobjBlock, 0);
							board.Spots[a, b].gobjBlock = null;
						}

						if (board.Spots[a, b].gobjMisc != null) {
							UnityEngine.Object.Destroy(board.Spots[a, b].gobjMisc, 0);
							board.Spots[a, b].gobjMisc = null;
						}

						if (board.Spots[a, b].gobjPiece != null) {
							UnityEngine.Object.Destroy(board.Spots[a, b].gobjPiece, 0);
							board.Spots[a, b].gobjPiece = null;
						}

						if (board.Spots[a, b].gobjDoll != null) {
							UnityEngine.Object.Destroy(board.Spots[a, b].gobjDoll, 0);
							board.Spots[a, b].gobjDoll = null;
						}

						if (board.Spots[a, b].gobjRemove != null) {
							UnityEngine.Object.Destroy(board.Spots[a, b].gobjRemove, 0);
							board.Spots[a, b].gobjRemove = null;
						}

						if (board.Spots[a, b].gobjTech != null) {
							UnityEngine.Object.Destroy(board.Spots[a, b].gobjTech, 0);
							board.Spots[a, b].gobjTech = null;
						}

						if (board.Spots[a, b].gobjHidden != null) {
							UnityEngine.Object.Destroy(board.Spots[a, b].gobjHidden, 0);
							board.Spots[a, b].gobjHidden = null;
						}

						if (board.Spots[a, b].gobjOver != null) {
							UnityEngine.Object.Destroy(board.Spots[a, b].gobjOver, 0);
							board.Spots[a, b].gobjOver = null;
						}

						c = 0;
						for (; c < 4; c++) {
							{
								if (board.Spots[a, b].gobjC[c] != null) {
									UnityEngine.Object.Destroy(board.Spots[a, b].gobjC[c], 0);
									board.Spots[a, b].gobjC[c] = null;
								}

							}
						}

						// Every layer flag is cleared, along with miscstatus. The layer IDs
						// themselves (piece, block, tech…) keep their values until the next load
						// overwrites them.
						board.Spots[a, b].miscstatus = miscnone;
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
		}
	}

	/// <summary>
	/// Takes a board off screen across the full 11×11 grid. Most objects are hidden with
	/// SetActive(false) rather than destroyed, so they can be shown again. Spirit blocks, misc
	/// objects and over objects are destroyed instead.
	/// </summary>
	private void removeboardandspots(MVBoard board) {
		int a;
		int b;
		int c;
		b = 0;
		for (; b < 11; b++) {
			{
				a = 0;
				for (; a < 11; a++) {
					{
						// gobjT is used without a null check, so all 121 tile objects, border
						// included, must exist.
						board.Spots[a, b].gobjT.SetActive(false);
						c = 0;
						for (; c < 4; c++) {
							{
								if (board.Spots[a, b].gobjC[c] != null) {
									board.Spots[a, b].gobjC[c].SetActive(false);
								}

							}
						}

						// Layer objects exist only on interior spots, so the border ring gets only
						// its tile and gobjC entries hidden.
						if (a > 0 && a < 10 && b > 0 && b < 10) {
							if (board.Spots[a, b].blockactive) {
								if (board.Spots[a, b].gobjBlock != null) {
									board.Spots[a, b].gobjBlock.SetActive(false);
									// Spirit-range blocks are destroyed and nulled, not just
									// hidden. Their flags are left as they are.
									if (board.Spots[a, b].block >= blockspiritIDspiritfirst && board.Spots[a, b].block <= blockspiritIDspiritlast) {
										UnityEngine.Object.Destroy(board.Spots[a, b].gobjBlock, 0);
										board.Spots[a, b].gobjBlock = null;
									}

								}
							}

							// Misc objects are destroyed, and their flag is cleared.
							if (board.Spots[a, b].miscactive) {
								board.Spots[a, b].miscactive = false;
								if (board.Spots[a, b].gobjMisc != null) {
									UnityEngine.Object.Destroy(board.Spots[a, b].gobjMisc, 0);
									board.Spots[a, b].gobjMisc = null;
								}

							}

							if (board.Spots[a, b].pieceactive) {
								if (board.Spots[a, b].gobjPiece != null) {
									board.Spots[a, b].gobjPiece.SetActive(false);
								}

							}

							if (board.Spots[a, b].hiddenactive) {
								if (board.Spots[a, b].gobjHidden != null) {
									board.Spots[a, b].gobjHidden.SetActive(false);
								}

							}

							if (board.Spots[a, b].removeactive) {
								board.Spots[a, b].gobjRemove.SetActive(false);
							}

							if (board.Spots[a, b].overactive) {
								// Over objects are destroyed, not hidden; the reference is nulled
								// so clearboard's null check skips it.
								UnityEngine.Object.Destroy(board.Spots[a, b].gobjOver, 0);
								board.Spots[a, b].gobjOver = null;
							}

							if (board.Spots[a, b].techactive) {
								if (board.Spots[a, b].gobjTech != null) {
									board.Spots[a, b].gobjTech.SetActive(false);
								}

							}

							if (board.Spots[a, b].dollactive) {
								if (board.Spots[a, b].gobjDoll != null) {
									board.Spots[a, b].gobjDoll.SetActive(false);
								}

							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Lays out the 11×11 grid. Logical coordinates run from -1 to 9, with the playable area at 0
	/// to 8. The outer ring becomes wall. Interior spots get a checkerboard tile and zeroed layer
	/// fields, and every tile is moved to its display position.
	/// </summary>
	private void initbuildgrid(MVBoard board) {
		int a;
		int b;
		b = 0;
		for (; b < 11; b++) {
			{
				a = 0;
				for (; a < 11; a++) {
					{
						// Screen positions use 112-unit cells centred on gameboardscreenx/y. For
						// example, a = 1 gives centre - 448, a = 5 gives the centre, a = 9 gives
						// centre + 448, and the border at a = 0 gives centre - 560.
						board.Spots[a, b].xloc = a - 1;
						board.Spots[a, b].yloc = b - 1;
						board.Spots[a, b].scrxloc = gameboardscreenx - 504 + 56 + (a - 1) * 112;
						board.Spots[a, b].scryloc = gameboardscreeny - 504 + 56 + (b - 1) * 112;
						// The border ring is marked walliswall with tile piece 2. Interior spots
						// are marked wallisopen.
						if (a == 0 || a == 10 || b == 0 || b == 10) {
							board.Spots[a, b].wall = walliswall;
							board.Spots[a, b].wallpiece = 2;
						} else {
							board.Spots[a, b].wall = wallisopen;
							if ((a + b) % 2 == 1) {
								board.Spots[a, b].wallpiece = 0;
							} else {
								board.Spots[a, b].wallpiece = 1;
							}

							// Hidden and miscellaneous fields are not reset here; clearboard
							// handles their flags.
							board.Spots[a, b].dollactive = false;
							board.Spots[a, b].doll = 0;
							board.Spots[a, b].dollID1 = 0;
							board.Spots[a, b].dollID2 = 0;
							board.Spots[a, b].blockactive = false;
							board.Spots[a, b].block = 0;
							board.Spots[a, b].removeactive = false;
							board.Spots[a, b].remove = 0;
							board.Spots[a, b].techactive = false;
							board.Spots[a, b].tech = 0;
							board.Spots[a, b].overactive = false;
							board.Spots[a, b].over = 0;
							board.Spots[a, b].pieceactive = false;
							board.Spots[a, b].piece = 0;
						}

						// convertscreentodisplayxy leaves its result in the shared convx/convy
						// fields, which must be read right after the call and before any other
						// conversion.
						if (board.Spots[a, b].wallpiece != gridpiecenone) {
							board.Spots[a, b].gobjT.GetComponent<UnityEngine.SpriteRenderer>().sprite = spritegrid[board.Spots[a, b].wallpiece];
							convertscreentodisplayxy(board.Spots[a, b].scrxloc, board.Spots[a, b].scryloc, 1);
							board.Spots[a, b].gobjT.transform.position = new UnityEngine.Vector3(convx, convy, gridlayer);
							board.Spots[a, b].gobjT.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
						}

					}
				}
			}
		}
	}
}
