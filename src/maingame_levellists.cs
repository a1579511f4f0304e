/*
 * Runs the level-list screens, the saved play-board slots and the pop-ups around a level: the
 * board-save confirm fade, the level intro, level complete and the options menu. Saved boards are
 * packed strings in gamedata, and an online listing arrives as JSON. Both are laid out as
 * two-column boxes whose centres and hit rectangles live in the parallel arrays listxloc, listyloc
 * and listboxbutton*. Choosing a board copies its packed string into DownloadBoard. The per-frame
 * handlers step alpha or scale by deltaTime and change gamestate once an animation ends. The
 * conversion helpers write convx/convy, and callers read those fields straight after each call.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Facebook.Unity;

public partial class maingame : MonoBehaviour, IStoreListener {

	/// <summary>
	/// Steps the Enter_Board pop-up fade once per frame. Each rate is its target amount divided by
	/// the fade time, so it arrives on schedule whatever the frame rate. For example, an amount of
	/// 1 over 0.5 s adds 2 × deltaTime per frame.
	/// </summary>
	private void handleplaysaveboardconfirm(MVBoard board) {
		float df;
		GameObject gobj;
		if(fadestate == fadestatefadein1) {
			df = fadefadeamountfade / fadefadeintime1;
			df *= UnityEngine.Time.deltaTime;
			fade3alpha += df;
			df = fadefadeamount1 / fadefadeintime1;
			df *= UnityEngine.Time.deltaTime;
			fade1alpha += df;

			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Spirit");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);
			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Box");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);
			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Text1");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);
			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Text2");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);
			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Button0/Text1");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);
			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Button0/buttondown");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);
			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Button1/Text1");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);
			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Button1/buttondown");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);

			// The fade-in is not clamped, so alpha can pass its target by up to one frame's step.
			// The state turns static only on the frame where fade1alpha is strictly above
			// fadefadeamount1, and that is also when the spirit glow is switched on.
			if(fade1alpha > fadefadeamount1) {
				fadestate = fadestatestatic;
				gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Spirit");
				gobj.GetComponent<SpiritGlow>().active = true;
			}
		}
		if(fadestate == fadestatefadeout) {
			df = fadefadeamountfade / fadefadeouttime1;
			df *= UnityEngine.Time.deltaTime;
			fade3alpha -= df;
			// The clamp to zero lets the exact equality test below fire. Without it, alpha would
			// go negative and the pop-up would never close.
			if(fade3alpha < 0f) {
				fade3alpha = 0f;
			}
			// fade1alpha falls at fadefadeamount3 per fadefadeouttime1 seconds.
			df = fadefadeamount3 / fadefadeouttime1;
			df *= UnityEngine.Time.deltaTime;
			fade1alpha -= df;
			if(fade1alpha < 0f) {
				fade1alpha = 0f;
			}

			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Spirit");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);
			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Box");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);
			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Text1");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);
			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Text2");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);
			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Button0/Text1");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);
			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Button0/buttondown");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);
			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Button1/Text1");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);
			gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Button1/buttondown");
			gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade1alpha);

			// Only once the content is fully transparent is the fade layer hidden, the editor
			// input object dropped and gamestate moved to gamestateplaysaveboard.
			if(fade1alpha == 0f) {
				gobjFade.SetActive(false);
				if(gobjEditorInput != null) {
					UnityEngine.Object.Destroy(gobjEditorInput, 0f);
					gobjEditorInput = null;
				}
				gamestate = gamestateplaysaveboard;
			}
		}

		// The backdrop is written on every call, so in the static state it holds whatever
		// fade3alpha reached.
		gobj = (GameObject)UnityEngine.GameObject.Find("Enter_Board/Fade");
		gobj.GetComponent<UnityEngine.Renderer>().material.color = new Color(1f, 1f, 1f, fade3alpha);
	}

	/// <summary>
	/// Packs the board with a false flag (the editor save uses true) and fills slot index. The slot
	/// is marked active and not completed, then the data file is written. index must lie inside the
	/// slot arrays, which initloadplay creates with 10 entries.
	/// </summary>
	private void saveplayboard(MVBoard board, int index) {
		packboard(board, false);
		gamedata.PlayBoards[index] = board.BoardPacked;
		gamedata.PlayBoardsActive[index] = 1;
		gamedata.PlayBoardsComp[index] = 0;
		savedatafile();
	}

	/// <summary>
	/// Returns early if the list already exists, so calling it twice keeps one list and does not
	/// reset the buttons.
	/// </summary>
	private void activatelistlevels() {
		if(gobjListLevels != null) {
			return;
		}
		gobjListLevels = (GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("prefab/List_Levels", typeof(GameObject)));
		gobjListLevels.name = "List_Levels";
		gobjListLevels.transform.position = new Vector3(0f, 0f, listlayer);
		GameObject gobj = (GameObject)GameObject.Find("List_Levels/Header/Text");
		TextMesh txtmsh = gobj.GetComponent<TextMesh>();
		txtmsh.text = listlevelsheader;

		// For Button0 to Button2, a button missing from the prefab is marked inactive. Each button
		// found is moved to the middle of the margin on its own side of the list.
		for(int i = 0; i < 3; i++) {
			listbuttonactive[i] = false;
			gobjListButtons[i] = (GameObject)GameObject.Find("List_Levels/Button"+i);
			if(gobjListButtons[i] != null) {
				listbuttonactive[i] = true;
				GameObject gOHL = (GameObject)GameObject.Find("List_Levels/Button"+i+"/HL");
				gOHL.SetActive(false);
				float xloc;

				// Converts to screen space so the side test can compare against half the screen
				// width. convy from this call is passed back unchanged, so only x moves.
				convertdisplaytoscreenxy(gobjListButtons[i].transform.position.x, gobjListButtons[i].transform.position.y, 1f);
				if(convx < (wxsize/2f)) {
					// Left margin: its centre lies between leftedge and listxlocinit -
					// listxlocsize. For example, leftedge 0, listxlocinit 400 and listxlocsize 300
					// give a gap of 100 and a centre of 50.
					xloc = listxlocinit - listxlocsize - leftedge;
					xloc /= 2f;
					convertscreentodisplayxy(xloc + leftedge, convy, 1f);
					gobjListButtons[i].transform.position = new Vector3(convx, convy, gobjListButtons[i].transform.position.z);
				}
				else {
					// Right margin: half the gap between the list's right edge and rightedge,
					// measured in from rightedge.
					xloc = rightedge - (listxlocinit + listxlocsize);
					xloc /= 2f;
					convertscreentodisplayxy(rightedge-xloc, convy, 1f);
					gobjListButtons[i].transform.position = new Vector3(convx, convy, gobjListButtons[i].transform.position.z);
				}
			}
		}
	}

	/// <summary>
	/// Safe to call when no list exists; the field is nulled so activatelistlevels will build the
	/// list again.
	/// </summary>
	private void destroylistlevels() {
		if(gobjListLevels != null) {
			UnityEngine.Object.Destroy(gobjListLevels, 0f);
			gobjListLevels = null;
		}
	}

	/// <summary>
	/// Creates the 10-slot storage the first time it is needed. The new Load_Save_List is set to
	/// fade in from zero and to hand over gamestatelistlevels when its fade completes.
	/// updatesaveplay then fills in the rows.
	/// </summary>
	private void initloadplay() {
		if(gamedata.PlayBoards == null) {
			gamedata.PlayBoards = new string[10];
			gamedata.PlayBoardsActive = new int[10];
		}

		gamestate = gamestateplayloadboard;
		gobjBoardList = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefab/Load_Save_List", typeof(GameObject)));
		gobjBoardList.name = "Load_Save_List";
		gobjBoardList.transform.position = new Vector3(0f, 0f, boardlistlayer);
		gobjBoardList.GetComponent<HandleFadeList>().fadestate = fadestatefadein1;
		gobjBoardList.GetComponent<HandleFadeList>().fade1alpha = 0f;
		gobjBoardList.GetComponent<HandleFadeList>().fade3alpha = 0f;
		gobjBoardList.GetComponent<HandleFadeList>().donestate = gamestatelistlevels;

		GameObject gobj = (GameObject)UnityEngine.GameObject.Find("Load_Save_List/Title");
		TextMesh txtmsh = gobj.GetComponent<TextMesh>();
		txtmsh.text = "Select Board to Play";

		gobj = (GameObject)UnityEngine.GameObject.Find("Load_Save_List/Button0/HL");
		gobj.SetActive(false);

		updatesaveplay();
	}
	/// <summary>
	/// Only starts the fade-out. The HandleFadeList component carries it on from there.
	/// </summary>
	private void exitloadplay() {
		gobjBoardList.GetComponent<HandleFadeList>().fadestate = fadestatefadeout;
	}
	/// <summary>
	/// donestate is set to gamestateignore before the fade-out starts, so the fading list is handed
	/// that state instead of gamestatelistlevels while initmatchplay sets up the match.
	/// </summary>
	private void playfromloadplay(int index) {
		gobjBoardList.GetComponent<HandleFadeList>().donestate = gamestateignore;
		exitloadplay();
		deactivatelistlevel();
		deactivatelistlevelinfo();

		DownloadBoard.BoardPacked = gamedata.PlayBoards[index];
		initmatchplay(gamestateplayfromdownload, DownloadBoard);
	}

	/// <summary>
	/// ORs the pin bit into the mask, so earning a pin again leaves the mask unchanged but replays
	/// the star and its effect. The three known pins light stars 0 to 2, with bursts offset -25, 0
	/// and +25 in screen x from each star's centre. Any other value, including several bits
	/// combined, only sets bits.
	/// </summary>
	private void earnpin(MVBoard board, int pin) {
		board.PinsEarned |= pin;	
		if(pin == pinearnedsolved) {
			gobjGameInfoStars[0].SetActive(true);
			{convertdisplaytoscreenxy(gobjGameInfoStars[0].GetComponent<Renderer>().bounds.center.x, gobjGameInfoStars[0].GetComponent<Renderer>().bounds.center.y, 1f);
			createeffect(-1, "stars_explode", convx - 25f, convy, effectslayer);}
		}
		if(pin == pinearnedcharms) {
			gobjGameInfoStars[1].SetActive(true);
			{convertdisplaytoscreenxy(gobjGameInfoStars[1].GetComponent<Renderer>().bounds.center.x, gobjGameInfoStars[1].GetComponent<Renderer>().bounds.center.y, 1f);
			createeffect(-1, "stars_explode", convx, convy, effectslayer);}
		}
		if(pin == pinearnedmoves) {
			gobjGameInfoStars[2].SetActive(true);
			{convertdisplaytoscreenxy(gobjGameInfoStars[2].GetComponent<Renderer>().bounds.center.x, gobjGameInfoStars[2].GetComponent<Renderer>().bounds.center.y, 1f);
			createeffect(-1, "stars_explode", convx + 25f, convy, effectslayer);}
		}
	}

	/// <summary>
	/// The caller passes the gamestate that the Options prefab hands back when it closes. Both
	/// button highlights start hidden.
	/// </summary>
	private void activateoptionsmenu(int donestate) {
		gamestate = gamestateoptions;
		GameObject gobj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefab/Options", typeof(GameObject)));
		gobj.transform.position = new Vector3(0f, 0f, optionslayer);
		gobj.GetComponent<HandleOptions>().slidestate = 0;
		gobj.GetComponent<HandleOptions>().donestate = donestate;
		gobj.name = "Options";
		
		gobj = (GameObject)GameObject.Find("Options/Popup/Button/HL");
		gobj.SetActive(false);
		gobj = (GameObject)GameObject.Find("Options/Popup/Button2/HL");
		gobj.SetActive(false);
	}

	/// <summary>
	/// Starts the pop-up at scale 0 in substate 0, centred on the game board's screen position.
	/// From here handlelevelcomplete animates it frame by frame.
	/// </summary>
	private void initlevelcomplete(string title, string text) {
		gamestate = gamestatelevelcomplete;
		gamestatetimer = gamestatetimerlevelcompletein1;
		gamestatescale = 0f;
		gamestatestate = 0;

		gobjLevelComplete = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefab/Level_Complete", typeof(GameObject)));
		gobjLevelComplete.name = "Level_Complete";
		convertscreentodisplayxy(gameboardscreenx, gameboardscreeny, 1f);
		gobjLevelComplete.transform.position = new Vector3(convx, convy, touchlayer);
		gobjLevelComplete.transform.localScale = new Vector3(gamestatescale, gamestatescale, 1f);
	}

	/// <summary>
	/// Runs four substates. 0 grows the pop-up by amount1 over in1 seconds; 1 shrinks it by amount2
	/// over in2; 2 holds for gamestatetimerlevelcomplete; 3 shrinks it to zero over the out time.
	/// For example, 1.2 over 0.3 s and then 0.2 over 0.1 s settles near scale 1. When a timer is
	/// reset, any time left over past zero is dropped.
	/// </summary>
	private void handlelevelcomplete(MVBoard board) {
		float df;

		gamestatetimer -= UnityEngine.Time.deltaTime;
		if(gamestatestate == 0) {
			df = gamestatetimerlevelcompleteinamount1 / gamestatetimerlevelcompletein1;
			gamestatescale += (df * UnityEngine.Time.deltaTime);
			gobjLevelComplete.transform.localScale = new Vector3(gamestatescale, gamestatescale, 1f);
			if(gamestatetimer <= 0f) {
				gamestatestate = 1;
				gamestatetimer = gamestatetimerlevelcompletein2;
			}
			return;
		}
		else if(gamestatestate == 1) {
			df = gamestatetimerlevelcompleteinamount2 / gamestatetimerlevelcompletein2;
			gamestatescale -= (df * UnityEngine.Time.deltaTime);
			gobjLevelComplete.transform.localScale = new Vector3(gamestatescale, gamestatescale, 1f);
			if(gamestatetimer <= 0f) {
				gamestatestate = 2;
				gamestatetimer = gamestatetimerlevelcomplete;
			}
			return;
		}
		else if(gamestatestate == 2) {
			if(gamestatetimer <= 0f) {
				gamestatestate = 3;
				gamestatetimer = gamestatetimerlevelcompleteout;
			}
			return;
		}
		else if(gamestatestate == 3) {
			df = gamestatetimerlevelcompleteoutamount / gamestatetimerlevelcompleteout;
			gamestatescale -= (df * UnityEngine.Time.deltaTime);
			if(gamestatescale < 0f) {
				gamestatescale = 0f;
			}
			gobjLevelComplete.transform.localScale = new Vector3(gamestatescale, gamestatescale, 1f);
			// Only the end of substate 3, or a substate above 3, falls through to the teardown
			// below.
			if(gamestatetimer > 0f) {
				return;
			}
		}

		if(gobjLevelComplete != null) {
			UnityEngine.Object.Destroy(gobjLevelComplete, 0f);
			gobjLevelComplete = null;
		}

		// Enters the cascade. One cascade is counted per move left, up to maxcascadeadd; for
		// example, 12 moves with a cap of 8 gives 8.
		gamestate = gamestatecascade;

		cascadeaddcolor = 0;
		cascadestate = cascadestateset;

		cascadecount = board.Moves;
		if(cascadecount > maxcascadeadd) {
			cascadecount = maxcascadeadd;
		}

		cascadetimer = cascadetimerreset;

		// Having 5 or more moves left earns the moves pin on GameBoard.
		if(board.Moves >= 5) {
			earnpin(GameBoard, pinearnedmoves);
		}

		playmusic(4, 0.2f, true);

		checkcontextpopup(tutorialcontext1star, false);
	}

	/// <summary>
	/// Uses the same substate fields and start timer as the level-complete pop-up. It also clears
	/// the pre-selected tarot cards for the new level. board.Type must be a valid index into both
	/// spriteboardtypeicons and boardtypemsg.
	/// </summary>
	private void initlevelintro(MVBoard board) {
		gamestate = gamestatelevelintro;
		gamestatetimer = gamestatetimerlevelcompletein1;
		gamestatescale = 0f;
		gamestatestate = 0;
		for(int i = 0; i < maxintrotarot; i++) {
			GameBoard.SelectPreTarot[i] = 0;
		}

		gobjLevelIntro = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefab/Level_Intro", typeof(GameObject)));
		gobjLevelIntro.name = "Level_Intro";
		gobjLevelIntro.GetComponent<HandleFade>().donestate = gamestatestartlevel;

		GameObject gobj = (GameObject)GameObject.Find("Level_Intro/Intro/Icon");
		gobj.GetComponent<SpriteRenderer>().sprite = spriteboardtypeicons[board.Type];
		TextMesh txtmsh = GameObject.Find("Level_Intro/Intro/Intro_Msg").GetComponent<TextMesh>();
		// The intro message is wrapped by getformatstring to half the width of the Box.
		txtmsh.text = getformatstring(txtmsh, boardtypemsg[board.Type], GameObject.Find("Level_Intro/Box").GetComponent<Renderer>().bounds.size.x * 0.5f);

		convertscreentodisplayxy((wxsize / 2f), (wysize / 2f), 1f);
		gobjLevelIntro.transform.position = new Vector3(convx, convy, levelintrolayer);

		gobj = (GameObject)GameObject.Find("Level_Intro/Button0/HL");
		gobj.SetActive(false);
		gobj = (GameObject)GameObject.Find("Level_Intro/Button1/HL");
		gobj.SetActive(false);

		setlevelintrotarotcards();

		// Shows the level number only when playing from the map, one-based: map level 0 reads
		// "Level 1". For other entry paths the label is hidden.
		if(gamestateplayfrom == gamestateplayfrommap) {
			GameObject.Find("Level_Intro/Intro/Level").GetComponent<TextMesh>().text = "Level " + (currentmaplevel + 1);
		}
		else {
			GameObject.Find("Level_Intro/Intro/Level").SetActive(false);
		}


		playmusic(8, 0.2f, true);
	}

	/// <summary>
	/// Returns early when no intro is open, so it can be called at any time to refresh the cards.
	/// </summary>
	private void setlevelintrotarotcards() {
		GameObject gobj = (GameObject)GameObject.Find("Level_Intro");
		if(gobj == null){
			return;
		}

		TextMesh txtmsh;
		for(int i = 0; i < maxintrotarot; i++) {
			gobj = (GameObject)GameObject.Find("Level_Intro/Intro/Tarot" + i + "/HL");
			gobj.SetActive(false);

			// A card with a count of zero is dimmed to 0.75 alpha and its count bubble hidden. A
			// non-zero count shows full alpha and the count.
			if(gamedata.TarotPre[i] == 0) {
				gobj = (GameObject)GameObject.Find("Level_Intro/Intro/Tarot" + i);
				gobj.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.75f);
				gobj = (GameObject)GameObject.Find("Level_Intro/Intro/Tarot" + i + "/Count_Circle");
				gobj.SetActive(false);
			} else {
				gobj = (GameObject)GameObject.Find("Level_Intro/Intro/Tarot" + i + "/Count_Circle");
				gobj.SetActive(true);
				gobj = (GameObject)GameObject.Find("Level_Intro/Intro/Tarot" + i);
				gobj.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
				gobj = (GameObject)GameObject.Find("Level_Intro/Intro/Tarot" + i + "/Count_Circle/Count");
				txtmsh = gobj.GetComponent<TextMesh>();
				txtmsh.text = "" + gamedata.TarotPre[i];
			}
		}
	}

	/// <summary>
	/// Both this and destroylevelfail also remove the life banner. Every destroy helper here is
	/// safe to call repeatedly.
	/// </summary>
	private void destroylevelintro() {
		destroylifebanner();
		if(gobjLevelIntro != null) {
			UnityEngine.Object.Destroy(gobjLevelIntro, 0f);
			gobjLevelIntro = null;
		}
	}
	
	private void destroylevelfail() {
		destroylifebanner();
		if(gobjLevelFail != null) {
			UnityEngine.Object.Destroy(gobjLevelFail, 0f);
			gobjLevelFail = null;
		}
	}

	private void destroylevelfinal() {
		if(gobjLevelFinal != null) {
			UnityEngine.Object.Destroy(gobjLevelFinal, 0f);
			gobjLevelFinal = null;
		}
	}

	private void destroysolvestats() {
		if(gobjSolveStats != null) {
			UnityEngine.Object.Destroy(gobjSolveStats, 0f);
			gobjSolveStats = null;
		}
	}

	/// <summary>
	/// Lists the locally saved boards and hides the third button. Active slots are packed into
	/// boxes with no gaps: listcount counts the boxes, and listID maps each box back to its slot.
	/// For example, if slots 1 and 4 are active they become boxes 0 and 1 with listID 1 and 4.
	/// </summary>
	private void initlistlevelfromsaved() {
		listlevelplayfrom = gamestateplayfromsave;
		listyloccurrent = 0f;
		gamestate = gamestatelistlevels;
		activatelistlevels();
		gobjListButtons[2].SetActive(false);
		listbuttonactive[2] = false;
		
		listcount = 0;
		listlevelsheader = "My Saved Levels";
		GameObject gobj = (GameObject)GameObject.Find("List_Levels/Header/Text");
		TextMesh txtmsh = gobj.GetComponent<TextMesh>();
		txtmsh.text = listlevelsheader;
		
		for(int i = 0; i < 10; i++) {
			// Takes a copy of every slot's active flag, including inactive slots.
			TempBoardsActive[i] = gamedata.PlayBoardsActive[i];
			if(gamedata.PlayBoardsActive[i] != 0) {
				string gobjdata = "List_Levels_Level(" + listcount + ")";
				gobjListBox[listcount, 0] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefab/List_Levels_Level", typeof(GameObject)));
				gobjListBox[listcount, 0].name = gobjdata;
				
				gobjListBox[listcount, 1] = (GameObject)GameObject.Find(gobjdata+"/LevelMoves_Text");
				gobjListBox[listcount, 2] = (GameObject)GameObject.Find(gobjdata+"/LevelName_Text");
				gobjListBox[listcount, 3] = (GameObject)GameObject.Find(gobjdata+"/LevelType_Text");
				gobjListBox[listcount, 4] = (GameObject)GameObject.Find(gobjdata+"/LevelIcon");

				// The packed board is parsed as JSON for its Name, Moves, Type, Difficulty and
				// PRLike fields.
				JSONObject jobj = new JSONObject(gamedata.PlayBoards[i]);
				listactive[listcount] = true;
				listID[listcount] = i;
				listfrom[listcount] = listfromlocal;
				
				gobj = gobjListBox[listcount, 2];
				txtmsh = gobj.GetComponent<TextMesh>();
				txtmsh.text = jobj.getString("Name");

				gobj = gobjListBox[listcount, 1];
				txtmsh = gobj.GetComponent<TextMesh>();
				txtmsh.text = "" + jobj.getInt("Moves");

				int typ = jobj.getInt("Type");
				gobj = gobjListBox[listcount, 4];
				// An out-of-range Type keeps the prefab's default icon.
				if(typ >= 0 && typ < spriteboardtypeicons.Length) {
					gobj.GetComponent<SpriteRenderer>().sprite = spriteboardtypeicons[typ];
				}
				
				// Two-column layout: even boxes go left and odd boxes right, with row = index / 2.
				// For example, box 3 sits in the right column, row 1, at listylocinit +
				// listyloclevelsize.
				if((listcount % 2) == 0) {
					listxloc[listcount] = listxlocinit - listxlocsize / 2f;
				}
				else {
					listxloc[listcount] = listxlocinit + listxlocsize / 2f;
				}
				listyloc[listcount] = listylocinit + (listcount / 2) * listyloclevelsize;				
				
				// The hit rectangle is half the renderer size either side of the unscrolled
				// centre. listyloccurrent is not included, so any scroll offset has to be applied
				// by the code that tests it.
				listboxbuttonx1[listcount] = listxloc[listcount] - gobjListBox[listcount, 0].GetComponent<Renderer>().bounds.size.x / 2f;
				listboxbuttonx2[listcount] = listxloc[listcount] + gobjListBox[listcount, 0].GetComponent<Renderer>().bounds.size.x / 2f;
				listboxbuttony1[listcount] = listyloc[listcount] - gobjListBox[listcount, 0].GetComponent<Renderer>().bounds.size.y / 2f;
				listboxbuttony2[listcount] = listyloc[listcount] + gobjListBox[listcount, 0].GetComponent<Renderer>().bounds.size.y / 2f;
				
				convertscreentodisplayxy(listxloc[listcount], listyloc[listcount], 1f);
				gobjListBox[listcount, 0].transform.position = new Vector3(convx, convy, listlevellayer);
				
				gobjListBox[listcount, 0].SetActive(true);
				
				// Pin j stays visible only when j is at most the difficulty: a difficulty of 3
				// shows Pin1 to Pin3.
				int difficulty = jobj.getInt("Difficulty");
				for(int j = 1; j < 6; j++) {
					gobj = (GameObject)GameObject.Find(gobjdata+"/Pin"+j);
					if(difficulty < j) {
						gobj.SetActive(false);
					}
				}

				// PRLike is in tenths of a star, and 0 is used when it is missing. For example, 37
				// gives 3 whole stars and 7 tenths, which is at least 5, so Star_1 to Star_3 and
				// Star_4_Half show.
				int spiritlike = 0;
				if(!jobj.isNull("PRLike")) {
					spiritlike = jobj.getInt("PRLike");
				}
				int rating = spiritlike;
				int ratingwhole = rating / 10;
				int ratinghalf = (rating % 10);
				for(int j = 1; j < 6; j++) {
					gobj = (GameObject)GameObject.Find(gobjdata+"/Rating_Stars/Star_"+j);
					if(ratingwhole < j) {
						gobj.SetActive(false);
					}
					gobj = (GameObject)GameObject.Find(gobjdata+"/Rating_Stars/Star_"+j+"_Half");
					if(ratingwhole == (j - 1)) {
						if(ratinghalf < 5) {
							gobj.SetActive(false);
						}
					} else {
						gobj.SetActive(false);
					}
				}

				listcount++;
			}
		}
	}

	/// <summary>
	/// ind is a box index. listID turns it into the save slot, and the info pop-up is anchored at
	/// the box centre with the current scroll offset added.
	/// </summary>
	private void getlevelfromlocal(int ind) {
		listlevelinfoxloc = listxloc[ind];
		listlevelinfoyloc = listyloc[ind] + listyloccurrent;
		listlevelinfoindex = ind;
		DownloadBoard.BoardPacked = gamedata.PlayBoards[(int)listID[ind]];
		initlistlevelinfo();
	}

	/// <summary>
	/// There is a single edit slot. The board is packed with a true flag into gamedata.boardstr and
	/// the file is saved.
	/// </summary>
	private void saveeditboard() {
		packboard(EditBoard, true);
		gamedata.boardstr = EditBoard.BoardPacked;
		savedatafile();
	}

	/// <summary>
	/// Builds the list from an online listing. A null argument reuses the listing cached in
	/// listlevelsstring, and that cache is rewritten on every call. BoardList holds the array as a
	/// JSON string, which is parsed a second time here.
	/// </summary>
	private void initlistlevel(JSONObject jobj) {
		createbannerad();
		if(jobj == null) {
			jobj = new JSONObject(listlevelsstring);
		}
		listlevelplayfrom = gamestateplayfromdownload;
		listlevelsstring = jobj.toString();
		listyloccurrent = 0f;
		int c = 0;
		LastID = 0;
		JSONArray jarr = null;
		gamestate = gamestatelistlevels;
		activatelistlevels();
		if(!jobj.isNull("BoardCount")){
			c = jobj.getInt("BoardCount");
		}
		if(!jobj.isNull("LastID")) {
			LastID = jobj.getLong("LastID");
		}
		if(!jobj.isNull("BoardList")) {
			jarr = new JSONArray(jobj.getString("BoardList"));
		}

		// The third button shows only when LastID is non-zero and the page is full. With a
		// ListLimit of 20, 20 entries show it and 13 hide it.
		if(LastID == 0 || c < ListLimit) {
			gobjListButtons[2].SetActive(false);
			listbuttonactive[2] = false;
		}
		else {
			gobjListButtons[2].SetActive(true);
			listbuttonactive[2] = true;
		}

		listlevelsheader = listlevelsheaderstrings[listlevelstype];
		// For the user-levels type, the header names the creator.
		if(listlevelstype == listtypeuserlevels) {
			listlevelsheader = "Levels from : " + listlevelscreator;
		}
		GameObject gobj = (GameObject)GameObject.Find("List_Levels/Header/Text");
		TextMesh txtmsh = gobj.GetComponent<TextMesh>();
		txtmsh.text = listlevelsheader;
		
		// The count is BoardCount, set to zero when there is no BoardList or the count is
		// negative, and capped at the rows in gobjListBox. BoardList must hold at least that many
		// entries.
		listcount = c;
		if(jarr == null || listcount < 0) {
			listcount = 0;
		}
		if(listcount > gobjListBox.GetLength(0)) {
			listcount = gobjListBox.GetLength(0);
		}
		JSONObject jboard = new JSONObject();

		for(int i = 0; i < listcount; i++) {
			string gobjdata = "List_Levels_Level(" + i + ")";
			gobjListBox[i, 0] = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefab/List_Levels_Level", typeof(GameObject)));
			gobjListBox[i, 0].name = gobjdata;
			
				gobjListBox[i, 1] = (GameObject)GameObject.Find(gobjdata+"/LevelMoves_Text");

				gobjListBox[i, 2] = (GameObject)GameObject.Find(gobjdata+"/LevelName_Text");

				gobjListBox[i, 3] = (GameObject)GameObject.Find(gobjdata+"/LevelType_Text");

				gobjListBox[i, 4] = (GameObject)GameObject.Find(gobjdata+"/LevelIcon");

			jboard = jarr.getJSONObject(i);
			listactive[i] = true;
			// In this list listID holds the online board ID, not a save slot. listfrom records
			// which of the two a box uses.
			listID[i] = jboard.getInt("ID");
			listfrom[i] = listfromonline;
			
			gobj = gobjListBox[i, 2];
			txtmsh = gobj.GetComponent<TextMesh>();
			txtmsh.text = jboard.getString("Name");
			
			gobj = gobjListBox[i, 1];
			txtmsh = gobj.GetComponent<TextMesh>();
			txtmsh.text = "" + jboard.getInt("Moves");

			int typ = jboard.getInt("Type");
			gobj = gobjListBox[i, 4];
			if(typ >= 0 && typ < spriteboardtypeicons.Length) {
				gobj.GetComponent<SpriteRenderer>().sprite = spriteboardtypeicons[typ];
			}

			if((i % 2) == 0) {
				listxloc[i] = listxlocinit - listxlocsize / 2f;
			}
			else {
				listxloc[i] = listxlocinit + listxlocsize / 2f;
			}
			listyloc[i] = listylocinit + (i / 2) * listyloclevelsize;
			
			listboxbuttonx1[i] = listxloc[i] - gobjListBox[i, 0].GetComponent<Renderer>().bounds.size.x / 2f;
			listboxbuttonx2[i] = listxloc[i] + gobjListBox[i, 0].GetComponent<Renderer>().bounds.size.x / 2f;
			listboxbuttony1[i] = listyloc[i] - gobjListBox[i, 0].GetComponent<Renderer>().bounds.size.y / 2f;
			listboxbuttony2[i] = listyloc[i] + gobjListBox[i, 0].GetComponent<Renderer>().bounds.size.y / 2f;
			
			convertscreentodisplayxy(listxloc[i], listyloc[i], 1f);
			gobjListBox[i, 0].transform.position = new Vector3(convx, convy, listlevellayer);

			// The online listing uses the key "Diff" where saved boards use "Difficulty", and it
			// reads PRLike without checking for null.
			int difficulty = jboard.getInt("Diff");
			for(int j = 1; j < 6; j++) {
				gobj = (GameObject)GameObject.Find(gobjdata+"/Pin"+j);
				if(difficulty < j) {
					gobj.SetActive(false);
				}
			}

			float rating = (float)jboard.getInt("PRLike");
			int ratingwhole = ((int)rating) / 10;
			int ratinghalf = ((int)rating % 10);
			for(int j = 1; j < 6; j++) {
				gobj = (GameObject)GameObject.Find(gobjdata+"/Rating_Stars/Star_"+j);
				if(ratingwhole < j) {
					gobj.SetActive(false);
				}
				gobj = (GameObject)GameObject.Find(gobjdata+"/Rating_Stars/Star_"+j+"_Half");
				if(ratingwhole == (j - 1)) {
					if(ratinghalf < 5) {
						gobj.SetActive(false);
					}
				} else {
					gobj.SetActive(false);
				}
			}

		}
	}

	/// <summary>
	/// nomove is true only when the board offers neither a move nor a shuffle.
	/// </summary>
	private void initoutofmoves() {
		bool nomove = false;
		if(!isthereamove(GameBoard) && !isthereashuffle(GameBoard)) {
			nomove = true;
		}
		initnomovesleft(nomove);
	}

}
