// Starts the scene named on the command line (Profile or Training), then takes button presses from
// standard input, one a line, and after each prints what is shown. Application.Quit ends the run.
using System;
using UnityEngine;

Application.quitting += () => Environment.Exit(0);
Scenes.Load(args.Length > 0 ? args[0] : "Profile");
Scenes.Show();
string line;
while ((line = Console.ReadLine()) != null)
{
    if (!Scenes.Press(line)) Console.WriteLine("(still waiting: the game is paused)");
    Scenes.Show();
}
