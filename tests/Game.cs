using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Boots the game afresh with its own save folder, as the player would start it.</summary>
static class Game {
    public static GameDataManager Boot() {
        string folder = Path.Combine(Path.GetTempPath(), "quiz-tests", Guid.NewGuid().ToString());
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        Player.Boot();
        return UnityEngine.Object.FindObjectOfType<GameDataManager>();
    }

    /// <summary>Restarts the game on the same save folder.</summary>
    public static GameDataManager Restart() {
        Player.Boot();
        return UnityEngine.Object.FindObjectOfType<GameDataManager>();
    }

    public static void Click(string name, int n = 1) {
        Assert.True(Player.Click(name, n), "no shown " + name + " " + n + " on\n" + Player.Screen());
        Player.Settle();
    }

    public static void Escape() {
        Player.Escape();
        Player.Settle();
    }
}
