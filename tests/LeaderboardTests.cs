/*
 * Exercises the leaderboard's ordering, its ten-entry limit, the per-hole stroke cap, placing
 * several players at once, per-course storage and date wording. Every round comes from Round, so
 * its totals are easy to compute: strokes and seconds per hole times nine.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MinigolfTests;

using Xunit;
using Assert = Xunit.Assert;

public class LeaderboardTests
{
    /// <summary>
    /// Builds nine holes numbered 1 to 9, each with the same strokes and seconds. Round(3, 4), for
    /// example, totals 27 strokes and 36 seconds.
    /// </summary>
    static List<GameStatisticHole> Round(int strokesPerHole, int secondsPerHole)
    {
        return Enumerable.Range(1, 9).Select(h => new GameStatisticHole(1, h, 0, strokesPerHole, secondsPerHole)).ToList();
    }

    [Fact]
    public void FewerStrokesThenLessTimeRankFirstAndATieGoesAfter()
    {
        var board = new Leaderboard();
        // The returned value is the index the round took. Round(3, 10) is 27 strokes and 90 s;
        // Round(2, 50) is 18 strokes and 450 s, so strokes decide before time.
        Assert.Equal(0, board.InsertScore(Round(3, 10), "a"));
        Assert.Equal(0, board.InsertScore(Round(2, 50), "fewer strokes"));
        // Round(3, 5) is 27 strokes in 45 s. It ties "a" on strokes and wins on time, so it takes
        // index 1. The exact tie at 413 lands behind "a", at index 3.
        Assert.Equal(1, board.InsertScore(Round(3, 5), "less time"));
        Assert.Equal(3, board.InsertScore(Round(3, 10), "tie"));
        Assert.Equal(new[] { "fewer strokes", "less time", "a", "tie" }, board.GetEntries().Select(e => e.Name));
    }

    [Fact]
    public void EachHoleCountsAtMostTenStrokes()
    {
        var board = new Leaderboard();
        board.InsertScore(Round(14, 1), "stubborn");
        // 14 strokes per hole count as 10 each, so 9 × 10 = 90. Time is not capped: 1 s × 9 = 9.
        Assert.Equal(90, board.GetEntries()[0].Score);
        Assert.Equal(9, board.GetEntries()[0].TimeSeconds);
    }

    [Fact]
    public void TheBoardKeepsTheBestTenAndAWorseRoundIsNotOnIt()
    {
        var board = new Leaderboard();
        // Round r_i totals 9·i strokes, so r1 to r10 fill indexes 0 to 9 in order.
        for (int i = 1; i <= 10; i++) Assert.Equal(i - 1, board.InsertScore(Round(i, 1), "r" + i));
        // The return -1 means the round is not placed. Round(10, 2) is 90 strokes in 18 s, which
        // ties r10 on strokes but is slower.
        Assert.Equal(-1, board.InsertScore(Round(10, 2), "worse"));
        // A round at the top pushes r10 off the full board, which leaves r9 last.
        Assert.Equal(0, board.InsertScore(Round(1, 0), "best"));
        Assert.Equal(10, board.GetEntries().Count);
        Assert.Equal("r9", board.GetEntries().Last().Name);
    }

    [Fact]
    public void InsertScoresGivesEachPlayersPlaceAfterAllAreIn()
    {
        var board = new Leaderboard();
        // Fills the board with r1 to r9, at 18, 27, …, 90 strokes and 9 s each.
        for (int i = 1; i <= 9; i++) board.InsertScore(Round(i + 1, 1), "r" + i);
        var scores = new Dictionary<int, List<GameStatisticHole>> { { 0, Round(9, 1) }, { 1, Round(1, 1) }, { 2, Round(10, 5) } };
        // After all three are in, p2 (9 strokes) is first. p1 (81 strokes, 9 s) ties r8 and sits
        // right after it at index 9. p3 (90 strokes, 45 s) falls off the ten, which gives -1. p1
        // would have reached index 8 had places been counted as each went in.
        int[] places = board.InsertScores(scores, new[] { "p1", "p2", "p3" });
        Assert.Equal(new[] { 9, 0, -1 }, places);
        Assert.Equal("p1", board.GetEntries()[9].Name);
    }

    [Fact]
    public void BoardsAreStoredPerCourse()
    {
        new Session();
        // A course with nothing saved loads as an empty board. The round saved for course 2 does
        // not show on course 3, and reloading course 2 brings back its name, total strokes, total
        // seconds and level index.
        var board = LeaderboardDB.LoadLeaderboard(2);
        Assert.Empty(board.GetEntries());
        board.InsertScore(Round(3, 4), "Anna");
        LeaderboardDB.SaveLeaderboard(board);
        Assert.Empty(LeaderboardDB.LoadLeaderboard(3).GetEntries());
        LeaderboardEntry loaded = LeaderboardDB.LoadLeaderboard(2).GetEntries().Single();
        Assert.Equal(("Anna", 27, 36), (loaded.Name, loaded.Score, loaded.TimeSeconds));
        Assert.Equal(2, LeaderboardDB.LoadLeaderboard(2).LevelIndex);
    }

    [Fact]
    public void DatesReadTodayYesterdayOrTheDate()
    {
        Assert.Equal("Today", new LeaderboardEntry("a", 1, 1, DateTime.Now).GetFormattedDate());
        Assert.Equal("Yesterday", new LeaderboardEntry("a", 1, 1, DateTime.Now.AddDays(-1)).GetFormattedDate());
        // A date that is neither today nor yesterday is shown as year-month-day, without the time
        // of day.
        Assert.Equal("2026-01-02", new LeaderboardEntry("a", 1, 1, new DateTime(2026, 1, 2, 13, 0, 0)).GetFormattedDate());
    }
}
