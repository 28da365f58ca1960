/*
 * Persists each course's Leaderboard in PlayerPrefs as a JSON object whose "entries" array holds
 * each round's name, score, time and date, and SaveLeaderboard writes the prefs out at once.
 * LoadLeaderboard parses that same shape back into a new board, reading each date in the format it
 * was written in.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Stores each course's board in PlayerPrefs as JSON under "Leaderboard" plus the course number.
/// </summary>
public static class LeaderboardDB {

	private const string KEY = "Leaderboard";
	/// <summary>
	/// Whole seconds and no time zone, so a saved date loses its fraction of a second and reads
	/// back as the same clock time.
	/// </summary>
	private const string DATE_FORMAT = "yyyy-MM-ddTHH:mm:ss";

	/// <summary>
	/// A course with nothing stored loads as an empty board.
	/// </summary>
	public static Leaderboard LoadLeaderboard( int level ) {
		Leaderboard leaderboard = new Leaderboard();
		leaderboard.LevelIndex = level;
		string json = PlayerPrefs.GetString( KEY + level, string.Empty );
		if (json.Length == 0) {
			return leaderboard;
		}
		Hashtable data = MiniJsonExtensions.hashtableFromJson( json );
		// AddEntry appends without ranking, so the loaded board keeps the order it was saved in.
		foreach (Hashtable entry in (ArrayList) data["entries"]) {
			leaderboard.AddEntry( new LeaderboardEntry( (string) entry["name"],
				Convert.ToInt32( entry["score"] ),
				Convert.ToInt32( entry["time"] ),
				DateTime.ParseExact( (string) entry["date"], DATE_FORMAT, CultureInfo.InvariantCulture ) ) );
		}
		return leaderboard;
	}

	public static void SaveLeaderboard( Leaderboard leaderboard ) {
		ArrayList entries = new ArrayList();
		foreach (LeaderboardEntry entry in leaderboard.GetEntries()) {
			Hashtable json = new Hashtable();
			json["name"] = entry.Name;
			json["score"] = entry.Score;
			json["time"] = entry.TimeSeconds;
			json["date"] = entry.Date.ToString( DATE_FORMAT, CultureInfo.InvariantCulture );
			entries.Add( json );
		}
		Hashtable data = new Hashtable();
		data["entries"] = entries;
		PlayerPrefs.SetString( KEY + leaderboard.LevelIndex, data.toJson() );
		PlayerPrefs.Save();
	}
}
