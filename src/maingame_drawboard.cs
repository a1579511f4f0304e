/*
 * Positions and animates the sprite objects of an 11 by 11 board of spots, both during play and in
 * the level editor. drawplayboard runs over every spot and picks a scale, position, rotation and
 * colour from each spot's status; the dragged spot and the tutorial marker are handled first.
 * createbuildgridblank lays out a blank editor board with a wall ring and a checkerboard interior,
 * and draweditboard shows those grid tiles. The set…spot methods each edit one layer of a spot
 * (wall, block, over, piece, hidden), most refusing combinations that clash with other layers,
 * creating the layer's GameObject lazily under board.TheBoard and switching it on last. Screen
 * positions pass through convertscreentodisplayxy and are read back from the shared convx and
 * convy fields, so each result must be used before the next conversion.
 */
using UnityEngine;
using UnityEngine.Purchasing;
public partial class maingame : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Rewrites transforms from the screen values stored on each spot, so sprites follow whatever
	/// the game logic last set; apart from the tutorial mark, only each spot's gobjP is touched.
	/// </summary>
	private void drawplayboard(MVBoard board)
	{
		float dx;
		float dy;
		// A dragspotx of -1 means nothing is dragged. The dragged piece grows along each axis by
		// the drag distance in cell widths of 112, and is offset by minus 60 units per cell
		// dragged: a drag of 56 gives dx 0.5, a scale of 1.5 times its own and an x of scrxloc
		// minus 30.
		if (dragspotx != -1)
		{
			dx = Mathf.Abs(dragdistx) / 112f;
			dy = Mathf.Abs(dragdisty) / 112f;
			board.Spots[dragspotx, dragspoty].gobjP.transform.localScale = new Vector3((1f + dx) * board.Spots[dragspotx, dragspoty].scale, (1f + dy) * board.Spots[dragspotx, dragspoty].scale, 1f);
			dx = dragdistx / 112f;
			dx *= 60f;
			dy = dragdisty / 112f;
			dy *= 60f;
			convertscreentodisplayxy(board.Spots[dragspotx, dragspoty].scrxloc - dx, board.Spots[dragspotx, dragspoty].scryloc - dy, 1f);
			// The z of pieceslayer minus 5 puts the dragged piece on a different depth from
			// resting pieces, which sit at pieceslayer.
			board.Spots[dragspotx, dragspoty].gobjP.transform.position = new Vector3(convx, convy, pieceslayer - 5f);
		}
		if (board.TutorialActive)
		{
			// The mark sits on the spot named by TutorialX and TutorialY; setpiecespot sets and
			// clears these.
			convertscreentodisplayxy(board.Spots[board.TutorialX, board.TutorialY].scrxloc, board.Spots[board.TutorialX, board.TutorialY].scryloc, 1f);
			gobjTutorialMark.transform.position = new Vector3(convx, convy, pieceslayer - 1f);
			gobjTutorialMark.SetActive(true);
		}
		else
		{
			gobjTutorialMark.SetActive(false);
		}
		// Spots are indexed [column, row]: j runs over x and i over y, including the wall ring at
		// indices 0 and 10.
		for (int i = 0; i < 11; i++)
		{
			for (int j = 0; j < 11; j++)
			{
				if (!board.Spots[j, i].active)
				{
					board.Spots[j, i].gobjP.SetActive(false);
				}
				else
				{
					// The dragged spot was already placed above; skipping it keeps that scale and
					// position.
					if (j == dragspotx && i == dragspoty)
					{
						continue;
					}
					// Exploding and marked-special pieces move to specialslayer. Below substatus 2
					// they shake: the rotation and the x and y jitter are each 5 minus a truncated
					// random value in 0..pulse, so a bigger pulse widens the range below 5.
					if (board.Spots[j, i].status == piecedestroyerexplode || board.Spots[j, i].status == piecemimicexplode || board.Spots[j, i].status == piecemarkedspecial3 || board.Spots[j, i].status == piecemarkedspecial4 || board.Spots[j, i].status == piecemarkedspecial5)
					{
						board.Spots[j, i].scrzloc = specialslayer;
						if (board.Spots[j, i].substatus < 2)
						{
							// pulse is tested before it grows by 5 per second, so it can pass
							// maxspecial1pulse by up to one frame's step.
							if (board.Spots[j, i].pulse < maxspecial1pulse)
							{
								board.Spots[j, i].pulse += Time.deltaTime * 5f;
							}
							float angle = 5 - (int)UnityEngine.Random.Range(0f, board.Spots[j, i].pulse);
							board.Spots[j, i].gobjP.transform.localRotation = Quaternion.identity;
							board.Spots[j, i].gobjP.transform.Rotate(0f, 0f, angle);
							dx = 5 - (int)UnityEngine.Random.Range(0f, board.Spots[j, i].pulse);
							dy = 5 - (int)UnityEngine.Random.Range(0f, board.Spots[j, i].pulse);
							// landval times 112 shifts the piece by landval cells vertically, as
							// for resting pieces.
							convertscreentodisplayxy(board.Spots[j, i].scrxloc + dx, board.Spots[j, i].scryloc + board.Spots[j, i].landval * 112f + dy, 1f);
							board.Spots[j, i].gobjP.transform.position = new Vector3(convx, convy, board.Spots[j, i].scrzloc - 10f);
							board.Spots[j, i].gobjP.transform.localScale = new Vector3(board.Spots[j, i].scale, board.Spots[j, i].scale, 1f);
						}
						// Past substatus 2 a destroyer explosion sits still, stretched to sizex
						// plus landval by sizey minus landval, plus the GSP percentage tweaks,
						// rotated by GSProtation and drawn white at 40 percent of its alpha plus
						// GSPalpha/100. With landval 0.2, sizes 1, scale 1 and tweaks 0 that is
						// 1.2 by 0.8.
						if (board.Spots[j, i].status == piecedestroyerexplode && board.Spots[j, i].substatus >= 2)
						{
							convertscreentodisplayxy(board.Spots[j, i].scrxloc, board.Spots[j, i].scryloc, 1f);
							board.Spots[j, i].gobjP.transform.position = new Vector3(convx, convy, board.Spots[j, i].scrzloc - 10f);
							board.Spots[j, i].gobjP.transform.localScale = new Vector3((board.Spots[j, i].sizex + board.Spots[j, i].landval) * board.Spots[j, i].scale + GSPhscale / 100f, (board.Spots[j, i].sizey - board.Spots[j, i].landval) * board.Spots[j, i].scale + GSPvscale / 100f, 1f);
							board.Spots[j, i].gobjP.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, board.Spots[j, i].alpha * 0.4f + GSPalpha / 100f);
							board.Spots[j, i].gobjP.transform.localRotation = Quaternion.identity;
							board.Spots[j, i].gobjP.transform.Rotate(0f, 0f, GSProtation);
						}
						// The mimic check chains on the destroyer's, so the else leaves a destroyer
						// explosion at substatus 2 or more with its faded colour.
						else if (board.Spots[j, i].status == piecemimicexplode && board.Spots[j, i].substatus >= 2)
						{
							// A mimic explosion past substatus 2 gets the same placement but keeps
							// its own colorR, colorG and colorB and its full alpha rather than
							// white.
							convertscreentodisplayxy(board.Spots[j, i].scrxloc, board.Spots[j, i].scryloc, 1f);
							board.Spots[j, i].gobjP.transform.position = new Vector3(convx, convy, board.Spots[j, i].scrzloc - 10f);
							board.Spots[j, i].gobjP.transform.localScale = new Vector3((board.Spots[j, i].sizex + board.Spots[j, i].landval) * board.Spots[j, i].scale + GSPhscale / 100f, (board.Spots[j, i].sizey - board.Spots[j, i].landval) * board.Spots[j, i].scale + GSPvscale / 100f, 1f);
							board.Spots[j, i].gobjP.transform.localRotation = Quaternion.identity;
							board.Spots[j, i].gobjP.transform.Rotate(0f, 0f, GSProtation);
							board.Spots[j, i].gobjP.GetComponent<Renderer>().material.color = new Color(board.Spots[j, i].colorR, board.Spots[j, i].colorG, board.Spots[j, i].colorB, board.Spots[j, i].alpha);
						}
						else
						{
							// Reached by every shaking piece and by the marked specials at any
							// substatus: white at the spot's alpha.
							board.Spots[j, i].gobjP.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, board.Spots[j, i].alpha);
						}
					}
					else if (board.Spots[j, i].miscstatus == miscpoisongrow || board.Spots[j, i].miscstatus == miscpoisonshrink)
					{
						// Growing or shrinking poison takes scale and rotation from the misc
						// fields only; its position and colour stay as last set.
						board.Spots[j, i].gobjP.transform.localScale = new Vector3(board.Spots[j, i].miscscale, board.Spots[j, i].miscscale, 1f);
						board.Spots[j, i].gobjP.transform.localRotation = Quaternion.identity;
						board.Spots[j, i].gobjP.transform.Rotate(0f, 0f, board.Spots[j, i].miscrotation);
					}
					else
					{
						// Forming destroyer and mimic pieces are left as they are.
						if (board.Spots[j, i].status == piecedestroyerform || board.Spots[j, i].status == piecemimicform)
						{
							continue;
						}
						if (board.Spots[j, i].status == pieceshuffleidle)
						{
							// Shuffle-idle pieces turn at 654.5454 degrees per second, about one
							// turn in 0.55 s, and lose 360 once when they pass it.
							float angle = 654.5454f;
							angle *= Time.deltaTime;
							board.Spots[j, i].shufflerotation += angle;
							if (board.Spots[j, i].shufflerotation > 360f)
							{
								board.Spots[j, i].shufflerotation -= 360f;
							}
							float f = board.Spots[j, i].shufflerotation * ((float)System.Math.PI / 180f);
							board.Spots[j, i].shufflerotx = 50f * Mathf.Cos(f);
							board.Spots[j, i].shufflerotz = pieceslayer + 15f * Mathf.Sin(f);
							// The -999 sentinel marks shufflexo unset; storing the first swing
							// there makes the offset from scrxloc start at zero. Starting at 0
							// degrees, shufflexo is 50; at 90 degrees the x swing is 0 and the
							// offset is minus 50.
							if (board.Spots[j, i].shufflexo == -999f)
							{
								board.Spots[j, i].shufflexo = board.Spots[j, i].shufflerotx;
							}
							// A random shrink of up to 0.2, drawn anew each frame, makes the piece
							// flicker in size.
							float shrink = Random.Range(0f, 0.2f);
							board.Spots[j, i].gobjP.transform.localScale = new Vector3(board.Spots[j, i].sizex * (board.Spots[j, i].scale - shrink), board.Spots[j, i].sizey * (board.Spots[j, i].scale - shrink), 1f);
							convertscreentodisplayxy(board.Spots[j, i].scrxloc + board.Spots[j, i].shufflerotx - board.Spots[j, i].shufflexo, board.Spots[j, i].scryloc, 1f);
							board.Spots[j, i].gobjP.transform.position = new Vector3(convx, convy, shufflehandlayer - 5f);
							board.Spots[j, i].gobjP.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
							// The piece's current screen point is written into the shuffle arrays
							// at its shuffleindex.
							shufflescrxloc[board.Spots[j, i].shuffleindex] = board.Spots[j, i].scrxloc + board.Spots[j, i].shufflerotx - board.Spots[j, i].shufflexo;
							shufflescryloc[board.Spots[j, i].shuffleindex] = board.Spots[j, i].scryloc;
						}
						else if (board.Spots[j, i].status == pieceshufflein || board.Spots[j, i].status == pieceshuffleout)
						{
							// Pieces shuffling in or out keep the landval squash and shift of
							// resting pieces, but are drawn half transparent at the shuffle hand's
							// depth.
							board.Spots[j, i].gobjP.transform.localScale = new Vector3((board.Spots[j, i].sizex + board.Spots[j, i].landval) * board.Spots[j, i].scale, (board.Spots[j, i].sizey - board.Spots[j, i].landval) * board.Spots[j, i].scale, 1f);
							board.Spots[j, i].scrzloc = pieceslayer;
							convertscreentodisplayxy(board.Spots[j, i].scrxloc, board.Spots[j, i].scryloc + board.Spots[j, i].landval * 112f, 1f);
							board.Spots[j, i].gobjP.transform.position = new Vector3(convx, convy, shufflehandlayer - 5f);
							board.Spots[j, i].gobjP.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 0.5f);
						}
						else
						{
							// landval widens x and narrows y by the same amount and shifts the
							// piece landval cells: 0.1 on size 1 and scale 1 gives 1.1 by 0.9 and
							// a shift of 11.2.
							board.Spots[j, i].gobjP.transform.localScale = new Vector3((board.Spots[j, i].sizex + board.Spots[j, i].landval) * board.Spots[j, i].scale, (board.Spots[j, i].sizey - board.Spots[j, i].landval) * board.Spots[j, i].scale, 1f);
							board.Spots[j, i].scrzloc = pieceslayer;
							convertscreentodisplayxy(board.Spots[j, i].scrxloc, board.Spots[j, i].scryloc + board.Spots[j, i].landval * 112f, 1f);
							board.Spots[j, i].gobjP.transform.position = new Vector3(convx, convy, board.Spots[j, i].scrzloc);
							board.Spots[j, i].gobjP.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
						}
					}
				}
			}
		}
		// For a web board, setwebsleft runs once per draw, after every spot is placed; the type is
		// read from the GameBoard field.
		if (GameBoard.Type == boardtypeweb)
		{
			setwebsleft(GameBoard);
		}
	}
	/// <summary>
	/// Resets every spot to a blank editor layout: all active, with unit size and scale and no
	/// landval.
	/// </summary>
	private void createbuildgridblank(MVBoard board)
	{
		for (int i = 0; i < 11; i++)
		{
			for (int j = 0; j < 11; j++)
			{
				board.Spots[j, i].active = true;
				// xloc and yloc are logical coordinates: the wall ring sits at -1 and 9, so
				// interior spots run 0..8.
				board.Spots[j, i].xloc = j - 1;
				board.Spots[j, i].yloc = i - 1;
				board.Spots[j, i].landval = 0f;
				board.Spots[j, i].sizex = 1f;
				board.Spots[j, i].sizey = 1f;
				board.Spots[j, i].scale = 1f;
				// Cells are 112 apart, and 504 is 4.5 cells. With the +56 half cell, column j=1
				// centres 448 left of gameboardscreenx, j=5 on it and j=9 448 right.
				board.Spots[j, i].scrxloc = gameboardscreenx - 504f + 56f + (j - 1) * 112f;
				board.Spots[j, i].scryloc = gameboardscreeny - 504f + 56f + (i - 1) * 112f;
				// The outer ring becomes wall with tile 2. Interior spots alternate tiles 0 and 1
				// by the parity of j+i, the same rule setgridspot uses when it reopens a spot.
				if (j == 0 || j == 10 || i == 0 || i == 10)
				{
					board.Spots[j, i].wall = walliswall;
					board.Spots[j, i].wallpiece = 2;
				}
				else
				{
					board.Spots[j, i].wall = wallisopen;
					if ((j + i) % 2 == 1)
					{
						board.Spots[j, i].wallpiece = 0;
					}
					else
					{
						board.Spots[j, i].wallpiece = 1;
					}
				}
				if (board.Spots[j, i].wallpiece != gridpiecenone)
				{
					board.Spots[j, i].gobjT.GetComponent<SpriteRenderer>().sprite = spritegrid[board.Spots[j, i].wallpiece];
					convertscreentodisplayxy(board.Spots[j, i].scrxloc, board.Spots[j, i].scryloc, 1f);
					board.Spots[j, i].gobjT.transform.position = new Vector3(convx, convy, gridlayer);
					board.Spots[j, i].gobjT.transform.localScale = new Vector3(1f, 1f, 1f);
					// Tiles are placed but left hidden; draweditboard switches them on.
					board.Spots[j, i].gobjT.SetActive(false);
				}
			}
		}
		// Each interior column gets a spawn tech at row 1, the first row inside the wall, and
		// touchboard runs after every placement.
		for (int k = 1; k <= 9; k++)
		{
			settechspot(board, k, 1, techtypespawn, buildtypeset, false);
			touchboard(board);
		}
	}
	/// <summary>
	/// Shows the tile of each spot that has one and hides the rest, re-placing them at scale 1 on
	/// every call so moved or reopened spots line up.
	/// </summary>
	private void draweditboard(MVBoard board)
	{
		for (int i = 0; i < 11; i++)
		{
			for (int j = 0; j < 11; j++)
			{
				if (board.Spots[j, i].wallpiece != gridpiecenone)
				{
					board.Spots[j, i].gobjT.transform.localScale = new Vector3(1f, 1f, 1f);
					convertscreentodisplayxy(board.Spots[j, i].scrxloc, board.Spots[j, i].scryloc, 1f);
					board.Spots[j, i].gobjT.transform.position = new Vector3(convx, convy, gridlayer);
					board.Spots[j, i].gobjT.SetActive(true);
				}
				else
				{
					board.Spots[j, i].gobjT.SetActive(false);
				}
			}
		}
	}
	private void setgridspot(MVBoard board, int xloc, int yloc, int open)
	{
		// Asking for the state a spot already has does nothing, so none of the refreshes below
		// run.
		if (board.Spots[xloc, yloc].wall == open)
		{
			return;
		}
		board.Spots[xloc, yloc].wall = open;
		if (open == wallisopen)
		{
			// A reopened spot gets its checkerboard tile back before tech is rechecked.
			if ((xloc + yloc) % 2 == 1)
			{
				updategridspot(board, xloc, yloc, 0);
			}
			else
			{
				updategridspot(board, xloc, yloc, 1);
			}
			fixgridboardtech(board);
		}
		else
		{
			// Walling removes the tile, clears the spot's layers and rechecks dolls before the
			// tech fix, so that fix sees the emptied spot.
			updategridspot(board, xloc, yloc, gridpiecenone);
			cleargridspotlayers(board, xloc, yloc);
			checkdollsstillplace(board);
			fixgridboardtech(board);
		}
		// Edge tiles are rebuilt after either change.
		createedgegrid(board);
	}
	private void setblockspot(MVBoard board, int xloc, int yloc, int item, int type, bool play)
	{
		// The guards run in order. A wall takes nothing. A potion-only over clears blockactive and
		// stops, as does a piece under a block that cannot cover potions. Spider tech and a pin
		// leave the spot unchanged.
		if (board.Spots[xloc, yloc].wall == walliswall)
		{
			return;
		}
		if (board.Spots[xloc, yloc].overactive && overpotiononly[board.Spots[xloc, yloc].over] == 1)
		{
			board.Spots[xloc, yloc].blockactive = false;
			return;
		}
		if (board.Spots[xloc, yloc].techactive && board.Spots[xloc, yloc].tech == techtypespider)
		{
			return;
		}
		if (board.Spots[xloc, yloc].pieceactive && board.Spots[xloc, yloc].piece == edititemPin)
		{
			return;
		}
		if (board.Spots[xloc, yloc].pieceactive && blockcancoverpotion[item] == 0)
		{
			board.Spots[xloc, yloc].blockactive = false;
			return;
		}
		if (type == buildtypereset)
		{
			// Reset only acts when a block is present.
			if (board.Spots[xloc, yloc].blockactive)
			{
				board.Spots[xloc, yloc].blockactive = false;
				board.Spots[xloc, yloc].block = 0;
				board.Spots[xloc, yloc].gobjBlock.SetActive(false);
			}
			return;
		}
		// willset covers a new block, a different block or a missing object; otherwise only the
		// flags are written and the sprite and transform stay.
		bool willset = false;
		if (!board.Spots[xloc, yloc].blockactive)
		{
			willset = true;
		}
		else if (board.Spots[xloc, yloc].block != item)
		{
			willset = true;
		}
		else if (board.Spots[xloc, yloc].gobjBlock == null)
		{
			willset = true;
		}
		if (willset)
		{
			// The object is made once per spot, parented to board.TheBoard, and reused after that.
			if (board.Spots[xloc, yloc].gobjBlock == null)
			{
				board.Spots[xloc, yloc].gobjBlock = new GameObject();
				board.Spots[xloc, yloc].gobjBlock.name = "Game_Piece_Block";
				board.Spots[xloc, yloc].gobjBlock.transform.SetParent(board.TheBoard.transform);
				board.Spots[xloc, yloc].gobjBlock.AddComponent<SpriteRenderer>();
				board.Spots[xloc, yloc].gobjBlock.GetComponent<SpriteRenderer>().sprite = new Sprite();
			}
			// In play the game sprite is used. Blocks in the spirit range get an Urn_Spirit_InUrn
			// prefab child; other blocks drop such a child only if it is the first child.
			if (play)
			{
				board.Spots[xloc, yloc].gobjBlock.GetComponent<SpriteRenderer>().sprite = spriteblocks[item];
				if (item >= blockspiritIDspiritfirst && item <= blockspiritIDspiritlast)
				{
					GameObject gobjspirit = Object.Instantiate(Resources.Load("prefab/Urn_Spirit_InUrn", typeof(GameObject))) as GameObject;
					gobjspirit.name = "Urn_Spirit_InUrn";
					gobjspirit.transform.position = new Vector3(0f, 0f, 1f);
					gobjspirit.transform.SetParent(board.Spots[xloc, yloc].gobjBlock.transform);
				}
				else if (board.Spots[xloc, yloc].gobjBlock.transform.childCount > 0)
				{
					GameObject gobjchild = board.Spots[xloc, yloc].gobjBlock.transform.GetChild(0).gameObject;
					if (gobjchild.name.Equals("Urn_Spirit_InUrn"))
					{
						Object.Destroy(gobjchild, 0f);
					}
				}
			}
			else
			{
				// The editor uses its own block sprites.
				board.Spots[xloc, yloc].gobjBlock.GetComponent<SpriteRenderer>().sprite = spriteeditorblocks[item];
			}
			convertscreentodisplayxy(board.Spots[xloc, yloc].scrxloc, board.Spots[xloc, yloc].scryloc, 1f);
			board.Spots[xloc, yloc].gobjBlock.transform.position = new Vector3(convx, convy, blockslayer);
			board.Spots[xloc, yloc].gobjBlock.transform.localScale = new Vector3(1f, 1f, 1f);
			board.Spots[xloc, yloc].gobjBlock.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
			// Hidden here and shown again at the end, so every path that gets this far leaves the
			// object active.
			board.Spots[xloc, yloc].gobjBlock.SetActive(false);
		}
		board.Spots[xloc, yloc].blockactive = true;
		board.Spots[xloc, yloc].block = item;
		board.Spots[xloc, yloc].gobjBlock.SetActive(true);
	}
	private void setoverspot(MVBoard board, int xloc, int yloc, int item, int type, bool play)
	{
		// Only a web may go on spider tech. The play flag is never read here: overs always use
		// editor sprites.
		if (board.Spots[xloc, yloc].wall == walliswall)
		{
			return;
		}
		if (item != overwebID && board.Spots[xloc, yloc].techactive && board.Spots[xloc, yloc].tech == techtypespider)
		{
			return;
		}
		if (type == buildtypereset)
		{
			// Reset hides gobjOver only when it exists.
			if (board.Spots[xloc, yloc].overactive)
			{
				board.Spots[xloc, yloc].overactive = false;
				board.Spots[xloc, yloc].over = 0;
				if (board.Spots[xloc, yloc].gobjOver != null)
				{
					board.Spots[xloc, yloc].gobjOver.SetActive(false);
				}
			}
			return;
		}
		// Potion-only overs refuse a spot that holds a block.
		if (overpotiononly[item] == 1)
		{
			if (board.Spots[xloc, yloc].blockactive)
			{
				return;
			}
			if (board.Spots[xloc, yloc].techactive && board.Spots[xloc, yloc].tech == techtypespider && item != overwebID)
			{
				return;
			}
		}
		// Webs refuse special 1 and 2, empty, poison, pin and blank pieces; orbs and ropes below
		// refuse the same set without the specials.
		if (item == overwebID && board.Spots[xloc, yloc].pieceactive && (board.Spots[xloc, yloc].piece == edititemSpecial1 || board.Spots[xloc, yloc].piece == edititemSpecial2 || board.Spots[xloc, yloc].piece == edititemEmpty || board.Spots[xloc, yloc].piece == edititemPoison || board.Spots[xloc, yloc].piece == edititemPin || board.Spots[xloc, yloc].piece == edititemBlank))
		{
			return;
		}
		if (item == overorbID && board.Spots[xloc, yloc].pieceactive && (board.Spots[xloc, yloc].piece == edititemEmpty || board.Spots[xloc, yloc].piece == edititemPoison || board.Spots[xloc, yloc].piece == edititemPin || board.Spots[xloc, yloc].piece == edititemBlank))
		{
			return;
		}
		if ((item == overrope0ID || item == overrope1ID) && board.Spots[xloc, yloc].pieceactive && (board.Spots[xloc, yloc].piece == edititemEmpty || board.Spots[xloc, yloc].piece == edititemPoison || board.Spots[xloc, yloc].piece == edititemPin || board.Spots[xloc, yloc].piece == edititemBlank))
		{
			return;
		}
		bool willset = false;
		if (!board.Spots[xloc, yloc].overactive)
		{
			willset = true;
		}
		else if (board.Spots[xloc, yloc].over != item)
		{
			willset = true;
		}
		else if (board.Spots[xloc, yloc].gobjOver == null)
		{
			willset = true;
		}
		// A web needs a web entry in the remove layer. setremovespot is called when that entry is
		// missing, and if the spot still lacks it afterwards, no web is placed.
		if (item == overwebID)
		{
			if (!board.Spots[xloc, yloc].removeactive || board.Spots[xloc, yloc].remove != removewebID)
			{
				setremovespot(board, xloc, yloc, removewebID, buildtypeset);
			}
			if (!board.Spots[xloc, yloc].removeactive || board.Spots[xloc, yloc].remove != removewebID)
			{
				return;
			}
		}
		if (willset)
		{
			// Created lazily at overslayer, as blocks are at blockslayer.
			if (board.Spots[xloc, yloc].gobjOver == null)
			{
				board.Spots[xloc, yloc].gobjOver = new GameObject();
				board.Spots[xloc, yloc].gobjOver.name = "Game Piece Over";
				board.Spots[xloc, yloc].gobjOver.transform.SetParent(board.TheBoard.transform);
				board.Spots[xloc, yloc].gobjOver.AddComponent<SpriteRenderer>();
				board.Spots[xloc, yloc].gobjOver.GetComponent<SpriteRenderer>().sprite = new Sprite();
			}
			board.Spots[xloc, yloc].gobjOver.GetComponent<SpriteRenderer>().sprite = spriteeditorovers[item];
			convertscreentodisplayxy(board.Spots[xloc, yloc].scrxloc, board.Spots[xloc, yloc].scryloc, 1f);
			board.Spots[xloc, yloc].gobjOver.transform.position = new Vector3(convx, convy, overslayer);
			board.Spots[xloc, yloc].gobjOver.transform.localScale = new Vector3(1f, 1f, 1f);
			board.Spots[xloc, yloc].gobjOver.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
			board.Spots[xloc, yloc].gobjOver.SetActive(false);
		}
		board.Spots[xloc, yloc].overactive = true;
		board.Spots[xloc, yloc].over = item;
		board.Spots[xloc, yloc].gobjOver.SetActive(true);
	}
	private void setpiecespot(MVBoard board, int xloc, int yloc, int item, int type, bool play)
	{
		// A block in the spirit range, or one that cannot cover potions, refuses any piece; any
		// block refuses a pin.
		if (board.Spots[xloc, yloc].wall == walliswall)
		{
			return;
		}
		if (board.Spots[xloc, yloc].blockactive)
		{
			if (board.Spots[xloc, yloc].block >= blockspiritIDfirst && board.Spots[xloc, yloc].block <= blockspiritIDlast)
			{
				return;
			}
			if (item == edititemPin)
			{
				return;
			}
			if (blockcancoverpotion[board.Spots[xloc, yloc].block] == 0)
			{
				return;
			}
		}
		if (item == edititemtutorialmove)
		{
			// The tutorial item places no piece. It acts only when tutorialtime is exactly 0 and
			// sets it to 0.5, so repeat calls before it returns to 0 do nothing. The same spot
			// clears the marker; any other spot moves it there.
			if (tutorialtime == 0f)
			{
				if (board.TutorialX == xloc && board.TutorialY == yloc)
				{
					board.TutorialActive = false;
					board.TutorialX = -1;
					board.TutorialY = -1;
					tutorialtime = 0.5f;
				}
				else
				{
					board.TutorialActive = true;
					board.TutorialX = xloc;
					board.TutorialY = yloc;
					tutorialtime = 0.5f;
				}
			}
			return;
		}
		if (type == buildtypereset)
		{
			if (board.Spots[xloc, yloc].pieceactive)
			{
				board.Spots[xloc, yloc].pieceactive = false;
				board.Spots[xloc, yloc].piece = 0;
				board.Spots[xloc, yloc].gobjPiece.SetActive(false);
			}
			// Pins are recounted after a removal so the count follows the board.
			if (item == edititemPin)
			{
				countpinsonboard(board);
			}
			return;
		}
		// Empty, poison, pin and blank cannot go under a potion-only over.
		if ((item == edititemEmpty || item == edititemPoison || item == edititemPin || item == edititemBlank) && board.Spots[xloc, yloc].overactive && overpotiononly[board.Spots[xloc, yloc].over] == 1)
		{
			return;
		}
		if (item == edititemPin)
		{
			// Pins are refused on row 9, the last interior row.
			if (yloc == 9)
			{
				return;
			}
			countpinsonboard(board);
		}
		// Line, explode and special pieces are capped at maxpowerpotions. Swapping one of these
		// for another skips the cap, since the count does not grow. A new one when the count is
		// already 3 with a cap of 3 (3+1>3) shows a hint and leaves the spot empty, even if it
		// held another piece.
		if ((item == editpiecetypelineUD || item == editpiecetypelineLR || item == editpiecetypeExplode || item == edititemSpecial1 || item == edititemSpecial2) && ((!board.Spots[xloc, yloc].pieceactive || (board.Spots[xloc, yloc].piece != editpiecetypelineUD && board.Spots[xloc, yloc].piece != editpiecetypelineLR && board.Spots[xloc, yloc].piece != editpiecetypeExplode && board.Spots[xloc, yloc].piece != edititemSpecial1 && board.Spots[xloc, yloc].piece != edititemSpecial2)) && countpowerpotions(board) + 1 > maxpowerpotions))
		{
			inithintpopup("Power Potions", "You can only have " + maxpowerpotions + " Power Potions on a level in the Level Maker.", "hint-42", string.Empty, string.Empty, wxsize / 2f, wysize / 2f);
			board.Spots[xloc, yloc].pieceactive = false;
			board.Spots[xloc, yloc].piece = 0;
			if (board.Spots[xloc, yloc].gobjPiece != null)
			{
				board.Spots[xloc, yloc].gobjPiece.SetActive(false);
			}
			return;
		}
		bool willset = false;
		if (!board.Spots[xloc, yloc].pieceactive)
		{
			willset = true;
		}
		else if (board.Spots[xloc, yloc].piece != item)
		{
			willset = true;
		}
		else if (board.Spots[xloc, yloc].gobjPiece == null)
		{
			willset = true;
		}
		// play forces willset false, so no editor sprite loads in play: the object stays hidden
		// and only piece and pieceactive are recorded.
		if (play)
		{
			willset = false;
		}
		// The object is created hidden whatever willset is, so the SetActive calls below always
		// have one.
		if (board.Spots[xloc, yloc].gobjPiece == null)
		{
			board.Spots[xloc, yloc].gobjPiece = new GameObject();
			board.Spots[xloc, yloc].gobjPiece.name = "Game Piece Piece";
			board.Spots[xloc, yloc].gobjPiece.transform.SetParent(board.TheBoard.transform);
			board.Spots[xloc, yloc].gobjPiece.AddComponent<SpriteRenderer>();
			board.Spots[xloc, yloc].gobjPiece.GetComponent<SpriteRenderer>().sprite = new Sprite();
			board.Spots[xloc, yloc].gobjPiece.SetActive(false);
		}
		if (willset)
		{
			board.Spots[xloc, yloc].gobjPiece.GetComponent<SpriteRenderer>().sprite = spriteeditorpieces[item];
			convertscreentodisplayxy(board.Spots[xloc, yloc].scrxloc, board.Spots[xloc, yloc].scryloc, 1f);
			board.Spots[xloc, yloc].gobjPiece.transform.position = new Vector3(convx, convy, pieceslayer);
			board.Spots[xloc, yloc].gobjPiece.transform.localScale = new Vector3(1f, 1f, 1f);
			board.Spots[xloc, yloc].gobjPiece.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
			board.Spots[xloc, yloc].gobjPiece.SetActive(false);
		}
		board.Spots[xloc, yloc].pieceactive = true;
		board.Spots[xloc, yloc].piece = item;
		if (!play)
		{
			board.Spots[xloc, yloc].gobjPiece.SetActive(true);
		}
		// Recounting after the pin is recorded includes it in the count.
		if (item == edititemPin)
		{
			countpinsonboard(board);
		}
	}
	private void sethiddenspot(MVBoard board, int xloc, int yloc, int item, int type, bool play)
	{
		// Works like setpiecespot's data path, with editor-piece sprites placed one unit off
		// techlayer.
		if (board.Spots[xloc, yloc].wall == walliswall)
		{
			return;
		}
		if (type == buildtypereset)
		{
			if (board.Spots[xloc, yloc].hiddenactive)
			{
				board.Spots[xloc, yloc].hiddenactive = false;
				board.Spots[xloc, yloc].hidden = 0;
				board.Spots[xloc, yloc].gobjHidden.SetActive(false);
			}
			return;
		}
		// At most 5 hidden items per board, counted afresh on each call. A new spot is refused at
		// 5, but a spot that already holds one may change its item.
		int hiddencount = 0;
		for (int i = 0; i < 11; i++)
		{
			for (int j = 0; j < 11; j++)
			{
				if (board.Spots[j, i].hiddenactive)
				{
					hiddencount++;
				}
			}
		}
		if (hiddencount >= 5 && !board.Spots[xloc, yloc].hiddenactive)
		{
			return;
		}
		bool willset = false;
		if (!board.Spots[xloc, yloc].hiddenactive)
		{
			willset = true;
		}
		else if (board.Spots[xloc, yloc].hidden != item)
		{
			willset = true;
		}
		else if (board.Spots[xloc, yloc].gobjHidden == null)
		{
			willset = true;
		}
		// As with pieces, play records only the data and keeps the object hidden.
		if (play)
		{
			willset = false;
		}
		if (board.Spots[xloc, yloc].gobjHidden == null)
		{
			board.Spots[xloc, yloc].gobjHidden = new GameObject();
			board.Spots[xloc, yloc].gobjHidden.name = "Game Piece Hidden";
			board.Spots[xloc, yloc].gobjHidden.transform.SetParent(board.TheBoard.transform);
			board.Spots[xloc, yloc].gobjHidden.AddComponent<SpriteRenderer>();
			board.Spots[xloc, yloc].gobjHidden.GetComponent<SpriteRenderer>().sprite = new Sprite();
			board.Spots[xloc, yloc].gobjHidden.SetActive(false);
		}
		if (willset)
		{
			board.Spots[xloc, yloc].gobjHidden.GetComponent<SpriteRenderer>().sprite = spriteeditorpieces[item];
			convertscreentodisplayxy(board.Spots[xloc, yloc].scrxloc, board.Spots[xloc, yloc].scryloc, 1f);
			board.Spots[xloc, yloc].gobjHidden.transform.position = new Vector3(convx, convy, techlayer - 1f);
			board.Spots[xloc, yloc].gobjHidden.transform.localScale = new Vector3(1f, 1f, 1f);
			board.Spots[xloc, yloc].gobjHidden.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
			board.Spots[xloc, yloc].gobjHidden.SetActive(false);
		}
		board.Spots[xloc, yloc].hiddenactive = true;
		board.Spots[xloc, yloc].hidden = item;
		if (!play)
		{
			board.Spots[xloc, yloc].gobjHidden.SetActive(true);
		}
	}
}
