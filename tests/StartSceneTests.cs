/*
 * Checks start-scene behaviour by scripting clicks, key presses and waits through a Play harness,
 * then asserting on the logged output and stored PlayerPrefs; constructor arguments supply
 * tab-separated saved prefs.
 */
using UnityEngine;
using Xunit;

public class StartSceneTests
{
    [Fact]
    public void FirstLaunchSeedsProgressAndStartButtonOpensTheMap()
    {
        using var play = new Play();
        string said = play.Do("click StartButton");
        Assert.Contains("[music] mainBgm", play.All);
        Assert.Contains("[sound] eft_UI_button", said);
        Assert.Contains("[scene] Main", said);
        Assert.Equal(1, PlayerPrefs.GetInt("ChapterOn1"));
        Assert.Equal(0, PlayerPrefs.GetInt("ChapterOn2"));
        Assert.Equal(1, PlayerPrefs.GetInt("Chapter1St1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Chapter3St4"));
        Assert.Equal(1, PlayerPrefs.GetInt("FinalStage"));
    }

    [Fact]
    public void SavedProgressIsNotSeededAgain()
    {
        // FirstStart is already saved, so seeding is expected to be skipped, leaving FinalStage at
        // 7 and no chapter keys.
        using var play = new Play("FirstStart\t1", "FinalStage\t7", "SkipTime\t5/30/2000 12:03:14 PM");
        play.Do("wait 0.1");
        Assert.Equal(7, PlayerPrefs.GetInt("FinalStage"));
        Assert.False(PlayerPrefs.HasKey("Chapter1St1"));
    }

    [Fact]
    public void BackKeyQuitsOnlyOnASecondPressWithinThreeSeconds()
    {
        using var play = new Play();
        Assert.Contains("[anim] ExitHint: ExitAnimation", play.Do("key Escape"));
        // Four seconds outlasts the three-second window, so the next press only shows the hint
        // again.
        play.Do("wait 4");
        Assert.False(Host.quit);
        Assert.Contains("[anim] ExitHint: ExitAnimation", play.Do("key Escape"));
        // One second after the hint is inside the window, so this press quits.
        play.Do("wait 1", "key Escape");
        Assert.True(Host.quit);
        Assert.Contains("[quit]", play.All);
    }
}
