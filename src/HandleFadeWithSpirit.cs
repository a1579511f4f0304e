/*
 * Fades a popup in and out by driving three alpha levels each frame: one for the spirit children,
 * one for the box, texts, buttons and intro parts, and one for the Fade backdrop. fadestate picks
 * the phase. It fades in while it equals fadestatefadein1, holds while it equals fadestatestatic,
 * and fades out while it equals fadestatefadeout. After the fade-in completes, activatespirits
 * turns on the SpiritAnimation of each named spirit child. On fade-out the spirits are switched
 * off, and once the box alpha reaches zero, maingame.gamestate takes donestate and the object
 * destroys itself. setalpha looks every child up again by path under this object's name on each
 * call.
 */
using UnityEngine;

public class HandleFadeWithSpirit : MonoBehaviour
{
	/// <summary>
	/// Child names under this object whose renderers take fadeSalpha and whose SpiritAnimation is
	/// toggled.
	/// </summary>
	public string spirit1 = "1";
	public string spirit2 = "2";
	public string spirit3 = "3";
	
	public int donestate;
	public int fadestate;
	/// <summary>
	/// Left at 0, so it matches fadestate's default and a new instance starts fading in on its
	/// first Update.
	/// </summary>
	public int fadestatefadein1;
	public int fadestatefadeout = 2;
	public int fadestatestatic = 3;
	public int previousstate;
	private float ftem1;
	
	public float fadeSalpha;
	public float fadeBalpha;
	public float fadeFalpha;
	/// <summary>
	/// Target alphas and durations: each alpha rises by its target divided by the same 0.4 s, so
	/// all three reach their targets together.
	/// </summary>
	private float fadefadeamountS = 0.5f;
    private float fadefadeintime = 0.4f;
	private float fadefadeamountB = 1.0f;
    private float fadefadeouttime = 0.4f;
	private float fadefadeamountF = 0.8f;
	
	private GameObject gobj;
	private GameObject gobjFade;
	int tem1;
	// Use this for initialization
	void Start () 
	{
		fadeSalpha = 0.0f;
		fadeBalpha = 0.0f;
		fadeFalpha = 0.0f;
		
		gobjFade = GameObject.Find(name + "/Fade");
		setalpha();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Example: the box alpha rises at 1.0/0.4 = 2.5 per second, about 0.042 per frame at 60
		// fps.
		if(fadestate == fadestatefadein1) 
		{
			ftem1 = fadefadeamountS/fadefadeintime;
			ftem1 *= Time.deltaTime;
			fadeSalpha += ftem1;
			
			ftem1 = fadefadeamountB/fadefadeintime;
			ftem1 *= Time.deltaTime;
			fadeBalpha += ftem1;
			
			ftem1 = fadefadeamountF/fadefadeintime;
			ftem1 *= Time.deltaTime;
			fadeFalpha += ftem1;

			// Only the box alpha is tested because the three alphas finish together. The overshoot
			// is then snapped to the exact targets before the static hold.
			if(fadeBalpha > fadefadeamountB) 
			{
				fadeSalpha = fadefadeamountS;
				fadeBalpha = fadefadeamountB;
				fadeFalpha = fadefadeamountF;
				
				fadestate = fadestatestatic;
				// Spirit animation starts only after the fade-in has finished.
				activatespirits();
			}
			setalpha();
		}
		
		if(fadestate == fadestatefadeout) 
		{
			// While a real donestate is pending, the game is held in gamestateignore for the whole
			// fade-out.
			if(donestate != maingame.gamestateignore)
				maingame.gamestate = maingame.gamestateignore;
			
			deactivatespirits();
			
			ftem1 = fadefadeamountS/fadefadeouttime;
			ftem1 *= Time.deltaTime;
			fadeSalpha -= ftem1;
			// Each alpha is clamped at zero so the exact equality test below can succeed.
			if(fadeSalpha < 0.0f) fadeSalpha = 0.0f;
			
			ftem1 = fadefadeamountB/fadefadeouttime;
			ftem1 *= Time.deltaTime;
			fadeBalpha -= ftem1;
			if(fadeBalpha < 0.0f) fadeBalpha = 0.0f;

			ftem1 = fadefadeamountF/fadefadeouttime;
			ftem1 *= Time.deltaTime;
			fadeFalpha -= ftem1;
			if(fadeFalpha < 0.0f) fadeFalpha = 0.0f;
			
			setalpha();
			// About 0.4 s after fade-out begins, the box alpha hits 0. The pending state is handed
			// back and this object is removed.
			if(fadeBalpha == 0.0f) 
			{
				if(donestate != maingame.gamestateignore)
					maingame.gamestate = donestate;
				Destroy(gameObject);
			}
		}
	}

