/*
 * Drives the game through Play's typed commands and checks what it prints, the scene it leaves and
 * the level's fields. Tests start from Play.NewGame or Play.New, so the clock starts near 0.04 s
 * and the waits add up along the soldier timeline in the Soldier comment; the traces below use
 * those sums. Some tests call IncreaseDificulty, spawnSoldier or LooseLife directly to reach
 * states that playing would take long to reach.
 */
using System.Collections.Generic;
using System.Linq;
using NinjaTap;
using UnityEngine;
using Xunit;

public class PlayTests
{
    // A game from Play.NewGame: its first soldier comes at about 2.06 s, lands from its first jump
    // at 5.08 s, jumps again at 6.58 s and attacks at 7.58 s.
    const string Soldier = "soldier_NORMAL(Clone)";

    /// <summary>
    /// Finds a kunai button by its colour word, such as "rouge" or "jaune", returned as a Component
    /// so a test can read its particleSystem.
    /// </summary>
    static Component Kunai(string colour) { return Play.Get<AbstractNinjaButton>("gui_kunai_" + colour + "(Clone)"); }

    [Fact]
    public void SoldierComesJumpsTwiceAndAttacks()
    {
        Play.NewGame();
        Play.Do("wait 2.1");
        GameObject soldier = GameObject.Find(Soldier);
        // As in an animator's transition, the soldier stays in stop_1 while it attacks.
        soldier.GetComponent<Animator>().states.Remove("attack");
        Assert.Contains(soldier.transform.position, soldier.GetComponent<S_footman>().spawnLocation);
        // The jump sound falls between 2.14 s and 4.34 s; the next wait, to 7.84 s, passes the
        // attack at 7.58 s, which leaves one impact object.
        Assert.Contains("sound: jump", Play.Do("wait 2.2"));
        string attack = Play.Do("wait 3.5");
        Assert.Contains("sound: hit", attack);
        Assert.Single(GameObject.FindGameObjectsWithTag("impact"));
        Play.Do("wait 0.5");
        // By 8.34 s the soldier is destroyed; it is compared with == so that a destroyed object
        // counts as null.
        Assert.True(soldier == null);
    }

    [Fact]
    public void HitKillsAndScoresAndAnEarlyClickIsAMiss()
    {
        Play.NewGame();
        Play.Do("wait 2.1");
        // At 2.14 s the soldier has not landed, so the click is a miss with a sound and a MISS
        // notice, which is gone by 3.34 s.
        string miss = Play.Do("click " + Soldier);
        Assert.Contains("sound: miss", miss);
        Assert.Contains("gui_miss(Clone) \"MISS\"", miss);
        Play.Do("wait 1.2");
        Assert.Null(GameObject.Find("gui_miss(Clone)"));
        Play.Do("wait 2.2");
        GameObject soldier = GameObject.Find(Soldier);
        // At 5.54 s the soldier has landed (at 5.08 s), so the click kills it and scores 1.
        string hit = Play.Do("click " + Soldier);
        Assert.Contains("sound: death", hit);
        Assert.Contains("score \"SCORE: 1\"", hit);
        // Hiding the tip and waiting 0.66 s gives the dead soldier time to be removed.
        Play.Do("send gui_tips2(Clone) showTip", "wait 0.66");
        Assert.True(soldier == null);
    }

    [Fact]
    public void ClicksCountOnlyOnALandedSoldierWithItsColour()
    {
        LevelArcade level = Play.NewGame();
        Play.Do("wait 4.2");
        // At 4.24 s the soldier is still in its first jump, and a click makes no sound at all,
        // unlike the click at 2.14 s in the test above.
        Assert.DoesNotContain("sound:", Play.Do("click " + Soldier));
        Play.Do("wait 1");
        // At 5.24 s it has landed, but with a yellow cursor the click costs 3 points and drops its
        // lifePoint to 0, and the soldier is still found afterwards.
        level.GetComponent<S_customCursor>().SetCustomCursor(null, TYPE_LVL_CURSOR.YELLOW);
        string wrong = Play.Do("click " + Soldier);
        Assert.Contains("sound: miss at pitch 1.12", wrong);
        Assert.Contains("score \"SCORE: -3\"", wrong);
        Assert.Contains("gui_miss(Clone)", wrong);
        Assert.Equal(0, GameObject.Find(Soldier).GetComponent<S_footman>().lifePoint);
        Play.Do("send gui_tips2(Clone) showTip");
        // Losing all three lives ends the game; 0.4 s later the end screen prints a score and a
        // kill count of 1.
        Play.LoseThreeLives();
        Assert.Contains("GUIscore \"1\"\n  GUIkill \"1\"", Play.Do("wait 0.4"));
    }

