using Pathfinding;
using UnityEngine;
using Xunit;

/// <summary>Guardians as a level holds them: the body with its sensors' children, the Player from the start's prefab, floor and walls.</summary>
public class GuardianTests : WorldTest
{
    /// <summary>
    /// Each test opens the first scene before anything else, so the persistent GameManager and its
    /// HUD exist before any guardian or player is made.
    /// </summary>
    public GuardianTests() { OpenFirstScene(); }

    /// <summary>A guardian with the children StatePatternGuardian, WeaponManager and its other scripts find, patrolling the points given.</summary>
    internal static StatePatternGuardian Guardian(Vector3 position, params Vector3[] patrolPoints)
    {
        // The object stays inactive while its components and fields are filled, so the scripts'
        // Awake and OnEnable wait for SetActive(true) at the end and find every reference already
        // set.
        var go = new GameObject("Guardian");
        go.SetActive(false);
        go.tag = "Enemy";
        go.layer = Scenes.MonsterLayer;
        go.transform.position = position;
        go.AddComponent<Animator>();
        go.AddComponent<AudioSource>();
        var body = go.AddComponent<SphereCollider>();
        body.radius = 0.4f;
        // The body is a trigger with a kinematic Rigidbody; as EngineRulesTests shows, the
        // Rigidbody is what lets trigger callbacks fire against colliders that have none.
        body.isTrigger = true;
        go.AddComponent<Rigidbody>().isKinematic = true;
        go.AddComponent<Seeker>();
        go.AddComponent<CollisionTests>();
        go.AddComponent<Audio_Manager_Enemies>().thudSound = AudioClip.Create("thud", 4410, 1, 44100, false);
        go.AddComponent<Transmogrify>().objectToInstantiate = new GameObject("Rubble");
        var guardian = go.AddComponent<StatePatternGuardian>();
        guardian.eyes = Child("Eyes", go, new Vector3(0, 0, 0.2f)).transform;
        Child("Pointing Cube", go, Vector3.zero).AddComponent<AngleRadar>();
        guardian.meshRendererFlag = Child("Flag", go, new Vector3(0, 1, 0)).AddComponent<MeshRenderer>();
        guardian.guardianMeshRenderer = Child("Body", go, Vector3.zero).AddComponent<SkinnedMeshRenderer>();
        guardian.combatsparksemitpoint = Child("CombatSparksEmitPoint", go, new Vector3(0, 0, 0.5f));
        guardian.damageParticleSystem = new GameObject("Sparks");
        GameObject weapon = Child("Weapon", go, Vector3.zero);
        weapon.AddComponent<WeaponManager>().SwordPoint = Child("SwordPoint", weapon, new Vector3(0, 0, 0.8f));
        guardian.myLayerMask = ~0;
        guardian.moveSpeed = 1.5f;
        // With no patrol points given, the array holds just the start position, so
        // patrolPointArray is never empty.
        guardian.patrolPointArray = patrolPoints.Length > 0 ? patrolPoints : new[] { position };
        go.SetActive(true);
        return guardian;
    }

    [Fact]
    public void ItPatrolsBetweenItsPoints()
    {
        Floor(0, 3);
        StatePatternGuardian guardian = Guardian(new Vector3(0, 0.5f, 0), new Vector3(0, 0.5f, 0), new Vector3(0, 0.5f, 3));

        bool reachedFar = false, cameBack = false;
        for (int frame = 0; frame < 300; frame++)
        {
            StandIn.Step();
            // The checks use exact equality, so the guardian must land precisely on each point.
            // reachedFar latches once it stands at z = 3, and cameBack latches only after that,
            // back at z = 0.
            reachedFar |= guardian.transform.position == new Vector3(0, 0.5f, 3);
            cameBack |= reachedFar && guardian.transform.position == new Vector3(0, 0.5f, 0);
        }

        Assert.True(reachedFar && cameBack);
        Assert.Equal("Patrol State", guardian.currentStateName);
    }

    [Fact]
    public void ThePlayerAheadAlertsItThenItChasesRoundAWallAndItsSwordHurts()
    {
        Floor(0, 6, fromX: -3, toX: 3);
        StatePatternGuardian guardian = Guardian(new Vector3(0, 0.5f, 0));
        StartAt(new Vector3(0, 0.5f, 5));
        // Alert already holds right after StartAt, before the wall is built.
        Assert.Equal("Alert State", guardian.currentStateName);

        // The wall is 3 wide at z = 2.5, so it spans x from -1.5 to 1.5 across the straight line
        // between them. widest > 1.5 below shows the guardian went round its end.
        Box("Wall", new Vector3(0, 0.5f, 2.5f), new Vector3(3, 1, 1), "Wall");
        float widest = 0f;
        // This allows up to 60 runs of 0.1 s, six seconds in all, and stops as soon as Fight is
        // reached.
        for (int i = 0; i < 60 && guardian.currentStateName != "Fight State"; i++)
        {
            StandIn.Run(0.1f);
            widest = Mathf.Max(widest, Mathf.Abs(guardian.transform.position.x));
        }

        Assert.Equal("Fight State", guardian.currentStateName);
        Assert.True(widest > 1.5f);
        // Another 1.5 s of fighting at close range gives the sword time to land.
        StandIn.Run(1.5f);
        Assert.True(HealthManager.instance.playerHealth < 100);
    }

