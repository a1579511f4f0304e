/*
 * Runs the level editor's build menu. It switches between edit layers, dims and restores each
 * layer's board objects, slides the item selector on and off screen, and fills the selector's
 * scrollable icon column. switchbuildlayer is the hub: it saves the edit board, dims every layer,
 * then restores full alpha only on the chosen layer and calls that layer's init method with init
 * true. initeditorblocks, initeditorovers, initeditorpieces, initeditorremoves and
 * scrolleditoritems share the editoritem* fields; init true rebuilds which items are enabled and
 * picks the current one, while init false only redraws from editoritemtop. handleeditorselector
 * must be called every frame to animate the selector that switchbuildlayer marks as opening or
 * closing, and checkboardtypelinks handles hover hints and clicks on the board-type icons.
 */
using UnityEngine;

public partial class maingame : MonoBehaviour
{
	#region dummyicons

	/// <summary>
	/// Hit-tests the mouse against each board-type icon. It converts the icon's renderer center to
	/// screen space (convertdisplaytoscreenxy writes convx and convy) and spans half the renderer
	/// bounds size each way. The comparisons are strict, so with convx 100 and a width of 40 a
	/// mouse x of 80 or 120 misses. The boss-doll type is skipped in both passes.
	/// </summary>
	private void checkboardtypelinks(MVBoard board, int mx, int my, int mx2, int my2)
	{
		int i;

		// Once the button has been held past the trigger time, hovering shows that icon's two
		// editortypestrings entries as a hint instead of acting; this pass starts at 1, so the
		// icon at index 0 never gets a hint.
		if (mousebuttondowntime > mousebuttondowntimetrigger)
		{
			for (i = 1; i < maxboardtypes; ++i)
				if (i != boardtypebossdoll)
				{
					convertdisplaytoscreenxy(gobjDreamCatcherTypeIcons[i].GetComponent<Renderer>().bounds.center.x, gobjDreamCatcherTypeIcons[i].GetComponent<Renderer>().bounds.center.y, 1.0f);
					float x1 = convx - gobjDreamCatcherTypeIcons[i].GetComponent<Renderer>().bounds.size.x / 2;
					float x2 = convx + gobjDreamCatcherTypeIcons[i].GetComponent<Renderer>().bounds.size.x / 2;
					float y1 = convy - gobjDreamCatcherTypeIcons[i].GetComponent<Renderer>().bounds.size.y / 2;
					float y2 = convy + gobjDreamCatcherTypeIcons[i].GetComponent<Renderer>().bounds.size.y / 2;
					if ((mx > x1) && (mx < x2) && (my > y1) && (my < y2))
					{
						this.inithintpopup(editortypestrings[i, 0], editortypestrings[i, 1], string.Empty, string.Empty, string.Empty, mx, my);
						break;
					}
				}
			// The hover loop breaks on a hit, so i stops below maxboardtypes only when a hint popup
			// was opened; in that case the release is not handled this frame.
			if (i != maxboardtypes)
				return;
		}

		if ((this.mouseeventtype == mouseeventtypefire1up) || (mouseeventtype == mouseeventtyperelease))
		{
			// The event is consumed here even when the dream catcher is not static, so a release
			// during any other state is dropped, not kept for a later frame.
			this.mouseeventtype = 0;
			if (dreamcatcherstate == dreamcatcherstatestatic)
			{
				// Unlike the hover pass, this loop includes index 0 and does not stop at the first
				// hit.
				for (i = 0; i < maxboardtypes; ++i)
					if (i != boardtypebossdoll)
					{
						convertdisplaytoscreenxy(gobjDreamCatcherTypeIcons[i].GetComponent<Renderer>().bounds.center.x, gobjDreamCatcherTypeIcons[i].GetComponent<Renderer>().bounds.center.y, 1.0f);
						float x1 = convx - gobjDreamCatcherTypeIcons[i].GetComponent<Renderer>().bounds.size.x / 2;
						float x2 = convx + gobjDreamCatcherTypeIcons[i].GetComponent<Renderer>().bounds.size.x / 2;
						float y1 = convy - gobjDreamCatcherTypeIcons[i].GetComponent<Renderer>().bounds.size.y / 2;
						float y2 = convy + gobjDreamCatcherTypeIcons[i].GetComponent<Renderer>().bounds.size.y / 2;
						if ((mx > x1) && (mx < x2) && (my > y1) && (my < y2))
						{
							this.playsound(13);

							// Picking boardtypenone cancels the type change; any other index is
							// applied to the board.
							if (i == boardtypenone)
								changeboardtypecancel(board);
							else
								changeboardtype(board, i);
						}
					}
			}
		}
	}
	#endregion

