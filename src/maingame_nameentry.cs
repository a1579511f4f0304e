/*
 * Builds the level editor's info panel and runs the text-entry popups for the creator name, board
 * name, description, main-menu name, admin text and save confirmation. initeditoroptions creates
 * the panel once, places it against the right edge and fills it from gamedata and the board. It
 * also caches screen-space hit areas for the banner arrows and seven buttons. Each init*name
 * method switches gamestate, keeps the old value in inputundo and spawns a fading "Enter_Board"
 * popup; the draw*UI methods show IMGUI fields that write straight into gamedata or EditBoard. The
 * check*links methods share a press-then-release click, where release on the pressed button
 * confirms or restores inputundo and fades the popup out.
 */
using UnityEngine;
using System.Security.Cryptography;
using Facebook.Unity;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour , IStoreListener
{
    private void initeditoroptions(MVBoard board)
    {

		// Building happens only while gobjEditorOptions is null, so later calls, even with another
		// board, neither refresh the labels nor rerun setdifficulty.
		if (gobjEditorOptions != null)
			return;

        gobjEditorOptions = Instantiate(Resources.Load("prefab/Editor_Info", typeof(GameObject))) as GameObject;
        // Every GameObject.Find path below starts with "Editor_Info", so this rename must happen
        // before any lookup.
        gobjEditorOptions.name = "Editor_Info";

        gobjEditoDecoration = GameObject.Find("Editor_Info/editor_decoration");


        gobjPotionFade = GameObject.Find("Editor_Info/Fade");
        gobjPotionFade.SetActive(false);


        // The panel's right edge sits 16 units inside rightedge, so its center is inset by half
        // the width as well. For example, with rightedge 1000 and width 300 the center x is 1000 -
        // 16 - 150 = 834.
        float xsize = gobjEditorOptions.GetComponent<Renderer>().bounds.size.x;
        xsize = xsize / 2;
        editoroptionsx = rightedge - 16 - xsize;
        editoroptionsy = gameboardscreeny;

        // convertscreentodisplayxy returns its result through the shared convx/convy fields, so
        // they must be read before any other conversion call.
        convertscreentodisplayxy(editoroptionsx, editoroptionsy, 1F);
        gobjEditorOptions.transform.position = new Vector3(convx, convy, editoroptionslayer);
        gobjEditorOptions.transform.localScale    = new Vector3(1, 1, 1);


        GameObject Temp;
        // The Admin and Add_Daily parts of the prefab start hidden.
        Temp = GameObject.Find("Editor_Info/Admin");
        Temp.SetActive(false);

        Temp = GameObject.Find("Editor_Info/Add_Daily");
        Temp.SetActive(false);
        
        Temp = GameObject.Find("Editor_Info/Text_Creator");
        var txt = Temp.GetComponent<TextMesh>();
        // The panel always shows the current user name, and the board's CreatorName is overwritten
        // to match it.
        txt.text = "" + gamedata.UserName;
        board.CreatorName = gamedata.UserName;

        Temp = GameObject.Find("Editor_Info/Text_Name");
        txt = Temp.GetComponent<TextMesh>();
        txt.text = "" + board.Name;

        Temp = GameObject.Find("Editor_Info/Desc_Background");
        // The description is wrapped by getformatstring to 95% of its background width, which
        // leaves a small margin on each side.
        var bsize = Temp.GetComponent<Renderer>().bounds.size.x * 0.95F;
        Temp = GameObject.Find("Editor_Info/Text_Desc");
        txt = Temp.GetComponent<TextMesh>();
        txt.text = getformatstring(txt, board.Description, bsize);
      

        // The banners are found by their prefab names and then renamed Banner0 to Banner5, so the
        // paths built from "Banner" + i further down depend on these renames happening first.
        gobjEditorOverlay[0] = GameObject.Find("Editor_Info/Banner_Moves");
        gobjEditorOverlay[1] = GameObject.Find("Editor_Info/Banner_Colors");
        gobjEditorOverlay[2] = GameObject.Find("Editor_Info/Banner_Dolls");
        gobjEditorOverlay[3] = GameObject.Find("Editor_Info/Banner_Pins");
        gobjEditorOverlay[4] = GameObject.Find("Editor_Info/Banner_Potions");
        gobjEditorOverlay[5] = GameObject.Find("Editor_Info/Banner_Spirits");

        gobjEditorOverlay[0].name = "Banner0";
        gobjEditorOverlay[1].name = "Banner1";
        gobjEditorOverlay[2].name = "Banner2";
        gobjEditorOverlay[3].name = "Banner3";
        gobjEditorOverlay[4].name = "Banner4";
        gobjEditorOverlay[5].name = "Banner5";

        // The potions banner (index 4) holds two sub-banners, and only the first starts visible.
        gobjEditorOverlayPotionsBanner[0] = GameObject.Find("Editor_Info/Banner4/Banner0");
        gobjEditorOverlayPotionsBanner[1] = GameObject.Find("Editor_Info/Banner4/Banner1");
        gobjEditorOverlayPotionsBanner[0].SetActive(true);
        gobjEditorOverlayPotionsBanner[1].SetActive(false);


        // Index 4 skips digit and arrow caching, so its slots in gobjEditorOverlayDigits and the
        // arrow arrays are not filled here. All six banners end up hidden.
        for (int i = 0; i<6; i++)
        {
            if (i == 4)
            {
                gobjEditorOverlay[i].SetActive(false);
                continue;
            }

            for (int j = 0; j < 3; j++)
            {
                // Each banner has three digit objects, named Digit_0 to Digit_2.
                gobjEditorOverlayDigits[i, j] = GameObject.Find("Editor_Info/Banner" + i + "/Digit_" + j);
            }

            Temp = GameObject.Find("Editor_Info/Banner" + i + "/ArrowUp");
            gobjeditorarrowsHL[i,0] = GameObject.Find("Editor_Info/Banner" + i + "/ArrowUp/HL");
            gobjeditorarrowsHL[i, 0].SetActive(false);
            // For arrows, the screen-space center is stored with the full renderer size. Buttons
            // below store corner coordinates instead.
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y,1F);
            editorarrowsx[i,0] = convx;
            editorarrowsy[i, 0] = convy;
            editorarrowsxsize[i, 0] = Temp.GetComponent<Renderer>().bounds.size.x;
            editorarrowsysize[i, 0] = Temp.GetComponent<Renderer>().bounds.size.y;

            // The second index of the arrow arrays is 0 for up and 1 for down.
            Temp = GameObject.Find("Editor_Info/Banner" + i + "/ArrowDown");
            gobjeditorarrowsHL[i, 1] = GameObject.Find("Editor_Info/Banner" + i + "/ArrowDown/HL");
            gobjeditorarrowsHL[i, 1].SetActive(false);
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y, 1F);
            editorarrowsx[i, 1] = convx;
            editorarrowsy[i, 1] = convy;
            editorarrowsxsize[i, 1] = Temp.GetComponent<Renderer>().bounds.size.x;
            editorarrowsysize[i, 1] = Temp.GetComponent<Renderer>().bounds.size.y;

            gobjEditorOverlay[i].SetActive(false);
        }
        // The seven editor buttons are cached as rectangles around the converted center. For
        // example, center convx 500 and width 120 give x1 440 and x2 560.
        for (int i = 0; i<7; i++)
        {
            gobjEditorOptionsButton[i] = GameObject.Find("Editor_Info/editor_button" + i);
            GameObject.Find("Editor_Info/editor_button" + i + "/HL").SetActive(false);
            convertdisplaytoscreenxy(gobjEditorOptionsButton[i].GetComponent<Renderer>().bounds.center.x, gobjEditorOptionsButton[i].GetComponent<Renderer>().bounds.center.y,1F);
            editoroptionsbuttonx1[i] = convx - gobjEditorOptionsButton[i].GetComponent<Renderer>().bounds.size.x / 2;
            editoroptionsbuttonx2[i] = convx + gobjEditorOptionsButton[i].GetComponent<Renderer>().bounds.size.x / 2;
            editoroptionsbuttony1[i] = convy - gobjEditorOptionsButton[i].GetComponent<Renderer>().bounds.size.y / 2;
            editoroptionsbuttony2[i] = convy + gobjEditorOptionsButton[i].GetComponent<Renderer>().bounds.size.y / 2;
        }

        // This fills the difficulty pins while the panel's objects are all in place.
        setdifficulty(board);
    }

    /// <summary>
    /// Shows Pin1 up to Pin{Difficulty} and hides the rest. For example, Difficulty 3 shows pins 1
    /// to 3 and hides 4 and 5. A difficulty of 0 or less hides all five, and 5 or more shows all
    /// five.
    /// </summary>
    private void setdifficulty(MVBoard board)
    {
        for (int i = 1; i < 6; i++)
        {
            GameObject Temp = GameObject.Find("Editor_Info/Difficulty/Pin" + i);
            if (i > board.Difficulty)
                Temp.SetActive(false);
            else
                Temp.SetActive(true);
        }
    }

    private void initeditorcreatorname(MVBoard board)
    {
		// gamestate is set first so the main loop sends drawing and input to the creator-name
		// handlers. inputundo keeps the name from before editing, which the cancel button
		// restores.
		gamestate = gamestateeditcreatorname;
        inputundo = gamedata.UserName;

        gobjEditorInput = Instantiate(Resources.Load("prefab/Creator_Name", typeof(GameObject))) as GameObject;
        // The Creator_Name prefab is renamed "Enter_Board" so it shares button paths with the
        // other popups, which means only one such popup can be resolved by name at a time.
        gobjEditorInput.name = "Enter_Board";


        // The popup starts in the first fade-in state with every alpha at zero. The draw methods
        // wait for this fade to reach fadestatestatic, and the fader is given gamestateeditor as
        // its donestate.
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0.0F;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0.0F;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0.0F;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate = gamestateeditor;

        // Both button highlights start off, so no button looks pressed when the popup opens.
        var Temp = GameObject.Find("Enter_Board/Button0/HL");
        Temp.SetActive(false);
        Temp = GameObject.Find("Enter_Board/Button1/HL");
        Temp.SetActive(false);

        // This uses editoroptionsx/editoroptionsy, which are only set by initeditoroptions, so the
        // popup lands over the editor panel only after that has run.
        convertscreentodisplayxy(editoroptionsx, editoroptionsy, 1F);
        gobjEditorInput.transform.position = new Vector3(convx, convy, editorinputlayer);
        gobjEditorInput.transform.localScale = new Vector3(1, 1, 1);

    }

    private void initeditorboardname(MVBoard board)
    {
		// This has the same flow as the creator-name popup, except that the undo value is the
		// board's current name.
		gamestate = gamestateeditboardname;
        inputundo = board.Name;

        gobjEditorInput = Instantiate(Resources.Load("prefab/Name_Board", typeof(GameObject))) as GameObject;
        gobjEditorInput.name = "Enter_Board";


        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0.0F;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0.0F;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0.0F;
        gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate = gamestateeditor;

        var Temp = GameObject.Find("Enter_Board/Button0/HL");
        Temp.SetActive(false);
        Temp = GameObject.Find("Enter_Board/Button1/HL");
        Temp.SetActive(false);

        convertscreentodisplayxy(editoroptionsx, editoroptionsy, 1F);
        gobjEditorInput.transform.position = new Vector3(convx, convy, editorinputlayer);
        gobjEditorInput.transform.localScale = new Vector3(1, 1, 1);

    }


    private void draweditboardcreatorUI()
    {

        // Nothing is drawn until the fade-in finishes, so the text field never shows over a fading
        // popup.
        if (gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate != fadestatestatic)
            return;


        // GUI.skin is shared by all IMGUI calls, so the font is enlarged for this field and then
        // set back to 13. The control name lets focus be given to the field by name.
        GUI.skin.textField.fontSize = (int)(basefontsize * scale);
        GUI.SetNextControlName("focusname");
        // The field is 650 by 80 units, left-shifted by 325 from the panel center with an offset
        // of 100 - leftedge, all multiplied by scale. For example, editoroptionsx 834, leftedge 0
        // and scale 1 give x 609. Input is capped at 20 characters.
        gamedata.UserName = GUI.TextField(new Rect((editoroptionsx - leftedge+100- 325 ) * scale, editoroptionsy * scale, 650 * scale, 80 * scale), gamedata.UserName, 20);
        GUI.skin.textField.fontSize = 13;
    }

    private void drawmainmenunameUI()
    {

        if (gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate != fadestatestatic)
            return;


        GUI.skin.textField.fontSize = (int)(basefontsize * scale);
        GUI.SetNextControlName("focusname");
        // The main-menu name field is centered on the virtual screen (wxsize/2, wysize/2) rather
        // than on the editor panel, and it allows 24 characters instead of 20.
        gamedata.UserName = GUI.TextField(new Rect(((wxsize / 2) - 325 - leftedge+100 ) * scale, (wysize / 2) * scale, 650 * scale, 80 * scale), gamedata.UserName, 24);
        GUI.skin.textField.fontSize = 13;
    }

    private void drawadminmenuUI()
    {
        GUI.skin.textArea.fontSize = (int)(basefontsize * scale);
        GUI.SetNextControlName("focusname");
        // Unlike the other fields, this one does not wait for a fade. Its x starts from
        // Screen.width/2, which is already in pixels, so only the 325 offset is scaled. The text
        // area holds up to 255 characters.
        AdminMessage = GUI.TextArea(new Rect(Screen.width / 2 - 325 * scale, ((wysize / 2) - 60) * scale, 650 * scale, 180 * scale), AdminMessage, 255);

        GUI.skin.textField.fontSize = 13;
    }
    private void drawadminpurgeUI()
    {
        GUI.skin.textField.fontSize = (int)(basefontsize * scale);
        GUI.SetNextControlName("focusname");
        // The purge field sits 40 units above the center and accepts 20 characters.
        AdminPurge = GUI.TextField(new Rect(Screen.width / 2 - 325 * scale, ((wysize / 2) - 40) * scale, 650 * scale, 80 * scale), AdminPurge, 20);
        GUI.skin.textField.fontSize = 13;
    }

    private void draweditboarddescUI()
    {
        if (gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate != fadestatestatic)
            return;


        GUI.skin.textArea.fontSize = (int)(basefontsize * scale);
        GUI.SetNextControlName("focusname");
        // The description area is 180 tall and raised by 60, so it stays centered on the panel's
        // y. It writes straight into EditBoard.Description, with a limit of 255 characters.
        EditBoard.Description = GUI.TextArea(new Rect((editoroptionsx - leftedge+100 - 325) * scale, (editoroptionsy-60) * scale, 650 * scale, 180 * scale), EditBoard.Description, 255);
        GUI.skin.textField.fontSize = 13;
    }

    private void draweditboardnameUI()
    {
        if (gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate != fadestatestatic)
            return;

        GUI.skin.textField.fontSize = (int)(basefontsize * scale);
        GUI.SetNextControlName("focusname");
        // Typing changes EditBoard.Name live, so cancelling has to restore it from inputundo.
        EditBoard.Name = GUI.TextField(new Rect((editoroptionsx - leftedge + 100 - 325) * scale, editoroptionsy * scale, 650 * scale, 80 * scale), EditBoard.Name, 24);
        GUI.skin.textField.fontSize = 13;
    }

    private void checkeditcreatornamelinks(MVBoard board, int mx, int my, int mx2, int my2)
    {

        // The release branch is checked first and sets mouseeventtype to 0. That way the press
        // branch below cannot also act on the same event in this call.
        if (( mouseeventtype == mouseeventtypefire1up ||mouseeventtype == mouseeventtyperelease))
        {
            mouseeventtype = 0;
            // Any release clears both highlights, whether or not it lands on a button.
            var Temp = GameObject.Find("Enter_Board/Button0/HL");
            Temp.SetActive(false);
            Temp = GameObject.Find("Enter_Board/Button1/HL");
            Temp.SetActive(false);

            Temp = GameObject.Find("Enter_Board/Button0");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y,1F);
            float x1, x2, y1, y2;
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2;
            // Hit tests use strict inequalities, so a point exactly on an edge misses. A release
            // on Button0 counts only if the press also started on Button0 (inputbuttonpressed ==
            // 0).
            if (mx > x1 && mx < x2 && my > y1 && my < y2 && inputbuttonpressed == 0)
            {
                playsound(6);
                // Confirming keeps the typed name and copies it to the panel label and the board.
                // It then flags namechanged, saves the data file and calls touchboardnoedit on the
                // board.
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
                Temp = GameObject.Find("Editor_Info/Text_Creator");
                var txt = Temp.GetComponent<TextMesh>();
                txt.text = "" + gamedata.UserName;
                board.CreatorName = gamedata.UserName;
                gamedata.namechanged = 1;
                savedatafile();
	            touchboardnoedit(board);
                
                return;
            }
            Temp = GameObject.Find("Enter_Board/Button1");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y,1F);
            x1 = convx-Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx+Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy-Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            y2 = convy+Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            // Cancel requires that the press was on Button1.
            if (mx > x1 && mx < x2 && my > y1 && my < y2 && inputbuttonpressed == 1)
            {
                playsound(6);
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
                // The text field wrote into gamedata.UserName as the user typed, so both it and
                // the board's CreatorName are set back to the saved value.
                board.CreatorName = inputundo;
                gamedata.UserName = inputundo;
                
                return;
            }
        }

        // The press phase highlights whichever button holds the point and records its index. A
        // press outside both buttons leaves inputbuttonpressed as it was.
        if ((mouseeventtype == mouseeventtypefire1down|| mouseeventtype == mouseeventtypeclick ))
        {
            mouseeventtype = 0;
            var Temp = GameObject.Find("Enter_Board/Button0");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y,1F);
            float x1, x2, y1, y2;
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2;
            if (mx > x1 && mx < x2 && my > y1 && my < y2)
            {
                Temp = GameObject.Find("Enter_Board/Button0/HL");
                Temp.SetActive(true);
                inputbuttonpressed = 0;
            }
            Temp = GameObject.Find("Enter_Board/Button1");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y,1F);
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            if (mx > x1 && mx < x2 && my > y1 && my < y2)
            {
                Temp = GameObject.Find("Enter_Board/Button1/HL");
                Temp.SetActive(true);
                inputbuttonpressed = 1;
            }
        }


    }
    /// <summary>
    /// This works like the editor's creator-name handler, except that confirming updates the main
    /// menu's name label instead of the editor panel and does not call touchboardnoedit.
    /// </summary>
    private void checkmainmenunamelinks(MVBoard board, int mx, int my, int mx2, int my2)
    {

        if ((mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease))
        {
            mouseeventtype = 0;
            var Temp = GameObject.Find("Enter_Board/Button0/HL");
            Temp.SetActive(false);
            Temp = GameObject.Find("Enter_Board/Button1/HL");
            Temp.SetActive(false);

            Temp = GameObject.Find("Enter_Board/Button0");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y, 1F);
            float x1, x2, y1, y2;
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2;
            if (mx > x1 && mx < x2 && my > y1 && my < y2 && inputbuttonpressed == 0)
            {
                playsound(6);
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
                Temp = GameObject.Find("MainMenu/Name_Box/Name");
                var txt = Temp.GetComponent<TextMesh>();
                txt.text = "" + gamedata.UserName;
                board.CreatorName = gamedata.UserName;
                gamedata.namechanged = 1;
                savedatafile();
                return;
            }
            Temp = GameObject.Find("Enter_Board/Button1");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y, 1F);
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            if (mx > x1 && mx < x2 && my > y1 && my < y2 && inputbuttonpressed == 1)
            {
                playsound(6);
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
                // Only gamedata.UserName is restored on cancel, because board.CreatorName is
                // changed only on confirm.
                gamedata.UserName = inputundo;

                return;
            }
        }

        // Press handling is the same as in the other popups: highlight the button under the point
        // and remember which one it was.
        if ((mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick))
        {
            mouseeventtype = 0;
            var Temp = GameObject.Find("Enter_Board/Button0");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y, 1F);
            float x1, x2, y1, y2;
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2;
            if (mx > x1 && mx < x2 && my > y1 && my < y2)
            {
                Temp = GameObject.Find("Enter_Board/Button0/HL");
                Temp.SetActive(true);
                inputbuttonpressed = 0;
            }
            Temp = GameObject.Find("Enter_Board/Button1");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y, 1F);
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            if (mx > x1 && mx < x2 && my > y1 && my < y2)
            {
                Temp = GameObject.Find("Enter_Board/Button1/HL");
                Temp.SetActive(true);
                inputbuttonpressed = 1;
            }
        }


    }

    /// <summary>
    /// This handles the board-name popup. Confirming refreshes the panel's Text_Name label from
    /// board.Name and calls touchboardnoedit, and nothing is written to the data file here.
    /// </summary>
    private void checkeditboardnamelinks(MVBoard board, int mx, int my, int mx2, int my2)
    {

        if ((mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease))
        {
            mouseeventtype = 0;
            var Temp = GameObject.Find("Enter_Board/Button0/HL");
            Temp.SetActive(false);
            Temp = GameObject.Find("Enter_Board/Button1/HL");
            Temp.SetActive(false);

            Temp = GameObject.Find("Enter_Board/Button0");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y, 1F);
            float x1, x2, y1, y2;
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2;
            if (mx > x1 && mx < x2 && my > y1 && my < y2 && inputbuttonpressed == 0)
            {
                playsound(6);
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
                Temp = GameObject.Find("Editor_Info/Text_Name");
                var txt = Temp.GetComponent<TextMesh>();
                // The label reads board.Name while the text field edits EditBoard.Name, so the
                // label shows the typed text when the caller passes EditBoard.
                txt.text = "" + board.Name;
	            touchboardnoedit(board);
                return;
            }
            Temp = GameObject.Find("Enter_Board/Button1");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y, 1F);
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            if (mx > x1 && mx < x2 && my > y1 && my < y2 && inputbuttonpressed == 1)
            {
                playsound(6);
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
                // Cancel puts back the name saved in inputundo when the popup opened.
                board.Name = inputundo;

                return;
            }
        }

        // In the press phase, the button whose rectangle holds the point becomes the one a later
        // release must land on.
        if ((mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick))
        {
            mouseeventtype = 0;
            var Temp = GameObject.Find("Enter_Board/Button0");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y, 1F);
            float x1, x2, y1, y2;
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2;
            if (mx > x1 && mx < x2 && my > y1 && my < y2)
            {
                Temp = GameObject.Find("Enter_Board/Button0/HL");
                Temp.SetActive(true);
                inputbuttonpressed = 0;
            }
            Temp = GameObject.Find("Enter_Board/Button1");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y, 1F);
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            if (mx > x1 && mx < x2 && my > y1 && my < y2)
            {
                Temp = GameObject.Find("Enter_Board/Button1/HL");
                Temp.SetActive(true);
                inputbuttonpressed = 1;
            }
        }


    }

    /// <summary>
    /// The save-confirm popup resolves its buttons under "Popup" rather than "Enter_Board", but it
    /// still fades out through gobjEditorInput.
    /// </summary>
    private void checkeditsaveboardconfirmlinks(MVBoard board, int mx, int my, int mx2, int my2)
    {
        if ((mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease))
        {
            mouseeventtype = 0;
            var Temp = GameObject.Find("Popup/Button0/HL");
            Temp.SetActive(false);
            Temp = GameObject.Find("Popup/Button1/HL");
            Temp.SetActive(false);

            Temp = GameObject.Find("Popup/Button0");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y,1F);
            float x1, x2, y1, y2;
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2;
            if (mx > x1 && mx < x2 && my > y1 && my < y2 && inputbuttonpressed == 0)
            {
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;
                // Confirm saves EditBoard at boardlistindex and then calls updatesaveeditor. This
                // path works from EditBoard, not from the board parameter.
                saveeditboard(EditBoard, boardlistindex);
                updatesaveeditor();

                return;
            }
            Temp = GameObject.Find("Popup/Button1");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y,1F);
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            if (mx > x1 && mx < x2 && my > y1 && my < y2 && inputbuttonpressed == 1)
            {
                // The second button only fades the popup out and leaves the board unsaved.
                gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadeout;

                return;
            }
        }

        // Presses follow the same pattern as the name popups and set inputbuttonpressed to 0 or 1
        // for the release check above.
        if ((mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick))
        {
            mouseeventtype = 0;
            var Temp = GameObject.Find("Popup/Button0");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y,1F);
            float x1, x2, y1, y2;
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2;
            if (mx > x1 && mx < x2 && my > y1 && my < y2 )
            {
				Temp = GameObject.Find("Popup/Button0/HL");
                Temp.SetActive(true);
                inputbuttonpressed = 0;
            }
            Temp = GameObject.Find("Popup/Button1");
            convertdisplaytoscreenxy(Temp.GetComponent<Renderer>().bounds.center.x, Temp.GetComponent<Renderer>().bounds.center.y,1F);
            x1 = convx - Temp.GetComponent<Renderer>().bounds.size.x / 2;
            x2 = convx + Temp.GetComponent<Renderer>().bounds.size.x / 2;
            y1 = convy - Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            y2 = convy + Temp.GetComponent<Renderer>().bounds.size.y / 2; ;
            if (mx > x1 && mx < x2 && my > y1 && my < y2 )
            {
                Temp = GameObject.Find("Popup/Button1/HL");
                Temp.SetActive(true);
                inputbuttonpressed = 1;
            }
        }
    }
}
