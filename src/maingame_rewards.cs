/*
 * Runs the life and coin banner, coin awards, the lives countdown, queued store purchases, and the
 * daily-challenge, daily-streak and world-completion reward popups for the maingame class.
 * Per-frame handlers such as handlelifebanner, handleearnedcoins, handledailyreward,
 * handledailychallenge and handleworldreward grow or shrink shared scale fields (LifeBannerScale,
 * earnedscale, dailyrewardscale) and step small integer state machines (earnedstate,
 * dailyrewardstate). The init methods load prefabs from Resources, rename them so later
 * GameObject.Find paths resolve, centre or anchor them through convertscreentodisplayxy and set
 * gamestate, and the matching destroy methods remove them. Rewards change gamedata (Credits, Tarot
 * counts, lives, streak, world bits) and are saved with savedatafile, and daily results go to the
 * server through syncednetworkcall.
 */
using UnityEngine;
using System;
using Facebook;
using Facebook.Unity;


using System.Net.Sockets;
////////////////////////////////////in app billing
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
////////////////////////////////////in app billing



public partial class maingame : MonoBehaviour,IStoreListener
{
	/// <summary>
	/// Shows the life banner in the listed menu-like game states or while a coin award is running,
	/// and grows or shrinks it at 2 per second between 0 and 1. When handleearnedcoins or
	/// destroylifebanner clears LifeBannerActive, the banner shrinks unless the current gamestate
	/// is in this list, which raises the flag again on the next call.
	/// </summary>
	void handlelifebanner(){
		if(gamestate == gamestatemainmenu ||
		   gamestate == gamestatelevelfail ||
		   gamestate == gamestatelevelintro ||
		   gamestate == gamestatemap ||
		   gamestate == gamestatestore ||
		   gamestate == gamestatecoinstore ||		   
		   gamestate == gamestatebuyextramovesconfirm ||
		   gamestate == gamestatebuyextralifeconfirm){
			LifeBannerActive = true;
		}
		// A nonzero earnedstate means a givecoins award is running; here its popup advances only
		// once the banner is at full size, which the clamp below makes exactly 1.
		if(earnedstate == 0){
			gobjLifeEarned.SetActive(false);
		}else{
			LifeBannerActive = true;
			gobjLifeEarned.SetActive(true);
			if(LifeBannerScale == 1f){
				handleearnedcoins();
			}
			
		}
		if(LifeBannerActive){
			gobjLifeBanner.SetActive(true);
			LifeBannerScale += Time.deltaTime * 2f;
			if(LifeBannerScale > 1f){
				LifeBannerScale = 1f;
			}
			// Places the banner's centre half its renderer size plus a 10-unit margin from
			// leftedge and from the screen edge, so the sprite's edge sits at the margin; the
			// result lands in convx/convy.
			lifebannerx = leftedge + 10f + (gobjLifeBanner.GetComponent<Renderer>().bounds.size.x/2f);
			lifebannery = 10f + (gobjLifeBanner.GetComponent<Renderer>().bounds.size.y/2f);
			// While a banner ad is shown, the life banner moves a further 110 units away from that
			// edge.
			if(banneradactive){
				lifebannery += 110f;
			}
			convertscreentodisplayxy(lifebannerx,lifebannery,1f);
			
			gobjLifeBanner.transform.position = new Vector3(convx,convy,lifebannerlayer);
			gobjLifeBanner.transform.localScale = new Vector3(LifeBannerScale,LifeBannerScale,1f);
			
		}else{
			// Shrinks over 0.5 s and deactivates the object only when the scale reaches 0, so
			// setting LifeBannerActive again can reverse a shrink partway.
			LifeBannerScale -= Time.deltaTime * 2f;
			if(LifeBannerScale < 0f){
				LifeBannerScale = 0f;
				gobjLifeBanner.SetActive(false);
			}
			lifebannerx = leftedge + 10f + (gobjLifeBanner.GetComponent<Renderer>().bounds.size.x/2f);
			lifebannery = 10f + (gobjLifeBanner.GetComponent<Renderer>().bounds.size.y/2f);
			convertscreentodisplayxy(lifebannerx,lifebannery,1f);
			gobjLifeBanner.transform.position = new Vector3(convx,convy,lifebannerlayer);
			gobjLifeBanner.transform.localScale = new Vector3(LifeBannerScale,LifeBannerScale,1f);
		}
		
	}
	/// <summary>
	/// Starts the award popup at scale 0 and adds the amount to Credits and the save file at once;
	/// the banner's total is refreshed only when the popup peaks in handleearnedcoins. A positive
	/// amount shows blue with a plus sign; zero or a negative amount shows red, with a negative
	/// number carrying its own minus sign.
	/// </summary>
	void givecoins(int coins){
		earnedstate = 1;
		earnedcoins = coins;
		earnedscale = 0f;
		earnedalpha = 1f;
		
		gobjLifeEarned.transform.localScale = new Vector3(earnedscale,earnedscale,1);
		if(earnedcoins > 0){
			gobjLifeEarnedCoins.GetComponent<TextMesh>().color = new Color(0f/255f, 58f/255f, 173f/255f,1f);
			gobjLifeEarnedCoins.GetComponent<TextMesh>().text = "+" + coins;
		}else{
			gobjLifeEarnedCoins.GetComponent<TextMesh>().color = new Color(210f/255f, 25f/255f, 52f/255f,1f);
			gobjLifeEarnedCoins.GetComponent<TextMesh>().text = "" + coins;
		}
		gamedata.Credits += coins;
		savedatafile();
		playsound(soundidcoins);
	}
	/// <summary>
	/// State 1 grows the popup at 2 per second up to maxscorescale, then writes the new total and
	/// spawns a coins_explode effect at the coin counter, converted back to screen coordinates, 5
	/// units left and 10 layers in front. State 2 shrinks it at 0.75 per second, and once it drops
	/// below 0 the award ends and the banner is released.
	/// </summary>
	void handleearnedcoins(){
		if(earnedstate == 1){
			earnedscale += Time.deltaTime * 2f;
			if(earnedscale > maxscorescale){
				earnedscale = maxscorescale;
				earnedstate = 2;
				gobjLifeBannerCoins.GetComponent<TextMesh>().text = "" + gamedata.Credits;
				convertdisplaytoscreenxy(gobjLifeBannerCoins.GetComponent<Renderer>().bounds.center.x,gobjLifeBannerCoins.GetComponent<Renderer>().bounds.center.y,1f);
				
				createeffect(-1,"coins_explode",convx - 5f,convy,lifebannerlayer - 10f);
			}
			gobjLifeEarned.transform.localScale = new Vector3(earnedscale,earnedscale,1);	
		}else if(earnedstate == 2){
			earnedscale -= Time.deltaTime * 0.75f;
			if(earnedscale < 0f){
				earnedstate = 0;
				LifeBannerActive = false;
			}
			
			gobjLifeEarned.transform.localScale = new Vector3(earnedscale,earnedscale,1);
		}
	}
	/// <summary>
	/// Asks for the banner and refreshes the coin text at once instead of waiting for an award.
	/// </summary>
	void activatelifebanner(){
		LifeBannerActive = true;
		updatecoins();
	}
	/// <summary>
	/// Creates the banner prefab on the first call only. Its name is set before the lookups because
	/// Instantiate appends "(Clone)" and every Find path below starts with "Life_Banner". Later
	/// calls just reposition it, rescale it and refresh the lives and coins.
	/// </summary>
	void initlifebanner(){
		if(gobjLifeBanner == null){
			gobjLifeBanner = Instantiate(Resources.Load("prefab/Life_Banner", typeof(GameObject))) as GameObject;
			gobjLifeBanner.name = "Life_Banner";
			gobjLifeBannerHeart[0] = GameObject.Find("Life_Banner/Full");
			gobjLifeBannerHeart[1] = GameObject.Find("Life_Banner/Mid");
			gobjLifeBannerHeart[2] = GameObject.Find("Life_Banner/Empty");
			gobjLifeBannerTime = GameObject.Find("Life_Banner/Time");
			gobjLifeBannerCoins = GameObject.Find("Life_Banner/Coins");
			gobjLifeBannerLives = GameObject.Find("Life_Banner/Count");
			gobjLifeEarned = GameObject.Find("Life_Banner/EarnedCoins");
			gobjLifeEarnedCoins = GameObject.Find("Life_Banner/EarnedCoins/Coins");//TextMesh
			
			gobjLifeBannerUnlimited = GameObject.Find("Life_Banner/Unlimited");
		}
		lifebannerx = leftedge + 10f + (gobjLifeBanner.GetComponent<Renderer>().bounds.size.x/2f);
		lifebannery = 10f + (gobjLifeBanner.GetComponent<Renderer>().bounds.size.y/2f);
		convertscreentodisplayxy(lifebannerx,lifebannery,1f);
		
		gobjLifeBanner.transform.position = new Vector3(convx,convy,lifebannerlayer);
		gobjLifeBanner.transform.localScale = new Vector3(LifeBannerScale,LifeBannerScale,1f);
		
		updatelives();
		updatecoins();
		
		
		
	}
	/// <summary>
	/// The "#,#" custom format turns 0 into an empty string, so zero is written directly; other
	/// values get group separators, e.g. 12500 shows as "12,500" in a comma-grouping culture.
	/// </summary>
	void updatecoins(){
		if(gamedata.Credits == 0){
			gobjLifeBannerCoins.GetComponent<TextMesh>().text = "" + gamedata.Credits;
		}else{
			gobjLifeBannerCoins.GetComponent<TextMesh>().text = "" + gamedata.Credits.ToString("#,#");
		}
	   
		
	}
	/// <summary>
	/// Only lowers the flag; handlelifebanner then shrinks and hides the banner, and raises it
	/// again in the listed states.
	/// </summary>
	void destroylifebanner(){
		LifeBannerActive = false;
	}
	void updatelives(){
		string temp;
		long cmin;
		int hour;
		int min;
		int sec;
		// Unlimited-lives mode: unlimitedtime holds an end time in milliseconds, the full heart is
		// shown and the time text counts down to that end time.
		if(gamedata.unlimitedtime > 0){
			gobjLifeBannerUnlimited.SetActive(true);
			gobjLifeBannerLives.SetActive(false);
			gobjLifeBannerHeart[0].SetActive(true);
			gobjLifeBannerHeart[1].SetActive(false);
			gobjLifeBannerHeart[2].SetActive(false);
			cmin = gamedata.unlimitedtime-maingame.CurrentTimeMillis();
			// On expiry the end time is cleared and saved, so the next call takes the normal lives
			// branch.
			if(cmin < 0){
				cmin = 0;
				gamedata.unlimitedtime = 0;
				savedatafile();
			}
			// Splits the remaining milliseconds into hours, minutes and seconds; e.g. 3,725,000 ms
			// is 3725 s, giving 1 h 2 min 5 s and the text "1:02:05". Under an hour the minutes
			// are space-padded, so 65 s shows " 1:05" and 5 s shows "  :05".
			cmin /= 1000;
			hour = (int)(cmin/3600);
			cmin -= hour * 3600;
			min = (int)(cmin/60);
			cmin -= min * 60;
			sec = (int)cmin;
			temp = "";
			if(hour > 0){
				if(hour < 10){
					temp = "" + hour + ":";
				}else{
					temp = "" + hour + ":";
				}
				if(min == 0){
					temp += "00:";
				}else if(min < 10){
					temp += "0" + min + ":";
				}else{
					temp += "" +  min + ":";
				}
			}else if(min == 0){
				temp += "  :";
			}else if(min < 10){
				temp += " " + min + ":";
			}else{
				temp += "" +  min + ":";
			}
			if(sec == 0){
				temp += "00";
			}else if(sec < 10){
				temp += "0" + sec;
			}else{
				temp += "" +  sec;
			}
			gobjLifeBannerTime.GetComponent<TextMesh>().text = temp;
		} else{
			
			gobjLifeBannerUnlimited.SetActive(false);
			gobjLifeBannerLives.SetActive(true);
			// At or above MaxGameLives the timer reads "Full"; below it, the timer counts down to
			// the next life.
			if(gamedata.Lives >= MaxGameLives){
				gobjLifeBannerHeart[0].SetActive(true);
				gobjLifeBannerHeart[1].SetActive(false);
				gobjLifeBannerHeart[2].SetActive(false);
				gobjLifeBannerTime.GetComponent<TextMesh>().text = "Full";
				gobjLifeBannerLives.GetComponent<TextMesh>().text = "" +  gamedata.Lives;
			}else{
				// Time left is SingleLifeTime minus the milliseconds since LifeTimer1; only
				// minutes and seconds reach the text, so the hour value is dropped.
				cmin = (maingame.CurrentTimeMillis() - gamedata.LifeTimer1);
				cmin = SingleLifeTime - cmin;
				cmin /= 1000;
				hour = (int)(cmin/3600);
				cmin -= hour * 3600;
				min = (int)(cmin/60);
				cmin -= min * 60;
				sec = (int)cmin;
				temp = "";
				if(min == 0){
					temp += "  :";
				}else if(min < 10){
					temp += " " + min + ":";
				}else{
					temp += "" +  min + ":";
				}
				if(sec == 0){
					temp += "00";
				}else if(sec < 10){
					temp += "0" + sec;
				}else{
					temp += "" +  sec;
				}
				gobjLifeBannerLives.GetComponent<TextMesh>().text = "" + gamedata.Lives;
				gobjLifeBannerTime.GetComponent<TextMesh>().text = temp;
				// The middle heart shows while some lives remain, and the empty heart shows at
				// zero.
				if(gamedata.Lives > 0){
					gobjLifeBannerHeart[0].SetActive(false);
					gobjLifeBannerHeart[1].SetActive(true);
					gobjLifeBannerHeart[2].SetActive(false);
				}else{
					gobjLifeBannerHeart[0].SetActive(false);
					gobjLifeBannerHeart[1].SetActive(false);
					gobjLifeBannerHeart[2].SetActive(true);
				}
			}
		}
	}
	
