using System;
using UnityEngine;

// The start: registers the scenes, loads "splash" and reads commands, one a line, until the end
// of standard input.
Scenes.Register();
Engine.Unloading += () =>
{
    Console.WriteLine("leaving " + Application.loadedLevelName + ":");
    Commands.Show();
};
Engine.Load("splash");
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        Commands.Run(line);
    }
    catch (Exception e)
    {
        Console.WriteLine(e);
    }
}
