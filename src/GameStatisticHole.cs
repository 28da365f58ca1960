/*
 * Plain record of one player's result on one hole, with a capped score accessor and a Hashtable
 * form for JSON. The three-argument constructor is used when a hole starts; UpdateStat fills in
 * shots, par, spigos and the other results when it ends.
 */
using System.Collections;
using UnityEngine;

public class GameStatisticHole {
	
	public int level;
	
	public int hole;
	
	public int timeSeconds;
	
	public int outOfBounds;
	
	/// <summary>
	/// Set by neither constructor but still included in the JSON.
	/// </summary>
	public int longJumps;
	
	public int shots;
	
	public int par;
	
	public int spigos;
	
	public int playerid;
	
	public GameStatisticHole( int level, int hole, int playerid )  {
		this.level = level;
		this.hole = hole;
		this.playerid = playerid;
	}
	
	public GameStatisticHole( int level, int hole, int playerid, int shots, int timeSeconds )  {
		this.level = level;
		this.hole = hole;
		this.shots = shots;
		this.timeSeconds = timeSeconds;
		this.playerid = playerid;
	}

	/// <summary>
	/// Caps at GameController.MAX_NUMBER_OF_SHOTS.
	/// </summary>
	public int GetRegisteredScore() {
		// 13 shots give 10.
		return Mathf.Min(shots, GameController.MAX_NUMBER_OF_SHOTS);
	}

	public Hashtable ToJSON() {
		Hashtable json = new Hashtable();
		json["level"] = level;
		json["hole"] = hole;
		json["timeSeconds"] = timeSeconds;
		json["outOfBounds"] = outOfBounds;
		json["longJumps"] = longJumps;
		json["shots"] = shots;
		json["par"] = par;
		json["spigos"] = spigos;

		json["playerid"] = playerid;
		return json;
	}
}
