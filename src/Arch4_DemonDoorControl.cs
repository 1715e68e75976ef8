using UnityEngine;

/// <summary>
/// The demon arch's door (ENV_Dungeonwall_DemonArch4_Door): no switch or key opens it, only the
/// player's magic bolt. Struck, it plays its opening and its sound and drops its collider, so the
/// player can pass.
/// </summary>
public class Arch4_DemonDoorControl : MonoBehaviour
{
    Animator animator;
    AudioSource source;
    public bool doorOpen;

    void Start()
    {
        animator = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
    }

    // sent by PlayerMagicBoltManager when the bolt hits the door
    void DoorDamaged()
    {
        animator.SetBool("Activated", true);
        source.Play();
        GetComponent<Collider>().enabled = false;
        doorOpen = true;
    }
}
