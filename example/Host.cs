// The host's part, which the engine plays on a device: it starts the game on the first scene, runs
// the frame loop on typed commands and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Host
{
    public readonly int Width, Height;
    public readonly bool DebugBuild;
    readonly TextWriter output, log;

    public Host(int width, int height, bool debugBuild, TextWriter output, TextWriter log)
    {
        Width = width; Height = height; DebugBuild = debugBuild;
        this.output = output; this.log = log;
    }

    /// <summary>Options: --screen WxH (768x1024 by default), --debug.</summary>
    public static Host FromArgs(string[] args, TextWriter output, TextWriter log)
    {
        int width = 768, height = 1024;
        bool debug = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--debug") debug = true;
            else if (args[i] == "--screen" && i + 1 < args.Length)
            {
                string[] size = args[++i].Split('x');
                width = int.Parse(size[0]); height = int.Parse(size[1]);
            }
            else throw new ArgumentException("unknown option " + args[i]);
        }
        return new Host(width, height, debug, output, log);
    }

    /// <summary>Loads the first scene and lets the menu settle for half a second.</summary>
    public void Start()
    {
        Engine.Reset(Width, Height, DebugBuild);
        Engine.Out = output;
        Engine.LogOut = log;
        Engine.ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        Scenes.Register();
        Engine.LoadScene("mainmenu_ios");
        Wait(0.5f);
    }

    public void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
            if (!Execute(line)) return;
        Quit();
    }

    /// <summary>What the engine does when the application quits: PlayerPrefs are saved.</summary>
    void Quit() { PlayerPrefs.Save(); }

    /// <summary>Runs one command; false once the command is quit.</summary>
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string rest = line.Trim().Substring(words[0].Length).Trim();
        Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "click": Mouse(number(1), number(2), true); Mouse(number(1), number(2), false); Engine.Frame(); break;
            case "press": Mouse(number(1), number(2), true); break;
            case "move": Mouse(number(1), number(2), Input.GetMouseButton(0)); break;
            case "release": Mouse(number(1), number(2), false); break;
            case "scroll": Input.Scroll(number(1), number(2)); Engine.Frame(); break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); Engine.Frame(); break;
            case "type":
            case "done":
                TouchScreenKeyboard keyboard = TouchScreenKeyboard.Current;
                if (keyboard == null || !keyboard.active || keyboard.done) { output.WriteLine("no keyboard is open"); break; }
                if (words[0] == "type") keyboard.text = rest;
                else keyboard.done = true;
                Engine.Frame();
                break;
            case "wait": Wait(number(1)); break;
            case "screen": output.Write(Screen()); break;
            case "pagekey": PageKey(words.Skip(1).ToArray()); break;
            case "quit": Quit(); return false;
            default: output.WriteLine("unknown command: " + words[0]); break;
        }
        return true;
    }

    /// <summary>The hosting page's part: one encryption key (its id and its bytes in base64) handed to
    /// the scene's EncryptedRequest, which sends what waits in its queue.</summary>
    void PageKey(string[] idAndKey)
    {
        EncryptedRequest requests = UnityEngine.Object.FindObjectOfType<EncryptedRequest>();
        byte[] key = null;
        try { if (idAndKey.Length == 2) key = Convert.FromBase64String(idAndKey[1]); }
        catch (FormatException) { }
        if (requests == null) output.WriteLine("no EncryptedRequest in this scene");
        else if (key == null || key.Length == 0) output.WriteLine("pagekey takes an id and a key in base64");
        else requests.AddEncryptionKeys(new List<KeyContainer> { new KeyContainer(idAndKey[0], key) });
    }

    /// <summary>Moves the mouse (pixels, origin top-left) and runs one frame.</summary>
    public void Mouse(float x, float y, bool pressed)
    {
        Input.SetMouse(x, y, pressed);
        Engine.Frame();
    }

    public void Wait(float seconds)
    {
        for (int i = 0; i < Math.Ceiling(seconds / Engine.FrameTime - 1e-3); i++) Engine.Frame();
    }

    /// <summary>What the last frame showed: the scene and game state, GUI texts and textures with
    /// their rects in pixels, objects with renderers at their screen points, sounds playing.</summary>
    public string Screen()
    {
        var sb = new StringWriter(CultureInfo.InvariantCulture);
        GameState state = GameState.instance;
        sb.WriteLine("scene " + Application.loadedLevelName + ", state " + (state ? state.currentState.ToString() : "-")
            + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + (Time.timeScale == 0 ? " (paused)" : ""));
        foreach (DrawItem item in Shown()) sb.WriteLine("  " + item);
        Camera camera = Camera.main;
        foreach (GameObject go in Engine.Objects)
        {
            Renderer r = go.renderer;
            if (camera == null || r == null || !r.enabled) continue;
            Vector3 p = camera.WorldToScreenPoint(go.transform.position);
            if (p.z > 0 && p.x >= 0 && p.x < Width && p.y >= 0 && p.y < Height)
                sb.WriteLine("  object \"" + go.name + "\" at (" + Math.Round(p.x) + ", " + Math.Round(Height - p.y) + ")");
        }
        foreach (GameObject go in Engine.Objects)
        {
            AudioSource a = go.audio;
            if (a != null && a.isPlaying) sb.WriteLine("  sound \"" + a.clip.name + "\"" + (a.mute ? " (muted)" : ""));
        }
        TouchScreenKeyboard keyboard = TouchScreenKeyboard.Current;
        if (keyboard != null && keyboard.active && !keyboard.done) sb.WriteLine("  keyboard \"" + keyboard.text + "\"");
        return sb.ToString();
    }

    /// <summary>What the last frame drew on the screen, without the outline copies a text is drawn
    /// with (the same text a pixel or two off, drawn just before it).</summary>
    public List<DrawItem> Shown()
    {
        var kept = new List<DrawItem>();
        foreach (DrawItem item in GUI.Drawn)
        {
            if (item.Rect.xMax <= 0 || item.Rect.x >= Width || item.Rect.yMax <= 0 || item.Rect.y >= Height) continue;
            kept.RemoveAll(k => k.Kind == item.Kind && k.Text == item.Text && Math.Abs(k.Rect.x - item.Rect.x) <= 3
                && Math.Abs(k.Rect.y - item.Rect.y) <= 3 && Math.Abs(k.Rect.width - item.Rect.width) < 0.5f);
            kept.Add(item);
        }
        return kept;
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        Host host = Host.FromArgs(args, Console.Out, Console.Error);
        host.Start();
        host.Run(Console.In);
        return 0;
    }
}
