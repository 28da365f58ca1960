/*
 * Drives a Session through the main menu and each screen it opens, using clicks, drags, scrolls
 * and waits. It checks what is drawn, what the game prints to Out, and what PlayerPrefs and the
 * prefs file keep. Restarts are simulated by building a new Session on the same prefs file.
 */
using System.Linq;
using UnityEngine;

namespace MinigolfTests;

using Xunit;
using Assert = Xunit.Assert;

public class MenuTests
{
    [Fact]
    public void StartShowsTheMainMenu()
    {
        var game = new Session();
        foreach (string shown in new[] { "logo", "v1.4.1", "NEW GAME", "menu_instructions", "menu_more_games", "menu_highscores", "menu_settings" })
            Assert.True(game.Shows(shown), shown + "\n" + game.Screen());
        // On a first launch the game prints an analytics screen name and a first-launch event.
        Assert.Contains("Analytics screen \"minigolf - mainmenu_ios\"", game.Out.ToString());
        Assert.Contains("\"App Launched First Time\"", game.Out.ToString());
        game.NoErrors();

        game.Do("quit");
        // A second Session on the same prefs file logs a plain launch with no first-time event, so
        // the first launch is recorded in that file.
        string again = new Session(game.PrefsFile).Out.ToString();
        Assert.Contains("\"App Launched\"", again);
        Assert.DoesNotContain("First Time", again);
    }

    [Fact]
    public void HelpScrollsWithinItsPageAndBackReturns()
    {
        var game = new Session();
        // Waits 0.1 s before the checks, then clicks BACK still inside the 0.3 s window. That
        // click is expected to be ignored.
        game.Click("menu_instructions").Do("wait 0.1");
        foreach (string shown in new[] { "Choose course", "Hitting the ball", "instructions-select-level_ipad", "instructions-select-players_ipad", "instructions-hit-ball_ipad", "title_instructions_ipad" })
            Assert.True(game.Shows(shown), shown);
        game.Click("BACK");
        Assert.True(game.Shows("Choose course"), "a tap in the first 0.3 s is ignored");

        // A 600-pixel upward drag leaves the background at y = -176, so the page stops at its end
        // rather than following the whole drag. Dragging back down returns it to exactly 0 and no
        // further.
        game.Do("press 400 900", "move 400 700", "move 400 500", "move 400 300", "release 400 300", "wait 1");
        Assert.Equal(-176f, game.Item("instructions_background").Rect.y, 1);
        game.Do("press 400 300", "move 400 500", "move 400 900", "release 400 900", "wait 1");
        Assert.Equal(0f, game.Item("instructions_background").Rect.y, 1);

        game.Click("BACK");
        Assert.True(game.Shows("NEW GAME"));
    }

    [Fact]
    public void SettingsAreStoredAndTurnTheMusicOffAndOn()
    {
        var game = new Session();
        AudioSource music = game.Find<Music>().audio;
        Assert.True(music.isPlaying);
        game.Click("menu_settings").Do("wait 0.1");
        // All three settings start on, each ON label drawn in the orange style.
        Assert.Equal(3, game.Shown.Count(d => d.Text == "ON" && d.Style == "iOS_FontLargeOrangeAlt.button"));

        // The first OFF label is taken as music and the last as commentary. Turning music off is
        // expected to stop the playing music source at once.
        Rect musicOff = game.Shown.First(d => d.Text == "OFF").Rect, commentaryOff = game.Shown.Last(d => d.Text == "OFF").Rect;
        game.Do(Session.At("click", musicOff.center), Session.At("click", commentaryOff.center));
        Assert.False(music.isPlaying);
        game.Click("BACK");
        Assert.True(game.Shows("NEW GAME"));

        // After a restart, music stays silent and the commentary volume reads back as 0, so both
        // choices were written to the prefs file.
        var restarted = new Session(game.PrefsFile);
        Assert.False(restarted.Find<Music>().audio.isPlaying);
        restarted.Click("menu_settings").Do("wait 0.1");
        DrawItem[] ons = restarted.Shown.Where(d => d.Text == "ON").ToArray(), offs = restarted.Shown.Where(d => d.Text == "OFF").ToArray();
        Assert.Equal("iOS_FontLargeGrayAlt.button", offs[0].Style);
        Assert.Equal("iOS_FontLargeOrangeAlt.button", ons[1].Style);
        Assert.Equal("iOS_FontLargeGrayAlt.button", offs[2].Style);
        Assert.Equal(0f, PlayerPrefs.GetFloat("CommentaryVolume"));

        // Switching music back on restarts playback and stores a music volume of 0.65.
        restarted.Do(Session.At("click", ons[0].Rect.center));
        Assert.True(restarted.Find<Music>().audio.isPlaying);
        Assert.Equal(0.65f, PlayerPrefs.GetFloat("MusicVolume"));
    }

