/*
 * Handles taps on several modal popups (out of lives, daily challenge intro, daily reward, world
 * reward, rate game and the extra-life confirmation), sends a few server requests, and builds the
 * top-scores panel. Each link checker works in two steps. A press over a button shows its HL
 * highlight and records that button's index in inputbuttonpressed. A release hides the highlights
 * and, for most buttons, acts only if it lands on the button whose index was recorded. Hit tests
 * go through convertdisplaytoscreenxy, which leaves its result in the shared convx/convy fields,
 * so each test must read those fields right after the call.
 */
using UnityEngine;
using System;
using Encryption;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener{
	
    /// <summary>
    /// Input handler for the out-of-lives popup, with a store button and buttons 0 to 2.
    /// mouseeventtype is cleared as soon as an event is seen, so each event is handled once. The
    /// board and second coordinate pair are not read here.
    /// </summary>
    private void checkoutofliveslinks(MVBoard board, int mx, int my, int mx2, int my2){
        GameObject tmpgobj;
        GameObject tmpgobj1;
        float tmpminx;
        float tmpmaxx;
        float tmpminy;
        float tmpmaxy;

        // Release phase: every highlight is hidden first, so none stays lit even when the release
        // misses every button.
        if((mouseeventtype==mouseeventtypefire1up)  || (mouseeventtype==mouseeventtyperelease)){
			mouseeventtype=0;
			
			GameObject.Find("Out_Of_Lives/Button0/HL").SetActive(false);
			GameObject.Find("Out_Of_Lives/Button2/HL").SetActive(false);
			GameObject.Find("Out_Of_Lives/Button1/HL").SetActive(false);
			
			tmpgobj=GameObject.Find("Out_Of_Lives/Button_Store");
			// Hit box: the renderer's bounds centre is converted to screen space and the box runs
			// half the renderer size either side of it. The comparisons are strict, so a release
			// exactly on an edge misses.
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			// The store button is the one button here that skips the inputbuttonpressed check, so
			// a release over it opens the store whatever was pressed first.
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				initstore(gamestateoutoflives);
                return;
			}

			tmpgobj=GameObject.Find("Out_Of_Lives/Button0");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			// Button 0 only starts the popup's fade-out; what follows is left to the fade
			// component.
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				if(inputbuttonpressed==0){
					gobjOutOfLives.GetComponent<HandleFadeWithSpirit>().fadestate=fadestatefadeout;
	                return;
				}
			}

			tmpgobj=GameObject.Find("Out_Of_Lives/Button1");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				// Button 1 starts a video ad whose follow-up state is the level intro, then
				// removes this popup straight away.
				if(inputbuttonpressed==1){
					startvideoAD(gamestatelevelintro);
					destroyoutoflives();
	                return;
				}
            }

			tmpgobj=GameObject.Find("Out_Of_Lives/Button2");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				// Button 2 returns once it has matched, whether or not the player has enough
				// credits. Example: Credits 40 and LifeCost 50 shows the info popup, while Credits
				// 50 opens the purchase confirmation.
				if(inputbuttonpressed==2){
					playsound(6);
					if(gamedata.Credits>=LifeCost){
						initpurchaseextralife();
					}else{
						initinfopopup ("Coins","You don't have enough Coins to Purchase Extra Moves. You can Buy more Coins in the Voodoo Store.",gamestatedestinationnone);
					}
	                return;
				}
            }
		}
		// Press phase: each button is tested in turn, so if hit boxes overlap the last match sets
		// inputbuttonpressed. A press that misses everything leaves inputbuttonpressed as it was.
		if((mouseeventtype==mouseeventtypefire1down)  || (mouseeventtype==mouseeventtypeclick)){
			mouseeventtype=0;
			
			tmpgobj=GameObject.Find("Out_Of_Lives/Button0");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				tmpgobj1=GameObject.Find("Out_Of_Lives/Button0/HL");
				tmpgobj1.SetActive(true);
				inputbuttonpressed=0;
			}
			
			tmpgobj=GameObject.Find("Out_Of_Lives/Button1");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				
				tmpgobj1=GameObject.Find("Out_Of_Lives/Button1/HL");
				tmpgobj1.SetActive(true);
				inputbuttonpressed=1;
            }
			
			tmpgobj=GameObject.Find("Out_Of_Lives/Button2");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				
				tmpgobj1=GameObject.Find("Out_Of_Lives/Button2/HL");
				tmpgobj1.SetActive(true);
				inputbuttonpressed=2;
            }
			
		}
	}
	
	
    /// <summary>
    /// Input handler for the daily challenge intro. Button 0 closes it back to the main menu, and
    /// button 1 starts a match from the downloaded board.
    /// </summary>
    private void checkdailyintrolinks(MVBoard board, int mx, int my, int mx2, int my2){
        GameObject tmpgobj;
        GameObject tmpgobj1;
        float tmpminx;
        float tmpmaxx;
        float tmpminy;
        float tmpmaxy;

        if((mouseeventtype==mouseeventtypefire1up)  || (mouseeventtype==mouseeventtyperelease)){
			mouseeventtype=0;
			
			GameObject.Find("Daily_Challenge/Button0/HL").SetActive(false);
			GameObject.Find("Daily_Challenge/Button1/HL").SetActive(false);

			tmpgobj=GameObject.Find("Daily_Challenge/Button0");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				// Only acts if the press also began on button 0; the intro is destroyed before
				// gamestate changes to the main menu.
				if(inputbuttonpressed==0){
                    destroydailyintro();
                    gamestate=gamestatemainmenu;
	                return;
                }
			}

			tmpgobj=GameObject.Find("Daily_Challenge/Button1");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				// The main menu is deactivated and the intro destroyed before initmatchplay, which
				// is told the match came from the daily challenge so that leaving it can go back
				// to the right screen.
				if(inputbuttonpressed==1){
					deactivatemainmenu();
					destroydailyintro();
					initmatchplay(gamestateplayfromdaily,DownloadBoard);
	                return;
                }
			}
			
		}
		if((mouseeventtype==mouseeventtypefire1down)  || (mouseeventtype==mouseeventtypeclick)){
			mouseeventtype=0;
			
			tmpgobj=GameObject.Find("Daily_Challenge/Button0");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				tmpgobj1=GameObject.Find("Daily_Challenge/Button0/HL");
				tmpgobj1.SetActive(true);
				inputbuttonpressed=0;
			}
			
			tmpgobj=GameObject.Find("Daily_Challenge/Button1");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				
				tmpgobj1=GameObject.Find("Daily_Challenge/Button1/HL");
				tmpgobj1.SetActive(true);
				inputbuttonpressed=1;
			}
		}
	}

    /// <summary>
    /// Input handler for the single-button daily reward popup. What the button does depends on
    /// dailyrewardstate.
    /// </summary>
    private void checkdailyrewardlinks(MVBoard board, int mx, int my, int mx2, int my2){
        GameObject tmpgobj;
        GameObject tmpgobj1;
        float tmpminx;
        float tmpmaxx;
        float tmpminy;
        float tmpmaxy;

        if((mouseeventtype==mouseeventtypefire1up)  || (mouseeventtype==mouseeventtyperelease)){
			mouseeventtype=0;
			
			GameObject.Find("Daily_Reward/Button0/HL").SetActive(false);
			
			tmpgobj=GameObject.Find("Daily_Reward/Button0");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				// A matching release always returns, even when dailyrewardstate is neither the
				// open nor the consecutive-days value; in that case nothing else happens.
				if(inputbuttonpressed==0){
                    // In the open state the button goes on to the reward-opening step. In the
                    // consecutive-days state it closes that popup and returns to the main menu.
                    if (dailyrewardstate == (int) dailyreward.gamestateenum.dailyrewardstateopen) {
                        initopenreward();
                    }
                    else if (dailyrewardstate == (int)dailyreward.gamestateenum.dailyrewardstateconsecutivedays)
                    {
                        destroyconsecutivedayspopup();
                        gamestate = gamestatemainmenu;
                    }
	                return;
                }
			}
		}
		if((mouseeventtype==mouseeventtypefire1down)  || (mouseeventtype==mouseeventtypeclick)){
			mouseeventtype=0;
			
			tmpgobj=GameObject.Find("Daily_Reward/Button0");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				tmpgobj1=GameObject.Find("Daily_Reward/Button0/HL");
				tmpgobj1.SetActive(true);
				inputbuttonpressed=0;
			}
			
		}
	}

    /// <summary>
    /// Input handler for the single-button world reward popup, following the same press and release
    /// steps as the daily reward.
    /// </summary>
    private void checkworldrewardlinks(MVBoard board, int mx, int my, int mx2, int my2){
        GameObject tmpgobj;
        GameObject tmpgobj1;
        float tmpminx;
        float tmpmaxx;
        float tmpminy;
        float tmpmaxy;

        if((mouseeventtype==mouseeventtypefire1up)  || (mouseeventtype==mouseeventtyperelease)){
			mouseeventtype=0;
			
			GameObject.Find("World_Reward/Button0/HL").SetActive(false);
			
			tmpgobj=GameObject.Find("World_Reward/Button0");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				if(inputbuttonpressed==0){
                    // The world reward is closed and play exits to the map only while
                    // dailyrewardstate holds the open value. Otherwise a matching release is
                    // swallowed with no effect.
                    if (dailyrewardstate == (int)dailyreward.gamestateenum.dailyrewardstateopen)
                    {
                        destroyworldreward();
                        exitplaytomap();
                    }
	                return;
                }
            }
        }
		if((mouseeventtype==mouseeventtypefire1down)  || (mouseeventtype==mouseeventtypeclick)){
			mouseeventtype=0;
			
			tmpgobj=GameObject.Find("World_Reward/Button0");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				tmpgobj1=GameObject.Find("World_Reward/Button0/HL");
				tmpgobj1.SetActive(true);
				inputbuttonpressed=0;
			}
			
		}
	}
    
	/// <summary>
	/// Leaves play once the player is out of moves. It destroys the level intro, then exits to the
	/// screen recorded in gamestateplayfrom: editor, downloaded list, saved list, map, or main menu
	/// for the daily challenge. If gamestateplayfrom matches none of these, only the intro is
	/// destroyed.
	/// </summary>
	private void outofmovesdone(){
		destroylevelintro();
		if(gamestateplayfrom==gamestateplayfromedit){
			exitplaytoeditor();
		}else{
			if(gamestateplayfrom==gamestateplayfromdownload){

					exitplaytolistlevel();
		
			}else{
				if(gamestateplayfrom==gamestateplayfromsave){
				
					exitplaytolistlevelsaved();

				}else{
					if(gamestateplayfrom==gamestateplayfrommap){
						exitplaytomap();

					}else{
						if(gamestateplayfrom==gamestateplayfromdaily){
							exitplaytomainmenu();
						}
					}
				}
			}
		}

	}
	
    /// <summary>
    /// Input handler for the rate-game popup. Both buttons play sound 6 and fade the popup out, and
    /// button 1 also calls openrategame.
    /// </summary>
    private void checkrategamelinks(MVBoard board, int mx, int my, int mx2, int my2){
        GameObject tmpgobj;
        GameObject tmpgobj1;
        float tmpminx;
        float tmpmaxx;
        float tmpminy;
        float tmpmaxy;

        if((mouseeventtype==mouseeventtypefire1up)  || (mouseeventtype==mouseeventtyperelease)){
			mouseeventtype=0;
			
			GameObject.Find("Rate_Game/Button0/HL").SetActive(false);
			GameObject.Find("Rate_Game/Button1/HL").SetActive(false);
			
			tmpgobj=GameObject.Find("Rate_Game/Button0");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				if(inputbuttonpressed==0){
					playsound(6);
					gobjRateGame.GetComponent<HandleFadeWithSpirit>().fadestate=fadestatefadeout;
	                return;
				}
            }

			tmpgobj=GameObject.Find("Rate_Game/Button1");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				// This branch has no return, but it is the last check in the release phase, so
				// control simply falls out.
				if(inputbuttonpressed==1){
					playsound(6);
					gobjRateGame.GetComponent<HandleFadeWithSpirit>().fadestate=fadestatefadeout;
					openrategame();
				}
            }
		}
		if((mouseeventtype==mouseeventtypefire1down)  || (mouseeventtype==mouseeventtypeclick)){
			mouseeventtype=0;
			
			tmpgobj=GameObject.Find("Rate_Game/Button0");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				tmpgobj1=GameObject.Find("Rate_Game/Button0/HL");
				tmpgobj1.SetActive(true);
				inputbuttonpressed=0;
			}
			
			tmpgobj=GameObject.Find("Rate_Game/Button1");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				
				tmpgobj1=GameObject.Find("Rate_Game/Button1/HL");
				tmpgobj1.SetActive(true);
				inputbuttonpressed=1;
			}
			
		}
	}
	
	
	/// <summary>
	/// Opens the extra-life purchase confirmation. The prefab instance is renamed "Popup" so the
	/// fixed "Popup/..." paths used by checkbuyextralifeconfirmlinks find it, and it is kept in
	/// gobjEditorInput.
	/// </summary>
	private void initpurchaseextralife(){
		
		gobjEditorInput=(GameObject)Instantiate(Resources.Load("prefab/ExtraLife_Confirm",typeof(GameObject)));
		gobjEditorInput.name = "Popup";
		// Fades in from fully transparent, because the three fade alphas are zeroed.
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate=fadestatefadein1;
		
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeBalpha=0.0f;
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeSalpha=0.0f;
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeFalpha=0.0f;

		// donestate is the state the fade component hands over to when the popup finishes. Setting
		// it to out-of-lives means a plain close goes back there, and only the confirm button
		// replaces it.
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate=gamestateoutoflives;
		
		gamestate=gamestatebuyextralifeconfirm;
		
		
		// Both button highlights start hidden, so the popup opens with no button shown as pressed.
		GameObject tmptext = GameObject.Find("Popup/Button0/HL");
		tmptext.SetActive(false);
		tmptext = GameObject.Find("Popup/Button1/HL");
		tmptext.SetActive(false);
		
		
		// The popup is centred on screen: the screen midpoint is converted to display space
		// through convx/convy, and the popup is placed at editorconfirmlayer depth.
		convertscreentodisplayxy(wxsize/2,wysize/2,1.0f);
		gobjEditorInput.transform.position=new Vector3(convx,convy,editorconfirmlayer);

		
		
		gobjEditorInput.transform.localScale = new Vector3(1.0f,1.0f,1);
		

		tmptext=GameObject.Find("Popup/Text3");
		// Shows the current LifeCost as the price.
		tmptext.GetComponent<TextMesh>().text=""+LifeCost;
	}

    /// <summary>
    /// Input handler for the extra-life confirmation. Here the pressed-index test is part of the
    /// hit condition itself.
    /// </summary>
    private void checkbuyextralifeconfirmlinks(int mx, int my, int mx2, int my2){
        GameObject tmpgobj;
        GameObject tmpgobj1;
        float tmpminx;
        float tmpmaxx;
        float tmpminy;
        float tmpmaxy;

        if((mouseeventtype==mouseeventtypefire1up)  || (mouseeventtype==mouseeventtyperelease)){
			mouseeventtype=0;
			
			tmpgobj1=GameObject.Find("Popup/Button0/HL");
			tmpgobj1.SetActive(false);
			tmpgobj1=GameObject.Find("Popup/Button1/HL");
			tmpgobj1.SetActive(false);
			
			
			
			tmpgobj=GameObject.Find("Popup/Button0");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			// Confirm: donestate is switched to the buy-extra-life-exec state before the fade-out
			// starts, so the purchase runs only once the popup has finished fading.
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)&&(inputbuttonpressed==0)){
				gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate=gamestatebuyextralifeexec;
				gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate=fadestatefadeout;
                return;
			}
			
			tmpgobj=GameObject.Find("Popup/Button1");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			// Cancel: only fades out, keeping the out-of-lives donestate set by
			// initpurchaseextralife, so the player is returned to the out-of-lives popup.
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)&&(inputbuttonpressed==1)){
				gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate=fadestatefadeout;
				
				return;
			}
		}
		if((mouseeventtype==mouseeventtypefire1down)  || (mouseeventtype==mouseeventtypeclick)){
			mouseeventtype=0;

			tmpgobj=GameObject.Find("Popup/Button0");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				tmpgobj1=GameObject.Find("Popup/Button0/HL");
				tmpgobj1.SetActive(true);
				inputbuttonpressed=0;
			}
			
			tmpgobj=GameObject.Find("Popup/Button1");
			convertdisplaytoscreenxy(tmpgobj.GetComponent<Renderer>().bounds.center.x,tmpgobj.GetComponent<Renderer>().bounds.center.y,1.0f);
			tmpminx=convx-tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpmaxx=convx+tmpgobj.GetComponent<Renderer>().bounds.size.x/2.0f;
			tmpminy=convy-tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			tmpmaxy=convy+tmpgobj.GetComponent<Renderer>().bounds.size.y/2.0f;
			if((mx>tmpminx)&&(mx<tmpmaxx)&&(my>tmpminy)&&(my<tmpmaxy)){
				
				tmpgobj1=GameObject.Find("Popup/Button1/HL");
				tmpgobj1.SetActive(true);
				inputbuttonpressed=1;
			}
			
		}
	}
	
	
	/// <summary>
	/// Runs the purchase, passing out-of-lives as its state argument, then fades the out-of-lives
	/// popup out with the level intro as its follow-up state.
	/// </summary>
	private void handleextralifeexec(){
		initbuyextralife(gamestateoutoflives);
		gobjOutOfLives.GetComponent<HandleFadeWithSpirit>().fadestate=fadestatefadeout;
		gobjOutOfLives.GetComponent<HandleFadeWithSpirit>().donestate=gamestatelevelintro;

	}
	
	/// <summary>
	/// Returns true when Lives is zero or less, so a negative count also counts as having no lives.
	/// </summary>
	private bool checknolives(){
		if(gamedata.Lives>0){
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Sends a report for LevelBeingReported, together with the account, admin flag, source, device
	/// and user name, through syncednetworkcall. neterrormsgreport and neterrordestreport are
	/// passed as the error message and error destination, and both trailing flags are false.
	/// </summary>
	private void reportlevel(){
        JSONObject call = new JSONObject();
        call.put("Action", mvactionreport);
        call.put("AID", gamedata.AccountID);
        call.put("Admin", gamedata.Admin);
        call.put("Source", UnitySource);
        call.put("Account", gamedata.DeviceID);
        call.put("UserName", gamedata.UserName);
        call.put("LevelID", LevelBeingReported);

        syncednetworkcall(call.toString(), neterrormsgreport, neterrordestreport, false, false);
    }
    
	// for new account
    private void pingservertest(){
        JSONObject call = new JSONObject();
        call.put("Action", mvactionping);

        syncednetworkcall(call.toString(), neterrormsgnewaccount, neterrordestnewaccount, false, false);
    }
    
	/// <summary>
	/// Requests the top scores for DownloadBoard.LevelID. Unlike the report and ping calls, both
	/// trailing syncednetworkcall flags are true here.
	/// </summary>
	private void initshowtopscores(){
        JSONObject call = new JSONObject();
        call.put("Action", mvactiongettopscores);
        call.put("AID", gamedata.AccountID);
        call.put("Admin", gamedata.Admin);
        call.put("Source", UnitySource);
        call.put("Account", gamedata.DeviceID);
        call.put("LevelID", DownloadBoard.LevelID);

        syncednetworkcall(call.toString(), neterrormsggettopscores, neterrordesttopscores, true, true);
    }
    
    /// <summary>
    /// Destroys the panel and clears the reference, so calling this again when nothing is shown
    /// does nothing.
    /// </summary>
    private void destroytopscores(){
        if(gobjTopScores!=null){
            Destroy(gobjTopScores,0.0f);
            gobjTopScores=null;
        }
    }
    
    /// <summary>
    /// Builds the top-scores panel from the JSON text in DownloadBoard.HighScores, which holds keys
    /// Score0..Score14 and optional Name0..Name14. Rows with no score, or with a score of zero or
    /// less, are hidden, and the remaining rows are packed upward with no gaps.
    /// </summary>
    private void showtopscores(MVBoard board){
        int i;
        GameObject tmpgobj;
        TextMesh tmptext;
        JSONObject readjson;
        string tmpstring;
        int tmppoints = -1;

        float tmptopscore = 0;
        float tmptopscorex = 0;
        float tmptopscorexScore = 0;
        float tmptopscorexName = 0;

        // inputbuttonpressed is reset so that no button counts as pressed when the panel opens.
        inputbuttonpressed = gridpiecenone;

		gamestate=gamestatetopscores;
		
        gobjTopScores=(GameObject)Instantiate(Resources.Load("prefab/Top_Scores",typeof(GameObject)));
        gobjTopScores.name = "Top_Scores";
		GameObject.Find("Top_Scores/Wait_Text").SetActive(false);
		GameObject.Find("Top_Scores/Button0/HL").SetActive(false);
		
		
		// Placed 60 screen units off the screen centre at topscoreslayer depth; convx/convy again
		// carry the converted position.
		convertscreentodisplayxy(wxsize/2,wysize/2+60,1.0f);
		gobjTopScores.transform.position=new Vector3(convx,convy,topscoreslayer);
		
		readjson=new JSONObject(DownloadBoard.HighScores);
		
		// The 15 slots are fixed by the prefab's HS0..HS14 children.
		for(i=0;i<15;++i){
			
			if(!readjson.isNull("Score"+i)){
				
				tmppoints=readjson.getInt("Score"+i);
				if(tmppoints>0){
					
					tmpgobj=GameObject.Find("Top_Scores/HighScores/HS"+i);
					
					// tmptopscore starts at 0, and that value is what marks no visible row yet.
					// The first visible row keeps its prefab y position and supplies the x
					// positions of the Rank, Score and Name columns for every later row.
					if(tmptopscore==0){
						
						tmptopscore=tmpgobj.transform.position.y;
						tmptopscorex=GameObject.Find("Top_Scores/HighScores/HS"+i+"/Rank").transform.position.x;
						tmptopscorexScore=GameObject.Find("Top_Scores/HighScores/HS"+i+"/Score").transform.position.x;
						tmptopscorexName=GameObject.Find("Top_Scores/HighScores/HS"+i+"/Name").transform.position.x;
					}else{
						// Each further visible row sits 45 units below the previous visible one.
						// Example: if slots 0 and 2 have scores and slot 1 has 0, slot 1 is hidden
						// and slot 2 is drawn 45 below slot 0.
						tmptopscore-=45;
					}
					
					// The row object is moved to x 0 at touchlayer depth. Its text children sit
					// one layer in front of topscoreslayer.
					tmpgobj.transform.position=new Vector3(0,tmptopscore,touchlayer);
					GameObject.Find("Top_Scores/HighScores/HS"+i+"/Rank").transform.position=new Vector3(tmptopscorex,tmptopscore,topscoreslayer-1);
					GameObject.Find("Top_Scores/HighScores/HS"+i+"/Score").transform.position=new Vector3(tmptopscorexScore,tmptopscore,topscoreslayer-1);
					GameObject.Find("Top_Scores/HighScores/HS"+i+"/Name").transform.position=new Vector3(tmptopscorexName,tmptopscore,topscoreslayer-1);
					
					
					
					tmptext=GameObject.Find("Top_Scores/HighScores/HS"+i+"/Score").GetComponent<TextMesh>();
					// The "#,#" format adds group separators, so 12345 shows as 12,345 (the
					// separator follows the current culture).
					tmptext.text=tmppoints.ToString("#,#");
					tmptext.fontSize=40;
					
					// When a slot has no name, the Name text keeps whatever the prefab holds.
					if(!readjson.isNull("Name"+i)){
						
						tmpstring=readjson.getString("Name"+i);
						tmptext=GameObject.Find("Top_Scores/HighScores/HS"+i+"/Name").GetComponent<TextMesh>();
						tmptext.text=tmpstring;
						tmptext.fontSize=40;
						
					}
					
					
					
					tmptext=GameObject.Find("Top_Scores/HighScores/HS"+i+"/Rank").GetComponent<TextMesh>();
					// The rank shown is the slot index plus one, not the row's packed position, so
					// slot 2 shows 3 even when it is only the second visible row.
					tmptext.text=(i+1)+"";
					tmptext.fontSize=40;
				}else{
					GameObject.Find("Top_Scores/HighScores/HS"+i).SetActive(false);
				}
			}else{
				GameObject.Find("Top_Scores/HighScores/HS"+i).SetActive(false);
			}
		}
		
	}
}
