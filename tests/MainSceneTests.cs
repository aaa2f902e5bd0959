/*
 * Checks the chapter map opened by Play.Map on saved progress. Stage fetches a stage's button
 * object through MainUIManager.buttonSet and ButtonManager.Btn. MapX is the sliding map's x, and
 * each page lies 8.4 units further left, so chapter 2 rests at -8.4 and chapter 3 at -16.8. Paging
 * stores the shown chapter in CurrentChapter.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The chapter map, opened from the Start scene on saved progress. Stage k's button (and stop
// point) on a shown page: (-3.2 + 1.6 (k - 1), -2) for 1-5, (3.2 - 1.6 (k - 6), 1) for 6-10; the
// lock at (0, -0.5); (3, -0.5) is bare background.
public class MainSceneTests
{
    static Sprite Sprite(string name) { return Play.Find<SpriteRenderer>(name).sprite; }
    static GameObject Stage(int chapter, int stage)
    {
        return Play.Find<MainUIManager>("MainManager").buttonSet[chapter - 1].GetComponent<ButtonManager>().Btn[stage - 1];
    }
    static float MapX { get { return GameObject.Find("MapController").transform.position.x; } }

    [Fact]
    public void MapShowsTheSavedProgress()
    {
        // A stored 2 gives stage 1-5 the skipBtn sprite. In chapter 2, cleared stages show
        // stageBtn, the reached one shows nextBtn and later ones show unClearBtn.
        using var play = Play.Map(2, 4, "Chapter1St5\t2");
        Assert.Equal("markerClear", Sprite("Marker1").name);
        Assert.Equal("markerPlayerPos", Sprite("Marker3").name);
        Assert.Equal("markerUnClear", Sprite("Marker5").name);
        Assert.Null(GameObject.Find("Lock2"));
        Assert.NotNull(GameObject.Find("Lock3"));
        Assert.Equal("skipBtn", Stage(1, 5).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("stageBtn", Stage(2, 3).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("nextBtn", Stage(2, 4).GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("unClearBtn", Stage(2, 5).GetComponent<SpriteRenderer>().sprite.name);
        // The pointer stands over stage 4, at x = -3.2 + 1.6 × 3 = 1.6.
        var pointer = GameObject.Find("StagePointer").transform.position;
        Assert.Equal(1.6f, pointer.x, 3);
        Assert.InRange(pointer.y, -1.2f, -0.8f);
        var player = GameObject.Find("Player").transform;
        Assert.Equal(new Vector3(1.6f, -2, 0), player.position);
        Assert.Equal("Chapter2", player.parent.name);
    }

    [Fact]
    public void PageButtonsAndALongDragSlideTheMap()
    {
        using var play = Play.Map(2, 4);
        // A second Next right after the first is refused, and a second later the map rests on
        // chapter 3.
        Assert.Contains("NextButton: not interactable", play.Do("click NextButton", "click NextButton"));
        play.Do("wait 1");
        Assert.Equal(-16.8f, MapX, 3);
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentChapter"));
        // A two-unit drag to the right pages back to chapter 2.
        play.Do("press -3 -0.5", "move -1 -0.5", "release -1 -0.5", "wait 1");
        Assert.Equal(-8.4f, MapX, 3);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentChapter"));
    }

    [Fact]
    public void ADragShorterThanHalfAUnitSnapsBack()
    {
        using var play = Play.Map(2, 4);
        // A 0.3-unit drag moves the map off its rest, and within a second it slides back.
        play.Do("press 3 -0.5", "move 2.7 -0.5", "release 2.7 -0.5");
        Assert.NotEqual(-8.4f, MapX, 3);
        play.Do("wait 1");
        Assert.Equal(-8.4f, MapX, 3);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentChapter"));
    }

    [Fact]
    public void ADragThatCouldNotPageIsForgottenOnRelease()
    {
        using var play = Play.Map(1, 2);
        // Chapter 1 has no page to its left. After paging on by button, a tap on stage 6's spot
        // (3.2, 1) must leave CurrentChapter at 2.
        play.Do("press 0 -0.5", "move 3 -0.5", "release 3 -0.5", "wait 1", "click NextButton", "wait 1");
        play.Do("tap 3.2 1", "wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentChapter"));
    }

    [Fact]
    public void TappingAReachedStageOpensTheGame()
    {
        using var play = Play.Map(1, 4);
        // (1.6, 1) is stage 7, past the reached stage 1-4, so nothing opens.
        Assert.DoesNotContain("loadingClose", play.Do("tap 1.6 1", "wait 1"));
        // A press that left the button, then a drag from beside it that ends on it, is no tap.
        Assert.DoesNotContain("loadingClose", play.Do("press -1.6 -2", "release 3 -0.5", "press -1.6 -1.2", "move -0.6 -2", "release -0.6 -2", "wait 1"));
        // (-1.6, -2) is stage 2. Tapping it loads Game with stage 1-2 saved as current.
        Assert.Contains("[anim] LoadingR: loadingClose", play.Do("tap -1.6 -2"));
        Assert.Contains("[scene] Game", play.Do("wait 1"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentChapter"));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentStage"));
    }

    [Fact]
    public void LocksFollowTheAdAndAFinishedAdUnlocksAndMovesOn()
    {
        // Chapter 2 is fully cleared and chapter 3's page is shown, with its lock at (0, -0.5).
        // With no ad ready, the lock shows lockedSprite and its collider is off.
        using var play = Play.Map(2, 11, "CurrentChapter\t3");
        play.Do("ad notready", "wait 5");
        Assert.Equal("lockedSprite", Sprite("Lock3").name);
        Assert.False(Play.Find<BoxCollider>("Lock3").enabled);
        // With an ad ready, a tapped lock plays it. A finished ad unlocks chapter 3 and moves
        // progress to stage 3-1.
        play.Do("ad finished", "wait 5");
        Assert.Equal("lockSprite", Sprite("Lock3").name);
        Assert.Contains("[ad] rewardedVideo: Finished", play.Do("tap 0 -0.5"));
        Assert.Null(GameObject.Find("Lock3"));
        Assert.Equal(1, PlayerPrefs.GetInt("ChapterOn3"));
        Assert.Equal(3, PlayerPrefs.GetInt("FinalChapter"));
        Assert.Equal(1, PlayerPrefs.GetInt("FinalStage"));
        Assert.Equal(1, PlayerPrefs.GetInt("Chapter3St1"));
    }

    [Fact]
    public void UnlockingAfterAnUnfinishedChapterKeepsProgress()
    {
        using var play = Play.Map(2, 7, "CurrentChapter\t3");
        // At stage 2-7 the unlock leaves FinalChapter and FinalStage where they were.
        play.Do("tap 0 -0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("ChapterOn3"));
        Assert.Equal(2, PlayerPrefs.GetInt("FinalChapter"));
        Assert.Equal(7, PlayerPrefs.GetInt("FinalStage"));
    }

    [Theory]
    [InlineData(4, 0f, -2f, 1.6f, -2f, 4)]
    [InlineData(11, -3.2f, 1f, -1.6f, 2.6f, 7.5f)]
    public void AfterAClearThePlayerWalksToTheReachedStage(int stage, float x0, float y0, float x1, float y1, float seconds)
    {
        // The walk starts on the previous stage's button and ends on the reached one. For stage 4
        // it goes from (0, -2) to (1.6, -2). For stage 11 it goes from stage 10's (-3.2, 1) to
        // (-1.6, 2.6).
        using var play = Play.Map(2, stage, "PlayerMoveOn\t1");
        var player = GameObject.Find("Player").transform;
        Assert.Equal(new Vector3(x0, y0, 0), player.position);
        play.Do("wait " + seconds);
        Assert.Equal(new Vector3(x1, y1, 0), player.position);
        Assert.Equal("Chapter2", player.parent.name);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerMoveOn"));
    }

    [Fact]
    public void AWalkPendingWhileAnotherChapterWasViewedRunsOnTheReachedOne()
    {
        using var play = Play.Map(2, 4, "CurrentChapter\t1", "PlayerMoveOn\t1");
        // The pending walk runs on chapter 2, though chapter 1 was shown, and ends on stage 4.
        play.Do("wait 5");
        Assert.Equal(new Vector3(1.6f, -2, 0), GameObject.Find("Player").transform.position);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentChapter"));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerMoveOn"));
    }

    [Fact]
    public void SoundTogglesPausePopupAndBackKey()
    {
        using var play = Play.Map(1, 1);
        // The toggles save 0 and mute both sources. The first Escape closes the popup, and the
        // second leaves for Start.
        play.Do("click PauseButton", "click BgmOnButton", "click SoundOnButton");
        Assert.NotNull(GameObject.Find("BgmOffButton"));
        Assert.Equal(0, PlayerPrefs.GetInt("BgmVolume"));
        Assert.Equal(0, PlayerPrefs.GetInt("EftVolume"));
        Assert.Equal(0f, SoundManager.Instance.bgmOutput.volume);
        Assert.Equal(0f, SoundManager.Instance.eftOutput.volume);
        play.Do("key Escape");
        Assert.Null(GameObject.Find("PausePopup"));
        Assert.Contains("[scene] Start", play.Do("key Escape"));
    }
}
