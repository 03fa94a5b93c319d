// Starts the game on the engine stand-in and plays it from typed commands, one a line (see README.md).
using System;
using UnityEngine;

var game = new Game();
for (string line; !Engine.Quitting && (line = Console.ReadLine()) != null;)
{
    try
    {
        game.Run(line);
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("Not understood: " + line);
    }
}
