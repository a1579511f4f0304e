/*
 * Runs the timed animations of two special board explosions, the extra-moves purchase popup and
 * its move count-up, the editor's automated solve run that gathers statistics, and the queueing of
 * score and rating posts in saved game data. The methods share state through fields of the partial
 * maingame class. The Specials[ind] state and timer fields carry each explosion from frame to
 * frame. gamestate decides which handler or link checker is active on a given frame. For solving,
 * initsolveboard opens the stats panel, Button0 of that panel starts attempts through
 * initnextsolveattempt, and handlesolvedone records each result until 50 attempts are done.
 */
using UnityEngine;
using System;
using System.IO.Compression;
using System.Security.Cryptography;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;


partial class maingame : MonoBehaviour, IStoreListener {



    /// <summary>
    /// Advances one frame of a five-state explosion for Specials[ind]. The special travels and
    /// grows, then Special_Spirit_2 fades in, then rows of the board are blown apart in seven timed
    /// stages, and finally the spirit fades out and the special is marked inactive.
    /// </summary>
    private void handleexplosion2(MVBoard board, int ind) {
        float amt;

        // Shake jitter: Random.Range(0, 8) gives 0..7, so xoff and yoff fall in -3..4 and rotation
        // in -2..3, chosen again every frame.
        if (Specials[ind].state == explosionstate0) {
            Specials[ind].xoff = 4 - UnityEngine.Random.Range(0, 8);
            Specials[ind].yoff = 4 - UnityEngine.Random.Range(0, 8);
            Specials[ind].rotation = 3 - UnityEngine.Random.Range(0, 6);

            // tempxloc is the full distance to cover in explosion2movetime seconds, so each frame
            // moves a deltaTime share of it. For example, 300 units over 0.5 s gives 600 units per
            // second, or 9.6 units in a 0.016 s frame.
            amt = Specials[ind].tempxloc / explosion2movetime;
            amt *= Time.deltaTime;
            Specials[ind].scrxloc += amt;

            amt = Specials[ind].tempyloc / explosion2movetime;
            amt *= Time.deltaTime;
            Specials[ind].scryloc += amt;

            amt = explosion2scaleamount / explosion2movetime;
            amt *= Time.deltaTime;
            Specials[ind].scale += amt;

            // convertscreentodisplayxy writes its result into the shared convx and convy fields,
            // which must be read straight after the call.
            convertscreentodisplayxy(Specials[ind].scrxloc, Specials[ind].scryloc, 1.0f);
            Specials[ind].gobj.transform.position = new Vector3(convx, convy, specialslayer);

            Specials[ind].timer -= Time.deltaTime;
            if (Specials[ind].timer < 0) {
                Specials[ind].state = explosionstate1;
                createeffect(-1, "Mist_Cloud", gameboardscreenx, gameboardscreeny, effectslayer - 20);
                createeffect(-1, "Spirit_Ball_Big", gameboardscreenx, gameboardscreeny + 350, effectslayer - 1);
            }
        } else if (Specials[ind].state == explosionstate1) {
            Specials[ind].xoff = 4 - UnityEngine.Random.Range(0, 8);
            Specials[ind].yoff = 4 - UnityEngine.Random.Range(0, 8);
            Specials[ind].rotation = 3 - UnityEngine.Random.Range(0, 6);

            // Alpha rises at explosion2finalalpha per explosion2fadeintime seconds. It is clamped
            // at the final value, which also ends the fade-in.
            amt = explosion2finalalpha / explosion2fadeintime;

            amt *= Time.deltaTime;
            Specials[ind].alpha2 += amt;
            if (Specials[ind].alpha2 > explosion2finalalpha) {
                Specials[ind].alpha2 = explosion2finalalpha;
                Specials[ind].state = explosionstate2;
                Specials[ind].timer = explosion2misttime;
                createeffect(-1, "Special_Explode", gameboardscreenx, gameboardscreeny + 100, effectslayer);
                // The moving special object is no longer needed once the spirit is fully shown, so
                // it is destroyed and its reference cleared so later checks see null.
                if (Specials[ind].gobj != null) {
                    Destroy(Specials[ind].gobj);
                    Specials[ind].gobj = null;
                }
            }

            // All three parts of Special_Spirit_2 receive the same alpha so that they fade
            // together. Each one is looked up by path on every frame.
            GameObject.Find("Special_Spirit_2/Body").GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, Specials[ind].alpha2);
            GameObject.Find("Special_Spirit_2/Hand1").GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, Specials[ind].alpha2);
            GameObject.Find("Special_Spirit_2/Hand2").GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, Specials[ind].alpha2);

        } else if (Specials[ind].state == explosionstate2) {
            // The timer is set to zero and the state moves on at once, so the first blast stage
            // fires on the next frame with no mist delay.
            Specials[ind].timer -= Time.deltaTime;
            Specials[ind].timer = 0;

            Specials[ind].state = explosionstate3;
            Specials[ind].stage = 0;
        } else if (Specials[ind].state == explosionstate3) {
            Specials[ind].timer -= Time.deltaTime;

            if (Specials[ind].timer < 0) {
                playsound(soundidexplosion);
                // special2explodetable holds seven 9×9 masks stacked along its first index, with
                // stage selecting rows stage*9 to stage*9+8. A non-zero entry marks a cell to
                // destroy. The board uses 1-based coordinates, which is why 1 is added to each
                // loop index.
                for (int tempy = 0; tempy < 9; tempy++) {
                    for (int tempx = 0; tempx < 9; tempx++) {
                        int ind2 = special2explodetable[tempx + (Specials[ind].stage * 9), tempy];
                        if (ind2 != 0) {
                            // trydestroypiece is called twice on each marked cell, so every such
                            // cell receives two destruction attempts in the same stage.
                            trydestroypiece(board, tempy + 1, tempx + 1, Specials[ind].addgoop);
                            trydestroypiece(board, tempy + 1, tempx + 1, Specials[ind].addgoop);
                        }
                    }
                }

                Specials[ind].timer = explosion2stagetime;
                Specials[ind].stage++;
                // Stages 0 through 6 run; after the seventh blast the fade-out starts, with its
                // own timer.
                if (Specials[ind].stage == 7) {
                    Specials[ind].state = explosionstate4;
                    Specials[ind].timer = explosion2fadeouttime;
                }

            }
        } else if (Specials[ind].state == explosionstate4) {

            // Fades the spirit out at the same rate at which it faded in, clamping at 0. The
            // special is deactivated when explosion2fadeouttime has run out, not when alpha
            // reaches 0.
            amt = explosion2finalalpha / explosion2fadeouttime;

            amt *= Time.deltaTime;
            Specials[ind].alpha2 -= amt;
            if (Specials[ind].alpha2 < 0) {
                Specials[ind].alpha2 = 0;
            }

            GameObject.Find("Special_Spirit_2/Body").GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, Specials[ind].alpha2);
            GameObject.Find("Special_Spirit_2/Hand1").GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, Specials[ind].alpha2);
            GameObject.Find("Special_Spirit_2/Hand2").GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, Specials[ind].alpha2);

            Specials[ind].timer -= Time.deltaTime;
            if (Specials[ind].timer < 0) {
                Specials[ind].active = false;
                if (gobjSpecialSpirit != null) {
                    Destroy(gobjSpecialSpirit, 0);
                    gobjSpecialSpirit = null;
                }
            }
        }
    }

    /// <summary>
    /// Advances one frame of the third special's explosion. It follows the same pattern of travel,
    /// fade-in, mist wait, staged effect and fade-out, but the stages repaint the board one row at
    /// a time instead of destroying pieces, while gobjSpecialSpirit slides left.
    /// </summary>
    private void handleexplosion3(MVBoard board, int ind) {
        float amt;

        if (Specials[ind].state == explosionstate0) {
            Specials[ind].xoff = 4 - UnityEngine.Random.Range(0, 8);
            Specials[ind].yoff = 4 - UnityEngine.Random.Range(0, 8);
            Specials[ind].rotation = 3 - UnityEngine.Random.Range(0, 6);

            // Travel works as in handleexplosion2: tempxloc and tempyloc are the total offsets
            // spread over explosion3movetime seconds.
            amt = Specials[ind].tempxloc / explosion3movetime;
            amt *= Time.deltaTime;
            Specials[ind].scrxloc += amt;

            amt = Specials[ind].tempyloc / explosion3movetime;
            amt *= Time.deltaTime;
            Specials[ind].scryloc += amt;

            amt = explosion3scaleamount / explosion3movetime;
            amt *= Time.deltaTime;
            Specials[ind].scale += amt;

            convertscreentodisplayxy(Specials[ind].scrxloc, Specials[ind].scryloc, 1.0f);
            Specials[ind].gobj.transform.position = new Vector3(convx, convy, specialslayer);

            Specials[ind].timer -= Time.deltaTime;
            if (Specials[ind].timer < 0) {
                Specials[ind].state = explosionstate1;
                createeffect(-1, "Mist_Cloud", gameboardscreenx, gameboardscreeny, effectslayer - 20);
            }
        } else if (Specials[ind].state == explosionstate1) {
            Specials[ind].xoff = 4 - UnityEngine.Random.Range(0, 8);
            Specials[ind].yoff = 4 - UnityEngine.Random.Range(0, 8);
            Specials[ind].rotation = 3 - UnityEngine.Random.Range(0, 6);

            amt = explosion3finalalpha / explosion3fadeintime;

            amt *= Time.deltaTime;
            Specials[ind].alpha2 += amt;
            // Unlike the fade-in of handleexplosion2, alpha2 is not clamped here, so it may exceed
            // explosion3finalalpha by the last frame's step.
            if (Specials[ind].alpha2 > explosion3finalalpha) {
                Specials[ind].state = explosionstate2;
                Specials[ind].timer = explosion3misttime;
                createeffect(-1, "Special_Explode", gameboardscreenx, gameboardscreeny + 100, effectslayer);
                if (Specials[ind].gobj != null) {
                    Destroy(Specials[ind].gobj);
                    Specials[ind].gobj = null;
                }
            }

            gobjSpecialSpirit.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, Specials[ind].alpha2);
        } else if (Specials[ind].state == explosionstate2) {
            // Unlike handleexplosion2, this waits explosion3misttime seconds before the row stages
            // begin.
            Specials[ind].timer -= Time.deltaTime;
            if (Specials[ind].timer < 0) {
                Specials[ind].state = explosionstate3;
                Specials[ind].stage = 0;
            }
        } else if (Specials[ind].state == explosionstate3) {

            // The spirit slides left 112 screen units (times maxscorescale) per
            // explosion3stagetime seconds, so it moves one row-width's worth of motion per stage.
            amt = 112.0f / explosion3stagetime;
            amt *= Time.deltaTime;
            Specials[ind].lastscrxloc -= amt * maxscorescale;

            convertscreentodisplayxy(Specials[ind].lastscrxloc, Specials[ind].lastscryloc, 1.0f);
            gobjSpecialSpirit.transform.position = new Vector3(convx, convy, specialslayer);

            Specials[ind].timer -= Time.deltaTime;

            if (Specials[ind].timer < 0) {
                playsound(soundidexplosion);
                // Rows are painted from the bottom up: stage 0 paints row 9 and stage 8 paints row
                // 1, which gives nine stages in all.
                int tempy = 9 - Specials[ind].stage;
                for (int tempx = 1; tempx <= 9; tempx++) {
                    // Only active, idle, unblocked cells whose item is below 8 take the hidden
                    // colour. Other cells in the row are left untouched.
                    if (board.Spots[tempy, tempx].active && board.Spots[tempy, tempx].status == pieceidle && !board.Spots[tempy, tempx].blockactive && board.Spots[tempy, tempx].item < 8) {
                        board.Spots[tempy, tempx].item = Specials[ind].hiddenitem;
                        // The texture is rebuilt from item plus itemplus, so any modifier held in
                        // itemplus is kept while the base colour changes.
                        setpiecetexture(board, tempy, tempx, board.Spots[tempy, tempx].item + board.Spots[tempy, tempx].itemplus, 0, true);
                        createeffect(-1, paintmovecoloreffects[Specials[ind].hiddenitem] + "_auto", board.Spots[tempy, tempx].scrxloc, board.Spots[tempy, tempx].scryloc, effectslayer);
                        // Goop is added only when the special carries addgoop and the cell's wall
                        // is open.
                        if (board.Spots[tempy, tempx].wall == wallisopen && Specials[ind].addgoop) {
                            addgooptopiece(board, tempy, tempx);
                        }
                    }
                }


                Specials[ind].timer = explosion3stagetime;
                Specials[ind].stage++;
                if (Specials[ind].stage == 9) {
                    Specials[ind].state = explosionstate4;
                    Specials[ind].timer = explosion3fadeouttime;
                }

            }
        } else if (Specials[ind].state == explosionstate4) {

            // The slide continues at the stage speed during the fade-out so that the motion
            // doesn't stop suddenly.
            amt = 112.0f / explosion3stagetime;
            amt *= Time.deltaTime;
            Specials[ind].lastscrxloc -= amt * maxscorescale;
            convertscreentodisplayxy(Specials[ind].lastscrxloc, Specials[ind].lastscryloc, 1.0f);
            gobjSpecialSpirit.transform.position = new Vector3(convx, convy, specialslayer);

            amt = explosion3finalalpha / explosion3fadeouttime;

            amt *= Time.deltaTime;
            Specials[ind].alpha2 -= amt;
            if (Specials[ind].alpha2 < 0) {
                Specials[ind].alpha2 = 0;
            }

            gobjSpecialSpirit.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, Specials[ind].alpha2);

            Specials[ind].timer -= Time.deltaTime;
            if (Specials[ind].timer < 0) {
                Specials[ind].active = false;
                if (gobjSpecialSpirit != null) {
                    Destroy(gobjSpecialSpirit, 0);
                    gobjSpecialSpirit = null;
                }
            }
        }
    }

    /// <summary>
    /// Opens the confirmation popup for buying five extra moves and switches to the confirm state,
    /// whose input is read by checkbuyextramovesconfirmlinks.
    /// </summary>
    private void initpurchaseextramoves()
    {
        gobjEditorInput = Instantiate(Resources.Load("prefab/ExtraMoves_Confirm", typeof(GameObject))) as GameObject;
        // The instance is renamed "Popup" so that the GameObject.Find paths used here and in the
        // link checker resolve to it.
        gobjEditorInput.name = "Popup";

        // The fade starts from zero alpha. donestate begins as the level-fail state, and only the
        // confirm button replaces it with the exec state.
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate = gamestatelevelfail;

        gamestate = gamestatebuyextramovesconfirm;

        // Both highlights start hidden, and the press handler shows one of them.
        GameObject gobj = GameObject.Find("Popup/Button0/HL");
        gobj.SetActive(false);
        gobj = GameObject.Find("Popup/Button1/HL");
        gobj.SetActive(false);

        convertscreentodisplayxy(wxsize / 2, wysize / 2, 1.0f);
        gobjEditorInput.transform.position = new Vector3(convx, convy, editorconfirmlayer);
        gobjEditorInput.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        // Shows the current price, which buyextramoves doubles after each purchase.
        GameObject.Find("Popup/Text3").GetComponent<TextMesh>().text = string.Empty + gamedata.FiveMovesCost;
    }

    /// <summary>
    /// Handles input on the extra-moves popup in two phases. A press over a button highlights it
    /// and records its index in inputbuttonpressed, and a release acts only if it lands on the same
    /// button. Each handled event sets mouseeventtype to 0 so it isn't processed again.
    /// </summary>
    private void checkbuyextramovesconfirmlinks(int mx, int my, int mx2, int my2) {
        float grabx1, grabx2, graby1, graby2;
        GameObject gobj;

        if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease) {
            mouseeventtype = 0;
            // Every release clears both highlights first, whether or not it triggers an action.
            gobj = GameObject.Find("Popup/Button0/HL");
            gobj.SetActive(false);
            gobj = GameObject.Find("Popup/Button1/HL");
            gobj.SetActive(false);
            gobj = GameObject.Find("Popup/Button0");
            // The button's hit box comes from its renderer bounds: the centre is converted to
            // screen space and half the bounds size is taken on each side.
            convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
            grabx1 = convx - (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            grabx2 = convx + (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            graby1 = convy - (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            graby2 = convy + (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            if ((mx > grabx1) && (mx < grabx2) && (my > graby1) && (my < graby2) && inputbuttonpressed == 0) {
                // Confirm: the popup fades out and hands over the exec state, which leads to the
                // purchase.
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate = gamestatebuyextramovesexec;
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;

                return;
            }
            gobj = GameObject.Find("Popup/Button1");
            convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
            grabx1 = convx - (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            grabx2 = convx + (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            graby1 = convy - (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            graby2 = convy + (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            // Cancel only starts the fade-out, so donestate stays at level fail.
            if ((mx > grabx1) && (mx < grabx2) && (my > graby1) && (my < graby2) && (inputbuttonpressed == 1)) {
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
                return;
            }
        }
        // On press, the button under the pointer is highlighted and remembered. If the press hits
        // neither button, inputbuttonpressed keeps its previous value.
        if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick) {
            mouseeventtype = 0;
            gobj = GameObject.Find("Popup/Button0");
            convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
            grabx1 = convx - (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            grabx2 = convx + (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            graby1 = convy - (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            graby2 = convy + (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            if ((mx > grabx1) && (mx < grabx2) && (my > graby1) && (my < graby2)) {
                gobj = GameObject.Find("Popup/Button0/HL");
                gobj.SetActive(true);
                inputbuttonpressed = 0;
            }
            gobj = GameObject.Find("Popup/Button1");
            convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
            grabx1 = convx - (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            grabx2 = convx + (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            graby1 = convy - (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            graby2 = convy + (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            if ((mx > grabx1) && (mx < grabx2) && (my > graby1) && (my < graby2)) {
                gobj = GameObject.Find("Popup/Button1/HL");
                gobj.SetActive(true);
                inputbuttonpressed = 1;
            }
        }
    }

    /// <summary>
    /// Completes a purchase of five moves. It deducts the current price, flags the board as having
    /// used extra moves, doubles the next price up to maxfivemovescost, saves, closes the
    /// level-fail screen and starts the count-up in handleboughtmoves.
    /// </summary>
    private void buyextramoves()
    {
        givecoins(0 - gamedata.FiveMovesCost);
        GameBoard.UsedExtraMoves = true;
        // Worked example: with a price of 10, later purchases cost 20, 40, 80 and so on until the
        // value is clamped at maxfivemovescost.
        gamedata.FiveMovesCost *= 2;
        if (gamedata.FiveMovesCost > maxfivemovescost) {
            gamedata.FiveMovesCost = maxfivemovescost;
        }
        savedatafile();

        destroylevelfail();

        gamestate = gamestateboughtmoves;
        // A timer of zero makes the next handleboughtmoves call start the first tick at once.
        gamestatetimer = 0;
        playsound(soundidaddmoves);
    }

    /// <summary>
    /// Adds moves to the board one at a time, each after gamestatetimeraddmove seconds with an
    /// implode effect on the move digit, and resumes play with music once Moves equals 5. Starting
    /// from 0, five ticks bring it to 5. The check is for exactly 5.
    /// </summary>
    private void handleboughtmoves(MVBoard board)
    {
        if (gamestatetimer <= 0) {
            if (board.Moves == 5) {
                playmusic(2, 0.2f, true);
                gamestate = gamestateplay;
            } else {
                gamestatetimer = gamestatetimeraddmove;
                convertdisplaytoscreenxy(gobjGameMoveDigit[0].GetComponent<Renderer>().bounds.center.x, gobjGameMoveDigit[0].GetComponent<Renderer>().bounds.center.y, 1.0f);
                createeffect(-1, "digit_implode", convx, convy, effectslayer);
            }
        } else {
            // When the countdown reaches zero, the move is added and the counter is redrawn. The
            // next call then sees the timer at zero or below and either starts another tick or
            // ends the count-up.
            gamestatetimer -= Time.deltaTime;
            if (gamestatetimer <= 0) {
                board.Moves++;
                drawgamemoves(board);
                playsound(soundidaddmoveschime);
            }
        }
    }

    /// <summary>
    /// Handles the two buttons of the solve-stats panel with the same press and release pattern as
    /// the purchase popup. Button0 starts a new run of automated attempts, and Button1 leaves the
    /// panel and returns to the editor.
    /// </summary>
    private void checksolvestatslinks(MVBoard board, int mx, int my, int mx2, int my2) {
        float grabx1, grabx2, graby1, graby2;
        GameObject gobj;

        if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease) {
            mouseeventtype = 0;
            GameObject.Find("Solve_Stats/Button0/HL").SetActive(false);
            GameObject.Find("Solve_Stats/Button1/HL").SetActive(false);
            // Button2's highlight may not be found, because GameObject.Find skips inactive objects
            // and Button2 is hidden outside a run, so this result is checked for null.
            gobj = GameObject.Find("Solve_Stats/Button2/HL");
            if (gobj != null) {
                gobj.SetActive(false);
            }

            gobj = GameObject.Find("Solve_Stats/Button0");
            convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
            grabx1 = convx - (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            grabx2 = convx + (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            graby1 = convy - (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            graby2 = convy + (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            if ((mx > grabx1) && (mx < grabx2) && (my > graby1) && (my < graby2) && inputbuttonpressed == 0) {
                gamestate = gamestatesolve;
                // A run restarts from attempt 0. If the first board cannot be set up, it is
                // recorded as a setup failure (-1) and handlesolvedone moves on to the next
                // attempt.
                solveattempt = 0;
                if (!initnextsolveattempt()) {
                    solvemovecount = -1;
                    handlesolvedone();
                }
                return;
            }
            gobj = GameObject.Find("Solve_Stats/Button1");
            convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
            grabx1 = convx - (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            grabx2 = convx + (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            graby1 = convy - (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            graby2 = convy + (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            if ((mx > grabx1) && (mx < grabx2) && (my > graby1) && (my < graby2) && (inputbuttonpressed == 1)) {
                // The board is marked solved only if updatesolvestats saw at least one successful
                // attempt during this panel session.
                if (solvesolved) {
                    setboardassolved(GameBoard);
                }
                solveactive = false;
                destroysolvestats();
                exitplaytoeditor();
                return;
            }
        }
        if (mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick) {
            mouseeventtype = 0;
            gobj = GameObject.Find("Solve_Stats/Button0");
            convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
            grabx1 = convx - (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            grabx2 = convx + (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            graby1 = convy - (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            graby2 = convy + (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            if ((mx > grabx1) && (mx < grabx2) && (my > graby1) && (my < graby2)) {
                gobj = GameObject.Find("Solve_Stats/Button0/HL");
                gobj.SetActive(true);
                inputbuttonpressed = 0;
            }
            gobj = GameObject.Find("Solve_Stats/Button1");
            convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1.0f);
            grabx1 = convx - (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            grabx2 = convx + (gobj.GetComponent<Renderer>().bounds.size.x / 2);
            graby1 = convy - (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            graby2 = convy + (gobj.GetComponent<Renderer>().bounds.size.y / 2);
            if ((mx > grabx1) && (mx < grabx2) && (my > graby1) && (my < graby2)) {
                gobj = GameObject.Find("Solve_Stats/Button1/HL");
                gobj.SetActive(true);
                inputbuttonpressed = 1;
            }
        }
    }

    /// <summary>
    /// Prepares one automated attempt. It swaps the panel buttons for Button2, clears leftover
    /// state, and builds the match board from EditBoard. It returns false without resetting the
    /// solve counters when initmatchboardsolve fails.
    /// </summary>
    private bool initnextsolveattempt() {
        // Play starts from the edited board, so every attempt begins from the same layout.
        PlayFromBoard = EditBoard;
        gobjSolveButton[0].SetActive(false);
        gobjSolveButton[1].SetActive(false);
        gobjSolveButton[2].SetActive(true);
        cleanupmisc(GameBoard);
        if (!initmatchboardsolve()) {
            return false;
        }
        solvemovecount = 0;
        solvecount = 0;
        solveprocess = 0;
        gamestate = gamestatesolve;

        // Spiders are placed only after counters and state are reset for this attempt.
        prespawnspiderssolve(GameBoard);
        return true;
    }

    /// <summary>
    /// Records the finished attempt's move count in solvetrymoves, refreshes the panel, and either
    /// starts the next of 50 attempts or returns to the panel. solvemovecount holds -1 for a setup
    /// failure.
    /// </summary>
    private void handlesolvedone() {
        solvetrymoves[solveattempt] = solvemovecount;
        solveattempt++;
        updatesolvestats();
        if (solveattempt < 50) {
            // When setup fails, the method calls itself to record -1 and advance. Each call raises
            // solveattempt, so the recursion stops within 50 levels.
            if (!initnextsolveattempt()) {
                solvemovecount = -1;
                handlesolvedone();
            }
        } else {
            returntosolvestats();
        }
    }

    /// <summary>
    /// Ends a run: it restores the panel buttons, clears the game board and saves the edit board,
    /// so the editor layout outlives the attempts.
    /// </summary>
    private void returntosolvestats() {
        gobjSolveButton[0].SetActive(true);
        gobjSolveButton[1].SetActive(true);
        gobjSolveButton[2].SetActive(false);
        gamestate = gamestatesolvestats;
        cleanupmisc(GameBoard);
        deactivategameboard(GameBoard);
        saveeditboard();
    }

    /// <summary>
    /// Switches from the editor to the solve-stats panel. It removes the edit board's spots, zeroes
    /// the 50 attempt slots, instantiates the Solve_Stats prefab at screen centre and shows empty
    /// statistics.
    /// </summary>
    private void initsolveboard() {
        solveactive = true;

        turnoffbuildmenu();
        deactivateoptionsmenu();
        removeboardandspots(EditBoard);
        for (int ind = 0; ind < 50; ind++) {
            solvetrymoves[ind] = 0;
        }
        gamestate = gamestatesolvestats;
        gamestatetimer = gamestatetimerlevelcompletein1;
        gamestatescale = 0;
        gamestatestate = 0;

        gobjSolveStats = Instantiate(Resources.Load("prefab/Solve_Stats", typeof(GameObject))) as GameObject;
        gobjSolveStats.name = "Solve_Stats";

        // The buttons are cached before Button2 is deactivated, since GameObject.Find can no
        // longer locate it once it is inactive. Button2's highlight is hidden first for the same
        // reason.
        gobjSolveButton[0] = GameObject.Find("Solve_Stats/Button0");
        gobjSolveButton[1] = GameObject.Find("Solve_Stats/Button1");
        gobjSolveButton[2] = GameObject.Find("Solve_Stats/Button2");

        GameObject.Find("Solve_Stats/Button0/HL").SetActive(false);
        GameObject.Find("Solve_Stats/Button1/HL").SetActive(false);
        GameObject.Find("Solve_Stats/Button2/HL").SetActive(false);
        GameObject.Find("Solve_Stats/Button2").SetActive(false);

        convertscreentodisplayxy(wxsize / 2, wysize / 2, 1.0f);
        gobjSolveStats.transform.position = new Vector3(convx, convy, touchlayer);

        solveattempt = 0;
        // solvesolved is reset here and set only by updatesolvestats, which lets Button1 tell
        // whether any attempt in this session succeeded.
        solvesolved = false;
        updatesolvestats();
    }

    /// <summary>
    /// Rebuilds the panel from the first solveattempt entries of solvetrymoves. It counts solves,
    /// out-of-moves failures and setup failures (-1), finds the fewest moves, computes the solve
    /// rate and average moves, and turns the rate into one to five difficulty pins.
    /// </summary>
    private void updatesolvestats() {
        int i;
        GameObject gobjtext;
        TextMesh tmtext;

        int totalsolves = 0, totalfailures = 0, totalsolvefailures = 0;
        // The solve rate is kept in hundredths of a percent, so 10000 means 100%. It keeps that
        // value when no attempt is counted.
        int solvepercentage = 10000;
        int totalsolvemoves = 0;
        int totalcalc = 0;
        int MinimumMoves = maxsolvemovecount;

        for (i = 0; i < solveattempt; i++) {
            if (solvetrymoves[i] != -1 && solvetrymoves[i] != maxsolvemovecount && solvetrymoves[i] < MinimumMoves) {
                MinimumMoves = solvetrymoves[i];
            }
            // An attempt counts as solved when it finished within GameBoard.Moves. This test comes
            // before the failure checks, so a qualifying value is counted as a solve whatever else
            // it equals.
            if (solvetrymoves[i] <= GameBoard.Moves && solvetrymoves[i] != -1) {
                totalsolves++;
                totalcalc++;
                totalsolvemoves += solvetrymoves[i];
                solvesolved = true;
            } else if (solvetrymoves[i] == -1) {
                totalsolvefailures++;
            } else if (solvetrymoves[i] == maxsolvemovecount) {
                totalfailures++;
            } else if (solvetrymoves[i] < maxsolvemovecount) {
                totalcalc++;
                totalsolvemoves += solvetrymoves[i];
            }
        }
        gobjtext = GameObject.Find("Solve_Stats/Moves/TextValue");
        tmtext = gobjtext.GetComponent<TextMesh>();
        tmtext.text = string.Empty + EditBoard.Moves;

        gobjtext = GameObject.Find("Solve_Stats/Text1/TextValue");
        tmtext = gobjtext.GetComponent<TextMesh>();
        tmtext.text = string.Empty + solveattempt + " / " + 50;

        gobjtext = GameObject.Find("Solve_Stats/Text2/TextValue");
        tmtext = gobjtext.GetComponent<TextMesh>();
        // The panel shows "--" instead of a number when MinimumMoves is 250.
        if (MinimumMoves == 250) {
            tmtext.text = "--";
        } else {
            tmtext.text = string.Empty + MinimumMoves;
        }

        gobjtext = GameObject.Find("Solve_Stats/Text3/TextValue");
        tmtext = gobjtext.GetComponent<TextMesh>();
        tmtext.text = string.Empty + totalsolves;

        gobjtext = GameObject.Find("Solve_Stats/Text4/TextValue");
        tmtext = gobjtext.GetComponent<TextMesh>();
        tmtext.text = string.Empty + totalfailures;

        gobjtext = GameObject.Find("Solve_Stats/Text5/TextValue");
        tmtext = gobjtext.GetComponent<TextMesh>();
        tmtext.text = string.Empty + totalsolvefailures;

        gobjtext = GameObject.Find("Solve_Stats/Text10/TextValue");
        tmtext = gobjtext.GetComponent<TextMesh>();
        tmtext.text = string.Empty + solvemovecount;

        // Example: 3 solves out of 4 counted attempts gives 0.75, which becomes 7500 and is shown
        // as "75%". The average uses integer division, so 95 moves over 4 attempts shows 23. With
        // nothing counted, both fields keep their previous text.
        if (totalcalc != 0) {
            float percentage = (float)totalsolves / (float)totalcalc;
            solvepercentage = (int)(percentage * 10000);
            gobjtext = GameObject.Find("Solve_Stats/Text6/TextValue");
            tmtext = gobjtext.GetComponent<TextMesh>();
            tmtext.text = string.Empty + solvepercentage / 100.0f + "%";
            gobjtext = GameObject.Find("Solve_Stats/Text7/TextValue");
            tmtext = gobjtext.GetComponent<TextMesh>();
            tmtext.text = string.Empty + totalsolvemoves / totalcalc;
        }

        GameObject.Find("Solve_Stats/Difficulty/Pin1").SetActive(false);
        GameObject.Find("Solve_Stats/Difficulty/Pin2").SetActive(false);
        GameObject.Find("Solve_Stats/Difficulty/Pin3").SetActive(false);
        GameObject.Find("Solve_Stats/Difficulty/Pin4").SetActive(false);
        GameObject.Find("Solve_Stats/Difficulty/Pin5").SetActive(false);

        int numbertoshow;
        // Converts hundredths to whole percent (7500 becomes 75) for comparison with the star
        // thresholds. A lower solve rate gives more pins, and the checks go from 5 stars down.
        solvepercentage /= 100;

        if (solvepercentage <= solverating5star) {
            numbertoshow = 5;
        } else if (solvepercentage <= solverating4star) {
            numbertoshow = 4;
        } else if (solvepercentage <= solverating3star) {
            numbertoshow = 3;
        } else if (solvepercentage <= solverating2star) {
            numbertoshow = 2;
        } else {
            numbertoshow = 1;
        }

        if (totalcalc > 0) {
            // When attempts average fewer moves than the level allows, one pin is taken away,
            // never going below 1. Otherwise, a board with fewer than 5 potion colours loses a pin
            // only when it is rated 2 or 3.
            if ((totalsolvemoves / totalcalc) < EditBoard.Moves) {
                if (numbertoshow > 1) {
                    numbertoshow--;
                }
            } else {
                if (EditBoard.PotionColors < 5) {
                    if (numbertoshow > 1 && numbertoshow < 4) {
                        numbertoshow--;
                    }
                }
            }
        }

        for (i = 0; i < numbertoshow; i++) {
            GameObject.Find("Solve_Stats/Difficulty/Pin" + (i + 1)).SetActive(true);
        }
    }

    /// <summary>
    /// Queues a score for later posting, but only for levels played from a download or a save. It
    /// fills the first of 10 slots whose level ID is 0. When all slots are taken the score is
    /// dropped, yet the data file is still saved.
    /// </summary>
    private void addpostdatascore(long LID, string name, int score, int pins) {
        if (gamestateplayfrom != gamestateplayfromdownload && gamestateplayfrom != gamestateplayfromsave) {
            return;
        }
        for (int i = 0; i < 10; i++) {
            if (gamedata.PostDataScoreLevelID[i] == 0) {
                gamedata.PostDataScoreLevelID[i] = LID;
                gamedata.PostDataScore[i] = score;
                gamedata.PostDataScoreName[i] = name;
                gamedata.PostDataScorePins[i] = pins;
                gamedata.PostDataScoreSource[i] = 0;
                break;
            }
        }
        savedatafile();
    }


    /// <summary>
    /// Queues a map score with source 1. The stored ID is LID + 1, so a map level with ID 0 still
    /// fills a slot with a non-zero ID and does not read as free.
    /// </summary>
    private void addpostdatascoremap(long LID, string name, int score, int pins) {
        for (int i = 0; i < 10; i++) {
            if (gamedata.PostDataScoreLevelID[i] == 0) {
                gamedata.PostDataScoreLevelID[i] = LID + 1;
                gamedata.PostDataScore[i] = score;
                gamedata.PostDataScoreName[i] = name;
                gamedata.PostDataScorePins[i] = pins;
                gamedata.PostDataScoreSource[i] = 1;
                break;
            }
        }
        savedatafile();
    }

    /// <summary>
    /// Frees a score slot by zeroing its level ID, which is the field the add methods test. The
    /// other fields in the slot are left as they were.
    /// </summary>
    void clearpostscore(int ind) {
        gamedata.PostDataScoreLevelID[ind] = 0;
        gamedata.PostDataScoreSource[ind] = 0;
        savedatafile();
    }

    /// <summary>
    /// Queues a rating in the first of 10 slots whose level ID is 0. When no slot is free the
    /// rating is dropped.
    /// </summary>
    private void addpostdatarating(long LID, int rating) {
        for (int i = 0; i < 10; i++) {
            if (gamedata.PostDataRatingLevelID[i] == 0) {
                gamedata.PostDataRatingLevelID[i] = LID;
                gamedata.PostDataRating[i] = rating;
                break;
            }
        }
        savedatafile();
    }
    /// <summary>
    /// Frees a rating slot by zeroing its level ID, which makes the slot available to
    /// addpostdatarating again.
    /// </summary>
    void clearpostrating(int ind) {
        gamedata.PostDataRatingLevelID[ind] = 0;
        savedatafile();
    }
}
