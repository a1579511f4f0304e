/*
 * Runs the per-frame steps and board rules of a tile-matching game whose board is an 11 by 11
 * array of spots. Staged animations turn a piece into a line item or an explode item: each stage
 * counts the spot's timer down by Time.deltaTime and, once it drops below zero, either calls the
 * next create function or sets the spot back to idle with its new item type. destroypiece is the
 * central removal rule: power flags choose whether blocks, items or both are hit, and overlays and
 * blocks absorb a hit before the piece itself is marked delayed, hidden and given its effects. The
 * same file holds the intro fade, the shuffle solvability test, the grow and shrink animation of
 * the list-level info panel, and the exits from play, which clean up, deactivate, copy flags and
 * repack before opening the next screen. Shared state is kept in class fields, such as convx and
 * convy written by convertscreentodisplayxy and the temp grids filled by the shuffle test.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Encryption;
using System.Security;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography.X509Certificates;

public partial class maingame : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Last stage of the left-right transform, called every frame. Each time the timer runs out it
    /// shows the next spritesnakeformLR frame. Once transformframe reaches snakesformLRframes, the
    /// spot becomes an idle line-LR piece. For example, with three frames, expiries one and two
    /// show frames 1 and 2, and the third expiry finishes the stage.
    /// </summary>
    private void handletransformsnakeLR3(MVBoard board, int tx, int ty)
    {
        board.Spots[tx, ty].timer -= Time.deltaTime;
        if (board.Spots[tx, ty].timer < 0.0f)
        {
            // The timer is refilled to a full frame time rather than adding to the negative
            // overshoot, so each frame lasts at least itemtypetransformsnakeLRUD3time seconds.
            board.Spots[tx, ty].timer = itemtypetransformsnakeLRUD3time;
            board.Spots[tx, ty].transformframe++;
            if (board.Spots[tx, ty].transformframe >= snakesformLRframes)
            {
                board.Spots[tx, ty].status = pieceidle;
                board.Spots[tx, ty].itemtype = itemtypelineLR;
                board.Spots[tx, ty].itemplus = itempluslineLR;
                // The texture index is the piece colour plus the itemplus offset of its new type.
                setpiecetexture(board, tx, ty, board.Spots[tx, ty].item + board.Spots[tx, ty].itemplus, 0, true);
                // The transform object is hidden but kept, so a later create call finds it
                // non-null and reuses it instead of making another.
                board.Spots[tx, ty].gobjTransform[0].SetActive(false);
            }
            else
            {
                // transformframe is a float used as a counter, so it is cast to int to index the
                // sprite array; here it is always below snakesformLRframes.
                board.Spots[tx, ty].gobjTransform[0].GetComponent<SpriteRenderer>().sprite = spritesnakeformLR[(int)board.Spots[tx, ty].transformframe];
            }
        }//timer
    }

    /// <summary>
    /// Starts the first skull stage: a skull sprite at double size and 0.1 alpha, centred on the
    /// spot. handletransformskull2 then shrinks and fades it in until the timer expires. The
    /// transform object in slot 0 is created only if the spot does not already own one.
    /// </summary>
    private void createtransformskull2(MVBoard board, int tx, int ty)
    {
        board.Spots[tx, ty].status = piecetransformskull2;
        board.Spots[tx, ty].timer = itemtypetransformskull2time;

        board.Spots[tx, ty].transformalpha = 0.1f;
        board.Spots[tx, ty].transformscale = 2.0f;
        board.Spots[tx, ty].transformoffset = 0.0f;
        board.Spots[tx, ty].transformframe = 0.0f;
        if (board.Spots[tx, ty].gobjTransform[0] == null)
        {
            board.Spots[tx, ty].gobjTransform[0] = new GameObject();
            board.Spots[tx, ty].gobjTransform[0].name = "Transform";
            board.Spots[tx, ty].gobjTransform[0].AddComponent<SpriteRenderer>();
            // A placeholder sprite; it is replaced two lines below.
            board.Spots[tx, ty].gobjTransform[0].GetComponent<SpriteRenderer>().sprite = new Sprite();
        }
        board.Spots[tx, ty].gobjTransform[0].GetComponent<SpriteRenderer>().sprite = spriteskull;
        // convertscreentodisplayxy leaves its result in convx and convy, which the next line
        // reads, so this call must come first.
        convertscreentodisplayxy(board.Spots[tx, ty].scrxloc, board.Spots[tx, ty].scryloc, 1.0f);
        board.Spots[tx, ty].gobjTransform[0].transform.position = new Vector3(convx, convy, transformlayer);
        board.Spots[tx, ty].gobjTransform[0].transform.localScale = new Vector3(board.Spots[tx, ty].transformscale, board.Spots[tx, ty].transformscale, 1.0f);
        board.Spots[tx, ty].gobjTransform[0].GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, board.Spots[tx, ty].transformalpha);
        board.Spots[tx, ty].gobjTransform[0].transform.localRotation = Quaternion.identity;
        // Rotating by zero leaves the rotation at the identity set just above.
        board.Spots[tx, ty].gobjTransform[0].transform.Rotate(0, 0, 0);
        board.Spots[tx, ty].gobjTransform[0].SetActive(true);
    }

    /// <summary>
    /// Starts the second skull stage at full size and full alpha, showing frame 0 of
    /// spriteskullform. It is called when the first skull stage's timer ends.
    /// </summary>
    private void createtransformskull3(MVBoard board, int tx, int ty)
    {
        board.Spots[tx, ty].status = piecetransformskull3;
        board.Spots[tx, ty].timer = itemtypetransformskull3time;

        board.Spots[tx, ty].transformalpha = 1.0f;
        board.Spots[tx, ty].transformscale = 1.0f;
        board.Spots[tx, ty].transformoffset = 0.0f;
        board.Spots[tx, ty].transformframe = 0.0f;
        if (board.Spots[tx, ty].gobjTransform[0] == null)
        {
            board.Spots[tx, ty].gobjTransform[0] = new GameObject();
            board.Spots[tx, ty].gobjTransform[0].name = "Transform";
            board.Spots[tx, ty].gobjTransform[0].AddComponent<SpriteRenderer>();
            board.Spots[tx, ty].gobjTransform[0].GetComponent<SpriteRenderer>().sprite = new Sprite();
        }
        board.Spots[tx, ty].gobjTransform[0].GetComponent<SpriteRenderer>().sprite = spriteskullform[(int)board.Spots[tx, ty].transformframe];
        convertscreentodisplayxy(board.Spots[tx, ty].scrxloc, board.Spots[tx, ty].scryloc, 1.0f);
        board.Spots[tx, ty].gobjTransform[0].transform.position = new Vector3(convx, convy, transformlayer);
        board.Spots[tx, ty].gobjTransform[0].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        board.Spots[tx, ty].gobjTransform[0].GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        board.Spots[tx, ty].gobjTransform[0].transform.localRotation = Quaternion.identity;
        board.Spots[tx, ty].gobjTransform[0].transform.Rotate(0, 0, 0);
        board.Spots[tx, ty].gobjTransform[0].SetActive(true);
    }

    /// <summary>
    /// Per-frame step of the first skull stage. It grows the piece scale toward 1, shrinks the
    /// skull by maxscorescale per stage length down to a floor of 0.5, and raises alpha by 0.9 per
    /// stage length, so alpha goes from 0.1 to 1.0 over one full stage. For example, with a 0.5 s
    /// stage and a 0.02 s frame, alpha rises by 0.036 each frame.
    /// </summary>
    private void handletransformskull2(MVBoard board, int tx, int ty)
    {
        board.Spots[tx, ty].scale += (1.0f / itemtypetransformskull2time) * Time.deltaTime;
        if (board.Spots[tx, ty].scale > 1.0f)
            board.Spots[tx, ty].scale = 1.0f;
        board.Spots[tx, ty].transformscale -= (maxscorescale / itemtypetransformskull2time) * Time.deltaTime;
        if (board.Spots[tx, ty].transformscale < 0.5f)
            board.Spots[tx, ty].transformscale = 0.5f;
        board.Spots[tx, ty].transformalpha += (0.9f / itemtypetransformskull2time) * Time.deltaTime;
        if (board.Spots[tx, ty].transformalpha > 1.0f)
            board.Spots[tx, ty].transformalpha = 1.0f;
        board.Spots[tx, ty].gobjTransform[0].GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, board.Spots[tx, ty].transformalpha);
        board.Spots[tx, ty].gobjTransform[0].transform.localScale = new Vector3(board.Spots[tx, ty].transformscale, board.Spots[tx, ty].transformscale, 1.0f);
        board.Spots[tx, ty].timer -= Time.deltaTime;
        if (board.Spots[tx, ty].timer < 0.0f)
        {
            // Setting the skull-3 status and timer here means the next frames run the
            // frame-by-frame stage instead of this fade.
            createtransformskull3(board, tx, ty);
        }
    }

    /// <summary>
    /// Last skull stage: it steps through the spriteskullform frames like the left-right stage and
    /// ends by making the spot an idle explode piece.
    /// </summary>
    private void handletransformskull3(MVBoard board, int tx, int ty)
    {
        board.Spots[tx, ty].timer -= Time.deltaTime;
        if (board.Spots[tx, ty].timer < 0.0f)
        {
            board.Spots[tx, ty].timer = itemtypetransformskull3time;
            board.Spots[tx, ty].transformframe++;
            if (board.Spots[tx, ty].transformframe >= snakesformskullframes)
            {
                board.Spots[tx, ty].status = pieceidle;
                board.Spots[tx, ty].itemtype = itemtypeexplode;
                board.Spots[tx, ty].itemplus = itemplusexplode;
                setpiecetexture(board, tx, ty, board.Spots[tx, ty].item + board.Spots[tx, ty].itemplus, 0, true);
                board.Spots[tx, ty].gobjTransform[0].SetActive(false);
            }
            else
            {
                board.Spots[tx, ty].gobjTransform[0].GetComponent<SpriteRenderer>().sprite = spriteskullform[(int)board.Spots[tx, ty].transformframe];
            }
        }//timer
    }

    /// <summary>
    /// Middle stage of the left-right transform. Two transform objects, slots 0 and 1, sit mirrored
    /// at the same distance left and right of the spot. The offset shrinks by three times
    /// itemtypetransformsnakeLRUD2dist per stage length, while scale and alpha ease toward their
    /// limits. Both slots must already hold objects.
    /// </summary>
    private void handletransformsnakeLR2(MVBoard board, int tx, int ty)
    {
        board.Spots[tx, ty].scale += (1.0f / itemtypetransformsnakeLRUD2time) * Time.deltaTime;
        if (board.Spots[tx, ty].scale > 1.0f)
            board.Spots[tx, ty].scale = 1.0f;
        board.Spots[tx, ty].transformalpha += (0.9f / itemtypetransformsnakeLRUD2time) * Time.deltaTime;
        if (board.Spots[tx, ty].transformalpha > 1.0f)
            board.Spots[tx, ty].transformalpha = 1.0f;

        board.Spots[tx, ty].transformscale -= (0.5f / itemtypetransformsnakeLRUD2time) * Time.deltaTime;
        if (board.Spots[tx, ty].transformscale < 0.5f)
            board.Spots[tx, ty].transformscale = 0.5f;

        board.Spots[tx, ty].transformoffset -= (itemtypetransformsnakeLRUD2dist * 3.0f / itemtypetransformsnakeLRUD2time) * Time.deltaTime;
        // When the halves meet, the offset is clamped and the next stage begins; the return skips
        // placing the halves this frame because stage 3 has already repositioned slot 0.
        if (board.Spots[tx, ty].transformoffset < 0.0f)
        {
            board.Spots[tx, ty].transformoffset = 0.0f;
            createtransformsnakeLR3(board, tx, ty);
            return;
        }

        // Slot 0 is drawn to the left of the spot (x minus offset), and slot 1 to the right (x
        // plus offset).
        int pieceindex = 0;
        convertscreentodisplayxy(board.Spots[tx, ty].scrxloc - board.Spots[tx, ty].transformoffset, board.Spots[tx, ty].scryloc, 1.0f);
        board.Spots[tx, ty].gobjTransform[pieceindex].transform.position = new Vector3(convx, convy, transformlayer);
        board.Spots[tx, ty].gobjTransform[pieceindex].transform.localScale = new Vector3(board.Spots[tx, ty].transformscale, board.Spots[tx, ty].transformscale, 1.0f);
        board.Spots[tx, ty].gobjTransform[pieceindex].GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, board.Spots[tx, ty].transformalpha);
        pieceindex = 1;
        convertscreentodisplayxy(board.Spots[tx, ty].scrxloc + board.Spots[tx, ty].transformoffset, board.Spots[tx, ty].scryloc, 1.0f);
        board.Spots[tx, ty].gobjTransform[pieceindex].transform.position = new Vector3(convx, convy, transformlayer);
        board.Spots[tx, ty].gobjTransform[pieceindex].transform.localScale = new Vector3(board.Spots[tx, ty].transformscale, board.Spots[tx, ty].transformscale, 1.0f);
        board.Spots[tx, ty].gobjTransform[pieceindex].GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, board.Spots[tx, ty].transformalpha);
    }

    /// <summary>
    /// Intro fade in three equal phases of introlength/3 seconds: state 0 fades in, state 1 holds,
    /// state 2 fades out, and reaching state 3 leaves the intro. For example, with introlength 3,
    /// each phase lasts 1 s and alpha changes by 1 per second.
    /// </summary>
    private void handleintrofade()
    {
        introfadetime -= Time.deltaTime;
        if (introfadestate == 0)
        {
            introfadealpha += (1.0f / (introlength / 3.0f)) * Time.deltaTime;
            if (introfadealpha > 1.0f)
                introfadealpha = 1.0f;
        }
        if (introfadestate == 2)
        {
            introfadealpha -= (1.0f / (introlength / 3.0f)) * Time.deltaTime;
            if (introfadealpha < 0.0f)
                introfadealpha = 0.0f;
        }
        // When a phase expires, the timer is refilled with a whole phase and any overshoot is
        // dropped.
        if (introfadetime < 0.0f)
        {
            introfadestate++;
            introfadetime = introlength / 3.0f;
            if (introfadestate == 3)
            {
                // The return skips recolouring objects that leaveintroscreen has just deactivated.
                leaveintroscreen();
                return;
            }
        }
        gobjIntroSplash.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, introfadealpha);
        gobjIntroText.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, introfadealpha);
    }
    /// <summary>
    /// Hides the intro, then brings up the background and main menu, and only after that runs
    /// FBInit and initads.
    /// </summary>
    private void leaveintroscreen()
    {
        clearintroscreen();
        turnonbackground();
        initmainmenu();

        FBInit();

        initads();
    }
    private void clearintroscreen()
    {
        gobjIntroSplash.SetActive(false);
        gobjIntroText.SetActive(false);
    }

    /// <summary>
    /// Tests whether shuffling the plain pieces could give a playable board. Candidates are active,
    /// idle, basic pieces with a colour below 8 and no overlay or block; their colours go into
    /// shufflecolor and they are marked pieceshuffleidle. Each attempt deals the colours at random
    /// onto the same spots in the temp grids and tests the result. The board keeps its pieces; only
    /// the statuses, the shuffleindex values and the shufflenew arrays change.
    /// </summary>
    private bool isthereashuffle(MVBoard board)
    {
        // shufflecount serves as the next free index into shufflecolor and as each spot's
        // shuffleindex.
        shufflecount = 0;
        for (int x = 0; x < 11; x++)
        {
            for (int y = 0; y < 11; y++)
            {
                if (board.Spots[x, y].active && board.Spots[x, y].status == pieceidle && board.Spots[x, y].item < 8 && board.Spots[x, y].itemtype == itemtypebasic && !(board.Spots[x, y].overactive) && !(board.Spots[x, y].blockactive))
                {
                    shufflecolor[shufflecount] = board.Spots[x, y].item;
                    board.Spots[x, y].shuffleindex = shufflecount;
                    shufflecount++;
                    board.Spots[x, y].status = pieceshuffleidle;
                }
            }
        }
        // With fewer than two candidates there is nothing to rearrange, so the test fails
        // immediately.
        if (shufflecount < 2)
            return false;

        bool foundamatch = false;
        int tindex;
        int swapattempts = maxshuffleattempts;
        while (swapattempts > 0)
        {
            for (tindex = 0; tindex < shufflecount; tindex++)
            {
                // The used flags are cleared on every attempt so that each collected colour is
                // dealt exactly once.
                shuffleused[tindex] = false;
            }
            for (int x = 0; x < 11; x++)
            {
                for (int y = 0; y < 11; y++)
                {
                    bool validspot = false;
                    // A spot takes part if it is active and unblocked, and either has no overlay
                    // or has one that overcanmatch marks as matchable.
                    if (board.Spots[x, y].active && !board.Spots[x, y].blockactive)
                    {
                        if (!board.Spots[x, y].overactive)
                        {
                            validspot = true;
                        }
                        else if (board.Spots[x, y].overactive && overcanmatch[board.Spots[x, y].over] == 1)
                        {
                            validspot = true;
                        }
                    }
                    if (validspot)
                    {
                        if (board.Spots[x, y].status == pieceshuffleidle)
                        {
                            tempgridactive[x, y] = true;
                            tempgridover[x, y] = false;
                            tempgriditem[x, y] = 8;
                            tempgridPU[x, y] = itemtypebasic;
                            // Starts at a random colour and probes forward, wrapping to 0, until
                            // it finds an unused one. The number of spots reaching here equals
                            // shufflecount, so an unused colour always exists. For example, with 4
                            // colours where 2 and 3 are used, a start at 2 steps to 3 and then
                            // wraps to 0.
                            tindex = UnityEngine.Random.Range(0, shufflecount);
                            while (true)
                            {
                                if (!shuffleused[tindex])
                                    break;
                                tindex++;
                                if (tindex >= shufflecount)
                                    tindex = 0;
                            }
                            tempgriditem[x, y] = shufflecolor[tindex];
                            shuffleused[tindex] = true;
                            // Records, for each colour index, which spot it was dealt to in this
                            // attempt.
                            shufflenewx[tindex] = x;
                            shufflenewy[tindex] = y;
                        }
                        else if (board.Spots[x, y].overactive && overcanmatch[board.Spots[x, y].over] == 1)
                        {
                            tempgridactive[x, y] = true;
                            tempgridover[x, y] = board.Spots[x, y].overactive;
                            tempgriditem[x, y] = board.Spots[x, y].item;
                            tempgridPU[x, y] = board.Spots[x, y].itemtype;
                        }
                        else
                        {
                            tempgridactive[x, y] = false;
                        }
                    }
                    else
                    {
                        tempgridactive[x, y] = false;
                    }
                }
            }
            // A layout is accepted only if tempfindamatch returns false and checktempmatch then
            // reports true for some cell and neighbour. The loops cover rows and columns 1 to 9 so
            // that the ±1 neighbours stay inside the 11 by 11 grid.
            if (!tempfindamatch())
            {
                for (int x = 1; x < 10; x++)
                {
                    for (int y = 1; y < 10; y++)
                    {
                        if (tempgridactive[x, y] && !tempgridover[x, y])
                        {
                            if (checktempmatch(x, y, x - 1, y))
                                foundamatch = true;
                            if (checktempmatch(x, y, x + 1, y))
                                foundamatch = true;
                            if (checktempmatch(x, y, x, y - 1))
                                foundamatch = true;
                            if (checktempmatch(x, y, x, y + 1))
                                foundamatch = true;
                        }
                    }
                }
            }
            if (foundamatch)
            {
                break;
            }
            // A success breaks out before this decrement, so swapattempts stays above zero and the
            // result is true.
            swapattempts--;
        }
        // Candidate spots are returned to idle whether or not a layout was found.
        for (int x = 0; x < 11; x++)
        {
            for (int y = 0; y < 11; y++)
            {
                if (board.Spots[x, y].active && board.Spots[x, y].status == pieceshuffleidle)
                {
                    board.Spots[x, y].status = pieceidle;
                }
            }
        }
        if (swapattempts <= 0)
            return false;
        return true;
    }

    /// <summary>
    /// Applies one hit to a spot. powerflagblocks lets the hit break overlays, blocks, empties and
    /// poison; powerflagitems lets it break overlays and clear idle pieces. A pin is never removed
    /// here; only its overlay can be stripped, and only by a blocks hit.
    /// </summary>
    private void destroypiece(MVBoard board, int tx, int ty, int powerflags, int power, bool addgoop)
    {
        if (board.Spots[tx, ty].active && board.Spots[tx, ty].item == itempin)
        {
            if ((powerflags & powerflagblocks) != 0)
            {
                if (board.Spots[tx, ty].overactive)
                {
                    handleremoveover(board, tx, ty, power);
                }
            }
            return;
        }

        if ((powerflags & powerflagblocks) != 0)
        {
            // An overlay that cannot match absorbs the whole hit, and so does a block; in both
            // cases nothing beneath is touched.
            if (board.Spots[tx, ty].overactive && overcanmatch[board.Spots[tx, ty].over] == 0)
            {
                handleremoveover(board, tx, ty, power);
                return;
            }
            if (board.Spots[tx, ty].blockactive)
            {
                handleremoveblock(board, tx, ty, power);
                return;
            }

            // On web boards, an open spot is checked for a spider before any piece is removed.
            if (board.Type == boardtypeweb && board.Spots[tx, ty].wall == wallisopen)
            {
                checkdestroyspider(board, tx, ty);
            }

            // An idle empty spot is cleared and scores hitemptyscore times board.Mult, with an
            // effect and a sound; it returns before the goop and item passes.
            if (board.Spots[tx, ty].active && board.Spots[tx, ty].item == itemempty && board.Spots[tx, ty].status == pieceidle)
            {
                board.Spots[tx, ty].status = piecedelay;
                board.Spots[tx, ty].itemtype = itemtypebasic;
                board.Spots[tx, ty].timer = piecedelaytimeset;
                board.Spots[tx, ty].marked = 0;
                board.Spots[tx, ty].gobjP.SetActive(false);
                createscorepopup(board, tx, ty, hitemptyscore, board.Mult, true);
                createeffect(-1, potioneffects[board.Spots[tx, ty].item], board.Spots[tx, ty].scrxloc, board.Spots[tx, ty].scryloc, effectslayer);
                killPUeffects(board, tx, ty);
                playsound((int)audiofx.hitempty_SINGLE);
                checkreleasecharm(board, tx, ty, powerflags);
                return;
            }
            else if (board.Spots[tx, ty].active && board.Spots[tx, ty].item == itempoison && board.Spots[tx, ty].status == pieceidle)
            {
                board.Spots[tx, ty].status = piecedelay;
                board.Spots[tx, ty].itemtype = itemtypebasic;
                board.Spots[tx, ty].timer = piecedelaytimeset;
                board.Spots[tx, ty].marked = 0;
                board.Spots[tx, ty].gobjP.SetActive(false);
                createscorepopup(board, tx, ty, hitpoisonscore, board.Mult, true);
                createeffect(-1, potioneffects[board.Spots[tx, ty].item], board.Spots[tx, ty].scrxloc, board.Spots[tx, ty].scryloc, effectslayer);
                killPUeffects(board, tx, ty);
                createpoisonspiritfloat(board, tx, ty);

                checkreleasecharm(board, tx, ty, powerflags);
                return;
            }
        }

        // Goop is added before the item pass, and only on open spots when addgoop is set; splash
        // neighbours always pass false.
        if (board.Spots[tx, ty].wall == wallisopen && addgoop)
        {
            addgooptopiece(board, tx, ty);
        }

        if ((powerflags & powerflagitems) != 0)
        {
            // Under an items hit, any overlay, matchable or not, absorbs the hit and returns. A
            // remove layer is handled, but the piece beneath is still cleared below.
            if (board.Spots[tx, ty].overactive)
            {
                handleremoveover(board, tx, ty, power);
                return;
            }
            else if (board.Spots[tx, ty].removeactive)
            {
                handleremoveremove(board, tx, ty, power);
            }
        }

        if ((powerflags & powerflagitems) != 0)
        {
            if (board.Spots[tx, ty].active && board.Spots[tx, ty].status == pieceidle)
            {
                if (board.Type == boardtypepotions)
                {
                    // On potion boards, each colour piece counts toward every bottle that still
                    // needs pieces and is either colour 8 or the piece's colour; continue only
                    // moves on to the next bottle, so one piece can fill several. For example,
                    // bottles of colour {2, 8, 5} with {3, 1, 0} left, hit by colour 2, end with
                    // {2, 0, 0}.
                    if (board.Spots[tx, ty].item < 8)
                    {
                        for (int i = 0; i < board.BottleCount; i++)
                        {
                            if (board.BottlesLeft[i] > 0)
                            {
                                if (board.BottlesColor[i] == 8)
                                {
                                    board.BottlesLeft[i]--;
                                    continue;
                                }
                                if (board.BottlesColor[i] == board.Spots[tx, ty].item)
                                {
                                    board.BottlesLeft[i]--;
                                    continue;
                                }
                            }
                        }//for bottles
                        showbottlefill(board);
                    }
                }

                // The common removal: the piece enters the delay state for piecedelaytimeset,
                // loses its mark and sprite, and shows the effect for its colour.
                board.Spots[tx, ty].status = piecedelay;
                board.Spots[tx, ty].itemtype = itemtypebasic;
                board.Spots[tx, ty].timer = piecedelaytimeset;
                board.Spots[tx, ty].marked = 0;
                board.Spots[tx, ty].gobjP.SetActive(false);
                createeffect(-1, potioneffects[board.Spots[tx, ty].item], board.Spots[tx, ty].scrxloc, board.Spots[tx, ty].scryloc, effectslayer);
                killPUeffects(board, tx, ty);
                checkreleasecharm(board, tx, ty, powerflags);
            }
        }
    }

    /// <summary>
    /// Releases a hidden charm only on an items hit where the spot has no block and no overlay, and
    /// either no remove layer or a remove layer whose id is removegoopID.
    /// </summary>
    private void checkreleasecharm(MVBoard board, int tx, int ty, int powerflags)
    {
        if (board.Spots[tx, ty].hiddenactive)
        {
            if ((powerflags & powerflagitems) != 0)
            {
                if (!board.Spots[tx, ty].blockactive && !board.Spots[tx, ty].overactive)
                {
                    if (!board.Spots[tx, ty].removeactive)
                    {
                        createspecialhidden(board, tx, ty);
                    }
                    if (board.Spots[tx, ty].removeactive && board.Spots[tx, ty].remove == removegoopID)
                    {
                        createspecialhidden(board, tx, ty);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hits the centre spot with the given flags, then its four orthogonal neighbours (up, left,
    /// right, down) with blocks-only power and no goop.
    /// </summary>
    private void destroypiecewithsplash(MVBoard board, int tx, int ty, int powerflags, int power, bool addgoop)
    {
        destroypiece(board, tx, ty, powerflags, power, addgoop);
        destroypiece(board, tx, ty - 1, powerflagblocks, power, false);
        destroypiece(board, tx - 1, ty, powerflagblocks, power, false);
        destroypiece(board, tx + 1, ty, powerflagblocks, power, false);
        destroypiece(board, tx, ty + 1, powerflagblocks, power, false);
    }

    /// <summary>
    /// Copies LevelID and LevelData from the JSON into EditBoard when present; a missing key leaves
    /// the old value in place. Then it opens the editor.
    /// </summary>
    private void initlistleveledit(JSONObject jobj)
    {
        deactivatelistlevel();
        if (!jobj.isNull("LevelID"))
            EditBoard.LevelID = (int)jobj.getInt("LevelID");
        if (!jobj.isNull("LevelData"))
            EditBoard.BoardPacked = jobj.getString("LevelData");
        initeditor(false, true);
    }

    /// <summary>
    /// Opens the level info panel for DownloadBoard. Scale starts at the small final values and
    /// position starts at the list entry, ready to grow toward the screen centre (wxsize/2,
    /// wysize/2). The list box underneath is hidden while the panel is open.
    /// </summary>
    private void initlistlevelinfo()
    {
        gamestate = gamestatelistlevelinfo;
        listlevelinfostatus = listlevelinfostatusgrow;
        listlevelinfoscalex = listlevelinfoscalexfinal;
        listlevelinfoscaley = listlevelinfoscaleyfinal;
        listlevelinfoxlocstart = listlevelinfoxloc;
        listlevelinfoylocstart = listlevelinfoyloc;
        listlevelinfoxlocfinal = wxsize / 2f;
        listlevelinfoylocfinal = wysize / 2f;

        listlevelinfotimer = listlevelinfotimerset;
        unpackboard(DownloadBoard);
        activatelistlevelinfo(DownloadBoard);
        gobjListBox[listlevelinfoindex, 0].SetActive(false);
    }

    /// <summary>
    /// Starts the shrink back to the list entry's slot, whose y includes listyloccurrent; the fade
    /// object is hidden at once instead of at the end.
    /// </summary>
    private void cancellistlevelinfo()
    {
        listlevelinfostatus = listlevelinfostatusshrink;
        listlevelinfoxlocstart = listlevelinfoxloc;
        listlevelinfoylocstart = listlevelinfoyloc;
        listlevelinfoxlocfinal = listxloc[listlevelinfoindex];
        listlevelinfoylocfinal = listyloc[listlevelinfoindex] + listyloccurrent;
        listlevelinfotimer = listlevelinfotimerset;

        gobjFadeMisc.SetActive(false);
    }

    private void playlistlevelinfo()
    {
        deactivatelistlevel();
        deactivatelistlevelinfo();
        initmatchplay(listlevelplayfrom, DownloadBoard);
    }

    /// <summary>
    /// Animates the panel linearly over listlevelinfotimerset seconds, adding each frame a
    /// deltaTime-sized share of the total change. For example, with 0.25 s to go from x 100 to x
    /// 400, x moves 1200 per second, or 24 in a 0.02 s frame. On expiry the values are snapped to
    /// their exact targets, which removes the drift left by frame-sized steps.
    /// </summary>
    private void handlelistlevelinfo()
    {
        float delta;
        if (listlevelinfostatus == listlevelinfostatusgrow)
        {
            listlevelinfotimer -= Time.deltaTime;
            delta = ((1.0f - listlevelinfoscalexfinal) / listlevelinfotimerset) * Time.deltaTime;
            listlevelinfoscalex += delta;
            delta = ((1.0f - listlevelinfoscaleyfinal) / listlevelinfotimerset) * Time.deltaTime;
            listlevelinfoscaley += delta;
            delta = ((listlevelinfoxlocfinal - listlevelinfoxlocstart) / listlevelinfotimerset) * Time.deltaTime;
            listlevelinfoxloc += delta;
            delta = ((listlevelinfoylocfinal - listlevelinfoylocstart) / listlevelinfotimerset) * Time.deltaTime;
            listlevelinfoyloc += delta;
            if (listlevelinfotimer < 0.0f)
            {
                listlevelinfostatus = listlevelinfostatusnone;
                listlevelinfoxloc = listlevelinfoxlocfinal;
                listlevelinfoyloc = listlevelinfoylocfinal;
                listlevelinfoscalex = 1.0f;
                listlevelinfoscaley = 1.0f;
                gobjFadeMisc.SetActive(true);
            }
        }
        // Ends back in the level list with the panel deactivated and the list box shown again; the
        // return skips placing a panel that is no longer active.
        if (listlevelinfostatus == listlevelinfostatusshrink)
        {
            listlevelinfotimer -= Time.deltaTime;
            delta = ((1.0f - listlevelinfoscalexfinal) / listlevelinfotimerset) * Time.deltaTime;
            listlevelinfoscalex -= delta;
            delta = ((1.0f - listlevelinfoscaleyfinal) / listlevelinfotimerset) * Time.deltaTime;
            listlevelinfoscaley -= delta;
            delta = ((listlevelinfoxlocfinal - listlevelinfoxlocstart) / listlevelinfotimerset) * Time.deltaTime;
            listlevelinfoxloc += delta;
            delta = ((listlevelinfoylocfinal - listlevelinfoylocstart) / listlevelinfotimerset) * Time.deltaTime;
            listlevelinfoyloc += delta;
            if (listlevelinfotimer < 0.0f)
            {
                listlevelinfostatus = listlevelinfostatusnone;
                listlevelinfoxloc = listlevelinfoxlocfinal;
                listlevelinfoyloc = listlevelinfoylocfinal;
                listlevelinfoscalex = listlevelinfoscalexfinal;
                listlevelinfoscaley = listlevelinfoscaleyfinal;
                gamestate = gamestatelistlevels;
                deactivatelistlevelinfo();
                gobjListBox[listlevelinfoindex, 0].SetActive(true);
                return;
            }
        }

        // The same shrink, but on completion it also calls loadmoreby for DownloadBoard.
        if (listlevelinfostatus == listlevelinfostatusshrinkmoreby)
        {
            listlevelinfotimer -= Time.deltaTime;
            delta = ((1.0f - listlevelinfoscalexfinal) / listlevelinfotimerset) * Time.deltaTime;
            listlevelinfoscalex -= delta;
            delta = ((1.0f - listlevelinfoscaleyfinal) / listlevelinfotimerset) * Time.deltaTime;
            listlevelinfoscaley -= delta;
            delta = ((listlevelinfoxlocfinal - listlevelinfoxlocstart) / listlevelinfotimerset) * Time.deltaTime;
            listlevelinfoxloc += delta;
            delta = ((listlevelinfoylocfinal - listlevelinfoylocstart) / listlevelinfotimerset) * Time.deltaTime;
            listlevelinfoyloc += delta;
            if (listlevelinfotimer < 0.0f)
            {
                listlevelinfostatus = listlevelinfostatusnone;
                listlevelinfoxloc = listlevelinfoxlocfinal;
                listlevelinfoyloc = listlevelinfoylocfinal;
                listlevelinfoscalex = listlevelinfoscalexfinal;
                listlevelinfoscaley = listlevelinfoscaleyfinal;
                gamestate = gamestatelistlevels;
                deactivatelistlevelinfo();
                gobjListBox[listlevelinfoindex, 0].SetActive(true);

                loadmoreby(DownloadBoard);
                return;
            }
        }
        // Runs every frame while the panel is open, including when no animation status is set.
        convertscreentodisplayxy(listlevelinfoxloc, listlevelinfoyloc, 1.0f);
        gobjListLevelInfo.transform.position = new Vector3(convx, convy, listlevelinfolayer);
        gobjListLevelInfo.transform.localScale = new Vector3(listlevelinfoscalex, listlevelinfoscaley, 1.0f);
    }

    /// <summary>
    /// Every exit from play first cleans up misc objects, game info and the game board. Here the
    /// play board's flags are copied into EditBoard before packing, so the packed editor level
    /// carries them.
    /// </summary>
    private void exitplaytoeditor()
    {
        cleanupmisc(GameBoard);
        deactivategameinfo();
        deactivategameboard(GameBoard);

        updateboardflags(EditBoard, GameBoard);
        packboard(EditBoard, false);
        initeditor(false, true);
    }
    private void exitplaytomap()
    {
        cleanupmisc(GameBoard);
        deactivategameinfo();
        deactivategameboard(GameBoard);

        initgamemap();
    }
    private void exitplaytomainmenu()
    {
        cleanupmisc(GameBoard);
        deactivategameinfo();
        deactivategameboard(GameBoard);
        initmainmenu();
    }
    /// <summary>
    /// Restarts the menu music, copies the play result flags into DownloadBoard, and repacks it
    /// before reopening the list.
    /// </summary>
    private void exitplaytolistlevel()
    {
        playmusic(soundidmusicmenu, 0.2f, true);
        cleanupmisc(GameBoard);
        deactivategameinfo();
        deactivategameboard(GameBoard);

        updateboardflags(DownloadBoard, GameBoard);
        packboard(DownloadBoard, false);
        initlistlevel(null);
    }

    private void exitplaytolistlevelsaved()
    {
        playmusic(soundidmusicmenu, 0.2f, true);
        cleanupmisc(GameBoard);
        deactivategameinfo();
        deactivategameboard(GameBoard);

        updateboardflags(DownloadBoard, GameBoard);
        packboard(DownloadBoard, false);
        initlistlevelfromsaved();
    }

    /// <summary>
    /// Copies only Touched, Completed and Solved; no other board data is transferred.
    /// </summary>
    private void updateboardflags(MVBoard destboard, MVBoard srcboard)
    {
        destboard.Touched = srcboard.Touched;
        destboard.Completed = srcboard.Completed;
        destboard.Solved = srcboard.Solved;
    }

    private void initexiteditor()
    {
        turnoffbuildmenu();
        deactivateoptionsmenu();
        removeboardandspots(EditBoard);
        initmainmenu();
    }

    /// <summary>
    /// Tears down and removes GameBoard, then restarts play from PlayFromBoard using the saved
    /// gamestateplayfrom.
    /// </summary>
    private void retrytestboard()
    {
        cleanupmisc(GameBoard);
        deactivategameinfo();
        deactivategameboard(GameBoard);

        turnoffbuildmenu();
        deactivateoptionsmenu();
        removeboardandspots(GameBoard);
        initmatchplay(gamestateplayfrom, PlayFromBoard);
    }

    /// <summary>
    /// Destroys score popups, the objects of all 81 Specials slots, and each spot's misc and doll
    /// objects. Each reference is set to null after destruction, so later null checks see the
    /// object as gone.
    /// </summary>
    private void cleanupmisc(MVBoard board)
    {
        destroyscores();
        int tx;
        int ty;
        for (int i = 0; i < 81; i++)
        {
            if (Specials[i] != null)
            {
                if (Specials[i].active)
                {
                    Specials[i].active = false;
                    UnityEngine.Object.Destroy(Specials[i].gobj);
                    Specials[i].gobj = null;

                    if (Specials[i].gobjWeb != null)
                    {
                        UnityEngine.Object.Destroy(Specials[i].gobjWeb);
                        Specials[i].gobjWeb = null;
                    }
                }
            }
        }//for

        // Every spot's misc status is reset and its effects are killed, even on spots where
        // miscactive is false.
        for (ty = 0; ty < 11; ty++)
        {
            for (tx = 0; tx < 11; tx++)
            {
                board.Spots[tx, ty].miscstatus = miscnone;
                killPUeffects(board, tx, ty);
                if (board.Spots[tx, ty].miscactive)
                {
                    board.Spots[tx, ty].miscactive = false;
                    if (board.Spots[tx, ty].gobjMisc != null)
                    {
                        UnityEngine.Object.Destroy(board.Spots[tx, ty].gobjMisc);
                        board.Spots[tx, ty].gobjMisc = null;
                    }
                }
                if (board.Spots[tx, ty].gobjDoll != null)
                {
                    UnityEngine.Object.Destroy(board.Spots[tx, ty].gobjDoll);
                    board.Spots[tx, ty].gobjDoll = null;
                }
            }
        }//for
        if (gobjSpecialSpirit != null)
        {
            UnityEngine.Object.Destroy(gobjSpecialSpirit);
            gobjSpecialSpirit = null;
        }
    }

    /// <summary>
    /// Collects a pin that has reached the bottom: an idle pin counts when every cell below it down
    /// to row 10 is a wall. For example, a pin at row 7 with walls at rows 8, 9 and 10 passes the
    /// first test, y then runs 9, 10, 11, and the pin is collected.
    /// </summary>
    private void checkpinsatbottom(MVBoard board)
    {
        for (int ty = 0; ty < 11; ty++)
        {
            for (int tx = 0; tx < 11; tx++)
            {
                if (board.Spots[tx, ty].active && board.Spots[tx, ty].status == pieceidle && board.Spots[tx, ty].item == itempin && board.Spots[tx, ty + 1].wall == walliswall)
                {
                    int y = ty + 2;
                    while (y != 11)
                    {
                        if (board.Spots[tx, y].wall != walliswall)
                            break;
                        y++;
                    }
                    if (y == 11)
                    {
                        // The pin is cleared like any removed piece and then handed to
                        // initfoundpin.
                        board.Spots[tx, ty].status = piecedelay;
                        board.Spots[tx, ty].itemtype = itemtypebasic;
                        board.Spots[tx, ty].timer = piecedelaytimeset;
                        board.Spots[tx, ty].marked = 0;
                        board.Spots[tx, ty].gobjP.SetActive(false);
                        killPUeffects(board, tx, ty);
                        initfoundpin(board, tx, ty);
                    }
                }//if active
            }//for
        }//for
    }

    /// <summary>
    /// Reports whether another pin should appear on a pins board. For example, with Pins 3,
    /// pinsfound 1 and one pin still on the board, the count is 2, which is below 3, so the result
    /// is true.
    /// </summary>
    private bool checkneedtospawnpin(MVBoard board)
    {
        if (board.Type != boardtypepins)
            return false;
        // Pins that are still on the board count, but not one already found and waiting to go.
        int n = board.pinsfound;
        for (int ty = 0; ty < 11; ty++)
        {
            for (int tx = 0; tx < 11; tx++)
            {
                if (board.Spots[tx, ty].active && board.Spots[tx, ty].item == itempin && board.Spots[tx, ty].status != piecedelay)
                    n++;
            }
        }
        return n < board.Pins;
    }

}//class
