using System;
using UnityEngine;

// The start: builds the game's scene, loads it and feeds the player's input from standard input.
// Options: --prefs FILE keeps PlayerPrefs in FILE (default PlayerPrefs.txt here).
for (int i = 0; i + 1 < args.Length; i++)
    if (args[i] == "--prefs") PlayerPrefs.FilePath = args[i + 1];

Host.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    try
    {
        Host.Execute(line, Console.Out);
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("Not understood: " + line);
    }
}
