using UnityEngine;

/// <summary>
/// Lives on the guardian's "Pointing Cube" child. Once a sensor has found the player, the cube
/// points at it and tells whether the player stands higher than the cube and whether the guardian
/// faces the player.
/// </summary>
public class AngleRadar : MonoBehaviour
{
    public GameObject playerTarget;
    public bool playerFound;
    public bool isElevated;
    public bool isOriented;

    // A player more than half a unit above the cube is out of the guardian's reach.
    readonly float elevationThreshold = 0.5f;
    // Facing within 10 degrees either side counts as oriented.
    readonly float orientationThreshold = 10.0f;

    void Update()
    {
        // A destroyed player compares equal to null, which clears both results.
        if (!playerFound || playerTarget == null) {
            isElevated = false;
            isOriented = false;
            return;
        }

        Vector3 toPlayer = playerTarget.transform.position - transform.position;
        if (toPlayer != Vector3.zero) {
            transform.rotation = Quaternion.LookRotation(toPlayer);
        }
        isElevated = toPlayer.y > elevationThreshold;

        // The angle is measured on the level, between the guardian's facing and the player.
        Vector3 facing = transform.parent.forward;
        facing.y = 0;
        toPlayer.y = 0;
        isOriented = Vector3.Angle(facing, toPlayer) <= orientationThreshold;
    }
}
