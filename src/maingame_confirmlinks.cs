/*
 * Handles pointer input for six popups in the shared maingame class: load-edit confirm, save-play
 * confirm, network error, remix info, solve stats and level intro. Most buttons follow a
 * press-then-release pattern. A press (fire1down or click) hit-tests each button, shows its HL
 * child and records the button in inputbuttonpressed. A release (fire1up or release) hides the HL
 * children and acts only if the pointer is still over the button recorded at press. Every handler
 * resets mouseeventtype to 0 so each event is consumed once, and most actions start a fade-out on
 * the popup's fade component.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public partial class maingame : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Two-button confirm. Confirming on Button0 fades out the editor input, loads EditBoard at
	/// boardlistindex and tears down the load editor. Button1 only fades out. board, mx2 and my2
	/// are not read here.
	/// </summary>
	private void checkeditloadboardconfirmlinks (MVBoard board, int mx, int my, int mx2, int my2)
	{
		// Release phase. Both highlights are hidden before any hit test, so neither stays lit
		// whether or not the release lands on a button.
		if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
		{
			// Clearing the event here means the press block further down cannot also run on this
			// call, because it tests mouseeventtype again.
			mouseeventtype = 0;

		    GameObject gobjTemp = GameObject.Find("Popup/Button0/HL");
		    gobjTemp.SetActive(false);
	        gobjTemp = GameObject.Find("Popup/Button1/HL");
            gobjTemp.SetActive(false);
        
			gobjTemp = GameObject.Find("Popup/Button0");
			// convertdisplaytoscreenxy returns nothing and leaves its result in the shared fields
			// convx and convy, so they are read immediately, before the next conversion overwrites
			// them.
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			// The hit box is centred on the converted centre and extends half the renderer's size
			// each way. For example, with convx 400 and width 200, the box spans 300 to 500. The
			// comparisons are strict, so a pointer at exactly 300 misses.
			float x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			float y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			// inputbuttonpressed must be 0, meaning the press also began on Button0. A press on
			// Button1 that is dragged onto Button0 and released there does nothing.
			if (mx > x0a && mx < x0b && my > y0a && my < y0b && inputbuttonpressed == 0)
			{
			    gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
			    // Only this path overrides the fade's done state; the Button1 path leaves whatever
			    // donestate was set before.
			    gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate = gamestateignore;
			
			    // EditBoard and boardlistindex are read by the load before
			    // destroyloadeditor(false) runs.
			    loadeditboard(EditBoard, boardlistindex);
			    destroyloadeditor(false);
			    return;
			}

			gobjTemp = GameObject.Find("Popup/Button1");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			// Cancel path: the popup fades out and no board is loaded.
			if (mx > x0a && mx < x0b && my > y0a && my < y0b && inputbuttonpressed == 1)
			{
				gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
				return;
			}
		}
		// Press phase. Each button is tested in turn. If both boxes contained the pointer, Button1
		// is tested last, so inputbuttonpressed would end as 1.
		if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
		{
			mouseeventtype = 0;
		
			GameObject gobjTemp = GameObject.Find("Popup/Button0");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			float y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			if (mx > x0a && mx < x0b && my > y0a && my < y0b)
		    {
                gobjTemp = GameObject.Find("Popup/Button0/HL");
			    // The highlight shows which button will act on release; the release phase hides it
			    // again.
			    gobjTemp.SetActive(true);
			    inputbuttonpressed = 0;
			}

			gobjTemp = GameObject.Find("Popup/Button1");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			if (mx > x0a && mx < x0b && my > y0a && my < y0b)
		    {
				gobjTemp = GameObject.Find("Popup/Button1/HL");
				gobjTemp.SetActive(true);
			    inputbuttonpressed = 1;
			}
		}
	}
	
	/// <summary>
	/// Same two-button pattern as the load-edit confirm. Confirming saves DownloadBoard at
	/// boardlistindex and then calls updatesaveplay, without changing the fade's done state.
	/// </summary>
	private void checkplaysaveboardconfirmlinks (MVBoard board, int mx, int my, int mx2, int my2)
	{
		if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
		{
			mouseeventtype = 0;

		    GameObject gobjTemp = GameObject.Find("Popup/Button0/HL");
		    gobjTemp.SetActive(false);
	        gobjTemp = GameObject.Find("Popup/Button1/HL");
            gobjTemp.SetActive(false);
        
			gobjTemp = GameObject.Find("Popup/Button0");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			float y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			// The release must land on the same button that was pressed, as recorded in
			// inputbuttonpressed.
			if (mx > x0a && mx < x0b && my > y0a && my < y0b && inputbuttonpressed == 0)
			{
			    gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
			
			    // The save runs after the fade-out is requested, so the popup begins closing in
			    // the same call.
			    saveplayboard(DownloadBoard, boardlistindex);
			    updatesaveplay();
			    return;
			}

			gobjTemp = GameObject.Find("Popup/Button1");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			// Cancel path: fades out without saving.
			if (mx > x0a && mx < x0b && my > y0a && my < y0b && inputbuttonpressed == 1)
			{
				gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
				return;
			}
		}
		// Press phase: highlights the button under the pointer and remembers it for the release
		// check.
		if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
		{
			mouseeventtype = 0;
		
			GameObject gobjTemp = GameObject.Find("Popup/Button0");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			float y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			if (mx > x0a && mx < x0b && my > y0a && my < y0b)
		    {
                gobjTemp = GameObject.Find("Popup/Button0/HL");
			    gobjTemp.SetActive(true);
			    inputbuttonpressed = 0;
			}

			gobjTemp = GameObject.Find("Popup/Button1");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			if (mx > x0a && mx < x0b && my > y0a && my < y0b)
		    {
				gobjTemp = GameObject.Find("Popup/Button1/HL");
				gobjTemp.SetActive(true);
			    inputbuttonpressed = 1;
			}
		}
	}
	
	/// <summary>
	/// Single-button popup. A release over Button0, after a press that set inputbuttonpressed to 0,
	/// fades out the network error popup.
	/// </summary>
	private void checknetworkerrorlinks (MVBoard board, int mx, int my, int mx2, int my2)
	{
		if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
		{
			mouseeventtype = 0;

		    GameObject gobjTemp = GameObject.Find("Network_Error/Button0/HL");
		    gobjTemp.SetActive(false);
        
			gobjTemp = GameObject.Find("Network_Error/Button0");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			float y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			// There is no other button, so a release anywhere else only clears the highlight.
			if (mx > x0a && mx < x0b && my > y0a && my < y0b && inputbuttonpressed == 0)
			{
			    gobjNetworkError.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
			    return;
			}
		}
		// Press phase: marks Button0 as pressed when the pointer is inside its box.
		if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
		{
			mouseeventtype = 0;
		
			GameObject gobjTemp = GameObject.Find("Network_Error/Button0");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			float y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			if (mx > x0a && mx < x0b && my > y0a && my < y0b)
		    {
                gobjTemp = GameObject.Find("Network_Error/Button0/HL");
			    gobjTemp.SetActive(true);
			    inputbuttonpressed = 0;
			}
		}
	}

    /// <summary>
    /// Remix popup. Button0 tries to start a remix and Button1 closes the popup. Both play sound 6
    /// on release.
    /// </summary>
    private void checkremixlinks (MVBoard board, int mx, int my, int mx2, int my2)
    {
	    if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
	    {
			mouseeventtype = 0;

		    GameObject gobjTemp = GameObject.Find("Remix_Info/Button0/HL");
		    gobjTemp.SetActive(false);
		    gobjTemp = GameObject.Find("Remix_Info/Button1/HL");
		    gobjTemp.SetActive(false);
        
			gobjTemp = GameObject.Find("Remix_Info/Button0");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			float y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
		    if (mx > x0a && mx < x0b && my > y0a && my < y0b && inputbuttonpressed == 0)
		    {
				// The sound plays before the credit check, so it is heard even when the remix is
				// refused.
				playsound(6);
		
		        // The check is inclusive. For example, Credits 10 with RemixCost 10 proceeds,
		        // while 9 shows the info popup. When refused, the remix popup is not faded and
		        // stays open under the info popup.
		        if (gamedata.Credits >= RemixCost)
		        {
			        gobjRemix.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
			        // When the fade completes, control passes to gamestatehandleremix. No credits
			        // are deducted in this method.
			        gobjRemix.GetComponent<HandleFadeWithSpirit>().donestate = gamestatehandleremix;
		        }
		        else
		        {
			        initinfopopup ("Coins", "You don't have enough Coins to Remix this Level.", gamestatedestinationnone);
		        }
		        return;
		    }

			gobjTemp = GameObject.Find("Remix_Info/Button1");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
		    // Close path: fades out with no donestate change.
		    if (mx > x0a && mx < x0b && my > y0a && my < y0b && inputbuttonpressed == 1)
		    {
				playsound(6);

			    gobjRemix.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
		    }
	    }
	    // Press phase for the two remix buttons, with the same highlight and inputbuttonpressed
	    // bookkeeping as the other popups.
	    if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
	    {
			mouseeventtype = 0;
		
			GameObject gobjTemp = GameObject.Find("Remix_Info/Button0");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			float y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
		    if (mx > x0a && mx < x0b && my > y0a && my < y0b)
		    {
			    gobjTemp = GameObject.Find("Remix_Info/Button0/HL");
			    gobjTemp.SetActive(true);
			    inputbuttonpressed = 0;
			}

			gobjTemp = GameObject.Find("Remix_Info/Button1");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
		    if (mx > x0a && mx < x0b && my > y0a && my < y0b)
		    {
			    gobjTemp = GameObject.Find("Remix_Info/Button1/HL");
			    gobjTemp.SetActive(true);
			    inputbuttonpressed = 1;
			}
	    }
    }
    
    /// <summary>
    /// Only Button2 is hit-tested. The press block comes first here; because it clears
    /// mouseeventtype, the release block below is reached only when the event is a release.
    /// </summary>
    private void checksolvelinks (int mx, int my, int mx2, int my2)
    {
	    if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
	    {
			mouseeventtype = 0;
		
			GameObject gobjTemp = GameObject.Find("Solve_Stats/Button2");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float x1a = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			float y1a = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
		    if (mx > x0a && mx < x1a && my > y0a && my < y1a)
		    {
			    gobjTemp = GameObject.Find("Solve_Stats/Button2/HL");
			    gobjTemp.SetActive(true);
			    // Button2 is recorded as 2, so a release acts only after a press on this same
			    // button.
			    inputbuttonpressed = 2;
			}
	    }
        if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
        {
			mouseeventtype = 0;

		    GameObject gobjTemp = GameObject.Find("Solve_Stats/Button0/HL");
		    // The Button0 and Button1 highlights are looked up and null-checked before being
		    // hidden. Button2's highlight is hidden without a check.
		    if (gobjTemp != null)
		    {
		        gobjTemp.SetActive(false);
		    }
		    gobjTemp = GameObject.Find("Solve_Stats/Button1/HL");
		    if (gobjTemp != null)
		    {
		        gobjTemp.SetActive(false);
		    }
		    gobjTemp = GameObject.Find("Solve_Stats/Button2/HL");
		    gobjTemp.SetActive(false);

			gobjTemp = GameObject.Find("Solve_Stats/Button2");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float x1a = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			float y1a = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
		    // A release that matches the earlier press on Button2 returns to the solve stats view.
		    if (mx > x0a && mx < x1a && my > y0a && my < y1a && inputbuttonpressed == 2)
		    {
			    returntosolvestats();
			}
        }
    }

    /// <summary>
    /// Level intro screen. A long press over a tarot card shows its hint. A release over a card
    /// toggles or buys it, opens the store, starts play, or goes back according to
    /// gamestateplayfrom.
    /// </summary>
    private void checklevelintrolinks (MVBoard board, int mx, int my, int mx2, int my2)
    {
	    // This runs on every call while the hold time exceeds the trigger, independent of
	    // mouseeventtype. The break ensures at most one hint popup, for the first card index under
	    // the pointer.
	    if (mousebuttondowntime > mousebuttondowntimetrigger)
	    {
		    for (int index = 0; index < maxintrotarot; index++)
		    {
			    GameObject gobjTemp = GameObject.Find("Level_Intro/Intro/Tarot" + index);
				convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
				float x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
				float x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
				float y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
				float y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			    if (mx > x0a && mx < x0b && my > y0a && my < y0b)
			    {
				    // The card index selects a row of editorpretarotstrings, and its first three
				    // columns fill the popup text. The popup is placed at the pointer.
				    inithintpopup (editorpretarotstrings[index, 0], editorpretarotstrings[index, 1], editorpretarotstrings[index, 2], string.Empty, string.Empty, mx, my);
				    break;
			    }
		    }
	    }
	    if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
	    {
			mouseeventtype = 0;

		    GameObject gobjTemp = GameObject.Find("Level_Intro/Button0/HL");
		    gobjTemp.SetActive(false);
		    gobjTemp = GameObject.Find("Level_Intro/Button1/HL");
		    gobjTemp.SetActive(false);
        
		    float x0a, x0b, y0a, y0b;
		    // Tarot cards act on release alone, with no matching-press check. The loop does not
		    // break, so every card whose box contains the pointer is handled.
		    for (int index = 0; index < maxintrotarot; index++)
		    {
			    gobjTemp = GameObject.Find("Level_Intro/Intro/Tarot" + index);
				convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
				x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
				x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
				y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
				y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			    if (mx > x0a && mx < x0b && my > y0a && my < y0b)
			    {
					// A tutorial board refuses tarot use before ownership is checked. Otherwise an
					// unowned card (TarotPre 0) leads to the coin store, and an owned card toggles
					// its selection.
					if (board.TutorialActive)
					{
						initinfopopup ("Tutorial", "You can't use Tarot Cards during certain Tutorial Levels.", gamestatedestinationnone);
					}
                    else if (gamedata.TarotPre[index] == 0)
			        {
				        // Any positive balance opens the coin store, passing gamestatelevelintro
				        // and the card index. A balance of zero shows the info popup instead.
				        if (gamedata.Credits > 0)
				        {
					        initcoinstore (gamestatelevelintro, index);
				        }
				        else
				        {
					        initinfopopup ("Coins", "You don't have any Coins to purchase Tarot Cards.", gamestatedestinationnone);
				        }
			        }
			        else
			        {
				        // Flips the selection between 0 and 1: 1 - 0 gives 1 and 1 - 1 gives 0.
				        board.SelectPreTarot[index] = 1 - board.SelectPreTarot[index];
				        // Deselecting plays sound 24 and hides the card's highlight; selecting
				        // plays sound 7 and shows it, so the highlight mirrors SelectPreTarot.
				        if (board.SelectPreTarot[index] == 0)
				        {
							playsound(24);
						
					        gobjTemp = GameObject.Find("Level_Intro/Intro/Tarot" + index + "/HL");
					        gobjTemp.SetActive(false);
				        }
				        else
				        {
							playsound(7);
						
					        gobjTemp = GameObject.Find("Level_Intro/Intro/Tarot" + index + "/HL");
					        gobjTemp.SetActive(true);
				        }
			        }
			    }
		    }
		    // The store button also acts on release alone. Its return skips the Button0 and
		    // Button1 checks.
		    gobjTemp = GameObject.Find("Level_Intro/Intro/Button_Store");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float x1a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float x1b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float y1a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			float y1b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
		    if (mx > x1a && mx < x1b && my > y1a && my < y1b)
		    {
			    initstore (gamestatelevelintro);
			    return;
		    }

		    gobjTemp = GameObject.Find("Level_Intro/Button0");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
		    // Play button: acts only after a matching press on Button0.
		    if (mx > x0a && mx < x0b && my > y0a && my < y0b && inputbuttonpressed == 0)
		    {
				playsound(6);

			    // With no lives left, the out-of-lives screen opens and the method returns before
			    // destroylifebanner, so the banner stays.
			    if (checknolives () == true)
			    {
				    initoutoflives();
				    return;
			    }
			    else
			    {
				    // The intro uses HandleFade rather than HandleFadeWithSpirit. Once the fade
				    // finishes, control moves to gamestatetutorialcheck.
				    gobjLevelIntro.GetComponent<HandleFade>().fadestate = fadestatefadeout;
				    gobjLevelIntro.GetComponent<HandleFade>().donestate = gamestatetutorialcheck;

				    // createspecialtarotboost is given the GameBoard field, not the board
				    // parameter.
				    createspecialtarotboost(GameBoard);

				    // A life is spent only for download, save, daily and map plays; plays started
				    // from the editor spend none.
				    if (gamestateplayfrom == gamestateplayfromdownload || gamestateplayfrom == gamestateplayfromsave || gamestateplayfrom == gamestateplayfromdaily || gamestateplayfrom == gamestateplayfrommap)
				    {
					    uselife();
				    }
			    }
			
			    // The life banner is removed on the play path once the fade and any life use have
			    // been set up.
			    destroylifebanner();
			    return;
		    }
		
		    gobjTemp = GameObject.Find("Level_Intro/Button1");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
		    if (mx > x0a && mx < x0b && my > y0a && my < y0b && inputbuttonpressed == 1)
		    {
				playsound(6);

				// The intro is destroyed before the exit call. If gamestateplayfrom matches none
				// of the five sources, no exit runs, but the intro and banner are still removed.
				destroylevelintro();

			    if (gamestateplayfrom == gamestateplayfromedit)
			    {
				    exitplaytoeditor();
			    }
			    else if (gamestateplayfrom == gamestateplayfromdownload)
			    {
				    exitplaytolistlevel();
			    }
			    else if (gamestateplayfrom == gamestateplayfromsave)
			    {
				    exitplaytolistlevelsaved();
			    }
			    else if (gamestateplayfrom == gamestateplayfrommap)
			    {
				    exitplaytomap();
			    }
			    else if (gamestateplayfrom == gamestateplayfromdaily)
			    {
				    exitplaytomainmenu();
			    }
		
			    destroylifebanner();
			    return;
			}
	    }
	    // Press phase for the play and back buttons. Tarot cards and the store button are not
	    // highlighted here.
	    if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
	    {
			mouseeventtype = 0;

		    GameObject gobjTemp = GameObject.Find("Level_Intro/Button0");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			float x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			float y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			float y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
		    if (mx > x0a && mx < x0b && my > y0a && my < y0b)
		    {
			    gobjTemp = GameObject.Find("Level_Intro/Button0/HL");
			    gobjTemp.SetActive(true);
			    inputbuttonpressed = 0;
			}

            gobjTemp = GameObject.Find("Level_Intro/Button1");
			convertdisplaytoscreenxy (gobjTemp.GetComponent<Renderer>().bounds.center.x, gobjTemp.GetComponent<Renderer>().bounds.center.y, 1.0f);
			x0a = convx - gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			x0b = convx + gobjTemp.GetComponent<Renderer>().bounds.size.x / 2;
			y0a = convy - gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
			y0b = convy + gobjTemp.GetComponent<Renderer>().bounds.size.y / 2;
		    if (mx > x0a && mx < x0b && my > y0a && my < y0b)
		    {
			    gobjTemp = GameObject.Find("Level_Intro/Button1/HL");
			    gobjTemp.SetActive(true);
			    inputbuttonpressed = 1;
			}
	    }
    }
}