	/// <summary>
	/// Puts a product id into the first of the 10 slots that is null or shorter than 5 characters;
	/// if every slot holds a longer entry, the id is not stored.
	/// </summary>
	void addpurchasetolog(string pstr){
		for(int i = 0;i < 10;++i){

			if(purchaselog[i] == null){
				purchaselog[i] = pstr;
				break;
			}else if(purchaselog[i].Length < 5){
				purchaselog[i] = pstr;
				break;
			}
		}
	}
	/// <summary>
	/// Passes at most one queued id to makeunitypurchase per call and clears that slot, so several
	/// queued purchases are handled over successive calls.
	/// </summary>
	void handlepurchaselog(){
		for(int i = 0;i < 10;++i){
			
			if(purchaselog[i] != null && purchaselog[i].Length > 5){
				makeunitypurchase(purchaselog[i]);
				purchaselog[i] = null;
				break;
			}
		}
	}
	/// <summary>
	/// Searches store tab 0 and then tab 1 for the product name. A match selects that item through
	/// storeitemcurrent0/1, adds one to PurchaseCount and the item's price to PurchaseValue, then
	/// calls purchaseitem to grant it. An id found in neither tab changes nothing.
	/// </summary>
	void makeunitypurchase(string pstr){

		int i = 0;
		while(i < storeitemsactive0){
			if(pstr.Equals(storeproductname[0,i])){
				storeitemcurrent0 = 0;
				storeitemcurrent1 = i;
				gamedata.PurchaseCount += 1;
				gamedata.PurchaseValue += storeitemsprice[0,i];

				purchaseitem();//currently handles 0 or 1
				break;
			}
			i += 1;
		}
		i = 0;
		while(i < storeitemsactive1){
			if(pstr.Equals(storeproductname[1,i])){
				storeitemcurrent0 = 1;
				storeitemcurrent1 = i;
				gamedata.PurchaseCount += 1;
				gamedata.PurchaseValue += storeitemsprice[1,i];
				
				purchaseitem();//currently handles 0 or 1
				break;
			}
			i += 1;
		}
	}
	
