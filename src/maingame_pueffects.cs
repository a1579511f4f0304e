/*
 * Handles the visual side of power-ups and special pieces on the board. It moves each spot's
 * power-up effect objects every frame. It spawns and flies found charms, called hidden items, to
 * their bottle slots. It grows goop onto pieces and runs the destroyer piece through a multi-stage
 * explode sequence. The destroyer sequence goes like this: handledestroyerexplode collects
 * matching targets through clearlocs, finddestroyerspots and addloc. It then converts them one at
 * a time with initdestroyerbombs and transformdestroyerspots. Finally triggerdestroyerbombs
 * launches one flying bomb per target into the shared Specials pool, and movespecialdestroyitem
 * moves those bombs each frame.
 */
#undef UNITY_DEBUG

using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Facebook.Unity;

using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using System.Net.NetworkInformation;



public partial class maingame : MonoBehaviour,IStoreListener {
	
	/// <summary>
	/// Turns an uncovered hidden item on a spot into a flying special headed for the first free
	/// bottle slot. If getspecialindex returns -1, the score popup and puff effect still play, but
	/// no special is made and currenthidden does not advance.
	/// </summary>
	private void createspecialhidden(MVBoard board,int tx,int ty) {
		int i;
		int j;
		
		// Cleared first so the spot cannot release the same hidden item twice.
		board.Spots[tx,ty].hiddenactive=false;

		i=getspecialindex();
		createscorepopup(board,tx,ty,foundcharmscore,board.Mult,true);

		createeffect(-1, "magic_puff_red", board.Spots[tx,ty].scrxloc, board.Spots[tx,ty].scryloc, bomblayer);
		checkcontextpopup(tutorialcontextcharm,false);
		
		if (i != -1) {
		Specials[i].active=true;
		Specials[i].addgoop=false;
		Specials[i].status=specialhidden;
		Specials[i].stage=1;
		Specials[i].timer=0;
		Specials[i].movespeed=specialhidden1movespeed;
		Specials[i].alpha=1;
		Specials[i].bezierval=0;
		Specials[i].hiddenitem=hiddenitems[currenthidden];
		currenthidden+=1;
		Specials[i].xloc=tx;
		Specials[i].yloc=ty;
		Specials[i].scrxloc=board.Spots[tx,ty].scrxloc;
		Specials[i].scryloc=board.Spots[tx,ty].scryloc;
		Specials[i].lastscrxloc=board.Spots[tx,ty].scrxloc;
		Specials[i].lastscryloc=board.Spots[tx,ty].scryloc;

		// The Bpoint objects are kept between uses of a pooled slot and are only allocated the
		// first time.
		for (j=0;j<4;j++) {
			if (Specials[i].pt[j]==null) Specials[i].pt[j]=new Bpoint();
		}
		// Takes the lowest bottle slot whose flag is 0. Filling slot 4, the fifth, earns the
		// charms pin.
		for (j=0;j<5;j++) {
			if (hiddenbottleactive[j]==0) break;
		}
		Specials[i].destindex=j;
		hiddenbottleactive[j]=1;
		if (j==4) earnpin(GameBoard,pinearnedcharms);
   		float y1,x2,rad;
		// The y difference is negated so that upward on screen counts as positive. Atan of y1/x2
		// is turned into degrees, using 57.295776 degrees per radian. Then 90 is added or taken
		// away depending on whether the target lies to the left or right, so the sprite faces its
		// bottle.
		y1=0-hiddenbottlelocs[Specials[i].destindex,1]-(0-board.Spots[tx,ty].scryloc);
   		x2=hiddenbottlelocs[Specials[i].destindex,0]-board.Spots[tx,ty].scrxloc;
    		rad=Mathf.Atan( y1/x2 );
    		if (x2<0) {
    			Specials[i].rotation=rad*57.295776f;
    			Specials[i].rotation=Specials[i].rotation+90f;
    		}
    		else {
    			Specials[i].rotation=rad*57.295776f;
    			Specials[i].rotation=Specials[i].rotation-90f;
    		}
    
    
    
    		float xd,yd;

		// The curve is built along the y axis, with length equal to the straight-line distance to
		// the bottle. For a distance of 300, pt0 is at (0,0), and pt1 and pt2 are both at
		// (100,150). Those two middle points give the path its sideways bulge.
		xd=Mathf.Abs(hiddenbottlelocs[Specials[i].destindex,0]-board.Spots[tx,ty].scrxloc);
		yd=Mathf.Abs(hiddenbottlelocs[Specials[i].destindex,1]-board.Spots[tx,ty].scryloc);
		Specials[i].distance=Mathf.Sqrt( xd*xd+yd*yd);
    			Specials[i].pt[3].y=Specials[i].distance;
    			Specials[i].pt[0].x=0;
    			Specials[i].pt[0].y=0;
    			Specials[i].pt[1].x=Specials[i].pt[3].y/3;
    			Specials[i].pt[1].y=Specials[i].pt[3].y/2;
    			Specials[i].pt[2].x=Specials[i].pt[3].y/3;
    			Specials[i].pt[2].y=Specials[i].pt[3].y/2;

		// The GameObject is created once per pooled slot. Later uses only swap the sprite and move
		// it.
		if (Specials[i].gobj==null) {
			Specials[i].gobj=new GameObject();
			Specials[i].gobj.name="Special";
			Specials[i].gobj.AddComponent<SpriteRenderer>();
			Specials[i].gobj.GetComponent<SpriteRenderer>().sprite=new Sprite();
		}

		Specials[i].gobj.GetComponent<SpriteRenderer>().sprite=spritehidden[Specials[i].hiddenitem];
		convertscreentodisplayxy(Specials[i].scrxloc,Specials[i].scryloc,1.0f);
      		Specials[i].gobj.transform.position=new Vector3(convx, convy, touchlayer);

		Specials[i].gobj.SetActive(true);
		}
	}
	/// <summary>
	/// Shows the small version of the delivered hidden item in the bottle slot chosen in
	/// createspecialhidden, with a star effect at that slot.
	/// </summary>
	private void inithiddenbottle(int ind) {
		int i;
		
		i=Specials[ind].destindex;

		gobjCharm[i].GetComponent<SpriteRenderer>().sprite=spritehiddensmall[Specials[ind].hiddenitem];
		gobjCharm[i].SetActive(true);
		createeffect(-1, "ShinyStar", hiddenbottlelocs[i,0], hiddenbottlelocs[i,1], hiddenbottlelayer-3);
	}
	private void drawbezier(float x1,float y1,float x2,float y2,float x3,float y3,float x4,float y4) {
		Bpoint[] pt=new Bpoint[4];
		pt[0]=new Bpoint();
		pt[1]=new Bpoint();
		pt[2]=new Bpoint();
		pt[3]=new Bpoint();
		
		pt[0].x=x1;
		pt[0].y=y1;
		pt[1].x=x2;
		pt[1].y=y2;
		pt[2].x=x3;
		pt[2].y=y4;
		pt[3].x=x4;
		pt[3].y=y4;
        	for (float t=0;t<1;t+=0.1f) {
  	      }
	}
	/// <summary>
	/// Evaluates a Bezier curve by De Casteljau recursion. Each level blends each pair of
	/// neighbouring points at t, so the list gets one point shorter each time. The last single
	/// point becomes the special's screen position. For example, at t=0.5 the points (0,0) and
	/// (100,150) give (50,75).
	/// </summary>
	private void getbezierpoint(int ind,Bpoint[] pt,float t,float scale) {
      		if (pt.Length == 1) {
        		Specials[ind].scrxloc=pt[0].x;
        		Specials[ind].scryloc=pt[0].y;
      		}
      		else {
        		int i;

        		Bpoint[] ptRec=new Bpoint[pt.Length-1];
        		for (i=0;i<ptRec.Length;i++) {
        			ptRec[i]=new Bpoint();
            			ptRec[i].x = (1-t)*pt[i].x + t*pt[i+1].x;
            			ptRec[i].y = (1-t)*pt[i].y + t*pt[i+1].y;
        		}
        		getbezierpoint(ind,ptRec, t,scale);
      		}
	}
	/// <summary>
	/// Positions up to five effect objects attached to one spot, chosen by each slot's PUeffect
	/// code. Codes with no branch here, and slots without a GameObject, are left alone.
	/// </summary>
	private void handlePUeffects(MVSpot spot) {
		int i;
		float x,y,dist,r;
		float	rad,timeScale;
    		dist=60;
		
    		for (i = 0; i<5; i++) {
    			if ( (spot.PUeffect[i]!=0) && (spot.gobjEffect[i]!=null) ) {
    				// Codes 1, 2, 5 and 6 sit on the spot itself. They differ only in depth: 10
    				// nearer, level, or 1 farther than the spot.
    				if (spot.PUeffect[i]==1) {
    					x=spot.scrxloc;
    					y=spot.scryloc;
				    	convertscreentodisplayxy(x,y,1.0f);
					spot.gobjEffect[i].transform.position=new Vector3(convx, convy, spot.scrzloc-10);
    				}
    				else if (spot.PUeffect[i]==2) {
    					x=spot.scrxloc;
    					y=spot.scryloc;
				    	convertscreentodisplayxy(x,y,1.0f);
					spot.gobjEffect[i].transform.position=new Vector3(convx, convy, spot.scrzloc-10);
    				}
    				else if (spot.PUeffect[i]==3) {
    					// Orbiting effect, turning 240 degrees per second. The angle wraps once it
    					// passes 360. The z offset from pieceslayer follows sin, so the effect
    					// passes in front of and behind the piece. Code 4 is the same but mirrored
    					// in x.
    					timeScale=240;

    					r=timeScale*Time.deltaTime;
				        
				        spot.rotation[i]=spot.rotation[i]+r;
				        if (spot.rotation[i]>360) spot.rotation[i]=spot.rotation[i]-360;
				        rad=spot.rotation[i]*0.017453292f;
				        
				        spot.rotx[i]=spot.scrxloc+dist*Mathf.Cos(rad);
				        spot.roty[i]=spot.scryloc+dist*Mathf.Cos(rad);
				        spot.rotz[i]=(float) (pieceslayer+dist*Mathf.Sin(rad));

					convertscreentodisplayxy(spot.rotx[i],spot.roty[i],1.0f);
					spot.gobjEffect[i].transform.position=new Vector3(convx, convy, spot.rotz[i]);
    					
    				}
    				else if (spot.PUeffect[i]==4) {
    					timeScale=240;

    					r=timeScale*Time.deltaTime;
				        
				        spot.rotation[i]=spot.rotation[i]+r;
				        if (spot.rotation[i]>360) spot.rotation[i]=spot.rotation[i]-360;
				        rad=spot.rotation[i]*0.017453292f;
				        
				        spot.rotx[i]=spot.scrxloc-dist*Mathf.Cos(rad);
				        spot.roty[i]=spot.scryloc+dist*Mathf.Cos(rad);
				        spot.rotz[i]=(float) (pieceslayer+dist*Mathf.Sin(rad));
					convertscreentodisplayxy(spot.rotx[i],spot.roty[i],1.0f);
					spot.gobjEffect[i].transform.position=new Vector3(convx, convy, spot.rotz[i]);
    					
    				}
    				else if (spot.PUeffect[i]==5) {
    					x=spot.scrxloc;
    					y=spot.scryloc;
					convertscreentodisplayxy(x,y,1.0f);
					spot.gobjEffect[i].transform.position=new Vector3(convx, convy, spot.scrzloc);
    				}
    				else if (spot.PUeffect[i]==6) {
    					x=spot.scrxloc;
    					y=spot.scryloc;
					convertscreentodisplayxy(x,y,1.0f);
   					spot.gobjEffect[i].transform.position=new Vector3(convx, convy, spot.scrzloc+1);
    				}
    
    				else if (spot.PUeffect[i]==11) {
    					// While this spot is the one being dragged, the effect shifts opposite to
    					// the drag. The drag is scaled from one 112-pixel spot width to the
    					// 60-unit radius. For example, a 56-pixel drag moves it 30 units.
    					if ( (spot.xloc==dragspotx) && (spot.yloc==dragspoty) ) {
						x=dragdistx/112f;
						x=x*dist;
						y=dragdisty/112f;
						y=y*dist;

    						convertscreentodisplayxy(spot.scrxloc-x,spot.scryloc-y,1.0f);
    						spot.gobjEffect[i].transform.position=new Vector3(convx, convy, spot.scrzloc+1);
				    	}
    					else {
    						convertscreentodisplayxy(spot.scrxloc,spot.scryloc,1.0f);
    						spot.gobjEffect[i].transform.position=new Vector3(convx, convy, spot.scrzloc+1);
	    				}
    				}
    				else if (spot.PUeffect[i]==8) {
    					// Over PUtimeset seconds the scale shrinks by
    					// itemtypetransformscaleamount, and alpha rises at half the rate of
    					// 1/PUtimeset. So a full run adds 0.5 to alpha. Code 9 behaves the same
    					// way.
    					r=itemtypetransformscaleamount/spot.PUtimeset[i];
    					r*=Time.deltaTime;
	    				spot.PUscale[i]-=r;

	    				r=1f/spot.PUtimeset[i];
    					r*=Time.deltaTime;
	    				spot.PUalpha[i]+=r/2f;

    					convertscreentodisplayxy(spot.scrxloc,spot.scryloc,1.0f);

	    				spot.gobjEffect[i].transform.position=new Vector3(convx, convy, spot.rotz[i]);
					spot.gobjEffect[i].transform.localScale=new Vector3(spot.PUscale[i],spot.PUscale[i],1.0f);
    					spot.gobjEffect[i].GetComponent<Renderer>().material.color=new Color(1,1,1,spot.PUalpha[i]);
	    			}
	    			else if (spot.PUeffect[i]==9) {
    					r=itemtypetransformscaleamount/spot.PUtimeset[i];
    					r*=Time.deltaTime;
	    				spot.PUscale[i]-=r;

	    				r=1f/spot.PUtimeset[i];
    					r*=Time.deltaTime;
	    				spot.PUalpha[i]+=r/2f;

    					convertscreentodisplayxy(spot.scrxloc,spot.scryloc,1.0f);

	    				spot.gobjEffect[i].transform.position=new Vector3(convx, convy, spot.rotz[i]);
					spot.gobjEffect[i].transform.localScale=new Vector3(spot.PUscale[i],spot.PUscale[i],1.0f);
    					spot.gobjEffect[i].GetComponent<Renderer>().material.color=new Color(1,1,1,spot.PUalpha[i]);
	    			}
	    
	    		}
		}
	}
	
