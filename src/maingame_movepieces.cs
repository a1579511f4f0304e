/*
 * Advances each board spot's animation and state machine by one frame, then runs follow-up board
 * logic in stages that stop as soon as a shared progress flag shows work still under way. The
 * stages are landing bounces, straight and diagonal drops, refills, match handling and the no-move
 * check. piecesstillmoving is raised by any active non-idle spot. piecesstillmoving2 marks work
 * that must finish before bounces, drops and refills may start. Spot status values act as states,
 * and each handler moves a spot on by rewriting its status. When a swap finishes, checkformatch
 * asks findamatch whether the move made a match; it then either charges the move or starts
 * swappieces on the same two spots again.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public partial class maingame : MonoBehaviour, IStoreListener {
/// <summary>
/// Per-frame driver. The scan reads and writes spot state through both the spots and board.Spots
/// arrays. The calls after the loop work on the GameBoard field, except checkfreepieces,
/// isthereamove, initshuffle and checkpinsatbottom, which take the board parameter.
/// </summary>
private void handlemovepieces(MVBoard board, MVSpot[,] spots)
	{
		Int32 x, y, sx;
		System.Single amt, scrx, scry;
		Int32 cnt;
		// Counts swapping pieces that reach their target during this call. It restarts at zero on
		// every call, so the cnt==2 test only passes when both swapping pieces arrive in the same
		// frame.
		cnt=0;

		// Both flags are rebuilt from scratch each frame, so they only reflect work found during
		// this pass.
		piecesstillmoving=false;
		piecesstillmoving2=false;
		// Swap speed is one piece-texture width per 0.1 seconds, scaled by frame time. For
		// example, a width of 100 at deltaTime 0.02 gives 1000 * 0.02 = 20 units per frame, so a
		// 100-unit swap takes five frames.
		scrx=texturepieces[0].width/0.1F;
		scrx*=Time.deltaTime;

		// Every status test below is a separate if, not an else-if. A status written by one branch
		// through spots can therefore be handled by a later branch in the same pass, and the order
		// of the blocks matters.
		for(y=0; y<11; y++)
			{
			for(x=0; x<11; x++)
				{
				if(board.Spots[x,y].status==piecetransformtopoison)
					{
					handletransformpiecetopoison(board, x, y);
					}

				if(board.Spots[x,y].status==piecedestroyerform)
					{
					piecesstillmoving=true;
					piecesstillmoving2=true;
					handledestroyerform(board, x, y);
					}

				if(board.Spots[x,y].status==piecemimicform)
					{
					piecesstillmoving=true;
					piecesstillmoving2=true;
					handlemimicform(board, x, y);
					}

				// Goop holds piecesstillmoving2 only while its scale is under 0.4. Drops and
				// refills can resume while it finishes growing to full size over maxscorescale
				// seconds.
				if(board.Spots[x,y].miscstatus==miscgrowgoop)
					{
					if(board.Spots[x,y].miscscale<0.4F)
						piecesstillmoving2=true;

					board.Spots[x,y].miscscale+=Time.deltaTime/maxscorescale;
					if(board.Spots[x,y].miscscale>1)
						{
						board.Spots[x,y].miscscale=1;
						board.Spots[x,y].miscstatus=miscnone;
						}

					board.Spots[x,y].gobjRemove.transform.localScale=new Vector3(board.Spots[x,y].miscscale,board.Spots[x,y].miscscale,1);
					}

				// A web blocks the follow-up stages for its whole growth, which takes 0.5 seconds
				// from a scale of 0.
				if(board.Spots[x,y].miscstatus==miscgrowweb)
					{
					piecesstillmoving2=true;

					board.Spots[x,y].miscscale+=Time.deltaTime/0.5F;
					if(board.Spots[x,y].miscscale>1)
						{
						board.Spots[x,y].miscscale=1;
						board.Spots[x,y].miscstatus=miscnone;
						}

					board.Spots[x,y].gobjRemove.transform.localScale=new Vector3(board.Spots[x,y].miscscale,board.Spots[x,y].miscscale,1);
					}

				// Only open, active spots that are not idle animate here, and any such spot marks
				// the board as still moving.
				if(spots[x,y].wall==wallisopen)
					{
					if(spots[x,y].status!=pieceidle)
					if(spots[x,y].active==true)
					{
					piecesstillmoving=true;

					// A delayed spot waits out its timer, then empties itself and hides its
					// object.
					if(spots[x,y].status==piecedelay)
						{
						piecesstillmoving2=true;

						spots[x,y].timer-=Time.deltaTime;
						if(spots[x,y].timer<0)
							{
							spots[x,y].active=false;
							spots[x,y].status=nopiece;

							spots[x,y].gobjP.SetActive(false);
							}
						}


					if(spots[x,y].status==piecemarkedspecial3)
						{
						piecesstillmoving2=true;

						handlespecial3(board, x,y);
						}

					if(spots[x,y].status==piecemarkedspecial4)
						{
						piecesstillmoving2=true;
						handlespecial4(board, x,y);
						}

					if(spots[x,y].status==piecemarkedspecial5)
						{
						piecesstillmoving2=true;
						handlespecial5(board, x,y);
						}

					if(spots[x,y].status==piecedestroyerexplode)
						{
						piecesstillmoving2=true;
						handledestroyerexplode(board, x,y);
						}
					if(spots[x,y].status==piecemimicexplode)
						{
						piecesstillmoving2=true;
						handlemimicexplode(board, x,y);
						}

					// Stage 0 is a one-frame setup. It resets the item to basic, starts the
					// stage-1 timer, shows the piece at scale 0 and plays the sound; the stage-1
					// block below then handles the spot.
					if(spots[x,y].status==piecetransformsnakeUD0)
						{
						piecesstillmoving2=true;
						board.Spots[x,y].active=true;
						board.Spots[x,y].status=piecetransformsnakeUD1;
						board.Spots[x,y].itemtype=itemtypebasic;
						board.Spots[x,y].itemplus=itemplusbasic;
						board.Spots[x,y].timer=itemtypetransformsnakeLRUD1time;
						setpiecetexture(board, x,y,board.Spots[x,y].item,0,true);
						board.Spots[x,y].scale=0;

						playsound(5);
						}

					// Stage 1 waits for its timer. It then starts the stage-2 timer and hands off
					// to createtransformsnakeUD2. The LR and skull chains below follow the same
					// pattern.
					if(spots[x,y].status==piecetransformsnakeUD1)
						{
						piecesstillmoving2=true;

						spots[x,y].timer-=Time.deltaTime;
						if(spots[x,y].timer<0)
							{
							board.Spots[x,y].active=true;
							board.Spots[x,y].status=piecetransformsnakeUD2;
							board.Spots[x,y].itemtype=itemtypebasic;
							board.Spots[x,y].itemplus=itemplusbasic;
							board.Spots[x,y].timer=itemtypetransformsnakeLRUD2time;

							createtransformsnakeUD2(board, x,y);
							}
						}

					if(spots[x,y].status==piecetransformsnakeUD2)
						{
						piecesstillmoving2=true;

						handletransformsnakeUD2(board, x,y);
						}

					if(spots[x,y].status==piecetransformsnakeUD3)
						{
						piecesstillmoving2=true;

						handletransformsnakeUD3(board, x,y);
						}


					if(spots[x,y].status==piecetransformsnakeLR0)
						{
						piecesstillmoving2=true;
						board.Spots[x,y].active=true;
						board.Spots[x,y].status=piecetransformsnakeLR1;
						board.Spots[x,y].itemtype=itemtypebasic;
						board.Spots[x,y].itemplus=itemplusbasic;
						board.Spots[x,y].timer=itemtypetransformsnakeLRUD1time;
						setpiecetexture(board, x,y,board.Spots[x,y].item,0,true);
						board.Spots[x,y].scale=0;

						playsound(5);
						}

					if(spots[x,y].status==piecetransformsnakeLR1)
						{
						piecesstillmoving2=true;

						spots[x,y].timer-=Time.deltaTime;
						if(spots[x,y].timer<0)
							{
							board.Spots[x,y].active=true;
							board.Spots[x,y].status=piecetransformsnakeLR2;
							board.Spots[x,y].itemtype=itemtypebasic;
							board.Spots[x,y].itemplus=itemplusbasic;
							board.Spots[x,y].timer=itemtypetransformsnakeLRUD2time;

							createtransformsnakeLR2(board, x,y);
							}
						}

					if(spots[x,y].status==piecetransformsnakeLR2)
						{
						piecesstillmoving2=true;

						handletransformsnakeLR2(board, x,y);
						}

					if(spots[x,y].status==piecetransformsnakeLR3)
						{
						piecesstillmoving2=true;

						handletransformsnakeLR3(board, x,y);
						}


					if(spots[x,y].status==piecetransformskull0)
						{
						piecesstillmoving2=true;
						board.Spots[x,y].active=true;
						board.Spots[x,y].status=piecetransformskull1;
						board.Spots[x,y].itemtype=itemtypebasic;
						board.Spots[x,y].itemplus=itemplusbasic;
						board.Spots[x,y].timer=itemtypetransformskull1time;
						setpiecetexture(board, x,y,board.Spots[x,y].item,0,true);
						board.Spots[x,y].scale=0;

						playsound(5);
						}

					if(spots[x,y].status==piecetransformskull1)
						{
						piecesstillmoving2=true;

						spots[x,y].timer-=Time.deltaTime;
						if(spots[x,y].timer<0)
							{
							board.Spots[x,y].active=true;
							board.Spots[x,y].status=piecetransformskull2;
							board.Spots[x,y].itemtype=itemtypebasic;
							board.Spots[x,y].itemplus=itemplusbasic;
							board.Spots[x,y].timer=itemtypetransformskull2time;

							createtransformskull2(board, x,y);
							}
						}

					if(spots[x,y].status==piecetransformskull2)
						{
						piecesstillmoving2=true;

						handletransformskull2(board, x,y);
						}

					if(spots[x,y].status==piecetransformskull3)
						{
						piecesstillmoving2=true;

						handletransformskull3(board, x,y);
						}


					// The status is forced to idle before the trigger check and again before
					// destroypiece, so whatever checktriggerspecialpieces leaves in the status
					// does not survive. The spot always ends empty and hidden.
					if(spots[x,y].status==piecespecial1LRUD)
						{
						Boolean goop;

						piecesstillmoving2=true;

						spots[x,y].status=pieceidle;
						goop=false;
						// Goop is true only when the spot has an active removable whose id equals
						// removegoopID. The same flag goes to both the trigger check and
						// destroypiece.
						if(spots[x,y].removeactive)
							if(spots[x,y].remove==removegoopID)
								goop=true;

						checktriggerspecialpieces(board, x,y,goop);

						spots[x,y].status=pieceidle;

						destroypiece(board, x,y,powerflagitems+powerflagblocks,1,goop);

						spots[x,y].active=false;
						spots[x,y].status=nopiece;
						spots[x,y].gobjP.SetActive(false);
						killPUeffects(board, x,y);
						}

					if(spots[x,y].status==piecespecial1Explode)
						{
						Boolean goop;

						piecesstillmoving2=true;

						spots[x,y].status=pieceidle;
						goop=false;
						if(spots[x,y].removeactive)
							if(spots[x,y].remove==removegoopID)
								goop=true;

						checktriggerspecialpieces(board, x,y,goop);

						spots[x,y].status=pieceidle;

						destroypiece(board, x,y,powerflagitems+powerflagblocks,1,goop);

						spots[x,y].active=false;
						spots[x,y].status=nopiece;
						spots[x,y].gobjP.SetActive(false);
						killPUeffects(board, x,y);
						}

					// Line explosions wait for the spot's own timer before destroying. This
					// staggers the pieces along a line by whatever timers were assigned to them.
					if(spots[x,y].status==pieceexplodeline)
						{
						Boolean goop;

						piecesstillmoving2=true;

						spots[x,y].timer-=Time.deltaTime;
						if(spots[x,y].timer<0)
							{
							goop=false;
							if(spots[x,y].removeactive)
								if(spots[x,y].remove==removegoopID)
									goop=true;

							spots[x,y].status=pieceidle;

							destroypiece(board, x,y,powerflagitems+powerflagblocks,1,goop);

							spots[x,y].active=false;
							spots[x,y].status=nopiece;
							spots[x,y].gobjP.SetActive(false);
							killPUeffects(board, x,y);
							}

						}

					if(spots[x,y].status==pieceexplodeexplode)
						{
						Boolean goop;

						piecesstillmoving2=true;

						spots[x,y].timer-=Time.deltaTime;
						if(spots[x,y].timer<0)
							{
							goop=false;
							if(spots[x,y].removeactive)
								if(spots[x,y].remove==removegoopID)
									goop=true;

							spots[x,y].status=pieceidle;

							destroypiece(board, x,y,powerflagitems+powerflagblocks,1,goop);

							spots[x,y].active=false;
							spots[x,y].status=nopiece;
							spots[x,y].gobjP.SetActive(false);
							killPUeffects(board, x,y);
							}
						}

					// movespeed is the time to fall one piece height. For example, a height of 100
					// with movespeed 0.2 gives 500 per second, or 10 units at deltaTime 0.02.
					if(spots[x,y].status==piecemovedown)
						{
						amt=texturepieces[0].height/spots[x,y].movespeed;
						amt*=Time.deltaTime;

						spots[x,y].scryloc+=amt;

						// movespeed shrinks by a fixed amount each frame until it reaches the
						// minimum, so the fall speeds up the longer it lasts.
						if(spots[x,y].movespeed>pieceslidetimesetmin)
							spots[x,y].movespeed-=pieceslidetimeamount;

						if(spots[x,y].scryloc>spots[x,y].finalyloc)
							{
							spots[x,y].scryloc=spots[x,y].finalyloc;
							spots[x,y].status=pieceidle;

							// checkteleportpiece may give the spot a new status. Only a spot still
							// idle becomes bounce-pending, and bounce-pending is only handled by
							// handlebouncepending after the loop.
							checkteleportpiece(board, x,y);

							if(spots[x,y].status==pieceidle)
								spots[x,y].status=piecebouncepending;

							killPUeffects(board, x,y);

							setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);
							}
						}

					// The falling half is tested before the rising half, so the pieceland1 to
					// pieceland2 switch below is only acted on next frame.
					if(spots[x,y].status==pieceland2)
						{
						amt=piecelandamount/piecelandtime;
						amt*=Time.deltaTime;

						spots[x,y].landval-=amt;
						if(spots[x,y].landval<0)
							{
							spots[x,y].landval=0;
							spots[x,y].status=pieceidle;
							}
						}

					// landval rises to piecelandamount and then falls back to 0. Each half takes
					// about piecelandtime seconds, so a bounce lasts roughly twice that.
					if(spots[x,y].status==pieceland1)
						{
						amt=piecelandamount/piecelandtime;
						amt*=Time.deltaTime;

						spots[x,y].landval+=amt;
						if(spots[x,y].landval>piecelandamount)
							spots[x,y].status=pieceland2;
						}

					// Diagonal falls move x by the same amount as y, clamped at finalxloc. sx
					// records the direction so the landing becomes a left or right bounce-pending.
					if(spots[x,y].status==piecemovediag)
						{
						amt=texturepieces[0].height/spots[x,y].movespeed;
						amt*=Time.deltaTime;

						spots[x,y].scryloc+=amt;

	// When x already equals finalxloc, the else branch runs. It adds amt, clamps straight back,
	// and picks the right-diagonal bounce.
	if(spots[x,y].scrxloc>spots[x,y].finalxloc)
		{
		spots[x,y].scrxloc-=amt;

		if(spots[x,y].scrxloc<spots[x,y].finalxloc)
			spots[x,y].scrxloc=spots[x,y].finalxloc;

		sx=piecebouncependingDL;
		}
	else
		{
		spots[x,y].scrxloc+=amt;

		if(spots[x,y].scrxloc>spots[x,y].finalxloc)
			spots[x,y].scrxloc=spots[x,y].finalxloc;

		sx=piecebouncependingDR;
		}

						if(spots[x,y].scryloc>spots[x,y].finalyloc)
							{
							spots[x,y].scryloc=spots[x,y].finalyloc;
							spots[x,y].status=pieceidle;

							checkteleportpiece(board, x,y);

							if(spots[x,y].status==pieceidle)
								spots[x,y].status=sx;

							killPUeffects(board, x,y);

							setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);
							}
						}

					// The swap source is redrawn every frame while moving and once more on
					// arrival. The offset passed to triggermerge matches the direction of travel,
					// here (0, 1) for down.
					if(spots[x,y].status==pieceswapsourcedown)
						{
						spots[x,y].scryloc+=scrx;

						killPUeffects(board, x,y);
						setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

						if(spots[x,y].scryloc>spots[x,y].finalyloc)
							{
							spots[x,y].scryloc=spots[x,y].finalyloc;

							killPUeffects(board, x,y);
							setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

							spots[x,y].status=pieceidle;
							cnt++;

							// Merge and special swaps call triggermerge only if the source is the
							// first arrival this frame. Otherwise the source falls through to
							// checkformatch at cnt==2. Which piece counts first follows the
							// row-by-row scan order of the two spots.
							if(swaptype==swaptypemerge && matchtempswap && cnt==1)
								triggermerge(board,x,y,0,1);
							else if(swaptype==swaptypespecial1 && matchtempswap && cnt==1)
								triggermerge(board,x,y,0,1);
							else if(swaptype==swaptypespecial2 && matchtempswap && cnt==1)
								triggermerge(board,x,y,0,1);
							else if(swaptype==swaptypespecial3 && matchtempswap && cnt==1)
								triggermerge(board,x,y,0,1);
							else if(swaptype==swaptypespecial4 && matchtempswap && cnt==1)
								triggermerge(board,x,y,0,1);
							else if(swaptype==swaptypespecial5 && matchtempswap && cnt==1)
								triggermerge(board,x,y,0,1);
							else if(matchtempswap && cnt==2)
								checkformatch(board);
							}
						}

					if(spots[x,y].status==pieceswapsourceup)
						{
						spots[x,y].scryloc-=scrx;

						killPUeffects(board, x,y);
						setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

						if(spots[x,y].scryloc<spots[x,y].finalyloc)
							{
							spots[x,y].scryloc=spots[x,y].finalyloc;

							killPUeffects(board, x,y);
							setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

							spots[x,y].status=pieceidle;
							cnt++;

							if(swaptype==swaptypemerge && matchtempswap && cnt==1)
								triggermerge(board,x,y,0,-1);
							else if(swaptype==swaptypespecial1 && matchtempswap && cnt==1)
								triggermerge(board,x,y,0,-1);
							else if(swaptype==swaptypespecial2 && matchtempswap && cnt==1)
								triggermerge(board,x,y,0,-1);
							else if(swaptype==swaptypespecial3 && matchtempswap && cnt==1)
								triggermerge(board,x,y,0,-1);
							else if(swaptype==swaptypespecial4 && matchtempswap && cnt==1)
								triggermerge(board,x,y,0,-1);
							else if(swaptype==swaptypespecial5 && matchtempswap && cnt==1)
								triggermerge(board,x,y,0,-1);
							else if(matchtempswap && cnt==2)
								checkformatch(board);
							}
						}

					if(spots[x,y].status==pieceswapsourceleft)
						{
						spots[x,y].scrxloc-=scrx;

						killPUeffects(board, x,y);
						setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

						if(spots[x,y].scrxloc<spots[x,y].finalxloc)
							{
							spots[x,y].scrxloc=spots[x,y].finalxloc;

							killPUeffects(board, x,y);
							setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

							spots[x,y].status=pieceidle;
							cnt++;

							if(swaptype==swaptypemerge && matchtempswap && cnt==1)
								triggermerge(board,x,y,-1,0);
							else if(swaptype==swaptypespecial1 && matchtempswap && cnt==1)
								triggermerge(board,x,y,-1,0);
							else if(swaptype==swaptypespecial2 && matchtempswap && cnt==1)
								triggermerge(board,x,y,-1,0);
							else if(swaptype==swaptypespecial3 && matchtempswap && cnt==1)
								triggermerge(board,x,y,-1,0);
							else if(swaptype==swaptypespecial4 && matchtempswap && cnt==1)
								triggermerge(board,x,y,-1,0);
							else if(swaptype==swaptypespecial5 && matchtempswap && cnt==1)
								triggermerge(board,x,y,-1,0);
							else if(matchtempswap && cnt==2)
								checkformatch(board);
							}
						}

					if(spots[x,y].status==pieceswapsourceright)
						{
						spots[x,y].scrxloc+=scrx;

						killPUeffects(board, x,y);
						setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

						if(spots[x,y].scrxloc>spots[x,y].finalxloc)
							{
							spots[x,y].scrxloc=spots[x,y].finalxloc;

							killPUeffects(board, x,y);
							setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

							spots[x,y].status=pieceidle;
							cnt++;

							if(swaptype==swaptypemerge && matchtempswap && cnt==1)
								triggermerge(board,x,y,1,0);
							else if(swaptype==swaptypespecial1 && matchtempswap && cnt==1)
								triggermerge(board,x,y,1,0);
							else if(swaptype==swaptypespecial2 && matchtempswap && cnt==1)
								triggermerge(board,x,y,1,0);
							else if(swaptype==swaptypespecial3 && matchtempswap && cnt==1)
								triggermerge(board,x,y,1,0);
							else if(swaptype==swaptypespecial4 && matchtempswap && cnt==1)
								triggermerge(board,x,y,1,0);
							else if(swaptype==swaptypespecial5 && matchtempswap && cnt==1)
								triggermerge(board,x,y,1,0);
							else if(matchtempswap && cnt==2)
								checkformatch(board);
							}
						}

					// The other piece of a swap only adds to the arrival count and can only
					// trigger checkformatch when it arrives second.
					if(spots[x,y].status==pieceswapotherdown)
						{
						spots[x,y].scryloc+=scrx;

						killPUeffects(board, x,y);
						setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

						if(spots[x,y].scryloc>spots[x,y].finalyloc)
							{
							spots[x,y].scryloc=spots[x,y].finalyloc;

							killPUeffects(board, x,y);
							setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

							spots[x,y].status=pieceidle;
							cnt++;

							if(matchtempswap && cnt==2)
								checkformatch(board);
							}
						}

					if(spots[x,y].status==pieceswapotherup)
						{
						spots[x,y].scryloc-=scrx;

						killPUeffects(board, x,y);
						setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

						if(spots[x,y].scryloc<spots[x,y].finalyloc)
							{
							spots[x,y].scryloc=spots[x,y].finalyloc;

							killPUeffects(board, x,y);
							setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

							spots[x,y].status=pieceidle;
							cnt++;

							if(matchtempswap && cnt==2)
								checkformatch(board);
							}
						}

					if(spots[x,y].status==pieceswapotherleft)
						{
						spots[x,y].scrxloc-=scrx;

						killPUeffects(board, x,y);
						setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

						if(spots[x,y].scrxloc<spots[x,y].finalxloc)
							{
							spots[x,y].scrxloc=spots[x,y].finalxloc;

							killPUeffects(board, x,y);
							setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

							spots[x,y].status=pieceidle;
							cnt++;

							if(matchtempswap && cnt==2)
								checkformatch(board);
							}
						}

					if(spots[x,y].status==pieceswapotherright)
						{
						spots[x,y].scrxloc+=scrx;

						killPUeffects(board, x,y);
						setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

						if(spots[x,y].scrxloc>spots[x,y].finalxloc)
							{
							spots[x,y].scrxloc=spots[x,y].finalxloc;

							killPUeffects(board, x,y);
							setpiecetexture(board, x,y,board.Spots[x,y].item+board.Spots[x,y].itemplus,0,true);

							spots[x,y].status=pieceidle;
							cnt++;

							if(matchtempswap && cnt==2)
								checkformatch(board);
							}
						}

					// The spot moves by its stored shuffle distance spread over pieceshuffletime
					// seconds. It publishes its position through shuffleindex until its timer runs
					// out.
					if(spots[x,y].status==pieceshuffleout)
						{
						amt=board.Spots[x,y].shufflexdist/pieceshuffletime;
						amt*=Time.deltaTime;
						spots[x,y].scrxloc+=amt;

						amt=board.Spots[x,y].shuffleydist/pieceshuffletime;
						amt*=Time.deltaTime;
						spots[x,y].scryloc+=amt;

						shufflescrxloc[board.Spots[x,y].shuffleindex]=spots[x,y].scrxloc;
						shufflescryloc[board.Spots[x,y].shuffleindex]=spots[x,y].scryloc;

						board.Spots[x,y].timer-=Time.deltaTime;

						if(board.Spots[x,y].timer<0)
							{
							spots[x,y].status=pieceshuffleidle;
							board.Spots[x,y].shufflexo=-999;
							// The integer Random.Range excludes its upper bound, so the rotation
							// is 0 to 359.
							board.Spots[x,y].shufflerotation=UnityEngine.Random.Range(0, 360);
							}
						}

					// On expiry, the screen position snaps to the grid cell so that time-step
					// error cannot leave the piece off-centre.
					if(spots[x,y].status==pieceshufflein)
						{
						amt=board.Spots[x,y].shufflexdist/pieceshuffletime;
						amt*=Time.deltaTime;
						spots[x,y].scrxloc+=amt;

						amt=board.Spots[x,y].shuffleydist/pieceshuffletime;
						amt*=Time.deltaTime;
						spots[x,y].scryloc+=amt;

						shufflescrxloc[board.Spots[x,y].shuffleindex]=spots[x,y].scrxloc;
						shufflescryloc[board.Spots[x,y].shuffleindex]=spots[x,y].scryloc;

						board.Spots[x,y].timer-=Time.deltaTime;

						if(board.Spots[x,y].timer<0)
							{
							spots[x,y].status=pieceidle;
							// The cell centre is offset by (x - 1) cells plus half a cell. For
							// example, x = 3 lands 2.5 board widths right of gameboardscreenx -
							// 504.
							board.Spots[x,y].scrxloc=gameboardscreenx-504+(boardwidth/2)+(x-1)*boardwidth;
							board.Spots[x,y].scryloc=gameboardscreeny-504+(boardheight/2)+(y-1)*boardheight;
							}
						}

					// A spawning piece falls like a dropping piece. Its size depends on where it
					// is relative to the spawn spot's row.
					if(spots[x,y].status==piecespawn)
						{
						amt=texturepieces[0].height/spots[x,y].movespeed;
						amt*=Time.deltaTime;

						spots[x,y].scryloc+=amt;

						if(spots[x,y].movespeed>pieceslidetimesetmin)
							spots[x,y].movespeed-=pieceslidetimeamount;

						// scry is computed from the spawn spot's yloc and scrx is half a cell
						// above it. Above scrx the piece is flat (sizey 0), between the two it
						// grows, and below scry it is full size.
						scry=gameboardscreeny-616+(boardheight/2)+spots[spots[x,y].spawnxloc,spots[x,y].spawnyloc].yloc*boardheight;
						scrx=scry-boardheight/2;

						if(spots[x,y].scryloc<scrx)
							{
							spots[x,y].sizex=1;
							spots[x,y].sizey=0;
							}
						else
						if(spots[x,y].scryloc>=scrx && spots[x,y].scryloc<=scry)
							{
							// Growth is linear over half a cell. For example, with boardheight 100
							// a piece 25 units past scrx gets size 0.5.
							scrx=spots[x,y].scryloc-scrx;
							spots[x,y].sizey=scrx/(boardheight/2);
							spots[x,y].sizex=spots[x,y].sizey;
							}
						else
							{
							spots[x,y].sizex=1;
							spots[x,y].sizey=1;
							}

						if(spots[x,y].scryloc>spots[x,y].finalyloc)
							{
							spots[x,y].scryloc=spots[x,y].finalyloc;
							spots[x,y].status=piecebouncepending;
							}

						}

					// A teleporting piece keeps falling while it shrinks at the exit and then
					// grows again at the spawn spot.
					if(spots[x,y].status==pieceteleport)
						{
						amt=texturepieces[0].height/spots[x,y].movespeed;
						amt*=Time.deltaTime;

						spots[x,y].scryloc+=amt;

						// The exit band runs from scrx down to half a cell below it, and the size
						// shrinks from 1 to 0 across that band.
						if(spots[x,y].substatus==subpieceteleportout)
							{
							scrx=gameboardscreeny-616+(boardheight/2)+spots[spots[x,y].fadexloc,spots[x,y].fadeyloc].yloc*boardheight;
							scry=scrx+(boardheight/2);

							if(spots[x,y].scryloc>=scrx && spots[x,y].scryloc<=scry)
								{
								scrx=spots[x,y].scryloc-scrx;
								spots[x,y].sizey=1-(scrx/(boardheight/2));
								spots[x,y].sizex=spots[x,y].sizey;
								}
							else
								{
								// Any position outside the band, above it as well as below,
								// switches the piece straight to the entry phase at size 0.
								spots[x,y].sizey=0;
								spots[x,y].substatus=subpieceteleportin;
								}
							}
						else
							{
							scry=gameboardscreeny-616+(boardheight/2)+spots[spots[x,y].spawnxloc,spots[x,y].spawnyloc].yloc*boardheight;
							scrx=scry-boardheight/2;

							if(spots[x,y].scryloc<scrx)
								{
								spots[x,y].sizex=1;
								spots[x,y].sizey=0;
								}
							else
							if(spots[x,y].scryloc>=scrx && spots[x,y].scryloc<=scry)
								{
								scrx=spots[x,y].scryloc-scrx;
								spots[x,y].sizey=scrx/(boardheight/2);
								spots[x,y].sizex=spots[x,y].sizey;
								}
							else
								{
								spots[x,y].sizex=1;
								spots[x,y].sizey=1;
								}

							if(spots[x,y].scryloc>spots[x,y].finalyloc)
								{
								spots[x,y].scryloc=spots[x,y].finalyloc;
								spots[x,y].status=piecebouncepending;
								}
							}
						}

					}//active check
				}
			}
		}

	// Specials and scores update every frame, even while pieces are still moving.
	handlespecials(GameBoard);

	handlescores();

	// Bounces, drops and refills wait until no piecesstillmoving2 work is left.
	if(piecesstillmoving2==true)
		return;

	handlebouncepending(GameBoard);
	droppieces(GameBoard);
	fillpieces(GameBoard);

	// The flags are tested again after each stage, so a stage that sets either flag ends this
	// frame's chain early.
	if(piecesstillmoving==true || piecesstillmoving2==true)
		return;

	// The two diagonal passes alternate direction through nextdiag, which toggles between 0 and 1.
	// Neither side is always favoured.
	if(nextdiag==0)
		droppiecesdiagright(GameBoard);
	else
		droppiecesdiagleft(GameBoard);
	nextdiag=1-nextdiag;

	if(piecesstillmoving==true || piecesstillmoving2==true)
		return;

	if(nextdiag==0)
		droppiecesdiagright(GameBoard);
	else
		droppiecesdiagleft(GameBoard);
	nextdiag=1-nextdiag;

	if(piecesstillmoving==true)
		return;

	// Each batch of matches found on a settled board raises the multiplier and cascadeaddcolor.
	triggermatch(GameBoard);
	if(matchcount!=0)
		{
		GameBoard.Mult++;
		cascadeaddcolor++;
		handlematches(GameBoard);
		}
	checkfreepieces(board);

	if(piecesstillmoving==true)
		return;

	// The shuffle or out-of-moves path only runs in play state with a zero moving count. It tries
	// a shuffle first and ends with no moves left only when no shuffle is possible.
	if(piecesstillmovingcount==0 && gamestate==gamestateplay)
		if(isthereamove(board)==false)
			{
			if(isthereashuffle(board)==true)
				{
				checkcontextpopup(tutorialcontextshuffle, false);
				initshuffle(board);
				playsound(18);
				}
			else
				{
				initnomovesleft(true);
				}
			}

	// The pins check runs whenever the frame gets this far, whether or not a move exists.
	if(board.Type==boardtypepins)
		checkpinsatbottom(board);
	}

	/// <summary>
	/// Resolves pieces waiting to bounce. Each one first tries to keep falling straight, then
	/// diagonally, and starts the pieceland1 bounce only when nothing moved it.
	/// </summary>
	private void handlebouncepending(MVBoard board)
		{
		Int32 x,y;

		// Rows are scanned from 9 up to 1, so rows 0 and 10 are never checked. Lower pieces are
		// resolved before the pieces above them.
		for(y=9;y>0;y--)
			{
			for(x=0;x<11;x++)
				{
				// A piece that arrived by a right diagonal only retries right, and a left one only
				// retries left. This keeps it on its diagonal path.
				if(board.Spots[x,y].status==piecebouncependingDR)
					{
					board.Spots[x,y].status=pieceidle;

					checkdroppiecepending(board,x,y);
					if(board.Spots[x,y].status==pieceidle)
						{
						checkdroppiecediagright(board,x,y);
						if(board.Spots[x,y].status==pieceidle)
							board.Spots[x,y].status=pieceland1;
						}
					}

				if(board.Spots[x,y].status==piecebouncependingDL)
					{
					board.Spots[x,y].status=pieceidle;

					checkdroppiecepending(board,x,y);
					if(board.Spots[x,y].status==pieceidle)
						{
						checkdroppiecediagleft(board,x,y);
						if(board.Spots[x,y].status==pieceidle)
							board.Spots[x,y].status=pieceland1;
						}
					}

				// A plain landing tries the left diagonal before the right.
				if(board.Spots[x,y].status==piecebouncepending)
					{
					board.Spots[x,y].status=pieceidle;

					checkdroppiecepending(board,x,y);
					if(board.Spots[x,y].status==pieceidle)
						{
						checkdroppiecediagleft(board,x,y);
						if(board.Spots[x,y].status==pieceidle)
							{
							checkdroppiecediagright(board,x,y);
							if(board.Spots[x,y].status==pieceidle)
								board.Spots[x,y].status=pieceland1;
							}
						}
					}
				}
			}
		}

/// <summary>
/// Settles a finished player swap.
/// </summary>
private void checkformatch(MVBoard board)
	{
	// Clearing matchtempswap stops later arrivals of the same swap from triggering this again.
	matchtempswap=false;

	// With no match, both pieces are snapped to their final positions and swappieces is started on
	// the same pair again.
	if(findamatch(board)==false)
		{
		board.Spots[matchx1,matchy1].scrxloc=board.Spots[matchx1,matchy1].finalxloc;
		board.Spots[matchx1,matchy1].scryloc=board.Spots[matchx1,matchy1].finalyloc;
		board.Spots[matchx2,matchy2].scrxloc=board.Spots[matchx2,matchy2].finalxloc;
		board.Spots[matchx2,matchy2].scryloc=board.Spots[matchx2,matchy2].finalyloc;

		swappieces(board, matchx1,matchy1,matchx2,matchy2,false);
		}
	else
		{
		// A swap that makes a match ends the tutorial step, marks that a move was made and charges
		// it through usemove.
		board.TutorialActive=false;

		mademove=true;
		usemove(board);
		}
	}

	/// <summary>
	/// Returns whether any horizontal or vertical match exists anywhere on the board.
	/// </summary>
	private Boolean findamatch(MVBoard board)
		{
		Int32 x,y;
		Boolean matchfound;

		matchfound=false;
		matchcount=0;
		// The match count and match data are cleared first, so results from an earlier search do
		// not carry over.
		matchdata.length=0;
		matchdata.goop=0;

		for(y=0;y<11;y++)
			{
			for(x=0;x<11;x++)
				{
				// Both searches run at every cell, even after a match is found, instead of
				// returning early.
				if(findhorizontalmatch(board,x,y)==true)
					matchfound=true;
				if(findverticalmatch(board,x,y)==true)
					matchfound=true;
				}
			}

		return matchfound;
		}

}
