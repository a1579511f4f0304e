/*
 * Runs the web-board spiders during solve play and handles the clear-board popup, the info popup,
 * quitting, replay and the end-of-level high-score table. Each spider is an entry in Specials
 * whose state moves through a cycle. handlespidersolve turns new into wait and completes pending
 * turns or walks. handlespiderpostmovesolve turns wait into move, counts down dead spiders, and
 * from move either starts a turn, lays a web on a neighbouring tile, or hands off to
 * movespidersolve to walk along existing web. The direction codes 0 up (y-1), 1 right, 2 down and
 * 3 left are shared by all spider methods, and both popup link checkers share
 * clearboardbuttonpressed to pair a release with its press.
 */
using UnityEngine;
// debugging purposes only
using Debug = UnityEngine.Debug;
using Facebook.Unity;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Advances one spider after a move. It promotes wait to move, counts down a dead spider's
    /// removal, and leaves turning or walking spiders for handlespidersolve. From the move state it
    /// collects neighbours that can take a new web and prefers the current facing. When the chosen
    /// tile lies in another direction it starts a turn; when it lies ahead, the web is laid there
    /// without the spider moving. With no such neighbour it falls back to movespidersolve.
    /// </summary>
    private void handlespiderpostmovesolve(MVBoard board, int ind)
    {

        int x;
        int y;
        // The candidate arrays are parallel: index i in tx, ty and dir describes one neighbour,
        // and cnt says how many of the four slots are filled.
        int[] tx = new int[4];
        int[] ty = new int[4];
        int[] dir = new int[4];
        int cnt;

        // handle active spider gobj
        // set new state, so not number high enough to allow spider to actually do anything
        if (Specials[ind].state == spiderstatewait)
        { Specials[ind].state = spiderstatemove; }

        // if dead
        if (Specials[ind].state == spiderstatedead)
        {
            // A dead spider stays in Specials for count more calls. Example: count 3 becomes 2,
            // then 1, then 0 on the third call, and only then is the slot freed.
            Specials[ind].count--;
            if (Specials[ind].count < 1)
            {
                // Clearing active and state frees the slot. A spider killed through
                // checkdestroyspidersolve was already hidden, so here its object is destroyed and
                // the reference set to null so the null check blocks a second Destroy.
                Specials[ind].active = false;
                Specials[ind].state = 0;
                if (Specials[ind].gobj != null)
                {
                    Destroy(Specials[ind].gobj, 0);
                    Specials[ind].gobj = null;
                }
            }
            return;
        }

        // if turning
        if (Specials[ind].state == spiderstateturn)
        { return; }

        // if moving
        if (Specials[ind].state == spiderstatewalk)
        { return; }

        // if state == spiderwait or move or new
        // check  available tiles to move to

        cnt = 0;
        // Neighbours are read at x-1, x+1, y-1 and y+1 with no bounds check, so the spider must
        // never sit on the outermost row or column of Spots. Left, right, top, bottom is also the
        // order candidates enter the arrays.
        x = Specials[ind].xloc;
        y = Specials[ind].yloc;
        // check left (3)
        if (board.Spots[x - 1, y].wall == wallisopen
          && board.Spots[x - 1, y].active == true &&
                 board.Spots[x - 1, y].removeactive == false
                 && board.Spots[x - 1, y].blockactive == false)
        {
            // A tile takes a new web only if it holds an item other than empty or poison and has
            // no remove layer yet; the removeactive test above is what stops a web being laid
            // twice on one tile.
            if (board.Spots[x - 1, y].item != itemempty 
                && board.Spots[x - 1, y].item != itempoison)
            {
                tx[cnt] = x - 1;
                ty[cnt] = y;
                dir[cnt] = 3;
                cnt++;
            }
        }

        // check right (1)
        if (board.Spots[x + 1, y].wall == wallisopen 
                && board.Spots[x + 1, y].active == true &&
                 board.Spots[x + 1, y].removeactive == false
                 && board.Spots[x + 1, y].blockactive == false)
        {
            if (board.Spots[x + 1, y].item != itemempty
                && board.Spots[x + 1, y].item != itempoison)
            {
                tx[cnt] = x + 1;
                ty[cnt] = y;
                dir[cnt] = 1;
                cnt++;
            }
        }

        // check top (0)
        if (board.Spots[x, y - 1].wall == wallisopen 
                && board.Spots[x, y - 1].active == true
                 && board.Spots[x, y - 1].removeactive == false
                 && board.Spots[x, y - 1].blockactive == false)
        {
            if (board.Spots[x, y - 1].item != itemempty
                && board.Spots[x, y - 1].item != itempoison)
            {
                tx[cnt] = x;
                ty[cnt] = y - 1;
                dir[cnt] = 0;
                cnt++;
            }
        }

        // check bottom (2)
        if (board.Spots[x, y + 1].wall == wallisopen 
                && board.Spots[x, y + 1].active == true &&
                 board.Spots[x, y + 1].removeactive == false
                 && board.Spots[x, y + 1].blockactive == false)
        {
            if (board.Spots[x, y + 1].item != itemempty
                && board.Spots[x, y + 1].item != itempoison)
            {
                tx[cnt] = x;
                ty[cnt] = y + 1;
                dir[cnt] = 2;
                cnt++;
            }
        }

        // if none return
        if (cnt == 0)
        {
            // No fresh tile can be webbed, so the spider instead tries to walk onto an adjacent
            // tile that already carries its web.
            movespidersolve(board, ind);
            return;
        }

        // wc doubles as loop index and result: it stops at the first candidate whose dir equals
        // facing and ends equal to cnt when none does.
        int wc;
        int fc = 0;

        // look for a tile in the current facing
        for (wc = 0; wc < cnt; wc++)
        {
            if (dir[wc] == Specials[ind].facing)
            { break; }
        }

	    // more steps to go forward
        if (wc != cnt)
        {
            fc = wc;
            x = tx[fc];
            y = ty[fc];
        }
        else
        // random move
        {
            // Random.Range with int arguments excludes the upper bound, so fc falls in 0..cnt-1.
            // With cnt 2 it picks slot 0 or 1, in left, right, top, bottom collection order.
            fc = Random.Range(0, cnt);
            x = tx[fc];
            y = ty[fc];
        }

        // Only the random branch can reach here with a different direction. The turn completes on
        // a later handlespidersolve call, and a following pass lays the web if that tile still
        // qualifies.
        if (dir[fc] != Specials[ind].facing)
        {
            Specials[ind].state = spiderstateturn;
            Specials[ind].webdir = dir[fc];
            return;
        }

        // The remove-layer object is created once per tile and reused; later webs on the tile only
        // swap its sprite and reset its transform.
        if (board.Spots[x, y].gobjRemove == null)
        {
            board.Spots[x, y].gobjRemove = new GameObject();
            board.Spots[x, y].gobjRemove.name = "Game Piece Remove";
            board.Spots[x, y].gobjRemove.transform.SetParent(board.TheBoard.transform);

            board.Spots[x, y].gobjRemove.AddComponent<SpriteRenderer>();
            board.Spots[x, y].gobjRemove.GetComponent<SpriteRenderer>().sprite = new Sprite();
        }

        board.Spots[x, y].gobjRemove.GetComponent<SpriteRenderer>().sprite = spriteremoves[removewebID];

        // update destination on new location
        convertscreentodisplayxy(board.Spots[x, y].scrxloc, board.Spots[x, y].scryloc, 1f);
        // convertscreentodisplayxy leaves its result in convx and convy, so the call has to come
        // directly before these reads.
        board.Spots[x, y].gobjRemove.transform.position = new Vector3(convx, convy, removeslayer);
        board.Spots[x, y].gobjRemove.transform.localScale = new Vector3(0f, 0f, 1);
        board.Spots[x, y].gobjRemove.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
        // The object is switched off while removeactive and remove are set, and switched back on
        // only once they describe the web.
        board.Spots[x, y].gobjRemove.SetActive(false);

        // Marking the tile here lets movespidersolve treat it as walkable web and keeps this
        // method from choosing the same tile again.
        board.Spots[x, y].removeactive = true;
        board.Spots[x, y].remove = removewebID;
        board.Spots[x, y].gobjRemove.SetActive(true);
    }

    /// <summary>
    /// Looks for a neighbour the spider can walk onto. The tile must already carry the web remove
    /// layer and have no over layer, or only the web over layer. It must also hold a non-empty,
    /// non-poison item, be unblocked and have no spider reported by checkspideronspot. A match in
    /// the current facing starts a walk at once; otherwise a random match sets up a turn. With no
    /// match the spider stays put in its current state.
    /// </summary>
    private void movespidersolve(MVBoard board, int ind)
    {

        int x;
        int y;
        int[] tx = new int[4];
        int[] ty = new int[4];
        int[] dir = new int[4];
        int cnt;

        cnt = 0;
        x = Specials[ind].xloc;
        y = Specials[ind].yloc;
        // check left (3)
        if (board.Spots[x - 1, y].wall == wallisopen &&
                board.Spots[x - 1, y].active == true &&
                 board.Spots[x - 1, y].removeactive == true &&
                 board.Spots[x - 1, y].remove == removewebID)
        {
            // Tiles with any other over layer are excluded, but tiles already covered by the web
            // overlay stay walkable, so a spider can retrace its own web.
            if (board.Spots[x - 1, y].overactive == false 
                || board.Spots[x - 1, y].over == overwebID)
            {
                if (board.Spots[x - 1, y].item != itemempty
                    && board.Spots[x - 1, y].item != itempoison)
                {
                    if (board.Spots[x - 1, y].blockactive == false && 
                        checkspideronspot(board, x - 1, y) == false)
                    {
                        tx[cnt] = x - 1;
                        ty[cnt] = y;
                        dir[cnt] = 3;
                        cnt++;
                    }
                }
            }
        }

        // check right (1)
        if (board.Spots[x + 1, y].wall == wallisopen && 
                board.Spots[x + 1, y].active == true &&
                 board.Spots[x + 1, y].removeactive == true &&
                 board.Spots[x + 1, y].remove == removewebID)
        {
            if (board.Spots[x + 1, y].overactive == false 
                || board.Spots[x + 1, y].over == overwebID)
            {
                if (board.Spots[x + 1, y].item != itemempty
                    && board.Spots[x + 1, y].item != itempoison)
                {
                    if (board.Spots[x + 1, y].blockactive == false &&
                        checkspideronspot(board, x + 1, y) == false)
                    {
                        tx[cnt] = x + 1;
                        ty[cnt] = y;
                        dir[cnt] = 1;
                        cnt++;
                    }
                }
            }
        }

        // check top (0)
        if (board.Spots[x, y - 1].wall == wallisopen && 
                board.Spots[x, y - 1].active == true &&
                 board.Spots[x, y - 1].removeactive == true &&
                 board.Spots[x, y - 1].remove == removewebID)
        {
            if (board.Spots[x, y - 1].overactive == false 
                || board.Spots[x, y - 1].over == overwebID)
            {
                if (board.Spots[x, y - 1].item != itemempty
                    && board.Spots[x, y - 1].item != itempoison)
                {
                    if (board.Spots[x, y - 1].blockactive == false &&
                        checkspideronspot(board, x, y - 1) == false)
                    {
                        tx[cnt] = x;
                        ty[cnt] = y - 1;
                        dir[cnt] = 0;
                        cnt++;
                    }
                }
            }
        }

        // check bottom (2)
        if (board.Spots[x, y + 1].wall == wallisopen &&
                board.Spots[x, y + 1].active == true &&
                 board.Spots[x, y + 1].removeactive == true &&
                 board.Spots[x, y + 1].remove == removewebID)
        {
            if (board.Spots[x, y + 1].overactive == false
                || board.Spots[x, y + 1].over == overwebID)
            {
                if (board.Spots[x, y + 1].item != itemempty
                    && board.Spots[x, y + 1].item != itempoison)
                {
                    if (board.Spots[x, y + 1].blockactive == false &&
                        checkspideronspot(board, x, y + 1) == false)
                    {
                        tx[cnt] = x;
                        ty[cnt] = y + 1;
                        dir[cnt] = 2;
                        cnt++;
                    }
                }
            }
        }

        // no more moves
        if (cnt == 0)
        { return; }


        int wc;
        int fc = 0;

        // look for a tile in the current facing
        for (wc = 0; wc < cnt; wc++)
        {
            if (dir[wc] == Specials[ind].facing)
                break;
        }

        // more steps to go forward
        if (wc != cnt)
        {
            fc = wc;
            // The logical cell in xloc and yloc jumps to the target now. The sprite's screen
            // target waits in tempxloc and tempyloc until handlespiderwalksolve copies it into
            // scrxloc and scryloc.
            Specials[ind].state = spiderstatewalk;
            Specials[ind].distance = 112f;
            Specials[ind].xloc = tx[fc];
            Specials[ind].yloc = ty[fc];
            Specials[ind].tempxloc = board.Spots[tx[fc], ty[fc]].scrxloc;
            Specials[ind].tempyloc = board.Spots[tx[fc], ty[fc]].scryloc;
            return;
        }
        // random move
        else
        {

            // This branch only turns. The walk comes on a later pass, once facing equals webdir
            // and this method is reached again.
            fc = Random.Range(0, cnt);
            Specials[ind].state = spiderstateturn;
            Specials[ind].webdir = dir[fc];
        }

    }

    /// <summary>
    /// Per-tick dispatcher for a spider's transitional states. Turning and walking raise both
    /// piecesstillmoving flags for that tick. Turn and walk each finish in a single call, so a
    /// spider spends one dispatch in either state. Wait and move fall through untouched and are
    /// handled by handlespiderpostmovesolve.
    /// </summary>
    private void handlespidersolve(MVBoard board, int ind)
    {

        if (Specials[ind].state == spiderstatenew)
        {
            // A new spider gets full scale and waits; handlespiderpostmovesolve later promotes
            // wait to move.
            Specials[ind].scale = 1;
            Specials[ind].state = spiderstatewait;
        }
        else
	    if (Specials[ind].state == spiderstateturn)
        {
            piecesstillmoving = true;
            piecesstillmoving2 = true;
            handlespiderturnsolve(ind);
        }
        else
	    if (Specials[ind].state == spiderstatewalk)
        {
            piecesstillmoving = true;
            piecesstillmoving2 = true;
            handlespiderwalksolve(board, ind);
        }


    }

    /// <summary>
    /// Completes a turn in one step: facing takes the stored webdir and the sprite is rotated about
    /// z by 90*(4-facing) degrees. Example: facing 1 (right) gives 270, facing 3 (left) gives 90,
    /// and facing 0 gives 360, the same as no rotation.
    /// </summary>
    private void handlespiderturnsolve(int ind)
    {

        Specials[ind].facing = Specials[ind].webdir;
        Specials[ind].state = spiderstatemove;
        Specials[ind].rotation = 90 * (4 - Specials[ind].facing);
        // Resetting to identity first makes the rotation absolute instead of adding to the
        // previous turn.
        Specials[ind].gobj.transform.localRotation = Quaternion.identity;
        Specials[ind].gobj.transform.Rotate(0f, 0f, Specials[ind].rotation);

    }

    /// <summary>
    /// Completes a walk in one step. The sprite jumps to the screen position stored by
    /// movespidersolve, and the tile it reaches gets a web over layer unless it already has any
    /// over layer.
    /// </summary>
    private void handlespiderwalksolve(MVBoard board, int ind)
    {

        Specials[ind].state = spiderstatemove;
        Specials[ind].scrxloc = Specials[ind].tempxloc;
        Specials[ind].scryloc = Specials[ind].tempyloc;

        int x = Specials[ind].xloc;
        int y = Specials[ind].yloc;

        // active web cell
        if (board.Spots[x, y].overactive == false)
        {
            if (board.Spots[x, y].gobjOver == null)
            {
                board.Spots[x, y].gobjOver = new GameObject();
                board.Spots[x, y].gobjOver.name = "Game Piece Over";
                board.Spots[x, y].gobjOver.transform.SetParent(board.TheBoard.transform);

                board.Spots[x, y].gobjOver.AddComponent<SpriteRenderer>();
                board.Spots[x, y].gobjOver.GetComponent<SpriteRenderer>().sprite = new Sprite();
            }

            board.Spots[x, y].gobjOver.GetComponent<SpriteRenderer>().sprite = spriteeditorovers[overwebID];

            // update destination on new location
            convertscreentodisplayxy(board.Spots[x, y].scrxloc, board.Spots[x, y].scryloc, 1f);
            board.Spots[x, y].gobjOver.transform.position = new Vector3(convx, convy, overslayer);
            // Unlike the remove-layer web, which starts at zero scale, the over web is set to full
            // scale at once.
            board.Spots[x, y].gobjOver.transform.localScale = new Vector3(1, 1, 1);
            board.Spots[x, y].gobjOver.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
            board.Spots[x, y].gobjOver.SetActive(false);

            board.Spots[x, y].overactive = true;
            board.Spots[x, y].over = overwebID;
            board.Spots[x, y].gobjOver.SetActive(true);
        }

        // update destination on new location
        convertscreentodisplayxy(Specials[ind].scrxloc, Specials[ind].scryloc, 1f);
        // convx and convy now hold the spider's own converted position, replacing the tile
        // conversion done above.
        Specials[ind].gobj.transform.position = new Vector3(convx, convy, spiderlayer);


    }

    /// <summary>
    /// Kills any active, living spider standing on tile (tx, ty). The spider is marked dead with
    /// spiderdeadmoves as its countdown and hidden, and handlespiderpostmovesolve destroys it when
    /// the countdown runs out. Slots 0..80 of Specials are scanned, so the array must hold at least
    /// 81 entries; null slots are skipped, and every spider on the tile is killed.
    /// </summary>
    private void checkdestroyspidersolve(MVBoard board, int tx, int ty)
    {
        // if spider spot, then remove
        for (int loopcnt = 0; loopcnt < 81; loopcnt++)
        {
            // Spiders already dead are excluded, so a second hit does not restart their countdown.
            if (Specials[loopcnt] != null)
                if (Specials[loopcnt].active == true
                    && Specials[loopcnt].status == specialspider && Specials[loopcnt].state != spiderstatedead)
                    if (Specials[loopcnt].xloc == tx && Specials[loopcnt].yloc == ty)
                    {
                        Specials[loopcnt].state = spiderstatedead;
                        Specials[loopcnt].count = spiderdeadmoves;
                        if (Specials[loopcnt].gobj != null)
                        {
                            Specials[loopcnt].gobj.SetActive(false);
                        }
                    }
        }

    }

    /// <summary>
    /// Spawns board.spidercount spiders through spawnspiders, only on web-type boards; a count of
    /// zero or less spawns none.
    /// </summary>
    private void prespawnspiders(MVBoard board)
    {

        // place spiders on gameboard from default list, with their own variables
        if (board.Type == boardtypeweb)
        {
            for (int cnt = 0; cnt < board.spidercount; cnt++)
                spawnspiders(board);
        }

    }

    /// <summary>
    /// Same rule as prespawnspiders, but each spider is created through spawnspiderssolve.
    /// </summary>
    private void prespawnspiderssolve(MVBoard board)
    {

        if (board.Type == boardtypeweb)
        {
            for (int cnt = 0; cnt < board.spidercount; cnt++)
                spawnspiderssolve(board);
        }
    }

    /// <summary>
    /// Opens the clear-board confirmation popup and switches gamestate to the clear-board state.
    /// The instance is renamed "Popup" because every button lookup here and in checkclearboardlinks
    /// uses paths rooted at that name. It fades in from zero alpha, with donestate defaulting to
    /// the editor state until the Edit button replaces it with the new-board state.
    /// </summary>
    private void initclearboard(MVBoard board)
    {
        gamestate = gamestateclearboard;

        gobjClearBoard = Instantiate(Resources.Load("prefab/Spirit_Popup_New_Board", typeof(GameObject))) as GameObject;
        gobjClearBoard.name = "Popup";

        // Centred on the screen: half of wxsize and wysize, converted to display coordinates.
        convertscreentodisplayxy(wxsize / 2f, wysize / 2f, 1f);
        gobjClearBoard.transform.position = new Vector3(convx, convy, clearboardlayer);
        gobjClearBoard.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1; 
        gobjClearBoard.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0;
        gobjClearBoard.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0;
        gobjClearBoard.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0;
        gobjClearBoard.GetComponent<HandleFadeWithSpirit>().donestate = gamestateeditor;


        GameObject tempobj;
        // Both highlights start hidden; each is shown only after a press lands on its button.
        tempobj = GameObject.Find("Popup/Button0/HL");
        tempobj.SetActive(false);
        tempobj = GameObject.Find("Popup/Button1/HL");
        tempobj.SetActive(false);
    }

    /// <summary>
    /// Handles the clear-board popup's buttons in two phases. A press or click shows the highlight
    /// of the button it lands on and records that button in clearboardbuttonpressed (1 Edit, 0
    /// Cancel). A release or fire-up hides both highlights and acts only if it lands on the button
    /// matching that recorded press. Edit plays sound 6, starts the fade-out and sets donestate to
    /// the new-board state. Cancel starts the fade-out with donestate left at the editor.
    /// </summary>
    private void checkclearboardlinks(MVBoard board, int mx, int my, int mx2, int my2)
    {

        GameObject tempobj;
        float tx1, tx2, ty1, ty2;

        // mouse up or release
        if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
        {
            // Clearing mouseeventtype consumes the event, so the press branch below cannot also
            // run on this call.
            mouseeventtype = 0;
            tempobj = GameObject.Find("Popup/Button0/HL");
            tempobj.SetActive(false);
            tempobj = GameObject.Find("Popup/Button1/HL");
            tempobj.SetActive(false);

            // Edit Button
            tempobj = GameObject.Find("Popup/Button1");
            // Hit test: the renderer's bounds centre is converted to screen coordinates and a box
            // reaching half the bounds size each way is built around it. Strict comparisons leave
            // out points on the edge. Example: centre (400, 300) and size (200, 80) accept integer
            // mx 301..499 and my 261..339.
            convertdisplaytoscreenxy(tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1f);
            tx1 = convx - tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            tx2 = convx + tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            ty1 = convy - tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            ty2 = convy + tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            // Requiring clearboardbuttonpressed 1 means the press also began on Edit, so pressing
            // Cancel, dragging onto Edit and releasing does nothing.
            if ((mx > tx1) && (mx < tx2) && (my > ty1) && (my < ty2) && clearboardbuttonpressed == 1)
            {
                playsound(6);
                gobjClearBoard.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
                gobjClearBoard.GetComponent<HandleFadeWithSpirit>().donestate = gamestatenewboard;
            }


            // Cancel Button
            tempobj = GameObject.Find("Popup/Button0");
            convertdisplaytoscreenxy(tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1f);
            tx1 = convx - tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            tx2 = convx + tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            ty1 = convy - tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            ty2 = convy + tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            if ((mx > tx1) && (mx < tx2) && (my > ty1) && (my < ty2) && clearboardbuttonpressed == 0)
            {
                playsound(6);
                gobjClearBoard.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
            }
        }
        // mouse down or click
        if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
        {
            // If both areas contain the point, the later button's index wins; a press outside both
            // leaves clearboardbuttonpressed at its previous value.
            mouseeventtype = 0;

            // Edit Button
            tempobj = GameObject.Find("Popup/Button1");
            convertdisplaytoscreenxy(tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1f);
            tx1 = convx - tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            tx2 = convx + tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            ty1 = convy - tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            ty2 = convy + tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            if ((mx > tx1) && (mx < tx2) && (my > ty1) && (my < ty2))
            {
                tempobj = GameObject.Find("Popup/Button1/HL");
                tempobj.SetActive(true);
                clearboardbuttonpressed = 1;
            }

            // Cancel Button
            tempobj = GameObject.Find("Popup/Button0");
            convertdisplaytoscreenxy(tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1f);
            tx1 = convx - tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            tx2 = convx + tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            ty1 = convy - tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            ty2 = convy + tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            if ((mx > tx1) && (mx < tx2) && (my > ty1) && (my < ty2))
            {
                tempobj = GameObject.Find("Popup/Button0/HL");
                tempobj.SetActive(true);
                clearboardbuttonpressed = 0;
            }
        }
    }

    /// <summary>
    /// Hard reset of the editor board: doclearboard runs before initcleanboard, so the board is
    /// cleared and then reinitialised.
    /// </summary>
    private void handlenewboard()
    {

        // hard restart
        doclearboard(EditBoard);
        initcleanboard(EditBoard);

    }

    private void handlereplaylevel()
    {
        // All sounds are stopped before retrytestboard restarts the level.
        killsoundmanualall();
        retrytestboard();

    }

    private void handlestatequit()
    {
        // Returns to the screen play was started from; a gamestateplayfrom value matching none of
        // the five cases leaves the game where it is.
        if (gamestateplayfrom == gamestateplayfromedit)
            exitplaytoeditor();
        else
	        if (gamestateplayfrom == gamestateplayfromdownload)
            exitplaytolistlevel();
        else
	        if (gamestateplayfrom == gamestateplayfromsave)
            exitplaytolistlevelsaved();
        else
	        if (gamestateplayfrom == gamestateplayfrommap)
            exitplaytomap();
        else
	        if (gamestateplayfrom == gamestateplayfromdaily)
            exitplaytomainmenu();

    }

    /// <summary>
    /// Fills the end-of-level high-score table from the JSON in board.HighScores. Slots 0..14 read
    /// the keys Score{n} and Name{n}, and a slot with a missing or non-positive score hides its row
    /// HS{n}. Shown rows are stacked from the first shown row's position, each 45 units below the
    /// previous one, so hidden slots leave no gaps. Rows whose score equals board.Score are
    /// coloured red and the rest green.
    /// </summary>
    private void updatehighscores(MVBoard board)
    {

        int cnt;
	    GameObject tempobj;
	    TextMesh tempscore;
        int tempscorenum;
	    string tempname;
        float tempy = 0;
        float tempscorelocx = 0;
        float tempranklocx = 0;
        float tempnamelocx = 0;
        JSONObject jObject;

	    (GameObject.Find("Level_Final/Score_Banner/HighScores")).SetActive(true);
	    (GameObject.Find("Level_Final/Score_Banner/Wait_Text")).SetActive(false);

	    // parse and display hs title JSON
	    jObject = new JSONObject(board.HighScores);
	    // The table has a fixed 15 slots, and the rows HS0..HS14 with their Rank, Score and Name
	    // children must exist, because the GameObject.Find results are used without null checks.
	    for (cnt=0;cnt<15;cnt++)
	    { 
          if (!jObject.isNull("Score"+cnt))
          {
              tempscorenum = jObject.getInt("Score" + cnt);

   
              if (tempscorenum > 0)
              {
                  tempobj = GameObject.Find("Level_Final/Score_Banner/HighScores/HS" + cnt);
                  // A tempy of 0 means no row has been placed yet. The first shown row keeps its
                  // own height and supplies the x positions reused for every later row's Rank,
                  // Score and Name.
                  if (tempy == 0)
                  {
                      tempy = tempobj.transform.position.y;
                      tempranklocx = GameObject.Find("Level_Final/Score_Banner/HighScores/HS" + cnt + "/Rank").transform.position.x;
                      tempscorelocx = GameObject.Find("Level_Final/Score_Banner/HighScores/HS" + cnt + "/Score").transform.position.x;
                      tempnamelocx = GameObject.Find("Level_Final/Score_Banner/HighScores/HS" + cnt + "/Name").transform.position.x;
                  }
                  else
                      tempy-=45;
                  // Rows are centred at x 0, and their texts sit one unit in front of touchlayer.
                  tempobj.transform.position = new Vector3(0, tempy, touchlayer);

                  GameObject.Find("Level_Final/Score_Banner/HighScores/HS" + cnt + "/Rank").transform.position = new Vector3(tempranklocx, tempy, touchlayer - 1f);
                  GameObject.Find("Level_Final/Score_Banner/HighScores/HS" + cnt + "/Score").transform.position = new Vector3(tempscorelocx, tempy, touchlayer - 1f);
                  GameObject.Find("Level_Final/Score_Banner/HighScores/HS" + cnt + "/Name").transform.position = new Vector3(tempnamelocx,tempy, touchlayer - 1f);

                  tempscore = GameObject.Find("Level_Final/Score_Banner/HighScores/HS" + cnt + "/Score").GetComponent<TextMesh>();
                  // The "#,#" format adds group separators, so 12345 becomes 12,345 under a
                  // culture that groups with commas.
                  tempscore.text = tempscorenum.ToString("#,#");
                  tempscore.fontSize = 40;
                  // Every row equal to the player's score is highlighted, so tied entries all show
                  // red.
                  if (board.Score == tempscorenum)
                  {
                      tempscore.GetComponent<Renderer>().material.color = new Color(0.91f, 0.09f, 0.09f, 1f);
                  }
                  else
                  {
                      tempscore.GetComponent<Renderer>().material.color = new Color(0.214f, 0.835f, 0.402f, 1f);
                  }

                  if (!jObject.isNull("Name"+cnt))
                  {
                      // Without a Name key the row keeps whatever name text it already had.
                      tempname = jObject.getString("Name"+cnt);

                      tempscore = GameObject.Find("Level_Final/Score_Banner/HighScores/HS" + cnt + "/Name").GetComponent<TextMesh>();
                      tempscore.text = tempname;
                      tempscore.fontSize = 40;
                      // highlight the player's own score
                      if (board.Score == tempscorenum)
                      {
                          tempscore.GetComponent<Renderer>().material.color = new Color(0.91f, 0.09f, 0.09f, 1f);
                      }
                      else
                      {
                          tempscore.GetComponent<Renderer>().material.color = new Color(0.214f, 0.835f, 0.402f, 1f);
                      }
                  }

                  // leaderboard rank
                  tempscore = GameObject.Find("Level_Final/Score_Banner/HighScores/HS" + cnt + "/Rank").GetComponent<TextMesh>();
                  // The rank is the slot number plus one, not the position among shown rows. If
                  // slot 0 is hidden, the first shown row reads 2.
                  tempscore.text = "" + (cnt + 1);
                  tempscore.fontSize = 40;
                  // highlight the player's own score
                  if (board.Score == tempscorenum)
                  {
                      tempscore.GetComponent<Renderer>().material.color = new Color(0.91f, 0.09f, 0.09f, 1f);
                  }
                  else
                  {
                      tempscore.GetComponent<Renderer>().material.color = new Color(0.214f, 0.835f, 0.402f, 1f);
                  }
              }
              else
              {
                  GameObject.Find("Level_Final/Score_Banner/HighScores/HS" + cnt).SetActive(false);
              }
          }
          else
          {
              GameObject.Find("Level_Final/Score_Banner/HighScores/HS" + cnt).SetActive(false);
          }

	    }

    }

    /// <summary>
    /// Opens the generic info popup with a title and a word-wrapped body. donestate becomes the
    /// caller's destination or, for gamestatedestinationnone, the state current before the popup.
    /// That capture has to happen before gamestate switches to the info-popup state below.
    /// </summary>
    private void initinfopopup(string title, string text, int destination)
    {
        gobjInfo = Instantiate(Resources.Load("prefab/InfoPopup", typeof(GameObject))) as GameObject;
        gobjInfo.name = "Popup";

        convertscreentodisplayxy(wxsize / 2f, wysize / 2f, 1f);
        gobjInfo.transform.position = new Vector3(convx, convy, clearboardlayer);
        gobjInfo.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1;
        gobjInfo.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0;
        gobjInfo.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0;
        gobjInfo.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0;
        if (destination == gamestatedestinationnone)
        { gobjInfo.GetComponent<HandleFadeWithSpirit>().donestate = gamestate; }
        else
        { gobjInfo.GetComponent<HandleFadeWithSpirit>().donestate = destination; }


        gamestate = gamestateinfopopup;

        // Both highlights start hidden; the optional Button2 is only touched by
        // checkinfopopuplinks.
        GameObject.Find("Popup/Button0/HL").SetActive(false);
        GameObject.Find("Popup/Button1/HL").SetActive(false);

        TextMesh tempobj;
        tempobj = GameObject.Find("Popup/Text1").GetComponent<TextMesh>();
        tempobj.text = title;

        float max;

        string formattedText;
        // The body text may span 75% of the box's world width.
        max = GameObject.Find("Popup/Box").GetComponent<Renderer>().bounds.size.x * .75f;

        tempobj = GameObject.Find("Popup/Text2").GetComponent<TextMesh>();
        formattedText = getformatstring(tempobj, text, max); // Break the string into lines that fit within max World points. Insert \n to go to new lines.
  
        tempobj.text = formattedText;

    }

    /// <summary>
    /// Acts only when gamestatedestination is the editor destination: gamestate is set to the
    /// editor before exitplaytoeditor runs. For any other destination this returns without effect.
    /// </summary>
    private void leaveinfopopup()
    {
        // if we opened info from the editor, go back to the editor   

        if (gamestatedestination == gamestatedestinationeditor)
        {
            gamestate = gamestateeditor;
            exitplaytoeditor();
        }


    }

    /// <summary>
    /// Uses the same press-then-release scheme as checkclearboardlinks, sharing
    /// clearboardbuttonpressed, across up to three buttons: 0 Cancel, 1 Quit and an optional 2.
    /// Quit saves the current donestate in tempdonestate, then redirects the fade to the
    /// info-to-store state. Button 2 shares the level when a Facebook session is logged in and
    /// otherwise starts the login, without fading the popup.
    /// </summary>
    private void checkinfopopuplinks(int mx, int my)
    {

        GameObject tempobj;
        float tx1, tx2, ty1, ty2;

        // mouse up or release
        if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
        {
            mouseeventtype = 0;

            GameObject.Find("Popup/Button0/HL").SetActive(false);
            GameObject.Find("Popup/Button1/HL").SetActive(false);
            // GameObject.Find returns null when nothing matches the path, so Button2 is handled
            // only when the popup instance has it.
            tempobj = GameObject.Find("Popup/Button2");
            if (tempobj != null)
            { GameObject.Find("Popup/Button2/HL").SetActive(false); }

            // Cancel Button
            tempobj = GameObject.Find("Popup/Button0");
            convertdisplaytoscreenxy(tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1f);
            tx1 = convx - tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            tx2 = convx + tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            ty1 = convy - tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            ty2 = convy + tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            // Cancel leaves donestate as set in initinfopopup and only starts the fade-out.
            if ((mx > tx1) && (mx < tx2) && (my > ty1) && (my < ty2) && clearboardbuttonpressed == 0)
            {
                playsound(6);
                gobjInfo.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
            }

            // Quit Button
            tempobj = GameObject.Find("Popup/Button1");
            convertdisplaytoscreenxy(tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1f);
            tx1 = convx - tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            tx2 = convx + tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            ty1 = convy - tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            ty2 = convy + tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            if ((mx > tx1) && (mx < tx2) && (my > ty1) && (my < ty2) && clearboardbuttonpressed == 1)
            {
                playsound(6);
                // remember where we are going after we kill this popup
                tempdonestate = gobjInfo.GetComponent<HandleFadeWithSpirit>().donestate;
                // The original destination is stored in tempdonestate before donestate is
                // overwritten; swapping these two lines would lose it.
                gobjInfo.GetComponent<HandleFadeWithSpirit>().donestate = gamestateinfotostore;
                gobjInfo.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
            }

            // Facebook Login/Send button
            tempobj = GameObject.Find("Popup/Button2");
            if (tempobj != null)
            {
                convertdisplaytoscreenxy(tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1f);
                tx1 = convx - tempobj.GetComponent<Renderer>().bounds.size.x / 2;
                tx2 = convx + tempobj.GetComponent<Renderer>().bounds.size.x / 2;
                ty1 = convy - tempobj.GetComponent<Renderer>().bounds.size.y / 2;
                ty2 = convy + tempobj.GetComponent<Renderer>().bounds.size.y / 2;
                if ((mx > tx1) && (mx < tx2) && (my > ty1) && (my < ty2) && clearboardbuttonpressed == 2)
                {
                    // The share always uses EditBoard's LevelID and Name, whichever screen opened
                    // the popup.
                    if (FB.IsLoggedIn)
                        FBShareLevel(EditBoard.LevelID, EditBoard.Name);
                    else
                        FBLogin();

                    return;
                }
            }

        }
        // mouse down or click
        if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick)
        {
            // As in the clear-board popup, the last matching button wins, and a press outside
            // every button keeps the previous clearboardbuttonpressed value.
            mouseeventtype = 0;

            // Cancel Button
            tempobj = GameObject.Find("Popup/Button0");
            convertdisplaytoscreenxy(tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1f);
            tx1 = convx - tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            tx2 = convx + tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            ty1 = convy - tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            ty2 = convy + tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            if ((mx > tx1) && (mx < tx2) && (my > ty1) && (my < ty2))
            {
                GameObject.Find("Popup/Button0/HL").SetActive(true);
                clearboardbuttonpressed = 0;
            }

            // Quit Button
            tempobj = GameObject.Find("Popup/Button1");
            convertdisplaytoscreenxy(tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1f);
            tx1 = convx - tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            tx2 = convx + tempobj.GetComponent<Renderer>().bounds.size.x / 2;
            ty1 = convy - tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            ty2 = convy + tempobj.GetComponent<Renderer>().bounds.size.y / 2;
            if ((mx > tx1) && (mx < tx2) && (my > ty1) && (my < ty2))
            {
                GameObject.Find("Popup/Button1/HL").SetActive(true);
                clearboardbuttonpressed = 1;
            }

            // Facebook Login/Send button
            tempobj = GameObject.Find("Popup/Button2");
            if (tempobj != null)
            {
                convertdisplaytoscreenxy(tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1f);
                tx1 = convx - tempobj.GetComponent<Renderer>().bounds.size.x / 2;
                tx2 = convx + tempobj.GetComponent<Renderer>().bounds.size.x / 2;
                ty1 = convy - tempobj.GetComponent<Renderer>().bounds.size.y / 2;
                ty2 = convy + tempobj.GetComponent<Renderer>().bounds.size.y / 2;
                if ((mx > tx1) && (mx < tx2) && (my > ty1) && (my < ty2))
                {
                    GameObject.Find("Popup/Button2/HL").SetActive(true);
                    clearboardbuttonpressed = 2;
                }
            }

        }
    }

}
