// The start: creates the "GlobalWork" object with GlobalWork, runs the frames; once TitleScene is loaded it
// adds that scene's Title, gives one touch, and prints the level reached.
using System;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        EngineHost.LevelLoaded += level =>
        {
            if (level == "TitleScene") EngineHost.Make("Title").AddComponent<Title>();
        };
        EngineHost.Make("GlobalWork").AddComponent<GlobalWork>();
        EngineHost.RunUntil(() => EngineHost.LoadedLevel == "TitleScene", 5);
        EngineHost.Step(2);
        EngineHost.Touch(320, 480);
        EngineHost.Step();
        EngineHost.Release();
        Console.WriteLine("Level reached: " + EngineHost.LoadedLevel);
        return EngineHost.LoadedLevel == "TitleScene" ? 1 : 0;
    }
}
