// The scene host: does the Unity player's part for the scripts of src/ on the stand-in engine.
// It registers the game's scenes, loads scene 0, then reads one command a line (see README.md),
// runs frames, feeds the devices and prints what the game shows.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Writer for the host's own lines. Start sets it, so Start must run before Command, Show or
    /// Page writes through it.
    /// </summary>
    static TextWriter output;

    public static void Main(string[] args)
    {
        // The first argument names the PlayerPrefs file. It is "playerprefs.txt" when none is
        // given.
        Start(args.Length > 0 ? args[0] : "playerprefs.txt", Console.Out);
        for (string line; (line = Console.ReadLine()) != null;)
            Command(line);
    }

    public static void Start(string prefsPath, TextWriter writer)
    {
        output = writer;
        Engine.Start(Scenes.All(), prefsPath, writer);
        // Runs one 0.02 s frame at once, so scene 0's behaviours have had Start and a first Update
        // before the first command arrives.
        Engine.Step(0.02f);
    }

    public static void Command(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
            return;
        // Only the first space splits, so the rest keeps its inner spaces, as typed text and key
        // names need.
        var words = line.Split(' ', 2);
        var rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            switch (words[0])
            {
                case "wait":
                    // Seconds become 0.02 s frames, rounded: "wait 1" runs 50 frames, while "wait
                    // 0.01" comes to under a frame and runs none.
                    for (var i = Math.Round(Number(rest) / 0.02); i > 0; i--)
                        Engine.Step(0.02f);
                    break;
                case "key":
                    Engine.Key(rest);
                    break;
                case "type":
                    Engine.Type(rest);
                    break;
                case "press":
                    Engine.Press(rest);
                    break;
                case "release":
                    Engine.Release(rest);
                    break;
                case "axis":
                    // The value is the last word and the name is everything before it, so "axis
                    // Mouse X 0.5" sets axis "Mouse X". With no space, LastIndexOf gives -1,
                    // Substring throws ArgumentOutOfRangeException and the line is reported as a
                    // bad command.
                    Engine.Axis(rest.Substring(0, rest.LastIndexOf(' ')), Number(rest.Substring(rest.LastIndexOf(' ') + 1)));
                    break;
                case "click":
                    var xy = rest.Split(' ');
                    Engine.Click(Number(xy[0]), Number(xy[1]));
                    break;
                case "gui":
                    Engine.Draws.ForEach(output.WriteLine);
                    break;
                case "show":
                    Show(rest);
                    break;
                case "page":
                    // At most three parts: object, method and an argument that may itself hold
                    // spaces.
                    Page(rest.Split(' ', 3));
                    break;
                default:
                    output.WriteLine("host: unknown command " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException)
        {
            // Only parse and argument errors are caught here; any other exception leaves Command.
            output.WriteLine("host: bad command " + line);
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" reads the same under every system locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>The web page's SendMessage: a numeric argument arrives as a number, any other as a string.</summary>
    static void Page(string[] words)
    {
        var target = GameObject.Find(words[0]);
        // An argument of "3" is sent as the float 3, one of "abc" as the string "abc", and no
        // third word sends the message with no argument.
        if (!target)
            output.WriteLine("error: page: no object " + words[0]);
        else if (words.Length < 3)
            target.SendMessage(words[1]);
        else
            target.SendMessage(words[1], float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : words[2]);
    }

    static void Show(string name)
    {
        // Looks through every engine object, inactive ones too, and takes the first one created
        // with that name.
        var g = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (g == null)
        {
            output.WriteLine("host: no object " + name);
            return;
        }
        output.WriteLine(g.name + " active=" + g.active + " position=" + g.transform.position);
        // Each component except the Transform is printed with all its public fields.
        foreach (var c in Engine.Components(g).Where(c => !(c is Transform)))
            output.WriteLine("  " + c.GetType().Name + ":"
                + string.Concat(c.GetType().GetFields().Select(f => " " + f.Name + "=" + Text(f.GetValue(c)))));
    }

    /// <summary>
    /// Unity objects print by name, or as "null" when they test false. Floats keep at most two
    /// decimals: 1.234 gives "1.23" and 2 gives "2". The string arm comes before IEnumerable
    /// because a string is enumerable and would otherwise print as a list of characters.
    /// </summary>
    static string Text(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o ? o.name : "null",
        float f => f.ToString("0.##", CultureInfo.InvariantCulture),
        string s => s,
        IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Text)) + "]",
        IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
        _ => value.ToString(),
    };
}
