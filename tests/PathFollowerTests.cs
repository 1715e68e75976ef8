using Pathfinding;
using UnityEngine;
using Xunit;

/// <summary>The path followers as their test scene holds them: the follower with its Seeker, the target it finds by name, a wall between.</summary>
public class PathFollowerTests : WorldTest
{
    static GameObject Follower<T>() where T : Component
    {
        var go = new GameObject("Follower");
        go.transform.position = new Vector3(0, 0.5f, 0);
        go.AddComponent<Seeker>();
        go.AddComponent<T>();
        return go;
    }

    [Fact]
    public void AstarAIReachesThePlayerRoundAWall()
    {
        Box("Wall", new Vector3(0, 0.5f, 2), new Vector3(3, 1, 1), "Wall");
        GameObject target = Box("Player", new Vector3(0, 0.5f, 4), new Vector3(0.5f, 0.5f, 0.5f), "Player");
        GameObject follower = Follower<AstarAI>();

        float widest = 0f, offLevel = 0f;
        for (int i = 0; i < 200; i++)
        {
            StandIn.Run(0.1f);
            widest = Mathf.Max(widest, Mathf.Abs(follower.transform.position.x));
            offLevel = Mathf.Max(offLevel, Mathf.Abs(follower.transform.position.y - 0.5f));
        }

        Assert.True(widest > 1.5f);
        Assert.True(offLevel < 0.01f, "the follower left its level by " + offLevel);
        Assert.True(Vector3.Distance(follower.transform.position, target.transform.position) < 1.5f);

        // At its path's end it still checks the player, and follows him when he moves on.
        target.transform.position = new Vector3(3, 0.5f, 5);
        StandIn.Run(20f);
        Assert.True(Vector3.Distance(follower.transform.position, target.transform.position) < 1.5f);
    }

    [Fact]
    public void AstarAI_SteppedWalksToTheTargetSphere()
    {
        GameObject target = Box("TargetSphere", new Vector3(3, 0.5f, 3), Vector3.one, trigger: true);
        GameObject follower = Follower<AstarAI_Stepped>();

        StandIn.Run(6f);

        Assert.True(Vector3.Distance(follower.transform.position, target.transform.position) < 0.5f);
    }
}
