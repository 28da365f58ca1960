/*
 * Holds one player's results per hole, keyed by hole id. SetScore replaces any earlier row for
 * that hole and recomputes the cached shot total, which GetSum returns without recounting.
 */
using System.Collections.Generic;

public class ScoreboardData {

	private int sum;

	private Dictionary<int, ScoreboardDataRow> shotsPerHole = new Dictionary<int, ScoreboardDataRow>();

	public ScoreboardDataRow SetScore(int holeid, int shots, int actualNumberOfShots, int spigos, bool gaveUp, float timeSeconds) {
		if (shotsPerHole.ContainsKey(holeid)) {
			shotsPerHole.Remove(holeid);
		}
		
		ScoreboardDataRow row = new ScoreboardDataRow(shots, actualNumberOfShots, spigos, gaveUp, timeSeconds);
		shotsPerHole.Add(holeid, row);
		
		// Recounts all holes, so a rescore is not counted twice: holes 1 and 2 scored 3 and 2,
		// then hole 1 rescored 4, give a total of 6.
		sum = 0;
		foreach(var el in shotsPerHole) {
			sum += el.Value.shots;
		}
		
		return row;
	}

	public int GetScore(int holeid) {
		ScoreboardDataRow row;
		if (shotsPerHole.TryGetValue(holeid, out row)) {
			return row.shots; //hacky... but dont want to duplicate function
		} else {
			return 0;
		}
	}

	public ScoreboardDataRow getScoreboardDataRow(int holeid) {
		ScoreboardDataRow row;
		// Returns null for a hole with no score, whereas GetScore returns 0.
		shotsPerHole.TryGetValue(holeid, out row);
		return row;

	}
	
	public string Playername { get; set; }
	
	public int GetSum() {
		return sum;
	}
}

public class ScoreboardDataRow {

	public int shots;
	public int actualNumberOfShots;
	public int spigos;
	public bool gaveUp;
	public float timeSeconds;
	
	public ScoreboardDataRow(int shots, int actualNumberOfShots, int spigos, bool gaveUp, float timeSeconds) {
		this.shots = shots;
		this.actualNumberOfShots = actualNumberOfShots;
		this.spigos = spigos;
		this.gaveUp = gaveUp;
		this.timeSeconds = timeSeconds;
	}
}
