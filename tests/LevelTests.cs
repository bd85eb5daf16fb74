/*
 * Covers the end of a level. The last enemy down hides the ship and starts a cutscene and shop,
 * and the bonus cash is paid. The next level restores the ship at full health, and the shop buys
 * only the upgrades that the cash covers, saving the result on leaving.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LastEnemyDownLeadsThroughCutsceneAndShopToTheNextLevel()
    {
        var play = Play.Level1();
        var handler = Play.Get<level>("LevelHandler");
        Assert.Equal((2, 100), (handler.enemys, handler.bonusCash));
        var ship = Play.Get<spaceship>("spaceship");
        play.Do("axis Vertical 1", "press Fire1", "wait 1", "axis Vertical 0");
        while (handler.enemys > 0)
            play.Do("wait 0.1");

        Assert.False(ship.gameObject.active);
        Assert.False(Play.Get<weapons>("weapons").enabled);
        Assert.NotNull(Play.Get<aniHandler>("ship"));
        // The shop's cash equals the handler's bonusCash of 100, since level 1 starts from a fresh
        // save.
        Assert.Equal(100, Play.Get<shop>("masterGameObject").cash);
        Assert.DoesNotContain("menuTex", play.Gui());
        Assert.Contains("Label 175 80 400 300 menuTex", play.Do("release Fire1", "wait 3.1", "gui"));

        // The next scene loads between 1.5 and 2.1 seconds after the click at 450 150.
        Assert.DoesNotContain("scene", play.Do("click 450 150", "wait 1.5"));
        Assert.Contains("scene: 2", play.Do("wait 0.6"));
        Assert.True(ship.gameObject.active);
        Assert.Equal(Vector3.zero, ship.transform.position);
        Assert.Equal((100f, 100f), (ship.health, ship.energy));
        Assert.True(Play.Get<weapons>("weapons").enabled);
        Assert.Equal(2, PlayerPrefs.GetInt("curLevel"));
    }

    [Fact]
    public void ShopSellsOnlyWhatTheCashCovers()
    {
        var play = Play.Continue("curLevel=1 cash=1000 shipBatteryLevel=3 blasterLevel=1");
        play.ClearLevel();
        var shop = Play.Get<shop>("masterGameObject");
        // Clearing level 1 adds its 100 bonus to the saved 1000.
        Assert.Equal(1100, shop.cash);
        Assert.Contains("Label 381 335 160 40 800", play.Gui());

        var after = play.Do("click 480 340", "wait 0.04", "click 480 265", "wait 0.04", "click 200 375", "wait 0.04",
            "click 200 240", "wait 0.04", "click 200 305", "wait 0.04", "gui");
        Assert.Contains("Label 437 333 100 30 maxTex", after);
        Assert.Contains("Label 355 69 160 40 50", after);
        // The clicks end with the battery at its maximum 4, one health level and one blaster level
        // bought, and 50 cash left. The laser and plasma blaster stay at 0.
        Assert.Equal((4, 1, 2, 0, 0), (shop.shipBatteryLevel, shop.shipHealthLevel, shop.blasterLevel, shop.laserLevel, shop.plasmaBlasterLevel));
        var ship = Play.Get<spaceship>("spaceship");
        Assert.Equal((4, 1), (ship.energyLvl, ship.healthLvl));
        Assert.Equal(3, Play.Get<blaster>("blaster").level);
        Assert.Equal(0, Play.Get<laser>("laser").level);

        Assert.Contains("scene: 0", play.Do("click 550 190", "wait 0.04"));
        Assert.Equal(50, PlayerPrefs.GetInt("cash"));
        Assert.Equal(4, PlayerPrefs.GetInt("shipBatteryLevel"));
    }
}