	private void setalpha()
	{
		// The Fade child is used without a null check, so it must exist. The children below are
		// optional.
		gobjFade.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeFalpha);

		gobj = GameObject.Find(name + "/" + spirit1);
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeSalpha);
		
		gobj = GameObject.Find(name + "/" + spirit2);
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeSalpha);
		
		gobj = GameObject.Find(name + "/" + spirit3);
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeSalpha);
		
		gobj = GameObject.Find(name + "/Box");
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		
		gobj = GameObject.Find(name + "/Text1");
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		
		gobj = GameObject.Find(name + "/Text2");
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		
		gobj = GameObject.Find(name + "/Text3");
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		
		gobj = GameObject.Find(name + "/Button0/Text");
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		
		gobj = GameObject.Find(name + "/Button0");
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		
		gobj = GameObject.Find(name + "/Button1/Text");
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		
		gobj = GameObject.Find(name + "/Button1");
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		
		gobj = GameObject.Find(name + "/Button2/Text");
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		
		gobj = GameObject.Find(name + "/Button2");
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		
		gobj = GameObject.Find(name + "/Button_Store");
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		
		gobj = GameObject.Find(name + "/Coins");
		if(gobj != null)
			gobj.GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);

		gobj = GameObject.Find(name + "/Intro");
		// If an Intro child exists, all of its listed parts and all five Tarot entries must exist
		// too, because they are not null-checked.
		if(gobj == null) return;
		GameObject.Find(name + "/Intro/Div").GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		GameObject.Find(name + "/Intro/3stars_base").GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		GameObject.Find(name + "/Intro/Icon").GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		GameObject.Find(name + "/Intro/Text1").GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		GameObject.Find(name + "/Intro/Intro_Msg").GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
		
		tem1 = 0;
		// Tarot0 to Tarot4, each with its Count_Circle and that circle's Count.
		while(tem1 < 5)
		{
			GameObject.Find(name + "/Intro/Tarot" + tem1).GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
			GameObject.Find(name + "/Intro/Tarot" + tem1 + "/Count_Circle").GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
			GameObject.Find(name + "/Intro/Tarot" + tem1 + "/Count_Circle/Count").GetComponent<Renderer>().material.color = new Color(1.0f,1.0f,1.0f, fadeBalpha);
			tem1++;
		}
 	}
	
	private void activatespirits()
	{
		// Any spirit child that is present must carry a SpiritAnimation component.
		gobj = GameObject.Find(name + "/" + spirit1);
		if(gobj != null)
			gobj.GetComponent<SpiritAnimation>().active = true;

		gobj = GameObject.Find(name + "/" + spirit2);
		if(gobj != null)
			gobj.GetComponent<SpiritAnimation>().active = true;
		
		gobj = GameObject.Find(name + "/" + spirit3);
		if(gobj != null)
			gobj.GetComponent<SpiritAnimation>().active = true;
	}
	
	private void deactivatespirits()
	{
		gobj = GameObject.Find(name + "/" + spirit1);
		if(gobj != null)
			gobj.GetComponent<SpiritAnimation>().active = false;

		gobj = GameObject.Find(name + "/" + spirit2);
		if(gobj != null)
			gobj.GetComponent<SpiritAnimation>().active = false;
		
		gobj = GameObject.Find(name + "/" + spirit3);
		if(gobj != null)
			gobj.GetComponent<SpiritAnimation>().active = false;
	}
}
