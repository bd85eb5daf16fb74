/*
 * Continues at level 10 and checks the radar. Four enemies in range draw as blips, and after the
 * ship turns 90 degrees a blip's screen position rotates about the radar's middle.
 */
using System.Linq;
using Xunit;

public class RadarTests
{
    static string[] Blips(Play play) => play.Gui().Split('\n').Where(l => l.EndsWith("blipChasing")).ToArray();

    [Fact]
    public void EnemiesInRangeShowAsBlipsTurnedWithTheShip()
    {
        var play = Play.Continue("curLevel=10");
        Assert.Contains("DrawTexture 0 390 110 70 radarBG", play.Gui());
        var blips = Blips(play);
        Assert.Equal(4, blips.Length);
        Assert.Contains("DrawTexture 55 412.03 4 4 blipChasing", blips);
        Assert.Contains("DrawTexture 55 394.02 4 4 blipChasing", blips);

        play.Do("axis Mouse X 90", "wait 1", "axis Mouse X 0");
        Assert.Contains("DrawTexture 44.53 424 4 4 blipChasing", Blips(play));
    }
}
