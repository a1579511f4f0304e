/*
 * Describes one match as up to eleven cell coordinates plus its ID, item, type and goop values.
 */
using UnityEngine;

public class MVMatch
{
	public bool active;

	public int ID = 0;
	public int length;
	public int item;
	public int type = 0;
	public int goop = 0;
	public int sxc;
	public int syc;
	public int oxc;
	public int oyc;
	public int[] xc = new int[11];
	public int[] yc = new int[11];

	private int tem1;

	public MVMatch()
	{
	}

	/// <summary>
	/// active is not copied. Target entries at or beyond length keep their old values.
	/// </summary>
	public void copyto(MVMatch tomatch)
	{
		tomatch.ID = ID;
		tomatch.length = length;
		tomatch.item = item;
		tomatch.type = type;
		tomatch.sxc = sxc;
		tomatch.syc = syc;
		tomatch.oxc = oxc;
		tomatch.oyc = oyc;
		tomatch.goop = goop;
		
		tem1 = 0; 
		// length must not exceed 11, the size of both coordinate arrays.
		while(tem1 < length)
		{
			tomatch.xc[tem1] = xc[tem1];
			tomatch.yc[tem1] = yc[tem1];
			tem1++;
		}
	}
}
