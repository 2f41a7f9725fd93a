/*
 * Plays the path scene through Program.Open and the click and wait command strings that
 * Program.Run takes, then checks what shows in texts, images, panels, animator triggers and audio,
 * and what PlayerPrefs holds. Each test starts on a fresh engine from the GameTest constructor.
 * Any PlayerPrefs a test needs are set before Program.Open, so the scene reads them as it starts.
 * The tests cover the menu and shop, the win and its ad rewards, the continue timer and losing,
 * the skin shop, sound settings, enemy patrols, decor, objects kept across loads and SaveLoad's
 * defaults.
 */
using System.Collections.Generic;
using System.Linq;
using PathCreation.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PathTests : GameTest
{
    /// <summary>
    /// Read afresh on each use, so after a scene load it gives the new scene's manager, which the
    /// last check of the win test relies on.
    /// </summary>
    static GameManager1 Manager => GameManager1.instance;

    [Fact]
    public void ALevelShowsTheSavedLevelAndCoinsAndTheBarFollowsTheDistance()
    {
        // Set before the scene opens, so the level text shows 4 and the money text shows 30 from
        // the start.
        PlayerPrefs.SetInt("level1", 4);
        PlayerPrefs.SetInt("Coins", 30);
        Program.Open("path");
        Assert.Equal("关卡 4", Get<Text>("Level").text);
        Assert.Equal("30", Get<Text>("Money").text);
        Play("click GameManager1 closeMenu", "wait 50");
        // After closing the menu and 50 waits, the bar fill is 5/30, about 0.167, compared to 3
        // decimal places.
        Assert.Equal(5f / 30, Get<Image>("Progress bar").fillAmount, 3);
    }

    [Fact]
    public void TheMenuAndShopGiveAndTakeControlAndThePlayerLeavesATailOverSinkingCubes()
    {
        Program.Open("path");
        PathFollower follower = Get<PathFollower>("Player");
        Play("click GameManager1 closeMenu", "wait 20");
        Assert.False(Find("Main menu").activeSelf);
        Near(new Vector3(0, 0, 2), Find("Player").transform.position);
        Assert.True(Get<LineRenderer>("Player").positionCount > 10);
        Assert.Equal(0f, Find("Cube#3").transform.position.y, 3);

        Play("click GameManager1 ShopPanelOpen", "wait 10");
        Assert.True(Find("Shop panel").activeSelf && !Find("Main menu").activeSelf);
        Near(new Vector3(0, 0, 2), Find("Player").transform.position);
        Play("click GameManager1 BackButtonShop", "click GameManager1 PanelSetting");
        // Leaving the shop brings the main menu back and gives the follower control again, and the
        // settings panel gets its Open trigger exactly once.
        Assert.True(!Find("Shop panel").activeSelf && Find("Main menu").activeSelf && follower.haveControl);
        Assert.Equal(new[] { "Open" }, Get<Animator>("Setting panel").triggers);
    }

    [Fact]
    public void WinShowsTheRewardWhichTheAdsRaiseAndNextSceneBanksAndLoadsALevel()
    {
        Program.Open("path");
        Play("click GameManager1 Win");
        Assert.True(Find("Win panel").activeSelf);
        Assert.Equal(new[] { "win" }, Get<Animator>("Box").triggers);
        Assert.All(Object.FindObjectsOfType<ParticleSystem>(), p => Assert.True(p.isPlaying));
        Assert.Equal(6, Object.FindObjectsOfType<ParticleSystem>().Length);
        Assert.Equal("20", Get<Text>("Reward").text);

        Play("click GameManager1 WatchAdMoneyx5", "click GameManager1 WatchAd100");
        // After both ads the reward reads 100, five times the 20 shown before. The x5 button is
        // hidden, and the money text also reads 100.
        Assert.Equal("100", Get<Text>("Reward").text);
        Assert.False(Find("x5 button").activeSelf);
        Assert.Equal("100", Get<Text>("Money").text);

        GameManager1 before = Manager;
        Play("click GameManager1 nextScene", "wait 1");
        // 200 is the 100 shown as money plus the reward of 100.
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("level1"));
        Assert.InRange(SceneManager.GetActiveScene().buildIndex, 1, 9);
        // Holds because the old scene's manager was destroyed, and a destroyed object compares
        // equal to null through Object's operator.
        Assert.True(before == null);
        Assert.Same(Get<GameManager1>("GameManager1"), Manager);
    }

    [Fact]
    public void TheContinueTimerFallsBackToLoseAndWatchAdsContinuesWithoutTheEnemy()
    {
        Program.Open("path");
        // Waits add up: after 100 the No thanks button is still hidden, by 200 it shows, and by
        // 350 the lose panel has replaced the continue panel.
        Play("click GameManager1 continuePanel Enemy", "wait 100");
        Assert.False(Find("No thanks").activeSelf);
        Play("wait 100");
        Assert.True(Find("No thanks").activeSelf && !Find("Lose panel").activeSelf);
        Play("wait 150");
        Assert.True(Find("Lose panel").activeSelf && !Find("Continue panel").activeSelf);

        GameObject model = Find("Player").transform.GetChild(0).gameObject;
        // The model is hidden first, so the check after WatchAds shows that it was turned back on.
        model.SetActive(false);
        Play("click GameManager1 continuePanel Enemy", "click GameManager1 WatchAds", "wait 1");
        Assert.False(Find("Lose panel").activeSelf || Find("Continue panel").activeSelf);
        Assert.True(Get<PathFollower>("Player").haveControl && model.activeSelf);
        Assert.Empty(All("Enemy"));
    }

    [Fact]
    public void NoThanksLoseRestartAndBackHome()
    {
        Program.Open("path");
        // The quotes keep the spaced name Enemy 2 together as one argument.
        Play("click GameManager1 continuePanel \"Enemy 2\"", "click GameManager1 NoThanks");
        Assert.True(Find("Lose panel").activeSelf && !Find("Continue panel").activeSelf);
        Manager.currentValue = 7.5f;
        Play("click GameManager1 Lose");
        // 7.5 is 25 percent of 30, the total that the first test's fill amount divides by, and
        // that 25 shows in the percent text.
        Assert.Equal("完成了25% 的进度", Get<Text>("Percent").text);

        GameManager1.instance.FadeToScene();
        Play("wait 1");
        int index = SceneManager.GetActiveScene().buildIndex;
        Play("click GameManager1 Restart", "wait 1");
        Assert.Equal(index, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Find("Lose panel").activeSelf);
        Play("click Canvas BackHome", "wait 1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheSkinShopBuysSelectsAndKeepsTheSkinOn()
    {
        PlayerPrefs.SetInt("Coins", 30);
        Program.Open("path");
        Assert.Equal(3, All("Skin holder(Clone)").Length);
        Assert.Equal("Skin 1(Clone)", Find("Player").transform.GetChild(0).name);
        GameObject holder = Find("Skin holder(Clone)#2");
        Play("click \"Skin holder(Clone)#2\" BuySkin");
        Assert.True(holder.GetComponent<SkinHolder1>().buyButton.activeSelf);
        // With 30 coins the second skin is not bought: its buy button stays and the coins are
        // untouched.
        Assert.Equal(30, PlayerPrefs.GetInt("Coins"));

        PlayerPrefs.SetInt("Coins", 60);
        Play("click \"Skin holder(Clone)#2\" BuySkin");
        // With 60 coins the purchase goes through and leaves 10, so this skin costs 50.
        Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
        Assert.False(holder.GetComponent<SkinHolder1>().buyButton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("2State"));
        Assert.Equal("2", PlayerPrefs.GetString("SelectedSkin1"));
        Assert.Same(holder.transform, Find("Selector").transform.parent);
        Assert.Equal("Skin 2(Clone)", Find("Player").transform.GetChild(0).name);

        Play("click GameManager1 Restart", "wait 2");
        Assert.Equal("Skin 2(Clone)", Find("Player").transform.GetChild(0).name);
        Assert.Same(Find("Skin holder(Clone)#2").transform, Find("Selector").transform.parent);
    }

    [Fact]
    public void SettingsFlipTheSavedChoiceAndTheSoundPlayerFollowsIt()
    {
        Program.Open("path");
        AudioSource source = Get<AudioSource>("Sound");
        Assert.True(source.isPlaying);
        Play("click Settings ChangeSound", "click Settings ChangeMusic", "click Sound PlaySound music", "click Sound PlaySound button");
        // With a default of 1, a key that was never saved would add 1 to the sum, so 0 shows that
        // both were written.
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1) + PlayerPrefs.GetInt("music", 1));
        Assert.Equal(Color.gray, Get<Image>("Sound button").color);
        Assert.Equal(Color.gray, Get<Image>("Music button").color);
        Assert.False(source.isPlaying);
        Assert.Empty(source.oneShots);

        Play("click Settings ChangeSound", "click Sound PlaySound death");
        Assert.Equal(Color.white, Get<Image>("Sound button").color);
        Assert.Equal("Death", source.oneShots.Single().name);
    }

    /// <summary>The spots an enemy heads for, in turn, and the most frames it stood still.</summary>
    static List<int> Spots(string enemy, int frames, out int longestWait)
    {
        EnemyMovement movement = Get<EnemyMovement>(enemy);
        var spots = new List<int>();
        Vector3 last = movement.transform.position;
        int still = 0;
        longestWait = 0;
        for(int i = 0; i < frames; i++)
        {
            Play("wait 1");
            // The private spot field is read by reflection after every single wait, and a value is
            // recorded only when it differs from the last one recorded.
            int spot = Field<int>(movement, "spot");
            if(spots.Count == 0 || spots.Last() != spot) spots.Add(spot);
            // Exact equality with the last frame's position counts a still frame, and any move
            // resets the count to 0.
            still = movement.transform.position.Equals(last) ? still + 1 : 0;
            longestWait = System.Math.Max(longestWait, still);
            last = movement.transform.position;
        }
        return spots;
    }

    [Fact]
    public void EnemiesGoBackAndForthOrLoopWaitingAtEachSpotWithTheirTails()
    {
        Program.Open("path");
        // The first enemy goes 0, 1, 2, then back through 1 to 0, turning at each end.
        Assert.Equal(new[] { 0, 1, 2, 1, 0, 1 }, Spots("Enemy", 700, out int wait).Take(6));
        // The last spot is headed for twice, so the enemy waits there twice over.
        Assert.InRange(wait, 45, 55);
        Assert.Equal(Find("Enemy").transform.position, Find("Enemy tail").transform.position);

        Engine.Reset();
        Program.Open("path");
        // The second enemy loops 0, 1, 2 and straight back to 0, and its longest stop is about
        // half the first enemy's.
        Assert.Equal(new[] { 0, 1, 2, 0, 1 }, Spots("Enemy 2", 900, out wait).Take(5));
        Assert.InRange(wait, 20, 30);
    }

    [Fact]
    public void DecorTakesOneOfItsMaterialsAndTheObstacleTurns()
    {
        Program.Open("path");
        Assert.Contains(Get<LineRenderer>("Player").material, Get<RandomColorTail>("Player").listOfMaterial);
        Material tree = Get<MeshRenderer>("Tree 1").material;
        Assert.Contains(tree, Get<Rangemal>("Decor").mal);
        Assert.Same(tree, Get<MeshRenderer>("Tree 2").material);
        Play("wait 10");
        // The yaw is read back through eulerAngles, in degrees from 0 to 360, and reads 22 after
        // 10 waits.
        Assert.Equal(22f, Find("Blade").transform.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void TheFirstSoundObjectOutlivesLoadsAndEachSceneHasOneLevelChanger()
    {
        Program.Open("path");
        GameObject sound = Find("Sound");
        Play("click GameManager1 Restart", "wait 1", "wait 1");
        // After a restart and two waits, the Sound object from the first load is still the only
        // one.
        Assert.Same(sound, All("Sound").Single());
        Assert.Same(Get<LevelChanger>("Level changer"), LevelChanger.instance);
    }

    [Fact]
    public void SaveLoadReadsBackEachValueAndHoldsItsDefaults()
    {
        Program.Open("path");
        SaveLoad save = Get<SaveLoad>("GameManager1");
        Assert.Equal(new[] { 1, 0, 0, 0, 1, 0, 0 }, new[] { save.LoadLevel(), save.LoadCrystal(), save.LoadScore(), save.LoadPlayer(), save.LoadVolume(), save.LoadItem(3), save.LoadBoolPlay() });
        save.SaveAll(5, 6, 7, 8, 9, 1);
        save.SaveItem(3, 4);
        // The read-back order ties SaveAll's six arguments to level, crystal, score, player,
        // volume and the play flag, and SaveItem(3, 4) to item 3.
        Assert.Equal(new[] { 5, 6, 7, 8, 9, 4, 1 }, new[] { save.LoadLevel(), save.LoadCrystal(), save.LoadScore(), save.LoadPlayer(), save.LoadVolume(), save.LoadItem(3), save.LoadBoolPlay() });
    }
}
