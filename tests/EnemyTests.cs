/*
 * Checks enemy behaviour in flight levels: the basic enemy that closes in, shoots and dies once,
 * ramming damage, the dreadnoght's chase range and spread volley, and a nest's spawns counted by
 * the level handler.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
    [Fact]
    public void EnemyClosesInShootsTheShipAndDiesOnceLeavingAnExplosion()
    {
        var play = Play.Level1();
        var handler = Play.Get<level>("LevelHandler");
        var first = Play.Get<basicEnemy>("basicEnemy");
        play.Do("press Fire1");
        // Waits in 0.1-second steps, at most 60, until first converts to false, which the test
        // takes as the enemy being gone.
        for (var i = 0; i < 60 && first; i++)
            play.Do("wait 0.1");
        play.Do("release Fire1", "wait 0.02");
        Assert.Equal(1, handler.enemys);
        Assert.NotNull(Play.Get<Transform>("explosion(Clone)"));

        var shooter = Play.Get<Transform>("basicEnemy");
        var z = shooter.position.z;
        var ship = Play.Get<spaceship>("spaceship");
        // Waits in quarter-second steps until health leaves its starting 100, for at most 10
        // seconds.
        for (var i = 0; i < 40 && ship.health == 100; i++)
            play.Do("wait 0.25");
        Assert.InRange(ship.health, 1, 90);
        Assert.True(shooter.position.z < z);
        // The health bar width is 1.5 per point lost. For example, health 80 gives a width of 30.
        Assert.Contains("Box 546 35 " + (1.5f * (100 - ship.health)).ToString(CultureInfo.InvariantCulture) + " 20 healthTex", play.Do("wait 0.02", "gui"));
    }

    [Fact]
    public void RammingRocksStingersAndSpikesHurtsTheShip()
    {
        var play = Play.Continue("curLevel=6");
        var ship = Play.Get<spaceship>("spaceship");
        // The large health keeps the ship alive through every collision, so each hit reads as an
        // exact difference: 500 for the asteroid and 100 for the stinger.
        ship.health = 100000;
        ship.transform.position = Play.Get<Transform>("asteroid").position - new Vector3(0, 0, 4);
        play.Do("wait 0.02");
        Assert.Equal(99500, ship.health);

        var stinger = Play.Get<sting>("irachanius");
        ship.transform.position = stinger.transform.position - new Vector3(0, 0, 3);
        play.Do("wait 0.04");
        Assert.Equal(99400, ship.health);
        Assert.True(stinger.audio.isPlaying);
        Assert.True(stinger.animator.animation["irachaniusAttack"].time > 0);

        ship.transform.position = Play.Get<Transform>("spike").position;
        play.Do("wait 0.02");
        Assert.Equal(99400 - 100 - 100 - 100 - 10000, ship.health);
        Play.Get<Transform>("spike").SendMessage("ApplyDamage", 50f);
        Assert.Equal(250, Play.Get<dreadnoght>("dreadnoght").health);
    }

    [Fact]
    public void DreadnoghtChasesWithinSeeDistanceAndSpreadsItsVolley()
    {
        var play = Play.Continue("curLevel=3");
        var ai = Play.Get<EnemyAI>("dreadnoght");
        var ship = Play.Get<spaceship>("spaceship").transform;
        play.Do("wait 0.02");
        Assert.False(ai.isChasing);
        // At 49 units away the chase starts, and at 51 it stops, so the see distance lies between
        // them.
        ship.position = ai.transform.position - new Vector3(0, 0, 49);
        play.Do("wait 0.02");
        Assert.True(ai.isChasing);
        ship.position = ai.transform.position - new Vector3(0, 0, 51);
        play.Do("wait 0.02");
        Assert.False(ai.isChasing);

        ship.position = new Vector3(0, 0, -200);
        // Counts enemy plasma balls within 15 units of the dreadnoght, which are the ones just
        // fired. The ship is parked far away first, so the chase is over.
        int Near() => Engine.Objects.Count(g => g.name == "badPlasmaBall(Clone)" && Vector3.Distance(g.transform.position, ai.transform.position) < 15);
        play.Do("wait 5.1");
        Assert.Equal(1, Near());
        play.Do("wait 0.6");
        Assert.Equal(0, Near());
        play.Do("wait 0.65");
        Assert.Equal(1, Near());
    }

    [Fact]
    public void NestRegistersAndSpawnsAtItsSpawnTimes()
    {
        var play = Play.Continue("curLevel=10");
        var handler = Play.Get<level>("LevelHandler");
        // The level starts with 5 enemies counted. The nest adds one at about 1.1 seconds and
        // another about 7.1 seconds in.
        Assert.Equal(5, handler.enemys);
        play.Do("wait 1.1");
        Assert.Equal(6, handler.enemys);
        Assert.NotNull(Play.Get<basicEnemy>("basicEnemy(Clone)"));
        play.Do("wait 5.9");
        Assert.Equal(6, handler.enemys);
        play.Do("wait 0.2");
        Assert.Equal(7, handler.enemys);
    }
}
