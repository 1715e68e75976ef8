using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Each test starts from an empty world and an empty save folder of its own.</summary>
public abstract class WorldTest : IDisposable
{
    protected readonly string dataPath;

    protected WorldTest()
    {
        StandIn.Reset();
        dataPath = Path.Combine(Path.GetTempPath(), "dungeon-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataPath);
        StandIn.PersistentDataPath = dataPath;
        SaveLoad.savedGames = new List<Game>();
        Game.current = null;
    }

    public void Dispose()
    {
        StandIn.Reset();
        try { Directory.Delete(dataPath, true); } catch (IOException) { }
    }

    /// <summary>The first scene as the player program opens it (the GameManager and its HUD); a test then lays its level out.</summary>
    protected static void OpenFirstScene()
    {
        Scenes.Install();
        SceneManager.LoadScene(0);
        StandIn.Step();
    }

    /// <summary>StateManager creates the player from the prefab, as the level states do.</summary>
    protected static GameObject StartAt(Vector3 position)
    {
        StateManager.manager.CreateThePlayer(position, Quaternion.identity);
        StandIn.Run(0.1f);
        return StateManager.manager.Player;
    }

    /// <summary>Floor tiles of 1 unit from z fromZ to toZ (and x fromX to toX), their top at y.</summary>
    protected static void Floor(int fromZ, int toZ, float y = 0f, int fromX = 0, int toX = 0)
    {
        for (int x = fromX; x <= toX; x++)
            for (int z = fromZ; z <= toZ; z++) Box("Floor", new Vector3(x, y - 0.05f, z), new Vector3(1, 0.1f, 1), "Ground");
    }

    /// <summary>Presses key for one frame, then runs thenRun seconds.</summary>
    protected static void Tap(string key, float thenRun = 1f)
    {
        KeyCode code = StandIn.KeyFromName(key);
        StandIn.Press(code);
        StandIn.Step();
        StandIn.Release(code);
        StandIn.Run(thenRun);
    }

    protected static GameObject Box(string name, Vector3 position, Vector3 size, string tag = "Untagged", bool trigger = false)
    {
        var go = new GameObject(name);
        go.tag = tag;
        if (tag == "Enemy") go.layer = Scenes.MonsterLayer;
        go.transform.position = position;
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>A box under parent (its trigger zone, pad or moving part), at a world position.</summary>
    protected static GameObject Part(GameObject parent, string name, Vector3 position, float size = 0.9f, string tag = "Untagged", bool trigger = true)
    {
        GameObject part = Box(name, position, Vector3.one * size, tag, trigger);
        part.transform.SetParent(parent.transform);
        return part;
    }

    /// <summary>An object under parent at a local position, with the components given.</summary>
    protected static GameObject Child(string name, GameObject parent, Vector3 localPosition, params Type[] components)
    {
        var go = new GameObject(name, components);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = localPosition;
        return go;
    }
}
