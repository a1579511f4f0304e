/*
 * Builds and runs the map-side screens of the game: the world map, its level boxes and their
 * input, the top-scores overlay, the level-request popup, and the tutorial and hint popups. Each
 * screen is made by instantiating a prefab, renaming it at once, and then reaching its parts
 * through GameObject.Find paths rooted at that name, so the rename must come before any lookup.
 * The shared gamestate field gates which screen may open and records the active one. Map progress
 * lives in gamedata arrays indexed by world * maxworldlevels + slot, which initgamemap draws and
 * updatemapprogress advances. Clicking an open box flows through playmaplevel, loadmaplevel and
 * unpackboard into initmatchplay.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Facebook.Unity;
using System;

public partial class maingame : MonoBehaviour, IStoreListener
{
	// =================================================================================================
	// =================================================================================================
	
	private void showtopscoresmap ( MVBoard board )
	{
		// Fills the top-scores overlay from the JSON text in DownloadBoard.HighScores, which holds
		// keys Score0..Score14 and optional Name0..Name14.
		int			loop;
		GameObject	obj;
		TextMesh	tmesh;
		JSONObject	jo;
		int			count;
		float		ypos;
		float		xposrank;
		float		xposscore;
		float		xposname;
		string		tag;

		count = -1;

		// A ypos of zero means no row has been placed yet; the first shown row takes its own
		// prefab height and its column x values, and each later shown row sits 45 units lower.
		ypos = 0f;

		xposrank = 0f;
		xposscore = 0f;
		xposname = 0f;
		
		// Opens only over the map; once gamestate becomes the top-scores state, any further call
		// returns here.
		if ( gamestate != gamestatemap )
		{
			return;

		} // if ( gamestate != gamestatemap )

        inputbuttonpressed = (int)gridpiecenone;
		gamestate = gamestatetopscoresmap;
		// Unity appends "(Clone)" to instantiated objects, so the rename is needed before the Find
		// calls below, which all start at "Top_Scores".
		gobjTopScores = (GameObject)Instantiate ( Resources.Load ( "prefab/Top_Scores", typeof(GameObject) ) ); 
		gobjTopScores.name = "Top_Scores";
		GameObject.Find ( "Top_Scores/Wait_Text" ).SetActive(false);
		GameObject.Find ( "Top_Scores/Button0/HL" ).SetActive(false);
		
		// convertscreentodisplayxy writes its result into the shared convx and convy fields, which
		// are read on the next line; the panel centre sits 60 screen units above the middle.
		convertscreentodisplayxy ( wxsize/2f, wysize/2f+60f, 1f );
		gobjTopScores.transform.position = new Vector3 ( convx, convy, topscoreslayer );
		
		jo = new JSONObject ( DownloadBoard.HighScores );

		// The prefab has fifteen fixed rows, HS0 to HS14; a row stays visible only when its ScoreN
		// key exists and is positive, and every other row is deactivated.
		for ( loop = 0; loop < 15; loop++ )
		{
			tag = "Score" + loop;
			if ( jo.isNull(tag) == false )
			{
				count = jo.getInt(tag);
				if ( count > 0 )
				{
					obj = GameObject.Find ( "Top_Scores/HighScores/HS" + loop );
					// Example: if HS0 and HS2 hold scores but HS1 does not, HS0 stays at its
					// prefab height y, HS1 is hidden, and HS2 moves to y - 45, so the gap closes
					// up.
					if ( ypos == 0f )
					{
						ypos = obj.transform.position.y;

						xposrank = GameObject.Find ( "Top_Scores/HighScores/HS" + loop + "/Rank" ).transform.position.x;
						xposscore = GameObject.Find ( "Top_Scores/HighScores/HS" + loop + "/Score" ).transform.position.x;
						xposname = GameObject.Find ( "Top_Scores/HighScores/HS" + loop + "/Name" ).transform.position.x;

					} // if ( ypos == 0f )

					else
					{
						ypos -= 45f;

					} // else

					// The children are placed after the parent because moving the parent drags
					// them along; setting their world positions afterwards pins them to the
					// captured column x values, one unit in front of the panel layer.
					obj.transform.position = new Vector3 ( 0f, ypos, touchlayer );
					GameObject.Find ( "Top_Scores/HighScores/HS" + loop + "/Rank" ).transform.position = new Vector3 ( xposrank, ypos, topscoreslayer - 1f );
					GameObject.Find ( "Top_Scores/HighScores/HS" + loop + "/Score" ).transform.position = new Vector3 ( xposscore, ypos, topscoreslayer - 1f );
					GameObject.Find ( "Top_Scores/HighScores/HS" + loop + "/Name" ).transform.position = new Vector3 ( xposname, ypos, topscoreslayer - 1f );

					tmesh = GameObject.Find ( "Top_Scores/HighScores/HS" + loop + "/Score" ).GetComponent<TextMesh>();
					// The "#,#" format groups thousands, so 1234567 becomes "1,234,567" with the
					// culture's separator; it would render zero as empty, but only positive counts
					// reach here.
					tmesh.text = count.ToString ("#,#");
					tmesh.fontSize = 40;

					// Without a NameN key, the prefab's own Name text is left as it is.
					if ( jo.isNull("Name"+loop) == false )
					{
						string name = jo.getString("Name"+loop);
						tmesh = GameObject.Find ( "Top_Scores/HighScores/HS" + loop + "/Name" ).GetComponent<TextMesh>();
						tmesh.text = name;
						tmesh.fontSize = 40;

					} // if ( jo.isNull("Name") == false )

					tmesh = GameObject.Find ( "Top_Scores/HighScores/HS" + loop + "/Rank" ).GetComponent<TextMesh>();
					// The rank is the slot number plus one, not the row's visible position, so a
					// hidden slot leaves a gap in the rank numbers.
					tmesh.text = (loop + 1) + "";
					tmesh.fontSize = 40;
		
				} // if ( count > 0 )

				else
				{
					GameObject.Find ( "Top_Scores/HighScores/HS" + loop ).SetActive(false);

				} // else

			} // if ( jo.isNull(tag) == false )

			else
			{
				GameObject.Find ( "Top_Scores/HighScores/HS" + loop ).SetActive(false);

			} // else

		} // for()
		
	} // showtopscoresmap()
	
	// =================================================================================================
	// =================================================================================================
	
	private void handellevelsearch ()
	{
		// Animates the level-search screen once per frame: the two swirls turn in opposite
		// directions at 90 degrees per second, while the shards sprite grows and fades in a loop.
		GameObject	gobj;
		float		delta;

		delta = 90f * Time.deltaTime;
        gobj = GameObject.Find("Level_Choice/Swirl1");
        gobj.transform.Rotate(0f, 0f, delta);
		gobj = GameObject.Find ( "Level_Choice/Swirl2" );
		gobj.transform.Rotate ( 0f, 0f, -delta );

        // The scale grows by 0.5 per second and the alpha falls by 1.0 per second, so from a reset
        // (scale 0.75, alpha 1) a cycle lasts about one second and ends near scale 1.25 before it
        // restarts.
        delta = 0.5f;
        delta *= Time.deltaTime;

        levelsearchscale += delta;
        levelsearchalpha -= delta * 2f;
        if (levelsearchalpha < 0f)
        {
            levelsearchalpha = 1f;
            levelsearchscale = 0.75f;

        } // if ( levelsearchalpha < 0f )

        gobj = GameObject.Find("Level_Choice/Shards");
        gobj.transform.localScale = new Vector3(levelsearchscale, levelsearchscale, 1f);
		// Renderer.material gives this renderer its own material instance, so the fade does not
		// change other objects that share the material.
		gobj.GetComponent<Renderer>().material.color = new Color ( 1f, 1f, 1f, levelsearchalpha );
		
	} // handellevelsearch()

	// =================================================================================================
	// =================================================================================================
	
	private void initfblevelrequest ()
	{
        // The level-request popup can open only from the main menu.
        if (gamestate != gamestatemainmenu)
		{
			return;
		
		} // if ( gamestate != gamestatemainmenu )
		
		gobjInfo = (GameObject)Instantiate ( Resources.Load ( "prefab/FB_Level_Request", typeof(GameObject) ) ); 
		gobjInfo.name = "FB_Level_Request";
		convertscreentodisplayxy ( wxsize/2f, wysize/2f, 1f );
        gobjInfo.transform.position = new Vector3(convx, convy, clearboardlayer);
		
		// The fade component starts at the first fade-in with all three alphas at zero; donestate
		// gets the main menu state, so this must run before gamestate is overwritten below.
		HandleFadeWithSpirit	hfws = gobjInfo.GetComponent<HandleFadeWithSpirit>();
		hfws.fadestate = fadestatefadein1;
		hfws.fadeBalpha = 0f;
		hfws.fadeSalpha = 0f;
		hfws.fadeFalpha = 0f;
		hfws.donestate = gamestate;

		gamestate = gamestatefblevelrequest;
		
		// The button highlights start hidden.
		GameObject.Find ( "FB_Level_Request/Button0/HL" ).SetActive(false);
        GameObject.Find("FB_Level_Request/Button1/HL").SetActive(false);
        GameObject.Find("FB_Level_Request/Button2/HL").SetActive(false);

		// The three texts come from the LevelRequest fields, which must already be filled before
		// this call.
		GameObject.Find ( "FB_Level_Request/Text1" ).GetComponent<TextMesh>().text = LevelRequestMessage;
		GameObject.Find ( "FB_Level_Request/Text2" ).GetComponent<TextMesh>().text = LevelRequestSenderName;
		GameObject.Find ( "FB_Level_Request/Text4" ).GetComponent<TextMesh>().text = LevelRequestLevelName;
		
	} // initfblevelrequest()
	
	// =================================================================================================
	// =================================================================================================
	
	private void initfblevelrequestload ()
	{
		// Sound, menu teardown and deletion of the request all happen only when the network call
		// reports true; on false the menu and the pending request stay as they are.
		if ( initdownloadfblevelrequest ( listtypefblevelrequest ) == true )
		{
			playsound ( 13 );
			deactivatemainmenu ();

			FBdeleterequest ( LevelRequestID );
		
		} // if ( initdownloadfblevelrequest ( listtypefblevelrequest ) == true )
		
	} // initfblevelrequestload()
	
	// =================================================================================================
	// =================================================================================================
	
	private bool initdownloadfblevelrequest ( int type )
	{
		JSONObject	jo;
	
		// The list type is stored in shared state before the request goes out.
		listlevelstype = type;

		jo = new JSONObject ( );
		// Asks for a level list of the given type, filtered by the requested level ID in
		// ListType2, with CountFirst and CountLast both 0.
		jo.put ( "Action", mvactiongetlist );
		jo.put ( "AID", gamedata.AccountID );
		jo.put ( "Admin", gamedata.Admin );
		jo.put ( "Source", UnitySource );
		jo.put ( "Account", gamedata.DeviceID );
		jo.put ( "UserName", gamedata.UserName );
		jo.put ( "ListType", type );
		jo.put ( "ListType2", LevelRequestLevelID );
		jo.put ( "CountFirst", 0 );
		jo.put ( "CountLast", 0 );

        // Returns whatever syncednetworkcall reports; the two neterror arguments choose the error
        // message and the destination used when the call fails.
        return ( syncednetworkcall ( jo.toString() , neterrormsggetlist, neterrordestlistlevel, true, true ) );
		
	} // initdownloadfblevelrequest()
	
	// =================================================================================================
	// =================================================================================================
	
	private void initgamemap ()
	{
		// Builds the map screen for currentmapworld; the map prefab sits at the map depth layer
		// and is renamed "Map" so that every Find path below resolves.
		createbannerad();

		gamestate = gamestatemap;
		gobjMap = (GameObject)Instantiate ( Resources.Load ( "prefab/Map00", typeof(GameObject) ) ); 
		gobjMap.transform.position = new Vector3 ( 0f, 0f, maplayer );
		gobjMap.name ="Map";
		
		GameObject.Find ( "Map/Button0/HL" ).SetActive(false);
		GameObject.Find ( "Map/Left/HL" ).SetActive(false);
		GameObject.Find ( "Map/Right/HL" ).SetActive(false);

        // A value of -1 means the world is picked from progress by integer division; with a
        // hypothetical 10 levels per world, a MapProgress of 23 gives world 2, which covers levels
        // 20 to 29.
        if (currentmapworld == -1)
        {
            currentmapworld = gamedata.MapProgress / maxworldlevels;

		} // if ( currentmapworld == -1 )

		GameObject obj;
		// The world's boss doll appears only once progress has passed the world's last level; with
		// 10 per world, world 2 needs MapProgress of at least 30, and otherwise the empty
		// placeholder doll is shown.
		if ( gamedata.MapProgress >= ( ( currentmapworld + 1 ) * maxworldlevels ) )
		{
			obj = (GameObject)Instantiate ( Resources.Load ( "prefab/Boss_Dolls/" + bossdollfiles[currentmapworld], typeof(GameObject) ) );
			obj.transform.SetParent ( GameObject.Find ( "Map/Doll" ).transform );
			obj.transform.position = new Vector3 ( GameObject.Find ( "Map/Doll" ).transform.position.x, GameObject.Find ( "Map/Doll" ).transform.position.y, GameObject.Find ( "Map/Doll" ).transform.position.z );
			
		} // if ( gamedata.MapProgress >= ( ( currentmapworld + 1 ) * maxworldlevels ) )
		else
		{
			obj = (GameObject)Instantiate ( Resources.Load ( "prefab/Boss_Dolls/Boss_Doll_Empty", typeof(GameObject) ) ); 
			obj.transform.SetParent ( GameObject.Find ( "Map/Doll" ).transform);
			obj.transform.position = new Vector3 ( GameObject.Find ( "Map/Doll" ).transform.position.x, GameObject.Find ( "Map/Doll" ).transform.position.y, GameObject.Find ( "Map/Doll" ).transform.position.z );
			
		} // if ( gamedata.MapProgress < ( ( currentmapworld + 1 ) * maxworldlevels ) )
		
		// On the last map world, the Complete overlay shows, both counters are blank, and no level
		// spots are set up.
		if ( currentmapworld == lastmapworld )
		{
			GameObject.Find ( "Map/Complete" ).SetActive ( true );

			GameObject.Find ( "Map/Plaque/Pins/Count" ).GetComponent<TextMesh>().text = "";
			GameObject.Find ( "Map/Plaque/World/Count" ).GetComponent<TextMesh>().text = "";

		} // if ( currentmapworld == lastmapworld )
		
		else
		{
			GameObject.Find ( "Map/Complete" ).SetActive ( false );

			GameObject.Find ( "Map/Plaque/World/Count" ).GetComponent<TextMesh>().text = "" + ( currentmapworld + 1 );

			// Each level adds one point for each of its three pin flags (solved, charms, moves),
			// so a world's score counts every pin earned in it.
			int pinscore = 0;
			for ( int loop = 0; loop < maxworldlevels; loop++ )
			{
				// if the level is solved then ...

				if ( ( gamedata.MapPins[loop+(currentmapworld*maxworldlevels)] & pinearnedsolved ) != 0 )
				{
					pinscore++;

				} // if ( ( gamedata.MapPins[loop+(currentmapworld*maxworldlevels)] & pinearnedsolved ) != 0 )

				if ( ( gamedata.MapPins[loop+(currentmapworld*maxworldlevels)] & pinearnedcharms ) != 0 )
				{
					pinscore++;

				} // if ( ( gamedata.MapPins[loop+(currentmapworld*maxworldlevels)] & pinearnedcharms ) != 0 )

				if ( ( gamedata.MapPins[loop+(currentmapworld*maxworldlevels)] & pinearnedmoves ) != 0 )
				{
					pinscore++;

				} // if ( ( gamedata.MapPins[loop+(currentmapworld*maxworldlevels)] & pinearnedmoves ) != 0 )

				// Levels with a global index up to and including MapProgress are open, so the
				// frontier level itself is playable and every level after it is locked.
				if ( ( loop + ( currentmapworld * maxworldlevels ) ) <= gamedata.MapProgress )
				{
                    setmapspot(loop, ( loop + ( currentmapworld * maxworldlevels ) ), gamedata.MapType[loop+(currentmapworld*maxworldlevels)], gamedata.MapPins[loop+(currentmapworld*maxworldlevels)], true );

                } // if ( ( loop + ( currentmapworld * maxworldlevels ) ) <= gamedata.MapProgress )

				else
				{
					setmapspot ( loop, ( loop + ( currentmapworld * maxworldlevels ) ), gamedata.MapType[loop+(currentmapworld*maxworldlevels)], gamedata.MapPins[loop+(currentmapworld*maxworldlevels)], false );

				} // else

			} // for()

			GameObject.Find ( "Map/Plaque/Pins/Count" ).GetComponent<TextMesh>().text = "" + pinscore + "/48";

		}// if ( currentmapworld != lastmapworld )
		
		// The Right arrow is hidden on the furthest world that progress reaches, and the Left
		// arrow on world 0; checkmaplinks relies on Find returning null for these inactive arrows.
		if ( currentmapworld == ( gamedata.MapProgress / maxworldlevels ) )
		{
			GameObject.Find ( "Map/Right" ).SetActive(false);

		} // if ( currentmapworld == ( gamedata.MapProgress / maxworldlevels ) )
		
		checkworldbonusearned();
		
		checkrategame();

		if ( currentmapworld == 0 )
		{
			GameObject.Find ( "Map/Left" ).SetActive(false);

		} // if ( currentmapworld == 0 )

        // playmusic starts the map's music track.
        playmusic(5, 0.2f, true);
		
	} // initgamemap()

	// =================================================================================================
	// =================================================================================================
	
	private void setmapspot ( int ind, int level, int type, int pins, bool open )
	{
		// Sets up prefab spot ind, numbered within the world, for global level; open decides
		// between the locked box and the numbered box.
		int		loop;
		
		// if the level is not opened ...

		if ( open == false )
		{
			// keep a single web on the locked box and hide the open box.
			
			int index = UnityEngine.Random.Range ( 0, 3 );

			for ( loop = 0; loop < 3; loop++ )
			{
				if ( loop != index )
				{		
					GameObject.Find ( "Map/Spot" + ind + "/Box_Locked/web" + loop ).SetActive(false);

				} // if ( loop != index )

			} // for()

			GameObject.Find ( "Map/Spot" + ind + "/Box" ).SetActive(false);
			
		} // if ( open == false )
		
		// if the level is open ...

		else
		{
			// deactivate the locked box ...

			GameObject.Find ( "Map/Spot" + ind + "/Box_Locked" ).SetActive(false);
			
			// set the level number
			
			GameObject.Find ( "Map/Spot" + ind + "/Box/Level" ).GetComponent<TextMesh>().text = "" + (level + 1);
			
			// if there are no earned pins for this level then just show no pins with open lid ...
			
			if ( pins == 0 )
			{
				// With no pins, the icon, all three pins and Lid_Open are hidden, and Lid_Closed
				// stays visible.
				GameObject.Find ( "Map/Spot" + ind + "/Box/Lid_Open" ).SetActive(false);
				GameObject.Find ( "Map/Spot" + ind + "/Box/Icon" ).SetActive(false);
				GameObject.Find ( "Map/Spot" + ind + "/Box/Pin1" ).SetActive(false);
				GameObject.Find ( "Map/Spot" + ind + "/Box/Pin2" ).SetActive(false);
				GameObject.Find ( "Map/Spot" + ind + "/Box/Pin3" ).SetActive(false);
				
			} // if ( pins == 0 )
			
			// else there are earned pins ...
			
			else
			{
				// set the puzzle type icon ...
				
				GameObject.Find ( "Map/Spot" + ind + "/Box/Icon" ).GetComponent<SpriteRenderer>().sprite = spriteboardtypeiconsmap[type];
				
				// disable the closed lid ...
				
				GameObject.Find ( "Map/Spot" + ind + "/Box/Lid_Closed" ).SetActive(false);
				
				// disable the pins we don't need to display ...
				
				if ( ( pins & pinearnedsolved ) == 0 )
				{
					// Pin1, Pin2 and Pin3 map to the solved, charms and moves flags, matching the
					// pin count in initgamemap.
					GameObject.Find ( "Map/Spot" + ind + "/Box/Pin1" ).SetActive(false);

				} // if ( ( pins & pinearnedsolved ) == 0 )
				
				if ( ( pins & pinearnedcharms ) == 0 )
				{
					GameObject.Find ( "Map/Spot" + ind + "/Box/Pin2" ).SetActive(false);

				} // if ( ( pins & pinearnedcharms ) == 0 )
				
				if ( ( pins & pinearnedmoves ) == 0 )
				{
					GameObject.Find ( "Map/Spot" + ind + "/Box/Pin3" ).SetActive(false);

				} // if ( ( pins & pinearnedmoves ) == 0 )
				
			} // else
			
		} // else
		
	} // setmapspot()

	// =================================================================================================
	// =================================================================================================
	
	private void destroygamemap ()
	{
		// Because of the null check and the reset, calling this again does nothing more to the
		// map; destroylifebanner runs on every call.
		if ( gobjMap != null )
		{
			// Unity's Destroy takes effect at the end of the frame, so the old map can still be
			// found by name until then.
			Destroy ( gobjMap, 0f );
			gobjMap = null;
		
		} // if ( gobjMap != null )
		
		destroylifebanner();
		
	} // destroygamemap()

	// =================================================================================================
	// =================================================================================================

	private string loadmaplevel ( int ind )
	{
		// Converts the zero-based index to a one-based resource name, so index 0 loads
		// "levels/level1"; a missing resource gives null, and reading .text then throws.
		TextAsset	boardtext = (TextAsset)Resources.Load ( "levels/level" + ( ind + 1 ), typeof(TextAsset) );
		return ( boardtext.text );
		
	} // loadmaplevel()

	// =================================================================================================
	// =================================================================================================
	
	private void handlegamestateeditor ()
	{
		// Runs every frame; in the editor, once the millisecond clock passes hinttimer, the editor
		// context hint is offered with ignore set to true, which skips the map-only rule.
		if ( gamestate == gamestateeditor )
		{
			if ( CurrentTimeMillis () > hinttimer )
			{
				checkcontextpopup ( tutorialcontexthelp, true );

			} // if ( CurrentTimeMillis () > hinttimer )

		} // if ( gamestate == gamestateeditor )

		// tutorialtime counts down by frame time and is held at zero instead of going negative.
		tutorialtime -= Time.deltaTime;
		if ( tutorialtime < 0f )
		{
			tutorialtime = 0f;

		} // if ( tutorialtime < 0f )
		
		if ( gamestate == gamestateeditor )
		{
			if ( EditBoard.TutorialActive == true )
			{
				// The tutorial marker follows the screen location of the editor spot at TutorialX,
				// TutorialY, one unit in front of the pieces layer; in any other state it is
				// hidden.
				convertscreentodisplayxy ( EditBoard.Spots[EditBoard.TutorialX,EditBoard.TutorialY].scrxloc, EditBoard.Spots[EditBoard.TutorialX,EditBoard.TutorialY].scryloc, 1f );
				gobjTutorialMark.transform.position = new Vector3 ( convx, convy, pieceslayer - 1f );
				gobjTutorialMark.SetActive(true);
				
			} // if ( EditBoard.TutorialActive == true )
			
			else
			{
				gobjTutorialMark.SetActive(false);
				
			} // else

		} // if ( gamestate == gamestateeditor )
		
		else
		{
			gobjTutorialMark.SetActive(false);
			
		} // else
		
	} // handlegamestateeditor ()

	// =================================================================================================
	// =================================================================================================

	private void checkmaplinks ( int mx, int my )
	{
		// Hit-tests the map's controls against the pointer: a press shows highlights, a long hold
		// over an open box asks for that level's scores, and a release acts on whatever lies under
		// the pointer.
		int		loop;
		GameObject gobj;
		float	left;
		float	right;
		float	up;
		float	down;
		
		// The event is consumed by setting it to zero, so the release branch further down cannot
		// also fire in the same call.
		if ( ( mouseeventtype == mouseeventtypefire1down ) || ( mouseeventtype == mouseeventtypeclick ) )
		{
			mouseeventtype = 0;

			gobj = GameObject.Find ( "Map/Button0/HL" );
			// Each test converts the renderer's bounds centre to screen coordinates, builds a box
			// of the bounds size around it, and checks strict containment, so a point exactly on
			// an edge misses.
			convertdisplaytoscreenxy ( gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f );
			left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			down = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			up = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if ( ( mx > left ) && ( mx < right ) && ( my > down ) && ( my < up ) )
			{
				gobj.SetActive(true);
					
			} // if

		} // if

		// The arrow highlights are tested outside any event check, so they light whenever the
		// pointer is over the arrow; GameObject.Find returns null for an arrow that initgamemap
		// deactivated.
		gobj = GameObject.Find ( "Map/Left" );
		if ( gobj != null )
		{
			convertdisplaytoscreenxy ( gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f );
			left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			down = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			up = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if ( ( mx > left ) && ( mx < right ) && ( my > down ) && ( my < up ) )
			{
				GameObject.Find ( "Map/Left/HL" ).SetActive(true);
				
			} // if
			
		} // if ( gobj != null )
		

		gobj = GameObject.Find ( "Map/Right" );
		if ( gobj != null )
		{
			convertdisplaytoscreenxy ( gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f );
			left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			down = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			up = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if ( ( mx > left ) && ( mx < right ) && ( my > down ) && ( my < up ) )
			{
				GameObject.Find ( "Map/Right/HL" ).SetActive(true);
				
			} // if
			
		} // if ( gobj != null )
		
		// Resetting the hold timer makes the score request fire once per hold; only open boxes are
		// tested, and the level is passed as a global index.
		if ( mousebuttondowntime > mousebuttondowntimetriggerHS )
		{
			mousebuttondowntime = 0f;
			for ( loop = 0; loop < maxworldlevels; loop++ )
			{
				if ( ( loop +  ( currentmapworld * maxworldlevels ) ) <= gamedata.MapProgress )
				{
					gobj = GameObject.Find ( "Map/Spot" + loop + "/Box" );
					convertdisplaytoscreenxy ( gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f );
					left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
					right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
					down = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
					up = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
					if ( ( mx > left ) && ( mx < right ) && ( my > down ) && ( my < up ) )
					{
						getmapHS ( currentmapworld * maxworldlevels + loop );
						
					} // if
				
				} // if ( ( loop + ( currentmapworld * maxworldlevels ) ) <= gamedata.MapProgress )

			} // for()
					
		} // if

		// On release, the highlights are cleared first, and then each control is tested in turn.
		if ( ( mouseeventtype == mouseeventtypefire1up ) || ( mouseeventtype == mouseeventtyperelease ) )
		{
			mouseeventtype = 0;

			GameObject.Find ( "Map/Button0/HL" ).SetActive(false);

			gobj = GameObject.Find ( "Map/Left/HL" );
			if ( gobj != null )
			{
				gobj.SetActive(false);

			} // if ( gobj != null )
			

			gobj = GameObject.Find ( "Map/Right/HL" );
			if ( gobj != null )
			{
				gobj.SetActive(false);

			} // if ( gobj != null )
			
			
			// ------ BUTTON0 ------

			gobj = GameObject.Find ( "Map/Button0/HL" );
			convertdisplaytoscreenxy ( gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f );
			left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
			down = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			up = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
			if ( ( mx > left ) && ( mx < right ) && ( my > down ) && ( my < up ) )
			{
				// Leaving for the main menu removes the banner ads and the map before the menu is
				// built.
				removebannerads();

				destroygamemap ();
				initmainmenu ();
				
			} // if


			// ------ MAP LEFT ------

			gobj = GameObject.Find ( "Map/Left" );
			if ( gobj != null )
			{
				convertdisplaytoscreenxy ( gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f );
				left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
				right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
				down = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
				up = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
				if ( ( mx > left ) && ( mx < right ) && ( my > down ) && ( my < up ) )
				{
					// Moving left stops at world 0; moving right stops at the world that progress
					// reaches, which is the same limit that hides the Right arrow.
					if ( currentmapworld != 0 )
					{
						currentmapworld--;

						// Because Destroy is deferred to the end of the frame, the old map is
						// renamed first, so the rebuilt map's "Map/..." lookups cannot hit the old
						// objects.
						gobjMap.name = "ignore";
						destroygamemap ();
						initgamemap ();
						
					} // if ( currentmapworld != 0 )
					
				} // if
				
			} // if ( gobj != null )
			
			
			// ------ MAP RIGHT ------

			gobj = GameObject.Find ( "Map/Right" );
			if ( gobj != null )
			{
				convertdisplaytoscreenxy ( gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f );
				left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
				right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
				down = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
				up = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
				if ( ( mx > left ) && ( mx < right ) && ( my > down ) && ( my < up ) )
				{
					if ( currentmapworld < ( gamedata.MapProgress / maxworldlevels ) )
					{
						currentmapworld++;

						gobjMap.name = "ignore";
						destroygamemap ();
						initgamemap ();
						
					} // if ( currentmapworld < ( gamedata.MapProgress / maxworldlevels ) )
					
				} // if
				
			} // if ( gobj != null )
			
			
			// ------ MAP BOXES ------
			
			for ( loop = 0 ; loop < maxworldlevels ; loop++ )
			{
				if ( ( loop +  ( currentmapworld * maxworldlevels ) ) <= gamedata.MapProgress )
				{
					gobj = GameObject.Find ( "Map/Spot" + loop + "/Box" );
					convertdisplaytoscreenxy ( gobj.GetComponent<Renderer>().bounds.center.x, gobj.GetComponent<Renderer>().bounds.center.y, 1f );
					left = convx - gobj.GetComponent<Renderer>().bounds.size.x / 2f;
					right = convx + gobj.GetComponent<Renderer>().bounds.size.x / 2f;
					down = convy - gobj.GetComponent<Renderer>().bounds.size.y / 2f;
					up = convy + gobj.GetComponent<Renderer>().bounds.size.y / 2f;
					if ( ( mx > left ) && ( mx < right ) && ( my > down ) && ( my < up ) )
					{
						// playmaplevel clamps the index, tears down the map and starts the match;
						// the banner ads are removed afterwards.
						playmaplevel ( ( currentmapworld * maxworldlevels ) + loop );

						removebannerads();

					} // if

				} // if ( ( loop + ( currentmapworld * maxworldlevels ) ) <= gamedata.MapProgress )
				
			} // for()
			
		} // if
		
	} // checkmaplinks ()

	// =================================================================================================
	// =================================================================================================
	
	private void updatemapprogress ( int score, int pins, int level, int type )
	{
		// Only a higher score replaces the stored best score for the level.
		if ( score > gamedata.MapScore[level] )
		{
			gamedata.MapScore[level] = score;
			
		} // if ( score > gamedata.mapscore[level] )

		// save the pin record for the level...

		gamedata.MapPins[level] |= pins;
		gamedata.MapType[level] = type;

		// increase the level progress...

		if ( currentmaplevel == gamedata.MapProgress )
		{
			currentmapworld = -1;
			gamedata.MapProgress++;
			
		} // if ( currentmaplevel == gamedata.mapprogress )
		
		// The save runs after every result, including one that changes nothing.
		savedatafile();
		
	} // updatemapprogress()

	// =================================================================================================
	// =================================================================================================
	
	private void playmaplevel ( int index )
	{
		// clamp to the last level available in the resources...
		
		if ( index > lastmapindex )
		{
			index = lastmapindex;

		} // if ( index > lastmapindex )
		
		// currentmaplevel is read later by updatemapprogress and the tutorial checks.
		currentmaplevel = index;

		destroygamemap();

		// The packed level text goes into DownloadBoard, is unpacked in place, and then the match
		// starts marked as played from the map.
		DownloadBoard.BoardPacked = loadmaplevel ( index );
		unpackboard ( DownloadBoard );
		
		initmatchplay ( gamestateplayfrommap, DownloadBoard );

	} // playmaplevel()

	// =================================================================================================
	// =================================================================================================
	
	private void checkfortutoriallevel ()
	{
		int		loop;
		int		levelnum;
		
		// Level tutorials fire only in matches started from the map.
		if ( gamestateplayfrom != gamestateplayfrommap )
		{
			return;
			
		} // if ( gamestateplayfrom != gamestateplayfrommap )
		
		// On a two-dimensional array, Length counts all elements, so dividing by the 4 columns
		// gives the row count; 5 rows give a Length of 20 and 5 passes. Column 0 holds the
		// one-based level number and columns 1 to 3 hold the popup texts.
		for ( loop = 0; loop < ( tutoriallevelstrings.Length / 4 ); loop++ )
		{
			levelnum = parseint ( tutoriallevelstrings[loop,0] );
			if ( levelnum == ( currentmaplevel + 1 ) )
			{
				// Each row owns the bit at powerstable[loop]; the bit is set and saved only when
				// the popup actually opens, and the break allows at most one popup per call.
				if ( ( gamedata.hintflaglevels & powerstable[loop] ) == 0 )
				{
					if ( inithintpopup ( tutoriallevelstrings[loop,1], tutoriallevelstrings[loop,2], tutoriallevelstrings[loop,3], "", "", wxsize/2f, wysize/2f ) == true )
					{
						gamedata.hintflaglevels |= powerstable[loop];
						savedatafile();
						break;

					} // if ( inithintpopup ( tutoriallevelstrings[loop,1], tutoriallevelstrings[loop,2], tutoriallevelstrings[loop,3], "", "", wxsize/2f, wysize/2f ) == true )

				} // if ( ( gamedata.hintflaglevels & powerstable[loop] ) == 0 )
				
			} // if ( levelnum == ( currentmaplevel + 1 ) )
			
		} // for()
	
	} // checkfortutoriallevel()
	
	// =================================================================================================
	// =================================================================================================
	
	private void checkcontextpopup ( int ind, bool ignore )
	{
		int		levelrequirements;
		
		// When ignore is true, the map-only rule is skipped, which lets the editor use this too.
		if ( ( ignore == false ) && ( gamestateplayfrom != gamestateplayfrommap ) )
		{
			return;
			
		} // if ( gamestateplayfrom != gamestateplayfrommap )

		if ( ( gamedata.hintflagcontext & powerstable[ind] ) == 0 )
		{
			// Column 1 holds the minimum level, compared against the zero-based currentmaplevel;
			// columns 2 to 4 hold the popup texts. If the popup fails to open, the bit stays
			// clear, so the hint is offered again later.
			levelrequirements = parseint ( tutorialcontextstrings[ind,1] );
			if ( currentmaplevel >= levelrequirements )
			{
				if ( inithintpopup ( tutorialcontextstrings[ind,2], tutorialcontextstrings[ind,3], tutorialcontextstrings[ind,4], "", "", wxsize/2f, wysize/2f ) == true )
				{
					gamedata.hintflagcontext |= powerstable[ind];
					savedatafile();
					
				} // if ( inithintpopup ( tutorialcontextstrings[ind,2], tutorialcontextstrings[ind,3], tutorialcontextstrings[ind,4], "", "", wxsize/2f, wysize/2f ) == true )
				
			} // if ( currentmaplevel >= levelrequirements )

		} // if ( ( gamedata.hintflagcontext & powerstable[ind] ) == 0 )
		
	} // checkcontextpopup()
	
	// =================================================================================================
	// =================================================================================================

	private void resettutorial ()
	{
		// Clears every editor tutorial bit; nothing is saved here, unlike updatemapprogress.
		gamedata.tutorialflageditor = 0;
		
	} // resettutorial()

	// =================================================================================================
	// =================================================================================================

	private void resethints ()
	{
		// Clears both sets of hint bits, so every level hint and context hint can show again;
		// nothing is saved here.
		gamedata.hintflaglevels = 0;
		gamedata.hintflagcontext = 0;
		
	} // resethints()

	// =================================================================================================
	// =================================================================================================
	
	private void countpinsonboard ( MVBoard board )
	{
		int	col;
		int	row;
		
		// Scans the fixed 11 by 11 grid and counts spots that are not walls and hold an active pin
		// piece; the total is written to both pinsonboard and Pins.
		board.pinsonboard = 0;
		
		for ( col = 0; col < 11; col++ )
		{
			for ( row = 0; row < 11; row++ )
			{
				if ( ( board.Spots[col,row].wall != walliswall ) && ( board.Spots[col,row].pieceactive == true ) && ( board.Spots[col,row].piece == edititemPin ) )
				{
					board.pinsonboard++;
						
				} // if ( col,row spot isn't a wall and the a piece is there and its a pin piece... )
				
			} // for()
			
		} // for()

		board.Pins = board.pinsonboard;
		
	} // countpinsonboard()

	// =================================================================================================
	// =================================================================================================
	
	private void checktriggertutorial ()
	{
		// Only clears the tutorial trigger flag.
		TutorialTrigger = false;
		
	} // checktriggertutorial()

	// =================================================================================================
	// =================================================================================================
	
	private void checkeditorpopup ( int ind )
	{
		if ( ( gamedata.tutorialflageditor & powerstable[ind] ) == 0 )
		{
		} // if ( ( gamedata.tutorialflageditor & powerstable[ind] ) == 0 )
		
	} // checkeditorpopup()

	// =================================================================================================
	// =================================================================================================
	
	private void inittutorialpopup ( bool instant )
	{
		// TutorialActive is set before any object is created; a non-instant popup also gets a mist
		// effect at the screen centre, one layer behind the hint.
		TutorialActive = true;
		if ( instant == false )
		{
			createeffect ( -1, "Mist_Cloud_Hint", (wxsize/2f), (wysize/2f), hintlayer + 1f );
		
		} // if ( instant == false )
		
		// With no previous tutorial section, the main tutorial prefab is used; otherwise the
		// section popup is used. Both are named "Tutorial_Popup", so later Find paths share one
		// root name.
		if ( lastTutorialSection == (int)gridpiecenone )
		{
			gobjTutorial = (GameObject)Instantiate ( Resources.Load ( "prefab/Tutorial_Main", typeof(GameObject) ) ); 
			gobjTutorial.name = "Tutorial_Popup";
			if ( instant == true )
			{
				// An instant popup puts its HandleTutorial state straight to gridpiecenone.
				gobjTutorial.GetComponent<HandleTutorial>().state = (int)gridpiecenone;
				
			} // if ( instant == true )
			
			convertscreentodisplayxy ( wxsize/2f, wysize/2f, 1f );
			gobjTutorial.transform.position = new Vector3 ( convx, convy, hintlayer );
			GameObject.Find ( "Tutorial_Popup/Hint/Button0/HL" ).SetActive(false);

		} // if ( lastTutorialSection == (int)gridpiecenone )
		
		else
		{
			gobjTutorial = (GameObject)Instantiate ( Resources.Load ( "prefab/Tutorial_Popup", typeof(GameObject) ) ); 
			gobjTutorial.name = "Tutorial_Popup";
			if ( instant == true )
			{
				gobjTutorial.GetComponent<HandleTutorial>().state = (int)gridpiecenone;
				
			} // if ( instant == true )
			
			convertscreentodisplayxy ( wxsize/2f, wysize/2f, 1f );
			gobjTutorial.transform.position = new Vector3 ( convx, convy, hintlayer );

			// Only the section popup gets its text filled, and this happens after it is
			// positioned; the main prefab only has its hint button highlight hidden.
			settutorialpopuptext ();

		} // else
	
	} // inittutorialpopup()

	// =================================================================================================
	// =================================================================================================
}
