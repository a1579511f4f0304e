/*
 * Runs an options popup that slides up from below while the Fade backdrop fades in, then slides
 * back down as the backdrop fades out. Each frame it shows or hides the options_on mark for music,
 * sound, tutorial and hints from the flags in maingame.gamedata. slidestate starts at 0, which
 * equals stateslidein, so the popup enters at once. When the fade-out alpha reaches zero,
 * maingame.gamestate is set to donestate and the object is destroyed.
 */
using UnityEngine;

public class HandleOptions : MonoBehaviour 
{
	public int donestate;
	public int slidestate;
	public int stateslideout = 2;
	public int statestatic = 3;
	public int stateslidein;
	public float slideintime = 0.55f;
	public float slideouttime = 0.55f;
	private float slideymin;
	private float slidedist;
	private float slidex;
	private float slidey;
	private float slidez;
	
	public float fade1alpha;
	public float fadeamount = 0.8f;
	
	private float ftem1;
	private GameObject gobj;
	private GameObject gobjPopup;
	private GameObject gobjFade;
	int tem1;

	void Start () 
	{
		gobjFade = GameObject.Find(name + "/Fade");
		gobjPopup = GameObject.Find(name + "/Popup/Frame");
		
		gobjFade.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,0.0f);
		
	 	fade1alpha = 0.0f;

		// The Frame's bounds are measured here before gobjPopup is repointed to the whole Popup,
		// which is what actually moves.
		slidedist = gobjPopup.GetComponent<Renderer>().bounds.size.y*0.85f;
		slidex = gobjPopup.GetComponent<Renderer>().bounds.center.x;
		slidez = gobjPopup.GetComponent<Renderer>().bounds.center.z;
		// Start y is half a slide below -wysize/2, and the end y is one slidedist higher. Example:
		// with wysize 10 and a frame height of 4, slidedist is 3.4, so y goes from -6.7 to -3.3.
		slidey = (-maingame.wysize/2.0f)-(slidedist/2.0f);
		slideymin = slidey+slidedist;
		
		gobjPopup = GameObject.Find(name + "/Popup");
		gobjPopup.transform.position = new Vector3(slidex, slidey, slidez);
	}

	// Update is called once per frame
	void Update () 
	{
		gobj = GameObject.Find(name + "/Popup/Music/options_on");
		if(maingame.gamedata.musicflag)  gobj.SetActive(true);
		else gobj.SetActive(false);
		
		gobj = GameObject.Find(name + "/Popup/Sound/options_on");
		if(maingame.gamedata.soundflag)  gobj.SetActive(true);
		else gobj.SetActive(false);
		
		gobj = GameObject.Find(name + "/Popup/Tutorial/options_on");
		if(maingame.gamedata.tutorialflag)  gobj.SetActive(true);
		else gobj.SetActive(false);
		
		gobj = GameObject.Find(name + "/Popup/Hints/options_on");
		if(maingame.gamedata.hintflag)  gobj.SetActive(true);
		else gobj.SetActive(false);

		gobjFade = GameObject.Find(name + "/Fade");
		if(slidestate == stateslidein)
		{
			ftem1 = fadeamount/slideintime;
			ftem1 *= Time.deltaTime;
			fade1alpha += ftem1;
			
			ftem1 = slidedist/slideintime;
			ftem1 *= Time.deltaTime;
			slidey += ftem1;
			if(slidey > slideymin) slidey = slideymin;
			
			// The state turns static once alpha passes 0.8. slidey is clamped separately, so the
			// slide stops at slideymin.
			if(fade1alpha > fadeamount)
			{
				slidestate = statestatic;
			}
			
			gobjPopup.transform.position = new Vector3(slidex, slidey, slidez);
			gobjFade.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,fade1alpha);
		}
		
		if(slidestate == stateslideout)
		{
			ftem1 = fadeamount/slideouttime;
			ftem1 *= Time.deltaTime;
			fade1alpha -= ftem1;
			if(fade1alpha < 0.0f) fade1alpha = 0.0f;
			
			ftem1 = slidedist/slideintime;
			ftem1 *= Time.deltaTime;
			slidey -= ftem1;
			if(fade1alpha < 0.0f) fade1alpha = 0.0f;
			
			gobjPopup.transform.position = new Vector3(slidex, slidey, slidez);
			gobjFade.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f,fade1alpha);
			
			// Alpha is clamped to 0 above, so this exact test ends the slide-out.
			if(fade1alpha == 0.0f)
			{
				maingame.gamestate = donestate;
				Destroy(gameObject);
			}
		}
	}

}
