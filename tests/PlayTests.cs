/*
 * Drives rounds through a Session the way a player does, then checks the game state, camera, ball
 * position, HUD messages, sounds and output that follow. Each test starts from Play.Round or its
 * own Session. It moves through HoleOverview, PlaceBall, Aiming, Shoot and Scoreboard by pressing,
 * moving and releasing at screen points, and uses WaitUntil wherever timing varies. Positions are
 * compared in the hole's or pad's local space through Play.Local, so they hold wherever the hole
 * sits in the world. ObstacleAndMenuTests surrenders holes in turn to reach the hole carrying each
 * obstacle, then checks that the in-game menu pauses and leads back to the main menu.
 */
using System.Linq;
using UnityEngine;

namespace MinigolfTests;

using Xunit;
using Assert = Xunit.Assert;

public class PlayTests
{
    [Fact]
    public void OverviewOrbitsTheHoleUntilATapThenTheBallHoversOverThePad()
    {
        // With the defaults this is course 1, one player and a fresh Session, returned once
        // HoleOverview is reached.
        var game = Play.Round();
        // The second argument is the screen dump, printed only when the check fails.
        Assert.True(game.Shows("Par 2") && game.Shows("hole_ipad") && game.Shows("number_32_yellow_1"), game.Screen());
        Transform camera = Camera.main.transform, pivot = Play.Hole.cameraRotationPivot;
        Vector3 before = camera.position;
        // This press lasts 0.3 s, under the 0.7 s the overview needs before it lets go, so the
        // state must still be HoleOverview afterwards.
        game.Do("press 384 300", "wait 0.3", "release 384 300");
        Assert.Equal(GameState.GameStateType.HoleOverview, game.State);
        game.Do("wait 1.5");
        // Together with the next check, this means the camera orbits: it moves by more than 0.1
        // while its distance to the pivot stays equal to two decimal places.
        Assert.True((camera.position - before).magnitude > 0.1f, "the camera orbits");
        Assert.Equal((before - pivot.position).magnitude, (camera.position - pivot.position).magnitude, 2);

        Play.Tap(game);
        game.Do("wait 0.2");
        Assert.Equal(GameState.GameStateType.PlaceBall, game.State);
        Assert.False(game.Shows("Par 2"));
        // Samples the ball's hole-local height 30 times, 0.1 s apart, so about 3 s. Hovering means
        // it stays above 0.1 and varies by more than 0.04, rather than resting or falling.
        float[] heights = Enumerable.Range(0, 30).Select(i => { game.Do("wait 0.1"); return Play.Local(Play.Ball.transform.position).y; }).ToArray();
        Assert.True(heights.Min() > 0.1f && heights.Max() - heights.Min() > 0.04f, "hovers: " + string.Join(", ", heights));
        game.NoErrors();
    }

