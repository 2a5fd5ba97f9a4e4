using System;
using System.IO;
using System.Reflection;
using NinjaTap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scene with typed commands, as the program does.</summary>
public static class Play
{
    static StringWriter output;

    /// <summary>A fresh scene with fresh PlayerPrefs (or those of prefsFile), then the commands.</summary>
    public static void New(string prefsFile = null)
    {
        Console.SetOut(output = new StringWriter());
        Game.Start(prefsFile ?? Path.GetTempFileName());
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public static string Do(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) {
            Game.Do(command);
        }
        return output.ToString().Substring(from);
    }

    public static string Printed { get { return output.ToString(); } }

    public static T Get<T>(string name) where T : Component { return GameObject.Find(name)?.GetComponent<T>(); }
}

public class StartTests
{
    [Fact]
    public void StartScreenShowsAndPlaysTheIntroOnTheFirstOnly()
    {
        typeof(S_menuStartScreen).GetField("sawOnce", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Play.New();
        Assert.Contains("gui_menu_start(Clone)\n  start", Play.Printed);
        Assert.Contains("sound: intro", Play.Printed);
        Assert.True(Advertisement.isReady(null));
        Play.Get<S_menuControler>("menuControler").launchMenu(TYPE_MENU.START);
        Assert.DoesNotContain("sound: intro", Play.Do("wait 0.02"));
    }

    [Fact]
    public void StartClickCreatesTheLevelAndRemovesTheMenu()
    {
        Play.New();
        Play.Do("click start", "wait 0.02");
        Assert.NotNull(Play.Get<LevelArcade>("level(Clone)"));
        Assert.Equal("cursor_default", Cursor.current.name);
        Assert.Null(GameObject.Find("gui_menu_start(Clone)"));
        Assert.Equal(1, Time.timeScale);
    }
}
