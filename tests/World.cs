using System;
using System.IO;
using UnityEngine;

/// <summary>Builds the example's scenes for a test, with its own data folder.</summary>
public static class World
{
    static string data;

    public static void Fresh(bool keepData = false)
    {
        if (!keepData || data == null) data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", data);
        Host.Reset();
        UnityEngine.Random.InitState(7);
    }

    public static void Game(bool keepData = false)
    {
        Fresh(keepData);
        GameScene.LaunchReport = false;
        Program.Start("Game");
    }

    public static void Samples()
    {
        Fresh();
        Program.Start("Samples");
    }

    public static GameObject Find(string name) => Program.Find(name);
    public static T Get<T>(string name) => Find(name).GetComponent<T>();
    public static void Run(float seconds) => Host.Run(seconds, 0.02f);
    public static GameObject Player => Find("Player");

    /// <summary>An instance of a prefab at a place, as a spawn spot or the generator puts one.</summary>
    public static GameObject Put(GameObject prefab, Vector3 at)
    {
        var go = UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity);
        go.name = prefab.name;
        return go;
    }

    /// <summary>Puts the player at a place, facing along +z with a level view.</summary>
    public static void Stand(Vector3 at)
    {
        Player.transform.position = at;
        Player.transform.rotation = Quaternion.identity;
        Find("Main Camera").transform.localRotation = Quaternion.identity;
    }
}
