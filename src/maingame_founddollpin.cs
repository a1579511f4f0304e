/*
 * Spreads wax across the board, advances or clears the layers over spots, runs the quit
 * confirmation popup and flies found dolls and pins to their counters. The wax routines pick a
 * random wax spot and grow into a neighbour; only the first also builds the sprite, plays a sound
 * and updates the wax count. The popup is built once, then polled with press and release events
 * that share inputbuttonpressed. A found doll or pin takes a Specials slot and is stepped each
 * frame through grow, wiggle and leave states. Convert helpers return through the shared convx and
 * convy, which must be read before the next conversion.
 */
using UnityEngine;
using System;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

//runs mainboard, helper functions;
public partial class maingame : MonoBehaviour, IStoreListener {
    /// <summary>
    /// Grows white wax by one spot with full visuals. It tries up to 1000 random spots in rows and
    /// columns 1 to 9. From the first white wax spot that has no over and at least one qualifying
    /// neighbour, it turns a random qualifying neighbour into white wax. If all 1000 tries fail,
    /// nothing changes.
    /// </summary>
    void handlewhitewax(MVBoard board) {
        int rx, ry;
        // At most four neighbours can qualify, so four slots are enough.
        int[] bx = new int[4];
        int[] by = new int[4];
        int j;
        int totalcount = 0;
        int count = 1000;

        while (true) {
            // With int arguments, Range(0, 9) returns 0 to 8, so rx and ry fall in 1 to 9 and the
            // neighbour reads below touch indices 0 to 10.
            rx = 1 + UnityEngine.Random.Range(0, 9);
            ry = 1 + UnityEngine.Random.Range(0, 9);
            if (board.Spots[rx, ry].blockactive && !board.Spots[rx,ry].overactive && board.Spots[rx, ry].block == blockIDwax_white0) {
                //find all close open locations with no over and no block
                totalcount = 0;
                // A neighbour qualifies only if its wall is open, it has no block and no over, and
                // its item is neither itemempty nor itempoison, so wax never spreads onto empty or
                // poisoned spots.
                if (board.Spots[rx - 1, ry].wall == wallisopen && !board.Spots[rx - 1, ry].blockactive && !board.Spots[rx - 1, ry].overactive &&
                    !(board.Spots[rx - 1, ry].item == itemempty || board.Spots[rx - 1, ry].item == itempoison)) {
                    bx[totalcount] = rx - 1;
                    by[totalcount] = ry;
                    totalcount++;
                }
                if (board.Spots[rx + 1, ry].wall == wallisopen && !board.Spots[rx + 1, ry].blockactive && !board.Spots[rx + 1, ry].overactive &&
                    !(board.Spots[rx + 1, ry].item == itemempty || board.Spots[rx + 1, ry].item == itempoison)) {
                    bx[totalcount] = rx + 1;
                    by[totalcount] = ry;
                    totalcount++;
                }
                if (board.Spots[rx, ry - 1].wall == wallisopen && !board.Spots[rx, ry - 1].blockactive && !board.Spots[rx, ry - 1].overactive &&
                    !(board.Spots[rx, ry - 1].item == itemempty || board.Spots[rx, ry - 1].item == itempoison)) {
                    bx[totalcount] = rx;
                    by[totalcount] = ry - 1;
                    totalcount++;
                }
                if (board.Spots[rx, ry + 1].wall == wallisopen && !board.Spots[rx, ry + 1].blockactive && !board.Spots[rx, ry + 1].overactive &&
                    !(board.Spots[rx, ry + 1].item == itemempty || board.Spots[rx, ry + 1].item == itempoison)) {
                    bx[totalcount] = rx;
                    by[totalcount] = ry + 1;
                    totalcount++;
                }
                //if there are some totalcount, break
                if (totalcount != 0) { break; }
            }
            // A successful pick breaks before this decrement, so count is then still at least 1.
            // It reaches 0 only when the thousandth try fails, which is what the check after the
            // loop relies on.
            count--;
            if (count == 0) { break; }
        }
        if (count == 0) { return; }
        //pick random location totalcount
        j = UnityEngine.Random.Range(0, totalcount);
        //set block
        if (board.Spots[bx[j], by[j]].gobjBlock == null) {
            // The block object is built lazily, once per spot, and reused afterwards; the lines
            // below only swap its sprite, placement, scale and colour.
            board.Spots[bx[j], by[j]].gobjBlock = new GameObject();
            board.Spots[bx[j], by[j]].gobjBlock.name = "Game Piece Block";
            board.Spots[bx[j], by[j]].gobjBlock.transform.SetParent(board.TheBoard.transform);
            board.Spots[bx[j], by[j]].gobjBlock.AddComponent<SpriteRenderer>();
            board.Spots[bx[j], by[j]].gobjBlock.GetComponent<SpriteRenderer>().sprite = new Sprite();
        }
        board.Spots[bx[j], by[j]].gobjBlock.GetComponent<SpriteRenderer>().sprite = spriteblocks[blockIDwax_white0];
        // convertscreentodisplayxy leaves its result in convx and convy, which the next line reads
        // as the block's world position.
        convertscreentodisplayxy(board.Spots[bx[j], by[j]].scrxloc, board.Spots[bx[j], by[j]].scryloc, 1);
        board.Spots[bx[j], by[j]].gobjBlock.transform.position = new Vector3(convx, convy, blockslayer);
        board.Spots[bx[j], by[j]].gobjBlock.transform.localScale = new Vector3(1, 1, 1);
        board.Spots[bx[j], by[j]].gobjBlock.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
        board.Spots[bx[j], by[j]].blockactive = true;
        board.Spots[bx[j], by[j]].block = blockIDwax_white0;
        board.Spots[bx[j], by[j]].gobjBlock.SetActive(true);
        // The wax takes over the spot, so a piece standing there is deactivated, set idle and its
        // object hidden.
        if (board.Spots[bx[j], by[j]].active) {
            board.Spots[bx[j], by[j]].active = false;
            board.Spots[bx[j], by[j]].status = pieceidle;
            board.Spots[bx[j], by[j]].gobjP.SetActive(false);
        }
        // The sound and the wax counter update run only after a spread has happened; the early
        // return above skips both.
        playsound(soundidexpandwax);
        setwaxleft(board);
    }

