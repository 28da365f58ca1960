/*
 * Checks what the game reports outside itself by reading the Session's output log. Achievement
 * reports are counted with a regex, and statistics lines sent to the page are parsed as JSON. The
 * encrypted spigos request is decoded by hand, and the debug build's in-scene unit tests are run.
 * Play.IntoCup and a direct write to Controller.shots give exact stroke counts without depending
 * on the physics.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

namespace MinigolfTests;

using Xunit;
using Assert = Xunit.Assert;

public class ServicesTests
{
    static int Reports(Session game, string achievement)
    {
        // Counts the report lines for one achievement, so a test can tell "once" from "never" and
        // from "again".
        return Regex.Matches(game.Out.ToString(), "GameCenter achievement lanrivo.minigolf." + achievement + " 100%").Count;
    }

    [Fact]
    public void StrokeAchievementsAreReportedOnceEach()
    {
        var game = Play.Round();
        // Each of the first three holes is cupped straight after placing, one stroke each.
        for (int hole = 1; hole <= 3; hole++)
        {
            Play.Place(game);
            Play.IntoCup(game);
            Play.Next(game);
        }
        Assert.Equal(1, Reports(game, "hole_in_one"));
        Assert.Equal(1, Reports(game, "hattrick"));
        Assert.Contains("Analytics event \"achievement\" \"lanrivo.minigolf.hattrick\"", game.Out.ToString());
        Assert.Equal(0, Reports(game, "pinball_dream"));

        Play.Place(game);
        // The 300 px sideways component sends the ball across the lane into the borders.
        Play.Shoot(game, 100, 300);
        game.WaitUntil(() => Play.Ball.borderHits >= 3, 3, "the ball bouncing between the borders");
        Play.IntoCup(game);
        Assert.Equal(1, Reports(game, "pinball_dream"));
        Play.Next(game);

        Play.Place(game);
        Play.Shoot(game, 85);
        // Waits until the ball is at rest after more than 0.3 s in the air, from the whale on this
        // hole.
        game.WaitUntil(() => game.State == GameState.GameStateType.Aiming && Play.Ball.maxAirTime > 0.3f, 6, "the whale's flight");
        Play.IntoCup(game);
        Assert.Equal(1, Reports(game, "crash_landing"));
        Play.Next(game);

        Play.Place(game);
        // Sets the count to 10 just before the ball drops in.
        Play.Controller.shots = 10;
        Play.IntoCup(game);
        Assert.Equal(1, Reports(game, "about_time"));
        Assert.True(game.Find<AchievementHandheld>().audio.isPlaying, "the completion sound");
        Play.Next(game);
        Play.SurrenderHole(game);
        // Surrendering the next hole does not report the achievement a second time.
        Assert.Equal(1, Reports(game, "about_time"));
        game.NoErrors();
    }

    [Fact]
    public void RoundAchievementsComeAfterTheNinthHole()
    {
        var setup = new Session();
        // Seeds three groups of nine flags in which only the first flag is 0. After the round
        // every flag is 1.
        PlayerPrefs.SetString("allHolesComplete", "0,1,1,1,1,1,1,1,1;1,1,1,1,1,1,1,1,1;1,1,1,1,1,1,1,1,1");
        PlayerPrefs.Save();

        var game = Play.Round(players: 2, game: new Session(setup.PrefsFile));
        for (int hole = 1; hole <= 9; hole++)
        {
            Play.Place(game);
            // Makes player 1 finish each hole exactly at par.
            Play.Controller.shots = Play.Hole.par;
            Play.IntoCup(game);
            if (hole == 1) Assert.Equal(1, Reports(game, "own_league"));
            Play.Next(game);
            // Player 2 surrenders each hole, so the two totals differ.
            Play.SurrenderHole(game);
        }
        Assert.Equal(1, Reports(game, "up_to_par"));
        Assert.Equal(1, Reports(game, "settle_for_par"));
        Assert.Equal(0, Reports(game, "share_the_spoils"));
        Assert.Equal("1,1,1,1,1,1,1,1,1;1,1,1,1,1,1,1,1,1;1,1,1,1,1,1,1,1,1", PlayerPrefs.GetString("allHolesComplete"));
    }

    [Fact]
    public void EqualTotalsOfTwoPlayersShareTheSpoils()
    {
        var game = Play.Round(players: 2);
        // 18 surrenders cover 9 holes × 2 players at 10 strokes each, so both totals are 90.
        for (int turn = 0; turn < 18; turn++) Play.SurrenderHole(game);
        Assert.Equal(1, Reports(game, "share_the_spoils"));
        Assert.Equal(0, Reports(game, "up_to_par"));
    }

    [Fact]
    public void EachHoleGoesToThePageAndACourse3RoundIsSubmitted()
    {
        var game = Play.Round(course: 3);
        Play.Place(game);
        Play.IntoCup(game);
        Play.Next(game);
        Play.SurrenderHole(game);
        // One update is sent per finished hole: the cupped hole 1 and the surrendered hole 2.
        string[] updates = game.Out.ToString().Split('\n').Where(l => l.StartsWith("ExternalCall updateCurrentGameStat")).ToArray();
        Assert.Equal(2, updates.Length);
        Hashtable first = Json(updates[0]), second = Json(updates[1]);
        // The first update lists one hole and the second lists both, so each update carries every
        // hole so far.
        Assert.Single((System.Collections.ArrayList)first["holesPlayed"]);
        var holes = ((System.Collections.ArrayList)second["holesPlayed"]).Cast<Hashtable>().ToArray();
        // The cupped hole has 1 shot and 150 spigos. The surrendered hole has 10 shots and 0
        // spigos.
        Assert.Equal(new[] { 1.0, 10.0 }, holes.Select(h => (double)h["shots"]));
        Assert.Equal(new[] { 150.0, 0.0 }, holes.Select(h => (double)h["spigos"]));
        Assert.All(holes, h => Assert.Equal(3.0, (double)h["level"]));
        Assert.Equal(2.0, (double)holes[1]["hole"]);

        while (game.State != GameState.GameStateType.Scoreboard) Play.SurrenderHole(game);
        game.Do("wait 0.1");
        string output = game.Out.ToString();
        // Carriage returns are removed first, so the check works with either line ending.
        Assert.Contains("ExternalCall resetCurrentGameStat\n", output.Replace("\r", ""));
        string submit = output.Split('\n').Single(l => l.StartsWith("ExternalCall submitGameStat"));
        // All nine holes are submitted once at the round's end, and afterwards the per-player
        // statistics are empty.
        Assert.Equal(9, ((System.Collections.ArrayList)Json(submit)["holesPlayed"]).Count);
        Assert.Empty(game.Find<GameStatistic>().GetStatsPerPlayer());
    }

    /// <summary>
    /// Parses from the first '{' onward. A line without one makes IndexOf return -1, and Substring
    /// then throws.
    /// </summary>
    static Hashtable Json(string line) { return MiniJsonExtensions.hashtableFromJson(line.Substring(line.IndexOf('{'))); }

    [Fact]
    public void StatisticsKeptFromAnEarlierSceneArePublishedWhenTheMenuStarts()
    {
        var game = Play.Round();
        var kept = new GameObject("Statistics");
        GameStatistic statistic = kept.AddComponent<GameStatistic>();
        // The object survives the load into the main menu, carrying one recorded hole with it.
        UnityEngine.Object.DontDestroyOnLoad(kept);
        statistic.AddGameStatistic(new GameStatisticHole(1, 1, 0, 4, 30));
        Play.Menu(game, "MAIN MENU");
        game.Do("wait 0.5");
        string output = game.Out.ToString();
        Assert.Contains("ExternalCall submitGameStat {\"holesPlayed\":[{", output);
        // Once the menu has started, the kept hole is submitted and cleared.
        Assert.Empty(statistic.GetStatsPerPlayer());
    }

    [Fact]
    public void SpigosAreSentEncryptedOnceAKeyIsSupplied()
    {
        var game = Play.Round();
        Play.Place(game);
        Play.IntoCup(game);
        EncryptedRequest requests = game.Find<EncryptedRequest>();
        // Without a key from the page, the spigos from the hole are not sent.
        Assert.DoesNotContain("ExternalCall sendEncryptedRequest", game.Out.ToString());

        byte[] key1 = Encoding.ASCII.GetBytes("first-key"), key2 = Encoding.ASCII.GetBytes("second key!");
        // The second command is rejected because its key is not valid base64.
        game.Do("pagekey k1 " + Convert.ToBase64String(key1), "pagekey k2 not-base64!", "pagekey k2 " + Convert.ToBase64String(key2));
        Assert.Contains("pagekey takes an id and a key in base64", game.Out.ToString());
        Assert.Equal(1, requests.GetNumberOfEncryptionKeys());
        string line = game.Out.ToString().Split('\n').Single(l => l.StartsWith("ExternalCall sendEncryptedRequest"));
        Hashtable request = Json(line);
        Assert.Equal("k1", request["keyid"]);

        byte[] secret = (byte[])typeof(EncryptedRequest).GetField("SECRET_KEY", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(requests);
        byte[] data = Convert.FromBase64String((string)request["data"]);
        // Reverses the encoding by XORing each byte with both keys, each repeated. For example,
        // byte 10 of the data uses key1[10 % 9] = key1[1], since key1 is 9 bytes.
        byte[] plain = data.Select((b, i) => (byte)(b ^ key1[i % key1.Length] ^ secret[i % secret.Length])).ToArray();
        byte[] json = plain.Take(plain.Length - 4).ToArray();
        Hashtable sent = MiniJsonExtensions.hashtableFromJson(Encoding.UTF8.GetString(json));
        Assert.Equal("assignSpigos", sent["type"]);
        Assert.Equal(150.0, sent["spigos"]);
        // The last 4 plain bytes are the CRC-32 of the JSON before them.
        Assert.Equal(System.IO.Hashing.Crc32.HashToUInt32(json), BitConverter.ToUInt32(plain, plain.Length - 4));
    }

    [Fact]
    public void TheDebugBuildRunsTheInGameUnitTests()
    {
        var game = new Session(debug: true);
        game.Click("UnitTest").Do("wait 0.1");
        Assert.Equal("unit_test", Application.loadedLevelName);
        // The scene reports all 13 of its tests passed.
        Assert.True(game.Shows("13 tests run, 13 passed, 0 failed"), game.Screen());
        // A Session without debug shows no UnitTest button.
        Assert.False(new Session().Shows("UnitTest"));
    }
}
