/*
 * Drives the "road" scene through the GameTest helpers. Each test saves a level to PlayerPrefs,
 * opens the scene and scripts input with Play commands, which are clicks on named objects plus
 * frame waits. It then checks scene objects, private fields read with Field, animator triggers,
 * audio one-shots and saved prefs. Tests that open the scene a second time call Engine.Reset or
 * Engine.Quit first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoadTests : GameTest
{
    static Transform Player => Find("Player").transform;
    static Wallet Wallet => Singleton<GameManager>.Instance.wallet;

    /// <summary>
    /// Writes the level key first so the value is already saved when the scene opens.
    /// </summary>
    static void Open(int level)
    {
        PlayerPrefs.SetInt("Level", level);
        Program.Open("road");
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(12, 15)]
    public void LevelIsLaidOutFromTheSavedLevelTheSameWayEachTime(int level, int nodeCount)
    {
        Open(level);
        List<Transform> nodes = Field<List<Transform>>(Object.FindObjectOfType<LevelGenerator>(), "nodes");
        // Level 1 gives 2 nodes and level 12 gives 15; every layout ends on the finish, with
        // nodeCount - 2 coins and spinners, e.g. 13 of each for level 12.
        Assert.Equal(nodeCount, nodes.Count);
        Assert.Equal("Finish(Clone)", nodes.Last().name);
        Assert.Equal(nodeCount - 2, All("Coin(Clone)").Length);
        Assert.Equal(nodeCount - 2, All("Node spinner(Clone)").Length);
        Vector3[] first = nodes.Select(n => n.position).ToArray();

        // Reopening the same level must reproduce every node position exactly, so the layout
        // depends only on the saved level.
        Engine.Reset();
        Open(level);
        Assert.Equal(first, Field<List<Transform>>(Object.FindObjectOfType<LevelGenerator>(), "nodes").Select(n => n.position));
    }

    [Fact]
    public void HoldingMovesNodeToNodeWithAJumpAndAPressDuringTheJumpIsKept()
    {
        Open(4);
        Play("click Player BeginMovement", "wait 10", "click Player StopMovement", "wait 10");
        // Ten held frames and ten released ones leave the player 2 units from the origin, checked
        // to 3 decimals.
        Assert.Equal(2f, Player.position.magnitude, 3);

        // Holding 26 more frames lands exactly on the second node, fills progress to 1/3, and
        // fires Jump on the player and Activate on that node.
        Play("click Player BeginMovement", "wait 26");
        Transform node = Find("Node(Clone)#2").transform;
        Assert.Equal(node.position, Player.position);
        Assert.Equal(1 / 3f, Get<Image>("Progress").fillAmount);
        Assert.Contains("Jump", Get<Animator>("Player").triggers);
        Assert.Contains("Activate", node.GetComponent<Animator>().triggers);

        // A release and re-press sent during the jump still leave the player on the node after 30
        // frames, yet it has left within 40 more, so the new press was kept.
        Play("click Player StopMovement", "click Player BeginMovement", "wait 30");
        Assert.Equal(node.position, Player.position);
        Play("wait 40");
        Assert.NotEqual(node.position, Player.position);

        // A speed whose steps do not land on the node still stops there.
        Engine.Reset();
        Open(4);
        // With speed 11 the frame steps overshoot the node, so this checks that the move is
        // clamped to the node.
        Get<global::Player>("Player").Set("speed", 11f);
        Play("click Player BeginMovement", "wait 25");
        Assert.Equal(Find("Node(Clone)#2").transform.position, Player.position);
    }

    [Fact]
    public void ACoinTakenAddsFifteenPlaysItsSoundAndBecomesTheRevivePoint()
    {
        Open(4);
        Vector3 coin = Find("Coin(Clone)").transform.position;
        Play("click Player BeginMovement", "wait 30");
        // The wallet reads 16 after one coin, which is a start of 1 plus 15.
        Assert.Equal(16, Wallet.Amount);
        Assert.Equal("16", Get<Text>("Coins").text);
        // The last AudioSource on the Game Manager must have received exactly one one-shot, named
        // "Coin".
        Assert.Equal("Coin", Find("Game Manager").Components.OfType<AudioSource>().Last().oneShots.Single().name);
        // Level 4 places two coins, so one remains.
        Assert.Single(All("Coin(Clone)"));
        Assert.Equal(coin, global::Player.revivePoint);
    }

    static void HoldUntilTheSpinnerHits()
    {
        // On level 3, holding for 180 frames runs the player into the spinner.
        Open(3);
        Play("click Player BeginMovement", "wait 180");
    }

    [Fact]
    public void AnObstacleEndsTheGameLost()
    {
        HoldUntilTheSpinnerHits();
        Assert.Contains("Lost", Get<Animator>("UI").triggers);
        // The Player component is disabled, and the frozen position below confirms that movement
        // stops.
        Assert.False(Get<global::Player>("Player").enabled);
        Vector3 stopped = Player.position;
        Play("wait 10");
        Assert.Equal(stopped, Player.position);
    }

    [Fact]
    public void WatchVideoRewardRevivesAtTheLastCoinAndMovesOn()
    {
        HoldUntilTheSpinnerHits();
        Play("click Player WatchVideoReward");
        // Compared as strings so the check holds at printed precision instead of exact float
        // equality.
        Assert.Equal(new Vector3(5f, 0, 8.66f).ToString(), Player.position.ToString());
        Assert.False(Singleton<GameManager>.Instance.isGameOver);
        Play("wait 5");
        // After five frames the player is 1 unit past the revive point, so movement resumes on its
        // own.
        Assert.Equal(1f, Vector3.Distance(Player.position, global::Player.revivePoint), 3);
    }

    [Fact]
    public void TheFinishWinsOnceRaisesTheSavedLevelAndSavesTheWallet()
    {
        Open(1);
        Wallet.Amount = 40;
        Play("click Player BeginMovement", "wait 30");
        Assert.True(Get<ParticleSystem>("Finish effect").isPlaying);
        Assert.Contains("Win", Get<Animator>("UI").triggers);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal(40, PlayerPrefs.GetInt("Coins"));
        // A loss reported after the win must not set the Lost trigger.
        Singleton<GameManager>.Instance.GameOver(false);
        Assert.DoesNotContain("Lost", Get<Animator>("UI").triggers);

        // Quitting and reopening reads back the saved level and coins.
        Engine.Quit();
        Program.Open("road");
        Assert.Equal("2", Get<Text>("Level").text);
        Assert.Equal(40, Wallet.Amount);
    }

    [Fact]
    public void TheShopSelectsBuysAndUnlocksSkins()
    {
        PlayerPrefs.SetInt("redIsUnlocked", 1);
        PlayerPrefs.SetString("SelectedSkin", "red");
        Open(1);
        GameObject[] holders = All("Skin holder(Clone)");
        Assert.Equal(4, holders.Length);
        // The selector starts under the second holder, which matches the saved "red" selection.
        Assert.Same(holders[1].transform, Find("Selector").transform.parent);
        Assert.Equal("red", Get<MeshFilter>("Bottom sphere").mesh.name);

        // With 1 coin, neither selecting the locked fourth skin nor a random unlock spends
        // anything or removes its lock.
        Play("click \"Skin holder(Clone)#4\" Select", "click Shop UnlockRandomSkin");
        Assert.Equal(1, Wallet.Amount);
        Assert.True(Find("Skin holder(Clone)#4").GetComponent<SkinHolder>().Lock.activeSelf);

        // With 125 coins the fourth skin costs 100 and becomes "gold", swapping the sphere for the
        // "Bottom 1" object.
        Wallet.Amount = 125;
        Play("click \"Skin holder(Clone)#4\" Select");
        Assert.Equal(25, Wallet.Amount);
        Assert.Equal("gold", PlayerPrefs.GetString("SelectedSkin"));
        Assert.True(Find("Bottom 1").activeSelf);
        Assert.False(Get<MeshRenderer>("Bottom sphere").enabled);
        Play("click Player BeginMovement");
        Assert.Equal("2Start", Get<Animator>("Player").triggers.Last());

        // A random unlock takes the remaining 25 and unlocks blue.
        Play("click Shop UnlockRandomSkin");
        Assert.Equal(0, Wallet.Amount);
        Assert.Equal(1, PlayerPrefs.GetInt("blueIsUnlocked"));
        Wallet.Amount = 25;
        // With 25 coins again, this unlock spends nothing, and selecting the first holder restores
        // "default".
        Play("click Shop UnlockRandomSkin", "click \"Skin holder(Clone)#1\" Select");
        Assert.Equal(25, Wallet.Amount);
        Assert.Equal("default", PlayerPrefs.GetString("SelectedSkin"));
        Assert.Equal(0, PlayerPrefs.GetInt("dh"));
    }

    [Fact]
    public void SoundTogglesSwapTheIconsSaveAndStopTheMusicAndMuteCoins()
    {
        Open(4);
        AudioSource[] sources = Find("Game Manager").Components.OfType<AudioSource>().ToArray();
        Assert.True(sources[0].isPlaying);
        Play("click UI ToggleSFX", "click UI ToggleMusic");
        Assert.True(Find("SFX off").activeSelf && Find("Music off").activeSelf);
        Assert.False(Find("SFX on").activeSelf || Find("Music on").activeSelf);
        // Both keys default to 1 when missing, so a sum of 0 means each was saved as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1) + PlayerPrefs.GetInt("music", 1));
        Assert.False(sources[0].isPlaying);

        // Moving a coin onto the player collects it next frame; the coin is counted, but no
        // one-shot plays while SFX is off.
        Find("Coin(Clone)").transform.position = Player.position;
        Play("wait 1", "click UI ToggleMusic");
        Assert.Equal(16, Wallet.Amount);
        Assert.Empty(sources[1].oneShots);
        Assert.True(sources[0].isPlaying);
    }

    [Fact]
    public void TheRoadFormsUnderThePlayerAndStays()
    {
        // Level 2's one hop runs along +x, so its box container is turned half round.
        Open(2);
        // At least one cube starts below y = 0, and after the hop and 100 frames every cube sits
        // at y = 0.
        Transform[] cubes = Get<BoxContainer>("Box container(Clone)").cubes;
        Assert.Contains(cubes, c => c.position.y < 0);
        Play("click Player BeginMovement", "wait 26", "click Player StopMovement", "wait 100");
        Assert.All(cubes, c => Assert.Equal(0f, c.position.y));
    }
}
