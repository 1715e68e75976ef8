using UnityEngine;
using Xunit;

/// <summary>The hag as her level holds her, beside the first scene's GameManager and the Player prefab.</summary>
public class HagTests : WorldTest
{
    public HagTests() { OpenFirstScene(); }

    /// <summary>Her body a trigger tagged Enemy, her eyes at the player's height, her state flag and her claw ahead of her.</summary>
    static StatePatternHag Hag(Vector3 position)
    {
        GameObject go = Box("Hag", position, new Vector3(0.5f, 1f, 0.5f), "Enemy", trigger: true);
        go.transform.rotation = Quaternion.Euler(0, 180, 0);
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        new GameObject("Flag", typeof(MeshRenderer)).transform.SetParent(go.transform, false);
        StatePatternHag hag = go.AddComponent<StatePatternHag>();
        hag.eyes = go.transform;
        hag.myLayerMask = ~0;
        var claw = new GameObject("Claw");
        claw.transform.SetParent(go.transform, false);
        claw.transform.localPosition = new Vector3(0, 0, 0.5f);
        claw.AddComponent<HagsClawAbility>().hag = hag;
        return hag;
    }

    [Fact]
    public void ReleasedSheChasesClawsBesideThePlayerStepsBackAndChasesHimAgain()
    {
        Floor(-3, 4);
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));
        StatePatternHag hag = Hag(new Vector3(0, 0.5f, 3));
        StandIn.Run(1f);
        Assert.Equal("StandingStateHag", hag.currentStateName);

        hag.arrivedAtLiftDestination = true;
        StandIn.Run(4.2f);
        Assert.Equal("FightStateHag", hag.currentStateName);
        Vector3 start = hag.startPosition;
        Assert.InRange(start.z, 0.9f, 1.1f);

        StandIn.Run(0.9f);
        Assert.Equal("BackStepStateHag", hag.currentStateName);
        Assert.True(HealthManager.instance.playerHealth < 100);

        player.transform.position = new Vector3(0, 0.5f, -2);
        StandIn.Run(1f);
        Assert.Equal("ChaseStateHag", hag.currentStateName);
        Assert.True(hag.transform.position.z < start.z);
    }

    [Fact]
    public void HerMagicWaitsOutTheFightAndIsCastOnceSheStepsBack()
    {
        Floor(0, 1);
        StartAt(new Vector3(0, 0.5f, 0));
        StatePatternHag hag = Hag(new Vector3(0, 0.5f, 1));
        Hags_MagicAttack_Ability magic = hag.gameObject.AddComponent<Hags_MagicAttack_Ability>();
        magic.usingHagsMagicAttack = true;
        magic.firingTimeMin = magic.firingTimeMax = 0.1f;
        hag.arrivedAtLiftDestination = true;

        StandIn.Run(0.6f);
        Assert.Equal("FightStateHag", hag.currentStateName);
        Assert.False(hag.animator.GetBool("isFiringMagic"));

        StandIn.Run(0.6f);
        Assert.Equal("BackStepStateHag", hag.currentStateName);
        Assert.True(hag.animator.GetBool("isFiringMagic"));
    }

    /// <summary>A guardian as the level holds one: a trigger body tagged Enemy, patrolling where it stands.</summary>
    static StatePatternGuardian Guardian(Vector3 position)
    {
        GameObject go = Box("Guardian", position, new Vector3(0.5f, 1f, 0.5f), "Enemy", trigger: true);
        go.SetActive(false);
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Pathfinding.Seeker>();
        new GameObject("Pointing Cube", typeof(AngleRadar)).transform.SetParent(go.transform, false);
        StatePatternGuardian guardian = go.AddComponent<StatePatternGuardian>();
        guardian.guardianMeshRenderer = go.AddComponent<SkinnedMeshRenderer>();
        guardian.meshRendererFlag = new GameObject("Flag", typeof(MeshRenderer)).GetComponent<MeshRenderer>();
        guardian.eyes = go.transform;
        guardian.patrolPointArray = new[] { position };
        go.SetActive(true);
        return guardian;
    }

    [Fact]
    public void TheSwordAheadAndTheBoltThroughOliLowerTheHagsHealth()
    {
        Floor(0, 2);
        StartAt(new Vector3(0, 0.5f, 0));
        StatePatternHag hag = Hag(new Vector3(0, 0.5f, 1));
        StateManager.manager.AddOli();
        StandIn.Run(0.1f);

        UIButtonListeners.instance.Action();
        StandIn.Run(0.5f);
        Assert.Equal(90f, hag.monsterHealth);

        Tap("space");
        Assert.Equal(40f, hag.monsterHealth);
        Assert.Equal(90, HealthManager.instance.manaHealth);
    }

    [Fact]
    public void TheSwordAndTheBoltReachAGuardianToo()
    {
        Floor(0, 2);
        StartAt(new Vector3(0, 0.5f, 0));
        StatePatternGuardian guardian = Guardian(new Vector3(0, 0.5f, 1));
        StateManager.manager.AddOli();
        StandIn.Run(0.1f);

        UIButtonListeners.instance.Action();
        StandIn.Run(0.5f);
        Assert.True(guardian.isTakingDamage);

        Tap("space");
        Assert.Equal(-30f, guardian.monsterHealth);
    }

    [Fact]
    public void TheBoltBreaksTheDemonDoor()
    {
        Floor(0, 2);
        StartAt(new Vector3(0, 0.5f, 0));
        GameObject door = Box("ENV_Dungeonwall_DemonArch4_Door", new Vector3(0, 0.5f, 2), new Vector3(1, 1, 0.2f), "Wall");
        door.AddComponent<Animator>();
        door.AddComponent<AudioSource>();
        door.AddComponent<Arch4_DemonDoorControl>();
        StateManager.manager.AddOli();

        Tap("space");

        Assert.True(door.GetComponent<Animator>().GetBool("Activated"));
        Assert.False(door.GetComponent<Collider>().enabled);
    }
}
