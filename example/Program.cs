// The start: builds the scene and plays the game from typed commands, one a line (see README.md),
// printing a status line after each. PlayerPrefs live in prefs.txt in the working folder.
using System;
using UnityEngine;

GameScene scene = new GameScene("prefs.txt", Environment.TickCount);
Console.WriteLine(scene.Status());
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    try
    {
        scene.Command(line);
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException)
    {
        Console.WriteLine("Can't read \"" + line + "\"; see README.md for the commands.");
    }
    Console.WriteLine(scene.Status());
}
