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
    Host.Execute(line, Console.Out);
}
