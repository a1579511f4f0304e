   /*
    * Drives the mimic piece, whose animation passes through numbered stages and which sends flying
    * specials that convert matching pieces, along with main-menu upkeep, the drifting "global
    * spirit" values and the coin store screens. The mimic flow runs as follows. initmimicform
    * prepares the spot, and handlemimicexplode then advances substatus 0 to 5 on each call.
    * Between stages 1 and 2, findmimicspots fills the spot's location list. Between stages 3 and
    * 4, repeated initmimicbombs calls use up that list and end in triggermimicbombs, which
    * launches Specials that initspecialmimic later applies to their targets. The GSP values that
    * UpdateGlobalSpirit advances are read by handledaily and handlechangename to pulse menu
    * objects. The coin store state is shared by initcoinstore, checkcoinstorelinks and the confirm
    * popup methods.
    */
   using UnityEngine;

   using System.Security.Cryptography;
	using Facebook.Unity;


	using UnityEngine.Purchasing; // https://docs.unity3d.com/Manual/UnityIAP.html
	using UnityEngine.Advertisements; // https://unity3d.com/learn/tutorials/topics/resources/introduction-unity-ads


	using System;
	using System.Runtime.InteropServices;
	using Random = UnityEngine.Random;


	//	https://dashboard.unity3d.com/

   public partial class maingame : MonoBehaviour, IStoreListener
	{
      /// <summary>
      /// Starts the mimic form on a spot. It plays the sound, spawns the implode effect, enlarges
      /// the piece by mimicformscale and makes it half transparent. timerset and timer both get
      /// mimicformtime because initmimicbombs later restores timer from timerset.
      /// </summary>
      private void initmimicform(MVBoard board, int tx, int ty)
      {
			playsound( soundidmimicform );

			createeffect(-1, "Mimic_Implode", board.Spots[tx, ty].scrxloc, board.Spots[tx,ty].scryloc, pieceslayer - 10);

			board.Spots[tx, ty].scale = 1.0f + mimicformscale;
			board.Spots[tx, ty].timerset = mimicformtime;
			board.Spots[tx, ty].timer = mimicformtime;
			board.Spots[tx, ty].alpha = 0.5f;
      }

      /// <summary>
      /// Per-call stage machine keyed on substatus: 0 grows, 1 holds, 2 switches to the coloured
      /// mimic sprite and regrows from 0.1, 3 holds and then picks targets, and 4 fades out and
      /// destroys the piece. Each step is scaled by Time.deltaTime, so stage lengths are in
      /// seconds, not frames.
      /// </summary>
      private void handlemimicexplode(MVBoard board, int tx, int ty)
      {
			// The depth is pinned on every call, whatever the stage.
			board.Spots[tx, ty].scrzloc = pieceslayer - 5;
			if (board.Spots[tx, ty].substatus == 0)
			{
				// The rate is total growth over total time, so mimicgrowscale is gained in
				// mimicgrowtime0 seconds. For example, 0.5 over 0.25 s is 2.0 per second, about
				// 0.033 per frame at 60 fps.
				float amount = mimicgrowscale / mimicgrowtime0;
				board.Spots[tx, ty].scale += amount * Time.deltaTime;
				
				// The threshold is measured from 1.0, not from the 1 + mimicformscale that
				// initmimicform set, so the real stage length shrinks as mimicformscale grows.
				if( board.Spots[tx, ty].scale > 1.0f + mimicgrowscale )
				{
					board.Spots[tx, ty].substatus = 1;
					board.Spots[tx, ty].timer = mimicgrowtime1;
					board.Spots[tx, ty].scrzloc = pieceslayer - 5;
				}
			}
			else if (board.Spots[tx, ty].substatus == 1)
			{
				board.Spots[tx, ty].timer -= Time.deltaTime;
				if( board.Spots[tx, ty].timer < 0.0f )
				{
					// Power-up effects are removed before the sprite is swapped, so none stay
					// attached to the mimic form.
					killPUeffects(board, tx, ty);
					createeffect(-1, "Mimic_Explode", board.Spots[tx, ty].scrxloc, board.Spots[tx, ty].scryloc, pieceslayer - 10);

					board.Spots[tx, ty].substatus = 2;
					board.Spots[tx, ty].scale = 0.1f;
					board.Spots[tx, ty].alpha = 0.65f;

					// Show Mimic form of correct color.
					board.Spots[tx, ty].gobjP.GetComponent<SpriteRenderer>().sprite = spritemisc[spritemiscmimic];
					// itemextra selects the row of potioncolorsrgb. The colour is stored on the
					// spot and also pushed to the material at full alpha.
					board.Spots[tx, ty].colorR = potioncolorsrgb[board.Spots[tx, ty].itemextra, 0];
					board.Spots[tx, ty].colorG = potioncolorsrgb[board.Spots[tx, ty].itemextra, 1];
					board.Spots[tx, ty].colorB = potioncolorsrgb[board.Spots[tx, ty].itemextra, 2];
					board.Spots[tx, ty].gobjP.GetComponent<Renderer>().material.color = new Color(potioncolorsrgb[board.Spots[tx, ty].itemextra, 0], potioncolorsrgb[board.Spots[tx, ty].itemextra, 1], potioncolorsrgb[board.Spots[tx, ty].itemextra, 2], 1.0f);

					// The location list is cleared first so that findmimicspots rebuilds it from
					// the current board rather than adding to old entries.
					clearlocs(board, tx, ty);
					findmimicspots(board, tx, ty);
				}
			}
			else if (board.Spots[tx, ty].substatus == 2)
			{
				// Stage 2 regrows from the 0.1 set above up to 0.1 + mimicgrowscale2 in
				// mimicgrowtime2 seconds.
				float amount = mimicgrowscale2 / mimicgrowtime2;
				board.Spots[tx, ty].scale += amount * Time.deltaTime;
				
				if( board.Spots[tx, ty].scale > 0.1f + mimicgrowscale2 )
				{
					board.Spots[tx, ty].substatus = 3;
					board.Spots[tx, ty].timer = mimicgrowtime3;
				}
			}
			else if (board.Spots[tx, ty].substatus == 3)
			{
				board.Spots[tx, ty].timer -= Time.deltaTime;
				if( board.Spots[tx, ty].timer < 0.0f )
				{
					// Stage 4 is set before the loop. Each initmimicbombs call uses up one
					// location. The call that finds none left sets matchitem to -1 and fires
					// triggermimicbombs, which is the only exit from this loop.
					board.Spots[tx, ty].substatus = 4;
					while (true)
					{
						initmimicbombs( board, tx, ty );
						if (board.Spots[tx, ty].matchitem == -1)
							break;
					}
				}
			}
			else if (board.Spots[tx, ty].substatus == 4)
			{
				// Alpha starts at the 0.65 set in stage 1 and drops by mimicgrowalpha per
				// mimicgrowalphatime seconds. Once below zero it is clamped and the piece is
				// destroyed.
				float amount = mimicgrowalpha / mimicgrowalphatime;
				board.Spots[tx, ty].alpha -= amount * Time.deltaTime;
				if (board.Spots[tx, ty].alpha < 0.0f)
				{
					board.Spots[tx, ty].substatus = 5;
					board.Spots[tx, ty].alpha = 0.0f;
					// The spot is set back to idle before destroypiece runs, with both the item
					// and block power flags.
					board.Spots[tx, ty].status = pieceidle;
					destroypiece(board, tx, ty, powerflagitems + powerflagblocks, 1, false);
				}
			}
      }

      /// <summary>
      /// Handles one location per call. It starts at a random index and walks the list circularly,
      /// so with loccount 4 and start 2 it checks 2, 3, 0, 1. The first entry that is active and
      /// unused is marked used. If that target spot is inactive or no longer idle, the entry is
      /// also deactivated so no special is sent to it.
      /// </summary>
      private void initmimicbombs(MVBoard board, int xs1, int ys1)
      {
			board.Spots[xs1, ys1].timer = board.Spots[xs1, ys1].timerset;
			
			bool found = false;
			// With loccount 0 the loop below runs zero times, found stays false, and the mimic
			// triggers at once with no targets.
			int i2 = Random.Range(0, board.Spots[xs1, ys1].loccount);
			for (int i1 = 0; i1 < board.Spots[xs1, ys1].loccount; i1++)
			{
				if ((board.Spots[xs1, ys1].locactive[i2]) && !(board.Spots[xs1, ys1].locused[i2]))
				{
					if ((!board.Spots[board.Spots[xs1, ys1].locx[i2], board.Spots[xs1, ys1].locy[i2]].active))
					{
						board.Spots[xs1, ys1].locactive[i2] = false;
						board.Spots[xs1, ys1].locused[i2] = true;
					}
					else if (board.Spots[board.Spots[xs1, ys1].locx[i2], board.Spots[xs1, ys1].locy[i2]].status != pieceidle)
					{
						board.Spots[xs1, ys1].locactive[i2] = false;
						board.Spots[xs1, ys1].locused[i2] = true;
					}
					else
					{
						board.Spots[xs1, ys1].locused[i2] = true;
					}
					found = true;
					break;
				}
				i2++;
				if (i2 >= board.Spots[xs1, ys1].loccount)
					i2 = 0;
			}
			
			// Every entry has been used, so the mimic is marked spent and the specials are
			// launched for the entries that are still active.
			if (!found)
			{
				board.Spots[xs1, ys1].matchitem = -1;
				triggermimicbombs(board, xs1, ys1);
			}
      }

		/// <summary>
		/// Scans the fixed 11 by 11 grid for targets. A spot qualifies when it is active, idle, has
		/// no block, has no overlay or an overlay whose overcanmatch entry is 1, and holds the
		/// mimic's matchitem. Each match is appended with addloc.
		/// </summary>
		private void findmimicspots(MVBoard board, int xs1, int ys1)
		{
			for (int i = 0; i < 11; i++)
			{
				for (int j = 0; j < 11; j++)
				{
					if ((board.Spots[i, j].active) && (board.Spots[i, j].status == pieceidle) && (!board.Spots[i, j].blockactive))
					{
						bool match = false;
						
						if ( !board.Spots[i, j].overactive )
						{
							match = true;
						}
						else if ( overcanmatch[board.Spots[i, j].over] == 1 )
						{
							match = true;
						}
						
						if ((match) && (board.Spots[i, j].item == board.Spots[xs1, ys1].matchitem))
						{
							addloc(board, xs1, ys1, i, j);
						}
					}
				}
			}
		}

		/// <summary>
		/// Launches one special for each location still active after initmimicbombs. If
		/// getspecialindex returns -1, that target gets no special and is passed over with no
		/// retry. addgoop is copied when the mimic spot carries the goop remove type.
		/// </summary>
		private void triggermimicbombs(MVBoard board, int xs1, int ys1)
		{
			int i;
			float dist, distpersec;

			bool addgoop = false;
			if ((board.Spots[xs1, ys1].removeactive) && (board.Spots[xs1, ys1].remove == removegoopID))
			{
				addgoop = true;
			}
			for (int i2 = 0; i2 < board.Spots[xs1, ys1].loccount; i2++)
			{
				if ((board.Spots[xs1, ys1].locactive[i2]))
				{
					i = getspecialindex();
					if (i != -1)
					{
						Specials[i].active = true;
						Specials[i].status = specialmimicitem;
						Specials[i].alpha = 0.75f;
						Specials[i].xloc = xs1;
						Specials[i].yloc = ys1;
						Specials[i].destx = board.Spots[xs1, ys1].locx[i2];
						Specials[i].desty = board.Spots[xs1, ys1].locy[i2];
						Specials[i].finalxloc = board.Spots[board.Spots[xs1, ys1].locx[i2], board.Spots[xs1, ys1].locy[i2]].scrxloc;
						Specials[i].finalyloc = board.Spots[board.Spots[xs1, ys1].locx[i2], board.Spots[xs1, ys1].locy[i2]].scryloc;
						Specials[i].addgoop = addgoop;
						Specials[i].srcxloc = xs1;
						Specials[i].srcyloc = ys1;

						// The travel vector is in screen units, from the mimic's screen position
						// to the target's.
						Specials[i].movedistancex = board.Spots[board.Spots[xs1, ys1].locx[i2], board.Spots[xs1, ys1].locy[i2]].scrxloc - board.Spots[xs1, ys1].scrxloc;
						Specials[i].movedistancey = board.Spots[board.Spots[xs1, ys1].locx[i2], board.Spots[xs1, ys1].locy[i2]].scryloc - board.Spots[xs1, ys1].scryloc;

						// The longer axis sets the distance. For example, dx = 120 and dy = -40
						// give a dist of 120, and a speed of 600 gives a movetime of 0.2 s.
						if (Mathf.Abs(Specials[i].movedistancex) > Mathf.Abs(Specials[i].movedistancey))
							dist = Mathf.Abs(Specials[i].movedistancex);
						else
							dist = Mathf.Abs(Specials[i].movedistancey);

						// The float Random.Range includes both ends, so the speed lies between
						// distpersec1 and distpersec2.
						float range = specialspecialmark3distpersec2 - specialspecialmark3distpersec1;
						range = Random.Range(0.0f, range);
						
						distpersec = specialspecialmark3distpersec1 + range;
						Specials[i].movetime = dist / distpersec;
						
						Specials[i].timer = Specials[i].movetime;

						Specials[i].scrxloc = board.Spots[xs1, ys1].scrxloc;
						Specials[i].scryloc = board.Spots[xs1, ys1].scryloc;
						Specials[i].scrzloc = specialslayer;
						Specials[i].scale = 0.3f;
						Specials[i].rotation = 0.0f;
						// The trail effect prefab is chosen from paintmovecoloreffects by the
						// mimic's colour index and loaded from Resources/effects.
						Specials[i].gobj = Instantiate(Resources.Load("effects/" + paintmovecoloreffects[board.Spots[xs1, ys1].itemextra],typeof(GameObject))) as GameObject;
					}
				}
			}
		}

		/// <summary>
		/// Frees the special's slot and effect object, then converts the target spot using the
		/// source mimic spot's curmatch fields. The goop decision is read again from the source
		/// spot at this point, not from Specials[ind].addgoop.
		/// </summary>
		private void initspecialmimic(MVBoard board, int ind)
		{
			Specials[ind].active = false;
			Destroy(Specials[ind].gobj, 0.0f);
			Specials[ind].gobj = null;
			
			int destx = Specials[ind].destx;
			int desty = Specials[ind].desty;
			int srcx = Specials[ind].srcxloc;
			int srcy = Specials[ind].srcyloc;
			
			bool addgoop = false;
			if ((board.Spots[srcx, srcy].removeactive) && (board.Spots[srcx, srcy].remove == removegoopID))
			{
				addgoop = true;
			}
			if (addgoop)
			{
				addgooptopiece(board, destx, desty);
			}
			
			// Basic targets take the matched type. An explode type starts the skull transform, a
			// line type starts a snake transform, and any other type is copied directly. Non-basic
			// targets keep their type, take only the item and go idle.
			if (board.Spots[destx, desty].itemtype == itemtypebasic)
			{
				if (board.Spots[srcx, srcy].curmatchitemtype == itemtypeexplode)
				{
					board.Spots[destx, desty].item = board.Spots[srcx, srcy].curmatchitemextra;
					board.Spots[destx, desty].active = true;
					board.Spots[destx, desty].status = piecetransformskull2;
					board.Spots[destx, desty].itemtype = itemtypebasic;
					board.Spots[destx, desty].itemplus = itemplusbasic;
					board.Spots[destx, desty].timer = itemtypetransformskull2time;
					createtransformskull2(board,destx,desty);
				}
				else if (board.Spots[srcx, srcy].curmatchitemtype == itemtypelineLRUD)
				{
					int rv;
					// The integer Range returns 0 to 99, so rv < 50 gives an exact even split
					// between the LR and UD snakes.
					rv = UnityEngine.Random.Range(0,100);
					if (rv < 50)
					{
						board.Spots[destx, desty].item = board.Spots[srcx, srcy].curmatchitemextra;
						board.Spots[destx, desty].active = true;
						board.Spots[destx, desty].status = piecetransformsnakeLR2;
						board.Spots[destx, desty].itemtype = itemtypebasic;
						board.Spots[destx, desty].itemplus = itemplusbasic;
						board.Spots[destx, desty].timer = itemtypetransformsnakeLRUD2time;
						createtransformsnakeLR2(board,destx,desty);
					}
					else
					{
						board.Spots[destx, desty].item = board.Spots[srcx, srcy].curmatchitemextra;
						board.Spots[destx, desty].active = true;
						board.Spots[destx, desty].status = piecetransformsnakeUD2;
						board.Spots[destx, desty].itemtype = itemtypebasic;
						board.Spots[destx, desty].itemplus = itemplusbasic;
						board.Spots[destx, desty].timer = itemtypetransformsnakeLRUD2time;
						createtransformsnakeUD2(board,destx,desty);
					}
				}
				else
				{
					board.Spots[destx, desty].item = board.Spots[srcx, srcy].curmatchitemextra;
					board.Spots[destx, desty].itemtype = board.Spots[srcx, srcy].curmatchitemtype;
					board.Spots[destx, desty].itemplus = board.Spots[srcx, srcy].curmatchitemplus;
				}
			}
			else
			{
				board.Spots[destx, desty].item = board.Spots[srcx, srcy].curmatchitemextra;
				board.Spots[destx, desty].status = pieceidle;
			}
			// The texture index is the item plus its itemplus offset.
			setpiecetexture(board, destx, desty, board.Spots[destx, desty].item + board.Spots[destx, desty].itemplus, 0, false);
		}

		/// <summary>
		/// Frees the special's slot and effect object without changing the target spot.
		/// </summary>
		private void initspecialmimicdestroy(MVBoard board, int ind)
		{
			Specials[ind].active = false;
			Destroy(Specials[ind].gobj, 0.0f);
			Specials[ind].gobj = null;
		}

		/// <summary>
		/// Per-call main menu upkeep. The login and invite buttons are switched only after the
		/// Facebook SDK is initialised, and until then they keep their current state.
		/// </summary>
		private void handlemainmenu()
		{
			// mainmenu
			
			handlepurchaselog();
			
			// Update Log In / Log Out
			if (FB.IsInitialized)
			{
				if (FB.IsLoggedIn)
				{
					gobjButton_FB_Login.SetActive(false);
					gobjButton_FB_Invite.SetActive(true);
				}
				else
				{
					gobjButton_FB_Login.SetActive(true);
					gobjButton_FB_Invite.SetActive(false);
				}
			}
			
			// Check for request Ids
			if (lastfbrequestping < CurrentTimeMillis())
			{
				// lastfbrequestping holds the next allowed time, so request ids are checked at
				// most once per FBPingTime in CurrentTimeMillis units.
				lastfbrequestping = CurrentTimeMillis() + FBPingTime;
				checkforrequestids();
			}
			

			// Update internal player name
			GameObject.Find("MainMenu/Name_Box/Name").GetComponent<TextMesh>().text = "" + gamedata.UserName;
			
			// The sale banner is only ever switched on here, never off.
			if (unlimitedsaleactive != 0)
			{
			gobjUnlimitedSale.SetActive(true);
			}

			handlechangename();
			handledaily();
		}

		/// <summary>
		/// Hides the daily object, then shows it only when CurrentDaily is nonzero and differs from
		/// gamedata.LastDaily.
		/// </summary>
		private void handledaily()
		{
			gobjDaily.SetActive(false);
			if (CurrentDaily == 0)
				return;
			if (CurrentDaily == gamedata.LastDaily)
				return;
			
			gobjDaily.SetActive(true);
			// This pulses with the global spirit values. GSPhscale = -5 gives an x scale of 0.95,
			// and GSPalpha = 20 gives an alpha of 0.7.
			gobjDaily.transform.localScale = new Vector3(1.0f + (GSPhscale / 100.0f), 1.0f + (GSPvscale / 100.0f), 1.0f);
			gobjDaily.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f + (GSPalpha / 100.0f));
		}

		/// <summary>
		/// Until the name has been changed, this cycles four states. State 0 grows the prompt from
		/// 0 to 1 over changenameduration. State 1 holds it for 5 s while pulsing it with the GSP
		/// values. State 2 shrinks it over 0.5 s. State 3 keeps it hidden for 300 s before the
		/// cycle restarts.
		/// </summary>
		private void handlechangename()
		{

			if (gamedata.namechanged != 0)
			{
				gobjChangeName.SetActive(false);
				return;
			}

			if (changenamestate == 0)
			{
				gobjChangeName.SetActive(true);
				changenamescale += (1.0f / changenameduration) * Time.deltaTime;
				if (changenamescale > 1.0f)
				{
					changenamescale = 1.0f;
					changenamestate = 1;
					// changenameduration is reused as the countdown for the next state, not only
					// as a grow length.
					changenameduration = 5.0f;
				}
				
				gobjChangeName.transform.localScale = new Vector3(changenamescale, changenamescale, 1.0f);
				return;
			}

			if (changenamestate == 1)
			{
				changenameduration -= Time.deltaTime;
				if (changenameduration < 0.0f)
				{
					changenameduration = 0.5f;
					changenamestate = 2;
				}
				gobjChangeName.transform.localScale = new Vector3(1.0f + (GSPhscale / 100.0f), 1.0f + (GSPvscale / 100.0f), 1.0f);
				gobjChangeName.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f + (GSPalpha / 100.0f));
				return;
			}

			if (changenamestate == 2)
			{
				changenamescale -= (1.0f / changenameduration) * Time.deltaTime;
				if (changenamescale < 0.0f)
				{
					changenamescale = 0.0f;
					changenamestate = 3;
					changenameduration = 300.0f;
					
					gobjChangeName.SetActive(false);
				}
				
				gobjChangeName.transform.localScale = new Vector3(changenamescale, changenamescale, 1.0f);
				return;
			}

			if (changenamestate == 3)
			{
				changenameduration -= Time.deltaTime;
				if (changenameduration < 0.0f)
				{
					// Later grow phases last 0.5 s. Only the first grow uses the field's starting
					// value.
					changenameduration = 0.5f;
					changenamestate = 0;
					changenamescale = 0.0f;
				}
				return;
			}
		}

		/// <summary>
		/// For each of the five power-up slots that has an effect, the effect follows the piece. It
		/// is reparented to the piece object and placed one unit of z beyond the piece's depth.
		/// </summary>
		private void updatePUeffects(MVBoard board, int tx, int ty)
		{
			for (int i = 0; i < 5; i++)
			{
				if (board.Spots[tx, ty].PUeffect[i] != 0)
				{
					board.Spots[tx, ty].PUscrxloc[i] = board.Spots[tx,ty].scrxloc;
					board.Spots[tx, ty].PUscryloc[i] = board.Spots[tx,ty].scryloc;

					board.Spots[tx, ty].gobjEffect[i].transform.SetParent(board.Spots[tx, ty].gobjP.transform);
					
					// The converted coordinates come back in convx and convy, so they must be read
					// before any other conversion call.
					convertscreentodisplayxy( board.Spots[tx, ty].PUscrxloc[i], board.Spots[tx, ty].PUscryloc[i], 1.0f);
					board.Spots[tx, ty].gobjEffect[i].transform.position = new Vector3(convx, convy, (board.Spots[tx, ty].scrzloc + 1.0f));
				}
			}
		}

		/// <summary>
		/// Seeds the four drifting channels. Rotation starts at 0 with a rate in [-2, 2]. Both
		/// scales start at 0 and first drift down by 2 to 7 units per duration, and alpha starts at
		/// 20 and rises by 10 to 20.
		/// </summary>
		private void initGlobalSpirit()
		{
			GSProtation = 0.0f;
			GSProtationamount = 2.0f - Random.Range(0.0f, 4.0f);
			GSProtationduration = Random.Range(GSProtmin, GSProtmax);
			GSProtationtimer = GSProtationduration;

			GSPvscale = 0.0f;
			GSPvscaleamount = 0.0f - (Random.Range(2.0f, 7.0f));
			GSPvscaleduration = Random.Range(GSPminscale, GSPmaxscale);
			GSPvscaletimer = GSPvscaleduration;
			
			GSPhscale = 0.0f;
			GSPhscaleamount = 0.0f - (Random.Range(2.0f, 7.0f));
			GSPhscaleduration = Random.Range(GSPminscale, GSPmaxscale);
			GSPhscaletimer = GSPhscaleduration;
			
			GSPalpha = 20.0f;
			GSPalphaamount = Random.Range(10.0f, 20.0f);
			GSPalphaduration = Random.Range(GSPalphadurmin, GSPalphadurmax);
			GSPalphatimer = GSPalphaduration;
		}
		
		/// <summary>
		/// Each channel moves by amount / duration per second. Leaving the channel's min/max band,
		/// or running out its timer, makes GSPsetnew* pick a new signed rate and duration. The
		/// timer only counts down while the value is inside the band.
		/// </summary>
		private void UpdateGlobalSpirit()
		{
			float amount;

			// Rotation
			amount = GSProtationamount / GSProtationduration;
			amount *= Time.deltaTime;
			GSProtation += amount;
			if (GSProtation < GSProtationmin)
			{
				GSPsetnewrotation();
			}
			else if (GSProtation > GSProtationmax)
			{
				GSPsetnewrotation();
			}
			else
			{
				GSProtationtimer -= Time.deltaTime;
				if (GSProtationtimer < 0.0f)
					GSPsetnewrotation();
			}
			
			
			// VScale
			amount = GSPvscaleamount / GSPvscaleduration;
			amount *= Time.deltaTime;
			GSPvscale += amount;
			if (GSPvscale < GSPvscalemin)
			{
				GSPsetnewvscale();
			}
			else if (GSPvscale > GSPvscalemax)
			{
				GSPsetnewvscale();
			}
			else
			{
				GSPvscaletimer -= Time.deltaTime;
				if (GSPvscaletimer < 0.0f)
					GSPsetnewvscale();
			}
			
			// hscale
			amount = GSPhscaleamount / GSPhscaleduration;
			amount *= Time.deltaTime;
			GSPhscale += amount;
			if (GSPhscale < GSPhscalemin)
			{
				GSPsetnewhscale();
			}
			else if (GSPhscale > GSPhscalemax)
			{
				GSPsetnewhscale();
			}
			else
			{
				GSPhscaletimer -= Time.deltaTime;
				if (GSPhscaletimer < 0.0f)
					GSPsetnewhscale();
			}
			
			// Alpha
			amount = GSPalphaamount / GSPalphaduration;
			amount *= Time.deltaTime;
			GSPalpha += amount;
			if (GSPalpha < GSPalphamin)
			{
				GSPsetnewalpha();
			}
			else if (GSPalpha > GSPalphamax)
			{
				GSPsetnewalpha();
			}
			else
			{
				GSPalphatimer -= Time.deltaTime;
				if (GSPalphatimer < 0.0f)
					GSPsetnewalpha();
			}
		}

		/// <summary>
		/// Below the minimum, the new rate is positive. Above the maximum, it is negative.
		/// Otherwise the current direction is reversed. This keeps the rotation bouncing within
		/// GSProtationmin..GSProtationmax, with a magnitude in GSProtammin..GSProtammax.
		/// </summary>
		private void GSPsetnewrotation()
		{
			if (GSProtation < GSProtationmin)
			{
				GSProtationamount = Random.Range(GSProtammin, GSProtammax);
			}
			else if (GSProtation > GSProtationmax)
			{
				GSProtationamount = 0.0f - Random.Range(GSProtammin, GSProtammax);
			}
			else
			{
				if (GSProtationamount < 0.0f)
				{
					GSProtationamount = Random.Range(GSProtammin, GSProtammax);
				}
				else
				{
					GSProtationamount = 0.0f - Random.Range(GSProtammin, GSProtammax);
				}
			}
			GSProtationduration = Random.Range(GSProtmin, GSProtmax);
			GSProtationtimer = GSProtationduration;
		}
		
		/// <summary>
		/// Works the same way as the rotation version, with a magnitude of 5 to 15 units per
		/// duration.
		/// </summary>
		private void GSPsetnewvscale()
		{
			if (GSPvscale < GSPvscalemin)
			{
				GSPvscaleamount = Random.Range(5.0f, 15.0f);
			}
			else if (GSPvscale > GSPvscalemax)
			{
				GSPvscaleamount = 0.0f - Random.Range(5.0f, 15.0f);
			}
			else
			{
				if (GSPvscaleamount < 0.0f)
				{
					GSPvscaleamount = Random.Range(5.0f, 15.0f);
				}
				else
				{
					GSPvscaleamount = 0.0f - Random.Range(5.0f, 15.0f);
				}
			}
			GSPvscaleduration = Random.Range(GSPminscale, GSPmaxscale);
			GSPvscaletimer = GSPvscaleduration;
		}
		
		private void GSPsetnewhscale()
		{
			if (GSPhscale < GSPhscalemin)
			{
				GSPhscaleamount = Random.Range(5.0f, 15.0f);
			}
			else if (GSPhscale > GSPhscalemax)
			{
				GSPhscaleamount = 0.0f - Random.Range(5.0f, 15.0f);
			}
			else
			{
				if (GSPhscaleamount < 0.0f)
				{
					GSPhscaleamount = Random.Range(5.0f, 15.0f);
				}
				else
				{
					GSPhscaleamount = 0.0f - Random.Range(5.0f, 15.0f);
				}
			}
			GSPhscaleduration = Random.Range(GSPminscale, GSPmaxscale);
			GSPhscaletimer = GSPhscaleduration;
		}
		
		/// <summary>
		/// Works the same way for alpha, with a magnitude of 15 to 30. For example, 20 over a 2 s
		/// duration moves GSPalpha by 10 per second, so 20 becomes 30 after 1 s and handledaily's
		/// alpha becomes 0.8.
		/// </summary>
		private void GSPsetnewalpha()
		{
			if (GSPalpha < GSPalphamin)
			{
				GSPalphaamount = Random.Range(15.0f, 30.0f);
			}
			else if (GSPalpha > GSPalphamax)
			{
				GSPalphaamount = 0.0f - Random.Range(15.0f, 30.0f);
			}
			else
			{
				if (GSPalphaamount < 0.0f)
				{
					GSPalphaamount = Random.Range(15.0f, 30.0f);
				}
				else
				{
					GSPalphaamount = 0.0f - Random.Range(15.0f, 30.0f);
				}
			}
			GSPalphaduration = Random.Range(GSPalphadurmin, GSPalphadurmax);
			GSPalphatimer = GSPalphaduration;
		}
		
		/// <summary>
		/// Records the item category and the state to return to, then switches to the coin store
		/// state. The store object is built once and centred, and later calls reuse it. The scroll
		/// and selection fields are then reset and the slots refilled.
		/// </summary>
		private void initcoinstore(int returnto, int item)
		{
			coinstoreitem = item;
			
			gamestatereturnfromcoinstore = returnto;
			gamestate = gamestatecoinstore;

			if( gobjCoinStore == null )
			{
				gobjCoinStore = Instantiate(Resources.Load("prefab/Coin_Store", typeof(GameObject))) as GameObject;
				// The fixed name is what the "Coin_Store/..." paths used by GameObject.Find rely
				// on.
				gobjCoinStore.name = "Coin_Store";
				convertscreentodisplayxy((float)wxsize / 2.0f, (float)wysize / 2.0f, 1.0f );
				gobjCoinStore.transform.position = new Vector3(convx, convy, coinstorelayer);
			}
			
			GameObject.Find("Coin_Store/Button0/HL").SetActive(false);
			
			storeitemsactive = 4;
			storeitemsdisplay = 4;
			storeitemcurrent = 0;
			storeitemtop = 0;
			storeitemdragy = 0;
			storeitemdragged = false;
			setcoinstoreitems();
		}
		
		
		
		/// <summary>
		/// Fills each displayed slot. The sprite comes from the category, and the description and
		/// cost come from row coinstoreitem, column i of the text and cost tables.
		/// </summary>
		private void setcoinstoreitems()
		{
			for (int i = 0; i < coinstoreitemsdisplay; i++)
			{
				GameObject go;
				go = GameObject.Find("Coin_Store/Item_" + i + "/Item");
				go.GetComponent<SpriteRenderer>().sprite = spritecoinstoreitem[coinstoreitem];
				
				go = GameObject.Find("Coin_Store/Item_" + i + "/Text");
				TextMesh tm = go.GetComponent<TextMesh>();
				
				tm.text = coinstoretext[coinstoreitem, i];
				
				go = GameObject.Find("Coin_Store/Item_" + i + "/Cost");
				tm = go.GetComponent<TextMesh>();
				tm.text = "Cost: " + coinstorecost[coinstoreitem, i] + " Coins";
			}
		}
		
		/// <summary>
		/// The null check means a repeated call only runs destroylifebanner again.
		/// </summary>
		private void destroycoinstore()
		{
			if (gobjCoinStore != null)
			{
				Destroy(gobjCoinStore, 0.0f);
				gobjCoinStore = null;
			}
			destroylifebanner();
		}
		
		/// <summary>
		/// Handles input on the store screen. A press inside Button0 shows its highlight, and a
		/// drag release hides it. A release without a drag on Button0 closes the store and restores
		/// the saved state. A release on an item opens the confirm popup if credits cover the cost,
		/// and otherwise shows an info popup. Hit boxes are the renderer bounds centre converted to
		/// screen coordinates, plus or minus half the bounds size.
		/// </summary>
		private void checkcoinstorelinks(int mx, int my)
		{
			int i;
			GameObject go;
			float upleftx, uplefty, downrightx, downrighty;
			
			if ((mouseeventtype == mouseeventtypefire1down) || (mouseeventtype == mouseeventtypeclick))
			{
				// Resetting mouseeventtype consumes the event, so a press outside the button
				// cannot reach the release branches below.
				mouseeventtype = 0;
				go = GameObject.Find("Coin_Store/Button0");
				convertdisplaytoscreenxy(go.GetComponent<Renderer>().bounds.center.x, go.GetComponent<Renderer>().bounds.center.y, 1.0f);
				upleftx = convx - (go.GetComponent<Renderer>().bounds.size.x / 2.0f);
				downrightx = convx + (go.GetComponent<Renderer>().bounds.size.x / 2.0f);
				uplefty = convy - (go.GetComponent<Renderer>().bounds.size.y / 2.0f);
				downrighty = convy + (go.GetComponent<Renderer>().bounds.size.y / 2.0f);
				
				if ((mx > upleftx) && (mx < downrightx) && (my > uplefty) && (my < downrighty))
				{
					GameObject.Find("Coin_Store/Button0/HL").SetActive(true);
					return;
				}
			}
			
			if (mouseeventtype == mouseeventtypedragrelease)
			{
				mouseeventtype = 0;
				GameObject.Find("Coin_Store/Button0/HL").SetActive(false);
			}
			
			if ((mouseeventtype == mouseeventtypefire1up) || (mouseeventtype == mouseeventtyperelease))
			{
				mouseeventtype = 0;
				GameObject.Find("Coin_Store/Button0/HL").SetActive(false);
				// A release that ends a drag is treated as a scroll, not a tap.
				if (!mousehasdragged)
				{
					go = GameObject.Find("Coin_Store/Button0");
					convertdisplaytoscreenxy(go.GetComponent<Renderer>().bounds.center.x, go.GetComponent<Renderer>().bounds.center.y, 1.0f);
					upleftx = convx - (go.GetComponent<Renderer>().bounds.size.x / 2.0f);
					downrightx = convx + (go.GetComponent<Renderer>().bounds.size.x / 2.0f);
					uplefty = convy - (go.GetComponent<Renderer>().bounds.size.y / 2.0f);
					downrighty = convy + (go.GetComponent<Renderer>().bounds.size.y / 2.0f);
					
					if ((mx > upleftx) && (mx < downrightx) && (my > uplefty) && (my < downrighty))
					{
						destroycoinstore();
						gamestate = gamestatereturnfromcoinstore;
					}
					else
					{
						for (i = 0; i < coinstoreitemsdisplay; i++)
						{
							go = GameObject.Find("Coin_Store/Item_" + i);
							convertdisplaytoscreenxy(go.GetComponent<Renderer>().bounds.center.x, go.GetComponent<Renderer>().bounds.center.y, 1.0f);
							upleftx = convx - (go.GetComponent<Renderer>().bounds.size.x / 2.0f);
							downrightx = convx + (go.GetComponent<Renderer>().bounds.size.x / 2.0f);
							uplefty = convy - (go.GetComponent<Renderer>().bounds.size.y / 2.0f);
							downrighty = convy + (go.GetComponent<Renderer>().bounds.size.y / 2.0f);
							if ((mx > upleftx) && (mx < downrightx) && (my > uplefty) && (my < downrighty))
							{
								storeitemcurrent = i;
								// Credits equal to the cost are enough. No coins are deducted
								// here.
								if( gamedata.Credits >= coinstorecost[coinstoreitem, i] )
								{
								initcoinpurchaseconfirm();
								}
								else
								{
									initinfopopup("Coins", 
											"You don't have enough Coins to buy this item.", 
											gamestatedestinationnone);
									}
								
								break;
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Enters the confirm state and starts the grow animation from scale 0, to last
		/// storeitemtimerset seconds. A fresh Confirm_Purchase is instantiated on each call. Its
		/// texts come from the item chosen through storeitemcurrent.
		/// </summary>
		private void initcoinpurchaseconfirm()
		{
			gamestate = gamestatecoinstoreconfirm;

			storeitemstatus = storeitemstatusgrow;
			storeitemscale = 0.0f;
			storeitemtimer = storeitemtimerset;
			
			gobjStoreConfirm = Instantiate(Resources.Load("prefab/Confirm_Purchase", typeof(GameObject))) as GameObject;
			gobjStoreConfirm.name = "Confirm_Purchase";
			GameObject.Find("Confirm_Purchase/Button0/HL").SetActive(false);
			GameObject.Find("Confirm_Purchase/Button1/HL").SetActive(false);

			GameObject go;
			TextMesh tm;

			go = GameObject.Find("Confirm_Purchase/Item");
			tm = go.GetComponent<TextMesh>();
			tm.text = coinstoretext[coinstoreitem, storeitemcurrent];
			
			go = GameObject.Find("Confirm_Purchase/Cost");
			tm = go.GetComponent<TextMesh>();
			tm.text = "for " + coinstorecost[coinstoreitem, storeitemcurrent] + " Coins";

			gobjStoreConfirm.transform.localScale = new Vector3(storeitemscale, storeitemscale, 1.0f);
			convertscreentodisplayxy((float)wxsize / 2.0f, (float)wysize / 2.0f, 1.0f );
			gobjStoreConfirm.transform.position = new Vector3(convx, convy, (storelayer - 25));
		}
		
		private void destroycoinpurchaseconfirm()
		{
			if (gobjStoreConfirm != null)
			{
				Destroy(gobjStoreConfirm, 0.0f);
				gobjStoreConfirm = null;
			}
		}
		
		/// <summary>
		/// While growing, the scale rises by 1 / storeitemtimerset per second and snaps to 1 when
		/// the timer runs out. While closing, it shrinks at the same rate. On expiry it returns to
		/// the store state and destroys the popup, exiting before the scale write because the
		/// object is gone.
		/// </summary>
		private void handlecoinstoreconfirm()
		{
			float amount;
			if (storeitemstatus == storeitemstatusgrow)
			{
				storeitemtimer -= Time.deltaTime;
				amount = (1.0f / storeitemtimerset) * Time.deltaTime;
				storeitemscale += amount;
				if (storeitemtimer < 0.0f)
				{
					storeitemscale = 1.0f;
					storeitemstatus = storeitemstatuswait;
				}
			}
			
			if (storeitemstatus == storeitemstatusclose)
			{
				storeitemtimer -= Time.deltaTime;
				amount = (1.0f / storeitemtimerset) * Time.deltaTime;
				storeitemscale -= amount;
				if (storeitemtimer < 0.0f)
				{
					gamestate = gamestatecoinstore;
					destroycoinpurchaseconfirm();
					return;
				}
			}
			
			// The scale is applied on every call, in the wait state too.
			gobjStoreConfirm.transform.localScale = new Vector3(storeitemscale, storeitemscale, 1.0f);
		}
   }
