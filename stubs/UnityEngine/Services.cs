// Stand-in for Unity's devices and services (UnityEngine.dll): Time, Input, Screen, Application,
// PlayerPrefs, Debug and the immediate-mode GUI, fed and read by the host through Engine.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 750 by 460, while Unity reports the player window's actual size.
        /// </summary>
        public static int width => 750;
        public static int height => 460;
        public static bool lockCursor { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<string> held = new HashSet<string>(), keys = new HashSet<string>();
        static HashSet<string> heldBefore = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>The frame's typed characters, '\b' for a backspace.</summary>
        internal static string typed = "";

        /// <summary>
        /// An axis the host never set reads as 0 in this stub, unlike Unity, which throws for an
        /// axis that is not set up.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0;
        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => held.Contains(name) && !heldBefore.Contains(name);
        public static bool GetButtonUp(string name) => !held.Contains(name) && heldBefore.Contains(name);
        /// <summary>
        /// Any name that is not in the frame's key set gives false, whereas Unity throws for an
        /// unknown key name.
        /// </summary>
        public static bool GetKeyDown(string name) => keys.Contains(name);

        internal static void EndFrame()
        {
            heldBefore = new HashSet<string>(held);
            keys.Clear();
            typed = "";
        }

        internal static void Clear()
        {
            held.Clear();
            axes.Clear();
            EndFrame();
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.LoadLevel(index);

        /// <summary>A call into the web page, which the host stands in for.</summary>
        public static void ExternalCall(string functionName, params object[] args) =>
            Engine.Print("page call: " + functionName + "("
                + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");

        public static void ExternalEval(string script) => Engine.Print("page eval: " + script);
    }

    /// <summary>Kept as key=value lines in the file the host names, or in memory when it names none.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string path;

        internal static void Load(string file)
        {
            path = file;
            values.Clear();
            if (file == null || !File.Exists(file))
                return;
            foreach (var line in File.ReadAllLines(file).Where(l => l.Contains('=')))
                values[line.Substring(0, line.IndexOf('='))] = int.Parse(line.Substring(line.IndexOf('=') + 1), CultureInfo.InvariantCulture);
        }

        static void Save()
        {
            if (path != null)
                File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;

        /// <summary>
        /// Each call rewrites the whole file right away, while Unity writes preferences only on
        /// Save or on quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log: " + Convert.ToString(message, CultureInfo.InvariantCulture));
    }

    public class Texture : Object
    {
        public int width, height;

        public Texture(string name, int width, int height)
        {
            this.name = name;
            this.width = width;
            this.height = height;
        }
    }

    public class GUISkin : Object
    {
    }

    public class GUIStyle
    {
    }

    public class GUILayoutOption
    {
        internal float width;
    }

    /// <summary>Each call records its draw in Engine.Draws; one OnGUI pass a frame.</summary>
    public static class GUI
    {
        internal static readonly Stack<Rect> groups = new Stack<Rect>();

        public static GUISkin skin { get; set; }

        public static void Label(Rect position, Texture image) => Engine.Draw("Label", position, image?.name);
        public static void Label(Rect position, string text) => Engine.Draw("Label", position, text);
        /// <summary>
        /// The style is ignored, so this draws the same record as the overload without a style,
        /// whereas Unity renders the label with that style.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Engine.Draw("Label", position, text);
        public static bool Button(Rect position, Texture image) => Engine.Draw("Button", position, image?.name);
        public static void Box(Rect position, Texture image) => Engine.Draw("Box", position, image?.name);
        public static void DrawTexture(Rect position, Texture image) => Engine.Draw("DrawTexture", position, image?.name);

        /// <summary>Rects drawn until EndGroup are relative to this one and clipped to it.</summary>
        public static void BeginGroup(Rect position) => groups.Push(Engine.Absolute(position));
        public static void EndGroup() => groups.Pop();
    }

    /// <summary>Lays items out in a plain flow from the top-left corner, 20 pixels a line.</summary>
    public static class GUILayout
    {
        static float x, y;
        static bool horizontal;

        internal static void Reset()
        {
            x = y = 0;
            horizontal = false;
            GUI.groups.Clear();
        }

        static Rect Next(string text, GUILayoutOption[] options)
        {
            var r = new Rect(x, y, options.Length > 0 ? options[0].width : 10 + 8 * text.Length, 20);
            if (horizontal)
                x += r.width;
            else
                y += 20;
            return r;
        }

        public static void Label(string text) => Engine.Draw("Label", Next(text, new GUILayoutOption[0]), text);
        public static bool Button(string text) => Engine.Draw("Button", Next(text, new GUILayoutOption[0]), text);

        /// <summary>A click in the field gives it the focus; the focused field takes the frame's typed characters.</summary>
        public static string TextField(string text, params GUILayoutOption[] options)
        {
            var r = Next(text, options);
            var onScreen = Engine.Absolute(r);
            if (Engine.Draw("TextField", r, text))
                Engine.focus = onScreen;
            if (!Engine.focus.Equals(onScreen))
                return text;
            foreach (var c in Input.typed)
                text = c == '\b' ? text.Substring(0, Math.Max(0, text.Length - 1)) : text + c;
            return text;
        }

        public static void BeginHorizontal() => horizontal = true;

        public static void EndHorizontal()
        {
            horizontal = false;
            x = 0;
            y += 20;
        }

        public static GUILayoutOption Width(float width) => new GUILayoutOption { width = width };
    }
}
