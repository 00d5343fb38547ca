/*
 * Drives whole levels through Play and checks GameManager's rules: which enemy group is active,
 * the countdown, the win and loss delays, notice and pause time scales, the scene buttons and
 * level 6's lion spawns. Each test restarts from the menu with Play.Level, which spends 0.1 s
 * before its own commands. Time advances only through wait commands, so every elapsed time below
 * includes that first 0.1 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void StartingALevelActivatesOnlyItsEnemyGroupAsTheAttackList()
    {
        Play.Level(3);
        GameManager game = Play.Game;
        // Only the chosen index among the ten groups may be active, and the attack list must be
        // exactly that group's children in child order.
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, 10).Where(i => game.LevelsEnemy[i].activeSelf));
        Transform group = game.LevelsEnemy[3].transform;
        Assert.Equal(Enumerable.Range(0, group.childCount).Select(i => group.GetChild(i).gameObject), game.AttackAnimal);
        Assert.Equal("00/5", game.AnimalCountText.text);
    }

    [Fact]
    public void CountdownShowsMinutesAndSecondsStopsAtOneSecondAndFailsOnlyLevel8()
    {
        Play.Level(0, "wait 5");
        GameManager game = Play.Game;
        // By now 5.1 s have passed, and 01:54 fits a countdown from 120 s that shows whole seconds
        // truncated (114.9 shows as 01:54).
        Assert.Equal("01:54", game.Timer.text);
        Play.Then("wait 125");
        // At 130.1 s elapsed, the timer is held between 0.9 and 1 rather than going lower, and
        // level 0 does not fail on it.
        Assert.InRange(game.TimeLeft, 0.9f, 1);
        Assert.False(game.FailPanal.activeSelf);

        Play.Level(8, "wait 5");
        Assert.Equal("01:54", Play.Game.Timer.text);
        // At 118.1 s elapsed the time is not up yet; the next 5 s pass the end, and level 8 turns
        // that into a fail.
        Play.Then("wait 113");
        Assert.False(Play.Game.FailPanal.activeSelf);
        Play.Then("wait 5");
        Assert.True(Play.Game.FailPanal.activeSelf);
    }

    [Fact]
    public void ReachingTheKillTargetAddsCoinsAndOpensTheCompletePanelFiveSecondsLater()
    {
        Play.Level(0);
        Play.Shoot(3);
        GameManager game = Play.Game;
        Assert.Equal("03/3", game.AnimalCountText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsCompleted"));
        Assert.Equal("800", game.Coins.text);
        // Shoot already waited 0.1 s after the third kill, so the panel is hidden at 4.9 s and
        // shown at 5.1 s.
        Play.Then("wait 4.8");
        Assert.False(game.CompletPanal.activeSelf);
        Play.Then("wait 0.2");
        Assert.True(game.CompletPanal.activeSelf);
    }

    [Fact]
    public void LowHealthOpensTheFailPanelTwoSecondsLater()
    {
        Play.Level(0);
        Play.Game.HealthBar.value = 2;
        Play.Then("wait 1.9");
        Assert.False(Play.Game.FailPanal.activeSelf);
        Play.Then("wait 0.2");
        Assert.True(Play.Game.FailPanal.activeSelf);
    }

    [Fact]
    public void NoticeLevelsSlowTimeUntilTheNoticeIsClosed()
    {
        foreach ((int level, string notice) in new[] { (0, ""), (1, "NoticPanal"), (2, "NoticPanal1"), (6, "NoticPanal2"), (9, "NoticPanal3") })
        {
            Play.Level(level);
            GameManager game = Play.Game;
            GameObject[] notices = { game.NoticPanal, game.NoticPanal1, game.NoticPanal2, game.NoticPanal3 };
            Assert.Equal(notice, string.Join(" ", notices.Where(panel => panel.activeSelf).Select(panel => panel.name)));
            // Levels without a notice keep normal speed, while the others run at 0.001 so the
            // level barely moves while the panel is open; NoticeForLevels restores 1.
            Assert.Equal(notice == "" ? 1 : 0.001f, Time.timeScale);
            Play.Then("NoticeForLevels", "wait 0.1");
            Assert.DoesNotContain(notices, panel => panel.activeSelf);
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void PauseStopsTimeUntilResumeRestartOrHome()
    {
        Play.Level(0, "Puse");
        GameManager game = Play.Game;
        float timeLeft = game.TimeLeft;
        Play.Then("wait 2");
        Assert.True(game.PusePanal.activeSelf);
        Assert.Equal(timeLeft, game.TimeLeft);
        Play.Then("Resume", "wait 2");
        Assert.False(game.PusePanal.activeSelf);
        Assert.Equal(timeLeft - 2, game.TimeLeft, 2);

        Play.Then("Puse", "ReStartButten", "wait 0.1", "wait 2");
        // Restart reloads the level with a fresh timer, which reads between 117 and 118 after 2.1
        // s.
        Assert.InRange(Play.Game.TimeLeft, 117, 118);
        Play.Then("Puse", "HomeButten", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void NextRestartAndHomeLoadTheirScenes()
    {
        Play.Level(9, "NextButten", "wait 0.1");
        Assert.Equal(1, MainManu.currentLevel);
        Assert.True(Play.Game.LevelsEnemy[1].activeSelf);
        Play.Then("NextButten", "wait 0.1");
        Assert.Equal(2, MainManu.currentLevel);

        Play.Then("shoot 0", "wait 0.1", "ReStartButten", "wait 0.1");
        Assert.Equal(2, MainManu.currentLevel);
        // Restart keeps level 2 but resets the kill count and the shot animal's health to 100.
        Assert.Equal(0, Play.Game.DieCount);
        Assert.Equal(100, Play.Animal(0).health);

        Play.Then("HomeButten", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void Level6SpawnsALionAtASpawnPointEveryTenSecondsUntilTheTimerEnds()
    {
        // NoticeForLevels restores normal speed first, so the waits count in full; at 9.8 s only
        // the twelve placed animals exist.
        Play.Level(6, "NoticeForLevels", "wait 9.8");
        Assert.Equal(12, Program.Animals().Length);
        Play.Then("wait 0.3");
        NaveMoveTarget lion = Play.Animal(12);
        Assert.True(lion.IsLion);
        Assert.Contains(Play.Game.DinoPosition, point => Vector3.Distance(point.transform.position, lion.transform.position) < 1);
        Play.Then("wait 10");
        Assert.Equal(14, Program.Animals().Length);

        Play.Then("wait 110");
        // From 10 s to 110 s one lion spawns every 10 s, eleven in all, making 23, and no more
        // appear in the following 20 s.
        Assert.Equal(23, Program.Animals().Length);
        Play.Then("wait 20");
        Assert.Equal(23, Program.Animals().Length);
    }
}
