using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game's singletons, counters and PlayerPrefs are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's build list afresh at the menu and drives it with the README's commands.</summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Menu.timesOpened = 0;
        WLSDKManager.FailedNum = WLSDKManager.SucessdNum = WLSDKManager.InterAdNum = 0;
        typeof(DeathZone).GetField("lostCandies", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        Program.Start();
    }

    protected string Output => output.ToString();

    protected void Run(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line);
    }

    /// <summary>What show prints now, read from the example's own show.</summary>
    protected string Show()
    {
        int start = output.GetStringBuilder().Length;
        Run("show");
        return output.ToString().Substring(start);
    }

    protected static int Pref(string key) => PlayerPrefs.GetInt(key, -1);

    protected static bool Active(string name) => Host.Objects.Any(g => g.name == name);

    protected void CompleteStage() => Run("hold", "wait 1", "release", "settle 3", "wait 3.1");

    public void Dispose()
    {
        Assert.DoesNotContain("Exception", Output);
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
    }
}
