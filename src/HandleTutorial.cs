/*
 * Works like the hint popup, with a slower 0.7 s grow and 0.4 s shrink-out, and it ends by setting
 * maingame.TutorialTrigger instead of clearing HintActive. State 99, set before Start or at any
 * later time, skips the grow animation. It shows the Hint child at scale 1.0 with a backdrop alpha
 * of 0.8 and moves to state 2, which waits until state 3 is set from outside.
 */
using UnityEngine;

public class HandleTutorial : MonoBehaviour
{
	public int state;
	private float intime = 0.7f;
	private float intime2 = 0.2f;
    private float outtime = 0.4f;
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

		gobj.transform.localScale = new Vector3(scale, scale, 1.0f);
		gobjFade.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		
		// Unlike the hint popup, a 99 set before Start is honoured here, and every other value
		// resets to 0.
		if(state == 99)
		{
			state = 2;
			alpha = fadeamount;
			scale = 1.0f;
			
			gobj.transform.localScale = new Vector3(scale, scale, 1.0f);
			gobjFade.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		}
		else state = 0;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(gobj == null) return;
		if(state == 99) 
		{
			state = 2;
			alpha = fadeamount;
			scale = 1.0f;
			
			gobj.transform.localScale = new Vector3(scale, scale, 1.0f);
			gobjFade.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, alpha);
		}
		else if(state == 0) 
		{
			// Alpha rises 0.8/0.7, about 1.14 per second, and scale rises 1.2/0.7, about 1.71 per
			// second.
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
			
			// Scale falls 1.0/0.4 = 2.5 per second, so the popup vanishes about 0.4 s after state
			// 3 is set.
			ftem1 = outamount/outtime;
			ftem1 *= Time.deltaTime;
			scale -= ftem1;
			
			if(scale < 0.0f) 
			{
				state = 3;
				maingame.TutorialTrigger = true;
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
