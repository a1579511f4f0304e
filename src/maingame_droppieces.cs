/*
 * Builds, shows, hides and tears down the sprite objects of an 11x11 board, and moves pieces down
 * it under gravity. initboardspots creates each spot's piece and grid objects under one container.
 * activateboard then shows them from the spot flags and places dolls and spirits, and
 * createedgegrid picks an edge sprite and up to four corner sprites for every spot whose wall
 * value is zero. cleantiles and cleanpieces hide the reusable objects and destroy the per-game
 * ones. The drop, teleport and diagonal routines scan rows from the bottom up, slide idle pieces
 * into lower empty spots, and set piecesstillmoving whenever a move starts.
 */
#region Using Directives

using UnityEngine;
using UnityEngine.Advertisements;

using Facebook.Unity;

using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;


#endregion

public partial class maingame : MonoBehaviour, IStoreListener

/******************************************************/
{

/******************************************************/

	private void createedgegrid( MVBoard board )
	{
		// count becomes a 4-bit mask of neighbours with a nonzero wall value: 1 for row j-1
		// (above, since pieces fall toward higher j), 2 for column i+1, 4 for row j+1 and 8 for
		// column i-1.
		int count = 0;
		int i = 0;
		int j = 0;
		bool createme;

		// Visits all 121 spots; each bounds test below keeps edge rows and columns from indexing
		// outside 0..10.
		for (j=0; j<11; j++) 
		{
			for (i=0; i<11; i++) 
			{
				count = 0;
				// A spot with a nonzero wall value only has its existing corner objects hidden;
				// its gobjT is left as it is.
				if( board.Spots[i,j].wall != 0 )
				{
					for (int c = 0; c < 4; c++) 
					{
						if( board.Spots[i,j].gobjC[c] != null )
						{
							board.Spots[i,j].gobjC[c].SetActive(false);				// unity version
						}
					}
				}
				else
				{
					// Example: nonzero neighbours above and to the left give 1|8 = 9, so
					// gridbitmap[9] is the sprite index passed on.
					if( j > 0 && board.Spots[i,j-1].wall != 0 ) count |= 1;
					if( j < 10 && board.Spots[i,j+1].wall != 0 ) count |= 4;
					if( i > 0 && board.Spots[i-1,j].wall != 0 ) count |= 8;
					if( i < 10 && board.Spots[i+1,j].wall != 0 ) count |= 2;

					// updategridspot stores the index in wallpiece and then either hides gobjT or
					// draws and positions it.
					updategridspot(board, i, j, gridbitmap[count]);

					createme = false;
					// Corner 0 is needed only when neither the row above nor the column to the
					// left is set in the mask (bits 1 and 8 clear) but the diagonal spot (i-1,j-1)
					// has a nonzero wall.
					if( i > 0 && j > 0 && (count & 9) == 0 && board.Spots[i-1,j-1].wall != 0 )
					{
						createme = true;
					}
					if( createme )
					{
						// Corner objects are created on first need and then kept; later passes
						// only toggle them active or inactive.
						if( board.Spots[i,j].gobjC[0] == null )
						{
							board.Spots[i,j].gobjC[0] = new GameObject();           // unity version     
							board.Spots[i,j].gobjC[0].name = "Grid Corner";
							board.Spots[i,j].gobjC[0].transform.SetParent( board.TheBoard.transform );
							board.Spots[i,j].gobjC[0].AddComponent<SpriteRenderer>();          // unity version
							// The empty Sprite is replaced at once by the spritegrid entry.
							board.Spots[i,j].gobjC[0].GetComponent<SpriteRenderer>().sprite = new Sprite();
							board.Spots[i,j].gobjC[0].GetComponent<SpriteRenderer>().sprite = spritegrid[17];

							// convertscreentodisplayxy leaves its result in convx and convy, which
							// the next line reads, so the call must come before the position is
							// set.
							convertscreentodisplayxy( board.Spots[i,j].scrxloc, board.Spots[i,j].scryloc, 1f );
							board.Spots[i,j].gobjC[0].transform.position = new Vector3(convx, convy, gridlayer);
							board.Spots[i,j].gobjC[0].transform.localScale = new Vector3(1f,1f,1f);
						}
						board.Spots[i,j].gobjC[0].SetActive(true);
					}
					else if( board.Spots[i,j].gobjC[0] != null )
					{
						board.Spots[i,j].gobjC[0].SetActive(false);						// unity version
					}

					createme = false;
					// Corner 1 uses mask bits 1 and 2 (value 3) and the diagonal spot (i+1,j-1),
					// drawn with sprite 18.
					if( i < 10 && j > 0 && (count & 3) == 0 && board.Spots[i+1,j-1].wall != 0 )
					{
						createme = true;
					}
					if( createme )
					{
						if( board.Spots[i,j].gobjC[1] == null )
						{
							board.Spots[i,j].gobjC[1] = new GameObject();                  // unity version     
							board.Spots[i,j].gobjC[1].name = "Grid Corner";
							board.Spots[i,j].gobjC[1].transform.SetParent( board.TheBoard.transform );
							board.Spots[i,j].gobjC[1].AddComponent<SpriteRenderer>();      // unity version
							board.Spots[i,j].gobjC[1].GetComponent<SpriteRenderer>().sprite = new Sprite();
							board.Spots[i,j].gobjC[1].GetComponent<SpriteRenderer>().sprite = spritegrid[18];

							convertscreentodisplayxy( board.Spots[i,j].scrxloc, board.Spots[i,j].scryloc, 1f );
							board.Spots[i,j].gobjC[1].transform.position = new Vector3(convx, convy, gridlayer);
							board.Spots[i,j].gobjC[1].transform.localScale = new Vector3(1f,1f,1f);
						}
						board.Spots[i,j].gobjC[1].SetActive(true);
					}
					else if( board.Spots[i,j].gobjC[1] != null )
					{
						board.Spots[i,j].gobjC[1].SetActive(false);						// unity version
					}

					createme = false;
					// Corner 2 uses mask bits 2 and 4 (value 6) and the diagonal spot (i+1,j+1),
					// drawn with sprite 20.
					if( i < 10 && j < 10 && (count & 6) == 0 && board.Spots[i+1,j+1].wall != 0 )
					{
						createme = true;
					}
					if( createme )
					{
						if( board.Spots[i,j].gobjC[2] == null )
						{
							board.Spots[i,j].gobjC[2] = new GameObject();                  // unity version     
							board.Spots[i,j].gobjC[2].name = "Grid Corner";
							board.Spots[i,j].gobjC[2].transform.SetParent( board.TheBoard.transform );
							board.Spots[i,j].gobjC[2].AddComponent<SpriteRenderer>();      // unity version
							board.Spots[i,j].gobjC[2].GetComponent<SpriteRenderer>().sprite = new Sprite();
							board.Spots[i,j].gobjC[2].GetComponent<SpriteRenderer>().sprite = spritegrid[20];

							convertscreentodisplayxy( board.Spots[i,j].scrxloc, board.Spots[i,j].scryloc, 1f );
							board.Spots[i,j].gobjC[2].transform.position = new Vector3(convx, convy, gridlayer);
							board.Spots[i,j].gobjC[2].transform.localScale = new Vector3(1f,1f,1f);
						}
						board.Spots[i,j].gobjC[2].SetActive(true);
					}
					else if( board.Spots[i,j].gobjC[2] != null )
					{
						board.Spots[i,j].gobjC[2].SetActive(false);						// unity version
					}


					createme = false;
					// Corner 3 uses mask bits 4 and 8 (value 12) and the diagonal spot (i-1,j+1),
					// drawn with sprite 19.
					if( i > 0 && j < 10 && (count & 12) == 0 && board.Spots[i-1,j+1].wall != 0 )
					{
						createme = true;
					}
					if( createme )
					{
						if( board.Spots[i,j].gobjC[3] == null )
						{
							board.Spots[i,j].gobjC[3] = new GameObject();                  // unity version     
							board.Spots[i,j].gobjC[3].name = "Grid Corner";
							board.Spots[i,j].gobjC[3].transform.SetParent( board.TheBoard.transform );
							board.Spots[i,j].gobjC[3].AddComponent<SpriteRenderer>();      // unity version
							board.Spots[i,j].gobjC[3].GetComponent<SpriteRenderer>().sprite = new Sprite();
							board.Spots[i,j].gobjC[3].GetComponent<SpriteRenderer>().sprite = spritegrid[19];

							convertscreentodisplayxy( board.Spots[i,j].scrxloc, board.Spots[i,j].scryloc, 1f );
							board.Spots[i,j].gobjC[3].transform.position = new Vector3(convx, convy, gridlayer);
							board.Spots[i,j].gobjC[3].transform.localScale = new Vector3(1f,1f,1f);
						}
						board.Spots[i,j].gobjC[3].SetActive(true);
					}
					else if( board.Spots[i,j].gobjC[3] != null )
					{
						board.Spots[i,j].gobjC[3].SetActive(false);						// unity version
					}


				}

			}
		}

	}

/******************************************************/

	private void updategridspot( MVBoard board, int tx, int ty, int piece )
	{
		// wallpiece is stored even when it equals gridpiecenone, in which case the tile is hidden
		// rather than drawn.
		board.Spots[tx,ty].wallpiece = piece;					
		if( board.Spots[tx,ty].wallpiece == gridpiecenone ) 
		{
			board.Spots[tx,ty].gobjT.SetActive(false);                                          				// unity version
		}
		else
		{
		    // The position is recomputed from the spot's screen location on every call, because
		    // initboardspots puts every tile at the converted origin.
		    board.Spots[tx,ty].gobjT.GetComponent<SpriteRenderer>().sprite = spritegrid[board.Spots[tx,ty].wallpiece];	  // unity version

			convertscreentodisplayxy( board.Spots[tx,ty].scrxloc, board.Spots[tx,ty].scryloc, 1f );
			board.Spots[tx,ty].gobjT.transform.position = new Vector3( convx, convy, gridlayer );
			board.Spots[tx,ty].gobjT.transform.localScale = new Vector3( 1f, 1f, 1f);
			board.Spots[tx,ty].gobjT.SetActive(true);                                       // unity version
		}

	}

/******************************************************/

	private void deactivategameboard( MVBoard board )
	{

		// Only visibility and per-game objects are reset; the container and per-spot objects made
		// by initboardspots stay for reuse.
		cleantiles( board );
		cleanpieces( board );

	}

/******************************************************/

	private void cleantiles( MVBoard board )
	{

		int i = 0;
		int j = 0;

		for (j=0; j<11; j++) 
		{
			for (i=0; i<11; i++) 
			{
				// Clearing active removes every spot's piece flag, which the drop checks read as
				// "a piece is here".
				board.Spots[i,j].active = false;
				board.Spots[i,j].gobjT.SetActive(false);
			}
		}


	}

/******************************************************/

	private void cleanpieces( MVBoard board )
	{

		int i = 0;
		int j = 0;

		// counteffect walks the five power-up effect slots of each spot.
		int counteffect = 0;

		for (j=0; j<11; j++) 
		{
			for (i=0; i<11; i++) 
			{
				// Mark, effect and over objects are destroyed and their fields nulled, so later
				// null checks see them as absent. Piece, corner, remove, tech and doll objects are
				// only hidden.
				if( board.Spots[i,j].gobjMark != null ) 
				{
					Destroy( board.Spots[i,j].gobjMark, 0f );
					board.Spots[i,j].gobjMark = null;
				}

				for (counteffect=0; counteffect<5; counteffect++) 
				{
					board.Spots[i,j].PUeffect[counteffect] = 0;
					if( board.Spots[i,j].gobjEffect[counteffect] != null ) 
					{
						Destroy( board.Spots[i,j].gobjEffect[counteffect], 0f );
						board.Spots[i,j].gobjEffect[counteffect] = null;
					}
				}

				board.Spots[i,j].gobjP.SetActive(false);

				for (int c = 0; c < 4; c++) 
				{
					if( board.Spots[i,j].gobjC[c] != null ) 
					{
						board.Spots[i,j].gobjC[c].SetActive(false);							// unity version
					}
				}

				if( board.Spots[i,j].gobjBlock != null ) 
				{
					board.Spots[i,j].gobjBlock.SetActive(false);

					// Block objects are hidden, and destroyed and nulled only when the block ID is
					// in the spirit range, blockspiritIDspiritfirst to blockspiritIDspiritlast.
					if( board.Spots[i,j].block >= blockspiritIDspiritfirst && board.Spots[i,j].block <= blockspiritIDspiritlast )
					{
						Destroy( board.Spots[i,j].gobjBlock, 0f );
						board.Spots[i,j].gobjBlock = null;
					}
				}

				if( board.Spots[i,j].gobjRemove != null ) 
				{
					board.Spots[i,j].gobjRemove.SetActive(false);
				}

				if( board.Spots[i,j].gobjOver != null ) 
				{
					Destroy( board.Spots[i,j].gobjOver, 0f );
					board.Spots[i,j].gobjOver = null;
				}

				if( board.Spots[i,j].gobjTech != null ) 
				{
					board.Spots[i,j].gobjTech.SetActive(false);
				}

				if( board.Spots[i,j].gobjDoll != null ) 
				{
					board.Spots[i,j].gobjDoll.SetActive(false);
				}

			
			}
		}

	}

/******************************************************/

	private void initboardspots( MVBoard board )
	{

		/* board container */

		board.TheBoard = new GameObject();          // unity version     
		// Every spot object is parented to this container, so they all move with it.
		board.TheBoard.name = "TheBoard";

		/* spots */

		for (int j=0; j<11; j++) 
		{
			// The Spots entries must be allocated here before any other method in this file
			// indexes them.
			for (int i=0; i<11; i++) 
			{

				/* piece images */

				board.Spots[i,j] = new MVSpot();

				board.Spots[i,j].gobjP = new GameObject();          // unity version     
				board.Spots[i,j].gobjP.name = "Game Piece";
				board.Spots[i,j].gobjP.transform.SetParent( board.TheBoard.transform );
				board.Spots[i,j].gobjP.AddComponent<SpriteRenderer>();       // unity version
				board.Spots[i,j].gobjP.GetComponent<SpriteRenderer>().sprite = new Sprite();
				// scrzloc is set before setpiecetexture is called with piece 0; the piece object
				// is hidden once it is set up.
				board.Spots[i,j].scrzloc = pieceslayer+ 10f;
				setpiecetexture( board, i, j, 0, 0, true );
				board.Spots[i,j].gobjP.SetActive(false);

				/* grid images */

				board.Spots[i,j].gobjT = new GameObject();          // unity version     
				board.Spots[i,j].gobjT.name = "Grid";
				board.Spots[i,j].gobjT.transform.SetParent( board.TheBoard.transform );
				board.Spots[i,j].gobjT.AddComponent<SpriteRenderer>();       // unity version
				board.Spots[i,j].gobjT.GetComponent<SpriteRenderer>().sprite = new Sprite();
				// Checkerboard start sprite: an odd i+j uses sprite 0 and an even one uses sprite
				// 1, e.g. (0,0) gets 1 and (1,0) gets 0. updategridspot replaces it later for
				// spots whose wall value is zero.
				if( ( i + j ) % 2 == 1 )
				{
				    board.Spots[i,j].gobjT.GetComponent<SpriteRenderer>().sprite = spritegrid[0];			           // unity version
				}
				else
				{
				    board.Spots[i,j].gobjT.GetComponent<SpriteRenderer>().sprite = spritegrid[1];			           // unity version
				}
				// Each tile starts at the converted origin; updategridspot moves it to the spot's
				// own location later.
				convertscreentodisplayxy( 0, 0, 1f );
				board.Spots[i,j].gobjT.transform.position = new Vector3( convx, convy, gridlayer );
				board.Spots[i,j].gobjT.transform.localScale = new Vector3( 1f, 1f, 1f);
				board.Spots[i,j].gobjT.SetActive(false);

			}
		}




	}

/******************************************************/

	private void activateboard( MVBoard board, int dollcount, int spiritcount, bool play )
	{

		int i = 0;
		int j = 0;

		/* activate board */

		for (j=0; j<11; j++) 
		{
			for (i=0; i<11; i++) 
			{
				/* initial object status */

				board.Spots[i,j].miscstatus = miscnone;
				// Each piece is reset to pieceidle, because the drop and teleport checks only move
				// idle pieces.
				board.Spots[i,j].status = pieceidle;

				/* set spot images */

				if( board.Spots[i,j].wall != 0 )
				{
					// Grid tiles of spots with a nonzero wall value are shown here; createedgegrid
					// handles the tiles of the others.
					board.Spots[i,j].gobjT.SetActive(true);							// unity version
				}

				if( board.Spots[i,j].blockactive )
				{
					// In play an empty-claw block is built through createopenclaw; in the editor
					// it is drawn as an ordinary block.
					if( play && board.Spots[i,j].block == blockemptyclawID )
					{
						createopenclaw( board, i, j, false );
					}
					else
					{
						setblockspot(board, i, j, board.Spots[i,j].block, buildtypeset, play);
					}
				}

				if( board.Spots[i,j].pieceactive )
				{
					setpiecespot(board, i, j, board.Spots[i,j].piece, buildtypeset, play);
				}

				if( board.Spots[i,j].removeactive )
				{
					setremovespot(board, i, j, board.Spots[i,j].remove, buildtypeset);
				}

				if( board.Spots[i,j].techactive )
				{
					settechspot(board, i, j, board.Spots[i,j].tech, buildtypeset, play);
				}

				if( board.Spots[i,j].overactive )
				{
					setoverspot(board, i, j, board.Spots[i,j].over, buildtypeset, play);
				}

				// The hidden layer is drawn only when play is false.
				if( board.Spots[i,j].hiddenactive && play == false )
				{
					sethiddenspot(board, i, j, board.Spots[i,j].hidden, buildtypeset, play);
				}



			}
		}

		/* set dolls */

		if( play == false )
		{
			// Editor: each stored doll is drawn at its saved spot and marked in useddolls. Play:
			// finddollplaces fills DollsGrid, and only the entries it placed are drawn.
			if( board.DollsCount != 0 )
			{
				for (i=0; i<board.DollsCount; i++) 
				{

					useddolls[i] = 1;
					setdollspot( board, Dolls[i].Dollx, Dolls[i].Dolly, Dolls[i].Doll, buildtypeset, true, play);
				}
			}
		}
		else
		{
			finddollplaces( board );

			for (i=0; i<board.DollsCount; i++) 
			{
				if( DollsGrid[i].placed != 0 ) 
				{
					setdollspot( board, DollsGrid[i].Dollx, DollsGrid[i].Dolly, DollsGrid[i].Doll, buildtypeset, true, play);
				}
			}

		}

		// spiritsonboard counts only the spirits placed by the random loop below.
		board.spiritsonboard = 0;

		if( spiritentries != 0 ) 
		{
			for (i=0; i<spiritentries; i++) 
			{
				usedspirits[i] = 0;
			}
			// A random start in [0, SpiritsMax) probes forward and wraps to the first unused slot.
			// Example: SpiritsMax 4 with slots 1 and 2 used and a draw of 1 gives 1, then 2, then
			// 3, so slot 3 is picked. The probe stops only if a free slot exists.
			for (i=0; i<spiritcount; i++) 
			{
				int counttarget = Random.Range(0, board.SpiritsMax);
				while( usedspirits[counttarget] != 0 )
				{
					counttarget++;
					if(counttarget == board.SpiritsMax)
						counttarget = 0;
				}
				board.spiritsonboard++;
				usedspirits[counttarget] = 1;
				setblockspot(board, spiritxloc[counttarget], spirityloc[counttarget], spirittype[counttarget], buildtypeset, play);
			}

			// Slots left unchosen are still drawn, with blockspiritIDspiritoffset added to their
			// type and the play argument passed as true.
			for (i=0; i<spiritentries; i++) 
			{
				if( usedspirits[i]==0)
				{
					setblockspot(board, spiritxloc[i], spirityloc[i], spirittype[i] + blockspiritIDspiritoffset, buildtypeset, true);
				}
			}

			if( play )
			{
				setspiritsleft( board );
			}

		}

		// recalcdolls is cleared once the dolls have been placed.
		board.recalcdolls = false;

	}

/******************************************************/

	private void initeditor( bool clean, bool showinfo )
	{

		gamestate = gamestateeditor;

		// The hint timer fires helphintnagtime milliseconds from now.
		hinttimer =  CurrentTimeMillis() + helphintnagtime;

		if( showinfo ) currentbuildlayer = buildlayeroptions;
		else currentbuildlayer = buildlayerboard;

		// A packed board longer than 100 characters forces the unpack path even when clean was
		// requested.
		if( EditBoard.BoardPacked.Length > 100 ) clean = false;
		if( clean == true )
		{
			createbuildgridblank( EditBoard );
			createedgegrid( EditBoard );
		}
		else
		{
			unpackboard( EditBoard );
			// SpiritsMax is passed as the spirit count, so the random placement fills every slot
			// up to SpiritsMax. createedgegrid must follow, because it reads the wall values that
			// unpacking sets.
			activateboard( EditBoard, EditBoard.DollsCount, EditBoard.SpiritsMax, false );
			createedgegrid( EditBoard );
		}

		turnonbuildmenu( currentbuildlayer );

		playmusic( 1, 0.2f, true );

	}

/******************************************************/

	private void fixgridboardtech( MVBoard board )
	{

		// Makes each spot's tech match its wall: on a wall, a tech whose techtypespawnvalue is
		// zero or more is removed and a pass tech is redrawn; on an open spot, pass and spawn
		// techs become an inactive plain spawn.
		for (int j=0; j<11; j++) 
		{
			for (int i=0; i<11; i++) 
			{

				if( board.Spots[i,j].techactive )
				{
					if( board.Spots[i,j].wall == walliswall )
					{
						int checktech = board.Spots[i,j].tech;
						if( techtypespawnvalue[checktech] >= 0 )
						{
							board.Spots[i,j].techactive = false;
							board.Spots[i,j].tech = 0;
							board.Spots[i,j].gobjTech.SetActive(false);						// unity version
						}
						// The removal above set tech to 0, so this matches only pass techs that
						// were kept.
						if( board.Spots[i,j].tech == techtypepass )
						{
							settechspot( board, i, j, techtypepass, buildtypeset, false );
						}
					}
					if( board.Spots[i,j].wall == wallisopen )
					{
						if( board.Spots[i,j].tech == techtypepass )
						{
							board.Spots[i,j].techactive = false;
							board.Spots[i,j].tech = techtypespawn;
							board.Spots[i,j].gobjTech.SetActive(false);						// unity version
						}
						if( board.Spots[i,j].tech == techtypespawn ||
						    board.Spots[i,j].tech == techtypespawnempty10 || 
						    board.Spots[i,j].tech == techtypespawnempty25 || 
						    board.Spots[i,j].tech == techtypespawnempty50 || 
						    board.Spots[i,j].tech == techtypespawnempty100 )
						{
							// A spawn tech on an open spot stays active only when the spot above,
							// row j-1, is a wall.
							if( board.Spots[i,j-1].wall != walliswall )
							{
								board.Spots[i,j].techactive = false;
								board.Spots[i,j].tech = techtypespawn;
								if( board.Spots[i,j].gobjTech != null ) board.Spots[i,j].gobjTech.SetActive(false);						// unity version
							}
						}
					}
				}
			}
		}


	}

/******************************************************/

	private void droppieces( MVBoard board )
	{

		// Target rows run from 9 up to 0 so the lowest gaps fill first; row 10 is skipped because
		// checkdroppiece reads row ty+1.
		for (int j=9; j>=0; j--) 
		{
			for (int i=0; i<11; i++) 
			{
				checkdroppiece( board, i, j );
			}
		}

	}

/******************************************************/

	private bool checkdroppiece( MVBoard board, int tx, int ty )
	{
		// Treats (tx,ty) as a destination and pulls the nearest idle piece above it down into it.
		// It returns true only when a slide started, which the diagonal routines use to stop.
		bool extracheck = false;
		bool check = false;

		if( board.Spots[tx,ty].wall == wallisopen ) extracheck = true;		// if there is an open, even if there is a tech it needs to go past it!!
		else
		{
			// A spot that isn't open still qualifies when the spot below has a pass tech and the
			// first spot after the run of active-tech spots is open and empty of piece, block and
			// over.
			if( board.Spots[tx,ty+1].techactive && board.Spots[tx,ty+1].tech == techtypepass )
			{
				extracheck = true;
				int yp = ty+1;
				while(true)
				{
					// Walks down past every spot with an active tech, starting at ty+2.
					yp++;
					if( board.Spots[tx,yp].techactive == false )
					{
						if( board.Spots[tx,yp].wall == wallisopen && board.Spots[tx,yp].active == false && board.Spots[tx,yp].blockactive == false && board.Spots[tx,yp].overactive == false ) break;
						extracheck = false;
						break;
					}
				}
				if( extracheck == true ) extracheck = true;
				else extracheck = false;
			}
			else extracheck = false;
		}

		if( board.Spots[tx,ty].active ) extracheck = false;				// if there is a gem, this is a zero point for gem pass tile.
		if( board.Spots[tx,ty].blockactive ) extracheck = false;		// if there is a block, this is a zero point for gem pass tile.
		if( board.Spots[tx,ty].overactive ) extracheck = false;			// if there is a over, this is a zero point for gem pass tile.

		if( extracheck == true )
		{
			// Walks up from the target. A wall stops the search unless it carries a pass tech, and
			// a block or over stops it too. Pieces that are not idle are passed over. Example:
			// target (3,8), idle piece at (3,5), and (3,6) and (3,7) open and empty, so the piece
			// slides from (3,5) to (3,8).
			int yc = ty;
			while(true)
			{
				yc--;
				if( board.Spots[tx,yc].wall == walliswall )
				{
					if( board.Spots[tx,yc].techactive == false )
					{
						break;
					}
					if( board.Spots[tx,yc].tech != techtypepass )
					{
						break;
					}
				}
				if( board.Spots[tx,yc].blockactive ) break;
				if( board.Spots[tx,yc].overactive ) break;
				if( board.Spots[tx,yc].active == true && board.Spots[tx,yc].status == pieceidle )
				{
					check = true;
					slidepiece( board, tx, yc, tx, ty );
					piecesstillmoving = true;
					break;
				}
			}
		}

		return check;
	}

/******************************************************/

	private void checkdroppiecepending( MVBoard board, int tx, int ty )
	{
		// First walks down from (tx,ty) through open spots with no piece, block or over, and uses
		// the last of them as the target. Example: from (2,3), with (2,4) and (2,5) empty and a
		// piece at (2,6), the target is (2,5). If the spot right below is already blocked, it
		// returns at once.
		bool extracheck = false;

		int tempty = ty;
		while(true)
		{
			ty++;
			if( board.Spots[tx,ty].wall == wallisopen )
			{
				if( board.Spots[tx,ty].active )
				{
					ty--;
					break;
				}
				if( board.Spots[tx,ty].blockactive )
				{
					ty--;
					break;
				}
				if( board.Spots[tx,ty].overactive )
				{
					ty--;
					break;
				}
			}
			else
			{
				ty--;
				break;
			}
		}
		if( ty == tempty ) return;

		// From here on the rules match checkdroppiece, without a return value.
		if( board.Spots[tx,ty].wall == wallisopen ) extracheck = true;		// if there is an open, even if there is a tech it needs to go past it!!
		else
		{
			if( board.Spots[tx,ty+1].techactive && board.Spots[tx,ty+1].tech == techtypepass )
			{
				extracheck = true;
				int ym = ty+1;
				while(true)
				{
					ym++;
					if( board.Spots[tx,ym].techactive == false )
					{
						if( board.Spots[tx,ym].wall == wallisopen && board.Spots[tx,ym].active == false && board.Spots[tx,ym].blockactive == false && board.Spots[tx,ym].overactive == false ) break;
						extracheck = false;
						break;
					}
				}
				if( extracheck == true ) extracheck = true;
				else extracheck = false;
			}
			else extracheck = false;
		}

		if( board.Spots[tx,ty].active ) extracheck = false;				// if there is a gem, this is a zero point for gem pass tile.
		if( board.Spots[tx,ty].blockactive ) extracheck = false;		// if there is a block, this is a zero point for gem pass tile.
		if( board.Spots[tx,ty].overactive ) extracheck = false;			// if there is a over, this is a zero point for gem pass tile.

		if( extracheck == true )
		{
			int yc = ty;
			while(true)
			{
				yc--;
				if( board.Spots[tx,yc].wall == walliswall )
				{
					if( board.Spots[tx,yc].techactive == false )
					{
						break;
					}
					if( board.Spots[tx,yc].tech != techtypepass )
					{
						break;
					}
				}
				if( board.Spots[tx,yc].blockactive ) break;
				if( board.Spots[tx,yc].overactive ) break;
				if( board.Spots[tx,yc].active == true && board.Spots[tx,yc].status == pieceidle )
				{
					slidepiece( board, tx, yc, tx, ty );
					piecesstillmoving = true;
					break;
				}
			}
		}
	}

/******************************************************/

	private void teleportpieces( MVBoard board )
	{

		// Scans rows 9 up to 0 so the lower pieces go through the pass tiles first.
		for (int j=9; j>=0; j--) 
		{
			for (int i=0; i<11; i++) 
			{
				checkteleportpiece( board, i, j );
			}
		}

	}

/******************************************************/

	private void checkteleportpiece( MVBoard board, int tx, int ty  )
	{
		bool extracheck = true;

		// Only an idle piece with no over on it, sitting directly above a pass tech, can be
		// teleported.
		if( !board.Spots[tx,ty].active || board.Spots[tx,ty].status != pieceidle ) return;			// not a piece
		if( board.Spots[tx,ty].overactive ) return;													// pickup over!

		if( !board.Spots[tx,ty+1].techactive || board.Spots[tx,ty+1].tech != techtypepass ) return;	// not on a teleport tile
		int yn = ty+1;
		// Skips the run of active-tech spots below; the first spot without tech (yn) must be open
		// and empty, or nothing happens.
		while(true)
		{
			yn++;
			if( board.Spots[tx,yn].techactive == false )
			{
				if( board.Spots[tx,yn].wall == wallisopen && board.Spots[tx,yn].active == false && board.Spots[tx,yn].blockactive == false && board.Spots[tx,yn].overactive == false ) break;
				extracheck = false;
				break;
			}
		}
		if( extracheck == false ) return;

		// Keeps moving down from yn until the next spot holds a piece, wall, block or over.
		// Example: pass techs at ty+1 and ty+2, empty spots at ty+3 and ty+4, and a wall at ty+5
		// give yn = ty+3 and a landing spot yp = ty+4.
		int yp = yn;
		while(true)
		{
			if( board.Spots[tx,yp+1].active ) break;
			if( board.Spots[tx,yp+1].wall == walliswall ) break;
			if( board.Spots[tx,yp+1].blockactive ) break;
			if( board.Spots[tx,yp+1].overactive ) break;
			yp++;
		}

		// Passes the source, the exit spot yn and the landing spot yp.
		teleportpiece( board, tx, ty, tx, yn, tx, yp );
	}

/******************************************************/

	private void teleportpiece( MVBoard board, int sx, int sy, int spx, int spy, int dx, int dy )
	{
		// The destination takes the source's piece data and starts drawn at the source's screen
		// location. fadexloc/fadeyloc hold the source coordinates and spawnxloc/spawnyloc hold the
		// exit spot, with status pieceteleport and substatus subpieceteleportout.
		board.Spots[dx,dy].scrzloc = pieceslayer + 10;
		setpiecetexture( board, dx, dy, board.Spots[sx,sy].item + board.Spots[sx,sy].itemplus, 0, false );
		board.Spots[dx,dy].item = board.Spots[sx,sy].item;
		board.Spots[dx,dy].itemtype = board.Spots[sx,sy].itemtype;
		board.Spots[dx,dy].itemplus = board.Spots[sx,sy].itemplus;
		board.Spots[dx,dy].itemextra = board.Spots[sx,sy].itemextra;


		board.Spots[dx,dy].scale = board.Spots[sx,sy].scale;
		// The final location must be saved before scrxloc and scryloc are overwritten with the
		// source's screen position.
		board.Spots[dx,dy].finalxloc = board.Spots[dx,dy].scrxloc;
		board.Spots[dx,dy].finalyloc = board.Spots[dx,dy].scryloc;
		board.Spots[dx,dy].scrxloc = board.Spots[sx,sy].scrxloc;
		board.Spots[dx,dy].scryloc = board.Spots[sx,sy].scryloc;
		board.Spots[dx,dy].fadexloc = sx;
		board.Spots[dx,dy].fadeyloc = sy;
		board.Spots[dx,dy].spawnxloc = spx;
		board.Spots[dx,dy].spawnyloc = spy;

		board.Spots[dx,dy].active = true;
		board.Spots[dx,dy].status = pieceteleport;
		board.Spots[dx,dy].substatus = subpieceteleportout;
		board.Spots[dx,dy].landval = 0f;

		board.Spots[dx,dy].movespeed = pieceslidetimeset;

		board.Spots[dx,dy].gobjP.SetActive(true);


		board.Spots[dx,dy].sizex = board.Spots[sx,sy].sizex;
		board.Spots[dx,dy].sizey = board.Spots[sx,sy].sizey;

		// Effects are copied to the destination before the source is marked inactive and its
		// effects cleared.
		copyPUeffects( board, dx, dy, sx, sy );
		board.Spots[sx,sy].active = false;
		board.Spots[sx,sy].status = pieceidle;
		board.Spots[sx,sy].gobjP.SetActive(false);
		clearPUeffectsLeavegobj( board, sx, sy );


		piecesstillmoving = true;
	}

/******************************************************/

	private void droppiecesdiagright( MVBoard board )
	{

		// Scans columns from 10 down to 0, each from the top row down, and stops at the first
		// piece that checkdroppiecediagright moves. That makes at most one such move per scan, and
		// i and j keep the source spot of that move.
		int i = 0;
		int j = 0;
		bool droppieceexec = false;

		for (i=10; i>=0; i--) 
		{
			for (j=0; j<11; j++) 
			{
				droppieceexec = checkdroppiecediagright(board, i, j);
				if( droppieceexec ) break;
			}
			if( droppieceexec ) break;
		}
		if( droppieceexec == false ) return;

		// Then tries to move one more piece into the source spot (i,j), taking the first that
		// works: a straight drop from above, a diagonal slide from (i-1,j-1), or a diagonal slide
		// from (i+1,j-1).
		if( checkdroppiece(board, i, j) ) return;		// can't make diagonal move so make piece try for straight drop

		if( checkdroppiecediagright(board, i-1, j-1) ) return;		// can't make diagonal move start over and move one piece


		if( checkdroppiecediagleft(board, i+1, j-1) ) return;		// can't make diagonal move start over and move one piece




	}

/******************************************************/

	private bool checkdroppiecediagright( MVBoard board, int tx, int ty  )
	{
		// The source must be open and hold an idle piece that is not itempin, with no over or
		// block on it. The target (tx+1,ty+1) must not be a wall and must be free of piece, block
		// and over. It returns true only when slidepiecediag was called.
		bool offwallboard = false;

		int tt = 0;
		int ttt = 0;
		bool puzzcheck;

		if( board.Spots[tx,ty].wall == wallisopen ) puzzcheck = true;		// if there is an open, even if there is a tech it needs to go past it!!
		else puzzcheck = false;

		if( board.Spots[tx,ty].active && board.Spots[tx,ty].item == itempin ) puzzcheck = false;
		if( board.Spots[tx,ty].active == false ) puzzcheck = false;		// check to make sure there is a gem on this spot to move
		if( board.Spots[tx,ty].status != pieceidle ) puzzcheck = false;
		if( board.Spots[tx,ty].overactive ) puzzcheck = false;						// check to make sure there is not a pickup on top
		if( board.Spots[tx,ty].blockactive ) puzzcheck = false;					// check to make sure there is not a boulder on top

		if( puzzcheck )
		{
			tt = tx+1;
			ttt = ty+1;
			offwallboard = true;									//move the dang thing!
			if( board.Spots[tt,ttt].wall == walliswall ) offwallboard = false;						//wall
			if( board.Spots[tt,ttt].active ) offwallboard = false;									//piece
			if( board.Spots[tt,ttt].blockactive ) offwallboard = false;								//block
			if( board.Spots[tt,ttt].overactive ) offwallboard = false;								// check to make sure there is not a pickup on top

			if( offwallboard ) 
			{
				slidepiecediag( board, tx, ty, tt, ttt );
				piecesstillmoving = true;
				puzzcheck = false;
			}
		}

		return offwallboard;
	}

	/******************************************************/

	private void droppiecesdiagleft( MVBoard board )
	{

		int i = 0;
		int j = 0;
		bool droppieceexec = false;

		// The same as droppiecesdiagright, but columns are scanned from 0 up to 10, and the refill
		// tries (i+1,j-1) before (i-1,j-1).
		for (i=0; i<11; i++) 
		{
			for (j=0; j<11; j++) 
			{
				droppieceexec = checkdroppiecediagleft(board, i, j);
				if( droppieceexec ) break;
			}
			if( droppieceexec ) break;
		}
		if( droppieceexec == false ) return;

		if( checkdroppiece(board, i, j) ) return;		// can't make diagonal move so make piece try for straight drop

		if( checkdroppiecediagleft(board, i+1, j-1) ) return;		// can't make diagonal move start over and move one piece

		if( checkdroppiecediagright(board, i-1, j-1) ) return;		// can't make diagonal move start over and move one piece

	}

	/******************************************************/

	private bool checkdroppiecediagleft( MVBoard board, int tx, int ty  )
	{
		// The same rules as checkdroppiecediagright, but the target is (tx-1,ty+1), down and to
		// the left.
		bool offwallboard = false;

		int tt = 0;
		int ttt = 0;
		bool puzzcheck;

		if( board.Spots[tx,ty].wall == wallisopen ) puzzcheck = true;		// if there is an open, even if there is a tech it needs to go past it!!
		else puzzcheck = false;


		if( board.Spots[tx,ty].active && board.Spots[tx,ty].item == itempin ) puzzcheck = false;
		if( board.Spots[tx,ty].active == false ) puzzcheck = false;		// check to make sure there is a gem on this spot to move
		if( board.Spots[tx,ty].status != pieceidle ) puzzcheck = false;
		if( board.Spots[tx,ty].overactive ) puzzcheck = false;						// check to make sure there is not a pickup on top
		if( board.Spots[tx,ty].blockactive ) puzzcheck = false;					// check to make sure there is not a boulder on top

		if( puzzcheck )
		{
			tt = tx-1;
			ttt = ty+1;
			offwallboard = true;									//move the dang thing!
			if( board.Spots[tt,ttt].wall == walliswall ) offwallboard = false;
			if( board.Spots[tt,ttt].active ) offwallboard = false;
			if( board.Spots[tt,ttt].blockactive ) offwallboard = false;
			if( board.Spots[tt,ttt].overactive ) offwallboard = false;								// check to make sure there is not a pickup on top

			if( offwallboard ) 
			{
				slidepiecediag( board, tx, ty, tt, ttt );
				piecesstillmoving = true;
				puzzcheck = false;
			}
		}

		return offwallboard;
	}


/*****************************************************/


}
