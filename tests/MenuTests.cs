/*
 * Tests the menu scene, where GameTest leaves each test. It covers the opening overlay, the level
 * holders and their locks, continuing play, the candy-set shop with its rewarded unlock, and the
 * sound setting kept in PlayerPrefs and the audio mixer.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void OpeningTheMenuShowsTheOverlayOnceAndOneHolderPerLevel()
    {
        var shown = Show();
        Assert.Contains("  uis\n", shown);
        Assert.Contains("Level(Clone): \"1\" --- Unlocked", shown);
        Assert.Contains("Level(Clone): \"4\" --- Locked", shown);

        // The overlay is gone after two seconds and does not come back when the menu is reopened
        // in the same run.
        Run("wait 2");
        Assert.False(Active("uis"));

        Run("press Level:1 LoadLevel", "press GameManager Menu");
        Assert.Equal("Menu", Host.SceneName);
        Assert.False(Active("uis"));
    }

    [Fact]
    public void ALockedLevelIgnoresTheClickAndAnUnlockedOneLoadsItsScene()
    {
        // Level 2 is locked on a fresh start, so the press leaves the menu in place.
        Run("press Level:2 LoadLevel");
        Assert.Equal("Menu", Host.SceneName);

        Run("press Level:1 LoadLevel");
        Assert.Equal("Level1", Host.SceneName);
    }

    [Fact]
    public void PlayContinuesAtTheLastLevelReached()
    {
        Run("press Menu StartGame");
        Assert.Equal("Level1", Host.SceneName);

        // Skipping level one saves lastLevel 2, which Play then loads.
        Run("press GameManager SkipLevel", "press GameManager Menu", "press Menu StartGame");
        Assert.Equal("Level2", Host.SceneName);
    }

    [Fact]
    public void TheCandyShopTogglesUnlockedSetsKeepsTheLastOneOnAndSpawnsOnlyActiveSets()
    {
        // Selecting the locked Jelly set changes nothing. Deselecting Sweets while it is the only
        // active set leaves it selected.
        Run("press CandySet:3 Select", "press CandySet:1 Select");
        Assert.Contains("CandySet(Clone): Sweets Selector Unlocked", Show());
        Assert.Contains("CandySet(Clone): Jelly Locked\n", Show());

        Run("press CandySet:2 Select", "press CandySet:1 Select");
        Assert.Equal(1, Pref("FruitsIsActive"));
        Assert.Equal(0, Pref("SweetsIsActive"));

        Run("press Level:1 LoadLevel", "hold", "wait 1");
        // The line ends right after the Fruits count, so no other set spawned.
        Assert.Matches("candies: Candy Fruits [0-9]+\n", Show());
    }

    [Fact]
    public void ARewardedAdUnlocksTheLockedSet()
    {
        Run("press Menu UnlockRandomSet");

        Assert.Contains("[ad] rewarded 1", Output);
        Assert.Contains("[toast] 随机解锁一个物品！", Output);
        Assert.Equal(1, Pref("JellyIsUnlocked"));
        Assert.Contains("CandySet(Clone): Jelly Unlocked", Show());
    }

    [Fact]
    public void SoundTogglesTheMixerIsRestoredOnTheNextOpeningAndAsksForAnInterstitial()
    {
        Run("press Settings HandleInput");
        Assert.Equal(0, Pref("Sound"));
        Assert.Contains("Settings: SoundOff\n", Show());
        Assert.Contains("volume: -80 dB", Show());

        Run("press Level:1 LoadLevel", "press GameManager Menu");
        Assert.Contains("Settings: SoundOff\n", Show());
        Assert.DoesNotContain("[ad] interstitial", Output);

        // Only the third HandleInput press in this test prints an interstitial, as the
        // every-third-request rule checked in SdkTests would give.
        Run("press Settings HandleInput", "press Settings HandleInput");
        Assert.Contains("[ad] interstitial 1", Output);
    }

    [Fact]
    public void TheDebugButtonLogs()
    {
        Run("press ss");
        Assert.Contains("[log] ssssssssssssss", Output);
    }
}