	#region editor
	private void turnonbuildmenu(int layer)
	{
		activateeditorshelf();
		// Resetting to -1 defeats switchbuildlayer's same-layer early return, so the layer setup
		// always runs when the menu opens.
		currentbuildlayer = -1;
		switchbuildlayer(EditBoard, layer);
		// Whatever switchbuildlayer set, the selector starts closed at the shelf x location: the
		// editor opens on the options or board layer, which have no selector.
		editorselectorx = editorshelfxloc;
		editorselectorstatus = editorselectorstatusclosed;
	}

	private void turnoffbuildmenu()
	{
		destroyeditorshelf();
	}

	/// <summary>
	/// Marks the board testable, enables all seven option buttons and sets the overlay panels from
	/// the board type. Moves and colors are always shown; the dolls, spirits or potions overlay is
	/// shown only for its matching type. Every other type shows the decoration object and destroys
	/// the potions overlay objects.
	/// </summary>
	private void activateoptionsmenu(MVBoard board)
	{
		board.CanTest = true;

		initeditoroptions(board);
		setboardtypeicon(board);

		editoroptionsbuttonactive[editoroptionbuttontest] = 1;
		editoroptionsbuttonactive[editoroptionbuttonclear] = 1;
		editoroptionsbuttonactive[editoroptionbuttonupload] = 1;
		editoroptionsbuttonactive[editoroptionbuttonexit] = 1;
		editoroptionsbuttonactive[editoroptionbuttonsave] = 1;
		editoroptionsbuttonactive[editoroptionbuttonload] = 1;
		editoroptionsbuttonactive[editoroptionbuttonsolve] = 1;

		editoroverlaysactive[editoroverlaymoves] = true;
		editoroverlaysactive[editoroverlaycolors] = true;
		editoroverlaysactive[editoroverlaydolls] = false;
		editoroverlaysactive[editoroverlaypins] = false;
		editoroverlaysactive[editoroverlaypotions] = false;
		editoroverlaysactive[editoroverlayspirits] = false;
		this.gobjEditoDecoration.SetActive(false);


		if (board.Type == boardtypedoll)
			editoroverlaysactive[editoroverlaydolls] = true;
		else if (board.Type == boardtypespirit)
			editoroverlaysactive[editoroverlayspirits] = true;
		else if (board.Type == boardtypepotions)
		{
			editoroverlaysactive[editoroverlaypotions] = true;
			this.initeditoroverlaypotions(board);
		}
		else
		{
			this.gobjEditoDecoration.SetActive(true);
			editoroverlaysactive[editoroverlaypotions] = false;
			this.destroyeditoroverlaypotions(board);
		}

		// Copies the flags above onto the overlay objects, which also hides any overlay left on by
		// the previous board type.
		for (int i = 0; i < maxeditoroverlays; ++i)
		{
			if (editoroverlaysactive[i])
				gobjEditorOverlay[i].SetActive(true);
			else
				gobjEditorOverlay[i].SetActive(false);
		}

		drawbanners(board);

		// Editor_Info/editor_button0/Text
		TextMesh tm;
		tm = GameObject.Find("Editor_Info/editor_button" + editoroptionbuttonupload + "/Text").GetComponent<TextMesh>();
		if (board.LevelID == 0) // 0: not yet uploaded
			tm.text = "UPLOAD";
		else
			tm.text = "UPDATE";

		// The upload/update label is drawn at full alpha only when the board is both completed and
		// touched, otherwise at 0.35, and the Completed marker below at 0.25; this is only a tint,
		// since the button flag stays 1 either way.
		if (board.Completed && board.Touched)
			tm.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		else
			tm.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.35f);

