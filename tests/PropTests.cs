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
}
