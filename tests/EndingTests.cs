/*
 * Kills the boss with the top-level laser and follows the ending by elapsed time. The win is
 * saved, the explosion starts and stops, the model and scene camera are removed, the credits
 * scroll 145 units, and the game returns to the menu.
 */
using UnityEngine;
using Xunit;

public class EndingTests
{
    [Fact]
    public void KillingTheBossSavesTheWinAndTheEndingRollsCreditsBackToTheMenu()
    {
        var play = Play.Continue("curLevel=20 laserLevel=4 cash=5");
        play.Do("axis Mouse ScrollWheel 1", "wait 0.02", "axis Mouse ScrollWheel 0", "press Fire1");
        var shown = "";
        // Fire1 stays held in waits of 0.1 seconds, at most 50 of them, until the log shows scene
        // 22 loading.
        for (var i = 0; i < 50 && !shown.Contains("scene: 22"); i++)
            shown += play.Do("wait 0.1");
        Assert.Contains("scene: 22", shown + play.Do("release Fire1"));
        // Cash goes from the saved 5 to 300005, so the kill adds 300000.
        Assert.Equal((20, 300005), (PlayerPrefs.GetInt("curLevel"), PlayerPrefs.GetInt("cash")));

        play.Do("wait 2.55");
        Assert.True(Play.Get<ParticleEmitter>("boom").emit);
        play.Do("wait 2.5");
        Assert.Null(GameObject.Find("symbiostellaModel"));
        play.Do("wait 1.5");
        Assert.False(Play.Get<ParticleEmitter>("boom").emit);
        play.Do("wait 12");
        Assert.Null(GameObject.Find("sceneCam"));
        Assert.False(GameObject.Find("credits"));
        play.Do("wait 1.6");
        var ship = GameObject.Find("ship");
        Assert.Equal(20, ship.transform.position.z);
        Assert.True(ship.animation["shop"].time > 0);
        Assert.True(GameObject.Find("credit3"));
        var credits = GameObject.Find("credits").transform;
        var z = credits.position.z;
        Assert.DoesNotContain("scene", play.Do("wait 29"));
        Assert.Equal(z - 145, credits.position.z, 0);
        Assert.Contains("scene: 0", play.Do("wait 1"));
    }
}