		// Editor_Info/Completed
		if (board.Completed && board.Touched)
			GameObject.Find("Editor_Info/Completed").GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		else
			GameObject.Find("Editor_Info/Completed").GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.25f);

		// The test label is always restored to full alpha.
		tm = GameObject.Find("Editor_Info/editor_button" + editoroptionbuttontest + "/Text").GetComponent<TextMesh>();
		tm.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	}
	/// <summary>
	/// Dims every active block on the 1-based grid (columns 1..maxcolumn, rows 1..maxrow) to
	/// dehighlightalpha; the five sibling methods below do the same for their own layers, so only
	/// the edited layer stands out.
	/// </summary>
	private void deactivateblocks(MVBoard board)
	{
		int x;
		int y;

		for (y = 1; y <= maxrow; ++y)
		{
			for (x = 1; x <= maxcolumn; ++x)
			{
				if (board.Spots[x, y].blockactive)
				{
					if (board.Spots[x, y].gobjBlock != null)
					{
						board.Spots[x, y].gobjBlock.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, dehighlightalpha);
					}
				}
			}
		}
	}
	private void deactivateovers(MVBoard board)
	{
		int x;
		int y;

		for (y = 1; y <= maxrow; ++y)
		{
			for (x = 1; x <= maxcolumn; ++x)
			{
				if (board.Spots[x, y].overactive)
				{
					if (board.Spots[x, y].gobjOver != null)
					{
						board.Spots[x, y].gobjOver.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, dehighlightalpha);
					}
				}
			}
		}
	}
	private void deactivatepieces(MVBoard board)
	{
		int x;
		int y;

		for (y = 1; y <= maxrow; ++y)
		{
			for (x = 1; x <= maxcolumn; ++x)
			{
				if (board.Spots[x, y].pieceactive)
				{
					if (board.Spots[x, y].gobjPiece != null)
					{
						board.Spots[x, y].gobjPiece.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, dehighlightalpha);
					}
				}
				// Hidden objects belong to the pieces layer, so they are dimmed and later restored
				// together with pieces.
				if (board.Spots[x, y].hiddenactive)
				{
					if (board.Spots[x, y].gobjHidden != null)
					{
						board.Spots[x, y].gobjHidden.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, dehighlightalpha);
					}
				}
			}
		}
	}
	private void deactivatedolls(MVBoard board)
	{
		int x;
		int y;

		for (y = 1; y <= maxrow; ++y)
		{
			for (x = 1; x <= maxcolumn; ++x)
			{
				if (board.Spots[x, y].dollactive)
				{
					// Only doll spots whose dollID2 is 1 are tinted, the same rule
					// switchbuildlayer uses to restore them; those spots are expected to own a
					// gobjDoll, as it is not null-checked.
					if (board.Spots[x, y].dollID2 == 1)
						board.Spots[x, y].gobjDoll.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, dehighlightalpha);
				}
			}
		}
	}
	private void deactivateremoves(MVBoard board)
	{
		int x;
		int y;

		for (y = 1; y <= maxrow; ++y)
		{
			for (x = 1; x <= maxcolumn; ++x)
			{
				if (board.Spots[x, y].removeactive)
				{
					// Any spot with removeactive set is expected to own a gobjRemove, since there
					// is no null check here.
					board.Spots[x, y].gobjRemove.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, dehighlightalpha);
				}
			}
		}
	}
	private void deactivatetech(MVBoard board)
	{
		int x;
		int y;

		for (y = 1; y <= maxrow; ++y)
		{
			for (x = 1; x <= maxcolumn; ++x)
			{
				if (board.Spots[x, y].techactive)
				{
					if (board.Spots[x, y].gobjTech != null)
					{
						board.Spots[x, y].gobjTech.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, dehighlightalpha);
					}
				}
			}
		}
	}

	private void switchbuildlayer(MVBoard board, int layer)
	{
		int x;
		int y;

		// Reselecting the current layer returns at once, with no save or redraw.
		if (layer == currentbuildlayer)
			return;

		// The board is saved and the options menu torn down before anything is dimmed, then every
		// layer is dimmed so each branch below only has to restore its own.
		saveeditboard();
		deactivateoptionsmenu();
		deactivateblocks(board);
		deactivatepieces(board);
		deactivatedolls(board);
		deactivateremoves(board);
		deactivatetech(board);
		deactivateovers(board);

		if (layer == buildlayeroptions)
		{
			// Doll and spirit counts, hidden pieces and the doll limit are refreshed before the
			// options screen is built from them; the last two calls use EditBoard rather than the
			// board argument.
			editorselectorstatus = editorselectorstatusclosing;
			countdolls(board);
			countspirits(board);
			fixhidden(board);
			setmaxdolls(EditBoard);
			this.activateoptionsmenu(EditBoard);
		}
		else if (layer == buildlayerboard)
		{
			editorselectorstatus = editorselectorstatusclosing;
		}
		else if (layer == buildlayerblocks)
		{
			// Edit layers slide the selector in and load a fresh item list with init true, while
			// the options and board layers slide it out.
			editorselectorstatus = editorselectorstatusopening;
			this.initeditorblocks(true);
			for (y = 1; y <= maxrow; ++y)
			{
				for (x = 1; x <= maxcolumn; ++x)
				{
					if (board.Spots[x, y].blockactive == true)
					{
						board.Spots[x, y].gobjBlock.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					}
				}
			}
		}
		else if (layer == buildlayerpieces)
		{
			editorselectorstatus = editorselectorstatusopening;
			this.initeditorpieces(true);
			for (y = 1; y <= maxrow; ++y)
			{
				for (x = 1; x <= maxcolumn; ++x)
				{
					if (board.Spots[x, y].pieceactive == true)
					{
						board.Spots[x, y].gobjPiece.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					}

					if (board.Spots[x, y].hiddenactive == true)
					{
						if (board.Spots[x, y].gobjHidden != null)
							board.Spots[x, y].gobjHidden.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					}
				}
			}
		}
		else if (layer == buildlayerremoves)
		{
			editorselectorstatus = editorselectorstatusopening;
			this.initeditorremoves(true);
			for (y = 1; y <= maxrow; ++y)
			{
				for (x = 1; x <= maxcolumn; ++x)
				{
					if (board.Spots[x, y].removeactive == true)
					{
						board.Spots[x, y].gobjRemove.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					}
				}
			}
		}
		else if (layer == buildlayerdolls)
		{
			// The doll restore uses the same dollID2 == 1 rule as deactivatedolls.
			editorselectorstatus = editorselectorstatusopening;
			this.initeditordolls(true);
			for (y = 1; y <= maxrow; ++y)
			{
				for (x = 1; x <= maxcolumn; ++x)
				{
					if (board.Spots[x, y].dollactive == true)
					{
						if (board.Spots[x, y].dollID2 == 1)
							board.Spots[x, y].gobjDoll.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					}
				}
			}
		}
		else if (layer == buildlayertech)
		{
			editorselectorstatus = editorselectorstatusopening;
			this.initeditortech(true);
			for (y = 1; y <= maxrow; ++y)
			{
				for (x = 1; x <= maxcolumn; ++x)
				{
					if (board.Spots[x, y].techactive == true)
					{
						if (board.Spots[x, y].gobjTech != null)
							board.Spots[x, y].gobjTech.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					}
				}
			}
		}
		else if (layer == buildlayerovers)
		{
			editorselectorstatus = editorselectorstatusopening;
			this.initeditorovers(true);
			for (y = 1; y <= maxrow; ++y)
			{
				for (x = 1; x <= maxcolumn; ++x)
				{
					if (board.Spots[x, y].overactive == true)
					{
						if (board.Spots[x, y].gobjOver != null)
							board.Spots[x, y].gobjOver.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					}
				}
			}
		}

		// currentbuildlayer is recorded even for a value no branch matches; then every layer stays
		// dimmed and the selector status is left as it was.
		currentbuildlayer = layer;
		seteditorshelflayer();
	}

	/// <summary>
	/// Empties every layer at grid spot (tx, ty). Blocks, removes, pieces and hidden objects are
	/// only deactivated and their objects hidden, while spirit blocks, misc objects and overs are
	/// destroyed and their references set to null.
	/// </summary>
	private void cleargridspotlayers(MVBoard board, int tx, int ty)
	{
		if (board.Spots[tx, ty].blockactive)
		{
			board.Spots[tx, ty].blockactive = false;
			board.Spots[tx, ty].gobjBlock.SetActive(false);
			// Blocks with IDs from blockspiritIDspiritfirst to blockspiritIDspiritlast are
			// destroyed instead of only hidden.
			if (board.Spots[tx, ty].block >= blockspiritIDspiritfirst && board.Spots[tx, ty].block <= blockspiritIDspiritlast)
			{
				Destroy(board.Spots[tx, ty].gobjBlock, 0);
				board.Spots[tx, ty].gobjBlock = null;
			}
		}
		if (board.Spots[tx, ty].miscactive)
		{
			board.Spots[tx, ty].miscactive = false;
			if (board.Spots[tx, ty].gobjMisc != null)
			{
				Destroy(board.Spots[tx, ty].gobjMisc, 0);
				board.Spots[tx, ty].gobjMisc = null;
			}
		}
		if (board.Spots[tx, ty].removeactive)
		{
			board.Spots[tx, ty].removeactive = false;
			board.Spots[tx, ty].gobjRemove.SetActive(false);
		}
		if (board.Spots[tx, ty].dollactive)
		{
			// Dolls are cleared through removedollfromboard by their dollID1 rather than by
			// resetting flags here.
			removedollfromboard(board, board.Spots[tx, ty].dollID1);
		}
		if (board.Spots[tx, ty].overactive)
		{
			board.Spots[tx, ty].overactive = false;
			Destroy(board.Spots[tx, ty].gobjOver, 0);
			board.Spots[tx, ty].gobjOver = null;
		}
		if (board.Spots[tx, ty].pieceactive)
		{
			board.Spots[tx, ty].pieceactive = false;
			board.Spots[tx, ty].gobjPiece.SetActive(false);
		}
		if (board.Spots[tx, ty].hiddenactive)
		{
			board.Spots[tx, ty].hiddenactive = false;
			board.Spots[tx, ty].gobjHidden.SetActive(false);
		}
		// Of the tech layer only spider cocoons are cleared; any other tech stays active on the
		// spot.
		if (board.Spots[tx, ty].techactive)
		{
			if (board.Spots[tx, ty].tech == techtypespider)	// this is a special case where spider cocoons are considered 'technology'
			{
				board.Spots[tx, ty].techactive = false;
				board.Spots[tx, ty].tech = 0;
				board.Spots[tx, ty].gobjTech.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Animates the selector panel once per frame. Opening moves editorselectorx right at
	/// editorselectordistx / editorselectorsecondsopen per second, scaled by Time.deltaTime; a
	/// distance of 300 over 0.5 s gives 600 per second, or 9.6 in a 0.016 s frame. It clamps at
	/// editorselectorfinalx and becomes open, and closing works the same way leftward down to
	/// editorshelfxloc.
	/// </summary>
	private void handleeditorselector()
	{
		float distanceincrement;

		if (editorselectorstatus == editorselectorstatusclosed)   // dormant
			return;
		if (editorselectorstatus == editorselectorstatusopen)   // displayed on screen
			return;
		if (editorselectorstatus == editorselectorstatusopening)	// moving onscreen
		{
			distanceincrement = editorselectordistx / editorselectorsecondsopen;
			distanceincrement *= Time.deltaTime;
			editorselectorx += distanceincrement;
			if (editorselectorx > editorselectorfinalx)
			{
				editorselectorx = editorselectorfinalx;
				editorselectorstatus = editorselectorstatusopen;
			}
		}

		// A separate if rather than else; a panel that just finished opening is now open, so both
		// moves can never happen in one frame.
		if (editorselectorstatus == editorselectorstatusclosing)	// moving offscreen
		{
			distanceincrement = editorselectordistx / editorselectorsecondsclose;
			distanceincrement *= Time.deltaTime;
			editorselectorx -= distanceincrement;
			if (editorselectorx < editorshelfxloc)
			{
				editorselectorx = editorshelfxloc;
				editorselectorstatus = editorselectorstatusclosed;
			}
		}
		// Only the moving states reach this point; the two selector objects get the same x and y
		// and sit one z step apart at the banner layer.
		convertscreentodisplayxy(editorselectorx, editorselectory, 1.0f);
		gobjEditorSelector.transform.position = new Vector3(convx, convy, editorbannerlayer - 1);
		gobjEditorSelector2.transform.position = new Vector3(convx, convy, editorbannerlayer);
	}
	/// <summary>
	/// Moves the visible window of the current layer's items by one slot per call and redraws with
	/// init false, which keeps the enabled flags and current item. A negative editoritemdragy steps
	/// toward index 0; zero or positive steps the other way, clamped so the last slot shows the
	/// last item, e.g. 20 items and 8 slots stop editoritemtop at 12.
	/// </summary>
	private void scrolleditoritems()
	{
		if (editoritemdragy < 0)	// scroll down
		{
			editoritemtop--;
			if (editoritemtop < 0)
				editoritemtop = 0;

			if (currentbuildlayer == buildlayerblocks)
				this.initeditorblocks(false);
			else if (currentbuildlayer == buildlayerpieces)
				this.initeditorpieces(false);
			else if (currentbuildlayer == buildlayerremoves)
				this.initeditorremoves(false);
			else if (currentbuildlayer == buildlayertech)
				this.initeditortech(false);
			else if (currentbuildlayer == buildlayerdolls)
				this.initeditordolls(false);
			else if (currentbuildlayer == buildlayerovers)
				this.initeditorovers(false);
			// Clearing the drag value here means each call moves exactly one item.
			editoritemdragy = 0;
		}
		else	// scroll up
		{
			editoritemtop++;
			if (editoritemtop >= editoritemsactive - editoritemsdisplay)
				editoritemtop = editoritemsactive - editoritemsdisplay;

			if (currentbuildlayer == buildlayerblocks)
				this.initeditorblocks(false);
			else if (currentbuildlayer == buildlayerpieces)
				this.initeditorpieces(false);
			else if (currentbuildlayer == buildlayerremoves)
				this.initeditorremoves(false);
			else if (currentbuildlayer == buildlayertech)
				this.initeditortech(false);
			else if (currentbuildlayer == buildlayerdolls)
				this.initeditordolls(false);
			else if (currentbuildlayer == buildlayerovers)
				this.initeditorovers(false);
			editoritemdragy = 0;
		}
	}

	/// <summary>
	/// Fills the selector with block icons. With init true it resets the shared editoritem* state,
	/// marks each block enabled or not for EditBoard's type, and makes the first enabled block
	/// current; with init false it only redraws the window starting at editoritemtop.
	/// </summary>
	private void initeditorblocks(bool init)
	{
		int i;

		if (init)
		{
			editoritemtype = editoritemtypeblock;
			editoritemsactive = blocksactive;
			editoritemsdisplay = blocksdisplay;
			editoritemcurrent = gridpiecenone;
			editoritemtop = 0;
			editoritemdragy = 0;
			for (i = 0; i < blocksactive; ++i)
			{
				// Disabled blocks stay listed but are drawn at 0.25 alpha. Spirit blocks need a
				// spirit board and the three wax blocks need a wax board, while claw and empty
				// claw are barred on web, wax and burlap boards.
				if (EditBoard.Type != boardtypespirit && (i >= blockspiritIDfirst && i <= blockspiritIDlast))
					editoritemactive[i] = false;
				else if (EditBoard.Type != boardtypewax && (i == blockIDwax_white0))
					editoritemactive[i] = false;
				else if (EditBoard.Type != boardtypewax && (i == blockIDwax_red0))
					editoritemactive[i] = false;
				else if (EditBoard.Type != boardtypewax && (i == blockIDwax_red1))
					editoritemactive[i] = false;
				else if ((EditBoard.Type == boardtypeweb) && i == blockclawID)
					editoritemactive[i] = false;
				else if ((EditBoard.Type == boardtypeweb) && i == blockemptyclawID)
					editoritemactive[i] = false;
				else if ((EditBoard.Type == boardtypewax) && i == blockclawID)
					editoritemactive[i] = false;
				else if ((EditBoard.Type == boardtypewax) && i == blockemptyclawID)
					editoritemactive[i] = false;
				else if ((EditBoard.Type == boardtypeburlap) && i == blockclawID)
					editoritemactive[i] = false;
				else if ((EditBoard.Type == boardtypeburlap) && i == blockemptyclawID)
					editoritemactive[i] = false;
				else
				{
					editoritemactive[i] = true;
					if (editoritemcurrent == gridpiecenone)
						editoritemcurrent = i;
				}
			}
		}

		// Every editorbuttonsdisplay icon slot and the selection box are hidden first, so slots
		// past this layer's editoritemsdisplay stay hidden.
		for (i = 0; i < editorbuttonsdisplay; ++i)
		{
			gobjEditorSelectorIcon[i].SetActive(false);
		}
		gobjEditorSelectorBox.SetActive(false);

		for (i = 0; i < editoritemsdisplay; ++i)
		{
			// Slot i shows item editoritemtop + i; the selection box is placed over the current
			// item at z editorbannerlayer - 3 only while that item is in view.
			int item = editoritemtop + i;

			pv = new Vector2(0.5f, 0.5f);
			loc = new Rect(0, 0, textureeditorblocks[item].width, textureeditorblocks[item].height);
			gobjEditorSelectorIcon[i].GetComponent<SpriteRenderer>().sprite = spriteeditorblocks[item];

			gobjEditorSelectorIcon[i].SetActive(true);
			if (item == editoritemcurrent)
			{
				gobjEditorSelectorBox.transform.position = new Vector3(gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.center.x, gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.center.y, editorbannerlayer - 3);
				gobjEditorSelectorBox.SetActive(true);
			}
			if (editoritemactive[item])
				gobjEditorSelectorIcon[i].GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			else
				gobjEditorSelectorIcon[i].GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.25f);
		}
		gobjEditorSelectorArrowUp.SetActive(false);
		gobjEditorSelectorArrowDown.SetActive(false);
		// Arrows appear only when the list is longer than the slots: up once scrolled past the
		// start, down while editoritemtop is below its maximum. For example, 20 items, 8 slots and
		// top 12 show only the up arrow.
		if (editoritemsactive > editoritemsdisplay)
		{
			if (editoritemtop != 0)
				gobjEditorSelectorArrowUp.SetActive(true);
			if (editoritemtop < editoritemsactive - editoritemsdisplay)
				gobjEditorSelectorArrowDown.SetActive(true);
		}
	}
	/// <summary>
	/// Same selector fill as initeditorblocks, for overs. The web over is offered only on web
	/// boards, web boards bar both cages and the orb, and wax boards bar the orb.
	/// </summary>
	private void initeditorovers(bool init)
	{
		int i;

		if (init)
		{
			editoritemtype = editoritemtypeover;
			editoritemsactive = oversactive;
			editoritemsdisplay = oversdisplay;
			editoritemcurrent = gridpiecenone;
			editoritemtop = 0;
			editoritemdragy = 0;
			for (i = 0; i < oversactive; ++i)
			{
				if (EditBoard.Type != boardtypeweb && i == overwebID)
					editoritemactive[i] = false;
				else if ((EditBoard.Type == boardtypeweb) && i == overcage1ID)
					editoritemactive[i] = false;
				else if ((EditBoard.Type == boardtypeweb) && i == overcage2ID)
					editoritemactive[i] = false;
				else if ((EditBoard.Type == boardtypeweb) && i == overorbID)
					editoritemactive[i] = false;
				else if ((EditBoard.Type == boardtypewax) && i == overorbID)
					editoritemactive[i] = false;
				else
				{
					editoritemactive[i] = true;
					if (editoritemcurrent == gridpiecenone)
						editoritemcurrent = i;
				}
			}
		}

		for (i = 0; i < editorbuttonsdisplay; ++i)
		{
			gobjEditorSelectorIcon[i].SetActive(false);
		}
		gobjEditorSelectorBox.SetActive(false);

		for (i = 0; i < editoritemsdisplay; ++i)
		{
			int item = editoritemtop + i;

			gobjEditorSelectorIcon[i].GetComponent<SpriteRenderer>().sprite = spriteeditorovers[item];

			gobjEditorSelectorIcon[i].SetActive(true);
			if (item == editoritemcurrent)
			{
				gobjEditorSelectorBox.transform.position = new Vector3(gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.center.x, gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.center.y, editorbannerlayer - 3);
				gobjEditorSelectorBox.SetActive(true);
			}
			if (editoritemactive[item])
				gobjEditorSelectorIcon[i].GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			else
				gobjEditorSelectorIcon[i].GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.25f);
		}
		gobjEditorSelectorArrowUp.SetActive(false);
		gobjEditorSelectorArrowDown.SetActive(false);
		if (editoritemsactive > editoritemsdisplay)
		{
			if (editoritemtop != 0)
				gobjEditorSelectorArrowUp.SetActive(true);
			if (editoritemtop < editoritemsactive - editoritemsdisplay)
				gobjEditorSelectorArrowDown.SetActive(true);
		}
	}
	/// <summary>
	/// Same selector fill for pieces; the pin piece is enabled only on pins boards.
	/// </summary>
	private void initeditorpieces(bool init)
	{
		int i;

		if (init)
		{
			editoritemtype = editoritemtypepiece;
			editoritemsactive = piecesactive;
			editoritemsdisplay = piecesdisplay;
			editoritemcurrent = gridpiecenone;
			editoritemtop = 0;
			editoritemdragy = 0;
			for (i = 0; i < editoritemsactive; ++i)
			{
				if (EditBoard.Type != boardtypepins && i == edititemPin)
					editoritemactive[i] = false;
				else
				{
					editoritemactive[i] = true;
					if (editoritemcurrent == gridpiecenone)
						editoritemcurrent = i;
				}
			}
		}

		for (i = 0; i < editorbuttonsdisplay; ++i)
		{
			gobjEditorSelectorIcon[i].SetActive(false);
		}
		gobjEditorSelectorBox.SetActive(false);

		for (i = 0; i < editoritemsdisplay; ++i)
		{
			int item = editoritemtop + i;

			gobjEditorSelectorIcon[i].GetComponent<SpriteRenderer>().sprite = spriteeditorpieces[item];

			gobjEditorSelectorIcon[i].SetActive(true);
			if (item == editoritemcurrent)
			{
				gobjEditorSelectorBox.transform.position = new Vector3(gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.center.x, gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.center.y, editorbannerlayer - 3);
				gobjEditorSelectorBox.SetActive(true);
			}
			if (editoritemactive[item])
				gobjEditorSelectorIcon[i].GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			else
				gobjEditorSelectorIcon[i].GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.25f);
		}
		gobjEditorSelectorArrowUp.SetActive(false);
		gobjEditorSelectorArrowDown.SetActive(false);
		if (editoritemsactive > editoritemsdisplay)
		{
			if (editoritemtop != 0)
				gobjEditorSelectorArrowUp.SetActive(true);
			if (editoritemtop < editoritemsactive - editoritemsdisplay)
				gobjEditorSelectorArrowDown.SetActive(true);
		}
	}
	/// <summary>
	/// Same selector fill for removes, except that each item starts enabled and each filter is
	/// applied on its own. Goop needs a goop board, the web remove a web board, and the three clean
	/// items a burlap board.
	/// </summary>
	private void initeditorremoves(bool init)
	{
		int i;

		if (init)
		{
			editoritemtype = editoritemtyperemove;
			editoritemsactive = removesactive;
			editoritemsdisplay = removesdisplay;
			editoritemcurrent = gridpiecenone;
			editoritemtop = 0;
			editoritemdragy = 0;
			for (i = 0; i < removesactive; ++i)
			{
				editoritemactive[i] = true;

				if (EditBoard.Type != boardtypegoop && i == removegoopID)
					editoritemactive[i] = false;
				if (EditBoard.Type != boardtypeweb && i == removewebID)
					editoritemactive[i] = false;
				if (EditBoard.Type != boardtypeburlap && i == removeclean0ID)
					editoritemactive[i] = false;
				if (EditBoard.Type != boardtypeburlap && i == removeclean1ID)
					editoritemactive[i] = false;
				if (EditBoard.Type != boardtypeburlap && i == removeclean2ID)
					editoritemactive[i] = false;
				// The current item becomes the first one still enabled after every filter has run.
				if (editoritemactive[i] && editoritemcurrent == gridpiecenone)
					editoritemcurrent = i;
			}
		}

		for (i = 0; i < editorbuttonsdisplay; ++i)
		{
			gobjEditorSelectorIcon[i].SetActive(false);
		}
		gobjEditorSelectorBox.SetActive(false);

		for (i = 0; i < editoritemsdisplay; ++i)
		{
			int item = editoritemtop + i;

			gobjEditorSelectorIcon[i].GetComponent<SpriteRenderer>().sprite=spriteremoves[item];

			gobjEditorSelectorIcon[i].SetActive(true);
			if (item == editoritemcurrent)
			{
				gobjEditorSelectorBox.transform.position = new Vector3(gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.center.x, gobjEditorSelectorIcon[i].GetComponent<Renderer>().bounds.center.y, editorbannerlayer - 3);
				gobjEditorSelectorBox.SetActive(true);
			}
			if (editoritemactive[item])
				gobjEditorSelectorIcon[i].GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			else
				gobjEditorSelectorIcon[i].GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.25f);
		}
		gobjEditorSelectorArrowUp.SetActive(false);
		gobjEditorSelectorArrowDown.SetActive(false);
		if (editoritemsactive > editoritemsdisplay)
		{
			if (editoritemtop != 0)
				gobjEditorSelectorArrowUp.SetActive(true);
			if (editoritemtop < editoritemsactive - editoritemsdisplay)
				gobjEditorSelectorArrowDown.SetActive(true);
		}
	}
	#endregion
}