	/// <summary>
	/// Counts the active pieces on the 11 by 11 board whose type is one of the two line pieces, the
	/// explode piece or either special item.
	/// </summary>
	int countpowerpotions(MVBoard board){
		int row;
		int col;
		int count = 0;
		row = 0;
		while(row < 11){
			col = 0;
			while(col < 11){
				if(board.Spots[row,col].pieceactive){
					if(board.Spots[row,col].piece == editpiecetypelineUD ||
					   board.Spots[row,col].piece == editpiecetypelineLR ||
					   board.Spots[row,col].piece == editpiecetypeExplode ||
					   board.Spots[row,col].piece == edititemSpecial1 ||
					   board.Spots[row,col].piece == edititemSpecial2 ){
						count += 1;
					}
				}
				col += 1;
			}
			row += 1;
		}
		return count;
	}
	
	/// <summary>
	/// Switches to the waiting state and sends the get-daily request with the account identifiers;
	/// the two error arguments choose the message and destination used if the call fails.
	/// </summary>
	void initgetdaily(){
		gamestate = gamestatewaitfordaily;
		
		JSONObject obj = new JSONObject();
		obj.put("Action",mvactiongetdaily);
		obj.put("AID",gamedata.AccountID);
		obj.put("Admin",gamedata.Admin);
		obj.put("Source",UnitySource);
		obj.put("Account",gamedata.DeviceID);
		obj.put("UserName",gamedata.UserName);
		syncednetworkcall(obj.toString(),neterrormsggetdaily,neterrordestgetdaily,true,true);
		
	}
	/// <summary>
	/// Returns early if the intro popup already exists, so repeated calls do not stack copies; the
	/// popup starts at scale 0 and handledailychallenge grows it.
	/// </summary>
	void initdailylevel(){
		if(gobjDailyIntro != null){
			return;
		}
		
		gobjDailyIntro = Instantiate(Resources.Load("prefab/Daily_Challenge", typeof(GameObject))) as GameObject;
		gobjDailyIntro.name = "Daily_Challenge";	
		GameObject.Find("Daily_Challenge/Text3").GetComponent<TextMesh>().text = "" + DailyCoins;
		gamestate = gamestatedailyintro;
		dailyrewardstate = 0;
		dailyrewardscale = 0f;
		gobjDailyIntro.transform.localScale = new Vector3(dailyrewardscale,dailyrewardscale,1f);
		// Centres the popup on screen and hides both button highlights.
		convertscreentodisplayxy(wxsize/2f,wysize/2f,1f);
		gobjDailyIntro.transform.position = new Vector3(convx,convy,touchlayer);
		GameObject.Find("Daily_Challenge/Button0/HL").SetActive(false);
		GameObject.Find("Daily_Challenge/Button1/HL").SetActive(false);
	}
	
