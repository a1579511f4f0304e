/*
 * Handles a few general services (local notification scheduling, saving the push id, text
 * sanitising, the interstitial-ad timer) and the touch input that drives the match board.
 * checkplaylinks reads the shared mouseeventtype and clears it to 0 once handled. On a drag it
 * calls getspot to pick the grabbed spot into dragspotx/dragspoty, where -1 means nothing is
 * grabbed. It then adds up the drag distance and hands over to tryswappieces. tryswappieces checks
 * the neighbour, then either merges or calls swappieces, recording both ends in matchx1..matchy2.
 * slidepiece and slidepiecediag set up falling-piece animations by moving a piece's data from one
 * spot to another.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener
{
	#region "General Functions"

	private void CreateScheduledNotification()
	{
		// The delay is in seconds: 86400 is one day, and 432000 below is five days.
		UTNotifications.Manager.Instance.ScheduleNotification(86400, "Come Back!", "Your Daily Reward is waiting!", ScheduledNotificationId2, null, "matchvoodoo_profile", -1);

		UTNotifications.Manager.Instance.ScheduleNotification(432000, "Match Voodoo", "There are new levels to complete!", ScheduledNotificationId3, null, "matchvoodoo_profile", -1);

		// A life-available reminder is only scheduled when the player has no lives left.
		if (gamedata.Lives < 1)
		{
			// Milliseconds still to wait for the first life timer, turned into seconds for the
			// scheduler; for example, 1,800,000 total minus 600,000 elapsed gives 1,200,000 ms, so
			// 1200 s.
			long timer = SingleLifeTime - (CurrentTimeMillis() - gamedata.LifeTimer1);
			timer /= 1000;

			UTNotifications.Manager.Instance.ScheduleNotification((int)timer, "Match Voodoo", "You have a Life Available!", ScheduledNotificationId4, null, "matchvoodoo_profile", -1);
		}
	}
	/// <summary>
	/// Cancels all four notification ids, including ScheduledNotificationId1, which
	/// CreateScheduledNotification never schedules.
	/// </summary>
	private void CancelScheduledNotification()
	{
		UTNotifications.Manager.Instance.CancelNotification(ScheduledNotificationId1);
		UTNotifications.Manager.Instance.CancelNotification(ScheduledNotificationId2);
		UTNotifications.Manager.Instance.CancelNotification(ScheduledNotificationId3);
		UTNotifications.Manager.Instance.CancelNotification(ScheduledNotificationId4);
	}
	/// <summary>
	/// Writes the save file only when a new, different push id has arrived, so repeated calls with
	/// the same id cost nothing.
	/// </summary>
	public void registerpush()
	{
		// PushID is what SendRegistrationId was given; null until an id arrives.
		if (PushID != null && PushID != gamedata.PushID)
		{
			gamedata.PushID = PushID;
			savedatafile();
		}
	}

	#endregion "General Functions"

	#region "Utility Functions"

	/// <summary>
	/// Returns the trimmed text with the characters &amp; " # $ % ' ; removed, along with anything
	/// below space or above '~'. It maps ',' to '.', '&lt;' to '(', '&gt;' to ')' and '\' to '/'.
	/// For example, " a,&lt;b&gt;é " becomes "a.(b)", and an empty or all-space input gives an
	/// empty string.
	/// </summary>
	private string parsestring(string stem1)
	{
		char[] stra= new char[256];
		Int32 ct1;
		Int32 lent;
		stem1= stem1.Trim();
		string strb;
		lent= stem1.Length;
		strb= string.Empty;
		// ToCharArray replaces the preallocated array, so the loop below covers the whole trimmed
		// string, whatever its length.
		stra= stem1.ToCharArray();
		for(ct1=0; ct1<lent; ct1++)
		{
			if(stra[ct1]=='&')
				strb+= string.Empty;
			else if(stra[ct1]=='\"')
				strb+= string.Empty;
			else if(stra[ct1]=='#')
				strb+= string.Empty;
			else if(stra[ct1]=='$')
				strb+= string.Empty;
			else if(stra[ct1]=='%')
				strb+= string.Empty;
			else if(stra[ct1]=='\'')
				strb+= string.Empty;
			else if(stra[ct1]==',')
				strb+= ".";
			else if(stra[ct1]==';')
				strb+= string.Empty;
			else if(stra[ct1]=='<')
				strb+= "(";
			else if(stra[ct1]=='>')
				strb+= ")";
			else if(stra[ct1]=='\\')
				strb+= "/";
			else if(stra[ct1]>'~')
				strb+= string.Empty;
			else if(stra[ct1]<' ')
				strb+= string.Empty;
			else
				strb+= stra[ct1];
		}
		return strb;
	}
	/// <summary>
	/// Puts the next interstitial-ad time 300000 ms (five minutes) after now, using the same
	/// millisecond clock as the life timers.
	/// </summary>
	private void resetintadtimer()
	{
		intadstimer= CurrentTimeMillis();
		intadstimer+= 300000;
	}
	#endregion "Utility Functions"

	#region "Input Functions"

	#region "Check Links"

	/// <summary>
	/// A press shows the highlight object ([ct1,1]) of an active play button under the pointer. A
	/// release always hides it, then acts on the button under the pointer: button 0 opens the quit
	/// confirmation, while button 1 only stops the loop.
	/// </summary>
	private void checkcascadelinks(int mx,int my,int mx2,int my2)
	{
		Int32 ct1;
		float clx1, clx2;
		float cly1, cly2;

		if(mouseeventtype==mouseeventtypeclick)
		{
			mouseeventtype= 0;
			if(gamestate==gamestateplay)
			{
				//Play Buttons
				for(ct1=0; ct1<2; ct1++)
				{
					if(playbuttonactive[ct1]==1)
					{
						// convertdisplaytoscreenxy leaves the button centre in convx/convy. The
						// hit box extends half the renderer size each way, with strict
						// comparisons, so a touch exactly on the edge misses.
						convertdisplaytoscreenxy(gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.center.x,gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.center.y, 1.0f);
						clx1= convx- gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.x/ 2.0f;
						clx2= convx+ gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.x/ 2.0f;
						cly1= convy- gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.y/ 2.0f;
						cly2= convy+ gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.y/ 2.0f;
						if(mx>clx1 && mx<clx2 && my>cly1 && my<cly2)
						{
							gobjGameInfoButton[ct1,1].SetActive(true);
						}
					}
				}
			}
		}
		// Unlike the press branch, release is handled in any game state.
		if(mouseeventtype==mouseeventtypefire1up || mouseeventtype==mouseeventtyperelease)
		{
			mouseeventtype= 0;
			//Play Buttons
			for(ct1=0; ct1<2; ct1++)
			{
				if(playbuttonactive[ct1]==1)
				{
					gobjGameInfoButton[ct1,1].SetActive(false);
					convertdisplaytoscreenxy(gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.center.x,gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.center.y, 1.0f);
					clx1= convx- gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.x/ 2.0f;
					clx2= convx+ gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.x/ 2.0f;
					cly1= convy- gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.y/ 2.0f;
					cly2= convy+ gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.y/ 2.0f;
					if(mx>clx1 && mx<clx2 && my>cly1 && my<cly2)
					{
						if(ct1==1)
						{
							/*in APP store*/
							break;
						}
						else if(ct1==0)
						{
							/*quit confirm*/
							initquitconfirm();
							break;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Handles board input while playing: long press over a tarot card shows its hint, drag grabs
	/// and swaps pieces, press highlights a play button, and release uses a tarot card or a play
	/// button.
	/// </summary>
	private void checkplaylinks(int mx,int my,int mx2,int my2)
	{
		Int32 ct1;
		Int32 distdx, distdy;
		float clx1, clx2;
		float cly1, cly2;
		GameObject go1;
		
		if(!piecesstillmoving)
		{
			// A hold longer than the trigger counts as a long press; the first tarot card under
			// the pointer opens a hint popup built from that card's three strings.
			if(mousebuttondowntime>mousebuttondowntimetrigger)
			{
				//hintmessage
				if(gamestateplayfrom==gamestateplayfrommap || gamestateplayfrom==gamestateplayfromdownload || gamestateplayfrom==gamestateplayfromdaily || gamestateplayfrom==gamestateplayfromsave)
				{
					//Tarot Cards
					for(ct1=0; ct1<5; ct1++)
					{
						go1= GameObject.Find("GameInfo/Tarot/Card"+ ct1);
						convertdisplaytoscreenxy(go1.GetComponent<Renderer>().bounds.center.x,go1.GetComponent<Renderer>().bounds.center.y, 1.0f);
						clx1= convx- go1.GetComponent<Renderer>().bounds.size.x/ 2.0f;
						clx2= convx+ go1.GetComponent<Renderer>().bounds.size.x/ 2.0f;
						cly1= convy- go1.GetComponent<Renderer>().bounds.size.y/ 2.0f;
						cly2= convy+ go1.GetComponent<Renderer>().bounds.size.y/ 2.0f;
						if(mx>clx1 && mx<clx2 && my>cly1 && my<cly2)
						{
							inithintpopup(editorposttarotstrings[ct1,0], editorposttarotstrings[ct1,1], editorposttarotstrings[ct1,2],string.Empty,string.Empty, mx,my);
							break;
						}
					}
				}
			}
			if(mouseeventtype==mouseeventtypedrag)
			{
				mouseeventtype= 0;
				// Screen deltas are divided by scale and truncated to whole board units, so small
				// movements can count as 0.
				distdx= (Int32)(deltax/scale);
				distdy= (Int32)(deltay/scale);
				// A spot is only grabbed once the drag has moved, and grabbing resets the
				// accumulated distances so an earlier drag does not carry over.
				if(dragspotx==-1)
				{
					if(distdx!=0 || distdy!=0)
					{
						getspot(GameBoard, mx, my);
						dragdistx= 0;
						dragdisty= 0;
						dragaxis= 0;
					}
				}
				// If nothing grabbable is under the pointer, the rest of the drag handling is
				// skipped this frame.
				if(dragspotx==-1)
					return;
				resethelptimer();
				// Horizontal distance is added and tested before vertical, so when both pass the
				// threshold in one frame, the horizontal swap wins. For example, with dragthresh
				// 10, a dragdistx of 12 tries axis 1.
				dragdistx+= distdx;
				if(Mathf.Abs(dragdistx)>dragthresh)
				{
					tryswappieces(GameBoard, 1);
					// Clearing the grabbed spot means one drag triggers at most one swap attempt
					// until getspot picks a spot again.
					dragspotx= -1;
					dragspoty= -1;
					return;
				}
				dragdisty+= distdy;
				if(Mathf.Abs(dragdisty)>dragthresh)
				{
					tryswappieces(GameBoard, 2);
					dragspotx= -1;
					dragspoty= -1;
					return;
				}
			}
		}

		if(mouseeventtype==mouseeventtypeclick)
		{
			mouseeventtype= 0;
			if(gamestate==gamestateplay)
			{
				//Play Buttons
				for(ct1=0; ct1<2; ct1++)
				{
					if(playbuttonactive[ct1]==1)
					{
						convertdisplaytoscreenxy(gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.center.x,gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.center.y, 1.0f);
						clx1= convx- gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.x/ 2.0f;
						clx2= convx+ gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.x/ 2.0f;
						cly1= convy- gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.y/ 2.0f;
						cly2= convy+ gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.y/ 2.0f;
						if(mx>clx1 && mx<clx2 && my>cly1 && my<cly2)
						{
							gobjGameInfoButton[ct1,1].SetActive(true);
						}
					}
				}
			}
		}
		if(mouseeventtype==mouseeventtypefire1up || mouseeventtype==mouseeventtyperelease)
		{
			mouseeventtype= 0;
			// Any release ends the drag, whether or not a swap happened.
			dragspotx= -1;
			dragspoty= -1;
			if(gamestate==gamestateplay)
			{
				if(gamestateplayfrom==gamestateplayfrommap || gamestateplayfrom==gamestateplayfromdownload || gamestateplayfrom==gamestateplayfromdaily || gamestateplayfrom==gamestateplayfromsave)
				{
					//Tarot Cards
					if(piecesstillmovingcount==0)
					{
						for(ct1=0; ct1<5; ct1++)
						{
							go1= GameObject.Find("GameInfo/Tarot/Card"+ ct1);
							convertdisplaytoscreenxy(go1.GetComponent<Renderer>().bounds.center.x,go1.GetComponent<Renderer>().bounds.center.y, 1.0f);
							clx1= convx- go1.GetComponent<Renderer>().bounds.size.x/ 2.0f;
							clx2= convx+ go1.GetComponent<Renderer>().bounds.size.x/ 2.0f;
							cly1= convy- go1.GetComponent<Renderer>().bounds.size.y/ 2.0f;
							cly2= convy+ go1.GetComponent<Renderer>().bounds.size.y/ 2.0f;
							if(mx>clx1 && mx<clx2 && my>cly1 && my<cly2)
							{
								if(GameBoard.TutorialActive)
								{
									/*info*/
									initinfopopup("Tutorial","You can't use Tarot Cards at the start of Tutorial Levels.", gamestatedestinationnone);
								}
								else
								{
									// A nonzero TarotPost entry means the card is held and is used
									// at once; otherwise the coin store opens at entry ct1+5.
									if(gamedata.TarotPost[ct1]!=0)
									{
										createspecialtarotboostingame(GameBoard, ct1);
										break;
									}
									else
									{
										initcoinstore(gamestateplay, ct1+5);
										break;
									}
								}
							}
						}
					}
				}
				//Play Buttons
				for(ct1=0; ct1<2; ct1++)
				{
					if(playbuttonactive[ct1]==1)
					{
						gobjGameInfoButton[ct1,1].SetActive(false);
						convertdisplaytoscreenxy(gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.center.x,gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.center.y, 1.0f);
						clx1= convx- gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.x/ 2.0f;
						clx2= convx+ gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.x/ 2.0f;
						cly1= convy- gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.y/ 2.0f;
						cly2= convy+ gobjGameInfoButton[ct1,0].GetComponent<Renderer>().bounds.size.y/ 2.0f;
						if(mx>clx1 && mx<clx2 && my>cly1 && my<cly2)
						{
							if(ct1==1)
							{
								/*in APP store*/
								killsoundmanualall();
								initstore(gamestateplay);
								break;
							}
							else if(ct1==0)
							{
								/*quit confirm*/
								initquitconfirm();
								break;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Searches rows and columns 1 to 9 for an active, unblocked, non-wall spot whose 112-unit
	/// square around its screen position holds the pointer, and stores it in dragspotx/dragspoty.
	/// Because indexes stay within 1 to 9, tryswappieces's ±1 neighbours stay within 0 to 10. It
	/// returns whether a spot was stored.
	/// </summary>
	private bool getspot(MVBoard board, int mx,int my)
	{
		Int32 ct1,ct2;
		bool fnd= false;
		
		for(ct2=1; ct2<10; ct2++)
		{
			for(ct1=1; ct1<10; ct1++)
			{
				if(mx>GameBoard.Spots[ct1,ct2].scrxloc-56.0f && 
				   mx<GameBoard.Spots[ct1,ct2].scrxloc+56.0f && 
				   my>GameBoard.Spots[ct1,ct2].scryloc-56.0f && 
				   my<GameBoard.Spots[ct1,ct2].scryloc+56.0f && 
				   GameBoard.Spots[ct1,ct2].active && 
				   !GameBoard.Spots[ct1,ct2].overactive && 
				   !GameBoard.Spots[ct1,ct2].blockactive && 
				   GameBoard.Spots[ct1,ct2].wall!=walliswall)
				{
					// During a tutorial, only the tutorial's chosen spot can be grabbed; outside a
					// tutorial, any spot except a pin can be.
					if(GameBoard.TutorialActive)
					{
						if(ct1==GameBoard.TutorialX && ct2==GameBoard.TutorialY)
						{
							dragspotx= ct1;
							dragspoty= ct2;
							fnd= true;
							break;
						}
					}
					else
					{
						if(GameBoard.Spots[ct1,ct2].item!=itempin)
						{
							dragspotx= ct1;
							dragspoty= ct2;
							fnd= true;
							break;
						}
					}
				}
			}
		}
		return fnd;
	}

	#endregion "Check Links"
	#region "Actions"

	//creates the temp swap and sets up the animation
	private void swappieces(MVBoard board, int x1,int y1,int x2,int y2,bool temp)
	{
		MVSpot i= new MVSpot();
		// matchtempswap keeps the temp flag for whatever later handles the swap result;
		// tryswappieces always passes true.
		swaptype= swaptypenormal;
		matchtempswap= temp;

		// The first spot's contents go to a scratch spot first, because the next copy overwrites
		// them.
		board.Spots[x1,y1].swapcopyto(i);

		// Each spot's own screen position becomes its animation target before the other spot's
		// contents are copied in.
		board.Spots[x1,y1].finalxloc= board.Spots[x1,y1].scrxloc;
		board.Spots[x1,y1].finalyloc= board.Spots[x1,y1].scryloc;

		board.Spots[x2,y2].swapcopyto(board.Spots[x1,y1]);
		// The status encodes the direction of travel. For example, x1==x2 and y1<y2 gives the
		// first spot pieceswapotherup and the second pieceswapsourcedown.
		if(x1==x2)
		{//up down
			if(y1<y2)
				board.Spots[x1,y1].status= pieceswapotherup;
			else
				board.Spots[x1,y1].status= pieceswapotherdown;
		}
		else
		{//left right
			if(x1<x2)
				board.Spots[x1,y1].status= pieceswapotherleft;
			else
				board.Spots[x1,y1].status= pieceswapotherright;
		}

		board.Spots[x2,y2].finalxloc= board.Spots[x2,y2].scrxloc;
		board.Spots[x2,y2].finalyloc= board.Spots[x2,y2].scryloc;

		i.swapcopyto(board.Spots[x2,y2]);
		if(x1==x2)
		{
			if(y1<y2)
				board.Spots[x2,y2].status= pieceswapsourcedown;
			else
				board.Spots[x2,y2].status= pieceswapsourceup;
		}
		else
		{
			if(x1<x2)
				board.Spots[x2,y2].status= pieceswapsourceright;
			else
				board.Spots[x2,y2].status= pieceswapsourceleft;
		}
	}
	//swaps only the items of two spots
	private void tempswappieces(MVBoard board, int x1,int y1,int x2,int y2)
	{
		Int32 tmp = board.Spots[x1,y1].item;
		board.Spots[x1,y1].item= board.Spots[x2,y2].item;
		board.Spots[x2,y2].item= tmp;
	}
	//setup a piece slide
	private void slidepiece(MVBoard board, int sx,int sy,int dx,int dy)
	{
		// The sliding piece is put at a depth 10 beyond the pieces layer, away from resting
		// pieces.
		board.Spots[dx,dy].scrzloc= pieceslayer+ 10.0f;

		board.Spots[dx,dy].item= board.Spots[sx,sy].item;
		board.Spots[dx,dy].itemtype= board.Spots[sx,sy].itemtype;
		board.Spots[dx,dy].itemplus= board.Spots[sx,sy].itemplus;
		board.Spots[dx,dy].itemextra= board.Spots[sx,sy].itemextra;
		board.Spots[dx,dy].scale= board.Spots[sx,sy].scale;
		// The texture index is the item plus its itemplus offset.
		setpiecetexture(board, dx,dy, board.Spots[sx,sy].item + board.Spots[sx,sy].itemplus, 0, true);

		board.Spots[dx,dy].finalxloc= board.Spots[dx,dy].scrxloc;
		board.Spots[dx,dy].finalyloc= board.Spots[dx,dy].scryloc;

		board.Spots[dx,dy].scrxloc= board.Spots[sx,sy].scrxloc;
		board.Spots[dx,dy].scryloc= board.Spots[sx,sy].scryloc;
		board.Spots[dx,dy].active= true;
		board.Spots[dx,dy].status= piecemovedown;
		board.Spots[dx,dy].movespeed= pieceslidetimeset;
		// landval starts at 0 for each new slide.
		board.Spots[dx,dy].landval= 0.0f;
		board.Spots[dx,dy].sizex= board.Spots[sx,sy].sizex;
		board.Spots[dx,dy].sizey= board.Spots[sx,sy].sizey;
		board.Spots[dx,dy].gobjP.SetActive(true);

		board.Spots[sx,sy].active= false;
		board.Spots[sx,sy].status= pieceidle;
		board.Spots[sx,sy].gobjP.SetActive(false);
		killPUeffects(board,sx,sy);
	}
	//setup a diagonal piece slide
	private void slidepiecediag(MVBoard board, int sx,int sy,int dx,int dy)
	{
		board.Spots[dx,dy].scrzloc= pieceslayer+ 10.0f;
		setpiecetexture(board, dx,dy, board.Spots[sx,sy].item + board.Spots[sx,sy].itemplus, 0, true);
		board.Spots[dx,dy].item= board.Spots[sx,sy].item;
		board.Spots[dx,dy].itemtype= board.Spots[sx,sy].itemtype;
		board.Spots[dx,dy].itemplus= board.Spots[sx,sy].itemplus;
		board.Spots[dx,dy].itemextra= board.Spots[sx,sy].itemextra;
		board.Spots[dx,dy].scale= board.Spots[sx,sy].scale;

		board.Spots[dx,dy].finalxloc= board.Spots[dx,dy].scrxloc;
		board.Spots[dx,dy].finalyloc= board.Spots[dx,dy].scryloc;

		board.Spots[dx,dy].scrxloc= board.Spots[sx,sy].scrxloc;
		board.Spots[dx,dy].scryloc= board.Spots[sx,sy].scryloc;
		board.Spots[dx,dy].active= true;
		board.Spots[dx,dy].status= piecemovediag;
		board.Spots[dx,dy].movespeed= pieceslidediagtimeset;
		board.Spots[dx,dy].landval= 0.0f;
		board.Spots[dx,dy].sizex= board.Spots[sx,sy].sizex;
		board.Spots[dx,dy].sizey= board.Spots[sx,sy].sizey;
		board.Spots[dx,dy].gobjP.SetActive(true);
		killPUeffects(board, sx,sy);

		board.Spots[sx,sy].active= false;
		board.Spots[sx,sy].status= pieceidle;
		board.Spots[sx,sy].gobjP.SetActive(false);
	}
	//try to see if the pieces should swap
	private void tryswappieces(MVBoard board, int axis)
	{
		dragclear= false;
		// matchx1/matchy1 are set before any check, so a refused attempt still updates them, while
		// matchx2/matchy2 change only when a swap starts.
		matchx1= dragspotx;
		matchy1= dragspoty;

		if(axis==1)
		{
			if(dragdistx>0)
			{
				// The neighbour must be active and not a wall, not covered, not blocked and not a
				// pin; any failure silently cancels the attempt.
				if(!board.Spots[dragspotx-1,dragspoty].active)
					return;
				if(board.Spots[dragspotx-1,dragspoty].wall==walliswall)
					return;
				if(board.Spots[dragspotx-1,dragspoty].overactive)
					return;
				if(board.Spots[dragspotx-1,dragspoty].blockactive)
					return;
				if(board.Spots[dragspotx-1,dragspoty].item==itempin)
					return;
				// An empty or poison piece cannot be swapped with a neighbour whose item code is
				// above 8.
				if(board.Spots[dragspotx,dragspoty].item==itemempty || board.Spots[dragspotx,dragspoty].item==itempoison)
				{
					if(board.Spots[dragspotx-1,dragspoty].item>8)
						return;
				}
				// A merge is tried first; if mergepieces reports success, no swap animation is
				// started.
				if(mergepieces(board, dragspotx,dragspoty,dragspotx-1,dragspoty, true))
					return;
				swappieces(board, dragspotx,dragspoty,dragspotx-1,dragspoty, true);
				//move
				matchx2= dragspotx-1;
				matchy2= dragspoty;
				return;
			}
			if(!board.Spots[dragspotx+1,dragspoty].active)
				return;
			if(board.Spots[dragspotx+1,dragspoty].wall==walliswall)
				return;
			if(board.Spots[dragspotx+1,dragspoty].overactive)
				return;
			if(board.Spots[dragspotx+1,dragspoty].blockactive)
				return;
			if(board.Spots[dragspotx+1,dragspoty].item==itempin)
				return;
			if(board.Spots[dragspotx,dragspoty].item==itemempty || board.Spots[dragspotx,dragspoty].item==itempoison)
			{
				if(board.Spots[dragspotx+1,dragspoty].item>8)
					return;
			}
			if(mergepieces(board, dragspotx,dragspoty,dragspotx+1,dragspoty, true))
				return;
			swappieces(board, dragspotx,dragspoty,dragspotx+1,dragspoty, true);
			//move
			matchx2= dragspotx+1;
			matchy2= dragspoty;
			return;
		}
		if(dragdisty>0)
		{
			if(!board.Spots[dragspotx,dragspoty-1].active)
				return;
			if(board.Spots[dragspotx,dragspoty-1].wall==walliswall)
				return;
			if(board.Spots[dragspotx,dragspoty-1].overactive)
				return;
			if(board.Spots[dragspotx,dragspoty-1].blockactive)
				return;
			if(board.Spots[dragspotx,dragspoty-1].item==itempin)
				return;
			if(board.Spots[dragspotx,dragspoty].item==itemempty || board.Spots[dragspotx,dragspoty].item==itempoison)
			{
				if(board.Spots[dragspotx,dragspoty-1].item>8)
					return;
			}
			if(mergepieces(board, dragspotx,dragspoty,dragspotx,dragspoty-1, true))
				return;
			swappieces(board, dragspotx,dragspoty,dragspotx,dragspoty-1, true);
			//move
			matchx2= dragspotx;
			matchy2= dragspoty-1;
			return;
		}
		// Vertical move toward y+1, under the same checks as the other three directions.
		if(!board.Spots[dragspotx,dragspoty+1].active)
			return;
		if(board.Spots[dragspotx,dragspoty+1].wall==walliswall)
			return;
		if(board.Spots[dragspotx,dragspoty+1].overactive)
			return;
		if(board.Spots[dragspotx,dragspoty+1].blockactive)
			return;
		if(board.Spots[dragspotx,dragspoty+1].item==itempin)
			return;
		if(board.Spots[dragspotx,dragspoty].item==itemempty || board.Spots[dragspotx,dragspoty].item==itempoison)
		{
			if(board.Spots[dragspotx,dragspoty+1].item>8)
				return;
		}
		if(mergepieces(board, dragspotx,dragspoty,dragspotx,dragspoty+1, true))
			return;
		swappieces(board, dragspotx,dragspoty,dragspotx,dragspoty+1, true);
		//move
		matchx2= dragspotx;
		matchy2= dragspoty+1;
	}

	#endregion "Actions"

	#endregion "Input Functions"

}
