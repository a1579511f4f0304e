/*
 * Handles the end of a level and the actions around it. It builds the fail panel when moves run
 * out, and the results panel after the last cascade settles. Tarot boosts chosen before play fly
 * out as specials, land on random board spots and turn them into special pieces. Video ads and
 * purchases grant moves or lives, network errors are routed back to a prior screen, and possible
 * moves are probed by copying GameBoard into SolveBoard before each trial swap. The methods share
 * gamestate, gamestatetimer, the Specials array, gamedata and convx/convy, which every convert
 * call fills for the next line to read.
 */
using UnityEngine;
using System;
using Facebook.Unity;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

public partial class maingame : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// nomove picks which message stays: true hides Text1 and false hides Text2. The flag is also
	/// kept in nopossiblemoves, which decides the button layout below.
	/// </summary>
	void initnomovesleft(bool nomove)
	{
		Resources.UnloadUnusedAssets()
		;
		killsoundmanualall();
		nopossiblemoves=nomove;
		gamestate=gamestatelevelfail
		;
		gamestatetimer=gamestatetimerlevelcompletein1
		;
		gamestatescale=0f
		;
		gamestatestate=0
		;
		// The prefab is renamed because Instantiate adds "(Clone)" to the name, and every
		// GameObject.Find path below starts with "Level_Fail/".
		gobjLevelFail=Instantiate(Resources.Load("prefab/Level_Fail",typeof(GameObject)))as GameObject;
		gobjLevelFail.name="Level_Fail";

		if (nopossiblemoves)
		{
			GameObject.Find("Level_Fail/Text1").SetActive(false);
		}
		else
		{
			GameObject.Find("Level_Fail/Text2").SetActive(false);
		}

		// The board position is converted into display space. The result lands in convx/convy,
		// which the next line reads.
		convertscreentodisplayxy(gameboardscreenx,gameboardscreeny,1.0f);
		gobjLevelFail.transform.position=new Vector3(convx,convy,touchlayer);

		for (int i=0;i<maxfailbuttons;i++)
		{
			GameObject.Find("Level_Fail/Button"+i+"/HL").SetActive(false);
		}

		// There are three layouts. Editor play hides the store, the purchases and the report
		// button. A board with no possible move hides the store and purchases but keeps the report
		// button. Out of moves keeps the purchase buttons.
		if (gamestateplayfrom==gamestateplayfromedit)
		{
			GameObject.Find("Level_Fail/Button_Store").SetActive(false);
			GameObject.Find("Level_Fail/Purchases").SetActive(false);
			GameObject.Find("Level_Fail/Button_Report").SetActive(false);

		}
		else if (nopossiblemoves)
		{
			GameObject.Find("Level_Fail/Button_Store").SetActive(false);
			GameObject.Find("Level_Fail/Purchases").SetActive(false);
			GameObject.Find("Level_Fail/Button_Report/HL").SetActive(false);
		}
		else
		{
			GameObject.Find("Level_Fail/Purchases/Button_Video/HL").SetActive(false);
			GameObject.Find("Level_Fail/Purchases/Button_Buy/HL").SetActive(false);

			// The report button is kept only for downloaded or saved levels.
			if ((gamestateplayfrom==gamestateplayfromdownload)||(gamestateplayfrom==gamestateplayfromsave))
			{
				GameObject.Find("Level_Fail/Button_Report/HL").SetActive(false);
			}
			else
			{
				GameObject.Find("Level_Fail/Button_Report").SetActive(false);
			}

			// Extra moves already bought on this board dim the buy button, its text and icon to
			// alpha 0.1 instead of hiding them. The video block below does the same once an ad has
			// been used.
			if (GameBoard.UsedExtraMoves)
			{
				GameObject gobj=GameObject.Find("Level_Fail/Purchases/Button_Buy");
				gobj.GetComponent<Renderer>().material.color=new Color(1.0f,1.0f,1.0f,0.1f);
				gobj=GameObject.Find("Level_Fail/Purchases/Button_Buy/Text");
				gobj.GetComponent<Renderer>().material.color=new Color(1.0f,1.0f,1.0f,0.1f);
				gobj=GameObject.Find("Level_Fail/Purchases/Buy");
				gobj.GetComponent<Renderer>().material.color=new Color(1.0f,1.0f,1.0f,0.1f);
			}

			if (GameBoard.UsedVideoAd)
			{
				GameObject gobj=GameObject.Find("Level_Fail/Purchases/Button_Video");
				gobj.GetComponent<Renderer>().material.color=new Color(1.0f,1.0f,1.0f,0.1f);
				gobj=GameObject.Find("Level_Fail/Purchases/Button_Video/Text");
				gobj.GetComponent<Renderer>().material.color=new Color(1.0f,1.0f,1.0f,0.1f);
				gobj=GameObject.Find("Level_Fail/Purchases/Video");
				gobj.GetComponent<Renderer>().material.color=new Color(1.0f,1.0f,1.0f,0.1f);
			}
		}

		playmusic(7,0.2f,false);
	}

	/// <summary>
	/// Marks the special at ind dead when the spot at tx,ty is active and idle, and either holds a
	/// pin, empty or poison item with no block, or has an overlay whose overkillsnake entry is 1.
	/// Inactive or busy spots leave the special unchanged.
	/// </summary>
	void checkhitkillsnakespot(MVBoard board,int tx,int ty,int ind)
	{
		if ((!board.Spots[tx,ty].active))
		{
			return;
		}

		if (board.Spots[tx,ty].status!=pieceidle)
		{
			return;
		}

		if ((board.Spots[tx,ty].item==itempin)||(board.Spots[tx,ty].item==itemempty)||(board.Spots[tx,ty].item==itempoison))
		{
			if (!board.Spots[tx,ty].blockactive)
			{
				Specials[ind].alive=specialsnakedead;
				return;
			}
		}

		if (board.Spots[tx,ty].overactive)
		{
			if (overkillsnake[board.Spots[tx,ty].over]==1)
			{
				Specials[ind].alive=specialsnakedead;
				return;
			}
		}
	}

	/// <summary>
	/// Flags the ad as used so a later fail panel dims the video button. The timer is set to zero
	/// so handlevideowatched starts its first add-move cycle on its first call.
	/// </summary>
	void initvideowatched()
	{
		gamestate=gamestatevideowatched;
		GameBoard.UsedVideoAd=true;
		gamestatetimer=0.0f;
	}

	/// <summary>
	/// Lives rise by one but never past MaxGameLives. LifeCost coins are taken either way,
	/// including when lives are already full.
	/// </summary>
	void initbuyextralife(int newstate)
	{
		gamestate=newstate;
		if (gamedata.Lives<MaxGameLives)
		{
			gamedata.Lives++;
		}

		givecoins(-LifeCost);
	}

	/// <summary>
	/// This is the ad-paid variant. It charges no coins and writes the save file straight away.
	/// </summary>
	void initvideowatchedextralife(int newstate)
	{
		gamestate=newstate;
		if (gamedata.Lives<MaxGameLives)
		{
			gamedata.Lives++;
		}

		savedatafile()
		;
	}

	/// <summary>
	/// Adds moves one at a time until the board holds exactly 3. Each cycle starts the timer and an
	/// implode effect on the first move digit, and the board gains one move when the timer runs
	/// out. Starting from 0 moves, three cycles run. The next call sees Moves==3, removes the fail
	/// panel and resumes play.
	/// </summary>
	void handlevideowatched(MVBoard board)
	{
		if (gamestatetimer<=0.0f)
		{
			if (board.Moves==3)
			{
				destroylevelfail();
				gamestate=gamestateplay;
				playmusic(2,0.2f,true);
			}
			else
			{
				gamestatetimer=gamestatetimeraddmove;
		
				convertdisplaytoscreenxy(gobjGameMoveDigit[0].GetComponent<Renderer>().bounds.center.x,gobjGameMoveDigit[0].GetComponent<Renderer>().bounds.center.y,1.0f);
				createeffect(-1,"digit_implode",convx,convy,effectslayer);
			}

			return;
		}

		// Only the frame where the timer crosses zero adds the move. The following call then
		// enters the branch above, either to start another cycle or to finish.
		gamestatetimer-=Time.deltaTime;
		if (gamestatetimer<=0.0f)
		{
			board.Moves++;
			drawgamemoves(board);
			playsound(soundidaddmoveschime);
		}
	}

	/// <summary>
	/// Each selected tarot is spent from gamedata.TarotPre (clamped at 0), and the file is saved if
	/// any was selected. Each one becomes a flying special. The specials stack vertically, centred
	/// on wysize/2, 180 apart.
	/// </summary>
	void createspecialtarotboost(MVBoard board)
	{
		int i,func;
		GameObject gobj;
		int count;
		float currentyloc;
		bool saveflag;

		saveflag=false;
		count=0;
		for (i=0;i<maxintrotarot;i++)
		{
			if (board.SelectPreTarot[i]!=0)
			{
				count++;
			}
		}

		// The first y is the centre minus 90 per extra tarot. With 3 selected, the column sits at
		// centre-180, centre and centre+180.
		currentyloc=(wysize/2.0f);
		if (count>1)
		{
			currentyloc-=((count-1)*90);
		}

		// count is reused as a stagger multiplier. It starts at 1 and rises only when a special
		// slot was found, so the delays run 1x, 2x, 3x specialboosttarotdelaytime.
		count=1;
		for (i=0;i<maxintrotarot;i++)
		{
			if (board.SelectPreTarot[i]!=0)
			{
				saveflag=true;
				gamedata.TarotPre[i]--;
				if (gamedata.TarotPre[i]<0)
				{
					gamedata.TarotPre[i]=0;
				}

				// The flight starts from the matching tarot card on the intro panel. Its centre is
				// converted to screen space and left in convx/convy.
				gobj=GameObject.Find("Level_Intro/Intro/Tarot"+i);
				convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1.0f);
				func=getspecialindex();
				if (func!=(-1))
				{
					Specials[func].active=true;
					Specials[func].status=specialboosttarot;
					Specials[func].stage=i;
					Specials[func].state=specialboosttarotmove;
					Specials[func].timer=specialboosttarotmovetime;
					Specials[func].movetime=specialboosttarotdelaytime*count;
					Specials[func].alpha=1.0f;
					Specials[func].scale=1.0f;
					Specials[func].rotation=0.0f;
					Specials[func].xoff=0.0f;
					Specials[func].yoff=0.0f;
					Specials[func].scrxloc=convx;
					Specials[func].scryloc=convy;
					// The flight ends horizontally at the middle of the game info panel: its x
					// plus half its rendered width.
					Specials[func].finalxloc=gameinfox+(gobjGameInfo.GetComponent<Renderer>().bounds.size.x*0.5f);
					Specials[func].finalyloc=currentyloc;
					currentyloc+=180.0f;
					Specials[func].movedistancex=Specials[func].finalxloc-Specials[func].scrxloc;
					Specials[func].movedistancey=Specials[func].finalyloc-Specials[func].scryloc;

					Specials[func].gobj=Instantiate(Resources.Load("prefab/Boost_Tarot"+i,typeof(GameObject)))as GameObject;
					convertscreentodisplayxy(Specials[func].scrxloc,Specials[func].scryloc,1.0f);
					Specials[func].gobj.transform.position=new Vector3(convx,convy,touchlayer);
					count++;
				}
			}
		}

		if (saveflag)
		{
			savedatafile();
		}
	}

	/// <summary>
	/// Picks a random target among the interior cells 1..9 (Range(0,9) yields 0..8). It accepts
	/// only idle, open, basic pieces with item below 8 and no block or overlay.
	/// </summary>
	void settarotboostflytospot(MVBoard board,int ind)
	{
		int tx,ty,ttimer;
		bool checkmatchingspot;

		// ttimer bounds the search. For the first 2500 tries a spot must also have quiet
		// neighbours. After that, any qualifying spot is taken. After 3500 tries the loop quits,
		// and the special's target fields keep their previous values.
		ttimer=3500;
		while (true)
		{
			tx=1+UnityEngine.Random.Range(0,9);
			ty=1+UnityEngine.Random.Range(0,9);

			if ((board.Spots[tx,ty].active)&&(board.Spots[tx,ty].status==pieceidle)&&(board.Spots[tx,ty].wall==wallisopen)&&(board.Spots[tx,ty].item<8)&&(board.Spots[tx,ty].itemtype==itemtypebasic)&&(!board.Spots[tx,ty].blockactive)&&(!board.Spots[tx,ty].overactive))
			{
				checkmatchingspot=nothingaroundspot(board,tx,ty);
				if ((checkmatchingspot)||(ttimer<1000))
				{
					// The chosen spot becomes pieceidlewait, which fails the pieceidle test, so a
					// later boost cannot pick the same spot.
					board.Spots[tx,ty].status=pieceidlewait;

					Specials[ind].xloc=tx;
					Specials[ind].yloc=ty;
					Specials[ind].finalxloc=board.Spots[tx,ty].scrxloc;
					Specials[ind].finalyloc=board.Spots[tx,ty].scryloc;
					Specials[ind].movedistancex=Specials[ind].finalxloc-Specials[ind].scrxloc;
					Specials[ind].movedistancey=Specials[ind].finalyloc-Specials[ind].scryloc;
					break;
				}
			}

			ttimer--;
			if (ttimer==0)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Checks the four orthogonal neighbours of tx,ty. A neighbour fails when it is active and
	/// either not idle or not a basic piece below item 8. Inactive neighbours count as clear.
	/// </summary>
	bool nothingaroundspot(MVBoard board,int tx,int ty)
	{
		bool nothingaround;

		nothingaround=true;

		// tx and ty are walked in place: left, right, then back to the centre column for above and
		// below. Callers pass 1..9, so every step stays inside the 11x11 grid.
		tx--;
		if (board.Spots[tx,ty].active)
		{
			if ((board.Spots[tx,ty].item>=8)||(board.Spots[tx,ty].itemtype!=itemtypebasic))
			{
				nothingaround=false;
			}
			if (board.Spots[tx,ty].status!=pieceidle)
			{
				nothingaround=false;
			}
		}
		tx+=2;
		if (board.Spots[tx,ty].active)
		{
			if ((board.Spots[tx,ty].item>=8)||(board.Spots[tx,ty].itemtype!=itemtypebasic))
			{
				nothingaround=false;
			}
			if (board.Spots[tx,ty].status!=pieceidle)
			{
				nothingaround=false;
			}
		}
		tx--;
		ty--;
		if (board.Spots[tx,ty].active)
		{
			if ((board.Spots[tx,ty].item>=8)||(board.Spots[tx,ty].itemtype!=itemtypebasic))
			{
				nothingaround=false;
			}
			if (board.Spots[tx,ty].status!=pieceidle)
			{
				nothingaround=false;
			}
		}
		ty+=2;
		if (board.Spots[tx,ty].active)
		{
			if ((board.Spots[tx,ty].item>=8)||(board.Spots[tx,ty].itemtype!=itemtypebasic))
			{
				nothingaround=false;
			}
			if (board.Spots[tx,ty].status!=pieceidle)
			{
				nothingaround=false;
			}
		}

		return(nothingaround);
	}

	/// <summary>
	/// Converts the landed spot according to stage, the tarot index. The line and explode stages
	/// start a transform animation with its timer. Special1 and special2 replace the item outright.
	/// </summary>
	void boosttarotcreate(MVBoard board,int ind)
	{
		int tx,ty;

		tx=Specials[ind].xloc;
		ty=Specials[ind].yloc;

		if (Specials[ind].stage==introtarotlineLR)
		{
			board.Spots[tx,ty].active=true;
			board.Spots[tx,ty].status=piecetransformsnakeLR2;
			board.Spots[tx,ty].itemtype=itemtypebasic;
			board.Spots[tx,ty].itemplus=itemplusbasic;
			board.Spots[tx,ty].timer=itemtypetransformsnakeLRUD2time;
			playsound(5);
			createtransformsnakeLR2(board,tx,ty);
		}
		if (Specials[ind].stage==introtarotlineUD)
		{
			board.Spots[tx,ty].active=true;
			board.Spots[tx,ty].status=piecetransformsnakeUD2;
			board.Spots[tx,ty].itemtype=itemtypebasic;
			board.Spots[tx,ty].itemplus=itemplusbasic;
			board.Spots[tx,ty].timer=itemtypetransformsnakeLRUD2time;
			playsound(5);
			createtransformsnakeUD2(board,tx,ty);
		}
		if (Specials[ind].stage==introtarotExplode)
		{
			board.Spots[tx,ty].active=true;
			board.Spots[tx,ty].status=piecetransformskull2;
			board.Spots[tx,ty].itemtype=itemtypebasic;
			board.Spots[tx,ty].itemplus=itemplusbasic;
			board.Spots[tx,ty].timer=itemtypetransformskull2time;
			playsound(5);
			createtransformskull2(board,tx,ty);
		}
		if (Specials[ind].stage==introtarotSpecial1)
		{
			board.Spots[tx,ty].status=piecedestroyerform;
			board.Spots[tx,ty].substatus=0;
			board.Spots[tx,ty].item=itemspecial1;
			board.Spots[tx,ty].itemtype=itemtypespecial1;
			board.Spots[tx,ty].itemplus=itemplusspecial1;
			killPUeffects(board,tx,ty);
			setpiecetexture(board,tx,ty,board.Spots[tx,ty].item,0,false);
			initdestroyerform(board,tx,ty);
		}
		if (Specials[ind].stage==introtarotSpecial2)
		{
			board.Spots[tx,ty].status=piecemimicform;
			board.Spots[tx,ty].substatus=0;
			// The original colour is kept in itemextra before the item is overwritten, ahead of
			// initmimicform.
			board.Spots[tx,ty].itemextra=board.Spots[tx,ty].item;
			board.Spots[tx,ty].item=itemspecial2;
			board.Spots[tx,ty].itemtype=itemtypespecial2;
			board.Spots[tx,ty].itemplus=itemplusspecial2;
			killPUeffects(board,tx,ty);
			setpiecetexture(board,tx,ty,board.Spots[tx,ty].item,0,false);
			initmimicform(board,tx,ty);
		}
	}

	/// <summary>
	/// Shows the completion message for the board type. Doll and boss-doll boards share one text.
	/// Any other type triggers nothing here.
	/// </summary>
	void handleboardcomplete(MVBoard board)
	{
		if (board.Type==boardtypedoll)
		{
			initlevelcomplete("Board Complete","All Dolls found");
		}
		if (board.Type==boardtypebossdoll)
		{
			initlevelcomplete("Board Complete","All Dolls found");
		}
		if (board.Type==boardtypeweb)
		{
			initlevelcomplete("Board Complete","All Webs destroyed");
		}
		if (board.Type==boardtypegoop)
		{
			initlevelcomplete("Board Complete","You spread the Mojo on the board");
		}
		if (board.Type==boardtypepins)
		{
			initlevelcomplete("Board Complete","You found all of the Pins");
		}
		if (board.Type==boardtypespirit)
		{
			initlevelcomplete("Board Complete","You found all of the Spirits");
		}
		if (board.Type==boardtypepotions)
		{
			initlevelcomplete("Board Complete","You collected all of the Potions");
		}
		if (board.Type==boardtypeburlap)
		{
			initlevelcomplete("Board Complete","You cleaned the board.");
		}
		if (board.Type==boardtypewax)
		{
			initlevelcomplete("Board Complete","You cleared the Wax");
		}
	}

	/// <summary>
	/// Runs after the final cascade. It restores the life for downloaded, saved, daily or map play,
	/// and map play also records progress and posts the map score. Daily play leaves for its own
	/// completion screen before the general score post and results panel.
	/// </summary>
	void handlecascadedone(MVBoard board)
	{
		Resources.UnloadUnusedAssets();
		killsoundmanualall();
		if ((gamestateplayfrom==gamestateplayfromdownload)||(gamestateplayfrom==gamestateplayfromsave)||(gamestateplayfrom==gamestateplayfromdaily)||(gamestateplayfrom==gamestateplayfrommap))
		{
			restorelife();
		}

		if (gamestateplayfrom==gamestateplayfrommap)
		{
			updatemapprogress(board.Score,board.PinsEarned,currentmaplevel,board.Type);
			addpostdatascoremap(currentmaplevel,gamedata.UserName,board.Score,board.PinsEarned);
		}

		if (gamestateplayfrom==gamestateplayfromdaily)
		{
			initdailycomplete();
			return;
		}

		addpostdatascore(board.LevelID,gamedata.UserName,board.Score,board.PinsEarned);

		// Rating1 is reset to 0, so the loop below finds 0<i for every star 1..5 and draws all
		// five at alpha 0.25.
		board.Rating1=0;
		gamestate=gamestatelevelfinal
		;
		gamestatetimer=gamestatetimerlevelcompletein1
		;
		gamestatescale=0f
		;
		gamestatestate=0
		;
		gobjLevelFinal=Instantiate(Resources.Load("prefab/Level_Final",typeof(GameObject)))as GameObject;
		gobjLevelFinal.name="Level_Final";

		// PinsEarned is a bit set. Each set bit keeps its pin and bursts an effect, offset -25, 0
		// and +25 in x for the left, middle and right pins. Unset pins are hidden.
		if ((board.PinsEarned & pinearnedsolved)!=0) 
		{
			GameObject gobj=GameObject.Find("Level_Final/3stars_base/3stars_pin1");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1.0f);	
			createeffect(-1,"stars_explode",convx-25.0f,convy,touchlayer-10.0f);
		}
		else
		{
			GameObject.Find("Level_Final/3stars_base/3stars_pin1").SetActive(false);
		}

		if ((board.PinsEarned & pinearnedcharms)!=0) 
		{
			GameObject gobj=GameObject.Find("Level_Final/3stars_base/3stars_pin2");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1.0f);	
			createeffect(-1,"stars_explode",convx,convy,touchlayer-10.0f);
		}
		else
		{
			GameObject.Find("Level_Final/3stars_base/3stars_pin2").SetActive(false);
		}

		if ((board.PinsEarned & pinearnedmoves)!=0) 
		{
			GameObject gobj=GameObject.Find("Level_Final/3stars_base/3stars_pin3");
			convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x,gobj.GetComponent<Renderer>().bounds.center.y,1.0f);	
			createeffect(-1,"stars_explode",convx+25.0f,convy,touchlayer-10.0f);
		}
		else
		{
			GameObject.Find("Level_Final/3stars_base/3stars_pin3").SetActive(false);
		}

		TextMesh tmesh=GameObject.Find("Level_Final/Score").GetComponent<TextMesh>();
		// "#,#" groups thousands, so 1234567 shows as 1,234,567 with the current culture's
		// separator.
		tmesh.text=board.Score.ToString("#,#");

		// Online and map play keep the banner with its wait text and hide the score list. Other
		// play hides the whole banner.
		if ((gamestateplayfrom==gamestateplayfromdownload)||(gamestateplayfrom==gamestateplayfromsave)||(gamestateplayfrom==gamestateplayfromdaily)||(gamestateplayfrom==gamestateplayfrommap))
		{
			GameObject.Find("Level_Final/Score_Banner/Wait_Text").SetActive(true);
			GameObject.Find("Level_Final/Score_Banner/HighScores").SetActive(false);
		}
		else
		{
			GameObject.Find("Level_Final/Score_Banner").SetActive(false);
		}

		convertscreentodisplayxy(wxsize/2.0f,wysize/2.0f,1.0f);
		gobjLevelFinal.transform.position=new Vector3(convx,convy,touchlayer);

		GameObject.Find("Level_Final/Button0/HL").SetActive(false);
		GameObject.Find("Level_Final/Button1/HL").SetActive(false);
		if ((gamestateplayfrom==gamestateplayfromdownload)||(gamestateplayfrom==gamestateplayfromsave))
		{
			GameObject.Find("Level_Final/Button_Report/HL").SetActive(false);
		}
		else
		{
			GameObject.Find("Level_Final/Button_Report").SetActive(false);
		}

		// Rating stars appear only for play that is neither edited nor from the map.
		if ((gamestateplayfrom!=gamestateplayfromedit)&&(gamestateplayfrom!=gamestateplayfrommap))
		{
			for (int i=1;i<6;i++)
			{
				GameObject gobj=GameObject.Find("Level_Final/Rating_Stars/Star_"+i);
				if (board.Rating1<i)
				{
					gobj.GetComponent<Renderer>().material.color=new Color(1.0f,1.0f,1.0f,0.25f);
				}
				else
				{
					gobj.GetComponent<Renderer>().material.color=new Color(1.0f,1.0f,1.0f,1.0f);
				}
			}
		}
		else
		{
			GameObject.Find("Level_Final/Rating_Stars").SetActive(false);
		}

		playmusic(9,0.2f,true);
	}

	/// <summary>
	/// The next network attempt is always pushed back by networkwaittimedelay ms. When
	/// networkshowerror is false, the call ends there with no panel. Otherwise the panel fades in
	/// from zero alpha, and donestate names the state to use once it is dismissed.
	/// </summary>
	void initsyncednetworkerror()
	{
		networkwaittime=CurrentTimeMillis()+networkwaittimedelay;
		if (!networkshowerror)
		{
			return;
		}

		gamestate=gamestatenetworkerror;
		gobjNetworkError=Instantiate(Resources.Load("prefab/Network_Error",typeof(GameObject)))as GameObject;
		gobjNetworkError.name="Network_Error";
		gobjNetworkError.transform.position=new Vector3(0.0f,0.0f,networkiconlayer);

		GameObject.Find("Network_Error/Button0/HL").SetActive(false);

		gobjNetworkError.GetComponent<HandleFadeWithSpirit>().fadestate=fadestatefadein1;
		gobjNetworkError.GetComponent<HandleFadeWithSpirit>().fadeBalpha=0.0f;
		gobjNetworkError.GetComponent<HandleFadeWithSpirit>().fadeSalpha=0.0f;
		gobjNetworkError.GetComponent<HandleFadeWithSpirit>().fadeFalpha=0.0f;
		gobjNetworkError.GetComponent<HandleFadeWithSpirit>().donestate=gamestatenetworkerrordest;

		GameObject gobj=GameObject.Find("Network_Error/Text2");
		TextMesh tmesh=gobj.GetComponent<TextMesh>();
		gobj=GameObject.Find("Network_Error/Box");
		// The message text is wrapped to half the box width.
		tmesh.text=getformatstring(tmesh,networkerrormessages[networkerrormsg],gobj.GetComponent<Renderer>().bounds.size.x*0.5f);
	}
		
	/// <summary>
	/// Returns to the screen named in networkerrordest. The level list is rebuilt from the last
	/// JSON after its old entries are destroyed. The other targets only set gamestate, and the
	/// daily report target does nothing.
	/// </summary>
	void handlenetworkerrordestination()
	{
		if (networkerrordest==neterrordestlistlevel)
		{
			destroylistentries();
			initlistlevel(networklastjson);
		}
		if (networkerrordest==neterrordestlistlevelinfo)
		{
			initlistlevelinfo();
		}
		if (networkerrordest==neterrordesteditor)
		{
			gamestate=gamestateeditor;
		}
		if (networkerrordest==neterrordesttopscores)
		{
			gamestate=gamestatelistlevelinfo;
		}
		if (networkerrordest==neterrordesttopscoresmap)
		{
			gamestate=gamestatemap;
		}
		if (networkerrordest==neterrordestgetdaily)
		{
			gamestate=gamestatemainmenu;
		}
		if (networkerrordest==neterrordestreportdaily)
		{
		}

	}

	/// <summary>
	/// Clears the previous solve list and count. It then tries every active, idle, unblocked,
	/// uncovered, non-pin spot against its four neighbours.
	/// </summary>
	void findnextmovesolve(MVBoard board)
	{
		int tx,ty;

		for (int i=0;i<maxsolvemoves;i++)
		{
			if (solvemovelist[i]!=null)
			{
				solvemovelist[i].active=false;
			}
		}
		solvecount=0;

		for (tx=0;tx<11;tx++)
		{
			for (ty=0;ty<11;ty++)
			{
				if (GameBoard.Spots[tx,ty].active)
				{
					if ((GameBoard.Spots[tx,ty].item!=itempin)&&(!GameBoard.Spots[tx,ty].blockactive)&&(!GameBoard.Spots[tx,ty].overactive)&&(GameBoard.Spots[tx,ty].status==pieceidle))
					{
						// SolveBoard is refilled from GameBoard before each trial, so every trial
						// swap starts from the same copy of the live board.
						cloneboard();
						tryswappiecessolve(tx,ty,tx-1,ty);

						cloneboard();
						tryswappiecessolve(tx,ty,tx+1,ty);

						cloneboard();
						tryswappiecessolve(tx,ty,tx,ty-1);

						cloneboard();
						tryswappiecessolve(tx,ty,tx,ty+1);
					}
				}
			}
		}

	}

	/// <summary>
	/// Copies the bottle data and listed per-spot fields from GameBoard into SolveBoard. An MVSpot
	/// is created the first time each cell is reached, and later calls reuse it.
	/// </summary>
	void cloneboard()
	{
		int tx,ty;

		SolveBoard.Type=GameBoard.Type;
		for (int i=0;i<4;i++)
		{
			SolveBoard.Bottles[i]=GameBoard.Bottles[i];
			SolveBoard.BottlesColor[i]=GameBoard.BottlesColor[i];
			SolveBoard.BottlesLeft[i]=GameBoard.BottlesLeft[i];
			SolveBoard.BottleCount=GameBoard.BottleCount;
		}

		for (tx=0;tx<11;tx++)
		{
			for (ty=0;ty<11;ty++)
			{
				if (SolveBoard.Spots[tx,ty]==null)
				{
					SolveBoard.Spots[tx,ty]=new MVSpot();
				}

				SolveBoard.Spots[tx,ty].wall=GameBoard.Spots[tx,ty].wall;
				SolveBoard.Spots[tx,ty].wallpiece=GameBoard.Spots[tx,ty].wallpiece;
				SolveBoard.Spots[tx,ty].active=GameBoard.Spots[tx,ty].active;
				SolveBoard.Spots[tx,ty].status=GameBoard.Spots[tx,ty].status;
				SolveBoard.Spots[tx,ty].item=GameBoard.Spots[tx,ty].item;
				SolveBoard.Spots[tx,ty].itemtype=GameBoard.Spots[tx,ty].itemtype;
				SolveBoard.Spots[tx,ty].itemplus=GameBoard.Spots[tx,ty].itemplus;
				SolveBoard.Spots[tx,ty].itemextra=GameBoard.Spots[tx,ty].itemextra;
				SolveBoard.Spots[tx,ty].marked=GameBoard.Spots[tx,ty].marked;

				SolveBoard.Spots[tx,ty].blockactive=GameBoard.Spots[tx,ty].blockactive;
				SolveBoard.Spots[tx,ty].block=GameBoard.Spots[tx,ty].block;
				SolveBoard.Spots[tx,ty].miscactive=GameBoard.Spots[tx,ty].miscactive;
				SolveBoard.Spots[tx,ty].misc=GameBoard.Spots[tx,ty].misc;
				SolveBoard.Spots[tx,ty].misccount=GameBoard.Spots[tx,ty].misccount;
				SolveBoard.Spots[tx,ty].pieceactive=GameBoard.Spots[tx,ty].pieceactive;
				SolveBoard.Spots[tx,ty].piece=GameBoard.Spots[tx,ty].piece;
				SolveBoard.Spots[tx,ty].removeactive=GameBoard.Spots[tx,ty].removeactive;
				SolveBoard.Spots[tx,ty].remove=GameBoard.Spots[tx,ty].remove;
				SolveBoard.Spots[tx,ty].techactive=GameBoard.Spots[tx,ty].techactive;
				SolveBoard.Spots[tx,ty].tech=GameBoard.Spots[tx,ty].tech;
				SolveBoard.Spots[tx,ty].overactive=GameBoard.Spots[tx,ty].overactive;
				SolveBoard.Spots[tx,ty].over=GameBoard.Spots[tx,ty].over;
				SolveBoard.Spots[tx,ty].dollactive=GameBoard.Spots[tx,ty].dollactive;
				SolveBoard.Spots[tx,ty].doll=GameBoard.Spots[tx,ty].doll;
				SolveBoard.Spots[tx,ty].dollID1=GameBoard.Spots[tx,ty].dollID1;
				SolveBoard.Spots[tx,ty].dollID2=GameBoard.Spots[tx,ty].dollID2;
				SolveBoard.Spots[tx,ty].hiddenactive=GameBoard.Spots[tx,ty].hiddenactive;
				SolveBoard.Spots[tx,ty].hidden=GameBoard.Spots[tx,ty].hidden;

				SolveBoard.Spots[tx,ty].xloc=GameBoard.Spots[tx,ty].xloc;
				SolveBoard.Spots[tx,ty].yloc=GameBoard.Spots[tx,ty].yloc;
			}
		}
	}

	/// <summary>
	/// Stores the pair in the shared match fields first, so they hold the attempted pair even when
	/// the swap is rejected. It returns false when the target is inactive, a wall, covered, blocked
	/// or a pin, or when an empty or poison source meets an item above 8. Otherwise it returns true
	/// after running the swap.
	/// </summary>
	bool tryswappiecessolve(int x1,int y1,int x2,int y2)
	{
		matchx1=x1;
		matchy1=y1;
		matchx2=x2;
		matchy2=y2;

		if (!SolveBoard.Spots[x2,y2].active)
		{
			return(false);
		}

		if (SolveBoard.Spots[x2,y2].wall==walliswall)
		{
			return(false);
		}

		if (SolveBoard.Spots[x2,y2].overactive)
		{
			return(false);
		}

		if (SolveBoard.Spots[x2,y2].blockactive)
		{
			return(false);
		}

		if (SolveBoard.Spots[x2,y2].item==itempin)
		{
			return(false);
		}

		if ((SolveBoard.Spots[x1,y1].item==itemempty)||(SolveBoard.Spots[x1,y1].item==itempoison))
		{
			if (SolveBoard.Spots[x2,y2].item>8)
			{
				return(false);
			}
		}

		// Classification order matters. Two specials are checked first (1+1, 2+2, then mixed),
		// then a special with a colour below 8. Only then do two non-basic coloured pieces merge.
		// Anything left is a normal swap.
		if ((SolveBoard.Spots[x1,y1].item==itemspecial1)&&(SolveBoard.Spots[x1,y1].itemtype==itemtypespecial1)&&(SolveBoard.Spots[x2,y2].item==itemspecial1)&&(SolveBoard.Spots[x2,y2].itemtype==itemtypespecial1))
		{
			swappiecessolve(x1,y1,x2,y2,swaptypespecial3);
			return(true);
		}

		if ((SolveBoard.Spots[x1,y1].item==itemspecial2)&&(SolveBoard.Spots[x1,y1].itemtype==itemtypespecial2)&&(SolveBoard.Spots[x2,y2].item==itemspecial2)&&(SolveBoard.Spots[x2,y2].itemtype==itemtypespecial2))
		{
			swappiecessolve(x1,y1,x2,y2,swaptypespecial4);
			return(true);
		}

		if ((SolveBoard.Spots[x1,y1].item==itemspecial1)&&(SolveBoard.Spots[x1,y1].itemtype==itemtypespecial1)&&(SolveBoard.Spots[x2,y2].item==itemspecial2)&&(SolveBoard.Spots[x2,y2].itemtype==itemtypespecial2))
		{
			swappiecessolve(x1,y1,x2,y2,swaptypespecial5);
			return(true);
		}

		if ((SolveBoard.Spots[x1,y1].item==itemspecial2)&&(SolveBoard.Spots[x1,y1].itemtype==itemtypespecial2)&&(SolveBoard.Spots[x2,y2].item==itemspecial1)&&(SolveBoard.Spots[x2,y2].itemtype==itemtypespecial1))
		{
			swappiecessolve(x1,y1,x2,y2,swaptypespecial5);
			return(true);
		}

		if ((SolveBoard.Spots[x1,y1].item==itemspecial1)&&(SolveBoard.Spots[x1,y1].itemtype==itemtypespecial1)&&(SolveBoard.Spots[x2,y2].item<8))
		{
			swappiecessolve(x1,y1,x2,y2,swaptypespecial1);
			return(true);
		}

		if ((SolveBoard.Spots[x1,y1].item<8)&&(SolveBoard.Spots[x2,y2].item==itemspecial1)&&(SolveBoard.Spots[x2,y2].itemtype==itemtypespecial1))
		{
			swappiecessolve(x1,y1,x2,y2,swaptypespecial1);
			return(true);
		}

		if ((SolveBoard.Spots[x1,y1].item==itemspecial2)&&(SolveBoard.Spots[x1,y1].itemtype==itemtypespecial2)&&(SolveBoard.Spots[x2,y2].item<8))
		{
			swappiecessolve(x1,y1,x2,y2,swaptypespecial2);
			return(true);
		}

		if ((SolveBoard.Spots[x1,y1].item<8)&&(SolveBoard.Spots[x2,y2].item==itemspecial2)&&(SolveBoard.Spots[x2,y2].itemtype==itemtypespecial2))
		{
			swappiecessolve(x1,y1,x2,y2,swaptypespecial2);
			return(true);
		}

		if ((SolveBoard.Spots[x1,y1].item<8)&&(SolveBoard.Spots[x1,y1].itemtype!=itemtypebasic)&&(SolveBoard.Spots[x2,y2].item<8)&&(SolveBoard.Spots[x2,y2].itemtype!=itemtypebasic))
		{
			swappiecessolve(x1,y1,x2,y2,swaptypemerge);
			return(true);
		}

		swappiecessolve(x1,y1,x2,y2,swaptypenormal);
		return(true);
	}

	/// <summary>
	/// The kind is kept in swaptype. Every special and merge kind goes to triggermergesolve, and
	/// only a normal swap goes to checkformatchsolve.
	/// </summary>
	void swappiecessolve(int x1,int y1,int x2,int y2,int type)
	{
		swaptype=type;

		if (swaptype==swaptypemerge)
		{
			triggermergesolve(SolveBoard);
			return;
		}

		if(swaptype==swaptypespecial1)
		{
			triggermergesolve(SolveBoard);
			return;
		}

		if(swaptype==swaptypespecial2)
		{
			triggermergesolve(SolveBoard);
			return;
		}

		if(swaptype==swaptypespecial3)
		{
			triggermergesolve(SolveBoard);
			return;
		}

		if(swaptype==swaptypespecial4)
		{
			triggermergesolve(SolveBoard);
			return;
		}

		if(swaptype==swaptypespecial5)
		{
			triggermergesolve(SolveBoard);
			return;
		}

		checkformatchsolve(SolveBoard);
	}
}
