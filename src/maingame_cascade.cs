/*
 * Handles the admin and purge dialog buttons, fades the editor's board save/load confirmation
 * panel in and out, runs the end-of-level cascade, and classifies swaps between special pieces.
 * The button handlers work by press then release: a press highlights the button under the pointer
 * and stores its index in inputbuttonpressed, and a release acts only if it lands inside that same
 * button. The cascade is a per-frame state machine held in cascadestate. Set turns random basic
 * pieces into transform pieces, one per cascadetimer tick; activate fires leftover special pieces;
 * wait holds until handlestillmoving's counter drains; done ends the cascade. mergepieces picks a
 * swap type for two pieces, and setswaptype starts the source piece moving toward the target.
 */
using UnityEngine;
using System;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Hit-tests the pointer (mx, my) against the admin menu's two buttons. Button0 leaves the menu
	/// and then calls setadmindata. Button1 restores AdminMessage from inputundo and leaves the
	/// menu.
	/// </summary>
	private void checkadminmenulinks(int mx, int my, int mx2, int my2)
	{
		float minx;
		float maxx;
		float miny;
		float maxy;
		
		GameObject g2;
		
		// Release branch: a button acts only when the release falls inside the button that the
		// earlier press recorded in inputbuttonpressed.
		if(mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
		{
			// Clearing the event type consumes it, so one release can't trigger a second action on
			// a later call.
			mouseeventtype = 0;
			
			// Both highlights are hidden on every release, whether or not a button fires.
			g2 = GameObject.Find("Admin_Menu/Button0/HL") as GameObject;
			g2.SetActive(false);
			
			g2 = GameObject.Find("Admin_Menu/Button1/HL") as GameObject;
			g2.SetActive(false);
			
			g2 = GameObject.Find("Admin_Menu/Button0") as GameObject;
			// convertdisplaytoscreenxy writes its result into maingame.convx and convy. The hit
			// box is centred there, with half the renderer's bounds width and height on each side.
			convertdisplaytoscreenxy(g2.GetComponent<Renderer>().bounds.center.x, g2.GetComponent<Renderer>().bounds.center.y, 1.0f);
			minx = maingame.convx - g2.GetComponent<Renderer>().bounds.size.x / 2;
			maxx = maingame.convx + g2.GetComponent<Renderer>().bounds.size.x / 2;
			miny = maingame.convy - g2.GetComponent<Renderer>().bounds.size.y / 2;
			maxy = maingame.convy + g2.GetComponent<Renderer>().bounds.size.y / 2;
			
			// The comparisons are strict, so a point exactly on an edge misses.
			if(mx > minx && mx < maxx && my > miny && my < maxy && inputbuttonpressed == 0)
			{
				playsound(6);
				destroyadminmenu();
				initmainmenu();
				// setadmindata runs only after the main menu has been rebuilt.
				setadmindata();
				return;
			}
						
			g2 = GameObject.Find("Admin_Menu/Button1") as GameObject;
			convertdisplaytoscreenxy(g2.GetComponent<Renderer>().bounds.center.x, g2.GetComponent<Renderer>().bounds.center.y, 1.0f);
			minx = maingame.convx - g2.GetComponent<Renderer>().bounds.size.x / 2;
			maxx = maingame.convx + g2.GetComponent<Renderer>().bounds.size.x / 2;
			miny = maingame.convy - g2.GetComponent<Renderer>().bounds.size.y / 2;
			maxy = maingame.convy + g2.GetComponent<Renderer>().bounds.size.y / 2;
			
			if(mx > minx && mx < maxx && my > miny && my < maxy && inputbuttonpressed == 1)
			{
				playsound(6);
				// Copying inputundo back into AdminMessage drops whatever was typed while the menu
				// was open.
				AdminMessage = inputundo;
				destroyadminmenu();
				initmainmenu();
				return;
			}
		}
		
		// Press branch: this only highlights and records which button is under the pointer. The
		// action waits for the matching release.
		if(mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
		{
			mouseeventtype = 0;

			g2 = GameObject.Find("Admin_Menu/Button0") as GameObject;
			convertdisplaytoscreenxy(g2.GetComponent<Renderer>().bounds.center.x, g2.GetComponent<Renderer>().bounds.center.y, 1.0f);
			minx = maingame.convx - g2.GetComponent<Renderer>().bounds.size.x / 2;
			maxx = maingame.convx + g2.GetComponent<Renderer>().bounds.size.x / 2;
			miny = maingame.convy - g2.GetComponent<Renderer>().bounds.size.y / 2;
			maxy = maingame.convy + g2.GetComponent<Renderer>().bounds.size.y / 2;
			
			if(mx > minx && mx < maxx && my > miny && my < maxy)
			{
				g2 = GameObject.Find("Admin_Menu/Button0/HL") as GameObject;
				g2.SetActive(true);
				// Only this value ties the press to a later release. It keeps its old value if the
				// press misses both buttons.
				inputbuttonpressed = 0;
			}
		
			g2 = GameObject.Find("Admin_Menu/Button1") as GameObject;
			convertdisplaytoscreenxy(g2.GetComponent<Renderer>().bounds.center.x, g2.GetComponent<Renderer>().bounds.center.y, 1.0f);
			minx = maingame.convx - g2.GetComponent<Renderer>().bounds.size.x / 2;
			maxx = maingame.convx + g2.GetComponent<Renderer>().bounds.size.x / 2;
			miny = maingame.convy - g2.GetComponent<Renderer>().bounds.size.y / 2;
			maxy = maingame.convy + g2.GetComponent<Renderer>().bounds.size.y / 2;
									
			if(mx > minx && mx < maxx && my > miny && my < maxy)
			{
				g2 = GameObject.Find("Admin_Menu/Button1/HL") as GameObject;
				g2.SetActive(true);
				inputbuttonpressed = 1;
			}
		}
	}
	
	/// <summary>
	/// Uses the same press/release scheme as the admin menu, on the same Admin_Menu/Button0 and
	/// Button1 objects. Button0 closes the purge dialog and then calls purgename. Button1 just
	/// closes it.
	/// </summary>
	private void checkadminpurgelinks(int mx, int my, int mx2, int my2)
	{
		float minx;
		float maxx;
		float miny;
		float maxy;
		
		GameObject g2;
		
		if(mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
		{
			mouseeventtype = 0;
			
			g2 = GameObject.Find("Admin_Menu/Button0/HL") as GameObject;
			g2.SetActive(false);
			
			g2 = GameObject.Find("Admin_Menu/Button1/HL") as GameObject;
			g2.SetActive(false);
			
			g2 = GameObject.Find("Admin_Menu/Button0") as GameObject;
			convertdisplaytoscreenxy(g2.GetComponent<Renderer>().bounds.center.x, g2.GetComponent<Renderer>().bounds.center.y, 1.0f);
			minx = maingame.convx - g2.GetComponent<Renderer>().bounds.size.x / 2;
			maxx = maingame.convx + g2.GetComponent<Renderer>().bounds.size.x / 2;
			miny = maingame.convy - g2.GetComponent<Renderer>().bounds.size.y / 2;
			maxy = maingame.convy + g2.GetComponent<Renderer>().bounds.size.y / 2;
			
			if(mx > minx && mx < maxx && my > miny && my < maxy && inputbuttonpressed == 0)
			{
				playsound(6);
				destroyadminpurge();
				initmainmenu();
				// purgename runs after initmainmenu, so the main menu is already rebuilt when it
				// runs.
				purgename();
				return;
			}
						
			g2 = GameObject.Find("Admin_Menu/Button1") as GameObject;
			convertdisplaytoscreenxy(g2.GetComponent<Renderer>().bounds.center.x, g2.GetComponent<Renderer>().bounds.center.y, 1.0f);
			minx = maingame.convx - g2.GetComponent<Renderer>().bounds.size.x / 2;
			maxx = maingame.convx + g2.GetComponent<Renderer>().bounds.size.x / 2;
			miny = maingame.convy - g2.GetComponent<Renderer>().bounds.size.y / 2;
			maxy = maingame.convy + g2.GetComponent<Renderer>().bounds.size.y / 2;
			
			if(mx > minx && mx < maxx && my > miny && my < maxy && inputbuttonpressed == 1)
			{
				playsound(6);
				destroyadminpurge();
				initmainmenu();
				return;
			}
		}
		
		if(mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
		{
			mouseeventtype = 0;

			g2 = GameObject.Find("Admin_Menu/Button0") as GameObject;
			convertdisplaytoscreenxy(g2.GetComponent<Renderer>().bounds.center.x, g2.GetComponent<Renderer>().bounds.center.y, 1.0f);
			minx = maingame.convx - g2.GetComponent<Renderer>().bounds.size.x / 2;
			maxx = maingame.convx + g2.GetComponent<Renderer>().bounds.size.x / 2;
			miny = maingame.convy - g2.GetComponent<Renderer>().bounds.size.y / 2;
			maxy = maingame.convy + g2.GetComponent<Renderer>().bounds.size.y / 2;
			
			if(mx > minx && mx < maxx && my > miny && my < maxy)
			{
				g2 = GameObject.Find("Admin_Menu/Button0/HL") as GameObject;
				g2.SetActive(true);
				inputbuttonpressed = 0;
			}
		
			g2 = GameObject.Find("Admin_Menu/Button1") as GameObject;
			convertdisplaytoscreenxy(g2.GetComponent<Renderer>().bounds.center.x, g2.GetComponent<Renderer>().bounds.center.y, 1.0f);
			minx = maingame.convx - g2.GetComponent<Renderer>().bounds.size.x / 2;
			maxx = maingame.convx + g2.GetComponent<Renderer>().bounds.size.x / 2;
			miny = maingame.convy - g2.GetComponent<Renderer>().bounds.size.y / 2;
			maxy = maingame.convy + g2.GetComponent<Renderer>().bounds.size.y / 2;
									
			if(mx > minx && mx < maxx && my > miny && my < maxy)
			{
				g2 = GameObject.Find("Admin_Menu/Button1/HL") as GameObject;
				g2.SetActive(true);
				inputbuttonpressed = 1;
			}
		}
	}
	
	/// <summary>
	/// Runs once per frame while the save-board confirmation is up. It fades the Enter_Board panel
	/// with fade1alpha and the backdrop gobjFade with fade3alpha. When the fade-out ends it
	/// switches gamestate to gamestateeditorsaveboard.
	/// </summary>
	private void handleeditorsaveboardconfirm(MVBoard board)
	{
		float temp;
		
		GameObject gobj1;
		
		if(fadestate == fadestatefadein1)
		{	
			// The rates are per second and scaled by frame time, so fade1alpha reaches
			// fadefadeamount1 after about fadefadeintime1 seconds. With an amount of 1 and a time
			// of 0.5, it rises 2 per second, about 0.033 per frame at 60 fps.
			temp = fadefadeamountfade / fadefadeintime1;
			temp = temp * Time.deltaTime;
			fade3alpha += temp;
			
			temp = fadefadeamount1 / fadefadeintime1;
			temp = temp * Time.deltaTime;
			fade1alpha += temp;
			
			gobj1 = GameObject.Find("Enter_Board/Spirit") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Box") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Text1") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Text2") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button0/Text1") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button0/buttondown") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button1/Text1") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button1/buttondown") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			// The test is strict and fade1alpha isn't clamped, so it ends up to one frame's step
			// above fadefadeamount1.
			if(fade1alpha > fadefadeamount1)
			{
				fadestate = fadestatestatic;

				gobj1 = GameObject.Find("Enter_Board/Spirit") as GameObject;
				// The glow is switched on only after the fade-in finishes.
				gobj1.GetComponent<SpiritGlow>().active = true;
			}
		}
		
		if(fadestate == fadestatefadeout)
		{
			// On the way out fade1alpha drops at fadefadeamount3 per fadefadeouttime1, and the
			// backdrop drops at fadefadeamountfade per fadefadeouttime1.
			temp = fadefadeamountfade / fadefadeouttime1;
			temp = temp * Time.deltaTime;
			fade3alpha -= temp;
		
			if(fade3alpha < 0)
			{
				fade3alpha = 0;
			}
			
			temp = fadefadeamount3 / fadefadeouttime1;
			temp = temp * Time.deltaTime;
			fade1alpha -= temp;
		
			// Clamping to 0 is what lets the exact equality test below succeed.
			if(fade1alpha < 0)
			{
				fade1alpha = 0;
			}
			
			gobj1 = GameObject.Find("Enter_Board/Spirit") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Box") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Text1") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Text2") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button0/Text1") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button0/buttondown") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button1/Text1") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button1/buttondown") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			// Teardown runs once, on the frame the panel's alpha reaches zero.
			if(fade1alpha == 0)
			{
				gobjFade.SetActive(false);
				
				if(gobjEditorInput != null)
				{
					Destroy(gobjEditorInput, 0.0f);
					gobjEditorInput = null;
				}

				gamestate = gamestateeditorsaveboard;
			}
		}
		
		// Runs on every call, in any fade state, so the backdrop always shows the current
		// fade3alpha.
		gobjFade.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade3alpha);
	}
	
	/// <summary>
	/// Same fade-in/fade-out as the save confirmation. When the fade-out finishes, boardlistload
	/// decides the outcome: 0 moves to the load-board state, and any other value closes the load
	/// editor.
	/// </summary>
	private void handleeditorloadboardconfirm(MVBoard board)
	{
		float temp;
		
		GameObject gobj1;
		
		if(fadestate == fadestatefadein1)
		{	
			temp = fadefadeamountfade / fadefadeintime1;
			temp = temp * Time.deltaTime;
			fade3alpha += temp;
			
			temp = fadefadeamount1 / fadefadeintime1;
			temp = temp * Time.deltaTime;
			fade1alpha += temp;
			
			gobj1 = GameObject.Find("Enter_Board/Spirit") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Box") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Text1") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Text2") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button0/Text1") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button0/buttondown") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button1/Text1") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button1/buttondown") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			if(fade1alpha > fadefadeamount1)
			{
				fadestate = fadestatestatic;

				gobj1 = GameObject.Find("Enter_Board/Spirit") as GameObject;
				gobj1.GetComponent<SpiritGlow>().active = true;
			}
		}
		
		if(fadestate == fadestatefadeout)
		{
			temp = fadefadeamountfade / fadefadeouttime1;
			temp = temp * Time.deltaTime;
			fade3alpha -= temp;
		
			if(fade3alpha < 0)
			{
				fade3alpha = 0;
			}
			
			temp = fadefadeamount3 / fadefadeouttime1;
			temp = temp * Time.deltaTime;
			fade1alpha -= temp;
		
			if(fade1alpha < 0)
			{
				fade1alpha = 0;
			}
			
			gobj1 = GameObject.Find("Enter_Board/Spirit") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Box") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Text1") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Text2") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button0/Text1") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button0/buttondown") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button1/Text1") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			gobj1 = GameObject.Find("Enter_Board/Button1/buttondown") as GameObject;
			gobj1.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade1alpha);
			
			if(fade1alpha == 0)
			{
				gobjFade.SetActive(false);
				
				if(gobjEditorInput != null)
				{
					Destroy(gobjEditorInput, 0.0f);
					gobjEditorInput = null;
				}
				
				if(boardlistload == 0)
				{
					gamestate = gamestateeditorloadboard;
				}
				else
				{
					// The false argument is passed to destroyloadeditor as is.
					destroyloadeditor(false);
				}
			}
		}
		
		gobjFade.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, fade3alpha);
	}
	
	/// <summary>
	/// Shows the icon for board.Type, which must be a valid index into spriteboardtypeicons.
	/// </summary>
	private void setboardtypeicon(MVBoard board)
	{
		int i;
		
		GameObject gobj;
		
		for(i = 0; i < 11; i++)
		{
			gobj = GameObject.Find("Editor_Info/Board_Type/Icon") as GameObject;
			gobj.GetComponent<SpriteRenderer>().sprite = spriteboardtypeicons[board.Type];
		}
	}
	
	/// <summary>
	/// Runs once per frame during the cascade. It sends the board to the handler for the current
	/// cascadestate, after first checking whether to add a potion colour.
	/// </summary>
	private void handlecascade(MVBoard board)
	{
		// When the counter equals cascadeaddcolorvalue it resets and adds one potion colour, up to
		// a maximum of 8.
		if(cascadeaddcolor == cascadeaddcolorvalue)
		{
			cascadeaddcolor = 0;
			
			if(board.PotionColors < 8)
			{
				board.PotionColors++;
			}
		}
		
		if(cascadestate == cascadestateset)
		{
			handlecascadeset(board);
		}
		else if(cascadestate == cascadestateactivate)
		{
			handlecascadeactivate(board);
		}
		else if(cascadestate == cascadestatewait)
		{
			handlecascadewait(board);
		}
		else if(cascadestate == cascadestatedone)
		{
			handlecascadedone(board);
		}
	}
	
	/// <summary>
	/// Each time cascadetimer expires, turns one random basic piece into a skull or snake transform
	/// piece and uses up one move. It hands over to activate once cascadecount runs out or no
	/// candidate is left.
	/// </summary>
	private void handlecascadeset(MVBoard board)
	{
		int x;
		int y;
		int spawntype;
		
		int setnum;
		int[] listx = new int[81];
		int[] listy = new int[81];
		
		// The timer counts down in real time. Nothing else happens until it passes zero.
		cascadetimer -= Time.deltaTime;
		if(cascadetimer > 0)
		{
			return;
		}
		
		// With no open spot anywhere, the cascade ends here rather than moving on to activate.
		if(!openspotonboard(board))
		{
			cascadestate = cascadestatedone;
			return;
		}
		
		cascadetimer = cascadetimerreset;
		
		// cascadecount comes from handlecascadewait: board.Moves, capped at maxcascadeadd.
		if(cascadecount < 1)
		{
			cascadestate = cascadestateactivate;
			
			return;
		}
		
		setnum = 0;
		// A candidate is an active, idle, unblocked ordinary piece (item < 8) of basic type. Spots
		// that already hold a special piece or are animating are skipped.
		for(y = 0; y < 11; y++)
		{
			for(x = 0; x < 11; x++)
			{
				if(board.Spots[x,y].active && board.Spots[x,y].status == pieceidle && !board.Spots[x,y].blockactive && board.Spots[x,y].item < 8 && board.Spots[x,y].itemtype == itemtypebasic)
				{
					listx[setnum] = x;
					listy[setnum] = y;
					setnum++;
				}
			}
		}
		
		if(setnum == 0)
		{
			cascadestate = cascadestateactivate;
			return;
		}
		
		// The integer Range excludes its upper bound, so spawntype is 0, 1 or 2, picking skull,
		// left-right snake or up-down snake with equal odds.
		spawntype = UnityEngine.Random.Range(0,3);
		
		// setnum is reused here, now holding the chosen index into the candidate lists.
		setnum = UnityEngine.Random.Range(0, setnum);
		
		x = listx[setnum];
		y = listy[setnum];
		
		// The popup shows the bonus before it grows. For example, with a bonus of 100, a step of
		// 50 and a cap of 500, the popups read 100, 150, 200 and so on, and never go above 500.
		createscorepopup(board, x, y, board.CascadeBonus, 1, true);
		
		board.CascadeBonus = board.CascadeBonus + cascadebonusscoreplus;
		if(board.CascadeBonus > maxcascadebonusscore)
		{
			board.CascadeBonus = maxcascadebonusscore;
		}
		
		// Each branch sets the transform status and its timer, then creates the matching visual.
		// The piece stays basic type until its transform finishes.
		if(spawntype == 0)
		{
			board.Spots[x,y].active = true;
			board.Spots[x,y].status = piecetransformskull2;
			board.Spots[x,y].itemtype = itemtypebasic;
			board.Spots[x,y].itemplus = itemplusbasic;
			board.Spots[x,y].timer = itemtypetransformskull2time;
			
			createtransformskull2(board, x, y);
			playsound(5);
		}
		else if(spawntype == 1)
		{
			board.Spots[x,y].active = true;
			board.Spots[x,y].status = piecetransformsnakeLR2;
			board.Spots[x,y].itemtype = itemtypebasic;
			board.Spots[x,y].itemplus = itemplusbasic;
			board.Spots[x,y].timer = itemtypetransformsnakeLRUD2time;
			
			createtransformsnakeLR2(board, x, y);
			playsound(5);
		}
		else
		{
			board.Spots[x,y].active = true;
			board.Spots[x,y].status = piecetransformsnakeUD2;
			board.Spots[x,y].itemtype = itemtypebasic;
			board.Spots[x,y].itemplus = itemplusbasic;
			board.Spots[x,y].timer = itemtypetransformsnakeLRUD2time;
			
			createtransformsnakeUD2(board, x, y);
			playsound(5);
		}
		
		cascadetimer = cascadetimerreset;
		// The count drops only when a piece was actually converted.
		cascadecount--;
		if(cascadecount < 1)
		{
			cascadestate = cascadestateactivate;
		}
		
		// Each converted piece uses up one of the board's moves.
		usemove(board);
	}
	
	/// <summary>
	/// Returns true if any spot on the 11×11 grid is active, unblocked and holds an ordinary piece
	/// (item &lt; 8). The first index of Spots is x.
	/// </summary>
	private bool openspotonboard(MVBoard board)
	{
		int i;
		int j;
		
		bool openspot;
		
		openspot = false;
		
		for(i = 0; i < 11; i++)
		{
			for(j = 0; j < 11; j++)
			{
				if(board.Spots[j,i].active && !board.Spots[j,i].blockactive && board.Spots[j,i].item < 8)
				{
					openspot = true;
				}
			}
		}
		
		return openspot;
	}
	
	/// <summary>
	/// Fires one random special piece that is on the board and idle, then returns. The state stays
	/// activate, so later calls keep firing until none are left and the state moves to wait.
	/// </summary>
	private void handlecascadeactivate(MVBoard board)
	{
		int x;
		int y;
		int setnum;
		int[] listx = new int[81];
		int[] listy = new int[81];
		int setval;
		
		setnum = 0;
		for(y = 0; y < 11; y++)
		{
			for(x = 0; x < 11; x++)
			{
				// Only idle, unblocked, active spots on open wall are counted, so pieces that are
				// still moving or exploding aren't picked twice.
				if(board.Spots[x,y].wall == wallisopen && board.Spots[x,y].status == pieceidle && board.Spots[x,y].active && !board.Spots[x,y].blockactive)
				{
					if(board.Spots[x,y].item < 8)
					{
						// Ordinary-colour pieces count only if they are line or explode types.
						// Pieces with item of 8 or more count only as the two special items with
						// their matching item types.
						if(board.Spots[x,y].itemtype == itemtypelineLR || board.Spots[x,y].itemtype == itemtypelineUD || board.Spots[x,y].itemtype == itemtypeexplode)
						{
							listx[setnum] = x;
							listy[setnum] = y;
							setnum += 1;
						}
					}
					else if(board.Spots[x,y].item == itemspecial1 && board.Spots[x,y].itemtype == itemtypespecial1)
					{
						listx[setnum] = x;
						listy[setnum] = y;
						setnum += 1;
					}
					else if(board.Spots[x,y].item == itemspecial2 && board.Spots[x,y].itemtype == itemtypespecial2)
					{
						listx[setnum] = x;
						listy[setnum] = y;
						setnum += 1;
					}
				}
			}
		}
		
		// Once nothing is left to fire, wait lets the board settle before choosing what comes
		// next.
		if(setnum == 0)
		{
			cascadestate = cascadestatewait;
			return;
		}
		
		setval = UnityEngine.Random.Range(0,setnum);
		// Special-piece triggers are checked before the piece is destroyed with powerflagitems.
		checktriggerspecialpieces(board, listx[setval], listy[setval], false);
		destroypiece(board, listx[setval], listy[setval], powerflagitems, 1, false);
	}
	
	/// <summary>
	/// Decides the next cascade step once the board has settled. If moves remain it goes back to
	/// set. If not, it goes to activate when specials remain, and otherwise ends.
	/// </summary>
	private void handlecascadewait(MVBoard board)
	{
		// piecesstillmovingcount is the debounce counter from handlestillmoving. The board must
		// stay still for the whole count before this continues.
		if(piecesstillmovingcount > 0)
		{
			return;
		}
		
		if(!openspotonboard(board))
		{
			cascadestate = cascadestatedone;
			return;
		}
		
		// With no moves left, the cascade goes on only while checkcascadesleft finds a special
		// piece that activate could fire.
		if(board.Moves < 1)
		{
			if(!checkcascadesleft(board))
			{
				cascadestate = cascadestatedone;
				return;
			}
			
			cascadestate = cascadestateactivate;
		}
		else
		{
			cascadestate = cascadestateset;
			// For example, 12 moves left with maxcascadeadd at 5 gives a batch of 5 conversions.
			// The remaining 7 are handled on later rounds through wait.
			cascadecount = board.Moves;
			if(cascadecount > maxcascadeadd)
			{
				cascadecount = maxcascadeadd;
			}
			
			cascadetimer = cascadetimerreset;
		}
	}
	
	/// <summary>
	/// Debounces the two motion flags. While anything moves the counter is refilled to
	/// piecesstillmovingcountreset. While nothing moves it counts down one per call, and once it is
	/// at zero GameBoard.Mult is reset to 0.
	/// </summary>
	private void handlestillmoving()
	{
		if(!piecesstillmoving && !piecesstillmoving2)
		{
			if(piecesstillmovingcount > 0)
			{
				piecesstillmovingcount--;
			}
			else
			{
				GameBoard.Mult = 0;
			}
		}
		else
		{
			piecesstillmovingcount = piecesstillmovingcountreset;
		}
			
		// Writes the current counter value as text into lastResponse.
		lastResponse = "" + piecesstillmovingcount;
	}
	
	/// <summary>
	/// Uses the same filter as handlecascadeactivate. The two must match: if this found a piece
	/// that activate rejects, wait and activate would pass control back and forth without ever
	/// reaching done.
	/// </summary>
	private bool checkcascadesleft(MVBoard board)
	{
		int x;
		int y;
		bool cascadesleft;
		
		cascadesleft = false;
		
		for(y = 0; y < 11; y++)
		{
			for(x = 0; x < 11; x++)
			{
				if(board.Spots[x,y].wall == wallisopen && board.Spots[x,y].status == pieceidle && board.Spots[x,y].active && !board.Spots[x,y].blockactive)
				{
					if(board.Spots[x,y].item < 8)
					{
						if(board.Spots[x,y].itemtype == itemtypelineLR || board.Spots[x,y].itemtype == itemtypelineUD || board.Spots[x,y].itemtype == itemtypeexplode)
						{
							cascadesleft = true;
						}
					}
					else if(board.Spots[x,y].item == itemspecial1 && board.Spots[x,y].itemtype == itemtypespecial1)
					{
						cascadesleft = true;
					}
					else if(board.Spots[x,y].item == itemspecial2 && board.Spots[x,y].itemtype == itemtypespecial2)
					{
						cascadesleft = true;
					}
				}
			}
		}
		
		return cascadesleft;
	}
	
	/// <summary>
	/// Classifies a swap of (x1,y1) into (x2,y2) and records its type through setswaptype. It
	/// returns false, changing nothing, when the pair isn't a special combination or a merge of two
	/// non-basic ordinary pieces.
	/// </summary>
	private bool mergepieces(MVBoard board, int x1, int y1, int x2, int y2, bool temp)
	{
		// The special-special pairs come first: two special1 give special3, two special2 give
		// special4, and one of each in either order gives special5.
		if(board.Spots[x1,y1].item == itemspecial1 && board.Spots[x1,y1].itemtype == itemtypespecial1 && board.Spots[x2,y2].item == itemspecial1 && board.Spots[x2,y2].itemtype == itemtypespecial1)
		{
			setswaptype(board, x1, y1, x2, y2, temp, swaptypespecial3);
			return true;
		}
		else if(board.Spots[x1,y1].item == itemspecial2 && board.Spots[x1,y1].itemtype == itemtypespecial2 && board.Spots[x2,y2].item == itemspecial2 && board.Spots[x2,y2].itemtype == itemtypespecial2)
		{
			setswaptype(board, x1, y1, x2, y2, temp, swaptypespecial4);
			return true;
		}
		else if(board.Spots[x1,y1].item == itemspecial1 && board.Spots[x1,y1].itemtype == itemtypespecial1 && board.Spots[x2,y2].item == itemspecial2 && board.Spots[x2,y2].itemtype == itemtypespecial2)
		{
			setswaptype(board, x1, y1, x2, y2, temp, swaptypespecial5);
			return true;
		}
		else if(board.Spots[x1,y1].item == itemspecial2 && board.Spots[x1,y1].itemtype == itemtypespecial2 && board.Spots[x2,y2].item == itemspecial1 && board.Spots[x2,y2].itemtype == itemtypespecial1)
		{
			setswaptype(board, x1, y1, x2, y2, temp, swaptypespecial5);
			return true;
		}
		else if(board.Spots[x1,y1].item == itemspecial1 && board.Spots[x1,y1].itemtype == itemtypespecial1 && board.Spots[x2,y2].item < 8)
		{
			setswaptype(board, x1, y1, x2, y2, temp, swaptypespecial1);
			return true;
		}
		else if(board.Spots[x1,y1].item < 8 && board.Spots[x2,y2].item == itemspecial1 && board.Spots[x2,y2].itemtype == itemtypespecial1)
		{
			setswaptype(board, x1, y1, x2, y2, temp, swaptypespecial1);
			return true;
		}
		else if(board.Spots[x1,y1].item == itemspecial2 && board.Spots[x1,y1].itemtype == itemtypespecial2 && board.Spots[x2,y2].item < 8)
		{
			setswaptype(board, x1, y1, x2, y2, temp, swaptypespecial2);
			return true;
		}
		else if(board.Spots[x1,y1].item < 8 && board.Spots[x2,y2].item == itemspecial2 && board.Spots[x2,y2].itemtype == itemtypespecial2)
		{
			setswaptype(board, x1, y1, x2, y2, temp, swaptypespecial2);
			return true;
		}
		else if(board.Spots[x1,y1].item >= 8)
		{
			return false;
		}
		else if(board.Spots[x1,y1].itemtype == itemtypebasic)
		{
			return false;
		}
		else if(board.Spots[x2,y2].item >= 8)
		{
			return false;
		}
		else if(board.Spots[x2,y2].itemtype == itemtypebasic)
		{
			return false;
		}
		
		// Reached only when both pieces have item < 8 and neither is basic, for example a line
		// piece swapped with an explode piece.
		setswaptype(board, x1, y1, x2, y2, temp, swaptypemerge);
		return true;
	}
	
	/// <summary>
	/// Starts the swap animation for the source piece only. It aims the piece at the target's
	/// screen position, records where it started, and sets a direction status. swaptype and
	/// matchtempswap are stored in shared fields for the code that resolves the swap.
	/// </summary>
	private void setswaptype(MVBoard board, int x1, int y1, int x2, int y2, bool temp, int type)
	{
		board.TutorialActive = false;
		
		swaptype = type;
		
		// The target's current screen position becomes the source's destination, and the source's
		// own position is kept in oldxloc/oldyloc.
		board.Spots[x1,y1].finalxloc = board.Spots[x2,y2].scrxloc;
		board.Spots[x1,y1].finalyloc = board.Spots[x2,y2].scryloc;
		
		board.Spots[x1,y1].oldxloc = board.Spots[x1,y1].scrxloc;
		board.Spots[x1,y1].oldyloc = board.Spots[x1,y1].scryloc;
		
		// A larger y counts as down. For example, (3,4) to (3,5) gives pieceswapsourcedown, (3,4)
		// to (4,4) gives right, and (3,4) to (2,4) gives left.
		if(x1 == x2)
		{
			if(y1 < y2)
			{
				board.Spots[x1,y1].status = pieceswapsourcedown;
			}
			else
			{
				board.Spots[x1,y1].status = pieceswapsourceup;
			}
		}
		else if(x1 < x2)
		{
			board.Spots[x1,y1].status = pieceswapsourceright;
		}
		else
		{
			board.Spots[x1,y1].status = pieceswapsourceleft;
		}
		
		// The temp flag is stored for whatever code later checks the swap's matches.
		matchtempswap = temp;
	}
}
