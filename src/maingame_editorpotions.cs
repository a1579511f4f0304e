/*
 * Drives the level editor's potion-bottle panels and the in-game counters of what is left on the
 * board. The panel code moves `gamestate` between editor, potions-list and bottle-color states. It
 * keeps 1 to 4 bottles in `board.Bottles`/`board.BottlesColor`, and every edit redraws the bottle
 * sprites and count texts. `initeditoroverlaypotions` must run before the other panel methods,
 * because it caches the bottle objects they use. `initeditoroverlaypotioninfo` likewise caches the
 * nine color buttons that `setactivepotioncolors` reads. The counter methods each scan the 11x11
 * grid, store a count on the board and draw it as one or two small digit sprites.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Facebook.Unity;
using System.Security.Cryptography;

public partial class maingame : MonoBehaviour, IStoreListener {

	/// <summary>
	/// Tries to grow a straight match of five or more cells with up to two extra cells of the same
	/// item, one on each side of its middle cell. Matching cells are appended to the match's own
	/// `xc`/`yc` arrays, so `length` can rise by 2. Returns true if at least one cell was added.
	/// </summary>
	private bool findanotch(MVBoard board,int ind){
		int i;
		int min;
		int max;
		int mid;
		int xc;
		int yc;
		bool success = false;
		
		
		// Shorter matches never get a notch.
		if(matchlist[ind].length < 5){
			return false;
		}
		
		// 11 is the grid width, so any real coordinate lowers `min`.
		min = 11;
		max = 0;
		int pos;//0 is vert, 1 is horz
		
		// The direction is read from the first two cells only: when they share a y value, the run
		// lies along x.
		if(matchlist[ind].yc[0] == matchlist[ind].yc[1]){
			pos = 0;
		}else{
			pos =1;
		}
		
		for(i = 0;i < matchlist[ind].length;i++){
			if(pos == 0){
				if(matchlist[ind].xc[i] < min)min = matchlist[ind].xc[i];
				if(matchlist[ind].xc[i] > max)max = matchlist[ind].xc[i];
			}else{
				if(matchlist[ind].yc[i] < min)min = matchlist[ind].yc[i];
				if(matchlist[ind].yc[i] > max)max = matchlist[ind].yc[i];
			}//if else
		}//for i
		// Example: a run over x = 2..6 gives min 2, max 6, mid 4. With an even span such as 2..7,
		// mid rounds down to 4.
		mid = min + (max - min)/2;
		
		// Run along x: test the cells directly above and below (mid, row), e.g. (4,4) and (4,6)
		// for a run in row 5.
		if(pos == 0){
			xc = mid;
			yc = matchlist[ind].yc[0];
			
			// A neighbour joins only if it is an active spot with no block, holds an idle piece
			// and has the match's item.
			if(board.Spots[xc,yc - 1].active == true 
			&& board.Spots[xc,yc - 1].blockactive == false
			&& board.Spots[xc,yc - 1].status == pieceidle
			&& board.Spots[xc,yc - 1].item == matchlist[ind].item){
				matchlist[ind].xc[matchlist[ind].length] = xc;
				matchlist[ind].yc[matchlist[ind].length] = yc - 1;
				matchlist[ind].length++;
				success = true;
			}//if
			
			
			if(board.Spots[xc,yc + 1].active == true 
			&& board.Spots[xc,yc + 1].blockactive == false
			&& board.Spots[xc,yc + 1].status == pieceidle
			&& board.Spots[xc,yc + 1].item == matchlist[ind].item){
				matchlist[ind].xc[matchlist[ind].length] = xc;
				matchlist[ind].yc[matchlist[ind].length] = yc + 1;
				matchlist[ind].length++;
				success = true;
			}//if
			
		}else{
			// Run along y: test the cells left and right of (column, mid).
			xc = matchlist[ind].xc[0];
			yc = mid;
		
			if(board.Spots[xc - 1,yc].active == true
			&& board.Spots[xc - 1,yc].blockactive == false
			&& board.Spots[xc - 1,yc].status == pieceidle
			&& board.Spots[xc - 1,yc].item == matchlist[ind].item){
				matchlist[ind].xc[matchlist[ind].length] = xc - 1;
				matchlist[ind].yc[matchlist[ind].length] = yc;
				matchlist[ind].length++;
				success = true;
			}//if
			
			
			if(board.Spots[xc + 1,yc].active == true
			&& board.Spots[xc + 1,yc].blockactive == false
			&& board.Spots[xc + 1,yc].status == pieceidle
			&& board.Spots[xc + 1,yc].item == matchlist[ind].item){
				matchlist[ind].xc[matchlist[ind].length] = xc + 1;
				matchlist[ind].yc[matchlist[ind].length] = yc;
				matchlist[ind].length++;
				success = true;
			}//if
			
		}//if else

		return success;
	}//findAnotch
	
	//editor 4.0
	private void destroyeditoroverlaypotions(MVBoard board){
		// Index 4 is the potion banner; the other methods show and hide its children.
		gobjEditorOverlay[4].SetActive(false);
	}//destroyeditoroverlaypotions
	
	//editor 4.0
	private void initeditoroverlaypotions(MVBoard board){
		int i;
		
		// The banner is activated before its children are looked up, because `GameObject.Find`
		// returns only active objects.
		gobjEditorOverlay[4].SetActive(true);
		
		gobjEditorOverlayPotionsBase = GameObject.Find("Editor_Info/Banner4/Base");
		gobjEditorOverlayPotionsPotions = GameObject.Find("Editor_Info/Banner4/Potions");
		gobjEditorOverlayPotionsColor = GameObject.Find("Editor_Info/Banner4/Color");
		
		// Caches the four bottle slots and clears their selection highlights, so no bottle looks
		// chosen when the panel opens.
		for(i = 0;i < 4;i++){
			gobjEditorOverlayPotionBottles[i] = GameObject.Find("Editor_Info/Banner4/Base/Bottle" + i);
			GameObject.Find("Editor_Info/Banner4/Base/Bottle" + i + "/HL").SetActive(false);
		}//for i
		
		gobjEditorOverlayPotionsBase.SetActive(true);
	
		gobjEditorOverlayPotionsPotions.SetActive(true);
		gobjArrowUp = GameObject.Find("Editor_Info/Banner4/Potions/Arrow_Up_HL");
		gobjArrowUp.SetActive(false);
		gobjArrowDown = GameObject.Find("Editor_Info/Banner4/Potions/Arrow_Down_HL");
		gobjArrowDown.SetActive(false);
		
		// The potions child is shown just above so that its count text can be found and filled
		// here.
		updatepotioncount(board);
		
		// The color picker stays hidden until a bottle is chosen through
		// `initeditoroverlaypotioninfo`.
		gobjEditorOverlayPotionsColor.SetActive(false);
		
		
		
		configpotionsbase(board);
		
		
	}//initeditoroverlaypotions
	
	/// <summary>
	/// Redraws all four bottle slots from the board. Slots below `BottleCount` get the sprite for
	/// their color and their count; higher slots are hidden.
	/// </summary>
	private void configpotionsbase(MVBoard board){
		int i;
		for(i = 0;i < 4;i++){
			if(i < board.BottleCount){
				
				// `BottlesColor` values index `spriteeditoroverlaypotions` directly, so valid
				// colors run from 0 to 8.
				gobjEditorOverlayPotionBottles[i].GetComponent<SpriteRenderer>().sprite = spriteeditoroverlaypotions[board.BottlesColor[i]];
				
				
				GameObject goCount = GameObject.Find("Editor_Info/Banner4/Base/Bottle" + i + "/Count");
				TextMesh tmText = goCount.GetComponent<TextMesh>();
				
				tmText.text = "" + board.Bottles[i];
				
				// Color 8 gets white count text and every other color black text.
				if(board.BottlesColor[i] == 8){
					tmText.color = new Color(1f,1f,1f,1f);
				}else{
					tmText.color = new Color(0f,0f,0f,1f);
				}

				gobjEditorOverlayPotionBottles[i].SetActive(true);
			}else{
				gobjEditorOverlayPotionBottles[i].SetActive(false);
			}//if else
		}//for i
		
		
		
	}//configpotionsbase
	
	/// <summary>
	/// Shows how many bottles the level has in the potions panel.
	/// </summary>
	private void updatepotioncount(MVBoard board){
		GameObject goCount = GameObject.Find("Editor_Info/Banner4/Potions/Count_Text");
		TextMesh tmText = goCount.GetComponent<TextMesh>();
		tmText.text = "" + board.BottleCount;
	
	}//updatepotioncount
	
	/// <summary>
	/// Shows the count of the bottle selected in the color panel; it needs `currentbottle` to be
	/// set first.
	/// </summary>
	private void updatebottlecount(MVBoard board){
	
		GameObject goCount = GameObject.Find("Editor_Info/Banner4/Color/Count_Text");
		TextMesh tmText = goCount.GetComponent<TextMesh>();
		tmText.text = "" + board.Bottles[currentbottle];
		
		
	}//updatebottlecount
	
	/// <summary>
	/// Adds one bottle with a count of 10 and the lowest color no other bottle uses. It returns
	/// early at 4 bottles, or once every allowed potion color already has a bottle.
	/// </summary>
	private void addbottle(MVBoard board){
		int i;
		int c;
		
		if(board.BottleCount >= 4){
			return;
		}//if
		
		if(board.BottleCount >= board.PotionColors){
			return;
		}
		
		// Color 8 is only offered while a single bottle exists (see `setactivepotioncolors`), so a
		// lone bottle of that color is moved to color 0 before a second bottle is added.
		if(board.BottleCount == 1 && board.BottlesColor[0] == 8){
			board.BottlesColor[0] = 0;
		}
		
		//find first non used color
		c = 0;
		// Each pass scans the bottles. On a clash it bumps `c` and rescans from the start, and it
		// stops after a full pass with no clash. Example: colors {0,2} give c=0 (clash), then c=1
		// (no clash), so the new bottle gets 1.
		while(true){
			for(i = 0;i < board.BottleCount;i++){
				if(c == board.BottlesColor[i]){
					c++;
					break;
				}//if
			}//for i
			// `i` reaches `BottleCount` only when the for loop ended without a break.
			if(i == board.BottleCount){
				break;
			}
		}//while
		
		
		// The slot at the old `BottleCount` is written fresh, so data left there by an earlier
		// `removebottle` is overwritten.
		board.Bottles[board.BottleCount] = 10;
		board.BottlesColor[board.BottleCount] = c;
		board.BottleCount++;
		configpotionsbase(board);
		updatepotioncount(board);
		touchboard(board);
	}//addbottle
	
	/// <summary>
	/// Drops the last bottle but always keeps at least one. The board is marked as touched only
	/// when a bottle is really removed, while the panel is redrawn either way.
	/// </summary>
	private void removebottle(MVBoard board){
		if(board.BottleCount > 1){
			touchboard(board);
			board.BottleCount--;
		}//if
		configpotionsbase(board);
		updatepotioncount(board);
	}//removebottle
	
	/// <summary>
	/// Makes bottle data fit `PotionColors` after that number changes, on potion boards only. It
	/// trims the bottle count to the number of colors, then recolors any bottle whose color is out
	/// of range.
	/// </summary>
	private void fixpotioncolors(MVBoard board){
		int i;
		int j;
		int c;
		
		if(board.Type != boardtypepotions){
			return;
		}//if
		
		
		while(board.PotionColors < board.BottleCount){
			board.BottleCount--;
		}
		
		//find first non used color
		for(i = 0;i < board.BottleCount;i++){
			// Color 8 is left alone even though it exceeds `PotionColors`.
			if(board.BottlesColor[i] >= board.PotionColors && board.BottlesColor[i] != 8){
				// Finds the lowest color that no bottle uses. Example: with `PotionColors` 4 and
				// colors {1,5}, bottle 1 has 5 >= 4, color 0 is unused, so it becomes 0.
				c = 0;
				while(true){
					for(j = 0;j < board.BottleCount;j++){
						if(board.BottlesColor[j] == c){
							break;
						}//if
					}//for j
					if(j == board.BottleCount){
						break;
					}
					c++;
				}//while
				board.BottlesColor[i] = c;
			}//if
		}//for i
	}//fixpotioncolors
	
	/// <summary>
	/// Raises the selected bottle's count, capped below `gridpiecenone`, then redraws the bottle
	/// slot and the picker's count.
	/// </summary>
	private void inccount(MVBoard board){
		
		if(board.Bottles[currentbottle] < gridpiecenone){
			board.Bottles[currentbottle]++;
		}
		
		configpotionsbase(board);
		updatebottlecount(board);
	}//inccount
	
	private void deccount(MVBoard board){
		// A bottle count never drops below 1.
		if(board.Bottles[currentbottle] > 1){
			board.Bottles[currentbottle]--;
		}
		configpotionsbase(board);
		updatebottlecount(board);
	}//deccount
	
	
	/// <summary>
	/// Leaves the potions-list state for the plain editor state and puts the first banner back.
	/// </summary>
	private void closeeditorpotions(MVBoard board){
		gamestate = gamestateeditor;
		gobjEditorOverlayPotionsPotions.SetActive(false);
		gobjEditorOverlayPotionsBanner[0].SetActive(true);
		gobjEditorOverlayPotionsBanner[1].SetActive(false);
	}//closeeditorpotions
	
	/// <summary>
	/// Opens the bottle-count panel, but only from the plain editor state, so it cannot stack on
	/// the color picker.
	/// </summary>
	private void initeditoroverlaypotionspotions(MVBoard board){
		if(gamestate != gamestateeditor){
			return;
		}
		
		gamestate = gamestateeditorpotions;
		gobjEditorOverlayPotionsPotions.SetActive(true);
		gobjEditorOverlayPotionsBanner[0].SetActive(false);
		gobjEditorOverlayPotionsBanner[1].SetActive(true);
		GameObject goCount = GameObject.Find("Editor_Info/Banner4/Potions/Count_Text");
		TextMesh tmText = goCount.GetComponent<TextMesh>();
		tmText.text = "" + board.BottleCount;
		
		//arrows
		gobjArrowUp = GameObject.Find("Editor_Info/Banner4/Potions/Arrow_Up_HL");
		gobjArrowUp.SetActive(false);
		gobjArrowDown = GameObject.Find("Editor_Info/Banner4/Potions/Arrow_Down_HL");
		gobjArrowDown.SetActive(false);
		
		//done
		gobjDone = GameObject.Find("Editor_Info/Banner4/Potions/Done_HL");
		gobjDone.SetActive(false);
		
	}//initeditoroverlaypotionspotions
	
	/// <summary>
	/// Leaves the color picker for the plain editor state and clears every bottle highlight.
	/// </summary>
	private void closeeditorpotioninfo(MVBoard board){
		gamestate = gamestateeditor;
		gobjEditorOverlayPotionsColor.SetActive(false);
		gobjEditorOverlayPotionsBanner[0].SetActive(true);
		gobjEditorOverlayPotionsBanner[1].SetActive(false);
		
		int i;
		for(i = 0;i < 4;i++){
			GameObject.Find("Editor_Info/Banner4/Base/Bottle" + i + "/HL").SetActive(false);
		}
		
	}//closeeditorpotioninfo
	
	
	/// <summary>
	/// Opens the color picker for bottle `curbot`. It stores that bottle in `currentbottle`, which
	/// `inccount`, `deccount` and `updatebottlecount` then act on.
	/// </summary>
	private void initeditoroverlaypotioninfo(MVBoard board,int curbot){
		
		gobjPotionFade.SetActive(true);
		// The potions list is found while still active and hidden here, so only one sub-panel
		// shows at a time.
		GameObject.Find("Editor_Info/Banner4/Potions").SetActive(false);
		
		
		int i;
		
		gamestate = gamestateeditorpotioninfo;
		currentbottle = curbot;
		// The color panel is activated before its nine buttons are looked up, because
		// `GameObject.Find` skips inactive objects.
		gobjEditorOverlayPotionsColor.SetActive(true);
		gobjEditorOverlayPotionsBanner[0].SetActive(false);
		gobjEditorOverlayPotionsBanner[1].SetActive(true);
		
		for(i = 0;i < 9;i++){
			gobjEditorOverlayPotionColors[i] = GameObject.Find("Editor_Info/Banner4/Color/Bottle" + i);
		}
		
		// Only the chosen bottle's highlight is turned on.
		for(i = 0;i < 4;i++){
			if(currentbottle == i){
				GameObject.Find("Editor_Info/Banner4/Base/Bottle" + i + "/HL").SetActive(true);
			}else{
				GameObject.Find("Editor_Info/Banner4/Base/Bottle" + i + "/HL").SetActive(false);
			}
		}
		
		//count
		GameObject goCount = GameObject.Find("Editor_Info/Banner4/Color/Count_Text");
		TextMesh tmText = goCount.GetComponent<TextMesh>();
		tmText.text = "" + board.Bottles[currentbottle];
		
		//arrows
		gobjArrowUp = GameObject.Find("Editor_Info/Banner4/Color/Arrow_Up_HL");
		gobjArrowUp.SetActive(false);
		gobjArrowDown = GameObject.Find("Editor_Info/Banner4/Color/Arrow_Down_HL");
		gobjArrowDown.SetActive(false);
		
		//done
		gobjDone = GameObject.Find("Editor_Info/Banner4/Color/Done_HL");
	
		gobjDone.SetActive(false);
		
		//active potion colors
		setactivepotioncolors(board);
		
		
	}//initeditoroverlaypotioninfo
	
	
	/// <summary>
	/// Decides which of the nine color buttons show and how bright each is. Colors below
	/// `PotionColors` show, and colors already used by a bottle are drawn at 0.3 alpha.
	/// </summary>
	private void setactivepotioncolors(MVBoard board){
		int i;
		
		//colors
		for(i = 0;i < 9;i++){
			// Resets every color to hidden and free before the board's settings are applied.
			activepotioncolors[i] = false;
			selectpotioncolors[i] = true;
		}//for i
		
		for(i = 0;i < board.PotionColors;i++){
			activepotioncolors[i] = true;
		}//for i
		
		//darken colors that bottles use
		for(i = 0;i < board.BottleCount;i++){
			gobjEditorOverlayPotionBottles[i].GetComponent<SpriteRenderer>().sprite = spriteeditoroverlaypotions[board.BottlesColor[i]];
			selectpotioncolors[board.BottlesColor[i]] = false;
			
			configpotionsbase(board);
		}//for i
		
		
		// Color 8 is offered only while the level has exactly one bottle, which matches the reset
		// done in `addbottle`.
		if(board.BottleCount == 1){
			activepotioncolors[8] = true;
		}else{
			activepotioncolors[8] = false;
		}
		
		
		for(i = 0;i < 9;i++){
			if(activepotioncolors[i] == true){
				gobjEditorOverlayPotionColors[i].SetActive(true);
				if(selectpotioncolors[i] == true){
					gobjEditorOverlayPotionColors[i].GetComponent<Renderer>().material.color = new Color(1f,1f,1f,1f);
				}else{
					gobjEditorOverlayPotionColors[i].GetComponent<Renderer>().material.color = new Color(1f,1f,1f,.3f);
				}
			}else{
				gobjEditorOverlayPotionColors[i].SetActive(false);
			}
		}//for i
	}//setactivepotioncolors
	
	
	/// <summary>
	/// Resets a board to an empty potion level: one bottle of color 8, six potion colors,
	/// difficulty 3, no ratings or IDs, and the current user as creator. Then it clears every spot
	/// on the 11x11 grid.
	/// </summary>
	private void initboardfirsttime(MVBoard board){
		int y;
		int x;
		board.Touched = false;
		board.Completed = false;
		board.Solved = false;
		board.SolveActive = false;
		board.Type = boardtypepotions;
		// `Moves` and the first bottle's count both take the value of `soundidaddmoves`.
		board.Moves = soundidaddmoves;
		board.PotionColors = 6;
		board.Dolls = 0;
		board.DollsMax = 0;
		board.BottleCount = 1;
		
		board.Bottles[0] = soundidaddmoves;
		board.BottlesColor[0] = 8;
		
		
		board.Difficulty = 3;
		board.Rating1 = 0;
		board.Rating2 = 0;
		board.Rating3 = 0;
		board.Name = "Level Name...";
		board.LevelID = 0;
		board.TimeStamp = CurrentTimeMillis();
		board.CreatorName = gamedata.UserName;
		board.CreatorID = 0;
		board.RemixFromName = "";
		board.RemixFromLID = 0;
		for(y = 0;y < 11;y++){
			for(x = 0;x < 11;x++){
				board.Spots[x,y].active = false;
				board.Spots[x,y].gobjT.SetActive(false);
				board.Spots[x,y].gobjP.SetActive(false);
				
				// Marks and overlay objects are destroyed and their references set to null. Most
				// other spot objects are only hidden so they can be reused.
				if(board.Spots[x,y].gobjMark != null){
					Destroy(board.Spots[x,y].gobjMark,0f);
					board.Spots[x,y].gobjMark = null;
				}
				
				int i;
				for(i = 0;i < 4;i++){
					if(board.Spots[x,y].gobjC[i] != null){
						board.Spots[x,y].gobjC[i].SetActive(false);
					}
				}
				
				
				//piece
				if(board.Spots[x,y].pieceactive == true){
					board.Spots[x,y].pieceactive = false;
					board.Spots[x,y].gobjPiece.SetActive(false);
				}//if
				
				//block
				if(board.Spots[x,y].blockactive == true){
					board.Spots[x,y].blockactive = false;
					//destroy block
					board.Spots[x,y].gobjBlock.SetActive(false);
					
					{
						// Blocks in the spirit ID range are also destroyed and set to null; other
						// blocks are only hidden.
						if(board.Spots[x,y].block >= blockspiritIDspiritfirst
						&& board.Spots[x,y].block <= blockspiritIDspiritlast){
							Destroy(board.Spots[x,y].gobjBlock,0f);
							board.Spots[x,y].gobjBlock = null;
						}
					}
				}//if
				
				//remove
				if(board.Spots[x,y].removeactive == true){
					board.Spots[x,y].removeactive = false;
					board.Spots[x,y].gobjRemove.SetActive(false);
				}//if
				
				//tech
				if(board.Spots[x,y].techactive == true){
					board.Spots[x,y].techactive = false;
					board.Spots[x,y].gobjTech.SetActive(false);
				}//if
				
				if(board.Spots[x,y].overactive == true){
					board.Spots[x,y].overactive = false;
					Destroy(board.Spots[x,y].gobjOver,0f);
					board.Spots[x,y].gobjOver = null;
				}//if
				
				//hidden
				if(board.Spots[x,y].hiddenactive == true){
					board.Spots[x,y].hiddenactive = false;
					board.Spots[x,y].gobjHidden.SetActive(false);
				}//if
				
				
				//Dolls
				if(board.Spots[x,y].dollactive == true){
					board.Spots[x,y].dollactive = false;
					// The doll object is hidden only when `dollID2` is 1, the same test
					// `setdollsleft` uses for counting.
					if(board.Spots[x,y].dollID2 == 1){
						board.Spots[x,y].gobjDoll.SetActive(false);
					}
				}//if
				
			}//for x
		}//for y
		
		// Runs after the grid is cleared, so it sees the reset spots.
		fixhidden(board);
	}//initboardfirsttime
	
	
/******************LEVEL INFO*********************************/	
	
	private void setmojoleft(MVBoard board){
		// Counts every open spot as mojo unless it carries goop. Open spots with no remove layer,
		// or with a remove layer that is not goop, count.
		int x;
		int y;
		GameObject goInfo;
		int a;
		int b;
		
		board.mojoleft = 0;
		
		for(y = 0;y < 11;y++){
			for(x = 0;x < 11;x++){
				if(board.Spots[x,y].wall == wallisopen){
					if(board.Spots[x,y].removeactive == true){
						if(board.Spots[x,y].remove != removegoopID){
							board.mojoleft++;
						}//if
					}else{
						board.mojoleft++;
					}
				}//if
			}//for x
		}//for y
		// Splits the count into tens and ones, e.g. 23 gives a=2 and b=3.
		a = board.mojoleft / 10;
		b = board.mojoleft % 10;
		
		// Two digits use the `digit1`/`digit2` sprites and hide `digit0`. A single digit uses
		// `digit0` alone.
		if(a > 0){
			goInfo = GameObject.Find("GameInfo/Mojo/digit0");
			goInfo.SetActive(false);
			goInfo = GameObject.Find("GameInfo/Mojo/digit1");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[a];
			goInfo.SetActive(true);
			goInfo = GameObject.Find("GameInfo/Mojo/digit2");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[b];
			goInfo.SetActive(true);
		}else{
			goInfo = GameObject.Find("GameInfo/Mojo/digit0");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[b];
			goInfo.SetActive(true);
			goInfo = GameObject.Find("GameInfo/Mojo/digit1");
			goInfo.SetActive(false);
			goInfo = GameObject.Find("GameInfo/Mojo/digit2");
			goInfo.SetActive(false);
		}//if else
		
	}//setmojoleft
	
	
	private void setspiritsleft(MVBoard board){
		// Counts open spots whose active block falls in the spirit ID range.
		int x;
		int y;
		GameObject goInfo;
		int a;
		int b;
		board.spiritsonboard = 0;
		
		for(y = 0;y < 11;y++){
			for(x = 0;x < 11;x++){
				if(board.Spots[x,y].wall == wallisopen){
					if(board.Spots[x,y].blockactive == true){
						
						
						if(board.Spots[x,y].block >= blockspiritIDspiritfirst
						&& board.Spots[x,y].block <= blockspiritIDspiritlast){
							board.spiritsonboard++;
						}
						
					}//if
				}//if
			}//for x
		}//for y
		
		// The count is always refreshed on the board, but the HUD is left alone while a solve is
		// running.
		if(solveactive == true){
			return;
		}
		
		a = board.spiritsonboard / 10;
		b = board.spiritsonboard % 10;
		
		if(a > 0){
			goInfo = GameObject.Find("GameInfo/Spirit/digit0");
			goInfo.SetActive(false);
			goInfo = GameObject.Find("GameInfo/Spirit/digit1");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[a];
			goInfo.SetActive(true);
			goInfo = GameObject.Find("GameInfo/Spirit/digit2");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[b];
			goInfo.SetActive(true);
		}else{
			goInfo = GameObject.Find("GameInfo/Spirit/digit0");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[b];
			goInfo.SetActive(true);
			goInfo = GameObject.Find("GameInfo/Spirit/digit1");
			goInfo.SetActive(false);
			goInfo = GameObject.Find("GameInfo/Spirit/digit2");
			goInfo.SetActive(false);
		}//if else
		
	}//setspiritsleft
	
	
	/// <summary>
	/// Counts open spots with an active doll whose `dollID2` is 1.
	/// </summary>
	private void setdollsleft(MVBoard board){
		int x;
		int y;
		GameObject goInfo;
		int a;
		int b;
		board.dollsleft = 0;
		
		for(y = 0;y < 11;y++){
			for(x = 0;x < 11;x++){
				if(board.Spots[x,y].wall == wallisopen){
					if(board.Spots[x,y].dollactive == true){
						
						if(board.Spots[x,y].dollID2 == 1){
							board.dollsleft++;
						}
						
					}//if
				}//if
			}//for x
		}//for y
		
		a = board.dollsleft / 10;
		b = board.dollsleft % 10;
		
		if(a > 0){
			goInfo = GameObject.Find("GameInfo/Dolls/digit0");
			goInfo.SetActive(false);
			goInfo = GameObject.Find("GameInfo/Dolls/digit1");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[a];
			goInfo.SetActive(true);
			goInfo = GameObject.Find("GameInfo/Dolls/digit2");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[b];
			goInfo.SetActive(true);
		}else{
			goInfo = GameObject.Find("GameInfo/Dolls/digit0");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[b];
			goInfo.SetActive(true);
			goInfo = GameObject.Find("GameInfo/Dolls/digit1");
			goInfo.SetActive(false);
			goInfo = GameObject.Find("GameInfo/Dolls/digit2");
			goInfo.SetActive(false);
		}//if else
		
		
	}//setdollsleft
	
	
	/// <summary>
	/// Shows the pins still to be found, `Pins - pinsfound`, with no grid scan.
	/// </summary>
	private void setpinsleft(MVBoard board){
		int g;
		
		GameObject goInfo;
		int a;
		int b;
		
		g = board.Pins - board.pinsfound;
		a = g / 10;
		b = g % 10;
		
		// A negative difference is logged and shows as 0. For example -3 gives a=0 and b=-3, which
		// is set to 0 and takes the one-digit path.
		if(b < 0){
			print("Negative pins");
			b = 0;
		}
		
		if(a > 0){
			goInfo = GameObject.Find("GameInfo/Pins/digit0");
			goInfo.SetActive(false);
			goInfo = GameObject.Find("GameInfo/Pins/digit1");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[a];
			goInfo.SetActive(true);
			goInfo = GameObject.Find("GameInfo/Pins/digit2");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[b];
			goInfo.SetActive(true);
		}else{
			goInfo = GameObject.Find("GameInfo/Pins/digit0");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[b];
			goInfo.SetActive(true);
			goInfo = GameObject.Find("GameInfo/Pins/digit1");
			goInfo.SetActive(false);
			goInfo = GameObject.Find("GameInfo/Pins/digit2");
			goInfo.SetActive(false);
		}//if else
		
	}//setpinsleft
	
	
	/// <summary>
	/// Counts open spots whose active remove layer is a web.
	/// </summary>
	private void setwebsleft(MVBoard board){
		int x;
		int y;
		
		GameObject goInfo;
		int a;
		int b;
		
		board.websleft = 0;
		
		for(y = 0;y < 11;y++){
			for(x = 0;x < 11;x++){
				if(board.Spots[x,y].wall == wallisopen){
					if(board.Spots[x,y].removeactive == true){
						if(board.Spots[x,y].remove == removewebID){
							board.websleft++;
						}
					}//if
				}//if
			}//for x
		}//for y
		
		a = board.websleft / 10;
		b = board.websleft % 10;
		
		if(a > 0){
			goInfo = GameObject.Find("GameInfo/Webs/digit0");
			goInfo.SetActive(false);
			goInfo = GameObject.Find("GameInfo/Webs/digit1");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[a];
			goInfo.SetActive(true);
			goInfo = GameObject.Find("GameInfo/Webs/digit2");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[b];
			goInfo.SetActive(true);
		}else{
			goInfo = GameObject.Find("GameInfo/Webs/digit0");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[b];
			goInfo.SetActive(true);
			goInfo = GameObject.Find("GameInfo/Webs/digit1");
			goInfo.SetActive(false);
			goInfo = GameObject.Find("GameInfo/Webs/digit2");
			goInfo.SetActive(false);
		}//if else
		
	}//setwebsleft
	
	
	
	/// <summary>
	/// Counts open spots whose remove layer is one of the three clean IDs.
	/// </summary>
	private void setcleanleft(MVBoard board){
		int x;
		int y;
		
		GameObject goInfo;
		int a;
		int b;
		
		board.cleanleft = 0;
		
		for(y = 0;y < 11;y++){
			for(x = 0;x < 11;x++){
				if(board.Spots[x,y].wall == wallisopen){
					if(board.Spots[x,y].removeactive == true){
						if(board.Spots[x,y].remove == removeclean0ID){
							board.cleanleft++;
						}else if(board.Spots[x,y].remove == removeclean1ID){
							board.cleanleft++;
						}else if(board.Spots[x,y].remove == removeclean2ID){
							board.cleanleft++;
						}
					}//if
				}//if
			}//for x
		}//for y
		
		a = board.cleanleft / 10;
		b = board.cleanleft % 10;
		
		if(a > 0){
			goInfo = GameObject.Find("GameInfo/Clean/digit0");
			goInfo.SetActive(false);
			goInfo = GameObject.Find("GameInfo/Clean/digit1");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[a];
			goInfo.SetActive(true);
			goInfo = GameObject.Find("GameInfo/Clean/digit2");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[b];
			goInfo.SetActive(true);
		}else{
			goInfo = GameObject.Find("GameInfo/Clean/digit0");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[b];
			goInfo.SetActive(true);
			goInfo = GameObject.Find("GameInfo/Clean/digit1");
			goInfo.SetActive(false);
			goInfo = GameObject.Find("GameInfo/Clean/digit2");
			goInfo.SetActive(false);
		}//if else
		
	}//setcleanleft
	
	
	/// <summary>
	/// Counts open spots whose active block is white wax or either of the two red wax IDs.
	/// </summary>
	private void setwaxleft(MVBoard board){
		int x;
		int y;
		
		GameObject goInfo;
		int a;
		int b;
		
		board.waxleft = 0;
		
		for(y = 0;y < 11;y++){
			for(x = 0;x < 11;x++){
				if(board.Spots[x,y].wall == wallisopen){
					if(board.Spots[x,y].blockactive == true){
						if(board.Spots[x,y].block == blockIDwax_white0){
							board.waxleft++;
						}else if(board.Spots[x,y].block == blockIDwax_red0){
							board.waxleft++;
						}
						else if(board.Spots[x,y].block == blockIDwax_red1){
							board.waxleft++;
						}
					}//if
				}//if
			}//for x
		}//for y
		
		a = board.waxleft / 10;
		b = board.waxleft % 10;
		
		if(a > 0){
			goInfo = GameObject.Find("GameInfo/Wax/digit0");
			goInfo.SetActive(false);
			goInfo = GameObject.Find("GameInfo/Wax/digit1");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[a];
			goInfo.SetActive(true);
			goInfo = GameObject.Find("GameInfo/Wax/digit2");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[b];
			goInfo.SetActive(true);
		}else{
			goInfo = GameObject.Find("GameInfo/Wax/digit0");
			goInfo.GetComponent<SpriteRenderer>().sprite = spritedigitssmall[b];
			goInfo.SetActive(true);
			goInfo = GameObject.Find("GameInfo/Wax/digit1");
			goInfo.SetActive(false);
			goInfo = GameObject.Find("GameInfo/Wax/digit2");
			goInfo.SetActive(false);
		}//if else
		
	}//setwaxleft
	
	/// <summary>
	/// Removes the editor options menu if one exists. Clearing the field makes later calls do
	/// nothing.
	/// </summary>
	private void deactivateoptionsmenu(){
		
		if(gobjEditorOptions != null){
			// Unity delays `Destroy` until the end of the frame, so the rename keeps the object
			// from matching its old name in the meantime.
			gobjEditorOptions.name = "destroy";
			Destroy(gobjEditorOptions,0f);
			gobjEditorOptions = null;
		}
		
		
	}//deactivateoptionsmenu
}//maingame
