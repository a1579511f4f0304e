/*
 * Holds one doll's grid position, kind, ID, footprint size and placed value.
 */
using UnityEngine;

public class MVDoll
{
	public int Dollx;
	public int Dolly;
	public int Doll;
	public int DollID1;
	public int xsize;
	public int ysize;
	public int placed;

	public MVDoll()
	{
	}
	
}
