/*
 * Pops up the Hint child and fades in the Fade backdrop, using the integer state. State 0 grows
 * the scale past 1.2 while alpha rises toward 0.8, and state 1 settles the scale back to 1.0.
 * State 2 has no branch, so the hint stays shown until something sets state to 3. State 3 shrinks
 * it away, clears maingame.HintActive and destroys the object.
 */
using UnityEngine;

public class HandleHint : MonoBehaviour
{
	public int state;
	private float intime = 0.4f;
	private float intime2 = 0.2f;
    private float outtime = 0.25f;
	private float inamount = 1.2f;
	private float inamount2 = 0.2f;
	private float outamount = 1.0f;
	private float fadeamount = 0.8f;
	private float timer;
	private float alpha;
	private float scale;

	private GameObject gobj;
	private GameObject gobjFade;

	// Use this for initialization
	void Start () 
	{
		gobj = GameObject.Find(name + "/Hint");
		gobjFade = GameObject.Find(name + "/Fade");
	
		// scale and alpha start at 0, so the hint is first applied invisible and at zero size.
		gobj.transform.localScale = new Vector3(scale, scale, 1.0f);
		gobjFade.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		
		// Any state set before Start is overwritten here.
		state = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(state == 0) 
		{
			// Rates: alpha rises 0.8/0.4 = 2 per second and scale 1.2/0.4 = 3 per second, so the
			// grow takes about 0.4 s.
			float ftem1 = fadeamount/intime;
			ftem1 *= Time.deltaTime;
			alpha += ftem1;
			
			ftem1 = inamount/intime;
			ftem1 *= Time.deltaTime;
			scale += ftem1;
			
			if(scale >= inamount) 
				state = 1;

			gobj.transform.localScale = new Vector3(scale, scale, 1.0f);
			gobjFade.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		}

		else if(state == 1) 
		{
			// Shrinks 0.2/0.2 = 1 per second, so the overshoot from about 1.2 to 1.0 takes about
			// 0.2 s.
			float ftem1 = inamount2/intime2;
			ftem1 *= Time.deltaTime;
			scale -= ftem1;
			
			if(scale < 1.0f)
			{
				scale = 1.0f;
				state = 2;
			}
			
			gobj.transform.localScale = new Vector3(scale, scale, 1.0f);
		}

		else if(state == 3) 
		{
			float ftem1 = fadeamount/outtime;
			ftem1 *= Time.deltaTime;
			alpha -= ftem1;
			
			// Scale falls 1.0/0.25 = 4 per second, so from 1.0 it goes below zero after about 0.25
			// s.
			ftem1 = outamount/outtime;
			ftem1 *= Time.deltaTime;
			scale -= ftem1;
			
			if(scale < 0.0f) 
			{
				state = 3;
				maingame.HintActive = false;
				Destroy(gameObject);
			}
			else 
			{
				gobj.transform.localScale = new Vector3(scale, scale, 1.0f);
				gobjFade.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, alpha);
			}
		}
	}

}
