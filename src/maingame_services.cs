using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using Facebook.Unity;
using Facebook.MiniJSON;

using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security; //this is for a validation for Android and iOS. It doesn't not try to validate windows.
public partial class maingame : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// The inverse of convertscreentodisplayxy for scale 1 only, because scale is not applied.
	/// Results go into the shared convx and convy.
	/// </summary>
	private void convertdisplaytoscreenxy(float x, float y, float scale)
	{
		convx = (wxsize / 2f) + x;
		convy = (wysize / 2f) + y;
		convy = wysize - convy;
	}

	/// <summary>
	/// Converts a screen point into centred display coordinates, with y pointing up. For example,
	/// with wxsize 800, wysize 600 and scale 1, the point (400,300) becomes (0,0) and (0,0) becomes
	/// (-400,300).
	/// </summary>
	public static void convertscreentodisplayxy(float x, float y, float scale)
	{
		convx = 0f - ((wxsize / 2f) / scale) + (x / scale);
		convy = 0f - ((wysize / 2f) / scale) + ((wysize - y) / scale);
	}

	/// <summary>
	/// Names shorter than 5 characters are ignored. An ind of -1 creates an untracked effect; any
	/// other ind first destroys the effect already held in that slot.
	/// </summary>
	void createeffect(int ind, string name, float x, float y, float z)
	{
		if (name.Length < 5)
		{
			return;
		}
		if (ind == -1)
		{
			GameObject effect = Instantiate(Resources.Load("effects/" + name, typeof(GameObject))) as GameObject;
			effect.name = name;

			convertscreentodisplayxy(x, y, 1.0f);

			effect.transform.position = new Vector3(convx, convy, z);
			return;
		}
		if (gobjEffects[ind] != null)
		{
			Destroy(gobjEffects[ind], 0);
		}
		gobjEffects[ind] = Instantiate(Resources.Load("effects/" + name, typeof(GameObject))) as GameObject;
		gobjEffects[ind].name = name;

		convertscreentodisplayxy(x, y, 1.0f);

		gobjEffects[ind].transform.position = new Vector3(convx, convy, z);
	}

	void destroyeffect(int ind)
	{
		if (gobjEffects[ind] != null)
		{
			Destroy(gobjEffects[ind], 0);
		}
	}

	/// <summary>
	/// Replaces each CR or LF with one space, except when it is the last character or the next
	/// character is already a space. For example, "a\r\nb" becomes "a  b", with one space from the
	/// CR and one from the LF.
	/// </summary>
	string cleancrlf(string str)
	{
		string ostr = string.Empty;

		for (int i = 0; i < str.Length; i++)
		{
			if (str[i] == '\r')
			{
				if (i < (str.Length - 1))
				{
					if (str[i + 1] != ' ')
					{
						ostr += " ";
					}
				}
			}
			else if (str[i] == '\n')
			{
				//remove regardless of /r though it might only be /n/n
				if (i < (str.Length - 1))
				{
					if (str[i + 1] != ' ')
					{
						ostr += " ";
					}
				}
			}
			else
			{
				ostr += str[i];
			}
		}

		return ostr;
	}

	/// <summary>
	/// Wraps str into lines no wider than textsize, in world units, by writing each growing prefix
	/// into tobj and measuring its rendered bounds. As a side effect, tobj is left holding the last
	/// piece it measured. Empty input is returned unchanged.
	/// </summary>
	string getformatstring(TextMesh tobj, string str, float textsize)
	{
		if (str.Length < 1)
		{
			return str;
		}
		string ostr = string.Empty; //outout for return
		string tstr = string.Empty;	//test that aggregate in spaced term for testing
		string pstr = string.Empty; //prev str to hold tstr before space is added

		int ind = 0;
		int pind = 0;	//previous index at space for resetting for a chopping

		while (true)
		{
			tstr += str[ind];
			if (str[ind] == ' ')
			{
				pind = ind;//record index for chop
				pstr = tstr;
			}
			tobj.text = tstr;
			float sz = tobj.GetComponent<Renderer>().bounds.size.x;
			// On overflow, ind is rewound to the last space, so the word that did not fit is
			// measured again on the next line. With no space recorded, the text gathered so far is
			// emitted as one line.
			if (sz > textsize)
			{
				//write prev to ostr
				if (pind == 0)
				{
					//no previous spaces
					tstr = tstr.Trim();
					ostr += tstr + "\n";
					tstr = string.Empty;
					pstr = string.Empty;
					pind = 0;
				}
				else
				{
					pstr = pstr.Trim();
					ostr += pstr + "\n";
					tstr = string.Empty;
					pstr = string.Empty;
					ind = pind;
					pind = 0;
				}
			}

			ind++;
			if (ind >= str.Length)
			{
				if (pind == 0)
				{
					//no previous spaces
					tstr = tstr.Trim();
					ostr += tstr + "\n";
					tstr = string.Empty;
					pstr = string.Empty;
					pind = 0;
				}
				else
				{
					tstr = tstr.Trim();
					ostr += tstr + "\n";
					tstr = string.Empty;
					pstr = string.Empty;
					ind = pind;
					pind = 0;
				}

				break;
			}
		}

		// Every line gets a trailing "\n", so the final one is removed here.
		return ostr.Substring(0, ostr.Length - 1);
	}

	/// <summary>
	/// Builds the password from the device ID one character at a time. IDs of 16 or more characters
	/// use every second character of the first 16, IDs of 8 to 15 characters use the first 8, and
	/// shorter IDs use all of their characters. Each character goes through (code * 3 + 13) modulo
	/// soundiddestroyerdestroyer and is then offset by soundidurndestroyspirit, so the same device
	/// ID always gives the same password.
	/// </summary>
	void createdevicepassword()
	{
		gamedata.DevicePassword = string.Empty;
		int id;
		int loop;
		if (gamedata.DeviceID.Length >= 16)
		{
			loop = 0;
			while (loop < 8)
			{
				id = (int)gamedata.DeviceID[loop * 2];
				id *= 3;
				id += 13;
				id %= soundiddestroyerdestroyer;
				//if this equals 10-16 then move to ascii space
				if (id >= 10 && id <= 16)
				{
					id += 7;
				}
				gamedata.DevicePassword += (char)(id + soundidurndestroyspirit);
				loop++;
			}
		}
		else if (gamedata.DeviceID.Length >= 8)
		{
			loop = 0;
			while (loop < 8)
			{
				id = (int)gamedata.DeviceID[loop];
				id *= 3;
				id += 13;
				id %= soundiddestroyerdestroyer;
				//if this equals 10-16 then move to ascii space
				if (id >= 10 && id <= 16)
				{
					id += 7;
				}
				gamedata.DevicePassword += (char)(id + soundidurndestroyspirit);
				loop++;
			}
		}
		else
		{
			loop = 0;
			while (loop < gamedata.DeviceID.Length)
			{
				id = (int)gamedata.DeviceID[loop];
				id *= 3;
				id += 13;
				id %= soundiddestroyerdestroyer;
				//if this equals 10-16 then move to ascii space
				if (id >= 10 && id <= 16)
				{
					id += 7;
				}
				gamedata.DevicePassword += (char)(id + soundidurndestroyspirit);
				loop++;
			}
		}
	}


	void createFBpassword()
	{
	}

	//FB
	public void FBInit()
	{
		lastResponse = "FBInit:";
		if (!FB.IsInitialized)
		{
			// Initialize the Facebook SDK
			FB.Init(OnFBInitComplete, OnHideUnity, null);
		}
		else
		{
			OnFBInitComplete();
		}
	}
	public void OnFBInitComplete()
	{
		lastResponse = "FB.Init completed: Is user logged in? " + FB.IsLoggedIn;

		if (FB.IsInitialized)
		{
			// A session remembered from before but not active in the SDK is refreshed silently
			// rather than by prompting a new login.
			if (!FB.IsLoggedIn && gamedata.FBLoggedIn)
			{
				FB.Mobile.RefreshCurrentAccessToken(FBRefreshCallback);
			}
			else if (FB.IsLoggedIn)
			{
				FBGetInfo();  //handles logging in as well as sending to log
			}
		}
	}

	void FBRefreshCallback(IAccessTokenRefreshResult result)
	{
		if (FB.IsLoggedIn)
		{
			FBGetInfo();  //handles logging in as well as sending to log
		}
	}

	public void OnHideUnity(bool isGameShown)
	{

	}

	public void FBLogin()
	{
		// It is generally good behavior to split asking for read and publish
		// permissions rather than ask for them all at once.
		var perms = new List<string>() { "public_profile", "email", "user_friends" };
		FB.LogInWithReadPermissions(perms, FBLoginCallback);
	}

	void FBLoginCallback(IResult result)
	{
		if (result.Error != null)
		{
			lastResponse = "Error Response:\n" + result.Error;
		}
		else if (!FB.IsLoggedIn)
		{
			lastResponse = "Login cancelled by Player";
		}
		else
		{
			lastResponse = "Login was successful!" + result.RawResult;
			FBGetInfo();
		}
	}

	void FBGetInfo()
	{
		if (UnitySource.Equals(UnitySource) || UnitySource.Equals("iOS"))
		{
			FB.ActivateApp();
		}

		var dict = new Dictionary<string, string>();
		dict.Add("fields", "id,first_name,email" + ",friends.limit(" + 100 + ").fields(first_name,id)");
		FB.API("/me", HttpMethod.GET, FBCallbackGetInfo, dict);
	}

	void FBCallbackGetInfo(IResult result)
	{
		if (result.Error != null)
		{
			lastResponse = result.Error;
			return;
		}

		lastResponse = result.RawResult + " pass 1";
		Dictionary<string, object> dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;



		// The name is taken only on the first login, so a name the player changed later is kept.
		// It is cut to 20 characters.
		if (!gamedata.FBLoggedIn) //this is first time login, both immediate free play and profile vs onlinevs login
		{
			//during backgrounfd login with new app then no change needed, just reset in case they changed after dumping cache
			gamedata.UserName = (string)dict["first_name"];
			if (gamedata.UserName.Length > 20)
			{
				gamedata.UserName = gamedata.UserName.Substring(0, 20);
			}
		}

		//always refill ID in case, new device info
		gamedata.FBID = (string)dict["id"];

		if (dict.ContainsKey("email"))
		{
			gamedata.Email = (string)dict["email"];

		}

		gamedata.namechanged = 1;
		gamedata.FBLoggedIn = true;
		savedatafile();

	}

	/// <summary>
	/// Picks a uniformly random friend, since the upper bound of Random.Range for ints is
	/// exclusive. The list must not be empty.
	/// </summary>
	public static Dictionary<string, string> RandomFriend(List<object> friends)
	{
		var dict = (Dictionary<string, object>)friends[UnityEngine.Random.Range(0, friends.Count)];
		return new Dictionary<string, string>()
		{
			{ "id", (string)dict["id"] },
			{ "first_name", (string)dict["first_name"] }
		};
	}

	void FBUpdateFriends()
	{
		var dict = new Dictionary<string, string>();
		dict.Add("fields", "friends.limit(" + 100 + ").fields(first_name,id)");
		FB.API("/me", HttpMethod.GET, FBCallbackUpdateFriends, dict);

	}
	void FBCallbackUpdateFriends(IResult result)
	{
		if (result.Error != null)
		{
			lastResponse = result.Error;
			initgenlistFB();
			return;
		}
		FBfriends = DeserializeJSONFriends(result.RawResult);
		// FBfriendName and FBfriendID must hold at least as many entries as were returned, which
		// the query caps at 100.
		for (int loop = 0; loop < FBfriends.Count; loop++)
		{
			Dictionary<string, object> dict = (Dictionary<string, object>)FBfriends[loop];
			FBfriendName[loop] = (string)dict["first_name"];
			FBfriendID[loop] = (string)dict["id"];
		}
		initgenlistFB();
	}
	//FB static util
	public static List<object> DeserializeJSONFriends(string response)
	{
		Dictionary<string, object> dict = Json.Deserialize(response) as Dictionary<string, object>;
		object friendsH;
		List<object> friends = new List<object>();

		if (dict.TryGetValue("friends", out friendsH))
		{
			friends = (List<object>)((Dictionary<string, object>)friendsH)["data"];
		}
		return friends;
	}

	public void CallFBLogout()
	{
	}

	//FB recommend
	void FBrecommend()
	{
		FB.AppRequest(
			"Play Match Voodoo with me!",
			null,
			null,
			null,
			null,
			null,
			"Match Voodoo",
			FBrecommendCallback
		);
		FBinputlock = true;
	}

	//FB recommendreport
	void FBrecommendCallback(IResult result)
	{
	}

	void FBappinvite()
	{
		FB.Mobile.AppInvite(new Uri("https://fb.me/YOUR_APP_LINK_ID"), new Uri("http://www.game.example/facebook/mv_invite.png"), FBAppInviteCallback);
	}

	void FBAppInviteCallback(IResult result)
	{

	}

	//FB app request to send level ID direct to user
	void FBShareLevel(long LID, string levelname)
	{
		// If a Filter is provided, it's structure must be in the following format:
		//   { "user_ids", new List<string>() { "user1", "user2" }
		// Where the values in the list, are valid string IDs
		string title = "Try this level!";
		var filter = new List<object>();
		filter.Add("app_users");

		FB.AppRequest(
			title,
			null,
			filter,
			null,
			null,
			"LevelID:" + LID + ":" + levelname,
			"Share Level With",
			(IAppRequestResult result) => {
			}
		);
	}

	//FB app request check for level IDs sent to user
	void checkforrequestids()
	{
		if (!FB.IsLoggedIn)
		{
			return;
		}

		var dict = new Dictionary<string, string>();
		dict.Add("fields", "apprequests");
		FB.API("/me", HttpMethod.GET, FBCallbackGetRequestIDs, dict);

	}

	void FBCallbackGetRequestIDs(IResult result)
	{
		processrequests(result.RawResult);
	}

	//json requestststststs
	void processrequests(string reqstr)
	{
		string sstr;
		JSONObject jo1;
		JSONObject jo2;
		JSONObject jo3;
		JSONArray jarr = null;
		LevelRequestString = reqstr;

		jo1 = new JSONObject(LevelRequestString);
		if (jo1.isNull("apprequests"))
		{
			return;
		}
		sstr = jo1.getString("apprequests");

		jo2 = new JSONObject(sstr);
		if (!jo2.isNull("data"))
		{
			jarr = new JSONArray(jo2.getString("data"));
		}
		else
		{
			return;
		}

		if (jarr.length() < 1)
		{
			return;
		}

		// Only the first level request found is handled on each check.
		for (int loop = 0; loop < jarr.length(); loop++)
		{
			jo3 = jarr.getJSONObject(loop);
			if (isalevelrequest(jo3))
			{
				break;
			}
		}
	}

	/// <summary>
	/// Expects data in the form "LevelID:&lt;id&gt;:&lt;name&gt;", as written by FBShareLevel. The
	/// id lies between the first two colons, and the name keeps everything after the second colon,
	/// including any further colons.
	/// </summary>
	bool isalevelrequest(JSONObject jobj)
	{
		if (jobj.isNull("data"))
		{
			return false;
		}

		string datastring = jobj.getString("data");
		if (!datastring.Contains("LevelID"))
		{
			return false;
		}

		if (!jobj.isNull("id"))
		{
			LevelRequestID = jobj.getString("id");
		}

		if (!jobj.isNull("message"))
		{
			LevelRequestMessage = jobj.getString("message");
		}

		//handle level request

		int ind1 = datastring.IndexOf(":");
		int ind2 = datastring.IndexOf(":", ind1 + 1);
		LevelRequestLevelID = datastring.Substring(ind1 + 1, ind2 - ind1 - 1);
		LevelRequestLevelName = datastring.Substring(ind2 + 1, datastring.Length - ind2 - 1);

		if (!jobj.isNull("from"))
		{
			string fromstr = jobj.getString("from");
			JSONObject jo = new JSONObject(fromstr);
			if (!jo.isNull("name"))
			{
				LevelRequestSenderName = jo.getString("name");
			}
		}
		initfblevelrequest();
		return true;
	}

	void FBdeleterequest(string id)
	{
		FB.API(id, HttpMethod.DELETE, FBCallbackDeleteRequestID, null);
	}

	void FBCallbackDeleteRequestID(IResult result)
	{

	}

	//FB share
	void FBShare(string msg)
	{
		FB.FeedShare(
			gamedata.FBID,
			new Uri("https://fb.me/YOUR_APP_LINK_ID"),
			"Match Voodoo",
			gamedata.UserName + msg,
			string.Empty,
			new Uri("http://www.game.example/facebook/mv_feed.png"),
			string.Empty,
			FBFeedCallback
		);
		FBinputlock = true;
	}

	//FB sharereport
	void FBFeedCallback(IResult result)
	{
		FBinputlock = false;
	}



	//###### interface handling

	void turnonbackground()
	{
		gobjBG.SetActive(true);
	}

	void turnoffbackground()
	{
		gobjBG.SetActive(false);
	}

	void checkintroscreenlinks(int mx, int my)
	{
		if (mouseeventtype == mouseeventtypefire1up || mouseeventtype == mouseeventtyperelease)
		{//fire 1 up or release
			mouseeventtype = 0;
			leaveintroscreen();
		}
	}

	//###### SOUND handling begin

	void playmusic(int type, float mvol, bool repeat)
	{
		if (type < 0)
		{
			return;
		}

		// Asking for the type already playing does not restart it.
		if (musictype != type)
		{
			maxvolume = mvol;
			loopaudio = repeat;
			nextmusicid = type;
			if (repeat)
			{
				lastmusicid = type;
			}
			else
			{
				lastmusicid = -1;
			}
		}
		else
		{
			nextmusicid = gridpiecenone;//already playing same so don[t restart it
		}
	}

	void initsoundmusic()
	{
		for (int loop = 0; loop < 8; loop++)
		{
			ManualSoundActive[loop] = false;
		}

		faderatemusic = 0.1f;//how fast does the background music fade in and out
		musicstate = 0;//what state is the background music in
		nextmusicid = gridpiecenone;//
		musicvolume = 0.0f;//current volume of the background music
		maxvolume = 1.0f;//fully faded in music volume
		musictype = gridpiecenone;//type of the background music currently loaded
		loopaudio = true;


		Music = new GameObject();
		Music.name = "Music Object";
		Music.AddComponent<AudioSource>();
	}

	/// <summary>
	/// A fresh GameObject is created for every track, and the previous one is destroyed.
	/// </summary>
	void loadmusicclip(int ind)
	{
		//it requires a new gameobject each time inorder to match the audio clip being play with the object
		if (Music != null)
		{
			Destroy(Music, 0);
		}
		Music = new GameObject();
		Music.name = "Music Object";
		Music.AddComponent<AudioSource>();
		Music.GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/" + musicfiles[ind]);
		Music.GetComponent<AudioSource>().loop = loopaudio;
		Music.GetComponent<AudioSource>().volume = musicvolume;
		Music.GetComponent<AudioSource>().Play();
	}

	/// <summary>
	/// Call once per update. musicstate means 0 stopped, 1 fading out, 2 fading in and 3 at full
	/// volume. Volume moves by faderatemusic on each call, so a rate of 0.1 takes about 10 calls to
	/// fade fully.
	/// </summary>
	void handlemusic()
	{
		if (!gamedata.musicflag)
		{
			if (musicstate != 0)
			{//filter out stopping if already stopped
				musicstate = 1;
				musicvolume -= faderatemusic;
				if (musicvolume < 0)
				{
					musicvolume = 0.0f;
					musicstate = 0;
					Music.GetComponent<AudioSource>().Stop();
					musictype = gridpiecenone;
				}
				else
				{
					Music.GetComponent<AudioSource>().volume = musicvolume;
				}
			}
			return;
		}

		if (nextmusicid != gridpiecenone)
		{
			// A new track first fades out the current one, then loads the new one from state 0 and
			// fades it in.
			if (musicstate == 3)
			{
				musicstate = 1;
			}
			if (musicstate == 1)
			{
				//fade out
				musicvolume -= faderatemusic;
				if (musicvolume < 0)
				{
					musicvolume = 0.0f;
					musicstate = 0;
					Music.GetComponent<AudioSource>().Stop();
					musictype = gridpiecenone;
				}
				else
				{
					Music.GetComponent<AudioSource>().volume = musicvolume;
				}
				return;
			}

			if (musicstate == 2)
			{
				//fade in
				musicvolume += faderatemusic;
				if (musicvolume > maxvolume)
				{
					musicvolume = maxvolume;
					musicstate = 3;
				}
				Music.GetComponent<AudioSource>().volume = musicvolume;
				return;
			}

			if (musicstate == 0)
			{//if nothing faded in then set the next type as the current and set to fade in			//
				musictype = nextmusicid;
				nextmusicid = gridpiecenone;

				musicstate = 2;

				musicvolume = 0.0f;
				musicvolume += faderatemusic;
				loadmusicclip(musictype);
			}
		}
		else
		{//check for end playback and just stop
			if (musicstate == 2)
			{
				//fade in
				musicvolume += faderatemusic;
				if (musicvolume > maxvolume)
				{
					musicvolume = maxvolume;
					musicstate = 3;
				}
				Music.GetComponent<AudioSource>().volume = musicvolume;
				return;
			}
			// A track that does not loop returns to state 0 once it finishes, so the same type can
			// be requested again.
			if (musicstate == 3 && !Music.GetComponent<AudioSource>().isPlaying)
			{
				musicstate = 0;
				musictype = gridpiecenone;
			}
		}
	}

	void stopmusic()
	{
		if (!gamedata.musicflag)
		{
			return;
		}
		if (Music.GetComponent<AudioSource>().isPlaying)
		{
			Music.GetComponent<AudioSource>().Stop();
			musicstate = 0;
			musictype = gridpiecenone;
		}
	}

	void initpurchase(string prd)
	{
		if (unityIAPready)
		{
			unitypurchaseproduct(prd);
		}
	}

	void initunityIAP()
	{
		unityIAPready = false;
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		int pnum;

		pnum = 0;
		while (pnum < storeitemsactive0)
		{
			builder.AddProduct(storeproductname[0, pnum], ProductType.Consumable);
			pnum++;
		}
		pnum = 0;
		while (pnum < storeitemsactive1)
		{
			builder.AddProduct(storeproductname[1, pnum], ProductType.Consumable);
			pnum++;
		}

		UnityPurchasing.Initialize(this, builder);
	}

	//IStoreListener status
	#region IStoreListener
	/// <summary>
	/// Called when IAP is ready (called OnGameStart)
	/// </summary>
	/// <param name="controller"></param>
	/// <param name="extensions"></param>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		this.controller = controller;
		this.extensions = extensions;
		unityIAPready = true;
	}

	/// <summary>
	/// Called If IAP is not initialized
	/// </summary>
	/// <param name="error"></param>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		unityIAPready = false;
	}

	//purchase product
	public void unitypurchaseproduct(string prd)
	{
		controller.InitiatePurchase(prd);
	}

	/// <summary>
	/// Every path returns Complete, so the store treats the transaction as finished whether it was
	/// granted, logged or rejected. A receipt that fails validation is not offered again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		bool validPurchase = true;

		// A purchase without a receipt is closed at once and grants nothing.
		if (!e.purchasedProduct.hasReceipt)
		{
			return PurchaseProcessingResult.Complete;
		}

		// Prepare the validator with the secrets we prepared in the Editor
		// obfuscation window.
		var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
				AppleTangle.Data(), Application.identifier);

		try
		{
			// On Google Play, result has a single product ID.
			// On Apple stores, receipts contain multiple products.
			validator.Validate(e.purchasedProduct.receipt);
		}
		catch (IAPSecurityException)
		{
			validPurchase = false;
		}

		if (!validPurchase)
		{
			return PurchaseProcessingResult.Complete;
		}


		// While the game is not active the product id goes to the log, to be granted after
		// initialization instead of now.
		if (!GameActive)
		{
			// add this purchase to log to deal with after initialization
			addpurchasetolog(e.purchasedProduct.definition.id);
		}
		else
		{
			// handle thispurchase now
			makeunitypurchase(e.purchasedProduct.definition.id);//menu can update
		}

		return PurchaseProcessingResult.Complete;
	}


	public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
		// Nothing is granted; the player is told only while the game is active.
		if (GameActive)
		{
			inithintpopup("Purchase", "Your Purchase was not completed.", string.Empty, string.Empty, string.Empty, wxsize / 2.0f, wysize / 2.0f);
		}
	}

	private void OnDeferred(Product item)
	{
	}

	private void OnTransactionsRestored(bool success)
	{
	}

	#endregion

	void initgenlistFB()
	{
	}



	//Ads interface calls
	void startvideoAD(int avstate)
	{
		gamestatereturnfromvideo = avstate;
		showVIDEOad();
	}

	/// <summary>
	/// Sets the next ad time to 300000 ms, which is 5 minutes, from now.
	/// </summary>
	void resetvideoadtimer()
	{
		videoadstimer = CurrentTimeMillis() + 300000L;
	}

	/// <summary>
	/// Tries the rewarded video first, then the AdMob video, then the interstitial. If none is
	/// available, the game returns to the saved state and shows a hint instead.
	/// </summary>
	void showVIDEOad()
	{
		Resources.UnloadUnusedAssets();


		if (Advertisement.IsReady("rewardedVideo"))
		{
			gamestate = gamestatevideoplaying;
			gamedata.AdsWatched++;
			removebannerads();

			ShowOptions options = new ShowOptions();
			options.resultCallback = VIDEOADScallback;
			Advertisement.Show("rewardedVideo", options);
		}
		else if (showadmobvideoad())
		{
			gamestate = gamestatevideoplaying;
			gamedata.AdsWatched++;
			removebannerads();
		}
		else if (interstitialAd.IsLoaded())
		{
			// The interstitial has no completion callback, so the reward is granted before it is
			// shown.
			if (gamestatereturnfromvideo == gamestatelevelfail)
			{
				destroylevelfail();
				initvideowatched();
			}
			if (gamestatereturnfromvideo == gamestatelevelintro)
			{
				initvideowatchedextralife(gamestatelevelintro);
			}
			if (gamestatereturnfromvideo == gamestateoutoflives)
			{
				initvideowatchedextralife(gamestatelevelintro);
			}
			interstitialAd.Show();
		}
		else
		{
			gamestate = gamestatereturnfromvideo;
			inithintpopup("Video Ads", NoVideoadsString, string.Empty, string.Empty, string.Empty, wxsize / 2f, wysize / 2f);
		}
	}

	void VIDEOADScallback(ShowResult result)
	{
		Resources.UnloadUnusedAssets();


		switch (result)
		{
			// Only Finished grants the reward. Skipped and Failed simply restore the state, and an
			// out-of-lives return goes back to the level intro.
			case ShowResult.Finished:
				if (gamestatereturnfromvideo == gamestatelevelfail)
				{
					destroylevelfail();
					initvideowatched();
				}
				if (gamestatereturnfromvideo == gamestatelevelintro)
				{
					initvideowatchedextralife(gamestatelevelintro);
				}
				if (gamestatereturnfromvideo == gamestateoutoflives)
				{
					initvideowatchedextralife(gamestatelevelintro);
				}
				if (gamestatereturnfromvideo == gamestatelistlevelinfo)
				{
					gamestate = gamestatelistlevelinfo;
				}

				break;
			case ShowResult.Skipped:
				if (gamestatereturnfromvideo == gamestatelevelfail)
				{
					gamestate = gamestatelevelfail;
				}
				if (gamestatereturnfromvideo == gamestatelevelintro)
				{
					gamestate = gamestatelevelintro;
				}
				if (gamestatereturnfromvideo == gamestatelistlevelinfo)
				{
					gamestate = gamestatelistlevelinfo;
				}
				if (gamestatereturnfromvideo == gamestateoutoflives)
				{
					gamestate = gamestatelevelintro;
				}

				break;
			case ShowResult.Failed:

				//error
				if (gamestatereturnfromvideo == gamestatelevelfail)
				{
					gamestate = gamestatelevelfail;
				}
				if (gamestatereturnfromvideo == gamestatelevelintro)
				{
					gamestate = gamestatelevelintro;
				}
				if (gamestatereturnfromvideo == gamestatelistlevelinfo)
				{
					gamestate = gamestatelistlevelinfo;
				}
				if (gamestatereturnfromvideo == gamestateoutoflives)
				{
					gamestate = gamestatelevelintro;
				}

				break;
		}
	}

	//sound function
	void playsoundmanual(int sndid)
	{
		if (!gamedata.soundflag)
		{
			return;
		}
		if (!ManualSoundActive[sndid])
		{
			if (ManualSound[sndid] == null)
			{
				ManualSound[sndid] = new GameObject();
				ManualSound[sndid].name = "Manual Sound Effect Object";
				ManualSound[sndid].AddComponent<AudioSource>();

				ManualSound[sndid].GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/" + manualsoundfiles[sndid]);
				ManualSound[sndid].GetComponent<AudioSource>().volume = 1.0f;
				ManualSound[sndid].GetComponent<AudioSource>().loop = true;
			}
			ManualSoundActive[sndid] = true;
			ManualSound[sndid].GetComponent<AudioSource>().Play();
		}
	}
	/// <summary>
	/// ManualSound[sndid] must already exist, which means playsoundmanual has run with sound
	/// enabled.
	/// </summary>
	void killsoundmanual(int sndid)
	{
		ManualSoundActive[sndid] = false;
		ManualSound[sndid].GetComponent<AudioSource>().Stop();
	}

	//stop any MAnual sounds
	void killsoundmanualall()
	{
		for (int loop = 0; loop < 8; loop++)
		{
			ManualSoundActive[loop] = false;
			if (ManualSound[loop] != null)
			{
				if (ManualSound[loop].GetComponent<AudioSource>().isPlaying)
				{
					ManualSound[loop].GetComponent<AudioSource>().Stop();
				}
			}
		}

	}

	/// <summary>
	/// Repeats of the same sndid within newsoundthresh milliseconds are dropped. Up to 8 sources
	/// are pooled: an idle one is reused first, then an empty slot is filled, and if all 8 are busy
	/// the sound is not played.
	/// </summary>
	void playsound(int sndid)
	{
		if (!gamedata.soundflag)
		{
			return;
		}
		long secs = CurrentTimeMillis();
		if (secs - SoundStart[sndid] < newsoundthresh)
		{
			return;
		}
		SoundStart[sndid] = secs;

		//start from beginning and find an audio source that is not being used
		int loop;
		for (loop = 0; loop < 8; loop++)
		{
			if (Sound[loop] != null)
			{
				if (!Sound[loop].GetComponent<AudioSource>().isPlaying)
				{
					break;
				}
			}
		}
		//if no empty unusded audio systems, look for a null to create a new source
		if (loop == 8)
		{
			for (loop = 0; loop < 8; loop++)
			{
				if (Sound[loop] == null)
				{
					Sound[loop] = new GameObject();
					Sound[loop].name = "Sound Effect Object";
					Sound[loop].AddComponent<AudioSource>();
					break;
				}
			}
		}
		//only play the sound if there is a good source to play it on
		if (loop != 8)
		{
			Sound[loop].GetComponent<AudioSource>().clip = Resources.Load<AudioClip>("sound/" + soundfiles[sndid]);
			Sound[loop].GetComponent<AudioSource>().volume = 1.0f;
			Sound[loop].GetComponent<AudioSource>().loop = false;
			Sound[loop].GetComponent<AudioSource>().Play();
		}
	}

	void initpush()
	{

		notificationsManager = UTNotifications.Manager.Instance;

		notificationsManager.OnSendRegistrationId += SendRegistrationId;
		notificationsManager.OnNotificationClicked += OnNotificationClicked;
		notificationsManager.OnNotificationsReceived += OnNotificationsReceived;

		bool result = notificationsManager.Initialize(true, 0, false);
		lastResponse = "result:" + result;
	}

	//opt in stuff
	protected void SetNotificationsEnabled(bool enabled)
	{
		UTNotifications.Manager.Instance.SetNotificationsEnabled(enabled);
		m_notificationsEnabled = notificationsManager.NotificationsEnabled();
	}

	/// <summary>
	/// Cancels scheduled local notifications once a push registration ID arrives.
	/// </summary>
	protected void SendRegistrationId(string providerName, string registrationId)
	{
		lastResponse = "push id:" + registrationId;
		PushID = registrationId;
		SetNotificationsEnabled(true);
		CancelScheduledNotification();
	}

	protected void CreateLocalNotification()
	{
		int notificationId = 1;
		Dictionary<string, string> extraData = new Dictionary<string, string>();
		extraData.Add("user", "data");

		notificationsManager.PostLocalNotification("Local", "Notification [id=" + notificationId + "]", notificationId, extraData, "demo_notification_profile", -1);
	}

	protected void OnNotificationClicked(UTNotifications.ReceivedNotification notification)
	{
	}

	protected void OnNotificationsReceived(IList<UTNotifications.ReceivedNotification> receivedNotifications)
	{
		lastResponse = "got something";
		m_receivedNotifications.AddRange(receivedNotifications);
	}

	/// <summary>
	/// Handles at most one queued notification per call, oldest first. The key and value arrays
	/// hold 32 extras.
	/// </summary>
	void handlenotifcations()
	{
		string[] ckey = new string[32];
		string[] cvalue = new string[32];
		if (m_receivedNotifications.Count < 1)
		{
			return;
		}
		int count = 0;
		UTNotifications.ReceivedNotification notification = m_receivedNotifications[0];

		if (notification.userData != null)
		{
			foreach (KeyValuePair<string, string> extra in notification.userData)
			{
				ckey[count] = extra.Key;
				cvalue[count] = extra.Value;
				count++;
			}
		}

		m_receivedNotifications.RemoveAt(0);
	}
}
