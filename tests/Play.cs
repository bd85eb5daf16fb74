// Plays the game through the scene host as a player would: typed commands in, printed lines out.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

sealed class Play
{
    readonly StringWriter output = new StringWriter();
    int read;

    /// <summary>Starts the host at the main menu, with PlayerPrefs in that file or in memory.</summary>
    public Play(string prefs = null) => Host.Start(prefs, output);

    /// <summary>The PlayerPrefs file of the tests, which run one at a time.</summary>
    public static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "shooter-tests-playerprefs.txt");

    /// <summary>Starts the host on the tests' PlayerPrefs file, holding these key=value lines.</summary>
    public static Play Saved(string prefs)
    {
        File.WriteAllText(PrefsFile, prefs.Replace(' ', '\n'));
        return new Play(PrefsFile);
    }

    /// <summary>New game, then no to the tutorial prompt: level 1 with a fresh save.</summary>
    public static Play Level1()
    {
        var play = new Play();
        play.Do("click 300 190", "wait 0.02", "click 450 320", "wait 0.04");
        return play;
    }

    /// <summary>Starts on a save of these key=value lines and continues it from the main menu.</summary>
    public static Play Continue(string prefs)
    {
        var play = Saved(prefs);
        play.Do("click 300 150", "wait 0.04");
        return play;
    }

    /// <summary>Holds Fire1 until the level's last enemy is down, then waits out the cutscene's intro.</summary>
    public string ClearLevel()
    {
        var handler = Get<level>("LevelHandler");
        var text = Do("press Fire1");
        for (var i = 0; i < 60 && handler.enemys > 0; i++)
            text += Do("wait 0.5");
        return text + Do("release Fire1", "wait 3.1");
    }

    /// <summary>Runs the commands and returns what was printed since the last call.</summary>
    public string Do(params string[] commands)
    {
        foreach (var c in commands)
            Host.Command(c);
        var text = output.ToString().Substring(read);
        read += text.Length;
        return text;
    }

    public string Gui() => Do("gui");

    public static T Get<T>(string name) where T : Component =>
        Engine.Objects.First(g => g.name == name).GetComponent<T>();
}
