/*
 * Checks rules that span levels: each kill target matches its count text, LevelsCompleted grows
 * only from the furthest level, and completion and failure exclude each other.
 */
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void EachLevelsKillTargetMatchesItsCountText()
    {
        for (int level = 0; level < 10; level++)
        {
            Play.Level(level);
            Assert.Equal("00/" + Play.Game.AnimalKill, Play.Game.AnimalCountText.text);
        }
    }

    [Fact]
    public void LevelsCompletedRisesOnlyFromTheFurthestLevelAndNeverOnLevel9()
    {
        // Each row gives the level, its kill target, and stored progress before and after; only
        // level 3 with progress 3 raises it, yet each win still pays 800.
        foreach ((int level, int target, int completedBefore, int completedAfter) in new[] { (3, 5, 3, 4), (0, 3, 3, 3), (9, 5, 9, 9) })
        {
            Play.Level(level);
            PlayerPrefs.SetInt("LevelsCompleted", completedBefore);
            Play.Shoot(target);
            Assert.Equal("800", Play.Game.Coins.text);
            Assert.Equal(completedAfter, PlayerPrefs.GetInt("LevelsCompleted"));
        }
    }

    [Fact]
    public void CompleteAndFailPanelsExcludeEachOther()
    {
        // The civilian's death fails level 6 first; reaching the target after that opens nothing.
        Play.Level(6, "NoticeForLevels", "shoot 11", "wait 2.1");
        Assert.True(Play.Game.FailPanal.activeSelf);
        Play.Shoot(11);
        Play.Then("wait 5");
        Assert.False(Play.Game.CompletPanal.activeSelf);

        // Completed first, the civilian's death fails nothing.
        Play.Level(6, "NoticeForLevels");
        // Shoot(11) kills animals 0 to 10, level 6's eleven targets, and leaves index 11 for the
        // civilian.
        Play.Shoot(11);
        Play.Then("wait 5", "shoot 11", "wait 2.1");
        Assert.True(Play.Game.CompletPanal.activeSelf);
        Assert.False(Play.Game.FailPanal.activeSelf);
    }
}
