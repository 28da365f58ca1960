/*
 * Covers the new-game flow: the course carousel, buying and restoring a course, editing the number
 * and names of players, and starting a round. All of it runs through a Session, with checks on
 * drawn items, PlayerPrefs, printed output and the loaded level.
 */
using System.Linq;
using UnityEngine;

namespace MinigolfTests;

using Xunit;
using Assert = Xunit.Assert;

public class NewGameTests
{
    /// <summary>
    /// Opens NEW GAME and waits 0.3 s, so each test starts from the settled carousel.
    /// </summary>
    static Session CourseCarousel()
    {
        var game = new Session();
        game.Click("NEW GAME").Do("wait 0.3");
        return game;
    }

    /// <summary>
    /// Returns the left edge of the drawn rect of the item with the given text or texture name.
    /// </summary>
    static float Left(Session game, string texture) { return game.Item(texture).Rect.x; }

    [Fact]
    public void CarouselMovesBySwipeAndWheelAndOpensOnlyAnOwnedCourse()
    {
        var game = CourseCarousel();
        Assert.Equal(65.5f, Left(game, "preview_thepark"), 1);
        // A 300-pixel leftward swipe moves the second course to the same x = 65.5 that the first
        // held. A wheel scroll of -10 brings the first course back.
        game.Do("press 600 400", "move 500 400", "move 400 400", "move 300 400", "release 300 400", "wait 1");
        Assert.Equal(65.5f, Left(game, "preview_theamusementpark"), 1);
        // A click at the screen centre hits the course in front. It opens player setup only for an
        // owned course.
        game.Do("click 384 350", "wait 0.3");
        Assert.False(game.Shows("START"), "course 2 is not owned");

        game.Do("scroll -10 0", "wait 1");
        Assert.Equal(65.5f, Left(game, "preview_thepark"), 1);
        game.Do("click 384 350", "wait 0.1");
        Assert.True(game.Shows("START"));
        Assert.Equal("levelpack1_ios", PlayerPrefs.GetString("Level"));

        // BACK from player setup returns to the carousel, and a second BACK returns to the main
        // menu.
        game.Click("BACK").Do("wait 0.3");
        Assert.True(game.Shows("preview_thepark") && !game.Shows("START"));
        game.Click("BACK");
        Assert.True(game.Shows("NEW GAME"));
    }

    [Fact]
    public void AnUnpaidPurchaseOrRestoreLeavesTheCourseLockedAndClearsTheSpinner()
    {
        var game = CourseCarousel();
        game.Do("wait 0.2", "scroll 10 0", "wait 1");
        Rect buy = game.Item("Unavailable").Rect;
        // Press and release are sent with no wait between them. The spinner must show before the
        // store answers, then be gone 0.1 s later.
        game.Do(Session.At("press", buy.center), Session.At("release", buy.center));
        Assert.True(game.Shows("level_loading"), "spinner while the store answers");
        game.Do("wait 0.1");
        Assert.False(game.Shows("level_loading"));
        Assert.True(game.Shows("Unavailable") && game.Shows("buy_level_overlay"));
        // Index 1 is the second course, the same one whose level is named levelpack2_ios at 686.
        Assert.False(BuyLevel.GetBuyLevel().IsLevelOwned(1));

        Rect restore = game.Item("RESTORE").Rect;
        game.Do(Session.At("press", restore.center), Session.At("release", restore.center));
        Assert.True(game.Shows("level_loading"));
        game.Do("wait 0.1", "click 384 350", "wait 0.1");
        Assert.False(game.Shows("level_loading") || game.Shows("START"));
        // Neither an unpaid purchase nor a restore that finds nothing prints an analytics
        // transaction.
        Assert.DoesNotContain("transaction", game.Out.ToString());
    }

    [Fact]
    public void APaidPurchaseUnlocksStoresAndReportsTheCourse()
    {
        var game = CourseCarousel();
        // Marks the second course's product as paid before the purchase, so the store answers with
        // a payment.
        AppStore.Store.MarkPaid(InGameShop.GetProductId(1));
        game.Do("wait 0.2", "scroll 10 0", "wait 1");
        game.Click("Unavailable").Do("wait 0.1");
        Assert.True(BuyLevel.GetBuyLevel().IsLevelOwned(1));
        Assert.Single(game.Shown, d => d.Text == "buy_level_overlay");
        Assert.False(game.Shows("Unavailable"));
        Assert.Contains("Analytics transaction T1", game.Out.ToString());
        Assert.Contains("Analytics item T1", game.Out.ToString());
        // Only output printed after this point is searched, so a restore of an already bought
        // course must not report the transaction a second time.
        string reported = game.Out.ToString();
        game.Click("RESTORE").Do("wait 0.1");
        Assert.DoesNotContain("Analytics transaction", game.Out.ToString().Substring(reported.Length));

        game.Do("click 384 350", "wait 0.1");
        Assert.True(game.Shows("START"));
        Assert.Equal("levelpack2_ios", PlayerPrefs.GetString("Level"));

        // A new Session on the same prefs file still owns the course, so the purchase was stored.
        var restarted = new Session(game.PrefsFile);
        Assert.True(BuyLevel.GetBuyLevel().IsLevelOwned(1));
    }

