/*
 * Plays whole rounds to the end. Two players take turns on hole 1, and every later hole is
 * surrendered until the final scoreboard, followed by the highscores, the play-again screen and
 * the next course. On the last course the round returns to the main menu, and the music, jingle
 * and commentary are checked across a round. Scores and settings are stored in a setup Session,
 * and the game Session opens the same PrefsFile, so that state carries over.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MinigolfTests;

using Xunit;
using Assert = Xunit.Assert;

public class RoundTests
{
    /// <summary>
    /// Makes nine holes with the same stroke count. At 10 strokes the total is 90, which is the
    /// "Old" score checked after the round.
    /// </summary>
    static List<GameStatisticHole> Round(int strokesPerHole)
    {
        return Enumerable.Range(1, 9).Select(h => new GameStatisticHole(1, h, 0, strokesPerHole, 20)).ToList();
    }

    /// <summary>Taps the final scoreboard once its four seconds are up.</summary>
    static void FinishRound(Session game)
    {
        // A tap 0.6 s into the final scoreboard is ignored: the state is still Scoreboard. The
        // second tap comes at 0.6 + 0.2 + 3.5 = 4.3 s.
        game.Do("wait 0.6", "click 384 300", "wait 0.2");
        Assert.Equal(GameState.GameStateType.Scoreboard, game.State);
        game.Do("wait 3.5", "click 384 300", "wait 0.2");
    }

    [Fact]
    public void TwoPlayersTakeTurnsThenTheRoundGoesIntoTheHighscoresAndOffersTheNextCourse()
    {
        var setup = new Session();
        Leaderboard board = LeaderboardDB.LoadLeaderboard(1);
        // Seeds course 1's board with an entry named "Old" scoring 90.
        board.InsertScore(Round(10), "Old");
        LeaderboardDB.SaveLeaderboard(board);
        // Index 1 is the second course, the same index Play.Round's loop checks for i = 1. That
        // makes NEXT COURSE lead into it.
        Play.Buy(setup, 1);

        // The new Session reads the setup's prefs, so the seeded board and the purchase carry
        // over.
        var game = Play.Round(players: 2, game: new Session(setup.PrefsFile));
        Play.Place(game);
        Play.Shoot(game, 130);
        game.WaitUntil(() => game.State == GameState.GameStateType.Scoreboard, 8, "player 1 holed out");
        game.Do("wait 1");
        Assert.True(game.Shows("Player 1") && game.Shows("Player 2"));
        // Every "1" drawn right of x = 200 is green: player 1's one-stroke hole.
        Assert.All(game.Shown.Where(d => d.Text == "1" && d.Rect.x > 200), d => Assert.Equal(ColorConstants.GREEN.ToString(), d.Color.ToString()));
        game.Do("click 384 300");
        game.WaitUntil(() => game.State == GameState.GameStateType.HoleOverview, 2, "player 2's turn");
        // Players are counted from 0, so 1 is player 2. The hole number stays at 1.
        Assert.Equal(1, GameState.instance.currentPlayer);
        Assert.Equal(1, GameState.instance.currentHole);
        game.Do("wait 0.1");
        Assert.True(game.Shows("Player 2") && game.Shows("Par 2"), game.Screen());

        Play.Tap(game);
        Play.Menu(game, "SURRENDER");
        game.WaitUntil(() => game.State == GameState.GameStateType.Scoreboard, 2, "the scoreboard");
        game.Do("wait 1");
        // Exactly two red "10" labels are on the scoreboard after player 2's surrender.
        Assert.Equal(2, game.Shown.Count(d => d.Text == "10" && d.Color.ToString() == ColorConstants.RED.ToString()));
        game.Do("click 384 300");
        game.WaitUntil(() => game.State == GameState.GameStateType.HoleOverview, 2, "hole 2");
        // After both players have played, the turn goes back to player 0 on hole 2.
        Assert.Equal(0, GameState.instance.currentPlayer);
        Assert.Equal(2, GameState.instance.currentHole);
        while (game.State != GameState.GameStateType.Scoreboard) Play.SurrenderHole(game);

        FinishRound(game);
        Assert.Equal(GameState.GameStateType.Leaderboard, game.State);
        game.Do("wait 0.5");
        Assert.True(game.Shows("new_highscore_ipad") && game.Shows("Old"), game.Screen());
        // Rows run top to bottom as Player 1, Player 2, then Old.
        Assert.True(game.Item("Player 1").Rect.y < game.Item("Player 2").Rect.y && game.Item("Player 2").Rect.y < game.Item("Old").Rect.y);
        float[] highlighted = game.Shown.Where(d => d.Style == "iOS_LeaderboardHighlightLabel.box").Select(d => d.Rect.y).ToArray();
        // Only the two new entries are highlighted.
        Assert.Equal(new[] { game.Item("Player 1").Rect.y, game.Item("Player 2").Rect.y }, highlighted.OrderBy(y => y));
        List<LeaderboardEntry> saved = LeaderboardDB.LoadLeaderboard(1).GetEntries();
        Assert.Equal(new[] { "Player 1", "Player 2", "Old" }, saved.Select(e => e.Name));
        // Player 1 scores 1 + 8 × 10 = 81 and player 2 scores 9 × 10 = 90. Player 2's 90 sits
        // above Old's equal 90.
        Assert.Equal(new[] { 81, 90, 90 }, saved.Select(e => e.Score));

        game.Do("click 384 300", "wait 0.2");
        Assert.Equal(GameState.GameStateType.PlayAgain, game.State);
        Assert.True(game.Shows("NEXT COURSE") && game.Shows("CLOSE"));
        game.Click("NEXT COURSE").Do("wait 0.2");
        Assert.Equal("levelpack2_ios", Application.loadedLevelName);
        game.NoErrors();
    }

    [Fact]
    public void ARoundOnTheLastCourseEndsOnTheMainMenu()
    {
        // Play.Round scrolls to course 4 and buys each course it passes with a purchase marked
        // paid.
        var game = Play.Round(course: 4);
        Play.Place(game);
        Play.Shoot(game, 130);
        game.WaitUntil(() => game.State == GameState.GameStateType.Scoreboard, 8, "holed out");
        game.Do("wait 0.6", "click 384 300");
        game.WaitUntil(() => game.State == GameState.GameStateType.HoleOverview, 2, "hole 2");
        while (game.State != GameState.GameStateType.Scoreboard) Play.SurrenderHole(game);
        FinishRound(game);
        // On the last course, finishing the round loads the main menu instead of the play-again
        // screen.
        Assert.Equal("mainmenu_ios", Application.loadedLevelName);
        Assert.Equal(81, LeaderboardDB.LoadLeaderboard(4).GetEntries()[0].Score);
        game.Do("wait 0.6").Click("menu_highscores").Do("wait 0.1");
        // Three right-to-left swipes page the highscores forward to course 4.
        for (int i = 0; i < 3; i++) game.Do("press 600 600", "move 500 600", "move 400 600", "move 300 600", "release 300 600", "wait 1");
        Assert.True(game.Shows("highscore_number_4_ipad") && game.Shows("Player 1") && game.Shows("81"), game.Screen());
        game.NoErrors();
    }

    [Fact]
    public void MusicCarriesOnTheJinglePlaysAtTheEndAndCommentaryNeverOverlaps()
    {
        // A stored music volume below the default.
        var setup = new Session();
        // Writes the volume into the setup Session's prefs. The game Session created next reads
        // that file.
        PlayerPrefs.SetFloat("MusicVolume", 0.3f);
        PlayerPrefs.Save();
        var game = new Session(setup.PrefsFile);
        Music music = game.Find<Music>();
        Assert.Equal(0.3f, music.audio.volume);
        game.Click("menu_settings").Do("wait 0.1");
        // The second "OFF" is the sound effects switch, as in the in-game menu test.
        game.Do(Session.At("click", game.Shown.Where(d => d.Text == "OFF").ElementAt(1).Rect.center)).Click("BACK");

        Play.Round(game: game);
        // The very same Music object survives the scene change into the course.
        Assert.Same(music, game.Find<Music>());
        Assert.True(music.audio.isPlaying);
        AudioSource[] effects = game.Find<SoundGroup>().transform.Cast<Transform>().Select(t => t.gameObject.audio).ToArray();
        Assert.All(effects, a => Assert.True(a.mute));
        Play.Tap(game);
        Play.Menu(game, "SETTINGS");
        game.Do(Session.At("click", game.Shown.Where(d => d.Text == "ON").ElementAt(1).Rect.center)).Click("BACK");
        // Switching effects back on unmutes every source and leaves each at volume 1.
        Assert.All(effects, a => Assert.True(!a.mute && a.volume == 1f));

        Play.Place(game);
        Play.Shoot(game, 130);
        game.WaitUntil(() => game.State == GameState.GameStateType.InHole, 6, "holed");
        game.Do("wait 0.6");
        CommentaryAudio commentary = game.Find<CommentaryAudio>();
        Assert.True(commentary.holeInOne[0].isPlaying);
        // While the hole-in-one commentary plays, this call returns 0 and starts none of its
        // clips.
        Assert.Equal(0f, commentary.PlayGoodShootInHole());
        Assert.DoesNotContain(commentary.goodShootInHole, a => a.isPlaying);

        game.WaitUntil(() => game.State == GameState.GameStateType.Scoreboard, 3, "the scoreboard");
        game.Do("wait 0.6", "click 384 300");
        game.WaitUntil(() => game.State == GameState.GameStateType.HoleOverview, 2, "hole 2");
        while (game.State != GameState.GameStateType.Scoreboard) Play.SurrenderHole(game);
        game.Do("wait 0.5");
        // At the round's end the music volume drops to between 0.1 and 0.5.
        Assert.InRange(music.audio.volume, 0.1f, 0.5f);
        AudioSource jingle = music.transform.GetChild(0).gameObject.audio;
        game.WaitUntil(() => jingle.isPlaying, 1, "the jingle");
        // The music stops while the jingle plays, and within 8 s it is playing again with the
        // jingle stopped.
        Assert.False(music.audio.isPlaying);
        game.WaitUntil(() => music.audio.isPlaying, 8, "the music back");
        Assert.False(jingle.isPlaying);
        game.Do("wait 1.1");
        // 1.1 s later the volume is back at the stored 0.3.
        Assert.Equal(0.3f, music.audio.volume);
    }
}