    [Fact]
    public void TheBallIsDraggedOnThePadAndTheCameraMovesBehindItForTheFirstStroke()
    {
        var game = Play.Round();
        Play.Tap(game);
        game.WaitUntil(() => game.State == GameState.GameStateType.PlaceBall, 2, "placing");
        Transform pad = Play.Hole.startPad;
        Vector2 ball = game.PointOf(Play.Ball.gameObject), padPoint = game.PointOf(pad.gameObject);
        // The ball is dragged in two moves: a small step off the ball, then to 30 px right of the
        // pad's middle on screen.
        game.Do(Session.At("press", ball), Session.At("move", new Vector2(ball.x + 15, ball.y + 5)), Session.At("move", new Vector2(padPoint.x + 30, padPoint.y)));
        Vector3 onPad = Play.Local(pad, Play.Ball.transform.position);
        // In pad space the ball must be between 0.05 and 0.3 from the middle sideways, at a height
        // within 0.01 of 0.102.
        Assert.True(Mathf.Abs(onPad.x) > 0.05f && Mathf.Abs(onPad.x) < 0.3f && Mathf.Abs(onPad.y - 0.102f) < 0.01f, "on the pad: " + onPad);
        Assert.True(game.PointOf(Play.Ball.gameObject).x > padPoint.x + 10, "under the pointer, right of the pad's middle");
        // This move goes 300 px right, far past the pad, yet the local x stops at 0.3. That is the
        // same bound as the upper limit checked above.
        game.Do(Session.At("move", new Vector2(padPoint.x + 300, padPoint.y)));
        Assert.Equal(0.3f, Mathf.Abs(Play.Local(pad, Play.Ball.transform.position).x), 2);

        Vector3 cameraBefore = Camera.main.transform.position;
        // The release first gives PlaceBallPost, and only later Aiming, while the camera swings
        // behind the ball.
        game.Do(Session.At("release", new Vector2(padPoint.x + 300, padPoint.y)), "wait 0.1");
        Assert.Equal(GameState.GameStateType.PlaceBallPost, game.State);
        game.WaitUntil(() => game.State == GameState.GameStateType.Aiming, 3, "aiming");
        Assert.True((Camera.main.transform.position - cameraBefore).magnitude > 0.1f);
        // The camera ends at world height 2, to three decimal places.
        Assert.Equal(2f, Camera.main.transform.position.y, 3);
        // Putting the ball down already counts as the first stroke, before any shot is played.
        Assert.Equal(1, Play.Controller.shots);
        game.Do("wait 0.5");
        Assert.True(game.Shows("number_32_green_1") && game.Shows("strokes_ipad"), game.Screen());

        // Grabbed above its middle, the ball keeps that offset once the pointer leaves the pad: it
        // goes to the edge beside the pointer, not to the pad's corner.
        Play.SurrenderHole(game);
        // SurrenderHole ends on hole 2's overview, so a tap is needed to start placing again.
        Play.Tap(game);
        game.WaitUntil(() => game.State == GameState.GameStateType.PlaceBall, 2, "placing");
        // These are read again because the hole, and with it the pad and the ball, have changed.
        pad = Play.Hole.startPad;
        ball = game.PointOf(Play.Ball.gameObject);
        padPoint = game.PointOf(pad.gameObject);
        // The press lands 10 px off the ball's screen point, and the move goes 216 px right of the
        // pad's middle, past its edge.
        game.Do(Session.At("press", new Vector2(ball.x, ball.y - 10)), Session.At("move", new Vector2(padPoint.x + 216, padPoint.y - 31)));
        onPad = Play.Local(pad, Play.Ball.transform.position);
        // The ball sits at the side edge, x within 0.01 of 0.3, and stays within 0.25 of the
        // middle along z.
        Assert.True(Mathf.Abs(Mathf.Abs(onPad.x) - 0.3f) < 0.01f && Mathf.Abs(onPad.z) < 0.25f, "beside the pointer: " + onPad);
    }

    [Fact]
    public void OnAScaledScreenTheHoleLineSitsBelowThePlayerLine()
    {
        // On this screen size the click points are double those Play.Round uses: 768 700 here
        // against 384 350 there.
        var game = new Session(width: 1536, height: 2048);
        game.Click("NEW GAME").Do("wait 1", "click 768 700", "wait 0.1").Click("2").Click("START");
        game.WaitUntil(() => Application.loadedLevelName == "levelpack1_ios" && game.State == GameState.GameStateType.HoleOverview, 5, "the course");
        Play.Tap(game);
        game.Do("wait 1");
        Rect player = game.Item("Player 1").Rect, hole = game.Item("Hole 1 out of 9").Rect;
        // The hole line's top must meet the player line's bottom within 1 px.
        Assert.Equal(player.yMax, hole.y, 1);
    }

    [Fact]
    public void APullAimsAShortHoldCancelsAndAStrokeRollsToRestForTheNext()
    {
        var game = Play.Round();
        Play.Place(game);
        Vector2 ball = game.PointOf(Play.Ball.gameObject);
        // Presses on the ball and pulls 100 px along y, then holds only 0.1 s. Play.Shoot, by
        // contrast, holds 0.4 s before letting go.
        game.Do(Session.At("press", ball), Session.At("move", new Vector2(ball.x, ball.y + 100)), "wait 0.1");
        ShootPointer pointer = Object.FindObjectOfType<ShootPointer>();
        Assert.True(pointer.renderer.enabled && Object.FindObjectOfType<PowerMeter>().renderer.enabled);
        // A 100 px pull gives a power between 0.1 and 0.4.
        Assert.InRange(Object.FindObjectOfType<PowerMeter>().GetPower(), 0.1f, 0.4f);
        // After this short hold the release plays no stroke: the state stays Aiming and the
        // pointer is hidden.
        game.Do(Session.At("release", new Vector2(ball.x, ball.y + 100)), "wait 0.5");
        Assert.Equal(GameState.GameStateType.Aiming, game.State);
        Assert.False(pointer.renderer.enabled);

        Vector3 start = Play.Local(Play.Ball.transform.position);
        Play.Shoot(game, 85);
        game.WaitUntil(() => game.State == GameState.GameStateType.Shoot, 1, "the stroke");
        game.WaitUntil(() => game.State == GameState.GameStateType.Aiming, 10, "the ball at rest");
        Vector3 rest = Play.Local(Play.Ball.transform.position);
        // The ball moved more than 1 unit toward smaller hole-local z and stayed within 0.1 of the
        // centre line.
        Assert.True(start.z - rest.z > 1f && Mathf.Abs(rest.x) < 0.1f, "rolled straight ahead from " + start + " to " + rest);
        // The count is 2: one for placing the ball and one for the stroke.
        Assert.Equal(2, Play.Controller.shots);
        game.NoErrors();
    }

