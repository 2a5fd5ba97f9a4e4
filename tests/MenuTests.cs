/*
 * xUnit tests that drive the game through Play with command lines like those Game.Do takes, then
 * check the returned screen text, the live objects, the time scale and the cursor. They cover tips
 * pausing play, the game-over menu and its totals, a high score kept in a prefs file across runs,
 * ads on menus with the noads setting, and game over waiting for an open tip.
 */
using System.IO;
using NinjaTap;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>From the start menu or a game-over menu: a new game that loses its three lives at
    /// once, then the 0.3 s before the level goes.</summary>
    static string LoseAGame(string button)
    {
        // The wait of 0.02 s is one frame after the click. The closing 0.4 s is 20 frames, more
        // than the 0.3 s the level needs to go.
        string shown = Play.Do("click " + button, "wait 0.02");
        Play.LoseThreeLives();
        return shown + Play.Do("wait 0.4");
    }

    [Fact]
    public void TipsPauseTheGameUntilClosedUnlessNoTipsIsSet()
    {
        // A temporary file keeps this test's high score and settings apart. The second NewGame is
        // given the same file, so what the first game saved is read back.
        string prefs = Path.GetTempFileName();
        Play.NewGame(prefs);
        Play.Level().AddPoint(1, 1);
        Assert.Contains("gui_tips2(Clone)", Play.Do("wait 3"));
        Assert.Null(GameObject.Find("soldier_NORMAL(Clone)"));
        Play.Do("send gui_tips2(Clone) showTip", "wait 2.1");
        Assert.NotNull(GameObject.Find("soldier_NORMAL(Clone)"));
        Play.Level().AddPoint(1, 1);
        Assert.Equal(1, Time.timeScale);
        LoseAGame("start");
        Play.Do("send notips SetTips true");
        Play.NewGame(prefs);
        Play.Level().AddPoint(1, 1);
        for (int kill = 0; kill < 16; kill++) {
            Play.Level().IncreaseDificulty();
        }
        Assert.DoesNotContain("gui_tips", Play.Do("wait 0.02"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GameOverClearsTheLevelAndCountsUpTheTotals()
    {
        Play.NewGame();
        Play.Level().IncreaseDificulty();
        Play.Level().IncreaseDificulty();
        Play.Level().addMissCount();
        Play.LoseThreeLives();
        string over = Play.Do("wait 0.02");
        Assert.Contains("sound: end", over);
        Assert.Contains("gui_menu_end(Clone)", over);
        Assert.Contains("level(Clone)", over);
        string cleared = Play.Do("wait 0.4");
        Assert.DoesNotContain("level(Clone)", cleared);
        Assert.DoesNotContain("impact", cleared);
        Assert.Null(Cursor.current);
        Assert.Contains("GUIscore \"2\"\n  GUIkill \"1\"\n  replay\n  notips off\n  noads off locked", cleared);
        LoseAGame("replay");
        Assert.Contains("gui_menu_end(Clone)\n  GUIscore\n  GUIkill\n", Play.Do("send gui_menu_end(Clone) resetMenuGameOver", "click replay"));
        Assert.Null(Play.Level());
    }

    [Fact]
    public void HighScoreFollowsPlayAndShowsInTheNextRun()
    {
        string prefs = Path.GetTempFileName();
        Play.NewGame(prefs);
        Play.Level().AddPoint(1, 3);
        Assert.Contains("score \"SCORE: 3\"\nhighScore \"HIGHSCORE: 3\"", Play.Do("send gui_tips2(Clone) showTip"));
        LoseAGame("start");
        // Play.New with the same file starts a fresh run that reads the high score back from that
        // file.
        Play.New(prefs);
        Assert.Contains("highScore \"HIGHSCORE: 3\"", Play.Do("click start", "wait 0.02"));
        Play.Level().AddPoint(1, (int)ARCADE_POINT.MISS);
        Assert.Contains("score \"SCORE: -3\"\nhighScore \"HIGHSCORE: 3\"", Play.Do("wait 0.02"));
    }

    [Fact]
    public void EveryThirdMenuShowsAnAdUnlessNoAdsIsSet()
    {
        Play.New();
        Assert.DoesNotContain("ad: shown", LoseAGame("start") + LoseAGame("replay"));
        // Game.Start builds noads as not interactable, so the first two menus print it as locked.
        Assert.Contains("noads off locked", Play.Printed);
        string third = LoseAGame("replay");
        Assert.Contains("ad: shown", third);
        Assert.Contains("noads off\n", third);
        Play.Do("send noads SetAds true");
        Assert.DoesNotContain("ad: shown", LoseAGame("replay") + LoseAGame("replay") + LoseAGame("replay"));
        Assert.Contains("noads on\n", Play.Printed);
    }

    [Fact]
    public void GameOverWaitsForAnOpenTip()
    {
        Play.NewGame();
        Play.LoseThreeLives();
        // The tip is opened only after the lives are gone.
        Play.Level().showTip(2);
        Assert.DoesNotContain("gui_menu_end", Play.Do("wait 1"));
        Assert.Contains("gui_menu_end", Play.Do("send gui_tips2(Clone) showTip", "wait 0.02"));
    }
}
