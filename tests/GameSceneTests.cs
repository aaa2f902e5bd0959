/*
 * Drives the Game scene through Play. Play.Game writes saved progress, taps the stage on the map
 * and closes any tutorial. Draw lays a path as a press, moves and a release at board x z points.
 * The tests then click, wait and check scene objects found by name, along with the "[sound]",
 * "[anim]" and "[scene]" lines that Do returns. A board point (x, z) puts a player or ghost at (x,
 * 1.5, z).
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The Game scene, opened from the map. Stages: example/levels/C-S.txt (default.txt for the rest).
public class GameSceneTests
{
    static GamePlayManager Manager { get { return Play.Find<GamePlayManager>("GameManager"); } }
    /// <summary>
    /// Each colour's path sits on the object named colour + "Pointers". Its pointerList has one
    /// piece per board point, the start included.
    /// </summary>
    static PointerManager Line(string colour) { return Play.Find<PointerManager>(colour + "Pointers"); }
    static string Sprite(string name) { return Play.Find<SpriteRenderer>(name).sprite.name; }
    static bool Shown(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void SavedStageIsPutOnTheBoard()
    {
        // Stage 1-2 has two players, with red on point (0, 2). With no hint saved for the stage,
        // HintButton shows and HintOnButton does not.
        using (var play = Play.Game(1, 2))
        {
            Assert.Equal(2, Manager.playerList.Count);
            Assert.Equal(new Vector3(0, 1.5f, 2), Line("red").player.transform.position);
            Assert.True(Play.Find<TileInfo>("Tile 3 2").bRoad);
            Assert.False(Play.Find<TileInfo>("Tile 1 1").bRoad);
            Assert.Equal("background1", Sprite("Background"));
            Assert.Equal("number2", Sprite("StageUnits"));
            Assert.True(Shown("HintButton"));
            Assert.False(Shown("HintOnButton"));
        }
        // The extra saved line owns the hint for stage 10-3, which swaps the two hint buttons.
        // Chapter 10 is shown as the digits 1 and 0.
        using (var play = Play.Game(10, 3, "Chapter10St3Hint\t1"))
        {
            Assert.Equal("background3", Sprite("Background"));
            Assert.Equal("number1", Sprite("ChapterTens"));
            Assert.Equal("number0", Sprite("ChapterUnits"));
            Assert.False(Shown("HintButton"));
            Assert.True(Shown("HintOnButton"));
        }
    }

    [Fact]
    public void PathsFollowTheRoadAndEachPlayerKeepsItsOwn()
    {
        using var play = Play.Game(1, 2);
        // A drag must start on the player's own point, (0, 0) for black, so one from (1, 0) adds
        // nothing.
        play.Draw(1, 0, 2, 0);
        Assert.Empty(Line("black").pointerList);
        // The move back to (2, 0) takes the step to (3, 0) off again. That leaves START plus a
        // RIGHT for each of (1, 0) and (2, 0).
        play.Draw(0, 0, 1, 0, 2, 0, 3, 0, 2, 0);
        Assert.Equal(new[] { PointerManager.LINESTAT.START, PointerManager.LINESTAT.RIGHT, PointerManager.LINESTAT.RIGHT },
            Line("black").lineStatList);
        play.Do("tap 1 0", "tap 1 0");
        Assert.Equal(2, Line("black").pointerList.Count);
        // Red's drag from its own point (0, 2) leaves black's two pieces alone.
        play.Draw(0, 2, 0, 1, 1, 2, 2, 2);
        Assert.Equal(3, Line("red").pointerList.Count);
        Assert.Equal(2, Line("black").pointerList.Count);
        Assert.Equal(1f, GameObject.Find("Dummy(Clone)").transform.position.x);
        // A press on nothing does nothing; a release on nothing ends the drag.
        Assert.DoesNotContain("[error]", play.Do("tap 10 10", "press 2 2", "move 3 2", "release 10 10", "move 2 2"));
        // The press on (2, 2), red's path end, resumed the drag, so the move to (3, 2) made a
        // fourth piece. The move after the release did nothing.
        Assert.Equal(4, Line("red").pointerList.Count);
        Assert.False(Line("red").dragOn);
    }

    [Fact]
    public void DeliveredGhostClearsTheStage()
    {
        using (var play = Play.Game(1, 1))
        {
            play.Draw(0, 0, 1, 0, 2, 0, 3, 0, 4, 0, 4, 1, 4, 2);
            // Half a second after Start, the first piece is hidden and the second turns dotted and
            // translucent.
            play.Do("click StartButton", "wait 0.5");
            var pieces = Line("black").pointerList;
            Assert.False(pieces[0].activeSelf);
            Assert.Equal("black_dot_lineTex", pieces[1].GetComponent<SpriteRenderer>().sprite.name);
            Assert.True(pieces[1].GetComponent<SpriteRenderer>().color.a < 1f);
            var ghost = Manager.ghostList[0];
            // At 1.5 s the ghost follows with three slots shown, and by 8.5 s the stage is
            // cleared.
            play.Do("wait 1");
            Assert.Equal(GhostMove.GHOSTSTAT.FOLLOW, ghost.ghostStat);
            Assert.Equal(3, GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == "GhostSlot(Clone)"));
            string said = play.Do("wait 7");
            Assert.True(Manager.clear);
            Assert.True(ghost.bFinish);
            Assert.Contains("[sound] eft_clearGame", said);
            Assert.Contains("[anim] blackGhost: ending", said);
            Assert.Equal("finishUpOpen", Sprite("blackFinish"));
            Assert.True(Shown("SuccessPopup"));
        }
        // The road comes back past the spot where the delivered ghost walked out: it stays there.
        using (var play = Play.Game(2, 8))
        {
            play.Draw(0, 0, 1, 0, 2, 0, 3, 0, 4, 0, 4, 1, 3, 1, 2, 1, 1, 1);
            string said = play.Do("click StartButton", "wait 8");
            Assert.True(Manager.clear);
            // A split gives one more part than there are matches, so 2 means eft_getGhost sounded
            // once, although the path crosses x = 2 twice.
            Assert.Equal(2, said.Split("eft_getGhost").Length);
            Assert.Equal(2f, Manager.ghostList[0].transform.position.x);
        }
    }

    [Fact]
    public void FinishWithoutGhostOrOfAnotherColourFails()
    {
        using var play = Play.Game(1, 3);
        // On stage 1-3 this path ends in a fail. After Restart, a path along z = 0 to the same end
        // fails too, and the ghost is left unfinished.
        play.Draw(0, 0, 0, -1, 1, -1, 2, -1);
        string said = play.Do("click StartButton", "wait 6");
        Assert.True(Manager.endGame);
        Assert.False(Manager.clear);
        Assert.Equal(new Vector3(2, 1.5f, -1.4f), GameObject.Find("FailMark").transform.position);
        Assert.True(Shown("FailPanel"));
        Assert.Contains("[anim] FailL: failAni", said);
        Assert.Contains("[anim] RestartButton: restartUpAni", said);

        play.Do("click RestartButton", "wait 1");
        Assert.False(Shown("FailMark"));
        play.Draw(0, 0, 1, 0, 2, 0, 2, -1);
        play.Do("click StartButton", "wait 6");
        Assert.True(Manager.endGame);
        Assert.False(Manager.ghostList[0].bFinish);
        Assert.True(Shown("FailMark"));
    }

    [Fact]
    public void QuickDoublesTheSpeedAndStartBringsItBack()
    {
        using var play = Play.Game(1, 1);
        play.Draw(0, 0, 1, 0, 2, 0);
        // Quick sets timeScale and the effect pitch to 2 and disables QuickButton. Clicking Start
        // again sets both back to 1.
        play.Do("click StartButton", "click QuickButton");
        Assert.Equal(2f, Time.timeScale);
        Assert.Equal(2f, SoundManager.Instance.eftOutput.pitch);
        Assert.Contains("QuickButton: not interactable", play.Do("click QuickButton"));
        play.Do("click StartButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, SoundManager.Instance.eftOutput.pitch);
    }

    [Fact]
    public void StopPutsTheStageBackAndItCanBePlayedAgain()
    {
        using var play = Play.Game(1, 2);
        play.Draw(0, 0, 1, 0, 2, 0, 3, 0);
        play.Do("click StartButton", "wait 1");
        var first = Manager.playerList[0];
        play.Do("click StopButton", "wait 0.5");
        // The running round's player must compare equal to null after Stop. Black's player is back
        // on (0, 0) with only its start piece.
        Assert.True(first == null);
        Assert.False(Manager.gameStart);
        Assert.Equal(new Vector3(0, 1.5f, 0), Line("black").player.transform.position);
        Assert.Single(Line("black").pointerList);
        Assert.True(Play.Find<TileInfo>("Tile 1 0").bRIGHT);
        // Started with only the start pieces left, the round ends as a fail.
        Assert.DoesNotContain("[error]", play.Do("click StartButton", "wait 1"));
        Assert.True(Manager.endGame);
        Assert.True(Shown("FailPanel"));
        play.Do("click RestartButton", "wait 0.5");
        // After Restart, black along z = 0 and red along z = 2 together clear the stage.
        play.Draw(0, 0, 1, 0, 2, 0, 3, 0);
        play.Draw(0, 2, 1, 2, 2, 2, 3, 2);
        play.Do("click StartButton", "wait 8");
        Assert.True(Manager.clear);
    }

    [Fact]
    public void ClosePutsTheStageBackWithoutSaving()
    {
        using var play = Play.Game(1, 1);
        play.Draw(0, 0, 1, 0, 2, 0, 3, 0, 4, 0, 4, 1, 4, 2);
        // Closing the popup stores nothing beyond what Play.Map wrote and puts the ghost back on
        // (2, 0), so the stage can be cleared again.
        play.Do("click StartButton", "wait 8", "click SuccessCloseButton", "wait 1");
        Assert.False(Shown("SuccessPopup"));
        Assert.Equal(1, PlayerPrefs.GetInt("Chapter1St1"));
        Assert.Equal(1, PlayerPrefs.GetInt("FinalStage"));
        Assert.True(Play.Find<UnityEngine.UI.Button>("PauseButton").interactable);
        Assert.Equal(new Vector3(2, 1.5f, 0), Manager.ghostList[0].transform.position);
        play.Draw(0, 0, 1, 0, 2, 0, 3, 0, 4, 0, 4, 1, 4, 2);
        play.Do("click StartButton", "wait 8");
        Assert.True(Manager.clear);
        Assert.True(Shown("SuccessPopup"));
    }

    [Theory]
    [InlineData("SuccessNextButton", "Game", 2, 2)]
    [InlineData("SuccessExitButton", "Main", 2, 2)]
    [InlineData("SuccessRestartButton", "Game", 1, 2)]
    public void SuccessButtonsSaveTheProgress(string button, string scene, int currentStage, int finalStage)
    {
        // Next and Exit make stage 2 current and reached (Chapter1St2 is 1, FinalStage is 2).
        // Restart keeps stage 1 current but still sets FinalStage to 2.
        using var play = Play.Game(1, 1);
        play.Draw(0, 0, 1, 0, 2, 0, 3, 0, 4, 0, 4, 1, 4, 2);
        play.Do("click StartButton", "wait 8");
        Assert.Contains("[scene] " + scene, play.Do("click " + button, "wait 1"));
        Assert.Equal(currentStage, PlayerPrefs.GetInt("CurrentStage"));
        Assert.Equal(finalStage, PlayerPrefs.GetInt("FinalStage"));
        Assert.Equal(1, PlayerPrefs.GetInt("Chapter1St" + currentStage));
    }

    [Fact]
    public void ClearingAChaptersLastStageGoesToTheMap()
    {
        // Clearing the last stage, 1-10, goes straight to the map and stores FinalStage 11, with
        // chapter 2 still locked.
        using var play = Play.Game(1, 10);
        play.Draw(0, 0, 1, 0, 2, 0, 3, 0);
        string said = play.Do("click StartButton", "wait 8");
        Assert.Contains("[scene] Main", said);
        Assert.Equal(11, PlayerPrefs.GetInt("FinalStage"));
        Assert.Equal(0, PlayerPrefs.GetInt("ChapterOn2"));
    }

    [Fact]
    public void PauseStopsTimeAndTheBackKeyClosesIt()
    {
        using var play = Play.Game(1, 1);
        // Pause sets timeScale to 0, and each Escape toggles the popup. Leaving without a clear
        // keeps PlayerMoveOn at 0.
        play.Do("click PauseButton");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Shown("PausePopup"));
        play.Do("key Escape");
        Assert.False(Shown("PausePopup"));
        Assert.Equal(1f, Time.timeScale);
        play.Do("key Escape");
        Assert.True(Shown("PausePopup"));
        Assert.Contains("[scene] Main", play.Do("click ExitButton", "wait 1"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerMoveOn"));
    }
}
