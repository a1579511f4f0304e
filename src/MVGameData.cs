/*
 * Holds the player's account record. It covers device and login identity, option flags, credits,
 * lives and their timers, purchase and ad counters, and progress longs. It also keeps ten slots
 * each of edit and play boards, eight pre and post tarot entries, ten pending score posts and ten
 * rating posts, and per-map-level pins, scores and types.
 */
using UnityEngine;

public class MVGameData
{
	public bool FBLoggedIn;
	public int Admin;

	public string DeviceID = "a";
	public string DevicePassword = "Password";
	public string UserName = "Voodoo-";
	public string FBID = "";
	public string Email = "None";
	public string PushID = "None";
	
	public long AccountID;
	public string boardstr = "";
	
	/// <summary>
	/// HandleOptions reads musicflag, soundflag, tutorialflag and hintflag each frame to show their
	/// on marks.
	/// </summary>
	public bool musicflag = true;
	public bool soundflag = true;
	public bool tutorialflag = true;
	public bool hintflag = true;
	public bool speedflag = true;
	public bool newaccount = true;
	
	public long unlimitedtime;
	public int lastday;
	public int consecutivedays;
	public int FiveMovesCost;
	public int Credits;
	public int Lives;
	public long LifeTimer1;
	public long LifeTimer2;
	public int PurchaseCount;
	public float PurchaseValue;
	public int AdsWatched;
	public long hintflaglevels;
	public long hintflagcontext;
	public long tutorialflageditor;
	public long achvflags;
	public long mischintflags;
	public long worldachv1;
	public long worldachv2;
	public long worldachv3;
	public long worldachv4;
	public long worldbonusesearned;
	public int namechanged;
	
	public int MapProgress;
	
	/// <summary>
	/// These parallel arrays share one slot index from 0 to 9.
	/// </summary>
	public string[] EditBoards = new string[10];
	public int[] EditBoardsActive = new int[10];
	public long[] EditBoardsTimeStamp = new long[10];
	
	public string[] PlayBoards = new string[10];
	public int[] PlayBoardsActive = new int[10];
	public int[] PlayBoardsComp = new int[10];
	
	public int[] TarotPre = new int[8];
	public int[] TarotPost = new int[8];
	
	public int LastDaily;
	public int LastWeekly;

	/// <summary>
	/// These five arrays describe one pending score post per index.
	/// </summary>
	public int[] PostDataScoreSource = new int[10];
	public long[] PostDataScoreLevelID = new long[10];
	public int[] PostDataScore = new int[10];
	public int[] PostDataScorePins = new int[10];
	public string[] PostDataScoreName = new string[10];
	
	public long[] PostDataRatingLevelID = new long[10];
	public int[] PostDataRating = new int[10];
	
	/// <summary>
	/// Copied from maingame.ratenaglevel when the object is constructed.
	/// </summary>
	public int nextratenag = maingame.ratenaglevel;
	public bool ping;
	
	/// <summary>
	/// These arrays are sized by maingame.maxmaplevels and indexed by the same map level.
	/// </summary>
	public int[] MapPins = new int[maingame.maxmaplevels];
	public int[] MapScore = new int[maingame.maxmaplevels];
	public int[] MapType = new int[maingame.maxmaplevels];
	
	public MVGameData()
	{
	}
}