    [Fact]
    public void ABallOffTheCourseIsOutOfBoundsWithAPenaltyStroke()
    {
        var game = Play.Round();
        Play.Place(game);
        // A 220 px pull is far stronger than the 85 to 130 px used on this hole elsewhere, and it
        // sends the ball off the course.
        Play.Shoot(game, 220);
        game.WaitUntil(() => game.State == GameState.GameStateType.OutOfBounds, 6, "out of bounds");
        game.Do("wait 0.5");
        Assert.True(game.Shows("out_of_bounds_iphone"));
        Assert.Contains("lanrivo.minigolf.fore", game.Out.ToString());
        // Within three seconds the terrain sound plays once, however often the ball lands.
        Assert.Contains("sound \"terrain_hit\"", game.Screen());
        game.Do("wait 1");
        // Lifts the ball 0.2 so that it lands again within three seconds of the first landing. The
        // check after it shows no second terrain sound.
        Play.Ball.transform.position += Vector3.up * 0.2f;
        game.Do("wait 0.3");
        Assert.DoesNotContain("sound \"terrain_hit\"", game.Screen());
        game.WaitUntil(() => game.State == GameState.GameStateType.PlaceBall, 6, "the ball back");
        game.Do("wait 0.5");
        // The out-of-bounds penalty raises the count from 1 to 2 without a new shot.
        Assert.Equal(2, Play.Controller.shots);
        Assert.True(game.Shows("penalty_iphone") && game.Shows("number_32_yellow_2"), game.Screen());
        Vector3 ball = Play.Local(Play.Hole.startPad, Play.Ball.transform.position);
        // The ball comes back over the pad's centre, within 0.01 on x and z.
        Assert.True(Mathf.Abs(ball.x) < 0.01f && Mathf.Abs(ball.z) < 0.01f && ball.y > 0.1f, "over the pad: " + ball);
    }

    [Fact]
    public void ADiscardEndsOnlyTheMessageShownAndTheNextStillGetsItsTime()
    {
        var game = Play.Round();
        MinigolfHUD hud = game.Find<MinigolfHUD>();
        hud.AddMessage("First", null);
        hud.AddMessage("Second", null);
        game.Do("wait 1");
        // The first message has been up for 1 s when it is discarded, and "Second" is still queued
        // behind it.
        hud.messageQueue.DiscardMessage();
        game.WaitUntil(() => game.Shows("Second"), 2, "the second message");
        game.Do("wait 2");
        // Two seconds after it appears, "Second" is still shown: the discard did not shorten its
        // time.
        Assert.True(game.Shows("Second"), game.Screen());
        game.WaitUntil(() => !game.Shows("Second"), 3, "the second message gone");

        int hidden = 0;
        // Each message's callback counts how often a message is hidden.
        hud.AddMessage("Third", () => hidden++);
        game.Do("wait 1");
        // Discards "Third", which is shown at this point, and empties the queue. Its callback
        // still runs, which is why hidden is 1 further down.
        hud.messageQueue.DiscardMessageAndClearQueue();
        hud.AddMessage("Fourth", () => hidden++);
        game.WaitUntil(() => game.Shows("Fourth"), 4, "the fourth message");
        game.Do("wait 2.5");
        // "Fourth", added after the queue was cleared, is still shown 2.5 s on. Only Third's
        // callback has run so far.
        Assert.True(game.Shows("Fourth") && hidden == 1, game.Screen());
        game.WaitUntil(() => hidden == 2, 3, "the fourth message hidden");
        game.Do("wait 0.1");
        Assert.False(game.Shows("Fourth"));
        game.NoErrors();
    }

