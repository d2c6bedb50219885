using System;
using UnityEngine;

/// <summary>
/// Starts the game at Title0 and reads commands from standard input, one a line, until the input
/// ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Commands.Start();
        string line;
        while (!Engine.Quitting && (line = Console.ReadLine()) != null) Commands.Run(line);
    }
}
