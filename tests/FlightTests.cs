/*
 * Plays level 1 to check the ship's controls and the flow around them: throttle, strafing, mouse
 * turning and turbo with their HUD readouts, the double-tap flip, pausing, and death leading to
 * game over and a restart. Expected values follow from the elapsed wait times.
 */
using UnityEngine;
using Xunit;

public class FlightTests
{
    [Fact]
    public void ShipSpeedsUpBrakesStrafesTurnsAndDrawsItsHud()
    {
        var play = Play.Level1();
        var ship = Play.Get<spaceship>("spaceship");
        var start = ship.transform.position;
        // Two seconds of full throttle leave the speed at 2 and move the ship 2 units forward and
        // 2 units sideways. The strafe banks the model to -10 degrees.
        play.Do("axis Vertical 1", "axis Horizontal 1", "wait 2", "axis Horizontal 0");
        Assert.Equal(2, ship.curSpeed, 1);
        Assert.Equal(2, ship.transform.position.z - start.z, 0);
        Assert.Equal(2, ship.transform.position.x - start.x, 0);
        Assert.Equal(-10, Play.Get<shipAnimater>("model").eulers.z, 0);
        Assert.Contains("Label 105 380 60 60 20", play.Gui());

        // Half a second of reverse brings the speed down to 1. A Mouse X axis of 90 held for one
        // second turns the ship to a yaw of 90.
        play.Do("axis Vertical -1", "wait 0.5", "axis Vertical 0", "axis Mouse X 90", "wait 1", "axis Mouse X 0");
        Assert.Equal(1, ship.curSpeed, 1);
        Assert.Equal(90, ship.transform.eulerAngles.y, 0);
        var x = ship.transform.position.x;
        // With the ship turned to 90 degrees, the x distance measures forward travel under turbo.
        // Turbo power drops to 92.5 and recovers to 94 one second after release.
        play.Do("press Turbo", "wait 1", "release Turbo");
        Assert.Equal(3, ship.curSpeed, 1);
        Assert.Equal(2, ship.transform.position.x - x, 0);
        Assert.Equal(92.5, ship.turboPower, 1);
        Assert.Contains("Box 77 291 25 10.09 energyTex", play.Gui());
        play.Do("wait 1");
        Assert.Equal(94, ship.turboPower, 1);
    }

    [Fact]
    public void DoubleTapFlipsTheShipAndSlidesArcaUntilTheClipEnds()
    {
        var play = Play.Level1();
        var arca = Play.Get<Transform>("arca");
        var animater = Play.Get<shipAnimater>("model");
        // The assertions before and after the extra press show that the first tap after a release
        // does not flip; only the second one starts it.
        play.Do("axis Horizontal 1", "wait 0.1", "axis Horizontal 0", "wait 0.1", "press Horizontal", "wait 0.02", "release Horizontal", "wait 0.2", "press Horizontal", "wait 0.02");
        Assert.False(animater.fliping);
        play.Do("release Horizontal", "wait 0.02", "press Horizontal", "wait 0.02");
        Assert.True(animater.fliping);
        var roll = animater.eulers.z;
        play.Do("wait 0.6");
        Assert.False(animater.fliping);
        Assert.Equal(2.5, arca.position.x, 0);
        Assert.True(roll < 0);
        Assert.Equal(roll, animater.eulers.z, 2);
    }

    [Fact]
    public void EscapeOrPFreezesTheLevelUntilResumeAndMenuLeavesIt()
    {
        var play = Play.Level1();
        var enemy = Play.Get<Transform>("basicEnemy");
        play.Do("key escape", "wait 0.02");
        // z is sampled once the pause has taken effect, so the enemy must not move during the
        // following paused second.
        var z = enemy.position.z;
        Assert.Contains("Label 175 80 400 300 pauseBox", play.Do("wait 1", "gui"));
        Assert.Equal(z, enemy.position.z);
        Assert.True(Play.Get<weapons>("weapons").paused);

        play.Do("click 380 200", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Get<spaceship>("spaceship").paused);
        Assert.False(Play.Get<weapons>("weapons").paused);
        Assert.True(enemy.position.z < z - 4);

        // P pauses just as Escape does, setting the time scale to 0. The menu button then restores
        // it to 1 and loads scene 0, keeping a single masterGameObject.
        play.Do("key p", "wait 0.02");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("scene: 0", play.Do("click 380 290", "wait 0.02"));
        Assert.Equal(1, Time.timeScale);
        Assert.Single(Engine.Objects, g => g.name == "masterGameObject");
        Assert.False(Play.Get<spaceship>("spaceship").gameObject.active);
    }

    [Fact]
    public void DeathLeavesTheWreckThenGameOverAndTryAgainRestartsTheLevel()
    {
        var play = Play.Level1();
        var ship = Play.Get<spaceship>("spaceship");
        for (var i = 0; i < 40 && ship.gameObject.active; i++)
            play.Do("wait 0.25");
        Assert.False(ship.gameObject.active);
        Assert.False(Play.Get<weapons>("weapons").enabled);
        var wreck = Play.Get<gameOver>("deadShip(Clone)");
        Assert.Equal("masterGameObject", wreck.masterObj.name);
        Assert.DoesNotContain("gameOverBox", play.Gui());

        Assert.Contains("Label 175 80 400 300 gameOverBox", play.Do("wait 1.1", "gui"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("scene: 1", play.Do("click 200 255", "wait 0.02"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(ship.gameObject.active);
        Assert.Equal(100, ship.health);

        for (var i = 0; i < 40 && ship.gameObject.active; i++)
            play.Do("wait 0.25");
        // A second death reaches the same game-over box, and its other button at 500 255 loads the
        // main menu instead.
        Assert.Contains("scene: 0", play.Do("wait 1.1", "click 500 255", "wait 0.02"));
    }
}