    [Fact]
    public void IntoTheCupTheHoleEndsWithApplauseCoinsAndTheScoreboard()
    {
        var game = Play.Round();
        Play.Place(game);
        // A 130 px pull straight from the placed ball holes out on hole 1, so the hole is finished
        // in one stroke.
        Play.Shoot(game, 130);
        game.WaitUntil(() => game.State == GameState.GameStateType.InHole, 6, "the ball in the cup");
        game.Do("wait 0.6");
        string screen = game.Screen();
        Assert.Contains("sound \"applause_good\"", screen);
        Assert.Contains("sound \"commentary_hole_in_one\"", screen);
        Assert.Contains("object \"Coin(Clone)\"", screen);
        string output = game.Out.ToString();
        Assert.Contains("ExternalCall updateCurrentGameStat {\"holesPlayed\":[{", output);
        // The statistics call sent to the page must carry a value of 150 for spigos.
        Assert.Contains("\"spigos\":150", output);
        Assert.Contains("lanrivo.minigolf.hole_in_one", output);
        game.WaitUntil(() => game.State == GameState.GameStateType.Scoreboard, 3, "the scoreboard");
        game.Do("wait 1");
        Assert.True(game.Shows("Overview") || game.Shows("overview_ipad"));
        // Takes the last "1" drawn on the scoreboard and expects it in green.
        DrawItem total = game.Shown.Last(d => d.Text == "1");
        Assert.Equal(ColorConstants.GREEN.ToString(), total.Color.ToString());
        game.NoErrors();
    }

    [Fact]
    public void ADragAwayFromTheBallTurnsTheCameraAroundIt()
    {
        var game = Play.Round();
        Play.Place(game);
        float polar = Play.Ball.cameraRef.GetPolarAnglesRad();
        Vector2 ball = game.PointOf(Play.Ball.gameObject);
        // Pressing 200 px right of the ball, rather than on it, switches on the camera arrow
        // instead of the aim.
        game.Do(Session.At("press", new Vector2(ball.x + 200, ball.y)), "wait 0.1");
        CameraArrow arrow = Object.FindObjectOfType<CameraArrow>();
        Assert.True(arrow.enabled);
        // The pointer sweeps an arc around the ball. The camera's polar angle must change by more
        // than 0.5 rad.
        game.Do("wait 0.2", Session.At("move", new Vector2(ball.x + 150, ball.y - 150)), Session.At("move", new Vector2(ball.x, ball.y - 200)), "wait 0.5");
        Assert.True(Mathf.Abs(Play.Ball.cameraRef.GetPolarAnglesRad() - polar) > 0.5f);
        Assert.True(arrow.renderer.enabled);
        game.Do(Session.At("release", new Vector2(ball.x, ball.y - 200)));
        // Letting go switches the arrow off and leaves the game aiming.
        Assert.False(arrow.enabled);
        Assert.Equal(GameState.GameStateType.Aiming, game.State);
    }
}

public class ObstacleAndMenuTests
{
    /// <summary>
    /// Checks a strict box around center in each axis, so a point on a face counts as outside. For
    /// example, with center (0,0,0) and half (1,1,1), the point (1,0,0) gives false.
    /// </summary>
    static bool Inside(Vector3 local, Vector3 center, Vector3 half)
    {
        Vector3 d = local - center;
        return Mathf.Abs(d.x) < half.x && Mathf.Abs(d.y) < half.y && Mathf.Abs(d.z) < half.z;
    }

