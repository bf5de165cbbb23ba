/*
 * Holds one level's settings from a decoded JSON row. SetData reads each field by key, and any
 * missing numeric key becomes 0. gameType is the exception: it must be present as a string that
 * names a GameType member.
 */
using System;
using System.Collections;

/// <summary>
/// One row of the level table. Fields a game type does not use stay 0.
/// </summary>
public class GameLevel
{
	public int ID;
	public GameType gameType;
	
	public int Row;
	public int Column;
	public int CandyTypes;
	
	public int Moves;
	public int Time;				// seconds
	public int CandyToRemain;
	public int NumChocolates;
	public int NumJelly;
	
	public int TargetScore;			// one star
	public int TwoStarsScore;
	public int ThreeStarsScore;
	public int RewardCoins;
	
	public void SetData(Hashtable data){
		ID = GetInt(data, "ID");
		// A missing or unknown gameType makes Enum.Parse throw, and the whole row fails.
		gameType = (GameType)Enum.Parse(typeof(GameType), (string)data["gameType"]);
		
		Row = GetInt(data, "Row");
		Column = GetInt(data, "Column");
		CandyTypes = GetInt(data, "CandyTypes");
		
		Moves = GetInt(data, "Moves");
		Time = GetInt(data, "Time");
		CandyToRemain = GetInt(data, "CandyToRemain");
		NumChocolates = GetInt(data, "NumChocolates");
		NumJelly = GetInt(data, "NumJelly");
		
		TargetScore = GetInt(data, "TargetScore");
		TwoStarsScore = GetInt(data, "TwoStarsScore");
		ThreeStarsScore = GetInt(data, "ThreeStarsScore");
		RewardCoins = GetInt(data, "RewardCoins");
	}
	
	static int GetInt(Hashtable data, string key){
		// Convert.ToInt32 accepts any boxed numeric type and rounds a fractional value to the
		// nearest even, so 2.5 gives 2.
		return data.ContainsKey(key) ? Convert.ToInt32(data[key]) : 0;
	}
}
