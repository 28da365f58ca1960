// Plays a round the way a person does: through the menus, then tapping, dragging and pulling.
using System.Linq;
using UnityEngine;

namespace MinigolfTests;

using Xunit;
using Assert = Xunit.Assert;

public static class Play
{
    /// <summary>A new game on the course (courses after the first are bought with a purchase the test marks paid).</summary>
    public static Session Round(int course = 1, int players = 1, Session game = null)
    {
        game = game ?? new Session();
        game.Click("NEW GAME").Do("wait 1");
        for (int i = 1; i < course; i++)
        {
            game.Do("scroll 10 0", "wait 1.1");
            if (!BuyLevel.GetBuyLevel().IsLevelOwned(i))
            {
                AppStore.Store.MarkPaid(InGameShop.GetProductId(i));
                game.Click("Unavailable").Do("wait 0.1");
            }
        }
        game.Do("click 384 350", "wait 0.1").Click(players.ToString()).Click("START");
        game.WaitUntil(() => Application.loadedLevelName == "levelpack" + course + "_ios" && GameState.instance.currentState == GameState.GameStateType.HoleOverview, 5, "the course");
        return game;
    }

    /// <summary>From the main menu: buys the course (a purchase the test marks paid) and comes back.</summary>
    public static void Buy(Session game, int courseIndex)
    {
        AppStore.Store.MarkPaid(InGameShop.GetProductId(courseIndex));
        game.Click("NEW GAME").Do("wait 1");
        for (int i = 0; i < courseIndex; i++) game.Do("scroll 10 0", "wait 1.1");
        game.Click("Unavailable").Do("wait 0.1").Click("BACK").Do("wait 0.4");
        Assert.True(BuyLevel.GetBuyLevel().IsLevelOwned(courseIndex));
    }

    public static Ball Ball { get { return Object.FindObjectOfType<Ball>(); } }
    public static GameController Controller { get { return Object.FindObjectOfType<GameController>(); } }
    public static Hole Hole { get { return GameState.instance.GetCurrentHole(); } }

    /// <summary>From the hole overview: a tap to place the ball, then the ball picked up and put down where it hovers.</summary>
    public static void Place(Session game)
    {
        Tap(game);
        game.WaitUntil(() => game.State == GameState.GameStateType.PlaceBall, 2, "ball placing");
        Vector2 ball = game.PointOf(Ball.gameObject);
        game.Do(Session.At("press", ball), Session.At("release", ball));
        game.WaitUntil(() => game.State == GameState.GameStateType.Aiming, 3, "aiming");
    }

    /// <summary>Holds the mouse until the overview lets go (from 0.7 s after it starts).</summary>
    public static void Tap(Session game)
    {
        game.Do("press 384 300");
        game.WaitUntil(() => game.State != GameState.GameStateType.HoleOverview, 2, "the tap to be taken");
        game.Do("release 384 300");
    }

    /// <summary>Presses on the ball, pulls back by the given pixels (sideways by dx) and lets go after 0.4 s.</summary>
    public static void Shoot(Session game, float pull, float dx = 0)
    {
        Vector2 ball = game.PointOf(Ball.gameObject);
        var end = new Vector2(ball.x + dx, ball.y + pull);
        game.Do(Session.At("press", ball), Session.At("move", (ball + end) / 2), Session.At("move", end), "wait 0.4", Session.At("release", end));
    }

    public static void Menu(Session game, string button)
    {
        game.Click("ingame_menu").Click(button);
    }

    /// <summary>Surrenders the hole; unless it ends the round, taps the scoreboard for the next player or hole.</summary>
    public static void SurrenderHole(Session game)
    {
        if (game.State == GameState.GameStateType.HoleOverview) Tap(game);
        bool last = GameState.instance.currentHole == 9 && GameState.instance.currentPlayer + 1 == new Players().NumberOfPlayers;
        Menu(game, "SURRENDER");
        game.WaitUntil(() => game.State == GameState.GameStateType.Scoreboard, 2, "the scoreboard");
        if (!last) Next(game);
    }

    /// <summary>Drops the ball into the cup (the game's own cup trigger takes it from there) and waits for the scoreboard.</summary>
    public static void IntoCup(Session game)
    {
        Ball.rigidbody.velocity = Vector3.zero;
        Ball.transform.position = Hole.holePosition.position + Vector3.up * 0.02f;
        game.WaitUntil(() => game.State == GameState.GameStateType.Scoreboard, 4, "the scoreboard");
    }

    /// <summary>Taps the scoreboard once it takes taps: the next player or hole comes up.</summary>
    public static void Next(Session game)
    {
        game.Do("wait 0.6", "click 384 300");
        game.WaitUntil(() => game.State == GameState.GameStateType.HoleOverview, 2, "the next hole");
    }

    public static Vector3 Local(Vector3 world) { return Local(Hole.transform, world); }
    public static Vector3 Local(Transform t, Vector3 world) { return t.localToWorldMatrix.inverse.MultiplyPoint3x4(world); }
}
