/*
 * Records one move: its kind, two grid cells, score and active flag. copyto copies all seven
 * fields.
 */
using UnityEngine;

public class MVSolveMove
{
	public bool active;
	public int type;
	public int tx1;
	public int ty1;
	public int tx2;
	public int ty2;
	public int score;

	public MVSolveMove()
	{
	}

	public void copyto(MVSolveMove tomove)
	{
		tomove.active = active;
		tomove.type = type;
		tomove.tx1 = tx1;
		tomove.ty1 = ty1;
		tomove.tx2 = tx2;
		tomove.ty2 = ty2;
		tomove.score = score;
	}
}
