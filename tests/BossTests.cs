/*
 * Drives the boss level through Play: each test continues a save at level 20, switches to the
 * laser, fires it, and then checks one of these: the boss's health bar, the delayed shockwave, the
 * head's beam at a distant ship, or the take-off after time on the ground. Every check follows
 * fixed waits, so the expected results depend on the scripts' timings.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class BossTests
{
    /// <summary>Continues a save at the boss level with the laser at its top level, and fires it.</summary>
    static Play Laser(string prefs, float seconds)
    {
        var play = Play.Continue("curLevel=20 laserLevel=4 " + prefs);
        // A one-step scroll held for a single wait and then released is how this helper picks the
        // laser before firing.
        play.Do("axis Mouse ScrollWheel 1", "wait 0.02", "axis Mouse ScrollWheel 0");
        // Invariant culture writes the wait as 0.7, never 0,7, whatever the machine's locale. With
        // 0 seconds, Fire1 is pressed and released at once.
        play.Do("press Fire1", "wait " + seconds.ToString(CultureInfo.InvariantCulture), "release Fire1");
        return play;
    }

    [Fact]
    public void DamagePast37500WindsUpAShockwaveThatKillsAShipInRange()
    {
        var play = Laser("", 0);
        Assert.Contains("Box 275 31 200 20 bar", play.Gui());
        var boss = Play.Get<symbiostella>("symbiostella");
        var ship = Play.Get<spaceship>("spaceship");
        play.Do("press Fire1", "wait 0.3");
        // The bar width is 200 times the boss's share of 50000 health, printed with at most two
        // decimals. For example, health 40000 gives a width of 160.
        Assert.Contains("Box 275 31 " + (200 * boss.health / 50000).ToString("0.##", CultureInfo.InvariantCulture) + " 20 bar", play.Gui());
        play.Do("wait 0.4", "release Fire1");
        Assert.InRange(boss.health, 30000, 37499);
        Assert.False(boss.enabled);
        // The shockwave is not logged within 6.5 seconds of the release but is logged in the next
        // 0.6. Only then is the ship in range deactivated.
        Assert.DoesNotContain("shockwave", play.Do("wait 6.5"));
        Assert.True(ship.gameObject.active);
        Assert.Contains("log: shockwave", play.Do("wait 0.6"));
        Assert.False(ship.gameObject.active);
    }

    [Fact]
    public void ShockwaveSparesAShipOutOfRange()
    {
        var play = Laser("", 0.7f);
        Play.Get<spaceship>("spaceship").transform.position = new Vector3(0, 0, -300);
        Assert.Contains("log: shockwave", play.Do("wait 7.1"));
        Assert.True(Play.Get<spaceship>("spaceship").gameObject.active);
    }

    [Fact]
    public void HeadFiresTheBeamAtAFarPlayer()
    {
        var play = Laser("shipHealthLevel=4", 0);
        Play.Get<Transform>("symbiostella").position = new Vector3(0, 0, 150);
        var ship = Play.Get<spaceship>("spaceship");
        play.Do("wait 5.5");
        Assert.True(Play.Get<ParticleEmitter>("ball").emit);
        Assert.True(ship.gameObject.active);
        play.Do("wait 0.5");
        Assert.True(Play.Get<ParticleEmitter>("beam").emit);
        Assert.False(ship.gameObject.active);
        Assert.True(ship.health <= -9000);
    }

    [Fact]
    public void BossTakesOffAfterThirtySecondsOnTheGround()
    {
        var play = Laser("shipHealthLevel=4", 0);
        var boss = Play.Get<symbiostella>("symbiostella");
        play.Do("wait 29.9");
        Assert.Equal(90, boss.transform.position.z);
        play.Do("wait 3");
        Assert.True(boss.inFlight);
        Assert.True(boss.transform.position.z < 90);
        Assert.True(boss.animation["new_flying"].time > 0);
    }
}
