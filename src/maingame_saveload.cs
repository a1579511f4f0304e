/*
 * Runs two of the power-up merges, shows score popups, keeps the running score, sets default game
 * data, and drives the save and load lists for editor and play boards. Each merge empties both
 * spots, then takes a free Specials slot, fills it with explosion state, and builds its sprite and
 * a spirit prefab; if no slot is free, only the emptied spots remain. createscorepopup always ends
 * in updatescore, which adds score times multiplier to board.Score. Each list screen follows one
 * order: an init method creates the Load_Save_List prefab and sets gamestate, then an update
 * method fills ten slots from gamedata, and a confirm popup records the chosen slot in
 * boardlistindex.
 */
using UnityEngine;
using Facebook.Unity;
using System;
using UnityEngine.Purchasing;
public partial class maingame : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Combines the pieces at (matchx1, matchy1) and (matchx2, matchy2): both spots end inactive
    /// and idle, and an explosion3 special is spawned at the second spot, together with a
    /// Special_Spirit_3 object that starts just past the right edge.
    /// </summary>
    void mergePUspecial4(MVBoard board, int matchx1, int matchy1, int matchx2, int matchy2, bool addgoop)
    {
        // Both movement flags are raised before the board is changed, so the rest of the game sees
        // pieces in motion while the explosion runs.
        piecesstillmoving = true;
        piecesstillmoving2 = true;

        // Moves the first piece's screen position back to where it was before the swap drag.
        board.Spots[matchx1, matchy1].scrxloc = board.Spots[matchx1, matchy1].oldxloc;
        board.Spots[matchx1, matchy1].scryloc = board.Spots[matchx1, matchy1].oldyloc;

        //if both pieces are special pieces
        if (board.Spots[matchx1, matchy1].item == itemspecial2 && board.Spots[matchx1, matchy1].itemtype == itemtypespecial2)
        {
            //move pieces first
            MVSpot temp = new MVSpot();
            // A three-way swap through a scratch MVSpot exchanges whatever fields limitswapcopyto
            // copies; copying spot1 into spot2 directly would overwrite spot2's values before they
            // could be moved back into spot1.
            board.Spots[matchx2, matchy2].limitswapcopyto(temp);
            board.Spots[matchx1, matchy1].limitswapcopyto(board.Spots[matchx2, matchy2]);
            temp.limitswapcopyto(board.Spots[matchx1, matchy1]);
        }

        // The popup is placed on the second spot and uses the board multiplier, so the added score
        // is usespecial2special2score times board.Mult, or times 1 when Mult is 0.
        createscorepopup(board, matchx2, matchy2, usespecial2special2score, board.Mult, true);

        // The second spot is marked with the special4 status before being deactivated below, so
        // anything reading status between these steps sees the merge.
        board.Spots[matchx2, matchy2].status = piecemarkedspecial4;
        board.Spots[matchx2, matchy2].pulse = 0.0f;
        board.Spots[matchx2, matchy2].gobjP.transform.position = new Vector3(convx, convy, specialslayer-10);
        board.Spots[matchx2, matchy2].matchitem = -1;

        board.Spots[matchx1, matchy1].active = false;
        board.Spots[matchx1, matchy1].status = pieceidle;
        board.Spots[matchx1, matchy1].gobjP.SetActive(false);
        killPUeffects(board, matchx1, matchy1);

        board.Spots[matchx2, matchy2].active = false;
        board.Spots[matchx2, matchy2].status = pieceidle;
        board.Spots[matchx2, matchy2].gobjP.SetActive(false);
        killPUeffects(board, matchx2, matchy2);

        // A return of -1 means no special slot is free; the pieces are still removed, but no
        // explosion, spirit or sound follows.
        int specialindex = getspecialindex();
        if (specialindex != -1)
        {
            Specials[specialindex].active = true;
            Specials[specialindex].status = specialexplosion3;
            Specials[specialindex].state = explosionstate0;
            Specials[specialindex].movespeed = speciallinemovespeed;
            Specials[specialindex].xloc = matchx2;
            Specials[specialindex].yloc = matchy2;
            Specials[specialindex].alpha = 1.0f;
            Specials[specialindex].alpha2 = 0.0f;
            Specials[specialindex].scale = 1.0f;
            Specials[specialindex].scale2 = 1.0f;
            Specials[specialindex].animframe = 0;
            Specials[specialindex].timer = explosion3movetime;
            // addgoop is reset first so that a reused slot does not keep a value from its last
            // use; it becomes true only when the second spot has an active remove layer equal to
            // removegoopID.
            Specials[specialindex].addgoop = false;
            if (board.Spots[matchx2, matchy2].removeactive == true && board.Spots[matchx2, matchy2].remove == removegoopID)
            {
                Specials[specialindex].addgoop = true;
            }
            // itemextra is read here, after the spot was deactivated, because the deactivation
            // above leaves that field unchanged.
            Specials[specialindex].hiddenitem = board.Spots[matchx2, matchy2].itemextra;

            // The start position is copied from the second spot's screen coordinates, which are
            // read back through the special's own xloc and yloc.
            Specials[specialindex].scrxloc = board.Spots[Specials[specialindex].xloc, Specials[specialindex].yloc].scrxloc;
            // tempxloc and tempyloc hold the distance from the spot to a point at
            // gameboardscreenx, 100 units past gameboardscreeny; for example, with
            // gameboardscreenx 400 and a spot at scrxloc 250, tempxloc is 150.
            Specials[specialindex].tempxloc = gameboardscreenx - board.Spots[Specials[specialindex].xloc, Specials[specialindex].yloc].scrxloc;
            Specials[specialindex].scryloc = board.Spots[Specials[specialindex].xloc, Specials[specialindex].yloc].scryloc;
            Specials[specialindex].tempyloc = gameboardscreeny + 100 - board.Spots[Specials[specialindex].xloc, Specials[specialindex].yloc].scryloc;
            Specials[specialindex].scrzloc = spiderlayer;

            //destroy any if any exist
            if (Specials[specialindex].gobj != null)
            {
                Destroy(Specials[specialindex].gobj);
                Specials[specialindex].gobj = null;
            }

            //rebuild if it is now destroyed
            if (Specials[specialindex].gobj == null)
            {
                Specials[specialindex].gobj = new GameObject();
                Specials[specialindex].gobj.name = "Special Explosion3";
                Specials[specialindex].gobj.AddComponent<SpriteRenderer>();
                Specials[specialindex].gobj.GetComponent<SpriteRenderer>().sprite = new Sprite();
            }

            // The real sprite replaces the placeholder, and the colour is set to full opaque
            // white.
            Specials[specialindex].gobj.GetComponent<SpriteRenderer>().sprite = spritepieces[itemspecial2];
            Specials[specialindex].gobj.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
            // convertscreentodisplayxy leaves its result in convx and convy, which the next line
            // reads; the call must come first or the object is placed at the previous conversion's
            // result.
            convertscreentodisplayxy(Specials[specialindex].scrxloc, Specials[specialindex].scryloc, 1.0f);
            Specials[specialindex].gobj.transform.position = new Vector3(convx, convy, specialslayer);
            Specials[specialindex].gobj.transform.localScale = new Vector3(Specials[specialindex].scale, Specials[specialindex].scale, 1.0f);

            // The spirit is loaded by resource path, so the prefab must exist at
            // prefab/Special_Spirit_3; the reference in gobjSpecialSpirit is replaced on each
            // call.
            gobjSpecialSpirit = Instantiate(Resources.Load("prefab/Special_Spirit_3", typeof(GameObject))) as GameObject;
            gobjSpecialSpirit.transform.localScale = new Vector3(Specials[specialindex].scale2, Specials[specialindex].scale2, 1.0f);
            // The spirit's start point is half its rendered width past rightedge, so it begins
            // fully off-screen on the right, at half of wysize vertically.
            Specials[specialindex].lastscrxloc = rightedge + gobjSpecialSpirit.GetComponent<Renderer>().bounds.size.x / 2;
            Specials[specialindex].lastscryloc = wysize / 2;
            convertscreentodisplayxy(Specials[specialindex].lastscrxloc, Specials[specialindex].lastscryloc, 1.0f);
            gobjSpecialSpirit.transform.position = new Vector3(convx, convy, specialslayer);
            // alpha2 is 0 at this point, so the spirit is created fully transparent.
            gobjSpecialSpirit.GetComponent<Renderer>().material.color = new Color(1, 1, 1, Specials[specialindex].alpha2);

            playsound(soundidmimicmimic);
        }
    }

    /// <summary>
    /// Same flow as mergePUspecial4, but it spawns an explosion2 special with the itemspecial1
    /// sprite, scores usespecial1special2score, does not swap the two spots first, and places
    /// Special_Spirit_2 over the board instead of off the right edge.
    /// </summary>
    void mergePUspecial5(MVBoard board, int matchx1, int matchy1, int matchx2, int matchy2, bool addgoop)
    {
        piecesstillmoving = true;
        piecesstillmoving2 = true;

        board.Spots[matchx1, matchy1].scrxloc = board.Spots[matchx1, matchy1].oldxloc;
        board.Spots[matchx1, matchy1].scryloc = board.Spots[matchx1, matchy1].oldyloc;

        createscorepopup(board, matchx2, matchy2, usespecial1special2score, board.Mult, true);

        board.Spots[matchx2, matchy2].status = piecemarkedspecial5;
        board.Spots[matchx2, matchy2].pulse = 0.0f;
        board.Spots[matchx2, matchy2].gobjP.transform.position = new Vector3(convx, convy, specialslayer - 10);
        board.Spots[matchx2, matchy2].matchitem = -1;

        board.Spots[matchx1, matchy1].active = false;
        board.Spots[matchx1, matchy1].status = pieceidle;
        board.Spots[matchx1, matchy1].gobjP.SetActive(false);
        killPUeffects(board, matchx1, matchy1);

        board.Spots[matchx2, matchy2].active = false;
        board.Spots[matchx2, matchy2].status = pieceidle;
        board.Spots[matchx2, matchy2].gobjP.SetActive(false);
        killPUeffects(board, matchx2, matchy2);

        //add explosion via the specials system
        int specialindex = getspecialindex();
        if (specialindex != -1)
        {
            Specials[specialindex].active = true;
            Specials[specialindex].status = specialexplosion2;
            Specials[specialindex].state = explosionstate0;
            Specials[specialindex].movespeed = speciallinemovespeed;
            Specials[specialindex].xloc = matchx2;
            Specials[specialindex].yloc = matchy2;
            Specials[specialindex].addgoop = false;
            if (board.Spots[matchx2, matchy2].removeactive == true && board.Spots[matchx2, matchy2].remove == removegoopID)
            {
                Specials[specialindex].addgoop = true;
            }
            Specials[specialindex].hiddenitem = board.Spots[matchx2, matchy2].itemextra;
            Specials[specialindex].alpha = 1.0f;
            Specials[specialindex].alpha2 = 0.0f;
            Specials[specialindex].scale = 1.0f;
            Specials[specialindex].scale2 = 1.0f;
            // Unlike mergePUspecial4, animframe is not reset here, so a reused slot keeps its last
            // frame value.
            Specials[specialindex].timer = explosion2movetime;

            Specials[specialindex].scrxloc = board.Spots[Specials[specialindex].xloc, Specials[specialindex].yloc].scrxloc;
            Specials[specialindex].tempxloc = gameboardscreenx - board.Spots[Specials[specialindex].xloc, Specials[specialindex].yloc].scrxloc;
            Specials[specialindex].scryloc = board.Spots[Specials[specialindex].xloc, Specials[specialindex].yloc].scryloc;
            // The vertical target offset is 350 units past gameboardscreeny here, against 100 in
            // mergePUspecial4; for example, with gameboardscreeny 200 and the spot at scryloc 300,
            // tempyloc is 250.
            Specials[specialindex].tempyloc = gameboardscreeny + 350 - board.Spots[Specials[specialindex].xloc, Specials[specialindex].yloc].scryloc;
            Specials[specialindex].scrzloc = spiderlayer;

            //destroy any if any exist
            if (Specials[specialindex].gobj != null)
            {
                Destroy(Specials[specialindex].gobj);
                Specials[specialindex].gobj = null;
            }

            //rebuild if it is now destroyed
            if (Specials[specialindex].gobj == null)
            {
                Specials[specialindex].gobj = new GameObject();
                Specials[specialindex].gobj.name = "Special Explosion2";
                Specials[specialindex].gobj.AddComponent<SpriteRenderer>();
                Specials[specialindex].gobj.GetComponent<SpriteRenderer>().sprite = new Sprite();
            }

            Specials[specialindex].gobj.GetComponent<SpriteRenderer>().sprite = spritepieces[itemspecial1];
            Specials[specialindex].gobj.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
            convertscreentodisplayxy(Specials[specialindex].scrxloc, Specials[specialindex].scryloc, 1.0f);
            Specials[specialindex].gobj.transform.position = new Vector3(convx, convy, specialslayer);
            Specials[specialindex].gobj.transform.localScale = new Vector3(Specials[specialindex].scale, Specials[specialindex].scale, 1.0f);

            gobjSpecialSpirit = Instantiate(Resources.Load("prefab/Special_Spirit_2", typeof(GameObject))) as GameObject;
            // The rename is needed so that the hierarchy paths in the GameObject.Find calls below
            // resolve to this prefab's Body and Hand children.
            gobjSpecialSpirit.name = "Special_Spirit_2";
            gobjSpecialSpirit.transform.localScale = new Vector3(Specials[specialindex].scale2, Specials[specialindex].scale2, 1.0f);
            // The spirit is placed at gameboardscreenx, 100 units past gameboardscreeny, not at
            // the special's own position.
            convertscreentodisplayxy(gameboardscreenx, gameboardscreeny + 100, 1.0f);
            gobjSpecialSpirit.transform.position = new Vector3(convx, convy, specialslayer);
            // Each of the three child renderers gets alpha2, which is 0 here, so the whole spirit
            // starts invisible.
            GameObject.Find("Special_Spirit_2/Body").GetComponent<Renderer>().material.color = new Color(1, 1, 1, Specials[specialindex].alpha2);
            GameObject.Find("Special_Spirit_2/Hand1").GetComponent<Renderer>().material.color = new Color(1, 1, 1, Specials[specialindex].alpha2);
            GameObject.Find("Special_Spirit_2/Hand2").GetComponent<Renderer>().material.color = new Color(1, 1, 1, Specials[specialindex].alpha2);

            playsound(soundiddestroyermimic);
        }
    }


    /// <summary>
    /// Optionally shows a floating score at a board spot, then always adds score times multiplier
    /// to the total. A mult of 0 is raised to 1, so the score is never wiped out; with score 500
    /// and mult 3 the popup reads 500 with x 3, and 1,500 is added.
    /// </summary>
    void createscorepopup(MVBoard board, int tx, int ty, int score, int mult, bool show)
    {
        if (mult == 0)
        {
            mult = 1;
        }
        if (show == true)
        {
            // When no score slot is free (-1), the popup is skipped, but the score is still added
            // below.
            int scoreindex = getscoreindex();
            if (scoreindex != -1)
            {
                TextMesh tm;
                Scores[scoreindex].active = true;
                Scores[scoreindex].gobj = Instantiate(Resources.Load("prefab/ScorePopupSimple", typeof(GameObject))) as GameObject;
                // The temporary name ScoreTemp lets the GameObject.Find paths below reach this
                // instance's children; the rename to Ignore at the end stops later popups' lookups
                // from landing on this one.
                Scores[scoreindex].gobj.name = "ScoreTemp";
                Scores[scoreindex].timer = 1.2f;
                Scores[scoreindex].timerreset = 1.2f;
                Scores[scoreindex].scale = 0.0f;
                Scores[scoreindex].scaletime = 0.4f;
                Scores[scoreindex].alpha = 1.0f;

                Scores[scoreindex].xc = board.Spots[tx, ty].scrxloc;
                Scores[scoreindex].yc = board.Spots[tx, ty].scryloc;
                Scores[scoreindex].zc = scorelayer;

                convertscreentodisplayxy(Scores[scoreindex].xc, Scores[scoreindex].yc, 1.0f);
                Scores[scoreindex].gobj.transform.position = new Vector3(convx, convy, Scores[scoreindex].zc);
                Scores[scoreindex].gobj.transform.localScale = new Vector3(Scores[scoreindex].scale, Scores[scoreindex].scale, 1.0f);

                Scores[scoreindex].gobjo[0] = GameObject.Find("ScoreTemp/Score");
                tm = Scores[scoreindex].gobjo[0].GetComponent<TextMesh>();
                // The "#,#" format inserts group separators, so 12345 shows as 12,345; the Shadow
                // text gets the same string so the two layers line up.
                tm.text = score.ToString("#,#");

                Scores[scoreindex].gobjo[1] = GameObject.Find("ScoreTemp/Shadow");
                tm = Scores[scoreindex].gobjo[1].GetComponent<TextMesh>();
                tm.text = score.ToString("#,#");

                Scores[scoreindex].gobjo[2] = GameObject.Find("ScoreTemp/Mult");
                // The multiplier label shows only for values above 1; otherwise its object is
                // turned off, so a mult of 1 shows no x 1.
                if (mult > 1)
                {
                    tm = Scores[scoreindex].gobjo[2].GetComponent<TextMesh>();
                    tm.text = "x " + mult;
                }
                else
                {
                    Scores[scoreindex].gobjo[2].SetActive(false);
                }
                Scores[scoreindex].gobj.name = "Ignore";
            }
        }
        // Runs whether or not a popup was shown.
        updatescore(board, score * mult);
    }
    /// <summary>
    /// Adds score to board.Score and rewrites the on-screen total.
    /// </summary>
    void updatescore(MVBoard board, int score)
    {
        board.Score += score;
        TextMesh tm = gobjGameInfoScore.GetComponent<TextMesh> ();
        // Zero is handled on its own because "#,#" formats 0 as an empty string; any other value,
        // including a negative one, goes through the grouped format.
        if (board.Score == 0)
        {
            tm.text = "0";
        }
        else
        {
            tm.text = board.Score.ToString ("#,#"); 
        }

    }

    /// <summary>
    /// Replaces savedata and gamedata with new objects and fills in starting values; any data held
    /// before the call is dropped.
    /// </summary>
    void initgamedata()
    {
        savedata = new MVSaveData();
        gamedata = new MVGameData();
        // Unity's integer Random.Range excludes its upper bound, so the suffix runs from 10000 to
        // 99998.
        gamedata.UserName = "Voodoo-" + UnityEngine.Random.Range(10000, 99999);

        gamedata.MapProgress = 0;

        // Only the first entry of the map arrays is reset here; later entries keep whatever the
        // new MVGameData object gave them.
        gamedata.MapPins[0] = 0;
        gamedata.MapScore[0] = 0;
        gamedata.MapType[0] = 0;
        gamedata.Credits = StartingCoins;
        gamedata.Lives = StartingLives;
        for (int i = 0; i < gamedata.TarotPre.Length; i++)
        {
            gamedata.TarotPre[i] = 0;
        }
        for (int i = 0; i < gamedata.TarotPost.Length; i++)
        {
            gamedata.TarotPost[i] = 0;
        }
        // Both board loops run a fixed count of 10, so EditBoards, EditBoardsActive, PlayBoards,
        // PlayBoardsActive and PlayBoardsComp must each hold at least 10 entries.
        for (int i = 0; i < 10; i++)
        {
            gamedata.EditBoards[i] = string.Empty;
            gamedata.EditBoardsActive[i] = 0;
        }
        for (int i = 0; i < 10; i++)
        {
            gamedata.PlayBoards[i] = string.Empty;
            gamedata.PlayBoardsActive[i] = 0;
            gamedata.PlayBoardsComp[i] = 0;
        }
    }
    /// <summary>
    /// Only starts the fade-out of the board list; the list's HandleFadeList component carries out
    /// the rest.
    /// </summary>
    void exitsaveeditor()
    {
        gobjBoardList.GetComponent<HandleFadeList>().fadestate = fadestatefadeout;
    }

    /// <summary>
    /// Does the same as exitsaveeditor: it only sets the list's fadestate to fade out.
    /// </summary>
    void destroyloadeditor(bool keepstate)
    {
        gobjBoardList.GetComponent<HandleFadeList>().fadestate = fadestatefadeout;
    }

    void exitsaveplay()
    {
        gobjBoardList.GetComponent<HandleFadeList>().fadestate = fadestatefadeout;
    }

    /// <summary>
    /// Opens the editor's save list. Only EditBoards is checked for null, and when it is null, both
    /// it and EditBoardsActive are given ten slots, so the loop in updatesaveeditor has entries to
    /// read.
    /// </summary>
    void initsaveeditor()
    {
        if (gamedata.EditBoards == null)
        {
            gamedata.EditBoards = new string[10];
            gamedata.EditBoardsActive = new int[10];
        }
        // gamestate is switched before the list is built, and donestate sends the game back to
        // gamestateeditor once the list has faded away.
        gamestate = gamestateeditorsaveboard;
        gobjBoardList = (GameObject)Instantiate(Resources.Load("prefab/Load_Save_List", typeof(GameObject)));
        gobjBoardList.name = "Load_Save_List";
        gobjBoardList.transform.position = new Vector3(0.0f, 0.0f, boardlistlayer);
        // Both alphas start at 0, so the list fades in from fully transparent.
        gobjBoardList.GetComponent<HandleFadeList>().fadestate = fadestatefadein1;
        gobjBoardList.GetComponent<HandleFadeList>().fade1alpha = 0.0f;
        gobjBoardList.GetComponent<HandleFadeList>().fade3alpha = 0.0f;
        gobjBoardList.GetComponent<HandleFadeList>().donestate = gamestateeditor;

        // The Title and Button0/HL lookups rely on the instance having just been named
        // Load_Save_List.
        GameObject gobjListLabel = GameObject.Find("Load_Save_List/Title");
        TextMesh tmListLabel = gobjListLabel.GetComponent<TextMesh>();
        tmListLabel.text = "Select Save Location";
        GameObject gobjButtonHighlight = GameObject.Find("Load_Save_List/Button0/HL");
        gobjButtonHighlight.SetActive(false);

        updatesaveeditor();
    }

    /// <summary>
    /// Matches initsaveeditor except for the load gamestate and the title text; both share the same
    /// list prefab and updatesaveeditor.
    /// </summary>
    void initloadeditor()
    {
        if (gamedata.EditBoards == null)
        {
            gamedata.EditBoards = new string[10];
            gamedata.EditBoardsActive = new int[10];
        }
        gamestate = gamestateeditorloadboard;
        gobjBoardList = (GameObject)Instantiate(Resources.Load("prefab/Load_Save_List", typeof(GameObject)));
        gobjBoardList.name = "Load_Save_List";
        gobjBoardList.transform.position = new Vector3(0.0f, 0.0f, boardlistlayer);
        gobjBoardList.GetComponent<HandleFadeList>().fadestate = fadestatefadein1;
        gobjBoardList.GetComponent<HandleFadeList>().fade1alpha = 0.0f;
        gobjBoardList.GetComponent<HandleFadeList>().fade3alpha = 0.0f;
        gobjBoardList.GetComponent<HandleFadeList>().donestate = gamestateeditor;

        GameObject gobjListLabel = GameObject.Find("Load_Save_List/Title");
        TextMesh tmListLabel = gobjListLabel.GetComponent<TextMesh>();
        tmListLabel.text = "Select Board to Load";
        GameObject gobjButtonHighlight = GameObject.Find("Load_Save_List/Button0/HL");
        gobjButtonHighlight.SetActive(false);

        updatesaveeditor();
    }

    /// <summary>
    /// Fills the ten list slots from the editor save data and copies each slot's active flag into
    /// TempBoardsActive.
    /// </summary>
    void updatesaveeditor()
    {
        for (int i = 0; i < 10; i++)
        {
            TempBoardsActive[i] = gamedata.EditBoardsActive[i];
            GameObject gobj = GameObject.Find("Load_Save_List/Save" + i + "/Check");
            gobj.SetActive(false);

            // An active flag of 0 marks an empty slot: its icon is hidden, its name reads Empty,
            // and the slot is dimmed to 35% alpha.
            if (gamedata.EditBoardsActive[i] == 0)
            {
                gobj = GameObject.Find("Load_Save_List/Save" + i + "/Icon");
                gobj.SetActive(false);
                gobj = GameObject.Find("Load_Save_List/Save" + i + "/Name");
                TextMesh tm = gobj.GetComponent<TextMesh>();
                tm.text = "Empty";
                gobj = GameObject.Find("Load_Save_List/Save" + i);
                gobj.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.35f);
            }
            else
            {
                gobj = GameObject.Find("Load_Save_List/Save" + i + "/Name");
                TextMesh tm = gobj.GetComponent<TextMesh>();
                gobj.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
                // The text defaults to Empty and is replaced only when the stored JSON has a Name
                // field.
                tm.text = "Empty";
                JSONObject jsonobj = new JSONObject(gamedata.EditBoards[i]);
                if (jsonobj.isNull("Name") == false)
                {
                    tm.text = jsonobj.getString("Name");
                }
                gobj = GameObject.Find("Load_Save_List/Save" + i + "/Icon");
                gobj.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
                gobj.SetActive(true);
                if (jsonobj.isNull("Type") == false)
                {
                    // Type is used directly as an index into spriteboardtypeicons, so stored
                    // values must stay within that array's range.
                    int type = jsonobj.getInt("Type");
                    gobj.GetComponent<SpriteRenderer>().sprite = spriteboardtypeicons[type];
                }
                gobj = GameObject.Find("Load_Save_List/Save" + i);
                gobj.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
            }
        }
       
    }

    /// <summary>
    /// Packs the board, then stores the packed string, an active flag and the board's timestamp in
    /// the given editor slot, and writes the save file; packboard must run first, because
    /// BoardPacked is read right after it.
    /// </summary>
    void saveeditboard(MVBoard board, int index)
    {
        packboard(board, false);

        gamedata.EditBoards[index] = board.BoardPacked;
        gamedata.EditBoardsActive[index] = 1;
        gamedata.EditBoardsTimeStamp[index] = board.TimeStamp;

        savedatafile();
    }

    /// <summary>
    /// Rebuilds the board from an editor slot: the board is cleared, the stored string is unpacked,
    /// and the board is activated using the DollsCount and SpiritsMax values that unpacking just
    /// filled in, so unpackboard must come before activateboard.
    /// </summary>
    void loadeditboard(MVBoard board, int index)
    {
        // boardlistload goes back to 1 here; initloadeditboardconfirm sets it to 0 when the
        // confirm popup opens.
        boardlistload = 1;
        doclearboard(board);

        board.BoardPacked = gamedata.EditBoards[index];
        unpackboard(board);
        activateboard(board, board.DollsCount, board.SpiritsMax, false);

        createedgegrid(board);

        // currentbuildlayer is set to blocks before the switch to options, so switchbuildlayer
        // starts from a known layer.
        currentbuildlayer = buildlayerblocks;
        switchbuildlayer(board, buildlayeroptions);
    }

    /// <summary>
    /// Records the chosen slot in boardlistindex and shows the save confirm popup; donestate
    /// returns the game to the editor save list afterwards.
    /// </summary>
    void initsaveeditboardconfirm(int index)
    {
        boardlistindex = index;
        gamestate = gamestateeditorsaveboardconfirm;
        // The popup is named Popup so that the Popup/Button paths below find its highlight
        // children, which start hidden.
        gobjEditorInput = (GameObject)Instantiate(Resources.Load("prefab/Board_List_Confirm_Save", typeof(GameObject)));
        gobjEditorInput.name = "Popup";
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0.0f;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0.0f;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0.0f;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate = gamestateeditorsaveboard;

        GameObject gobj = GameObject.Find("Popup/Button0/HL");
        gobj.SetActive(false);
        gobj = GameObject.Find("Popup/Button1/HL");
        gobj.SetActive(false);

        // The popup is placed at the editor options point after conversion to display coordinates,
        // at editorconfirmlayer depth.
        convertscreentodisplayxy(editoroptionsx, editoroptionsy, 1.0f);
        gobjEditorInput.transform.position = new Vector3(convx, convy, editorconfirmlayer);
        gobjEditorInput.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }
    /// <summary>
    /// Same as initsaveeditboardconfirm but for loading; it also clears boardlistload, and
    /// donestate returns to the load list.
    /// </summary>
    void initloadeditboardconfirm(int index)
    {
        boardlistindex = index;
        boardlistload = 0;
        gamestate = gamestateeditorloadboardconfirm;
        gobjEditorInput = (GameObject)Instantiate(Resources.Load("prefab/Board_List_Confirm_Load", typeof(GameObject)));
        gobjEditorInput.name = "Popup";
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0.0f;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0.0f;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0.0f;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate = gamestateeditorloadboard;

        GameObject gobj = GameObject.Find("Popup/Button0/HL");
        gobj.SetActive(false);
        gobj = GameObject.Find("Popup/Button1/HL");
        gobj.SetActive(false);

        convertscreentodisplayxy(editoroptionsx, editoroptionsy, 1.0f);
        gobjEditorInput.transform.position = new Vector3(convx, convy, editorconfirmlayer);
        gobjEditorInput.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }

    /// <summary>
    /// Opens the play-mode save list. Only PlayBoards is checked for null, and when it is null,
    /// PlayBoards, PlayBoardsActive and PlayBoardsComp are all given ten slots; when the list fades
    /// out, the game goes to gamestatelistlevelinfo.
    /// </summary>
    void initsaveplay()
    {
        if (gamedata.PlayBoards == null)
        {
            gamedata.PlayBoards = new string[10];
            gamedata.PlayBoardsActive = new int[10];
            gamedata.PlayBoardsComp = new int[10];
        }

        gamestate = gamestateplaysaveboard;
        gobjBoardList = (GameObject)Instantiate(Resources.Load("prefab/Load_Save_List", typeof(GameObject)));
        gobjBoardList.name = "Load_Save_List";
        gobjBoardList.transform.position = new Vector3(0.0f, 0.0f, boardlistlayer);
        gobjBoardList.GetComponent<HandleFadeList>().fadestate = fadestatefadein1;
        gobjBoardList.GetComponent<HandleFadeList>().fade1alpha = 0.0f;
        gobjBoardList.GetComponent<HandleFadeList>().fade3alpha = 0.0f;
        gobjBoardList.GetComponent<HandleFadeList>().donestate = gamestatelistlevelinfo;

        GameObject gobjListLabel = GameObject.Find("Load_Save_List/Title");
        TextMesh tmListLabel = gobjListLabel.GetComponent<TextMesh>();
        tmListLabel.text = "Select Save Location";
        GameObject gobjButtonHighlight = GameObject.Find("Load_Save_List/Button0/HL");
        gobjButtonHighlight.SetActive(false);

        updatesaveplay();
    }

    /// <summary>
    /// Works like updatesaveeditor but reads PlayBoards and PlayBoardsActive: empty slots are
    /// dimmed and named Empty, and used slots take their name and type icon from the stored JSON.
    /// </summary>
    void updatesaveplay()
    {
        for (int i = 0; i < 10; i++)
        {
            TempBoardsActive[i] = gamedata.PlayBoardsActive[i];
            GameObject gobj = GameObject.Find("Load_Save_List/Save" + i + "/Check");
            gobj.SetActive(false);

            if (gamedata.PlayBoardsActive[i] == 0)
            {
                gobj = GameObject.Find("Load_Save_List/Save" + i + "/Icon");
                gobj.SetActive(false);
                gobj = GameObject.Find("Load_Save_List/Save" + i + "/Name");
                TextMesh tm = gobj.GetComponent<TextMesh>();
                tm.text = "Empty";
                gobj = GameObject.Find("Load_Save_List/Save" + i);
                gobj.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.35f);
            }
            else
            {
                gobj = GameObject.Find("Load_Save_List/Save" + i + "/Name");
                TextMesh tm = gobj.GetComponent<TextMesh>();
                
                gobj.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
                tm.text = "Empty";
                JSONObject jsonobj = new JSONObject(gamedata.PlayBoards[i]);
                if (jsonobj.isNull("Name") == false)
                {
                    tm.text = jsonobj.getString("Name");
                }
                gobj = GameObject.Find("Load_Save_List/Save" + i + "/Icon");
                gobj.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
                gobj.SetActive(true);
                if (jsonobj.isNull("Type") == false)
                {
                    int type = jsonobj.getInt("Type");
                    gobj.GetComponent<SpriteRenderer>().sprite = spriteboardtypeicons[type];
                }
                gobj = GameObject.Find("Load_Save_List/Save" + i);
                gobj.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
            }
        }
    }

    /// <summary>
    /// Records the chosen play slot and shows the save confirm popup, returning to the play save
    /// list when done.
    /// </summary>
    void initsaveplayboardconfirm(int index)
    {
        boardlistindex = index;
        gamestate = gamestateplaysaveboardconfirm;
        gobjEditorInput = (GameObject)Instantiate(Resources.Load("prefab/Board_List_Confirm_Save", typeof(GameObject)));
        gobjEditorInput.name = "Popup";
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0.0f;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0.0f;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0.0f;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate = gamestateplaysaveboard;

        GameObject gobj = GameObject.Find("Popup/Button0/HL");
        gobj.SetActive(false);
        gobj = GameObject.Find("Popup/Button1/HL");
        gobj.SetActive(false);

        // Unlike the editor confirm popups, this one is placed at the display origin with no
        // screen conversion.
        gobjEditorInput.transform.position = new Vector3(0.0f, 0.0f, editorconfirmlayer);
        gobjEditorInput.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
    }
}
