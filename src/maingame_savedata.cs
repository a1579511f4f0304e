/*
 * Restores saved player state from a stored string into the shared gamedata object, and runs
 * several per-frame board effects. The effects are floating score popups, the poison change of a
 * spot, and two special pieces that swell and then either sweep the board with four widening arms,
 * clear every idle cell, or recolour basic pieces. The effect handlers advance with Time.deltaTime
 * and share the Scores and Specials pools, the board's Spots grid, and the convx/convy fields that
 * convertscreentodisplayxy fills before a position is applied. Board sweeps go through
 * trydestroypiece, which ignores cells outside 1 to 9 and calls destroypiece for every cell inside
 * that range. Two editor entry points copy the downloaded board into EditBoard, and one of them
 * also turns it into a remix owned by the current account.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Facebook.Unity;


public partial class maingame : MonoBehaviour, IStoreListener 
{
    //============================================================================================
    // UNPACK GAME DATA
    //============================================================================================
    void unpacksavedata()
{
// Parses the save string into JSON, then copies each key that is present into the matching
// gamedata field. A missing key leaves its field at whatever value it already held, except for the
// few array entries that are reset to zero below.
JSONObject j;

// An empty string is passed straight to the parser, because the first-character test below would
// index past its end.
if(savedata.savestring.Length < 1)
{
         j = new JSONObject(savedata.savestring);
}
else
{
 // A leading '{' marks a plain JSON save; any other first character means the text is encrypted
 // and must be decrypted before parsing.
 if(savedata.savestring[0] == '{')
{
         j = new JSONObject(savedata.savestring);
}
else
{
// Decrypts with fixed key, salt and IV arguments; the result must be JSON text for the parse on
// the next line.
var savestringd = Encryption.AESEncrypt.Decrypt(savedata.savestring,"SAVE_KEY_PLACEHOLDER", "SAVE_SALT_PLACEHOLDER", "SAVE_IV_PLACEHOLDER");
         j = new JSONObject(savestringd);
}
}

var value = "";
// Boolean settings are stored as strings. Only the exact text "true" sets a flag, and any other
// present value clears it, so "True" or "1" both give false.
if (!j.isNull("FBLoggedIn"))
   {
        value = j.getString("FBLoggedIn");
        if(value.Equals("true"))
       {
               gamedata.FBLoggedIn = true;
       }
        else
       {
               gamedata.FBLoggedIn = false;
       }
   }

if (!j.isNull("musicflag"))
   {
        value = j.getString("musicflag");
        if(value.Equals("true"))
        {
            gamedata.musicflag = true;
        }
        else
        {
            gamedata.musicflag = false;
        }
   }

if (!j.isNull("soundflag"))
   {
        value = j.getString("soundflag");
        if(value.Equals("true"))
        {
            gamedata.soundflag = true;
        }
        else
        {
            gamedata.soundflag = false;
        }
   }

if (!j.isNull("tutorialflag"))
   {
        value = j.getString("tutorialflag");
        if(value.Equals("true"))
   {
        gamedata.tutorialflag = true;
   }
        else
      {
        gamedata.tutorialflag = false;
   }
   }

if (!j.isNull("hintflag"))
   {
        value = j.getString("hintflag");
        if(value.Equals("true"))
   {
        gamedata.hintflag = true;
   }
        else
   {
        gamedata.hintflag = false;
   }
}

// Read with getLong, so the stored number keeps its full 64-bit range, unlike the getInt fields
// below.
if (!j.isNull("hintflaglevels"))
   {
        gamedata.hintflaglevels = j.getLong("hintflaglevels");
   }

if (!j.isNull("hintflagcontext"))
   {
        gamedata.hintflagcontext = j.getLong("hintflagcontext");
   }

if (!j.isNull("tutorialflageditor"))
   {
        gamedata.tutorialflageditor = j.getLong("tutorialflageditor");
   }

if (!j.isNull("achvflags"))
   {
        gamedata.achvflags = j.getLong("achvflags");
   }

if (!j.isNull("mischintflags"))
   {
        gamedata.mischintflags = j.getLong("mischintflags");
   }

if (!j.isNull("worldbonusesearned"))
   {
        gamedata.worldbonusesearned = j.getLong("worldbonusesearned");
   }

if (!j.isNull("nextratenag"))
   {
        gamedata.nextratenag = j.getInt("nextratenag");
   }

if (!j.isNull("namechanged"))
   {
        gamedata.namechanged = j.getInt("namechanged");
   }

if (!j.isNull("LastDaily"))
   {
        gamedata.LastDaily = j.getInt("LastDaily");
   }

if (!j.isNull("LastWeekly"))
   {
        gamedata.LastWeekly = j.getInt("LastWeekly");
   }

if (!j.isNull("unlimitedtime"))
   {
        gamedata.unlimitedtime = j.getLong("unlimitedtime");
   }

if (!j.isNull("lastday"))
   {
        gamedata.lastday = j.getInt("lastday");
   }

if (!j.isNull("consecutivedays"))
   {
        gamedata.consecutivedays = j.getInt("consecutivedays");
   }
if (!j.isNull("worldachv1"))
   {
        gamedata.worldachv1 = j.getLong("worldachv1");
   }

if (!j.isNull("worldachv2"))
   {
        gamedata.worldachv2 = j.getLong("worldachv2");
   }

if (!j.isNull("worldachv3"))
   {
        gamedata.worldachv3 = j.getLong("worldachv3");
   }

if (!j.isNull("worldachv4"))
   {
        gamedata.worldachv4 = j.getLong("worldachv4");
   }

if (!j.isNull("newaccount"))
   {
        value = j.getString("newaccount");
        if(value.Equals("true"))
   {
        gamedata.newaccount = true;
   }
        else
   {
        gamedata.newaccount = false;
   }
}
if (!j.isNull("DeviceID"))
   {
        gamedata.DeviceID = j.getString("DeviceID");
   }

if (!j.isNull("DevicePassword"))
   {
        gamedata.DevicePassword = j.getString("DevicePassword");
   }

     if (!j.isNull("UserName"))
   {
        gamedata.UserName = j.getString("UserName");

   }

if (!j.isNull("Email"))
   {
        gamedata.Email = j.getString("Email");

   }
if (!j.isNull("PushID"))
   {
        gamedata.PushID = j.getString("PushID");

   }
if (!j.isNull("Admin"))
   {
        gamedata.Admin = j.getInt("Admin");
   }
if (!j.isNull("AccountID"))
   {
        gamedata.AccountID = j.getLong("AccountID");
   }

if (!j.isNull("FBID"))
   {
        gamedata.FBID = j.getString("FBID");

   }
if (!j.isNull("boardstr"))
   {
        gamedata.boardstr = j.getString("boardstr");

   }
   // Per-slot keys are the base name with the slot number appended, so slot 3 reads "EditBoards3",
   // "EditBoardsActive3" and "EditBoardsTS3". Ten editor slots are read.
   int i;
   for (i=0;i<10;i++)
   {
      if (!j.isNull("EditBoards"+i))
      {
           gamedata.EditBoards[i] = j.getString("EditBoards"+i);
      }
      if (!j.isNull("EditBoardsActive"+i))
      {
           gamedata.EditBoardsActive[i] = j.getInt("EditBoardsActive"+i);
      }
    // The timestamp is zeroed first, so a slot with no saved timestamp ends at 0. The board string
    // and active flag keep their earlier values instead when their keys are missing.
    gamedata.EditBoardsTimeStamp[i] = 0;
      if (!j.isNull("EditBoardsTS"+i))
      {
        gamedata.EditBoardsTimeStamp[i] = j.getLong("EditBoardsTS"+i);
      }
   }

   // Ten play board slots, each with board text, an active flag and a PlayBoardsComp value, all
   // keyed by slot number.
   for (i=0;i<10;i++)
   {
      if (!j.isNull("PlayBoards"+i))
      {
           gamedata.PlayBoards[i] = j.getString("PlayBoards"+i);
      }
      if (!j.isNull("PlayBoardsActive"+i))
      {
           gamedata.PlayBoardsActive[i] = j.getInt("PlayBoardsActive"+i);
      }
      if (!j.isNull("PlayBoardsComp"+i))
      {
           gamedata.PlayBoardsComp[i] = j.getInt("PlayBoardsComp"+i);
      }
   }

   // Eight TarotPre and eight TarotPost integers, keyed TarotPre0 to TarotPre7 and TarotPost0 to
   // TarotPost7.
   for (i=0;i<8;i++)
   {
      if (!j.isNull("TarotPre"+i))
      {
           gamedata.TarotPre[i] = j.getInt("TarotPre"+i);
      }
   }

   for (i=0;i<8;i++)
   {
      if (!j.isNull("TarotPost"+i))
      {
           gamedata.TarotPost[i] = j.getInt("TarotPost"+i);
      }
   }

if (!j.isNull("Credits"))
   {
        gamedata.Credits = j.getInt("Credits");
   }
if (!j.isNull("PurchaseCount"))
   {
        gamedata.PurchaseCount = j.getInt("PurchaseCount");
   }
if (!j.isNull("PurchaseValue"))
   {
        // Read as a double from JSON and narrowed to float for gamedata.
        gamedata.PurchaseValue = (float)j.getDouble("PurchaseValue");
   }
if (!j.isNull("AdsWatched"))
   {
        gamedata.AdsWatched = j.getInt("AdsWatched");
   }

if (!j.isNull("Lives"))
   {
        gamedata.Lives = j.getInt("Lives");
   }
if (!j.isNull("LifeTimer1"))
   {
        gamedata.LifeTimer1 = j.getLong("LifeTimer1");
   }
if (!j.isNull("LifeTimer2"))
   {
        gamedata.LifeTimer2 = j.getLong("LifeTimer2");
   }

j.put("Lives",gamedata.Lives);
j.put("LifeTimer1",gamedata.LifeTimer1);
j.put("LifeTimer2",gamedata.LifeTimer2);

   // Ten queued score posts. Level ID and source are zeroed first so an absent entry reads as 0,
   // while score, name and pins keep their prior values when their keys are missing.
   for (i=0;i<10;i++)
   {
     gamedata.PostDataScoreLevelID[i] = 0;
     gamedata.PostDataScoreSource[i] = 0;
      
      if (!j.isNull("PDSLID"+i))
      {
           gamedata.PostDataScoreLevelID[i] = j.getLong("PDSLID"+i);
      }
      if (!j.isNull("PDS"+i))
      {
           gamedata.PostDataScore[i] = j.getInt("PDS"+i);
      }
      if (!j.isNull("PDSN"+i))
      {
           gamedata.PostDataScoreName[i] = j.getString("PDSN"+i);
      }
      if (!j.isNull("PDSP"+i))
      {
           gamedata.PostDataScorePins[i] = j.getInt("PDSP"+i);
      }

      if (!j.isNull("PDSS"+i))
      {
           gamedata.PostDataScoreSource[i] = j.getInt("PDSS"+i);
      }
   }

   // Ten queued rating posts, with the level ID zeroed first in the same way so an absent entry
   // reads as 0.
   for (i=0;i<10;i++)
   {
     gamedata.PostDataRatingLevelID[i] = 0;
      
      if (!j.isNull("PDRLID"+i))
      {
           gamedata.PostDataRatingLevelID[i] = j.getLong("PDRLID"+i);
      }
      if (!j.isNull("PDR"+i))
      {
           gamedata.PostDataRating[i] = j.getInt("PDR"+i);
      }
   }

   if (!j.isNull("MapProgress"))
   {
           gamedata.MapProgress = j.getInt("MapProgress");
   }

// Map entries are read only up to MapProgress and are also capped at maxmaplevels. With
// MapProgress 3, the keys MP0 to MP2, MS0 to MS2 and MT0 to MT2 are read; indexes at or past
// maxmaplevels are skipped.
if (gamedata.MapProgress > 0)
{
   for (i=0;i<gamedata.MapProgress;i++)
   {
         if (i<maxmaplevels)
      {
         if (!j.isNull("MP"+i))
           {
                gamedata.MapPins[i] = j.getInt("MP"+i);
           }
         if (!j.isNull("MS"+i))
           {
                gamedata.MapScore[i] = j.getInt("MS"+i);
           }
         if (!j.isNull("MT"+i))
           {
                gamedata.MapType[i] = j.getInt("MT"+i);
           }
         }
   }
}
}


    //============================================================================================
    // CHECK IF A NEIGHBOURING PIECE CAN MATCH
    //============================================================================================
bool isthereaspecialmatch(MVBoard board,int tx,int ty)
{//one to the left
// Returns true as soon as one orthogonal neighbour holds a piece that is active, not under a block
// or overlay, idle, and not empty, poison or a pin. The caller must pass a cell whose neighbours
// lie inside the Spots array, since tx-1, tx+1, ty-1 and ty+1 are indexed without checks.
bool test = false;
  // The coordinates are moved in place. For (5,5) the cells checked are (4,5), (6,5), (5,4) and
  // (5,6), in that order.
  tx--;
   if (board.Spots[tx,ty].active)
   { 
      if (!board.Spots[tx,ty].blockactive)
      {
      if (!board.Spots[tx,ty].overactive)
      {
      if (board.Spots[tx,ty].status == pieceidle)
         {
      if (board.Spots[tx,ty].item != itemempty)
      {
      if (board.Spots[tx,ty].item != itempoison)
      {
      if (board.Spots[tx,ty].item != itempin)
      {
         test = true;
         }
      }
         }
         }
         }
         }
      }
      // Returning early skips the remaining neighbours once one qualifies.
      if (test)
      {
         return test;
      }
//one to the right
      tx+=2;
      if (board.Spots[tx,ty].active)
      {
      if (!board.Spots[tx,ty].blockactive)
      {
      if (!board.Spots[tx,ty].overactive)
      {
      if (board.Spots[tx,ty].status == pieceidle)
      {
      if (board.Spots[tx,ty].item != itemempty)
      {
      if (board.Spots[tx,ty].item != itempoison)
      {
      if (board.Spots[tx,ty].item != itempin)
      {
         test = true;
         }
      }
         }
         }
         }
         }
      }
      if (test)
      {
         return test;
      }
//one above
      tx--; 
      // Stepping back one column and up one row puts the check directly above the original cell,
      // which is why the order of these adjustments matters.
      ty--;
      if (board.Spots[tx,ty].active)
      {
      if (!board.Spots[tx,ty].blockactive)
      {
      if (!board.Spots[tx,ty].overactive)
      {
      if (board.Spots[tx,ty].status == pieceidle)
      {
      if (board.Spots[tx,ty].item != itemempty)
      {
      if (board.Spots[tx,ty].item != itempoison)
      {
      if (board.Spots[tx,ty].item != itempin)
      {
         test = true;
         }
      }
         }
         }
         }
         }
      }
      if (test)
      {
         return test;
      }
//one below
      ty+=2; 
      if (board.Spots[tx,ty].active)
      {
      if (!board.Spots[tx,ty].blockactive)
      {
      if (!board.Spots[tx,ty].overactive)
      {
      if (board.Spots[tx,ty].status == pieceidle)
      {
      if (board.Spots[tx,ty].item != itemempty)
      {
      if (board.Spots[tx,ty].item != itempoison)
      {
      if (board.Spots[tx,ty].item != itempin)
      {
         test = true;
         }
      }
         }
         }
         }
         }
      }
      if (test)
      {
         return test;
      }
      // Reaching here means none of the four neighbours qualified.
      return test;
}

    //============================================================================================
    // START EDITING A NEW LISTED LEVEL
    //============================================================================================
void editlistlevelinfo()
{
    // Closes the listed-level panels, then passes the downloaded board's ID and packed data to the
    // editor unchanged, so the level keeps its own ID.
    deactivatelistlevel();
    deactivatelistlevelinfo();
    
    EditBoard.LevelID = DownloadBoard.LevelID;
    EditBoard.BoardPacked = DownloadBoard.BoardPacked;
 
    initeditor(false,true);
}

    //============================================================================================
    // SHOW THE REMIX INFO PANEL
    //============================================================================================
void initremixinfo()
{
   // Instantiates the remix panel prefab at the touch layer depth, with both button highlights
   // hidden.
   gobjRemix = UnityEngine.Object.Instantiate(Resources.Load("prefab/Remix_Info", typeof(GameObject))) as GameObject;
    gobjRemix.name = "Remix_Info";
    gobjRemix.transform.position = new Vector3(0,0,touchlayer);
    
    GameObject.Find("Remix_Info/Button0/HL").SetActive(false);
    GameObject.Find("Remix_Info/Button1/HL").SetActive(false);

    // The fade component starts a fade-in with all three of its alpha values at zero.
    gobjRemix.GetComponent<HandleFadeWithSpirit>().fadestate = fadestatefadein1;
    gobjRemix.GetComponent<HandleFadeWithSpirit>().fadeBalpha = 0;
    gobjRemix.GetComponent<HandleFadeWithSpirit>().fadeSalpha = 0;
    gobjRemix.GetComponent<HandleFadeWithSpirit>().fadeFalpha = 0;
    // donestate takes the state that was active before this call, so it must be set before
    // gamestate is switched on the next line.
    gobjRemix.GetComponent<HandleFadeWithSpirit>().donestate = gamestate;

    gamestate = gamestateremix;
}

    //============================================================================================
    // HANDLE REMIXING A LISTED LEVEL INTO THE EDITOR
    //============================================================================================
void handleremixboard()
{
    // Unlike editlistlevelinfo, this unpacks the board so its name and creator fields can be read
    // and rewritten before the editor opens.
    deactivatelistlevel();
    deactivatelistlevelinfo();
    
    EditBoard.LevelID = DownloadBoard.LevelID;
    EditBoard.BoardPacked = DownloadBoard.BoardPacked;
    unpackboard(EditBoard);
 
    // The source creator, name and IDs are saved as the remix origin before the lines below
    // overwrite them. Reversing these steps would record the current player as the origin.
    EditBoard.RemixFromName = EditBoard.CreatorName;
    EditBoard.RemixFromLevel = EditBoard.Name;
    EditBoard.RemixFromCID = EditBoard.CreatorID;
    EditBoard.RemixFromLID = EditBoard.LevelID;
    
    // Level ID 0 makes this a new board owned by the current account rather than the listed one. A
    // level named "Maze" becomes "Maze (Remix)".
    EditBoard.LevelID = 0;
    EditBoard.CreatorID = gamedata.AccountID;
    EditBoard.CreatorName = gamedata.UserName;
    EditBoard.Name = EditBoard.Name + " (Remix)";

    touchboard(EditBoard);

    EditBoard.SolveActive = false;

    // Repacking makes BoardPacked carry the changed owner, name, remix origin and solve flag
    // before initeditor uses it.
    packboard(EditBoard,false);
    
    initeditor(false,true);
    
    // The remix cost is charged as a negative coin grant after the editor has been set up.
    givecoins(-RemixCost);
}
    
    //============================================================================================
    // CHECK FOR SCORE ANIMATION GET FREE INDEX
    //============================================================================================
int getscoreindex(){
// Finds a popup slot among the 32 in Scores. It first reuses an allocated but inactive entry, then
// creates a new MVScore in the first null slot, and returns -1 when all 32 are allocated and
// active. The slot is not marked active here.
int i;

for (i=0;i<32;i++)
   {
      if (Scores[i] != null)
      {
      if (Scores[i].active == false)
      {
      break;
      }
      }
   }

// i reaches 32 only when the loop found no reusable entry.
if (i!=32)
{
   return i;
}

// Example: if slots 0 to 4 are allocated and active and slot 5 is null, the first loop ends at 32,
// and this loop creates slot 5 and returns 5.
for (i=0;i<32;i++)
{
   if (Scores[i] == null)
   {
   Scores[i] = new MVScore();
   break;
   }
}

// Every slot is allocated and still active, so no popup can be given out.
if (i==32)
{
return -1;
}

    return i;
}

    //============================================================================================
    // HANDLE SCORE ANIMATION
    //============================================================================================
void handlescores(){
int i;

// Advances each active popup by one frame and destroys its object when its timer runs out. The
// MVScore entry stays allocated so getscoreindex can reuse it.
for (i=0;i<32;i++)
   {
      if (Scores[i] != null)
      {
      if (Scores[i].active)
      {
          // Scale grows by maxscorescale/scaletime per second, so it reaches the cap after
          // scaletime seconds whatever the frame rate.
          Scores[i].scale += (maxscorescale/Scores[i].scaletime)*Time.deltaTime;
             if (Scores[i].scale > maxscorescale)
             {
                 Scores[i].scale = maxscorescale;
             }

         // While the timer is below timerreset - scaletime, alpha falls by 1/(timerreset -
         // scaletime) per second, so a drop of 1 takes exactly the time from that threshold to
         // zero. For example, timerreset 1.5 and scaletime 0.5 give a threshold of 1.0 and a rate
         // of 1 per second.
         if (Scores[i].timer < (Scores[i].timerreset - Scores[i].scaletime))
         {
          Scores[i].alpha -= (1.0f/(Scores[i].timerreset - Scores[i].scaletime))*Time.deltaTime;
         }

         // The upward drift is a fixed 0.25 per frame and is not scaled by deltaTime.
         Scores[i].yc -= 0.25f;
         
         // Fills convx and convy, which the next line reads.
         convertscreentodisplayxy(Scores[i].xc,Scores[i].yc,1);

          Scores[i].gobj.transform.position = new Vector3(convx,convy,Scores[i].zc);
          Scores[i].gobj.transform.localScale	= new Vector3(Scores[i].scale, Scores[i].scale, 1);

          Scores[i].gobjo[0].GetComponent<Renderer>().material.color = new Color(1, 1, 1, Scores[i].alpha);
          Scores[i].gobjo[1].GetComponent<Renderer>().material.color = new Color(1, 1, 1, Scores[i].alpha);
          Scores[i].gobjo[2].GetComponent<Renderer>().material.color = new Color(1, 1, 1, Scores[i].alpha);

            Scores[i].timer -= Time.deltaTime;
            // On expiry only the GameObject is destroyed; clearing active lets getscoreindex hand
            // the entry out again.
            if (Scores[i].timer < 0)
            {
                      Destroy(Scores[i].gobj);
                      Scores[i].gobj = null;
                      Scores[i].active = false;
            }
      }
      }
   }
}

    //============================================================================================
    // HANDLE DESTROYING SCORE ANIMATION
    //============================================================================================
void destroyscores(){
int i;
// Tears down every active popup at once without waiting for its timer, leaving the entries
// allocated and inactive.
for (i=0;i<32;i++)
   {
      if (Scores[i] != null)
      {
      if (Scores[i].active)
      {
                      Destroy(Scores[i].gobj);
                      Scores[i].gobj = null;
                      Scores[i].active = false;
      }
      }
   }
}

    //============================================================================================
    // CHANGE PIECE INTO POISON
    //============================================================================================
void handletransformpiecetopoison(MVBoard board,int tx,int ty)
{
float temp;
   // Runs in two phases. In the grow phase the scale rises by 1 per second up to maxscorescale,
   // where the piece becomes poison and switches to shrinking. In the shrink phase it falls by 1
   // per second back to scale 1, where the piece returns to idle.
   if (board.Spots[tx,ty].miscstatus == miscpoisongrow)
   {
          
          temp = 1;
         board.Spots[tx,ty].miscscale += temp*Time.deltaTime;
         if (board.Spots[tx,ty].miscscale > maxscorescale)
          {
               board.Spots[tx,ty].miscscale = maxscorescale;
               board.Spots[tx,ty].miscstatus = miscpoisonshrink;
               // Item, item type, plus value and texture all switch to poison at the peak of the
               // grow phase.
               board.Spots[tx,ty].item = itempoison;
               board.Spots[tx,ty].itemtype = itemtypepoison;
               board.Spots[tx,ty].itemplus = itempluspoison;
                 setpiecetexture(board,tx,ty,board.Spots[tx,ty].item+board.Spots[tx,ty].itemplus,0,true);
            }

            // rotate by 180 degrees per second around z axis
           board.Spots[tx,ty].miscrotation += 180.0f * Time.deltaTime;
           // Rotation wraps to stay within 0 to 360 degrees; for example, 359 plus 3 becomes 2.
           if (board.Spots[tx,ty].miscrotation >= 360.0f)
           {
            board.Spots[tx,ty].miscrotation -= 360.0f;
           }

          }
       else if (board.Spots[tx,ty].miscstatus == miscpoisonshrink)
       {
          temp = 1;
            board.Spots[tx,ty].miscscale -= temp*Time.deltaTime;

          // rotate by 180 degrees per second around z axis
         board.Spots[tx,ty].miscrotation += 180.0f * Time.deltaTime;
         if (board.Spots[tx,ty].miscrotation >= 360.0f)
         {
            board.Spots[tx,ty].miscrotation -= 360.0f;
         }

         // Reaching 1 restores scale, rotation and state and resets the piece object's rotation,
         // which ends the effect.
         if (board.Spots[tx,ty].miscscale < 1)
         {
            board.Spots[tx,ty].miscscale = 1;
            board.Spots[tx,ty].miscrotation =0;
            board.Spots[tx,ty].miscstatus = miscnone;
            board.Spots[tx,ty].status = pieceidle;
               board.Spots[tx,ty].gobjP.transform.localRotation = Quaternion.identity;
            }

       }
}

    //============================================================================================
    // HANDLE THE EXPLODING AT THE END
    //============================================================================================
void handlespecial3(MVBoard board,int tx,int ty)
{
float temp;
            
      // The piece swells by 0.5 per second. From scale 1.0 it reaches the 1.25 cap after 0.5
      // seconds, then fires once.
      temp = 0.5f;
   
   board.Spots[tx,ty].scale += temp*Time.deltaTime;

   if (board.Spots[tx,ty].scale > 1.25f)
   {
      board.Spots[tx,ty].scale = 1.25f;

      board.Spots[tx,ty].timerset = specialspecialmark2timerseta;
      board.Spots[tx,ty].timer = board.Spots[tx,ty].timerset;
      board.Spots[tx,ty].scrzloc = pieceslayer;
      // Arm creation reads this spot's removal marker and screen position; the spot is deactivated
      // and hidden only after it returns.
      createspecial3explode(board,tx,ty);
      board.Spots[tx,ty].active = false;
         board.Spots[tx,ty].status = pieceidle;
         board.Spots[tx,ty].gobjP.SetActive(false);
      killPUeffects(board,tx,ty);
   }
}

    //============================================================================================
    // CREATE THE 4 EXPLODING ARMS
    //============================================================================================
void createspecial3explode(MVBoard board,int tx,int ty)
{
// addgoop is true only when the spot carries an active removal of the goop kind. The same value is
// passed on to every piece the arms destroy.
int ind;
bool addgoop;
addgoop = false;
if (board.Spots[tx,ty].removeactive)
{
if (board.Spots[tx,ty].remove == removegoopID)
{
addgoop = true;
}
}
// The centre cell is destroyed first, then up to four arms are taken from the Specials pool. An
// arm is skipped when getspecialindex returns -1.
destroypiece(board,tx,ty,(int)(powerflagitems+powerflagblocks),1,addgoop);

//up
      ind = getspecialindex();
   // state selects the direction: 0 up, 2 down, 1 right, 3 left. rotation turns the shared prefab
   // to match.
   if (ind != -1)
   {
      Specials[ind].active = true;
      Specials[ind].status = specialspecial3explode;
         Specials[ind].timer = special3speed;
         Specials[ind].movespeed = special3speed;
         Specials[ind].state = 0;
         // Vertical arms start at stage 1 and horizontal arms at -1, and each cell step adds 2
         // before sweeping. A vertical arm therefore clears 3, 5, 7 cells across successive rows,
         // while a horizontal arm clears 1, 3, 5 cells down successive columns.
         Specials[ind].stage = 1;
      Specials[ind].rotation = 0;
      Specials[ind].distance = texturepieces[0].height;
      Specials[ind].xloc = tx;
      Specials[ind].yloc = ty;
      Specials[ind].addgoop = addgoop;
      
    Specials[ind].alpha = 0.75f;
      Specials[ind].scale = 1.0f;
    
      Specials[ind].xoff = 0;
      Specials[ind].yoff = 0;
      
      Specials[ind].scrxloc = board.Spots[tx,ty].scrxloc;
      Specials[ind].tempxloc = board.Spots[tx,ty].scrxloc;
      Specials[ind].scryloc = board.Spots[tx,ty].scryloc;
      Specials[ind].tempyloc = board.Spots[tx,ty].scryloc;
      // The first target is one piece height above the centre; crossing it moves the arm into the
      // next row.
      Specials[ind].finalyloc = Specials[ind].scryloc - texturepieces[0].height;
      
        Specials[ind].gobj = UnityEngine.Object.Instantiate(Resources.Load("prefab/Special3_Explode", typeof(GameObject))) as GameObject;
         
         // Fills convx and convy for the position set on the following lines.
         convertscreentodisplayxy(Specials[ind].scrxloc,Specials[ind].scryloc,1);
            
         Specials[ind].gobj.transform.position = new Vector3(convx,convy,specialslayer);
      Specials[ind].gobj.transform.localRotation = Quaternion.identity;
      Specials[ind].gobj.transform.Rotate(0,0,Specials[ind].rotation);
    }
//down
      ind = getspecialindex();
   if (ind != -1)
   {
      Specials[ind].active = true;
      Specials[ind].status = specialspecial3explode;
         Specials[ind].timer = special3speed;
         Specials[ind].movespeed = special3speed;
         Specials[ind].state = 2;
         Specials[ind].stage = 1;
      Specials[ind].rotation = 180.0f;
      Specials[ind].distance = texturepieces[0].height;
      Specials[ind].xloc = tx;
      Specials[ind].yloc = ty;
      Specials[ind].addgoop = addgoop;
      
      Specials[ind].alpha = 0.75f;
      Specials[ind].scale = 1.0f;
    
      Specials[ind].xoff = 0;
      Specials[ind].yoff = 0;
      
      Specials[ind].scrxloc = board.Spots[tx,ty].scrxloc;
      Specials[ind].tempxloc = board.Spots[tx,ty].scrxloc;
      Specials[ind].scryloc = board.Spots[tx,ty].scryloc;
      Specials[ind].tempyloc = board.Spots[tx,ty].scryloc;
      Specials[ind].finalyloc = Specials[ind].scryloc + texturepieces[0].height;
      
      Specials[ind].gobj = UnityEngine.Object.Instantiate(Resources.Load("prefab/Special3_Explode", typeof(GameObject))) as GameObject;
      
      convertscreentodisplayxy(Specials[ind].scrxloc,Specials[ind].scryloc,1);
            
      Specials[ind].gobj.transform.position = new Vector3(convx,convy,specialslayer);
      Specials[ind].gobj.transform.localRotation = Quaternion.identity;
      Specials[ind].gobj.transform.Rotate(0,0,Specials[ind].rotation);
   }
//right
      ind = getspecialindex();
   if (ind != -1)
   {
      Specials[ind].active = true;
      Specials[ind].status = specialspecial3explode;
         Specials[ind].timer = special3speed;
         Specials[ind].movespeed = special3speed;
         Specials[ind].state = 1;
         // Starting at -1 makes the first column swept by a horizontal arm only one cell tall.
         Specials[ind].stage = -1;
      Specials[ind].rotation = 270.0f;
      Specials[ind].distance = texturepieces[0].width;
      Specials[ind].xloc = tx;
      Specials[ind].yloc = ty;
      Specials[ind].addgoop = addgoop;
      
    Specials[ind].alpha = 0.75f;
      Specials[ind].scale = 1.0f;
    
      Specials[ind].xoff = 0;
      Specials[ind].yoff = 0;
      
      Specials[ind].scrxloc = board.Spots[tx,ty].scrxloc;
      Specials[ind].tempxloc = board.Spots[tx,ty].scrxloc;
      Specials[ind].scryloc = board.Spots[tx,ty].scryloc;
      Specials[ind].tempyloc = board.Spots[tx,ty].scryloc;
      // Horizontal arms track finalxloc, one piece width to the side, instead of finalyloc.
      Specials[ind].finalxloc = Specials[ind].scrxloc + texturepieces[0].width;
      
      Specials[ind].gobj = UnityEngine.Object.Instantiate(Resources.Load("prefab/Special3_Explode", typeof(GameObject))) as GameObject;
      
      convertscreentodisplayxy(Specials[ind].scrxloc,Specials[ind].scryloc,1);
            
      Specials[ind].gobj.transform.position = new Vector3(convx,convy,specialslayer);
      Specials[ind].gobj.transform.localRotation = Quaternion.identity;
      Specials[ind].gobj.transform.Rotate(0,0,Specials[ind].rotation);
   }
//left
      ind = getspecialindex();
   if (ind != -1)
   {
      Specials[ind].active = true;
      Specials[ind].status = specialspecial3explode;
         Specials[ind].timer = special3speed;
         Specials[ind].movespeed = special3speed;
         Specials[ind].state = 3;
         Specials[ind].stage = -1;
      Specials[ind].rotation = 90.0f;
      Specials[ind].distance = texturepieces[0].width;
      Specials[ind].xloc = tx;
      Specials[ind].yloc = ty;
      Specials[ind].addgoop = addgoop;
      
      Specials[ind].alpha = 0.75f;
      Specials[ind].scale = 1.0f;
    
      Specials[ind].xoff = 0;
      Specials[ind].yoff = 0;
      
      Specials[ind].scrxloc = board.Spots[tx,ty].scrxloc;
      Specials[ind].tempxloc = board.Spots[tx,ty].scrxloc;
      Specials[ind].scryloc = board.Spots[tx,ty].scryloc;
      Specials[ind].tempyloc = board.Spots[tx,ty].scryloc;
      Specials[ind].finalxloc = Specials[ind].scrxloc - texturepieces[0].width;
      
      Specials[ind].gobj = UnityEngine.Object.Instantiate(Resources.Load("prefab/Special3_Explode", typeof(GameObject))) as GameObject;
      
      convertscreentodisplayxy(Specials[ind].scrxloc,Specials[ind].scryloc,1);
            
      Specials[ind].gobj.transform.position = new Vector3(convx,convy,specialslayer);
      Specials[ind].gobj.transform.localRotation = Quaternion.identity;
      Specials[ind].gobj.transform.Rotate(0,0,Specials[ind].rotation);
   }
}

    //============================================================================================
    // HANDLE THE EXPLODING AT THE END PROPERLY NOW
    //============================================================================================
void handlespecial3explode(MVBoard board,int ind)
{
// Moves one explosion arm per frame at distance/movespeed per second, so the arm crosses one cell
// every movespeed seconds.
float temp;
int i,cx;
      if (Specials[ind].state == 0)
      {
   temp = Specials[ind].distance/Specials[ind].movespeed;
      temp *= Time.deltaTime;//scaled by frames per second
      Specials[ind].scryloc -= temp;
      // Passing the target advances the grid row and sets the next target one more piece height
      // on. The arm ends as soon as it leaves rows 1 to 9.
      if (Specials[ind].scryloc < Specials[ind].finalyloc)
      {
      Specials[ind].finalyloc = Specials[ind].scryloc - texturepieces[0].height;
      Specials[ind].yloc--;
         Specials[ind].stage+=2;

         if (Specials[ind].yloc < 1)
         {
             Specials[ind].active = false;
             
              UnityEngine.Object.Destroy(Specials[ind].gobj, 0);
               Specials[ind].gobj = null;
               return;
         }
        
        // The strip is centred on the arm's column. With xloc 5 and stage 3, cx is 5 - 1 = 4 and
        // cells 4, 5 and 6 are hit; at stage 5 the hit cells are 3 to 7.
        cx = Specials[ind].xloc;
        cx -= Specials[ind].stage/2;
        // Cells of the strip that fall outside 1 to 9 are ignored by trydestroypiece, so wide
        // strips near an edge are simply cut short.
        for (i=0;i<Specials[ind].stage;i++)
        {
         trydestroypiece(board,cx+i,Specials[ind].yloc,Specials[ind].addgoop);
         }
      }
      }
      else if (Specials[ind].state == 2)
      {
   temp = Specials[ind].distance/Specials[ind].movespeed;
      temp *= Time.deltaTime;//scaled by frames per second
      Specials[ind].scryloc += temp;
      if (Specials[ind].scryloc > Specials[ind].finalyloc)
      {
      Specials[ind].finalyloc = Specials[ind].scryloc + texturepieces[0].height;
      Specials[ind].yloc++;
         Specials[ind].stage+=2;

         // Leaving row 9 ends the downward arm and destroys its object.
         if (Specials[ind].yloc > 9)
         {
             Specials[ind].active = false;
             
              UnityEngine.Object.Destroy(Specials[ind].gobj, 0);
               Specials[ind].gobj = null;
               return;
         }
        
        cx = Specials[ind].xloc;
        cx -= Specials[ind].stage/2;
        for (i=0;i<Specials[ind].stage;i++)
        {
         trydestroypiece(board,cx+i,Specials[ind].yloc,Specials[ind].addgoop);
         }
      }
      }
      else if (Specials[ind].state == 1)
      {
   temp = Specials[ind].distance/Specials[ind].movespeed;
      temp *= Time.deltaTime;//scaled by frames per second
      Specials[ind].scrxloc += temp;
      if (Specials[ind].scrxloc > Specials[ind].finalxloc)
      {
      Specials[ind].finalxloc = Specials[ind].scrxloc + texturepieces[0].width;
      Specials[ind].xloc++;
         Specials[ind].stage+=2;

         if (Specials[ind].xloc > 9)
         {
             Specials[ind].active = false;
             
              UnityEngine.Object.Destroy(Specials[ind].gobj, 0);
               Specials[ind].gobj = null;
               return;
         }
        
        // Horizontal arms sweep a vertical strip centred on yloc. With yloc 5 and stage 1, 1/2 is
        // 0 in integer division, so only row 5 is hit.
        cx = Specials[ind].yloc;
        cx -= Specials[ind].stage/2;
        for (i=0;i<Specials[ind].stage;i++)
        {
         trydestroypiece(board,Specials[ind].xloc,cx+i,Specials[ind].addgoop);
         }
      }
      }
      else if (Specials[ind].state == 3)
      {
   temp = Specials[ind].distance/Specials[ind].movespeed;
      temp *= Time.deltaTime;//scaled by frames per second
      Specials[ind].scrxloc -= temp;
      if (Specials[ind].scrxloc < Specials[ind].finalxloc)
      {
      Specials[ind].finalxloc = Specials[ind].scrxloc - texturepieces[0].width;
      Specials[ind].xloc--;
         Specials[ind].stage+=2;

         if (Specials[ind].xloc < 1)
         {
             Specials[ind].active = false;
             
              UnityEngine.Object.Destroy(Specials[ind].gobj, 0);
               Specials[ind].gobj = null;
               return;
         }
        
        cx = Specials[ind].yloc;
        cx -= Specials[ind].stage/2;
        for (i=0;i<Specials[ind].stage;i++)
        {
         trydestroypiece(board,Specials[ind].xloc,cx+i,Specials[ind].addgoop);
         }
      }
      }
}

    //============================================================================================
    // TRY TO DESTROY A PIECE - DON'T MIND IF YOU CANT
    //============================================================================================
void trydestroypiece(MVBoard board,int tx,int ty,bool addgoop)
{
   // Coordinates outside 1 to 9 return without action, which lets arm strips extend past the board
   // edge without indexing outside that range.
   if (tx<1)
   {
      return;
   }
   if (ty<1)
   {
      return;
   }
   if (tx>9)
   {
      return;
   }
   if (ty>9)
   {
      return;
   }
   // Every in-range cell reaches destroypiece. Only a piece that is active, idle and free of block
   // and overlay first goes through checktriggerspecialpieces, so covered or busy cells are hit
   // without setting off their special.
   if (board.Spots[tx,ty].active)
  {
  if (board.Spots[tx,ty].status == pieceidle)
   {
   if (!board.Spots[tx,ty].blockactive)
   {
   if (!board.Spots[tx,ty].overactive)
   {
     checktriggerspecialpieces(board,tx,ty,addgoop);

     destroypiece(board,tx,ty,(int)(powerflagitems+powerflagblocks),1,addgoop);

      }
      else
    {
    destroypiece(board,tx,ty,(int)(powerflagitems+powerflagblocks),1,addgoop);
   }
    }
    else
      {

      destroypiece(board,tx,ty,(int)(powerflagitems+powerflagblocks),1,addgoop);
      }
      }
      }
      else
    {

   destroypiece(board,tx,ty,(int)(powerflagitems+powerflagblocks),1,addgoop);
   }
}

    //============================================================================================
    // HANDLE EXPLODING AT THE END EXPLOSIVE DELUXE
    //============================================================================================
void handlespecial3explode(MVBoard board,int sx,int sy)
{
// Picked by its (board, x, y) signature rather than the (board, index) arm handler above. Clears
// the board in one call: every active, idle, unblocked spot in the 11 by 11 array is triggered,
// destroyed, then set inactive as nopiece with its object hidden.
int tx,ty;
   bool addgoop;
   addgoop = false;
   if (board.Spots[sx,sy].removeactive)
   {
   if (board.Spots[sx,sy].remove == removegoopID)
   {
   addgoop = true;
   }
   }

   // The source spot is reset to idle and basic first, so the sweep below treats it like any other
   // idle piece if it is still active.
   board.Spots[sx,sy].status = pieceidle;
      board.Spots[sx,sy].item = itembasic;
   
   for (tx = 0; tx < 11; tx++)
    {
         for (ty = 0; ty < 11; ty++)
      {
         if (board.Spots[tx,ty].active)
   {   
         if ((board.Spots[tx,ty].status == pieceidle)&&(!board.Spots[tx,ty].blockactive))
         {          
                 checktriggerspecialpieces(board,tx,ty,addgoop);
               // Status is set back to idle after triggering, so destroypiece sees an idle piece
               // even if the trigger changed it.
               board.Spots[tx,ty].status = pieceidle;
           destroypiece(board,tx,ty,(int)(powerflagitems+powerflagblocks),1,addgoop);
         board.Spots[tx,ty].active = false;
         board.Spots[tx,ty].status = nopiece;
         board.Spots[tx,ty].gobjP.SetActive(false);
               killPUeffects(board,tx,ty);          
                 }
                 }
        }
    }
}

    //============================================================================================
    // HANDLE COUNTDOWN
    //============================================================================================
void handlespecial4(MVBoard board,int tx,int ty)
{
float temp;
            
      // Uses the same 0.5 per second swell to 1.25 as handlespecial3, but on firing it converts
      // pieces instead of launching arms.
      temp = 0.5f;
   
   board.Spots[tx,ty].scale += temp*Time.deltaTime;

   if (board.Spots[tx,ty].scale > 1.25f)
   {
      board.Spots[tx,ty].scale = 1.25f;

      board.Spots[tx,ty].timerset = specialspecialmark2timerseta;
      board.Spots[tx,ty].timer = board.Spots[tx,ty].timerset;
      board.Spots[tx,ty].scrzloc = pieceslayer;
      // Conversion reads this spot's itemextra and removal marker.
      createspecial4explode(board,tx,ty);
      board.Spots[tx,ty].active = false;
         board.Spots[tx,ty].status = pieceidle;
         board.Spots[tx,ty].gobjP.SetActive(false);
      killPUeffects(board,tx,ty);
   }
}

    //============================================================================================
    // TURN ALL BASIC PIECES INTO THE SPECIAL 4'S ITEM
    //============================================================================================
void createspecial4explode(MVBoard board,int sx,int sy)
{
// Recolours every active, idle, unblocked spot whose item is below 8 to this spot's itemextra,
// then refreshes its texture from item plus itemplus. When addgoop is set, converted spots with an
// open wall also get goop.
int tx,ty;
   bool addgoop;
   addgoop = false;
   if (board.Spots[sx,sy].removeactive)
   {
   if (board.Spots[sx,sy].remove == removegoopID)
   {
   addgoop = true;
   }
   }

   board.Spots[sx,sy].status = pieceidle;
      // Only item and status are reset here; itemextra is left untouched because the loop below
      // reads it as the target item.
      board.Spots[sx,sy].item = itembasic;

   for (tx = 0; tx < 11; tx++)
    {
         for (ty = 0; ty < 11; ty++)
      {
         if (board.Spots[tx,ty].active)
       {   
         if (board.Spots[tx,ty].status == pieceidle)
      {
         if (!board.Spots[tx,ty].blockactive)
         {
         if (board.Spots[tx,ty].item < 8)
         {
                  board.Spots[tx,ty].item = board.Spots[sx,sy].itemextra;
                setpiecetexture(board,tx,ty,board.Spots[tx,ty].item+board.Spots[tx,ty].itemplus,0,true);
                       // Goop is added only where the wall is open, and only when the source
                       // carried the goop removal.
                       if (board.Spots[tx,ty].wall == wallisopen)
                       {
                          if (addgoop)
                          {
                              addgooptopiece(board,tx,ty);
                          }
                       }
             }
          }
       }
       }
          }
    }
}
}
