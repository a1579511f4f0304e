/*
 * Applies tarot card effects to the board and manages several overlay objects built from prefabs:
 * the shuffle hand, the tarot card counters, the editor shelf and the store. A tarot effect reads
 * its target spot from tarotspotx/tarotspoty and either destroys that spot or spawns line "snake"
 * specials from the shared Specials pool. getspecialindex hands out the slots, and a return of -1
 * means no snake is made. Each placement first calls convertscreentodisplayxy, which writes
 * convx/convy, and the very next line reads them, so those two steps must stay together and in
 * that order. Overlay objects are created only when their field is null and are nulled again after
 * Destroy so they can be rebuilt.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// The effect is chosen by Specials[tarotind].stage. The destroy stage returns early, so none
	/// of the later stage tests can run after it. The three snake stages are separate if blocks,
	/// each comparing the stage on its own.
	/// </summary>
	void boosttarotcreateingame(MVBoard board, int tarotind)
	{
		//check for user input help timer
		resethelptimer();
		// The play state is set before any effect is applied, for every stage including the
		// destroy stage.
		gamestate = gamestateplay;
		int i,j;

		i=tarotspotx;
		j=tarotspoty;

		// The destroy stage removes only the target spot and spawns no snakes.
		if (Specials[tarotind].stage == tarotpostdestroy)//destroy
		{		
			mademove=true;
			// This condition passes for every spot except an active one holding itempin, so pins
			// are never destroyed here. Special pieces are triggered and the status is reset to
			// idle before destroypiece runs on the spot.
			if ((board.Spots[i,j].active==false)||(board.Spots[i,j].active==true&&board.Spots[i,j].item!=itempin))
			{
				checktriggerspecialpieces(board, i ,j, false);
                board.Spots[i,j].status=pieceidle;
				destroypiece(board,i,j,powerflagitems+powerflagblocks,1,false);
			}
			return;
		}
		
		// addgoop is worked out again for each spot that gets snakes. It is true only when that
		// spot has an active remover equal to removegoopID, and the flag is copied into the snakes
		// it spawns.
		bool addgoop;

        // The horizontal stage covers three rows: the target row j, then j-1, then j+1. For a
        // tarot at j=5, left and right snakes start on rows 5, 4 and 6, and the starting spot on
        // each row is destroyed under the same pin rule.
        if (Specials[tarotind].stage == tarotpostsnakehor)
		{
			playsound(1);
			addgoop=false;
			if ((board.Spots[i,j].removeactive==true)&&(board.Spots[i,j].remove==removegoopID))
			{
				addgoop=true;
			}
            createtarotsnakeleft(board,i,j, addgoop);
            createtarotsnakeright(board,i,j, addgoop);
			if ((board.Spots[i,j].active==false)||(board.Spots[i,j].active==true&&board.Spots[i,j].item!=itempin))
			{
				checktriggerspecialpieces(board, i, j, false);
				board.Spots[i,j].status=pieceidle;
				destroypiece(board,i,j,powerflagitems+powerflagblocks,1,false);
			}
			// j now holds the row above the target. The block runs only when this decremented j is
			// above 0; with the tarot on j=3 it handles row 2.
			j--;
			if (j>0)
			{
				addgoop=false;
				if ((board.Spots[i,j].removeactive==true)&&(board.Spots[i,j].remove==removegoopID))
				{
					addgoop=true;
				}
                createtarotsnakeleft(board,i,j,addgoop);
                createtarotsnakeright(board,i,j,addgoop);
				if ((board.Spots[i,j].active==false)||(board.Spots[i,j].active==true&&board.Spots[i,j].item!=itempin))
				{
					checktriggerspecialpieces(board, i,j,false);
					board.Spots[i,j].status=pieceidle;
					destroypiece(board,i,j,powerflagitems+powerflagblocks,1,false);
				}
			}

			// Adding 2 moves from j-1 to j+1, so j is already shifted when this branch runs. The
			// block is used only while that row index is below 10.
			j+=2;
			if (j<10)
			{
				addgoop=false;
				if ((board.Spots[i,j].removeactive==true)&&(board.Spots[i,j].remove==removegoopID))
				{
					addgoop=true;
				}
                createtarotsnakeleft(board, i, j, addgoop);
                createtarotsnakeright(board, i, j, addgoop);
				if ((board.Spots[i,j].active==false)||(board.Spots[i,j].active==true&&board.Spots[i,j].item!=itempin))
				{
					checktriggerspecialpieces(board, i, j, false);
					board.Spots[i,j].status=pieceidle;
					destroypiece(board,i,j,powerflagitems+powerflagblocks,1,false);
				}
			}
		}


		// The vertical stage mirrors the horizontal one on columns, covering i, then i-1, then
		// i+1, with up and down snakes.
		if (Specials[tarotind].stage == tarotpostsnakever)
		{
			playsound(1);
			addgoop=false;
			if ((board.Spots[i,j].removeactive==true)&&(board.Spots[i,j].remove==removegoopID))
			{
				addgoop=true;
			}
            createtarotsnakeup(board, i, j, addgoop);
            createtarotsnakedown(board, i, j, addgoop);
			if ((board.Spots[i,j].active==false)||(board.Spots[i,j].active==true&&board.Spots[i,j].item!=itempin))
			{
				checktriggerspecialpieces(board, i, j, false);
				board.Spots[i,j].status=pieceidle;
				destroypiece(board, i, j, powerflagitems+powerflagblocks, 1, false);
			}
			// i is now the column to the left of the target, and it is used only when it is above
			// 0.
			i--;
			if (i>0)
			{
				addgoop=false;
				if ((board.Spots[i,j].removeactive==true)&&(board.Spots[i,j].remove==removegoopID))
				{
					addgoop=true;
				}
                createtarotsnakeup(board, i, j,addgoop);
                createtarotsnakedown(board, i, j, addgoop);
				if ((board.Spots[i,j].active==false)||(board.Spots[i,j].active==true&&board.Spots[i,j].item!=itempin))
				{
					checktriggerspecialpieces(board, i, j, false);
					board.Spots[i,j].status=pieceidle;
					destroypiece(board, i, j, powerflagitems+powerflagblocks, 1, false);
				}
			}

			// Adding 2 moves from i-1 to i+1, and that column is used only while it is below 10.
			i+=2;
			if (i<10)
			{
				addgoop=false;
				if ((board.Spots[i,j].removeactive==true)&&(board.Spots[i,j].remove==removegoopID))
				{
					addgoop=true;
				}
                createtarotsnakeup(board, i, j, addgoop);
                createtarotsnakedown(board, i, j, addgoop);
				if ((board.Spots[i,j].active==false)||(board.Spots[i,j].active==true&&board.Spots[i,j].item!=itempin))
				{
					checktriggerspecialpieces(board, i, j, false);
					board.Spots[i,j].status=pieceidle;
					destroypiece(board, i, j, powerflagitems+powerflagblocks, 1, false);
				}
			}

		}

		// This stage sends snakes in all four directions from a single spot. Only that centre spot
		// is destroyed here.
		if (Specials[tarotind].stage == tarotpostsnakeverhor)//tarot row and column destroy
		{
			playsound(1);
			addgoop=false;
			if ((board.Spots[i,j].removeactive==true)&&(board.Spots[i,j].remove==removegoopID))
			{
				addgoop=true;
			}
            createtarotsnakeleft(board, i, j, addgoop);
            createtarotsnakeright(board, i, j, addgoop);
			createtarotsnakeup(board, i, j, addgoop);
            createtarotsnakedown(board, i, j, addgoop);
			if ((board.Spots[i,j].active==false)||(board.Spots[i,j].active==true&&board.Spots[i,j].item!=itempin))
			{
				checktriggerspecialpieces(board, i, j, false);
				board.Spots[i,j].status=pieceidle;
				destroypiece(board, i, j, powerflagitems+powerflagblocks, 1, false);
			}
		}
	}

    
    /// <summary>
    /// Fills one pooled special as a left-moving snake that starts on the screen position of spot
    /// (tx,ty). If no slot is free, nothing is spawned and no score popup is shown.
    /// </summary>
    void createtarotsnakeleft(MVBoard board, int tx, int ty, bool addgoop)
    {
        int foundit;

        foundit=getspecialindex();

        if (foundit!=-1)
        {
            Specials[foundit].active=true;
            Specials[foundit].status=speciallineleft;
            Specials[foundit].alive = specialsnakealive;
            Specials[foundit].movespeed = speciallinemovespeed;
            Specials[foundit].xloc=tx;
            Specials[foundit].yloc=ty;
            Specials[foundit].addgoop=addgoop;
            Specials[foundit].alpha=0.25f;
            Specials[foundit].scale=0.1f;
            Specials[foundit].xoff=speciallineoff;
            Specials[foundit].yoff=0.0f;

            Specials[foundit].scrxloc=board.Spots[tx,ty].scrxloc;
            // The temp locations start equal to the start position, and the final location is set
            // from that same start.
            Specials[foundit].tempxloc=board.Spots[tx,ty].scrxloc;
            Specials[foundit].scryloc=board.Spots[tx,ty].scryloc;
            Specials[foundit].tempyloc=board.Spots[tx,ty].scryloc;

            // The target is one piece width to the left, using texturepieces[0] as the tile size.
            // For example, a start x of 300 with a width of 64 gives a finalxloc of 236.
            Specials[foundit].finalxloc=Specials[foundit].scrxloc-texturepieces[0].width;

            Specials[foundit].gobj = Instantiate(Resources.Load("prefab/Snakehead_Left", typeof(GameObject))) as UnityEngine.GameObject;

            convertscreentodisplayxy(Specials[foundit].scrxloc, Specials[foundit].scryloc, 1);

            Specials[foundit].gobj.transform.position = new Vector3(convx, convy, specialslayer);

            // Only the left and up versions create a score popup. Each left/right pair therefore
            // adds one popup, scaled by board.Mult.
            createscorepopup(board, tx, ty, usesnakescore, board.Mult, true);
        }
    }

    /// <summary>
    /// This mirrors createtarotsnakeleft with the offset negated and the target one piece width to
    /// the right. It makes no score popup.
    /// </summary>
    void createtarotsnakeright(MVBoard board, int tx, int ty, bool addgoop)
    {
        int foundit;

        foundit=getspecialindex();

        if (foundit!=-1)
        {
            Specials[foundit].active=true;
            Specials[foundit].status=speciallineright;
            Specials[foundit].alive = specialsnakealive;
            Specials[foundit].movespeed = speciallinemovespeed;
            Specials[foundit].xloc=tx;
            Specials[foundit].yloc=ty;
            Specials[foundit].addgoop=addgoop;
            Specials[foundit].alpha=0.25f;
            Specials[foundit].scale=0.1f;
            Specials[foundit].xoff=-speciallineoff;
            Specials[foundit].yoff=0.0f;

            Specials[foundit].scrxloc=board.Spots[tx,ty].scrxloc;
            Specials[foundit].tempxloc=board.Spots[tx,ty].scrxloc;
            Specials[foundit].scryloc=board.Spots[tx,ty].scryloc;
            Specials[foundit].tempyloc=board.Spots[tx,ty].scryloc;

            Specials[foundit].finalxloc=Specials[foundit].scrxloc+texturepieces[0].width;

            Specials[foundit].gobj = Instantiate(Resources.Load("prefab/Snakehead_Right", typeof(GameObject))) as UnityEngine.GameObject;

            convertscreentodisplayxy(Specials[foundit].scrxloc, Specials[foundit].scryloc, 1);

            Specials[foundit].gobj.transform.position = new Vector3(convx, convy, specialslayer);
        }
    }

    /// <summary>
    /// This is the vertical counterpart of the left snake. It sets finalyloc instead of finalxloc
    /// and uses yoff instead of xoff.
    /// </summary>
    void createtarotsnakeup(MVBoard board, int tx, int ty, bool addgoop)
    {
        int foundit;

        foundit=getspecialindex();

        if (foundit!=-1)
        {
            Specials[foundit].active=true;
            Specials[foundit].status=speciallineup;
            Specials[foundit].alive = specialsnakealive;
            Specials[foundit].movespeed = speciallinemovespeed;
            Specials[foundit].xloc=tx;
            Specials[foundit].yloc=ty;
            Specials[foundit].addgoop=addgoop;
            Specials[foundit].alpha=0.25f;
            Specials[foundit].scale=0.1f;
            Specials[foundit].xoff=0.0f;
            Specials[foundit].yoff=speciallineoff;

            Specials[foundit].scrxloc=board.Spots[tx,ty].scrxloc;
            Specials[foundit].tempxloc=board.Spots[tx,ty].scrxloc;
            Specials[foundit].scryloc=board.Spots[tx,ty].scryloc;
            Specials[foundit].tempyloc=board.Spots[tx,ty].scryloc;

            // The final y is one piece height less than the start.
            Specials[foundit].finalyloc=Specials[foundit].scryloc-texturepieces[0].height;

            Specials[foundit].gobj = Instantiate(Resources.Load("prefab/Snakehead_Up", typeof(GameObject))) as UnityEngine.GameObject;

            convertscreentodisplayxy(Specials[foundit].scrxloc, Specials[foundit].scryloc, 1);

            Specials[foundit].gobj.transform.position = new Vector3(convx, convy, specialslayer);

            createscorepopup(board, tx, ty, usesnakescore, board.Mult, true);

            // The up snake also plays sound 1, so the vertical stages play it once in the caller
            // and again for each up snake.
            playsound(1);

        }
    }

    /// <summary>
    /// This mirrors createtarotsnakeup with the y offset negated and the target one piece height
    /// greater. It makes no score popup and plays no sound.
    /// </summary>
    void createtarotsnakedown(MVBoard board, int tx, int ty, bool addgoop)
    {
        int foundit;

        foundit=getspecialindex();

        if (foundit!=-1)
        {
            Specials[foundit].active=true;
            Specials[foundit].status=speciallinedown;
            Specials[foundit].alive = specialsnakealive;
            Specials[foundit].movespeed = speciallinemovespeed;
            Specials[foundit].xloc=tx;
            Specials[foundit].yloc=ty;
            Specials[foundit].addgoop=addgoop;
            Specials[foundit].alpha=0.25f;
            Specials[foundit].scale=0.1f;
            Specials[foundit].xoff=0.0f;
            Specials[foundit].yoff=-speciallineoff;

            Specials[foundit].scrxloc=board.Spots[tx,ty].scrxloc;
            Specials[foundit].tempxloc=board.Spots[tx,ty].scrxloc;
            Specials[foundit].scryloc=board.Spots[tx,ty].scryloc;
            Specials[foundit].tempyloc=board.Spots[tx,ty].scryloc;

            Specials[foundit].finalyloc=Specials[foundit].scryloc+texturepieces[0].height;

            Specials[foundit].gobj = Instantiate(Resources.Load("prefab/Snakehead_Down", typeof(GameObject))) as UnityEngine.GameObject;

            convertscreentodisplayxy(Specials[foundit].scrxloc, Specials[foundit].scryloc, 1);

            Specials[foundit].gobj.transform.position = new Vector3(convx, convy, specialslayer);
        }
    }

    /// <summary>
    /// Enters the play state, starts the board shuffle through initshuffle, and then plays sound
    /// 18.
    /// </summary>
    void inittarotshuffle(MVBoard board)
    {
        gamestate=gamestateplay;
        initshuffle(board);
        playsound(18);
    }

	
	/// <summary>
	/// The null check keeps repeated calls from creating a second hand. The object is named so that
	/// setshufflehandalphascale can find it by name. It is placed 500 screen units left of the
	/// board origin.
	/// </summary>
	void activateshufflehand()
	{
        if (gobjShuffleHand==null)
        {
		    gobjShuffleHand = Instantiate(Resources.Load("prefab/Shuffle_Spirit", typeof(GameObject))) as UnityEngine.GameObject;

            gobjShuffleHand.name="Shuffle_Spirit";

            shufflehandx=gameboardscreenx-500;
            shufflehandy=gameboardscreeny;


		    convertscreentodisplayxy(shufflehandx,shufflehandy,1);

		    gobjShuffleHand.transform.position = new Vector3(convx,convy,shufflehandlayer);
        }
	}
	
    void destroyshufflehand()
    {
        if (gobjShuffleHand!=null)
        {
            UnityEngine.Object.Destroy(gobjShuffleHand, 0.0f);
            gobjShuffleHand = null;
        }
    }

	/// <summary>
	/// This looks up the hand and its Head, Hand1 and Hand2 children by path. It needs
	/// activateshufflehand to have run first, because Find returns null when no object named
	/// Shuffle_Spirit exists.
	/// </summary>
	void setshufflehandalphascale()
	{
        GameObject tempgobj;

        tempgobj = GameObject.Find("Shuffle_Spirit");
        tempgobj.transform.localScale = new Vector3(shufflehandscale, shufflehandscale, 1.0f);
        tempgobj = GameObject.Find("Shuffle_Spirit/Head"); 
        tempgobj.GetComponent<Renderer >().material.color=new Color(1.0f,1.0f,1.0f,shufflehandalpha);
        tempgobj = GameObject.Find("Shuffle_Spirit/Hand1");
        tempgobj.GetComponent<Renderer>().material.color=new Color(1.0f,1.0f,1.0f,shufflehandalpha);
        tempgobj = GameObject.Find("Shuffle_Spirit/Hand2");
        tempgobj.GetComponent<Renderer>().material.color=new Color(1.0f,1.0f,1.0f,shufflehandalpha); 
	}


	/// <summary>
	/// Refreshes the five tarot cards in the GameInfo panel and does nothing if that panel is not
	/// present. All card highlights are cleared first.
	/// </summary>
	void updatetarotingame()
	{
		int i;
		TextMesh mytextmesh;
        GameObject tempgobj;

        tempgobj = GameObject.Find("GameInfo");
        if (tempgobj==null)
        {
            return;
        }

        for (i=0;i<5;i++)
		{
			GameObject.Find("GameInfo/Tarot/Card"+i+"/HL").SetActive(false);
        }

		for (i=0;i<5;i++)
		{
			// A card with a count of zero is drawn at 0.75 alpha with its counter hidden. Any
			// other count shows full alpha and writes the number into the Count text.
			if (gamedata.TarotPost[i]==0)
			{
				GameObject.Find("GameInfo/Tarot/Card"+i).GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.75f);
				GameObject.Find("GameInfo/Tarot/Card"+i+"/Count_Circle").SetActive(false);
			}
			else
			{
				GameObject.Find("GameInfo/Tarot/Card"+i+"/Count_Circle").SetActive(true);
				GameObject.Find("GameInfo/Tarot/Card"+i).GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				GameObject mytemptext = GameObject.Find("GameInfo/Tarot/Card"+i+"/Count_Circle/Count");
				mytextmesh = mytemptext.GetComponent<TextMesh>();
				mytextmesh.text = ""+gamedata.TarotPost[i];
			}
		}
	}



    /// <summary>
    /// Builds the editor shelf once and ignores later calls while gobjEditorShelf is set. It also
    /// records screen hit boxes for the shelf icons and creates the item selector.
    /// </summary>
    void activateeditorshelf()
    {
        int i;

        if (gobjEditorShelf!=null)//already active
        {
            return;
        }

        gobjEditorShelf = Instantiate(Resources.Load("prefab/Editor_Shelf", typeof(GameObject))) as UnityEngine.GameObject;
        gobjEditorShelf.name="Editor_Shelf";



        // The shelf's left edge is placed halfway into the gap between leftedge and a point 504
        // units left of the board, after reserving the shelf and selector widths minus 32. For
        // example, with board x 1000, leftedge 0, shelf width 100 and selector width 132: (496 −
        // 200) / 2 = 148 for the left edge, and the centre becomes 148 + 50 = 198.
        editorshelfxloc=gameboardscreenx-504;

        editorshelfxloc-=leftedge;

        editorshelfxloc-=textureeditorshelfwidth+textureeditorselectorwidth-32;

        editorshelfxloc/=2.0f;

        textureeditorshelfxloc=(int)(editorshelfxloc+leftedge);

        // The shelf height is read from the renderer bounds of the spawned prefab, not from a
        // texture size.
        textureeditorshelfheight=gobjEditorShelf.GetComponent<Renderer>().bounds.size.y;

        editorshelfxloc=textureeditorshelfxloc+(textureeditorshelfwidth/2.0f);

        editorshelfyloc=wysize/2.0f; 


        convertscreentodisplayxy(editorshelfxloc,editorshelfyloc,1);


        gobjEditorShelf.transform.position = new Vector3(convx,convy,editorshelflayer);
        gobjEditorShelf.transform.localScale=new Vector3(1.0f,1.0f,1.0f);

        // For each of the nine icons, the centre of its bounds is converted back to screen
        // coordinates. Half the bounds size is then added and subtracted to give min ([i,0]) and
        // max ([i,1]) edges in editorshelfx/editorshelfy.
        for (i=0;i<9;i++)
        {
            gobjEditorShelfIcon[i]=GameObject.Find("Editor_Shelf/Icon"+i);


            convertdisplaytoscreenxy(gobjEditorShelfIcon[i].GetComponent<Renderer> ().bounds.center.x,gobjEditorShelfIcon[i].GetComponent<Renderer> ().bounds.center.y,1);

            editorshelfx[i,0]=convx-(gobjEditorShelfIcon[i].GetComponent<Renderer>().bounds.size.x/2.0f);
            editorshelfx[i,1]=convx+(gobjEditorShelfIcon[i].GetComponent<Renderer>().bounds.size.x/2.0f);

            editorshelfy[i,0]=convy-(gobjEditorShelfIcon[i].GetComponent<Renderer>().bounds.size.y/2.0f);
            editorshelfy[i,1]=convy+(gobjEditorShelfIcon[i].GetComponent<Renderer>().bounds.size.y/2.0f);

        }

        // Two selector prefabs are spawned. Only gobjEditorSelector is positioned in this method.
        gobjEditorSelector2 = Instantiate(Resources.Load("prefab/Editor_Shelf_Shelf", typeof(GameObject))) as UnityEngine.GameObject;
		gobjEditorSelector2.name="Editor_Selector_Shelf";


        gobjEditorSelector = Instantiate(Resources.Load("prefab/Editor_Shelf_Items", typeof(GameObject))) as UnityEngine.GameObject;
        gobjEditorSelector.name="Editor_Selector";


        gobjEditorSelectorBox=GameObject.Find("Editor_Selector/Box");
        gobjEditorSelectorArrowUp=GameObject.Find("Editor_Selector/Editor_Shelf_Items_Arrow_Up");
        gobjEditorSelectorArrowDown=GameObject.Find("Editor_Selector/Editor_Shelf_Items_Arrow_Down");

		for (i=0;i<6;i++)
		{
			gobjEditorSelectorIcon[i]=GameObject.Find("Editor_Selector/Item"+i);
		}

        // The selector starts at the shelf centre. Its final x is half the combined widths further
        // right, minus one; with widths 132 and 100 that is 116 − 1 = 115 past the centre.
        editorselectorx=editorshelfxloc;
        editorselectory=wysize/2.0f;

        editorselectordistx=(textureeditorselectorwidth+textureeditorshelfwidth)/2.0f;

        editorselectorfinalx=editorshelfxloc+editorselectordistx;

        editorselectorfinalx--;

        convertscreentodisplayxy(editorselectorx,editorselectory,1);


        gobjEditorSelector.transform.position = new Vector3(convx,convy,editorbannerlayer);
        gobjEditorSelector.transform.localScale=new Vector3(1.0f,1.0f,1.0f);



        seteditorshelflayer();
    }

    /// <summary>
    /// Turns off the highlight on all nine shelf icons and then turns on the one for
    /// currentbuildlayer. That index must name an existing Icon0–Icon8 child for Find to succeed.
    /// </summary>
    void seteditorshelflayer()
    {
        int i;

        for (i=0;i<9;i++)
        {
            GameObject.Find("Editor_Shelf/Icon"+i+"/HL").SetActive(false);
        }

        GameObject.Find("Editor_Shelf/Icon"+currentbuildlayer+"/HL").SetActive(true);
    }

    /// <summary>
    /// Each object is destroyed only when present and then nulled, so activateeditorshelf can build
    /// it again.
    /// </summary>
    void destroyeditorshelf()
    {
        if (gobjEditorShelf!=null)
        {
            UnityEngine.Object.Destroy(gobjEditorShelf, 0.0f);
            gobjEditorShelf = null;
        }

        if (gobjEditorSelector!=null)
        {
            UnityEngine.Object.Destroy(gobjEditorSelector, 0.0f);
            gobjEditorSelector = null;
        }

        if (gobjEditorSelector2!=null)
        {
            UnityEngine.Object.Destroy(gobjEditorSelector2, 0.0f);
            gobjEditorSelector2 = null;
        }
    }

	/// <summary>
	/// Remembers which state to return to and switches to the store state. An existing store object
	/// is reused, while its highlights and both columns' scroll and drag state are reset.
	/// </summary>
	void initstore(int returnto)
    {
        gamestatereturnfromstore=returnto;
        gamestate=gamestatestore;

        if (gobjStore==null)
        {
		    gobjStore = Instantiate(Resources.Load("prefab/Store", typeof(GameObject))) as UnityEngine.GameObject;

            gobjStore.name="Store";


            convertscreentodisplayxy(wxsize/2.0f,wysize/2.0f,1);
	
		    gobjStore.transform.position = new Vector3(convx,convy,storelayer);
        }

		GameObject.Find("Store/Arrow_Up_Left/HL").SetActive(false);
		GameObject.Find("Store/Arrow_Down_Left/HL").SetActive(false);
		GameObject.Find("Store/Arrow_Up_Right/HL").SetActive(false);
		GameObject.Find("Store/Arrow_Down_Right/HL").SetActive(false);		
		GameObject.Find("Store/Button0/HL").SetActive(false);

        // The UnlimitedSale child is hidden when unlimitedsaleactive is 0. This method never
        // reactivates it.
        if (unlimitedsaleactive==0)
        {
            GameObject.Find("Store/UnlimitedSale").SetActive(false);
        }
  

        storeitemcurrent0=0;  
        storeitemtop0=0;
        storeitemcurrent1=0;  
        storeitemtop1=0;
        storeitemdragy=0;
        storeitemdragged0=false;
        storeitemdragged1=false;
 
        setstoreitems();
    }

	/// <summary>
	/// Fills the visible slots of both store columns from their current scroll top. Slot i shows
	/// item i + top, so with storeitemtop0 = 2, slot 0 shows item 2. The arrays must hold at least
	/// storeitemsdisplay + top entries.
	/// </summary>
	void setstoreitems()
	{
		int i;
		GameObject tempgobj;

        for (i=0;i<storeitemsdisplay0;i++)
        {
		    tempgobj = GameObject.Find("Store/Item_0_"+(i));
		    tempgobj.GetComponent<SpriteRenderer>().sprite = spritestoreitem[0,i+storeitemtop0];


			GameObject.Find("Store/Item_0_"+(i)+"/Price").GetComponent<TextMesh>().text=""+storeitemscost[0,i+storeitemtop0];
	        // Column 0 takes two description lines from storeitemsdesc: index 1 goes into Text and
	        // index 0 into Text1. Column 1 uses the single-line storeitemsdesc1.
	        GameObject.Find("Store/Item_0_"+(i)+"/Text").GetComponent<TextMesh>().text=storeitemsdesc[1,i+storeitemtop0];
	   		GameObject.Find("Store/Item_0_"+(i)+"/Text1").GetComponent<TextMesh>().text=storeitemsdesc[0,i+storeitemtop0];
    	}


        for (i=0;i<storeitemsdisplay1;i++)
        {
            tempgobj = GameObject.Find("Store/Item_1_"+(i));
            tempgobj.GetComponent<SpriteRenderer>().sprite = spritestoreitem[1,i+storeitemtop1];
			
			GameObject.Find("Store/Item_1_" + (i) + "/Price").GetComponent<TextMesh>().text = "" + storeitemscost[1, i + storeitemtop1];
			GameObject.Find("Store/Item_1_" + (i) + "/Text").GetComponent<TextMesh>().text = storeitemsdesc1[i + storeitemtop1];
	    }
	}

	/// <summary>
	/// The life banner is removed along with the store object.
	/// </summary>
	void destroystore()
	{
		destroylifebanner();

        if (gobjStore!=null)
        {
            UnityEngine.Object.Destroy(gobjStore, 0.0f);
            gobjStore = null;
        }
    }

}