    [Fact]
    public void HighscoresShowEachCoursesSavedRounds()
    {
        var setup = new Session();
        // Saves two rounds for course 1 through a setup Session. A second Session on the same
        // prefs file has to read them back. The round of 3 strokes per hole (27) is listed above
        // the one of 4 per hole (36), and each total sits on its player's row.
        Leaderboard board = LeaderboardDB.LoadLeaderboard(1);
        board.InsertScore(Round(4, 20), "Bob");
        board.InsertScore(Round(3, 30), "Anna");
        LeaderboardDB.SaveLeaderboard(board);

        var game = new Session(setup.PrefsFile);
        game.Click("menu_highscores").Do("wait 0.1");
        Rect anna = game.Item("Anna").Rect, bob = game.Item("Bob").Rect;
        Assert.True(anna.y < bob.y, "fewer strokes first");
        Assert.Equal(anna.y, game.Item("27").Rect.y);
        Assert.Equal(bob.y, game.Item("36").Rect.y);
        Assert.True(game.Shown.Count(d => d.Text == "Today") == 2 && game.Shows("2") && game.Shows("highscore_top_ipad"), game.Screen());

        // A 350-pixel leftward swipe turns to the next course's page. That page has no saved
        // rounds, so it shows the empty marker and neither saved name.
        game.Do("press 600 600", "move 550 600", "move 450 600", "move 350 600", "move 250 600", "release 250 600", "wait 1");
        Assert.True(game.Shows("highscore_number_2_ipad") && game.Shows("- Empty -"), game.Screen());
        Assert.False(game.Shows("Anna"));
        game.Click("BACK");
        Assert.True(game.Shows("NEW GAME"));
    }

    /// <summary>
    /// Same nine-hole builder as in the leaderboard tests.
    /// </summary>
    static System.Collections.Generic.List<GameStatisticHole> Round(int strokesPerHole, int secondsPerHole)
    {
        return Enumerable.Range(1, 9).Select(h => new GameStatisticHole(1, h, 0, strokesPerHole, secondsPerHole)).ToList();
    }

    [Fact]
    public void MoreGamesAddsTilesOneAFrameAndOpensTheTappedOne()
    {
        var game = new Session();
        game.Click("menu_more_games");
        // Counts tiles right after the screen opens and again after 0.03 s; the count must have
        // grown by exactly one. After 0.5 s all twelve tiles are present, with the BACK button
        // left out of the count.
        int tiles = game.Shown.Count(d => d.Kind == "button" && d.Text != "BACK");
        game.Do("wait 0.03");
        Assert.Equal(tiles + 1, game.Shown.Count(d => d.Kind == "button" && d.Text != "BACK"));
        game.Do("wait 0.5");
        Assert.Equal(12, game.Shown.Count(d => d.Kind == "button" && d.Text != "BACK"));

        game.Click("crosswords").Do("wait 0.1");
        // A tapped tile is expected to print an OpenURL line naming that game.
        Assert.Contains("OpenURL itms-apps://itunes.com/apps/crosswordusenglish", game.Out.ToString());
        game.Click("BACK");
        Assert.True(game.Shows("NEW GAME"));
    }

    [Fact]
    public void MoreGamesOnAPhoneScrollsAndTheHeaderOpensNothing()
    {
        // A 640 × 1136 screen, where the tile list is taller than the screen and scrolls.
        var game = new Session(width: 640, height: 1136);
        game.Click("menu_more_games").Do("wait 0.6");
        float top = game.Item("yatzy").Rect.y;
        // A 150-pixel upward drag moves the tile up by more than 100 pixels, until it straddles y
        // = 100. The click at (100, 100) therefore lands where the header covers the tile, and it
        // must open no URL.
        game.Do("press 300 900", "move 300 850", "move 300 800", "move 300 750", "release 300 750", "wait 0.1");
        Rect yatzy = game.Item("yatzy").Rect;
        Assert.True(yatzy.y < top - 100, "dragged up: " + yatzy);
        Assert.True(yatzy.y < 100 && yatzy.yMax > 100);
        game.Do("click 100 100", "wait 0.1");
        Assert.DoesNotContain("OpenURL", game.Out.ToString());
    }
}
