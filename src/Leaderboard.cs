using System;
using System.Collections.Generic;

/// <summary>
/// The best rounds of one course, best first. Only MAX_ENTRIES are kept; a new round goes after the
/// rounds it ties with.
/// </summary>
public class Leaderboard {

	public const int MAX_ENTRIES = 10;

	public int LevelIndex { get; set; }

	private List<LeaderboardEntry> entries = new List<LeaderboardEntry>();

	public List<LeaderboardEntry> GetEntries() {
		return entries;
	}

	/// <summary>
	/// Adds a round from its holes and returns its index on the board, or -1 when it ranks below the
	/// last place.
	/// </summary>
	public int InsertScore( List<GameStatisticHole> score, string playerName ) {
		return Insert( CreateEntry( score, playerName ) );
	}

	/// <summary>
	/// Adds every player's round (keyed by player index) and returns, per player, the index on the
	/// board after all of them are in, or -1 for a round that did not stay on it.
	/// </summary>
	public int[] InsertScores( Dictionary<int, List<GameStatisticHole>> scores, string[] playerNames ) {
		LeaderboardEntry[] added = new LeaderboardEntry[ playerNames.Length ];
		for (int i = 0; i < playerNames.Length; i++) {
			List<GameStatisticHole> score;
			if (scores.TryGetValue( i, out score )) {
				added[i] = CreateEntry( score, playerNames[i] );
				Insert( added[i] );
			}
		}
		int[] indices = new int[ playerNames.Length ];
		for (int i = 0; i < playerNames.Length; i++) {
			indices[i] = added[i] == null ? -1 : entries.IndexOf( added[i] );
		}
		return indices;
	}

	public void AddEntry( LeaderboardEntry entry ) {
		entries.Add( entry );
	}

	private LeaderboardEntry CreateEntry( List<GameStatisticHole> score, string playerName ) {
		int strokes = 0;
		int seconds = 0;
		foreach (GameStatisticHole hole in score) {
			strokes += hole.GetRegisteredScore();
			seconds += hole.timeSeconds;
		}
		return new LeaderboardEntry( playerName, strokes, seconds, DateTime.Now );
	}

	private int Insert( LeaderboardEntry entry ) {
		int index = 0;
		while (index < entries.Count && !entry.IsBetterThan( entries[index] )) {
			index++;
		}
		if (index >= MAX_ENTRIES) {
			return -1;
		}
		entries.Insert( index, entry );
		if (entries.Count > MAX_ENTRIES) {
			entries.RemoveAt( MAX_ENTRIES );
		}
		return index;
	}
}