    [Fact]
    public void WithThePlayerBesideItTurnsToFaceThemAndStrikes()
    {
        Floor(-1, 1, fromX: -1, toX: 1);
        StatePatternGuardian guardian = Guardian(new Vector3(0, 0.5f, 0));
        StartAt(new Vector3(1, 0.5f, 0));
        Assert.Equal("Fight State", guardian.currentStateName);
        // The player at x = 1 stands to its side, so playerInFront starts false.
        Assert.False(guardian.playerInFront);

        StandIn.Run(1f);

        // After a second it has turned past 45 degrees toward the player at +x, and one blow has
        // left health at 90.
        Assert.True(guardian.playerInFront && guardian.transform.eulerAngles.y > 45f);
        Assert.Equal(90, HealthManager.instance.playerHealth);

        // He steps to its left and a wall stands where he was, then he goes and a wall stands
        // there too: each sensor that saw him clears.
        Transform player = GameObject.FindWithTag("Player").transform;
        Box("Wall", player.position, new Vector3(0.5f, 1, 0.5f), "Wall");
        // transform.right points to the guardian's right, so subtracting it puts the player one
        // unit to its left.
        player.position = guardian.transform.position - guardian.transform.right;
        // FixedUpdate is called directly so the sensors re-read positions once, without stepping
        // the rest of the world.
        guardian.FixedUpdate();
        Assert.False(guardian.playerInFront);
        Assert.True(guardian.playerToLeft);
        Box("Wall", player.position, new Vector3(0.5f, 1, 0.5f), "Wall");
        player.position = new Vector3(10, 0.5f, 10);
        guardian.FixedUpdate();
        Assert.False(guardian.playerToLeft);
    }

    [Fact]
    public void TooCloseItStepsBackThenFightsOn()
    {
        Floor(-1, 1);
        StatePatternGuardian guardian = Guardian(new Vector3(0, 0.5f, 0));
        // At 0.8 ahead the player is close enough that the guardian starts in BackStep.
        StartAt(new Vector3(0, 0.5f, 0.8f));
        Assert.Equal("BackStep State", guardian.currentStateName);

        StandIn.Run(0.5f);

        Assert.Equal("Fight State", guardian.currentStateName);
        // Half a second later it has stepped back past z = -0.09, away from the player at +z, and
        // gone back to Fight.
        Assert.True(guardian.transform.position.z < -0.09f);
    }

    [Fact]
    public void BlockedByAnotherGuardianItPauses()
    {
        Floor(0, 4);
        StatePatternGuardian walker = Guardian(new Vector3(0, 0.5f, 0), new Vector3(0, 0.5f, 4));
        // A second guardian, given no points, stands at z = 2 on the walker's route to z = 4.
        Guardian(new Vector3(0, 0.5f, 2));

        StandIn.Run(2f);
        Vector3 stoppedAt = walker.transform.position;
        StandIn.Run(3f);

        Assert.Equal("Pause State", walker.currentStateName);
        Assert.Equal(stoppedAt, walker.transform.position);
        // The walker stopped short of z = 1.3, before the blocker at 2, and has not moved in the
        // three seconds since.
        Assert.True(stoppedAt.z < 1.3f);
    }

    [Fact]
    public void WithThePlayerGoneItReturnsToItsPostAndPatrols()
    {
        Floor(0, 5);
        // A strip of floor far off at z = 40 gives the player somewhere to stand out of the
        // guardian's reach.
        Floor(40, 40);
        StatePatternGuardian guardian = Guardian(new Vector3(0, 0.5f, 0));
        GameObject player = StartAt(new Vector3(0, 0.5f, 5));
        StandIn.Run(2f);
        Assert.Equal("Chase State", guardian.currentStateName);
        Assert.True(guardian.transform.position.z > 0.5f);

        player.transform.position = new Vector3(0, 0.5f, 40);
        StandIn.Run(6f);

        Assert.Equal("Patrol State", guardian.currentStateName);
        // Within six seconds it is back exactly on its post at the origin.
        Assert.Equal(new Vector3(0, 0.5f, 0), guardian.transform.position);
    }

