using System;
using UnityEngine;

/// <summary>
/// The example host: builds the scenes in code, starts in MainMenu and takes one command a line
/// from standard input. PlayerPrefs live in playerprefs.txt in the working folder.
/// </summary>
public static class Program
{
    public const string PrefsFile = "playerprefs.txt";

    public static void Main()
    {
        Scenes.Register();
        EngineHost.Reset(PrefsFile);
        EngineHost.Load("MainMenu");
        EngineHost.Step();
        Console.WriteLine("MainMenu loaded. " + Commands.Usage);
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Commands.Run(line));
        }
        // The engine saves PlayerPrefs when the application quits.
        PlayerPrefs.Save();
    }
}
