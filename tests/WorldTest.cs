using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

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

    protected static GameObject Box(string name, Vector3 position, Vector3 size, string tag = "Untagged", bool trigger = false)
    {
        var go = new GameObject(name);
        go.tag = tag;
        go.transform.position = position;
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }
}
