/*
 * Builds a playable match board from a level's packed data and fills every open interior cell with
 * a random potion colour. It retries until no cell starts inside a match and at least one move
 * exists, then either shows the level intro or starts play at once. It also resolves what happens
 * on the board during play: special pieces fire and destroy their cells, and removable overlays
 * and blocks step through their stages, scoring as they go. Dolls and spirits are counted, clamped
 * and freed, and move, doll, spirit and colour counters are drawn as digit sprites. The methods
 * share GameBoard, PlayFromBoard, the convx/convy conversion result, the Specials and Dolls arrays
 * and the spirit entry arrays.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Both cells get their special trigger run while their pieces are still in place, and only
    /// then are both destroyed with the combined item and block power flags at strength 1. Running
    /// the triggers after destroypiece would find the pieces already gone. The body is the same as
    /// activatePUcombo.
    /// </summary>
    private void activatePUexplode(MVBoard board, int matchx2, int matchy2, int matchx1, int matchy1, bool addgoop)
    {
        checktriggerspecialpieces(board, matchx1, matchy1, addgoop);
        checktriggerspecialpieces(board, matchx2, matchy2, addgoop);
        destroypiece(board, matchx1, matchy1, powerflagitems + powerflagblocks, 1, addgoop);
        destroypiece(board, matchx2, matchy2, powerflagitems + powerflagblocks, 1, addgoop);
    }

    /// <summary>
    /// Same sequence as activatePUexplode: trigger the first pair, trigger the second pair, then
    /// destroy the first pair and the second pair in that order.
    /// </summary>
    private void activatePUcombo(MVBoard board, int matchx2, int matchy2, int matchx1, int matchy1, bool addgoop)
    {
        checktriggerspecialpieces(board, matchx1, matchy1, addgoop);
        checktriggerspecialpieces(board, matchx2, matchy2, addgoop);
        destroypiece(board, matchx1, matchy1, (powerflagitems + powerflagblocks), 1, addgoop);
        destroypiece(board, matchx2, matchy2, (powerflagitems + powerflagblocks), 1, addgoop);
    }

    /// <summary>
    /// Picks a random target for a special1 piece by probing interior cells up to maxnewpoisoncount
    /// times. Range(0, 9) returns 0..8, so tx and ty land in 1..9, which is the playable interior
    /// of the 11x11 grid. A cell qualifies only if it is active, idle, a basic item and has a
    /// colour below 8. If no probe hits, the target stays at -1.
    /// </summary>
    private void triggeractivatespecial1(MVBoard board, int xs1, int ys1)
    {
        int tx, ty;
        int movex = -1;
        int movey = -1;
        int ticks = maxnewpoisoncount;

        while (true)
        {
            tx = 1 + UnityEngine.Random.Range(0, 9);
            ty = 1 + UnityEngine.Random.Range(0, 9);
            if (board.Spots[tx, ty].active == true && board.Spots[tx, ty].status == pieceidle
                && board.Spots[tx, ty].itemtype == itemtypebasic && board.Spots[tx, ty].item < 8)
            {
                movex = tx;
                movey = ty;
                break;
            }
            // The counter is checked after each probe, so at least one probe always runs, even
            // when maxnewpoisoncount is zero or negative.
            ticks--;
            if (ticks < 1)
            {
                break;
            }
        }
        // A -1 target is passed through, and activatespecial1 then leaves the special with no
        // match item.
        activatespecial1(board, xs1, ys1, movex, movey);
    }


    /// <summary>
    /// Switches the source spot into the destroyer-explode state and raises it above the specials
    /// layer. It then records what the special should match from the target spot's item, type, plus
    /// and extra values. The curmatch fields receive a copy of the result.
    /// </summary>
    private void activatespecial1(MVBoard board, int xs1, int ys1, int xo1, int yo1)
    {
        board.Spots[xs1, ys1].status = piecedestroyerexplode;
        board.Spots[xs1, ys1].substatus = 0;
        board.Spots[xs1, ys1].pulse = 0f;
        board.Spots[xs1, ys1].scrzloc = specialslayer - 10f;
        board.Spots[xs1, ys1].gobjP.transform.position = new Vector3(convx, convy, specialslayer - 10f);
        // Starts as -1 so that any target type not handled below (and a missing target) leaves the
        // special with no match item.
        board.Spots[xs1, ys1].matchitem = -1;
        if (xo1 == -1 || yo1 == -1)
        {
            return;
        }
        // Basic and explode targets copy their type unchanged.
        if (board.Spots[xo1, yo1].itemtype == itemtypebasic)
        {
            board.Spots[xs1, ys1].matchitem = board.Spots[xo1, yo1].item;
            board.Spots[xs1, ys1].matchtype = board.Spots[xo1, yo1].itemtype;
            board.Spots[xs1, ys1].matchplus = board.Spots[xo1, yo1].itemplus;
            board.Spots[xs1, ys1].matchextra = board.Spots[xo1, yo1].itemextra;
        }
        // A line piece of either direction is recorded as itemtypelineLRUD, so the special matches
        // both directions.
        if (board.Spots[xo1, yo1].itemtype == itemtypelineLR || board.Spots[xo1, yo1].itemtype == itemtypelineUD)
        {
            board.Spots[xs1, ys1].matchitem = board.Spots[xo1, yo1].item;
            board.Spots[xs1, ys1].matchtype = itemtypelineLRUD;
            board.Spots[xs1, ys1].matchplus = board.Spots[xo1, yo1].itemplus;
            board.Spots[xs1, ys1].matchextra = board.Spots[xo1, yo1].itemextra;
        }
        if (board.Spots[xo1, yo1].itemtype == itemtypeexplode)
        {
            board.Spots[xs1, ys1].matchitem = board.Spots[xo1, yo1].item;
            board.Spots[xs1, ys1].matchtype = board.Spots[xo1, yo1].itemtype;
            board.Spots[xs1, ys1].matchplus = board.Spots[xo1, yo1].itemplus;
            board.Spots[xs1, ys1].matchextra = board.Spots[xo1, yo1].itemextra;
        }
        // The copies are taken after all three branches, so they also carry the -1 when no branch
        // matched.
        board.Spots[xs1, ys1].curmatchitem = board.Spots[xs1, ys1].matchitem;
        board.Spots[xs1, ys1].curmatchitemtype = board.Spots[xs1, ys1].matchtype;
        board.Spots[xs1, ys1].curmatchitemplus = board.Spots[xs1, ys1].matchplus;
        board.Spots[xs1, ys1].curmatchitemextra = board.Spots[xs1, ys1].matchextra;

        if (board.Spots[xs1, ys1].matchitem == -1)
        {
            return;
        }
    }

    /// <summary>
    /// Spawns a moving "item_pull" effect from cell (sx, sy) towards cell (dx, dy). It stores the
    /// start screen position and the screen delta to the destination. The timer starts equal to the
    /// move speed. If getspecialindex returns -1, nothing is created.
    /// </summary>
    private void createspecialmovetopoint(MVBoard board, int dx, int dy, int sx, int sy, int item)
    {
        int index;
        index = getspecialindex();
        if (index != -1)
        {
            Specials[index].active = true;
            Specials[index].status = specialmovetopoint;
            Specials[index].movespeed = specialmovetopointmovespeed;
            Specials[index].timer = specialmovetopointmovespeed;
            Specials[index].xloc = sx;
            Specials[index].yloc = sy;
            Specials[index].addgoop = false;

            Specials[index].scrxloc = board.Spots[sx, sy].scrxloc;
            Specials[index].scryloc = board.Spots[sx, sy].scryloc;
            // The delta is measured in screen units between the two cell centres. For example,
            // cells one column apart differ by 112 in x.
            Specials[index].distx = board.Spots[dx, dy].scrxloc - board.Spots[sx, sy].scrxloc;
            Specials[index].disty = board.Spots[dx, dy].scryloc - board.Spots[sx, sy].scryloc;

            Specials[index].gobj = MonoBehaviour.Instantiate(Resources.Load("effects/item_pull", typeof(GameObject))) as GameObject;
            // This call sets convx and convy, which the next line reads to place the new object.
            convertscreentodisplayxy(Specials[index].scrxloc, Specials[index].scryloc, 1.0f);
            Specials[index].gobj.transform.position = new Vector3(convx, convy, specialslayer + 10.0f);
        }
    }

    //TEST LEVEL
    private void inittestboard()
    {
        // Closes the build and options menus and clears the edit board's objects. It then plays
        // the edit board with the from-edit state, which makes initmatchplay skip the level intro.
        turnoffbuildmenu();
        deactivateoptionsmenu();

        removeboardandspots(EditBoard);
        initmatchplay(gamestateplayfromedit, EditBoard);
    }

    private void initmatchplay(int statefrom, MVBoard boardtoplay)
    {
        // These two fields decide later what play returns to and which level's packed data is
        // used.
        gamestateplayfrom = statefrom;
        PlayFromBoard = boardtoplay;

        gamestate = gamestateplay;
        activategameinfo(PlayFromBoard);
        // When the board cannot be built, initmatchboard has already opened an error popup. The
        // per-attempt flags below are then left unchanged.
        if (initmatchboard() == false)
        {
            return;
        }
        GameBoard.UsedVideoAd = false;
        GameBoard.UsedExtraMoves = false;
        GameBoard.PinsEarned = 0;
        // Levels started from the editor go straight to play. All other sources show the level
        // intro first.
        if (gamestateplayfrom != gamestateplayfromedit)
        {
            initlevelintro(PlayFromBoard);
        }
        else
        {
            startlevel();
        }
    }

    private void startlevel()
    {
        // Sets the play state again because startlevel is also reached from the intro and tutorial
        // handlers, not only from initmatchplay.
        gamestate = gamestateplay;
        playmusic(2, 0.2f, true);
        resethelptimer();
        prespawnspiders(GameBoard);
    }

    private void handlestartlevel()
    {
        startlevel();
    }

    private void handlegamestatetutorialcheck()
    {
        // The tutorial check runs before play begins, so any tutorial setup happens first.
        checkfortutoriallevel();
        startlevel();
    }

    private bool initmatchboard()
    {
        // Every one of the 121 spots, the border ring included, is switched off first. Only cells
        // that unpackboard, activateboard and fillboard turn back on take part in play.
        int ix, iy;
        for (iy = 0; iy < 11; iy++)
        {
            for (ix = 0; ix < 11; ix++)
            {
                GameBoard.Spots[ix, iy].active = false;
            }
        }
        // The packed string is the only data taken from PlayFromBoard. Walls, pieces, blocks and
        // counts are all rebuilt from it by unpackboard.
        GameBoard.BoardPacked = PlayFromBoard.BoardPacked;
        unpackboard(GameBoard);
        activateboard(GameBoard, GameBoard.Dolls, GameBoard.Spirits, true);

        createedgegrid(GameBoard);
        // fillboard returns false after more than 100 failed layouts. The popup then routes back
        // to the editor.
        if (fillboard(GameBoard) == false)
        {
            initinfopopup("Initialize Level", "There was a problem creating the level. Try changing the number of potion colors or the size or shape of the level.", gamestatedestinationiniteditor);
            return false;
        }
        // Counters and flags are reset only after a successful fill, so a failed build leaves them
        // unchanged.
        drawgamemoves(GameBoard);
        this.mademove = false;
        this.hitwhitewax = false;
        this.hitredwax = false;
        GameBoard.pinsfound = 0;
        GameBoard.Score = 0;
        GameBoard.CascadeBonus = cascadebonusscore;
        // Copies the current price of extra moves into gamedata for the purchase screen.
        gamedata.FiveMovesCost = FiveMoreMovesCost;

        inithidden();

        // Each goal type shows its own HUD panel and sets its remaining counter. A board has one
        // Type, so at most one branch runs. Doll and boss-doll boards share the same setup.
        if (GameBoard.Type == boardtypepotions)
        {
            initbottles(GameBoard);
        }
        if (GameBoard.Type == boardtypepins)
        {
            gobjGameInfoPins.SetActive(true);
            setpinsleft(GameBoard);
        }
        if (GameBoard.Type == boardtypedoll)
        {
            gobjGameInfoDolls.SetActive(true);
            loaddollsforboard(GameBoard);
            setdollsleft(GameBoard);
        }
        if (GameBoard.Type == boardtypebossdoll)
        {
            gobjGameInfoDolls.SetActive(true);
            loaddollsforboard(GameBoard);
            setdollsleft(GameBoard);
        }
        if (GameBoard.Type == boardtypeweb)
        {
            gobjGameInfoWebs.SetActive(true);
            setwebsleft(GameBoard);
        }
        if (GameBoard.Type == boardtypeburlap)
        {
            gobjGameInfoClean.SetActive(true);
            setcleanleft(GameBoard);
        }
        if (GameBoard.Type == boardtypewax)
        {
            gobjGameInfoWax.SetActive(true);
            setwaxleft(GameBoard);
        }
        return true;
    }

    /// <summary>
    /// Does the same rebuild as initmatchboard but without the edge grid, hidden setup, move
    /// display, goal HUD or error popup, and it reports failure only through the return value.
    /// Potion boards load bottle counts through initbottlessolve.
    /// </summary>
    private bool initmatchboardsolve()
    {
        int ix, iy;
        for (iy = 0; iy < 11; iy++)
        {
            for (ix = 0; ix < 11; ix++)
            {
                GameBoard.Spots[ix, iy].active = false;
            }
        }
        GameBoard.BoardPacked = PlayFromBoard.BoardPacked;
        unpackboard(GameBoard);

        activateboard(GameBoard, GameBoard.Dolls, GameBoard.Spirits, true);

        if (fillboard(GameBoard) == false)
        {
            return false;
        }
        this.mademove = false;
        this.hitwhitewax = false;
        this.hitredwax = false;
        GameBoard.pinsfound = 0;
        GameBoard.Score = 0;
        GameBoard.CascadeBonus = cascadebonusscore;
        if (GameBoard.Type == boardtypepotions)
        {
            initbottlessolve(GameBoard);
        }

        return true;
    }

    /// <summary>
    /// Copies the first four bottle targets from the given board into GameBoard.BottlesLeft. The
    /// destination is always GameBoard, whatever board is passed.
    /// </summary>
    private void initbottlessolve(MVBoard board)
    {
        int i;
        for (i = 0; i < 4; i++)
        {
            GameBoard.BottlesLeft[i] = board.Bottles[i];
        }
    }

    /// <summary>
    /// Builds a random layout by passes. Each pass clears the board, then visits interior cells
    /// column by column (ix outer, iy inner, both 1..9). For each cell it tries colours in turn,
    /// starting from a random one, and keeps the first colour that forms no match. A pass fails if
    /// some cell has no colour that avoids a match, or if the finished board has no available move.
    /// The 101st failed pass returns false.
    /// </summary>
    private bool fillboard(MVBoard board)
    {
        bool nomatch;
        int ix, iy, i;
        int color = 0;
        int tickouttries = 0;
        bool result;

        result = true;
        do
        {
            cleanboard(board);
            nomatch = true;
            for (ix = 1; ix < 10; ix++)
            {
                for (iy = 1; iy < 10; iy++)
                {
                    for (i = 0; i < 8; i++)
                    {
                        usedcolors[i] = 0;
                    }
                    nomatch = false;
                    i = 0;
                    // Range's upper bound is exclusive, so the start colour is 0..PotionColors-1.
                    color = UnityEngine.Random.Range(0, board.PotionColors);
                    // The loop tries each colour at most once, wrapping around. For example, with
                    // 5 colours and a start of 3 it tries 3, 4, 0, 1, 2. If PotionColors is 0 the
                    // loop never runs, nomatch stays false, and every pass fails.
                    while (i < board.PotionColors)
                    {
                        fillboardspot(board, ix, iy, i, color);
                        // The match check runs after each placement, so a colour is accepted only
                        // if the board as built so far still has no match.
                        if (findamatch(GameBoard) == false)
                        {
                            nomatch = true;
                            break;
                        }

                        i++;
                        color++;
                        if (color >= board.PotionColors)
                        {
                            color = 0;
                        }
                    }
                    // A cell where every colour made a match ends the whole pass early, and the
                    // outer check counts it as a failure.
                    if (nomatch == false)
                    {
                        break;
                    }
                }
                if (nomatch == false)
                {
                    break;
                }
            }
            // A layout is accepted only when every cell found a colour and isthereamove confirms a
            // playable swap. Otherwise the retry counter grows.
            if (nomatch == false || isthereamove(board) == false)
            {
                tickouttries++;
                if (tickouttries > 100)
                {
                    result = false;
                    break;
                }
            }
            else
            {
                break;
            }
        } while (true);
        return result;
    }

    /// <summary>
    /// Switches off all 121 spots and clears their five power-up effect slots, destroying any
    /// effect objects still attached. Items, walls and pieces are left in place for fillboardspot
    /// to overwrite.
    /// </summary>
    private void cleanboard(MVBoard board)
    {
        int ix, iy;

        for (iy = 0; iy < 11; iy++)
        {
            for (ix = 0; ix < 11; ix++)
            {
                board.Spots[ix, iy].active = false;
                for (int i = 0; i < 5; i++)
                {
                    board.Spots[ix, iy].PUeffect[i] = 0;
                    if (board.Spots[ix, iy].gobjEffect[i] != null)
                    {
                        Destroy(board.Spots[ix, iy].gobjEffect[i], 0);
                        board.Spots[ix, iy].gobjEffect[i] = null;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Lays out one cell if it is open. A cell holding an active block with no preset piece stays
    /// inactive unless blockspawnpotion allows a potion under that block. The colour passed in is
    /// used unless the editor placed a preset piece, which overrides the item, type and plus
    /// values.
    /// </summary>
    private void fillboardspot(MVBoard board, int tx, int ty, int attempts, int color)
    {
        if (board.Spots[tx, ty].wall == wallisopen)
        {
            bool active = true;
            if (board.Spots[tx, ty].blockactive == true && board.Spots[tx, ty].pieceactive == false
                && blockspawnpotion[board.Spots[tx, ty].block] == 0)
            {
                active = false;
            }
            if (active == true)
            {
                board.Spots[tx, ty].active = true;
                board.Spots[tx, ty].marked = 0;
                board.Spots[tx, ty].status = pieceidle;
                board.Spots[tx, ty].landval = 0.0f;
                board.Spots[tx, ty].sizex = 1.0f;
                board.Spots[tx, ty].sizey = 1.0f;
                board.Spots[tx, ty].xloc = tx;
                board.Spots[tx, ty].yloc = ty;
                // Cell centres are 112 units apart, offset by half a cell (56) from a 1232-unit
                // board that is centred on gameboardscreenx and gameboardscreeny. For example, tx
                // = 5 gives exactly gameboardscreenx, and tx = 1 gives gameboardscreenx - 448.
                board.Spots[tx, ty].scrxloc = gameboardscreenx - 616f + 56f + (tx * 112);
                board.Spots[tx, ty].scryloc = gameboardscreeny - 616f + 56f + ty * 112;
                // The random colour is written first so that line and explode pieces keep it as
                // their colour. Pieces that carry their own item replace it below.
                board.Spots[tx, ty].item = color;
                if (board.Spots[tx, ty].pieceactive == false)
                {
                    board.Spots[tx, ty].itemtype = itemtypebasic;
                    board.Spots[tx, ty].itemplus = itemplusbasic;
                }
                else
                {
                    // Line and explode pieces keep the random colour and clear any leftover
                    // power-up effects on the cell.
                    if (board.Spots[tx, ty].piece == editpiecetypelineUD)
                    {
                        board.Spots[tx, ty].itemtype = itemtypelineUD;
                        board.Spots[tx, ty].itemplus = itempluslineUD;
                        killPUeffects(board, tx, ty);
                    }
                    else if (board.Spots[tx, ty].piece == editpiecetypelineLR)
                    {
                        board.Spots[tx, ty].itemtype = itemtypelineLR;
                        board.Spots[tx, ty].itemplus = itempluslineLR;
                        killPUeffects(board, tx, ty);
                    }
                    else if (board.Spots[tx, ty].piece == editpiecetypeExplode)
                    {
                        board.Spots[tx, ty].itemtype = itemtypeexplode;
                        board.Spots[tx, ty].itemplus = itemplusexplode;
                        killPUeffects(board, tx, ty);
                    }
                    else if (board.Spots[tx, ty].piece == edititemSpecial1)
                    {
                        board.Spots[tx, ty].item = itemspecial1;
                        board.Spots[tx, ty].itemtype = itemtypespecial1;
                        board.Spots[tx, ty].itemplus = itemplusspecial1;
                    }
                    else if (board.Spots[tx, ty].piece == edititemSpecial2)
                    {
                        board.Spots[tx, ty].item = itemspecial2;
                        board.Spots[tx, ty].itemtype = itemtypespecial2;
                        board.Spots[tx, ty].itemplus = itemplusspecial2;
                        // A special2 piece also gets a random colour, 0..PotionColors-1, stored in
                        // itemextra.
                        board.Spots[tx, ty].itemextra = UnityEngine.Random.Range(0, board.PotionColors);
                    }
                    else if (board.Spots[tx, ty].piece == edititemEmpty)
                    {
                        board.Spots[tx, ty].item = itemempty;
                        board.Spots[tx, ty].itemtype = itemtypeempty;
                        board.Spots[tx, ty].itemplus = itemplusempty;
                    }
                    else if (board.Spots[tx, ty].piece == edititemPoison)
                    {
                        board.Spots[tx, ty].item = itempoison;
                        board.Spots[tx, ty].itemtype = itemtypepoison;
                        board.Spots[tx, ty].itemplus = itempluspoison;
                    }
                    else if (board.Spots[tx, ty].piece == edititemPin)
                    {
                        board.Spots[tx, ty].item = itempin;
                        board.Spots[tx, ty].itemtype = itemtypepin;
                        board.Spots[tx, ty].itemplus = itempluspin;
                    }
                    else if (board.Spots[tx, ty].piece == edititemBlank)
                    {
                        // A blank piece turns the cell off again after the generic setup above.
                        board.Spots[tx, ty].active = false;
                        board.Spots[tx, ty].status = pieceidle;
                        board.Spots[tx, ty].item = itembasic;
                        board.Spots[tx, ty].itemtype = itemtypebasic;
                        board.Spots[tx, ty].itemplus = itemplusbasic;
                    }
                    else if (board.Spots[tx, ty].piece >= edititemPotion0 && board.Spots[tx, ty].piece <= edititemPotion7)
                    {
                        board.Spots[tx, ty].active = true;
                        board.Spots[tx, ty].status = pieceidle;
                        board.Spots[tx, ty].item = board.Spots[tx, ty].piece - edititemPotion0;
                        board.Spots[tx, ty].itemtype = itemtypebasic;
                        board.Spots[tx, ty].itemplus = itemplusbasic;
                    }
                    // Tutorial line and explode pieces are checked in a separate chain after the
                    // first one. They always use colour 0, so tutorial layouts are the same every
                    // time.
                    if (board.Spots[tx, ty].piece == editpiecetypetutoriallineUD)
                    {
                        board.Spots[tx, ty].active = true;
                        board.Spots[tx, ty].status = pieceidle;
                        board.Spots[tx, ty].item = 0;
                        board.Spots[tx, ty].itemtype = itemtypelineUD;
                        board.Spots[tx, ty].itemplus = itempluslineUD;
                    }
                    else if (board.Spots[tx, ty].piece == editpiecetypetutoriallineLR)
                    {
                        board.Spots[tx, ty].active = true;
                        board.Spots[tx, ty].status = pieceidle;
                        board.Spots[tx, ty].item = 0;
                        board.Spots[tx, ty].itemtype = itemtypelineLR;
                        board.Spots[tx, ty].itemplus = itempluslineLR;
                    }
                    else if (board.Spots[tx, ty].piece == editpiecetypetutorialExplode)
                    {
                        board.Spots[tx, ty].active = true;
                        board.Spots[tx, ty].status = pieceidle;
                        board.Spots[tx, ty].item = 0;
                        board.Spots[tx, ty].itemtype = itemtypeexplode;
                        board.Spots[tx, ty].itemplus = itemplusexplode;
                    }
                }
                // The texture index is item plus itemplus, so each type's plus value offsets the
                // colour into that type's sprite range.
                setpiecetexture(board, tx, ty, board.Spots[tx, ty].item + board.Spots[tx, ty].itemplus, 0, true);
                board.Spots[tx, ty].gobjP.SetActive(true);

            }
        }
    }

    private void drawbanners(MVBoard board)
    {
        // Refreshes the editor overlay counters for moves, colours, dolls and spirits.
        this.drawmoves(board);
        this.drawcolors(board);
        this.drawdolls(board);
        this.drawspirits(board);
    }

    /// <summary>
    /// Draws the move count with digit sprites. Slot 0 holds a lone single digit, and slots 1 and 2
    /// hold tens and ones. For example, 25 shows 2 and 5 in slots 1 and 2, and 7 shows 7 in slot 0.
    /// Only 0..99 map onto two digit sprites.
    /// </summary>
    private void drawmoves(MVBoard board)
    {
        int digit1 = (board.Moves / 10);
        int digit0 = (board.Moves % 10);

        gobjEditorOverlayDigits[editoroverlaymoves, 0].SetActive(false);
        gobjEditorOverlayDigits[editoroverlaymoves, 1].SetActive(false);
        gobjEditorOverlayDigits[editoroverlaymoves, 2].SetActive(false);

        if (digit1 > 0)
        {
            gobjEditorOverlayDigits[editoroverlaymoves, 1].GetComponent<SpriteRenderer>().sprite = spritedigits[digit1];
            gobjEditorOverlayDigits[editoroverlaymoves, 1].SetActive(true);
            gobjEditorOverlayDigits[editoroverlaymoves, 2].GetComponent<SpriteRenderer>().sprite = spritedigits[digit0];
            gobjEditorOverlayDigits[editoroverlaymoves, 2].SetActive(true);
        }
        else
        {
            gobjEditorOverlayDigits[editoroverlaymoves, 0].GetComponent<SpriteRenderer>().sprite = spritedigits[digit0];
            gobjEditorOverlayDigits[editoroverlaymoves, 0].SetActive(true);
        }
    }

    private void drawdolls(MVBoard board)
    {
        gobjEditorOverlayDigits[editoroverlaydolls, 0].SetActive(false);
        gobjEditorOverlayDigits[editoroverlaydolls, 1].SetActive(false);
        gobjEditorOverlayDigits[editoroverlaydolls, 2].SetActive(false);

        // With no dolls on the level the counter stays hidden entirely.
        if (board.DollsMax == 0)
        {
            return;
        }

        int digit1 = (board.Dolls / 10);
        int digit0 = (board.Dolls % 10);

        if (digit1 > 0)
        {
            gobjEditorOverlayDigits[editoroverlaydolls, 1].GetComponent<SpriteRenderer>().sprite = spritedigits[digit1];
            gobjEditorOverlayDigits[editoroverlaydolls, 1].SetActive(true);
            gobjEditorOverlayDigits[editoroverlaydolls, 2].GetComponent<SpriteRenderer>().sprite = spritedigits[digit0];
            gobjEditorOverlayDigits[editoroverlaydolls, 2].SetActive(true);
        }
        else
        {
            gobjEditorOverlayDigits[editoroverlaydolls, 0].GetComponent<SpriteRenderer>().sprite = spritedigits[digit0];
            gobjEditorOverlayDigits[editoroverlaydolls, 0].SetActive(true);
        }
    }

    private void drawpins(MVBoard board)
    {
        // Only clamps the level's pin target: it is raised to at least the pins placed on the
        // board and to at least 1. No sprites are drawn here.
        if (board.Pins < board.pinsonboard)
        {
            board.Pins = board.pinsonboard;
        }
        if (board.Pins < 1)
        {
            board.Pins = 1;
        }
    }

    private void drawspirits(MVBoard board)
    {
        // The spirit count is raised to at least 1 before drawing, and that change is stored on
        // the board.
        if (board.Spirits < 1)
        {
            board.Spirits = 1;
        }
        int digit1 = (board.Spirits / 10);
        int digit0 = (board.Spirits % 10);

        gobjEditorOverlayDigits[editoroverlayspirits, 0].SetActive(false);
        gobjEditorOverlayDigits[editoroverlayspirits, 1].SetActive(false);
        gobjEditorOverlayDigits[editoroverlayspirits, 2].SetActive(false);
        if (digit1 > 0)
        {
            gobjEditorOverlayDigits[editoroverlayspirits, 1].GetComponent<SpriteRenderer>().sprite = spritedigits[digit1];
            gobjEditorOverlayDigits[editoroverlayspirits, 1].SetActive(true);
            gobjEditorOverlayDigits[editoroverlayspirits, 2].GetComponent<SpriteRenderer>().sprite = spritedigits[digit0];
            gobjEditorOverlayDigits[editoroverlayspirits, 2].SetActive(true);
        }
        else
        {
            gobjEditorOverlayDigits[editoroverlayspirits, 0].GetComponent<SpriteRenderer>().sprite = spritedigits[digit0];
            gobjEditorOverlayDigits[editoroverlayspirits, 0].SetActive(true);
        }
    }

    private void drawcolors(MVBoard board)
    {
        gobjEditorOverlayDigits[editoroverlaycolors, 0].SetActive(false);
        gobjEditorOverlayDigits[editoroverlaycolors, 1].SetActive(false);
        gobjEditorOverlayDigits[editoroverlaycolors, 2].SetActive(false);
        // The colour count is shown as a single digit, indexed directly by PotionColors.
        gobjEditorOverlayDigits[editoroverlaycolors, 0].GetComponent<SpriteRenderer>().sprite = spritedigits[board.PotionColors];
        gobjEditorOverlayDigits[editoroverlaycolors, 0].SetActive(true);
    }

    /// <summary>
    /// Moves a removable overlay one stage along the nextremovestage table. Goop overlays are
    /// ignored. The effect and sound for the current stage are looked up before the stage changes.
    /// Stage -1 clears a web and scores it. Stage -2 clears a clean overlay, scores it and updates
    /// the remaining count. Any other value becomes the new stage and sprite.
    /// </summary>
    private void handleremoveremove(MVBoard board, int tx, int ty, int power)
    {
        int laststage;

        if (board.Spots[tx, ty].remove == removegoopID)
        {
            return;
        }
        laststage = nextremovestage[board.Spots[tx, ty].remove];
        createeffect(-1, nextremoveeffect[board.Spots[tx, ty].remove], board.Spots[tx, ty].scrxloc, board.Spots[tx, ty].scryloc, effectslayer);
        if (nextremovesound[board.Spots[tx, ty].remove] != 0)
        {
            playsound(nextremovesound[board.Spots[tx, ty].remove]);
        }

        if (laststage == -1)
        {
            createscorepopup(board, tx, ty, destroywebscore, board.Mult, false);
            board.Spots[tx, ty].removeactive = false;
            board.Spots[tx, ty].remove = 0;
            board.Spots[tx, ty].gobjRemove.SetActive(false);
            return;
        }

        if (laststage == -2)
        {
            board.Spots[tx, ty].removeactive = false;
            board.Spots[tx, ty].remove = 0;
            board.Spots[tx, ty].gobjRemove.SetActive(false);
            createscorepopup(board, tx, ty, destroycleanscore, board.Mult, false);
            setcleanleft(board);
            return;
        }
        // Reaching the clean0 stage already scores and updates the clean counter, while the
        // overlay itself stays on the board.
        if (laststage == removeclean0ID)
        {
            createscorepopup(board, tx, ty, destroycleanscore, board.Mult, false);
            setcleanleft(board);
        }
        board.Spots[tx, ty].remove = laststage;
        board.Spots[tx, ty].gobjRemove.GetComponent<SpriteRenderer>().sprite = spriteremoves[board.Spots[tx, ty].remove];
    }

    /// <summary>
    /// Applies one hit to a cell's block. Hitting white or red wax sets the matching flag and plays
    /// sound 21. Every hit scores hitblockscore, shows the block's effect and plays its sound when
    /// one is set. The next stage comes from nextblockstage.
    /// </summary>
    private void handleremoveblock(MVBoard board, int tx, int ty, int power)
    {
        int laststage;

        if (board.Spots[tx, ty].block == blockIDwax_white0)
        {
            hitwhitewax = true;
            playsound(21);
        }

        if (board.Spots[tx, ty].block == blockIDwax_red0 || board.Spots[tx, ty].block == blockIDwax_red1)
        {
            hitredwax = true;
            playsound(21);
        }

        laststage = nextblockstage[board.Spots[tx, ty].block];
        createscorepopup(board, tx, ty, hitblockscore, board.Mult, false);
        createeffect(-1, nextblockeffect[board.Spots[tx, ty].block], board.Spots[tx, ty].scrxloc, board.Spots[tx, ty].scryloc, effectslayer);
        if (nextblocksound[board.Spots[tx, ty].block] != 0)
        {
            playsound(nextblocksound[board.Spots[tx, ty].block]);
        }

        // A negative next stage means the block is gone. The code says what it was: -2 a caught
        // spirit, -4 white wax, -5 red wax, -6 a claw that opens.
        if (laststage < 0)
        {
            board.Spots[tx, ty].blockactive = false;
            board.Spots[tx, ty].block = 0;
            if (board.Spots[tx, ty].block >= blockspiritIDspiritfirst && board.Spots[tx, ty].block <= blockspiritIDspiritlast)
            {
                Destroy(board.Spots[tx, ty].gobjBlock, 0);
                board.Spots[tx, ty].gobjBlock = null;
            }
            else
            {
                board.Spots[tx, ty].gobjBlock.SetActive(false);
            }
            if (laststage == -2) //spirit caught
            {
                createscorepopup(board, tx, ty, foundspiritscore, board.Mult, true);
                createeffect(-1, "Spirit_Release", board.Spots[tx, ty].scrxloc, board.Spots[tx, ty].scryloc, spiritescapelayer);
                setspiritsleft(board);
            }
            if (laststage == -4) //white wax
            {
                createscorepopup(board, tx, ty, destroywhitewaxscore, board.Mult, true);
                setwaxleft(board);
            }
            if (laststage == -5) //red wax
            {
                createscorepopup(board, tx, ty, destroyredwaxscore, board.Mult, true);
                setwaxleft(board);
            }
            if (laststage == -6)
            {
                createscorepopup(board, tx, ty, openclawscore, board.Mult, true);
                createopenclaw(board, tx, ty, false);
            }
            return;
        }

        // Otherwise the block stays and shows the sprite for its new stage.
        board.Spots[tx, ty].block = laststage;
        board.Spots[tx, ty].gobjBlock.GetComponent<SpriteRenderer>().sprite = spriteblocks[board.Spots[tx, ty].block];
    }

    /// <summary>
    /// Recounts dolls only on doll or boss-doll boards whose recalcdolls flag is set. It counts
    /// cells with dollID2 equal to 1, then clamps the doll goal into 1..DollsMax, or to 0 when
    /// there are none. For example, with 3 found a goal of 5 becomes 3, and a goal of 0 becomes 1.
    /// </summary>
    private void countdolls(MVBoard board)
    {
        int ix, iy;

        if (board.Type != boardtypedoll && board.Type != boardtypebossdoll)
        {
            return;
        }
        if (board.recalcdolls == false)
        {
            return;
        }
        board.DollsMax = 0;
        for (iy = 1; iy < 10; iy++)
        {
            for (ix = 1; ix < 10; ix++)
            {
                if (board.Spots[ix, iy].dollactive == true && board.Spots[ix, iy].dollID2 == 1)
                {
                    board.DollsMax++;
                }
            }
        }
        if (board.DollsMax == 0)
        {
            board.Dolls = 0;
        }
        else
        {
            if (board.Dolls > board.DollsMax)
            {
                board.Dolls = board.DollsMax;
            }
            if (board.Dolls == 0)
            {
                board.Dolls = 1;
            }
        }
    }

    /// <summary>
    /// Counts active spirit blocks in the interior and clamps the spirit goal the same way as
    /// countdolls. There is no board-type or recalc guard here.
    /// </summary>
    private void countspirits(MVBoard board)
    {
        int ix, iy;

        board.SpiritsMax = 0;
        for (iy = 1; iy < 10; iy++)
        {
            for (ix = 1; ix < 10; ix++)
            {
                if (board.Spots[ix, iy].blockactive == true && board.Spots[ix, iy].block >= blockspiritIDspiritfirst && board.Spots[ix, iy].block <= blockspiritIDspiritlast)
                {
                    board.SpiritsMax++;
                }
            }
        }
        if (board.SpiritsMax == 0)
        {
            board.Spirits = 0;
        }
        else
        {
            if (board.Spirits > board.SpiritsMax)
            {
                board.Spirits = board.SpiritsMax;
            }
            if (board.Spirits == 0)
            {
                board.Spirits = 1;
            }
        }
    }

    /// <summary>
    /// Draws the in-game move counter with the same three-slot layout as drawmoves, but on the game
    /// HUD objects.
    /// </summary>
    private void drawgamemoves(MVBoard board)
    {
        int digit1 = (board.Moves / 10);
        int digit0 = (board.Moves % 10);

        gobjGameMoveDigit[0].SetActive(false);
        gobjGameMoveDigit[1].SetActive(false);
        gobjGameMoveDigit[2].SetActive(false);

        if (digit1 > 0)
        {
            gobjGameMoveDigit[1].GetComponent<SpriteRenderer>().sprite = spritedigits[digit1];
            gobjGameMoveDigit[1].SetActive(true);
            gobjGameMoveDigit[2].GetComponent<SpriteRenderer>().sprite = spritedigits[digit0];
            gobjGameMoveDigit[2].SetActive(true);
        }
        else
        {
            gobjGameMoveDigit[0].GetComponent<SpriteRenderer>().sprite = spritedigits[digit0];
            gobjGameMoveDigit[0].SetActive(true);
        }
    }

    private void usemove(MVBoard board)
    {
        // Moves never go below zero, and the display is redrawn only when a move is actually
        // spent.
        if (board.Moves > 0)
        {
            board.Moves--;
            drawgamemoves(board);
        }
    }

    /// <summary>
    /// Scans all 121 cells for doll marker cells (dollID2 equal to 1) whose whole doll is
    /// uncovered, and removes each such doll. Removal clears dollactive on every cell of that doll,
    /// so the same doll cannot fire twice in one scan.
    /// </summary>
    private void checkfreepieces(MVBoard board)
    {
        int dx, dy;

        for (dy = 0; dy < 11; dy++)
        {
            for (dx = 0; dx < 11; dx++)
            {
                if (board.Spots[dx, dy].dollactive == true && board.Spots[dx, dy].dollID2 == 1 && checkdollfree(board, dx, dy) == true)
                {
                    initremovedoll(board, dx, dy);
                }
            }
        }
    }

    /// <summary>
    /// A doll is identified by its dollID1 value. A found-doll pin is created at the marker cell.
    /// Every cell sharing that value is deactivated, and a score popup appears at each of its
    /// marker cells.
    /// </summary>
    private void initremovedoll(MVBoard board, int dx, int dy)
    {
        int x, y;
        int color;

        color = board.Spots[dx, dy].dollID1;

        createfounddollpin(board, dx, dy, dollpindoll);

        for (y = 0; y < 11; y++)
        {
            for (x = 0; x < 11; x++)
            {
                if (board.Spots[x, y].dollactive == true && board.Spots[x, y].dollID1 == color)
                {
                    board.Spots[x, y].dollactive = false;
                    if (board.Spots[x, y].dollID2 == 1)
                    {
                        createscorepopup(board, x, y, founddollscore, board.Mult, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// A doll is free only if none of its cells has an active block, an active remove overlay, or
    /// an active over layer that overcancoverdoll marks as covering. The whole grid is scanned with
    /// no early exit.
    /// </summary>
    private bool checkdollfree(MVBoard board, int dx, int dy)
    {
        int x, y;
        int color;
        bool result = true;

        color = board.Spots[dx, dy].dollID1;
        for (y = 0; y < 11; y++)
        {
            for (x = 0; x < 11; x++)
            {
                if (board.Spots[x, y].dollactive == true && board.Spots[x, y].dollID1 == color)
                {
                    if (board.Spots[x, y].overactive == true && overcancoverdoll[board.Spots[x, y].over] == 1)
                    {
                        result = false;
                    }
                    if (board.Spots[x, y].blockactive == true)
                    {
                        result = false;
                    }
                    if (board.Spots[x, y].removeactive == true)
                    {
                        result = false;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Returns true when every active doll cell is under a block or remove overlay. Over layers are
    /// not considered here, and a board with no dolls also returns true.
    /// </summary>
    private bool checkalldollscovered(MVBoard board)
    {
        int ix, iy;

        bool result = true;
        for (iy = 0; iy < 11; iy++)
        {
            for (ix = 0; ix < 11; ix++)
            {
                if (board.Spots[ix, iy].dollactive == true)
                {
                    if (board.Spots[ix, iy].blockactive == false && board.Spots[ix, iy].removeactive == false)
                    {
                        result = false;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Prints each row's dollID1 values to the Unity console, concatenated with no separator, one
    /// line per row.
    /// </summary>
    private void showdollsonboard(MVBoard board)
    {
        int ix, iy;
        string stringtodraw;
        for (iy = 0; iy < 11; iy++)
        {
            stringtodraw = string.Empty;
            for (ix = 0; ix < 11; ix++)
            {
                stringtodraw = stringtodraw + string.Empty + board.Spots[ix, iy].dollID1;
            }
            print(stringtodraw);
        }
    }

    /// <summary>
    /// Appends a doll record at the board's DollsCount position, creating the MVDoll object only
    /// the first time that slot is used. The Dolls array is a shared field, but the counter belongs
    /// to the board.
    /// </summary>
    private void adddollentry(MVBoard board, int doll, int x, int y)
    {
        if (Dolls[board.DollsCount] == null)
        {
            Dolls[board.DollsCount] = new MVDoll();
        }
        Dolls[board.DollsCount].Doll = doll;
        Dolls[board.DollsCount].Dollx = x;
        Dolls[board.DollsCount].Dolly = y;
        board.DollsCount++;
    }

    private void clearspiritentries()
    {
        // Resetting the count is enough: later entries overwrite the old array slots in place.
        spiritentries = 0;
    }

    private void addspiritentry(int spirit, int x, int y)
    {
        // The three spirit arrays are parallel and share the spiritentries index.
        spirittype[spiritentries] = spirit;
        spiritxloc[spiritentries] = x;
        spirityloc[spiritentries] = y;
        spiritentries++;
    }
}
