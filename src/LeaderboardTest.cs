/*
 * Tests Leaderboard ranking and LeaderboardDB persistence. CreateScore builds nine identical holes
 * so that totals are easy to predict. The tests check single inserts, the ordering after many
 * inserts, a save and load round trip, loading a level that was never saved, and batch inserts
 * with InsertScores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardTest : UUnitTestCase 
{

	public LeaderboardTest()
	{
	}
    
    /// <summary>
    /// Holes are numbered 1 to 9 and each has the same shots and time. The assertions below expect
    /// CreateScore(1, 3, 1) to total 27 shots and 9 seconds.
    /// </summary>
    private List<GameStatisticHole> CreateScore(int level, int shotsPerHole, int timePerHole){
        List<GameStatisticHole> score = new List<GameStatisticHole>();
        for(int i = 1; i <= 9; i++){
            score.Add(new GameStatisticHole(level, i, 0, shotsPerHole, timePerHole));
        }
        return score;
    }
    
    /// <summary>
    /// A negative insert position fails the test. The entry at that position must have the given
    /// name, a score of 9 × 3 = 27 and a time of 9 × 1 = 9.
    /// </summary>
    public void TestCreateHighscore(){
        Leaderboard leaderboard = new Leaderboard();
        leaderboard.LevelIndex = 5;
        List<GameStatisticHole> score = CreateScore(1, 3, 1);
        string playerName = "playerName";
        int insertPos = leaderboard.InsertScore(score, playerName);
        UUnitAssert.True(insertPos >= 0, "Invalid position");
        LeaderboardDB.SaveLeaderboard(leaderboard);
        UUnitAssert.Equals(leaderboard.GetEntries()[insertPos].Name, playerName, "Invalid playername"); 
        UUnitAssert.Equals(leaderboard.GetEntries()[insertPos].Score, 27, "Invalid score");
        UUnitAssert.Equals(leaderboard.GetEntries()[insertPos].TimeSeconds, 9, "Invalid time");        
    }
    
    /// <summary>
    /// Eleven rounds are inserted but only ten names are expected, and "6.4" (most shots, longest
    /// time) is missing. The board is therefore expected to keep ten entries, ranked by fewer shots
    /// first and then by shorter time.
    /// </summary>
    public void TestSortHighscore(){
        Leaderboard leaderboard = new Leaderboard();
        leaderboard.LevelIndex = 5;
        leaderboard.InsertScore(CreateScore(1,3,1),"3.1");
        leaderboard.InsertScore(CreateScore(1,2,1),"2.1");
        leaderboard.InsertScore(CreateScore(1,1,2),"1.2");
        leaderboard.InsertScore(CreateScore(1,1,1),"1.1");
        leaderboard.InsertScore(CreateScore(1,1,3),"1.3");
        leaderboard.InsertScore(CreateScore(1,5,2),"5.2");
        leaderboard.InsertScore(CreateScore(1,4,2),"4.2");
        leaderboard.InsertScore(CreateScore(1,6,2),"6.2");
        leaderboard.InsertScore(CreateScore(1,6,4),"6.4");
        leaderboard.InsertScore(CreateScore(1,6,3),"6.3");
        leaderboard.InsertScore(CreateScore(1,6,1),"6.1");
        
        string[] order = new string[]{"1.1", "1.2", "1.3", "2.1", "3.1", "4.2", "5.2", "6.1", "6.2", "6.3"};
        // The actual order is logged before asserting, so it is visible when an assertion fails.
        string list = string.Empty;
        for(int i = 0; i < order.Length; i++){
            list = list + leaderboard.GetEntries()[i].Name + "\n";
        }
        Debug.Log(list);
        for(int i = 0; i < order.Length; i++){
            UUnitAssert.Equals(order[i], leaderboard.GetEntries()[i].Name);                
        }
    }
    
    /// <summary>
    /// Saves level 6 and loads it back. It checks that the loaded board has the same number of
    /// entries and the same level index. The player name is empty.
    /// </summary>
    public void TestSaveAndLoadHighscore(){
    
        int level = 6;
        Leaderboard leaderboard = new Leaderboard();
        leaderboard.LevelIndex = level;
        List<GameStatisticHole> score = CreateScore(1, 3, 1);
        leaderboard.InsertScore(score, string.Empty);
        LeaderboardDB.SaveLeaderboard(leaderboard);
        
        Leaderboard loadedLeaderboard = LeaderboardDB.LoadLeaderboard(level);
        UUnitAssert.IsNotNull(loadedLeaderboard);
        UUnitAssert.Equals(loadedLeaderboard.GetEntries().Count, leaderboard.GetEntries().Count);
        UUnitAssert.Equals(loadedLeaderboard.LevelIndex, level);
        
    }
    
    /// <summary>
    /// No test saves a leaderboard for level 999, yet LoadLeaderboard must still return a non-null
    /// board.
    /// </summary>
    public void TestLoadInvalidLeaderboard(){
        int level = 999;
        
        Leaderboard loadedLeaderboard = LeaderboardDB.LoadLeaderboard(level);
        UUnitAssert.IsNotNull(loadedLeaderboard);
    }
    
    /// <summary>
    /// Rebuilds the same ten-entry board, then inserts three players in one call. Dictionary keys 0
    /// to 2 line up with the indices of playerNames.
    /// </summary>
    public void TestSortHighscoreInsert(){
        Leaderboard leaderboard = new Leaderboard();
        leaderboard.LevelIndex = 5;
        leaderboard.InsertScore(CreateScore(1,3,1),"3.1");
        leaderboard.InsertScore(CreateScore(1,2,1),"2.1");
        leaderboard.InsertScore(CreateScore(1,1,2),"1.2");
        leaderboard.InsertScore(CreateScore(1,1,1),"1.1");
        leaderboard.InsertScore(CreateScore(1,1,3),"1.3");
        leaderboard.InsertScore(CreateScore(1,5,2),"5.2");
        leaderboard.InsertScore(CreateScore(1,4,2),"4.2");
        leaderboard.InsertScore(CreateScore(1,6,2),"6.2");
        leaderboard.InsertScore(CreateScore(1,6,4),"6.4");
        leaderboard.InsertScore(CreateScore(1,6,3),"6.3");
        leaderboard.InsertScore(CreateScore(1,6,1),"6.1");
        
        string[] order = new string[]{"1.1", "1.2", "1.3", "2.1", "3.1", "4.2", "5.2", "6.1", "6.2", "6.3"};
        
        Dictionary<int,List<GameStatisticHole>> scores = new Dictionary<int, List<GameStatisticHole>>();
        string[] playerNames = new string[]{"Player 1","Player 2","Player 3"};
        scores.Add(0, CreateScore(1,4,1));
        scores.Add(1, CreateScore(1,1,3));
        scores.Add(2, CreateScore(1,2,2));
        int[] insertPos = leaderboard.InsertScores(scores,playerNames);
        // Traced in the merged list: 1.1, 1.2, 1.3, Player 2 (1,3) at 3 after the equal 1.3, 2.1,
        // Player 3 (2,2) at 5, 3.1, Player 1 (4,1) at 7. Positions count the other new entries,
        // and ties go after existing entries.
        UUnitAssert.Equals(insertPos[0], 7);
        UUnitAssert.Equals(insertPos[1], 3);
        UUnitAssert.Equals(insertPos[2], 5);
                
    }
}