    /// <summary>
    /// Uses the same random search and neighbour rule as handlewhitewax, but only the spot data
    /// changes. No block object, sprite, sound or wax count update is touched, and a displaced
    /// piece is set inactive and idle while its gobjP is left as it is.
    /// </summary>
    void handlewhitewaxsolve(MVBoard board) {
        int rx, ry;
        int[] bx = new int[4];
        int[] by = new int[4];
        int j;
        int totalcount = 0;
        int count = 1000;

        while (true) {
            rx = 1 + UnityEngine.Random.Range(0, 9);
            ry = 1 + UnityEngine.Random.Range(0, 9);
            if (board.Spots[rx, ry].blockactive && !board.Spots[rx, ry].overactive && board.Spots[rx, ry].block == blockIDwax_white0) {
                //find all close open locations with no over and no block
                totalcount = 0;
                if (board.Spots[rx - 1, ry].wall == wallisopen && !board.Spots[rx - 1, ry].blockactive && !board.Spots[rx - 1, ry].overactive &&
                    !(board.Spots[rx - 1, ry].item == itemempty || board.Spots[rx - 1, ry].item == itempoison)) {
                    bx[totalcount] = rx - 1;
                    by[totalcount] = ry;
                    totalcount++;
                }
                if (board.Spots[rx + 1, ry].wall == wallisopen && !board.Spots[rx + 1, ry].blockactive && !board.Spots[rx + 1, ry].overactive &&
                    !(board.Spots[rx + 1, ry].item == itemempty || board.Spots[rx + 1, ry].item == itempoison)) {
                    bx[totalcount] = rx + 1;
                    by[totalcount] = ry;
                    totalcount++;
                }
                if (board.Spots[rx, ry - 1].wall == wallisopen && !board.Spots[rx, ry - 1].blockactive && !board.Spots[rx, ry - 1].overactive &&
                    !(board.Spots[rx, ry - 1].item == itemempty || board.Spots[rx, ry - 1].item == itempoison)) {
                    bx[totalcount] = rx;
                    by[totalcount] = ry - 1;
                    totalcount++;
                }
                if (board.Spots[rx, ry + 1].wall == wallisopen && !board.Spots[rx, ry + 1].blockactive && !board.Spots[rx, ry + 1].overactive &&
                    !(board.Spots[rx, ry + 1].item == itemempty || board.Spots[rx, ry + 1].item == itempoison)) {
                    bx[totalcount] = rx;
                    by[totalcount] = ry + 1;
                    totalcount++;
                }
                //if there are some totalcount, break
                if (totalcount != 0) { break; }
            }
            count--;
            if (count == 0) { break; }
        }
        // count is 0 only after 1000 failed tries, and the board is then left unchanged.
        if (count == 0) { return; }
        //pick random location totalcount
        j = UnityEngine.Random.Range(0, totalcount);

        board.Spots[bx[j], by[j]].blockactive = true;
        board.Spots[bx[j], by[j]].block = blockIDwax_white0;
        if (board.Spots[bx[j], by[j]].active) {
            board.Spots[bx[j], by[j]].active = false;
            board.Spots[bx[j], by[j]].status = pieceidle;
        }
    }