	//we only call this to clear out all the power up effects
	private void killPUeffects(MVBoard board,int tx,int ty) {
		// Fields are reset to 0 or null after each Destroy. This lets handlePUeffects and later
		// kills tell empty slots by their null checks.
		int i;

        destroychildpieces(board.Spots[tx, ty].gobjP);

		for (i=0;i<5;i++) {
			board.Spots[tx,ty].PUeffect[i]=0;
			if (board.Spots[tx,ty].gobjEffect[i]!=null) {
				UnityEngine.Object.Destroy(board.Spots[tx,ty].gobjEffect[i],0);
				board.Spots[tx,ty].gobjEffect[i]=null;
			}
		}
        // The two transform objects on the spot are freed here as well. Only this full kill
        // removes them.
        for (i=0;i<2;i++) {
            if (board.Spots[tx,ty].gobjTransform[i]!=null) {
                UnityEngine.Object.Destroy(board.Spots[tx,ty].gobjTransform[i],0);
                board.Spots[tx,ty].gobjTransform[i]=null;
            }
        }
	}	
	
	/// <summary>
	/// Clears only the effect slots whose code equals type. Other effects on the spot keep running.
	/// </summary>
	private void killPUeffecttype(MVBoard board,int tx,int ty,int type) {
		int i;
		
		for (i=0;i<5;i++) {
			if (board.Spots[tx,ty].PUeffect[i]==type) {
				board.Spots[tx,ty].PUeffect[i]=0;
				if (board.Spots[tx,ty].gobjEffect[i]!=null) {
					UnityEngine.Object.Destroy(board.Spots[tx,ty].gobjEffect[i],0);
					board.Spots[tx,ty].gobjEffect[i]=null;
				}
			}
		}
	}	

