/*
 * Builds and refills an 11 by 11 grid of spots. It places and clears remove overlays, dolls and
 * tech on single spots, and spawns new pieces into empty spots. Each set path checks the spot
 * first (walls, existing layers). It then creates the spot's sprite GameObject under
 * board.TheBoard on first use, positions it through convertscreentodisplayxy (which leaves its
 * result in convx and convy) and writes the spot's data fields. Spider tech calls setremovespot to
 * put a web under itself. Doll placement chains willdollplace, finddollID and one of the two
 * placedoll methods, with play deciding whether a whole footprint or only the origin is recorded.
 * fillpieces walks the columns in a random order and drops basic potions or pins from spawn tech
 * above each empty spot.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Sets or clears the remove layer of one spot. With type equal to buildtypereset it clears the
    /// remove piece, and also a spider tech or web over that goes with a web. Any other type shows
    /// sprite item on the spot. Wall spots are left unchanged either way, so settechspot checks
    /// removeactive afterwards to see whether a set took effect.
    /// </summary>
    private void setremovespot(MVBoard board, int xloc, int yloc, int item, int type)
    {
        if(board.Spots[xloc,yloc].wall == walliswall)
        {
            return;
        }
        if(type == buildtypereset)
        {
            if(board.Spots[xloc,yloc].removeactive)
            {
                // A web remove and spider tech on the same spot are cleared as a pair, so an
                // active spider is not left standing without its web.
                if( (board.Spots[xloc,yloc].remove == removewebID) && (board.Spots[xloc,yloc].techactive)
                && (board.Spots[xloc,yloc].tech == techtypespider) )
                {
                    board.Spots[xloc,yloc].techactive = false;
                    board.Spots[xloc,yloc].tech = 0;
                    board.Spots[xloc,yloc].gobjTech.SetActive(false);
                }
                board.Spots[xloc,yloc].removeactive = false;
                board.Spots[xloc,yloc].remove = 0;
                board.Spots[xloc,yloc].gobjRemove.SetActive(false);
            }
            // A web over is cleared on reset even when no remove piece was active.
            if( (board.Spots[xloc,yloc].overactive) && (board.Spots[xloc,yloc].over == overwebID) )
            {
                board.Spots[xloc,yloc].overactive = false;
                board.Spots[xloc,yloc].over = 0;
                board.Spots[xloc,yloc].gobjOver.SetActive(false);
            }
        }
        else
        {
            // The sprite is rebuilt only when the spot has no remove, a different one, or no
            // GameObject yet; setting the same item again just reactivates the existing object.
            bool willset = false;
            if(!board.Spots[xloc,yloc].removeactive)
            {
                willset = true;
            }
            else if(board.Spots[xloc,yloc].remove != item)
            {
                willset = true;
            }
            else if(board.Spots[xloc,yloc].gobjRemove == null)
            {
                willset = true;
            }
            if(willset)
            {
                // GameObjects are created on first use and kept afterwards; clearing only
                // deactivates them, so later sets reuse the same object.
                if(board.Spots[xloc,yloc].gobjRemove == null)
                {
                    board.Spots[xloc, yloc].gobjRemove = new GameObject();
                    board.Spots[xloc, yloc].gobjRemove.name = "Game Piece Remove";
                    board.Spots[xloc, yloc].gobjRemove.transform.SetParent(board.TheBoard.transform);
                    board.Spots[xloc, yloc].gobjRemove.AddComponent<SpriteRenderer>();
                    board.Spots[xloc, yloc].gobjRemove.GetComponent<SpriteRenderer>().sprite = new Sprite();
                }
                board.Spots[xloc,yloc].gobjRemove.GetComponent<SpriteRenderer>().sprite = spriteremoves[item];
                // convertscreentodisplayxy writes its result into convx and convy, which the next
                // line reads, so the two must stay together.
                convertscreentodisplayxy(board.Spots[xloc,yloc].scrxloc,board.Spots[xloc,yloc].scryloc,1.0f);
                board.Spots[xloc,yloc].gobjRemove.transform.position = new Vector3(convx,convy,removeslayer);
                board.Spots[xloc,yloc].gobjRemove.transform.localScale = new Vector3(1,1,1);
                board.Spots[xloc,yloc].gobjRemove.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
                board.Spots[xloc,yloc].gobjRemove.SetActive(false);
            }
            // The data update runs whether or not the sprite was rebuilt, so a repeated set of the
            // same item still re-marks the spot active.
            board.Spots[xloc,yloc].removeactive = true;
            board.Spots[xloc,yloc].remove = item;
            board.Spots[xloc,yloc].gobjRemove.SetActive(true);
        }
    }

    /// <summary>
    /// Places or removes a doll whose origin is the given spot. play chooses between recording the
    /// whole footprint (placedollplay) and recording only the origin (placedolledit). force skips
    /// the placement check, including on a spot that already holds a doll.
    /// </summary>
    private void setdollspot(MVBoard board, int xloc, int yloc, int item, int type, bool force, bool play)
    {
        if(board.Spots[xloc,yloc].wall == walliswall)
        {
            return;
        }
        
        if(!play) //this lets the game know it needs to recalc the Dolls later!
        {
            board.recalcdolls = true;
        }
        if(type == buildtypereset)
        {
            if(board.Spots[xloc,yloc].dollactive)
            {
                // Removal goes by dollID1, so every spot carrying the same ID is cleared, not only
                // this one.
                removedollfromboard(board, board.Spots[xloc,yloc].dollID1);
            }
        }
        else
        {
            bool willset = false;
            // willdollplace is consulted only for an empty origin; an occupied origin can be
            // placed on only with force.
            if(!board.Spots[xloc,yloc].dollactive)
            {
                willset = willdollplace(board,item,xloc,yloc);
            }
            if(force)
            {
                willset = true;
            }
            if(willset)
            {
                if(board.Spots[xloc,yloc].gobjDoll == null)
                {
                    board.Spots[xloc, yloc].gobjDoll = new GameObject();
                    board.Spots[xloc, yloc].gobjDoll.name = "Game Piece Doll";
                    board.Spots[xloc, yloc].gobjDoll.transform.SetParent(board.TheBoard.transform);
                    board.Spots[xloc, yloc].gobjDoll.AddComponent<SpriteRenderer>();
                    board.Spots[xloc, yloc].gobjDoll.GetComponent<SpriteRenderer>().sprite = new Sprite();
                }
                board.Spots[xloc,yloc].gobjDoll.GetComponent<SpriteRenderer>().sprite = spriteeditordolls[item];
                // The sprite is centred over the doll's footprint by averaging the screen
                // positions of its first and last spots. For example, item 2 uses the midpoint of
                // columns xloc and xloc+1 and of rows yloc and yloc+3, a footprint two wide and
                // four tall. Item 1 uses row yloc+1 itself rather than a midpoint. These reads
                // reach past the origin, so those spots must exist on the board.
                if(item == 0)
                {
                    convertscreentodisplayxy(board.Spots[xloc,yloc].scrxloc, (board.Spots[xloc,yloc].scryloc + board.Spots[xloc,yloc+1].scryloc)/2, 1.0f);
                }
                else if(item == 1)
                {
                    convertscreentodisplayxy((board.Spots[xloc,yloc].scrxloc + board.Spots[xloc+1,yloc].scrxloc)/2, board.Spots[xloc,yloc+1].scryloc, 1.0f);
                }
                else if(item == 2)
                {
                    convertscreentodisplayxy((board.Spots[xloc,yloc].scrxloc + board.Spots[xloc+1,yloc].scrxloc)/2, 
                    (board.Spots[xloc,yloc].scryloc + board.Spots[xloc,yloc+3].scryloc)/2, 1.0f);
                }
                else if(item == 6)
                {
                    convertscreentodisplayxy((board.Spots[xloc,yloc].scrxloc + board.Spots[xloc+2,yloc].scrxloc)/2, 
                    (board.Spots[xloc,yloc].scryloc + board.Spots[xloc,yloc+4].scryloc)/2, 1.0f);
                }
                else if(item == 3)
                {
                    convertscreentodisplayxy((board.Spots[xloc,yloc].scrxloc + board.Spots[xloc+1,yloc].scrxloc)/2, board.Spots[xloc,yloc].scryloc, 1.0f);
                }
                else if(item == 4)
                {
                    convertscreentodisplayxy(board.Spots[xloc+1,yloc].scrxloc, 
                    (board.Spots[xloc,yloc].scryloc + board.Spots[xloc,yloc+1].scryloc)/2, 1.0f);
                }
                else if(item == 5)
                {
                    convertscreentodisplayxy((board.Spots[xloc,yloc].scrxloc + board.Spots[xloc+3,yloc].scrxloc)/2, 
                    (board.Spots[xloc,yloc].scryloc + board.Spots[xloc,yloc+1].scryloc)/2, 1.0f);
                }
                else if(item == 7)
                {
                    convertscreentodisplayxy((board.Spots[xloc,yloc].scrxloc + board.Spots[xloc+4,yloc].scrxloc)/2, 
                    (board.Spots[xloc,yloc].scryloc + board.Spots[xloc,yloc+2].scryloc)/2, 1.0f);
                }
                board.Spots[xloc,yloc].gobjDoll.transform.position = new Vector3(convx,convy,dollslayer);
                board.Spots[xloc,yloc].gobjDoll.transform.localScale = new Vector3(1,1,1);
                board.Spots[xloc,yloc].gobjDoll.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
                board.Spots[xloc,yloc].gobjDoll.SetActive(true);

                // The ID is looked up before this spot's data is written, giving the lowest ID not
                // held by any doll already on the board.
                int ID1 = finddollID(board);
                if(play)
                {
                    placedollplay(board, item, xloc, yloc, ID1);
                }
                else
                {
                    placedolledit(board, item, xloc, yloc, ID1);
                }
            }
        }
    }

    /// <summary>
    /// Sets or clears tech on a spot. When setting, three kinds are handled: spider, spawn (any
    /// item whose techtypespawnvalue is zero or more) and pass; other items do nothing. Sprites
    /// show at full alpha when the current build layer is the tech layer and at dehighlightalpha
    /// otherwise. play hides spawn and pass sprites, and for a spider it skips sprite setup beyond
    /// creating the object.
    /// </summary>
    private void settechspot(MVBoard board, int xloc, int yloc, int item, int type, bool play)
    {
        int i, j, k;
        int findval;

        bool techispassalready;
        bool passcanplace;
        // techispassalready only chooses the sprite alpha below.
        if(currentbuildlayer == buildlayertech)
        {
            techispassalready = true;
        }
        else
        {
            techispassalready = false;
        }

        // Reset clears spider or spawn tech on this single spot only, but clears a pass over its
        // whole contiguous run in the column.
        if(type == buildtypereset)   //Reset Value!
        {
            if(!board.Spots[xloc,yloc].techactive)
            {
                return;
            }

            if(board.Spots[xloc,yloc].tech == techtypespider) //resets tech array if Spider Web Tech is here.
            {
                if(board.Spots[xloc,yloc].techactive)
                {
                    board.Spots[xloc,yloc].techactive = false;
                    board.Spots[xloc,yloc].tech = 0;
                    if(board.Spots[xloc,yloc].gobjTech != null)
                    {
                        board.Spots[xloc,yloc].gobjTech.SetActive(false);
                    }
                }
                return;
            }
            
            // The stored tech value indexes techtypespawnvalue, so it must be a valid index of
            // that table.
            findval = board.Spots[xloc,yloc].tech;

            if(techtypespawnvalue[findval] >= 0)        //Resets tech around Spawn
            {
                if(board.Spots[xloc,yloc].techactive)
                {
                    board.Spots[xloc,yloc].techactive = false;
                    board.Spots[xloc,yloc].tech = 0;
                    if(board.Spots[xloc,yloc].gobjTech != null)
                    {
                        board.Spots[xloc,yloc].gobjTech.SetActive(false);
                    }
                }                
                return;
            }
            // The pass is cleared in two sweeps: upward starting one row above yloc, then downward
            // starting at yloc itself, each stopping at the first spot without active pass tech.
            // Example: passes at rows 4, 5 and 6 with a reset at row 5 clear row 4 going up, then
            // rows 5 and 6 going down. The test also requires tech to equal 1, so this branch runs
            // only when techtypepass has that value.
            if( (board.Spots[xloc,yloc].tech == techtypepass) && (board.Spots[xloc,yloc].techactive) &&
                (board.Spots[xloc,yloc].tech == 1) )
            {
                j = yloc;
                while(true)                     //Check above
                {
                    j--;
                    if( (board.Spots[xloc,j].techactive) && (board.Spots[xloc,j].tech == techtypepass) )
                    {
                        board.Spots[xloc,j].techactive = false;
                        board.Spots[xloc,j].tech = 0;
                        if(board.Spots[xloc,j].gobjTech != null)
                        {
                            board.Spots[xloc,j].gobjTech.SetActive(false);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                j = yloc;
                while(true)                     //Check below
                {
                    if( (board.Spots[xloc,j].techactive) && (board.Spots[xloc,j].tech == techtypepass) )
                    {
                        board.Spots[xloc,j].techactive = false;
                        board.Spots[xloc,j].tech = 0;
                        if(board.Spots[xloc,j].gobjTech != null)
                        {
                            board.Spots[xloc,j].gobjTech.SetActive(false);
                        }
                    }
                    else
                    {
                        break;
                    }
                    j++;
                }
            }
            return;
        }
        // Spider tech is capped at five, counted over all 11 by 11 spots. A spot that already
        // holds a spider skips the cap, so re-setting it is not refused because of itself.
        if(item == techtypespider)
        {
            findval = 0;
            for(j = 0; j < 11; j++)
            {
                for(i = 0; i < 11; i++)
                {
                    if( (board.Spots[i,j].techactive) && (board.Spots[i,j].tech == techtypespider) )
                    {
                        findval++;
                    }
                }
            }
            if( (board.Spots[xloc,yloc].techactive) && (board.Spots[xloc,yloc].tech == techtypespider) )
            {
                
            }
            else
            {
                if(findval >= 5)
                {
                    return;
                }
            }
            // Spiders cannot go on blocked spots, or under an orb or either rope over.
            if(board.Spots[xloc,yloc].blockactive)
            {
                return;
            }
            if(board.Spots[xloc,yloc].overactive)
            {
                if( (board.Spots[xloc,yloc].over == overorbID) || (board.Spots[xloc,yloc].over == overrope0ID) ||
                (board.Spots[xloc,yloc].over == overrope1ID) )
                {
                    return;
                }
            }
            // A spider needs a web remove under it. setremovespot adds one if it is missing, and
            // the second check returns if it is still absent, which happens on wall spots because
            // setremovespot returns there without setting anything.
            if( (board.Spots[xloc,yloc].removeactive) && (board.Spots[xloc,yloc].remove == removewebID) )
            {
                
            }
            else
            {
                setremovespot(board, xloc, yloc, removewebID, buildtypeset);
            }
            if( (board.Spots[xloc,yloc].removeactive) && (board.Spots[xloc,yloc].remove == removewebID) )
            {
                
            }
            else
            {
                return;
            }
            if(board.Spots[xloc,yloc].gobjTech == null)
            {
                board.Spots[xloc, yloc].gobjTech = new GameObject();
                board.Spots[xloc, yloc].gobjTech.name = "Game Piece Tech";
                board.Spots[xloc, yloc].gobjTech.transform.SetParent(board.TheBoard.transform);
                board.Spots[xloc, yloc].gobjTech.AddComponent<SpriteRenderer>();
                board.Spots[xloc, yloc].gobjTech.GetComponent<SpriteRenderer>().sprite = new Sprite();
            }
            // In play mode only techactive and tech are written; the sprite is not configured or
            // shown.
            if(!play)
            {
                board.Spots[xloc,yloc].gobjTech.GetComponent<SpriteRenderer>().sprite = spriteeditortech[item];
                convertscreentodisplayxy(board.Spots[xloc,yloc].scrxloc,board.Spots[xloc,yloc].scryloc,1.0f);
                board.Spots[xloc,yloc].gobjTech.transform.position = new Vector3(convx,convy,techlayer);
                board.Spots[xloc,yloc].gobjTech.transform.localScale = new Vector3(1,1,1);
                if(techispassalready)
                {
                    board.Spots[xloc,yloc].gobjTech.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
                    
                }
                else
                {
                    board.Spots[xloc,yloc].gobjTech.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,dehighlightalpha);
                }
                board.Spots[xloc,yloc].gobjTech.SetActive(false);
                board.Spots[xloc,yloc].techactive = true;
                board.Spots[xloc,yloc].tech = item;
                board.Spots[xloc,yloc].gobjTech.SetActive(true);
            }
            else
            {
                board.Spots[xloc,yloc].techactive = true;
                board.Spots[xloc,yloc].tech = item;
            }
            return;
        }
        // Spawn tech needs a non-wall spot whose row above (yloc-1, the same upward direction the
        // pass scans use) is a wall without active tech. yloc must be at least 1 for that read to
        // stay on the board.
        if(techtypespawnvalue[item] >= 0)
        {
            if(board.Spots[xloc,yloc].wall == walliswall)
            {
                return;
            }
            if(board.Spots[xloc,yloc-1].wall != walliswall)
            {
                return;
            }
            if(board.Spots[xloc,yloc-1].techactive)
            {
                return;
            }
            if(board.Spots[xloc,yloc].gobjTech == null)             //set Spawn tech
            {
                board.Spots[xloc, yloc].gobjTech = new GameObject();
                board.Spots[xloc, yloc].gobjTech.name = "Game Piece Tech";
                board.Spots[xloc, yloc].gobjTech.transform.SetParent(board.TheBoard.transform);
                board.Spots[xloc, yloc].gobjTech.AddComponent<SpriteRenderer>();
                board.Spots[xloc, yloc].gobjTech.GetComponent<SpriteRenderer>().sprite = new Sprite();
            }
            board.Spots[xloc,yloc].gobjTech.GetComponent<SpriteRenderer>().sprite = spriteeditortech[item];
            convertscreentodisplayxy(board.Spots[xloc,yloc].scrxloc,board.Spots[xloc,yloc].scryloc,1.0f);
            board.Spots[xloc,yloc].gobjTech.transform.position = new Vector3(convx,convy,techlayer);
            board.Spots[xloc,yloc].gobjTech.transform.localScale = new Vector3(1,1,1);
            if(techispassalready)
            {
                board.Spots[xloc,yloc].gobjTech.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
                
            }
            else
            {
                board.Spots[xloc,yloc].gobjTech.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,dehighlightalpha);
            }
            // The data is written in both modes, but the sprite is shown only in edit mode.
            board.Spots[xloc,yloc].gobjTech.SetActive(false);
            board.Spots[xloc,yloc].techactive = true;
            board.Spots[xloc,yloc].tech = item;
            if(!play)
            {
                board.Spots[xloc,yloc].gobjTech.SetActive(true);
            }
            return;
        }
        // A pass is set on a wall spot and fills the whole vertical run of walls containing it,
        // between the open spot above the run and the open spot below. Spots in rows or columns 0
        // and 10 are rejected outright.
        if(item == techtypepass)        //Pass
        {
            if(board.Spots[xloc,yloc].wall == wallisopen)
            {
                return;
            }
            if( (xloc == 0) || (yloc == 0) || (xloc == 10) || (yloc == 10) )
            {
                return;
            }
            // Scans up to the first open spot; j ends on that spot's row, or on 0 when the wall
            // run reaches the top border.
            j = yloc;
            while(true)                     //Check above
            {
                j--;
                if(j == 0)
                {
                    break;
                }
                if(board.Spots[xloc,j].wall == wallisopen)
                {
                    break;
                }
            }
            // With no open spot above the run there is nothing to connect, so passes in the column
            // are cleared going down from row 1 until an open spot or row 10. Cleared passes keep
            // techtypespawn as their tech value with techactive false.
            if(j == 0)
            {
                j++;
                while(true)  //removes all passes below.
                {
                    if( (board.Spots[xloc,j].techactive) && (board.Spots[xloc,j].tech == techtypepass) )
                    {
                        board.Spots[xloc,j].techactive = false;
                        board.Spots[xloc,j].tech = techtypespawn;
                        board.Spots[xloc,j].gobjTech.SetActive(false);
                    }
                    else
                    {
                        if(board.Spots[xloc,j].wall == wallisopen)
                        {
                            break;
                        }
                        if(j == 10)
                        {
                            break;
                        }
                    }
                    j++;
                }
                return;
            }
            //Make sure stuff needed to place temp tech passes is here.
            passcanplace = true;                                                                                
            // k scans down from the top of the run to find the open spot below it. Example: walls
            // at rows 4 and 5 with open rows 3 and 6. Clicking row 5 gives j = 3 and k = 6, and
            // passes are then placed on rows 4 and 5.
            k = j;
            while(true)
            {
                k++;
                // Reaching row 10 means the run has no open spot below. The place is refused, and
                // the loop walks back up clearing passes on the run until it meets the open spot
                // at j.
                if(k >= 10)
                {
                    passcanplace = false;
                    while(true)
                    {
                        k--;
                        if(board.Spots[xloc,k].wall == wallisopen)
                        {
                            break;
                        }
                        if( (board.Spots[xloc,k].techactive) && (board.Spots[xloc,k].tech == techtypepass) )
                        {
                            board.Spots[xloc,k].techactive = false;
                            board.Spots[xloc,k].tech = techtypespawn;
                            board.Spots[xloc,k].gobjTech.SetActive(false);
                        }
                    }                    
                    break;
                }
                // If the open spot below holds active tech other than a spider, the pass is
                // refused; a spider there, or no tech, lets it go ahead.
                if(board.Spots[xloc,k].wall == wallisopen)
                {
                    if(board.Spots[xloc,k].techactive && board.Spots[xloc,k].tech != techtypespider)
                    {
                        passcanplace = false;
                    }
                    break;
                }
            }

            if(!passcanplace)
            {
                return;
            }
            // Places pass tech on every wall spot strictly between the two open spots, creating
            // GameObjects where needed. The sprites are shown only in edit mode.
            while(true)                     //Places the pass
            {
                j++;
                if(j == 10)
                {
                    break;
                }
                if(board.Spots[xloc,j].wall == wallisopen)
                {
                    break;
                }
                if(board.Spots[xloc,j].gobjTech == null)
                {
                    board.Spots[xloc, j].gobjTech = new GameObject();
                    board.Spots[xloc, j].gobjTech.name = "Game Piece Tech";
                    board.Spots[xloc, j].gobjTech.transform.SetParent(board.TheBoard.transform);
                    board.Spots[xloc, j].gobjTech.AddComponent<SpriteRenderer>();
                    board.Spots[xloc, j].gobjTech.GetComponent<SpriteRenderer>().sprite = new Sprite();
                }
                board.Spots[xloc,j].gobjTech.GetComponent<SpriteRenderer>().sprite = spriteeditortech[item];
                convertscreentodisplayxy(board.Spots[xloc,j].scrxloc,board.Spots[xloc,j].scryloc,1.0f);
                board.Spots[xloc,j].gobjTech.transform.position = new Vector3(convx,convy,techlayer);
                board.Spots[xloc,j].gobjTech.transform.localScale = new Vector3(1,1,1);
                if(techispassalready)
                {
                    board.Spots[xloc,j].gobjTech.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,1.0f);
                    
                }
                else
                {
                    board.Spots[xloc,j].gobjTech.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,dehighlightalpha);
                }
                board.Spots[xloc,j].gobjTech.SetActive(false);
                board.Spots[xloc,j].techactive = true;
                board.Spots[xloc,j].tech = item;
                if(!play)
                {
                    board.Spots[xloc,j].gobjTech.SetActive(true);
                }
            }
            return;
        }
    }

    /// <summary>
    /// Returns the lowest doll ID from 1 to 63 not held by any active spot on the 11 by 11 board. 0
    /// is what removedollfromboard writes for a cleared spot, so the search starts at 1. If all 63
    /// are in use the loop runs out and the result is 64. Each dollID1 on the board must be below
    /// 64 to index the table. Example: IDs 1, 2 and 4 in use give 3.
    /// </summary>
    private int finddollID(MVBoard board)
    {
        int i, j, k;
        int[] dollIDlist = new int[64];
        for(i = 0; i < 64; i++)
        {
            dollIDlist[i] = 0;
        }

        for(k = 0; k < 11; k++)
        {
            for(j = 0; j < 11; j++)
            {
                if(board.Spots[j,k].dollactive)
                {
                    dollIDlist[board.Spots[j,k].dollID1] = 1;
                }
            }
        }
        for(i = 1; i < 64; i++)
        {
            if(dollIDlist[i] == 0)
            {
                break;
            }
        }
        return i;
    }

    /// <summary>
    /// Clears every active spot carrying the ID: the whole footprint when it was placed in play
    /// mode, only the origin when it was placed in edit mode. setdollspot creates a doll GameObject
    /// only on an origin spot, so the null check covers the other footprint cells.
    /// </summary>
    private void removedollfromboard(MVBoard board, int ID1)
    {

        int i, j;
        for(j = 0; j < 11; j++)
        {
            for(i = 0; i < 11; i++)
            {
                if( (board.Spots[i,j].dollactive) && (board.Spots[i,j].dollID1 == ID1) )
                {
                    if(board.Spots[i,j].gobjDoll != null)
                    {
                        board.Spots[i,j].gobjDoll.SetActive(false);
                    }
                    board.Spots[i,j].dollactive = false;
                    board.Spots[i,j].dollID1 = 0;
                    board.Spots[i,j].dollID2 = 0;
                }
            }
        }
    }

    /// <summary>
    /// dollsizes[item,0] gives the footprint's extent in x and dollsizes[item,1] its extent in y,
    /// counted from the origin. Placement fails if any cell reaches column or row 10, lands on a
    /// wall, or if the origin already holds a doll; other cells are not checked for dolls. Example:
    /// a 2 by 3 doll at (8,7) covers columns 8 and 9 and rows 7 to 9 and passes, while at (9,7) it
    /// reaches column 10 and fails.
    /// </summary>
    private bool willdollplace(MVBoard board, int item, int xloc, int yloc)
    {
        int dollupdown = 1;
        int dolllefty = 1;
        int i, j;
        bool willplace = true;
        
        dollupdown = dollsizes[item,0];
        dolllefty = dollsizes[item,1];

        for(i = 0; i < dollupdown; i++)
        {
            for(j = 0; j < dolllefty; j++)
            {
                if(xloc+i >= 10)
                {
                    willplace = false;
                    // break only leaves the inner loop; the outer loop keeps going, but willplace
                    // is never set back to true, so the result stays false.
                    break;
                }
                if(yloc+j >= 10)
                {
                    willplace = false;
                    break;
                }
                if(board.Spots[xloc+i,yloc+j].wall == walliswall)
                {
                    willplace = false;
                    break; 
                }
                if(i == 0 && j == 0)
                {
                    if(board.Spots[xloc+i,yloc+j].dollactive)
                    {
                        willplace = false;
                        break;
                    }
                }
            }
        }
        return willplace;
    }

    /// <summary>
    /// Edit mode records only the origin spot, with dollID2 = 1 marking it as the origin; no other
    /// footprint cells are written here.
    /// </summary>
    private void placedolledit(MVBoard board, int item, int xloc, int yloc, int ID1)
    {
        board.Spots[xloc,yloc].dollactive = true;
        board.Spots[xloc,yloc].dollID1 = ID1;
        board.Spots[xloc,yloc].doll = item;
        board.Spots[xloc,yloc].dollID2 = 1;

    }
    /// <summary>
    /// Play mode writes the ID into every footprint cell so removedollfromboard can clear them
    /// together. The origin gets dollID2 = 1 and stores the item; every other cell gets dollID2 =
    /// 2.
    /// </summary>
    private void placedollplay(MVBoard board, int item, int xloc, int yloc, int ID1)
    {
        int dollupdown = 1;
        int dolllefty = 1;
        int i, j;
        dollupdown = dollsizes[item,0];
        dolllefty = dollsizes[item,1];

        for(i = 0; i < dollupdown; i++)
        {
            for(j = 0; j < dolllefty; j++)
            {
                board.Spots[xloc+i,yloc+j].dollactive = true;
                board.Spots[xloc+i,yloc+j].dollID1 = ID1;
                if(i == 0 && j == 0)
                {
                    board.Spots[xloc+i,yloc+j].doll = item;
                    board.Spots[xloc+i,yloc+j].dollID2 = 1;
                }
                else
                {
                    board.Spots[xloc+i,yloc+j].dollID2 = 2;
                }
            }
        }
    }

    /// <summary>
    /// Spawns new pieces into empty open spots that have spawn tech above them in the same column,
    /// with no wall, block or over in between. Columns 1 to 9 are each visited once, starting from
    /// a random one, and within a column rows run from 10 up to 1.
    /// </summary>
    private void fillpieces(MVBoard board)
    {
        int j, i, k, m, n;
        float fillovershifty;
        bool plplace; 
        int techI;
        techI = 0;
        // Integer Random.Range excludes its maximum, so j starts at 0 to 8 and the first column
        // visited is 1 to 9. Example: a start of 4 visits columns 5, 6, 7, 8, 9, 1, 2, 3, 4.
        j = UnityEngine.Random.Range(0,9);
        
        for(i = 0; i < 9; i++)
        {
            j++;
            if(j > 9)
            {
                j = 1;
            }
            fillovershifty = 0;
            for(k = 10; k > 0; k--)
            {
                // A spot is a candidate only if it is open and free of over, block and piece, and
                // the spot one row above (k-1) holds no piece either.
                if(board.Spots[j,k].wall == wallisopen)
                {
                    plplace = true;
                }
                else
                {
                    plplace = false;
                }
                if(board.Spots[j,k].overactive)
                {
                    plplace = false;
                }
                if(board.Spots[j,k].blockactive)
                {
                    plplace = false;
                }
                if(board.Spots[j,k].active)
                {
                    plplace = false;
                }
                if(board.Spots[j,k-1].active)
                {
                    plplace = false;
                }
                if(plplace)
                {
                    m = k;
                    // m starts at k itself, so spawn tech on the candidate spot counts. The scan
                    // succeeds at the first active spawn tech and fails at the first wall, block
                    // or over. techI keeps the tech value of the last spot read, which on success
                    // is the spawner's.
                    while(true)                      //Look up and see what first wall is, and then decide if pin can fit
                    {
                        if(board.Spots[j,m].wall == walliswall)
                        {
                            plplace = false;
                            break;
                        }
                        if(board.Spots[j,m].blockactive)
                        {
                            plplace = false;
                            break;
                        }
                        if(board.Spots[j,m].overactive)
                        {
                            plplace = false;
                            break;
                        }
                        techI = board.Spots[j,m].tech;
                        if(board.Spots[j,m].techactive && techtypespawnvalue[techI] >= 0)
                        {
                            plplace = true;
                            break;
                        }
                        m--;
                    }
                    if(!plplace)
                    {
                        // A candidate with no reachable spawner resets the shift, so the next
                        // successful candidate in this column computes a fresh one.
                        fillovershifty = 0;
                    }
                    else
                    {
                        // The shift is computed for the first filled spot and reused while further
                        // candidates above it succeed, so the stack starts offset together.
                        // Example: candidate k = 8 with spawner m = 5 gives (8 - 4) * 112 = 448.
                        // Subtracting that from the final y puts the start at row 4's screen y,
                        // one row above the spawner.
                        if(fillovershifty == 0)
                        {
                            fillovershifty = (k-(m-1))*112;
                            //pieces have to start part way below sqaure so they fall in the hole.
                        }
                        // When checkneedtospawnpin is false a basic potion is made, otherwise a
                        // pin; both get the same spawn state fields.
                        if(!checkneedtospawnpin(board))
                        {
                            board.Spots[j,k].active = true;
                            board.Spots[j,k].status = piecespawn;
                            board.Spots[j,k].movespeed = pieceslidetimeset;
                            board.Spots[j,k].landval = 0.0f;
                            board.Spots[j,k].marked = 0;
                            // n runs from 0 to 99. A positive techtypespawnvalue acts as the
                            // percent chance of an empty item: 25 gives itemempty when n is 0 to
                            // 24 and a random colour otherwise. Colours run from 0 to PotionColors
                            // - 1.
                            n = UnityEngine.Random.Range(0,100);
                            if(techtypespawnvalue[techI] > 0)
                            {
                                if(n < techtypespawnvalue[techI])
                                {
                                    n = itemempty;
                                }
                                else
                                {
                                    n = UnityEngine.Random.Range(0,board.PotionColors);
                                }
                            }
                            else
                            {
                                n = UnityEngine.Random.Range(0,board.PotionColors);
                            }

                            board.Spots[j,k].xloc = j; 
                            board.Spots[j,k].yloc = k;
                            // sizex starts at 1 and sizey at 0; spawnyloc records the spawner's
                            // row m.
                            board.Spots[j,k].sizex = 1.0f;
                            board.Spots[j,k].sizey = 0.0f;
                            board.Spots[j,k].spawnxloc = j;
                            board.Spots[j,k].spawnyloc = m;
                            // Spots are 112 units apart, so 11 spots span 1232. Subtracting 616
                            // (half of that) and adding 56 (half a spot) centres the board on
                            // gameboardscreenx and gameboardscreeny: column 0 lands 560 left of
                            // centre and column 5 right on it.
                            board.Spots[j,k].finalxloc = (gameboardscreenx - 616.0f) + 56.0f + (j*112);
                            board.Spots[j,k].finalyloc = (gameboardscreeny - 616.0f) + 56.0f + (k*112);
                            board.Spots[j,k].scrxloc = board.Spots[j,k].finalxloc;
                            board.Spots[j,k].scryloc = board.Spots[j,k].finalyloc - fillovershifty;
                            // The new piece is drawn 10 units past pieceslayer in z.
                            board.Spots[j,k].scrzloc = pieceslayer + 10.0f;
                            board.Spots[j,k].item = n;
                            board.Spots[j,k].itemtype = itemtypebasic;
                            board.Spots[j,k].itemplus = itemplusbasic;
                            // The texture index is item plus itemplus.
                            setpiecetexture(board,j,k,board.Spots[j,k].item + board.Spots[j,k].itemplus,0,true);
                            board.Spots[j,k].gobjP.SetActive(true);
                        }
                        else
                        {
                            board.Spots[j,k].active = true;
                            board.Spots[j,k].status = piecespawn;
                            board.Spots[j,k].movespeed = pieceslidetimeset;
                            board.Spots[j,k].landval = 0.0f;
                            board.Spots[j,k].marked = 0;
                            board.Spots[j,k].xloc = j; 
                            board.Spots[j,k].yloc = k;
                            board.Spots[j,k].sizex = 1.0f;
                            board.Spots[j,k].sizey = 0.0f;
                            board.Spots[j,k].spawnxloc = j;
                            board.Spots[j,k].spawnyloc = m;
                            board.Spots[j,k].finalxloc = (gameboardscreenx - 616.0f) + 56.0f + (j*112);
                            board.Spots[j,k].finalyloc = (gameboardscreeny - 616.0f) + 56.0f + (k*112);
                            board.Spots[j,k].scrxloc = board.Spots[j,k].finalxloc;
                            board.Spots[j,k].scryloc = board.Spots[j,k].finalyloc - fillovershifty;
                            board.Spots[j,k].scrzloc = pieceslayer + 10.0f;
                            // A pin uses the same spawn setup as a potion; only the item, itemtype
                            // and itemplus fields differ.
                            board.Spots[j,k].item = itempin;
                            board.Spots[j,k].itemtype = itemtypepin;
                            board.Spots[j,k].itemplus = itempluspin;
                            setpiecetexture(board,j,k,board.Spots[j,k].item + board.Spots[j,k].itemplus,0,true);
                            board.Spots[j,k].gobjP.SetActive(true);

                        }
                    }
                }
            }
        }
    }
}