    [Fact]
    public void SwordBlowsLowerItsHealthAndAtZeroItDiesAndLeavesItsKeyOnATileThePlayerCanStepOnto()
    {
        Floor(0, 1);
        Box("Wall", new Vector3(0, 0.5f, 2), Vector3.one);
        StatePatternGuardian guardian = Guardian(new Vector3(0, 0.5f, 1));
        guardian.gameObject.AddComponent<Key_Holder_Manager>();
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));

        // What MoonSword_Control does when its swing meets the guardian.
        guardian.isTakingDamage = true;
        guardian.collisionPoint = new Vector3(0, 0.5f, 0.5f);
        StandIn.Step();
        // After one frame, the single blow leaves monsterHealth at 10.
        Assert.Equal(10f, guardian.monsterHealth);

        // A second blow, with 1.5 s for the death to play out, removes the guardian.
        guardian.isTakingDamage = true;
        StandIn.Run(1.5f);

        Assert.True(guardian == null);
        Assert.NotNull(GameObject.Find("PR_Key_Gold(Clone)"));
        // The player steps one tile forward onto the guardian's old tile at z = 1. Walking into
        // the key there picks it up, removes it and shows the HUD key image.
        Tap("w");
        Assert.Equal(new Vector3(0, 0.5f, 1), player.transform.position);
        Assert.Null(GameObject.Find("PR_Key_Gold(Clone)"));
        Assert.True(UIButtonListeners.instance.keyImageRef.enabled);
    }

    [Fact]
    public void TheSpikesHurtThePlayerAtOnceAndKillAGuardianASecondLater()
    {
        Floor(0, 5, fromX: -2, toX: 2);
        StartAt(new Vector3(0, 0.5f, 0));
        Trap(new Vector3(0, 0.5f, 0));
        StandIn.Run(0.1f);
        // Spikes under the player's own tile hurt him within 0.1 s, leaving 60.
        Assert.Equal(60, HealthManager.instance.playerHealth);

        Trap(new Vector3(0, 0.5f, 5));
        // This guardian patrols from x = -2 to 2 across the second trap at z = 5.
        StatePatternGuardian guardian = Guardian(new Vector3(-2, 0.5f, 5), new Vector3(2, 0.5f, 5));
        StandIn.Run(2f);
        Assert.True(guardian.monsterHealth <= 0f);
        StandIn.Run(1.5f);
        Assert.True(guardian == null);
    }

    static void Trap(Vector3 position)
    {
        // The trap is a trigger box 0.9 a side, centred on the given position.
        GameObject trap = Box("Spikes", position, new Vector3(0.9f, 0.9f, 0.9f), trigger: true);
        trap.AddComponent<Animator>();
        trap.AddComponent<AudioSource>();
        trap.AddComponent<Spikes_Trap_Manager>();
    }

    [Fact]
    public void ItsMagicBoltFliesAndHurtsThePlayer()
    {
        Floor(0, 5);
        StatePatternGuardian guardian = Guardian(new Vector3(0, 0.5f, 0));
        var magic = guardian.gameObject.AddComponent<MagicAttack_Ability>();
        // The prefab is a parent with the flying body as its child, so the Rigidbody, collider and
        // MagicBoltManager sit on the spawned copy's Bolt child.
        var bolt = new GameObject("PR_MagicBolt");
        var flying = new GameObject("Bolt");
        flying.transform.SetParent(bolt.transform);
        flying.AddComponent<Rigidbody>().useGravity = false;
        flying.AddComponent<SphereCollider>().radius = 0.2f;
        flying.AddComponent<MagicBoltManager>().magicBoltExplosionRef = new GameObject("Explosion");
        StandIn.RegisterPrefab("PR_MagicBolt", bolt);
        magic.PR_MagicBolt = bolt.transform;
        StartAt(new Vector3(0, 0.5f, 5));
        StandIn.Run(1.5f);
        // By 1.5 s the animator flag shows it chose the magic attack; the test then fires the
        // clip's event by hand.
        Assert.True(guardian.animator.GetBool("isFiringMagic"));

        // The attack clip's animation event.
        guardian.SendMessage("SpawnMagic");
        StandIn.Run(1f);

        Assert.Equal(90, HealthManager.instance.playerHealth);
        // The Explosion prefab is a bare object, so its clone shows only that the bolt struck.
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
    }

    [Theory]
    [InlineData(typeof(MagicBoltManager))]
    [InlineData(typeof(MajoldaMagicBoltManager))]
    [InlineData(typeof(PlayerMagicBoltManager))]
    public void ABoltFliesAsFarAtAnyFrameRate(System.Type boltType)
    {
        // Flight fires one bolt from the origin for half a second at the given frame time and
        // returns how far along z it got.
        float Flight(float frameTime)
        {
            var bolt = new GameObject("Bolt");
            bolt.AddComponent<Rigidbody>().useGravity = false;
            bolt.AddComponent(boltType);
            StandIn.Run(0.5f, frameTime);
            Object.Destroy(bolt);
            // Destroy takes effect only at the frame's end, so the transform is still readable
            // here; the bolt is gone before the next flight.
            return bolt.transform.position.z;
        }

        // Rounded to one decimal place, the half-second flights at 30 and at 120 frames a second
        // must end at the same z.
        Assert.Equal(Flight(1f / 30), Flight(1f / 120), 1);
    }
}
