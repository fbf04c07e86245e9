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
    player.Run(line);
}
