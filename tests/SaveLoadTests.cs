/*
 * Checks SaveLoad against the savedGames.gd file in dataPath. A saved Game reads back with its
 * level and profile fields, a file holding another serialized type makes Load throw
 * SerializationException, and with no file Load leaves the list object it held in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class SaveLoadTests : WorldTest
{
    [Fact]
    public void SavedGamesReadBackEqual()
    {
        Game.current = new Game();
        Game.current.Level.name = "PlayStateScene3";
        Game.current.Level.number = "3";
        Game.current.PlayerData.PlayerArray[1, 0] = "Morgan";
        SaveLoad.Save();

        // The list is emptied before Load, so the Single assert counts only the games read from
        // the file.
        SaveLoad.savedGames = new List<Game>();
        SaveLoad.Load();

        Game loaded = Assert.Single(SaveLoad.savedGames);
        Assert.Equal("PlayStateScene3", loaded.Level.name);
        Assert.Equal("3", loaded.Level.number);
        Assert.Equal("Morgan", loaded.PlayerData.PlayerArray[1, 0]);
    }

    [Fact]
    public void AForeignTypeInTheFileStopsTheLoad()
    {
        using (FileStream file = File.Create(Path.Combine(dataPath, "savedGames.gd")))
        {
#pragma warning disable SYSLIB0011
            new BinaryFormatter().Serialize(file, new List<Version> { new Version(1, 2) });
#pragma warning restore SYSLIB0011
        }

        Assert.Throws<SerializationException>(() => SaveLoad.Load());
    }

    [Fact]
    public void WithNoFileSavedGamesKeepsWhatItHeld()
    {
        var held = new List<Game> { new Game() };
        SaveLoad.savedGames = held;

        SaveLoad.Load();

        // Same checks reference identity: Load kept the same list object, not an equal copy.
        Assert.Same(held, SaveLoad.savedGames);
    }
}
