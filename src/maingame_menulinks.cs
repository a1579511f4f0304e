/*
 * Handles pointer input for the main menu, the board save and load slot lists, the level list and
 * the level search screen. Each handler acts on a press by turning on highlight objects under the
 * pointer, and on a release by turning them off and starting the matching action. Hit tests pass a
 * renderer's bounds centre to convertdisplaytoscreenxy, read the result from the shared fields
 * convx and convy, and build a box of half the bounds size on each side. Every branch resets
 * mouseeventtype to 0, so one call handles at most one event.
 */
using UnityEngine;

using Facebook.Unity;

using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener {
	
	/// <summary>
	/// Main menu input. A press highlights the store, exit, Facebook and the four main buttons
	/// under the pointer. A release clears highlights, then checks the buttons in a fixed order
	/// (Facebook, daily, store, exit, name box, main buttons) and returns after the first one hit.
	/// </summary>
	void checkmainmenulinks(int mx,int my)
	{	
		//recalculate button info
		
		int i;
		GameObject gobj;
		float gxmin,gxmax,gymin,gymax;
		
		
		// Press branch. Resetting mouseeventtype inside it makes the release test below false for
		// the same call, so press and release never both run at once.
		if(mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick) //highlight
		{
			mouseeventtype = 0;

			gobj = GameObject.Find("MainMenu/Button_Store");
			// The converted centre lands in convx and convy. The box below adds the renderer's
			// bounds size around it, e.g. centre (400,300) with size 100 by 40 gives x 350 to 450
			// and y 280 to 320.
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
			gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
			gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
			// Comparisons are strict, so a pointer exactly on an edge, such as x = 450 in the
			// example above, does not count as a hit.
			if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
			{
				GameObject.Find("MainMenu/Button_Store/HL").SetActive(true);
			}

			// The exit button is only checked when running on Android or the Windows player or
			// editor; other platforms skip it.
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
			{
				gobj = GameObject.Find("MainMenu/Button_Exit");
				convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
				gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
				gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
				gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
				gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
				if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
				{
					GameObject.Find("MainMenu/Button_Exit/HL").SetActive(true);
					// Returning here means a press on exit highlights nothing else, including the
					// Facebook and main buttons below.
					return;
				}
			}
			
			// Facebook buttons are only checked once the SDK is initialized, and login state picks
			// which one: invite when logged in, login otherwise.
			if(FB.IsInitialized)
			{
				if(FB.IsLoggedIn)
				{
					gobj = GameObject.Find("MainMenu/Button_FB_Invite");
					convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
					gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
					gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
					gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
					gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
					if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
					{
						GameObject.Find("MainMenu/Button_FB_Invite/HL").SetActive(true);
					}
				}
				else
				{
					gobj = GameObject.Find("MainMenu/Button_FB_Login");
					convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
					gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
					gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
					gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
					gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
					if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
					{
						GameObject.Find("MainMenu/Button_FB_Login/HL").SetActive(true);
					}
				}
			}
			
			// The four main buttons use stored screen rectangles rather than renderer bounds.
			// Column 1 of gobjMainMenuButtons is the highlighted look; the release branch resets
			// it.
			for(i = 0; i < 4; i++)
			{
				if(mx > mainmenubuttonx1[i] && mx < mainmenubuttonx2[i] && my > mainmenubuttony1[i] && my < mainmenubuttony2[i])
				{
					gobjMainMenuButtons[i,1].SetActive(true); 
				}
			}
		}
		
		// Release branch. It clears the highlight objects first so none stays lit whichever action
		// follows.
		if(mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease) //not highlight
		{
			mouseeventtype = 0;

			// Each lookup is checked for null, so the release works whether or not that highlight
			// object is found.
			gobj = GameObject.Find("MainMenu/Button_Exit/HL");
			if(gobj != null)
			{
				gobj.SetActive(false);
			}
			
			gobj = GameObject.Find("MainMenu/Button_Store/HL");
			if(gobj != null)
			{
				gobj.SetActive(false);
			}
			
			gobj = GameObject.Find("MainMenu/Button_FB_Login/HL");
			if(gobj != null)
			{
				gobj.SetActive(false);
			}
			
			gobj = GameObject.Find("MainMenu/Button_FB_Invite/HL");
			if(gobj != null)
			{
				gobj.SetActive(false);
			}

			// Facebook actions are tested first on release; a hit plays sound 13, starts the
			// invite or login, and returns before any other button is tested.
			if(FB.IsInitialized)
			{
				if(FB.IsLoggedIn)
				{
					gobj = GameObject.Find("MainMenu/Button_FB_Invite");
					convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
					gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
					gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
					gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
					gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
					if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
					{
						playsound(13);
						
						FBappinvite();
					
						return;
					}
				}
				else
				{
					gobj = GameObject.Find("MainMenu/Button_FB_Login");
					convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
					gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
					gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
					gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
					gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
					if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
					{
						playsound(13);
						
						FBLogin();
					
						return;
					}
				}
			}

			// The daily button is only hit-tested when CurrentDaily is nonzero and differs from
			// gamedata.LastDaily. When CurrentDaily equals the saved LastDaily, the button is
			// skipped.
			if(CurrentDaily != 0 && CurrentDaily != gamedata.LastDaily)
			{
				gobj = gobjDaily;
				convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
				gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
				gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
				gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
				gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
				if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
				{
					playsound(13);
					
					initgetdaily();
					
					return;
				}
			}

			gobj = GameObject.Find("MainMenu/Button_Store");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
			gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
			gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
			if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
			{
				playsound(13);
				
				// The store is told to return to the main menu state when it closes.
				initstore(gamestatemainmenu);
				
				return;
			}

			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
			{
				gobj = GameObject.Find("MainMenu/Button_Exit");
				convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
				gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
				gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
				gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
				gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
				if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
				{
					// Exit is the only release action here that plays no sound before running.
					exitgame();
				
					return;
				}
			}

			gobj = GameObject.Find("MainMenu/Name_Box");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
			gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
			gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
			// A hit on the name box opens the name entry and returns, so the main buttons are not
			// tested.
			if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
			{
				playsound(13);
				
				initmainmenuname();
			
				return;
			}
			
			// Only the first main button whose rectangle contains the pointer acts, because of the
			// break after the branches.
			for(i = 0; i < 4; i++)
			{
				if(mx > mainmenubuttonx1[i] && mx < mainmenubuttonx2[i] && my > mainmenubuttony1[i] && my < mainmenubuttony2[i])
				{
					// Column 0 is switched on for the button that was hit.
					gobjMainMenuButtons[i,0].SetActive(true); 
					
					// Play, edit and search close the main menu before opening their screen.
					// Options (index 3) opens over it and passes the main menu state so it knows
					// where to return.
					if(i == 0) //play
					{
						playsound(13);
						
						deactivatemainmenu();
						initgamemap();
					}

					if(i == 1) //edit
					{
						playsound(13);
						
						deactivatemainmenu();
						// The context popup check for the maker tutorial runs before the
						// interstitial ad and the editor setup.
						checkcontextpopup(tutorialcontextmaker,true);

						showinterstitialad();
						initeditor(true,true);
					}

					if(i == 2) //search
					{
						playsound(13);
						
						deactivatemainmenu();
						initemptylist();
						initlistlevelsearch();
					}
					
					if(i == 3)
					{
						playsound(13);
						
						activateoptionsmenu(gamestatemainmenu);
					}


					break;
				}
			}

			// This runs after any release that reaches it, whether a main button was hit or not:
			// every button is put back to column 0 on and column 1 off.
			for(i = 0; i < 4; i++)
			{
				gobjMainMenuButtons[i,0].SetActive(true);
				gobjMainMenuButtons[i,1].SetActive(false);
			}

		}		
	}

	/// <summary>
	/// Edit board save screen. Button0 closes the screen, and ten slots, Save0 to Save9, take the
	/// board. Saving to an empty slot writes EditBoard at once and refreshes the list; an occupied
	/// slot asks for confirmation first.
	/// </summary>
	void checkeditsaveboardlinks(int mx,int my)
	{	
		//recalculate button info
		
		int i;
		GameObject gobj;
		float gxmin,gxmax,gymin,gymax;
		
		
		if(mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick) //highlight
		{
			mouseeventtype = 0;
			

			// Here the hit box comes from the highlight object's own renderer, not from its parent
			// button.
			gobj = GameObject.Find("Load_Save_List/Button0/HL");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
			gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
			gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
			if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
			{
				gobj.SetActive(true);
			}
		}
		
		if(mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease) //not highlight
		{
			mouseeventtype = 0;

			gobj = GameObject.Find("Load_Save_List/Button0/HL");
			gobj.SetActive(false);
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
			gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
			gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
			if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
			{
				exitsaveeditor();
			}
			
			// Each slot object is found by appending the index to the path, so the scene needs
			// Save0 to Save9 under Load_Save_List.
			for(i = 0; i < 10; i++)
			{
				gobj = GameObject.Find("Load_Save_List/Save" + i);
				convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
				gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
				gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
				gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
				gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
				if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
				{
					// A flag of 0 means the slot is empty and can be written without asking. Any
					// other value goes through initsaveeditboardconfirm with the slot index.
					if(gamedata.EditBoardsActive[i] == 0)
					{
						//save it
						
						saveeditboard(EditBoard,i);
						// The list is refreshed after writing so the slot shows as taken.
						updatesaveeditor();
					}
					else
					{
						//confirm save

						initsaveeditboardconfirm(i);
					}
				}
			}
		}			

	}

	/// <summary>
	/// Same flow as the edit save screen, but it writes DownloadBoard and reads the
	/// PlayBoardsActive flags, and Button0 leaves through exitsaveplay.
	/// </summary>
	void checkplaysaveboardlinks(int mx,int my)
	{	
		//recalculate button info
		
		int i;
		GameObject gobj;
		float gxmin,gxmax,gymin,gymax;
		
		
		if(mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick) //highlight
		{
			mouseeventtype = 0;
			
			gobj = GameObject.Find("Load_Save_List/Button0/HL");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
			gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
			gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
			if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
			{
				gobj.SetActive(true);
			}
		}
		
		if(mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease) //not highlight
		{
			mouseeventtype = 0;

			gobj = GameObject.Find("Load_Save_List/Button0/HL");
			gobj.SetActive(false);
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
			gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
			gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
			if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
			{
				exitsaveplay();
			}
			
			for(i = 0; i < 10; i++)
			{
				gobj = GameObject.Find("Load_Save_List/Save" + i);
				convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
				gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
				gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
				gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
				gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
				if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
				{
					// Empty play slots (flag 0) are written straight away; occupied ones open the
					// play save confirmation for that index.
					if(gamedata.PlayBoardsActive[i] == 0)
					{
						//save it
						
						saveplayboard(DownloadBoard,i);
						updatesaveplay();
					}
					else
					{
						//confirm save
						
						initsaveplayboardconfirm(i);
					}
				}
			}
		}
	}

	/// <summary>
	/// Play board load screen. Button0 leaves via exitloadplay, and a release on a slot starts play
	/// from it.
	/// </summary>
	void checkplayloadboardlinks(int mx,int my)
	{	
		//recalculate button info
		
		int i;
		GameObject gobj;
		float gxmin,gxmax,gymin,gymax;
		
		
		if(mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick) //highlight
		{
			mouseeventtype = 0;

			gobj = GameObject.Find("Load_Save_List/Button0/HL");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
			gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
			gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
			if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
			{
				gobj.SetActive(true);
			}
		}
		
		if(mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease) //not highlight
		{
			mouseeventtype = 0;
			
			gobj = GameObject.Find("Load_Save_List/Button0/HL");
			gobj.SetActive(false);
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
			gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
			gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
			if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
			{
				exitloadplay();
			}
			
			for(i = 0; i < 10; i++)
			{
				gobj = GameObject.Find("Load_Save_List/Save" + i);
				convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
				gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
				gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
				gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
				gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
				if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
				{
					// Only slots with a nonzero flag can be loaded; a release on an empty slot
					// does nothing.
					if(gamedata.PlayBoardsActive[i] != 0)
					{
						playfromloadplay(i);
					}
				}
			}
		}
		
	}

	/// <summary>
	/// Edit board load screen. Button0 tears the screen down with destroyloadeditor(false), and a
	/// slot opens a load confirmation.
	/// </summary>
	void checkeditloadboardlinks(int mx,int my)
	{	
		//recalculate button info
		
		int i;
		GameObject gobj;
		float gxmin,gxmax,gymin,gymax;
		
		
		if(mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick) //highlight
		{
			mouseeventtype = 0;

			gobj = GameObject.Find("Load_Save_List/Button0/HL");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
			gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
			gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
			if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
			{
				gobj.SetActive(true);
			}
		}
		
		if(mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease) //not highlight
		{
			mouseeventtype = 0;

			gobj = GameObject.Find("Load_Save_List/Button0/HL");
			gobj.SetActive(false);
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
			gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
			gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
			gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
			if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
			{
				destroyloadeditor(false);
			}
			
			for(i = 0; i < 10; i++)
			{
				gobj = GameObject.Find("Load_Save_List/Save" + i);
				convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
				gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
				gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
				gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
				gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
				if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
				{
					// The test is for exactly 1, not for nonzero as on the play load screen, so
					// only slots flagged 1 can be chosen.
					if(gamedata.EditBoardsActive[i] == 1)
					{
						initloadeditboardconfirm(i);
					}
				}
			}
		}		
	}
	
	/// <summary>
	/// Level list input, covering dragged scrolling with decaying momentum, highlights on the three
	/// action buttons, and release on a list entry or action button. The drag part runs first and
	/// consumes the event, so a drag call never reaches the press or release code below.
	/// </summary>
	void checklistlevelslinks(int mx,int my)
	{		
		int i;

		//check for drag	
		if((mx > listxlocinit - listxlocsize && mx < listxlocinit + listxlocsize) || dragmomentum != 0)
		{
			if(mouseeventtype == mouseeventtypedrag)
			{
				mouseeventtype = 0;
				
				// Dragging cancels any button highlight from the press that began it.
				for(i = 0; i < 3; i++)
				{
					if(listbuttonactive[i])
					{
						GameObject.Find("List_Levels/Button" + i + "/HL").SetActive(false);
					}
				}
				
				// The raw deltay is kept as momentum so the list keeps gliding after the drag
				// stops.
				dragmomentum = deltay;
				
				float x;
				// The offset is divided by scale and cast to int, which truncates toward zero,
				// e.g. deltay 37 with scale 2 gives 18.5 and then 18.
				x = (int)(deltay / (float)scale);
				// Once one step moves more than dragthresh, mousehasdragged is set.
				if(Mathf.Abs(x) > dragthresh)
				{
					mousehasdragged = true;
				}
				
				// The list moves against the pointer's sign and 1.25 times as far, so x = 18
				// scrolls by -22.5.
				draglist(-x * 1.25f);
			}
			else if(dragmomentum != 0)
			{
				float x;
				// With no drag event, the stored momentum moves the list by the same truncated
				// amount, but without the 1.25 factor.
				x = (int)(dragmomentum / (float)scale);
				
				draglist(-x);
				
				// Momentum decays by 5 percent per call, e.g. 10 becomes 9.5 and then 9.025.
				dragmomentum *= 0.95f;
				
				// Momentum under 1 in size snaps to 0 so the glide ends, and the drag region test
				// above stops passing for a pointer outside it.
				if(dragmomentum > 0)
				{
					if(dragmomentum < 1)
					{
						dragmomentum = 0;
					}
				}
				else
				{
					if(dragmomentum > -1)
					{
						dragmomentum = 0;
					}
				}
			}
		}

		float gxmin,gxmax,gymin,gymax;
		GameObject gobj;

		//click highlight
					
		if(mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick) //highlight
		{
			mouseeventtype = 0;
			
			// Only action buttons whose listbuttonactive flag is set are tested. The highlight
			// child is found by the same index under List_Levels.
			for(i = 0; i < 3; i++)
			{
				if(listbuttonactive[i])
				{
					gobj = gobjListButtons[i];
					convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
					gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
					gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
					gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
					gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
					if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
					{
						gobj = GameObject.Find("List_Levels/Button" + i + "/HL");
						gobj.SetActive(true);
					}
				}
			}
			
		}
		
		//release
		
		if(mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease) //not highlight
		{
			mouseeventtype = 0;
			
			for(i = 0; i < 3; i++)
			{
				if(listbuttonactive[i])
				{
					GameObject.Find("List_Levels/Button" + i + "/HL").SetActive(false);
				}
			}
			
			// List entries use stored screen rectangles. The entry's source picks the path: online
			// entries are fetched with initgetlevel, others are read locally.
			for(i = 0; i < listcount; i++)
			{
				if(mx > listboxbuttonx1[i] && mx < listboxbuttonx2[i] && my > listboxbuttony1[i] && my < listboxbuttony2[i])
				{
					if(listfrom[i] == listfromonline)
					{
						initgetlevel(i);
						
						break;
					}
					else
					{
						getlevelfromlocal(i);
						
						break;
					}
				}
			}
		
			// The loop leaves i equal to listcount only if no entry was hit, since a break stops
			// it earlier. With listcount 0 the loop never runs, i stays 0, and the action buttons
			// are still checked.
			if(i == listcount) //did not click on level button, so check for action buttons
			{		
				for(i = 0; i < 3; i++)
				{
					if(listbuttonactive[i])
					{				
						gobj = GameObject.Find("List_Levels/Button" + i + "/HL");
						gobj.SetActive(false);

						gobj = gobjListButtons[i];
						convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
						gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
						gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
						gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
						gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
						
						if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
						{
							// Done closes the list, removes banner ads and goes back to the main
							// menu.
							if(i == listlevelbuttondone)
							{
								deactivatelistlevel();
								removebannerads();
								initmainmenu();
							}
							else if(i == listlevelbuttonsearch)
							{
								initlistlevelsearch();
							}
							else if(i == listlevelbuttonmore)
							{
								// More clears the current entries and downloads the same list type
								// again, starting after LastID.
								destroylistentries();
								initdownloadlistlevels(listlevelstype,LastID);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Level search screen input. Twelve buttons are tested, but only those flagged in
	/// listsearchbuttonactive. Each choice closes the search screen and sets the game state before
	/// loading the next view.
	/// </summary>
	void checklistlevelssearchlinks(int mx,int my)
	{		
		int i;
		float gxmin,gxmax,gymin,gymax;
		GameObject gobj;
		
		//click highlight
		
		if(mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick) //highlight
		{
			mouseeventtype = 0;
			
			// The press branch converts the centre of each active button but sets no highlight.
			for(i = 0; i < 12; i++)
			{
				if(listsearchbuttonactive[i])
				{
					gobj = gobjListSearchButtons[i];
					convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
				}
			}
			
		}

		//release

		if(mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease) //not highlight
		{
			mouseeventtype = 0;
			
			for(i = 0; i < 12; i++)
			{
				if(listsearchbuttonactive[i])
				{
					gobj = gobjListSearchButtons[i];
					convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1);
					gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2;
					gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2;
					gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2;
					gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2;
					// Which action runs depends on which of the named button index fields matches
					// i. A button whose index matches none of them does nothing.
					if(mx > gxmin && mx < gxmax && my > gymin && my < gymax)
					{
						if(i == listlevelbuttondone)
						{
							destroylistlevelssearch();
							
							// Done returns to the existing list without clearing its entries.
							gamestate = gamestatelistlevels;
							
							break;
							
						}
						else if(i == listlevelbuttonsaved)
						{
							destroylistlevelssearch();
							
							gamestate = gamestatelistlevels;
							
							// Every other list choice clears the old entries before the new list
							// is loaded or downloaded.
							destroylistentries(); //clear everything
							
							initlistlevelfromsaved();

							break;
							
						}
						else if(i == listlevelbuttonnew)
						{
							destroylistlevelssearch();
							
							gamestate = gamestatelistlevels;
							
							destroylistentries(); //clear everything
							
							// Fresh downloads start from id 0, unlike More on the list screen,
							// which passes LastID.
							initdownloadlistlevels(listtypenew,0);

							break;
							
						}
						else if(i == listlevelbuttoneditorpicks)
						{
							destroylistlevelssearch();
							
							gamestate = gamestatelistlevels;
							
							destroylistentries(); //clear everything
							
							initdownloadlistlevels(listtypeeditorpicks,0);

							break;
							
						}
						else if(i == listlevelbuttontoprated)
						{
							destroylistlevelssearch();
							
							gamestate = gamestatelistlevels;
							
							destroylistentries(); //clear everything
							
							initdownloadlistlevels(listtypetoprated,0);

							break;
							
						}
						else if(i == listlevelbuttonmostplayed)
						{
							destroylistlevelssearch();
							
							gamestate = gamestatelistlevels;
							
							destroylistentries(); //clear everything
							
							initdownloadlistlevels(listtypemostplayed,0);

							break;
							
						}
						else if(i == listlevelbuttonmostdifficult)
						{
							destroylistlevelssearch();
							
							gamestate = gamestatelistlevels;
							
							destroylistentries(); //clear everything
							
							initdownloadlistlevels(listtypemostdifficult,0);

							break;
							
						}
						else if(i == listlevelbuttonmylevels)
						{
							destroylistlevelssearch();
							
							gamestate = gamestatelistlevels;
							
							destroylistentries(); //clear everything

							initdownloadlistlevels(listtypemylevels,0);
							
							break;
							
						}
						else if(i == listlevelbuttonleveltype)
						{
							destroylistlevelssearch();
							
							// Level type sets a different state, gamestatelistlevelssearchtype,
							// and opens the type picker instead of a list.
							gamestate = gamestatelistlevelssearchtype;
							
							// The break after each branch stops the loop after the first button
							// hit, as the search screen has already been destroyed.
							initlistlevelsearchtype();
							
							break;
							
						}
					}
				}
			}
		}

	}

}