    [Fact]
    public void KeysAndButtonsChooseAnUnlockedKunai()
    {
        LevelArcade level = Play.NewGame();
        // With no kill yet, no kunai is unlocked and key 1 does nothing.
        Assert.DoesNotContain("sound:", Play.Do("key Alpha1"));
        for (int kill = 0; kill < 45; kill++) {
            level.IncreaseDificulty();
        }
        // After 45 kills the yellow and red kunai can be chosen by keypad or top-row keys, but key
        // 3 stays silent.
        Play.Do("send gui_tips1(Clone) showTip");
        Assert.Contains("sound: kunai at pitch 1.12", Play.Do("key Keypad1"));
        Assert.Equal("cursor_yellow", Cursor.current.name);
        Assert.Contains("sound: kunai at pitch 1.19", Play.Do("key Alpha2", "wait 0.02"));
        Assert.Equal("cursor_red", Cursor.current.name);
        Assert.True(Kunai("rouge").particleSystem.isPlaying);
        Assert.False(Kunai("jaune").particleSystem.isPlaying);
        // Clicking the already chosen red button goes back to the default cursor.
        Assert.Contains("sound: kunai at pitch 1.06", Play.Do("click gui_kunai_rouge(Clone)"));
        Assert.Equal("cursor_default", Cursor.current.name);
        Assert.DoesNotContain("sound:", Play.Do("key Alpha3"));
    }

    [Fact]
    public void KillsSpeedUpSpawningAndUnlockStrongerSoldiers()
    {
        LevelArcade level = Play.NewGame();
        for (int kill = 0; kill < 6; kill++) {
            level.IncreaseDificulty();
        }
        Assert.Contains("gui_speedUp(Clone) \"Speed up !\"", Play.Do("wait 0.02"));
        // Six kills bring the first speed-up to 1.8 s; at 16 kills the cooldown rises to 1.95 s
        // while a new soldier and the yellow kunai unlock.
        Assert.Equal(1.8f, level.baseCooldown, 3);
        for (int kill = 6; kill < 16; kill++) {
            level.IncreaseDificulty();
        }
        string unlock = Play.Do("wait 0.02");
        Assert.Contains("gui_newSoldier(Clone) \"New soldier !\"", unlock);
        Assert.Contains("  gui_kunai_jaune(Clone)", unlock);
        Assert.Equal(1.95f, level.baseCooldown, 3);
        var lives = new HashSet<int>();
        // Thirty spawns after that unlock give soldiers of only 1 and 2 life points, each tinted
        // with soldiersLvl at its lifePoint.
        for (int i = 0; i < 30; i++) {
            level.spawnSoldier();
        }
        Play.Do("wait 0.02");
        foreach (S_footman soldier in level.GetComponentsInChildren<S_footman>()) {
            Assert.Equal(AbstractSoldier.soldiersLvl[soldier.lifePoint], soldier.GetComponent<SpriteRenderer>().color);
            lives.Add(soldier.lifePoint);
        }
        Assert.Equal(new[] { 1, 2 }, lives.OrderBy(l => l));
        S_footman strongest = FactorySoldier.createSoldier(TYPE_NINJA.NORMAL).GetComponent<S_footman>();
        // Adding as much life as soldiersLvl has entries gives magenta.
        strongest.addLife(AbstractSoldier.soldiersLvl.Length);
        Assert.Equal(Color.magenta, strongest.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void SpeedStepsGrowAndUnlocksStopAtLvlMax()
    {
        LevelArcade level = Play.NewGame();
        var speedUps = new List<int>();
        for (int kill = 1; kill <= 400; kill++) {
            float before = level.baseCooldown;
            level.IncreaseDificulty();
            if (level.baseCooldown < before) {
                speedUps.Add(kill);
            }
        }
        // Speed-ups come at kills 6, 13, 21, 31 and 43, gaps of 7, 8, 10 and 12; after 400 kills
        // there are exactly three kunai buttons and three unlock notices.
        Assert.Equal(new[] { 6, 13, 21, 31, 43 }, speedUps.Take(5));
        string[] labels = Engine.roots.Where(g => g.name == "gui_speedUp(Clone)").Select(g => g.guiText.text).ToArray();
        Assert.Equal(new[] { "Speed up !", "Super Speed !", "MAX SPEED !" }, labels.Distinct());
        Assert.Equal(3, level.GetComponentsInChildren<AbstractNinjaButton>().Length);
        Assert.Equal(3, Engine.roots.Count(g => g.name == "gui_newSoldier(Clone)"));
    }

    [Fact]
    public void BackgroundClickPlaysItsSound()
    {
        // Without starting a game, a click on the background still plays its sound.
        Play.New();
        Assert.Contains("sound: background", Play.Do("click background"));
    }
}
