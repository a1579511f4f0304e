/*
 * Runs several maingame screens and rules: the coin-store purchase confirmation, fitting dolls
 * onto an 11x11 board grid, the level search panels, life counting and regeneration, the
 * report-level dialog with its admin server actions, the restoring of account data, and the
 * out-of-lives dialog. The doll methods share the dollgrid occupancy array and the reusable
 * DollsGrid entries: setmaxdolls and finddollplaces fill them, willdollplaceongrid tests a
 * rectangle before placedollongrid marks it, and aredollscovered later reads the entries. Each
 * dialog handler works in two phases. A press highlights the button under the pointer and stores
 * its number in inputbuttonpressed. A release acts only when it lands inside the button that was
 * pressed.
 */
using UnityEngine;
using System;
using Facebook.Unity;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Handles taps on the purchase confirmation panel. On a press, each button whose box holds the
	/// pointer gets its HL highlight and its number stored. On a release, both highlights are
	/// cleared first. Then Button0 only closes the panel, while Button1 closes it and buys the
	/// item, in each case only if that same button was pressed.
	/// </summary>
	private void checkcoinstoreconfirmlinks(int mx, int my, int mx2, int my2)
	{
		float xmin, xmax, ymin, ymax;
		
		// Pointer events are ignored unless the panel is in its waiting state.
		if (storeitemstatus != storeitemstatuswait)
		{
			return;
		}
		
		if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
		{
			// Zeroing mouseeventtype consumes the event, so the same press or release is not
			// handled again on a later call.
			mouseeventtype = 0;
			GameObject.Find ("Confirm_Purchase/Button0/HL").SetActive (false);
			GameObject.Find ("Confirm_Purchase/Button1/HL").SetActive (false);
			
			GameObject goobj = GameObject.Find ("Confirm_Purchase/Button0");
			// convertdisplaytoscreenxy leaves the button centre in convx/convy, and the box
			// reaches half the renderer size to each side. For example, a centre of (400,300) with
			// a size of 100x40 gives x from 350 to 450 and y from 280 to 320. The comparisons are
			// strict, so points on the edge miss.
			convertdisplaytoscreenxy(goobj.GetComponent<Renderer>().bounds.center.x, goobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			xmin = (convx - (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			xmax = (convx + (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			ymin = (convy - (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			ymax = (convy + (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			if (mx > xmin && mx < xmax && my > ymin && my < ymax && inputbuttonpressed == 0)
			{
				storeitemstatus = storeitemstatusclose;
				// Setting the close status and reloading storeitemtimer from storeitemtimerset
				// hands the panel over to the closing logic. The purchase below runs after this,
				// in the same call.
				storeitemtimer = storeitemtimerset;
				return;
			}
			
			goobj = GameObject.Find ("Confirm_Purchase/Button1");
			convertdisplaytoscreenxy(goobj.GetComponent<Renderer>().bounds.center.x, goobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			xmin = (convx - (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			xmax = (convx + (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			ymin = (convy - (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			ymax = (convy + (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			if (mx > xmin && mx < xmax && my > ymin && my < ymax && inputbuttonpressed == 1)
			{
				storeitemstatus = storeitemstatusclose;
				storeitemtimer = storeitemtimerset;
				purchasecoinitem();
				return;
			}
		}
		
		if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
		{
			mouseeventtype = 0;
			
			// The two buttons are tested one after the other, so if a point fell inside both
			// boxes, Button1 would be the one recorded.
			GameObject goobj = GameObject.Find ("Confirm_Purchase/Button0");
			convertdisplaytoscreenxy(goobj.GetComponent<Renderer>().bounds.center.x, goobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			xmin = (convx - (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			xmax = (convx + (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			ymin = (convy - (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			ymax = (convy + (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			if (mx > xmin && mx < xmax && my > ymin && my < ymax)
			{
				goobj = GameObject.Find ("Confirm_Purchase/Button0/HL");
				goobj.SetActive (true);
				inputbuttonpressed = 0;
			}
			
			goobj = GameObject.Find ("Confirm_Purchase/Button1");
			convertdisplaytoscreenxy(goobj.GetComponent<Renderer>().bounds.center.x, goobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			xmin = (convx - (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			xmax = (convx + (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			ymin = (convy - (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			ymax = (convy + (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			if (mx > xmin && mx < xmax && my > ymin && my < ymax)
			{
				goobj = GameObject.Find ("Confirm_Purchase/Button1/HL");
				goobj.SetActive (true);
				inputbuttonpressed = 1;
			}
		}
	}
	
	/// <summary>
	/// Takes the cost from the coin balance by passing a negative amount to givecoins, then adds
	/// the bought quantity to a tarot count. No balance check happens here. Items 0–4 go to
	/// TarotPre at the same index and later items go to TarotPost at item minus 5, so item 6 adds
	/// to TarotPost[1]. The matching display is refreshed and the data is saved.
	/// </summary>
	private void purchasecoinitem()
	{
		givecoins(-coinstorecost[coinstoreitem, storeitemcurrent]);
		if (coinstoreitem < 5)
		{
			// pre-level
			gamedata.TarotPre[coinstoreitem] += coinstorequantity[coinstoreitem, storeitemcurrent];
			setlevelintrotarotcards();
		}
		else
		{
			// post-level
			gamedata.TarotPost[coinstoreitem - 5] += coinstorequantity[coinstoreitem, storeitemcurrent];
			updatetarotingame();
		}
		savedatafile();
	}

	/// <summary>
	/// Works out how many dolls of a doll or boss-doll board can sit on the grid at once without
	/// overlapping, stores that in board.DollsMax, and lowers board.Dolls to fit. It runs only when
	/// recalcdolls is set, and clears that flag first, so it runs once per request.
	/// </summary>
	private void setmaxdolls(MVBoard board)
	{
		if (board.Type != boardtypedoll && board.Type != boardtypebossdoll)
		{
			return;
		}
		
		if (!board.recalcdolls)
		{
			return;
		}
		board.recalcdolls = false;
		
		// A zero doll count is raised to 1 here, but the clamp at the end can still lower it to 0
		// when nothing fits.
		if (board.Dolls == 0)
		{
			board.Dolls = 1;
		}
		
		// clear grid
		for (int i = 0; i < 11; i++)
		{
			for (int j = 0; j < 11; j++)
			{
				dollgrid[i, j] = 0;
			}
		}
		
		dollgridentries = 0;
		for (int i = 0; i < 11; i++)
		{
			for (int j = 0; j < 11; j++)
			{
				// Only spots with dollactive set and dollID2 equal to 1 become entries, each at
				// that spot's coordinates. DollsGrid objects are created on first need and reused
				// after that.
				if (board.Spots[i, j].dollactive && board.Spots[i, j].dollID2 == 1)
				{
					if (DollsGrid[dollgridentries] == null)
					{
						DollsGrid[dollgridentries] = new MVDoll();
					}
					DollsGrid[dollgridentries].Doll = board.Spots[i, j].doll;
					DollsGrid[dollgridentries].Dollx = i;
					DollsGrid[dollgridentries].Dolly = j;
					// Column 0 of dollsizes holds the width for each doll type, and column 1 holds
					// the height.
					DollsGrid[dollgridentries].xsize = dollsizes[DollsGrid[dollgridentries].Doll, 0];
					DollsGrid[dollgridentries].ysize = dollsizes[DollsGrid[dollgridentries].Doll, 1];
					DollsGrid[dollgridentries].placed = 0;
					
					dollgridentries++;
				}
			}
		}

		int maxpossibledolls = 0;
		int currentdolls;
		int loopandshuffle, loop;
		int index;
		// Randomised greedy search with up to 2000 trials. Each trial clears the grid and the
		// placed flags, then places entries in random order until one fails. The best count from
		// any trial is kept.
		for (loopandshuffle = 0; loopandshuffle < 2000; loopandshuffle++)
		{
			currentdolls = 0;
			
			for (int i = 0; i < 11; i++)
			{
				for (int j = 0; j < 11; j++)
				{
					dollgrid[i, j] = 0;
				}
			}
			for (loop = 0; loop < dollgridentries; loop++)
			{
				DollsGrid[loop].placed = 0;
			}
			
			for (loop = 0; loop < dollgridentries; loop++)
			{
				// The scan starts at a random entry. Placed entries are skipped forward, wrapping
				// past the end.
				index = UnityEngine.Random.Range(0, dollgridentries);
				
				int j;
				for (j = 0; j < dollgridentries; j++)
				{
					// An unplaced entry that does not fit is tried again without index moving. The
					// remaining passes of j therefore all fail, and j reaches dollgridentries,
					// which ends the trial at the first doll that does not fit.
					if (DollsGrid[index].placed == 0)
					{
						if (willdollplaceongrid(index))
						{
							placedollongrid(index);
							DollsGrid[index].placed = 1;
							currentdolls++;
							break;
						}
					}
					else
					{
						index++;
						if (index >= dollgridentries)
						{
							index = 0;
						}
					}
				}
				if (j == dollgridentries)
				{
					break;
				}
			}
			
			if (currentdolls > maxpossibledolls)
			{
				maxpossibledolls = currentdolls;
			}
			
			// loop equals dollgridentries only when every entry was placed, which no trial can
			// beat, so the search stops. With zero entries this is true at once: DollsMax becomes
			// 0 and Dolls is clamped from 1 down to 0.
			if (loop == dollgridentries)
			{
				break;
			}
		}
		
		board.DollsMax = maxpossibledolls;
		if (board.Dolls > board.DollsMax)
		{
			board.Dolls = board.DollsMax;
		}
	}
	
	/// <summary>
	/// Returns true only if every cell of the entry's rectangle in dollgrid is zero, starting at
	/// (Dollx, Dolly) and spanning xsize by ysize. For example, an entry at (3,4) of size 2x1
	/// checks (3,4) and (4,4). The loops stop at the first occupied cell.
	/// </summary>
	private bool willdollplaceongrid(int ind)
	{
		int i, j;
		bool willfit = true;
		for (i = 0; i < DollsGrid[ind].xsize; i++)
		{
			for (j = 0; j < DollsGrid[ind].ysize; j++)
			{
				if (dollgrid[DollsGrid[ind].Dollx + i, DollsGrid[ind].Dolly + j] != 0)
				{
					willfit = false;
					break;
				}
			}
			if (willfit == false)
			{
				break;
			}
		}
		return willfit;
	}
	
	/// <summary>
	/// Marks the rectangle as occupied without checking it. Callers run willdollplaceongrid first
	/// so that placements never overlap.
	/// </summary>
	private void placedollongrid(int ind)
	{
		for (int i = 0; i < DollsGrid[ind].xsize; i++)
		{
			for (int j = 0; j < DollsGrid[ind].ysize; j++)
			{
				dollgrid[DollsGrid[ind].Dollx + i, DollsGrid[ind].Dolly + j] = 1;
			}
		}
	}
	
	/// <summary>
	/// Builds one DollsGrid entry for each of the board.DollsCount dolls in Dolls. It then repeats
	/// random placement attempts until board.Dolls of them fit without overlap, leaving those
	/// entries with placed set to 1 and their cells marked in dollgrid. There is no cap on
	/// attempts, so board.Dolls must be a count that can fit.
	/// </summary>
	private void finddollplaces(MVBoard board)
	{
		dollgridentries = 0;
		for (int i = 0; i < board.DollsCount; i++)
		{
			if (DollsGrid[dollgridentries] == null)
			{
				DollsGrid[dollgridentries] = new MVDoll();
			}
			
			DollsGrid[dollgridentries].Doll = Dolls[i].Doll;
			DollsGrid[dollgridentries].Dollx = Dolls[i].Dollx;
			DollsGrid[dollgridentries].Dolly = Dolls[i].Dolly;
			DollsGrid[dollgridentries].xsize = dollsizes[DollsGrid[dollgridentries].Doll, 0];
			DollsGrid[dollgridentries].ysize = dollsizes[DollsGrid[dollgridentries].Doll, 1];
			DollsGrid[dollgridentries].placed = 0;
			dollgridentries++;
		}
		
		bool success = false;
		while (success == false)
		{
			int i;
			for (i = 0; i < 11; i++)
			{
				for (int j = 0; j < 11; j++)
				{
					dollgrid[i, j] = 0;
				}
			}
			for (i = 0; i < dollgridentries; i++)
			{
				DollsGrid[i].placed = 0;
			}
			
			for (i = 0; i < board.Dolls; i++)
			{
				// The start index is random within the whole set of DollsCount entries, and it
				// advances past placed entries with wrap-around, as in setmaxdolls.
				int index = UnityEngine.Random.Range(0, board.DollsCount);
				
				int j;
				for (j = 0; j < board.DollsCount; j++)
				{
					if (DollsGrid[index].placed == 0)
					{
						if (willdollplaceongrid(index))
						{
							placedollongrid(index);
							DollsGrid[index].placed = 1;
							break;
						}
					}
					else
					{
						index++;
						if (index >= board.DollsCount)
						{
							index = 0;
						}
					}
				}
				// When no doll could be placed, the attempt is dropped. i then stays below
				// board.Dolls, so the while loop tries again from an empty grid.
				if (j == board.DollsCount)
				{
					break;
				}
			}
			if (i == board.Dolls)
			{
				success = true;
				break;
			}
		}
	}

	/// <summary>
	/// Returns true only if every cell of every DollsGrid entry up to board.DollsCount is covered.
	/// A cell counts as covered by an active overlay whose type overcancoverdoll marks with 1, or
	/// by an active remove or block. Any uncovered cell makes the result false.
	/// </summary>
	private bool aredollscovered(MVBoard board)
	{
		int i, j, x, y, xx, yy;
		int xsize = 1;
		int ysize = 1;
		
		// A null first entry means no placement exists yet, so dolls are placed and counted before
		// the check.
		if (DollsGrid[0] == null)
		{
			finddollplaces(board);
			countdolls(board);
		}
		
		bool retval = true;
		for (i = 0; i < board.DollsCount; i++)
		{
			x = DollsGrid[i].Dollx;
			y = DollsGrid[i].Dolly;
			
			xsize = dollsizes[DollsGrid[i].Doll, 0];
			ysize = dollsizes[DollsGrid[i].Doll, 1];
			
			for (xx = 0; xx < xsize; xx++)
			{
				for (yy = 0; yy < ysize; yy++)
				{
					bool isCovered = false;
					
					if (board.Spots[x + xx, y + yy].overactive && overcancoverdoll[board.Spots[x + xx, y + yy].over] == 1)
					{
						isCovered = true;
					}
					if (board.Spots[x + xx, y + yy].removeactive || board.Spots[x + xx, y + yy].blockactive)
					{
						isCovered = true;
					}
					
					if (isCovered == false)
					{
						retval = false;
						break;
					}
				}
			}
		}
		
		return retval;
	}
	
	///// lists /////
	private void activatelistlevelssearch()
	{
		// Returns early if the panel already exists, so repeated calls do not stack copies of the
		// prefab.
		if (gobjListLevelsSearch != null)
		{
			return;
		}
		
		// Creates the search panel from its prefab and places it at y = -50 on listsearchlayer.
		gobjListLevelsSearch = (GameObject)Instantiate(Resources.Load("prefab/Level_Choice", typeof(GameObject)));
		gobjListLevelsSearch.name = "Level_Choice";

		gobjListLevelsSearch.transform.position = new Vector3(0.0f, -50.0f, listsearchlayer);
		
		// Looks up Button0 to Button11 by name. A button missing from the prefab stays marked
		// inactive.
		for (int i = 0; i < 12; i++)
		{
			listsearchbuttonactive[i] = false;
			gobjListSearchButtons[i] = GameObject.Find("Level_Choice/Button" + i);
			if (gobjListSearchButtons[i] != null)
			{
				listsearchbuttonactive[i] = true;
			}
		}
		
		// The admin, reported and reparse buttons are hidden and marked inactive, so the input
		// code can skip them.
		gobjListSearchButtons[listlevelbuttonadmin].SetActive(false);
		listsearchbuttonactive[listlevelbuttonadmin] = false;
		gobjListSearchButtons[listlevelbuttonreported].SetActive(false);
		listsearchbuttonactive[listlevelbuttonreported] = false;
		gobjListSearchButtons[listlevelbuttonreparse].SetActive(false);
		listsearchbuttonactive[listlevelbuttonreparse] = false;
		
		levelsearchscale = 0.5f;
		levelsearchalpha = 1.0f;
	}
	
	private void destroylistlevelssearch()
	{
		// The reference is set to null after Destroy so that activatelistlevelssearch builds the
		// panel again next time.
		if (gobjListLevelsSearch != null)
		{
			Destroy (gobjListLevelsSearch, 0.0f);
			gobjListLevelsSearch = null;
		}
	}
	
	private void initlistlevelsearch()
	{
		// The state is switched before the panel is built. The activate call does nothing if the
		// panel is already present.
		gamestate = gamestatelistlevelssearch;
		activatelistlevelssearch();
	}
	
	private void initlistlevelsearchtype()
	{
		gamestate = gamestatelistlevelssearchtype;
		activatelistlevelssearchtype();
	}

	private void activatelistlevelssearchtype()
	{
		// Like the search panel, this one is built only once until destroylistlevelssearchtype
		// clears the reference.
		if (gobjListLevelsSearchType != null)
		{
			return;
		}
		
		gobjListLevelsSearchType = (GameObject)Instantiate(Resources.Load("prefab/Level_Type_Filter", typeof(GameObject)));
		gobjListLevelsSearchType.name = "Level_Type_Filter";

		gobjListLevelsSearchType.transform.position = new Vector3(0.0f, 0.0f, listsearchlayer);
	}
	
	private void destroylistlevelssearchtype()
	{
		if (gobjListLevelsSearchType != null)
		{
			Destroy (gobjListLevelsSearchType, 0.0f);
			gobjListLevelsSearchType = null;
		}
	}

	private void loadmoreby(MVBoard board)
	{
		// Clears the current list and sets the creator filter before starting the download, so the
		// request is made for this board's creator.
		destroylistentries();
		listlevelsuserID = board.CreatorID;
		listlevelscreator = board.CreatorName;
		initdownloadlistlevels(listtypeuserlevels, 0);
	}

	/////////////// lives ///////////////
	private void handlelives()
	{
		// Adds at most one life per call, once SingleLifeTime has passed since LifeTimer1. The
		// timer moves forward by exactly SingleLifeTime rather than being reset to now, so extra
		// time carries over. For example, with 30 minutes per life and 70 minutes passed, one call
		// adds a life and leaves 40 minutes counted, the next adds another, and 10 minutes remain.
		long curLifeTimer = CurrentTimeMillis() - gamedata.LifeTimer1;
		if (curLifeTimer < SingleLifeTime)
		{
			return;
		}
		
		// At the maximum, neither the lives nor the timer change. uselife restarts the timer when
		// the count drops below the maximum.
		if (gamedata.Lives >= MaxGameLives)
		{
			return;
		}
		
		gamedata.Lives++;
		gamedata.LifeTimer1 += SingleLifeTime;
		savedatafile();
	}

	private void uselife()
	{
		// While unlimitedtime is nonzero, lives are refilled to the maximum and the method returns
		// before savedatafile.
		if (gamedata.unlimitedtime != 0)
		{
			gamedata.Lives = MaxGameLives;
			return;
		}
		else
		{
			if (gamedata.Lives < 1)
			{
				return;
			}
		
			// Spending the first life from a full count starts the regeneration timer at this
			// moment.
			if (gamedata.Lives == MaxGameLives)
			{
				gamedata.LifeTimer1 = CurrentTimeMillis();
			}
			gamedata.Lives--;
		}
		savedatafile();
	}

	/// <summary>
	/// Returns one life up to the maximum. Unlike handlelives, it leaves LifeTimer1 untouched.
	/// </summary>
	private void restorelife()
	{
		if (gamedata.unlimitedtime != 0)
		{
			gamedata.Lives = MaxGameLives;
			return;
		}
		else
		{
			if (gamedata.Lives >= MaxGameLives)
			{
				return;
			}
			gamedata.Lives++;
		}
		savedatafile();
	}

	private void destroychildpieces(GameObject gobj)
	{
		if (gobj == null)
		{
			return;
		}
		
		int count = gobj.transform.childCount;
		for (int i = 0; i < count; i++)
		{
			// Unity's Destroy removes objects at the end of the frame, so childCount and the
			// GetChild indices stay valid during this loop.
			Destroy(gobj.transform.GetChild(i).gameObject, 0.0f);
		}
	}
	
	private void initreportlevel(long LID, int destination)
	{
		// Remembers the level so the report can be sent later, then shows the dialog in the centre
		// of the screen, fading in from zero alpha.
		LevelBeingReported = LID;
		gobjReport = (GameObject)Instantiate(Resources.Load("prefab/Report_Level", typeof(GameObject)));
		gobjReport.name = "Report_Level";

		convertscreentodisplayxy(wxsize / 2.0f, wysize / 2.0f, 1.0f);
		gobjReport.transform.position = new Vector3(convx, convy, clearboardlayer);

		gobjReport.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1;
		gobjReport.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0.0f;
		gobjReport.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0.0f;
		gobjReport.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0.0f;
		
		// donestate is taken from the current gamestate before gamestate is changed below. This
		// order makes the dialog return to the screen it was opened from when no destination is
		// given.
		if (destination == gamestatedestinationnone)
		{
			gobjReport.GetComponent<HandleFadeWithSpirit>().donestate = gamestate;
		}
		else
		{
			gobjReport.GetComponent<HandleFadeWithSpirit>().donestate = destination;
		}
		
		gamestate = gamestatereportlevel;
		
		GameObject goobj;
		goobj = GameObject.Find ("Report_Level/Button0/HL");
		goobj.SetActive (false);
		goobj = GameObject.Find ("Report_Level/Button1/HL");
		goobj.SetActive (false);
	}

	private void initclearlevel(long LID, int destination)
	{
		// Sends the clear action for level LID with the account's identity fields. The warn and
		// ban requests below have the same fields and differ only in the Action value.
		JSONObject json = new JSONObject();
		
		json.put("Action", mvactionclear);
		json.put("AID", gamedata.AccountID);
		json.put("Admin", gamedata.Admin);
		json.put("Source", UnitySource);
		json.put("Account", gamedata.DeviceID);
		json.put("UserName", gamedata.UserName);

		json.put("LevelID", LID);
		
		syncednetworkcall(json.toString(), neterrormsgreport, neterrordestreport, false, false);
	}

	private void initwarnuser(long LID, int destination)
	{
		JSONObject json = new JSONObject();
		
		json.put("Action", mvactionwarn);
		json.put("AID", gamedata.AccountID);
		json.put("Admin", gamedata.Admin);
		json.put("Source", UnitySource);
		json.put("Account", gamedata.DeviceID);
		json.put("UserName", gamedata.UserName);
		
		json.put("LevelID", LID);
		
		syncednetworkcall(json.toString(), neterrormsgreport, neterrordestreport, false, false);
	}
	
	private void initbanuser(long LID, int destination)
	{
		JSONObject json = new JSONObject();
		
		json.put("Action", mvactionban);
		json.put("AID", gamedata.AccountID);
		json.put("Admin", gamedata.Admin);
		json.put("Source", UnitySource);
		json.put("Account", gamedata.DeviceID);
		json.put("UserName", gamedata.UserName);

		json.put("LevelID", LID);
		
		syncednetworkcall(json.toString(), neterrormsgreport, neterrordestreport, false, false);
	}

	/// <summary>
	/// Uses the same press-and-release scheme as the purchase panel. Button0 starts the dialog's
	/// fade-out and calls reportlevel, while Button1 only starts the fade-out.
	/// </summary>
	private void checkreportlevellinks(int mx, int my, int mx2, int my2)
	{
		float xmin, xmax, ymin, ymax;
		
		if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
		{
			mouseeventtype = 0;
		
			GameObject goobj2;
			goobj2 = GameObject.Find ("Report_Level/Button0/HL");
			goobj2.SetActive (false);
			
			goobj2 = GameObject.Find ("Report_Level/Button1/HL");
			goobj2.SetActive (false);
			
			GameObject goobj = GameObject.Find ("Report_Level/Button0");
			convertdisplaytoscreenxy(goobj.GetComponent<Renderer>().bounds.center.x, goobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			xmin = (convx - (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			xmax = (convx + (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			ymin = (convy - (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			ymax = (convy + (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			if (mx > xmin && mx < xmax && my > ymin && my < ymax && inputbuttonpressed == 0)
			{
				gobjReport.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
				reportlevel();
				return;
			}
			
			goobj = GameObject.Find ("Report_Level/Button1");
			convertdisplaytoscreenxy(goobj.GetComponent<Renderer>().bounds.center.x, goobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			xmin = (convx - (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			xmax = (convx + (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			ymin = (convy - (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			ymax = (convy + (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			if (mx > xmin && mx < xmax && my > ymin && my < ymax && inputbuttonpressed == 1)
			{
				gobjReport.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
				return;
			}
		}
		
		if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
		{
			mouseeventtype = 0;
			
			GameObject goobj = GameObject.Find ("Report_Level/Button0");
			convertdisplaytoscreenxy(goobj.GetComponent<Renderer>().bounds.center.x, goobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			xmin = (convx - (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			xmax = (convx + (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			ymin = (convy - (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			ymax = (convy + (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			if (mx > xmin && mx < xmax && my > ymin && my < ymax)
			{
				goobj = GameObject.Find ("Report_Level/Button0/HL");
				goobj.SetActive (true);
				inputbuttonpressed = 0;
			}
			
			goobj = GameObject.Find ("Report_Level/Button1");
			convertdisplaytoscreenxy(goobj.GetComponent<Renderer>().bounds.center.x, goobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
			xmin = (convx - (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			xmax = (convx + (goobj.GetComponent<Renderer>().bounds.size.x / 2.0f));
			ymin = (convy - (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			ymax = (convy + (goobj.GetComponent<Renderer>().bounds.size.y / 2.0f));
			if (mx > xmin && mx < xmax && my > ymin && my < ymax)
			{
				goobj = GameObject.Find ("Report_Level/Button1/HL");
				goobj.SetActive (true);
				inputbuttonpressed = 1;
			}
		}
	}
	private void checkfornewaccount()
	{
		// Runs only once per new account. The flag is cleared and saved before the request is
		// sent, so it is not sent again even if the network call fails.
		if (!(gamedata.newaccount))
		{
			return;
		}
		gamedata.newaccount = false;
		savedatafile();
		
		JSONObject json = new JSONObject();
		
		json.put("Action", mvactionnewaccount);
		json.put("AID", gamedata.AccountID);
		json.put("Admin", gamedata.Admin);
		json.put("Source", UnitySource);
		json.put("Account", gamedata.DeviceID);
		json.put("UserName", gamedata.UserName);
		json.put("Email", gamedata.Email);
		json.put("PushID", gamedata.PushID);
		
		syncednetworkcall(json.toString(), neterrormsgnewaccount, neterrordestnewaccount, false, false);
	}

	private void checkpingserver()
	{
		// The ping is sent only while the flag is false. The flag is set before sending, but this
		// method does not call savedatafile.
		if (gamedata.ping)
		{
			return;
		}
		gamedata.ping = true;
		
		JSONObject json = new JSONObject();
		
		json.put("Action", mvactionping);
		json.put("AID", gamedata.AccountID);
		json.put("Admin", gamedata.Admin);
		json.put("Source", UnitySource);
		json.put("Account", gamedata.DeviceID);
		json.put("UserName", gamedata.UserName);
		json.put("Email", gamedata.Email);
		json.put("PushID", gamedata.PushID);
		
		syncednetworkcall(json.toString(), neterrormsgnewaccount, neterrordestnewaccount, false, false);
	}
	
	private void restoreaccount(string data)
	{
		// Copies only the keys that exist and are not null, so any missing field keeps its local
		// value. Tarot counts are read for indices 0 to 7 of both arrays. The stored progress
		// unlocks the map at once, and the data is saved once at the end.
		JSONObject json = new JSONObject(data);
		
		if (!json.isNull("Credits"))
		{
			gamedata.Credits = json.getInt("Credits");
		}
		for (int i = 0; i < 8; i++)
		{
			if (!json.isNull("PreTarot" + i))
			{
				gamedata.TarotPre[i] = json.getInt("PreTarot" + i);
			}
			if (!json.isNull("PostTarot" + i))
			{
				gamedata.TarotPost[i] = json.getInt("PostTarot" + i);
			}
		}
		if (!json.isNull("Progress"))
		{
			gamedata.MapProgress = json.getInt("Progress");
			unlockmapprogress();
		}
		if (!json.isNull("achvflags"))
		{
			gamedata.achvflags = json.getInt("achvflags");
		}
		if (!json.isNull("unlimitedtime"))
		{
			gamedata.unlimitedtime = json.getLong("unlimitedtime");
		}
		if (!json.isNull("lastday"))
		{
			gamedata.lastday = json.getInt("lastday");
		}
		if (!json.isNull("consecutivedays"))
		{
			gamedata.consecutivedays = json.getInt("consecutivedays");
		}
		if (!json.isNull("worldachv1"))
		{
			gamedata.worldachv1 = json.getLong("worldachv1");
		}
		if (!json.isNull("worldachv2"))
		{
			gamedata.worldachv2 = json.getLong("worldachv2");
		}
		if (!json.isNull("worldachv3"))
		{
			gamedata.worldachv3 = json.getLong("worldachv3");
		}
		if (!json.isNull("worldachv4"))
		{
			gamedata.worldachv4 = json.getLong("worldachv4");
		}
		if (!json.isNull("PurchaseCount"))
		{
			gamedata.PurchaseCount = json.getInt("PurchaseCount");
		}
		if (!json.isNull("PurchaseValue"))
		{
			// PurchaseValue is read as a double and narrowed to float.
			gamedata.PurchaseValue = (float)json.getDouble("PurchaseValue");
		}
		if (!json.isNull("AdsWatched"))
		{
			gamedata.AdsWatched = json.getInt("AdsWatched");
		}
		savedatafile();
	}

	private void initoutoflives()
	{
		// Shows the out-of-lives dialog in the centre of the screen, fading in from zero alpha.
		// donestate records the current gamestate before the switch, and all three button
		// highlights start hidden.
		gobjOutOfLives = (GameObject)Instantiate(Resources.Load("prefab/Out_Of_Lives", typeof(GameObject)));
		gobjOutOfLives.name = "Out_Of_Lives";
		
		gobjOutOfLives.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1;
		gobjOutOfLives.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0.0f;
		gobjOutOfLives.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0.0f;
		gobjOutOfLives.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0.0f;
		gobjOutOfLives.GetComponent<HandleFadeWithSpirit>().donestate = gamestate;
		
		gamestate = gamestateoutoflives;
		convertscreentodisplayxy(wxsize / 2.0f, wysize / 2.0f, 1.0f);
		gobjOutOfLives.transform.position = new Vector3(convx, convy, touchlayer);
		GameObject.Find ("Out_Of_Lives/Button0/HL").SetActive (false);
		GameObject.Find ("Out_Of_Lives/Button1/HL").SetActive (false);
		GameObject.Find ("Out_Of_Lives/Button2/HL").SetActive (false);
		// The run of spaces in Text2 leaves room for the price, which is written as a string into
		// Text3.
		GameObject.Find ("Out_Of_Lives/Text2").GetComponent<TextMesh>().text = "You can\nWatch A Video for an Extra Life\nBuy an Extra Life for          Coins?";
		GameObject.Find ("Out_Of_Lives/Text3").GetComponent<TextMesh>().text = "" + LifeCost;
	}
	
	private void destroyoutoflives()
	{
		// The reference is set to null after Destroy so that later calls skip it.
		if (gobjOutOfLives != null)
		{
			Destroy (gobjOutOfLives, 0.0f);
			gobjOutOfLives = null;
		}
	}
}
