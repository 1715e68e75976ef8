using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The level props as a level holds them, worked by the Player from the start's prefab with the keys.</summary>
public class PropTests : WorldTest
{
    public PropTests() { OpenFirstScene(); }

    /// <summary>A box under parent (its trigger zone, pad or moving part), at a world position.</summary>
    static GameObject Part(GameObject parent, string name, Vector3 position, float size = 0.9f, string tag = "Untagged", bool trigger = true)
    {
        GameObject part = Box(name, position, Vector3.one * size, tag, trigger);
        part.transform.SetParent(parent.transform);
        return part;
    }

    /// <summary>An asset under a Resources path, built inactive as a prefab is.</summary>
    static GameObject Prefab(string path, params System.Type[] components)
    {
        var prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        prefab.SetActive(false);
        foreach (System.Type type in components) prefab.AddComponent(type);
        StandIn.RegisterPrefab(path, prefab);
        return prefab;
    }

    static GameObject Potion<T>(Vector3 position, Vector3 padPosition) where T : Component
    {
        GameObject potion = Box(typeof(T).Name, position, Vector3.one * 0.5f, "Potion");
        potion.AddComponent<MeshRenderer>();
        potion.AddComponent<T>();
        Part(potion, "PressurePad", padPosition).AddComponent<MessageCollisionHealthPotion>();
        return potion;
    }

    [Fact]
    public void PotionsAndTheCrystalBallAheadGiveHealthAndManaOnce()
    {
        Floor(0, 1, toX: 2);
        GameObject health = Potion<PotionControl>(new Vector3(0, 0.5f, 1), new Vector3(0, 0.5f, 0));
        Potion<PotionManaControl>(new Vector3(1, 0.5f, 1), new Vector3(1, 0.5f, 0));
        GameObject ball = Box("CrystalBall", new Vector3(2, 0.5f, 0), Vector3.one * 0.5f, "Crystalball");
        ball.AddComponent<Animator>();
        ball.AddComponent<CrystalBall_Control>();
        Part(ball, "CrystalZone", new Vector3(1, 0.5f, 0)).AddComponent<MessageCollision_CrystalBall>();
        Prefab("Pickups/PR_Pickup_Pop", typeof(MeshRenderer), typeof(Pickup_Control));
        StartAt(new Vector3(0, 0.5f, 0));
        HealthManager.instance.playerHealth = 50;
        HealthManager.instance.manaHealth = 0;

        Tap("f");
        StandIn.Run(1.5f);
        Assert.Equal((70, 0), (HealthManager.instance.playerHealth, HealthManager.instance.manaHealth));
        Assert.False(health.GetComponent<MeshRenderer>().enabled);

        Tap("d");
        Tap("f");
        StandIn.Run(1.5f);
        Assert.Equal(50, HealthManager.instance.manaHealth);

        Tap("e");
        Tap("f");
        Assert.Equal(100, HealthManager.instance.manaHealth);
        Transform pop = ball.transform.Find("PR_Pickup_Pop(Clone)");
        Assert.Equal(ball.transform.position + new Vector3(0, 0.5f, 0), pop.position);
        StandIn.Run(2.5f);
        Assert.False(pop.GetComponent<MeshRenderer>().enabled);
        StandIn.Run(3f);
        Assert.True(pop == null);

        HealthManager.instance.manaHealth = 0;
        Tap("f");
        Assert.Equal(0, HealthManager.instance.manaHealth);
    }

    [Fact]
    public void TheKeyPickedUpOpensTheKeyDoorThatStayedShutWithoutIt()
    {
        Floor(0, 1, fromX: -1);
        GameObject door = Box("KeyDoor", new Vector3(0, 0.5f, 1), Vector3.one, "KeyDoor");
        door.AddComponent<Animator>();
        DungeonDoor_Lock_Control lockControl = door.AddComponent<DungeonDoor_Lock_Control>();
        lockControl.render = Part(door, "LockKey", door.transform.position, 0.2f).AddComponent<MeshRenderer>();
        lockControl.SFX_Door_Source = door.AddComponent<AudioSource>();
        lockControl.SFX_Key_Source = door.AddComponent<AudioSource>();
        lockControl.SFX_DoorLockFail_Source = door.AddComponent<AudioSource>();
        GameObject key = Box("Key", new Vector3(-1, 0.5f, 0), Vector3.one * 0.5f, trigger: true);
        key.AddComponent<AudioSource>();
        Key_Manager keyManager = key.AddComponent<Key_Manager>();
        keyManager.keyRef = Part(key, "KeyMesh", key.transform.position, 0.2f, trigger: false);
        keyManager.keyRef.AddComponent<MeshRenderer>();
        GameObject player = StartAt(new Vector3(0, 0.5f, 0));

        Tap("f");
        Tap("w");
        Assert.Equal(new Vector3(0, 0.5f, 0), player.transform.position);

        Tap("a");
        Assert.True(key == null);
        Assert.True(UIButtonListeners.instance.keyImageRef.enabled);

        Tap("d");
        Tap("f");
        StandIn.Run(1.5f);
        Assert.True(door.GetComponent<Animator>().GetBool("Activated"));
        Assert.False(UIButtonListeners.instance.keyImageRef.enabled);
        Tap("w");
        Assert.Equal(new Vector3(0, 0.5f, 1), player.transform.position);
    }

    [Fact]
    public void ANoteSpawnsAheadWhereThePlayerStopsFadesInAndGoesWhenHeReachesIt()
    {
        Floor(-1, 1);
        GameObject note = Prefab("Note", typeof(MeshRenderer), typeof(AudioSource), typeof(Greypoos_Note_Manager));
        Greypoos_Note_Manager manager = note.GetComponent<Greypoos_Note_Manager>();
        manager.sparkleParticles = Part(note, "Sparkles", Vector3.zero).AddComponent<ParticleSystem>().gameObject;
        manager.ParticleSpawnPosition = manager.sparkleParticles;
        manager.textMesh_Ref = Part(note, "Text", Vector3.zero).AddComponent<TMPro.TextMeshPro>();
        Box("NoteStand", new Vector3(0, 0.5f, 1), Vector3.one * 0.5f, "Note", trigger: true);
        Object_Spawner spawner = Box("NoteSpawner", new Vector3(0, 0.5f, 0), Vector3.one * 0.9f, trigger: true).AddComponent<Object_Spawner>();
        spawner.spawnObject = note;
        spawner.spawnPosition = new Vector3(0, 0.5f, 1);
        StartAt(new Vector3(0, 0.5f, -1));

        Tap("w");
        StandIn.Run(1.5f);
        GameObject spawned = GameObject.Find("Note(Clone)");
        Assert.Equal(new Vector3(0, 0.5f, 1), spawned.transform.position);
        Assert.Equal(1f, spawned.GetComponent<Renderer>().material.color.a);
        Assert.Equal(1f, spawned.GetComponentInChildren<TMPro.TextMeshPro>().color.a);

        Tap("w");
        Assert.Equal(0f, spawned.GetComponent<Renderer>().material.color.a);
        StandIn.Run(1f);
        Assert.True(spawned == null);
    }
}
