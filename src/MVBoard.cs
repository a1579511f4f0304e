/*
 * Holds everything about one level: its type and piece counts, ratings and flags, play progress,
 * remaining-item counters, an 11 by 11 grid of spots, potion and bottle arrays, creator and remix
 * details, and a reference to its scene object. It has no behaviour; the constructor and copyto
 * leave every field at its initializer.
 */
using UnityEngine;

public class MVBoard
{
	public int Type;
	public int Mult = 1;
	public int Dolls;
	public int DollsCount;
	public int DollsMax;
	public int Spirits;
	public int SpiritsMax;
	public int Pins;
	public int OpenSpots;
	public bool recalcdolls;
	public int BottleCount;
	public bool UsedVideoAd;
	public bool UsedExtraMoves;

	public int Difficulty;
	public int PRLike;
	public int Rating1;
	public int Rating2;
	public int Rating3;
	public int Rating = 1;
	public int DevChoice;
	
	public bool Touched;
	public bool Completed;
	public bool CanTest;
	public bool SolveActive;
	public int AdminFlag;
	public bool Solved;
	public int Score;
	public int PinsEarned;
	public int CascadeBonus;
	
	public bool TutorialActive;
	public int TutorialX;
	public int TutorialY;
	
	/// <summary>
	/// Grid size constants that fix the dimensions of Spots.
	/// </summary>
	public const int gridx = 11;
	public const int gridy = 11;

	public int pinsfound;
	public int pinsonboard;
	public int spidercount;
	public int spiritsonboard;
	public int mojoleft;
	public int dollsleft;
	public int websleft;
	public int waxleft;
	public int cleanleft;
	public int blankpotions;
	public int legalpotions;
	
	public string BoardPacked = "";
	public string HighScores = "{}";
	public string SpotsPacked = "";
	/// <summary>
	/// Indexed [x, y] with x and y from 0 to 10.
	/// </summary>
	public MVSpot[,] Spots = new MVSpot[gridx, gridy];

	public int PotionColors = 6;
	public int Moves = 1;
	/// <summary>
	/// Bottles and BottlesColor have four entries each, while BottlesLeft has eight.
	/// </summary>
	public int[] Bottles = new int[4];
	public int[] BottlesColor = new int[4];
	public int[] BottlesLeft = new int[8];

	/// <summary>
	/// Sized by maingame.maxintrotarot when the board is constructed.
	/// </summary>
	public int[] SelectPreTarot = new int[maingame.maxintrotarot];
	
	public string Name = "Level Name...";
	public string Description = "Level description...";
	public string CreatorName = "Username1";
	public string RemixFromName = "Username2";
	public string RemixFromLevel = "LevelName";
	public long LevelID;
	public long TimeStamp;
	public long CreatorID;
	public long RemixFromCID;
	public long RemixFromLID;
	public GameObject TheBoard;

 	public MVBoard()
	{
	}

	public void copyto(MVBoard toboard)
	{
	}
}
