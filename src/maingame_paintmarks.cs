/*
 * Runs the intro screen reset, the board-type picker overlay, the side bottle display and a
 * "mimic" special that paints matching pieces. The mimic flow passes along a spot's fields:
 * triggeractivatespecial2 picks a random target and activatespecial2 copies its kind into the
 * source's match fields. Each frame growspecial2 enlarges the source, then arms its timer and
 * collects matching spots via findmarkpaint1. initmarkpaint1 then uses up one location per timer
 * tick, and initpaintmark3 launches flying Specials at what remains. Screen-to-display conversion
 * always goes through convertscreentodisplayxy, whose convx/convy results must be read right after
 * the call.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using System;

public partial class maingame : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Puts the game back on the intro screen with the fade at state 0 and alpha 0. Each fade step
	/// lasts a third of introlength, so an introlength of 3 gives 1 second. The splash and version
	/// text are shown fully transparent.
	/// </summary>
	public void resetgame()
	{
	gamestate = gamestateintroscreen;
	introfadestate = 0;
	introfadetime = introlength/3.0f;
	introfadealpha = 0.0f;
	
	playmusic (3, 1.0f, false);
	
	TextMesh	temp = gobjIntroText.GetComponent<TextMesh>();
	temp.fontSize = (int)OBJfont1questionsize;
	temp.characterSize = (int)OBJfont1basesize;
	temp.alignment = TextAlignment.Center;
	temp.text = version;
	
	// The version text is set before this line so the renderer bounds measure the real string. The
	// text is centred horizontally and placed one text-height below wysize. The converted
	// convx/convy are consumed by the next line.
	convertscreentodisplayxy(wxsize/2.0f, wysize - (gobjIntroText.GetComponent<Renderer>().bounds.size.y*1.0f), 1.0f);
	gobjIntroText.transform.position = new Vector3(convx, convy, infolayer-0.1f);
	gobjIntroText.transform.localScale = new Vector3(1.0f, 1.0f, 0.0f);
	
	// Both objects take introfadealpha, which is 0 here, so they are activated while still
	// invisible.
	gobjIntroSplash.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,introfadealpha);
	gobjIntroText.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,introfadealpha);
	gobjIntroSplash.SetActive(true);
	gobjIntroText.SetActive(true);
	}
	
	/// <summary>
	/// Flags pieces as moving, plays sound 11 and spawns the found-pin object. It shows a popup for
	/// foundpinscore scaled by board.Mult and counts one more found pin.
	/// </summary>
	private void		initfoundpin(MVBoard board, int tx, int ty)
	{
	piecesstillmoving = true;
	playsound(11);
	createfounddollpin (board, tx, ty, dollpinpin);
	createscorepopup (board, tx, ty, foundpinscore, board.Mult,true);
	board.pinsfound++;
	}
	
	
	/// <summary>
	/// Tries up to 1500 random interior cells. It wants an active, idle, basic piece with item
	/// below 8 whose item differs from the source's itemextra. If every try fails, txg/tyg stay -1
	/// and activatespecial2 only puts the source into its explode state with matchitem -1.
	/// </summary>
	private void	triggeractivatespecial2(MVBoard board, int xs1, int ys1)
	{
	int tx;
	int ty;
	int txg=-1;
	int tyg=-1;
	int tries;
	
	tries = 1500;
	while(true)
		{
		// The integer Random.Range excludes its upper bound, so tx and ty fall in 1..9 and the
		// border rows and columns 0 and 10 are never picked.
		tx = 1 + UnityEngine.Random.Range(0,9);
		ty = 1 + UnityEngine.Random.Range(0,9);
		
		if (board.Spots[tx,ty].active == true && board.Spots[tx,ty].status == pieceidle && board.Spots[tx,ty].itemtype == itemtypebasic && board.Spots[tx,ty].item < 8 && board.Spots[tx,ty].item != board.Spots[xs1,ys1].itemextra)
			{
			txg = tx;
			tyg = ty;
			break;
			}
		
		tries--;
		if(tries < 1)
			{
			break;
			}
		}
		
	activatespecial2(board, xs1, ys1, txg, tyg);
	}

	/// <summary>
	/// Puts the source spot into piecemimicexplode and makes it copy the target's kind. The
	/// position uses whatever convx/convy the last conversion left.
	/// </summary>
	private void	activatespecial2(MVBoard board, int xs1, int ys1, int xo1, int yo1)
	{
	board.Spots[xs1,ys1].status = piecemimicexplode;
	board.Spots[xs1,ys1].substatus = 0;
	board.Spots[xs1,ys1].pulse = 0;
	board.Spots[xs1,ys1].gobjP.transform.position = new Vector3(convx, convy, specialslayer-10);
	board.Spots[xs1,ys1].matchitem = -1;
	// A -1 coordinate means triggeractivatespecial2 found no target, so matchitem stays -1.
	if (xo1 == -1 || yo1 == -1)
		{
		return;
		}
		
	if (board.Spots[xo1,yo1].itemtype == itemtypebasic)
		{
		board.Spots[xs1,ys1].matchitem = board.Spots[xo1,yo1].item;
		board.Spots[xs1,ys1].matchtype = board.Spots[xo1,yo1].itemtype;
		board.Spots[xs1,ys1].matchplus = board.Spots[xo1,yo1].itemplus;
		}
		
	// Both line directions are stored as itemtypelineLRUD, keeping the target's item and itemplus.
	if (board.Spots[xo1,yo1].itemtype == itemtypelineLR || board.Spots[xo1,yo1].itemtype == itemtypelineUD)
		{
		board.Spots[xs1,ys1].matchitem = board.Spots[xo1,yo1].item;
		board.Spots[xs1,ys1].matchtype = itemtypelineLRUD;
		board.Spots[xs1,ys1].matchplus = board.Spots[xo1,yo1].itemplus;
		}
		
	if (board.Spots[xo1,yo1].itemtype == itemtypeexplode)
		{
		board.Spots[xs1,ys1].matchitem = board.Spots[xo1,yo1].item;
		board.Spots[xs1,ys1].matchtype = board.Spots[xo1,yo1].itemtype;
		board.Spots[xs1,ys1].matchplus = board.Spots[xo1,yo1].itemplus;
		}
	
	
	// Snapshots the chosen match into the cur* fields. findmarkpaint1 later copies
	// curmatchitemextra onto every matched spot.
	board.Spots[xs1,ys1].curmatchitem = board.Spots[xs1,ys1].matchitem;
	board.Spots[xs1,ys1].curmatchitemtype = board.Spots[xs1,ys1].matchtype;
	board.Spots[xs1,ys1].curmatchitemplus = board.Spots[xs1,ys1].matchplus;
	board.Spots[xs1,ys1].curmatchitemextra = board.Spots[xs1,ys1].itemextra;
	if (board.Spots[xs1,ys1].matchitem == -1)
		{
		return;
		}
	}

	/// <summary>
	/// Called per frame while the mimic grows. Scale rises 0.5 per second, so going from 1.0 to the
	/// 1.25 cap takes 0.5 s. At the cap the spot becomes piecemarkedpaint1 with a fresh timer and
	/// returns to the pieces layer. It spawns an escape effect and rebuilds its location list.
	/// </summary>
	private void	growspecial2(MVBoard board, int tx, int ty)
	{
	float	time = 0.5f;
	
	board.Spots[tx,ty].scale += time * Time.deltaTime;
	if (board.Spots[tx,ty].scale > 1.25f)
		{
		board.Spots[tx,ty].scale = 1.25f;
		// The status changes before findmarkpaint1 runs, so the source is no longer idle and
		// cannot match itself.
		board.Spots[tx,ty].status = piecemarkedpaint1;
		board.Spots[tx,ty].timerset = specialpaintmark1timerset;
		board.Spots[tx,ty].timer = board.Spots[tx,ty].timerset;
		board.Spots[tx,ty].scrzloc = pieceslayer;
		
		int		i;
		// Only the first PUeffect slot holding 0 gets the effect. If all five are busy, no effect
		// is spawned, but the state change below still happens.
		for (i = 0; i < 5; i++)
			{
			if (board.Spots[tx,ty].PUeffect[i] == 0)
				{
				board.Spots[tx,ty].PUeffect[i] = 10;
				board.Spots[tx,ty].gobjEffect[i] = Instantiate(Resources.Load ("effects/special1_escape", typeof(GameObject))) as GameObject;
				// The effect sits 60 screen units lower in y than the spot, 10 units in front of
				// its z.
				convertscreentodisplayxy (board.Spots[tx,ty].scrxloc, board.Spots[tx,ty].scryloc-60,1.0f);
				board.Spots[tx,ty].gobjEffect[i].transform.position = new Vector3(convx, convy, board.Spots[tx,ty].scrzloc-10);
				board.Spots[tx,ty].gobjEffect[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				break;
				}
			}
		
		// clearlocs runs first, then findmarkpaint1 adds each matching spot through addloc.
		clearlocs(board, tx, ty);
		findmarkpaint1(board, tx, ty);
		}
	}

	
	/// <summary>
	/// Runs each frame while the spot is piecemarkedpaint1. When the timer expires it is rearmed
	/// and one location entry is consumed. The scan starts at a random index and wraps, so with
	/// loccount 4 and a start of 2 it checks 2, 3, 0, 1. The first active, unused entry is taken.
	/// If its spot is inactive or not idle, the entry is retired without painting. Otherwise
	/// initspecialpaint1 runs on it.
	/// </summary>
	private void	initmarkpaint1(MVBoard board, int xs1, int ys1)
	{
	board.Spots[xs1,ys1].timer -= Time.deltaTime;
	if(board.Spots[xs1,ys1].timer > 0)
		{
		return;
		}
	
	board.Spots[xs1,ys1].timer = board.Spots[xs1,ys1].timerset;
	
	bool	done = false;
	int i,imax;
	// With loccount 0 the loop body never runs, so done stays false and the spot goes straight to
	// initpaintmark3.
	imax = UnityEngine.Random.Range(0, board.Spots[xs1,ys1].loccount);
	for (i = 0; i < board.Spots[xs1,ys1].loccount; i++)
		{
		if (board.Spots[xs1,ys1].locactive[imax] && board.Spots[xs1,ys1].locused[imax] == false)
			{
			if (board.Spots[board.Spots[xs1,ys1].locx[imax], board.Spots[xs1,ys1].locy[imax]].active == false)
				{
				board.Spots[xs1,ys1].locactive[imax] = false;
				board.Spots[xs1,ys1].locused[imax] = true;
				}
			else if (board.Spots[board.Spots[xs1,ys1].locx[imax], board.Spots[xs1,ys1].locy[imax]].status != pieceidle)
				{
				board.Spots[xs1,ys1].locactive[imax] = false;
				board.Spots[xs1,ys1].locused[imax] = true;
				}
			else
				{
				initspecialpaint1(board, xs1, ys1, board.Spots[xs1,ys1].locx[imax], board.Spots[xs1,ys1].locy[imax]);
				board.Spots[xs1,ys1].locused[imax] = true;
				}
				
			done = true;
			break;
			}
		
		imax++;
		if (imax >= board.Spots[xs1,ys1].loccount)
			{
			imax = 0;
			}
		}
	
	// No usable entry was left. matchitem becomes -1 and the remaining active locations get flying
	// Specials.
	if (done == false)
		{
		board.Spots[xs1,ys1].matchitem = -1;
		initpaintmark3(board, xs1, ys1);
		}
	}


	/// <summary>
	/// Goop is added to the target only when the source spot has an active remove of removegoopID.
	/// In any other case the call does nothing.
	/// </summary>
	private void	initspecialpaint1(MVBoard board, int sx, int sy, int tx, int ty)
	{
	bool	done = false;
	
	if(board.Spots[sx,sy].removeactive == true && board.Spots[sx,sy].remove == removegoopID)
		{
		done = true;
		}
		
	if(done == true)
		{
		addgooptopiece(board, tx, ty);
		}
	}
	
	
	/// <summary>
	/// Launches one Special per still-active location. getspecialindex returning -1 means no free
	/// slot, and that location is skipped. Travel time is the larger axis distance over a random
	/// speed between specialpaintmark3distpersec1 and specialpaintmark3distpersec2. Example: dx 120
	/// and dy -40 give dist 120; speeds 400 and 600 with a random extra of 100 give 500, so
	/// movetime is 0.24 s.
	/// </summary>
	private void	initpaintmark3(MVBoard board, int xs1, int ys1)
		{
		int	k;
		int	i;
			
		for (i = 0; i < board.Spots[xs1,ys1].loccount; i++)
			{
			if (board.Spots[xs1,ys1].locactive[i])
				{
				k = getspecialindex();
				if (k != -1)
					{
					Specials[k].active = true;
					Specials[k].status = specialpaintmark0;
					Specials[k].alpha = 0.5f;
					Specials[k].xloc = xs1;
					Specials[k].yloc = ys1;
					Specials[k].destx = board.Spots[xs1,ys1].locx[i];
					Specials[k].desty = board.Spots[xs1,ys1].locy[i];
					
					Specials[k].finalxloc = board.Spots[board.Spots[xs1,ys1].locx[i], board.Spots[xs1,ys1].locy[i]].scrxloc;
					Specials[k].finalyloc = board.Spots[board.Spots[xs1,ys1].locx[i], board.Spots[xs1,ys1].locy[i]].scryloc;
					
					Specials[k].addgoop = false;
					
					Specials[k].movedistancex = board.Spots[board.Spots[xs1,ys1].locx[i], board.Spots[xs1,ys1].locy[i]].scrxloc - board.Spots[xs1,ys1].scrxloc;
					Specials[k].movedistancey = board.Spots[board.Spots[xs1,ys1].locx[i], board.Spots[xs1,ys1].locy[i]].scryloc - board.Spots[xs1,ys1].scryloc;
					float	dist;
					if (Mathf.Abs(Specials[k].movedistancex) > Mathf.Abs(Specials[k].movedistancey))
						{
						dist = Mathf.Abs(Specials[k].movedistancex);
						}
					else
						{
						dist = Mathf.Abs(Specials[k].movedistancey);
						}
					
					float	rundist;
					rundist = specialpaintmark3distpersec2 - specialpaintmark3distpersec1;
					rundist = UnityEngine.Random.Range(0, rundist);
					Specials[k].movetime = dist/(specialpaintmark3distpersec1 + rundist);
					Specials[k].timer = Specials[k].movetime;
					
					Specials[k].scrxloc = board.Spots[xs1,ys1].scrxloc;
					Specials[k].scryloc = board.Spots[xs1,ys1].scryloc;
					Specials[k].scrzloc = specialslayer;
					
					Specials[k].scale = 1.0f;
					
					float	xdis;
					float	ydis;
					
					// ydis works out to start y minus final y, which is the vertical difference
					// with its sign flipped. Atan returns -90..90 degrees, and the sign of xdis
					// picks +90 or -90 to turn that into a heading. Example: xdis 100 and ydis 100
					// give 45, then -45.
					ydis = 0 - Specials[k].finalyloc - (0-Specials[k].scryloc);
					xdis = Specials[k].finalxloc - Specials[k].scrxloc;
					
					Specials[k].rotation = Mathf.Atan (ydis/xdis);
					
					if (xdis < 0)
						{
						Specials[k].rotation *= Mathf.Rad2Deg;
						Specials[k].rotation += 90.0f;
						}
					else
						{
						Specials[k].rotation *= Mathf.Rad2Deg;
						Specials[k].rotation -= 90.0f;
						}
					
					// The flying effect prefab is chosen by indexing paintmovecoloreffects with
					// the source spot's itemextra.
					Specials[k].gobj = Instantiate(Resources.Load ("effects/"+paintmovecoloreffects[board.Spots[xs1,ys1].itemextra], typeof(GameObject))) as GameObject;
					convertscreentodisplayxy(Specials[k].scrxloc,Specials[k].scryloc,1.0f);
					Specials[k].gobj.transform.position = new Vector3(convx, convy, specialslayer);
					}
				}
			}
		}




	/// <summary>
	/// Scans the whole 11x11 grid, border included, for active, idle, unblocked spots whose item
	/// equals the source's matchitem. Each hit records the source coordinates and its
	/// curmatchitemextra, then is appended to the source's location list. When matchitem is -1,
	/// only spots whose item is -1 match.
	/// </summary>
	private void	findmarkpaint1(MVBoard board, int xs1, int ys1)
		{
		int		x;
		int		y;
		
		for (x = 0; x < 11; x++)
			{
			for (y = 0; y < 11; y++)
				{
				if (board.Spots[x,y].active)
					{
					if (board.Spots[x,y].status == pieceidle)
						{
						if (board.Spots[x,y].blockactive == false)
							{
							if (board.Spots[x,y].item == board.Spots[xs1,ys1].matchitem)
								{
								board.Spots[x,y].curmatchitemextra = board.Spots[xs1,ys1].curmatchitemextra;
								board.Spots[x,y].curmatchsx = xs1;
								board.Spots[x,y].curmatchsy = ys1;
								addloc(board, xs1, ys1, x, y);
								}
							}
						}
					}
				}
			}
		}
	
	/// <summary>
	/// Evaluates a Bezier curve by de Casteljau recursion, and pt must hold at least one point.
	/// Each level blends neighbouring points at t and drops one point. Example: (0,0), (10,0),
	/// (10,10) at t 0.5 becomes (5,0), (10,5), then (7.5,2.5). The final point moves Specials[ind]
	/// on the touch layer, and its heading comes from the previous position.
	/// </summary>
	private void getbezierpointpaint1(int ind, Bpoint[] pt, float t, float scale)
		{
		int i;
		
		if (pt.Length == 1)
			{
			Specials[ind].lastscrxloc = Specials[ind].scrxloc;
			Specials[ind].lastscryloc = Specials[ind].scryloc;
			
			Specials[ind].scrxloc = pt[0].x;
			Specials[ind].scryloc = pt[0].y;
			
			float	xdis;
			float	ydis;
			
			ydis = 0 - Specials[ind].scryloc - (0-Specials[ind].lastscryloc);
			xdis = Specials[ind].scrxloc - Specials[ind].lastscrxloc;
			
			Specials[ind].rotation = Mathf.Atan (ydis/xdis);
			
			if (xdis < 0)
				{
				Specials[ind].rotation *= Mathf.Rad2Deg;
				Specials[ind].rotation += 90.0f;
				}
			else
				{
				Specials[ind].rotation *= Mathf.Rad2Deg;
				Specials[ind].rotation -= 90.0f;
				}
			
			
			convertscreentodisplayxy(Specials[ind].scrxloc,Specials[ind].scryloc,1.0f);
			Specials[ind].gobj.transform.position = new Vector3(convx, convy, touchlayer);
			Specials[ind].gobj.transform.localScale = new Vector3(scale, scale, 1.0f);
			// Rotation is reset to identity before Rotate, so the angle is absolute rather than
			// added to last frame's. The angle is truncated to whole degrees.
			Specials[ind].gobj.transform.localRotation = Quaternion.identity;
			Specials[ind].gobj.transform.Rotate(0.0f,0.0f,(int)Specials[ind].rotation);
			return;
			}
			
		Bpoint[] newpoints = new Bpoint[pt.Length - 1];
		for (i = 0; i < newpoints.Length; i++)
			{
			newpoints[i] = new Bpoint();
			newpoints[i].x = (1-t)*pt[i].x + t*pt[i+1].x;
			newpoints[i].y = (1-t)*pt[i].y + t*pt[i+1].y;
			}
		getbezierpointpaint1(ind, newpoints, t, scale);
	}


	/// <summary>
	/// Copies the four target counts into GameBoard.BottlesLeft and binds the HUD bottle objects
	/// for the board's BottleCount. Count 1 uses SideBottle0, count 2 uses 1 and 2, count 3 uses 3,
	/// 4 and 7, and count 4 uses 3 to 6. Each bound bottle then gets its colour label sprite and is
	/// shown. The fill levels are drawn by showbottlefill.
	/// </summary>
	private void	initbottles(MVBoard board)
	{
	int i;
	
	for (i = 0; i < 4; i++)
		{
		GameBoard.BottlesLeft[i] = board.Bottles[i];
		}
		
	if (board.BottleCount == 1)
		{
		gobjGameInfoGameBottles[0] = gobjGameInfoBottles[0];
		gobjGameInfoGameBottles[0].SetActive(true);
		gobjGameInfoGameBottlesFill[0] = GameObject.Find("GameInfo/SideBottle0/SideBottle_Color");
		gobjGameInfoGameBottlesLabel[0] = GameObject.Find("GameInfo/SideBottle0/SideBottle_Label");
		gobjGameInfoGameBottlesCount[0] = GameObject.Find("GameInfo/SideBottle0/SideBottle_Count");
		}
		
	if (board.BottleCount == 2)
		{
		gobjGameInfoGameBottles[0] = gobjGameInfoBottles[1];
		gobjGameInfoGameBottles[1] = gobjGameInfoBottles[2];
		gobjGameInfoGameBottles[0].SetActive(true);
		gobjGameInfoGameBottles[1].SetActive(true);
		gobjGameInfoGameBottlesFill[0] = GameObject.Find("GameInfo/SideBottle1/SideBottle_Color");
		gobjGameInfoGameBottlesLabel[0] = GameObject.Find("GameInfo/SideBottle1/SideBottle_Label");
		gobjGameInfoGameBottlesCount[0] = GameObject.Find("GameInfo/SideBottle1/SideBottle_Count");
		gobjGameInfoGameBottlesFill[1] = GameObject.Find("GameInfo/SideBottle2/SideBottle_Color");
		gobjGameInfoGameBottlesLabel[1] = GameObject.Find("GameInfo/SideBottle2/SideBottle_Label");
		gobjGameInfoGameBottlesCount[1] = GameObject.Find("GameInfo/SideBottle2/SideBottle_Count");
		}

	if (board.BottleCount == 3)
		{
		gobjGameInfoGameBottles[0] = gobjGameInfoBottles[3];
		gobjGameInfoGameBottles[1] = gobjGameInfoBottles[4];
		gobjGameInfoGameBottles[2] = gobjGameInfoBottles[7];
		gobjGameInfoGameBottles[0].SetActive(true);
		gobjGameInfoGameBottles[1].SetActive(true);
		gobjGameInfoGameBottles[2].SetActive(true);
		gobjGameInfoGameBottlesFill[0] = GameObject.Find("GameInfo/SideBottle3/SideBottle_Color");
		gobjGameInfoGameBottlesFill[1] = GameObject.Find("GameInfo/SideBottle4/SideBottle_Color");
		gobjGameInfoGameBottlesFill[2] = GameObject.Find("GameInfo/SideBottle7/SideBottle_Color");
		gobjGameInfoGameBottlesLabel[0] = GameObject.Find("GameInfo/SideBottle3/SideBottle_Label");
		gobjGameInfoGameBottlesCount[0] = GameObject.Find("GameInfo/SideBottle3/SideBottle_Count");
		gobjGameInfoGameBottlesLabel[1] = GameObject.Find("GameInfo/SideBottle4/SideBottle_Label");
		gobjGameInfoGameBottlesCount[1] = GameObject.Find("GameInfo/SideBottle4/SideBottle_Count");
		gobjGameInfoGameBottlesLabel[2] = GameObject.Find("GameInfo/SideBottle7/SideBottle_Label");
		gobjGameInfoGameBottlesCount[2] = GameObject.Find("GameInfo/SideBottle7/SideBottle_Count");
		}
			
	if (board.BottleCount == 4)
		{
		gobjGameInfoGameBottles[0] = gobjGameInfoBottles[3];
		gobjGameInfoGameBottles[1] = gobjGameInfoBottles[4];
		gobjGameInfoGameBottles[2] = gobjGameInfoBottles[5];
		gobjGameInfoGameBottles[3] = gobjGameInfoBottles[6];
		gobjGameInfoGameBottles[0].SetActive(true);
		gobjGameInfoGameBottles[1].SetActive(true);
		gobjGameInfoGameBottles[2].SetActive(true);
		gobjGameInfoGameBottles[3].SetActive(true);
		gobjGameInfoGameBottlesFill[0] = GameObject.Find("GameInfo/SideBottle3/SideBottle_Color");
		gobjGameInfoGameBottlesFill[1] = GameObject.Find("GameInfo/SideBottle4/SideBottle_Color");
		gobjGameInfoGameBottlesFill[2] = GameObject.Find("GameInfo/SideBottle5/SideBottle_Color");
		gobjGameInfoGameBottlesFill[3] = GameObject.Find("GameInfo/SideBottle6/SideBottle_Color");
		gobjGameInfoGameBottlesLabel[0] = GameObject.Find("GameInfo/SideBottle3/SideBottle_Label");
		gobjGameInfoGameBottlesCount[0] = GameObject.Find("GameInfo/SideBottle3/SideBottle_Count");
		gobjGameInfoGameBottlesLabel[1] = GameObject.Find("GameInfo/SideBottle4/SideBottle_Label");
		gobjGameInfoGameBottlesCount[1] = GameObject.Find("GameInfo/SideBottle4/SideBottle_Count");
		gobjGameInfoGameBottlesLabel[2] = GameObject.Find("GameInfo/SideBottle5/SideBottle_Label");
		gobjGameInfoGameBottlesCount[2] = GameObject.Find("GameInfo/SideBottle5/SideBottle_Count");
		gobjGameInfoGameBottlesLabel[3] = GameObject.Find("GameInfo/SideBottle6/SideBottle_Label");
		gobjGameInfoGameBottlesCount[3] = GameObject.Find("GameInfo/SideBottle6/SideBottle_Count");
		}
		
	for (i = 0; i < board.BottleCount; i++)
		{
		gobjGameInfoGameBottlesLabel[i].GetComponent<SpriteRenderer>().sprite = spritebottlelabel[board.BottlesColor[i]];
		gobjGameInfoGameBottlesFill[i].SetActive(true);
		gobjGameInfoGameBottlesLabel[i].SetActive(true);
		gobjGameInfoGameBottlesCount[i].SetActive(true);
		}
		
	showbottlefill(board);
	}
	
	/// <summary>
	/// Writes each bottle's remaining count and rebuilds its fill sprite. Height is the fraction
	/// already collected, (Bottles - BottlesLeft) / Bottles, scaled to 80% of the texture plus a 5%
	/// base. Example: Bottles 20 and left 5 give 0.75, then 0.65 of the height, or 130 px on a 200
	/// px texture. The pivot (0.5, 0) keeps the fill anchored at the bottom.
	/// </summary>
	private void	showbottlefill(MVBoard board)
	{
	int i;
	TextMesh	temp;
	float	height;
	
	for (i = 0; i < board.BottleCount; i++)
		{
		temp = gobjGameInfoGameBottlesCount[i].GetComponent<TextMesh>();
		temp.alignment = TextAlignment.Center;
		temp.text = "" + board.BottlesLeft[i];
	
		if (board.BottleCount == 1)
			{
			// A single bottle of colour 8 uses texturebottle[0] with no tint. A single bottle of
			// any other colour uses texturebottle[2], tinted from potioncolorsrgb.
			if (board.BottlesColor[i] == 8)
				{
				height = board.Bottles[i] - board.BottlesLeft[i];
				height /= (1.0f*board.Bottles[i]);
				height *= (texturebottle[0].height*0.8f);
				height += (texturebottle[0].height*0.05f);
				gobjGameInfoGameBottlesFill[i].GetComponent<SpriteRenderer>().sprite = Sprite.Create(texturebottle[0], new Rect(0, 0, texturebottle[0].width, height), new Vector2(0.5f, 0f));
				}
			else
				{
				height = board.Bottles[i] - board.BottlesLeft[i];
				height /= (1.0f*board.Bottles[i]);
				height *= (texturebottle[2].height*0.8f);
				height += (texturebottle[2].height*0.05f);
				gobjGameInfoGameBottlesFill[i].GetComponent<SpriteRenderer>().sprite = Sprite.Create(texturebottle[2], new Rect(0, 0, texturebottle[2].width, height), new Vector2(0.5f, 0f));
				gobjGameInfoGameBottlesFill[i].GetComponent<Renderer>().material.color = new Color(potioncolorsrgb[board.BottlesColor[i], 0], potioncolorsrgb[board.BottlesColor[i], 1], potioncolorsrgb[board.BottlesColor[i], 2], 1.0f);
				}
			}
		else
			{
			// With more than one bottle, every fill uses texturebottle[1], tinted by its bottle's
			// colour.
			height = board.Bottles[i] - board.BottlesLeft[i];
			height /= (1.0f*board.Bottles[i]);
			height *= (texturebottle[1].height*0.8f);
			height += (texturebottle[1].height*0.05f);
			gobjGameInfoGameBottlesFill[i].GetComponent<SpriteRenderer>().sprite = Sprite.Create(texturebottle[1], new Rect(0, 0, texturebottle[1].width, height), new Vector2(0.5f, 0f));
			gobjGameInfoGameBottlesFill[i].GetComponent<Renderer>().material.color = new Color(potioncolorsrgb[board.BottlesColor[i], 0], potioncolorsrgb[board.BottlesColor[i], 1], potioncolorsrgb[board.BottlesColor[i], 2], 1.0f);
			}
		}
	}
	

	/// <summary>
	/// Counts hidden spots over the full grid and tops them up to 5. Each missing spot gets up to
	/// maxnewpoisoncount random interior picks, and a round stops once sethiddenspot makes the
	/// picked spot hidden. Example: 3 existing gives 2 rounds. A round whose picks all fail adds
	/// nothing, so the count can end below 5.
	/// </summary>
	private void	fixhidden(MVBoard board)
	{
	int	numactive = 0;
	int	x;
	int	y;
	
	for (y = 0; y < 11; y++)
		{
		for (x = 0; x < 11; x++)
			{
			if (board.Spots[x,y].hiddenactive)
				{
				numactive++;
				}
			}
		}
		
	if (numactive >= 5)
		{
		return;
		}
		
	int	i;
	int j;
	
	for (i = 0; i < (5 - numactive); i++)
		{
		for(j = maxnewpoisoncount; j > 0; j--)
			{
			x = 1 + UnityEngine.Random.Range(0,9);
			y = 1 + UnityEngine.Random.Range(0,9);
			
			if (board.Spots[x,y].hiddenactive == false)
				{
				sethiddenspot(board, x, y, edititemHidden, buildtypeset, false);
				if (board.Spots[x,y].hiddenactive == true)
					{
					break;
					}
				}
			}
		}
	}

	private void	initselectboardtype(MVBoard board)
	{
	int	i;
	
	gobjDreamCatcher = Instantiate(Resources.Load ("prefab/DreamCatcher", typeof(GameObject))) as GameObject;
	// Instantiate names the copy with a "(Clone)" suffix. Renaming it lets the "DreamCatcher/..."
	// Find paths below resolve.
	gobjDreamCatcher.name = "DreamCatcher";
	gobjDreamCatcherPart[0] = GameObject.Find("DreamCatcher/dreamcatcher_spirit");
	gobjDreamCatcherPart[1] = GameObject.Find("DreamCatcher/dreamcatcher_spirit_hand1");
	gobjDreamCatcherPart[2] = GameObject.Find("DreamCatcher/dreamcatcher_spirit_hand2");
	gobjDreamCatcherTypes = GameObject.Find("DreamCatcher/GameTypes");
	for (i = 0; i < 11; i++)
		{
		gobjDreamCatcherTypeIcons[i] = GameObject.Find("DreamCatcher/GameTypes/Type" + i);
		}
	// The boss doll type icon is hidden, and the whole types group starts inactive until fade-in
	// reaches its second phase.
	gobjDreamCatcherTypeIcons[boardtypebossdoll].SetActive(false);
	gobjDreamCatcherTypes.SetActive(false);
		
	convertscreentodisplayxy(wxsize/2.0f,wysize/2.0f,1.0f);
	gobjDreamCatcher.transform.position = new Vector3(convx, convy, dreamcatcherlayer);
	
	gamestate = gamestateselectboardtype;
	dreamcatcherstate = dreamcatcherstatefadein1;
	dreamcatcher1alpha = 0.0f;
	dreamcatcher2alpha = 0.0f;
	dreamcatcher3alpha = 0.0f;
	
	for (i = 0; i < gobjDreamCatcherPart.Length; i++)
		{
		gobjDreamCatcherPart[i].GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,dreamcatcher1alpha);
		}
	
	gobjDreamCatcherTypes.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,dreamcatcher2alpha);
	
	// The fade overlay is scaled from the screen size and placed one unit behind the dream catcher
	// layer. It starts at alpha 0.
	gobjFade.transform.localScale = new Vector3(Screen.width/16, Screen.height/16, 1.0f);
	gobjFade.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,dreamcatcher3alpha);
	gobjFade.transform.position = new Vector3(0.0f, 0.0f, dreamcatcherlayer+1.0f);
	gobjFade.SetActive(true);
	}
	
	
	/// <summary>
	/// Per-frame state machine for the board-type picker. In fadein1 the overlay and spirit parts
	/// gain amount/time per second. Once alpha1 passes dreamcatcherfadeamount1, the spirits animate
	/// and fadein2 starts in the same frame, because the checks run in sequence. fadein2 raises the
	/// types and their 11 icons until static. Example: amount 1 over 2 seconds adds 0.5 per second.
	/// </summary>
	private void	handledreamcatcher(MVBoard board)
		{
		int i;
		float	distpermove;
		
		if (dreamcatcherstate == dreamcatcherstatefadein1)
			{
			distpermove = dreamcatcherfadeamountfade/(1.0f*dreamcatcherfadeintime1);
			distpermove *= Time.deltaTime;
			dreamcatcher3alpha += distpermove;
			
			distpermove = dreamcatcherfadeamount1/(1.0f*dreamcatcherfadeintime1);
			distpermove *= Time.deltaTime;
			dreamcatcher1alpha += distpermove;
			for (i = 0; i < gobjDreamCatcherPart.Length; i++)
				{
				gobjDreamCatcherPart[i].GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,dreamcatcher1alpha);
				}

			if (dreamcatcher1alpha > dreamcatcherfadeamount1)
				{
				gobjDreamCatcherPart[0].GetComponent<SpiritAnimation>().active = true;
				gobjDreamCatcherPart[1].GetComponent<SpiritAnimation>().active = true;
				gobjDreamCatcherPart[2].GetComponent<SpiritAnimation>().active = true;
				dreamcatcherstate = dreamcatcherstatefadein2;
				gobjDreamCatcherTypes.SetActive(true);
				}
			}
			
		if (dreamcatcherstate == dreamcatcherstatefadein2)
			{
			distpermove = dreamcatcherfadeamount2/(1.0f*dreamcatcherfadeintime2);
			distpermove *= Time.deltaTime;
			dreamcatcher2alpha += distpermove;
			
			for (i = 0; i < gobjDreamCatcherPart.Length; i++)
				{
				gobjDreamCatcherPart[i].GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,dreamcatcher1alpha);
				}
				
			gobjDreamCatcherTypes.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,dreamcatcher2alpha);
			for (i = 0; i < 11; i++)
				{
				gobjDreamCatcherTypeIcons[i].GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,dreamcatcher2alpha);
				}
			
			if (dreamcatcher2alpha > dreamcatcherfadeamount2)
				{
				dreamcatcherstate = dreamcatcherstatestatic;
				}
			}
		
		// Fade-out lowers all three alphas and clamps them at 0. Parts and types share the
		// dreamcatcherfadeamount3 rate.
		if (dreamcatcherstate == dreamcatcherstatefadeout)
			{
			distpermove = dreamcatcherfadeamountfade/(1.0f*dreamcatcherfadeouttime1);
			distpermove *= Time.deltaTime;
			dreamcatcher3alpha -= distpermove;
			if (dreamcatcher3alpha < 0.0f)
				{
				dreamcatcher3alpha = 0.0f;
				}
				
			distpermove = dreamcatcherfadeamount3/(1.0f*dreamcatcherfadeouttime1);
			distpermove *= Time.deltaTime;
			dreamcatcher1alpha -= distpermove;
			dreamcatcher2alpha -= distpermove;
			if (dreamcatcher1alpha < 0.0f)
				{
				dreamcatcher1alpha = 0.0f;
				}
				
			if (dreamcatcher2alpha < 0.0f)
				{
				dreamcatcher2alpha = 0.0f;
				}

			for (i = 0; i < gobjDreamCatcherPart.Length; i++)
				{
				gobjDreamCatcherPart[i].GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,dreamcatcher1alpha);
				}
				
			gobjDreamCatcherTypes.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,dreamcatcher2alpha);
			for (i = 0; i < 11; i++)
				{
				gobjDreamCatcherTypeIcons[i].GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,dreamcatcher2alpha);
				}
				
			// The clamp above makes an exact 0 reachable. The game then switches to the editor,
			// opens the options menu, hides the overlay and destroys the dream catcher object.
			if (dreamcatcher2alpha == 0.0f)
				{
				gamestate = gamestateeditor;
				activateoptionsmenu(board);
				gobjFade.SetActive(false);
				if (gobjDreamCatcher != null)
					{
					Destroy(gobjDreamCatcher, 0);
					gobjDreamCatcher = null;
					}
				}
			}

		// The overlay colour is reapplied every call, including in the static state.
		gobjFade.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,dreamcatcher3alpha);
		}






	/// <summary>
	/// Picking the current type only starts the fade-out and stops the spirit animations. A new
	/// type first goes through clearboardtype with the old and new values, then gets its defaults.
	/// Doll types get one doll and spirit gets one spirit. Potions gets one bottle of colour 8,
	/// with its count set to soundidaddmoves. The board is then touched and the picker fades out.
	/// </summary>
	private void	changeboardtype(MVBoard board, int type)
	{
	if (board.Type == type)
		{
		dreamcatcherstate = dreamcatcherstatefadeout;
		gobjDreamCatcherPart[0].GetComponent<SpiritAnimation>().active = false;
		gobjDreamCatcherPart[1].GetComponent<SpiritAnimation>().active = false;
		gobjDreamCatcherPart[2].GetComponent<SpiritAnimation>().active = false;
		return;
		}
		
	clearboardtype(board, board.Type, type);
		
	board.Type = type;
		
	if (board.Type == boardtypedoll)
		{
		board.DollsMax = 1;
		}
	if (board.Type == boardtypebossdoll)
		{
		board.DollsMax = 1;
		}
	if (board.Type == boardtypespirit)
		{
		board.SpiritsMax = 1;
		}
	if (board.Type == boardtypepotions)
		{
		board.Bottles[0] = soundidaddmoves;
		board.BottlesColor[0] = 8;
		board.BottleCount = 1;
		}

	touchboard(board);
	dreamcatcherstate = dreamcatcherstatefadeout;
	gobjDreamCatcherPart[0].GetComponent<SpiritAnimation>().active = false;
	gobjDreamCatcherPart[1].GetComponent<SpiritAnimation>().active = false;
	gobjDreamCatcherPart[2].GetComponent<SpiritAnimation>().active = false;
	}
}
