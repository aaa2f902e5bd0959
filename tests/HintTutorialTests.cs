/*
 * Checks hints and tutorials. A HintAdButton click plays a rewarded ad, and its result, set by the
 * "ad" command, decides whether the stage's saved path is replayed. A bought hint comes back
 * through HintOnButton after the stage is left and reopened. Pieces reads the x and z of every
 * laid Pointer(Clone).
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Hints (a rewarded ad, the saved path replayed from Resources/Xml/hint.xml) and tutorials.
// Stage 2-4's saved hint goes round by the switch: (0,0) up, right, down, then right to (6,0).
public class HintTutorialTests
{
    /// <summary>
    /// Assert.Equal compares element by element, so the pieces must be found in this order.
    /// </summary>
    static readonly (float, float)[] UpperRoad = { (0, 0), (0, 1), (1, 1), (2, 1), (2, 0), (3, 0), (4, 0), (5, 0), (6, 0) };

    static (float, float)[] Pieces()
    {
        return Host.Objects().Where(o => o.name == "Pointer(Clone)").Select(o => (o.transform.position.x, o.transform.position.z)).ToArray();
    }
    static bool Shown(string name) { return GameObject.Find(name) != null; }

    // Leaves the stage for the map and taps it again.
    static void Reload(Play play, string stageButton) { play.Do("click PauseButton", "click ExitButton", "wait 1.5", "tap " + stageButton, "wait 1.5"); }

    [Fact]
    public void FinishedAdGivesTheHintReplayedStepByStepBehindTheNoTouchPanel()
    {
        using var play = Play.Game(2, 4);
        // The hint popup pauses time. A finished ad closes it, restores time, saves
        // Chapter2St4Hint and starts the replay.
        play.Do("click HintButton");
        Assert.True(Shown("HintPopup"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("[ad] rewardedVideo: Finished", play.Do("click HintAdButton", "wait 0.1"));
        Assert.False(Shown("HintPopup"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("Chapter2St4Hint"));
        Assert.True(Shown("HintOnButton"));
        Assert.True(Shown("NoTouchPanel"));
        // A tenth of a second in, the replay is part way and NoTouchPanel blocks drags, so this
        // drag leaves only the hint's pieces.
        Assert.InRange(Pieces().Length, 1, UpperRoad.Length - 1);
        play.Draw(0, 0, 1, 0, 2, 0);
        play.Do("wait 0.5");
        Assert.False(Shown("NoTouchPanel"));
        Assert.Equal(UpperRoad, Pieces());

        // (1.6, -2) is stage 4's button, from -3.2 + 1.6 × 3. After reopening, HintOnButton
        // replays the hint without another ad.
        Reload(play, "1.6 -2");
        Assert.False(Shown("HintButton"));
        play.Do("click HintOnButton", "wait 0.5");
        Assert.Equal(UpperRoad, Pieces());
    }

    [Fact]
    public void StageOnTheDefaultLayoutHasAHintThatClearsIt()
    {
        // Stage 7-6 uses default.txt. Its hint is the straight path to (3, 0), which clears the
        // stage.
        using var play = Play.Game(7, 6);
        play.Do("click HintButton", "click HintAdButton", "wait 1");
        Assert.Equal(new (float, float)[] { (0, 0), (1, 0), (2, 0), (3, 0) }, Pieces());
        play.Do("click StartButton", "wait 8");
        Assert.True(Play.Find<GamePlayManager>("GameManager").clear);
    }

    [Fact]
    public void SkippedAdGivesNoHint()
    {
        using var play = Play.Game(2, 4);
        // With the ad skipped, the popup stays, nothing is saved or drawn, and HintOnButton stays
        // hidden.
        Assert.Contains("[ad] rewardedVideo: Skipped", play.Do("ad skipped", "click HintButton", "click HintAdButton", "wait 0.5"));
        Assert.True(Shown("HintPopup"));
        Assert.Equal(0, PlayerPrefs.GetInt("Chapter2St4Hint"));
        Assert.Empty(Pieces());
        Assert.False(Shown("HintOnButton"));
    }

    [Fact]
    public void SavedPathIsWhatTheNextReplayDraws()
    {
        // The save writes into a temporary copy of hint.xml found through Application.dataPath.
        // The finally block points dataPath back to the shipped folder.
        string shipped = Application.dataPath, dir = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(dir, "Resources", "Xml"));
        File.Copy(Path.Combine(shipped, "Resources", "Xml", "hint.xml"), Path.Combine(dir, "Resources", "Xml", "hint.xml"));
        Application.dataPath = dir;
        try
        {
            using var play = Play.Game(2, 4, "Chapter2St4Hint\t1");
            play.Draw(0, 0, 1, 0, 2, 0, 3, 0, 4, 0);
            // After the save and the tap on (0, 0), no pieces are left. The next replay draws the
            // newly saved path to (4, 0).
            play.Do("click SaveHintButton", "tap 0 0");
            Assert.Empty(Pieces());
            Reload(play, "1.6 -2");
            play.Do("click HintOnButton", "wait 0.5");
            Assert.Equal(new (float, float)[] { (0, 0), (1, 0), (2, 0), (3, 0), (4, 0) }, Pieces());
        }
        finally
        {
            Application.dataPath = shipped;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void ListedStageLoopsItsOwnTutorialUntilClosedAndTheFingerShowsWhileAPathWaits()
    {
        using var play = Play.Stage(1, 1);
        Assert.Equal("ch1St1Tutorial", Host.Objects().Single(o => o.name.EndsWith("Tutorial")).name);
        // Sixty samples taken 0.1 s apart cover six seconds, and all seven frames must appear.
        // Sorting them as strings works only because each frame number is a single digit.
        var seen = Enumerable.Range(0, 60).Select(i =>
        {
            play.Do("wait 0.1");
            return Host.Objects().Single(o => o.name.Contains("Frame")).name;
        }).ToList();
        Assert.Equal(Enumerable.Range(0, 7).Select(i => "ch1St1Frame" + i), seen.Distinct().OrderBy(n => n));
        // Frame0 must come back after the first Frame6, so the animation loops.
        Assert.True(seen.IndexOf("ch1St1Frame0", seen.IndexOf("ch1St1Frame6")) > 0);
        Assert.False(Shown("Finger"));
        play.Do("click TutorialCloseButton");
        Assert.False(Shown("TutorialPopup"));

        // The finger shows once a path is drawn and hides once the round starts.
        play.Draw(0, 0, 1, 0, 2, 0, 3, 0, 4, 0, 4, 1, 4, 2);
        Assert.True(Shown("Finger"));
        play.Do("click StartButton", "wait 0.1");
        Assert.False(Shown("Finger"));
    }

    [Fact]
    public void UnlistedStageKeepsTheTutorialClosed()
    {
        // Stage 2-1 opens with no tutorial, and a drawn path brings no finger.
        using var play = Play.Stage(2, 1);
        Assert.False(Shown("TutorialPopup"));
        play.Draw(0, 0, 1, 0);
        Assert.False(Shown("Finger"));
    }
}