	void destroydailyintro(){
		if(gobjDailyIntro != null){
			Destroy(gobjDailyIntro,0f);
			gobjDailyIntro = null;
		}
	}
	void initdailycomplete(){
		gamestate = gamestatedailycomplete;
		
		gobjLevelFinal = Instantiate(Resources.Load("prefab/Daily_Complete", typeof(GameObject))) as GameObject;
		gobjLevelFinal.name = "Level_Final";
		dailyrewardstate = 0;
		dailyrewardscale = 0f;
		gobjLevelFinal.transform.localScale = new Vector3(dailyrewardscale,dailyrewardscale,1f);
		GameObject.Find("Level_Final/Text3").GetComponent<TextMesh>().text = "" + DailyCoins;
		convertscreentodisplayxy(wxsize/2f,wysize/2f,1f);	
		gobjLevelFinal.transform.position = new Vector3(convx,convy,touchlayer);	
		GameObject.Find("Level_Final/Button0/HL").SetActive(false);
		playmusic(9,0.2f,true);
		// LastDaily is set before givecoins so that the save givecoins performs already marks this
		// daily as done, and the report sent next carries the raised Credits.
		gamedata.LastDaily = CurrentDaily;
		givecoins(DailyCoins);
		initpostdailycomplete();
	}
	void destroydailycomplete(){
		if(gobjLevelFinal != null){
			Destroy(gobjLevelFinal,0f);
			gobjLevelFinal = null;
		}
	}