    [Fact]
    public void EachObstacleActsOnItsHole()
    {
        var game = Play.Round();
        // The parents of the Windmill and Rolling objects are the parts whose yaw changes over
        // time.
        Transform rotor = Object.FindObjectOfType<Windmill>().transform.parent, roller = Object.FindObjectOfType<Rolling>().transform.parent;
        TurtleWalk walk = Object.FindObjectOfType<TurtleWalk>();
        float rotorYaw = rotor.localEulerAngles.y, rollerYaw = roller.localEulerAngles.y;
        Vector3 turtle = walk.turtles[0].transform.position;
        game.Do("wait 0.5");
        Assert.NotEqual(rotorYaw, rotor.localEulerAngles.y);
        Assert.NotEqual(rollerYaw, roller.localEulerAngles.y);
        // DeltaAngle maps the yaw into -180..180, so a yaw of 300° reads as -60. The roller
        // therefore stays within 60°, with 0.01 of tolerance.
        Assert.True(Mathf.Abs(Mathf.DeltaAngle(0, roller.localEulerAngles.y)) <= 60.01f);
        Assert.NotEqual(turtle, walk.turtles[0].transform.position);

        // Three surrenders starting from hole 1 lead to hole 4.
        for (int hole = 1; hole < 4; hole++) Play.SurrenderHole(game);
        Play.Place(game);
        Play.Shoot(game, 96);
        // Waits until the ball, in hole space, is within (0.8, 0.25, 0.2) of the turtle walk's
        // local position.
        game.WaitUntil(() => Inside(Play.Local(Play.Ball.transform.position), walk.transform.localPosition, new Vector3(0.8f, 0.25f, 0.2f)), 4, "the ball among the turtles");
        turtle = walk.turtles[1].transform.position;
        game.Do("wait 0.05");
        // While the ball is among them, turtle 1 stays where it is for 0.05 s.
        Assert.Equal(turtle, walk.turtles[1].transform.position);

        Play.SurrenderHole(game);
        // Once hole 5 is reached, the turtle has moved again.
        Assert.NotEqual(turtle, walk.turtles[1].transform.position);
        Play.Place(game);
        WhaleSpray whale = Object.FindObjectOfType<WhaleSpray>();
        Play.Shoot(game, 85);
        // On hole 5 the ball is carried to the whale's destination point and stops there within
        // 0.01.
        game.WaitUntil(() => (Play.Ball.transform.position - whale.ballDestination.position).magnitude < 0.01f, 4, "the ball flown to the whale's destination");

        Play.SurrenderHole(game);
        Play.Place(game);
        Play.Shoot(game, 130);
        game.WaitUntil(() => game.State == GameState.GameStateType.Shoot, 1, "the stroke");
        game.Do("wait 1.5");
        // On hole 6, 1.5 s after the stroke, the ball has been pushed more than 0.15 to the left
        // in hole space.
        Assert.True(Play.Local(Play.Ball.transform.position).x < -0.15f, "blown left by the wind: " + Play.Local(Play.Ball.transform.position));

        Play.SurrenderHole(game);
        Play.Place(game);
        Play.Shoot(game, 70);
        game.WaitUntil(() => game.State == GameState.GameStateType.Shoot, 1, "the stroke");
        NoSleepZone zone = Object.FindObjectOfType<NoSleepZone>();
        Play.Ball.rigidbody.velocity = Vector3.zero;
        // On hole 7 the ball is stopped and set down at the zone's centre.
        Play.Ball.transform.position = zone.transform.position;
        game.Do("wait 0.6");
        // After 0.6 s the state is still Shoot: the ball does not count as at rest inside the
        // zone.
        Assert.Equal(GameState.GameStateType.Shoot, game.State);
        game.WaitUntil(() => game.State == GameState.GameStateType.Aiming, 4, "the ball rolled off the zone's hump to rest");
        Assert.False(zone.IsInside());
        game.NoErrors();
    }

    [Fact]
    public void TheInGameMenuPausesAndOffersContinueSettingsSurrenderAndMainMenu()
    {
        var game = Play.Round();
        Play.Place(game);
        Play.Menu(game, "CONTINUE");
        Assert.Equal(1f, Time.timeScale);
        game.Click("ingame_menu");
        // Opening the menu sets the time scale to 0, while CONTINUE set it back to 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(game.Shows("SURRENDER") && game.Shows("MAIN MENU"));

        game.Click("SETTINGS");
        Assert.Equal(0f, Time.timeScale);
        // Picks the second "OFF" on the settings screen, since ElementAt is zero-based. That one
        // mutes the first child of the SoundGroup.
        Rect soundOff = game.Shown.Where(d => d.Text == "OFF").ElementAt(1).Rect;
        game.Do(Session.At("click", soundOff.center));
        Assert.True(Object.FindObjectOfType<SoundGroup>().transform.GetChild(0).gameObject.audio.mute);
        // BACK from settings returns straight to play with the time scale back at 1, not to the
        // paused menu.
        game.Click("BACK");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(game.Shows("SETTINGS"));

        Play.Menu(game, "SURRENDER");
        game.WaitUntil(() => game.State == GameState.GameStateType.Scoreboard, 2, "the scoreboard");
        game.Do("wait 1");
        // After the surrender, the last "10" on the scoreboard is drawn in red.
        Assert.Equal(ColorConstants.RED.ToString(), game.Shown.Last(d => d.Text == "10").Color.ToString());

        Play.Menu(game, "MAIN MENU");
        game.Do("wait 0.2");
        // MAIN MENU works from the scoreboard and loads the menu scene within 0.2 s.
        Assert.Equal("mainmenu_ios", Application.loadedLevelName);
        game.Do("wait 0.4");
        Assert.True(game.Shows("NEW GAME"));
        game.NoErrors();
    }
}
