/*
 * Builds and sends the game's server requests for queued scores, map scores and ratings, and for
 * level-list downloads. It also runs several popups and board animations on the shared maingame
 * state. handleautonetworking picks the first pending slot in the gamedata queues and hands it to
 * initpostscore, initpostscoremap or initreportrating, which turn it into a JSON request for
 * syncednetworkcall. The solver purchase flow goes from initpurchasesolve to
 * checkpurchasesolveconfirmlinks, and then to purchasesolve. Dead-spider, destroyer and mimic
 * effects are driven frame by frame through the Specials array and board.Spots. Every
 * screen-to-display conversion hands back its result through convx and convy, which are read right
 * after each call.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;
using System.Security.Cryptography;
using Facebook.Unity;


public partial class maingame : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Sends score queue slot ind as a post-score request. ind must index the ten-slot
	/// PostDataScore arrays, and TarotPre and TarotPost need at least eight entries. Identity
	/// fields come from gamedata, and so do the player's current progress, achievement and purchase
	/// totals, which go out with every score.
	/// </summary>
	void initpostscore(int ind)
	{				
		JSONObject obj = new JSONObject();
		obj.put("Action",mvactionpostscore);					
		obj.put("AID",gamedata.AccountID);
		obj.put("Admin",gamedata.Admin);			
		obj.put("Source",UnitySource);
		obj.put("Account",gamedata.DeviceID);
		obj.put("UserName",gamedata.PostDataScoreName[ind]);            
		obj.put("LevelID",gamedata.PostDataScoreLevelID[ind]);                        
		obj.put("Score",gamedata.PostDataScore[ind]);                        
		obj.put("Pins",gamedata.PostDataScorePins[ind]);                        						
		obj.put("Credits",gamedata.Credits);
		// Writes keys PreTarot0 through PreTarot7, and the next loop writes PostTarot0 through
		// PostTarot7.
		for(int i=0;i<8;i++)
		obj.put("PreTarot"+i,gamedata.TarotPre[i]);                						
		for(int i=0;i<8;i++)
		obj.put("PostTarot"+i,gamedata.TarotPost[i]);                						
		obj.put("Progress",gamedata.MapProgress);                						
		obj.put("achvflags",gamedata.achvflags);                						
		obj.put("LastDaily",gamedata.LastDaily);                						
		obj.put("LastWeekly",gamedata.LastWeekly);                						
		obj.put("unlimitedtime",gamedata.unlimitedtime);                						
		obj.put("lastday",gamedata.lastday);            
		obj.put("consecutivedays",gamedata.consecutivedays);                						
		obj.put("worldachv1",gamedata.worldachv1);                						
		obj.put("worldachv2",gamedata.worldachv2);                						
		obj.put("worldachv3",gamedata.worldachv3);                						
		obj.put("worldachv4",gamedata.worldachv4);                						

		obj.put("PurchaseCount",gamedata.PurchaseCount);                            
		// PurchaseValue is cast to double before it goes into the JSON object.
		obj.put("PurchaseValue",(double)gamedata.PurchaseValue);    
		obj.put("AdsWatched",gamedata.AdsWatched);        
		
		// The request is handed off and the method returns. Nothing in it clears the queue slot.
		syncednetworkcall(obj.toString(),neterrormsgpostscore,neterrordestpostscore,false,false);	
		
	}
	
	
	/// <summary>
	/// Sends the same payload as initpostscore except for two things: the action is the map-score
	/// one, and LevelID is shifted down by one. Network errors use the same post-score message and
	/// destination.
	/// </summary>
	void initpostscoremap(int ind)
	{				
		
		JSONObject obj = new JSONObject();
		obj.put("Action",mvactionpostscoremap);					
		obj.put("AID",gamedata.AccountID);
		obj.put("Admin",gamedata.Admin);			
		obj.put("Source",UnitySource);
		obj.put("Account",gamedata.DeviceID);
		obj.put("UserName",gamedata.PostDataScoreName[ind]);            
		// Stored IDs are offset by one. A slot holding 1 posts LevelID 0, and a slot holding 6
		// posts 5. This lets level 0 reach the server, while a stored 0 still marks an empty queue
		// slot for handleautonetworking.
		obj.put("LevelID",gamedata.PostDataScoreLevelID[ind]-1);                                    
		obj.put("Score",gamedata.PostDataScore[ind]);                        
		obj.put("Pins",gamedata.PostDataScorePins[ind]);                        						
		obj.put("Credits",gamedata.Credits);
		for(int i=0;i<8;i++)
		obj.put("PreTarot"+i,gamedata.TarotPre[i]);                						
		for(int i=0;i<8;i++)
		obj.put("PostTarot"+i,gamedata.TarotPost[i]);                						
		obj.put("Progress",gamedata.MapProgress);                						
		obj.put("achvflags",gamedata.achvflags);                						
		obj.put("LastDaily",gamedata.LastDaily);                						
		obj.put("LastWeekly",gamedata.LastWeekly);                						
		obj.put("unlimitedtime",gamedata.unlimitedtime);                						
		obj.put("lastday",gamedata.lastday);            
		obj.put("consecutivedays",gamedata.consecutivedays);                						
		obj.put("worldachv1",gamedata.worldachv1);                						
		obj.put("worldachv2",gamedata.worldachv2);                						
		obj.put("worldachv3",gamedata.worldachv3);                						
		obj.put("worldachv4",gamedata.worldachv4);                						

		obj.put("PurchaseCount",gamedata.PurchaseCount);                            
		obj.put("PurchaseValue",(double)gamedata.PurchaseValue);    
		obj.put("AdsWatched",gamedata.AdsWatched);                
		                
		syncednetworkcall(obj.toString(),neterrormsgpostscore,neterrordestpostscore,false,false);	
		
	}
	
	
	/// <summary>
	/// Sends rating queue slot ind. Unlike the score posts, the name sent is the current
	/// gamedata.UserName rather than a name stored per slot.
	/// </summary>
	void initreportrating(int ind)
	{				
		
		JSONObject obj = new JSONObject();
		obj.put("Action",mvactionpostrating);					
		obj.put("AID",gamedata.AccountID);
		obj.put("Admin",gamedata.Admin);			
		obj.put("Source",UnitySource);
		obj.put("Account",gamedata.DeviceID);					
		obj.put("UserName",gamedata.UserName);                        
		obj.put("LevelID",gamedata.PostDataRatingLevelID[ind]);                        
		obj.put("Rating",gamedata.PostDataRating[ind]);                        		
        syncednetworkcall(obj.toString(),neterrormsgpostrating,neterrordestpostrating,false,false);	
		
	}
	
	/// <summary>
	/// Sends at most one queued request per call. Nothing goes out before networkwaittime has
	/// passed, while a request is active, or while auto-sync is switched off. Scores always come
	/// before ratings: the rating queue is scanned only when all ten score slots have LevelID 0.
	/// </summary>
	void handleautonetworking()
	{
		if(CurrentTimeMillis()<networkwaittime)return;
		if(networkactive)return;
		if(ignoreautosync)return;
		int i;
		// Takes the lowest slot with a nonzero LevelID. For example, if slots 0 to 2 are empty and
		// slot 3 is filled, networkindex becomes 3, slot 3 is sent, and the break leaves i at 3.
		for(i=0;i<10;i++)
		{
			if(gamedata.PostDataScoreLevelID[i]!=0)
			{
		
				networkindex=i;
				// A PostDataScoreSource of 0 means a plain score post. Any other value sends the
				// slot as a map score.
				if(gamedata.PostDataScoreSource[i]==0)initpostscore(networkindex);				
				else initpostscoremap(networkindex);
				break;
			}

		}
		// i reaches 10 only when the loop found no pending score. Any other value means a score
		// was just sent, so the ratings must wait for a later call.
		if(i!=10)return;

		for(i=0;i<10;i++)
		{
			if(gamedata.PostDataRatingLevelID[i]!=0)
			{
		
				networkindex=i;
				initreportrating(networkindex);
				break;
			}

		}
		if(i!=10)return;
	
	}
	
	
	/// <summary>
	/// Opens the solver purchase confirmation. The popup starts fully transparent and fades in,
	/// with gamestateeditor set as its done state. gamestate switches so that
	/// checkpurchasesolveconfirmlinks handles input from here on.
	/// </summary>
	void initpurchasesolve()
	{
		gobjEditorInput = Instantiate(Resources.Load("prefab/Purchase_Solve_Confirm", typeof(GameObject))) as GameObject;
        gobjEditorInput.name="Popup";
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate=fadestatefadein1;
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeBalpha=0;
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeSalpha=0;
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadeFalpha=0;				
		gobjEditorInput.GetComponent<HandleFadeWithSpirit>().donestate=gamestateeditor;
        gamestate=gamestatepurchasesolveconfirm;          		

        // These path lookups rely on the instance having been renamed to "Popup" above. Changing
        // either name breaks every Find in this popup and in its input handler.
        GameObject child = GameObject.Find("Popup/Button0/HL");
        child.SetActive(false);    
        child = GameObject.Find("Popup/Button1/HL");
        child.SetActive(false);    			
        // Centres the popup on the screen and sets its depth to editorconfirmlayer.
        convertscreentodisplayxy(wxsize/2,wysize/2,1.0f);
        gobjEditorInput.transform.position=new Vector3(convx,convy,editorconfirmlayer);
        gobjEditorInput.transform.localScale=new Vector3(1,1,1);
						
        // Concatenating with an empty string turns the integer price into display text.
        GameObject.Find("Popup/Text3").GetComponent<TextMesh>().text = ""+buysolvercredits;
		
	}
	
	
	/// <summary>
	/// A button acts only when the pointer is pressed and released over the same button. A press
	/// highlights the button under the pointer and stores 0 (buy) or 1 (cancel) in
	/// inputbuttonpressed. A release hides both highlights and acts only if the pointer is still
	/// inside the button that was recorded. Hit boxes are each button's renderer bounds converted
	/// to screen space, extending half the size on each side of the centre. The comparisons are
	/// strict, so a point exactly on an edge misses.
	/// </summary>
	void checkpurchasesolveconfirmlinks(int mx,int my,int mx2,int my2)
	{
		float x,y,x2,y2;		
		GameObject child;		

		if(mouseeventtype==mouseeventtypefire1up||mouseeventtype==mouseeventtyperelease)
		{					
			// Clearing mouseeventtype consumes the event, so one release is handled only once.
			mouseeventtype=0;
			child = GameObject.Find("Popup/Button0/HL");
			child.SetActive(false);
			child = GameObject.Find("Popup/Button1/HL");
			child.SetActive(false);			
			child = GameObject.Find("Popup/Button0");
			convertdisplaytoscreenxy(child.GetComponent<Renderer>().bounds.center.x,child.GetComponent<Renderer>().bounds.center.y,1);
			x=convx-child.GetComponent<Renderer>().bounds.size.x/2;
			x2=convx+child.GetComponent<Renderer>().bounds.size.x/2;
			y=convy-child.GetComponent<Renderer>().bounds.size.y/2;
			y2=convy+child.GetComponent<Renderer>().bounds.size.y/2;
			// For example, pressing Button0 and releasing over Button0 buys the solver. Pressing
			// Button1 and releasing over Button0 does nothing, because inputbuttonpressed is 1.
			if((mx>x&&mx<x2&&my>y&&my<y2)&&inputbuttonpressed==0)
			{				
				// The purchase is applied before the fade-out starts. The early return skips the
				// Button1 test.
				purchasesolve();											
				gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate=fadestatefadeout;
				return;
			}
			child = GameObject.Find("Popup/Button1");
			convertdisplaytoscreenxy(child.GetComponent<Renderer>().bounds.center.x,child.GetComponent<Renderer>().bounds.center.y,1);
			x=convx-child.GetComponent<Renderer>().bounds.size.x/2;
			x2=convx+child.GetComponent<Renderer>().bounds.size.x/2;
			y=convy-child.GetComponent<Renderer>().bounds.size.y/2;
			y2=convy+child.GetComponent<Renderer>().bounds.size.y/2;
			if((mx>x&&mx<x2&&my>y&&my<y2)&&inputbuttonpressed==1)
			{				
				gobjEditorInput.GetComponent<HandleFadeWithSpirit>().fadestate=fadestatefadeout;
				return;					
			}
		}
		// Both buttons are tested on a press. If their bounds overlapped, Button1 would win,
		// because it is checked second and overwrites inputbuttonpressed.
		if(mouseeventtype==mouseeventtypefire1down||mouseeventtype==mouseeventtypeclick)
		{		
			mouseeventtype=0;			
			child = GameObject.Find("Popup/Button0");
			convertdisplaytoscreenxy(child.GetComponent<Renderer>().bounds.center.x,child.GetComponent<Renderer>().bounds.center.y,1);
			x=convx-child.GetComponent<Renderer>().bounds.size.x/2;
			x2=convx+child.GetComponent<Renderer>().bounds.size.x/2;
			y=convy-child.GetComponent<Renderer>().bounds.size.y/2;
			y2=convy+child.GetComponent<Renderer>().bounds.size.y/2;
			if(mx>x&&mx<x2&&my>y&&my<y2)
			{									
				child = GameObject.Find("Popup/Button0/HL");
				child.SetActive(true);    
				inputbuttonpressed=0;
			}
			child = GameObject.Find("Popup/Button1");
			convertdisplaytoscreenxy(child.GetComponent<Renderer>().bounds.center.x,child.GetComponent<Renderer>().bounds.center.y,1);
			x=convx-child.GetComponent<Renderer>().bounds.size.x/2;
			x2=convx+child.GetComponent<Renderer>().bounds.size.x/2;
			y=convy-child.GetComponent<Renderer>().bounds.size.y/2;
			y2=convy+child.GetComponent<Renderer>().bounds.size.y/2;
			if(mx>x&&mx<x2&&my>y&&my<y2)
			{				
				child = GameObject.Find("Popup/Button1/HL");
				child.SetActive(true);    
				inputbuttonpressed=1;
			}
		
		}
	}
	
	
	/// <summary>
	/// Turns on the edit board's solver and charges buysolvercredits by passing a negative amount
	/// to givecoins. It then saves the edit board so the purchase persists.
	/// </summary>
	void purchasesolve()
	{
		EditBoard.SolveActive=true;
		givecoins(-buysolvercredits);		
		saveeditboard();	
    }

   
	
	void initnotenoughtcredits()
	{
		// Shows an info popup with no destination state.
		initinfopopup("Coins","You don't have enough Coins to Purchase the Solver. You can Buy more Coins in the Voodoo Store.",gamestatedestinationnone);
	}	
	
	
	/// <summary>
	/// Sets the three completion flags together and writes the data file at once, so the solved
	/// state survives a restart.
	/// </summary>
	void setboardassolved(MVBoard board)
	{
		board.Completed=true;
		board.Touched=true;
		board.Solved=true;
		savedatafile();
	}
	
				
	/// <summary>
	/// Copies either the slow or the fast preset into the eleven live timing fields. Any new timing
	/// field needs a slow and a fast value added to both branches, or it will keep whichever speed
	/// was set last.
	/// </summary>
	void setspeed(bool fast)
	{
		if(!fast)
		{
			piecelandtime=piecelandtimeslow;
			piecedelaytimeset=piecedelaytimesetslow;
			pieceslidetimeset=pieceslidetimesetslow;
			pieceslidediagtimeset=pieceslidediagtimesetslow;
			speciallinemovespeed=speciallinemovespeedslow;

			itemtypetransformsnakeLRUD1time=itemtypetransformsnakeLRUD1timeslow;
			itemtypetransformsnakeLRUD2time=itemtypetransformsnakeLRUD2timeslow;
			itemtypetransformsnakeLRUD3time=itemtypetransformsnakeLRUD3timeslow;
			itemtypetransformskull1time=itemtypetransformskull1timeslow;
			itemtypetransformskull2time=itemtypetransformskull2timeslow;
			itemtypetransformskull3time=itemtypetransformskull3timeslow;

		}
		else
		{
			piecelandtime=piecelandtimefast;
			piecedelaytimeset=piecedelaytimesetfast;
			pieceslidetimeset=pieceslidetimesetfast;
			pieceslidediagtimeset=pieceslidediagtimesetfast;
			speciallinemovespeed=speciallinemovespeedfast;

			itemtypetransformsnakeLRUD1time=itemtypetransformsnakeLRUD1timefast;
			itemtypetransformsnakeLRUD2time=itemtypetransformsnakeLRUD2timefast;
			itemtypetransformsnakeLRUD3time=itemtypetransformsnakeLRUD3timefast;
			itemtypetransformskull1time=itemtypetransformskull1timefast;
			itemtypetransformskull2time=itemtypetransformskull2timefast;
			itemtypetransformskull3time=itemtypetransformskull3timefast;
		}
	}

	/// <summary>
	/// Spawns a dead-spider effect at the position of spider special spind. If getspecialindex
	/// returns -1, meaning no free slot, nothing is created. rotation is 90*(4-facing) mod 360:
	/// facing 1 gives 270 and facing 0 gives 360, which becomes 0. rotation2 is a random heading
	/// that movedeadspider uses as the flight direction.
	/// </summary>
	void createdeadspider(MVBoard board,int spind)
	{
	
		int sind=getspecialindex();
		if(sind==-1)return;				
		
		Specials[sind].active=true;
		Specials[sind].status=specialdeadspider;									
		Specials[sind].alpha=1;
		Specials[sind].scale=1;
		Specials[sind].animframe=0;							
		Specials[sind].rotation2=UnityEngine.Random.Range(0f,359f);
		Specials[sind].rotation=90*(4-Specials[spind].facing);
		Specials[sind].rotation%=360;
		Specials[sind].timer=spideranimatetime;
		Specials[sind].animframe=0;							
		Specials[sind].distance=0;
		
		Specials[sind].scrxloc=Specials[spind].scrxloc;
		Specials[sind].scryloc=Specials[spind].scryloc;
		// tempxloc and tempyloc keep the starting point, because movedeadspider rebuilds the
		// position from it on every frame.
		Specials[sind].tempxloc=Specials[spind].scrxloc;
		Specials[sind].tempyloc=Specials[spind].scryloc;
		Specials[sind].scrzloc=spiderlayer-10;
		// If the slot still holds an object from earlier use, that object is destroyed and a fresh
		// one is built, so no components from the old use carry over.
		if(Specials[sind].gobj!=null)
		{
			Destroy(Specials[sind].gobj);
			Specials[sind].gobj=null;	
		}

		if(Specials[sind].gobj==null)
		{
			Specials[sind].gobj=new GameObject();	
			Specials[sind].gobj.name="Dead Spider";						
			Specials[sind].gobj.AddComponent<SpriteRenderer>();
            // This placeholder sprite is replaced by the first spider frame right after.
            Specials[sind].gobj.GetComponent<SpriteRenderer>().sprite = new Sprite();
		}					
						
		Specials[sind].gobj.GetComponent<SpriteRenderer>().sprite=spritetechspider[0];//set to first frame			
		Specials[sind].gobj.GetComponent<Renderer>().material.color=new Color(1,1,1,1);
		convertscreentodisplayxy(Specials[sind].scrxloc,Specials[sind].scryloc,1);																
		Specials[sind].gobj.transform.position=new Vector3(convx,convy,specialslayer);
		Specials[sind].gobj.transform.localScale=new Vector3(Specials[sind].scale,Specials[sind].scale,1);															
	}

	/// <summary>
	/// Advances a dead spider by one frame. Scale grows by 1 per second and is capped at 3.
	/// distance grows by wxsize/2/maxscorescale per second. The position is the start point plus
	/// the offset (0, distance) rotated by rotation2, with y subtracted.
	/// </summary>
	void movedeadspider(int ind)
	{
        float angle;        
		float tempx;
		float tempy;
		float speed;		
        speed = 1;
        speed *= Time.deltaTime;    
		Specials[ind].scale += speed;		
		if(Specials[ind].scale>3)Specials[ind].scale=3;
		speed = wxsize/2/maxscorescale;
		speed *= Time.deltaTime;
        Specials[ind].distance+= speed;

        // scrxloc and scryloc briefly hold the local offset before being overwritten with the
        // result. Since x is 0, the math reduces to tempx = start x - distance*sin and tempy =
        // start y - distance*cos. For rotation2 = 0, the spider moves straight toward smaller y.
        // For 90, it moves toward smaller x.
        Specials[ind].scrxloc = 0;
        Specials[ind].scryloc = Specials[ind].distance;
        angle = Specials[ind].rotation2 / 360 * 2 * Mathf.PI;
        tempx = Specials[ind].tempxloc + (Specials[ind].scrxloc * Mathf.Cos(angle) - Specials[ind].scryloc * Mathf.Sin(angle));
        tempy = Specials[ind].tempyloc - (Specials[ind].scrxloc * Mathf.Sin(angle) + Specials[ind].scryloc * Mathf.Cos(angle));
        Specials[ind].scrxloc = tempx;
        Specials[ind].scryloc = tempy;
        
		convertscreentodisplayxy(Specials[ind].scrxloc,Specials[ind].scryloc,1);                

        Specials[ind].gobj.transform.position = new Vector3(convx, convy, specialslayer);
        Specials[ind].gobj.transform.localScale = new Vector3(Specials[ind].scale, Specials[ind].scale, 1);
		
		// 360/360 is integer 1, so the spin is 720 degrees per second.
		speed=360/360*720;	
		speed *= Time.deltaTime;		
		Specials[ind].gobj.transform.Rotate(0,0,speed);
		
		// When distance passes wxsize, the slot is freed and its object destroyed. For example,
		// with maxscorescale 2 the speed is wxsize/4 per second, which takes four seconds.
		if(Specials[ind].distance>wxsize)
		{
			Specials[ind].active=false;
			Destroy(Specials[ind].gobj,0);
			Specials[ind].gobj=null;				
		}		
	}	
	
	
	
	
	/// <summary>
	/// Returns false and changes nothing if a hint is already showing. Otherwise it builds the
	/// popup, sets HintActive and returns true. The share button appears only when the player is
	/// logged in to Facebook and fbshare has at least 5 characters. A hint image is loaded only
	/// when hintstr is longer than 5 characters, so a 5-character hintstr gets no image while a
	/// 5-character fbshare still allows sharing.
	/// </summary>
	bool inithintpopup(string title,string text,string hintstr,string footer,string fbshare,float x,float y)
	{
		if(HintActive)return false;
						
		HintShareActive=true;
		HintShareMessage=fbshare;
		if(!FB.IsLoggedIn)HintShareActive=false;
		if(fbshare.Length<5)HintShareActive=false;
				
		createeffect(-1,"Mist_Cloud_Hint",wxsize/2,wysize/2,hintlayer+1);			
		
		gobjHint = Instantiate(Resources.Load("prefab/Hint_Popup", typeof(GameObject))) as GameObject;
        gobjHint.name="Hint_Popup";
		// The x and y arguments are overwritten here, so the popup is always centred.
		x=wxsize/2;y=wysize/2;
		convertscreentodisplayxy(x,y,1);
        gobjHint.transform.position=new Vector3(convx,convy,hintlayer);
		
		GameObject child;
    	child = GameObject.Find("Hint_Popup/Hint/Button0/HL");						
		child.SetActive(false);    
        
        GameObject.Find("Hint_Popup/Hint/Title").GetComponent<TextMesh>().text = title;
        GameObject.Find("Hint_Popup/Hint/Footer").GetComponent<TextMesh>().text = footer;

		GameObject newchild;
		
        float tempsize;
        TextMesh tmtext;
        string str;
		
        // The body text is wrapped by getformatstring to 70% of the hint panel's width.
        tempsize = GameObject.Find("Hint_Popup/Hint").GetComponent<Renderer>().bounds.size.x*0.7f;        
        tmtext = GameObject.Find("Hint_Popup/Hint/Text").GetComponent<TextMesh>();      
        str = getformatstring(tmtext,text, tempsize);
        tmtext.text=str;
				
		if(hintstr.Length>5)
		{
			newchild = Instantiate(Resources.Load("hint_prefab/"+hintstr, typeof(GameObject))) as GameObject;						
			// The image is placed at the Image anchor and then parented to it, so it moves with
			// the popup.
			newchild.transform.position= new Vector3( GameObject.Find("Hint_Popup/Hint/Image").transform.position.x, GameObject.Find("Hint_Popup/Hint/Image").transform.position.y,GameObject.Find("Hint_Popup/Hint/Image").transform.position.z);			
			newchild.transform.SetParent(GameObject.Find("Hint_Popup/Hint/Image").transform);        
		}
				
		// Without sharing, Button1 is hidden entirely. With sharing, only its highlight is hidden.
		if(!HintShareActive)		
		{
			child = GameObject.Find("Hint_Popup/Hint/Button1");				
			child.SetActive(false);    
		}
		else
		{
			child = GameObject.Find("Hint_Popup/Hint/Button1/HL");						
			child.SetActive(false);    
		}
		
		HintActive=true;
		return true;
	}	
	
	
	/// <summary>
	/// Removes the mist cloud if one exists, then sets the popup's HandleHint state to 3.
	/// HintActive is not changed here.
	/// </summary>
	void destroyhintpopup()
	{
		GameObject obj = GameObject.Find("Mist_Cloud_Hint");		
		if(obj!=null)
		{
			Destroy(obj, 0);
		}		
		gobjHint.GetComponent<HandleHint>().state=3;
	}	

	
	/// <summary>
	/// Fades a destroyer piece in over two phases. In substatus 0, scale shrinks from
	/// 1+destroyerformscale toward 1 at destroyerformscale/destroyerformtime per second, while
	/// alpha rises from 0.5 at 0.5/destroyerformtime per second. Both reach their end after about
	/// destroyerformtime seconds. For example, with a time of 0.5 and a form scale of 1, scale
	/// falls 2 per second and alpha rises 1 per second.
	/// </summary>
	void handledestroyerform( MVBoard board,int tx,int ty)
	{
		float offset;
		
		if(board.Spots[tx,ty].substatus==0)
		{						
			offset=destroyerformscale/destroyerformtime;	
			offset *=Time.deltaTime;			
			board.Spots[tx,ty].scale-=offset;
			if(board.Spots[tx,ty].scale<1)
			{
				board.Spots[tx,ty].scale=1;						
			}
			
			offset=0.5f/destroyerformtime;	
			offset *=Time.deltaTime;			
			board.Spots[tx,ty].alpha+=offset;
			// The phase change is triggered by alpha alone. Scale is only clamped, so it can sit
			// at 1 for a frame or two before alpha reaches 1.
			if(board.Spots[tx,ty].alpha>=1)
			{
				board.Spots[tx,ty].alpha=1;						
				board.Spots[tx,ty].timer=destroyerformtime1;
				board.Spots[tx,ty].substatus=1;		
			}
			
		}
		else if(board.Spots[tx,ty].substatus==1)
		{			
			// In phase 1, the piece returns to idle. Its power-up effects are cleared, and the
			// texture and effects are rebuilt through setpiecetexture.
			board.Spots[tx,ty].scale=1;			
			board.Spots[tx,ty].status=pieceidle;												
			killPUeffects(board,tx,ty);
			setpiecetexture(board,tx,ty,board.Spots[tx,ty].item,0,true);			
		}
		
		// The spot is drawn on every call, 20 units below its scrzloc in z.
		convertscreentodisplayxy(board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc,1);		
		board.Spots[tx,ty].gobjP.transform.position=new Vector3(convx,convy,board.Spots[tx,ty].scrzloc-20);
		board.Spots[tx,ty].gobjP.transform.localScale=new Vector3(board.Spots[tx,ty].scale,board.Spots[tx,ty].scale,1);		
		board.Spots[tx,ty].gobjP.GetComponent<Renderer>().material.color=new Color(1,1,1,board.Spots[tx,ty].alpha);

	
	}
	
			

    /// <summary>
    /// Handles a special that has reached its target spot (destx, desty). The slot and its object
    /// are freed first. If the target has a web, orb or either rope overlay, the piece is destroyed
    /// and the method returns, so line and explode pieces under those overlays are never triggered
    /// here. Otherwise, line pieces switch to piecespecial1LRUD and explode pieces to
    /// piecespecial1Explode, and anything else is destroyed.
    /// </summary>
    void initspecialdestroy(MVBoard board,int ind)
    {
        Specials[ind].active = false;        
        Destroy(Specials[ind].gobj, 0);
        Specials[ind].gobj = null;
        int tx= Specials[ind].destx;
        int ty=Specials[ind].desty;        
        if(board.Spots[tx, ty].overactive)
        {
            if (board.Spots[tx, ty].over == overwebID || board.Spots[tx, ty].over == overorbID || board.Spots[tx, ty].over == overrope0ID || board.Spots[tx, ty].over == overrope1ID)
            {            
                destroypiece(board, tx, ty, powerflagitems + powerflagblocks, 1,false);
                return;
            }
        }
        if (board.Spots[tx, ty].itemtype == itemtypelineLR)
        {
            board.Spots[tx, ty].status= piecespecial1LRUD;
        }
        else if (board.Spots[tx, ty].itemtype == itemtypelineUD)
        {
            board.Spots[tx, ty].status = piecespecial1LRUD;
        }
        else if (board.Spots[tx, ty].itemtype == itemtypeexplode)
        {
            board.Spots[tx, ty].status = piecespecial1Explode;
        }
        else
        {
            destroypiece(board, tx, ty, powerflagitems + powerflagblocks, 1,false);
        }
    }
    /// <summary>
    /// Frees the special's slot and object without touching the board.
    /// </summary>
    void initspecialspecialmark3destroy(MVBoard board, int ind)
    {
        Specials[ind].active = false;
        
        Destroy(Specials[ind].gobj, 0);
        Specials[ind].gobj = null;       
    }	

	
	/// <summary>
	/// Resets a spot to the plain sprite for item. It sits at pieceslayer, unrotated, with scale
	/// and alpha 1, and is sized by sizex and sizey. When addeffects is set, itemspecial1 and
	/// itemspecial2 also get an overlay in the first free slot of five, where 0 marks a free slot.
	/// If all five are taken, no overlay is added.
	/// </summary>
	void setpiecetexture(MVBoard board,int tx,int ty,int item,int addgoop,bool addeffects)
	{
		board.Spots[tx,ty].gobjP.GetComponent<SpriteRenderer>().sprite=spritepieces[item];									
		convertscreentodisplayxy(board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc,1);								
		board.Spots[tx,ty].gobjP.transform.position=new Vector3(convx,convy,pieceslayer);					
		board.Spots[tx,ty].gobjP.transform.localRotation=Quaternion.identity;		
		board.Spots[tx,ty].scale=1;											
		board.Spots[tx,ty].alpha=1;											
		board.Spots[tx,ty].gobjP.transform.localScale=new Vector3(board.Spots[tx,ty].scale*board.Spots[tx,ty].sizex,board.Spots[tx,ty].scale*board.Spots[tx,ty].sizey,1);		
		board.Spots[tx,ty].gobjP.GetComponent<Renderer>().material.color=new Color(1,1,1,1);
        if (addeffects)
        {
            if (item== itemspecial1) {
                for (int j = 0; j < 5; j++)
                {
                    if (board.Spots[tx, ty].PUeffect[j] == 0) {
                        board.Spots[tx, ty].PUeffect[j] = 12;
                        // Effect code 12 marks the destroyer overlay, and the mimic overlay below
                        // uses 13.
                        board.Spots[tx, ty].gobjEffect[j] = Instantiate(Resources.Load("prefab/Destroyer_Spirit_InPotion", typeof(GameObject))) as GameObject;
                        board.Spots[tx, ty].PUscrxloc[j] = board.Spots[tx, ty].scrxloc;
                        board.Spots[tx, ty].PUscryloc[j] = board.Spots[tx, ty].scryloc;
                        board.Spots[tx, ty].PUscale[j] = 1;
                        board.Spots[tx, ty].PUscale2[j] = 1;
                        board.Spots[tx, ty].PUalpha[j] = 1;
                        // This also pins the spot's scrzloc to pieceslayer, and the overlay is
                        // placed half a unit above that in z.
                        board.Spots[tx,ty].scrzloc=pieceslayer;
						// Parenting the overlay to the piece object makes it follow the piece's
						// movement and scale.
						board.Spots[tx, ty].gobjEffect[j].transform.SetParent(board.Spots[tx, ty].gobjP.transform);
                        convertscreentodisplayxy(board.Spots[tx, ty].PUscrxloc[j], board.Spots[tx, ty].PUscryloc[j], 1);
                        
						board.Spots[tx, ty].gobjEffect[j].transform.position = new Vector3(convx, convy, board.Spots[tx, ty].scrzloc+0.5f);
                        board.Spots[tx, ty].gobjEffect[j].transform.localScale = new Vector3(board.Spots[tx, ty].PUscale[j], board.Spots[tx, ty].PUscale2[j], 1);

                        break;
                    }
                }
            }
            if (item == itemspecial2)
            {
                for (int j = 0; j < 5; j++)
                {
                    if (board.Spots[tx, ty].PUeffect[j] == 0)
                    {
                        board.Spots[tx, ty].PUeffect[j] = 13;
                        board.Spots[tx, ty].gobjEffect[j] = Instantiate(Resources.Load("prefab/Mimic_Spirit_InPotion", typeof(GameObject))) as GameObject;
                        // The temporary name lets GameObject.Find reach this instance's Face
                        // child. It is renamed once done, so the next call's lookup does not find
                        // it.
                        board.Spots[tx, ty].gobjEffect[j].name = "Mimic_Temp";
                        GameObject child = GameObject.Find("Mimic_Temp/Face");
                        // The face is tinted with row itemextra of potioncolorsrgb, using columns
                        // 0 to 2 as red, green and blue. itemextra must be a valid row.
                        child.GetComponent<Renderer>().material.color = new Color(potioncolorsrgb[board.Spots[tx, ty].itemextra, 0],
                            potioncolorsrgb[board.Spots[tx, ty].itemextra, 1],
                            potioncolorsrgb[board.Spots[tx, ty].itemextra, 2], 1);
                        board.Spots[tx, ty].PUscrxloc[j] = board.Spots[tx, ty].scrxloc;
                        board.Spots[tx, ty].PUscryloc[j] = board.Spots[tx, ty].scryloc;
                        board.Spots[tx, ty].PUscale[j] = 1;
                        board.Spots[tx, ty].PUscale2[j] = 1;
                        board.Spots[tx, ty].PUalpha[j] = 1;
                        board.Spots[tx, ty].scrzloc = pieceslayer;
						board.Spots[tx, ty].gobjEffect[j].transform.SetParent(board.Spots[tx, ty].gobjP.transform);
                        convertscreentodisplayxy(board.Spots[tx, ty].PUscrxloc[j], board.Spots[tx, ty].PUscryloc[j], 1);

						board.Spots[tx, ty].gobjEffect[j].transform.position = new Vector3(convx, convy, board.Spots[tx, ty].scrzloc+0.5f);
                        board.Spots[tx, ty].gobjEffect[j].transform.localScale = new Vector3(board.Spots[tx, ty].PUscale[j], board.Spots[tx, ty].PUscale2[j], 1);
                        board.Spots[tx, ty].gobjEffect[j].name = "Mimic_Spirit_InPotion";
                        break;
                    }
                }
            }
                
        }

    }



	/// <summary>
	/// Stores the list type, then requests a level list starting from LastID. The request carries
	/// listlevelsuserID, listlevelstype2, requiredversion and the player's identity and push
	/// fields. It returns whatever syncednetworkcall returns, and passes both flags as true, unlike
	/// the score and rating posts.
	/// </summary>
	bool initdownloadlistlevels(int type,long LastID)
	{
		listlevelstype=type;
			
        JSONObject obj= new JSONObject ();        
        obj.put("Action",mvactiongetlist);					
		obj.put("AID",gamedata.AccountID);
		obj.put("Admin",gamedata.Admin);			
		obj.put("Source",UnitySource);
		obj.put("Account",gamedata.DeviceID);		
		obj.put("UserName",gamedata.UserName);		
		obj.put("Email",gamedata.Email);		
		obj.put("PushID",gamedata.PushID);		
		obj.put("UserID",listlevelsuserID);							
		obj.put("RequiredVersion",requiredversion);		
		obj.put("ListType",type);		
		obj.put("ListType2",listlevelstype2);		
		obj.put("FirstID",LastID);		
        return syncednetworkcall(obj.toString(),neterrormsggetlist,neterrordestlistlevel,true,true);	
	}
	
	
	void exitgame()
	{
		// The notification is scheduled before quitting. Application.Quit has no effect in the
		// Unity editor.
		CreateScheduledNotification();
		Application.Quit();		
	}
		
					
	/// <summary>
	/// Runs the same two-phase fade-in as handledestroyerform, using the mimic constants. It
	/// expects scale above 1 and alpha below 1 when substatus is 0. Phase 1 returns the piece to
	/// idle and rebuilds its texture and effects.
	/// </summary>
	void handlemimicform(MVBoard board,int tx,int ty)
	{
		float offset;
		
		if(board.Spots[tx,ty].substatus==0)
		{						
			offset=mimicformscale/mimicformtime;	
			offset *=Time.deltaTime;			
			board.Spots[tx,ty].scale-=offset;
			if(board.Spots[tx,ty].scale<1)
			{
				board.Spots[tx,ty].scale=1;						
			}
			
			offset=0.5f/mimicformtime;	
			offset *=Time.deltaTime;			
			board.Spots[tx,ty].alpha+=offset;
			if(board.Spots[tx,ty].alpha>=1)
			{
				board.Spots[tx,ty].alpha=1;						
				board.Spots[tx,ty].timer=mimicformtime1;
				board.Spots[tx,ty].substatus=1;		
			}
			
		}
		else if(board.Spots[tx,ty].substatus==1)
		{			
			board.Spots[tx,ty].scale=1;			
			board.Spots[tx,ty].status=pieceidle;												
			killPUeffects(board,tx,ty);
			setpiecetexture(board,tx,ty,board.Spots[tx,ty].item,0,true);			
		}
		
		convertscreentodisplayxy(board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc,1);		
		board.Spots[tx,ty].gobjP.transform.position=new Vector3(convx,convy,board.Spots[tx,ty].scrzloc-20);
		board.Spots[tx,ty].gobjP.transform.localScale=new Vector3(board.Spots[tx,ty].scale,board.Spots[tx,ty].scale,1);		
		board.Spots[tx,ty].gobjP.GetComponent<Renderer>().material.color=new Color(1,1,1,board.Spots[tx,ty].alpha);

	
	}
		
	/// <summary>
	/// Sets the starting point that handledestroyerform animates from. Scale starts at
	/// 1+destroyerformscale and alpha at 0.5, and both timers are set to destroyerformtime. It also
	/// plays the sound and places an implode effect 10 units below pieceslayer in z. Status and
	/// substatus are left unchanged here.
	/// </summary>
	void initdestroyerform(MVBoard board,int tx,int ty)
	{		
		playsound(soundiddestroyerform);
		createeffect(-1,"Destroyer_Implode",board.Spots[tx,ty].scrxloc,board.Spots[tx,ty].scryloc,pieceslayer-10);
		
		board.Spots[tx,ty].scale=1+destroyerformscale;
		board.Spots[tx,ty].timerset=destroyerformtime;			
		board.Spots[tx,ty].timer=destroyerformtime;			
		board.Spots[tx,ty].alpha=0.5f;
	}
	
}
