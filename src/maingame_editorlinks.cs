/*
 * Turns pointer events in the level editor into hint popups, menu actions and edits of the board
 * being built. The one method first handles a long press, which shows a hint for the tab, item
 * icon, option button or info area under the pointer. It then branches on the event type kept in
 * the shared field mouseeventtype. A press picks what the next drag will do and lights highlights,
 * and a drag paints or erases the cell under the pointer and scrolls the item shelf. A release
 * hides highlights and runs the tapped action, such as switching layer, picking an item, editing
 * level info or testing, solving, uploading, saving or loading; each hit test turns renderer
 * bounds into screen space through convertdisplaytoscreenxy, which leaves its result in convx and
 * convy.
 */
using Facebook.Unity;
using UnityEngine.Advertisements;
using UnityEngine;
using System;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Handles one pointer update at screen position mx, my for the current build layer. A
    /// long-press hint returns as soon as one is shown; if none is shown, control falls through to
    /// the event branches. A release is marked handled by zeroing mouseeventtype and ends the
    /// method, and a drag is zeroed too, but a press leaves mouseeventtype set. Drag edits and menu
    /// actions write to EditBoard, while cell hit tests and the option arrows read and change the
    /// board argument.
    /// </summary>
    private void checkeditorlinks(MVBoard board, int mx, int my, int mx2, int my2)
    {
        // i doubles as a found flag: after a search loop it equals the loop bound only when
        // nothing was hit, because a hit breaks out early.
        int i;
        int j;
        float gxmin;
        float gxmax;
        float gymin;
        float gymax;
        GameObject gobj;

        // A press held longer than the trigger counts as a long press, which only shows hints.
        // When nothing with a hint is under the pointer, control goes on to the event checks
        // below.
        if (mousebuttondowntime > mousebuttondowntimetrigger)
        {
            // Shelf tab hints are shown on every layer except options.
            if (currentbuildlayer != buildlayeroptions)
            {
                // Tab i is the open rectangle between editorshelfx[i,0] and editorshelfx[i,1]
                // across and between editorshelfy[i,0] and editorshelfy[i,1] down. A pointer
                // exactly on an edge is not a hit.
                for (i = 0; i < 9; i++)
                {
                    if (mx > editorshelfx[i, 0] && mx < editorshelfx[i, 1] && my > editorshelfy[i, 0] && my < editorshelfy[i, 1])
                    {
                        inithintpopup(editortabsstrings[i, 0], editortabsstrings[i, 1], editortabsstrings[i, 2], string.Empty, string.Empty, mx, my);
                        break;
                    }
                }
                // A break left i below 9, so a hint is already showing and nothing else runs for
                // this update.
                if (i != 9)
                {
                    return;
                }
            }
            // The six item layers share one scrolling selector of editoritemsdisplay icons.
            // Visible slot i shows item i + editoritemtop of the current layer.
            if (currentbuildlayer == buildlayerblocks || currentbuildlayer == buildlayerpieces || currentbuildlayer == buildlayerdolls || currentbuildlayer == buildlayerremoves || currentbuildlayer == buildlayertech || currentbuildlayer == buildlayerovers)
            {
                for (i = 0; i < editoritemsdisplay; i++)
                {
                    // Each icon's hit box is its renderer bounds turned into screen space and
                    // centred on convx, convy.
                    convertdisplaytoscreenxy(gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.center.x, gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.center.y, 1f);
                    if (mx > convx - gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.size.x / 2f)
                    {
                        if (mx < convx + gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.size.x / 2f)
                        {
                            if (my > convy - gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.size.y / 2f)
                            {
                                if (my < convy + gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.size.x / 2f)
                                {
                                    // Item hint rows are indexed by layer and by absolute item
                                    // number. With editoritemtop at 3, the second visible icon (i
                                    // = 1) reads row 4.
                                    inithintpopup(editoritemsstrings[currentbuildlayer, i + editoritemtop, 0], editoritemsstrings[currentbuildlayer, i + editoritemtop, 1], string.Empty, editoritemsstrings[currentbuildlayer, i + editoritemtop, 2], string.Empty, mx, my);
                                    break;
                                }
                            }
                        }
                    }
                }
                // Same found-flag test as for the tabs: a hint was shown, so stop here.
                if (i != editoritemsdisplay)
                {
                    return;
                }
            }
            // On the options layer the hints come from seven option buttons and then four info
            // areas, tested in that order. The first hit returns.
            if (currentbuildlayer == buildlayeroptions)
            {
                for (i = 0; i < 7; i++)
                {
                    // A button gets a hint only while editoroptionsbuttonactive holds 1 for it, so
                    // a long press passes through inactive buttons.
                    if (editoroptionsbuttonactive[i] == 1 && mx > editoroptionsbuttonx1[i] && mx < editoroptionsbuttonx2[i] && my > editoroptionsbuttony1[i] && my < editoroptionsbuttony2[i])
                    {
                        inithintpopup(editoroptionbuttonsstrings[i, 0], editoroptionbuttonsstrings[i, 1], string.Empty, string.Empty, string.Empty, mx, my);
                        // Only the option button hint also calls clearbuttons. The info-area hints
                        // below leave the board alone.
                        clearbuttons(board);
                        break;
                    }
                }
                // No option button matched, so go on to the info areas.
                if (i != 7)
                {
                    return;
                }
                // The difficulty hint area runs from the left edge of Pin1 to the right edge of
                // Pin5, and its height comes from Pin1 alone. The gaps between the pins therefore
                // show the hint too.
                gobj = GameObject.Find("Editor_Info/Difficulty/Pin1");

                convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f);
                gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
                gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;

                gobj = GameObject.Find("Editor_Info/Difficulty/Pin5");

                convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f);
                gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;

                if (mx > gxmin && mx < gxmax && my > gymin && my < gymax)
                {
                    inithintpopup(editormiscstrings[1, 0], editormiscstrings[1, 1], string.Empty, string.Empty, string.Empty, mx, my);
                    return;
                }
                // Banner0, Banner1 and the board type icon use rows 2, 3 and 0 of
                // editormiscstrings. Row 1 is the difficulty hint above.
                gobj = GameObject.Find("Editor_Info/Banner0");

                convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f);
                gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
                gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;

                if (mx > gxmin && mx < gxmax && my > gymin && my < gymax)
                {
                    inithintpopup(editormiscstrings[2, 0], editormiscstrings[2, 1], string.Empty, string.Empty, string.Empty, mx, my);
                    return;
                }
                gobj = GameObject.Find("Editor_Info/Banner1");
                convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f);
                gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
                gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;

                if (mx > gxmin && mx < gxmax && my > gymin && my < gymax)
                {
                    inithintpopup(editormiscstrings[3, 0], editormiscstrings[3, 1], string.Empty, string.Empty, string.Empty, mx, my);
                    return;
                }
                // The board type icon is tested last. If it misses too, the long press falls
                // through to the event handling below.
                gobj = GameObject.Find("Editor_Info/Board_Type/Icon");
                convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f);
                gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
                gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;

                if (mx > gxmin && mx < gxmax && my > gymin && my < gymax)
                {
                    inithintpopup(editormiscstrings[0, 0], editormiscstrings[0, 1], string.Empty, string.Empty, string.Empty, mx, my);
                    return;
                }
            }
        }
        // A release or fire-up ends a tap. It is marked handled here, the highlights lit on the
        // press are hidden, and whatever lies under the pointer is acted on.
        if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
        {
            // Clearing the event marks this release as handled.
            mouseeventtype = 0;
            if (currentbuildlayer == buildlayeroptions)
            {
                // GameObject.Find returns only active objects, so a highlight that is already
                // hidden comes back null; that is why the result is checked before hiding it.
                for (i = 0; i < 7; i++)
                {
                    gobj = GameObject.Find("Editor_Info/editor_button" + i + "/HL");
                    if (gobj != null)
                    {
                        gobj.SetActive(false);
                    }
                }
                // Arrow highlights come in pairs for each overlay: column 0 is the increase arrow
                // and column 1 the decrease arrow, as in the press handling below.
                for (i = 0; i < 6; i++)
                {
                    if (editoroverlaysactive[i] && gobjeditorarrowsHL[i, 0] != null)
                    {
                        gobjeditorarrowsHL[i, 0].SetActive(false);
                        gobjeditorarrowsHL[i, 1].SetActive(false);
                    }
                }
            }
            // None of the info-panel hit tests below returns. Every area under the pointer is
            // acted on in this order, and the option buttons are still checked afterwards.
            if (currentbuildlayer == buildlayeroptions)
            {
                gobj = GameObject.Find("Editor_Info/Creator_Background");

                convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f);
                gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
                gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;

                // Tapping the creator background opens the editor for the creator name.
                if (mx > gxmin && mx < gxmax && my > gymin && my < gymax)
                {
                    playsound(13);
                    initeditorcreatorname(board);
                }
                gobj = GameObject.Find("Editor_Info/Name_Background");

                convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f);
                gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
                gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;

                if (mx > gxmin && mx < gxmax && my > gymin && my < gymax)
                {
                    // A nonzero RemixFromLID blocks renaming; the player gets an info popup
                    // instead of the name editor.
                    if (board.RemixFromLID != 0)
                    {
                        initinfopopup("Remix", "You can't change the Name of a Remixed Level.", gamestatedestinationnone);
                    }
                    else
                    {
                        playsound(13);
                        initeditorboardname(board);
                    }
                }
                // Tapping the description background opens the description editor. Unlike the
                // name, the remix flag does not block it.
                gobj = GameObject.Find("Editor_Info/Desc_Background");

                convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f);
                gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
                gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;

                if (mx > gxmin && mx < gxmax && my > gymin && my < gymax)
                {
                    playsound(13);
                    initeditorboarddesc(board);
                }
                // The pins are named Pin1 to Pin5, and the pin number becomes the difficulty.
                // Tapping Pin3 sets Difficulty to 3, and then setdifficulty and touchboardnoedit
                // refresh it.
                for (i = 1; i < 6; i++)
                {
                    gobj = GameObject.Find("Editor_Info/Difficulty/Pin" + i);

                    convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f);
                    gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                    gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                    gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
                    gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;

                    if (mx > gxmin && mx < gxmax && my > gymin && my < gymax)
                    {
                        playsound(13);
                        board.Difficulty = i;
                        setdifficulty(board);
                        touchboardnoedit(board);
                    }
                }
                // Bottle controls exist only on potion boards. Bottles are looked up by index from
                // 0 to BottleCount - 1, so the scene needs a Bottle object for each index or
                // GetComponent on the missing result fails.
                if (board.Type == boardtypepotions)
                {
                    for (i = 0; i < board.BottleCount; i++)
                    {
                        gobj = GameObject.Find("Editor_Info/Banner4/Base/Bottle" + i);

                        convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f);
                        gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                        gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                        gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
                        gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;

                        // Tapping bottle i opens the potion info overlay for that bottle index.
                        if (mx > gxmin && mx < gxmax && my > gymin && my < gymax)
                        {
                            playsound(13);
                            initeditoroverlaypotioninfo(board, i);
                        }
                    }
                    // The up and down arrow highlights lit on the press are looked up, hidden, and
                    // then used as the hit boxes for adding and removing a bottle.
                    gobjArrowUp = GameObject.Find("Editor_Info/Banner4/Potions/Arrow_Up_HL");
                    gobjArrowUp.SetActive(false);
                    gobjArrowDown = GameObject.Find("Editor_Info/Banner4/Potions/Arrow_Down_HL");
                    gobjArrowDown.SetActive(false);

                    convertdisplaytoscreenxy(gobjArrowUp.GetComponent<Renderer>().bounds.center.x, gobjArrowUp.GetComponent<Renderer>().bounds.center.y, 1f);
                    gxmin = convx - gobjArrowUp.GetComponent<Renderer>().bounds.size.x / 2f;
                    gxmax = convx + gobjArrowUp.GetComponent<Renderer>().bounds.size.x / 2f;
                    gymin = convy - gobjArrowUp.GetComponent<Renderer>().bounds.size.y / 2f;
                    gymax = convy + gobjArrowUp.GetComponent<Renderer>().bounds.size.y / 2f;

                    if (mx > gxmin && mx < gxmax && my > gymin && my < gymax)
                    {
                        playsound(13);
                        addbottle(board);
                    }
                    convertdisplaytoscreenxy(gobjArrowDown.GetComponent<Renderer>().bounds.center.x, gobjArrowDown.GetComponent<Renderer>().bounds.center.y, 1f);
                    gxmin = convx - gobjArrowDown.GetComponent<Renderer>().bounds.size.x / 2f;
                    gxmax = convx + gobjArrowDown.GetComponent<Renderer>().bounds.size.x / 2f;
                    gymin = convy - gobjArrowDown.GetComponent<Renderer>().bounds.size.y / 2f;
                    gymax = convy + gobjArrowDown.GetComponent<Renderer>().bounds.size.y / 2f;

                    if (mx > gxmin && mx < gxmax && my > gymin && my < gymax)
                    {
                        playsound(13);
                        removebottle(board);
                    }
                }
                // The board type icon opens type selection, unless the level is a remix.
                gobj = GameObject.Find("Editor_Info/Board_Type/Icon");

                convertdisplaytoscreenxy(gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f);
                gxmin = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gxmax = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
                gymin = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
                gymax = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;

                if (mx > gxmin && mx < gxmax && my > gymin && my < gymax)
                {
                    if (board.RemixFromLID != 0)
                    {
                        initinfopopup("Remix", "You can't change the Type of a Remixed Level.", gamestatedestinationnone);
                    }
                    else
                    {
                        playsound(13);
                        initselectboardtype(board);
                    }
                }
                // On a match, each option button first plays the sound and saves the edit board
                // through saveeditboard, and then acts according to its index.
                for (i = 0; i < 7; i++)
                {
                    if (editoroptionsbuttonactive[i] == 1 && mx > editoroptionsbuttonx1[i] && mx < editoroptionsbuttonx2[i] && my > editoroptionsbuttony1[i] && my < editoroptionsbuttony2[i])
                    {
                        playsound(13);
                        saveeditboard();
                        // Test first rebuilds the playable board from EditBoard: unpack it,
                        // activate it with its doll count and spirit maximum, build the edge grid,
                        // then call checkboardtype, which sets boardconflict. A conflict shows a
                        // popup. Otherwise testing starts only when CanTest is set; if it is not,
                        // nothing further happens.
                        if (i == editoroptionbuttontest)
                        {
                            unpackboard(EditBoard);
                            activateboard(EditBoard, EditBoard.DollsCount, EditBoard.SpiritsMax, false);
                            createedgegrid(EditBoard);
                            checkboardtype(EditBoard);
                            if (boardconflict)
                            {
                                initinfopopup("Board Type", "Conflict", gamestatedestinationnone);
                            }
                            else if (EditBoard.CanTest)
                            {
                                inittestboard();
                            }
                        }
                        else if (i == editoroptionbuttonsolve)
                        {
                            // The solver is free for admins or once SolveActive is set, and it
                            // runs after the same rebuild and conflict check as Test.
                            if (gamedata.Admin != 0 || EditBoard.SolveActive)
                            {
                                unpackboard(EditBoard);
                                activateboard(EditBoard, EditBoard.DollsCount, EditBoard.SpiritsMax, false);
                                createedgegrid(EditBoard);
                                checkboardtype(EditBoard);
                                if (boardconflict)
                                {
                                    initinfopopup("Board Type", "Conflict", gamestatedestinationnone);
                                }
                                else if (EditBoard.CanTest)
                                {
                                    initsolveboard();
                                }
                            }
                            else if (gamedata.Credits >= buysolvercredits)
                            {
                                // Without free access the solver is offered for purchase when the
                                // credits reach buysolvercredits; below that a shortage popup
                                // appears.
                                initpurchasesolve();
                            }
                            else
                            {
                                initnotenoughtcredits();
                            }
                        }
                        else if (i == editoroptionbuttonclear)
                        {
                            // Clear hands EditBoard to initclearboard.
                            initclearboard(EditBoard);
                        }
                        else if (i == editoroptionbuttonexit)
                        {
                            // The interstitial ad is requested before leaving the editor.
                            showinterstitialad();
                            initexiteditor();
                        }
                        else if (i == editoroptionbuttonupload)
                        {
                            // Admins upload without the completion check, as they solve without
                            // credits.
                            if (gamedata.Admin != 0)
                            {
                                uploadboardtoserver(EditBoard);
                            }
                            else if (EditBoard.Completed && EditBoard.Touched)
                            {
                                // Players need a level that is both Completed and Touched, and its
                                // name must not be either of the two placeholder titles. Only the
                                // name is compared, even though the popup also asks for a
                                // description.
                                if (EditBoard.Name.Equals("New Level...") || EditBoard.Name.Equals("Level Name..."))
                                {
                                    initinfopopup("Level Name", "Make sure you name your level and add a description.", gamestatedestinationnone);
                                }
                                else
                                {
                                    uploadboardtoserver(EditBoard);
                                }
                            }
                            else
                            {
                                initinfopopup("Complete Level", "You must Test and Complete the Level or use the Solver to Complete the Level before it can be Uploaded for others to Play.", gamestatedestinationnone);
                            }
                        }
                        else if (i == editoroptionbuttonsave)
                        {
                            // Save and Load open their own editor screens.
                            initsaveeditor();
                        }
                        else
                        {
                            // An index that matches no known button does not break, so the
                            // remaining buttons are still scanned, although the sound and save
                            // have already run for it.
                            if (i != editoroptionbuttonload)
                            {
                                continue;
                            }
                            initloadeditor();
                        }

                        break;
                    }
                }
            }
            // Shelf tabs are tested on release on every layer. Tabs 0 to 7 switch the build layer
            // with their own sound, so tab 2 plays soundidswitchlayer01 + 2, and tab 8 opens the
            // tutorial.
            for (i = 0; i < 9; i++)
            {
                if (mx > editorshelfx[i, 0] && mx < editorshelfx[i, 1] && my > editorshelfy[i, 0] && my < editorshelfy[i, 1])
                {
                    if (i < 8)
                    {
                        playsound(soundidswitchlayer01 + i);
                        switchbuildlayer(EditBoard, i);
                    }
                    else
                    {
                        inittutorialpopup(false);
                    }
                    break;
                }
            }
            // On item layers a release selects the tapped icon or scrolls the shelf one row with
            // the arrows.
            if (currentbuildlayer == buildlayerblocks || currentbuildlayer == buildlayerpieces || currentbuildlayer == buildlayerdolls || currentbuildlayer == buildlayerremoves || currentbuildlayer == buildlayertech || currentbuildlayer == buildlayerovers)
            {
                for (i = 0; i < editoritemsdisplay; i++)
                {
                    // An icon can be picked only when its item is active and the press did not
                    // turn into a shelf scroll. editoritemdragged still holds the drag state here
                    // and is cleared only after the arrows.
                    if (editoritemactive[i + editoritemtop] && !editoritemdragged)
                    {
                        convertdisplaytoscreenxy(gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.center.x, gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.center.y, 1f);
                        if (mx > convx - gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.size.x / 2f)
                        {
                            if (mx < convx + gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.size.x / 2f)
                            {
                                if (my > convy - gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.size.y / 2f)
                                {
                                    if (my < convy + gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.size.x / 2f)
                                    {
                                        playsound(13);
                                        // The selection is stored as an absolute item number, so
                                        // it stays right when the shelf scrolls.
                                        editoritemcurrent = i + editoritemtop;
                                        // The selector box moves to the centre of the chosen icon,
                                        // at depth editorbannerlayer - 3.
                                        gobjEditorSelectorBox.transform.position = new Vector3(gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.center.x, gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.center.y, editorbannerlayer - 3f);
                                        gobjEditorSelectorBox.SetActive(true);
                                    }
                                }
                            }
                        }
                    }
                }

                convertdisplaytoscreenxy(gobjEditorSelectorArrowUp.GetComponent<Renderer>().bounds.center.x, gobjEditorSelectorArrowUp.GetComponent<Renderer>().bounds.center.y, 1f);
                if (mx > convx - gobjEditorSelectorArrowUp.GetComponent<Renderer>().bounds.size.x / 2f)
                {
                    if (mx < convx + gobjEditorSelectorArrowUp.GetComponent<Renderer>().bounds.size.x / 2f)
                    {
                        if (my > convy - gobjEditorSelectorArrowUp.GetComponent<Renderer>().bounds.size.y / 2f)
                        {
                            if (my < convy + gobjEditorSelectorArrowUp.GetComponent<Renderer>().bounds.size.x / 2f)
                            {
                                playsound(13);
                                // Tapping an arrow sets the scroll offset to one block texture
                                // height, negative for up and positive for down, and
                                // scrolleditoritems applies it.
                                editoritemdragy = -textureeditorblocks[0].height;
                                scrolleditoritems();
                            }
                        }
                    }
                }
                convertdisplaytoscreenxy(gobjEditorSelectorArrowDown.GetComponent<Renderer>().bounds.center.x, gobjEditorSelectorArrowDown.GetComponent<Renderer>().bounds.center.y, 1f);
                if (mx > convx - gobjEditorSelectorArrowDown.GetComponent<Renderer>().bounds.size.x / 2f)
                {
                    if (mx < convx + gobjEditorSelectorArrowDown.GetComponent<Renderer>().bounds.size.x / 2f)
                    {
                        if (my > convy - gobjEditorSelectorArrowDown.GetComponent<Renderer>().bounds.size.y / 2f)
                        {
                            if (my < convy + gobjEditorSelectorArrowDown.GetComponent<Renderer>().bounds.size.x / 2f)
                            {
                                playsound(13);
                                editoritemdragy = textureeditorblocks[0].height;
                                scrolleditoritems();
                            }
                        }
                    }
                }
                // Reset so that the next tap can select again.
                editoritemdragged = false;
            }
            // A release ends the handling here, so the press and drag branches never run in the
            // same update.
            return;
        }
        // A press picks what the drag that follows will do and lights highlights. It does not
        // clear mouseeventtype.
        if (mouseeventtype == mouseeventtypeclick)
        {
            // The potion arrow highlights are shown while pressed and hidden again on release.
            if (currentbuildlayer == buildlayeroptions && board.Type == boardtypepotions)
            {
                gobjArrowUp = GameObject.Find("Editor_Info/Banner4/Potions/Arrow_Up_HL");
                gobjArrowDown = GameObject.Find("Editor_Info/Banner4/Potions/Arrow_Down_HL");

                convertdisplaytoscreenxy(gobjArrowUp.GetComponent<Renderer>().bounds.center.x, gobjArrowUp.GetComponent<Renderer>().bounds.center.y, 1f);
                gxmin = convx - gobjArrowUp.GetComponent<Renderer>().bounds.size.x / 2f;
                gxmax = convx + gobjArrowUp.GetComponent<Renderer>().bounds.size.x / 2f;
                gymin = convy - gobjArrowUp.GetComponent<Renderer>().bounds.size.y / 2f;
                gymax = convy + gobjArrowUp.GetComponent<Renderer>().bounds.size.y / 2f;

                if (mx > gxmin && mx < gxmax && my > gymin && my < gymax)
                {
                    gobjArrowUp.SetActive(true);
                }

                convertdisplaytoscreenxy(gobjArrowDown.GetComponent<Renderer>().bounds.center.x, gobjArrowDown.GetComponent<Renderer>().bounds.center.y, 1f);
                gxmin = convx - gobjArrowDown.GetComponent<Renderer>().bounds.size.x / 2f;
                gxmax = convx + gobjArrowDown.GetComponent<Renderer>().bounds.size.x / 2f;
                gymin = convy - gobjArrowDown.GetComponent<Renderer>().bounds.size.y / 2f;
                gymax = convy + gobjArrowDown.GetComponent<Renderer>().bounds.size.y / 2f;

                if (mx > gxmin && mx < gxmax && my > gymin && my < gymax)
                {
                    gobjArrowDown.SetActive(true);
                }
            }
            // An active option button under the pointer shows its highlight until the release
            // hides it.
            if (currentbuildlayer == buildlayeroptions)
            {
                for (i = 0; i < 7; i++)
                {
                    if (editoroptionsbuttonactive[i] == 1 && mx > editoroptionsbuttonx1[i] && mx < editoroptionsbuttonx2[i] && my > editoroptionsbuttony1[i] && my < editoroptionsbuttony2[i])
                    {
                        gobj = GameObject.Find("Editor_Info/editor_button" + i + "/HL");
                        gobj.SetActive(true);
                    }
                }
            }
            // On the board layer each cell, indexed from 1 to 9 on both axes, is a 112-pixel
            // square centred on its screen location (56 pixels each way). If the pointer is over
            // no cell, buildtype keeps its earlier value.
            if (currentbuildlayer == buildlayerboard)
            {
                for (j = 1; j < 10; j++)
                {
                    for (i = 1; i < 10; i++)
                    {
                        if (mx > board.Spots[i, j].scrxloc - 56f && mx < board.Spots[i, j].scrxloc + 56f && my > board.Spots[i, j].scryloc - 56f && my < board.Spots[i, j].scryloc + 56f)
                        {
                            // Pressing a wall sets the mode to open and any other cell sets it to
                            // solid, so one drag either clears walls or raises them throughout.
                            if (board.Spots[i, j].wall == walliswall)
                            {
                                buildtype = buildtypeopen;
                            }
                            else
                            {
                                buildtype = buildtypesolid;
                            }
                        }
                    }
                }
            }
            // On item layers, pressing a cell that already holds this layer's item picks reset,
            // and any other cell picks set. The drag that follows then erases or places the same
            // way throughout.
            if (currentbuildlayer == buildlayerblocks || currentbuildlayer == buildlayerpieces || currentbuildlayer == buildlayerdolls || currentbuildlayer == buildlayerremoves || currentbuildlayer == buildlayertech || currentbuildlayer == buildlayerovers)
            {
                for (j = 1; j < 10; j++)
                {
                    for (i = 1; i < 10; i++)
                    {
                        if (mx > board.Spots[i, j].scrxloc - 56f && mx < board.Spots[i, j].scrxloc + 56f && my > board.Spots[i, j].scryloc - 56f && my < board.Spots[i, j].scryloc + 56f)
                        {
                            // Pieces and hidden items are tracked apart: with the hidden item
                            // selected, hiddenactive decides instead of pieceactive.
                            if (currentbuildlayer == buildlayerblocks && board.Spots[i, j].blockactive)
                            {
                                buildtype = buildtypereset;
                            }
                            else if (currentbuildlayer == buildlayerpieces && board.Spots[i, j].pieceactive && editoritemcurrent != edititemHidden)
                            {
                                buildtype = buildtypereset;
                            }
                            else if (currentbuildlayer == buildlayerpieces && board.Spots[i, j].hiddenactive && editoritemcurrent == edititemHidden)
                            {
                                buildtype = buildtypereset;
                            }
                            else if (currentbuildlayer == buildlayerovers && board.Spots[i, j].overactive)
                            {
                                buildtype = buildtypereset;
                            }
                            else if (currentbuildlayer == buildlayerdolls && board.Spots[i, j].dollactive)
                            {
                                buildtype = buildtypereset;
                            }
                            else if (currentbuildlayer == buildlayerremoves && board.Spots[i, j].removeactive)
                            {
                                buildtype = buildtypereset;
                            }
                            else if (currentbuildlayer == buildlayertech && board.Spots[i, j].techactive)
                            {
                                buildtype = buildtypereset;
                            }
                            else
                            {
                                buildtype = buildtypeset;
                            }
                        }
                    }
                }
            }
            // On the options layer the press changes the overlay counts directly instead of
            // waiting for the release.
            if (currentbuildlayer == buildlayeroptions)
            {
                // Each active overlay has an increase arrow in column 0 and a decrease arrow in
                // column 1. Each arrow is tested as an open rectangle centred on editorarrowsx and
                // editorarrowsy with half the stored sizes. Only four overlay indices have any
                // effect.
                for (i = 0; i < 6; i++)
                {
                    if (editoroverlaysactive[i])
                    {
                        if (mx > editorarrowsx[i, 0] - editorarrowsxsize[i, 0] / 2f && mx < editorarrowsx[i, 0] + editorarrowsxsize[i, 0] / 2f && my > editorarrowsy[i, 0] - editorarrowsysize[i, 0] / 2f && my < editorarrowsy[i, 0] + editorarrowsysize[i, 0] / 2f)
                        {
                            // Each change touches the board first. It then redraws the banners,
                            // lights the pressed arrow's highlight and refreshes the options menu,
                            // and the highlight is hidden again on release.
                            if (i == editoroverlaymoves)
                            {
                                playsound(13);
                                touchboard(board);
                                board.Moves++;
                                // Moves can go up only as far as gridpiecenone and down only to 1.
                                if (board.Moves > gridpiecenone)
                                {
                                    board.Moves = gridpiecenone;
                                }
                                drawbanners(board);
                                gobjeditorarrowsHL[i, 0].SetActive(true);
                                activateoptionsmenu(board);
                            }
                            if (i == editoroverlaycolors)
                            {
                                playsound(13);
                                touchboard(board);
                                board.PotionColors++;
                                // Potion colours stay between 3 and 8; pressing up at 8 gives 9,
                                // which is clamped back to 8.
                                if (board.PotionColors > 8)
                                {
                                    board.PotionColors = 8;
                                }
                                drawbanners(board);
                                gobjeditorarrowsHL[i, 0].SetActive(true);
                                activateoptionsmenu(board);
                            }
                            if (i == editoroverlaydolls)
                            {
                                playsound(13);
                                touchboard(board);
                                board.Dolls++;
                                // Dolls and spirits stay between 1 and the board's DollsMax or
                                // SpiritsMax. An increase past the maximum is undone by the clamp.
                                if (board.Dolls > board.DollsMax)
                                {
                                    board.Dolls = board.DollsMax;
                                }
                                drawbanners(board);
                                gobjeditorarrowsHL[i, 0].SetActive(true);
                                activateoptionsmenu(board);
                            }
                            if (i == editoroverlayspirits)
                            {
                                playsound(13);
                                touchboard(board);
                                board.Spirits++;
                                if (board.Spirits > board.SpiritsMax)
                                {
                                    board.Spirits = board.SpiritsMax;
                                }
                                drawbanners(board);
                                gobjeditorarrowsHL[i, 0].SetActive(true);
                                activateoptionsmenu(board);
                            }
                        }
                        // Decrease arrow: the same overlays, each with a lower bound.
                        if (mx > editorarrowsx[i, 1] - editorarrowsxsize[i, 1] / 2f && mx < editorarrowsx[i, 1] + editorarrowsxsize[i, 1] / 2f && my > editorarrowsy[i, 1] - editorarrowsysize[i, 1] / 2f && my < editorarrowsy[i, 1] + editorarrowsysize[i, 1] / 2f)
                        {
                            if (i == editoroverlaymoves)
                            {
                                playsound(13);
                                touchboard(board);
                                board.Moves--;
                                if (board.Moves < 1)
                                {
                                    board.Moves = 1;
                                }
                                drawbanners(board);
                                gobjeditorarrowsHL[i, 1].SetActive(true);
                                activateoptionsmenu(board);
                            }
                            if (i == editoroverlaycolors)
                            {
                                playsound(13);
                                touchboard(board);
                                board.PotionColors--;
                                if (board.PotionColors < 3)
                                {
                                    board.PotionColors = 3;
                                }
                                // Only lowering the colour count calls fixpotioncolors, after the
                                // clamp has brought the count back into range.
                                fixpotioncolors(board);
                                drawbanners(board);
                                gobjeditorarrowsHL[i, 1].SetActive(true);
                                activateoptionsmenu(board);
                            }
                            if (i == editoroverlaydolls)
                            {
                                playsound(13);
                                touchboard(board);
                                board.Dolls--;
                                if (board.Dolls < 1)
                                {
                                    board.Dolls = 1;
                                }
                                drawbanners(board);
                                gobjeditorarrowsHL[i, 1].SetActive(true);
                                activateoptionsmenu(board);
                            }
                            if (i == editoroverlayspirits)
                            {
                                playsound(13);
                                touchboard(board);
                                board.Spirits--;
                                if (board.Spirits < 1)
                                {
                                    board.Spirits = 1;
                                }
                                drawbanners(board);
                                gobjeditorarrowsHL[i, 1].SetActive(true);
                                activateoptionsmenu(board);
                            }

                        }
                    }
                }
            }
        }
        // A drag applies the mode picked on the press to the cell under the pointer, and it
        // scrolls the shelf when the pointer is over it.
        if (mouseeventtype == mouseeventtypedrag)
        {
            mouseeventtype = 0;
            dragspotx = -1;
            dragspoty = -1;
            // Board layer: the cell under the pointer becomes open or solid, as picked on the
            // press.
            if (currentbuildlayer == buildlayerboard)
            {
                for (j = 1; j < 10; j++)
                {
                    for (i = 1; i < 10; i++)
                    {
                        if (mx > board.Spots[i, j].scrxloc - 56f && mx < board.Spots[i, j].scrxloc + 56f && my > board.Spots[i, j].scryloc - 56f && my < board.Spots[i, j].scryloc + 56f)
                        {
                            if (buildtype == buildtypeopen)
                            {
                                setgridspot(EditBoard, i, j, buildtypeopen);
                                touchboard(EditBoard);
                            }
                            else
                            {
                                setgridspot(EditBoard, i, j, buildtypesolid);
                                touchboard(EditBoard);
                            }
                        }
                    }
                }
            }
            // Item layers: place or erase the selected item on the cell under the pointer.
            if (currentbuildlayer == buildlayerblocks || currentbuildlayer == buildlayerpieces || currentbuildlayer == buildlayerdolls || currentbuildlayer == buildlayerremoves || currentbuildlayer == buildlayertech || currentbuildlayer == buildlayerovers)
            {
                for (j = 1; j < 10; j++)
                {
                    for (i = 1; i < 10; i++)
                    {
                        // Item edits need a current item; gridpiecenone means nothing is selected,
                        // and then the cell is left alone. Each setter gets the buildtype from the
                        // press, so the set or reset choice holds for the whole drag.
                        if (mx > board.Spots[i, j].scrxloc - 56f && mx < board.Spots[i, j].scrxloc + 56f && my > board.Spots[i, j].scryloc - 56f && my < board.Spots[i, j].scryloc + 56f && editoritemcurrent != gridpiecenone)
                        {
                            if (currentbuildlayer == buildlayerblocks)
                            {
                                setblockspot(EditBoard, i, j, editoritemcurrent, buildtype, false);
                                touchboard(EditBoard);
                            }
                            else if (currentbuildlayer == buildlayerpieces)
                            {
                                if (editoritemcurrent != edititemHidden)
                                {
                                    setpiecespot(EditBoard, i, j, editoritemcurrent, buildtype, false);
                                    touchboard(EditBoard);
                                }
                                else
                                {
                                    // Hidden items go through sethiddenspot, and this path does
                                    // not call touchboard.
                                    sethiddenspot(EditBoard, i, j, editoritemcurrent, buildtype, false);
                                }
                            }
                            else if (currentbuildlayer == buildlayerdolls)
                            {
                                // Dolls take one more flag than the other setters; both flags are
                                // false here.
                                setdollspot(EditBoard, i, j, editoritemcurrent, buildtype, false, false);
                                touchboard(EditBoard);
                            }
                            else if (currentbuildlayer == buildlayerremoves)
                            {
                                setremovespot(EditBoard, i, j, editoritemcurrent, buildtype);
                                touchboard(EditBoard);
                            }
                            else if (currentbuildlayer == buildlayertech)
                            {
                                settechspot(EditBoard, i, j, editoritemcurrent, buildtype, false);
                                touchboard(EditBoard);
                            }
                            else if (currentbuildlayer == buildlayerovers)
                            {
                                setoverspot(EditBoard, i, j, editoritemcurrent, buildtype, false);
                                touchboard(EditBoard);
                            }
                        }
                    }
                }
            }
            // Shelf scrolling needs the pointer within the selector width around editorselectorx
            // and within the shelf renderer's height around editorselectory.
            if (mx > editorselectorx - textureeditorselectorwidth / 2f && mx < editorselectorx + textureeditorselectorwidth / 2f)
            {
                if (my > editorselectory - gobjEditorShelf.GetComponent<Renderer>().bounds.size.y / 2f)
                {
                    if (my < editorselectory + gobjEditorShelf.GetComponent<Renderer>().bounds.size.y / 2f)
                    {
                        // Vertical movement, divided by scale and cut to an int on each update,
                        // adds up in editoritemdragy. With a 64-pixel block texture, the shelf
                        // scrolls once the total passes 32 in either direction.
                        editoritemdragy += (int)(deltay / scale);
                        if (Mathf.Abs(editoritemdragy) > textureeditorblocks[0].height / 2)
                        {
                            // Zeroing the press time stops this press from counting as a long
                            // press, and editoritemdragged stops the coming release from picking
                            // an icon.
                            mousebuttondowntime = 0f;
                            editoritemdragged = true;
                            scrolleditoritems();
                        }
                    }
                }
            }
        }
        return;
    }
}