    /// <summary>
    /// Spreads or thickens red wax, in spot data only. It searches like the white wax routines but
    /// accepts red0 and red1 spots. A red0 spot is taken even with no qualifying neighbour, while a
    /// red1 spot needs at least one.
    /// </summary>
    void handleredwaxsolve(MVBoard board) {
        int rx, ry;
        int[] bx = new int[4];
        int[] by = new int[4];
        int j;
        int totalcount = 0;
        int count = 1000;

        while (true) {
            rx = 1 + UnityEngine.Random.Range(0, 9);
            ry = 1 + UnityEngine.Random.Range(0, 9);
            if (board.Spots[rx, ry].blockactive && !board.Spots[rx, ry].overactive &&
                (board.Spots[rx, ry].block == blockIDwax_red0 || board.Spots[rx, ry].block == blockIDwax_red1)) {
                //find all close open locations with no over and no block
                totalcount = 0;
                if (board.Spots[rx - 1, ry].wall == wallisopen && !board.Spots[rx - 1, ry].blockactive && !board.Spots[rx - 1, ry].overactive &&
                    !(board.Spots[rx - 1, ry].item == itemempty || board.Spots[rx - 1, ry].item == itempoison)) {
                    bx[totalcount] = rx - 1;
                    by[totalcount] = ry;
                    totalcount++;
                }
                if (board.Spots[rx + 1, ry].wall == wallisopen && !board.Spots[rx + 1, ry].blockactive && !board.Spots[rx + 1, ry].overactive &&
                    !(board.Spots[rx + 1, ry].item == itemempty || board.Spots[rx + 1, ry].item == itempoison)) {
                    bx[totalcount] = rx + 1;
                    by[totalcount] = ry;
                    totalcount++;
                }
                if (board.Spots[rx, ry - 1].wall == wallisopen && !board.Spots[rx, ry - 1].blockactive && !board.Spots[rx, ry - 1].overactive &&
                    !(board.Spots[rx, ry - 1].item == itemempty || board.Spots[rx, ry - 1].item == itempoison)) {
                    bx[totalcount] = rx;
                    by[totalcount] = ry - 1;
                    totalcount++;
                }
                if (board.Spots[rx, ry + 1].wall == wallisopen && !board.Spots[rx, ry + 1].blockactive && !board.Spots[rx, ry + 1].overactive &&
                    !(board.Spots[rx, ry + 1].item == itemempty || board.Spots[rx, ry + 1].item == itempoison)) {
                    bx[totalcount] = rx;
                    by[totalcount] = ry + 1;
                    totalcount++;
                }
                //if there are some totalcount, break
                if (board.Spots[rx, ry].block == blockIDwax_red0) {
                    // Breaking here keeps rx and ry on the chosen spot, which the code after the
                    // loop reads again.
                    break;
                }
                if (totalcount != 0) {
                    break;
                }
            }
            count--;
            if (count == 0) break;
        }
        if (count == 0) {
            return;
        }
        //if its empty, random go big or not
        if (board.Spots[rx, ry].block == blockIDwax_red0) {
            // Red0 thickens in place to red1 when it has nowhere to spread, or when rp, drawn from
            // 0 to 99, is below growredwaxpercent. For example, a value of 25 thickens on 25 of
            // 100 draws and spreads otherwise.
            int rp = UnityEngine.Random.Range(0, 100);
            if (totalcount == 0 || rp < growredwaxpercent) {
                //this is the increase
                bx[0] = rx;
                by[0] = ry;
                board.Spots[bx[0], by[0]].blockactive = true;
                board.Spots[bx[0], by[0]].block = blockIDwax_red1;
                return;
            }
        }
        //pick random location totalcount
        j = UnityEngine.Random.Range(0, totalcount);
        // Spreading always places fresh red0, whether the source was red0 or red1. New wax must
        // thicken on a later call to become red1, and a red1 source can only spread, never grow
        // further.
        board.Spots[bx[j], by[j]].blockactive = true;
        board.Spots[bx[j], by[j]].block = blockIDwax_red0;
        if (board.Spots[bx[j], by[j]].active) {
            board.Spots[bx[j], by[j]].active = false;
            board.Spots[bx[j], by[j]].status = pieceidle;
        }
    }

    /// <summary>
    /// Steps the over layer on a spot to its next stage through the nextoverstage, nextovereffect
    /// and nextoversound tables, all indexed by the current over value.
    /// </summary>
    void handleremoveover(MVBoard board, int tx, int ty, int power) {
        int nextovernum = nextoverstage[board.Spots[tx, ty].over];
        // The effect and the sound come from the stage being removed, so they must run before over
        // is overwritten below.
        createeffect(-1, nextovereffect[board.Spots[tx, ty].over], board.Spots[tx, ty].scrxloc, board.Spots[tx, ty].scryloc, effectslayer);
        if (nextoversound[board.Spots[tx, ty].over] != 0) {
            playsound(nextoversound[board.Spots[tx, ty].over]);
        }
        // A negative next stage clears the over entirely. Values -1 to -4 each award a different
        // destroy score through createscorepopup, and any other negative value clears the over
        // without a score.
        if (nextovernum < 0) {
            board.Spots[tx, ty].overactive = false;
            board.Spots[tx, ty].over = 0;
            if (board.Spots[tx, ty].gobjOver != null) {
                board.Spots[tx, ty].gobjOver.SetActive(false);
            }
            if (nextovernum == -1) {
				createscorepopup (board, tx, ty, destroywebscore, board.Mult, true);
			}
            if (nextovernum == -2) {
				createscorepopup (board, tx, ty, destroyorbscore, board.Mult, true);
			}
            if (nextovernum == -3) {
				createscorepopup (board, tx, ty, destroyropescore, board.Mult, true);
			}
            if (nextovernum == -4) {
				createscorepopup (board, tx, ty, destroycagescore, board.Mult, true);
			}
            return;
        }
        // A non-negative next stage keeps the over and swaps its sprite, so gobjOver must already
        // exist for any stage that has a successor.
        board.Spots[tx, ty].over = nextovernum;
        board.Spots[tx, ty].gobjOver.GetComponent<SpriteRenderer>().sprite = spriteovers[board.Spots[tx, ty].over];
    }

