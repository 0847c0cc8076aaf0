// The host: a console program that plays the Unity engine's part for the game. It starts on
// sceneHome and reads commands from standard input, one a line, until end of input or
// Application.Quit. `-- Android` runs it as the Android platform, otherwise the Windows player.
using System;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        Host.Start(Array.IndexOf(args, "Android") >= 0 ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                Host.Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
        // Unity writes the saved preferences when the program ends.
        PlayerPrefs.Save();
    }
}
