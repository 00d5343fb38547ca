/*
 * Checks how animals behave in a level by playing it through console commands. Each test opens a
 * level with Play.Level, giving a level number and any opening commands, issues further commands
 * with Play.Then, and reads positions, clips, counts and panels between waits.
 */
using UnityEngine;
using Xunit;

public class AnimalTests
{
    static float DistanceToPlayer(NaveMoveTarget animal)
    {
        return Vector3.Distance(animal.transform.position, Scenes.Player.position);
    }

    [Fact]
    public void AnimalsIdleOrWalkAndRunFromWaypointToWaypoint()
    {
        Play.Level(0);
        Vector3 idleAt = Play.Animal(0).transform.position;
        Play.Then("wait 20");
        Assert.Equal("idle", Play.Animal(0).animCntrlr.playing);
        Assert.Equal(idleAt, Play.Animal(0).transform.position);
        Assert.Equal("Run", Play.Animal(2).animCntrlr.playing);
        // Animal 1 started at (-40, 0, 40): past the first and second waypoints, (-20, 0, 40) and
        // (20, 0, 40), it walks toward the third, (20, 0, 80).
        NaveMoveTarget walker = Play.Animal(1);
        Assert.Equal("Walk", walker.animCntrlr.playing);
        Assert.True(walker.transform.position.x > 10 && walker.transform.position.z > 45);
    }

    [Fact]
    public void AttackingAnimalsRunAtThePlayerDrainHealthAndSetOffTheOthers()
    {
        Play.Level(0);
        NaveMoveTarget animal = Play.Animal(3);
        // Child 1 is the Head part, because Scenes.Animal adds Blood first; setting Attack on the
        // head must reach the body within the three frames that wait 0.1 plays.
        animal.transform.GetChild(1).GetComponent<NaveMoveTarget>().Attack = true;
        Play.Then("wait 0.1");
        Assert.True(animal.Attack);
        Assert.Equal("Run", animal.animCntrlr.playing);
        Play.Then("wait 12");
        Assert.InRange(DistanceToPlayer(animal), 0, 4);
        Assert.Equal("Attack", animal.animCntrlr.playing);
        float health = Play.Game.HealthBar.value;
        Play.Then("wait 1");
        // One second of attack costs 4 health, checked to one decimal place.
        Assert.Equal(health - 4, Play.Game.HealthBar.value, 1);

        Play.Then("alert 1", "wait 0.1");
        Assert.True(Play.Animal(0).Attack && Play.Animal(2).Attack && Play.Animal(10).Attack);
        Assert.False(Play.Animal(5).Attack);
    }

    [Fact]
    public void ShotAnimalsDieCountOnceAndAreRemovedSevenSecondsLaterButSaveFailsTheLevel()
    {
        Play.Level(0, "shoot 1", "wait 1");
        NaveMoveTarget dead = Play.Animal(1);
        Vector3 diedAt = dead.transform.position;
        Play.Then("wait 2");
        Assert.Equal("death", dead.animCntrlr.playing);
        Assert.Equal(diedAt, dead.transform.position);
        Assert.Equal(1, Play.Game.DieCount);
        Play.Then("wait 4.5");
        // The stub's == counts a destroyed object as null; by this point 7.5 seconds have passed
        // since the shot (1 + 2 + 4.5).
        Assert.True(dead == null);
        Assert.Equal(10, Play.Game.AttackAnimal.Count);

        Play.Level(6, "NoticeForLevels", "shoot 11", "wait 1.9");
        // Animal 11 in level 6 is Save, the extra animal that Scenes adds to that group.
        Assert.Equal("Save", Play.Animal(11).gameObject.name);
        Assert.False(Play.Game.FailPanal.activeSelf);
        Play.Then("wait 0.2");
        // Killing Save shows the fail panel between 1.9 and 2.1 seconds after the shot.
        Assert.True(Play.Game.FailPanal.activeSelf);
        Play.Then("wait 7");
        Assert.Equal(0, Play.Game.DieCount);
        Assert.Equal(12, Play.Game.AttackAnimal.Count);
    }

    [Fact]
    public void TheLionSpeedsUpAndKillingTheCivilianFailsTheLevel()
    {
        Play.Level(6, "NoticeForLevels", "wait 10.1");
        NaveMoveTarget lion = Play.Animal(12);
        NaveMoveTarget civilian = Play.Animal(11);
        Play.Then("wait 4.1");
        // This checks the agent's speed after 14.2 seconds in the level, to three decimals.
        Assert.Equal(3.54f, lion.Agent.speed, 3);
        Play.Then("wait 5");
        Assert.Equal("death", civilian.animCntrlr.playing);
        Vector3 lionAt = lion.transform.position;
        Play.Then("wait 1");
        // Once the civilian plays death, the lion stays where it stands.
        Assert.Equal(lionAt, lion.transform.position);
        Assert.False(Play.Game.FailPanal.activeSelf);
        Play.Then("wait 3.5");
        Assert.True(Play.Game.FailPanal.activeSelf);
    }
}
