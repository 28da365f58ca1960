// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI, styles, skins, textures, fonts,
// the on-screen keyboard and Resources.Load. Nothing is drawn: during Repaint each control records
// what it shows (text or texture name, rect in screen pixels after GUI.matrix, colour) for the
// host to print. A button fires on MouseUp, inside its rect, only when it took the press (the hot control).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's immediate-mode GUI for a headless host: GUI.RunEvents sends Layout, an
    /// optional input event and then Repaint to every OnGUI, controls add what Repaint shows to
    /// Drawn, and Button remembers the pressed control by its component and its place in that
    /// component's order of buttons.
    /// </summary>
    public enum EventType
    {
        MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, ScrollWheel = 6, Repaint = 7, Layout = 8,
        repaint = Repaint
    }

    public sealed class Event
    {
        public EventType type { get; internal set; }
        public Vector2 delta { get; internal set; }
        public static Event current { get; internal set; }
    }

    /// <summary>One thing a control showed in the last Repaint.</summary>
    public struct DrawItem
    {
        public string Kind, Text, Style;
        public Rect Rect;
        public Color Color;
        public override string ToString()
        {
            return Kind + " \"" + Text.Replace("\n", "\\n") + "\" " + Rect + (Kind == "texture" ? "" : " " + Color) + (Style != null ? " " + Style : "");
        }
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static Color color = Color.white;
        public static Color contentColor = Color.white;
        /// <summary>
        /// Unity orders the OnGUI calls of different components by this value; here BeforeOnGUI
        /// sets it back to 0 and nothing else reads it.
        /// </summary>
        public static int depth;

        static List<DrawItem> drawing = new List<DrawItem>();
        /// <summary>The component whose OnGUI runs, and the buttons it drew so far in this event.</summary>
        static Behaviour owner;
        static int controls;
        /// <summary>The button that took the last press: its component and its place in that component's order of buttons.</summary>
        static Behaviour hotOwner;
        static int hotControl = -1;
        /// <summary>Host: what the last Repaint showed, in drawing order.</summary>
        public static IReadOnlyList<DrawItem> Drawn { get; private set; }

        internal static void Reset()
        {
            drawing = new List<DrawItem>(); Drawn = drawing; Event.current = null;
            TouchScreenKeyboard.Current = null;
            Resources.Clear();
        }

        internal static void RunEvents(EventType? input)
        {
            var events = new List<EventType> { EventType.Layout };
            if (input.HasValue) events.Add(input.Value);
            events.Add(EventType.Repaint);
            var repaint = new List<DrawItem>();
            foreach (EventType type in events)
            {
                if (type == EventType.Repaint) drawing = repaint;
                if (type == EventType.MouseDown) { hotOwner = null; hotControl = -1; }
                Event.current = new Event { type = type, delta = type == EventType.ScrollWheel ? Input.scrollDelta : Vector2.zero };
                Engine.Broadcast("OnGUI", BeforeOnGUI);
            }
            Event.current = null;
            Drawn = repaint;
            drawing = new List<DrawItem>();
        }

        static void BeforeOnGUI(Behaviour b)
        {
            owner = b; controls = 0;
            matrix = Matrix4x4.identity;
            color = contentColor = Color.white;
            depth = 0;
        }

        static bool Repainting { get { return Event.current != null && Event.current.type == EventType.Repaint; } }

        static Rect ToScreen(Rect r)
        {
            Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.xMin, r.yMin)), b = matrix.MultiplyPoint3x4(new Vector3(r.xMax, r.yMax));
            return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
        }

        static void Record(string kind, string text, Rect position, GUIStyle style = null)
        {
            if (Repainting && (!string.IsNullOrEmpty(text) || kind == "button" || (kind == "box" && style != null && style.origin != null)))
                drawing.Add(new DrawItem { Kind = kind, Text = text ?? string.Empty, Rect = ToScreen(position), Color = color * contentColor, Style = style == null ? null : style.origin });
        }

        static string Name(Texture t) { return t == null ? null : t.name; }

        public static void Label(Rect position, string text) { Record("label", text, position); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("label", text, position, style); }
        public static void Box(Rect position, string text) { Record("box", text, position); }
        public static void Box(Rect position, string text, GUIStyle style)
        {
            Record("box", string.IsNullOrEmpty(text) && style != null ? Name(style.normal.background) : text, position, style);
        }
        /// <summary>
        /// Unity returns the text as edited by keyboard input; this stub always returns the text it
        /// was given.
        /// </summary>
        public static string TextArea(Rect position, string text) { Record("text", text, position); return text; }
        public static void DrawTexture(Rect position, Texture image) { Record("texture", Name(image), position); }
        /// <summary>
        /// scaleMode, alphaBlend and imageAspect are ignored here, unlike Unity, which uses them to
        /// fit and blend the image; only the rect and texture name are recorded.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
        {
            Record("texture", Name(image), position);
        }

        public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text), null); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text), style); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, new GUIContent(image), style); }
        public static bool Button(Rect position, GUIContent content, GUIStyle style)
        {
            string shown = !string.IsNullOrEmpty(content.text) ? content.text
                : content.image != null ? content.image.name
                : style != null ? Name(style.normal.background) : null;
            Record("button", shown, position, style);
            int id = controls++;
            if (Event.current == null) return false;
            Vector3 mouse = matrix.inverse.MultiplyPoint3x4(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
            if (Event.current.type == EventType.MouseDown && hotControl < 0 && position.Contains(mouse)) { hotOwner = owner; hotControl = id; }
            return Event.current.type == EventType.MouseUp && hotControl == id && ReferenceEquals(hotOwner, owner) && position.Contains(mouse);
        }
    }

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIContent
    {
        public string text;
        public Texture image;
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
        internal GUIStyleState Copy() { return (GUIStyleState)MemberwiseClone(); }
    }

    public class GUIStyle
    {
        public string name = string.Empty;
        /// <summary>Which skin's style this is (or was copied from), for the host's printout.</summary>
        internal string origin;
        public Font font;
        public bool wordWrap;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
        public RectOffset border = new RectOffset(), padding = new RectOffset(), overflow = new RectOffset();

        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            name = other.name; origin = other.origin; font = other.font; wordWrap = other.wordWrap; alignment = other.alignment;
            normal = other.normal.Copy(); hover = other.hover.Copy(); active = other.active.Copy(); focused = other.focused.Copy();
            border = Copy(other.border); padding = Copy(other.padding); overflow = Copy(other.overflow);
        }
        static RectOffset Copy(RectOffset o) { return new RectOffset(o.left, o.right, o.top, o.bottom); }

        /// <summary>Plain fixed metrics: a character is 0.55 of the font's size wide.</summary>
        public void CalcMinMaxWidth(GUIContent content, out float minWidth, out float maxWidth)
        {
            int length = content.text == null ? 0 : content.text.Length;
            minWidth = maxWidth = length * Size * 0.55f + padding.left + padding.right;
        }
        /// <summary>One line of 1.2 times the font size.</summary>
        public float CalcHeight(GUIContent content, float width) { return Size * 1.2f + padding.top + padding.bottom; }

        int Size { get { return font != null ? font.size : 16; } }
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle { name = "label" };
        public GUIStyle button = new GUIStyle { name = "button" };
        public GUIStyle box = new GUIStyle { name = "box" };
        public GUIStyle[] customStyles = new GUIStyle[0];

        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle style = customStyles.FirstOrDefault(s => s.name == styleName);
            if (style != null) return style;
            Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
            return new GUIStyle();
        }
    }

    /// <summary>Placeholder font: only its point size (the number ending its name) is known.</summary>
    public sealed class Font : Object
    {
        public int size = 16;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24, ARGB32 }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// ReadPixels and Apply do nothing here, so the texture holds no pixels; in Unity,
        /// ReadPixels copies pixels from the active render target and Apply uploads the changes to
        /// the GPU.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public void Apply() { }
        /// <summary>A blank image of this size (nothing is rendered here).</summary>
        public byte[] EncodeToPNG() { return Png.Blank(width, height); }
    }

    public sealed class RenderTexture : Texture { }

    public enum TouchScreenKeyboardType { Default, ASCIICapable }

    /// <summary>The on-screen keyboard; the host types into the open one.</summary>
    public sealed class TouchScreenKeyboard
    {
        public static bool hideInput;
        public string text;
        public bool active, done;
        /// <summary>Host: the keyboard last opened, while it is up.</summary>
        public static TouchScreenKeyboard Current { get; internal set; }

        /// <summary>
        /// Only the text is kept here: keyboard type, autocorrection, multiline, secure and alert
        /// are ignored, and this method never sets done.
        /// </summary>
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert)
        {
            Current = new TouchScreenKeyboard { text = text, active = true };
            return Current;
        }
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Both gizmo calls draw nothing here, unlike Unity, which draws them in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    /// <summary>Loads the placeholder assets in Engine.ResourcesPath by name: PNG images, .guiskin skins, .font fonts.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        internal static void Clear() { loaded.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.Name;
            Object asset;
            if (loaded.TryGetValue(key, out asset)) return asset;
            asset = Read(path, type);
            if (asset != null) { asset.name = Path.GetFileName(path); loaded[key] = asset; }
            return asset;
        }

        static Object Read(string path, Type type)
        {
            string file = Path.Combine(Engine.ResourcesPath, path);
            if (type.IsAssignableFrom(typeof(Texture2D)) && File.Exists(file + ".png"))
            {
                byte[] head = new byte[24];
                using (FileStream s = File.OpenRead(file + ".png")) s.ReadExactly(head, 0, 24);
                return new Texture2D(BigEndian(head, 16), BigEndian(head, 20));
            }
            if (type.IsAssignableFrom(typeof(GUISkin)) && File.Exists(file + ".guiskin"))
            {
                var skin = new GUISkin();
                skin.customStyles = File.ReadAllLines(file + ".guiskin").Where(l => l.Trim().Length > 0)
                    .Select(l => new GUIStyle { name = l.Trim() }).ToArray();
                foreach (GUIStyle style in skin.customStyles.Concat(new[] { skin.label, skin.button, skin.box }))
                    style.origin = path + "." + style.name;
                return skin;
            }
            if (type.IsAssignableFrom(typeof(Font)) && File.Exists(file + ".font"))
            {
                int size;
                string digits = new string(path.Reverse().TakeWhile(char.IsDigit).Reverse().ToArray());
                return new Font { size = int.TryParse(digits, out size) ? size : 16 };
            }
            return null;
        }

        static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
    }

    /// <summary>Writes blank (transparent) PNG images.</summary>
    internal static class Png
    {
        public static byte[] Blank(int width, int height)
        {
            var raw = new byte[(width * 4 + 1) * height];
            var ms = new MemoryStream();
            ms.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new byte[13];
            Put(ihdr, 0, width); Put(ihdr, 4, height);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(ms, "IHDR", ihdr);
            var z = new MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
            Chunk(ms, "IDAT", z.ToArray());
            Chunk(ms, "IEND", new byte[0]);
            return ms.ToArray();
        }

        static void Put(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            Put(head, 0, data.Length);
            byte[] name = System.Text.Encoding.ASCII.GetBytes(type);
            Array.Copy(name, 0, head, 4, 4);
            s.Write(head, 0, 8);
            s.Write(data, 0, data.Length);
            var crcInput = name.Concat(data).ToArray();
            var crc = new byte[4];
            Put(crc, 0, (int)System.IO.Hashing.Crc32.HashToUInt32(crcInput));
            s.Write(crc, 0, 4);
        }
    }
}