    /// <summary>
    /// Opens the quit confirmation popup and switches gamestate to gamestatequitconfirm, after
    /// which checkquitconfirmlinks handles its input.
    /// </summary>
    void initquitconfirm() {
        killsoundmanualall();
        //set quit prompt
        gobjEditorInput = Instantiate(Resources.Load("prefab/Quit_Confirm", typeof(GameObject))) as GameObject;
        // The name Popup is part of every GameObject.Find path used for the buttons, so renaming
        // the object breaks those lookups.
        gobjEditorInput.name = "Popup";
        // All three fade alphas start at 0, so the fade-in begins from fully transparent.
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0.0f;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0.0f;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0.0f;
        // The current state is saved before gamestate is changed a few lines down, so it can be
        // restored when the popup closes.
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().previousstate = gamestate;
        // The done state defaults to the saved state, so fading out without choosing quit or
        // replay resumes the game.
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate = gobjEditorInput.GetComponent<HandleFadeWithSpirit>().previousstate;
        gamestate = gamestatequitconfirm;

        //clear link stuff
        GameObject gobjbutton = GameObject.Find("Popup/Button0/HL");
        // All highlights start hidden; a later press shows one of them.
        gobjbutton.SetActive(false);
        gobjbutton = GameObject.Find("Popup/Button1/HL");
        gobjbutton.SetActive(false);
        gobjbutton = GameObject.Find("Popup/Button2/HL");
        gobjbutton.SetActive(false);

        //display
        convertscreentodisplayxy(wxsize / 2, wysize / 2, 1);
        // The popup is centred on the screen midpoint taken from wxsize and wysize, using convx
        // and convy from the conversion above.
        gobjEditorInput.transform.position = new Vector3(convx, convy, editorconfirmlayer);
        gobjEditorInput.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Handles popup input as a two-step click. A press or click highlights the button under the
    /// pointer and records its index in inputbuttonpressed. A release or fire1 up acts only if the
    /// pointer is still inside the button that was pressed, so sliding off before releasing just
    /// clears the highlight.
    /// </summary>
    void checkquitconfirmlinks(int mx, int my, int mx2, int my2) {
        float rx1, rx2, ry1, ry2;
        if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease) {
            // Resetting mouseeventtype consumes the event, so it is handled only once.
            mouseeventtype = 0;
            // Every highlight is cleared on release, whether or not a button fires.
            GameObject gobjbutton = GameObject.Find("Popup/Button0/HL");
            gobjbutton.SetActive(false);
            gobjbutton = GameObject.Find("Popup/Button1/HL");
            gobjbutton.SetActive(false);
            gobjbutton = GameObject.Find("Popup/Button2/HL");
            gobjbutton.SetActive(false);

            gobjbutton = GameObject.Find("Popup/Button0");
            // The renderer's bounds centre is turned into screen coordinates, and half the bounds
            // size is added on either side to form the hit box. The comparisons are strict, so a
            // point exactly on the edge misses.
            convertdisplaytoscreenxy(gobjbutton.GetComponent<Renderer>().bounds.center.x, gobjbutton.GetComponent<Renderer>().bounds.center.y, 1);
            rx1 = convx - gobjbutton.GetComponent<Renderer>().bounds.size.x / 2.0f;
            rx2 = convx + gobjbutton.GetComponent<Renderer>().bounds.size.x / 2.0f;
            ry1 = convy - gobjbutton.GetComponent<Renderer>().bounds.size.y / 2.0f;
            ry2 = convy + gobjbutton.GetComponent<Renderer>().bounds.size.y / 2.0f;
            if (mx > rx1 && mx < rx2 && my > ry1 && my < ry2 && inputbuttonpressed == 0) {
                // Button0 sets the done state to gamestatequit before fading out.
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate = gamestatequit;
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
                return;
            }
            gobjbutton = GameObject.Find("Popup/Button1");
            convertdisplaytoscreenxy(gobjbutton.GetComponent<Renderer>().bounds.center.x, gobjbutton.GetComponent<Renderer>().bounds.center.y, 1);
            rx1 = convx - gobjbutton.GetComponent<Renderer>().bounds.size.x / 2.0f;
            rx2 = convx + gobjbutton.GetComponent<Renderer>().bounds.size.x / 2.0f;
            ry1 = convy - gobjbutton.GetComponent<Renderer>().bounds.size.y / 2.0f;
            ry2 = convy + gobjbutton.GetComponent<Renderer>().bounds.size.y / 2.0f;
            // The middle button only fades the dialog out, leaving the done state as saved.
            if (mx > rx1 && mx < rx2 && my > ry1 && my < ry2 && inputbuttonpressed == 1) {
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
                return;
            }
            gobjbutton = GameObject.Find("Popup/Button2");
            convertdisplaytoscreenxy(gobjbutton.GetComponent<Renderer>().bounds.center.x, gobjbutton.GetComponent<Renderer>().bounds.center.y, 1);
            rx1 = convx - gobjbutton.GetComponent<Renderer>().bounds.size.x / 2.0f;
            rx2 = convx + gobjbutton.GetComponent<Renderer>().bounds.size.x / 2.0f;
            ry1 = convy - gobjbutton.GetComponent<Renderer>().bounds.size.y / 2.0f;
            ry2 = convy + gobjbutton.GetComponent<Renderer>().bounds.size.y / 2.0f;
            // Button2 fades out and ends in gamestatereplaylevel.
            if (mx > rx1 && mx < rx2 && my > ry1 && my < ry2 && inputbuttonpressed == 2) {
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate = gamestatereplaylevel;
                return;
            }
        }
        // On a press the button checks do not return, so if hit boxes overlapped, the last match
        // would set inputbuttonpressed.
        if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick) {
            mouseeventtype = 0;
            GameObject gobjbutton = GameObject.Find("Popup/Button0");
            convertdisplaytoscreenxy(gobjbutton.GetComponent<Renderer>().bounds.center.x, gobjbutton.GetComponent<Renderer>().bounds.center.y, 1);
            rx1 = convx - gobjbutton.GetComponent<Renderer>().bounds.size.x / 2.0f;
            rx2 = convx + gobjbutton.GetComponent<Renderer>().bounds.size.x / 2.0f;
            ry1 = convy - gobjbutton.GetComponent<Renderer>().bounds.size.y / 2.0f;
            ry2 = convy + gobjbutton.GetComponent<Renderer>().bounds.size.y / 2.0f;
            if (mx > rx1 && mx < rx2 && my > ry1 && my < ry2) {
                gobjbutton = GameObject.Find("Popup/Button0/HL");
                gobjbutton.SetActive(true);
                inputbuttonpressed = 0;
            }
            gobjbutton = GameObject.Find("Popup/Button1");
            convertdisplaytoscreenxy(gobjbutton.GetComponent<Renderer>().bounds.center.x, gobjbutton.GetComponent<Renderer>().bounds.center.y, 1);
            rx1 = convx - gobjbutton.GetComponent<Renderer>().bounds.size.x / 2.0f;
            rx2 = convx + gobjbutton.GetComponent<Renderer>().bounds.size.x / 2.0f;
            ry1 = convy - gobjbutton.GetComponent<Renderer>().bounds.size.y / 2.0f;
            ry2 = convy + gobjbutton.GetComponent<Renderer>().bounds.size.y / 2.0f;
            if (mx > rx1 && mx < rx2 && my > ry1 && my < ry2) {
                gobjbutton = GameObject.Find("Popup/Button1/HL");
                gobjbutton.SetActive(true);
                inputbuttonpressed = 1;
            }
            gobjbutton = GameObject.Find("Popup/Button2");
            convertdisplaytoscreenxy(gobjbutton.GetComponent<Renderer>().bounds.center.x, gobjbutton.GetComponent<Renderer>().bounds.center.y, 1);
            rx1 = convx - gobjbutton.GetComponent<Renderer>().bounds.size.x / 2.0f;
            rx2 = convx + gobjbutton.GetComponent<Renderer>().bounds.size.x / 2.0f;
            ry1 = convy - gobjbutton.GetComponent<Renderer>().bounds.size.y / 2.0f;
            ry2 = convy + gobjbutton.GetComponent<Renderer>().bounds.size.y / 2.0f;
            if (mx > rx1 && mx < rx2 && my > ry1 && my < ry2) {
                gobjbutton = GameObject.Find("Popup/Button2/HL");
                gobjbutton.SetActive(true);
                inputbuttonpressed = 2;
            }
        }
    }

    /// <summary>
    /// Sets up a flying doll or pin from spot sx, sy in a Specials slot; type selects doll or pin.
    /// It records the start point in screen coordinates, the counter target, the heading and the
    /// curve, and handlefounddollpin then plays the animation out.
    /// </summary>
    void createfounddollpin(MVBoard board, int sx, int sy, int type) {
        int sn = getspecialindex();
        int i;
        // A result of -1 aborts, so no animation and no counter update happen for this find.
        if (sn == -1) { return; }
        Specials[sn].active = true;
        Specials[sn].status = specialfounddollpin;
        Specials[sn].xloc = sx;
        Specials[sn].yloc = sy;
        Specials[sn].scale = 1;
        // Starts in the grow state from scale 1. Here movespeed and movetime mean grow amount and
        // grow duration; later states reuse these fields with other meanings.
        Specials[sn].state = specialdollgrow;
        Specials[sn].movespeed = specialdollgrowamount;
        Specials[sn].movetime = specialdollgrowtime;
        Specials[sn].rotation = 0;
        Specials[sn].rotation2 = 0;
        // hiddenitem holds the type so the per-frame handler can branch on it.
        Specials[sn].hiddenitem = type;
        if (type == dollpindoll) {
            Specials[sn].scrxloc = board.Spots[sx, sy].gobjDoll.GetComponent<Renderer>().bounds.center.x;
            Specials[sn].scryloc = board.Spots[sx, sy].gobjDoll.GetComponent<Renderer>().bounds.center.y;
        }
        else if (type == dollpinpin) {
            Specials[sn].scrxloc = board.Spots[sx, sy].gobjP.GetComponent<Renderer>().bounds.center.x;
            Specials[sn].scryloc = board.Spots[sx, sy].gobjP.GetComponent<Renderer>().bounds.center.y;
        }
        convertdisplaytoscreenxy(Specials[sn].scrxloc, Specials[sn].scryloc, 1);
        Specials[sn].scrxloc = convx;
        Specials[sn].scryloc = convy;
        // lastscrxloc and lastscryloc keep the start point; the leave state adds the rotated curve
        // offset to them each frame.
        Specials[sn].lastscrxloc = convx;
        Specials[sn].lastscryloc = convy;
        Specials[sn].bezierval = 0;
        // The curve points are allocated once per slot and reused afterwards.
        for (i = 0; i < 4; i++) {
            if (Specials[sn].pt[i] == null) {
                Specials[sn].pt[i] = new Bpoint();
            }
        }
        if (type == dollpindoll) {
            // The target is the centre of the Dolls entry in the game info panel, converted to
            // screen coordinates.
            Specials[sn].finalxloc = GameObject.Find("GameInfo/Dolls").GetComponent<Renderer>().bounds.center.x;
            Specials[sn].finalyloc = GameObject.Find("GameInfo/Dolls").GetComponent<Renderer>().bounds.center.y;
            convertdisplaytoscreenxy(Specials[sn].finalxloc, Specials[sn].finalyloc, 1);
            Specials[sn].finalxloc = convx;
            Specials[sn].finalyloc = convy;
            // The doll special moves the board's own doll object, so hiding it at the end also
            // hides the board's doll.
            Specials[sn].gobj = board.Spots[sx, sy].gobjDoll;
            Specials[sn].dollbaserotation = board.Spots[sx, sy].dollbaserotation;
            convertdisplaytoscreenxy(board.Spots[sx, sy].gobjDoll.transform.position.x, board.Spots[sx, sy].gobjDoll.transform.position.y, 1);
            // The target is shifted back by the offset from the spot's screen location to the
            // doll's transform position. For example, an offset of (6, -4) moves the target by
            // (-6, 4).
            Specials[sn].finalxloc -= convx - board.Spots[sx, sy].scrxloc;
            Specials[sn].finalyloc -= convy - board.Spots[sx, sy].scryloc;
        }
        else if (type == dollpinpin) {
            Specials[sn].finalxloc = GameObject.Find("GameInfo/Pins").GetComponent<Renderer>().bounds.center.x;
            Specials[sn].finalyloc = GameObject.Find("GameInfo/Pins").GetComponent<Renderer>().bounds.center.y;
            convertdisplaytoscreenxy(Specials[sn].finalxloc, Specials[sn].finalyloc, 1);
            Specials[sn].finalxloc = convx;
            Specials[sn].finalyloc = convy;
            // Unlike the doll, the pin flies a separate object, built once per slot and given the
            // pin sprite, drawn 10 units past specialslayer.
            if (Specials[sn].gobj == null) {
                Specials[sn].gobj = new GameObject();
                Specials[sn].gobj.name = "Special";
                Specials[sn].gobj.AddComponent<SpriteRenderer>();
                Specials[sn].gobj.GetComponent<SpriteRenderer>().sprite = new Sprite();
            }
            Specials[sn].gobj.GetComponent<SpriteRenderer>().sprite = spritemisc[spritemiscpin];
            convertscreentodisplayxy(Specials[sn].scrxloc, Specials[sn].scryloc, 1);
            Specials[sn].gobj.transform.position = new Vector3(convx, convy, specialslayer + 10);
            Specials[sn].gobj.SetActive(true);
        }
        // useforwards is the spot's y minus the target's y, and userightsideways is the target's x
        // minus the spot's x. Both are measured from the spot location, not from the converted
        // start point.
        float useforwards = 0 - Specials[sn].finalyloc - (0 - board.Spots[sx, sy].scryloc);
        float userightsideways = Specials[sn].finalxloc - board.Spots[sx, sy].scrxloc;
        // Atan of the ratio gives the heading, and the plus or minus 90 turns it so the curve's
        // local y axis points at the target. For example, a target straight to the right gives
        // atan 0 and a rotation of -90, and one straight to the left gives +90. If
        // userightsideways is 0 while useforwards is not, the float ratio is infinite and atan
        // gives plus or minus 90 degrees.
        Specials[sn].rotation = Mathf.Atan(useforwards / userightsideways);
        if (userightsideways < 0) {
            Specials[sn].rotation *= Mathf.Rad2Deg;
            Specials[sn].rotation += 90;
        }
        else {
            Specials[sn].rotation *= Mathf.Rad2Deg;
            Specials[sn].rotation -= 90;
        }
        float x2 = Mathf.Abs(Specials[sn].finalxloc - Specials[sn].scrxloc);
        float y2 = Mathf.Abs(Specials[sn].finalyloc - Specials[sn].scryloc);
        // This is the straight-line distance; for example, offsets of 30 and 40 give 50.
        Specials[sn].distance = Mathf.Sqrt(x2 * x2 + y2 * y2);
        // The curve runs along local y from (0, 0) up to distance. pt[1] and pt[2] share
        // (distance/3, distance/2), which bows the curve sideways; for example, a distance of 90
        // gives (30, 45). pt[3].x is not set here.
        Specials[sn].pt[3].y = Specials[sn].distance;
        Specials[sn].pt[0].x = 0;
        Specials[sn].pt[0].y = 0;
        Specials[sn].pt[1].x = Specials[sn].pt[3].y / 3.0f;
        Specials[sn].pt[1].y = Specials[sn].pt[3].y / 2.0f;
        Specials[sn].pt[2].x = Specials[sn].pt[3].y / 3.0f;
        Specials[sn].pt[2].y = Specials[sn].pt[3].y / 2.0f;
    }

    /// <summary>
    /// Advances special ind by one frame of Time.deltaTime. It grows the special, wiggles it if it
    /// is a doll, then flies it along the curve to the counter, after which the slot is freed and
    /// the dolls or pins counter is refreshed.
    /// </summary>
    void handlefounddollpin(MVBoard board, int ind) {
        float os;
        if (Specials[ind].state == specialdollgrow) {
            // os spreads movespeed over movetime seconds. For example, 0.5 over 0.25 s grows at 2
            // per second and passes 1.5 after about 0.25 s.
            os = Specials[ind].movespeed / Specials[ind].movetime;
            Specials[ind].scale += os * Time.deltaTime;
            if (Specials[ind].scale > 1 + Specials[ind].movespeed) {
                if (Specials[ind].hiddenitem == dollpindoll) {
                    Specials[ind].state = specialdollwiggle;
                    Specials[ind].substatus = 0;
                    // stage counts full wiggle cycles, so a doll swings through six cycles before
                    // it leaves.
                    Specials[ind].stage = 6;
                    // The amplitude is a random value from 1 to specialdollwiggleamount degrees,
                    // while movetime keeps its meaning as a duration.
                    Specials[ind].movespeed = UnityEngine.Random.Range(1.0f, specialdollwiggleamount);
                    Specials[ind].movetime = specialdollwiggletime;
                    playsound(12);
                }
                else if (Specials[ind].hiddenitem == dollpinpin) {
                    // A pin skips the wiggle and leaves at once. Setting movespeed equal to the
                    // leave time makes bezierval run from 0 to 1.
                    Specials[ind].state = specialdollleave;
                    Specials[ind].timer = specialdollleavetime;
                    Specials[ind].movespeed = specialdollleavetime;
                }
            }
            // The scale is also applied on the frame of the switch, before the next state takes
            // over.
            Specials[ind].gobj.transform.localScale = new Vector3(Specials[ind].scale, Specials[ind].scale, 1);
            return;
        }
        if (Specials[ind].state == specialdollwiggle) {
            // Because os is the amplitude divided by movetime, each quarter swing lasts about
            // movetime seconds, whatever amplitude was drawn.
            os = Specials[ind].movespeed / Specials[ind].movetime;
            if (Specials[ind].substatus == 0) {
                Specials[ind].rotation2 = Specials[ind].rotation2 + os * Time.deltaTime;
            }
            else if (Specials[ind].substatus == 1) {
                Specials[ind].rotation2 = Specials[ind].rotation2 - os * Time.deltaTime;
            }
            else if (Specials[ind].substatus == 2) {
                Specials[ind].rotation2 = Specials[ind].rotation2 - os * Time.deltaTime;
            }
            else {
                Specials[ind].rotation2 = Specials[ind].rotation2 + os * Time.deltaTime;
            }
            // substatus cycles through four phases: 0 rises past +amplitude, 1 falls back below 0,
            // 2 falls past -amplitude, and 3 rises back above 0. A fresh amplitude is drawn at
            // each zero crossing, and each completed cycle lowers stage by one.
            if (Specials[ind].substatus == 0) {
                if (Specials[ind].rotation2 > Specials[ind].movespeed) {
                    Specials[ind].substatus = 1;
                }
            }
            else if (Specials[ind].substatus == 1) {
                if (Specials[ind].rotation2 < 0) {
                    Specials[ind].substatus = 2;
                    Specials[ind].movespeed = UnityEngine.Random.Range(1.0f, specialdollwiggleamount);
                }
            }
            else if (Specials[ind].substatus == 2) {
                if (Specials[ind].rotation2 < 0 - Specials[ind].movespeed) {
                    Specials[ind].substatus = 3;
                }
            }
            else if (Specials[ind].substatus == 3 && Specials[ind].rotation2 > 0) {
                Specials[ind].movespeed = UnityEngine.Random.Range(1.0f, specialdollwiggleamount);
                Specials[ind].substatus = 0;
                Specials[ind].stage = Specials[ind].stage - 1;
                // After the last cycle, the doll enters the leave state the same way a pin does.
                if (Specials[ind].stage < 1) {
                    Specials[ind].state = specialdollleave;
                    Specials[ind].timer = specialdollleavetime;
                    Specials[ind].movespeed = specialdollleavetime;
                }
            }
            //rotation starts at dollbaserotation, we do rotation2 over that
            Specials[ind].gobj.transform.localRotation = Quaternion.identity;
            Specials[ind].gobj.transform.Rotate(0, 0, Specials[ind].dollbaserotation);
            Specials[ind].gobj.transform.Rotate(0, 0, Specials[ind].rotation2);
            return;
        }
        if (Specials[ind].state == specialdollleave) {
            // The scale falls by specialdollgrowamount plus 0.25 over the leave time. For example,
            // an amount of 0.5 over 1 s shrinks the special by 0.75 per second, from about 1.5 to
            // about 0.75.
            os = (specialdollgrowamount + 0.25f) / specialdollleavetime;
            Specials[ind].scale -= os * Time.deltaTime;
            Specials[ind].timer -= Time.deltaTime;
            // Clamping the timer keeps bezierval at most 1 and lets the check below see exactly 0
            // on the last frame.
            if (Specials[ind].timer < 0) {
                Specials[ind].timer = 0;
            }
            Specials[ind].bezierval = (specialdollleavetime - Specials[ind].timer) / Specials[ind].movespeed;
            // The lines below turn scrxloc and scryloc by rotation and add the start point, so the
            // position comes out right only if those fields hold the local curve point after this
            // call.
            getbezierpoint(ind, Specials[ind].pt, Specials[ind].bezierval, Specials[ind].scale);
            float rotx, roty;
            // The constant converts degrees to radians, as Mathf.Deg2Rad does.
            var angle = (Specials[ind].rotation) * 0.017453292f;
            var dS = Mathf.Sin(angle);
            var dC = Mathf.Cos(angle);
            // The y term is subtracted, so positive local y maps toward the target. For example, a
            // rotation of -90 sends local (0, d) to the start point plus d in x, with y unchanged.
            rotx = Specials[ind].lastscrxloc + (Specials[ind].scrxloc * dC - Specials[ind].scryloc * dS);
            roty = Specials[ind].lastscryloc - (Specials[ind].scrxloc * dS + Specials[ind].scryloc * dC);
            Specials[ind].scrxloc = rotx;
            Specials[ind].scryloc = roty;
            convertscreentodisplayxy(rotx, roty, 1);
            // On the last frame, the star effect plays at the counter's digit0, the special ends,
            // its object is hidden and the counter is refreshed; the object is not moved to the
            // final point first.
            if (Specials[ind].timer == 0) {
                //delete, show next glowing
                if (Specials[ind].hiddenitem == dollpindoll) {
                    // finalxloc and finalyloc are reused here only to hold the effect position.
                    Specials[ind].finalxloc = GameObject.Find("GameInfo/Dolls/digit0").GetComponent<Renderer>().bounds.center.x;
                    Specials[ind].finalyloc = GameObject.Find("GameInfo/Dolls/digit0").GetComponent<Renderer>().bounds.center.y;
                    convertdisplaytoscreenxy(Specials[ind].finalxloc, Specials[ind].finalyloc, 1);
                    createeffect(-1, "ShinyStar", convx, convy, specialslayer);
                    Specials[ind].active = false;
                    Specials[ind].gobj.SetActive(false);
                    setdollsleft(board);
                }
                else if (Specials[ind].hiddenitem == dollpinpin) {
                    Specials[ind].finalxloc = GameObject.Find("GameInfo/Pins/digit0").GetComponent<Renderer>().bounds.center.x;
                    Specials[ind].finalyloc = GameObject.Find("GameInfo/Pins/digit0").GetComponent<Renderer>().bounds.center.y;
                    convertdisplaytoscreenxy(Specials[ind].finalxloc, Specials[ind].finalyloc, 1);
                    createeffect(-1, "ShinyStar", convx, convy, specialslayer);
                    Specials[ind].active = false;
                    Specials[ind].gobj.SetActive(false);
                    setpinsleft(board);
                }
                return;
            }
            // On every other frame, the object follows the new point, drawn 10 units past
            // specialslayer, with the shrinking scale.
            convertscreentodisplayxy(Specials[ind].scrxloc, Specials[ind].scryloc, 1);
            Specials[ind].gobj.transform.position = new Vector3(convx, convy, specialslayer + 10);
            Specials[ind].gobj.transform.localScale = new Vector3(Specials[ind].scale, Specials[ind].scale, 1);
            return;
        }
    }
}