    [Fact]
    public void PlayersCountAndNamesAreEditedAndStored()
    {
        var game = CourseCarousel();
        // Opens player setup for the first course and selects three players. The fourth name row
        // is then not drawn.
        game.Do("click 384 350", "wait 0.1").Click("3").Do("wait 0.1");
        Assert.True(game.Shows("Player 3") && !game.Shows("Player 4"));

        Rect second = game.Item("Player 2").Rect;
        game.Do(Session.At("click", second.center));
        // Tapping a name opens the keyboard, which already holds that name.
        Assert.Equal("Player 2", TouchScreenKeyboard.Current.text);
        game.Do("type Bartholomew the Great");
        // The 21 typed characters are cut to 16, which keeps the trailing space after the second
        // word. While the cursor shows, it is drawn as a trailing "|".
        game.WaitUntil(() => game.Shows("Bartholomew the |"), 2, "the name cut to 16 characters with the cursor");
        game.WaitUntil(() => game.Shows("Bartholomew the "), 2, "the cursor blinking off");
        game.Do("done", "wait 0.1");
        Assert.True(game.Shows("Bartholomew the "));

        // A tap on the name being edited while the cursor shows does not take the cursor into the name.
        Rect first = game.Item("Player 1").Rect;
        game.Do(Session.At("click", first.center));
        game.WaitUntil(() => game.Shows("Player 1|"), 2, "the cursor");
        game.Do(Session.At("click", first.center), "done", "wait 0.1");
        Assert.True(game.Shows("Player 1"), game.Screen());

        Rect third = game.Item("Player 3").Rect;
        // A tap at x = 600 on the third row, followed by done, stores an empty name. Players still
        // reads that player back as the default "Player 3".
        game.Do(Session.At("click", new Vector2(600, third.center.y)), "done", "wait 0.1");
        Assert.Equal(string.Empty, PlayerPrefs.GetString("PlayerName3"));

        // A fresh Players reads the stored count and names. GetPlayerName is indexed from 0, while
        // the pref keys count from 1.
        var players = new Players();
        Assert.Equal(3, players.NumberOfPlayers);
        Assert.Equal("Bartholomew the ", players.GetPlayerName(1));
        Assert.Equal("Player 3", players.GetPlayerName(2));

        game.Click("BACK").Do("wait 0.3");
        Assert.True(game.Shows("preview_thepark"));

        // Course taps over where toggle "1" and the second name lie once the players show: neither took the press.
        game.Do("click 384 350", "wait 0.1");
        Assert.True(game.Shows("START"));
        // A click at y = 550 on the carousel must not open the keyboard or change the stored count
        // or names.
        game.Click("BACK").Do("wait 0.3", "click 384 550", "wait 0.1");
        Assert.DoesNotContain("keyboard \"", game.Screen());
        players = new Players();
        Assert.Equal(3, players.NumberOfPlayers);
        Assert.Equal("Bartholomew the ", players.GetPlayerName(1));
    }

    [Fact]
    public void StartShowsTheAdThenLoadsTheCourseThroughTheLoadingScene()
    {
        var game = CourseCarousel();
        // START shows the interstitial and stores the course as loadLevel, and the prefs file
        // holds it at once. 0.1 s later the course level is loaded, and after 0.2 s more the game
        // is in the hole overview showing par 2.
        game.Do("click 384 350", "wait 0.1").Click("START");
        Assert.Contains("blank interstitial shown", game.Out.ToString());
        Assert.Equal("levelpack1_ios", PlayerPrefs.GetString("loadLevel"));
        Assert.True(System.IO.File.ReadAllText(game.PrefsFile).Contains("levelpack1_ios"), "START saves");
        game.Do("wait 0.1");
        Assert.Equal("levelpack1_ios", Application.loadedLevelName);
        game.Do("wait 0.2");
        Assert.Equal(GameState.GameStateType.HoleOverview, game.State);
        Assert.True(game.Shows("Par 2"));
        game.NoErrors();
    }
}
