using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The engine stand-in's rules that the scripts rest on and that would break silently.</summary>
public class EngineRulesTests : WorldTest
{
    /// <summary>
    /// Logs each trigger callback as its kind and the other collider's name, in the order they
    /// arrive.
    /// </summary>
    private class TriggerLog : MonoBehaviour
    {
        public readonly List<string> seen = new List<string>();
        void OnTriggerEnter(Collider other) { seen.Add("enter " + other.name); }
        void OnTriggerExit(Collider other) { seen.Add("exit " + other.name); }
    }

    [Fact]
    public void ARayStartingInsideAColliderDoesNotHitIt()
    {
        Box("Around", Vector3.zero, new Vector3(2, 2, 2));
        Box("Ahead", new Vector3(0, 0, 5), Vector3.one);

        Assert.True(Physics.Raycast(Vector3.zero, Vector3.forward, out RaycastHit hit, 10f));
        Assert.Equal("Ahead", hit.collider.name);
    }

    [Fact]
    public void ATriggerPairReportsOnlyWhereOneSideHasARigidbody()
    {
        GameObject pad = Box("Pad", Vector3.zero, Vector3.one, trigger: true);
        TriggerLog log = pad.AddComponent<TriggerLog>();
        GameObject walker = Box("Walker", new Vector3(0.2f, 0, 0), Vector3.one);
        StandIn.Run(0.1f);
        // Neither box has a Rigidbody yet, so their overlap reports nothing.
        Assert.Empty(log.seen);

        walker.AddComponent<Rigidbody>().isKinematic = true;
        StandIn.Run(0.1f);
        walker.transform.position = new Vector3(5, 0, 0);
        StandIn.Run(0.1f);

        Assert.Equal(new[] { "enter Walker", "exit Walker" }, log.seen);
    }

    [Fact]
    public void DestroyTakesEffectAtTheEndOfTheFrame()
    {
        var go = new GameObject("Doomed");
        Object.Destroy(go);
        Assert.True(go != null);

        StandIn.Step();

        Assert.True(go == null);
        Assert.Null(GameObject.Find("Doomed"));
    }

    [Fact]
    public void LoadSceneKeepsDontDestroyOnLoadRootsAndDropsTheRest()
    {
        var kept = new GameObject("Kept");
        new GameObject("Child").transform.SetParent(kept.transform);
        Object.DontDestroyOnLoad(kept);
        var dropped = new GameObject("Dropped");

        SceneManager.LoadScene("Level_Select");
        StandIn.Step();

        Assert.Equal("Level_Select", SceneManager.GetActiveScene().name);
        // Kept/Child is a path lookup, so it shows the child survived along with its root.
        Assert.NotNull(GameObject.Find("Kept/Child"));
        Assert.True(dropped == null);
    }

    [Fact]
    public void SeekerFindsTheWayRoundAWallAndReportsErrorWhereNoneExists()
    {
        Box("Wall", new Vector3(0, 0, 3), new Vector3(5, 2, 1), "Wall");
        Seeker seeker = new GameObject("Walker").AddComponent<Seeker>();
        Path found = null;

        seeker.StartPath(Vector3.zero, new Vector3(0, 0, 6), p => found = p);
        StandIn.Step();

        Assert.False(found.error);
        Assert.Equal(Vector3.zero, found.vectorPath[0]);
        Assert.Equal(new Vector3(0, 0, 6), found.vectorPath[found.vectorPath.Count - 1]);
        // No waypoint falls inside the wall's footprint, 5 by 1 at z = 3. The check uses a margin:
        // |x| under 3 and z within 0.6 of 3.
        Assert.DoesNotContain(found.vectorPath, v => Mathf.Abs(v.x) < 3f && Mathf.Abs(v.z - 3f) < 0.6f);

        Box("Wall", new Vector3(-3, 0, 0), new Vector3(1, 2, 7), "Wall");
        Box("Wall", new Vector3(3, 0, 0), new Vector3(1, 2, 7), "Wall");
        Box("Wall", new Vector3(0, 0, -3), new Vector3(7, 2, 1), "Wall");
        // These three walls and the first close the start in on all four sides.
        seeker.StartPath(Vector3.zero, new Vector3(0, 0, 6), p => found = p);
        StandIn.Step();

        Assert.True(found.error);
    }
}
