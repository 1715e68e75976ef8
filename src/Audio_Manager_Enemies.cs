using UnityEngine;

/// <summary>
/// The guardian's sounds, played on its own AudioSource.
/// </summary>
public class Audio_Manager_Enemies : MonoBehaviour
{
    public AudioClip thudSound;

    private AudioSource source;

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    /// <summary>
    /// The thud of the guardian's weapon landing on the player (WeaponManager).
    /// </summary>
    public void PlayThudSound()
    {
        source.PlayOneShot(thudSound, 1.0f);
    }
}
