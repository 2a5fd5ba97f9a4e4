/*
 * Checks the start menu and the step from it into a level, building each fresh scene with
 * Play.New.
 */
using System.Reflection;
using NinjaTap;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartScreenShowsAndPlaysTheIntroOnTheFirstOnly()
    {
        // sawOnce is static and outlives a scene, so it is reset by reflection to make this scene
        // count as the first.
        typeof(S_menuStartScreen).GetField("sawOnce", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        Play.New();
        Assert.Contains("gui_menu_start(Clone)\n  start", Play.Printed);
        Assert.Contains("sound: intro", Play.Printed);
        Assert.True(Advertisement.isReady(null));
        // Relaunching the start menu in the same run plays no intro.
        Play.Get<S_menuControler>("menuControler").launchMenu(TYPE_MENU.START);
        Assert.DoesNotContain("sound: intro", Play.Do("wait 0.02"));
    }

    [Fact]
    public void StartClickCreatesTheLevelAndRemovesTheMenu()
    {
        Play.New();
        Play.Do("click start", "wait 0.02");
        Assert.NotNull(Play.Level());
        Assert.Equal("cursor_default", Cursor.current.name);
        Assert.Null(GameObject.Find("gui_menu_start(Clone)"));
        Assert.Equal(1, Time.timeScale);
    }
}