	/// <summary>
	/// Clears every effect slot whose code differs from ex. Slots holding ex keep their object and
	/// code.
	/// </summary>
	private void killPUeffectsExcept(MVBoard board,int tx,int ty,int ex) {
		int i;
		
		for (i=0;i<5;i++) {
			if (board.Spots[tx,ty].PUeffect[i]!=ex) {
				board.Spots[tx,ty].PUeffect[i]=0;
				if (board.Spots[tx,ty].gobjEffect[i]!=null) {
					UnityEngine.Object.Destroy(board.Spots[tx,ty].gobjEffect[i],0);
					board.Spots[tx,ty].gobjEffect[i]=null;
				}
			}
		}
	}
	/// <summary>
	/// Places the goop overlay on a spot that has no remove overlay yet, then refreshes the goop
	/// count. setmojoleft runs even when the spot already had an overlay.
	/// </summary>
	private void addgooptopiece(MVBoard board,int tx,int ty) {
 		if (board.Spots[tx,ty].removeactive==false) {
			if (board.Spots[tx,ty].gobjRemove==null) {
		            	board.Spots[tx,ty].gobjRemove = new GameObject();
				board.Spots[tx,ty].gobjRemove.name="Game Piece Remove";
            			board.Spots[tx,ty].gobjRemove.transform.SetParent(board.TheBoard.transform);
				board.Spots[tx,ty].gobjRemove.AddComponent<SpriteRenderer>();
				board.Spots[tx,ty].gobjRemove.GetComponent<SpriteRenderer>().sprite=new Sprite();
			}
			board.Spots[tx,ty].gobjRemove.GetComponent<SpriteRenderer>().sprite=spriteremoves[removegoopID];

			// Spots are 112 pixels apart. Subtracting 616, half of an 11-spot board, and adding
			// 56, half a spot, centres the overlay in its cell. tx=0 gives gameboardscreenx-560,
			// and tx=5 gives gameboardscreenx.
			board.Spots[tx,ty].finalxloc=gameboardscreenx-616+56+tx*112;
			board.Spots[tx,ty].finalyloc=gameboardscreeny-616+56+ty*112;
			
			convertscreentodisplayxy(board.Spots[tx,ty].finalxloc,board.Spots[tx,ty].finalyloc,1.0f);
			board.Spots[tx,ty].gobjRemove.transform.position=new Vector3(convx, convy, removeslayer);

			// Starts at zero scale. The miscgrowgoop status set below lets the overlay grow in
			// later.
			board.Spots[tx,ty].gobjRemove.transform.localScale=new Vector3(0,0,1);
			board.Spots[tx,ty].gobjRemove.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
		    
			board.Spots[tx,ty].removeactive=true;
			board.Spots[tx,ty].remove=removegoopID;
			board.Spots[tx,ty].gobjRemove.SetActive(true);
			
			board.Spots[tx,ty].miscstatus=miscgrowgoop;
			board.Spots[tx,ty].miscscale=0;
			createscorepopup(board,tx,ty,mojoscore,board.Mult,false);
			playsound(3);

			createeffect(-1, "mojo_form", board.Spots[tx, ty].scrxloc, board.Spots[tx, ty].scryloc, removeslayer - 1);
		}
		setmojoleft(board);
	}
	/// <summary>
	/// Per-frame state machine for an exploding destroyer, keyed on substatus. Stage 0 grows the
	/// piece and stage 1 waits. Stage 1 then explodes and gathers targets. Stage 2 grows again and
	/// stage 3 waits, then converts all targets and launches bombs. Stage 4 fades the piece out and
	/// destroys it. The piece ends at substatus 5.
	/// </summary>
	private void handledestroyerexplode(MVBoard board,int tx,int ty) {
		board.Spots[tx,ty].scrzloc=pieceslayer-5;
		float scaleAdd;
		if (board.Spots[tx,ty].substatus==0) {        			
    			scaleAdd=destroyergrowscale/destroyergrowtime0;
    			board.Spots[tx,ty].scale+=scaleAdd*Time.deltaTime;

	  		if (board.Spots[tx,ty].scale>1+destroyergrowscale) {
	  			board.Spots[tx,ty].substatus=1;
				board.Spots[tx,ty].timer=destroyergrowtime1;
	  			board.Spots[tx,ty].scrzloc=pieceslayer-5;
			}
		}
		else if (board.Spots[tx,ty].substatus==1) {
    			board.Spots[tx,ty].timer-=Time.deltaTime;
    			if (board.Spots[tx,ty].timer < 0) {
				// The power-up effects are removed before the explosion. The target list is
				// rebuilt from scratch, so entries from an earlier pass cannot carry over.
				killPUeffects(board,tx,ty);
				createeffect(-1, "Destroyer_Explode",board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc,pieceslayer-10);
	  			board.Spots[tx,ty].substatus=2;
	  			board.Spots[tx,ty].scale=0.1f;
				board.Spots[tx,ty].alpha=0.65f;
				board.Spots[tx,ty].gobjP.GetComponent<SpriteRenderer>().sprite=spritemisc[spritemiscdestroyer];

				clearlocs(board, tx,ty);
				finddestroyerspots(board, tx, ty);
			}
		}
		else if (board.Spots[tx,ty].substatus==2) {
			scaleAdd=destroyergrowscale2/destroyergrowtime2;
    			board.Spots[tx,ty].scale+=scaleAdd*Time.deltaTime;

	  		// Stage 2 begins at scale 0.1. It ends once it has grown by destroyergrowscale2, the
	  		// same size the bombs start at.
	  		if (board.Spots[tx,ty].scale>0.1f+destroyergrowscale2) {
	  			board.Spots[tx,ty].substatus=3;
				board.Spots[tx,ty].timer=destroyergrowtime3;
			}
		}
		else if (board.Spots[tx,ty].substatus==3) {
			board.Spots[tx,ty].timer-=Time.deltaTime;
			
			if (board.Spots[tx,ty].timer<0) {
  				board.Spots[tx,ty].substatus=4;

				// Each call handles at most one target. initdestroyerbombs sets matchitem to -1
				// only after no unused target remains, and at that point it launches the bombs. So
				// this loop converts every target within a single frame.
				while (true) {
					initdestroyerbombs(board,tx,ty);
					if (board.Spots[tx,ty].matchitem==-1) break;
				}
			}
		}
		else if (board.Spots[tx,ty].substatus==4) {
			var alphaAdd=destroyergrowalpha/(destroyergrowalphatime);
    			board.Spots[tx,ty].alpha-=alphaAdd*Time.deltaTime;

	  		if (board.Spots[tx,ty].alpha<0) {
				board.Spots[tx,ty].substatus=5;
				board.Spots[tx,ty].alpha=0;
				board.Spots[tx, ty].status = pieceidle;
				destroypiece(board,tx,ty,powerflagitems+powerflagblocks,1,false);
			}
		}
	}
	
