using UnityEngine;
using Xunit;

public class FlightTests
{
    [Fact]
    public void EscapeFreezesTheLevelUntilResume()
    {
        var play = Play.Level1();
        var enemy = Play.Get<Transform>("basicEnemy");
        play.Do("key escape", "wait 0.02");
        var z = enemy.position.z;
        Assert.Contains("Label 175 80 400 300 pauseBox", play.Do("wait 1", "gui"));
        Assert.Equal(z, enemy.position.z);
        Assert.True(Play.Get<weapons>("weapons").paused);

        play.Do("click 380 200", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Get<spaceship>("spaceship").paused);
        Assert.False(Play.Get<weapons>("weapons").paused);
        Assert.True(enemy.position.z < z - 4);
    }
}
