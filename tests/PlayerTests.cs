/*
 * Tests the player's classes inside the first scene, which the constructor opens for every test:
 * keyed steps and turns, falling, the action on a chest, damage and death, the first level state
 * and the look-around camera. Each test builds its layout with WorldTest's Floor, Box and StartAt
 * helpers, drives input with Tap or direct calls, and moves time forward with StandIn.Step and
 * StandIn.Run.
 */
using System.Collections.Generic;
using Assets.Code.States;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The player's classes as a level holds them: the first scene's GameManager and HUD, the Player prefab.</summary>
public class PlayerTests : WorldTest
{
    public PlayerTests() { OpenFirstScene(); }

    [Fact]
    public void KeysStepAndTurnOnTheFloorAndAWallStopsTheStep()
    {
        Floor(0, 3);
        Box("Wall", new Vector3(0, 0.5f, 2), Vector3.one, "Wall");
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));

        Tap("w");
        // One press of w moves exactly one unit, from z 0 to z 1.
        Assert.Equal(new Vector3(0, 0.5f, 1), player.transform.position);

        // The wall box at z 2 blocks the second step, so the position stays at z 1.
        Tap("w");
        Assert.Equal(new Vector3(0, 0.5f, 1), player.transform.position);

        Tap("q");
        // After q the yaw is 270 degrees, compared to one decimal place.
        Assert.Equal(270f, player.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void WithNoFloorThePlayerFallsAndTheLandingHurts()
    {
        Floor(0, 0);
        GameObject player = StartAt(new Vector3(0, 12.5f, 0));

        // Three seconds are enough for a 12-unit drop from y 12.5 to resting at y 0.5.
        StandIn.Run(3f);

        Assert.Equal(0.5f, player.transform.position.y, 2);
        // The landing costs 10 health, from 100 to 90.
        Assert.Equal(90, HealthManager.instance.playerHealth);
    }

    [Fact]
    public void TheActionOpensTheChestAheadAndItsItemLandsAfterTheLid()
    {
        Floor(0, 1);
        var chest = Box("Chest", new Vector3(0, 0.5f, 1), new Vector3(0.8f, 0.8f, 0.8f), "Chest");
        chest.AddComponent<Animator>();
        chest.AddComponent<ChestControl>().SFX_Chest_Source = chest.AddComponent<AudioSource>();
        // The trigger zone is parented to the chest and covers the player's cell at z 0 with the
        // chest one step ahead.
        var zone = Box("ChestZone", new Vector3(0, 0.5f, 0), new Vector3(0.9f, 0.9f, 0.9f), trigger: true);
        zone.AddComponent<MessageCollision_Chest>();
        zone.transform.SetParent(chest.transform);
        StartAt(new Vector3(0, 0.5f, 0));
        HealthManager.instance.playerHealth = 50;
        HealthManager.instance.manaHealth = 50;

        UIButtonListeners.instance.Action();
        StandIn.Run(1f);
        Assert.True(chest.GetComponent<ChestControl>().chestOpen);
        // After 1 s the chest is open but health and mana are unchanged; they change only after a
        // further 1.5 s, once the item lands.
        Assert.Equal((50, 50), (HealthManager.instance.playerHealth, HealthManager.instance.manaHealth));

        StandIn.Run(1.5f);
        Assert.NotEqual((50, 50), (HealthManager.instance.playerHealth, HealthManager.instance.manaHealth));
    }

    [Fact]
    public void ABlowLowersHealthAndTheSliderAndDeathLeadsToTheLostScene()
    {
        Game.current = new Game();
        StartAt(new Vector3(0, 0.5f, 0));

        HealthManager.instance.DecrementHealth(30);
        StandIn.Step();
        Assert.Equal(70, HealthManager.instance.playerHealth);
        // The health slider follows playerHealth after one step.
        Assert.Equal(70f, UIButtonListeners.instance.HealthSlider.value);

        HealthManager.instance.DecrementHealth(70);
        StandIn.Run(3f);

        Assert.Equal("LostScene_1", SceneManager.GetActiveScene().name);
        // Health 0 leads to LostScene_1 within 3 s, with the player one unit behind his start, at
        // z -1.
        Assert.Equal(new Vector3(0f, 0.5f, -1f), StateManager.manager.Player.transform.position);
    }

    [Fact]
    public void PlayStateScene1PlacesThePlayerRestoresHealthRecordsTheLevelAndSaves()
    {
        Game.current = new Game();
        // The level keeps health and mana as strings; the state puts them back as the numbers 40
        // and 30.
        Game.current.Level.playerHealth = "40";
        Game.current.Level.manaHealth = "30";
        StandIn.Step();

        StateManager.manager.SwitchState(new PlayStateScene1(StateManager.manager));

        Assert.Equal(new Vector3(-2, 6.5f, -10), StateManager.manager.Player.transform.position);
        Assert.Equal((40, 30), (HealthManager.instance.playerHealth, HealthManager.instance.manaHealth));
        StandIn.Step();
        // The scene switch shows up one step after SwitchState.
        Assert.Equal("TheKeep_Entrance", SceneManager.GetActiveScene().name);
        // The list is emptied before Load so the asserts read what the state wrote to disk.
        SaveLoad.savedGames = new List<Game>();
        SaveLoad.Load();
        Levels saved = SaveLoad.savedGames[SaveLoad.savedGames.Count - 1].Level;
        Assert.Equal(("PlayStateScene1", "1", "1"), (saved.name, saved.number, saved.highestLevelNumber));
    }

    [Fact]
    public void TheLookAroundCameraIsFoundUnderTheGameManagersPlayer()
    {
        StartAt(new Vector3(0, 0.5f, 0));
        var finder = new GameObject("LookAround").AddComponent<GetCameraForLookAround>();
        StandIn.Step();

        // One step after it is added, the finder holds the Camera on ActionDetector's rotating
        // camera object.
        Assert.Same(ActionDetector.instance.Camera_RotatingVersion.GetComponent<Camera>(), finder.RotatingCamera);
    }
}