	/// <summary>
	/// Sends the server a snapshot of progress, Tarot counts, purchase totals, daily and weekly
	/// markers, unlimited time and streak values; PurchaseValue is sent as a double.
	/// </summary>
	void initpostdailycomplete(){
		
		JSONObject obj = new JSONObject();
		obj.put("Action",mvactionreportdaily);
		obj.put("AID",gamedata.AccountID);
		obj.put("Admin",gamedata.Admin);
		obj.put("Source",UnitySource);
		obj.put("Account",gamedata.DeviceID);
		obj.put("UserName",gamedata.UserName);
		obj.put("Credits",gamedata.Credits);
		int q = 0;
		// Eight pre and eight post Tarot counters are sent, each with its index appended to the
		// key, e.g. "PreTarot0".
		while(q < 8){
			obj.put("PreTarot" + q,gamedata.TarotPre[q]);
			q += 1;
		}
		q = 0;
		while(q < 8){
			obj.put("PostTarot" + q,gamedata.TarotPost[q]);
			q += 1;
		}
		obj.put("Progress",gamedata.MapProgress);
		obj.put("achvflags",gamedata.achvflags);
		obj.put("worldachv1",gamedata.worldachv1);
		obj.put("worldachv2",gamedata.worldachv2);
		obj.put("worldachv3",gamedata.worldachv3);
		obj.put("worldachv4",gamedata.worldachv4);
		obj.put("PurchaseCount",gamedata.PurchaseCount);
		obj.put("PurchaseValue",(double)gamedata.PurchaseValue);
		obj.put("AdsWatched",gamedata.AdsWatched);
		obj.put("LastDaily",gamedata.LastDaily);
		obj.put("LastWeekly",gamedata.LastWeekly);
		obj.put("unlimitedtime",gamedata.unlimitedtime);
		obj.put("lastday",gamedata.lastday);
		obj.put("consecutivedays",gamedata.consecutivedays);
		syncednetworkcall(obj.toString(),neterrormsgreportdaily,neterrordestreportdaily,false,false);
		
	}
	///////////  dailies
	
	///////////  eboards
	void updateeditboardsafterupload(){
		// Checks each of the 10 edit-board slots; a slot that is active and whose nonzero
		// timestamp matches the uploaded EditBoard gets that board's LevelID. The nonzero test
		// keeps unstamped slots from matching.
		int i;
		i = 0;
		while(i < 10){
			if(gamedata.EditBoardsActive[i] != 0 && gamedata.EditBoardsTimeStamp[i] == EditBoard.TimeStamp && gamedata.EditBoardsTimeStamp[i] != 0){
				addlevelIDtosavedboard(i);
			}
			i += 1;
		}
	}
	
	/// <summary>
	/// Parses the stored board JSON, sets LevelID and writes the reserialised text back; the data
	/// file is not saved here.
	/// </summary>
	void addlevelIDtosavedboard(int ind){
		//add LevelID to existing board
		JSONObject editzero = new JSONObject(gamedata.EditBoards[ind]);
		editzero.put("LevelID",EditBoard.LevelID);
		gamedata.EditBoards[ind] = editzero.toString();
	}
	///////////  eboards
	
