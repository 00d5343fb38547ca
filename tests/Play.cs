using System;
using System.IO;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game from the start with example/'s typed commands.</summary>
static class Play
{
    public static MainManu Manu
    {
        get { return (MainManu)Program.Script(); }
    }

    public static GameManager Game
    {
        get { return (GameManager)Program.Script(); }
    }

    public static NaveMoveTarget Animal(int number)
    {
        return Program.Animals()[number];
    }

    public static void Menu(params string[] commands)
    {
        Scenes.Start();
        Then(commands);
    }

    /// <summary>Opens the menu and calls the level button's method, unlocked or not.</summary>
    public static void Level(int level, params string[] commands)
    {
        Scenes.Start();
        Manu.levelselection(level);
        Then("wait 0.1");
        Then(commands);
    }

    public static void Then(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Command(command);
        }
    }

    public static void Shoot(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Then("shoot " + i);
        }
        Then("wait 0.1");
    }

    public static string Printed(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Then(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
