using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example's scene with typed commands, as the program does.</summary>
public static class Play
{
    static StringWriter output;

    /// <summary>A fresh scene with fresh PlayerPrefs, or those of prefsFile.</summary>
    public static void New(string prefsFile = null)
    {
        Console.SetOut(output = new StringWriter());
        Game.Start(prefsFile ?? Path.GetTempFileName());
    }

    /// <summary>A fresh scene, then a click on start and one frame: a game started at 0.04 s.</summary>
    public static LevelArcade NewGame(string prefsFile = null)
    {
        New(prefsFile);
        Do("click start", "wait 0.02");
        return Level();
    }

    /// <summary>The running level, or null.</summary>
    public static LevelArcade Level() { return Get<LevelArcade>("level(Clone)"); }

    /// <summary>The level loses its three lives at once.</summary>
    public static void LoseThreeLives()
    {
        for (int life = 0; life < 3; life++) {
            Level().LooseLife();
        }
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
