using System;
using System.Globalization;

/// <summary>
/// One round on a course board: the player's name, the strokes (each hole capped at 10), the
/// seconds played and when the round was played.
/// </summary>
public class LeaderboardEntry {

	public string Name;
	public int Score;
	public int TimeSeconds;
	public DateTime Date;

	public LeaderboardEntry( string name, int score, int timeSeconds, DateTime date ) {
		Name = name;
		Score = score;
		TimeSeconds = timeSeconds;
		Date = date;
	}

	/// <summary>
	/// True when this round ranks before the other one: fewer strokes, then less time.
	/// </summary>
	public bool IsBetterThan( LeaderboardEntry other ) {
		return Score < other.Score || (Score == other.Score && TimeSeconds < other.TimeSeconds);
	}

	/// <summary>
	/// "Today", "Yesterday" or the date, e.g. "2026-12-01".
	/// </summary>
	public string GetFormattedDate() {
		DateTime today = DateTime.Now.Date;
		if (Date.Date == today) {
			return TextConstants.LEADERBOARD_TODAY;
		}
		if (Date.Date == today.AddDays( -1 )) {
			return TextConstants.LEADERBOARD_YESTERDAY;
		}
		return Date.ToString( "yyyy-MM-dd", CultureInfo.InvariantCulture );
	}
}
