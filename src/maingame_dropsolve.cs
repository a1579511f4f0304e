/*
 * Plays out a turn of the puzzle board's solve pass directly on spot data, without animation, over
 * an 11 by 11 grid of spots. Pieces fall straight down and then refill from spawn techs in columns
 * 1 to 9. Pieces also slide diagonally, get shuffled into a new layout, and set off chained
 * effects through an event queue. Every move sets the shared flag piecesstillmoving, so a caller
 * can keep running these steps until it stays clear. Events live in parallel solveevent arrays,
 * with solveeventcount as the write end and solveevent as the read cursor. Shuffles share the
 * shuffle arrays between three methods that must run in a fixed order.
 */
using UnityEngine; 
using System;
using System.Security.Cryptography;

using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
using Facebook.Unity;










public partial class maingame : MonoBehaviour, IStoreListener
{	

	/// <summary>
	/// Gives a spot's piece object the sprite for item, places it at the spot's screen location on
	/// the pieces layer, and resets its rotation and size to 1.
	/// </summary>
	void setpiecetexturesolve(MVBoard board, int tx, int ty, int item)
	{
		board.Spots[tx,ty].gobjP.GetComponent<SpriteRenderer>().sprite=spritepieces[item];
		
		// convertscreentodisplayxy leaves its result in the convx and convy fields, so it must run
		// right before the position is built from them.
		convertscreentodisplayxy(board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc,1.0f);
		board.Spots[tx,ty].gobjP.transform.position=new Vector3(convx,convy,pieceslayer);
		board.Spots[tx,ty].gobjP.transform.localRotation=Quaternion.identity;
		board.Spots[tx,ty].scale=1.0f;
		board.Spots[tx,ty].sizex=1.0f;
		board.Spots[tx,ty].sizey=1.0f;
		// scale, sizex and sizey are all 1 here, so the final localScale is always (1,1,1).
		board.Spots[tx,ty].gobjP.transform.localScale=new Vector3(board.Spots[tx,ty].scale*board.Spots[tx,ty].sizex,board.Spots[tx,ty].scale*board.Spots[tx,ty].sizey,1.0f);
		board.Spots[tx,ty].gobjP.SetActive(true);
		
		
		
		
		
	}
	/// <summary>
	/// Creates the spot's remove overlay object the first time it is needed, parented to the board.
	/// Each call then sets its sprite from the spot's remove index, places it on the removes layer
	/// and shows it.
	/// </summary>
	void setremovetexturesolve(MVBoard board, int tx, int ty)
	{
		
		
		if(board.Spots[tx,ty].gobjRemove==null)
		{
			board.Spots[tx,ty].gobjRemove=new GameObject();
			board.Spots[tx,ty].gobjRemove.name="Game Piece Remove";
			board.Spots[tx,ty].gobjRemove.transform.SetParent(board.TheBoard.transform);
			
			
			board.Spots[tx,ty].gobjRemove.AddComponent<SpriteRenderer>();
			// This placeholder sprite is replaced straight away by the lookup below.
			board.Spots[tx,ty].gobjRemove.GetComponent<SpriteRenderer>().sprite=new Sprite();
		}
		
		board.Spots[tx,ty].gobjRemove.GetComponent<SpriteRenderer>().sprite=spriteremoves[board.Spots[tx,ty].remove];
		convertscreentodisplayxy(board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc,1.0f);
		board.Spots[tx,ty].gobjRemove.transform.position=new Vector3(convx,convy,removeslayer);
		board.Spots[tx,ty].gobjRemove.transform.localScale=new Vector3(1.0f,1.0f,1.0f);
		// The tint is reset to opaque white on every call, whatever colour the renderer had
		// before.
		board.Spots[tx,ty].gobjRemove.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
		board.Spots[tx,ty].gobjRemove.SetActive(true);
		
	}
	/// <summary>
	/// Works the same way as the remove overlay, but for the block layer, with the sprite taken
	/// from spriteblocks by the spot's block index.
	/// </summary>
	void setblocktexturesolve(MVBoard board, int tx, int ty)
	{
		
		
		if(board.Spots[tx,ty].gobjBlock==null)
		{
			board.Spots[tx,ty].gobjBlock=new GameObject();
			board.Spots[tx,ty].gobjBlock.name="Game Piece Block";
			board.Spots[tx,ty].gobjBlock.transform.SetParent(board.TheBoard.transform);
			
			
			board.Spots[tx,ty].gobjBlock.AddComponent<SpriteRenderer>();
			board.Spots[tx,ty].gobjBlock.GetComponent<SpriteRenderer>().sprite=new Sprite();
		}
		
		board.Spots[tx,ty].gobjBlock.GetComponent<SpriteRenderer>().sprite=spriteblocks[board.Spots[tx,ty].block];
		convertscreentodisplayxy(board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc,1.0f);
		board.Spots[tx,ty].gobjBlock.transform.position=new Vector3(convx,convy,blockslayer);
		board.Spots[tx,ty].gobjBlock.transform.localScale=new Vector3(1.0f,1.0f,1.0f);
		board.Spots[tx,ty].gobjBlock.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
		board.Spots[tx,ty].gobjBlock.SetActive(true);
		
		
		
		
	}
	
	
	/// <summary>
	/// Rows are scanned from 9 up to 0 so that lower spots are filled first. The spot a piece
	/// leaves can then pull the next piece above it in the same pass, so one pass packs a column.
	/// Row 10 is never a target.
	/// </summary>
	void droppiecessolve(MVBoard board)
	{
		int a;
		
		for(a=9;a>=0;a--)
		{
			for(int x=0;x<11;x++)//0-10
			{
				checkdroppiecesolve(board,x,a);
			}
		}
		
	}
	
	
	/// <summary>
	/// Decides whether spot (tx,ty) can take a piece. If it can, it walks toward lower y to the
	/// nearest idle piece and moves it here. Returns true only when a piece moved.
	/// </summary>
	bool checkdroppiecesolve(MVBoard board, int tx, int ty)
	{
		
		
		int ctr;
		bool wodrop=false;
		
		bool t9=false;
		
		// An open spot is a candidate. A walled spot qualifies only when the spot below it is an
		// active pass tech and pieces can get through it.
		if(board.Spots[tx,ty].wall==wallisopen)
		{
			t9=true;
			
		}else
		{
			if(board.Spots[tx,ty+1].techactive==true && board.Spots[tx,ty+1].tech==techtypepass)
			{
				
				
				// Skips the run of active techs below ty+1. The first spot without a tech must be
				// open, with no piece, block or over on it, for the walled spot to count as a drop
				// path.
				bool wook=true;
				int wtmpy=ty+1;
				while(true)
				{
					wtmpy++;
					
					
					if(board.Spots[tx,wtmpy].techactive==false)
					{
						if(board.Spots[tx,wtmpy].wall==wallisopen && board.Spots[tx,wtmpy].active==false && board.Spots[tx,wtmpy].blockactive==false && board.Spots[tx,wtmpy].overactive==false)
						{
							//wtmpy is a valid drop zone
							
							break;
						}else
						{
							
							wook=false;
							break;
						}
					}
					
					
					
				}
				
				if(wook)
				{
					t9=true;
				}else
				{
					t9=false;
				}
				
				
				
			}else
			{
				t9=false;
			}
			
		}
		
		
		
		
		// A spot that already holds a piece, a block or an over never takes a piece, whatever the
		// wall test found.
		if(board.Spots[tx,ty].active==true)
		{
			
			t9=false;
		}
		if(board.Spots[tx,ty].blockactive==true)
		{
			
			t9=false;
		}
		if(board.Spots[tx,ty].overactive==true)
		{
			
			t9=false;
		}
		
		
		
		if(t9==false)
		{
			return wodrop;
		}
		
		

		
		
		
		// The walk stops at a wall that is not an active pass tech, or at a block or an over.
		// Active pieces that are not idle are walked past, and the first idle piece found is the
		// one that drops.
		ctr=ty;
		while(true)
		{
			
			ctr--;
			
			if(board.Spots[tx,ctr].wall==walliswall && (board.Spots[tx,ctr].techactive==false || board.Spots[tx,ctr].tech!=techtypepass))
			{
				break;
			}else
			{
				if(board.Spots[tx,ctr].blockactive==true)
				{
					break;
				}else
				{
					if(board.Spots[tx,ctr].overactive==true)
					{
						break;
					}else
					{
						
						if(board.Spots[tx,ctr].active==true && board.Spots[tx,ctr].status==pieceidle)
						{
							
							wodrop=true;
							piecesstillmoving=true;
							slidepiecesolve(board,tx,ctr,tx,ty);
							break;
						}
					}
				}
			}
		}
		
		return wodrop;
	}
	/// <summary>
	/// Copies the item fields and scale from source to destination, marks the destination active
	/// and idle, and marks the source empty. Each spot keeps its own game object, screen location
	/// and size; only the piece data listed here changes spots.
	/// </summary>
	void slidepiecesolve(MVBoard board,int sx, int sy, int dx, int dy)
	{
		board.Spots[dx,dy].item=board.Spots[sx,sy].item;
		board.Spots[dx,dy].itemtype=board.Spots[sx,sy].itemtype;
		board.Spots[dx,dy].itemplus=board.Spots[sx,sy].itemplus;
		board.Spots[dx,dy].itemextra=board.Spots[sx,sy].itemextra;
		board.Spots[dx,dy].scale=board.Spots[sx,sy].scale;
		board.Spots[dx,dy].active=true;
		board.Spots[dx,dy].status=pieceidle;
		if(board.Spots[dx,dy].gobjP!=null)
		{
			board.Spots[dx,dy].gobjP.SetActive(true);
		}
		board.Spots[sx,sy].active=false;
		board.Spots[sx,sy].status=pieceidle;
		if(board.Spots[sx,sy].gobjP!=null)
		{
			board.Spots[sx,sy].gobjP.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Creates new pieces in empty open spots that have a spawn tech above them. Each new piece is
	/// either a random colour, an empty item or a pin, depending on checkneedtospawnpin and the
	/// tech's spawn odds.
	/// </summary>
	void fillpiecessolve(MVBoard board)
	{
		int x,ctr,wtmpx;
		float drop;
		bool verifyit;
		int t1=0;
		
		int randitem=0;
		
		
		// Random.Range with ints excludes the top value, so x starts at 0 to 8, and the increment
		// before use gives columns 1 to 9 with a wrap from 10 back to 1. For example, a start of 4
		// visits 5,6,7,8,9,1,2,3,4, so each of the nine columns is filled once from a random
		// starting column.
		x=UnityEngine.Random.Range(0,9);
		for(int b=0;b<9;b++)
		{
			x++;
			
			if(x>9)
			{
				x=1;
			}
			
			drop=0.0f;
			
			
			
			// Rows go from the bottom at 10 up to 1. Row 0 is never filled, and that keeps the
			// ctr-1 lookup inside the grid.
			for(ctr=10;ctr>0;ctr--)
			{
				
				
				
				
				
				
				if(board.Spots[x,ctr].wall==wallisopen)
				{
					verifyit=true;
				}else
				{
					
					verifyit=false;
				}
				
				if(board.Spots[x,ctr].overactive==true)verifyit=false;
				if(board.Spots[x,ctr].blockactive==true)verifyit=false;
				if(board.Spots[x,ctr].active==true)verifyit=false;
				// A spot is filled only when the spot above it is empty too. A piece sitting right
				// above is left to fall into it instead.
				if(board.Spots[x,ctr-1].active==true)verifyit=false;
				
				
				
				if(verifyit==true)
				{
					wtmpx=ctr;
					
					// Walks up from ctr itself. It fails at a wall, block or over, and succeeds at
					// the first active tech whose techtypespawnvalue is zero or more. t1 keeps
					// that tech's index for the spawn odds below.
					while(true)
					{
						if(board.Spots[x,wtmpx].wall==walliswall)
						{
							verifyit=false;
							break;
						}else
						{
							
							if(board.Spots[x,wtmpx].blockactive==true)
							{
								
								verifyit=false;
								break;
							}else
							{
								if(board.Spots[x,wtmpx].overactive==true)
								{
									
									
									verifyit=false;
									break;
								}else
								{
									
									
									t1=board.Spots[x,wtmpx].tech;
									if(board.Spots[x,wtmpx].techactive==true && techtypespawnvalue[t1]>=0)
									{
										
										verifyit=true;
										break;
									}
									
								}
							}
						}
						wtmpx--;
					}
					
					if(verifyit==false)
					{
						drop=0.0f;
						
					}else
					{
						
						
						
						piecesstillmoving=true;
						if(drop==0.0f)
						{
							drop=((ctr-(wtmpx-1))*112);
						}
						
						
						
						
						if(checkneedtospawnpin(board)==false)
						{
							board.Spots[x,ctr].active=true;
							board.Spots[x,ctr].status=pieceidle;
							
							// A positive spawn value works as a percent chance of an empty item.
							// With a value of 25, the rolls 0 to 24 out of 0 to 99 give itemempty
							// and the rest give a colour from 0 to PotionColors-1. A value of 0
							// always gives a colour.
							randitem=UnityEngine.Random.Range(0,100);
							
							if(techtypespawnvalue[t1]>0)
							{
								if(randitem<techtypespawnvalue[t1])
								{
									randitem=itemempty;
								}else
								{
									randitem=UnityEngine.Random.Range(0,board.PotionColors);
								}	
							}else
							{
								
								randitem=UnityEngine.Random.Range(0,board.PotionColors);
							}
							
							
							
							board.Spots[x,ctr].xloc=x;
							board.Spots[x,ctr].yloc=ctr;
							// Cell centres are 112 apart and start half a cell (56) in from an
							// origin 616 left of gameboardscreenx. Column 0 sits at
							// gameboardscreenx-560, and column 5 sits exactly at gameboardscreenx.
							board.Spots[x,ctr].scrxloc=((gameboardscreenx-616.0f)+(56.0f)+(x*112));
							board.Spots[x,ctr].scryloc=((gameboardscreeny-616.0f)+(56.0f)+(ctr*112));
							board.Spots[x,ctr].item=randitem;
							board.Spots[x,ctr].itemtype=itemtypebasic;
							board.Spots[x,ctr].itemplus=itemplusbasic;
							
							if(board.Spots[x,ctr].gobjP!=null)
							{
								board.Spots[x,ctr].gobjP.SetActive(true);
							}
							
							
						}else
						{
							// A pin also records its spawn column and the row of the tech it came
							// from, in spawnxloc and spawnyloc.
							board.Spots[x,ctr].active=true;
							board.Spots[x,ctr].status=pieceidle;
							board.Spots[x,ctr].xloc=x;
							board.Spots[x,ctr].yloc=ctr;
							board.Spots[x,ctr].sizex=1.0f;
							board.Spots[x,ctr].sizey=1.0f;
							board.Spots[x,ctr].spawnxloc=x;
							board.Spots[x,ctr].spawnyloc=wtmpx;
							
							board.Spots[x,ctr].scrxloc=((gameboardscreenx-616.0f)+(56.0f)+(x*112));
							board.Spots[x,ctr].scryloc=((gameboardscreeny-616.0f)+(56.0f)+(ctr*112));
							board.Spots[x,ctr].item=itempin;
							board.Spots[x,ctr].itemtype=itemtypepin;
							board.Spots[x,ctr].itemplus=itempluspin;
							if(board.Spots[x,ctr].gobjP!=null)
							{
								board.Spots[x,ctr].gobjP.SetActive(true);
							}
							
							
							
						
						}
						
						
					}
					
					
					
				}
				
			}
			
		}
	}
	

	
	
	/// <summary>
	/// Scans columns from 10 down to 0, and rows 0 to 10 in each, and stops at the first piece that
	/// slides down and right. The loop variables then still point at the spot it left, and at most
	/// one follow-up move is tried to fill that spot.
	/// </summary>
	void droppiecesdiagrightsolve(MVBoard board)
	{
		int tx=0;
		int ty=0;
		bool brk=false;
		for(tx=10;tx>=0;tx--)
		{
			for(ty=0;ty<11;ty++)
			{
				
				brk=checkdroppiecediagrightsolve(board,tx,ty);
				if(brk==true)break;
			}
			if(brk==true)break;
		}
		
		
		if(brk==false)return;
		// The vacated spot first tries to pull a piece straight down. Only if that fails does it
		// let the up-left piece slide down-right into it, and then the up-right piece slide
		// down-left.
		if(checkdroppiecesolve(board,tx,ty)==true)return;
		
		if(checkdroppiecediagrightsolve(board,tx-1,ty-1)==true)return;
		if(checkdroppiecediagleftsolve(board,tx+1,ty-1)==true)return;
		
		
	}
	/// <summary>
	/// The source must be open, hold an active idle piece that is not a pin, and have no over or
	/// block. The destination at (tx+1,ty+1) must not be a wall and must hold no piece, block or
	/// over. Returns true when the slide happened.
	/// </summary>
	bool checkdroppiecediagrightsolve(MVBoard board, int tx, int ty)
	{
		bool t1;
		int dstx=0;
		int dsty=0;
		
		bool droppiece=false;
		
		if(board.Spots[tx,ty].wall==wallisopen)
		{
			t1=true;
			
		}else
		{
			
			t1=false;
		}
		
		
		if(board.Spots[tx,ty].active==true && board.Spots[tx,ty].item==itempin)
		{
			
			t1=false;
		}
		if(board.Spots[tx,ty].active==false)
		{
			t1=false;
		}
		
		
		if(board.Spots[tx,ty].status!=pieceidle)
		{
			t1=false;
		}
		
		if(board.Spots[tx,ty].overactive==true)
		{
			t1=false;
		}
		if(board.Spots[tx,ty].blockactive==true)
		{
			t1=false;
		}
		
		if(t1)
		{
			dstx=tx+1;
			dsty=ty+1;
			
			droppiece=true;
			
			if(board.Spots[dstx,dsty].wall==walliswall)
			{
				droppiece=false;
			}
			if(board.Spots[dstx,dsty].active==true)
			{
				droppiece=false;
			}
			if(board.Spots[dstx,dsty].blockactive==true)
			{
				droppiece=false;
			}
			if(board.Spots[dstx,dsty].overactive==true)
			{
				droppiece=false;
			}
			
			if(droppiece==true)
			{
				slidepiecediagsolve(board,tx,ty,dstx,dsty);
				piecesstillmoving=true;
				t1=false;
			}
		}
		return droppiece;
		
		
	}
	
	
	
	
	
	/// <summary>
	/// Mirror of the right-slide pass. Columns are scanned from 0 upward, and the follow-up tries
	/// the down-left neighbour before the down-right one.
	/// </summary>
	void droppiecesdiagleftsolve(MVBoard board)
	{
		int tx=0;
		int ty=0;
		bool brk=false;
		for(tx=0;tx<11;tx++)
		{
			for(ty=0;ty<11;ty++)
			{
				
				brk=checkdroppiecediagleftsolve(board,tx,ty);
				if(brk==true)break;
				
			}
			if(brk==true)break;
		}
		
		
		if(brk==false)return;
		if(checkdroppiecesolve(board,tx,ty)==true)return;
		if(checkdroppiecediagleftsolve(board,tx+1,ty-1)==true)return;
		if(checkdroppiecediagrightsolve(board,tx-1,ty-1)==true)return;
		
	}
	
	
	
	/// <summary>
	/// Same tests as the right-slide check, but with the destination at (tx-1,ty+1).
	/// </summary>
	bool checkdroppiecediagleftsolve(MVBoard board, int tx, int ty)
	{
		bool t1;
		int dstx=0;
		int dsty=0;
		
		bool droppiece=false;
		
		if(board.Spots[tx,ty].wall==wallisopen)
		{
			t1=true;
			
		}else
		{
			
			t1=false;
		}
		
		
		if(board.Spots[tx,ty].active==true && board.Spots[tx,ty].item==itempin)
		{
			
			t1=false;
		}
		if(board.Spots[tx,ty].active==false)
		{
			t1=false;
		}
		
		
		if(board.Spots[tx,ty].status!=pieceidle)
		{
			t1=false;
		}
		
		if(board.Spots[tx,ty].overactive==true)
		{
			t1=false;
		}
		if(board.Spots[tx,ty].blockactive==true)
		{
			t1=false;
		}
		
		
		
		
		if(t1)
		{
			dstx=tx-1;
			dsty=ty+1;
			
			droppiece=true;
			
			if(board.Spots[dstx,dsty].wall==walliswall)
			{
				droppiece=false;
			}
			if(board.Spots[dstx,dsty].active==true)
			{
				droppiece=false;
			}
			if(board.Spots[dstx,dsty].blockactive==true)
			{
				droppiece=false;
			}
			if(board.Spots[dstx,dsty].overactive==true)
			{
				droppiece=false;
			}
			
			if(droppiece==true)
			{
				slidepiecediagsolve(board,tx,ty,dstx,dsty);
				piecesstillmoving=true;
				t1=false;
			}
		}
		return droppiece;
		
		
	}
	
	
	/// <summary>
	/// Moves piece data the same way slidepiecesolve does, used for diagonal slides.
	/// </summary>
	void slidepiecediagsolve(MVBoard board,int sx, int sy, int dx, int dy)
	{
		
		board.Spots[dx,dy].item=board.Spots[sx,sy].item;
		board.Spots[dx,dy].itemtype=board.Spots[sx,sy].itemtype;
		board.Spots[dx,dy].itemplus=board.Spots[sx,sy].itemplus;
		board.Spots[dx,dy].itemextra=board.Spots[sx,sy].itemextra;
		board.Spots[dx,dy].scale=board.Spots[sx,sy].scale;

		board.Spots[dx,dy].active=true;
		board.Spots[dx,dy].status=pieceidle;
		if(board.Spots[dx,dy].gobjP!=null)
		{
			board.Spots[dx,dy].gobjP.SetActive(true);
		}
		
		board.Spots[sx,sy].active=false;
		board.Spots[sx,sy].status=pieceidle;
		if(board.Spots[sx,sy].gobjP!=null)
		{
			board.Spots[sx,sy].gobjP.SetActive(false);
		}
		
	}

	/// <summary>
	/// Collects each active idle basic piece whose item is below 8 and that has no over or block.
	/// Its object and colour go into the shuffle arrays, and it is marked pieceshuffleidle. Then a
	/// new layout is dealt and written back, in that order.
	/// </summary>
	void shufflesolve(MVBoard board)
	{
		// Resetting the count to zero drops any earlier shuffle data before collecting.
		shufflecount=0;
		
		for(int tx=0;tx<11;tx++)
		{
			for(int ty=0;ty<11;ty++)
			{
				if(board.Spots[tx,ty].active==true)
				{
					if(board.Spots[tx,ty].status==pieceidle)
					{
						if(board.Spots[tx,ty].item<8)
						{
							if(board.Spots[tx,ty].itemtype==itemtypebasic)
							{
								if(board.Spots[tx,ty].overactive==false)
								{
									if(board.Spots[tx,ty].blockactive==false)
									{
										shufflegobj[shufflecount]=board.Spots[tx,ty].gobjP;
										shufflecolor[shufflecount]=board.Spots[tx,ty].item;
										board.Spots[tx,ty].shuffleindex=shufflecount;
										shufflecount++;
										board.Spots[tx,ty].status=pieceshuffleidle;
										// Each spot keeps its own screen location here, so it can
										// get it back after it takes another piece's object.
										board.Spots[tx,ty].shufflereturnx=board.Spots[tx,ty].scrxloc;
										board.Spots[tx,ty].shufflereturny=board.Spots[tx,ty].scryloc;
									}
								}
							}
						}
					}
				}
			}
		}
		
		//this generates new positions for pieces
		shuffleboardsolve(board);
		
		//currently this changes the data only
		setnewshufflesolve(board);
		
	}
	/// <summary>
	/// Tries up to maxshuffleattempts times to deal the collected colours onto the marked spots in
	/// a temporary grid. A layout is kept only if it has no ready-made match but some neighbour
	/// pair passes checktempmatch. Returns false when every attempt fails.
	/// </summary>
	bool shuffleboardsolve(MVBoard board)
	{
		bool t1=false;
		
		int tx,ty;
		int tryattempt;
		
		// A successful attempt breaks out with tryattempt still above zero. For example, with 3
		// attempts, success on the second leaves 2 and returns true. If all attempts fail, the
		// count ends at 0.
		for(tryattempt=maxshuffleattempts;tryattempt>0;tryattempt--)
		{
			for(int i=0;i<shufflecount;i++)
			{
				shuffleused[i]=false;
			}
			for(tx=0;tx<11;tx++)
			{
				for(ty=0;ty<11;ty++)
				{
					if(board.Spots[tx,ty].active==true && board.Spots[tx,ty].blockactive==false)
					{
						
						// A spot under an over that cannot match is left out of the temporary
						// grid, so no match checks count it.
						if(board.Spots[tx,ty].overactive==true && overcanmatch[board.Spots[tx,ty].over]==0)
						{
							tempgridactive[tx,ty]=false;
						}else
						{
						
						
							if(board.Spots[tx,ty].status==pieceshuffleidle)
							{
								tempgridactive[tx,ty]=true;
								tempgridover[tx,ty]=false;
								tempgriditem[tx,ty]=8;
								tempgridPU[tx,ty]=itemtypebasic;
								
								//this uses the index system so that it does not put a color too many times
								//gets a random number, if already used, then looks at the next one
								int randomcol=UnityEngine.Random.Range(0,shufflecount);
								while(true)
								{
									if(shuffleused[randomcol]==true)
									{
										randomcol++;
										if(randomcol>=shufflecount)randomcol=0;
									}else
									{
										break;
									}
								}
								
								tempgriditem[tx,ty]=shufflecolor[randomcol];
								shuffleused[randomcol]=true;
								// shufflenewx and shufflenewy record where the colour and object
								// at this index will go.
								shufflenewx[randomcol]=tx;
								shufflenewy[randomcol]=ty;
							}else
							{
								tempgridactive[tx,ty]=true;
								tempgridover[tx,ty]=board.Spots[tx,ty].overactive;
								tempgriditem[tx,ty]=board.Spots[tx,ty].item;
								tempgridPU[tx,ty]=board.Spots[tx,ty].itemtype;
							}
						}
					}
				}
			}
			
			// A layout that already holds a match leaves t1 false, so that attempt is thrown away
			// and another is dealt.
			if(tempfindamatch()==false)
			{
				//this pair checking ensure that one shove will make at least one match
				for(tx=1;tx<10;tx++)
				{
				
					for(ty=1;ty<10;ty++)
					{
						if(tempgridactive[tx,ty]==true)
						{
							if(tempgridover[tx,ty]==false)
							{
								
							
								if(checktempmatch(tx,ty,tx-1,ty)==true)t1=true;
								if(checktempmatch(tx,ty,tx+1,ty)==true)t1=true;
								if(checktempmatch(tx,ty,tx,ty-1)==true)t1=true;
								if(checktempmatch(tx,ty,tx,ty+1)==true)t1=true;
							}
						}
					}
				}
			}
			
			
			if(t1==true)
			{
				break;
			}
		}
		
		
		if(tryattempt<=0)return false;
		
		return true;

		
	}
	
	
	/// <summary>
	/// For each marked spot, finds the shuffle index that was dealt here. The spot takes that
	/// index's object and colour, gets its own screen location back and returns to idle. Objects
	/// change spots, but screen coordinates stay with each spot.
	/// </summary>
	void setnewshufflesolve(MVBoard board)
	{
		
		for(int tx=0;tx<11;tx++)
		{
			for(int ty=0;ty<11;ty++)
			{
				if(board.Spots[tx,ty].active==true && board.Spots[tx,ty].status==pieceshuffleidle)
				{
					for(int i=0;i<shufflecount;i++)
					{
						if(tx==shufflenewx[i] && ty==shufflenewy[i])
						{
							board.Spots[tx,ty].gobjP=shufflegobj[i];
							board.Spots[tx,ty].item=shufflecolor[i];
							board.Spots[tx,ty].scrxloc=board.Spots[tx,ty].shufflereturnx;
							board.Spots[tx,ty].scryloc=board.Spots[tx,ty].shufflereturny;
							board.Spots[tx,ty].status=pieceidle;
							break;
						}
					}
					
				}
			}
		}
		
	}
	
	
	/// <summary>
	/// Appends one event at the end of the parallel event arrays. It runs when handlesolveevents
	/// reaches it.
	/// </summary>
	void addsolveevent(int type, int tx, int ty, bool addgoop)
	{
		solveeventactive[solveeventcount]=true;
		solveeventtype[solveeventcount]=type;
		solveeventx[solveeventcount]=tx;
		solveeventy[solveeventcount]=ty;
		solveeventaddgoop[solveeventcount]=addgoop;
		solveeventcount++;
		
	}
	
	
	/// <summary>
	/// Works through the queue from the saved cursor. Handlers can add events while it runs, and
	/// solveeventcount is read again on each loop, so chained effects are handled in the same call.
	/// The cursor is not rewound, so each event runs once.
	/// </summary>
	void handlesolveevents(MVBoard board)
	{
		while(solveevent<solveeventcount)
		{
			if(solveeventactive[solveevent]==true)
			{
				
				if(solveeventtype[solveevent]==solveeventtypeSnakeLR)
				{
					processsolveeventSnakeLR(board);
				}else
				{
					if(solveeventtype[solveevent]==solveeventtypeSnakeUD)
					{
						processsolveeventSnakeUD(board);
					}else
					{
						// Combined types run more than one handler on the same spot: LRUD runs
						// both lines, and SnakeSkull runs both lines and then the 3 by 3 blast.
						if(solveeventtype[solveevent]==solveeventtypeSnakeLRUD)
						{
							processsolveeventSnakeLR(board);
							processsolveeventSnakeUD(board);
						}else
						{
							if(solveeventtype[solveevent]==solveeventtypeSkull)
							{
								processsolveeventSkull(board);
							}else
							{
								if(solveeventtype[solveevent]==solveeventtypeSkullSkull)
								{
									processsolveeventSkullSkull(board);
								}else
								{
									if(solveeventtype[solveevent]==solveeventtypeSnakeSkull)
									{
										processsolveeventSnakeLR(board);
										processsolveeventSnakeUD(board);
										processsolveeventSkull(board);
									}else
									{
										if(solveeventtype[solveevent]==solveeventtypeSingle)
										{
											processsolveeventSingle(board);
										}else
										{
											if(solveeventtype[solveevent]==solveeventtypeSpecial1)
											{
												processsolveeventSpecial1(board);
											}
											if(solveeventtype[solveevent]==solveeventtypeSpecial2)
											{
												processsolveeventSpecial2(board);
											}
										}
									}
								}
							}
						}
					}
				}
				solveeventactive[solveevent]=false;
			}
			
			solveevent++;
		}
	}
	/// <summary>
	/// Returns true for a spot where a line effect stops. That is an active idle pin, empty item or
	/// poison with no block, or a spot whose over has overkillsnake set to 1.
	/// </summary>
	bool checkhitkillsnakespotsolve(MVBoard board, int tx, int ty)
	{
		if(board.Spots[tx,ty].active==false)return false;
		if(board.Spots[tx,ty].status!=pieceidle)return false;
		
		if(board.Spots[tx,ty].item==itempin || board.Spots[tx,ty].item==itemempty || board.Spots[tx,ty].item==itempoison)
		{
			if(board.Spots[tx,ty].blockactive==false)
			{
				return true;
			}
		}
		
		
		if(board.Spots[tx,ty].overactive==true && overkillsnake[board.Spots[tx,ty].over]==1)
		{
			return true;
		}
		
		return false;
		
	}
	/// <summary>
	/// Sends a line left to column 1 and then right to column 9 from the event spot. Each spot it
	/// passes sets off its specials and is hit. A stopping spot is still hit, and the line ends
	/// there.
	/// </summary>
	void processsolveeventSnakeLR(MVBoard board)
	{
		bool addgoopmod=false;
		
		int tx=solveeventx[solveevent];
		int ty=solveeventy[solveevent];
		
		//go left first
		addgoopmod=false;
		// The goop flag starts from the event spot. Once any spot along the way has goop removal,
		// the flag stays on for the rest of that direction, and it is reset for the other
		// direction.
		if(board.Spots[tx,ty].removeactive==true)
		{
			if(board.Spots[tx,ty].remove==removegoopID)
			{
				addgoopmod=true;
			}
		}
		while(true)
		{
			tx-=1;
			// Columns 0 and 10 are never hit. For example, from column 3 the left run hits columns
			// 2 and 1.
			if(tx<1)break;
			if(board.Spots[tx,ty].removeactive==true)
			{
				if(board.Spots[tx,ty].remove==removegoopID)
				{
					addgoopmod=true;
				}
			}
			
			if(checkhitkillsnakespotsolve(board,tx,ty)==true)
			{
				checktriggerspecialpiecessolve(board,tx,ty,addgoopmod);
				
				triggerspotlinesolve(board,tx,ty,addgoopmod);
				break;
			}
			checktriggerspecialpiecessolve(board,tx,ty,addgoopmod);
			triggerspotlinesolve(board,tx,ty,addgoopmod);
		}
		
		
		
		//go right second
		tx=solveeventx[solveevent];
		addgoopmod=false;//reset goop
		if(board.Spots[tx,ty].removeactive==true)
		{
			if(board.Spots[tx,ty].remove==removegoopID)
			{
				addgoopmod=true;
			}
		}
		while(true)
		{
			tx+=1;
			if(tx>9)break;
			if(board.Spots[tx,ty].removeactive==true)
			{
				if(board.Spots[tx,ty].remove==removegoopID)
				{
					addgoopmod=true;
				}
			}
			
			if(checkhitkillsnakespotsolve(board,tx,ty)==true)
			{
				checktriggerspecialpiecessolve(board,tx,ty,addgoopmod);
				
				triggerspotlinesolve(board,tx,ty,addgoopmod);
				break;
			}
			checktriggerspecialpiecessolve(board,tx,ty,addgoopmod);
			triggerspotlinesolve(board,tx,ty,addgoopmod);
		}
		
		
		
	}
	/// <summary>
	/// Vertical version of the line effect, covering rows 1 to 9: it runs toward lower y first,
	/// then higher y.
	/// </summary>
	void processsolveeventSnakeUD(MVBoard board)
	{
		bool addgoopmod=false;
		int tx=solveeventx[solveevent];
		int ty=solveeventy[solveevent];
		
		//go up first
		addgoopmod=false;
		if(board.Spots[tx,ty].removeactive==true)
		{
			if(board.Spots[tx,ty].remove==removegoopID)
			{
				addgoopmod=true;
			}
		}
		while(true)
		{
			ty-=1;
			if(ty<1)break;
			if(board.Spots[tx,ty].removeactive==true)
			{
				if(board.Spots[tx,ty].remove==removegoopID)
				{
					addgoopmod=true;
				}
			}
			
			if(checkhitkillsnakespotsolve(board,tx,ty)==true)
			{
				checktriggerspecialpiecessolve(board,tx,ty,addgoopmod);
				
				triggerspotlinesolve(board,tx,ty,addgoopmod);
				break;
			}
			checktriggerspecialpiecessolve(board,tx,ty,addgoopmod);
			triggerspotlinesolve(board,tx,ty,addgoopmod);
		}
		
		
		//go down second
		ty=solveeventy[solveevent];
		addgoopmod=false;
		if(board.Spots[tx,ty].removeactive==true)
		{
			if(board.Spots[tx,ty].remove==removegoopID)
			{
				addgoopmod=true;
			}
		}
		while(true)
		{
			ty+=1;
			if(ty>9)break;
			if(board.Spots[tx,ty].removeactive==true)
			{
				if(board.Spots[tx,ty].remove==removegoopID)
				{
					addgoopmod=true;
				}
			}
			
			if(checkhitkillsnakespotsolve(board,tx,ty)==true)
			{
				checktriggerspecialpiecessolve(board,tx,ty,addgoopmod);
				
				triggerspotlinesolve(board,tx,ty,addgoopmod);
				break;
			}
			checktriggerspecialpiecessolve(board,tx,ty,addgoopmod);
			triggerspotlinesolve(board,tx,ty,addgoopmod);
		}
		
		
	}
	/// <summary>
	/// Hits the 8 neighbours of the event spot, clipped to rows and columns 1 to 9, with the goop
	/// flag taken from the centre only. For example, an event at (1,5) leaves out column 0 and hits
	/// 5 spots.
	/// </summary>
	void processsolveeventSkull(MVBoard board)
	{
			int ctrx,ctry;
			bool addgoopmod=false;
			
			int tx=solveeventx[solveevent];
			int ty=solveeventy[solveevent];
			if(board.Spots[tx,ty].removeactive==true)
			{
				if(board.Spots[tx,ty].remove==removegoopID)
				{
					addgoopmod=true;
				}
			}
			
			tx-=1;
			ty-=1;
			
			for(ctrx=0;ctrx<3;ctrx++)
			{
				for(ctry=0;ctry<3;ctry++)
				{
					if(tx+ctrx>0 && tx+ctrx<10)
					{
						if(ty+ctry>0 && ty+ctry<10)
						{
							if(ctrx!=1 || ctry!=1)//as (1,1) is what is shattered, do not remove it here
							{
								// The trigger check runs first, on the spot as it stands before
								// destroypiecesolve touches it.
								checktriggerspecialpiecessolve(board,tx+ctrx,ty+ctry,addgoopmod);
								destroypiecesolve(board,tx+ctrx,ty+ctry,powerflagitems+powerflagblocks,1,addgoopmod);
							}
						}
					}
				}
			}
	}


	/// <summary>
	/// Hits a 5 by 5 area around the event spot without its centre and four corners, which makes 20
	/// spots before clipping to rows and columns 1 to 9.
	/// </summary>
	void processsolveeventSkullSkull(MVBoard board)
	{
			int ctrx,ctry;
			bool addgoopmod=false;
			
			int tx=solveeventx[solveevent];
			int ty=solveeventy[solveevent];
			if(board.Spots[tx,ty].removeactive==true)
			{
				if(board.Spots[tx,ty].remove==removegoopID)
				{
					addgoopmod=true;
				}
			}
			
			tx-=2;
			ty-=2;
			
			for(ctrx=0;ctrx<5;ctrx++)
			{
				for(ctry=0;ctry<5;ctry++)
				{
					if(tx+ctrx>0 && tx+ctrx<10)
					{
						if(ty+ctry>0 && ty+ctry<10)
						{
							//(0,0),(0,4),(4,0),(4,4)
							if(ctrx!=2 || ctry!=2)//as (2,2) is what is shattered, do not remove it here
							{
								if((ctrx==0 && ctry==0) || (ctrx==0 && ctry==4) || (ctrx==4 && ctry==0) || (ctrx==4 && ctry==4))
								{
								}else
								{
									checktriggerspecialpiecessolve(board,tx+ctrx,ty+ctry,addgoopmod);
									destroypiecesolve(board,tx+ctrx,ty+ctry,powerflagitems+powerflagblocks,1,addgoopmod);
								}
							}
						}
					}
				}
			}
	}
	/// <summary>
	/// Hits only the event spot, using the goop flag stored with the event.
	/// </summary>
	void processsolveeventSingle(MVBoard board)
	{
		int tx=solveeventx[solveevent];
		int ty=solveeventy[solveevent];
		checktriggerspecialpiecessolve(board,tx,ty,solveeventaddgoop[solveevent]);
		destroypiecesolve(board,tx,ty,powerflagitems+powerflagblocks,1,solveeventaddgoop[solveevent]);
	}
	/// <summary>
	/// For an active idle spot with no over or block, queues the effect that its piece sets off.
	/// Line LR and UD pieces give snake events, explode pieces give a skull, and special1 or
	/// special2 need both item and itemtype to match.
	/// </summary>
	void checktriggerspecialpiecessolve(MVBoard board, int tx, int ty, bool addgoop)
	{
		if(board.Spots[tx,ty].active==false)return;
		if(board.Spots[tx,ty].status!=pieceidle)return;
		if(board.Spots[tx,ty].overactive==true)return;
		if(board.Spots[tx,ty].blockactive==true)return;

		if(board.Spots[tx,ty].removeactive==true)
		{
			if(board.Spots[tx,ty].remove==removegoopID)
			{
				// addgoop is a value parameter, so goop on this spot only affects the events
				// queued from this call.
				addgoop=true;
			}
		}
		
		// An itemtype of 0 skips the three line and explode checks.
		if(board.Spots[tx,ty].itemtype!=0)
		{
			if(board.Spots[tx,ty].itemtype==itemtypelineLR)
			{
				
				addsolveevent(solveeventtypeSnakeLR,tx,ty,addgoop);
			}
			if(board.Spots[tx,ty].itemtype==itemtypelineUD)
			{
				addsolveevent(solveeventtypeSnakeUD,tx,ty,addgoop);
			}
			if(board.Spots[tx,ty].itemtype==itemtypeexplode)
			{
				addsolveevent(solveeventtypeSkull,tx,ty,addgoop);
			}
		}
		
		if(board.Spots[tx,ty].item==itemspecial1 && board.Spots[tx,ty].itemtype==itemtypespecial1)
		{
			addsolveevent(solveeventtypeSpecial1,tx,ty,addgoop);
		}
		
		if(board.Spots[tx,ty].item==itemspecial2 && board.Spots[tx,ty].itemtype==itemtypespecial2)
		{
			addsolveevent(solveeventtypeSpecial2,tx,ty,addgoop);
		}
		
	}
	
	/// <summary>
	/// Picks the listed move with the lowest score, chooses at random among any ties, and applies
	/// it. A normal move swaps two spots and runs matching on GameBoard; any other type goes to
	/// handlematchmergesolve.
	/// </summary>
	void executenextmovesolve(MVBoard board)
	{
		int ctr;
		
		int scorehigh=1000000;
		
		int scoreindex=0;
		solvebestmovecount=0;
		for(ctr=0;ctr<solvecount;ctr++)
		{
			// A new lower score restarts the tie list. For example, scores 5,3,3,7 leave indexes 1
			// and 2, and Range(0,2) picks one of them.
			if(solvemovelist[ctr].score<scorehigh)
			{
				scorehigh=solvemovelist[ctr].score;
				scoreindex=ctr;
				solvebestmovecount=0;
				solvebestmoveindex[solvebestmovecount]=ctr;
				solvebestmovecount++;
			}else
			{
				if(solvemovelist[ctr].score==scorehigh)
				{
					solvebestmoveindex[solvebestmovecount]=ctr;
					solvebestmovecount++;
				}
			}
		}
		
		scoreindex=solvebestmoveindex[UnityEngine.Random.Range(0,solvebestmovecount)];
		
		
		if(solvemovelist[scoreindex].type==solvetypenormal)
		{
			MVSpot tmpspot=new MVSpot();
			
			// The three copies through tmpspot swap the two spots' contents.
			board.Spots[solvemovelist[scoreindex].tx1,solvemovelist[scoreindex].ty1].swapcopytosolve(tmpspot);
			board.Spots[solvemovelist[scoreindex].tx2,solvemovelist[scoreindex].ty2].swapcopytosolve(board.Spots[solvemovelist[scoreindex].tx1,solvemovelist[scoreindex].ty1]);
			
			tmpspot.swapcopytosolve(board.Spots[solvemovelist[scoreindex].tx2,solvemovelist[scoreindex].ty2]);
			
			
			triggermatch(GameBoard);
			
			// Matches are handled only when triggermatch left a nonzero matchcount.
			if(matchcount!=0)
			{
				handlematchessolve(GameBoard);
			}
		}else
		{
			handlematchmergesolve(GameBoard,scoreindex);
		}
	}
	
}