	/// <summary>
	/// Starting from a random entry, walks the target list circularly and takes the first active,
	/// unused entry. For example, with 4 entries starting at 2, it checks 2, 3, 0, 1. Targets that
	/// have gone inactive or are no longer idle are marked used and inactive, so no bomb flies to
	/// them. Others are transformed.
	/// </summary>
	private void initdestroyerbombs(MVBoard board,int xs1,int ys1) {
		int i;
		bool found=false;
		
		board.Spots[xs1,ys1].timer=board.Spots[xs1,ys1].timerset;
		
		// With loccount 0, Unity's integer Random.Range(0,0) returns 0 and the loop does not run.
		// The list is then treated as used up.
		i=UnityEngine.Random.Range(0,board.Spots[xs1,ys1].loccount);
		for (var j=0;j<board.Spots[xs1,ys1].loccount;j++) {
			if ( (board.Spots[xs1,ys1].locactive[i]) && (board.Spots[xs1,ys1].locused[i]==false) ) {
			    	if (board.Spots[board.Spots[xs1,ys1].locx[i],board.Spots[xs1,ys1].locy[i]].active==false) {
			    		//ignore it
			    		board.Spots[xs1,ys1].locactive[i]=false;
			    		board.Spots[xs1,ys1].locused[i]=true;
			    	}
			    	else if (board.Spots[board.Spots[xs1,ys1].locx[i],board.Spots[xs1,ys1].locy[i]].status!=pieceidle) {
			    		board.Spots[xs1,ys1].locactive[i]=false;
			    		board.Spots[xs1,ys1].locused[i]=true;
			    	}
    					else {
					transformdestroyerspots(board,xs1,ys1,board.Spots[xs1,ys1].locx[i],board.Spots[xs1,ys1].locy[i]);
					board.Spots[xs1,ys1].locused[i]=true;
				}
				found=true;
				break;
			}
			i+=1;if (i>=board.Spots[xs1,ys1].loccount) i =0;
		}

		// No usable entry was left. The -1 ends the caller's loop, and bombs go to every entry
		// still marked active.
		if (found==false) {

			board.Spots[xs1,ys1].matchitem=-1;
			triggerdestroyerbombs(board, xs1,ys1);
		}
	}
	/// <summary>
	/// Adds to the source's target list every active, idle, unblocked spot on the 11 by 11 board
	/// whose item equals the source's matchitem. A spot with an overlay counts only if overcanmatch
	/// is 1 for that overlay.
	/// </summary>
	private void finddestroyerspots(MVBoard board,int xs1,int ys1) {
		bool found=false;

		for (int i=0;i<11;i++) {
			for (int j=0;j<11;j++) {
				if ( (board.Spots[i,j].active) && (board.Spots[i,j].status==pieceidle) ) {
					if (board.Spots[i, j].blockactive == false) {
						found = false;
						if (board.Spots[i, j].overactive == false) {
							found = true;
						}
						else if (overcanmatch[board.Spots[i, j].over] == 1) {
							found = true;
						}
						if (found) {
							if (board.Spots[i, j].item == board.Spots[xs1, ys1].matchitem) {
								addloc(board, xs1, ys1, i, j);
							}
						}
					}
				}
			}
		}
	}
		
