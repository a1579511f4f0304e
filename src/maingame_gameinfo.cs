/*
 * Runs several parts of play for the maingame class. It handles the special5 piece, which swells,
 * disappears and sends up to four effects sliding outward to clear widening bands of pieces. It
 * also builds the name-entry panel, doll sprites for a loaded board and the side info panel, and
 * drops a tarot card onto the board. Moving effects are slots in the shared Specials pool, claimed
 * through getspecialindex and advanced each frame by their handlers. Screen and display
 * conversions return through the shared convx and convy fields, so each result is read before the
 * next call. Tarot placement runs in order: the card is created, the release is checked, the
 * target cell is found, and the card is consumed.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using System;
using System.Net.Mail;
using System.Security;
using Facebook.Unity;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener
{
    	// special5
private void handlespecial5(MVBoard board, int tx, int ty)
{
	float speed;

	// Called each frame while the spot grows: scale rises 0.5 per second, so going from 1.0 to the
	// 1.25 cap takes half a second.
	speed = 0.5f;
	board.Spots[tx, ty].scale += speed * Time.deltaTime;
	if (board.Spots[tx, ty].scale > 1.25f)
	{
		// Once past the cap, the scale is clamped, the timer is reset and the explosion is
		// spawned. Only then is the spot deactivated and its piece hidden, because
		// createspecial5explode still reads this spot's remove layer.
		board.Spots[tx, ty].scale = 1.25f;
		board.Spots[tx, ty].timerset = specialspecialmark2timerseta;
		board.Spots[tx, ty].timer = board.Spots[tx, ty].timerset;
		board.Spots[tx, ty].scrzloc = pieceslayer;		
		createspecial5explode(board, tx, ty);			
		board.Spots[tx, ty].active = false;
		board.Spots[tx, ty].status = pieceidle;
		board.Spots[tx, ty].gobjP.SetActive(false);
		killPUeffects(board, tx, ty);
	}	
}

/// <summary>
/// Destroys the centre piece, then claims up to four Specials slots, one per direction, each
/// starting at the spot's screen position. A direction is skipped when getspecialindex returns -1.
/// </summary>
private void createspecial5explode(MVBoard board, int tx, int ty)
{
	int ind;
	bool addgoop;
	
	// Goop is added only when the centre spot has an active remove layer equal to removegoopID.
	// The flag is copied into each travelling effect, which passes it to trydestroypiece for every
	// cell it clears.
	addgoop = false;
	if (board.Spots[tx, ty].removeactive == true)
	{
		if (board.Spots[tx, ty].remove == removegoopID)
			addgoop = true;
	}

	destroypiece(board, tx, ty, powerflagitems + powerflagblocks, 1, addgoop);

	// up
	ind = getspecialindex();
	// State 0 moves toward smaller screen y and grid row. Stage starts at 1, so the first row
	// entered clears a band three cells wide.
	if (ind != -1)
	{		
		Specials[ind].active = true;
		Specials[ind].status = specialspecial5explode;
		Specials[ind].timer = special5speed;
		Specials[ind].movespeed = special5speed;
		Specials[ind].state = 0;
		Specials[ind].stage = 1;
		Specials[ind].rotation = 0;
		Specials[ind].distance = texturepieces[0].height;
		Specials[ind].xloc = tx;
		Specials[ind].yloc = ty;
		Specials[ind].addgoop = addgoop;
		Specials[ind].alpha = 0.75f;
		Specials[ind].scale = 1.0f;
		Specials[ind].xoff = 0;
		Specials[ind].yoff = 0;
		Specials[ind].scrxloc = board.Spots[tx, ty].scrxloc;
		Specials[ind].tempxloc = board.Spots[tx, ty].scrxloc;
		Specials[ind].scryloc = board.Spots[tx, ty].scryloc;
		Specials[ind].tempyloc = board.Spots[tx, ty].scryloc;
		// The first cell boundary is one piece height away; handlespecial5explode pushes it one
		// more height each time it is crossed.
		Specials[ind].finalyloc = Specials[ind].scryloc - texturepieces[0].height;	
		Specials[ind].gobj = Instantiate(Resources.Load("prefab/Special5_Explode", typeof(GameObject))) as GameObject;
		// convertscreentodisplayxy writes convx and convy, which the next line reads.
		convertscreentodisplayxy(Specials[ind].scrxloc, Specials[ind].scryloc, 1.0f);
		Specials[ind].gobj.transform.position = new Vector3(convx, convy, specialslayer);  
		Specials[ind].gobj.transform.localRotation = Quaternion.identity;
		Specials[ind].gobj.transform.Rotate(0, 0, Specials[ind].rotation);
	}

	// down
	ind = getspecialindex();
	if (ind != - 1)
	{		
		Specials[ind].active = true;
		Specials[ind].status = specialspecial5explode;
		Specials[ind].timer = special5speed;
		Specials[ind].movespeed = special5speed;
		// State 2 moves toward larger screen y and grid row, mirroring state 0; rotation 180 turns
		// the sprite to face that way.
		Specials[ind].state = 2;
		Specials[ind].stage = 1;
		Specials[ind].rotation = 180;
		Specials[ind].distance = texturepieces[0].height;
		Specials[ind].xloc = tx;
		Specials[ind].yloc = ty;
		Specials[ind].addgoop = addgoop;
		Specials[ind].alpha = 0.75f;
		Specials[ind].scale = 1.0f;
		Specials[ind].xoff = 0;
		Specials[ind].yoff = 0;
		Specials[ind].scrxloc = board.Spots[tx, ty].scrxloc;
		Specials[ind].tempxloc = board.Spots[tx, ty].scrxloc;
		Specials[ind].scryloc = board.Spots[tx, ty].scryloc;
		Specials[ind].tempyloc = board.Spots[tx, ty].scryloc;
		Specials[ind].finalyloc = Specials[ind].scryloc + texturepieces[0].height;	
		Specials[ind].gobj = Instantiate(Resources.Load("prefab/Special5_Explode", typeof(GameObject))) as GameObject;
		convertscreentodisplayxy(Specials[ind].scrxloc, Specials[ind].scryloc, 1.0f);
		Specials[ind].gobj.transform.position = new Vector3(convx, convy, specialslayer);  
		Specials[ind].gobj.transform.localRotation = Quaternion.identity;
		Specials[ind].gobj.transform.Rotate(0, 0, Specials[ind].rotation);
	}

	// left
	ind = getspecialindex();
	if (ind != -1)
	{		
		Specials[ind].active = true;
		Specials[ind].status = specialspecial5explode;
		Specials[ind].timer = special5speed;
		Specials[ind].movespeed = special5speed;
		// State 1 moves toward larger screen x and grid column. Stage starts at -1, so its bands
		// lag the vertical ones by one step: 1 cell wide on the first column entered, then 3, then
		// 5.
		Specials[ind].state = 1;
		Specials[ind].stage = -1;
		Specials[ind].rotation = 270;
		Specials[ind].distance = texturepieces[0].width;
		Specials[ind].xloc = tx;
		Specials[ind].yloc = ty;
		Specials[ind].addgoop = addgoop;
		Specials[ind].alpha = 0.75f;
		Specials[ind].scale = 1.0f;
		Specials[ind].xoff = 0;
		Specials[ind].yoff = 0;
		Specials[ind].scrxloc = board.Spots[tx, ty].scrxloc;
		Specials[ind].tempxloc = board.Spots[tx, ty].scrxloc;
		Specials[ind].scryloc = board.Spots[tx, ty].scryloc;
		Specials[ind].tempyloc = board.Spots[tx, ty].scryloc;
		Specials[ind].finalxloc = Specials[ind].scrxloc + texturepieces[0].width;	
		Specials[ind].gobj = Instantiate(Resources.Load("prefab/Special5_Explode", typeof(GameObject))) as GameObject;
		convertscreentodisplayxy(Specials[ind].scrxloc, Specials[ind].scryloc, 1.0f);
		Specials[ind].gobj.transform.position = new Vector3(convx, convy, specialslayer);  
		Specials[ind].gobj.transform.localRotation = Quaternion.identity;
		Specials[ind].gobj.transform.Rotate(0, 0, Specials[ind].rotation);
	}

	// right
	ind = getspecialindex();
	if (ind != -1)
	{		
		Specials[ind].active = true;
		Specials[ind].status = specialspecial5explode;
		Specials[ind].timer = special5speed;
		Specials[ind].movespeed = special5speed;
		// State 3 moves toward smaller screen x and grid column, mirroring state 1.
		Specials[ind].state = 3;
		Specials[ind].stage = -1;
		Specials[ind].rotation = 90;
		Specials[ind].distance = texturepieces[0].width;
		Specials[ind].xloc = tx;
		Specials[ind].yloc = ty;
		Specials[ind].addgoop = addgoop;
		Specials[ind].alpha = 0.75f;
		Specials[ind].scale = 1.0f;
		Specials[ind].xoff = 0;
		Specials[ind].yoff = 0;
		Specials[ind].scrxloc = board.Spots[tx, ty].scrxloc;
		Specials[ind].tempxloc = board.Spots[tx, ty].scrxloc;
		Specials[ind].scryloc = board.Spots[tx, ty].scryloc;
		Specials[ind].tempyloc = board.Spots[tx, ty].scryloc;
		Specials[ind].finalxloc = Specials[ind].scrxloc - texturepieces[0].width;
		Specials[ind].gobj = Instantiate(Resources.Load("prefab/Special5_Explode", typeof(GameObject))) as GameObject;
		convertscreentodisplayxy(Specials[ind].scrxloc, Specials[ind].scryloc, 1.0f);
		Specials[ind].gobj.transform.position = new Vector3(convx, convy, specialslayer);  
		Specials[ind].gobj.transform.localRotation = Quaternion.identity;
		Specials[ind].gobj.transform.Rotate(0, 0, Specials[ind].rotation);
	}
}

/// <summary>
/// Advances one explosion effect by a frame; the four branches differ only in axis and sign. Speed
/// is distance / movespeed per second, so the effect covers one piece width or height every
/// movespeed seconds regardless of frame rate.
/// </summary>
private void handlespecial5explode(MVBoard board, int ind)
{
	float speed;
	int i;
	int xx, yy;

	if (Specials[ind].state == 0)
	{
		speed = Specials[ind].distance / Specials[ind].movespeed;
		speed *= Time.deltaTime;
		Specials[ind].scryloc -= speed;
		// On crossing a boundary the effect steps one grid cell, the next boundary moves a piece
		// height further, and the band widens by two.
		if (Specials[ind].scryloc < Specials[ind].finalyloc)
		{			
			// new location
			Specials[ind].finalyloc = Specials[ind].scryloc - texturepieces[0].height;
			Specials[ind].yloc--;
			Specials[ind].stage += 2;
			// Row 1 is the last row processed in this direction. Stepping below it frees the slot
			// and destroys the sprite before any band is cleared.
			if (Specials[ind].yloc < 1)
			{
				Specials[ind].active = false;						
				UnityEngine.Object.Destroy(Specials[ind].gobj, 0);
				Specials[ind].gobj = null;
				return;
			}
			
			// explode piece around it
			xx = Specials[ind].xloc;
			// The band is centred on the effect's column. With stage 3 at column 5, xx = 5 - 3/2 =
			// 4, so cells 4, 5 and 6 are tried; integer division keeps an odd width centred.
			xx -= Specials[ind].stage/2;
			for (i = 0; i < Specials[ind].stage; i++)
			{
				trydestroypiece(board, xx+i,Specials[ind].yloc , Specials[ind].addgoop);
				trydestroypiece(board, xx + i, Specials[ind].yloc, Specials[ind].addgoop);
			}
		}						
	}
	else if (Specials[ind].state == 2)
	{
		speed = Specials[ind].distance / Specials[ind].movespeed;
		speed *= Time.deltaTime;
		Specials[ind].scryloc += speed;
		if (Specials[ind].scryloc > Specials[ind].finalyloc)
		{			
			// new location
			Specials[ind].finalyloc = Specials[ind].scryloc + texturepieces[0].height;
			Specials[ind].yloc++;
			Specials[ind].stage += 2;
			// Row 9 is the last row cleared going this way, the same 1 to 9 range that
			// gettarotspot scans.
			if (Specials[ind].yloc > 9)
			{
				Specials[ind].active = false;						
				UnityEngine.Object.Destroy(Specials[ind].gobj, 0);
				Specials[ind].gobj = null;
				return;
			}
			
			// explode piece around it
			xx = Specials[ind].xloc;
			xx -= Specials[ind].stage/2;
			for (i = 0; i < Specials[ind].stage; i++)
			{
				trydestroypiece(board, xx + i, Specials[ind].yloc, Specials[ind].addgoop);
				trydestroypiece(board, xx + i, Specials[ind].yloc, Specials[ind].addgoop);
			}
		}						
	}
	else if (Specials[ind].state == 1)
	{
		speed = Specials[ind].distance / Specials[ind].movespeed;
		speed *= Time.deltaTime;
		Specials[ind].scrxloc += speed;
		if (Specials[ind].scrxloc > Specials[ind].finalxloc)
		{			
			// new location
			Specials[ind].finalxloc = Specials[ind].scrxloc + texturepieces[0].width;
			Specials[ind].xloc++;
			Specials[ind].stage += 2;
			if (Specials[ind].xloc > 9)
			{
				Specials[ind].active = false;						
				UnityEngine.Object.Destroy(Specials[ind].gobj, 0);
				Specials[ind].gobj = null;
				return;
			}
			
			// explode piece around it
			yy = Specials[ind].yloc;
			// Here the band runs along the column. On the first step stage is 1, so yy = y - 0 and
			// only the effect's own row is tried.
			yy -= Specials[ind].stage/2;
			for (i = 0; i < Specials[ind].stage; i++)
			{
				trydestroypiece(board, Specials[ind].xloc, yy + i, Specials[ind].addgoop);
				trydestroypiece(board, Specials[ind].xloc, yy + i, Specials[ind].addgoop);
			}
		}								
	}
	else if (Specials[ind].state == 3)
	{
		speed = Specials[ind].distance / Specials[ind].movespeed;
		speed *= Time.deltaTime;
		Specials[ind].scrxloc -= speed;
		if (Specials[ind].scrxloc < Specials[ind].finalxloc)
		{			
			// new location
			Specials[ind].finalxloc = Specials[ind].scrxloc - texturepieces[0].width;
			Specials[ind].xloc--;
			Specials[ind].stage += 2;
			if (Specials[ind].xloc < 1)
			{
				Specials[ind].active = false;						
				UnityEngine.Object.Destroy(Specials[ind].gobj, 0);
				Specials[ind].gobj = null;
				return;
			}
			
			// explode piece around it
			yy = Specials[ind].yloc;
			yy -= Specials[ind].stage/2;
			for (i = 0; i < Specials[ind].stage; i++)
			{
				trydestroypiece(board, Specials[ind].xloc, yy + i, Specials[ind].addgoop);
				trydestroypiece(board, Specials[ind].xloc, yy + i, Specials[ind].addgoop);
			}
		}								
	}
}

    	// mainmenuname
private void initmainmenuname()
{
	// Switches to the name-entry state and keeps the current user name in inputundo before the
	// panel opens.
	gamestate = gamestatemainmenuname;
	inputundo = gamedata.UserName;
	
	gobjEditorInput = Instantiate(Resources.Load("prefab/Creator_Name", typeof(GameObject))) as GameObject;
	// Renaming the instance gives the Find paths below a fixed root; both HL children start
	// hidden.
	gobjEditorInput.name = "Enter_Board";
	// The panel starts in fade-in state 1 with all three alphas at 0.
	gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1;
	gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0;
	gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0;
	gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0;
	gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate = gamestatemainmenu;
	GameObject obj;
	obj = GameObject.Find("Enter_Board/Button0/HL");
	obj.SetActive(false);
	obj = GameObject.Find("Enter_Board/Button1/HL");
	obj.SetActive(false);
	// Centres the panel on the screen.
	convertscreentodisplayxy(wxsize / 2f, wysize / 2f, 1.0f);
	gobjEditorInput.transform.position = new Vector3(convx, convy, editorinputlayer);
	gobjEditorInput.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
}

    	// board
private void loaddollsforboard(MVBoard board)
{
	int i;
	int k, kk;
	int n;
	int b;
	
	// b selects the boss prefab per world. For example, if maxworldlevels were 20, map level 45
	// would give b = 2.
	b = currentmaplevel / maxworldlevels;

	n = 0;

	// Scans all 11 by 11 spots; only spots with an active doll and dollID2 equal to 1 get a
	// sprite.
	for (i = 0; i < 11; i++)
	{
		for (k = 0; k < 11; k++)
		{									
			if (board.Spots[i, k].dollactive == true)
			{
				if (board.Spots[i, k].dollID2 == 1)
				{										
					// kk picks one of four variants from the doll's row in dollfiles;
					// Random.Range's integer upper bound is exclusive.
					kk = UnityEngine.Random.Range(0, 4);
					// Any previous sprite is destroyed first, so reloading a board leaves no
					// duplicate.
					if (board.Spots[i, k].gobjDoll != null)
					{
						UnityEngine.Object.Destroy(board.Spots[i, k].gobjDoll, 0);
						board.Spots[i, k].gobjDoll = null;
					}

					if (board.Spots[i, k].doll < 6)
					{
						board.Spots[i, k].dollbaserotation = 0;
						board.Spots[i, k].gobjDoll = Instantiate(Resources.Load("prefab/" + dollfiles[kk,board.Spots[i, k].doll], typeof(GameObject))) as GameObject;
					}
					else
					{
						// Boss dolls use one prefab per world and are rotated by (doll - 6) * 90
						// degrees: doll 6 stays at 0 and doll 7 turns 90.
						board.Spots[i, k].dollbaserotation = (board.Spots[i, k].doll - 6) * 90;
						board.Spots[i, k].gobjDoll = Instantiate(Resources.Load("prefab/Boss_Dolls/" + bossdollfiles[b], typeof(GameObject))) as GameObject;						
						board.Spots[i, k].gobjDoll.transform.localRotation = Quaternion.identity;
						board.Spots[i, k].gobjDoll.transform.Rotate(0, 0, board.Spots[i, k].dollbaserotation);
					}
											
					// Most doll types are centred over their area by averaging the screen
					// positions of edge cells. Doll 6 spans columns i to i+2 and rows k to k+4,
					// and doll 7 spans columns i to i+4 and rows k to k+2. These reads need the
					// neighbouring spots to exist, and a doll value outside 0 to 7 leaves convx
					// and convy from the previous conversion.
					if (board.Spots[i, k].doll == 0)
					{
						convertscreentodisplayxy(board.Spots[i, k].scrxloc, (board.Spots[i, k].scryloc + board.Spots[i, k + 1].scryloc) / 2f, 1.0f);
					}
					else if (board.Spots[i, k].doll == 1)
					{
						convertscreentodisplayxy((board.Spots[i, k].scrxloc + board.Spots[i + 1, k].scrxloc) / 2f, board.Spots[i, k + 1].scryloc, 1.0f);
					}
					else if (board.Spots[i, k].doll == 2)
					{
						convertscreentodisplayxy((board.Spots[i, k].scrxloc + board.Spots[i + 1, k].scrxloc) / 2f, (board.Spots[i, k].scryloc + board.Spots[i, k + 3].scryloc) / 2f, 1.0f);
					}
					else if (board.Spots[i, k].doll == 6)
					{
						convertscreentodisplayxy((board.Spots[i, k].scrxloc + board.Spots[i + 2, k].scrxloc) / 2f, (board.Spots[i, k].scryloc + board.Spots[i, k + 4].scryloc) / 2f, 1.0f);
					}
					else if (board.Spots[i, k].doll == 3)
					{
						convertscreentodisplayxy((board.Spots[i, k].scrxloc + board.Spots[i + 1, k].scrxloc) / 2f, board.Spots[i, k].scryloc, 1.0f);
					}
					else if (board.Spots[i, k].doll == 4)
					{
						convertscreentodisplayxy(board.Spots[i + 1, k].scrxloc, (board.Spots[i, k].scryloc + board.Spots[i, k + 1].scryloc) / 2f, 1.0f);											
					}
					else if (board.Spots[i, k].doll == 5)
					{
						convertscreentodisplayxy((board.Spots[i , k].scrxloc + board.Spots[i + 3, k].scrxloc) / 2f, (board.Spots[i, k].scryloc + board.Spots[i, k + 1].scryloc) / 2f, 1.0f);
					}
					else if (board.Spots[i, k].doll == 7)
					{
						convertscreentodisplayxy((board.Spots[i, k].scrxloc + board.Spots[i + 4, k].scrxloc) / 2f, (board.Spots[i, k].scryloc + board.Spots[i , k + 2].scryloc) / 2f, 1.0f);
					}

					// The sprite is placed on the dolls layer, reset to full scale, and shown
					// opaque white.
					board.Spots[i, k].gobjDoll.transform.position = new Vector3(convx, convy, dollslayer);
					board.Spots[i, k].gobjDoll.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					board.Spots[i, k].gobjDoll.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
					board.Spots[i, k].gobjDoll.SetActive(true);
					n++;
				}
			}
		}
	}	
}

    	// gameinfo
private void activategameinfo(MVBoard board)
{
	int i;
	float gisx;

	// Only one panel exists at a time; a second call while it is alive does nothing, so
	// destroygameinfo must run before a rebuild.
	if (gobjGameInfo != null)
		return;

	gobjGameInfo = Instantiate(Resources.Load("prefab/gameinfo", typeof(GameObject))) as GameObject;
	// The fixed name lets every GameObject.Find path below resolve to this instance.
	gobjGameInfo.name = "GameInfo";
	
	gobjGameInfoScore = GameObject.Find("GameInfo/Score");
	gobjGameInfoMojo = GameObject.Find("GameInfo/Mojo");
	gobjGameInfoSpirit = GameObject.Find("GameInfo/Spirit");
	gobjGameInfoDolls = GameObject.Find("GameInfo/Dolls");
    gobjGameInfoWebs = GameObject.Find("GameInfo/Webs");
    gobjGameInfoWax = GameObject.Find("GameInfo/Wax");
    gobjGameInfoClean = GameObject.Find("GameInfo/Clean");
    gobjGameInfoButton[0, 0] = GameObject.Find("GameInfo/Button_Quit");
	gobjGameInfoButton[0, 1] = GameObject.Find("GameInfo/Button_Quit/HL");
	gobjGameInfoButton[1, 0] = GameObject.Find("GameInfo/Button_Store");
	gobjGameInfoButton[1, 1] = GameObject.Find("GameInfo/Button_Store/HL");
	
	// Centres the panel between leftedge and the point 504 pixels left of gameboardscreenx. With
	// leftedge 0 and gameboardscreenx 1000, gisx = (496 - 0) / 2 = 248 and gameinfox = 248.
	gisx = (float)((((float)gameboardscreenx - 504.0f) - (float)leftedge) / 2);
	gameinfox = (int)(gisx + leftedge);
	gameinfoy = wysize / 2f;
	convertscreentodisplayxy(gameinfox, gameinfoy, 1.0f);
	gobjGameInfo.transform.position = new Vector3(convx, convy, gameinfolayer);  
	gobjGameInfo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

	for (i = 0; i < 3; i++)
	{
		// The three move digits start with sprites 0, 1 and 2 and hidden.
		gobjGameMoveDigit[i] = GameObject.Find("GameInfo/Digit_" + i);
		gobjGameMoveDigit[i].GetComponent<SpriteRenderer>().sprite = spritedigits[i];
		gobjGameMoveDigit[i].SetActive(false);
	}
	for (i = 0; i < 3; i++)
	{
		gobjGameInfoStars[i] = GameObject.Find("GameInfo/3stars_base/3stars_pin" + (i + 1));
	}
	gobjGameInfoPins = GameObject.Find("GameInfo/Pins");
	for (i = 0; i < 8; i++)
	{
		gobjGameInfoBottles[i] = GameObject.Find("GameInfo/SideBottle" + i);
		gobjGameInfoBottles[i].SetActive(false);
	}	
	
	// Screen positions of the charm string and its five charms are stored in hiddenbottlex,
	// hiddenbottley and hiddenbottlelocs, each read from convx and convy right after its
	// conversion.
	gobjCharmString = GameObject.Find("GameInfo/Charm_String");
	convertdisplaytoscreenxy(gobjCharmString.GetComponent<Renderer>().bounds.center.x, gobjCharmString.GetComponent<Renderer>().bounds.center.y, 1.0f);	
	hiddenbottlex = convx;
	hiddenbottley = convy;
	for (i = 0; i < 5; i++)
	{		
		gobjCharm[i] = GameObject.Find("GameInfo/Charm_String/Charm" + i);
		convertdisplaytoscreenxy(gobjCharm[i].GetComponent<Renderer>().bounds.center.x, gobjCharm[i].GetComponent<Renderer>().bounds.center.y, 1.0f);	
		hiddenbottlelocs[i,0] = convx;
		hiddenbottlelocs[i,1] = convy;
	}
	
	// Tarot cards are hidden when playing from the editor and refreshed otherwise.
	if (gamestateplayfrom == gamestateplayfromedit)
	{
		GameObject obj;
		obj = GameObject.Find("GameInfo/Tarot");
		obj.SetActive(false);
	}
	else
	{
		GameObject obj;
		obj = GameObject.Find("GameInfo/Tarot");
		obj.SetActive(true);
		updatetarotingame();
	}

	if (gamestateplayfrom == gamestateplayfrommap)
	{
		GameObject obj;
		obj = GameObject.Find("GameInfo/Level");		
		// The level label is 1-based: currentmaplevel 0 shows 1.
		obj.GetComponent<TextMesh>().text = "" + (currentmaplevel + 1);		
	}
	else
	{
		GameObject obj;
		obj = GameObject.Find("GameInfo/Level");
		obj.SetActive(false);
	}

	// Button 0 (quit) is always shown, and button 1 (store) only outside editor play; each shown
	// button's HL child starts off.
	playbuttonactive[0] = 1;
	if (gamestateplayfrom != gamestateplayfromedit)
	{
		playbuttonactive[1] = 1;
	}
	else
	{
		playbuttonactive[1] = 0;
	}
	
	for (i = 0; i < 2; i++)
	{
		if (playbuttonactive[i] == 1)
		{
			gobjGameInfoButton[i,0].SetActive(true);
			gobjGameInfoButton[i,1].SetActive(false);				
		}
		else
		{
			gobjGameInfoButton[i, 0].SetActive(false);
		}
	}

	// All five charms start inactive and hidden.
	for (i = 0; i < 5; i++)
	{
		hiddenbottleactive[i] = 0;
		gobjCharm[i].SetActive(false);
	}
	
	// Every goal counter is hidden first, then only the one matching board.Type is shown and
	// filled in. Doll and boss-doll boards show the dolls counter with no count set here.
	gobjGameInfoPins.SetActive(false);
	gobjGameInfoMojo.SetActive(false);
	gobjGameInfoSpirit.SetActive(false);
	gobjGameInfoDolls.SetActive(false);
    gobjGameInfoWebs.SetActive(false);
    gobjGameInfoWax.SetActive(false);
    gobjGameInfoClean.SetActive(false);


    for (i = 0; i < 8; i++)
	{
		gobjGameInfoBottles[i].SetActive(false);
	}

	if (board.Type == boardtypepins)
	{
		gobjGameInfoPins.SetActive(true);
		setpinsleft(board);
	}
	if (board.Type == boardtypespirit)
	{
		gobjGameInfoSpirit.SetActive(true);
		setspiritsleft(board);
	}
	if (board.Type == boardtypedoll)
	{
		gobjGameInfoDolls.SetActive(true);
	}
	if (board.Type == boardtypebossdoll)
	{
		gobjGameInfoDolls.SetActive(true);
	}
		
	if (board.Type == boardtypegoop)
	{
		gobjGameInfoMojo.SetActive(true);
		setmojoleft(board);
	}
    if (board.Type == boardtypeburlap)
    {
	    gobjGameInfoClean.SetActive(true);
	    setcleanleft(board);
    }
    if (board.Type == boardtypewax)
    {
	    gobjGameInfoWax.SetActive(true);
	    setwaxleft(board);
    }
	// All three star pins start hidden, and the score display is refreshed through updatescore
	// with 0.
	for (i = 0; i < 3; i++)
		gobjGameInfoStars[i].SetActive(false);

	updatescore(board, 0);
}

private void destroygameinfo()
{	
	if (gobjGameInfo != null)
	{					
		// Object.Destroy takes effect at the end of the frame, so the panel is renamed first. That
		// way a GameObject.Find for GameInfo paths in the same frame, such as a rebuild by
		// activategameinfo, cannot pick up the dying object.
		gobjGameInfo.name = "Ignore";
		UnityEngine.Object.Destroy(gobjGameInfo, 0);
		gobjGameInfo = null;
	}
}

private void deactivategameinfo()
{	
	destroygameinfo();
}

    	// specialtarotboost
private void  createspecialtarotboostingame(MVBoard board, int tid)
{
	int ind;
	GameObject obj;
	
	// Nothing happens when the player holds none of card tid. Otherwise the sound and help-timer
	// reset run even if no Specials slot is free.
	if (gamedata.TarotPost[tid] == 0)
	{
		return;
	}
	playsound(8);
	resethelptimer();
	
	
	// The card's panel position, converted to screen coordinates, becomes the starting point of
	// the flying copy.
	obj = GameObject.Find("GameInfo/Tarot/Card" + tid);
	convertdisplaytoscreenxy(obj.GetComponent<Renderer>().bounds.center.x, obj.GetComponent<Renderer>().bounds.center.y, 1.0f);
	
	ind = getspecialindex();
	if (ind != -1)
	{
		// The game enters gamestateplacetarot only when a slot is claimed.
		gamestate = gamestateplacetarot;
		Specials[ind].active = true;
		Specials[ind].status = specialboosttarotingame;
		// stage carries the card id tid, which processplacetarot later reads; movetime holds the
		// delay time.
		Specials[ind].stage = tid;
		Specials[ind].state = specialboosttarotmove;
		Specials[ind].timer = specialboosttarotmovetime;
		Specials[ind].movetime = specialboosttarotdelaytime;
		Specials[ind].alpha = 1.0f;
		Specials[ind].scale = 1.0f;
		Specials[ind].rotation = 0;
		Specials[ind].xoff = 0;
		Specials[ind].yoff = 0;
		// convx and convy still hold the card's screen position from above and are copied here
		// before convertscreentodisplayxy overwrites them.
		Specials[ind].scrxloc = convx;
		Specials[ind].scryloc = convy;
		// The target is near the right side of the info panel at mid-screen height; movedistancex
		// and movedistancey are the full offsets from start to target.
		Specials[ind].finalxloc = (float)gameinfox + gobjGameInfo.GetComponent<Renderer>().bounds.size.x / 2 - 20;
		Specials[ind].finalyloc = (float)wysize/2;
		Specials[ind].movedistancex = Specials[ind].finalxloc - Specials[ind].scrxloc;
		Specials[ind].movedistancey = Specials[ind].finalyloc - Specials[ind].scryloc;
		Specials[ind].gobj = Instantiate(Resources.Load("prefab/Ingame_Boost_Tarot" + tid, typeof(GameObject))) as GameObject;
		convertscreentodisplayxy(Specials[ind].scrxloc, Specials[ind].scryloc, 1.0f);
		Specials[ind].gobj.transform.position = new Vector3(convx, convy, touchlayer);
	}
}

private void checkplacetarotlinks(MVBoard board, int mx, int my, int mx2, int my2)
{
	int ind, i;
	float left;
	float right;
	float bottom;
	float top;
	bool foundspot;

	// Acts only on a button-up or release event, and clears mouseeventtype so the same event is
	// not handled twice.
	if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
	{
		mouseeventtype = 0;
		ind = -1;
		// Takes the first active tarot card in the wait state among the 81 slots; the loop stops
		// after that card whether or not it was hit.
		for (i = 0; i < 81; i++)
		{
			if (Specials[i] == null)
				continue;
			if (Specials[i].active == false)
				continue;
			if (Specials[i].status == specialboosttarotingame)
			{
				if (Specials[i].state == specialboosttarotwait)
				{
					ind = i;
					convertdisplaytoscreenxy(Specials[i].gobj.GetComponent<Renderer>().bounds.center.x, Specials[i].gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
					left = convx - (Specials[i].gobj.GetComponent<Renderer>().bounds.size.x / 2);
					right = convx + (Specials[i].gobj.GetComponent<Renderer>().bounds.size.x / 2);
					bottom = convy - (Specials[i].gobj.GetComponent<Renderer>().bounds.size.y / 2);
					top = convy + (Specials[i].gobj.GetComponent<Renderer>().bounds.size.y / 2);
					// Releasing over the card itself cancels it: the card bursts and play resumes.
					if (mx > left && mx < right && my > bottom && my < top)
					{
						ind = -1;
						gamestate = gamestateplay;
						createeffect(-1, "card_explode", Specials[i].scrxloc, Specials[i].scryloc, effectslayer);
						playsound(19);
						Specials[i].active = false;
						UnityEngine.Object.Destroy(Specials[i].gobj, 0);
						Specials[i].gobj = null;
					}
					break;
				}
			}
		}
		// A card released away from itself is placed if the pointer is over a board cell. If no
		// cell is under the pointer, nothing changes and the card keeps waiting.
		if (ind != -1)
		{
			foundspot = gettarotspot(board, mx, my);
			if (foundspot == true)
			{
				processplacetarot(board, ind);
			}
		}
	}
}

/// <summary>
/// Hit-tests the pointer against the centres of GameBoard's cells 1 to 9 on both axes, accepting
/// points strictly within 56 pixels. Where squares overlap, the last match in scan order (highest
/// row, then highest column) wins. It writes tarotspotx and tarotspoty, which processplacetarot
/// reads, so it must run first.
/// </summary>
private bool gettarotspot(MVBoard board, int mx, int my)
{
	int i, k;	
	bool foundspot = false;
	
	for (k = 1; k < 10; k++)
	{
		for (i = 1; i < 10; i++)
		{
			if (mx > (GameBoard.Spots[i, k].scrxloc - (56)) && mx < (GameBoard.Spots[i, k].scrxloc + (56)))
			{
				if (my > (GameBoard.Spots[i, k].scryloc - (56)) && my < (GameBoard.Spots[i, k].scryloc + (56)))
				{
					tarotspotx = i;
					tarotspoty = k;
					foundspot = true;
				}
			}
		}
	}
	return foundspot;
}

/// <summary>
/// Consumes the waiting card at the cell stored by gettarotspot. A wall cell returns with no
/// change, leaving the card waiting.
/// </summary>
private void processplacetarot(MVBoard board, int ind)
{
	int x, y, t;

	x = tarotspotx;
	y = tarotspoty;
	t = Specials[ind].stage;
	if (board.Spots[x, y].wall == walliswall)
		return;

	// The shuffle card bursts in place and starts a board shuffle instead of flying; other cards
	// fly to the cell. Either way one card is deducted with a floor of 0, the tarot display is
	// refreshed and the save file is written.
	if (t == tarotpostshuffle)
	{
		mademove = true;
		createeffect(-1, "card_explode", Specials[ind].scrxloc, Specials[ind].scryloc, effectslayer);
		Specials[ind].active = false;
		Destroy(Specials[ind].gobj, 0);
		Specials[ind].gobj = null;
        inittarotshuffle(board);

		gamedata.TarotPost[t] -= 1;
		if (gamedata.TarotPost[t] < 0)
			gamedata.TarotPost[t] = 0;
		updatetarotingame();
		savedatafile();
	}
	else
	{
		mademove = true;
		settarotboostflytospotingame(board, ind);
		playsound(20);
		gamedata.TarotPost[t] -= 1;
		if (gamedata.TarotPost[t] < 0)
			gamedata.TarotPost[t] = 0;
		updatetarotingame();
		savedatafile();
	}
}

/// <summary>
/// Switches the card to its fly state toward the chosen cell's screen centre. For example, moving
/// from (300, 400) to a cell at (700, 250) gives movedistancex 400 and movedistancey -150.
/// </summary>
private void settarotboostflytospotingame(MVBoard board, int ind)
{
	int x , y ;

	x = tarotspotx;
	y = tarotspoty;

	Specials[ind].state = specialboosttarotfly;
	Specials[ind].timer = specialboosttarotflytime;
	Specials[ind].xloc = x;
	Specials[ind].yloc = y;
	Specials[ind].finalxloc = board.Spots[x, y].scrxloc;
	Specials[ind].finalyloc = board.Spots[x, y].scryloc;
	Specials[ind].movedistancex = Specials[ind].finalxloc - Specials[ind].scrxloc;
	Specials[ind].movedistancey = Specials[ind].finalyloc - Specials[ind].scryloc;
}

}
