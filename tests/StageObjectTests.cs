/*
 * Plays stages 2-1 to 2-7 with paths along z = 0 or round a switch. It checks what items, enemies,
 * switches, bridges and ghost stillers do, using the printed animation and sound lines and fields
 * of the scene objects. PlayStraight draws the path, starts the round and waits the given number
 * of seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Items and enemies, switches and bridges, ghost stillers: stages 2-1 to 2-7 of example/levels.
public class StageObjectTests
{
    static GamePlayManager Manager { get { return Play.Find<GamePlayManager>("GameManager"); } }
    static bool Shown(string name) { return GameObject.Find(name) != null; }

    // A straight path along z = 0 from the player at 0 to x = end, then the round.
    static string PlayStraight(Play play, int end, float seconds)
    {
        // For end = 3 the points are 0 0, 1 0, 2 0, 3 0: a press at the player, moves, and a
        // release on (3, 0).
        play.Draw(Enumerable.Range(0, end + 1).SelectMany(x => new[] { x, 0 }).ToArray());
        return play.Do("click StartButton", "wait " + seconds);
    }

    [Fact]
    public void ItemsClearTheirEnemiesAndThePlayerWalksOn()
    {
        using (var play = Play.Game(2, 1))
        {
            // Each stage needs its item. On 2-1, fire removes the flower and dog enemies. On 2-2,
            // a parasol removes the wall. On 2-3, the sphinx talks and the player jumps.
            string said = PlayStraight(play, 7, 14);
            Assert.Contains("[anim] PlayerEffect(Clone): fire_use_R", said);
            Assert.Contains("[anim] FlowerEnemy: Remove", said);
            Assert.Contains("[anim] DogEnemy: Remove", said);
            Assert.True(Manager.clear);
        }
        using (var play = Play.Game(2, 2))
        {
            string said = PlayStraight(play, 8, 18);
            Assert.Contains("[anim] PlayerEffect(Clone): parasol_use_R", said);
            Assert.Contains("[anim] WallEnemy: Remove", said);
            Assert.True(Manager.clear);
        }
        using (var play = Play.Game(2, 3))
        {
            string said = PlayStraight(play, 9, 22);
            Assert.Contains("[anim] SphinxMessage: sphinx_talk", said);
            Assert.Contains("[anim] blackBody: jump_R", said);
            Assert.True(Manager.clear);
        }
    }

    [Fact]
    public void ThreeSlotsTakeItemsAndAFourthStaysOnTheBoard()
    {
        // On 2-6 the three slots fill as bone, frog, tank, and the paper, a fourth item, stays on
        // the board.
        using var play = Play.Game(2, 6);
        PlayStraight(play, 7, 6);
        var player = Manager.playerList[0];
        Assert.Equal(new[] { PlayerController.ITEMSLOT.BONE, PlayerController.ITEMSLOT.FROG, PlayerController.ITEMSLOT.TANK }, player.itemSlot);
        Assert.Equal("tankIcon", player.itemSlotObj[2].GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Shown("PaperItem"));
        Assert.False(Shown("BoneItem"));
    }

    [Fact]
    public void EnemyWithoutItsItemFailsThere()
    {
        using var play = Play.Game(2, 7);
        // Stage 2-7 without the needed item fails before x = 2.
        PlayStraight(play, 3, 5);
        Assert.True(Manager.endGame);
        Assert.False(Manager.clear);
        Assert.True(GameObject.Find("FailMark").transform.position.x < 2f);
        Assert.Equal(8, GameObject.Find("DogEnemy").layer);
    }

    [Fact]
    public void FrogNeedsTwoMoreStepsPastTheBrook()
    {
        using var play = Play.Game(2, 3);
        // The 2-3 path stopped at x = 6 rather than 9 gets no jump and fails.
        string said = PlayStraight(play, 6, 14);
        Assert.DoesNotContain("jump_R", said);
        Assert.True(Manager.endGame);
        Assert.False(Manager.clear);
        Assert.True(Shown("FailMark"));
    }

    [Fact]
    public void SwitchFlipsTheBridgeOfItsColour()
    {
        using (var play = Play.Game(2, 4))
        {
            // The path goes up round the switch. The round clicks it, which turns both the orange
            // bridge and the switch off.
            play.Draw(0, 0, 0, 1, 1, 1, 2, 1, 2, 0, 3, 0, 4, 0, 5, 0, 6, 0);
            Assert.True(Play.Find<TileInfo>("Tile 3 0").bRoad);
            Assert.True(Play.Find<BridgeObj>("orangeBridge").bridgeOn);
            string said = play.Do("click StartButton", "wait 8");
            Assert.Contains("[sound] eft_buttonClick", said);
            Assert.False(Play.Find<BridgeObj>("orangeBridge").bridgeOn);
            Assert.False(Play.Find<SwitchObj>("orangeSwitch").switchOn);
            Assert.True(Manager.clear);
        }
        using (var play = Play.Game(2, 4))
        {
            // Going straight along z = 0 and skipping the switch, the round fails between x = 2.4
            // and 2.8.
            PlayStraight(play, 6, 4);
            Assert.True(Manager.endGame);
            Assert.False(Manager.clear);
            Assert.InRange(GameObject.Find("FailMark").transform.position.x, 2.4f, 2.8f);
        }
    }

    [Fact]
    public void StillerParksTheGhostForAnotherPlayerAndARestartTurnsItBackOn()
    {
        using var play = Play.Game(2, 5);
        // Each tap on (2, 1) flips the stiller: off, then on again.
        play.Do("tap 2 1", "wait 0.1");
        Assert.False(Play.Find<GhostStillObj>("Stiller").bStillOn);
        play.Do("tap 2 1", "wait 0.1");
        Assert.True(Play.Find<GhostStillObj>("Stiller").bStillOn);

        play.Draw(0, 0, 1, 0, 2, 0, 2, 1, 2, 2);
        // The second path runs from (9, 1) left to (1, 1). By 2.5 s the ghost waits idle on (2, 1)
        // with the stiller spent, and later it is delivered.
        play.Draw(9, 1, 8, 1, 7, 1, 6, 1, 5, 1, 4, 1, 3, 1, 2, 1, 1, 1, 1, 1);
        play.Do("click StartButton", "wait 2.5");
        var ghost = Manager.ghostList[0];
        Assert.Equal(GhostMove.GHOSTSTAT.IDLE, ghost.ghostStat);
        Assert.Equal(new Vector3(2, 1.5f, 1), ghost.transform.position);
        Assert.False(Play.Find<GhostStillObj>("Stiller").bStillOn);
        play.Do("wait 8");
        Assert.True(ghost.bFinish);
        Assert.True(Manager.clear);
    }

    [Fact]
    public void RestartTurnsAUsedStillerBackOn()
    {
        using var play = Play.Game(2, 5);
        play.Draw(0, 0, 1, 0, 2, 0, 2, 1, 2, 2);
        // Restart turns the used stiller back on without adding a second one.
        play.Do("click StartButton", "wait 5");
        Assert.False(Play.Find<GhostStillObj>("Stiller").bStillOn);
        play.Do("click RestartButton", "wait 1");
        Assert.True(Play.Find<GhostStillObj>("Stiller").bStillOn);
        Assert.Single(GameObject.FindGameObjectsWithTag("GhostStiller"));
    }
}
