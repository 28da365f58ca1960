// Runs the game the way a person does, through the example host, each test on a fresh start.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace MinigolfTests;

using Xunit;
using Assert = Xunit.Assert;

public sealed class Session
{
    public readonly Host Host;
    public readonly StringWriter Out = new StringWriter();
    public readonly string PrefsFile;

    /// <summary>A fresh install: new settings file, empty store. Pass a settings file to restart on it.</summary>
    public Session(string prefsFile = null, int width = 768, int height = 1024, bool debug = false)
    {
        if (prefsFile == null) AppStore.Store.Clear();
        PrefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "minigolf-" + Guid.NewGuid().ToString("N") + ".prefs");
        Environment.SetEnvironmentVariable("MINIGOLF_PREFS", PrefsFile);
        ResetGameStatics();
        Host = new Host(width, height, debug, Out, TextWriter.Null);
        Host.Start();
    }

    static (FieldInfo, object)[] initialStatics;

    /// <summary>The game's static fields as a new process has them, as first seen.</summary>
    static void ResetGameStatics()
    {
        if (initialStatics == null)
            initialStatics = typeof(GameController).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();
        foreach ((FieldInfo field, object value) in initialStatics) field.SetValue(null, value);
    }

    public Session Do(params string[] commands)
    {
        foreach (string c in commands) Host.Execute(c);
        return this;
    }

    public string Screen() { return Host.Screen(); }

    public DrawItem Item(string text)
    {
        DrawItem[] found = Shown.Where(d => d.Text == text).ToArray();
        Assert.True(found.Length > 0, "\"" + text + "\" is not on the screen:\n" + Screen());
        return found.Last();
    }

    /// <summary>What the last frame showed on the screen, as the example prints it.</summary>
    public System.Collections.Generic.List<DrawItem> Shown { get { return Host.Shown(); } }

    public bool Shows(string text) { return Shown.Any(d => d.Text == text); }

    /// <summary>Clicks the middle of what shows the text.</summary>
    public Session Click(string text)
    {
        Rect r = Item(text).Rect;
        return Do(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", r.center.x, r.center.y));
    }

    /// <summary>Where a scene object is on the screen, origin top-left.</summary>
    public Vector2 PointOf(GameObject go)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
        return new Vector2(p.x, Host.Height - p.y);
    }

    public static string At(string command, Vector2 p)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", command, p.x, p.y);
    }

    public T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    public GameState.GameStateType State { get { return GameState.instance.currentState; } }

    /// <summary>Runs frames until the condition holds, failing after the given game seconds.</summary>
    public void WaitUntil(Func<bool> condition, float seconds, string what)
    {
        for (float t = 0; t < seconds; t += Engine.FrameTime)
        {
            if (condition()) return;
            Engine.Frame();
        }
        Assert.True(condition(), "timed out waiting for " + what + "\n" + Screen());
    }

    public void NoErrors()
    {
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
    }
}
