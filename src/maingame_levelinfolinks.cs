/*
 * Handles pointer hit-testing for the level-type filter, the large level-info panel and the
 * in-game options popup, and also spreads web tiles on web boards and uploads a packed board
 * through a single HTTP POST. Every hit test works the same way: convertdisplaytoscreenxy turns a
 * renderer's world-space bounds center into screen coordinates, leaving them in the shared fields
 * convx and convy, and a box of half the bounds size on each side is compared with the pointer.
 * Press events switch on HL highlight children, and release events clear them and run the action.
 * The shared mouseeventtype field is reset to 0 once a matching event is taken. syncednetworkcall
 * and syncednetworkcomplete form a pair that shares the network* fields: the first may park
 * gamestate in gamestatesyncreturn, and the second restores it before handling the reply.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Text;

using Facebook.Unity;

using BestHTTP;

public partial class maingame : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Acts only on release. It tests tiles Type0 through Type10, and a hit either opens the search
	/// screen (for the boardtypenone slot) or starts a listing download filtered by the tile index.
	/// </summary>
	void checklistlevelssearchtypelinks(int mx, int my)
	{
		//Listlevels
		if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
		{
			// Cleared before any tile is tested, so the event counts as handled even when the
			// pointer misses every tile.
			mouseeventtype = 0;

			// The tile index i is the value stored in listlevelstype2, so tile order in the scene
			// must match the board type numbering.
			for (int i = 0; i < 11; i++)
			{
				GameObject gobj = GameObject.Find ("Level_Type_Filter/GameTypes/Type" + i);
				// The box is the converted center plus or minus half the bounds size. For example,
				// center (200,300) with size 80x40 gives x 160..240 and y 280..320. The
				// comparisons are strict, so a pointer exactly on an edge misses.
				convertdisplaytoscreenxy (gobj.GetComponent<Renderer> ().bounds.center.x, gobj.GetComponent<Renderer> ().bounds.center.y, 1.0f);
				float left = convx - gobj.GetComponent<Renderer> ().bounds.size.x / 2f;
				float right = convx + gobj.GetComponent<Renderer> ().bounds.size.x / 2f;
				float top = convy - gobj.GetComponent<Renderer> ().bounds.size.y / 2f;
				float bottom = convy + gobj.GetComponent<Renderer> ().bounds.size.y / 2f;
				if (mx > left && mx < right && my > top && my < bottom)
				{
					playsound(13);
					if (i == boardtypenone)
					{
						// The break ends the loop so no further tiles are tested once the screen
						// has switched to search.
						destroylistlevelssearchtype ();
						gamestate = gamestatelistlevelssearch; 
						initlistlevelsearch ();	
						break;
					}
					else
					{
						destroylistlevelssearchtype();
						gamestate = gamestatelistlevels;
						// Old entries are removed before the filter type is stored and the new
						// download begins.
						destroylistentries();
						listlevelstype2 = i;
						initdownloadlistlevels(listtypeleveltype, 0L);
					}
				}
			}
		}
	}

	/// <summary>
	/// Handles input for the large level-info panel. Presses only highlight a button, and releases
	/// perform its action. Nothing happens while listlevelinfostatus is anything but none.
	/// </summary>
	void checklistlevelinfolinks(int mx, int my)
	{
		// Statuses such as listlevelinfostatusshrinkmoreby, set on release below, block all panel
		// input until the status returns to none.
		if (listlevelinfostatus != listlevelinfostatusnone)
		{
			return;
		}
		GameObject gobj;
		//List_Levels_Level_Large Links Mouse Down
		if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
		{
			mouseeventtype = 0;
			// The share button is only tested on press while logged in to Facebook, so a
			// logged-out press gives no highlight. The release test below still runs and starts a
			// login.
			if (FB.IsLoggedIn)
			{
				// The buttons are tested in order: share, scores, more-by, report. The first hit
				// shows its HL child and returns, so one press lights at most one of these.
				gobj = GameObject.Find ("List_Levels_Level_Large/Button_Share");
				convertdisplaytoscreenxy (gobj.GetComponent<Renderer> ().bounds.center.x, gobj.GetComponent<Renderer> ().bounds.center.y, 1.0f);
				float left = convx - gobj.GetComponent<Renderer> ().bounds.size.x / 2f;
				float right = convx + gobj.GetComponent<Renderer> ().bounds.size.x / 2f;
				float top = convy - gobj.GetComponent<Renderer> ().bounds.size.y / 2f;
				float bottom = convy + gobj.GetComponent<Renderer> ().bounds.size.y / 2f;
				if (mx > left && mx < right && my > top && my < bottom)
				{
					GameObject.Find ("List_Levels_Level_Large/Button_Share/HL").SetActive(true);
					return;
				}
			}
			gobj = GameObject.Find("List_Levels_Level_Large/Button_Scores");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float left2 = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			float right2 = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			float top2 = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			float bottom2 = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left2 && mx < right2 && my > top2 && my < bottom2)
			{
				GameObject.Find("List_Levels_Level_Large/Button_Scores/HL").SetActive(true);
				return;
			}
			gobj = GameObject.Find("List_Levels_Level_Large/Button_MoreBy");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float left3 = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			float right3 = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			float top3 = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			float bottom3 = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left3 && mx < right3 && my > top3 && my < bottom3)
			{
				GameObject.Find("List_Levels_Level_Large/Button_MoreBy/HL").SetActive(true);
				return;
			}
			gobj = GameObject.Find("List_Levels_Level_Large/Button_Report");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float left4 = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			float right4 = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			float top4 = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			float bottom4 = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left4 && mx < right4 && my > top4 && my < bottom4)
			{
				GameObject.Find("List_Levels_Level_Large/Button_Report/HL").SetActive(true);
				return;
			}
			// The four action buttons are stored as pairs: [i,0] is the button and [i,1] is its
			// highlight. This loop does not return, so every button under the pointer lights.
			for (int i = 0; i < 4; i++)
			{
				convertdisplaytoscreenxy(gobjListLevelInfoButton[i, 0].GetComponent<Renderer>().bounds.center.x, gobjListLevelInfoButton[i, 0].GetComponent<Renderer>().bounds.center.y, 1.0f);
				float left2h = convx - gobjListLevelInfoButton[i, 0].GetComponent<Renderer>().bounds.size.x / 2f;
				float right2h = convx + gobjListLevelInfoButton[i, 0].GetComponent<Renderer>().bounds.size.x / 2f;
				float top2h = convy - gobjListLevelInfoButton[i, 0].GetComponent<Renderer>().bounds.size.y / 2f;
				float bottom2h = convy + gobjListLevelInfoButton[i, 0].GetComponent<Renderer>().bounds.size.y / 2f;
				if (mx > left2h && mx < right2h && my > top2h && my < bottom2h)
				{
					gobjListLevelInfoButton[i, 1].SetActive(true);
				}
			}
		}
		//List_Levels_Level_Large Links Mouse Up
		if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
		{
			mouseeventtype = 0;
			// Each named button's highlight is switched off just before that button is tested.
			GameObject.Find("List_Levels_Level_Large/Button_Share/HL").SetActive(false);
			gobj = GameObject.Find("List_Levels_Level_Large/Button_Share");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			float right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			float top = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			float bottom = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left && mx < right && my > top && my < bottom)
			{
				// When logged in, the current DownloadBoard is shared by its id and name.
				// Otherwise the same release starts the Facebook login instead.
				if (FB.IsLoggedIn)
				{
					FBShareLevel(DownloadBoard.LevelID, DownloadBoard.Name);
				} else
				{
					FBLogin();
				}
				return;
			}
			GameObject.Find("List_Levels_Level_Large/Button_Scores/HL").SetActive(false);
			gobj = GameObject.Find("List_Levels_Level_Large/Button_Scores");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float left2 = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			float right2 = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			float top2 = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			float bottom2 = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left2 && mx < right2 && my > top2 && my < bottom2)
			{
				initshowtopscores();
				return;
			}
			GameObject.Find("List_Levels_Level_Large/Button_MoreBy/HL").SetActive(false);
			gobj = GameObject.Find("List_Levels_Level_Large/Button_MoreBy");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float left3 = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			float right3 = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			float top3 = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			float bottom3 = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left3 && mx < right3 && my > top3 && my < bottom3)
			{
				// Closes the panel and sets the shrink status, which makes the guard at the top
				// ignore input. It also hides the fade overlay.
				cancellistlevelinfo();
				listlevelinfostatus = listlevelinfostatusshrinkmoreby;
				gobjFadeMisc.SetActive(false);
				return;
			}
			GameObject.Find("List_Levels_Level_Large/Button_Report/HL").SetActive(false);
			gobj = GameObject.Find("List_Levels_Level_Large/Button_Report");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float left4 = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			float right4 = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			float top4 = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			float bottom4 = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left4 && mx < right4 && my > top4 && my < bottom4)
			{
				// Opens the report flow for the level on show, with gamestatedestinationnone as
				// the destination.
				initreportlevel(DownloadBoard.LevelID, gamestatedestinationnone);
				return;
			}
			// Action index mapping: 0 plays, 1 remixes or edits, 2 calls initsaveplay, and 3
			// cancels the panel.
			for (int i = 0; i < 4; i++)
			{
				convertdisplaytoscreenxy(gobjListLevelInfoButton[i, 0].GetComponent<Renderer>().bounds.center.x, gobjListLevelInfoButton[i, 0].GetComponent<Renderer>().bounds.center.y, 1.0f);
				float left2h = convx - gobjListLevelInfoButton[i, 1].GetComponent<Renderer>().bounds.size.x / 2f;
				float right2h = convx + gobjListLevelInfoButton[i, 1].GetComponent<Renderer>().bounds.size.x / 2f;
				float top2h = convy - gobjListLevelInfoButton[i, 1].GetComponent<Renderer>().bounds.size.y / 2f;
				float bottom2h = convy + gobjListLevelInfoButton[i, 1].GetComponent<Renderer>().bounds.size.y / 2f;
				if (mx > left2h && mx < right2h && my > top2h && my < bottom2h)
				{
					gobjListLevelInfoButton[i, 1].SetActive(false);
                    if (i == 3)
                    {
                        cancellistlevelinfo();
                    }
                    if (i == 2)
					{
						initsaveplay();
					}
					if (i == 1)
					{
						removebannerads();
						// The level's creator (AccountID equal to CreatorID) goes straight to
						// editing, and anyone else goes through the remix info screen.
						if (gamedata.AccountID != DownloadBoard.CreatorID)
						{
							initremixinfo();
						} else
						{
							editlistlevelinfo();
						}
					}
					if (i == 0)
					{
						removebannerads();
						playlistlevelinfo();
					}
				}
				// Every action button's highlight is turned off on each release, whether it was
				// hit or not.
				gobjListLevelInfoButton[i, 1].SetActive(false);
			}
		}
	}

	/// <summary>
	/// Options popup input. On press, the music, sound, tutorial and hint toggles flip at once and
	/// are saved, and the two buttons light their HL. On release, those two buttons either update
	/// the HandleOptions slide state or reset tutorial and hints.
	/// </summary>
	void checkoptionslinks(int mx, int my)
	{
		GameObject gobj;
		float left;
		float right;
		float top;
		float bottom;

		//InGame Optionss Menu
		if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
		{
			mouseeventtype = 0;
			// None of these tests returns early, so every control whose box contains the pointer
			// reacts to the same press.
			gobj = GameObject.Find("Options/Popup/Music/options_on");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			top = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			bottom = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left && mx < right && my > top && my < bottom)
			{
				playsound (13);
				gamedata.musicflag = !gamedata.musicflag;
				// Turning music back on queues lastmusicid as the next track. A value of -1 means
				// none is recorded, and nothing is queued.
				if (gamedata.musicflag && lastmusicid != -1)
				{
					nextmusicid = lastmusicid;
				}
				// Each toggle is written out at once through savedatafile, so it survives a
				// restart without a separate save step.
				savedatafile();
			}
			gobj = GameObject.Find("Options/Popup/Sound/options_on");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			top = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			bottom = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left && mx < right && my > top && my < bottom)
			{
				playsound (13);
				gamedata.soundflag = !gamedata.soundflag;
				savedatafile();
			}
			gobj = GameObject.Find("Options/Popup/Tutorial/options_on");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			top = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			bottom = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left && mx < right && my > top && my < bottom)
			{					
				playsound (13);
				gamedata.tutorialflag = !gamedata.tutorialflag;
				savedatafile();
			}
			gobj = GameObject.Find("Options/Popup/Hints/options_on");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			top = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			bottom = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left && mx < right && my > top && my < bottom)
			{
				playsound (13);
				gamedata.hintflag = !gamedata.hintflag;
				savedatafile();
			}
			// For the two buttons, the hit box is measured from the HL child itself rather than
			// from the button.
			gobj = GameObject.Find("Options/Popup/Button/HL");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			top = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			bottom = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left && mx < right && my > top && my < bottom)
			{
				gobj.SetActive(true);
			}
			gobj = GameObject.Find("Options/Popup/Button2/HL");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			top = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			bottom = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left && mx < right && my > top && my < bottom)
			{
				gobj.SetActive(true);
			}
		}
		if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
		{
			mouseeventtype = 0;
			// Both highlights are cleared before the release tests, so neither stays lit whatever
			// the pointer hits.
			GameObject.Find("Options/Popup/Button/HL").SetActive(false);
			GameObject.Find("Options/Popup/Button2/HL").SetActive(false);
			gobj = GameObject.Find("Options/Popup/Button/HL");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			top = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			bottom = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left && mx < right && my > top && my < bottom)
			{
				playsound(6);
				gobj = GameObject.Find("Options");
				// The Options object's HandleOptions component is driven through its slidestate
				// field; 2 is the value this button sets.
				gobj.GetComponent<HandleOptions>().slidestate = 2;
			}
			gobj = GameObject.Find("Options/Popup/Button2/HL");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			top = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			bottom = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if (mx > left && mx < right && my > top && my < bottom)
			{
				playsound(6);
				resettutorialandhints();
			}
		}
	}

	/// <summary>
	/// Clears tutorial and hint progress, then saves once, so both resets persist together.
	/// </summary>
	void resettutorialandhints()
	{
		resettutorial();
		resethints();
		savedatafile();
	}

	/// <summary>
	/// Takes a free slot from Specials; when getspecialindex gives -1, nothing is created. The slot
	/// starts on the given board spot at that spot's screen position, gets its destination, then
	/// gets a Poison_Spirit prefab drawn at specialslayer + 10.
	/// </summary>
	void createpoisonspiritfloat(MVBoard board, int sx, int sy)
	{
		int index = getspecialindex ();
		if (index != -1)
		{
			Specials [index].active = true;
			Specials [index].status = specialpoisonspiritfloat;
			Specials [index].xloc = sx;
			Specials [index].yloc = sy;
			Specials [index].addgoop = false;
			Specials [index].scrxloc = board.Spots [sx, sy].scrxloc;
			Specials [index].scryloc = board.Spots [sx, sy].scryloc;
			// The slot index is passed after its start spot and screen position are stored.
			setpoisonspiritfloatdestination (board, index);
			Specials [index].gobj = Instantiate (Resources.Load ("prefab/Poison_Spirit", typeof(GameObject))) as GameObject;
			convertscreentodisplayxy(Specials [index].scrxloc, Specials [index].scryloc, 1.0f);
			Specials[index].gobj.transform.position = new Vector3(convx, convy, specialslayer + 10f);
			playsoundmanual (0);
		}
	}

	/// <summary>
	/// On web boards, picks a random spot that holds web and grows web from it. Route 0 covers that
	/// spot with a web over-layer, and routes 1 to 4 spread web onto the left, right, upper or
	/// lower neighbour.
	/// </summary>
	void checkexpandweb(MVBoard board)
	{
		int tries;
		int x2;
		int y2;
		int route;
		bool foundtarget;
		int attempt;

		if (board.Type != boardtypeweb)
		{
			return;
		}

		x2 = 0;
		y2 = 0;
		route = 0;
		foundtarget = false;
		attempt = 0;
		// Up to 1001 random picks. Random.Range with ints excludes the maximum, so x2 and y2 fall
		// in 1..9 and neighbours in 0..10, which Spots must cover.
		for (tries = 0; tries <= 1000; tries++)
		{
			x2 = 1 + Random.Range (0, 9);
			y2 = 1 + Random.Range (0, 9);
			if (board.Spots [x2, y2].active && (board.Spots [x2, y2].status == pieceidle) && board.Spots [x2, y2].removeactive)
			{
				if (board.Spots [x2, y2].remove == removewebID)
				{
					// Starts at a random route 0..4 and cycles through six attempts, so every
					// route is tried. For example, a start at 3 that fails at 3 and 4 but passes
					// at 0 ends with route 0 on the picked spot.
					route = Random.Range (0, 5);
					attempt = 0;
					while (attempt <= 5)
					{
						if (route == 0 && canovergrowweb (board, x2, y2))
						{
							foundtarget = true;
							break;
						}
						// Neighbour routes move x2 or y2 onto the neighbour, so after the search
						// x2,y2 always name the spot to change.
						if (route == 1 && canexpandweb (board, x2 - 1, y2))
						{
							x2--;
							foundtarget = true;
							break;
						}
						if (route == 2 && canexpandweb (board, x2 + 1, y2))
						{
							x2++;
							foundtarget = true;
							break;
						}
						if (route == 3 && canexpandweb (board, x2, y2 - 1))
						{
							y2--;
							foundtarget = true;
							break;
						}
						if (route == 4 && canexpandweb (board, x2, y2 + 1))
						{
							y2++;
							foundtarget = true;
							break;
						}
						route++;
						if (route > 4)
						{
							route = 0;
						}
						attempt++;
					}
				}
				// foundtarget only becomes true inside the web branch, so the outer loop ends only
				// on success or after all tries.
				if (foundtarget)
				{
					break;
				}
			}
		}
		if (!foundtarget)
		{
			return;
		}

		// The route kept from the search decides the layer. Route 0 sets the web sprite on the
		// over layer, and any other route sets web as the neighbour's remove layer.
		if (route == 0)
		{
			// Builds the over object on first use, parented under the board root and given a
			// SpriteRenderer.
			if (board.Spots[x2, y2].gobjOver == null)
			{
				board.Spots[x2, y2].gobjOver = new GameObject();
				board.Spots[x2, y2].gobjOver.name = "Game Piece Over";
				board.Spots[x2, y2].gobjOver.transform.SetParent(board.TheBoard.transform);
				board.Spots[x2, y2].gobjOver.AddComponent<SpriteRenderer>();
				board.Spots[x2, y2].gobjOver.GetComponent<SpriteRenderer>().sprite = new Sprite();
			}
			board.Spots [x2, y2].gobjOver.GetComponent<SpriteRenderer> ().sprite = spriteeditorovers [overwebID];
			convertscreentodisplayxy(board.Spots[x2, y2].scrxloc, board.Spots[x2, y2].scryloc, 1.0f);
			board.Spots[x2, y2].gobjOver.transform.position = new Vector3(convx, convy, overslayer);
			board.Spots[x2, y2].gobjOver.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			board.Spots[x2, y2].gobjOver.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			board.Spots[x2, y2].gobjOver.SetActive(false);
			// The spot's flags are set to match the sprite just placed, with overactive and over
			// now marking web.
			board.Spots[x2, y2].overactive = true;
			board.Spots[x2, y2].over = overwebID;
			board.Spots[x2, y2].gobjOver.SetActive(true);
		}
		else
		{
			// Same lazy build for the remove layer on the neighbour spot.
			if (board.Spots[x2, y2].gobjRemove == null)
			{
				board.Spots[x2, y2].gobjRemove = new GameObject();
				board.Spots[x2, y2].gobjRemove.name = "Game Piece Remove";
				board.Spots[x2, y2].gobjRemove.transform.SetParent(board.TheBoard.transform);
				board.Spots[x2, y2].gobjRemove.AddComponent<SpriteRenderer>();
				board.Spots[x2, y2].gobjRemove.GetComponent<SpriteRenderer>().sprite = new Sprite();
			}
			board.Spots [x2, y2].gobjRemove.GetComponent<SpriteRenderer> ().sprite = spriteremoves [removewebID];
			convertscreentodisplayxy(board.Spots[x2, y2].scrxloc, board.Spots[x2, y2].scryloc, 1.0f);
			board.Spots[x2, y2].gobjRemove.transform.position = new Vector3(convx, convy, removeslayer);
			board.Spots[x2, y2].gobjRemove.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			board.Spots[x2, y2].gobjRemove.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			board.Spots[x2, y2].gobjRemove.SetActive(false);
			board.Spots[x2, y2].removeactive = true;
			board.Spots[x2, y2].remove = removewebID;
			board.Spots[x2, y2].gobjRemove.SetActive(true);
		}
	}

	/// <summary>
	/// A spot can be overgrown when it is active and idle, holds web as its remove, and has no over
	/// or block. The later item checks override an earlier true, so empty and poison items are
	/// always refused.
	/// </summary>
	bool canovergrowweb(MVBoard board, int tx, int ty)
	{
		bool valid;

		valid = false;
		//Must be active
		if (board.Spots [tx, ty].active)
		{
			//Must be idle
			if (board.Spots [tx, ty].status == pieceidle)
			{
				//Can cover remove
				if (board.Spots[tx, ty].removeactive && (board.Spots[tx, ty].remove == removewebID) && !board.Spots[tx, ty].overactive && !board.Spots[tx, ty].blockactive)
				{
					valid = true;
				}
				//Cannot cover empty
				if (board.Spots[tx, ty].item == itemempty)
				{
					valid = false;
				}
				//Cannot cover poison
				if (board.Spots[tx, ty].item == itempoison)
				{
					valid = false;
				}
			}
		}
		return valid;
	}

	/// <summary>
	/// A spot can receive spreading web when it is active, idle, and has no remove and no block.
	/// Unlike canovergrowweb, its item is not checked.
	/// </summary>
	bool canexpandweb(MVBoard board, int tx, int ty)
	{
		bool valid;

		valid = false;
		//Must be active
		if (board.Spots[tx, ty].active)
		{
			//Must be idle
			if (board.Spots[tx, ty].status == pieceidle)
			{
				//No remove
				if (!board.Spots[tx, ty].removeactive && !board.Spots[tx, ty].blockactive)
				{
					valid = true;
				}
			}
		}
		return valid;
	}

	/// <summary>
	/// Prepares the board with fixhidden, marks it touched and packs it into BoardPacked. It then
	/// builds the JSON with account and level fields and posts it through the locking call, with
	/// the upload error message and the editor as the error destination.
	/// </summary>
	void uploadboardtoserver(MVBoard board)
	{
		JSONObject jsondata;

		fixhidden(board);
		board.Touched = true;
		packboard(board, true);
		jsondata = new JSONObject();
		jsondata.put("Action", mvactionupload);
		jsondata.put("AID", gamedata.AccountID);
		jsondata.put("Admin", gamedata.Admin);
		jsondata.put("Source", UnitySource);
		jsondata.put("Account", gamedata.DeviceID);
		jsondata.put("UserName", gamedata.UserName);
		jsondata.put("Email", gamedata.Email);
		jsondata.put("PushID", gamedata.PushID);
		jsondata.put("LevelID", board.LevelID);
		jsondata.put("CName", board.CreatorName);
		jsondata.put("AdminFlag", board.AdminFlag);
		jsondata.put("LevelData", board.BoardPacked);
		// The final true, true arguments ask for an error to be shown on failure and for the game
		// state to be locked while the request runs.
		syncednetworkcall(jsondata.toString(), neterrormsguploadlevel, neterrordesteditor, true, true);
	}

	/// <summary>
	/// Allows one call at a time and returns false without sending while networkactive is set. It
	/// stores the error settings in fields for the completion path. When locking, it parks
	/// gamestate and switches to gamestatenetworking, then posts the UTF-8 body and shows a
	/// centered network icon. It returns true once the request is sent.
	/// </summary>
	bool syncednetworkcall(string data, int errmsg, int errdest, bool errshow, bool netlock)
	{
		//Cannot start new network call if one is active
		if (networkactive)
		{
			return false;
		}
		networkerrormsg = errmsg;
		networkerrordest = errdest;
		networkshowerror = errshow;
		networklocked = netlock;
		networkactive = true;
		if (networklocked)
		{
			// This saved state is what syncednetworkcomplete puts back when the reply arrives.
			gamestatesyncreturn = gamestate;
			gamestate = gamestatenetworking;
		}
		request = new HTTPRequest(new System.Uri(gameurl), HTTPMethods.Post, syncednetworkcomplete);
		// Both the connect timeout and the overall request timeout use httpnetworktimeout seconds.
		request.ConnectTimeout = System.TimeSpan.FromSeconds(httpnetworktimeout);
		request.Timeout = System.TimeSpan.FromSeconds(httpnetworktimeout);
		request.RawData = Encoding.UTF8.GetBytes(data);
		request.Send();
		// The start time is taken in milliseconds right after Send.
		networkconnectstart = CurrentTimeMillis();
		//Icon
		gobjNetworkIcon = Instantiate(Resources.Load("prefab/NetworkIcon", typeof(GameObject))) as GameObject;
		// The icon sits at the screen center. For example, a 1080x1920 screen places it at
		// (540,960).
		convertscreentodisplayxy(wxsize / 2.0f, wysize / 2.0f, 1.0f);
		gobjNetworkIcon.transform.position = new Vector3(convx, convy, networkiconlayer);
		return true;
	}

	/// <summary>
	/// Completion callback. It clears networkactive first, so a new call can be started from the
	/// reply handling. It then removes the icon and restores the parked state if the call was
	/// locking, and dispatches on the request's final state.
	/// </summary>
	void syncednetworkcomplete(HTTPRequest req, HTTPResponse res)
	{
		networkactive = false;
		if (gobjNetworkIcon != null)
		{
			Destroy(gobjNetworkIcon, 0f);
			gobjNetworkIcon = null;
		}
		if (networklocked)
		{
			// The state is restored before processnetworkdata runs, so the handler starts from the
			// pre-call state and may move on from it.
			gamestate = gamestatesyncreturn;
		}
		networklocked = false;
		// All four failure states lead to initsyncednetworkerror, with the error settings stored
		// at send time still in their fields. Any other state does nothing.
		switch (req.State)
		{
		// The request finished without any problem.
		case HTTPRequestStates.Finished:
			// The response body is decoded as UTF-8, as the request was sent.
			processnetworkdata(System.Text.Encoding.UTF8.GetString(res.Data));
			break;
		case HTTPRequestStates.Error:
			initsyncednetworkerror();
			break;
		case HTTPRequestStates.Aborted:
			initsyncednetworkerror();
			break;
		case HTTPRequestStates.ConnectionTimedOut:
			initsyncednetworkerror();
			break;
		case HTTPRequestStates.TimedOut:
			initsyncednetworkerror();
			break;
		}
	}

	void managesyncurl()
	{
	}
}
