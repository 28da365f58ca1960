/*
 * Collects one GameStatisticHole per finished hole and mirrors the whole list as JSON to the
 * hosting web page through Application.ExternalCall. Publish submits and clears the list;
 * GetStatsPerPlayer groups the entries by player id for the leaderboard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameStatistic : MonoBehaviour {
	
	List<GameStatisticHole> holes;
	
	/// <summary>
	/// Creates the list; the other methods assume Awake has already run.
	/// </summary>
	public void Awake() {
		holes = new List<GameStatisticHole>();
	}
	
	public void AddGameStatistic( GameStatisticHole holeStat ) {
		holes.Add( holeStat );

		// The full list so far is sent on every add, not only the new hole.
		Application.ExternalCall("updateCurrentGameStat", ToJSON());
		if (Debug.isDebugBuild) {
			Debug.Log( "AddGameStatistic called (size : " + holes.Count + ")" );
		}
	}
	
	public void Publish() {
		if (Debug.isDebugBuild) {
			Debug.Log( "Publish called (size : " + holes.Count + ")" );
		}
		// With an empty list nothing is sent or cleared, so a repeated Publish does nothing.
		if (holes.Count > 0) {
			Application.ExternalCall( "resetCurrentGameStat");
			Application.ExternalCall( "submitGameStat", ToJSON());

			holes.Clear();
		}
	}

	/// <summary>
	/// Within each player's list, entries keep the order in which they were added.
	/// </summary>
	public Dictionary<int, List<GameStatisticHole>> GetStatsPerPlayer() {
		Dictionary<int, List<GameStatisticHole>> result = new Dictionary<int, List<GameStatisticHole>>();
		foreach( GameStatisticHole holeStat in holes ) {
			List<GameStatisticHole> holeList;
			if (!result.TryGetValue(holeStat.playerid, out holeList)) {
				holeList = new List<GameStatisticHole>();
				result.Add( holeStat.playerid, holeList );
			}
			holeList.Add( holeStat );
		}
		return result;
	}

	private string ToJSON() {
		Hashtable json = new Hashtable();
		ArrayList holesPlayedAsArrayList = new ArrayList();
		foreach( GameStatisticHole holeStat in holes ) {
			holesPlayedAsArrayList.Add(holeStat.ToJSON());
		}
		json["holesPlayed"] = holesPlayedAsArrayList;
		return MiniJsonExtensions.toJson(json);
	}
}
