/*
 * Plays the first level through the host's text commands and checks what show prints, the
 * GameManager and UIManager singletons and the saved PlayerPrefs. Every test opens the level from
 * the menu in its constructor, pours candies with hold and release, and lets time pass with wait.
 * It sends settle, leave and spill, whose effects on the stage timer and the stars the assertions
 * pin down; CompleteStage stands for one finished stage.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// GameTest starts at the menu, so pressing the first level holder here puts every test in the
    /// Level1 scene.
    /// </summary>
    public LevelTests() => Run("press Level:1 LoadLevel");

    static int Candies => Host.Objects.Count(g => g.GetComponent<Candy>() != null);

    [Fact]
    public void StartingALevelPlacesItsFirstStageAndShowsTheHud()
    {
        var shown = Show();
        Assert.Contains("HUD: timer 0%", shown);
        // A fresh level shows its title, the first of three stage markers active, and three stars.
        Assert.Contains("\"关卡 1\" [1 active] [2 inactive] [3 inactive] ***", shown);
        Assert.Contains("stage: Stage", shown);
        Assert.Contains("at x 0,", shown);
    }

    [Fact]
    public void HoldingPoursCandiesWithARisingPitchAndReleasingStops()
    {
        Run("hold", "wait 1");
        int poured = Candies;
        Assert.True(poured > 5);
        Assert.Contains("played: spawn x" + poured + "; spawn pitch 1.4", Show());

        Run("release", "wait 1");
        Assert.Equal(poured, Candies);
        // The trailing newline makes the match exact, so a pitch still at 1.4 would not pass.
        Assert.Contains("spawn pitch 1\n", Show());
    }

    [Fact]
    public void FillingTheLineMovesToTheNextStageAndTheCameraAndBackgroundFollow()
    {
        CompleteStage();
        var shown = Show();
        Assert.Contains("[1 completed] [2 active] [3 inactive]", shown);
        Assert.Contains("at x 50,", shown);
        Assert.Contains("stage complete x1", shown);

        Run("wait 5");
        // The background follows at half the camera's pace and its anchor steps one width (20) once.
        Assert.Contains("camera x 50, background x 45", Show());
    }

    [Fact]
    public void AStageCompletesOnlyWhenEveryMarkStaysCoveredForTheWholeTimer()
    {
        // With only two settles the stage does not change, even after 3.1 seconds.
        Run("hold", "wait 1", "release", "settle 2", "wait 3.1");
        Assert.Equal(0, UIManager.instance.CurrentStage);

        Run("settle 1", "wait 2");
        Assert.Contains("timer 6", Show());
        // Leaving a mark partway throws away the two seconds already counted.
        Run("leave 1", "settle 1", "wait 2");
        Assert.Equal(0, UIManager.instance.CurrentStage);

        // After the re-settle, 2 + 1.1 = 3.1 seconds of unbroken cover have passed, the span
        // CompleteStage waits, and only now does the stage advance.
        Run("wait 1.1");
        Assert.Equal(1, UIManager.instance.CurrentStage);
    }

    [Fact]
    public void EveryFifthSpilledCandyCostsAStarAndNoStarsLeftOffersARevive()
    {
        // Four spills keep all three stars and the fifth costs one. Fifteen in all reach zero,
        // which the revive test shows is enough for a revive to be offered.
        Run("hold", "wait 2.5", "spill 4");
        Assert.Equal(3, GameManager.instance.Stars);
        Run("spill 1");
        Assert.Equal(2, GameManager.instance.Stars);
        Assert.Contains("lost candy x1", Show());

        Run("spill 10");
        int poured = Candies;
        // Five more spills push the stars to -1. Although hold was never released, no new candy is
        // poured during that second.
        Run("wait 1", "spill 5");
        Assert.Equal(poured, Candies);
        Assert.Equal(-1, GameManager.instance.Stars);
        var shown = Show();
        Assert.Contains("  RevivePanel\n", shown);
        Assert.Contains("lost candy x3 lost x1;", shown);
    }

    [Fact]
    public void ARewardedAdRevivesAndDecliningShowsTheLostPanelWithRestart()
    {
        Run("hold", "wait 2.5", "spill 15", "press GameManager Revive");
        Assert.Equal(3, GameManager.instance.Stars);
        Assert.Contains("HUD:", Show());

        Run("hold", "wait 2.5", "spill 15", "press GameManager DeclineRevive");
        Assert.Contains("  LostPanel\n", Show());

        Run("press GameManager Restart");
        Assert.Contains("\"关卡 1\" [1 active] [2 inactive] [3 inactive] ***", Show());
    }

    [Fact]
    public void WinningTheThirdStageSavesTheProgressAndShowsTheWinPanel()
    {
        CompleteStage();
        CompleteStage();
        CompleteStage();
        var shown = Show();
        Assert.Contains("WinPanel: \"1\" ***", shown);
        Assert.Contains("won x1", shown);
        Assert.Contains("[ad] full-screen", Output);
        // Three stars are saved for level one, level two is unlocked, and lastLevel moves on to 2.
        Assert.Equal(3, Pref("level1stars"));
        Assert.Equal(1, Pref("level2isUnlocked"));
        Assert.Equal(2, Pref("lastLevel"));

        Run("press GameManager NextLevel");
        Assert.Equal("Level2", Host.SceneName);
    }

    [Fact]
    public void ARewardedAdSkipsTheLevel()
    {
        Run("press GameManager SkipLevel");
        Assert.Contains("WinPanel: \"1\" ***", Show());
        Assert.Equal(2, Pref("lastLevel"));
    }

    [Fact]
    public void TheLoadsSceneOnTheLastLevelOpensTheMenuAndSavesOneStar()
    {
        // Level 4 loads the Loads scene instead of a level. 2.1 seconds later the game is back at
        // the menu with one star and lastLevel 4 saved, so Play returns to Loads.
        Run("press GameManager Menu", "press LevelManager LoadLevelID 4");
        Assert.Equal("Loads", Host.SceneName);

        Run("wait 2.1");
        Assert.Equal("Menu", Host.SceneName);
        Assert.Equal(1, Pref("level4stars"));
        Assert.Equal(4, Pref("lastLevel"));

        Run("press Menu StartGame");
        Assert.Equal("Loads", Host.SceneName);
    }

    [Fact]
    public void StageMarkersFollowTheCurrentStageBothWays()
    {
        UIManager.instance.CurrentStage = 2;
        Assert.Contains("[1 completed] [2 completed] [3 active]", Show());

        UIManager.instance.InitLevelProgress(2);
        UIManager.instance.CurrentStage = 0;
        Assert.Contains("[1 active] [2 inactive] ***", Show());
    }
}
