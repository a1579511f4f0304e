/*
 * Runs the per-frame animation and board effects of the pooled special objects in the 81-slot
 * Specials array, and detects when a swapped pair of board spots should set off special or
 * power-up pieces. getspecialindex hands out a free slot, and the init code elsewhere sets its
 * status. handlespecials is then called each frame with the board and drives every active slot's
 * state machine from Time.deltaTime until the slot clears its own active flag. The line specials
 * walk across the board one spot at a time and destroy or trigger each spot they enter. The match
 * checks read the shared matchx1/matchy1 and matchx2/matchy2 fields and return true when they have
 * set something off.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Security.Cryptography;
using Facebook.Unity;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Returns true when at least one active slot holds something other than a live spider, a dead
	/// spider or a hidden-bottle special. Those three kinds are ignored, so they never count as
	/// pending board work. The loop stops at the first slot that qualifies.
	/// </summary>
	bool anyspecialsactive(MVBoard board)
	{
		int loop;
		bool foundspecial=false;
		
		// Null slots are skipped because getspecialindex creates slot objects lazily.
		for(loop=0;loop<81;loop++)
		{
			if(Specials[loop]!=null)
			{
				if(Specials[loop].active==true)
				{
					if(Specials[loop].status!=specialspider && Specials[loop].status!=specialhidden && Specials[loop].status!=specialdeadspider)
					{
						foundspecial=true;
						break;
					}
				}
			}
		}
		return foundspecial;
	}
	
	/// <summary>
	/// Advances every active special by one frame, then writes its position, scale and alpha to its
	/// GameObject. The status tests are separate ifs, not else-ifs. A handler that switches a slot
	/// to a status tested further down is therefore processed again in the same frame. Most
	/// branches set piecesstillmoving and/or piecesstillmoving2 to true, and nothing here clears
	/// them.
	/// </summary>
	void handlespecials(MVBoard board)
	{
		int loop;
		float tvar;
		
		for(loop=0;loop<81;loop++)
		{
			if(Specials[loop]!=null)
			{
				if(Specials[loop].active==true)
				{
					if(Specials[loop].status==specialdeadspider)	// some special handling for the spider spirit
					{
						movedeadspider(loop);
					}
					if(Specials[loop].status==specialspider)	// basic spider implementation
					{
						handlespider(board,loop);
					}
					
					// The three explosion kinds and the found-doll-pin kind set both busy flags
					// before handing the slot to their own handler.
					if(Specials[loop].status==specialexplosion1)
					{
						piecesstillmoving=true;
						piecesstillmoving2=true;
						handleexplosion1(board,loop);
					}
					if(Specials[loop].status==specialexplosion2)
					{
						piecesstillmoving=true;
						piecesstillmoving2=true;
						handleexplosion2(board,loop);
					}
					if(Specials[loop].status==specialexplosion3)
					{
						piecesstillmoving=true;
						piecesstillmoving2=true;
						handleexplosion3(board,loop);
					}
					if(Specials[loop].status==specialfounddollpin)
					{
						piecesstillmoving=true;
						piecesstillmoving2=true;
						handlefounddollpin(board,loop);
					}
					// The special3 and special5 explode branches set only piecesstillmoving2.
					if(Specials[loop].status==specialspecial3explode)
					{
						piecesstillmoving2=true;
						handlespecial3explode(board,loop);
					}
					if(Specials[loop].status==specialspecial5explode)
					{
						piecesstillmoving2=true;
						handlespecial5explode(board,loop);
					}
					// Leftward line. Alpha rises at 1 per second up to speciallinemaxalpha, and
					// scale rises at 1 per second up to 1. The slot only starts moving once scale
					// passes 0.5.
					if(Specials[loop].status==speciallineleft)
					{
						piecesstillmoving=true;
						piecesstillmoving2=true;
						Specials[loop].alpha+=(Time.deltaTime*1.0f);
						if(Specials[loop].alpha>speciallinemaxalpha)
						{
							Specials[loop].alpha=speciallinemaxalpha;
						}
						
						Specials[loop].scale+=(Time.deltaTime*1.0f);
						if(Specials[loop].scale>1.0f)
						{
							Specials[loop].scale=1.0f;
						}
						
						if(Specials[loop].scale>0.5f)
						{
							// signwave is in degrees and gains 360 per second, so the wobble
							// completes one cycle per second. 0.017453292 is pi/180, which
							// converts it to radians for Mathf.Sin. The wobble is perpendicular to
							// travel, around tempyloc, with amplitude speciallinesignvalue.
							Specials[loop].signwave+=(Time.deltaTime*360.0f);				// do the sine wave
							Specials[loop].signwave=Specials[loop].signwave%360.0f;
							Specials[loop].scryloc=Specials[loop].tempyloc+(Mathf.Sin(Specials[loop].signwave*0.017453292f)*speciallinesignvalue);
							
							// movespeed is the time in seconds to cross one piece. For example, a
							// width of 80 and a movespeed of 0.1 give 800 screen units per second.
							tvar=texturepieces[0].width/Specials[loop].movespeed;			// make the movement above the number of pieces moved per second
							tvar*=Time.deltaTime;
							Specials[loop].scrxloc-=tvar;
							// Each time the sprite passes the next spot boundary, the grid column
							// steps once and finalxloc moves one piece width further. At most one
							// spot is entered per frame.
							if(Specials[loop].scrxloc<=Specials[loop].finalxloc)
							{
								Specials[loop].xloc--;	// move to the next spot
								// Column 0 is not processed by this branch: reaching it ends the
								// line.
								if(Specials[loop].xloc>0)
								{
									// A live snake line sets the spot it enters off. A spirit line
									// only keeps moving and fading.
									if(Specials[loop].alive==specialsnakealive)
									{
										if(board.Spots[Specials[loop].xloc,Specials[loop].yloc].removeactive)
										{
											// Once a goop remover is crossed, addgoop stays true
											// for the rest of the line, so every later spot is
											// destroyed with goop.
											if(board.Spots[Specials[loop].xloc,Specials[loop].yloc].remove==removegoopID)
											{
												Specials[loop].addgoop=true;
											}
										}
										Specials[loop].finalxloc-=texturepieces[0].width;
										checkhitkillsnakespot(board,Specials[loop].xloc,Specials[loop].yloc,loop);
										checktriggerspecialpieces(board,Specials[loop].xloc,Specials[loop].yloc,Specials[loop].addgoop);
										triggerspotline(board,Specials[loop].xloc,Specials[loop].yloc,Specials[loop].addgoop);
									}
									else	// spirit
									{
										Specials[loop].finalxloc-=texturepieces[0].width;
										// Dividing alpha at every spot makes the spirit fade
										// geometrically with the distance travelled.
										Specials[loop].alpha/=specialsnakealphadiv;	// slowly fade out the active spots
									}
								}
								else
								{
									// clean up!
									Specials[loop].active=false;
									// Freeing the slot means clearing active and dropping the
									// GameObject reference, so getspecialindex can reuse the slot.
									Destroy(Specials[loop].gobj,0.0f);
									Specials[loop].gobj=null;
								}
							}
						}
					}
					// Rightward line. It works like the leftward branch with the direction
					// mirrored, and it processes columns up to 9 before ending.
					if(Specials[loop].status==speciallineright)
					{
						piecesstillmoving=true;
						piecesstillmoving2=true;
						Specials[loop].alpha+=(Time.deltaTime*1.0f);
						if(Specials[loop].alpha>speciallinemaxalpha)
						{
							Specials[loop].alpha=speciallinemaxalpha;
						}
						
						Specials[loop].scale+=(Time.deltaTime*1.0f);
						if(Specials[loop].scale>1.0f)
						{
							Specials[loop].scale=1.0f;
						}
						if(Specials[loop].scale>0.5f)
						{
							Specials[loop].signwave+=(Time.deltaTime*360.0f);				// do the sine wave
							Specials[loop].signwave=Specials[loop].signwave%360.0f;
							Specials[loop].scryloc=Specials[loop].tempyloc+(Mathf.Sin(Specials[loop].signwave*0.017453292f)*speciallinesignvalue);
							
							tvar=texturepieces[0].width/Specials[loop].movespeed;			// make the movement above the number of pieces moved per second
							tvar*=Time.deltaTime;
							Specials[loop].scrxloc+=tvar;
							if(Specials[loop].scrxloc>=Specials[loop].finalxloc)
							{
								Specials[loop].xloc++;	// move to the next spot
								// The line ends when the column reaches 10, so the highest column
								// indexed here is 9.
								if(Specials[loop].xloc<10)
								{
									if(Specials[loop].alive==specialsnakealive)
									{
										if(board.Spots[Specials[loop].xloc,Specials[loop].yloc].removeactive)
										{
											if(board.Spots[Specials[loop].xloc,Specials[loop].yloc].remove==removegoopID)
											{
												Specials[loop].addgoop=true;
											}
										}
										Specials[loop].finalxloc+=texturepieces[0].width;
										checkhitkillsnakespot(board,Specials[loop].xloc,Specials[loop].yloc,loop);
										checktriggerspecialpieces(board,Specials[loop].xloc,Specials[loop].yloc,Specials[loop].addgoop);
										triggerspotline(board,Specials[loop].xloc,Specials[loop].yloc,Specials[loop].addgoop);
									}
									else	// spirit
									{
										Specials[loop].finalxloc+=texturepieces[0].width;
										Specials[loop].alpha/=specialsnakealphadiv;	// slowly fade out the active spots
									}
								}
								else
								{
									// clean up!
									Specials[loop].active=false;
									Destroy(Specials[loop].gobj,0.0f);
									Specials[loop].gobj=null;
								}
							}
						}
					}
					// Upward line. The wobble is on x around tempxloc, and the step size is the
					// piece height, although the speed still comes from the piece width.
					if(Specials[loop].status==speciallineup)
					{
						piecesstillmoving=true;
						piecesstillmoving2=true;
						Specials[loop].alpha+=(Time.deltaTime*1.0f);
						if(Specials[loop].alpha>speciallinemaxalpha)
						{
							Specials[loop].alpha=speciallinemaxalpha;
						}
						
						Specials[loop].scale+=(Time.deltaTime*1.0f);
						if(Specials[loop].scale>1.0f)
						{
							Specials[loop].scale=1.0f;
						}
						if(Specials[loop].scale>0.5f)
						{
							Specials[loop].signwave+=(Time.deltaTime*360.0f);				// do the sine wave
							Specials[loop].signwave=Specials[loop].signwave%360.0f;
							Specials[loop].scrxloc=Specials[loop].tempxloc+(Mathf.Sin(Specials[loop].signwave*0.017453292f)*speciallinesignvalue);
							
							tvar=texturepieces[0].width/Specials[loop].movespeed;			// make the movement above the number of pieces moved per second
							tvar*=Time.deltaTime;
							Specials[loop].scryloc-=tvar;
							if(Specials[loop].scryloc<=Specials[loop].finalyloc)
							{
								Specials[loop].yloc--;	// move to the next spot
								// Row 0 is not processed: reaching it ends the line.
								if(Specials[loop].yloc>0)
								{
									if(Specials[loop].alive==specialsnakealive)
									{
										if(board.Spots[Specials[loop].xloc,Specials[loop].yloc].removeactive)
										{
											if(board.Spots[Specials[loop].xloc,Specials[loop].yloc].remove==removegoopID)
											{
												Specials[loop].addgoop=true;
											}
										}
										Specials[loop].finalyloc-=texturepieces[0].height;
										checkhitkillsnakespot(board,Specials[loop].xloc,Specials[loop].yloc,loop);
										checktriggerspecialpieces(board,Specials[loop].xloc,Specials[loop].yloc,Specials[loop].addgoop);
										triggerspotline(board,Specials[loop].xloc,Specials[loop].yloc,Specials[loop].addgoop);
									}
									else	// spirit
									{
										Specials[loop].finalyloc-=texturepieces[0].height;
										Specials[loop].alpha/=specialsnakealphadiv;	// slowly fade out the active spots
									}
								}
								else
								{
									// clean up!
									Specials[loop].active=false;
									Destroy(Specials[loop].gobj,0.0f);
									Specials[loop].gobj=null;
								}
							}
						}
					}
					// Downward line. It mirrors the upward branch, processes rows up to 9 and ends
					// at row 10.
					if(Specials[loop].status==speciallinedown)
					{
						piecesstillmoving=true;
						piecesstillmoving2=true;
						Specials[loop].alpha+=(Time.deltaTime*1.0f);
						if(Specials[loop].alpha>speciallinemaxalpha)
						{
							Specials[loop].alpha=speciallinemaxalpha;
						}
						
						Specials[loop].scale+=(Time.deltaTime*1.0f);
						if(Specials[loop].scale>1.0f)
						{
							Specials[loop].scale=1.0f;
						}
						if(Specials[loop].scale>0.5f)
						{
							Specials[loop].signwave+=(Time.deltaTime*360.0f);				// do the sine wave
							Specials[loop].signwave=Specials[loop].signwave%360.0f;
							Specials[loop].scrxloc=Specials[loop].tempxloc+(Mathf.Sin(Specials[loop].signwave*0.017453292f)*speciallinesignvalue);
							
							tvar=texturepieces[0].width/Specials[loop].movespeed;			// make the movement above the number of pieces moved per second
							tvar*=Time.deltaTime;
							Specials[loop].scryloc+=tvar;
							if(Specials[loop].scryloc>=Specials[loop].finalyloc)
							{
								Specials[loop].yloc++;	// move down to the next spot
								if(Specials[loop].yloc<10)
								{
									if(Specials[loop].alive==specialsnakealive)
									{
										if(board.Spots[Specials[loop].xloc,Specials[loop].yloc].removeactive)
										{
											if(board.Spots[Specials[loop].xloc,Specials[loop].yloc].remove==removegoopID)
											{
												Specials[loop].addgoop=true;
											}
										}
										Specials[loop].finalyloc+=texturepieces[0].height;
										checkhitkillsnakespot(board,Specials[loop].xloc,Specials[loop].yloc,loop);
										checktriggerspecialpieces(board,Specials[loop].xloc,Specials[loop].yloc,Specials[loop].addgoop);
										triggerspotline(board,Specials[loop].xloc,Specials[loop].yloc,Specials[loop].addgoop);
									}
									else	// spirit
									{
										Specials[loop].finalyloc+=texturepieces[0].height;
										Specials[loop].alpha/=specialsnakealphadiv;	// slowly fade out the active spots
									}
								}
								else
								{
									// clean up!
									Specials[loop].active=false;
									Destroy(Specials[loop].gobj,0.0f);
									Specials[loop].gobj=null;
								}
							}
						}
					}
					// Delayed single explosion. It counts its timer down, then calls explodepiece
					// at its grid spot with its goop flag and frees the slot. The GameObject
					// reference is cleared here without a Destroy call in this branch.
					if(Specials[loop].status==specialexplode)
					{
						piecesstillmoving=true;
						piecesstillmoving2=true;
						Specials[loop].timer-=Time.deltaTime;
						if(Specials[loop].timer<0.0f)
						{
							explodepiece(board,Specials[loop].xloc,Specials[loop].yloc,Specials[loop].addgoop);
							Specials[loop].active=false;
							Specials[loop].gobj=null;

						}
					}
					// Same as the single explosion, using explodepiecebig.
					if(Specials[loop].status==specialexplodebig)
					{
						piecesstillmoving=true;
						piecesstillmoving2=true;
						Specials[loop].timer-=Time.deltaTime;
						if(Specials[loop].timer<0.0f)
						{
							explodepiecebig(board,Specials[loop].xloc,Specials[loop].yloc,Specials[loop].addgoop);
							Specials[loop].active=false;
							Specials[loop].gobj=null;
						}
					}
					// Straight-line flight. Each axis moves distx/movespeed and disty/movespeed
					// per second, so the full distance is covered in movespeed seconds. The slot
					// is freed when the separate timer drops below zero.
					if(Specials[loop].status==specialmovetopoint)
					{
						piecesstillmoving2=true;
						tvar=Specials[loop].distx/Specials[loop].movespeed;			// make the movement above the number of pieces moved per second
						tvar*=Time.deltaTime;
						Specials[loop].scrxloc+=tvar;

						tvar=Specials[loop].disty/Specials[loop].movespeed;			// make the movement above the number of pieces moved per second
						tvar*=Time.deltaTime;
						Specials[loop].scryloc+=tvar;
						
						Specials[loop].timer-=Time.deltaTime;
						if(Specials[loop].timer<0.0f)
						{
							Specials[loop].active=false;
							Destroy(Specials[loop].gobj,0.0f);
							Specials[loop].gobj=null;
						}
					}
					if(Specials[loop].status==specialpoisonspiritfloat)
					{
						handlepoisonspiritfloat(board,loop);
					}
					if(Specials[loop].status==specialpoisonspirit)
					{
						handlepoisonspiritfinal(board,loop);
					}
					// Carries a stored piece to the spot at destx/desty. Once the timer has
					// already gone negative in an earlier frame and that spot is no longer idle,
					// the carried piece stops moving and waits.
					if(Specials[loop].status==specialdestroyerbomb)
					{
						bool allowfinalmove;
						
						piecesstillmoving2=true;
						allowfinalmove=true;
						if(Specials[loop].timer<0.0f)
						{
							if(board.Spots[Specials[loop].destx,Specials[loop].desty].status!=pieceidle)
							{
								allowfinalmove=false;
							}
						}
						if(allowfinalmove)
						{
							movespecialdestroyitem(loop);			// move the stored piece in to the right place on the board
						}
						// After expiry, goop is added on every frame the slot stays in this
						// status. Most of the time the slot only waits for the target spot to
						// settle.
						Specials[loop].timer-=Time.deltaTime;
						if(Specials[loop].timer<0.0f)
						{
							if(Specials[loop].addgoop==true)
							{
								addgooptopiece(board,Specials[loop].destx,Specials[loop].desty);
							}
							// An idle target gets the destroy effect. An inactive target takes the
							// mark-3 destroy path instead. Any other state leaves the slot as it
							// is, so the check repeats next frame.
							if(board.Spots[Specials[loop].destx,Specials[loop].desty].status==pieceidle)
							{
								initspecialdestroy(board,loop);
							}
							else
							{
								if(board.Spots[Specials[loop].destx,Specials[loop].desty].active==false)
								{
									initspecialspecialmark3destroy(board,loop);
								}
							}
						}
					}
					// Mimic counterpart of the destroyer bomb, with the same wait-then-resolve
					// rules. It ends in initspecialmimic or initspecialmimicdestroy.
					if(Specials[loop].status==specialmimicitem)
					{
						bool allowfinalmove;
						
						piecesstillmoving2=true;
						allowfinalmove=true;
						if(Specials[loop].timer<0.0f)
						{
							if(board.Spots[Specials[loop].destx,Specials[loop].desty].status!=pieceidle)
							{
								allowfinalmove=false;
							}
						}
						if(allowfinalmove)
						{
							movespecialmimicitem(loop);			// move the stored piece in to the right place on the board
						}
						Specials[loop].timer-=Time.deltaTime;
						if(Specials[loop].timer<0.0f)
						{
							if(Specials[loop].addgoop==true)
							{
								addgooptopiece(board,Specials[loop].destx,Specials[loop].desty);
							}
							if(board.Spots[Specials[loop].destx,Specials[loop].desty].status==pieceidle)
							{
								initspecialmimic(board,loop);
							}
							else
							{
								if(board.Spots[Specials[loop].destx,Specials[loop].desty].active==false)
								{
									initspecialmimicdestroy(board,loop);
								}
							}

						}
					}
					// Two-stage hidden-bottle flight. Stage 1 grows the sprite from scale 0 to 0.5
					// over movespeed seconds. Stage 2 follows a bezier path, and when it ends,
					// inithiddenbottle is called and the slot is freed.
					if(Specials[loop].status==specialhidden)
					{
						if(Specials[loop].stage==1)
						{
							Specials[loop].timer+=Time.deltaTime;
							if(Specials[loop].timer>Specials[loop].movespeed)
							{
								Specials[loop].timer=Specials[loop].movespeed;
							}
							// scale this in based on time
							Specials[loop].scale=Specials[loop].timer/Specials[loop].movespeed/2.0f;
							// This localScale is overwritten by the common transform update at the
							// end of the loop while the slot stays active.
							Specials[loop].gobj.transform.localScale=new Vector3(Specials[loop].scale,Specials[loop].scale,0.0f);
							if(Specials[loop].timer>=Specials[loop].movespeed)
							{
								Specials[loop].stage=2;
								Specials[loop].timer=0.0f;
								// Switching to stage 2 replaces movespeed with the stage-2
								// duration and restarts the timer and the curve parameter.
								Specials[loop].movespeed=specialhidden2movespeed;
								Specials[loop].bezierval=0.0f;
							}
						}
						// Stage 2 is tested right after stage 1, so the frame that finishes stage
						// 1 also runs the first stage-2 update.
						if(Specials[loop].stage==2)
						{
							float scaleval,ssval,cval,xval,yval;
							
							Specials[loop].timer+=Time.deltaTime;
							if(Specials[loop].timer>Specials[loop].movespeed)
							{
								Specials[loop].timer=Specials[loop].movespeed;
							}
							
							// scale this in based on time
							if(Specials[loop].timer<Specials[loop].movespeed/2.0f)
							{
								Specials[loop].scale=0.5f+(Specials[loop].bezierval/2.0f);
							}
							else
							{
								Specials[loop].scale=0.5f+((1.0f-Specials[loop].bezierval)/2.0f);
							}
							
							
							// curve get the next position in the list from the bezier curve
							Specials[loop].bezierval=Specials[loop].timer/Specials[loop].movespeed;
							getbezierpoint(loop,Specials[loop].pt,Specials[loop].bezierval,Specials[loop].scale);
							
							// scrxloc/scryloc, as they stand after getbezierpoint, are rotated by
							// rotation degrees with the standard 2D rotation. They are then placed
							// relative to lastscrxloc/lastscryloc, with y subtracted, so positive
							// y points up in curve space.
							scaleval=Specials[loop].rotation*0.017453292f;
							ssval=Mathf.Sin(scaleval);
							cval=Mathf.Cos(scaleval);
							xval=Specials[loop].lastscrxloc+((Specials[loop].scrxloc*cval)-(Specials[loop].scryloc*ssval));
							yval=Specials[loop].lastscryloc-((Specials[loop].scrxloc*ssval)+(Specials[loop].scryloc*cval));
							
							Specials[loop].scrxloc=xval;
							Specials[loop].scryloc=yval;
							if(Specials[loop].timer>=Specials[loop].movespeed)
							{
								inithiddenbottle(loop);
								Specials[loop].active=false;
								Destroy(Specials[loop].gobj,0.0f);
								Specials[loop].gobj=null;
							}
						}
					}
					// Pin flight. Stage 0 grows the sprite to half scale and stage 1 flies the
					// bezier arc, using the same math as the hidden bottle. When the arc ends, the
					// slot is simply freed.
					if(Specials[loop].status==specialpin)
					{
						if(Specials[loop].stage==0)
						{
							Specials[loop].timer+=Time.deltaTime;
							if(Specials[loop].timer>Specials[loop].movespeed)
							{
								Specials[loop].timer=Specials[loop].movespeed;
							}
							// scale this in based on time
							Specials[loop].scale=Specials[loop].timer/Specials[loop].movespeed/2.0f;
							Specials[loop].gobj.transform.localScale=new Vector3(Specials[loop].scale,Specials[loop].scale,1.0f);
							if(Specials[loop].timer>=Specials[loop].movespeed)
							{
								Specials[loop].stage=1;
								Specials[loop].timer=0.0f;
								Specials[loop].movespeed=specialpin1movespeed;
								Specials[loop].bezierval=0.0f;
							}
						}
						if(Specials[loop].stage==1)
						{
							float scaleval,ssval,cval,xval,yval;
							
							Specials[loop].timer+=Time.deltaTime;
							if(Specials[loop].timer>Specials[loop].movespeed)
							{
								Specials[loop].timer=Specials[loop].movespeed;
							}
							// scale this in based on time
							if(Specials[loop].timer<Specials[loop].movespeed/2.0f)
							{
								Specials[loop].scale=0.5f+(Specials[loop].bezierval/2.0f);
							}
							else
							{
								Specials[loop].scale=0.5f+((1.0f-Specials[loop].bezierval)/2.0f);
							}
							
							// curve get the next position in the list from the bezier curve
							Specials[loop].bezierval=Specials[loop].timer/Specials[loop].movespeed;
							getbezierpoint(loop,Specials[loop].pt,Specials[loop].bezierval,Specials[loop].scale);
							
							scaleval=Specials[loop].rotation*0.017453292f;
							ssval=Mathf.Sin(scaleval);
							cval=Mathf.Cos(scaleval);
							xval=Specials[loop].lastscrxloc+((Specials[loop].scrxloc*cval)-(Specials[loop].scryloc*ssval));
							yval=Specials[loop].lastscryloc-((Specials[loop].scrxloc*ssval)+(Specials[loop].scryloc*cval));
							
							Specials[loop].scrxloc=xval;
							Specials[loop].scryloc=yval;

							if(Specials[loop].timer>=Specials[loop].movespeed)
							{
								Specials[loop].active=false;
								Destroy(Specials[loop].gobj,0.0f);
								Specials[loop].gobj=null;
							}
						}
					}
					
					// Tarot boost card state machine: move, then delay for movetime, then spin for
					// specialboosttarotspintime, then fly. Only piecesstillmoving is set here.
					if(Specials[loop].status==specialboosttarot)
					{
						piecesstillmoving=true;
						if(Specials[loop].state==specialboosttarotmove)
						{
							Specials[loop].timer-=Time.deltaTime;
							// move towards the center of the screen
							tvar=Specials[loop].movedistancex/specialboosttarotmovetime;			// make the movement above the number of pieces moved per second
							tvar*=Time.deltaTime;
							Specials[loop].scrxloc+=tvar;
							tvar=Specials[loop].movedistancey/specialboosttarotmovetime;			// make the movement above the number of pieces moved per second
							tvar*=Time.deltaTime;
							Specials[loop].scryloc+=tvar;
							
							if(Specials[loop].timer<=0.0f)
							{
								Specials[loop].state=specialboosttarotdelay;
								Specials[loop].timer=Specials[loop].movetime;
							}
						}
						else
						{
							if(Specials[loop].state==specialboosttarotdelay)
							{
								Specials[loop].timer-=Time.deltaTime;
								if(Specials[loop].timer<=0.0f)
								{
									Specials[loop].state=specialboosttarotspin;
									Specials[loop].timer=specialboosttarotspintime;
								}
							}
							else
							{
								if(Specials[loop].state==specialboosttarotspin)
								{
									Specials[loop].timer-=Time.deltaTime;
									// One full turn over the spin time. rotation is kept below
									// 360, and the same increment is applied to the transform as a
									// relative rotation.
									tvar=360.0f/specialboosttarotspintime;
									tvar*=Time.deltaTime;
									Specials[loop].rotation+=tvar;
									if(Specials[loop].rotation>=360.0f)
									{
										Specials[loop].rotation-=360.0f;
									}
									Specials[loop].gobj.transform.Rotate(0.0f,0.0f,tvar);	// do the rotation in world coords
									if(Specials[loop].timer<=0.0f)
									{
										Specials[loop].state=specialboosttarotfly;
										Specials[loop].timer=specialboosttarotflytime;
										// settarotboostflytospot is called once, on entry to the
										// fly state. The fly movement then uses movedistancex/y
										// spread over specialboosttarotflytime.
										settarotboostflytospot(board,loop);
									}
								}
								else
								{
									if(Specials[loop].state==specialboosttarotfly)
									{
										Specials[loop].timer-=Time.deltaTime;
										tvar=360.0f/specialboosttarotspintime;
										// While flying, the card spins at 1.5 times the spin
										// speed.
										tvar*=Time.deltaTime*1.5f;		// speed it up
										Specials[loop].rotation+=tvar;
										if(Specials[loop].rotation>=360.0f)
										{
											Specials[loop].rotation-=360.0f;
										}
										Specials[loop].gobj.transform.Rotate(0.0f,0.0f,tvar);	// do the rotation in world coords
										// move towards the final spot
										tvar=Specials[loop].movedistancex/specialboosttarotflytime;			// make the movement above the number of pieces moved per second
										tvar*=Time.deltaTime;
										Specials[loop].scrxloc+=tvar;
										tvar=Specials[loop].movedistancey/specialboosttarotflytime;			// make the movement above the number of pieces moved per second
										tvar*=Time.deltaTime;
										Specials[loop].scryloc+=tvar;
										
										if(Specials[loop].timer<=0.0f)
										{
											// On arrival, the boost is created, a card_explode
											// effect is played at the card's screen position, and
											// the slot is freed.
											boosttarotcreate(board,loop);
											
											createeffect(-1,"card_explode",Specials[loop].scrxloc,Specials[loop].scryloc,effectslayer);
											// clean up!
											Specials[loop].active=false;
											Destroy(Specials[loop].gobj,0.0f);
											Specials[loop].gobj=null;
										}
									}
								}
							}
						}
					}
					// In-game variant of the tarot card, which also sets piecesstillmoving2. After
					// moving, it enters specialboosttarotwait, which has no branch here, so the
					// card holds position until its state is changed elsewhere.
					if(Specials[loop].status==specialboosttarotingame)
					{
						piecesstillmoving=true;
						piecesstillmoving2=true;
						if(Specials[loop].state==specialboosttarotmove)
						{
							Specials[loop].timer-=Time.deltaTime;
							// move towards the center of the screen
							tvar=Specials[loop].movedistancex/specialboosttarotmovetime;			// make the movement above the number of pieces moved per second
							tvar*=Time.deltaTime;
							Specials[loop].scrxloc+=tvar;
							tvar=Specials[loop].movedistancey/specialboosttarotmovetime;			// make the movement above the number of pieces moved per second
							tvar*=Time.deltaTime;
							Specials[loop].scryloc+=tvar;
							
							if(Specials[loop].timer<=0.0f)
							{
								Specials[loop].state=specialboosttarotwait;
								Specials[loop].timer=Specials[loop].movetime;
							}
						}
						else
						{
							// This branch handles delay and fly but has no spin case, so a card
							// set to spin does nothing here.
							if(Specials[loop].state==specialboosttarotdelay)
							{
								Specials[loop].timer-=Time.deltaTime;
								if(Specials[loop].timer<=0.0f)
								{
									Specials[loop].state=specialboosttarotspin;
									Specials[loop].timer=specialboosttarotspintime;
								}
							}
							else
							{
								if(Specials[loop].state==specialboosttarotfly)
								{
									Specials[loop].timer-=Time.deltaTime;
									// Spins at 540 degrees per spin time, which is 1.5 turns, and
									// ends with boosttarotcreateingame.
									tvar=540.0f/specialboosttarotspintime;
									tvar*=Time.deltaTime;
									Specials[loop].rotation+=tvar;
									if(Specials[loop].rotation>=360.0f)
									{
										Specials[loop].rotation-=360.0f;
									}
									Specials[loop].gobj.transform.Rotate(0.0f,0.0f,tvar);	// do the rotation in world coords
									// move towards the final spot
									tvar=Specials[loop].movedistancex/specialboosttarotflytime;			// make the movement above the number of pieces moved per second
									tvar*=Time.deltaTime;
									Specials[loop].scrxloc+=tvar;
									tvar=Specials[loop].movedistancey/specialboosttarotflytime;			// make the movement above the number of pieces moved per second
									tvar*=Time.deltaTime;
									Specials[loop].scryloc+=tvar;
									
									if(Specials[loop].timer<=0.0f)
									{
										boosttarotcreateingame(board,loop);
										
										createeffect(-1,"card_explode",Specials[loop].scrxloc,Specials[loop].scryloc,effectslayer);
										// clean up!
										Specials[loop].active=false;
										Destroy(Specials[loop].gobj,0.0f);
										Specials[loop].gobj=null;
									}
								}
							}
						}
					}
					// Runs after every handler, so slots freed this frame skip the transform
					// update. Position goes through convertscreentodisplayxy, and the result is
					// read back from convx/convy.
					if(Specials[loop].active)
					{
						convertscreentodisplayxy(Specials[loop].scrxloc+Specials[loop].xoff,Specials[loop].scryloc+Specials[loop].yoff,1.0f);
						
						if(Specials[loop].gobj!=null)
						{
							// Spiders keep their own depth in scrzloc. Every other special is
							// forced onto specialslayer.
							if(Specials[loop].status!=specialspider)
							{
								Specials[loop].scrzloc=specialslayer;
							}
							Specials[loop].gobj.transform.position=new Vector3(convx,convy,Specials[loop].scrzloc);
							Specials[loop].gobj.transform.localScale=new Vector3(Specials[loop].scale,Specials[loop].scale,1.0f);
							// Alpha is applied as a white tint, so the texture colours are
							// unchanged and only the opacity varies.
							Specials[loop].gobj.GetComponent<Renderer> ().material.color=new Color(1.0f, 1.0f, 1.0f, Specials[loop].alpha);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns a usable slot index, or -1 when all 81 slots exist and are active. Callers must
	/// check for -1 before indexing Specials.
	/// </summary>
	int getspecialindex()
	{
		int loop=0;
		
		// First pass: reuse the lowest existing inactive slot. Only scale, alpha and the offsets
		// are reset. Rotation and every other field keep their old values.
		for(loop=0;loop<81;loop++)
		{
			if(Specials[loop]!=null )
			{
				if(Specials[loop].active==false)
				{
					break;
				}
			}
		}
		// loop equals 81 only when the search found nothing to reuse.
		if(loop!=81)
		{
			Specials[loop].scale=1.0f;
			Specials[loop].alpha=1.0f;
			Specials[loop].xoff=0.0f;
			Specials[loop].yoff=0.0f;
			return loop;
		}
		// Second pass: create an MVSpecial in the first null slot. Only a new slot also gets
		// rotation zeroed and its GameObject rotation reset.
		for(loop=0;loop<81;loop++)
		{
			if(Specials[loop]==null)
			{
				Specials[loop]=new MVSpecial();
				break;
			}
		}
		if(loop==81)
		{
			return -1;
		}
		Specials[loop].scale=1.0f;
		Specials[loop].alpha=1.0f;
		Specials[loop].xoff=0.0f;
		Specials[loop].yoff=0.0f;
		Specials[loop].rotation=0.0f;
		if(Specials[loop].gobj!=null)
		{
			Specials[loop].gobj.transform.localRotation=Quaternion.identity;
		}
		
		return loop;
	}
	
	/// <summary>
	/// Destroys one spot that a line passes through, affecting both items and blocks with a single
	/// removed line. It always returns 0.
	/// </summary>
	int triggerspotline(MVBoard board,int tx,int ty,bool addgoop)
	{
		int removelines;
		
		removelines=1;
		destroypiece(board,tx,ty,powerflagitems+powerflagblocks,removelines,addgoop);
		
		return 0;
	}
	
	/// <summary>
	/// Turns an active, idle spot into a delayed potion explosion. It returns 0 whether or not the
	/// spot was changed. The spot becomes a basic item with its marks cleared, and its piece sprite
	/// is hidden while the potion effect for its item plays at the spot's screen position.
	/// </summary>
	int triggerspotexplodex(MVBoard board,int tx,int ty,bool addgoop)
	{
		if(board.Spots[tx,ty].active==false)
		{
			return 0;
		}
		if(board.Spots[tx,ty].status!=pieceidle)
		{
			return 0;
		}
		
		if(addgoop==true)
		{
			addgooptopiece(board,tx,ty);
		}
		
		board.Spots[tx,ty].status=pieceexplodeexplode;
		board.Spots[tx,ty].itemtype=itemtypebasic;
		board.Spots[tx,ty].timer=pieceexplodepotiontimeset;
		board.Spots[tx,ty].marked=0;
		board.Spots[tx,ty].gobjP.SetActive(false);
		// potioneffects is indexed by the spot's item value, so that value must be inside the
		// effects array.
		createeffect(-1,potioneffects[board.Spots[tx,ty].item],board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc,effectslayer);
		return 0;
	}
	
	/// <summary>
	/// Checks both spots of the swapped pair for idle special1 and special2 pieces. Each one found
	/// is activated with the other spot passed as its partner. Several checks can fire in one call,
	/// and the result is true if any did.
	/// </summary>
	bool checkforspecialmatches(MVBoard board)
	{
		bool foundspecial=false;
		
		if(board.Spots[matchx1,matchy1].active==true)
		{
			if(board.Spots[matchx1,matchy1].status==pieceidle)
			{
				if(board.Spots[matchx1,matchy1].item==itemspecial1 && board.Spots[matchx1,matchy1].itemtype==itemtypespecial1)
				{
					// trigger special 
					activatespecial1(board,matchx1,matchy1,matchx2,matchy2);
					foundspecial=true;
				}
			}
		}
		
		if(board.Spots[matchx2,matchy2].active==true)
		{
			if(board.Spots[matchx2,matchy2].status==pieceidle)
			{
				if(board.Spots[matchx2,matchy2].item==itemspecial1 && board.Spots[matchx2,matchy2].itemtype==itemtypespecial1)
				{
					// trigger special 
					activatespecial1(board,matchx2,matchy2,matchx1,matchy1);
					foundspecial=true;
				}
			}
		}
		
		if(board.Spots[matchx1,matchy1].active==true)
		{
			if(board.Spots[matchx1,matchy1].status==pieceidle)
			{
				if(board.Spots[matchx1,matchy1].item==itemspecial2 && board.Spots[matchx1,matchy1].itemtype==itemtypespecial2)
				{
					// trigger special 
					activatespecial2(board,matchx1,matchy1,matchx2,matchy2);
					foundspecial=true;
				}
			}
		}
		
		if(board.Spots[matchx2,matchy2].active==true)
		{
			if(board.Spots[matchx2,matchy2].status==pieceidle)
			{
				if(board.Spots[matchx2,matchy2].item==itemspecial2 && board.Spots[matchx2,matchy2].itemtype==itemtypespecial2)
				{
					// trigger special 
					activatespecial2(board,matchx2,matchy2,matchx1,matchy1);
					foundspecial=true;
				}
			}
		}
		return foundspecial;
	}
	/// <summary>
	/// Tests the swapped pair for power-up combinations in a fixed order: line with line, explode
	/// with explode, line then explode, and explode then line. The first combination found is
	/// activated and the method returns true. touchedgoop is worked out first, so any combination
	/// inherits goop when either spot has a goop remover.
	/// </summary>
	bool checkforPUmatches(MVBoard board)
	{
		bool touchedgoop=false;
		
		if(board.Spots[matchx1,matchy1].removeactive==true)
		{
			if(board.Spots[matchx1,matchy1].remove==removegoopID)
			{
				touchedgoop=true;
			}
		}
		if(board.Spots[matchx2,matchy2].removeactive==true)
		{
			if(board.Spots[matchx2,matchy2].remove==removegoopID)
			{
				touchedgoop=true;
			}
		}
		
		
		
		// two line PUs together
		if(board.Spots[matchx1,matchy1].active==true)
		{
			if(board.Spots[matchx1,matchy1].status==pieceidle)
			{
				// Only items with values of 8 or less can take part in these combinations.
				if(board.Spots[matchx1,matchy1].item<=8)
				{
					if(board.Spots[matchx1,matchy1].itemtype==itemtypelineLR ||
									board.Spots[matchx1,matchy1].itemtype==itemtypelineUD)
					{
						if(board.Spots[matchx2,matchy2].active==true)
						{
							if(board.Spots[matchx2,matchy2].status==pieceidle)
							{
								if(board.Spots[matchx2,matchy2].item<=8)
								{
									if(board.Spots[matchx2,matchy2].itemtype==itemtypelineLR ||
										board.Spots[matchx2,matchy2].itemtype==itemtypelineUD)
									{
										// Spot 2 is passed first, matching activatePUline's
										// parameter order.
										activatePUline(board,matchx2,matchy2,matchx1,matchy1,touchedgoop);						        
										return true;
									}
								}
							}
						}
					}
				}
			}
		}
		// two explode PUs together
		if(board.Spots[matchx1,matchy1].active==true)
		{
			if(board.Spots[matchx1,matchy1].status==pieceidle)
			{
				if(board.Spots[matchx1,matchy1].item<=8)
				{
					if(board.Spots[matchx1,matchy1].itemtype==itemtypeexplode)
					{
						if(board.Spots[matchx2,matchy2].active==true)
						{
							if(board.Spots[matchx2,matchy2].status==pieceidle)
							{
								if(board.Spots[matchx2,matchy2].item<=8)
								{
									if(board.Spots[matchx2,matchy2].itemtype==itemtypeexplode)
									{
										activatePUexplode(board,matchx2,matchy2,matchx1,matchy1,touchedgoop);						        
										return true;
									}
								}
							}
						}
					}
				}
			}
		}
		// line+explode PUs together
		if(board.Spots[matchx1,matchy1].active==true)
		{
			if(board.Spots[matchx1,matchy1].status==pieceidle)
			{
				if(board.Spots[matchx1,matchy1].item<=8)
				{
					if(board.Spots[matchx1,matchy1].itemtype==itemtypelineLR ||
									board.Spots[matchx1,matchy1].itemtype==itemtypelineUD)
					{
						if(board.Spots[matchx2,matchy2].active==true)
						{
							if(board.Spots[matchx2,matchy2].status==pieceidle)
							{
								if(board.Spots[matchx2,matchy2].item<=8)
								{
									if(board.Spots[matchx2,matchy2].itemtype==itemtypeexplode)
									{
										// Both mixed orders call activatePUcombo with spot 2
										// first, whichever of the two is the line piece.
										activatePUcombo(board,matchx2,matchy2,matchx1,matchy1,touchedgoop);						        
										return true;
									}
								}
							}
						}
					}
				}
			}
		}
		// line+explode PUs together
		if(board.Spots[matchx1,matchy1].active==true)
		{
			if(board.Spots[matchx1,matchy1].status==pieceidle)
			{
				if(board.Spots[matchx1,matchy1].item<=8)
				{
					if(board.Spots[matchx1,matchy1].itemtype==itemtypeexplode)
					{
						if(board.Spots[matchx2,matchy2].active==true)
						{
							if(board.Spots[matchx2,matchy2].status==pieceidle)
							{
								if(board.Spots[matchx2,matchy2].item<=8)
								{
									if(board.Spots[matchx2,matchy2].itemtype==itemtypelineLR ||
									board.Spots[matchx2,matchy2].itemtype==itemtypelineUD)
									{
										activatePUcombo(board,matchx2,matchy2,matchx1,matchy1,touchedgoop);						        
										return true;
									}
								}
							}
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The parameters shadow the shared match fields. Special pieces at both spots are triggered
	/// before either spot is destroyed. Each spot is then destroyed as a single line that affects
	/// items and blocks.
	/// </summary>
	void activatePUline(MVBoard board,int matchx2,int matchy2,int matchx1,int matchy1,bool addgoop)
	{
		checktriggerspecialpieces(board,matchx1,matchy1,addgoop);
		checktriggerspecialpieces(board,matchx2,matchy2,addgoop);
		destroypiece(board,matchx1,matchy1,powerflagitems+powerflagblocks,1,addgoop);
		destroypiece(board,matchx2,matchy2,powerflagitems+powerflagblocks,1,addgoop);
	}
}
