/*
 * Walks the main menu's paths: new game with and without a save, the tutorial prompt, continue,
 * level select with locked levels, replaying an earlier level, the bestiary, and a restart that
 * reads the prefs file back. Clicks are screen points inside the rectangles that the gui command
 * prints.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void WithoutSaveNewGameAsksForTheTutorialAndYesStartsIt()
    {
        var play = new Play();
        Assert.DoesNotContain("continueButton", play.Gui());
        // Without a save, new game opens the tutorial prompt, and yes loads scene 21 with its
        // tutor.
        Assert.Contains("Label 175 80 400 300 tutPopUp", play.Do("click 300 190", "wait 0.04", "gui"));
        Assert.Contains("scene: 21", play.Do("click 250 320", "wait 0.02"));
        Assert.Single(Engine.Objects, g => g.name == "masterGameObject");
        Assert.NotNull(Play.Get<tutor>("tutor"));
    }

    [Fact]
    public void WithSaveContinueLoadsTheSavedLevelAndNewGameAsksFirst()
    {
        var play = Play.Saved("curLevel=3 cash=500");
        Assert.Contains("Button 261 145 240 29 continueButton", play.Gui());
        // With a save, the click at 300 210 hits new game, one row below continue, and it first
        // asks for confirmation. The click at 450 320 dismisses the prompt back to the menu.
        Assert.Contains("Label 175 80 400 300 newPopUp", play.Do("click 300 210", "wait 0.04", "gui"));
        Assert.Contains("menuBox", play.Do("click 450 320", "wait 0.04", "gui"));

        play.Do("click 300 270", "wait 0.02");
        Assert.True(Play.Get<levelSelectMenuGUI>("Camera").enabled);
        Assert.False(Play.Get<mainMenuGUI>("Camera").enabled);
        // The backquote key turns the API debug mode on in the level select. After a click at 550
        // 95, a second backquote press turns it off again.
        play.Do("key `", "wait 0.02");
        Assert.True(Play.Get<KongregateAPI>("KongregateAPI").debugmode);
        play.Do("click 550 95", "wait 0.02", "key `", "wait 0.02");
        Assert.False(Play.Get<KongregateAPI>("KongregateAPI").debugmode);

        // Continue loads the saved level, scene 3, and the shop takes its cash from the save.
        Assert.Contains("scene: 3", play.Do("click 300 150", "wait 0.02"));
        Assert.Equal(500, Play.Get<shop>("masterGameObject").cash);
    }

    [Fact]
    public void NewGameOverASaveStartsLevelOneFromNothing()
    {
        var play = Play.Saved("curLevel=7 cash=900 blasterLevel=3");
        Assert.Contains("scene: 1", play.Do("click 300 210", "wait 0.02", "click 250 320", "wait 0.02"));
        // Confirming a new game over a save resets curLevel to 1, cash to 0 and the blaster to
        // level 1.
        Assert.Equal(1, PlayerPrefs.GetInt("curLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("cash"));
        Assert.Equal(1, Play.Get<blaster>("blaster").level);
    }

    [Fact]
    public void LevelSelectOpensLevelsUpToTheSavedOne()
    {
        var play = Play.Saved("curLevel=2");
        var levels = play.Do("click 300 270", "wait 0.02", "gui");
        Assert.Contains("Button 307 115 137 34 levelButton", levels);
        Assert.Contains("Button 483 115 137 34 levelButton", levels);
        Assert.Contains("Label 135 155 137 34 lockedImage", levels);
        // With curLevel 2, two level buttons are open and the other 18 slots show the locked
        // image. Clicking a locked slot loads nothing.
        Assert.Equal(18, levels.Split('\n').Count(l => l.EndsWith("lockedImage")));
        Assert.DoesNotContain("scene", play.Do("click 150 160", "wait 0.02"));
        Assert.Contains("scene: 2", play.Do("click 500 120", "wait 0.02"));
        Assert.Equal(2, PlayerPrefs.GetInt("curLevel"));

        play = Play.Saved("curLevel=2");
        // The first level button loads scene 21, the same scene that the tutorial prompt's yes
        // loads.
        Assert.Contains("scene: 21", play.Do("click 300 270", "wait 0.02", "click 150 120", "wait 0.02"));
    }

    [Fact]
    public void ReplayingAnEarlierLevelKeepsTheSavedOne()
    {
        var play = Play.Saved("curLevel=5");
        Assert.Contains("scene: 1", play.Do("click 300 270", "wait 0.02", "click 350 120", "wait 0.02"));
        // Picking the level that loads scene 1 from a save at level 5 leaves curLevel at 5.
        Assert.Equal(5, PlayerPrefs.GetInt("curLevel"));
    }

    [Fact]
    public void BestiaryShowsTheMonstersTheSavedLevelUnlocks()
    {
        var play = Play.Saved("curLevel=6");
        var page = play.Do("click 300 330", "wait 0.02", "gui");
        Assert.Contains("Button 125 165 169 29 exoButton", page);
        Assert.Contains("Button 125 210 169 29 iraButton", page);
        Assert.Contains("Label 125 255 169 29 questionButton", page);
        Assert.Contains("Label 125 345 169 29 questionButton", page);
        Assert.Contains("Label 300 95 200 200 cornImage", page);
        // Opening the bestiary moves the camera to z 190, and the page shows the first two
        // monsters as buttons while the rest stay question marks.
        Assert.Equal(190, Play.Get<Transform>("Camera").position.z);

        Assert.Contains("Label 300 95 200 200 iraImage", play.Do("click 150 220", "wait 0.04", "gui"));
        Assert.True(Play.Get<Transform>("ira").gameObject.active);
        Assert.False(Play.Get<Transform>("corn").gameObject.active);

        // The click at 150 95 leaves the bestiary. The camera returns to z 0, the main menu is
        // enabled again, and the monster models revert.
        play.Do("click 150 95", "wait 0.02");
        Assert.Equal(0, Play.Get<Transform>("Camera").position.z);
        Assert.True(Play.Get<mainMenuGUI>("Camera").enabled);
        Assert.True(Play.Get<Transform>("corn").gameObject.active);
        Assert.False(Play.Get<Transform>("ira").gameObject.active);
    }

    [Fact]
    public void ClearedLevelIsSavedAndARestartContinuesFromIt()
    {
        var play = Play.Saved("");
        play.Do("click 300 190", "wait 0.02", "click 450 320", "wait 0.04");
        play.ClearLevel();
        Assert.Contains("scene: 2", play.Do("click 450 150", "wait 2.1"));

        // A new Play on the same prefs file acts as a restart, so the cleared level is read back
        // from disk.
        play = new Play(Play.PrefsFile);
        Assert.Contains("continueButton", play.Gui());
        var levels = play.Do("click 300 270", "wait 0.02", "gui");
        Assert.Contains("Label 546 120 137 34 2", levels);
        Assert.Contains("Label 135 155 137 34 lockedImage", levels);
        Assert.Contains("scene: 2", play.Do("click 550 95", "wait 0.02", "click 300 150", "wait 0.02"));
    }
}
