/*
 * Handles pointer input for three end-of-play panels (level failed, level finished, daily
 * challenge complete) and for the editor's board-description dialog. Each handler works in two
 * phases. A press or click finds the button under the pointer, shows its "HL" child and stores the
 * button's index in inputbuttonpressed. A release or fire1-up hides the highlights and, for
 * indexed buttons, acts only if the pointer is still over the button whose index was stored. Hit
 * tests call convertdisplaytoscreenxy, which leaves its result in the shared convx/convy fields
 * that the next lines read. initeditorboarddesc must run before checkeditboarddesclinks, because
 * it creates the "Enter_Board" objects and saves the undo text.
 */
using UnityEngine;





using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Runs the failed-level panel. On release it tests targets in this order: store, numbered
	/// buttons, report, video, buy. The early returns mean the first target that matches is the
	/// only one that acts.
	/// </summary>
	private void checklevelfaillinks(MVBoard board, int mx, int my, int mx2, int my2) 
    {
        if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
        {              
			// Clears the pending event so it is handled once; the press branch further down tests
			// the same field.
			mouseeventtype = 0;
			
	        GameObject GameObj;
	        
	       	float convx1;
	    	float convx2;
	    	
	    	float convy1;
	    	float convy2;
		    
		    //Turn off the HL of all optios
	        for (int counter=0;counter<this.maxfailbuttons;counter++)
		    {
		        // Hides the highlight of each numbered button, from index 0 up to maxfailbuttons -
		        // 1, before deciding what the release hit.
		        GameObj = GameObject.Find("Level_Fail/Button" + counter + "/HL");
		        GameObj.SetActive(false);
		    }
		    
		    // The report button is only part of the panel for downloaded or saved levels, so its
		    // highlight is only touched in those modes.
		    if (this.gamestateplayfrom == this.gamestateplayfromdownload || this.gamestateplayfrom == this.gamestateplayfromsave)
		    {
		    	GameObj = GameObject.Find("Level_Fail/Button_Report" + "/HL");
		        GameObj.SetActive(false);
		   	}
		    	
		    // The purchase row (video and buy) is used only when moves are still possible and the
		    // level is not being played from the editor. The same condition gates the purchase hit
		    // tests below.
		    if (!this.nopossiblemoves && this.gamestateplayfrom != this.gamestateplayfromedit)
		    {	    	
			    GameObj = GameObject.Find("Level_Fail/Purchases/Button_Video/HL");
		        GameObj.SetActive(false);
		        
		        GameObj = GameObject.Find("Level_Fail/Purchases/Button_Buy/HL");
		        GameObj.SetActive(false);
		    }
		    
		    //Check Store Buttons
		    if (!this.nopossiblemoves && this.gamestateplayfrom != this.gamestateplayfromedit)
		    {
			    GameObj = GameObject.Find("Level_Fail/Button_Store");
		    
				// convertdisplaytoscreenxy stores the converted renderer centre in convx/convy,
				// and half the bounds size is then added and subtracted to get a box. For example,
				// a centre of (400,300) with a size x of 120 gives convx1 340 and convx2 460. The
				// inequalities are strict, so a point exactly on an edge is a miss.
				this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
				 	
				convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
				// The store button does not check inputbuttonpressed, so any release over it opens
				// the store, with the level-fail state passed to initstore.
				if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2)
			    {
			    	this.initstore(this.gamestatelevelfail);
			    	return;
			    }
				
		    }
		    
		    //Check Level Fail Try Again  links
    		for (int counter=0;counter<this.maxfailbuttons;counter++)
    		{
    	   		// The numbered buttons act only if the release lands on the same index that the
    	   		// press recorded. Releasing over a different button than the one pressed does
    	   		// nothing.
    	   		GameObj = GameObject.Find("Level_Fail/Button" + counter); 
					
				this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
				 	
				convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
				if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2 && this.inputbuttonpressed == counter)
			    {
			    	// Button 0 plays the sound, removes the panel, restarts the board and returns
			    	// without reaching the life-banner call below.
			    	if (this.inputbuttonpressed == 0)
			    	{	
			    		this.playsound(6);
						this.destroylevelfail();
						this.retrytestboard();
						return;
					}
					else if (this.inputbuttonpressed == 1)
					{
						this.playsound(6);
						this.destroylevelfail();
						
						// The exit for button 1 depends on where play started. If
						// gamestateplayfrom matches none of these five values, the panel is still
						// destroyed but no exit method runs.
						if (this.gamestateplayfrom == this.gamestateplayfromedit)
						{
							this.exitplaytoeditor();
						}
						else if (this.gamestateplayfrom == this.gamestateplayfromdownload)
						{
							this.exitplaytolistlevel();
						}
						else if (this.gamestateplayfrom == this.gamestateplayfromsave)
						{
							this.exitplaytolistlevelsaved();
						}
						else if (this.gamestateplayfrom == this.gamestateplayfrommap)
						{
							this.exitplaytomap();
						}
						else if (this.gamestateplayfrom == this.gamestateplayfromdaily)
						{
							this.exitplaytomainmenu();
						}
						
						
					}
					
					// Reached only by matching indexes other than 0, because button 0 returns
					// first. The loop then keeps going, since there is no return here.
					this.destroylifebanner();
			    }
    		}
    		
    		//Check Level Fail Report link
    		if (this.gamestateplayfrom == this.gamestateplayfromdownload || this.gamestateplayfrom == this.gamestateplayfromsave)
    		{
    			GameObj = GameObject.Find("Level_Fail/Button_Report");
    			// This is the only lookup in the release branch that is checked for null. If the
    			// report object cannot be found, the report test is skipped.
    			if (GameObj != null)
    			{
	    	   		this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
	    				 	
					convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
					convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
					convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
					convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
					
					if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2 && this.inputbuttonpressed == 2)
			    	{
			    		// Fires only when the press recorded index 2, which the press branch
			    		// assigns to the report button. The level id comes from DownloadBoard in
			    		// both the download and save modes.
			    		this.initreportlevel(this.DownloadBoard.LevelID,this.gamestatedestinationnone);
			    	}
			    }
    		}
    		
    		//Check Level Fail Purchases links
    		if (!this.nopossiblemoves && this.gamestateplayfrom != this.gamestateplayfromedit)
    		{
    			//Check Video
    			GameObj = GameObject.Find("Level_Fail/Purchases/Button_Video");
				// The video button and the Video icon below both start the ad, and only while
				// GameBoard.UsedVideoAd is false. Neither checks inputbuttonpressed.
				this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
						 	
				convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
				if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2 && !this.GameBoard.UsedVideoAd)
				{
					this.startvideoAD(this.gamestatelevelfail);
					this.destroylifebanner();
					return;
				}
				
				// A second hit area for the same video action. It is tested only if the button
				// above missed or the ad was already used.
				GameObj = GameObject.Find("Level_Fail/Purchases/Video");
				this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
						 	
				convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
				if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2 && !this.GameBoard.UsedVideoAd)
				{
					this.startvideoAD(this.gamestatelevelfail);
					this.destroylifebanner();
					return;
				}
				
				
				
				//Check Buy
				GameObj = GameObject.Find("Level_Fail/Purchases/Button_Buy");
				this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
						 	
				convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
				// There are three outcomes. With extra moves unused and Credits >= FiveMovesCost,
				// the purchase starts. With extra moves unused and too few credits (for example
				// Credits 3 against a cost of 5), an info popup is shown. If extra moves were
				// already used, nothing happens and the Buy icon test still runs.
				if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2)
				{	
					if (!GameBoard.UsedExtraMoves && gamedata.Credits >= gamedata.FiveMovesCost)
					{
						this.initpurchaseextramoves();
						this.destroylifebanner();
						return;
					}
					else if (!GameBoard.UsedExtraMoves && gamedata.Credits < gamedata.FiveMovesCost)
					{
						this.initinfopopup("Coins","You don't have enough Coins to Purchase Extra Moves. You can Buy more Coins in the Voodoo Store.",this.gamestatedestinationnone);
						return;
					}
				}
				//Check Buy icon
				GameObj = GameObject.Find("Level_Fail/Purchases/Buy");
				// The Buy icon repeats the button's credit check and actions, so tapping either
				// area behaves the same.
				this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
						 	
				convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
				if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2)
				{
					if (!GameBoard.UsedExtraMoves && gamedata.Credits >= gamedata.FiveMovesCost)
					{
						this.initpurchaseextramoves();
						this.destroylifebanner();
						return;
					}
					else if (!GameBoard.UsedExtraMoves && gamedata.Credits < gamedata.FiveMovesCost)
					{
						this.initinfopopup("Coins","You don't have enough Coins to Purchase Extra Moves. You can Buy more Coins in the Voodoo Store.",this.gamestatedestinationnone);
						return;
					}
				}
				
				
				
    		}
			
        }
		// The press branch only highlights and records. No action happens until the matching
		// release arrives in the branch above.
		if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
		{
			mouseeventtype = 0;
			
			GameObject GameObj;
	        
	       	float convx1;
	    	float convx2;
	    	
	    	float convy1;
	    	float convy2;
	    	
	    	// If button boxes overlap, the highest matching counter wins, because each hit
	    	// overwrites inputbuttonpressed. A press that hits none of them leaves the stored
	    	// value unchanged.
	    	for (int counter=0;counter<this.maxfailbuttons;counter++)
    		{
    	   		GameObj = GameObject.Find("Level_Fail/Button" + counter);
    	   		
    	   		this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
						 	
				convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
				if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2)
			    {
			    	GameObj = GameObject.Find("Level_Fail/Button" + counter + "/HL");
			        GameObj.SetActive(true);
			        
			        // The release branch compares this index against each button's counter.
			        this.inputbuttonpressed = counter;
					
			    }
		    }
		    
		    if (this.gamestateplayfrom == this.gamestateplayfromdownload || this.gamestateplayfrom == this.gamestateplayfromsave)
    		{
    			GameObj = GameObject.Find("Level_Fail/Button_Report");
    			if (GameObj != null)
    			{
	    	   		this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
	    				 	
					convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
					convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
					convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
					convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
					
					if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2)
			    	{
			    		GameObj = GameObject.Find("Level_Fail/Button_Report" + "/HL");
			        	GameObj.SetActive(true);
			        	
			        	// Index 2 is the value the report test in the release branch requires.
			        	this.inputbuttonpressed = 2; 
			    	}
			    }
    		}
		    
		    // The video and buy buttons are only highlighted here. No index is stored because
		    // their release tests do not read inputbuttonpressed. The Video and Buy icons get no
		    // highlight at all.
		    if (!this.nopossiblemoves && this.gamestateplayfrom != this.gamestateplayfromedit)
		    {
    			//Check Video
				GameObj = GameObject.Find("Level_Fail/Purchases/Button_Video");
				this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
						 	
				convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
				if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2)
				{
					GameObj = GameObject.Find("Level_Fail/Purchases/Button_Video" + "/HL");
			        GameObj.SetActive(true);	
				}
				
				//Check Buy
				GameObj = GameObject.Find("Level_Fail/Purchases/Button_Buy");
				this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
						 	
				convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
				if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2)
				{
					GameObj = GameObject.Find("Level_Fail/Purchases/Button_Buy" + "/HL");
			        GameObj.SetActive(true);	
				}	
			}
		}
    }
    
    /// <summary>
    /// Runs the finished-level panel. It covers rating stars, continue (index 0), retry (index 1)
    /// and report (index 2), using the same press and release pattern as the failed panel.
    /// </summary>
    private void checklevelfinallinks(MVBoard board, int mx, int my, int mx2, int my2) 
    {
        if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
        {              
			mouseeventtype = 0;
			
			GameObject GameObj;
	        
	       	float convx1;
	    	float convx2;
	    	
	    	float convy1;
	    	float convy2;
		    
		    // Button0 and Button1 highlights are always cleared. Unlike the failed panel, the
		    // button count here is fixed at two plus the optional report.
		    GameObj = GameObject.Find("Level_Final/Button0" + "/HL");
		    GameObj.SetActive(false);
		        
		    GameObj = GameObject.Find("Level_Final/Button1" + "/HL");
		    GameObj.SetActive(false);
		        
		    // The report button exists only for downloaded or saved levels, matching the hit tests
		    // further down.
		    if (this.gamestateplayfrom == this.gamestateplayfromdownload || this.gamestateplayfrom == this.gamestateplayfromsave)
		    {		    
		    	GameObj = GameObject.Find("Level_Final/Button_Report" + "/HL");
		        GameObj.SetActive(false);
		    }
		    
		    //Check Rating
		    if (this.gamestateplayfrom != this.gamestateplayfromedit && this.gamestateplayfrom != this.gamestateplayfrommap)
		    {
			    // Stars are named Star_1 to Star_5, so the loop runs counter from 1 to 5. Stars
			    // are rated on release with no press check and no return, so the continue and
			    // retry tests still run after a star is tapped.
			    for (int counter=1;counter<6;counter++)
	    		{
	    	   		GameObj = GameObject.Find("Level_Final/Rating_Stars/Star_" + counter);
	    	   		this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
					 	
					convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
					convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
					convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
					convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
					
					if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2)
				    {
				    	this.playsound(13);
				    	// The chosen rating is stored on the board and is sent later by continue
				    	// or retry, not at the moment of tapping.
				    	board.Rating1 = counter;
				    	
				    	//Update colors
				    	for (int counter2=1;counter2<6;counter2++)
		    			{
				    		GameObj = GameObject.Find("Level_Final/Rating_Stars/Star_" + counter2);
				    		// Stars up to the rating become opaque and the rest drop to alpha 0.1.
				    		// For example, tapping Star_3 makes stars 1–3 alpha 1 and stars 4–5
				    		// alpha 0.1.
				    		if (board.Rating1 < counter2)
							{
								GameObj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,0.1f);
							}
							else
							{
								GameObj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
							}
				    	}
				    }
	    		}
			}
    		
    		//Check Level Continue links
	        GameObj = GameObject.Find("Level_Final/Button0"); 
					
			this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
			 	
			convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
			convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
			convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
			convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
			// Continue posts the rating only for downloaded or saved levels, and only when Rating1
			// is above 0. A level left unrated (Rating1 0) sends nothing.
			if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2 && this.inputbuttonpressed == 0)
			{
				this.playsound(6);
				this.destroylevelfinal();
				if (this.gamestateplayfrom == this.gamestateplayfromedit)
				{
					this.exitplaytoeditor();
				}
				else if (this.gamestateplayfrom == this.gamestateplayfromdownload)
				{
					if (board.Rating1 > 0)
					{
						this.addpostdatarating(board.LevelID,board.Rating1);
					}
					this.exitplaytolistlevel();
				}
				else if (this.gamestateplayfrom == this.gamestateplayfromsave)
				{
					if (board.Rating1 > 0)
					{
						this.addpostdatarating(board.LevelID,board.Rating1);
					}
					this.exitplaytolistlevelsaved();
				}
				else if (this.gamestateplayfrom == this.gamestateplayfrommap)
				{
					// When checkworldrewards returns true, exitplaytomap is not called here. When
					// it returns false, play exits to the map.
					if (!checkworldrewards())
					{
						this.exitplaytomap();
					}
				}
				else if (this.gamestateplayfrom == this.gamestateplayfromdaily)
				{
					this.exitplaytomainmenu();
				}
				return;
			}
			
			//Check Level Retry links
	        GameObj = GameObject.Find("Level_Final/Button1"); 
					
			this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
			 	
			convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
			convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
			convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
			convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
			// Retry also posts a pending rating for downloaded or saved levels before restarting.
			// With no return afterwards, the report test still runs but cannot match, because it
			// needs index 2.
			if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2 && this.inputbuttonpressed == 1)
			{
				if (this.gamestateplayfrom == this.gamestateplayfromdownload || this.gamestateplayfrom == this.gamestateplayfromsave)
				{
					if (board.Rating1 > 0)
					{
						this.addpostdatarating(board.LevelID,board.Rating1);
					}
				}
				this.playsound(6);
				this.destroylevelfinal();
				this.retrytestboard();
			}
			
			//Check Report links
     		if (this.gamestateplayfrom == this.gamestateplayfromdownload || this.gamestateplayfrom == this.gamestateplayfromsave)
    		{
    			GameObj = GameObject.Find("Level_Final/Button_Report");
	    	   	// This report lookup is used without a null check, unlike the one in the failed
	    	   	// panel.
	    	   	this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
	    				 	
				convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
					
				if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2 && this.inputbuttonpressed == 2)
			    {
			    	this.initreportlevel(this.DownloadBoard.LevelID,this.gamestatedestinationnone);
			    }
    		}
			
        }
		// Press phase for the finished panel. It records index 0, 1 or 2 for whichever box
		// contains the pointer, with later tests overwriting earlier ones.
		if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
		{
			mouseeventtype = 0;
			
			GameObject GameObj;
	        
	       	float convx1;
	    	float convx2;
	    	
	    	float convy1;
	    	float convy2;
	    	
		    	GameObj = GameObject.Find("Level_Final/Button0");
		    	
		    	this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
					 	
				convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
				if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2)
			    {
			    	GameObj = GameObject.Find("Level_Final/Button0" + "/HL");
			        GameObj.SetActive(true);
			        
			        this.inputbuttonpressed = 0;
					
			    }
			    
			  	GameObj = GameObject.Find("Level_Final/Button1");
		    	
		    	this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
					 	
				convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
				if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2)
			    {
			    	GameObj = GameObject.Find("Level_Final/Button1" + "/HL");
			        GameObj.SetActive(true);
			        
			        this.inputbuttonpressed = 1;
					
			    }
			
			if (this.gamestateplayfrom == this.gamestateplayfromdownload || this.gamestateplayfrom == this.gamestateplayfromsave)
    		{
    			GameObj = GameObject.Find("Level_Final/Button_Report");
	    	   	this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
	    				 	
				convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
					
				if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2)
			    {
			    	GameObj = GameObject.Find("Level_Final/Button_Report" + "/HL");
			        GameObj.SetActive(true);
			        	
			        this.inputbuttonpressed = 2; 
			    }
    		}
		    
			
		}
    }
    
    
    /// <summary>
    /// Runs the daily-complete panel. It reuses the Level_Final object names and has a single
    /// button, index 0, that leads to the main menu.
    /// </summary>
    private void checkdailycompletelinks(MVBoard board, int mx, int my, int mx2, int my2) 
    {
        if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
        {              
			mouseeventtype = 0;
			
			GameObject GameObj;
	        
	       	float convx1;
	    	float convx2;
	    	
	    	float convy1;
	    	float convy2;
		    
		    // Only Button0's highlight exists to clear here, since this panel has no retry or
		    // report handling.
		    GameObj = GameObject.Find("Level_Final/Button0" + "/HL");
		    GameObj.SetActive(false);
		        
		    
		    //Check Continue links
	        GameObj = GameObject.Find("Level_Final/Button0"); 
					
			this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
			 	
			convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
			convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
			convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
			convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
			// The release must land on Button0 after a press that recorded index 0. Then the panel
			// is destroyed and play exits to the main menu.
			if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2 && this.inputbuttonpressed == 0)
			{
				this.playsound(6);
				this.destroydailycomplete();
				this.exitplaytomainmenu();
				return;
			}
			
		}
		// Press phase. It highlights Button0 and records index 0 when the pointer is inside its
		// box.
		if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
		{
			mouseeventtype = 0;
			
			GameObject GameObj;
	        
	       	float convx1;
	    	float convx2;
	    	
	    	float convy1;
	    	float convy2;
	    	
		   
		    	GameObj = GameObject.Find("Level_Final/Button0");
		    	
		    	this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
					 	
				convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
				convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
				if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2)
			    {
			    	GameObj = GameObject.Find("Level_Final/Button0" + "/HL");
			        GameObj.SetActive(true);
			        
			        this.inputbuttonpressed = 0;
					
			    }
			    
			
		}
    }
    
    
    /// <summary>
    /// Opens the board-description dialog. It switches the game state, saves the current
    /// description, creates the dialog from a prefab, sets up its fade component, hides both button
    /// highlights and places the dialog at the editor options position.
    /// </summary>
    private void initeditorboarddesc(MVBoard board)
    {
    	gamestate = this.gamestateeditboarddesc;
    	
    	// The saved text is what the Cancel button writes back to board.Description.
    	inputundo = board.Description;
    	gobjEditorInput = Instantiate(Resources.Load("prefab/Desc_Board", typeof(GameObject))) as GameObject;
	    // Instantiate names the copy with a "(Clone)" suffix. The rename lets the
	    // "Enter_Board/..." paths here and in checkeditboarddesclinks find it, so it must happen
	    // before those Find calls.
	    gobjEditorInput.name = "Enter_Board"; 
	    		
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = this.fadestatefadein1;
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0;
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0;
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0;
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate = this.gamestateeditor;
		
		
		GameObject GameObj = GameObject.Find("Enter_Board/Button0" + "/HL");
        GameObj.SetActive(false);
		GameObj = GameObject.Find("Enter_Board/Button1" + "/HL");
        GameObj.SetActive(false);
		
		// This is the reverse conversion, from screen to display coordinates. The result is again
		// read from the static convx/convy fields, with editorinputlayer as the depth.
		convertscreentodisplayxy(this.editoroptionsx,this.editoroptionsy,1);	
		
    	gobjEditorInput.transform.position = new Vector3(maingame.convx,maingame.convy,this.editorinputlayer);
		gobjEditorInput.transform.localScale = new Vector3(1,1,1);    
    }
    
    /// <summary>
    /// Handles the description dialog's OK (index 0) and Cancel (index 1) buttons with the same
    /// press and release pattern. Both start the dialog's fade-out.
    /// </summary>
    private void checkeditboarddesclinks(MVBoard board, int mx, int my, int mx2, int my2) 
    {
        if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
        {              
			mouseeventtype = 0;
			
			GameObject GameObj = GameObject.Find("Enter_Board/Button0" + "/HL");
	        GameObj.SetActive(false);
			GameObj = GameObject.Find("Enter_Board/Button1" + "/HL");
        	GameObj.SetActive(false);
			
			//Check Ok links
			GameObj = GameObject.Find("Enter_Board/Button0"); 
			
			this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
					 	
			float convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
			float convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
			float convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
			float convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
			
			// OK commits the text. Line breaks are cleaned first, then the text is rewrapped into
			// Editor_Info/Text_Desc before touchboardnoedit is called.
			if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2 && this.inputbuttonpressed == 0)
			{
				this.playsound(6);
				
				gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = this.fadestatefadeout;
						
				board.Description = cleancrlf(board.Description);
				
				GameObj = GameObject.Find("Editor_Info/Desc_Background");
		        // The wrap width is 95% of the background width. For example, a background 10
		        // units wide gives a bwidth of 9.5.
		        float bwidth = GameObj.GetComponent<Renderer>().bounds.size.x * 0.95f;
		        
		        GameObj = GameObject.Find("Editor_Info/Text_Desc");
				TextMesh textMesh = GameObj.GetComponent<TextMesh>(); 
				textMesh.text = this.getformatstring(textMesh,board.Description,bwidth);
				
				this.touchboardnoedit(board);
				return;
			}
			
			//Check Cancel links
			GameObj = GameObject.Find("Enter_Board/Button1"); 
			
			this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
					 	
			convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
			convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
			convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
			convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
			
			if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2 && this.inputbuttonpressed == 1)
			{
				this.playsound(6);
				
				gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = this.fadestatefadeout;
						
				// Puts back the description saved in inputundo, dropping any changes made while
				// the dialog was open. Unlike OK, this does not rewrite the Editor_Info text.
				board.Description = this.inputundo;
				
				return;
			}
			
        }
		// Press phase for the dialog. It highlights OK or Cancel and records 0 or 1. Cancel is
		// tested second, so it wins if the two boxes overlap.
		if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
		{
			mouseeventtype = 0;
			
			GameObject GameObj;
	        
	       	float convx1;
	    	float convx2;
	    	
	    	float convy1;
	    	float convy2;
		    
		    //Check Ok links
	  		GameObj = GameObject.Find("Enter_Board/Button0");
		    	
		    this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
					 	
			convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
			convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
			convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
			convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
			if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2)
			{
			    GameObj = GameObject.Find("Enter_Board/Button0" + "/HL");
			    GameObj.SetActive(true);
			        
			    this.inputbuttonpressed = 0;				
			}
			    
			//Check Cancel links
			GameObj = GameObject.Find("Enter_Board/Button1");
		    	
		    this.convertdisplaytoscreenxy(GameObj.GetComponent<Renderer>().bounds.center.x,GameObj.GetComponent<Renderer>().bounds.center.y,1);
					 	
			convx1 = convx - GameObj.GetComponent<Renderer>().bounds.size.x / 2;
			convx2 = convx + GameObj.GetComponent<Renderer>().bounds.size.x / 2;
			convy1 = convy - GameObj.GetComponent<Renderer>().bounds.size.y / 2;
			convy2 = convy + GameObj.GetComponent<Renderer>().bounds.size.y / 2;
				
			if (mx > convx1 && mx < convx2 && my > convy1 && my < convy2)
			{
			    GameObj = GameObject.Find("Enter_Board/Button1" + "/HL");
			    GameObj.SetActive(true);
			        
			    this.inputbuttonpressed = 1;				
			}
		}
    }
}
