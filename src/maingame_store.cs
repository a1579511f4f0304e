/*
 * Runs the store screen, its purchase-confirm popup and the spread of red wax across a game board,
 * as part of the maingame class. Pointer events reach checkstorelinks, which highlights buttons on
 * press, scrolls the two item columns through scrollstoreitems, and on a release that was not a
 * drag opens the confirm popup for the item it hit. The chosen item is held in storeitemcurrent0
 * (column) and storeitemcurrent1 (item index); initpurchaseconfirm, checkstoreconfirmlinks and
 * purchaseitem all read it. The popup moves from grow to wait to close under handlestoreconfirm.
 * Each handler clears mouseeventtype once it acts, so an event is used only once.
 */
using UnityEngine;

using UnityEngine.Purchasing;
using Facebook.Unity;

public partial class maingame : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Hit-tests the store buttons and item slots against the pointer at (mx, my). The action
    /// depends on the pending mouseeventtype: a press highlights a button, a drag scrolls a column,
    /// and a release that was not a drag activates whatever lies under the pointer.
    /// </summary>
    void checkstorelinks( int mx, int my )
	{

		GameObject	tempobj;

		float		txmin;
		float		txmax;
		float		tymin;
		float		tymax;

		int	i;



		// On press, only the first button found under the pointer gets its HL child shown. Item
		// slots are never highlighted here.
		if ( mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick )
		{
			mouseeventtype = 0;


			// Each hit box is the renderer's bounds centre, converted to screen space (the
			// converted point is read back from convx/convy), widened by half the bounds size on
			// each side. The edges use strict comparisons, so a point exactly on an edge misses.
			tempobj = GameObject.Find( "Store/Button0" );		
			convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
			txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			if ( mx > txmin && mx < txmax && my > tymin && my < tymax )
			{
				GameObject.Find( "Store/Button0/HL" ).SetActive( true );
				return;
			}


			tempobj = GameObject.Find( "Store/Arrow_Up_Left" );		
			convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
			txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			if ( mx > txmin && mx < txmax && my > tymin && my < tymax )
			{
				GameObject.Find( "Store/Arrow_Up_Left/HL" ).SetActive( true );
				return;
			}


			tempobj = GameObject.Find( "Store/Arrow_Down_Left" );		
			convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
			txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			if ( mx > txmin && mx < txmax && my > tymin && my < tymax )
			{
				GameObject.Find( "Store/Arrow_Down_Left/HL" ).SetActive( true );
				return;
			}


			tempobj = GameObject.Find( "Store/Arrow_Up_Right" );		
			convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
			txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			if ( mx > txmin && mx < txmax && my > tymin && my < tymax )
			{
				GameObject.Find( "Store/Arrow_Up_Right/HL" ).SetActive( true );
				return;
			}


			tempobj = GameObject.Find( "Store/Arrow_Down_Right" );		
			convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
			txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			if ( mx > txmin && mx < txmax && my > tymin && my < tymax )
			{
				GameObject.Find( "Store/Arrow_Down_Right/HL" ).SetActive( true );
				return;
			}



		}


		// A drag that ends removes every highlight and triggers nothing, so a scroll gesture never
		// counts as a tap.
		if ( mouseeventtype == mouseeventtypedragrelease )
		{
			mouseeventtype = 0;
			GameObject.Find( "Store/Button0/HL" ).SetActive( false );
			GameObject.Find( "Store/Arrow_Up_Left/HL" ).SetActive( false );
			GameObject.Find( "Store/Arrow_Down_Left/HL" ).SetActive( false );
			GameObject.Find( "Store/Arrow_Up_Right/HL" ).SetActive( false );
			GameObject.Find( "Store/Arrow_Down_Right/HL" ).SetActive( false );
		}


		// On a plain release, every highlight is cleared first, and then the release is tested as
		// a tap.
		if ( mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease )
		{
			mouseeventtype = 0;

			GameObject.Find( "Store/Button0/HL" ).SetActive( false );
			GameObject.Find( "Store/Arrow_Up_Left/HL" ).SetActive( false );
			GameObject.Find( "Store/Arrow_Down_Left/HL" ).SetActive( false );
			GameObject.Find( "Store/Arrow_Up_Right/HL" ).SetActive( false );
			GameObject.Find( "Store/Arrow_Down_Right/HL" ).SetActive( false );

			// mousehasdragged is set in the drag branch below once the movement passes dragthresh,
			// so a release after a long enough drag does nothing here.
			if ( !mousehasdragged )
			{

				// The back button leaves the store. It sets gamestate to gamestatereturnfromstore
				// and returns before any item or arrow is tested.
				tempobj = GameObject.Find( "Store/Button0" );		
				convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
				txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
				txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
				tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
				tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
				if ( mx > txmin && mx < txmax && my > tymin && my < tymax )
				{
                    destroystore();

                    // backgound not any changes so we just reactivate it from existing gamestate
                    gamestate = gamestatereturnfromstore;

                    return;
				}




				// The visible slots in column 0 are the objects Item_0_0 up to
				// Item_0_(storeitemsdisplay0 - 1). A slot maps to an item by adding the column's
				// scroll offset.
				for ( i = 0; i < storeitemsdisplay0; i++ )
				{
					tempobj = GameObject.Find( "Store/Item_0_" + i );		
					convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
					txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
					txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
					tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
					tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
					if ( mx > txmin && mx < txmax && my > tymin && my < tymax )
					{
						// trigger store buy pop up

						storeitemcurrent0 = 0;
						// Example: with storeitemtop0 = 3, a tap on slot 1 selects item 4 of
						// column 0.
						storeitemcurrent1 = i + storeitemtop0;

						initpurchaseconfirm();


						// The break only ends this loop. The arrow and column 1 tests below still
						// run with the same point.
						break;
					}
				}




				tempobj = GameObject.Find( "Store/Arrow_Up_Left" );		
				convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
				txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
				txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
				tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
				tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
				if ( mx > txmin && mx < txmax && my > tymin && my < tymax )
				{

					// The up arrow sets storeitemdragy to minus one item height. scrollstoreitems
					// treats any negative value as a scroll of one item toward the start of column
					// 0.
					storeitemdragy = -( texturestoreitem[0, 0].height );

					storeitemdragged0 = true;
					storeitemdragged1 = false;
					scrollstoreitems();

					return;
				}


				tempobj = GameObject.Find( "Store/Arrow_Down_Left" );		
				convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
				txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
				txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
				tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
				tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
				if ( mx > txmin && mx < txmax && my > tymin && my < tymax )
				{

					// The down arrow sets a positive value, which scrolls column 0 one item toward
					// the end.
					storeitemdragy = ( texturestoreitem[0, 0].height );

					storeitemdragged0 = true;
					storeitemdragged1 = false;
					scrollstoreitems();

					return;
				}



				// The right-hand arrows act the same way but select column 1 through
				// storeitemdragged1.
				tempobj = GameObject.Find( "Store/Arrow_Up_Right" );		
				convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
				txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
				txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
				tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
				tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
				if ( mx > txmin && mx < txmax && my > tymin && my < tymax )
				{

					storeitemdragy = -( texturestoreitem[0, 0].height );

					storeitemdragged0 = false;
					storeitemdragged1 = true;
					scrollstoreitems();

					return;
				}


				tempobj = GameObject.Find( "Store/Arrow_Down_Right" );		
				convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
				txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
				txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
				tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
				tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
				if ( mx > txmin && mx < txmax && my > tymin && my < tymax )
				{

					storeitemdragy = ( texturestoreitem[0, 0].height );

					storeitemdragged0 = false;
					storeitemdragged1 = true;
					scrollstoreitems();

					return;
				}




				// Column 1 slots are named Item_1_n, and storeitemtop1 is the offset added to get
				// the item index.
				for ( i = 0; i < storeitemsdisplay1; i++ )
				{
					tempobj = GameObject.Find( "Store/Item_1_" + i );		
					convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
					txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
					txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
					tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
					tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
					if ( mx > txmin && mx < txmax && my > tymin && my < tymax )
					{
						// trigger store buy pop up

						storeitemcurrent0 = 1;
						storeitemcurrent1 = i + storeitemtop1;

						initpurchaseconfirm();


						break;
					}
				}



			}

		}


		// A drag adds its vertical movement to storeitemdragy. It scrolls whichever column lies
		// under the pointer horizontally once the sum passes a threshold.
		if ( mouseeventtype == mouseeventtypedrag )
		{
			mouseeventtype = 0;

			// deltay is divided by scale before the comparison, so dragthresh is measured in
			// unscaled units.
			i = (int) ( deltay / scale );
			if ( Mathf.Abs( i ) > dragthresh )
			{
				mousehasdragged = true;
			}


			// Setting dragspotx and dragspoty to -1 clears the drag anchor while the store is
			// open.
			dragspotx = -1;
			dragspoty = -1;









			// Only the x range of the first slot is checked, so any height within that column
			// counts.
			tempobj = GameObject.Find( "Store/Item_0_0" );		
			convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
			txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			if ( mx > txmin && mx < txmax )
			{
				storeitemdragy += (int) ( deltay / scale );

				// Column 0 scrolls once the accumulated drag passes a third of its item texture
				// height. Example: with a height of 120, the drag must exceed 40.
				if ( Mathf.Abs( storeitemdragy ) > ( texturestoreitem[0, 0].height / 3 ))
				{


					storeitemdragged0 = true;
					storeitemdragged1 = false;
					scrollstoreitems();
				}


			}




			tempobj = GameObject.Find( "Store/Item_1_0" );		
			convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
			txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			if ( mx > txmin && mx < txmax )
			{
				storeitemdragy += (int) ( deltay / scale );
				// Column 1 uses half of texturestoreitem[1, 0].height, so it needs a longer drag
				// than column 0 when the heights match.
				if ( Mathf.Abs( storeitemdragy ) > ( texturestoreitem[1, 0].height / 2 ))
				{
					storeitemdragged0 = false;
					storeitemdragged1 = true;
					scrollstoreitems();
				}


			}



		}







	}

	/// <summary>
	/// Moves the flagged column by exactly one item, whatever the size of storeitemdragy. Its sign
	/// picks the direction and it is then reset to 0, so each pass of the drag threshold scrolls
	/// only one step. setstoreitems then redraws the slots.
	/// </summary>
	void scrollstoreitems()
	{
		if ( storeitemdragged0 )
		{
			if ( storeitemdragy < 0 )
			{
				// Scrolling back stops at 0.
				storeitemtop0--;
				if ( storeitemtop0 < 0 )
					storeitemtop0 = 0;
				storeitemdragy = 0;

			}
			else
			{
				// Scrolling forward is capped at storeitemsactive0 - storeitemsdisplay0. Example:
				// with 10 items and 4 shown, the top stays at or below 6, so the last slot is item
				// 9.
				storeitemtop0++;
				if ( storeitemtop0 >= ( storeitemsactive0 - storeitemsdisplay0 ))
				{
					storeitemtop0 = ( storeitemsactive0 - storeitemsdisplay0 );
				}
				storeitemdragy = 0;
			}
		}


		if ( storeitemdragged1 )
		{
			if ( storeitemdragy < 0 )
			{
				storeitemtop1--;
				if ( storeitemtop1 < 0 )
					storeitemtop1 = 0;
				storeitemdragy = 0;

			}
			else
			{
				storeitemtop1++;
				if ( storeitemtop1 >= ( storeitemsactive1 - storeitemsdisplay1))
				{
					storeitemtop1 = ( storeitemsactive1 - storeitemsdisplay1);
				}
				storeitemdragy = 0;
			}
		}

		// setstoreitems runs even when neither flag is set.
		setstoreitems();



	}











	/// <summary>
	/// Opens the confirm popup for the selected item. gamestate switches to gamestatestoreconfirm,
	/// and the popup starts at scale 0 in the grow state with a full timer, ready for
	/// handlestoreconfirm to animate it.
	/// </summary>
	void initpurchaseconfirm()
	{
		gamestate = gamestatestoreconfirm;
		storeitemstatus = storeitemstatusgrow;
		storeitemscale = 0.0f;
		storeitemtimer = storeitemtimerset;

        // The instance is renamed so the "Confirm_Purchase/..." paths used by GameObject.Find here
        // and in checkstoreconfirmlinks resolve.
        gobjStoreConfirm = Instantiate( Resources.Load( "prefab/Confirm_Purchase", typeof( GameObject ))) as GameObject;
        gobjStoreConfirm.name = "Confirm_Purchase";


        GameObject.Find( "Confirm_Purchase/Button0/HL" ).SetActive( false );
        GameObject.Find( "Confirm_Purchase/Button1/HL" ).SetActive( false );

		GameObject tempobj;
		TextMesh tempmesh;


        tempobj = GameObject.Find( "Confirm_Purchase/Item" );
		tempmesh = tempobj.GetComponent<TextMesh>();
		// The name and cost are looked up with the same [column, item] pair that checkstorelinks
		// stored.
		tempmesh.text = storeitemsname[storeitemcurrent0, storeitemcurrent1];
		tempobj = GameObject.Find( "Confirm_Purchase/Cost" );
		tempmesh = tempobj.GetComponent<TextMesh>();
		tempmesh.text = "for " + storeitemscost[storeitemcurrent0, storeitemcurrent1];

		// Scale 0 hides the popup until the grow animation enlarges it.
		gobjStoreConfirm.transform.localScale = new Vector3 ( storeitemscale, storeitemscale, 1.0f );
		convertscreentodisplayxy ( wxsize/2.0f, wysize/2.0f, 1.0f );
		// The popup is placed at the screen centre, converted to display coordinates, at a depth
		// 25 below storelayer.
		gobjStoreConfirm.transform.position = new Vector3 ( convx, convy, storelayer - 25.0f );

	}
	
	




	
	/// <summary>
	/// Frees the popup and nulls the field. The null check means a second call does nothing.
	/// </summary>
	void destroypurchaseconfirm()
	{
		if ( gobjStoreConfirm != null )
		{
			Destroy( gobjStoreConfirm, 0.0f );
			gobjStoreConfirm = null;
		}

	}
	
	
	






	/// <summary>
	/// Animates the popup each frame. In grow, scale rises over storeitemtimerset seconds. In
	/// close, it shrinks and the popup is then destroyed. In wait, the current scale is simply
	/// reapplied.
	/// </summary>
	void handlestoreconfirm()
	{
		float		itemscale;


		if ( storeitemstatus == storeitemstatusgrow )
		{
			storeitemtimer -= Time.deltaTime;
			// Each frame adds deltaTime / storeitemtimerset to the scale. Example: with a setting
			// of 0.5 s and a 0.02 s frame, the scale gains 0.04 per frame, so it reaches about 1
			// in 25 frames.
			itemscale = ( 1.0f / storeitemtimerset ) * Time.deltaTime;
			storeitemscale += itemscale;
			if ( storeitemtimer < 0.0f )
			{
				// Once the timer runs out, the scale is pinned to exactly 1.0, undoing any
				// overshoot from the last frame's step.
				storeitemscale = 1.0f;
				storeitemstatus = storeitemstatuswait;
			}
		}


		if ( storeitemstatus == storeitemstatusclose )
		{
			storeitemtimer -= Time.deltaTime;
			itemscale = ( 1.0f / storeitemtimerset ) * Time.deltaTime;
			storeitemscale -= itemscale;

			if ( storeitemtimer < 0.0f )
			{
				// The return is needed: the popup has just been destroyed and nulled, so the
				// transform line below would fail.
				gamestate = gamestatestore;
				destroypurchaseconfirm();
				return;
			}

		}


		// This line runs in every state that reaches it, wait included.
		gobjStoreConfirm.transform.localScale = new Vector3 ( storeitemscale, storeitemscale, 1.0f );


	
	
	}












	/// <summary>
	/// Handles taps on the two popup buttons, and only while the popup is fully open. A button acts
	/// only when the release lands on the same button the press recorded in inputbuttonpressed. mx2
	/// and my2 are not read.
	/// </summary>
	void checkstoreconfirmlinks( int mx, int my, int mx2, int my2 )
	{
		// Input is ignored during the grow and close animations.
		if ( storeitemstatus != storeitemstatuswait )
			return;


		GameObject	tempobj;

		float		txmin;
		float		txmax;
		float		tymin;
		float		tymax;




		// A release clears both highlights before testing which button it landed on.
		if ( mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease )
		{
			mouseeventtype = 0;




			GameObject.Find( "Confirm_Purchase/Button0/HL" ).SetActive( false );
			GameObject.Find( "Confirm_Purchase/Button1/HL" ).SetActive( false );


			tempobj = GameObject.Find( "Confirm_Purchase/Button0" );		
			convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
			txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			// Button0 starts the close animation without buying anything.
			if ( mx > txmin && mx < txmax && my > tymin && my < tymax && inputbuttonpressed == 0)
			{
				storeitemstatus = storeitemstatusclose;
				storeitemtimer = storeitemtimerset;
				return;
			}



			tempobj = GameObject.Find( "Confirm_Purchase/Button1" );		
			convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
			txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			if ( mx > txmin && mx < txmax && my > tymin && my < tymax && inputbuttonpressed == 1)
			{

                storeitemstatus = storeitemstatusclose;
                storeitemtimer = storeitemtimerset;

                // Button1 starts closing the popup and passes the selected item's product name to
                // unitypurchaseproduct.
                unitypurchaseproduct( storeproductname[storeitemcurrent0, storeitemcurrent1] );

                return;
            }


		}




		// A press records which button it hit: 0 or 1. A press that misses both leaves the earlier
		// value in place.
		if ( mouseeventtype == mouseeventtypefire1down || mouseeventtype == mouseeventtypeclick )
		{
			mouseeventtype = 0;


			tempobj = GameObject.Find( "Confirm_Purchase/Button0" );		
			convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
			txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			if ( mx > txmin && mx < txmax && my > tymin && my < tymax )
			{
				GameObject.Find( "Confirm_Purchase/Button0/HL" ).SetActive( true );
				inputbuttonpressed = 0;
			}



			tempobj = GameObject.Find( "Confirm_Purchase/Button1" );		
			convertdisplaytoscreenxy ( tempobj.GetComponent<Renderer>().bounds.center.x, tempobj.GetComponent<Renderer>().bounds.center.y, 1.0f );
			txmin = convx - ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			txmax = convx + ( tempobj.GetComponent<Renderer>().bounds.size.x / 2.0f );
			tymin = convy - ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			tymax = convy + ( tempobj.GetComponent<Renderer>().bounds.size.y / 2.0f );
			if ( mx > txmin && mx < txmax && my > tymin && my < tymax )
			{
				GameObject.Find( "Confirm_Purchase/Button1/HL" ).SetActive( true );
				inputbuttonpressed = 1;
			}

		}


	}




    /// <summary>
    /// Grants the contents of the item selected in storeitemcurrent0/1: coins, two sets of five
    /// tarot counts and, while the sale is active, unlimited-life time. It then refreshes the tarot
    /// displays, saves, and shows a confirmation popup.
    /// </summary>
    void purchaseitem()
    {
        int i;



        // Along the third index of voodoostorequantity, slot 0 holds coins, slots 1 to 5 are added
        // to TarotPre and slots 6 to 10 to TarotPost, so that dimension needs at least 11 entries.
        givecoins( voodoostorequantity[storeitemcurrent0, storeitemcurrent1, 0] );


        for ( i = 0; i < 5; i++ )
            gamedata.TarotPre[i] += voodoostorequantity[storeitemcurrent0, storeitemcurrent1, 1 + i];


        for ( i = 0; i < 5; i++ )
            gamedata.TarotPost[i] += voodoostorequantity[storeitemcurrent0, storeitemcurrent1, 6 + i];



        // When unlimitedtime is 0, it is first set to the current time, so the new hours count
        // from now. Otherwise the hours extend the time already stored. Lives are refilled to
        // MaxGameLives either way.
        if ( unlimitedsaleactive != 0 )
        {
            if ( gamedata.unlimitedtime == 0 )
            {
                gamedata.unlimitedtime = CurrentTimeMillis();
            }
            gamedata.Lives = MaxGameLives;

            // storeitemsunlimited is in hours and is converted to milliseconds. Example: 2.5 hours
            // adds 9,000,000.
            gamedata.unlimitedtime += (long)( 3600000.0f * storeitemsunlimited[storeitemcurrent0, storeitemcurrent1] );
        }






        setlevelintrotarotcards();
        updatetarotingame();


        // The save happens after every grant and display refresh, so the stored file includes the
        // whole purchase.
        savedatafile();


        if ( unlimitedsaleactive == 0 )
        {
            inithintpopup( "Purchase", "Your Purchase has been completed.\n\nThe item(s) you purchased can now be used.", string.Empty, string.Empty, string.Empty, wxsize / 2.0f, wysize / 2.0f );
        }
        else
        {
            inithintpopup( "Purchase", "Your Purchase has been completed.\n\nThe item(s) you purchased can now be used.\n\nAs a bonus, you have " + storeitemsunlimitedstring[storeitemcurrent0, storeitemcurrent1] + " of Unlimited Lives!", string.Empty, string.Empty, string.Empty, wxsize / 2.0f, wysize / 2.0f );
        }

    }