	/////////// daily stuff
	void checkconsecutivedays(){
		// Works by local day of year: 0 in lastday marks first use, the same day does nothing, the
		// next day continues the streak (popup state 1) and any gap resets it (state 0). Going
		// from day 365 or 366 to day 1 counts as consecutive across the new year.
		int day = new System.DateTime(System.DateTime.Now.Ticks).DayOfYear;
		// On first use, today and a zero streak are stored without showing the popup.
		if(gamedata.lastday == 0){
			gamedata.lastday = day;
			gamedata.consecutivedays = 0;
			savedatafile();
			return;
		}else if(gamedata.lastday == day){
			//nothing, already checked today
			return;
		}else if(day < gamedata.lastday){
			//was day 365 or 366, check day 1
			if(gamedata.lastday == 365 || gamedata.lastday == 366){
				if(day == 1){
					gamedata.lastday = day;
					initconsecutivedayspopup(1);
				}else{
					gamedata.lastday = day;
					initconsecutivedayspopup(0);
				}
			}else{//missed a day
				gamedata.lastday = day;
				initconsecutivedayspopup(0);
			}
		}else if((day - gamedata.lastday) > 1){
			//missed a day
			gamedata.lastday = day;
			initconsecutivedayspopup(0);
		}else{
			//consecutive day
			gamedata.lastday = day;
			initconsecutivedayspopup(1);
		}
		savedatafile();
	}
	void destroyconsecutivedayspopup(){
		if(gobjDailyReward != null){
			Destroy(gobjDailyReward,0f);
			gobjDailyReward = null;
		}
	}
	/// <summary>
	/// The state and scale are set even if the popup already exists, so a second call restarts the
	/// animation in place. Otherwise the popup is built, the countdown or next-day sound plays, and
	/// the current streak is shown.
	/// </summary>
	void initconsecutivedayspopup(int state){
		dailyrewardstate = state;
		dailyrewardscale = 1f;
		if(gobjDailyReward != null){
			return;
		}
		if(dailyrewardstate == 0){
			playsound(soundiddailycountdown);
		}else if(dailyrewardstate == 1){
			playsound(soundiddailynextday);
		}
		gobjDailyReward = Instantiate(Resources.Load("prefab/Daily_Reward", typeof(GameObject))) as GameObject;
		gobjDailyReward.name = "Daily_Reward";	
		GameObject.Find("Daily_Reward/Text2").GetComponent<TextMesh>().text = "" + gamedata.consecutivedays;
		gamestate = gamestatedailyreward;
		convertscreentodisplayxy(wxsize/2f,wysize/2f,1f);
		gobjDailyReward.transform.position = new Vector3(convx,convy,touchlayer);
		GameObject.Find("Daily_Reward/Button0/HL").SetActive(false);
		
		// Reward and Chest_Glow are cached before being hidden because GameObject.Find does not
		// return inactive objects, and initopenreward and handledailyreward need them later.
		gobjDailyRewardReward = GameObject.Find("Daily_Reward/Reward");
		gobjDailyRewardGlow = GameObject.Find("Daily_Reward/Chest_Glow");
		gobjDailyRewardReward.SetActive(false);
		gobjDailyRewardGlow.SetActive(false);
		GameObject.Find("Daily_Reward/Text2").transform.localScale = new Vector3(dailyrewardscale,dailyrewardscale,1f);
	}
	/// <summary>
	/// Enters state 3, a 0.5 s chest-opening effect placed at the glow, after which
	/// handledailyreward reveals the rewards.
	/// </summary>
	void initopenreward(){
		dailyrewardstate = 3;
		dailyrewardtime = 0.5f;
		convertdisplaytoscreenxy(gobjDailyRewardGlow.transform.position.x,gobjDailyRewardGlow.transform.position.y,1f);
		createeffect(-1,"open_chest",convx,convy,touchlayer - 25f);
		playsound(soundiddailycollect);
	}
	/// <summary>
	/// Runs the streak popup: state 0 counts the streak down, state 1 adds one day, state 3 waits
	/// for the chest to open and state 4 grows the rewards; states 2 and 5 change nothing here.
	/// </summary>
	void handledailyreward(){
		float chestscale;
		
		GameObject chest = GameObject.Find("Daily_Reward/Box2");
		// The chest is stretched by GSPhscale and GSPvscale, read as percentages.
		chest.transform.localScale = new Vector3(1f + (GSPhscale / 100f),1f + (GSPvscale / 100f),1f);
		// Each step shrinks the number from 1 at 3 per second, so it takes 0.25 s, and the step
		// size drops as the streak falls: 25 goes to 15, then 14 down to 0, while 250 goes 150,
		// 50, 40, 30, 20, 10, 9 and on to 0.
		if(dailyrewardstate == 0){//count down
			chestscale = 3f;
			dailyrewardscale -= chestscale * Time.deltaTime;
			if(dailyrewardscale < 0.25f){
				playsound(soundiddailycountdown);
			
				dailyrewardscale = 1f;
				if(gamedata.consecutivedays >= 1000){
					gamedata.consecutivedays -= 1000;
				}else if(gamedata.consecutivedays >= 100){
					gamedata.consecutivedays -= 100;
				}else if(gamedata.consecutivedays >= 20){
					gamedata.consecutivedays -= 10;
				}else if(gamedata.consecutivedays > 0){
					gamedata.consecutivedays -= 1;
				}
				// Reaching zero switches to the count-up, so a broken streak restarts at 1.
				if(gamedata.consecutivedays == 0){
					dailyrewardstate = 1;
					playsound(soundiddailynextday);
					savedatafile();
				}
				GameObject.Find("Daily_Reward/Text2").GetComponent<TextMesh>().text = "" + gamedata.consecutivedays;
			}
			GameObject.Find("Daily_Reward/Text2").transform.localScale = new Vector3(dailyrewardscale,dailyrewardscale,1f);
		}else if(dailyrewardstate == 1){//count up
			// Grows the number from 1 to 2 over one second, then adds the new day and saves.
			dailyrewardscale += Time.deltaTime * 1f;
			
			if(dailyrewardscale > 2f){
				dailyrewardscale = 1f;
				dailyrewardstate = 2;
				gamedata.consecutivedays += 1;
				GameObject.Find("Daily_Reward/Text2").GetComponent<TextMesh>().text = "" + gamedata.consecutivedays;
				savedatafile();
			}
			GameObject.Find("Daily_Reward/Text2").transform.localScale = new Vector3(dailyrewardscale,dailyrewardscale,1f);
		}else if(dailyrewardstate == 3){//show chest open
			dailyrewardtime -= Time.deltaTime;
			if(dailyrewardtime < 0f){
				dailyrewardstate = 4;
				dailyrewardscale = 0f;
				// dailyrewardtime is reused here as the grow duration for state 4.
				dailyrewardtime = 1.25f;
				GameObject.Find("Daily_Reward/Chest_Lid").SetActive(false);
				GameObject.Find("Daily_Reward/Chest_Lock").SetActive(false);
				
				// The reward group is activated before giverewards because the GameObject.Find
				// calls inside it only find active objects.
				gobjDailyRewardReward.SetActive(true);
				gobjDailyRewardGlow.SetActive(true);
				
				
				gobjDailyRewardReward.transform.localScale = new Vector3(dailyrewardscale,dailyrewardscale,1f);
				giverewards();
			}
		}else if(dailyrewardstate == 4){//expand rewards
			// Grows at 1 / 1.25 = 0.8 per second, so the rewards reach full size in 1.25 s and the
			// button text changes to DONE.
			chestscale = 1f / dailyrewardtime;
			dailyrewardscale += chestscale * Time.deltaTime;
			if(dailyrewardscale > 1f){
				dailyrewardscale = 1f;
				dailyrewardstate = 5;
				GameObject.Find("Daily_Reward/Button0/Text").GetComponent<TextMesh>().text = "DONE";
			}
			gobjDailyRewardReward.transform.localScale = new Vector3(dailyrewardscale,dailyrewardscale,1f);
		}
	}
	void handledailychallenge(){
		// Animates the daily intro popup, or the daily-complete popup while in that state.
		GameObject popup = gobjDailyIntro;
		if(gamestate == gamestatedailycomplete){
			popup = gobjLevelFinal;
		}
		// The popup grows in over 0.5 s from the 0 that its init set.
		if(popup != null && dailyrewardstate != (int)dailyreward.gamestateenum.dailyrewardstateopen){
			dailyrewardscale += Time.deltaTime * 2f;
			if(dailyrewardscale > 1f){
				dailyrewardscale = 1f;
				dailyrewardstate = (int)dailyreward.gamestateenum.dailyrewardstateopen;
			}
			popup.transform.localScale = new Vector3(dailyrewardscale,dailyrewardscale,1f);
		}
	}
	void handleworldreward(){
		// The doll grows in over 1 s from the 0 that checkworldrewards set; then the button can
		// close the popup.
		if(dailyrewardstate != (int)dailyreward.gamestateenum.dailyrewardstateopen){
			dailyrewardscale += Time.deltaTime * 1f;
			if(dailyrewardscale > 1f){
				dailyrewardscale = 1f;
				dailyrewardstate = (int)dailyreward.gamestateenum.dailyrewardstateopen;
			}
			GameObject.Find("World_Reward/Doll").transform.localScale = new Vector3(dailyrewardscale,dailyrewardscale,1f);
		}
	}
	/// <summary>
	/// Grants the streak reward from row consecutivedaysindex of dailyrewardtable: each count in
	/// columns 0 to 4 adds that many to TarotPre, columns 5 to 9 add to TarotPost, and column 10
	/// holds coins.
	/// </summary>
	void giverewards(){
		int row;
		int col;
		int rindex;
		int cindex;
		// Streaks above 364 are stepped back by 14 until they fit, so they reuse the last 14 rows;
		// e.g. 370 maps to 356.
		int consecutivedaysindex = gamedata.consecutivedays;
		while(consecutivedaysindex > 364){
			consecutivedaysindex -= 14;
		}
		row = 0;
		cindex = 0;
		col = 0;
		// row first becomes the total item count, which picks the display group named
		// Tarot<total>-<slot>.
		while(col < 10){
			row += dailyrewardtable[consecutivedaysindex,col];
			col += 1;
		}
		cindex = 0;
		col = 0;
		// Each item fills the next slot of that group with its column's sprite. E.g. 2 of column 1
		// and 1 of column 6 give a total of 3: Tarot3-0 and Tarot3-1 get sprite 1, Tarot3-2 gets
		// sprite 6, TarotPre[1] gains 2 and TarotPost[1] gains 1.
		while(col < 10){
			if(dailyrewardtable[consecutivedaysindex,col] != 0){
				rindex = 0;
				while(rindex < dailyrewardtable[consecutivedaysindex,col]){
					if(col < 5){
						gamedata.TarotPre[col] += 1;
					}else{
						gamedata.TarotPost[col-5] += 1;
					}
					GameObject.Find("Daily_Reward/Reward/Tarot" + row + "-" + cindex).GetComponent<SpriteRenderer>().sprite = spritecoinstoreitem[col];
					cindex += 1;
					rindex += 1;
				}
			}
			col += 1;
		}
		// Hides every group of 1 to 4 slots except the one matching the total, so only the filled
		// group stays visible.
		col = 1;
		while(col < 5){
			if(col != row){
				cindex = 0;
				while(cindex < col){
					GameObject.Find("Daily_Reward/Reward/Tarot" + col + "-" + cindex).SetActive(false);
					cindex += 1;
				}
			}
			col += 1;
		}
		// With no coins, the coin display is hidden and the data is saved here; otherwise
		// givecoins does the save.
		if(dailyrewardtable[consecutivedaysindex,10] == 0){
			GameObject.Find("Daily_Reward/Reward/Coins").SetActive(false);
			savedatafile();
		}else{
			GameObject.Find("Daily_Reward/Reward/Coins/Text").GetComponent<TextMesh>().text = "" + dailyrewardtable[consecutivedaysindex,10];
			givecoins(dailyrewardtable[consecutivedaysindex,10]);
		}
	}
	
	
	//////////////////// world rewards
	bool checkworldrewards(){
		// Gives a world reward only when playing from the map, the finished level number
		// (currentmaplevel + 1) is a multiple of 16 and that world's bit is not yet set. E.g.
		// currentmaplevel 31 gives 32, world 2, tested against powerstable[2] in worldachv1;
		// worlds 16 to 63 use worldachv2 to worldachv4 with the index reduced by 16, 32 or 48.
		int world;
		if(gamestateplayfrom != gamestateplayfrommap){
			return false;
		}
		world = currentmaplevel + 1;
		int tempval = world / 16;
		if(tempval * 16 != world){
			return false;
		}
		if(tempval < 16){
			if((gamedata.worldachv1 & (powerstable[tempval])) != 0){
				return false;
			}
		}else if(tempval < 32){
			if((gamedata.worldachv2 & (powerstable[tempval - 16])) != 0){
				return false;
			}
		}else if(tempval < 48){
			if((gamedata.worldachv3 & (powerstable[tempval - 32])) != 0){
				return false;
			}
		}else if(tempval < 64){
			if((gamedata.worldachv4 & (powerstable[tempval - 48])) != 0){
				return false;
			}
		}
		// If the popup already exists, only the grow animation restarts. Otherwise the popup is
		// built, the doll from bossdollfiles[world - 1] is attached at the Doll anchor at scale 0,
		// and the rewards are granted.
		dailyrewardstate = 0;
		dailyrewardscale = 0f;
		if(gobjWorldReward != null){
			return true;
		}
		gobjWorldReward = Instantiate(Resources.Load("prefab/World_Reward", typeof(GameObject))) as GameObject;
		gobjWorldReward.name = "World_Reward";	
		gamestate = gamestateworldreward;
		convertscreentodisplayxy(wxsize/2f,wysize/2f,1f);
		gobjWorldReward.transform.position = new Vector3(convx,convy,touchlayer);
		GameObject.Find("World_Reward/Button0/HL").SetActive(false);
		
		GameObject dolltarget = GameObject.Find("World_Reward/Doll");
		GameObject doll;
		doll = Instantiate(Resources.Load("prefab/Boss_Dolls/" + bossdollfiles[tempval - 1], typeof(GameObject))) as GameObject;
		doll.transform.position = new Vector3(dolltarget.transform.position.x,dolltarget.transform.position.y,dolltarget.transform.position.z);
		doll.transform.SetParent(GameObject.Find("World_Reward/Doll").transform);
		GameObject.Find("World_Reward/Doll").transform.localScale = new Vector3(dailyrewardscale,dailyrewardscale,1f);
		
		giveworldrewards();
		
		return true;
	}
	void destroyworldreward(){
		if(gobjWorldReward != null){
			Destroy(gobjWorldReward,0f);
			gobjWorldReward = null;
		}
	}
	
