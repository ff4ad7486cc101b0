using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from nothing saved, in its own preferences file.
/// </summary>
static class Fresh
{
    static Fresh()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "runner-tests-" + Guid.NewGuid() + ".json"));
    }

    public static void Data()
    {
        PlayerPrefs.DeleteAll();
        NewGameData();
    }

    /// <summary>
    /// The next GameData.Instance is read from PlayerPrefs again.
    /// </summary>
    public static void NewGameData()
    {
        typeof(GameData).GetField("s_Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    /// <summary>
    /// Booted to the main menu by the example's own code.
    /// </summary>
    public static void Game()
    {
        Data();
        Host.Boot();
    }
}