/// <summary>
/// Picks one red wax cell at random. The cell either turns from blockIDwax_red0 into
/// blockIDwax_red1, or plants a new blockIDwax_red0 on a neighbouring cell that holds an item.
/// setwaxleft and the expand sound follow any change.
/// </summary>
void handleredwax( MVBoard board )
{


	int		i;
	int		j;

	// Four entries are enough, one for each orthogonal neighbour.
	int[]	growredwaxindexx = new int[4];
	int[]	growredwaxindexy = new int[4];

	int		growredwaxcount = 0;

	int		time1;




	// The random search stops after 1000 failed picks, so a board with no usable wax cannot hang
	// the frame.
	time1 = 1000;
	while ( true )
	{
		// Random.Range(0, 9) returns 0 to 8, so i and j fall between 1 and 9. Their neighbours
		// range from 0 to 10, so Spots must cover indices 0 to 10.
		i = 1 + Random.Range (0, 9);
		j = 1 + Random.Range (0, 9);

		// A wax cell counts only when it holds an active block and has nothing over it.
		if ( board.Spots[i, j].blockactive && !board.Spots[i, j].overactive )
		{
			if ( board.Spots[i, j].block == blockIDwax_red0 || board.Spots[i, j].block == blockIDwax_red1 )
			{

				growredwaxcount = 0;

				// A neighbour can receive wax only if its wall is open, it has no block and
				// nothing over it, and its item is neither empty nor poison.
				if ( board.Spots[i - 1, j].wall == wallisopen && !board.Spots[i - 1, j].blockactive && !board.Spots[i - 1, j].overactive )
				{
					if ( board.Spots[i - 1, j].item == itemempty || board.Spots[i - 1, j].item == itempoison )
					{}
					else
					{
						growredwaxindexx[growredwaxcount] = i - 1;
						growredwaxindexy[growredwaxcount] = j;
						growredwaxcount++;
					}
				}



				if ( board.Spots[i + 1, j].wall == wallisopen && !board.Spots[i + 1, j].blockactive && !board.Spots[i + 1, j].overactive )
				{
					if ( board.Spots[i + 1, j].item == itemempty || board.Spots[i + 1, j].item == itempoison )
					{}
					else
					{
						growredwaxindexx[growredwaxcount] = i + 1;
						growredwaxindexy[growredwaxcount] = j;
						growredwaxcount++;
					}
				}


				if ( board.Spots[i, j - 1].wall == wallisopen && !board.Spots[i, j - 1].blockactive && !board.Spots[i, j - 1].overactive )
				{
					if ( board.Spots[i, j - 1].item == itemempty || board.Spots[i, j - 1].item == itempoison )
					{}
					else
					{
						growredwaxindexx[growredwaxcount] = i;
						growredwaxindexy[growredwaxcount] = j - 1;
						growredwaxcount++;
					}
				}



				if ( board.Spots[i, j + 1].wall == wallisopen && !board.Spots[i, j + 1].blockactive && !board.Spots[i, j + 1].overactive )
				{
					if ( board.Spots[i, j + 1].item == itemempty || board.Spots[i, j + 1].item == itempoison )
					{}
					else
					{
						growredwaxindexx[growredwaxcount] = i;
						growredwaxindexy[growredwaxcount] = j + 1;
						growredwaxcount++;
					}
				}


				// A red0 cell is accepted even with no candidates, because it can still grow in
				// place. A red1 cell is accepted only if it has at least one candidate to spread
				// to.
				if ( board.Spots[i, j].block == blockIDwax_red0 )
				   break;
				else if ( growredwaxcount != 0 )
					break;

			}

		}
		time1--;
		if ( time1 == 0 )
			break;
	}



	// pick a whole spot (fail)
	if ( time1 == 0 )
	{
		// i and j are not reliable after a failed search, so nothing may be changed.
		return;
	}


	// was the block ID red was # 1?  since that is the core thinking block
	// now its main job is to expand the red wax
	if ( board.Spots[i, j].block == blockIDwax_red0 )
	{




		// roll for  growing or spreading
		int		growredwaxpercenttemp = Random.Range( 0, 100 );

		// Growth in place happens when there is nowhere to spread, or when the 0 to 99 roll is
		// below growredwaxpercent. Example: with 30 percent and a roll of 17, the cell becomes
		// red1. A red1 cell never enters this branch.
		if ( growredwaxcount == 0 || growredwaxpercenttemp < growredwaxpercent  )
		{

			int tempi;
			int tempj;

			tempi = i;
			tempj = j;



            // The existing block object is reused. Only its sprite, position, scale and colour are
            // reset to show red1.
            board.Spots[tempi, tempj].gobjBlock.GetComponent<SpriteRenderer>().sprite = spriteblocks[blockIDwax_red1];
            convertscreentodisplayxy( board.Spots[tempi, tempj].scrxloc, board.Spots[tempi, tempj].scryloc, 1.0f );



			board.Spots[tempi, tempj].gobjBlock.transform.position = new Vector3 ( convx, convy, blockslayer );
			board.Spots[tempi, tempj].gobjBlock.transform.localScale = new Vector3 ( 1.0f, 1.0f, 1.0f );
            board.Spots[tempi, tempj].gobjBlock.GetComponent<Renderer>().material.color = new Color ( 1.0f, 1.0f, 1.0f, 1.0f );







			board.Spots[tempi, tempj].blockactive = true;
			board.Spots[tempi, tempj].block = blockIDwax_red1;
            board.Spots[tempi, tempj].gobjBlock.SetActive( true );


			playsound( soundidexpandwax );

			// setwaxleft runs after each change so the count of remaining wax stays current.
			setwaxleft( board );


			return;

		}
	}



	// One of the collected neighbours is chosen at random. At this point growredwaxcount is at
	// least 1, since the zero case returned above.
	i = Random.Range( 0, growredwaxcount );
	int		growredwaxrealparentx = growredwaxindexx[i];
	int		growredwaxrealparenty = growredwaxindexy[i];









	// If the target cell has no block object yet, one is created under the board, with an empty
	// sprite that is replaced just below.
	if( board.Spots[growredwaxrealparentx, growredwaxrealparenty].gobjBlock == null )
	{
		board.Spots[growredwaxrealparentx, growredwaxrealparenty].gobjBlock = new GameObject();
        board.Spots[growredwaxrealparentx, growredwaxrealparenty].gobjBlock.name = "Game Piece Block";
        board.Spots[growredwaxrealparentx, growredwaxrealparenty].gobjBlock.transform.SetParent( board.TheBoard.transform );
		board.Spots[growredwaxrealparentx, growredwaxrealparenty].gobjBlock.AddComponent<SpriteRenderer>();
		board.Spots[growredwaxrealparentx, growredwaxrealparenty].gobjBlock.GetComponent<SpriteRenderer>().sprite = new Sprite();
	}



    board.Spots[growredwaxrealparentx, growredwaxrealparenty].gobjBlock.GetComponent<SpriteRenderer>().sprite = spriteblocks[blockIDwax_red0];
	convertscreentodisplayxy( board.Spots[growredwaxrealparentx, growredwaxrealparenty].scrxloc, board.Spots[growredwaxrealparentx, growredwaxrealparenty].scryloc, 1.0f );


	board.Spots[growredwaxrealparentx, growredwaxrealparenty].gobjBlock.transform.position = new Vector3 ( convx, convy, blockslayer );
	board.Spots[growredwaxrealparentx, growredwaxrealparenty].gobjBlock.transform.localScale = new Vector3 ( 1.0f, 1.0f, 1.0f );
	board.Spots[growredwaxrealparentx, growredwaxrealparenty].gobjBlock.GetComponent<Renderer>().material.color = new Color ( 1.0f, 1.0f, 1.0f, 1.0f );








	board.Spots[growredwaxrealparentx, growredwaxrealparenty].blockactive = true;
	board.Spots[growredwaxrealparentx, growredwaxrealparenty].block = blockIDwax_red0;
    board.Spots[growredwaxrealparentx, growredwaxrealparenty].gobjBlock.SetActive( true );


	// A game piece sitting on the target cell is deactivated and set to pieceidle, because the new
	// wax block takes its place.
	if ( board.Spots[growredwaxrealparentx, growredwaxrealparenty].active )
	{
		board.Spots[growredwaxrealparentx, growredwaxrealparenty].active = false;
		board.Spots[growredwaxrealparentx, growredwaxrealparenty].status = pieceidle;
		board.Spots[growredwaxrealparentx, growredwaxrealparenty].gobjP.SetActive( false );
	}




	playsound( soundidexpandwax );


	setwaxleft( board );




}





}