	/// <summary>
	/// Appends at index loccount without checking bounds. clearlocs resets the first 81 entries.
	/// </summary>
	private void addloc(MVBoard board,int tx,int ty,int x,int y) {
		board.Spots[tx,ty].locactive[board.Spots[tx,ty].loccount]=true;
		board.Spots[tx, ty].locused[board.Spots[tx, ty].loccount] = false;
		board.Spots[tx,ty].locx[board.Spots[tx,ty].loccount]=x;
		board.Spots[tx,ty].locy[board.Spots[tx,ty].loccount]=y;
		board.Spots[tx,ty].loccount+=1;
	}
	/// <summary>
	/// Only basic pieces change their item. An explode match starts the skull transform. A line
	/// match picks left-right or up-down with even odds. Any other match type copies item, type and
	/// plus directly. The current-match fields are copied to every target, basic or not.
	/// </summary>
	private void transformdestroyerspots(MVBoard board,int sx,int sy,int tx,int ty) {
			if (board.Spots[tx,ty].itemtype==itemtypebasic) {
				if (board.Spots[sx,sy].curmatchitemtype==itemtypeexplode) {
			    			board.Spots[tx,ty].item=board.Spots[sx,sy].curmatchitem;
	  						board.Spots[tx,ty].active=true;
    							board.Spots[tx,ty].status=piecetransformskull2;
							board.Spots[tx,ty].itemtype=itemtypebasic;
					    		board.Spots[tx,ty].itemplus=itemplusbasic;
				      			board.Spots[tx,ty].timer=itemtypetransformskull2time;
							createtransformskull2(board,tx, ty);

			      			}
					else if (board.Spots[sx,sy].curmatchitemtype==itemtypelineLRUD) {
						int rand1=UnityEngine.Random.Range(0,100);
						if (rand1<50) {
							board.Spots[tx, ty].item = board.Spots[sx, sy].curmatchitem;
							board.Spots[tx, ty].active = true;
	    						board.Spots[tx, ty].status = piecetransformsnakeLR2;
								board.Spots[tx, ty].itemtype = itemtypebasic;
								board.Spots[tx, ty].itemplus = itemplusbasic;
				      				board.Spots[tx,ty].timer=itemtypetransformsnakeLRUD2time;
							createtransformsnakeLR2(board,tx, ty);

			      			}
			      			else {
							board.Spots[tx, ty].item = board.Spots[sx, sy].curmatchitem;
							board.Spots[tx, ty].active = true;
	    						board.Spots[tx, ty].status = piecetransformsnakeUD2;
								board.Spots[tx, ty].itemtype = itemtypebasic;
								board.Spots[tx, ty].itemplus = itemplusbasic;
				      				board.Spots[tx,ty].timer=itemtypetransformsnakeLRUD2time;
							createtransformsnakeUD2(board,tx, ty);
			      			}
				}
				else {
					board.Spots[tx,ty].item=board.Spots[sx,sy].curmatchitem;
					board.Spots[tx,ty].itemtype=board.Spots[sx,sy].curmatchitemtype;
					board.Spots[tx,ty].itemplus=board.Spots[sx,sy].curmatchitemplus;
				}
			}
			board.Spots[tx,ty].curmatchitem=board.Spots[sx,sy].curmatchitem;
			board.Spots[tx,ty].curmatchitemtype=board.Spots[sx,sy].curmatchitemtype;
			board.Spots[tx,ty].curmatchitemplus=board.Spots[sx,sy].curmatchitemplus;
			board.Spots[tx,ty].curmatchitemextra=board.Spots[sx,sy].curmatchitemextra;
	}
	/// <summary>
	/// Launches one destroyer bomb special from the source spot to each target still marked active.
	/// Bombs carry goop if the source spot holds goop. A target gets no bomb when the special pool
	/// is full.
	/// </summary>
	private void triggerdestroyerbombs(MVBoard board,int xs1,int ys1) {
		int i, j;
		float	ao;float	cnt;
		bool addgoopb=false;

		if ((board.Spots[xs1,ys1].removeactive) && (board.Spots[xs1,ys1].remove==removegoopID)) {
			addgoopb=true;
		}

		for (j=0;j<board.Spots[xs1,ys1].loccount;j++) {
			if (board.Spots[xs1,ys1].locactive[j] ) {
    				i=getspecialindex();
    				if (i!=-1) {
    					Specials[i].active=true;
    					Specials[i].status=specialdestroyerbomb;
    					Specials[i].alpha=0.75f;
    					Specials[i].xloc=xs1;
    					Specials[i].yloc=ys1;
    					Specials[i].destx=board.Spots[xs1,ys1].locx[j];
    					Specials[i].desty=board.Spots[xs1,ys1].locy[j];
    					Specials[i].finalxloc=board.Spots[board.Spots[xs1,ys1].locx[j],board.Spots[xs1,ys1].locy[j]].scrxloc;
    					Specials[i].finalyloc=board.Spots[board.Spots[xs1,ys1].locx[j],board.Spots[xs1,ys1].locy[j]].scryloc;
    					Specials[i].addgoop=addgoopb;
    					Specials[i].movedistancex=board.Spots[board.Spots[xs1,ys1].locx[j],board.Spots[xs1,ys1].locy[j]].scrxloc-board.Spots[xs1,ys1].scrxloc;
    					Specials[i].movedistancey=board.Spots[board.Spots[xs1,ys1].locx[j],board.Spots[xs1,ys1].locy[j]].scryloc-board.Spots[xs1,ys1].scryloc;
    					// Travel time uses the larger axis distance and a random speed between the
    					// two distpersec values. For example, 224 pixels at speeds 400 to 600 with
    					// a roll of 100 gives 224/500, which is 0.448 seconds.
    					if (Mathf.Abs(Specials[i].movedistancex) > Mathf.Abs(Specials[i].movedistancey)) { 
    						ao = Mathf.Abs(Specials[i].movedistancex);
    					}
    					else {
    						ao = Mathf.Abs(Specials[i].movedistancey);
    					}
    					cnt = specialspecialmark3distpersec2-specialspecialmark3distpersec1;
    					cnt=UnityEngine.Random.Range(0,cnt);
    					Specials[i].movetime = ao/(specialspecialmark3distpersec1+cnt);
    					Specials[i].timer = Specials[i].movetime;
					Specials[i].scrxloc=board.Spots[xs1,ys1].scrxloc;
					Specials[i].scryloc=board.Spots[xs1,ys1].scryloc;
    					Specials[i].scrzloc=specialslayer;
    					Specials[i].scale=0.1f+destroyergrowscale2;
    				Specials[i].rotation=0;
    					// Unlike the hidden-item path, a new GameObject is created for every bomb.
    					Specials[i].gobj=new GameObject();
    					Specials[i].gobj.name="Destroyer Bomb";
            				Specials[i].gobj.AddComponent<SpriteRenderer>();
					Specials[i].gobj.GetComponent<SpriteRenderer>().sprite=new Sprite();
    					Specials[i].gobj.GetComponent<SpriteRenderer>().sprite=spritespecial[texturedestroyerbomb];
					convertscreentodisplayxy(Specials[i].scrxloc,Specials[i].scryloc,1.0f);
     					Specials[i].gobj.transform.position=new Vector3(convx, convy, specialslayer);

					Specials[i].gobj.transform.localScale=new Vector3(Specials[i].scale, Specials[i].scale, 1);
					Specials[i].gobj.transform.localRotation=Quaternion.identity;
					Specials[i].gobj.transform.Rotate(0,0,Specials[i].rotation);
					Specials[i].gobj.GetComponent<Renderer>().material.color=new Color(1,1,1,Specials[i].alpha);
				}
			}	
		}
	}
	/// <summary>
	/// Derives the curve parameter from the special's timer and movespeed, then places the special
	/// on its Bezier path.
	/// </summary>
	private void movespecial1(int ind) {
		float val;

        	val=1-Specials[ind].timer/Specials[ind].movespeed*(1/Specials[ind].movespeed);
		getbezierpointspecial1(ind,Specials[ind].pt,val,Specials[ind].scale);

	}
	/// <summary>
	/// Same De Casteljau recursion as getbezierpoint. At the leaf it also keeps the previous
	/// position and turns the sprite toward the direction of motion. It uses the same atan and
	/// plus-or-minus 90 rule as createspecialhidden.
	/// </summary>
	private void getbezierpointspecial1(int ind,Bpoint[] pt,float t,float scale) {
      		if (pt.Length == 1) {
			Specials[ind].lastscrxloc=Specials[ind].scrxloc;
			Specials[ind].lastscryloc=Specials[ind].scryloc;
        		Specials[ind].scrxloc=pt[0].x;
        		Specials[ind].scryloc=pt[0].y;

		    	float rad,x2,y2;

		    	y2=0-Specials[ind].scryloc-(0-Specials[ind].lastscryloc);
		    	x2=Specials[ind].scrxloc-Specials[ind].lastscrxloc;
	    			rad=Mathf.Atan( y2/x2 );
	    			if (x2<0) {
    					Specials[ind].rotation=rad*57.295776f;
    					Specials[ind].rotation=Specials[ind].rotation+90f;
    				}
    				else {
   					Specials[ind].rotation=rad*57.295776f;
        				Specials[ind].rotation=Specials[ind].rotation-90f;
    				}


        		convertscreentodisplayxy(Specials[ind].scrxloc,Specials[ind].scryloc,1.0f);
				Specials[ind].gobj.transform.position=new Vector3(convx, convy, touchlayer);
				Specials[ind].gobj.transform.localScale=new Vector3(scale, scale, 1);
				Specials[ind].gobj.transform.localRotation=Quaternion.identity;
				// The angle is truncated to whole degrees before rotating.
				Specials[ind].gobj.transform.Rotate(0,0,(int)(Specials[ind].rotation));

      		}
      		else {
        		int i;


        		Bpoint[] ptRec=new Bpoint[pt.Length-1];

        		for (i=0;i<ptRec.Length;i++) {
        			ptRec[i]=new Bpoint();
            			ptRec[i].x = (1-t)*pt[i].x + t*pt[i+1].x;
            			ptRec[i].y = (1-t)*pt[i].y + t*pt[i+1].y;
        		}
        		getbezierpointspecial1(ind,ptRec, t,scale);

      		}
	
	}
	/// <summary>
	/// Moves a bomb in a straight line so that it covers movedistance in movetime seconds. Over the
	/// same time it shrinks by destroyergrowscale2, ending at 0.1, and spins two full turns.
	/// </summary>
	void movespecialdestroyitem(int ind) {
		float dist;

		dist=Specials[ind].movedistancex/Specials[ind].movetime;
		dist*=Time.deltaTime;
		Specials[ind].scrxloc+=dist;

		dist=Specials[ind].movedistancey/Specials[ind].movetime;
		dist*=Time.deltaTime;
		Specials[ind].scryloc+=dist;

		dist=destroyergrowscale2/Specials[ind].movetime;
		dist*=Time.deltaTime;
		Specials[ind].scale-=dist;

		dist=360*2/Specials[ind].movetime;
		dist*=Time.deltaTime;
		Specials[ind].rotation+=dist;
		Specials[ind].rotation %= 360f;
		Specials[ind].gobj.transform.localRotation=Quaternion.identity;
		Specials[ind].gobj.transform.Rotate(0,0,Specials[ind].rotation);

		convertscreentodisplayxy(Specials[ind].scrxloc,Specials[ind].scryloc,1.0f);
		Specials[ind].gobj.transform.position=new Vector3(convx, convy, Specials[ind].scrzloc);

	}
	/// <summary>
	/// Straight-line move only, covering movedistance over movetime. Scale and rotation are not
	/// changed.
	/// </summary>
	void movespecialmimicitem(int ind) {
		float dist;

		dist=Specials[ind].movedistancex/Specials[ind].movetime;
		dist*=Time.deltaTime;
		Specials[ind].scrxloc+=dist;

		dist=Specials[ind].movedistancey/Specials[ind].movetime;
		dist*=Time.deltaTime;
		Specials[ind].scryloc+=dist;

		convertscreentodisplayxy(Specials[ind].scrxloc,Specials[ind].scryloc,1.0f);
				Specials[ind].gobj.transform.position=new Vector3(convx, convy, Specials[ind].scrzloc);

	}
	/// <summary>
	/// Resets the target list count and flags. The coordinates are left in place, since entries at
	/// or beyond loccount are not read.
	/// </summary>
	void clearlocs(MVBoard board,int x,int y) {
		board.Spots[x, y].loccount = 0;
		for (int i = 0; i < 81; i++) {
			board.Spots[x, y].locactive[i] = false;
			board.Spots[x, y].locused[i] = false;
		}
	}
	/// <summary>
	/// Reports whether any pooled special is active with status specialspecialmark2. It scans 81
	/// slots and skips empty ones.
	/// </summary>
	bool anyspecial1left() {
		int i;
		bool found=false;

		for (i=0;i<81;i++) {
			if (Specials[i] != null) {
				if ((Specials[i].active) && (Specials[i].status == specialspecialmark2)) {
					found = true;
					break;
				}
			}
		}
		return found;
	}
}
