/*
 * Exercises weapons in level one, each test starting from a fresh level and advancing time with
 * wait commands. Firing the blaster, laser and plasma weapons is checked through projectile
 * counts, ship energy and enemy health. Switching by scroll wheel and by the WeaponChange axis is
 * checked through the HUD labels. Further tests cover pausing, which blocks switching, and
 * overheating once energy runs out. The last test checks that plasma balls pick an enemy as their
 * target.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
    /// <summary>
    /// Counts live objects by exact name; Unity names instantiated copies with a "(Clone)" suffix,
    /// so this counts spawned projectiles.
    /// </summary>
    static int Count(string name) => Engine.Objects.Count(g => g.name == name);

    [Fact]
    public void BlasterLaserAndPlasmaFireSwitchAndHit()
    {
        var play = Play.Level1();
        var ship = Play.Get<spaceship>("spaceship");
        var enemy = Play.Get<basicEnemy>("basicEnemy");
        Assert.Contains("Label 359 231.07 32 32 crosshairs0", play.Gui());
        play.Do("press Fire1", "wait 0.56", "release Fire1");
        // Holding fire for 0.56 seconds yields two blaster shots, and energy reads 99.2 when
        // compared to one decimal place.
        Assert.Equal(2, Count("blasterProjectile(Clone)"));
        Assert.Equal(99.2, ship.energy, 1);
        play.Do("wait 1");
        Assert.Equal(80, enemy.health);
        // One second later both shots are gone and the enemy has taken 20 damage to reach 80.
        Assert.Equal(0, Count("blasterProjectile(Clone)"));

        var hud = play.Do("axis Mouse ScrollWheel 1", "wait 0.02", "axis Mouse ScrollWheel 0", "wait 0.02", "gui");
        Assert.Contains("Label 585 350 100 30 weaponImages1", hud);
        Assert.Contains("crosshairs1", hud);
        // Scrolling up selects weapon index 1, the laser, so the blaster component is switched
        // off.
        Assert.False(Play.Get<blaster>("blaster").enabled);
        play.Do("press Fire1", "wait 0.2");
        Assert.True(Play.Get<ParticleEmitter>("laserPoint2").emit);
        Assert.Equal(20, enemy.health, 0);
        Assert.Equal(94.4, ship.energy, 0);
        play.Do("release Fire1", "wait 0.02");
        Assert.False(Play.Get<ParticleEmitter>("laserPoint2").emit);

        // The WeaponChange axis with its button pressed steps the index up or down like the scroll
        // wheel does: 1 to 2, back to 1, then 0.
        Assert.Contains("weaponImages2", play.Do("axis WeaponChange 1", "press WeaponChange", "wait 0.04", "gui"));
        play.Do("release WeaponChange", "press Fire1", "wait 0.64", "release Fire1");
        Assert.Equal(2, Count("plasmaBall(Clone)"));
        Assert.Contains("weaponImages1", play.Do("axis WeaponChange -1", "press WeaponChange", "wait 0.04", "gui"));
        Assert.Contains("weaponImages0", play.Do("axis Mouse ScrollWheel -1", "wait 0.02", "axis Mouse ScrollWheel 0", "wait 0.02", "gui"));
    }

    [Fact]
    public void NothingSwitchesWhilePaused()
    {
        var play = Play.Level1();
        play.Do("key escape", "wait 0.02", "axis Mouse ScrollWheel 1", "wait 0.02", "axis Mouse ScrollWheel 0");
        Assert.Equal(0, Play.Get<weapons>("weapons").curWeapon);
        Assert.DoesNotContain("crosshairs", play.Gui());
    }

    [Fact]
    public void EmptyEnergyOverheatsTheWeaponUntilItHasCooled()
    {
        var play = Play.Level1();
        play.Do("axis Mouse ScrollWheel 1", "wait 0.02", "axis Mouse ScrollWheel 0", "press Fire1", "wait 0.4", "release Fire1");
        Assert.Equal(1, Play.Get<level>("LevelHandler").enemys);
        play.Do("axis Mouse X 90", "wait 1", "axis Mouse X 0", "press Fire1");
        var beam = Play.Get<laser>("laser");
        // The loop is capped at 100 waits of 0.1 seconds so it stays bounded; it stops once
        // overheating disables the laser.
        for (var i = 0; i < 100 && beam.enabled; i++)
            play.Do("wait 0.1");
        Assert.InRange(Play.Get<spaceship>("spaceship").energy, 0, 0.5f);
        Assert.Contains("Label 645 287 25 140 overheatImage", play.Gui());
        play.Do("axis Mouse ScrollWheel 1", "wait 0.02", "axis Mouse ScrollWheel 0");
        // Switching weapons still works while the overheat label is showing.
        Assert.Equal(1, Play.Get<weapons>("weapons").curWeapon);

        // Three seconds after releasing fire the overheat label is gone and the laser component is
        // enabled again.
        Assert.DoesNotContain("overheatImage", play.Do("release Fire1", "wait 3", "gui"));
        Assert.True(beam.enabled);
        play.Do("axis Mouse ScrollWheel 1", "wait 0.02", "axis Mouse ScrollWheel 0");
        Assert.Equal(2, Play.Get<weapons>("weapons").curWeapon);
    }

    [Fact]
    public void PlasmaBallsTurnTowardAnEnemyTheyPass()
    {
        var play = Play.Level1();
        var enemy = Play.Get<basicEnemy>("basicEnemy");
        play.Do("axis WeaponChange -1", "press WeaponChange", "wait 0.02", "release WeaponChange", "axis WeaponChange 0");
        play.Do("axis Mouse X 8", "wait 1", "axis Mouse X 0", "press Fire1", "wait 0.02", "release Fire1");
        var homed = false;
        for (var i = 0; i < 100 && !homed; i++)
        {
            play.Do("wait 0.02");
            // The null-conditional skips objects without a plasmaBall component, so only balls
            // whose target is the enemy count.
            homed = Engine.Objects.Any(g => g.GetComponent<plasmaBall>()?.target == enemy.transform);
        }
        Assert.True(homed);
        play.Do("wait 1");
        // The homing ball's hit takes the enemy from 100 to 60 here.
        Assert.Equal(60, enemy.health);
    }
}
