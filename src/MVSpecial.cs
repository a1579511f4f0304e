/*
 * Holds one board piece's state. That covers item IDs, status counters, timers, motion data, grid
 * source and destination cells, screen positions, scale, alpha and rotation, and its scene
 * objects. Two copy methods move a subset of these fields into another instance.
 */
using UnityEngine;

public class MVSpecial
{
	public bool active;
	public bool addgoop;
	public int item;
	public int itemplus;
	
	public int status;
	public int state;
	public int alive;
	public int stage;
	public int substatus;
	public float timer;

	public float movetime;
	public float movespeed;
	public float bezierval;
	public float scale;
	public float scale2;
	public float alpha;
	public float alpha2;   // Bottle Transparency
	public int destindex;
	public float rotation;
	public float rotation2;  // Bottle Rotation
	public float dollbaserotation;
	public float movedistancex;
	public float movedistancey;

	public int facing;
	public int webdir;
	public int animframe;
	public int count;

	/// <summary>
	/// Four entries, used with bezierval.
	/// </summary>
	public Bpoint[] pt = new Bpoint[4];

	public int xloc;
	public int yloc;
	public int srcxloc;
	public int srcyloc;
	public int destx;
	public int desty;
	
	public float scrxloc;
	public float scryloc;
	public float scrzloc;
	public float lastscrxloc;
	public float lastscryloc;
	public float finalxloc;
	public float finalyloc;
	public int   hiddenitem;
	public float signwave;
	public float tempxloc;
	public float tempyloc;

	public float xoff;
	public float yoff;
	public float distance;
	public float distx;
	public float disty;

	public GameObject gobj;
	public GameObject gobjWeb;

 	public MVSpecial()
	{
	}

	/// <summary>
	/// Copies only the active flag and the two item fields, leaving position and objects untouched.
	/// </summary>
	public void copyto(MVSpecial topiece)
	{
		topiece.active = active;
		topiece.item = item;
		topiece.itemplus = itemplus;
	}

	/// <summary>
	/// Also copies the screen x and y and the gobj reference, so both pieces then point at the same
	/// GameObject.
	/// </summary>
	public void swapcopyto(MVSpecial topiece)
	{
		topiece.active = active;
		topiece.item = item;
		topiece.itemplus = itemplus;
		topiece.scrxloc = scrxloc;
		topiece.scryloc = scryloc;
		topiece.gobj = gobj;
	}
}
