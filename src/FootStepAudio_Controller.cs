/*
 * Plays the clip once each time a Player-tagged collider stays in this trigger. OnTriggerStay sets
 * isColliding, Update plays a one-shot and clears DoOnce, and OnTriggerExit re-arms it for the
 * next visit.
 */
using UnityEngine;

public class FootStepAudio_Controller : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip audioClip;
    private string playerTag = "Player";
    public bool isColliding;
    private bool DoOnce = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // DoOnce keeps the clip from replaying every frame while the player stays inside.
        if (DoOnce && isColliding == true)
        {
            DoOnce = false;
            audioSource.PlayOneShot(audioClip);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag(playerTag))
        {
            isColliding = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag(playerTag))
        {
            isColliding = false;
            DoOnce = true;
        }
    }
}
