using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game's classes share static state (singletons, PlayerPrefs): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared engine, no saved data, the desktop platform and the game's
/// static caches unloaded; what the stand-ins print goes to Output.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Engine.Out = Output;
        PlayerPrefs.DeleteAll();
        Application.platform = RuntimePlatform.WindowsPlayer;
        Screen.width = 480;
        Screen.height = 800;
        Screen.dpi = 96f;
        Screen.currentResolution = new Resolution { width = 1920, height = 1080 };
        GameDataManager.isDebug = false;
        // Seeded, so that the gaps and the item draws are the same on every run.
        UI_Manager.GetRandom = new System.Random(1);
        WallControl.GetRandom = new System.Random(1);
        SetStatic(typeof(ItemDataManager), "isInit", false);
        SetStatic(typeof(BadgesDataManager), "isInit", false);
        SetStatic(typeof(GameDataManager), "isInit", false);
        SetStatic(typeof(GameDataManager), "time_now", 0f);
    }

    protected static void SetStatic(System.Type type, string name, object value)
    {
        type.GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
    }

    /// <summary>Runs the frames of the given time, 60 a second.</summary>
    protected static void Wait(float seconds)
    {
        for (int i = 0; i < (int)System.Math.Round(seconds * 60f); i++) Engine.Frame();
    }
}
