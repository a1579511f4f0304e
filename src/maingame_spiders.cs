/*
 * Runs the spider hazard on an 11x11 grid of spots. A spider is spawned on a webbed spot, weaves
 * web onto neighbouring unwebbed pieces, walks along webbed ones, and dies when its spot is hit.
 * Spawning fills a free slot of the shared Specials array and, in the normal path, drops the
 * spider in from screen y 0 before it lands. Each frame, handlespider steps the drop, turn or walk
 * animation, while handlespiderpostmove picks the next action from the spider's state. Facing
 * codes are 0 for y−1, 1 for x+1, 2 for y+1 and 3 for x−1, and rotation tracks 90 × (4 − facing)
 * mod 360.
 */
using System;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public partial class maingame : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Chooses a spot for a new spider and starts its drop animation. Spots marked with the spider
	/// tech are preferred, and a marker stays only while its spot is active and carries web. With
	/// no marked spot, a random interior spot is tried up to 500 times. The method returns without
	/// spawning or sound when no free spot is found, but the spawn sound still plays when no
	/// Specials slot is free.
	/// </summary>
	private void spawnspiders(MVBoard board)
	{
		// Holds the marked candidate coordinates, x in tx and y in ty, at matching indices.
		int[] tx = new int[5];
		int[] ty = new int[5];
		int cnt = 0;
		for (int i = 0; i < 11; i++)
		{
			for (int j = 0; j < 11; j++)
			{
				// Spots is indexed [x, y], so j is the column and i the row.
				if (board.Spots[j, i].techactive && board.Spots[j, i].tech == techtypespider)
				{
					if (board.Spots[j, i].active && board.Spots[j, i].removeactive && board.Spots[j, i].remove == removewebID)
					{
						tx[cnt] = j;
						ty[cnt] = i;
						cnt++;
					}
					else
					{
						// A spider marker on a spot that is inactive or has no web is cleared, so
						// it cannot be chosen later.
						board.Spots[j, i].techactive = false;
						board.Spots[j, i].tech = 0;
					}
				}
			}
		}
		int pick = 0;
		// No usable marker, so placement falls back to random spots.
		if (cnt < 1)
		{
			int tries = 500;
			while (true)
			{
				// Range(0, 9) returns 0..8, so coordinates fall in 1..9 and the outer ring is
				// never picked; the neighbour checks in handlespiderpostmove and movespider read
				// x±1 and y±1, which stays inside the 11x11 grid from here.
				tx[0] = 1 + UnityEngine.Random.Range(0, 9);
				ty[0] = 1 + UnityEngine.Random.Range(0, 9);
				// A random spot must be webbed, not being poisoned, unblocked, free of any over
				// layer other than web, hold a real non-poison item with an index below 8, and
				// have no spider on it; pick is still 0 here, so tx[pick] is tx[0].
				if (board.Spots[tx[0], ty[0]].active && board.Spots[tx[0], ty[0]].removeactive && board.Spots[tx[0], ty[0]].remove == removewebID && board.Spots[tx[0], ty[0]].status != piecebeingpoisoned && !board.Spots[tx[0], ty[0]].blockactive && (!board.Spots[tx[0], ty[0]].overactive || (board.Spots[tx[0], ty[0]].overactive && board.Spots[tx[0], ty[0]].over == overwebID)) && board.Spots[tx[0], ty[0]].item != itemempty && board.Spots[tx[0], ty[0]].item != itempoison && board.Spots[tx[0], ty[0]].item < 8 && !checkspideronspot(board, tx[pick], ty[pick]))
				{
					break;
				}
				// The counter reaches zero only when all 500 attempts fail; a success breaks out
				// with tries still positive, so the check below tells the two apart.
				if (--tries == 0)
				{
					break;
				}
			}
			if (tries == 0)
			{
				return;
			}
		}
		else
		{
			// Up to 50 random draws among the marked spots, stopping at the first one with no
			// spider; with cnt 3 and all three occupied, every draw fails and picktries falls to
			// 0.
			int picktries = 50;
			do
			{
				pick = UnityEngine.Random.Range(0, cnt);
			}
			while (checkspideronspot(board, tx[pick], ty[pick]) && --picktries > 0);
			// Every draw landed on an occupied spot, so nothing spawns.
			if (picktries <= 0)
			{
				return;
			}
		}
		// Clears the marker of the chosen spot so a later spawn does not reuse it.
		if (board.Spots[tx[pick], ty[pick]].techactive && board.Spots[tx[pick], ty[pick]].tech == techtypespider)
		{
			board.Spots[tx[pick], ty[pick]].techactive = false;
			board.Spots[tx[pick], ty[pick]].tech = 0;
		}
		// A result of -1 means no slot was given; then only the sound below plays.
		int sn = getspecialindex();
		if (sn != -1)
		{
			Specials[sn].active = true;
			Specials[sn].status = specialspider;
			// The new state makes handlespider run the drop: scryloc climbs from 0 to tempyloc
			// while scale shrinks from spiderstartscale to 1.
			Specials[sn].state = spiderstatenew;
			Specials[sn].movespeed = speciallinemovespeed;
			Specials[sn].xloc = tx[pick];
			Specials[sn].yloc = ty[pick];
			Specials[sn].addgoop = false;
			Specials[sn].alpha = 1f;
			Specials[sn].scale = spiderstartscale;
			Specials[sn].xoff = 0f;
			Specials[sn].yoff = 0f;
			// A random facing 0..3 maps to rotation 0, 270, 180 or 90; for facing 1, 90 × (4 − 1)
			// = 270, and for facing 0, 360 mod 360 = 0.
			Specials[sn].facing = UnityEngine.Random.Range(0, 4);
			Specials[sn].rotation = 90 * (4 - Specials[sn].facing);
			Specials[sn].rotation %= 360f;
			Specials[sn].timer = spideranimatetime;
			Specials[sn].animframe = 0;
			Specials[sn].scrxloc = board.Spots[tx[pick], ty[pick]].scrxloc;
			Specials[sn].tempxloc = board.Spots[tx[pick], ty[pick]].scrxloc;
			// The spider starts at screen y 0 with tempyloc as the landing height; tempxloc equals
			// scrxloc because the drop is vertical.
			Specials[sn].scryloc = 0f;
			Specials[sn].tempyloc = board.Spots[tx[pick], ty[pick]].scryloc;
			Specials[sn].scrzloc = spiderlayer;
			// Any old sprite object in the reused slot is destroyed and a fresh one is built under
			// the board.
			if (Specials[sn].gobj != null)
			{
				UnityEngine.Object.Destroy(Specials[sn].gobj);
				Specials[sn].gobj = null;
			}
			if (Specials[sn].gobj == null)
			{
				Specials[sn].gobj = new GameObject();
				Specials[sn].gobj.name = "Spider";
				Specials[sn].gobj.transform.SetParent(board.TheBoard.transform);
				Specials[sn].gobj.AddComponent<SpriteRenderer>();
				Specials[sn].gobj.GetComponent<SpriteRenderer>().sprite = new Sprite();
			}
			Specials[sn].gobj.GetComponent<SpriteRenderer>().sprite = spritetechspider[0];
			convertscreentodisplayxy(Specials[sn].scrxloc, Specials[sn].scryloc, 1f);
			Specials[sn].gobj.transform.position = new Vector3(convx, convy, spiderlayer);
			Specials[sn].gobj.transform.localScale = new Vector3(Specials[sn].scale, Specials[sn].scale, 0f);
			Specials[sn].gobj.transform.localRotation = Quaternion.identity;
			Specials[sn].gobj.transform.Rotate(0f, 0f, Specials[sn].rotation);
			// The web strand object is created only when missing and is destroyed by handlespider
			// when the drop ends.
			if (Specials[sn].gobjWeb == null)
			{
				Specials[sn].gobjWeb = new GameObject();
				Specials[sn].gobjWeb.name = "Spiderweb";
				Specials[sn].gobjWeb.transform.SetParent(board.TheBoard.transform);
				Specials[sn].gobjWeb.AddComponent<SpriteRenderer>();
				Specials[sn].gobjWeb.GetComponent<SpriteRenderer>().sprite = new Sprite();
			}
			Specials[sn].gobjWeb.GetComponent<SpriteRenderer>().sprite = spritetechspiderweb;
			// The strand sits one z unit further along than the spider and follows it during the
			// drop.
			Specials[sn].gobjWeb.transform.position = new Vector3(convx, convy, spiderlayer + 1f);
		}
		playsound(17);
	}

	/// <summary>
	/// Decides a spider's next action from its state. A waiting spider becomes ready, and a dead
	/// one counts down and is removed. A ready one weaves web onto an adjacent unwebbed piece,
	/// turning first if needed, or with no such neighbour tries to walk through movespider. Spiders
	/// mid-turn or mid-walk are left alone.
	/// </summary>
	private void handlespiderpostmove(MVBoard board, int ind)
	{
		int[] tx = new int[4];
		int[] ty = new int[4];
		int[] dir = new int[4];
		// Wait is set when the drop ends, so a landed spider acts from the next call onward.
		if (Specials[ind].state == spiderstatewait)
		{
			Specials[ind].state = spiderstatemove;
		}
		// Dead spiders hold their slot for count calls, set to spiderdeadmoves by
		// checkdestroyspider; while still active they block their spot in checkspideronspot.
		if (Specials[ind].state == spiderstatedead)
		{
			Specials[ind].count--;
			if (Specials[ind].count < 1)
			{
				Specials[ind].active = false;
				Specials[ind].state = 0;
				UnityEngine.Object.Destroy(Specials[ind].gobj, 0f);
				Specials[ind].gobj = null;
			}
		}
		else if (Specials[ind].state != spiderstateturn && Specials[ind].state != spiderstatewalk)
		{
			// Collects open-wall, active, unblocked neighbours with a real non-poison item and no
			// remove layer yet, as targets for new web, each with the facing code that points at
			// it.
			int cnt = 0;
			int xloc = Specials[ind].xloc;
			int yloc = Specials[ind].yloc;
			if (board.Spots[xloc - 1, yloc].wall == wallisopen && board.Spots[xloc - 1, yloc].active && !board.Spots[xloc - 1, yloc].removeactive && !board.Spots[xloc - 1, yloc].blockactive && board.Spots[xloc - 1, yloc].item != itemempty && board.Spots[xloc - 1, yloc].item != itempoison)
			{
				tx[cnt] = xloc - 1;
				ty[cnt] = yloc;
				dir[cnt] = 3;
				cnt++;
			}
			if (board.Spots[xloc + 1, yloc].wall == wallisopen && board.Spots[xloc + 1, yloc].active && !board.Spots[xloc + 1, yloc].removeactive && !board.Spots[xloc + 1, yloc].blockactive && board.Spots[xloc + 1, yloc].item != itemempty && board.Spots[xloc + 1, yloc].item != itempoison)
			{
				tx[cnt] = xloc + 1;
				ty[cnt] = yloc;
				dir[cnt] = 1;
				cnt++;
			}
			if (board.Spots[xloc, yloc - 1].wall == wallisopen && board.Spots[xloc, yloc - 1].active && !board.Spots[xloc, yloc - 1].removeactive && !board.Spots[xloc, yloc - 1].blockactive && board.Spots[xloc, yloc - 1].item != itemempty && board.Spots[xloc, yloc - 1].item != itempoison)
			{
				tx[cnt] = xloc;
				ty[cnt] = yloc - 1;
				dir[cnt] = 0;
				cnt++;
			}
			if (board.Spots[xloc, yloc + 1].wall == wallisopen && board.Spots[xloc, yloc + 1].active && !board.Spots[xloc, yloc + 1].removeactive && !board.Spots[xloc, yloc + 1].blockactive && board.Spots[xloc, yloc + 1].item != itemempty && board.Spots[xloc, yloc + 1].item != itempoison)
			{
				tx[cnt] = xloc;
				ty[cnt] = yloc + 1;
				dir[cnt] = 2;
				cnt++;
			}
			// Nothing is left to web around it, so it looks for a webbed neighbour to walk onto
			// instead.
			if (cnt == 0)
			{
				movespider(board, ind);
				return;
			}
			// Prefers the neighbour straight ahead; wc ends equal to cnt when none lies in the
			// facing direction.
			int wc = 0;
			for (; wc < cnt; wc++)
			{
				if (dir[wc] == Specials[ind].facing)
				{
					break;
				}
			}
			// Example: candidates in directions 3 and 2 with facing 2 give wc 1, so there is no
			// turn; with facing 0 a random one is taken and the spider turns toward it.
			int fc = (wc != cnt) ? wc : UnityEngine.Random.Range(0, cnt);
			int xloc2 = tx[fc];
			int yloc2 = ty[fc];
			// The spider turns first; handlespiderturn sets the move state when facing equals
			// webdir, and a later call lays the web, now straight ahead.
			if (dir[fc] != Specials[ind].facing)
			{
				Specials[ind].state = spiderstateturn;
				Specials[ind].webdir = dir[fc];
				return;
			}
			// The web goes onto the neighbour; the spider itself stays on its spot.
			playsound(37);
			if (board.Spots[xloc2, yloc2].gobjRemove == null)
			{
				board.Spots[xloc2, yloc2].gobjRemove = new GameObject();
				board.Spots[xloc2, yloc2].gobjRemove.name = "Game Piece Remove";
				board.Spots[xloc2, yloc2].gobjRemove.transform.SetParent(board.TheBoard.transform);
				board.Spots[xloc2, yloc2].gobjRemove.AddComponent<SpriteRenderer>();
				board.Spots[xloc2, yloc2].gobjRemove.GetComponent<SpriteRenderer>().sprite = new Sprite();
			}
			board.Spots[xloc2, yloc2].gobjRemove.GetComponent<SpriteRenderer>().sprite = spriteremoves[removewebID];
			convertscreentodisplayxy(board.Spots[xloc2, yloc2].scrxloc, board.Spots[xloc2, yloc2].scryloc, 1f);
			board.Spots[xloc2, yloc2].gobjRemove.transform.position = new Vector3(convx, convy, removeslayer);
			// Starts at zero scale and is marked miscgrowweb with miscscale 0, so the web is grown
			// in by whatever handles miscstatus.
			board.Spots[xloc2, yloc2].gobjRemove.transform.localScale = new Vector3(0f, 0f, 1f);
			board.Spots[xloc2, yloc2].gobjRemove.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
			board.Spots[xloc2, yloc2].gobjRemove.SetActive(false);
			board.Spots[xloc2, yloc2].removeactive = true;
			board.Spots[xloc2, yloc2].remove = removewebID;
			board.Spots[xloc2, yloc2].gobjRemove.SetActive(true);
			board.Spots[xloc2, yloc2].miscstatus = miscgrowweb;
			board.Spots[xloc2, yloc2].miscscale = 0f;
		}
	}

	/// <summary>
	/// Picks a webbed neighbour to walk onto when there is nothing to web. Candidates must be open,
	/// active, webbed, unblocked, carry no over layer other than web, hold a real non-poison item
	/// and be free of spiders. A candidate ahead starts a walk; otherwise the spider turns toward a
	/// random one.
	/// </summary>
	private void movespider(MVBoard board, int ind)
	{
		int[] tx = new int[4];
		int[] ty = new int[4];
		int[] dir = new int[4];
		int cnt = 0;
		int xloc = Specials[ind].xloc;
		int yloc = Specials[ind].yloc;
		if (board.Spots[xloc - 1, yloc].wall == wallisopen && board.Spots[xloc - 1, yloc].active && board.Spots[xloc - 1, yloc].removeactive && board.Spots[xloc - 1, yloc].remove == removewebID && (!board.Spots[xloc - 1, yloc].overactive || (board.Spots[xloc - 1, yloc].overactive && board.Spots[xloc - 1, yloc].over == overwebID)) && board.Spots[xloc - 1, yloc].item != itemempty && board.Spots[xloc - 1, yloc].item != itempoison && !board.Spots[xloc - 1, yloc].blockactive && !checkspideronspot(board, xloc - 1, yloc))
		{
			tx[cnt] = xloc - 1;
			ty[cnt] = yloc;
			dir[cnt] = 3;
			cnt++;
		}
		if (board.Spots[xloc + 1, yloc].wall == wallisopen && board.Spots[xloc + 1, yloc].active && board.Spots[xloc + 1, yloc].removeactive && board.Spots[xloc + 1, yloc].remove == removewebID && (!board.Spots[xloc + 1, yloc].overactive || (board.Spots[xloc + 1, yloc].overactive && board.Spots[xloc + 1, yloc].over == overwebID)) && board.Spots[xloc + 1, yloc].item != itemempty && board.Spots[xloc + 1, yloc].item != itempoison && !board.Spots[xloc + 1, yloc].blockactive && !checkspideronspot(board, xloc + 1, yloc))
		{
			tx[cnt] = xloc + 1;
			ty[cnt] = yloc;
			dir[cnt] = 1;
			cnt++;
		}
		if (board.Spots[xloc, yloc - 1].wall == wallisopen && board.Spots[xloc, yloc - 1].active && board.Spots[xloc, yloc - 1].removeactive && board.Spots[xloc, yloc - 1].remove == removewebID && (!board.Spots[xloc, yloc - 1].overactive || (board.Spots[xloc, yloc - 1].overactive && board.Spots[xloc, yloc - 1].over == overwebID)) && board.Spots[xloc, yloc - 1].item != itemempty && board.Spots[xloc, yloc - 1].item != itempoison && !board.Spots[xloc, yloc - 1].blockactive && !checkspideronspot(board, xloc, yloc - 1))
		{
			tx[cnt] = xloc;
			ty[cnt] = yloc - 1;
			dir[cnt] = 0;
			cnt++;
		}
		if (board.Spots[xloc, yloc + 1].wall == wallisopen && board.Spots[xloc, yloc + 1].active && board.Spots[xloc, yloc + 1].removeactive && board.Spots[xloc, yloc + 1].remove == removewebID && (!board.Spots[xloc, yloc + 1].overactive || (board.Spots[xloc, yloc + 1].overactive && board.Spots[xloc, yloc + 1].over == overwebID)) && board.Spots[xloc, yloc + 1].item != itemempty && board.Spots[xloc, yloc + 1].item != itempoison && !board.Spots[xloc, yloc + 1].blockactive && !checkspideronspot(board, xloc, yloc + 1))
		{
			tx[cnt] = xloc;
			ty[cnt] = yloc + 1;
			dir[cnt] = 2;
			cnt++;
		}
		// cnt 0 means the spider is boxed in, and its state is left as it is.
		if (cnt != 0)
		{
			int wc = 0;
			for (; wc < cnt; wc++)
			{
				if (dir[wc] == Specials[ind].facing)
				{
					break;
				}
			}
			// No candidate lies ahead, so it turns; once the turn ends, handlespiderpostmove runs
			// its own checks again and may choose a different target.
			if (wc == cnt)
			{
				int fc = UnityEngine.Random.Range(0, cnt);
				playsound(40);
				Specials[ind].state = spiderstateturn;
				Specials[ind].webdir = dir[fc];
				return;
			}
			playsound(36);
			Specials[ind].state = spiderstatewalk;
			// 112 screen units to travel at 320 per second in handlespiderwalk, which is 0.35 s.
			Specials[ind].distance = 112f;
			// Grid coordinates jump to the target now, so checkspideronspot and checkdestroyspider
			// see the spider on its new spot during the walk; tempxloc and tempyloc keep the exact
			// screen point to snap to.
			Specials[ind].xloc = tx[wc];
			Specials[ind].yloc = ty[wc];
			Specials[ind].tempxloc = board.Spots[tx[wc], ty[wc]].scrxloc;
			Specials[ind].tempyloc = board.Spots[tx[wc], ty[wc]].scryloc;
		}
	}

	/// <summary>
	/// Kills every live spider on the given spot, scanning all 81 slots, so more than one can die.
	/// Each gets a score popup, a sound and a dead-spider effect, and its sprite is hidden;
	/// handlespiderpostmove then counts its remaining moves down before freeing the slot.
	/// </summary>
	private void checkdestroyspider(MVBoard board, int tx, int ty)
	{
		for (int i = 0; i < 81; i++)
		{
			// Already-dead spiders are skipped, so a second hit scores nothing.
			if (Specials[i] != null && Specials[i].active && Specials[i].status == specialspider && Specials[i].state != spiderstatedead && Specials[i].xloc == tx && Specials[i].yloc == ty)
			{
				createscorepopup(board, tx, ty, hitspiderscore, board.Mult, true);
				playsound(35);
				createdeadspider(board, i);
				Specials[i].state = spiderstatedead;
				Specials[i].count = spiderdeadmoves;
				Specials[i].gobj.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Returns true when any active spider slot sits on (tx, ty); dead spiders count too, because
	/// they stay active until their countdown ends.
	/// </summary>
	private bool checkspideronspot(MVBoard board, int tx, int ty)
	{
		bool result = false;
		for (int i = 0; i < 81; i++)
		{
			if (Specials[i] != null && Specials[i].active && Specials[i].status == specialspider && Specials[i].xloc == tx && Specials[i].yloc == ty)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Per-frame update of one spider's animation, driven by its state. New, wait and move play the
	/// idle cycle, and new also runs the drop. Turn and walk are handed to their own methods, and
	/// the new, turn and walk states set both piecesstillmoving flags for the frame.
	/// </summary>
	private void handlespider(MVBoard board, int ind)
	{
		if (Specials[ind].state == spiderstatenew || Specials[ind].state == spiderstatewait || Specials[ind].state == spiderstatemove)
		{
			Specials[ind].timer -= Time.deltaTime;
			if (Specials[ind].timer < 0f)
			{
				// Idle frames change 15 times slower than walk and turn frames, which use
				// spideranimatetime alone.
				Specials[ind].timer = spideranimatetime * 15f;
				Specials[ind].animframe++;
				if (Specials[ind].animframe >= 5)
				{
					Specials[ind].animframe = 0;
				}
				// The idle cycle uses sprites 4..8; frames 0..3 serve walking and turning.
				Specials[ind].gobj.GetComponent<SpriteRenderer>().sprite = spritetechspider[Specials[ind].animframe + 4];
			}
		}
		if (Specials[ind].state == spiderstatenew)
		{
			// Both flags are set on every frame the drop runs; nothing here clears them.
			piecesstillmoving = true;
			piecesstillmoving2 = true;
			// droptime is in seconds. With tempyloc 500 and spiderratio 1 it is 2 s: y
			// grows 250/s and the scale shrinks from spiderstartscale to 1 over the same 2 s.
			float droptime = Specials[ind].tempyloc / 250f * spiderratio;
			// Scale and y change at rates that finish together after droptime: scale falls by
			// spiderstartscale − 1 and y rises by tempyloc over that time.
			float amount = (spiderstartscale - 1f) / droptime;
			amount *= Time.deltaTime;
			Specials[ind].scale -= amount;
			amount = Specials[ind].tempyloc / droptime;
			amount *= Time.deltaTime;
			Specials[ind].scryloc += amount;
			// During the drop the spider sits 5 z units nearer than its resting layer, with the
			// strand one unit behind it.
			Specials[ind].scrzloc = spiderlayer - 5f;
			Specials[ind].gobj.transform.localScale = new Vector3(Specials[ind].scale, Specials[ind].scale, 0f);
			convertscreentodisplayxy(Specials[ind].scrxloc, Specials[ind].scryloc, 1f);
			Specials[ind].gobj.transform.position = new Vector3(convx, convy, spiderlayer - 5f);
			Specials[ind].gobjWeb.transform.position = new Vector3(convx, convy, spiderlayer - 4f);
			// The last frame may overshoot, so y and scale snap to their exact end values.
			if (Specials[ind].scryloc >= Specials[ind].tempyloc)
			{
				Specials[ind].scryloc = Specials[ind].tempyloc;
				Specials[ind].scale = 1f;
				Specials[ind].state = spiderstatewait;
				Specials[ind].scrzloc = spiderlayer;
				// The strand is shown only during the drop.
				UnityEngine.Object.Destroy(Specials[ind].gobjWeb, 0f);
				Specials[ind].gobjWeb = null;
				int xloc = Specials[ind].xloc;
				int yloc = Specials[ind].yloc;
				// Landing leaves web over the spot unless some over layer is already there; the
				// sprite object is made once and reused.
				if (!board.Spots[xloc, yloc].overactive)
				{
					if (board.Spots[xloc, yloc].gobjOver == null)
					{
						board.Spots[xloc, yloc].gobjOver = new GameObject();
						board.Spots[xloc, yloc].gobjOver.name = "Game Piece Over";
						board.Spots[xloc, yloc].gobjOver.transform.SetParent(board.TheBoard.transform);
						board.Spots[xloc, yloc].gobjOver.AddComponent<SpriteRenderer>();
						board.Spots[xloc, yloc].gobjOver.GetComponent<SpriteRenderer>().sprite = new Sprite();
					}
					board.Spots[xloc, yloc].gobjOver.GetComponent<SpriteRenderer>().sprite = spriteeditorovers[overwebID];
					convertscreentodisplayxy(board.Spots[xloc, yloc].scrxloc, board.Spots[xloc, yloc].scryloc, 1f);
					board.Spots[xloc, yloc].gobjOver.transform.position = new Vector3(convx, convy, overslayer);
					board.Spots[xloc, yloc].gobjOver.transform.localScale = new Vector3(1f, 1f, 1f);
					board.Spots[xloc, yloc].gobjOver.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
					board.Spots[xloc, yloc].gobjOver.SetActive(false);
					board.Spots[xloc, yloc].overactive = true;
					board.Spots[xloc, yloc].over = overwebID;
					board.Spots[xloc, yloc].gobjOver.SetActive(true);
				}
				playsound(23);
			}
		}
		else if (Specials[ind].state == spiderstateturn)
		{
			piecesstillmoving = true;
			piecesstillmoving2 = true;
			handlespiderturn(ind);
		}
		else if (Specials[ind].state == spiderstatewalk)
		{
			piecesstillmoving = true;
			piecesstillmoving2 = true;
			handlespiderwalk(board, ind);
		}
	}

	/// <summary>
	/// Advances a quarter-turn toward webdir by one frame. Each quarter-turn takes 90 / 257.14285 =
	/// 0.35 s; when one completes, rotation and facing step together. The state returns to move
	/// once facing equals webdir.
	/// </summary>
	private void handlespiderturn(int ind)
	{
		int turndir;
		// Going from 0 to 3 is one step down through the wrap; without this case, diff −3 would
		// give three steps up.
		if (Specials[ind].facing == 0 && Specials[ind].webdir == 3)
		{
			turndir = 0;
		}
		else
		{
			// A positive diff turns with facing falling and rotation rising, and zero or negative
			// turns the other way. Example: facing 1 with webdir 3 gives diff −2, so two steps up,
			// 1 → 2 → 3.
			int diff = Specials[ind].facing - Specials[ind].webdir;
			turndir = ((diff <= 0) ? 1 : 0);
		}
		float angle;
		if (turndir == 0)
		{
			angle = 257.14285f;
			Specials[ind].rotation2 += angle * Time.deltaTime;
			if (Specials[ind].rotation2 >= 90f)
			{
				// Any overshoot past 90 on the last frame is dropped and the angle snaps to the
				// quarter.
				Specials[ind].rotation2 = 0f;
				Specials[ind].rotation += 90f;
				if (Specials[ind].rotation >= 360f)
				{
					Specials[ind].rotation -= 360f;
				}
				Specials[ind].facing--;
				if (Specials[ind].facing < 0)
				{
					Specials[ind].facing += 4;
				}
			}
		}
		else if (turndir == 1)
		{
			angle = 257.14285f;
			Specials[ind].rotation2 += angle * Time.deltaTime;
			if (Specials[ind].rotation2 >= 90f)
			{
				Specials[ind].rotation2 = 0f;
				Specials[ind].rotation -= 90f;
				if (Specials[ind].rotation < 0f)
				{
					Specials[ind].rotation += 360f;
				}
				Specials[ind].facing++;
				if (Specials[ind].facing > 3)
				{
					Specials[ind].facing -= 4;
				}
			}
		}
		if (turndir == 0)
		{
			// The displayed angle is the settled rotation plus or minus the partial quarter,
			// wrapped into 0..360.
			angle = Specials[ind].rotation + Specials[ind].rotation2;
			if (angle >= 360f)
			{
				angle -= 360f;
			}
		}
		else
		{
			angle = Specials[ind].rotation - Specials[ind].rotation2;
			if (angle < 0f)
			{
				angle += 360f;
			}
		}
		// The walk frames 0..3 play while turning.
		Specials[ind].timer -= Time.deltaTime;
		if (Specials[ind].timer < 0f)
		{
			Specials[ind].timer = spideranimatetime;
			Specials[ind].animframe++;
			if (Specials[ind].animframe >= 4)
			{
				Specials[ind].animframe = 0;
			}
			Specials[ind].gobj.GetComponent<SpriteRenderer>().sprite = spritetechspider[Specials[ind].animframe];
		}
		Specials[ind].gobj.transform.localRotation = Quaternion.identity;
		Specials[ind].gobj.transform.Rotate(0f, 0f, angle);
		// Checked after every frame, so a multi-step turn keeps the turn state until its last
		// quarter.
		if (Specials[ind].facing == Specials[ind].webdir)
		{
			Specials[ind].state = spiderstatemove;
		}
	}

	/// <summary>
	/// Moves a walking spider 320 screen units per second in its facing direction until the
	/// 112-unit distance set by movespider is used up. It then snaps to the target point, returns
	/// to the move state and lays web over the new spot if it has no over layer yet.
	/// </summary>
	private void handlespiderwalk(MVBoard board, int ind)
	{
		float step = 320f;
		step *= Time.deltaTime;
		switch (Specials[ind].facing)
		{
		case 0:
			Specials[ind].scryloc -= step;
			break;
		case 1:
			Specials[ind].scrxloc += step;
			break;
		case 2:
			Specials[ind].scryloc += step;
			break;
		case 3:
			Specials[ind].scrxloc -= step;
			break;
		}
		Specials[ind].distance -= step;
		// Overshoot on the last frame is discarded by snapping to tempxloc and tempyloc.
		if (Specials[ind].distance < 0f)
		{
			Specials[ind].state = spiderstatemove;
			Specials[ind].scrxloc = Specials[ind].tempxloc;
			Specials[ind].scryloc = Specials[ind].tempyloc;
			int xloc = Specials[ind].xloc;
			int yloc = Specials[ind].yloc;
			// xloc and yloc already hold the destination, set by movespider when the walk began.
			if (!board.Spots[xloc, yloc].overactive)
			{
				if (board.Spots[xloc, yloc].gobjOver == null)
				{
					board.Spots[xloc, yloc].gobjOver = new GameObject();
					board.Spots[xloc, yloc].gobjOver.name = "Game Piece Over";
					board.Spots[xloc, yloc].gobjOver.transform.SetParent(board.TheBoard.transform);
					board.Spots[xloc, yloc].gobjOver.AddComponent<SpriteRenderer>();
					board.Spots[xloc, yloc].gobjOver.GetComponent<SpriteRenderer>().sprite = new Sprite();
				}
				board.Spots[xloc, yloc].gobjOver.GetComponent<SpriteRenderer>().sprite = spriteeditorovers[overwebID];
				convertscreentodisplayxy(board.Spots[xloc, yloc].scrxloc, board.Spots[xloc, yloc].scryloc, 1f);
				board.Spots[xloc, yloc].gobjOver.transform.position = new Vector3(convx, convy, overslayer);
				board.Spots[xloc, yloc].gobjOver.transform.localScale = new Vector3(1f, 1f, 1f);
				board.Spots[xloc, yloc].gobjOver.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
				board.Spots[xloc, yloc].gobjOver.SetActive(false);
				board.Spots[xloc, yloc].overactive = true;
				board.Spots[xloc, yloc].over = overwebID;
				board.Spots[xloc, yloc].gobjOver.SetActive(true);
			}
		}
		// Runs on every frame, including the one that snaps, so the sprite ends exactly on the
		// spot.
		convertscreentodisplayxy(Specials[ind].scrxloc, Specials[ind].scryloc, 1f);
		Specials[ind].gobj.transform.position = new Vector3(convx, convy, spiderlayer);
		Specials[ind].timer -= Time.deltaTime;
		if (Specials[ind].timer < 0f)
		{
			Specials[ind].timer = spideranimatetime;
			Specials[ind].animframe++;
			if (Specials[ind].animframe >= 4)
			{
				Specials[ind].animframe = 0;
			}
			Specials[ind].gobj.GetComponent<SpriteRenderer>().sprite = spritetechspider[Specials[ind].animframe];
		}
	}

	/// <summary>
	/// Chooses a spot the same way as spawnspiders, but places the spider already landed at scale 1
	/// on its spot, with no strand object and no sound, and lays web over the spot at once. The
	/// random fallback here does not check piecebeingpoisoned. The spider still enters the new
	/// state, with scryloc already at tempyloc.
	/// </summary>
	private void spawnspiderssolve(MVBoard board)
	{
		int[] tx = new int[5];
		int[] ty = new int[5];
		int cnt = 0;
		for (int i = 0; i < 11; i++)
		{
			for (int j = 0; j < 11; j++)
			{
				if (board.Spots[j, i].techactive && board.Spots[j, i].tech == techtypespider)
				{
					if (board.Spots[j, i].active && board.Spots[j, i].removeactive && board.Spots[j, i].remove == removewebID)
					{
						tx[cnt] = j;
						ty[cnt] = i;
						cnt++;
					}
					else
					{
						board.Spots[j, i].techactive = false;
						board.Spots[j, i].tech = 0;
					}
				}
			}
		}
		int pick = 0;
		int tries;
		if (cnt < 1)
		{
			tries = 500;
			while (true)
			{
				tx[0] = 1 + UnityEngine.Random.Range(0, 9);
				ty[0] = 1 + UnityEngine.Random.Range(0, 9);
				if (board.Spots[tx[0], ty[0]].active && board.Spots[tx[0], ty[0]].removeactive && board.Spots[tx[0], ty[0]].remove == removewebID && !board.Spots[tx[0], ty[0]].blockactive && (!board.Spots[tx[0], ty[0]].overactive || (board.Spots[tx[0], ty[0]].overactive && board.Spots[tx[0], ty[0]].over == overwebID)) && board.Spots[tx[0], ty[0]].item != itemempty && board.Spots[tx[0], ty[0]].item != itempoison && board.Spots[tx[0], ty[0]].item < 8 && !checkspideronspot(board, tx[pick], ty[pick]))
				{
					break;
				}
				if (--tries == 0)
				{
					break;
				}
			}
			if (tries == 0)
			{
				return;
			}
		}
		else
		{
			tries = 50;
			do
			{
				pick = UnityEngine.Random.Range(0, cnt);
			}
			while (checkspideronspot(board, tx[pick], ty[pick]) && --tries > 0);
			if (tries <= 0)
			{
				// Reached when all 50 draws land on occupied spots; the message is printed and
				// nothing spawns.
				print("caught bad");
				return;
			}
		}
		if (board.Spots[tx[pick], ty[pick]].techactive && board.Spots[tx[pick], ty[pick]].tech == techtypespider)
		{
			board.Spots[tx[pick], ty[pick]].techactive = false;
			board.Spots[tx[pick], ty[pick]].tech = 0;
		}
		int sn = getspecialindex();
		if (sn != -1)
		{
			Specials[sn].active = true;
			Specials[sn].status = specialspider;
			Specials[sn].state = spiderstatenew;
			Specials[sn].movespeed = speciallinemovespeed;
			Specials[sn].xloc = tx[pick];
			Specials[sn].yloc = ty[pick];
			Specials[sn].addgoop = false;
			Specials[sn].alpha = 1f;
			// There is no drop, so scale starts at its resting 1 and y at the spot's own height.
			Specials[sn].scale = 1f;
			Specials[sn].xoff = 0f;
			Specials[sn].yoff = 0f;
			Specials[sn].facing = UnityEngine.Random.Range(0, 4);
			Specials[sn].rotation = 90 * (4 - Specials[sn].facing);
			Specials[sn].rotation %= 360f;
			Specials[sn].timer = spideranimatetime;
			Specials[sn].animframe = 0;
			Specials[sn].scrxloc = board.Spots[tx[pick], ty[pick]].scrxloc;
			Specials[sn].tempxloc = board.Spots[tx[pick], ty[pick]].scrxloc;
			Specials[sn].scryloc = board.Spots[tx[pick], ty[pick]].scryloc;
			Specials[sn].tempyloc = board.Spots[tx[pick], ty[pick]].scryloc;
			Specials[sn].scrzloc = spiderlayer;
			if (Specials[sn].gobj != null)
			{
				UnityEngine.Object.Destroy(Specials[sn].gobj);
				Specials[sn].gobj = null;
			}
			if (Specials[sn].gobj == null)
			{
				Specials[sn].gobj = new GameObject();
				Specials[sn].gobj.name = "Spider";
				Specials[sn].gobj.transform.SetParent(board.TheBoard.transform);
				Specials[sn].gobj.AddComponent<SpriteRenderer>();
				Specials[sn].gobj.GetComponent<SpriteRenderer>().sprite = new Sprite();
			}
			Specials[sn].gobj.GetComponent<SpriteRenderer>().sprite = spritetechspider[0];
			convertscreentodisplayxy(Specials[sn].scrxloc, Specials[sn].scryloc, 1f);
			Specials[sn].gobj.transform.position = new Vector3(convx, convy, spiderlayer);
			Specials[sn].gobj.transform.localScale = new Vector3(Specials[sn].scale, Specials[sn].scale, 0f);
			Specials[sn].gobj.transform.localRotation = Quaternion.identity;
			Specials[sn].gobj.transform.Rotate(0f, 0f, Specials[sn].rotation);
		}
		// With no free slot, nothing is placed and no web over is laid.
		if (sn == -1)
		{
			return;
		}
		int xloc = Specials[sn].xloc;
		int yloc = Specials[sn].yloc;
		// The same web-over step that ends a drop or walk, done here because this spider skips the
		// drop.
		if (!board.Spots[xloc, yloc].overactive)
		{
			if (board.Spots[xloc, yloc].gobjOver == null)
			{
				board.Spots[xloc, yloc].gobjOver = new GameObject();
				board.Spots[xloc, yloc].gobjOver.name = "Game Piece Over";
				board.Spots[xloc, yloc].gobjOver.transform.SetParent(board.TheBoard.transform);
				board.Spots[xloc, yloc].gobjOver.AddComponent<SpriteRenderer>();
				board.Spots[xloc, yloc].gobjOver.GetComponent<SpriteRenderer>().sprite = new Sprite();
			}
			board.Spots[xloc, yloc].gobjOver.GetComponent<SpriteRenderer>().sprite = spriteeditorovers[overwebID];
			convertscreentodisplayxy(board.Spots[xloc, yloc].scrxloc, board.Spots[xloc, yloc].scryloc, 1f);
			board.Spots[xloc, yloc].gobjOver.transform.position = new Vector3(convx, convy, overslayer);
			board.Spots[xloc, yloc].gobjOver.transform.localScale = new Vector3(1f, 1f, 1f);
			board.Spots[xloc, yloc].gobjOver.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
			board.Spots[xloc, yloc].gobjOver.SetActive(false);
			board.Spots[xloc, yloc].overactive = true;
			board.Spots[xloc, yloc].over = overwebID;
			board.Spots[xloc, yloc].gobjOver.SetActive(true);
		}
	}
}
