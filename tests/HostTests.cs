/*
 * Starts at the main menu with no save, checks the menu buttons' rectangles, then starts a new
 * game, declines the tutorial and fires at an enemy. Health parses the number after health= in the
 * show output for basicEnemy.
 */
using System.Text.RegularExpressions;
using Xunit;

public class HostTests
{
    static int Health(string shown) => int.Parse(Regex.Match(shown, @"basicEnemy: .* health=(-?\d+)").Groups[1].Value);

    [Fact]
    public void NewGameWithoutTutorialReachesLevelOneWhereFiringHurtsAnEnemy()
    {
        var play = new Play();
        var menu = play.Gui();
        Assert.Contains("Label 175 80 400 300 menuBox", menu);
        Assert.Contains("Button 261 175 240 29 newButton", menu);
        Assert.Contains("Button 261 235 240 29 levelSelectButton", menu);
        Assert.Contains("Button 261 295 240 29 beastiaryButton", menu);

        Assert.Contains("scene: 1", play.Do("click 300 190", "wait 0.02", "click 450 320", "wait 0.04"));
        Assert.Contains("Label 0 0 750 460 HUD", play.Gui());
        Assert.Equal(100, Health(play.Do("show basicEnemy")));
        Assert.InRange(Health(play.Do("press Fire1", "wait 2", "show basicEnemy")), 0, 99);
    }
}
