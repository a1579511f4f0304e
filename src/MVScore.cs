/*
 * Holds one score display's position, alpha, timers, scale and its scene objects.
 */
using UnityEngine;

public class MVScore
{
	public bool active;
	public float xc;
	public float yc;
	public float zc;
	public float alpha;
	public float timer;
	public float timerreset;
	public float scaletime;
	public float scale;
	public GameObject gobj;
	public GameObject[] gobjo = new GameObject[3];

	public MVScore()
	{
	}

}
