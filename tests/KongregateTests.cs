/*
 * Checks the Kongregate API object. This covers the page init call at start, the debug panel's
 * fields and stat buttons, and the login message split into user ID, name and token. It also
 * covers a bad message leaving the earlier login shown, the cash submitted on each level load, and
 * a single API object kept across scenes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class KongregateTests
{
    [Fact]
    public void PageLoginFillsThePanelAndTheTypedStatIsKeptWithinZeroAndTen()
    {
        var play = new Play();
        Assert.Contains("page eval: if(typeof(kongregateUnitySupport) != 'undefined'){ kongregateUnitySupport.initAPI('KongregateAPI', 'OnKongregateAPILoaded');}", play.Do());
        Assert.Contains("Label 0 0 114 20 Not Connected", play.Gui());
        play.Do("click 105 30", "wait 0.02");
        Assert.Equal(0, Play.Get<KongregateAPI>("KongregateAPI").statValue);
        play.Do("type x", "wait 0.02");
        Assert.Equal("stat", Play.Get<KongregateAPI>("KongregateAPI").stat);
        play.Do("click 50 30", "key backspace", "key backspace", "key backspace", "key backspace", "type score", "wait 0.02");
        // The submitted value rises with the clicks at 150 30, but ten more clicks still submit
        // only 10.
        play.Do("click 150 30", "type y", "wait 0.02", "click 150 30", "wait 0.02");
        Assert.Contains("page call: kongregate.stats.submit(score, 2)", play.Do("click 200 30", "wait 0.02"));
        for (var i = 0; i < 10; i++)
            play.Do("click 150 30", "wait 0.02");
        Assert.Contains("page call: kongregate.stats.submit(score, 10)", play.Do("click 200 30", "wait 0.02"));

        var panel = play.Do("page KongregateAPI OnKongregateAPILoaded 42|pilot|token", "wait 0.02", "gui");
        Assert.Contains("Connected!", panel);
        Assert.Contains("UserID: 42", panel);
        Assert.Contains("UserName: pilot", panel);
        Assert.Contains("gameAuthToken: token", panel);
        // A message without the |-separated fields raises a FormatException, which the host
        // reports as an error. The panel keeps the earlier login.
        Assert.Contains("error: KongregateAPI.OnKongregateAPILoaded: FormatException", play.Do("page KongregateAPI OnKongregateAPILoaded bad"));
        panel = play.Do("wait 0.02", "gui");
        Assert.Contains("UserID: 42", panel);
        Assert.Contains("UserName: pilot", panel);
    }

    [Fact]
    public void EachLevelLoadSendsTheCashAndOneApiObjectStays()
    {
        var play = Play.Saved("curLevel=2 cash=250");
        var api = Play.Get<KongregateAPI>("KongregateAPI");
        Assert.Contains("page call: kongregate.stats.submit(stat, 250)", play.Do("click 300 150", "wait 0.04"));
        Assert.Contains("scene: 0", play.Do("key escape", "wait 0.02", "click 380 290", "wait 0.04"));
        // Assert.Same shows that the object from the first scene is the one left after returning
        // to the menu, not a new copy.
        Assert.Same(api, Engine.Objects.Single(g => g.name == "KongregateAPI").GetComponent<KongregateAPI>());
    }
}
