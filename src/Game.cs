/*
 * Holds save data. Game.current is the shared save. Its Levels record keeps the level name,
 * number, highest level, unlock flag, health and mana as strings, and a new Game starts at the
 * set-up state with every value "0".
 */
using UnityEngine;

[System.Serializable]
public class Levels
{
    public string number;
    public string highestLevelNumber;
    public string name;
    public string oliUnlocked;
    public string playerHealth;
    public string manaHealth;

    public Levels()
    {
        name = string.Empty;
        number = string.Empty;
        highestLevelNumber = string.Empty;
        oliUnlocked = string.Empty;
        playerHealth = string.Empty;
        manaHealth = string.Empty;
    }
}

[System.Serializable]
public class Game
{
    public Levels Level;
    public PlayerData PlayerData;
    public static Game current;

    public Game()
    {
        Level = new Levels();
        Level.name = "SetUpState";
        // Lost_Scene_Manager parses a Level.number with int.Parse, so it must stay a numeric
        // string.
        Level.number = "0";
        Level.highestLevelNumber = "0";
        Level.oliUnlocked = "0";
        Level.playerHealth = "0";
        Level.manaHealth = "0";

        PlayerData = new PlayerData();
    }
}