	/// <summary>
	/// Sets the world's bit so the reward is not given again, then picks a worldrewardtable row: a
	/// random 0 to 4 (Random.Range leaves out its upper int bound) plus 5 for each band of four
	/// worlds, up to +20 from world 17 on; e.g. world 6 uses rows 5 to 9.
	/// </summary>
	void giveworldrewards(){
		playsound(64);
		int row;
		int col;
		int rindex;
		int cindex;
		int reward;
		int world = currentmaplevel + 1;
		int tindex = world / 16;
		if(tindex < 16){
			gamedata.worldachv1 |= (powerstable[tindex]);
		}else if(tindex < 32){
			gamedata.worldachv2 |= (powerstable[tindex - 16]);
		}else if(tindex < 48){
			gamedata.worldachv3 |= (powerstable[tindex - 32]);
		}else if(tindex < 64){
			gamedata.worldachv4 |= (powerstable[tindex - 48]);
		}
		reward = UnityEngine.Random.Range(0, 5);
		if(tindex <= 4){
			//world 1-4
		}else if(tindex <= 8){
			//world 5-8
			reward += 5;
		}else if(tindex <= 12){
			//world 9-12
			reward += 10;
		}else if(tindex <= 16){
			//world 13-16
			reward += 15;
		}else {
			//world 17 and up
			reward += 20;
		}
		
		
		// Tarot items are granted and shown as in giverewards, under World_Reward: row becomes the
		// total, items fill Tarot<total>-<slot>, and the other groups of 1 to 4 are hidden.
		row = 0;
		cindex = 0;
		col = 0;
		while(col < 10){
			row += worldrewardtable[reward,col];
			col += 1;
		}
		cindex = 0;
		col = 0;
		while(col < 10){
			if(worldrewardtable[reward,col] != 0){
				rindex = 0;
				while(rindex < worldrewardtable[reward,col]){
					if(col < 5){
						gamedata.TarotPre[col] += 1;
					}else{
						gamedata.TarotPost[col-5] += 1;
					}
					GameObject.Find("World_Reward/Reward/Tarot" + row + "-" + cindex).GetComponent<SpriteRenderer>().sprite = spritecoinstoreitem[col];
					cindex += 1;
					rindex += 1;
				}
			}
			col += 1;
		}
		col = 1;
		while(col < 5){
			if(col != row){
				cindex = 0;
				while(cindex < col){
					GameObject.Find("World_Reward/Reward/Tarot" + col + "-" + cindex).SetActive(false);
					cindex += 1;
				}
			}
			col += 1;
		}
		// Refills lives and extends unlimited time by 1,800,000 ms. A zero end time is first set
		// to now, so a cleared period starts fresh while a running one is lengthened.
		if(gamedata.unlimitedtime == 0){
			gamedata.unlimitedtime = maingame.CurrentTimeMillis();
		}
		gamedata.Lives = MaxGameLives;
		gamedata.unlimitedtime += 1800000;//30 min of unlimited lives
		
		// Coins are handled as in giverewards; updatetarotingame runs last so the shown counts
		// include the new items.
		if(worldrewardtable[reward,10] == 0){
			GameObject.Find("World_Reward/Reward/Coins").SetActive(false);
			savedatafile();
		}else{
			GameObject.Find("World_Reward/Reward/Coins/Text").GetComponent<TextMesh>().text = "" + worldrewardtable[reward,10];
			givecoins(worldrewardtable[reward,10]);
		}
		updatetarotingame();
		
	}
}
