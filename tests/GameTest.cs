using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one global world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new run of the game, as the start does, and plays it by its commands.</summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    protected readonly Game game;

    protected GameTest()
    {
        Console.SetOut(output);
        game = new Game();
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected string Play(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var command in commands) game.Run(command);
        return output.ToString();
    }

    protected bool On(string name) => game.Find(name)?.activeInHierarchy == true;

    protected T Get<T>(string name) where T : class => game.Find(name).GetComponent<T>();

    /// <summary>Opens a level from the level selection, as the player does.</summary>
    protected void Level(int number, int unlocked = 0)
    {
        PlayerPrefs.SetInt("LevelUnlocked", unlocked);
        Play("click Play", "click OpenLevel " + number, "wait 5");
    }
}
