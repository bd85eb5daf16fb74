/*
 * Drives a scripted session from menu clicks into the tutorial, then feeds movement, look, strafe,
 * turbo, fire and weapon-change input in turn. After each group it checks which step the tutor
 * component has reached. It also checks that step objects move forward and the first one is
 * destroyed. At the end the scene switches to level one, the weapons leave tutorial mode and the
 * crosshair label returns.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
    [Fact]
    public void FollowingEachPromptLeadsThroughTheStepsIntoLevelOne()
    {
        var play = new Play();
        play.Do("click 300 190", "wait 0.02", "click 250 320", "wait 0.04");
        // After the two clicks the GUI output has no crosshair label, which marks the session as
        // being in the tutorial rather than normal play.
        Assert.DoesNotContain("crosshairs", play.Gui());
        var tutor = Play.Get<tutor>("tutor");
        var first = tutor.steps[0];
        play.Do("axis Vertical 1", "wait 0.1", "axis Vertical 0");
        Assert.Equal(2, tutor.onStep);
        Assert.True(tutor.steps[1].gameObject.active);
        Assert.True(Play.Get<Transform>("text1").gameObject.active);
        Assert.InRange(tutor.steps[1].localPosition.z, 0.1f, 0.99f);
        Assert.Null(first.parent);
        play.Do("axis Mouse Y 1", "wait 0.1", "axis Mouse Y 0", "key d", "wait 3");
        Assert.Equal(4, tutor.onStep);
        // Unity's bool conversion treats a destroyed object as false, so this asserts the first
        // step object was destroyed.
        Assert.False(first);
        Assert.True(tutor.steps[1].localPosition.z < 0.1f);

        play.Do("press Horizontal", "wait 0.02", "release Horizontal", "wait 0.2", "press Horizontal", "wait 0.02", "release Horizontal");
        // Two strafe taps 0.2 seconds apart leave the step at 4; only the next tap plus a Turbo
        // press brings it to 6.
        Assert.Equal(4, tutor.onStep);
        play.Do("wait 0.02", "press Horizontal", "wait 0.02", "release Horizontal", "press Turbo", "wait 0.04", "release Turbo");
        Assert.Equal(6, tutor.onStep);
        play.Do("press Fire1", "wait 0.04", "release Fire1", "wait 11.9");
        Assert.Equal(7, tutor.onStep);
        play.Do("wait 0.2", "axis WeaponChange 1", "wait 0.02", "axis WeaponChange 0", "wait 5.9");
        Assert.Equal(9, tutor.onStep);
        Assert.True(Play.Get<weapons>("weapons").inTut);
        // No scene change shows after three more seconds, but one is reported 0.3 seconds later,
        // which pins the switch to a narrow window.
        Assert.DoesNotContain("scene", play.Do("wait 0.2", "wait 2.8"));
        Assert.Contains("scene: 1", play.Do("wait 0.3"));
        Assert.False(Play.Get<weapons>("weapons").inTut);
        Assert.Contains("crosshairs0", play.Gui());
    }
}
