/*
 * Turns a swap of two adjacent board pieces into a combined power-up effect. triggermerge compares
 * the two pieces and sends the pair to exactly one mergePU handler, or to none. The line and
 * explode handlers take free slots from the shared Specials pool, place effect objects at the
 * target spot, score it, destroy the piece there and reset the moved piece. The special1 and
 * special2 handlers instead turn the target spot into an exploding special that remembers the
 * partner piece it was merged with. convertscreentodisplayxy leaves its result in the convx and
 * convy fields, and the next line reads them.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener {
 
 /// <summary>
 /// Merges the piece at (tx,ty) into its neighbour at (tx+xplus,ty+yplus), so xplus and yplus are
 /// expected to be a one-step offset inside the board. The checks run in a fixed order and the
 /// first match returns, so pairs of two specials are caught before the single-special and
 /// line/explode cases. If no rule matches, only mademove and usemove take effect.
 /// </summary>
 private void triggermerge (MVBoard board, int tx, int ty, int xplus, int yplus)
 {
  mademove=true;
  
  // Goop is carried only when the target spot has an active remove layer whose kind is
  // removegoopID. The flag is saved here and passed to whichever handler runs below.
  bool tempaddgoop=false;
  if (board.Spots[tx+xplus,ty+yplus].removeactive==true && 
    board.Spots[tx+xplus,ty+yplus].remove==removegoopID) {tempaddgoop=true;}
  // A move is used up as soon as a merge is attempted, before the pair is checked, so a swap that
  // matches no rule still costs a move.
  usemove (board);
  
  // Two identical specials go to their own handlers (special3 for two special1s, special4 for two
  // special2s). Both item and itemtype must match on each spot.
  if (board.Spots[tx,ty].item==itemspecial1 && board.Spots[tx,ty].itemtype==itemtypespecial1 &&
   board.Spots[tx+xplus,ty+yplus].item==itemspecial1 && board.Spots[tx+xplus,ty+yplus].itemtype==itemtypespecial1 ) {
    mergePUspecial3 (board,tx,ty,(tx+xplus),(ty+yplus),tempaddgoop); return;
   }
   
  if (board.Spots[tx,ty].item==itemspecial2 && board.Spots[tx,ty].itemtype==itemtypespecial2 &&
   board.Spots[tx+xplus,ty+yplus].item==itemspecial2 && board.Spots[tx+xplus,ty+yplus].itemtype==itemtypespecial2 ) {
    mergePUspecial4 (board,tx,ty,(tx+xplus),(ty+yplus),tempaddgoop); return;
   }
   
  // A special1 next to a special2 goes to mergePUspecial5 in either order, so both orders are
  // listed.
  if (board.Spots[tx,ty].item==itemspecial1 && board.Spots[tx,ty].itemtype==itemtypespecial1 &&
   board.Spots[tx+xplus,ty+yplus].item==itemspecial2 && board.Spots[tx+xplus,ty+yplus].itemtype==itemtypespecial2 ) {
    mergePUspecial5 (board,tx,ty,(tx+xplus),(ty+yplus),tempaddgoop); return;
   }
   
  if (board.Spots[tx,ty].item==itemspecial2 && board.Spots[tx,ty].itemtype==itemtypespecial2 &&
   board.Spots[tx+xplus,ty+yplus].item==itemspecial1 && board.Spots[tx+xplus,ty+yplus].itemtype==itemtypespecial1 ) {
    mergePUspecial5 (board,tx,ty,(tx+xplus),(ty+yplus),tempaddgoop); return;
   }
   
  // A special1 paired with any piece whose item is below 8 goes to mergePUspecial1 with sound 14.
  // The partner's itemtype is not checked here, so line and explode pieces also take this path.
  // The reverse order comes next.
  if (board.Spots[tx,ty].item==itemspecial1 && board.Spots[tx,ty].itemtype==itemtypespecial1 &&
   board.Spots[tx+xplus,ty+yplus].item<8) {
    playsound(14);
    mergePUspecial1 (board,tx,ty,(tx+xplus),(ty+yplus),tempaddgoop); return;
   }
   
  if (board.Spots[tx,ty].item<8 &&
   board.Spots[tx+xplus,ty+yplus].item==itemspecial1 && board.Spots[tx+xplus,ty+yplus].itemtype==itemtypespecial1) {
    playsound(14);
    mergePUspecial1 (board,tx,ty,(tx+xplus),(ty+yplus),tempaddgoop); return;
   } 
   
   
  if (board.Spots[tx,ty].item==itemspecial2 && board.Spots[tx,ty].itemtype==itemtypespecial2 &&
   board.Spots[tx+xplus,ty+yplus].item<8) {
    playsound(15);
    mergePUspecial2 (board,tx,ty,(tx+xplus),(ty+yplus),tempaddgoop); return;
   }
   
  if (board.Spots[tx,ty].item<8 &&
   board.Spots[tx+xplus,ty+yplus].item==itemspecial2 && board.Spots[tx+xplus,ty+yplus].itemtype==itemtypespecial2) {
    playsound(15);
    mergePUspecial2 (board,tx,ty,(tx+xplus),(ty+yplus),tempaddgoop); return;
   } 
    
  // Two line pieces merge whatever their direction: any mix of LR and UD reaches mergePUline.
  if (board.Spots[tx,ty].item<=8 && 
   (board.Spots[tx,ty].itemtype==itemtypelineLR || board.Spots[tx,ty].itemtype==itemtypelineUD) && 
   board.Spots[tx+xplus,ty+yplus].item<=8 && 
   (board.Spots[tx+xplus,ty+yplus].itemtype==itemtypelineLR || board.Spots[tx+xplus,ty+yplus].itemtype==itemtypelineUD)) {
    mergePUline (board,tx,ty,(tx+xplus),(ty+yplus),tempaddgoop); return;
   }
   
  // Two explode pieces give the big explosion in mergePUexplode.
  if (board.Spots[tx,ty].item<=8 && board.Spots[tx,ty].itemtype==itemtypeexplode &&
   board.Spots[tx+xplus,ty+yplus].item<=8 && board.Spots[tx+xplus,ty+yplus].itemtype==itemtypeexplode) {
    mergePUexplode (board,tx,ty,(tx+xplus),(ty+yplus),tempaddgoop); return;
   }
  
   
  // An explode piece with a line piece goes to mergePUlineexplode in either order.
  if (board.Spots[tx,ty].item<=8 && board.Spots[tx,ty].itemtype==itemtypeexplode &&
   board.Spots[tx+xplus,ty+yplus].item<=8 && 
   (board.Spots[tx+xplus,ty+yplus].itemtype==itemtypelineLR || board.Spots[tx+xplus,ty+yplus].itemtype==itemtypelineUD)) {
    mergePUlineexplode (board,tx,ty,(tx+xplus),(ty+yplus),tempaddgoop); return;
   }
    
  if (board.Spots[tx,ty].item<=8 && 
   (board.Spots[tx,ty].itemtype==itemtypelineLR || board.Spots[tx,ty].itemtype==itemtypelineUD) &&
   board.Spots[tx+xplus,ty+yplus].item<=8 && board.Spots[tx+xplus,ty+yplus].itemtype==itemtypeexplode) {
    mergePUlineexplode (board,tx,ty,(tx+xplus),(ty+yplus),tempaddgoop); return;
   }
 }
 
 

 
  
 /// <summary>
 /// Spawns four snake heads at the target spot, one each going left, right, up and down. Each calls
 /// getspecialindex on its own, so a nearly full Specials pool can leave some directions without a
 /// head. The target piece is then destroyed and the moved piece reset.
 /// </summary>
 private void mergePUline (MVBoard board,int matchx1,int matchy1,int matchx2,int matchy2,bool addgoop)
 {
  int specialindex;
  // getspecialindex returns -1 when no slot is free, and in that case this direction is skipped.
  specialindex=getspecialindex();
  if (specialindex!=-1) { //A Free Object
   Specials[specialindex].active=true;
   // The status picks the direction, and the final position is one piece width or height from the
   // start on that axis.
   Specials[specialindex].status=speciallineleft;
   Specials[specialindex].alive=specialsnakealive;
   Specials[specialindex].movespeed=speciallinemovespeed;
   Specials[specialindex].xloc=matchx2;
   Specials[specialindex].yloc=matchy2;
   Specials[specialindex].addgoop=addgoop;
   //Size start for Undercover start
   Specials[specialindex].alpha=0.25f;
   Specials[specialindex].scale=0.10f;
   //off screen info, start at 0 and can over shoot
   Specials[specialindex].xoff=speciallineoff;
   // The left-moving head starts at +speciallineoff on x. The right head uses -speciallineoff, and
   // up and down do the same on y.
   Specials[specialindex].yoff=0;
   //location info
   Specials[specialindex].scrxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].tempxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].scryloc=board.Spots[matchx2,matchy2].scryloc;
   Specials[specialindex].tempyloc=board.Spots[matchx2,matchy2].scryloc;
   // Left ends one piece width before the start, e.g. scrxloc 300 and width 64 give finalxloc 236.
   Specials[specialindex].finalxloc=Specials[specialindex].scrxloc-texturepieces[0].width;
   
   // Each head is a new instance of a prefab loaded from Resources and is kept in gobj.
   Specials[specialindex].gobj=Instantiate(Resources.Load("prefab/Snakehead_Left", typeof(GameObject))) as GameObject;
   // The screen coordinates are converted into convx and convy, which the next line reads to place
   // the object on the specials layer.
   convertscreentodisplayxy(Specials[specialindex].scrxloc,Specials[specialindex].scryloc,1.0f);
   Specials[specialindex].gobj.transform.position=new Vector3 (convx,convy,specialslayer); 
   // Only the left head's slot triggers the score popup and sound 1. If that slot is not found,
   // neither happens, even when the other heads spawn.
   createscorepopup (board,matchx2,matchy2,usesnakesnakescore,board.Mult,true);
   playsound(1);
  }

  specialindex=getspecialindex();
  if (specialindex!=-1) { //A Free Object
   Specials[specialindex].active=true;
   Specials[specialindex].status=speciallineright;
   Specials[specialindex].alive=specialsnakealive;
   Specials[specialindex].movespeed=speciallinemovespeed;
   Specials[specialindex].xloc=matchx2;
   Specials[specialindex].yloc=matchy2;
   Specials[specialindex].addgoop=addgoop;
   //Size start for Undercover start
   Specials[specialindex].alpha=0.25f;
   Specials[specialindex].scale=0.10f;
   //off screen info, start at 0 and can over shoot
   Specials[specialindex].xoff=-speciallineoff;
   Specials[specialindex].yoff=0;
   //location info
   Specials[specialindex].scrxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].tempxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].scryloc=board.Spots[matchx2,matchy2].scryloc;
   Specials[specialindex].tempyloc=board.Spots[matchx2,matchy2].scryloc;
   // Right ends one piece width past the start, e.g. 300 + 64 gives 364.
   Specials[specialindex].finalxloc=Specials[specialindex].scrxloc+texturepieces[0].width;
   
   Specials[specialindex].gobj=Instantiate(Resources.Load("prefab/Snakehead_Right", typeof(GameObject))) as GameObject;
   convertscreentodisplayxy(Specials[specialindex].scrxloc,Specials[specialindex].scryloc,1.0f);
   Specials[specialindex].gobj.transform.position=new Vector3 (convx,convy,specialslayer); 
  }

  specialindex=getspecialindex();
  if (specialindex!=-1) { //A Free Object
   Specials[specialindex].active=true;
   Specials[specialindex].status=speciallineup;
   Specials[specialindex].alive=specialsnakealive;
   Specials[specialindex].movespeed=speciallinemovespeed;
   Specials[specialindex].xloc=matchx2;
   Specials[specialindex].yloc=matchy2;
   Specials[specialindex].addgoop=addgoop;
   //Size start for Undercover start
   Specials[specialindex].alpha=0.25f;
   Specials[specialindex].scale=0.10f;
   //off screen info, start at 0 and can over shoot
   Specials[specialindex].xoff=0;
   Specials[specialindex].yoff=speciallineoff;
   //location info
   Specials[specialindex].scrxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].tempxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].scryloc=board.Spots[matchx2,matchy2].scryloc;
   Specials[specialindex].tempyloc=board.Spots[matchx2,matchy2].scryloc;
   // Up ends one piece height above, since y is reduced by the height of texturepieces[0].
   Specials[specialindex].finalyloc=Specials[specialindex].scryloc-texturepieces[0].height;
   
   Specials[specialindex].gobj=Instantiate(Resources.Load("prefab/Snakehead_Up", typeof(GameObject))) as GameObject;
   convertscreentodisplayxy(Specials[specialindex].scrxloc,Specials[specialindex].scryloc,1.0f);
   Specials[specialindex].gobj.transform.position=new Vector3 (convx,convy,specialslayer); 
  }

  specialindex=getspecialindex();
  if (specialindex!=-1) { //A Free Object
   Specials[specialindex].active=true;
   Specials[specialindex].status=speciallinedown;
   Specials[specialindex].alive=specialsnakealive;
   Specials[specialindex].movespeed=speciallinemovespeed;
   Specials[specialindex].xloc=matchx2;
   Specials[specialindex].yloc=matchy2;
   Specials[specialindex].addgoop=addgoop;
   //Size start for Undercover start
   Specials[specialindex].alpha=0.25f;
   Specials[specialindex].scale=0.10f;
   //off screen info, start at 0 and can over shoot
   Specials[specialindex].xoff=0;
   Specials[specialindex].yoff=-speciallineoff;
   //location info
   Specials[specialindex].scrxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].tempxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].scryloc=board.Spots[matchx2,matchy2].scryloc;
   Specials[specialindex].tempyloc=board.Spots[matchx2,matchy2].scryloc;
   // Down ends one piece height below, since the height of texturepieces[0] is added to y.
   Specials[specialindex].finalyloc=Specials[specialindex].scryloc+texturepieces[0].height;
   
   Specials[specialindex].gobj=Instantiate(Resources.Load("prefab/Snakehead_Down", typeof(GameObject))) as GameObject;
   convertscreentodisplayxy(Specials[specialindex].scrxloc,Specials[specialindex].scryloc,1.0f);
   Specials[specialindex].gobj.transform.position=new Vector3 (convx,convy,specialslayer); 
  }

//Create effect, and then DESTROY pieces under the effect for points
  
  destroypiece (board,matchx2,matchy2,powerflagitems+powerflagblocks,1,addgoop);
  
  // The target piece has just been destroyed. The moved piece at matchx1 now goes back to its
  // saved screen position, becomes a basic piece in a timed delay state, is hidden, and loses its
  // power-up effects.
  board.Spots[matchx1,matchy1].scrxloc=board.Spots[matchx1,matchy1].oldxloc;
  board.Spots[matchx1,matchy1].scryloc=board.Spots[matchx1,matchy1].oldyloc;
  board.Spots[matchx1,matchy1].status=piecedelay;
  board.Spots[matchx1,matchy1].itemtype=itemtypebasic;
  board.Spots[matchx1,matchy1].timer=piecedelaytimeset;
  board.Spots[matchx1,matchy1].marked=0;
  // Only the display object is hidden here. The spot itself stays in the grid, in the piecedelay
  // state.
  board.Spots[matchx1,matchy1].gobjP.SetActive(false);
  killPUeffects (board,matchx1,matchy1);
 }

 /// <summary>
 /// Places one big explosion effect for two merged explode pieces, scores it, destroys the target
 /// piece and resets the moved one. If no special slot is free, no effect, popup or sound appears,
 /// but the destroy and reset still run.
 /// </summary>
 private void mergePUexplode (MVBoard board,int matchx1,int matchy1,int matchx2,int matchy2,bool addgoop)
 {
//5x5 Created Here
  int specialindex=getspecialindex();
  if (specialindex!=-1) { //A Free Object
   Specials[specialindex].active=true;
   // specialexplodebig uses timer rather than movespeed and alive, so its timing comes from
   // specialexplodemovespeed.
   Specials[specialindex].status=specialexplodebig;
   Specials[specialindex].timer=specialexplodemovespeed;
   Specials[specialindex].xloc=matchx2;
   Specials[specialindex].yloc=matchy2;
   Specials[specialindex].addgoop=addgoop;
   //location info
   Specials[specialindex].scrxloc=board.Spots[matchx1,matchy2].scrxloc;
   Specials[specialindex].scryloc=board.Spots[matchx1,matchy2].scryloc;
   Specials[specialindex].finalyloc=Specials[specialindex].scryloc+texturepieces[0].height;
   
   // The effect is placed on bomblayer, not on specialslayer as the snake heads are.
   Specials[specialindex].gobj=Instantiate(Resources.Load("effects/5x", typeof(GameObject))) as GameObject;
   convertscreentodisplayxy(Specials[specialindex].scrxloc,Specials[specialindex].scryloc,1.0f);
   Specials[specialindex].gobj.transform.position=new Vector3 (convx,convy,bomblayer); 
   // Scored with the skull-and-skull value at the board's current multiplier.
   createscorepopup (board,matchx2,matchy2,useskullskullscore,board.Mult,true);
   playsound(soundiddoubleskull);
  }
  // Runs even when no slot was free, so the piece at the target is destroyed whether or not the
  // effect appeared.
  destroypiece (board,matchx2,matchy2,powerflagitems+powerflagblocks,1,addgoop);
  
  // The same reset as in the other handlers: the moved piece returns to its old screen position
  // and waits in piecedelay as a basic piece.
  board.Spots[matchx1,matchy1].scrxloc=board.Spots[matchx1,matchy1].oldxloc;
  board.Spots[matchx1,matchy1].scryloc=board.Spots[matchx1,matchy1].oldyloc;
  board.Spots[matchx1,matchy1].status=piecedelay;
  board.Spots[matchx1,matchy1].itemtype=itemtypebasic;
  board.Spots[matchx1,matchy1].timer=piecedelaytimeset;
  board.Spots[matchx1,matchy1].marked=0;
  board.Spots[matchx1,matchy1].gobjP.SetActive(false);
  killPUeffects (board,matchx1,matchy1);
 }
 
 /// <summary>
 /// Merges a line piece with an explode piece. It builds the four snake heads of mergePUline and a
 /// small explosion, using five separate pool slots in all. Scoring and sound 1 again depend on the
 /// left head's slot, and the explosion adds sound 2 when its slot is free.
 /// </summary>
 private void mergePUlineexplode (MVBoard board,int matchx1,int matchy1,int matchx2,int matchy2,bool addgoop)
 {
  int specialindex;
  specialindex=getspecialindex();
  if (specialindex!=-1) { //A Free Object
   Specials[specialindex].active=true;
   Specials[specialindex].status=speciallineleft;
   Specials[specialindex].alive=specialsnakealive;
   Specials[specialindex].movespeed=speciallinemovespeed;
   Specials[specialindex].xloc=matchx2;
   Specials[specialindex].yloc=matchy2;
   Specials[specialindex].addgoop=addgoop;
   //Size start for Undercover start
   Specials[specialindex].alpha=0.25f;
   Specials[specialindex].scale=0.10f;
   //off screen info, start at 0 and can over shoot
   Specials[specialindex].xoff=speciallineoff;
   Specials[specialindex].yoff=0;
   //location info
   Specials[specialindex].scrxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].tempxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].scryloc=board.Spots[matchx2,matchy2].scryloc;
   Specials[specialindex].tempyloc=board.Spots[matchx2,matchy2].scryloc;
   Specials[specialindex].finalxloc=Specials[specialindex].scrxloc-texturepieces[0].width;
   
   Specials[specialindex].gobj=Instantiate(Resources.Load("prefab/Snakehead_Left", typeof(GameObject))) as GameObject;
   convertscreentodisplayxy(Specials[specialindex].scrxloc,Specials[specialindex].scryloc,1.0f);
   Specials[specialindex].gobj.transform.position=new Vector3 (convx,convy,specialslayer); 
   // The popup uses the snake-and-skull score, not the snake-and-snake value used by mergePUline.
   createscorepopup (board,matchx2,matchy2,usesnakeskullscore,board.Mult,true);
   playsound(1);
  }

  specialindex=getspecialindex();
  if (specialindex!=-1) { //A Free Object
   Specials[specialindex].active=true;
   Specials[specialindex].status=speciallineright;
   Specials[specialindex].alive=specialsnakealive;
   Specials[specialindex].movespeed=speciallinemovespeed;
   Specials[specialindex].xloc=matchx2;
   Specials[specialindex].yloc=matchy2;
   Specials[specialindex].addgoop=addgoop;
   //Size start for Undercover start
   Specials[specialindex].alpha=0.25f;
   Specials[specialindex].scale=0.10f;
   //off screen info, start at 0 and can over shoot
   Specials[specialindex].xoff=-speciallineoff;
   Specials[specialindex].yoff=0;
   //location info
   Specials[specialindex].scrxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].tempxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].scryloc=board.Spots[matchx2,matchy2].scryloc;
   Specials[specialindex].tempyloc=board.Spots[matchx2,matchy2].scryloc;
   Specials[specialindex].finalxloc=Specials[specialindex].scrxloc+texturepieces[0].width;
   
   Specials[specialindex].gobj=Instantiate(Resources.Load("prefab/Snakehead_Right", typeof(GameObject))) as GameObject;
   convertscreentodisplayxy(Specials[specialindex].scrxloc,Specials[specialindex].scryloc,1.0f);
   Specials[specialindex].gobj.transform.position=new Vector3 (convx,convy,specialslayer); 
  }

  specialindex=getspecialindex();
  if (specialindex!=-1) { //A Free Object
   Specials[specialindex].active=true;
   Specials[specialindex].status=speciallineup;
   Specials[specialindex].alive=specialsnakealive;
   Specials[specialindex].movespeed=speciallinemovespeed;
   Specials[specialindex].xloc=matchx2;
   Specials[specialindex].yloc=matchy2;
   Specials[specialindex].addgoop=addgoop;
   //Size start for Undercover start
   Specials[specialindex].alpha=0.25f;
   Specials[specialindex].scale=0.10f;
   //off screen info, start at 0 and can over shoot
   Specials[specialindex].xoff=0;
   Specials[specialindex].yoff=speciallineoff;
   //location info
   Specials[specialindex].scrxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].tempxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].scryloc=board.Spots[matchx2,matchy2].scryloc;
   Specials[specialindex].tempyloc=board.Spots[matchx2,matchy2].scryloc;
   Specials[specialindex].finalyloc=Specials[specialindex].scryloc-texturepieces[0].height;
   
   Specials[specialindex].gobj=Instantiate(Resources.Load("prefab/Snakehead_Up", typeof(GameObject))) as GameObject;
   convertscreentodisplayxy(Specials[specialindex].scrxloc,Specials[specialindex].scryloc,1.0f);
   Specials[specialindex].gobj.transform.position=new Vector3 (convx,convy,specialslayer); 
  }

  specialindex=getspecialindex();
  if (specialindex!=-1) { //A Free Object
   Specials[specialindex].active=true;
   Specials[specialindex].status=speciallinedown;
   Specials[specialindex].alive=specialsnakealive;
   Specials[specialindex].movespeed=speciallinemovespeed;
   Specials[specialindex].xloc=matchx2;
   Specials[specialindex].yloc=matchy2;
   Specials[specialindex].addgoop=addgoop;
   //Size start for Undercover start
   Specials[specialindex].alpha=0.25f;
   Specials[specialindex].scale=0.10f;
   //off screen info, start at 0 and can over shoot
   Specials[specialindex].xoff=0;
   Specials[specialindex].yoff=-speciallineoff;
   //location info
   Specials[specialindex].scrxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].tempxloc=board.Spots[matchx2,matchy2].scrxloc;
   Specials[specialindex].scryloc=board.Spots[matchx2,matchy2].scryloc;
   Specials[specialindex].tempyloc=board.Spots[matchx2,matchy2].scryloc;
   Specials[specialindex].finalyloc=Specials[specialindex].scryloc+texturepieces[0].height;
   
   Specials[specialindex].gobj=Instantiate(Resources.Load("prefab/Snakehead_Down", typeof(GameObject))) as GameObject;
   convertscreentodisplayxy(Specials[specialindex].scrxloc,Specials[specialindex].scryloc,1.0f);
   Specials[specialindex].gobj.transform.position=new Vector3 (convx,convy,specialslayer); 
  }

//3x Created Here
  specialindex=getspecialindex();
  // The small explosion takes the fifth slot. If the pool ran out earlier, this part may be the
  // only one missing.
  if (specialindex!=-1) { //A Free Object
   Specials[specialindex].active=true;
   // specialexplode is the smaller status, next to specialexplodebig in mergePUexplode. It also
   // runs on timer.
   Specials[specialindex].status=specialexplode;
   Specials[specialindex].timer=specialexplodemovespeed;
   Specials[specialindex].xloc=matchx2;
   Specials[specialindex].yloc=matchy2;
   Specials[specialindex].addgoop=addgoop;
   //location info
   Specials[specialindex].scrxloc=board.Spots[matchx1,matchy2].scrxloc;
   Specials[specialindex].scryloc=board.Spots[matchx1,matchy2].scryloc;
   Specials[specialindex].finalyloc=Specials[specialindex].scryloc+texturepieces[0].height;
   
   Specials[specialindex].gobj=Instantiate(Resources.Load("effects/3x", typeof(GameObject))) as GameObject;
   convertscreentodisplayxy(Specials[specialindex].scrxloc,Specials[specialindex].scryloc,1.0f);
   Specials[specialindex].gobj.transform.position=new Vector3 (convx,convy,bomblayer); 
   // Sound 2 plays only when the explosion slot was found, independent of the snake-head sound.
   playsound(2);
  }
  // The destroy and reset below are the same as in mergePUline, so the target is cleared even if
  // no special spawned.
  destroypiece (board,matchx2,matchy2,powerflagitems+powerflagblocks,1,addgoop);
  
  board.Spots[matchx1,matchy1].scrxloc=board.Spots[matchx1,matchy1].oldxloc;
  board.Spots[matchx1,matchy1].scryloc=board.Spots[matchx1,matchy1].oldyloc;
  board.Spots[matchx1,matchy1].status=piecedelay;
  board.Spots[matchx1,matchy1].itemtype=itemtypebasic;
  board.Spots[matchx1,matchy1].timer=piecedelaytimeset;
  board.Spots[matchx1,matchy1].marked=0;
  board.Spots[matchx1,matchy1].gobjP.SetActive(false);
  killPUeffects (board,matchx1,matchy1);
 }

 /// <summary>
 /// Turns the target spot into an exploding special1 that remembers the piece it was merged with.
 /// The addgoop flag is accepted but not read here.
 /// </summary>
 private void mergePUspecial1 (MVBoard board,int matchx1,int matchy1,int matchx2,int matchy2,bool addgoop)
 {
  // The moved piece returns to its saved screen position before any swap, so the display point
  // belongs to the grid spot again.
  board.Spots[matchx1,matchy1].scrxloc=board.Spots[matchx1,matchy1].oldxloc;
  board.Spots[matchx1,matchy1].scryloc=board.Spots[matchx1,matchy1].oldyloc;
 
//Trade Places if still special, shift display point, don't affect anything else
 if (board.Spots[matchx1,matchy1].item==itemspecial1 && board.Spots[matchx1,matchy1].itemtype==itemtypespecial1)
   {
    // If the special1 is still at matchx1, it was the piece that moved, so the two spots are
    // traded through a scratch MVSpot. The special then sits at matchx2 and the partner at
    // matchx1. Three copies are needed so neither spot's data is overwritten before it is saved.
    MVSpot tempspot=new MVSpot();
    board.Spots[matchx2,matchy2].limitswapcopyto(tempspot);
    board.Spots[matchx1,matchy1].limitswapcopyto(board.Spots[matchx2,matchy2]);
    tempspot.limitswapcopyto(board.Spots[matchx1,matchy1]);
   }
    
 // Scored at the target spot, where the special now sits in both swap orders.
 createscorepopup (board,matchx2,matchy2,usespecial1score,board.Mult,true);
 // The status change starts the special's explode sequence. Substatus and pulse are zeroed so it
 // begins from its first step.
 board.Spots[matchx2,matchy2].status=piecedestroyerexplode;
 board.Spots[matchx2,matchy2].substatus=0;
 board.Spots[matchx2,matchy2].pulse=0;
//Push it more away so regardless of launching at same place, gets behind volume shifter
 board.Spots[matchx2,matchy2].gobjP.transform.position=new Vector3 (convx,convy,specialslayer-10f); 
 // matchitem defaults to -1. It stays -1 when the partner is not basic, line or explode, for
 // example another special.
 board.Spots[matchx2,matchy2].matchitem=-1;
 if (matchx1==-1 || matchy1==-1) {return;}
  // Because of the swap above, matchx1 now holds the partner piece. A basic partner is copied with
  // its own type, plus and extra.
  if (board.Spots[matchx1,matchy1].itemtype==itemtypebasic)
   {
    board.Spots[matchx2,matchy2].matchitem=board.Spots[matchx1,matchy1].item;
    board.Spots[matchx2,matchy2].matchtype=board.Spots[matchx1,matchy1].itemtype;
    board.Spots[matchx2,matchy2].matchplus=board.Spots[matchx1,matchy1].itemplus;
    board.Spots[matchx2,matchy2].matchextra=board.Spots[matchx1,matchy1].itemextra;
   }
  // Either line direction is recorded as itemtypelineLRUD. A red LR line merged with the special
  // becomes a red LRUD match at the target.
  if (board.Spots[matchx1,matchy1].itemtype==itemtypelineLR || board.Spots[matchx1,matchy1].itemtype==itemtypelineUD)
   {
    board.Spots[matchx2,matchy2].matchitem=board.Spots[matchx1,matchy1].item;
    board.Spots[matchx2,matchy2].matchtype=itemtypelineLRUD;
    board.Spots[matchx2,matchy2].matchplus=board.Spots[matchx1,matchy1].itemplus;
    board.Spots[matchx2,matchy2].matchextra=board.Spots[matchx1,matchy1].itemextra;
   }
  // An explode partner keeps its own type, so the special later matches explode pieces of that
  // item.
  if (board.Spots[matchx1,matchy1].itemtype==itemtypeexplode)
   {
    board.Spots[matchx2,matchy2].matchitem=board.Spots[matchx1,matchy1].item;
    board.Spots[matchx2,matchy2].matchtype=board.Spots[matchx1,matchy1].itemtype;
    board.Spots[matchx2,matchy2].matchplus=board.Spots[matchx1,matchy1].itemplus;
    board.Spots[matchx2,matchy2].matchextra=board.Spots[matchx1,matchy1].itemextra;
   }
  // The cur* fields start as copies of the recorded match. When matchitem is -1 they carry -1 as
  // well.
  board.Spots[matchx2,matchy2].curmatchitem=board.Spots[matchx2,matchy2].matchitem;
  board.Spots[matchx2,matchy2].curmatchitemtype=board.Spots[matchx2,matchy2].matchtype;
  board.Spots[matchx2,matchy2].curmatchitemplus=board.Spots[matchx2,matchy2].matchplus;
  board.Spots[matchx2,matchy2].curmatchitemextra=board.Spots[matchx2,matchy2].matchextra;   
  // The partner at matchx1 is then cleared the same way as in the other handlers.
  board.Spots[matchx1,matchy1].status=piecedelay;
  board.Spots[matchx1,matchy1].itemtype=itemtypebasic;
  board.Spots[matchx1,matchy1].timer=piecedelaytimeset;
  board.Spots[matchx1,matchy1].marked=0;
  board.Spots[matchx1,matchy1].gobjP.SetActive(false);
  killPUeffects (board,matchx1,matchy1);
 } 
 
 /// <summary>
 /// Follows mergePUspecial1 step for step for special2, but the target's status becomes
 /// piecemimicexplode and it scores usespecial2score. The branches here do not set matchextra.
 /// </summary>
 private void mergePUspecial2 (MVBoard board,int matchx1,int matchy1,int matchx2,int matchy2,bool addgoop)
 {
  // The moved piece is restored to its grid position first, so the swap below starts from settled
  // positions.
  board.Spots[matchx1,matchy1].scrxloc=board.Spots[matchx1,matchy1].oldxloc;
  board.Spots[matchx1,matchy1].scryloc=board.Spots[matchx1,matchy1].oldyloc;
  
//Trade Places if still special, shift display point, don't affect anything else
 if (board.Spots[matchx1,matchy1].item==itemspecial2 && board.Spots[matchx1,matchy1].itemtype==itemtypespecial2)
   {
    // Swaps only when the special2 was the moved piece, so the special always ends at matchx2 and
    // the partner at matchx1.
    MVSpot tempspot=new MVSpot();
    board.Spots[matchx2,matchy2].limitswapcopyto(tempspot);
    board.Spots[matchx1,matchy1].limitswapcopyto(board.Spots[matchx2,matchy2]);
    tempspot.limitswapcopyto(board.Spots[matchx1,matchy1]);
   }
    
 createscorepopup (board,matchx2,matchy2,usespecial2score,board.Mult,true);
 // piecemimicexplode is the special2 counterpart of piecedestroyerexplode, and it also starts from
 // substatus 0 and pulse 0.
 board.Spots[matchx2,matchy2].status=piecemimicexplode;
 board.Spots[matchx2,matchy2].substatus=0;
 board.Spots[matchx2,matchy2].pulse=0;
//Push it more away so regardless of launching at same place, gets behind volume shifter
 board.Spots[matchx2,matchy2].gobjP.transform.position=new Vector3 (convx,convy,specialslayer-10f); 
 // matchitem defaults to -1, which stays when the partner is not basic, line or explode.
 board.Spots[matchx2,matchy2].matchitem=-1;
 if (matchx1==-1 || matchy1==-1) {return;} 
  if (board.Spots[matchx1,matchy1].itemtype==itemtypebasic)
   {
    board.Spots[matchx2,matchy2].matchitem=board.Spots[matchx1,matchy1].item;
    board.Spots[matchx2,matchy2].matchtype=board.Spots[matchx1,matchy1].itemtype;
    board.Spots[matchx2,matchy2].matchplus=board.Spots[matchx1,matchy1].itemplus;
   }
  // Either line direction is recorded as itemtypelineLRUD, as in mergePUspecial1.
  if (board.Spots[matchx1,matchy1].itemtype==itemtypelineLR || board.Spots[matchx1,matchy1].itemtype==itemtypelineUD)
   {
    board.Spots[matchx2,matchy2].matchitem=board.Spots[matchx1,matchy1].item;
    board.Spots[matchx2,matchy2].matchtype=itemtypelineLRUD;
    board.Spots[matchx2,matchy2].matchplus=board.Spots[matchx1,matchy1].itemplus;
   }
  if (board.Spots[matchx1,matchy1].itemtype==itemtypeexplode)
   {
    board.Spots[matchx2,matchy2].matchitem=board.Spots[matchx1,matchy1].item;
    board.Spots[matchx2,matchy2].matchtype=board.Spots[matchx1,matchy1].itemtype;
    board.Spots[matchx2,matchy2].matchplus=board.Spots[matchx1,matchy1].itemplus;
   }
  board.Spots[matchx2,matchy2].curmatchitem=board.Spots[matchx2,matchy2].matchitem;
  board.Spots[matchx2,matchy2].curmatchitemtype=board.Spots[matchx2,matchy2].matchtype;
  board.Spots[matchx2,matchy2].curmatchitemplus=board.Spots[matchx2,matchy2].matchplus;
  // curmatchitemextra comes from the target spot's own itemextra, not from a recorded partner
  // value.
  board.Spots[matchx2,matchy2].curmatchitemextra=board.Spots[matchx2,matchy2].itemextra;   
  // The partner at matchx1 is hidden and set to wait in the delay state as a basic piece.
  board.Spots[matchx1,matchy1].status=piecedelay;
  board.Spots[matchx1,matchy1].itemtype=itemtypebasic;
  board.Spots[matchx1,matchy1].timer=piecedelaytimeset;
  board.Spots[matchx1,matchy1].marked=0;
  board.Spots[matchx1,matchy1].gobjP.SetActive(false);
  killPUeffects (board,matchx1,matchy1);
 }
}
