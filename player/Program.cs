using System;
using System.IO;
using UnityEngine;

// Plays the game from commands on standard input, one a line, until its end or Quit.
string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "SalesProfessional");
Directory.CreateDirectory(folder);
PlayerPrefs.path = Path.Combine(folder, "prefs.txt");
var player = new Player();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    try
    {
        player.Run(line);
    }
    catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("Unknown command: " + line);
    }
}
