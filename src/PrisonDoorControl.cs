/*
 * Operates a set of prison doors from one lever. Awake finds the child named P_Lever_switch, and
 * Start caches its Animator and adds a spatial door-open AudioSource to every door in objects.
 * OpenPrisonDoor and ClosePrisonDoor flip each door's Activated animator bool and BoxCollider,
 * play its sound, animate the lever and record doorOpen.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrisonDoorControl : MonoBehaviour
{
    public GameObject switchLever;
    Animator switchLeverAnimatorRef;
    public Transform pressurePadRef;
    public bool doorOpen;
    public AudioClip SFX_DoorOpen;


    /// <summary>
    /// Each entry needs an Animator and a BoxCollider; its AudioSource is added in Start, so a door
    /// added after Start has none and breaks the open and close loops.
    /// </summary>
    public List<GameObject> objects = new List<GameObject>();

    private void Awake()
    {
        Transform[] transformArray = GetComponentsInChildren<Transform>();
        foreach (Transform child in transformArray)
        {
            if (child.gameObject.name == "P_Lever_switch")
            {
                switchLever = child.gameObject;
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        switchLeverAnimatorRef = switchLever.GetComponent<Animator>();

        foreach (GameObject go in objects)
        {

            go.AddComponent<AudioSource>();
            go.GetComponent<AudioSource>().playOnAwake = false;
            go.GetComponent<AudioSource>().spatialBlend = 1;
            go.GetComponent<AudioSource>().clip = SFX_DoorOpen;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenPrisonDoor()
    {
        foreach(GameObject go in objects)
        {
            
            go.GetComponent<Animator>().SetBool("Activated", true);
            go.GetComponent<BoxCollider>().enabled = false;
            go.GetComponent<AudioSource>().Play();
        }

        // No AudioSource is added to the lever here, so the P_Lever_switch object must already
        // have one.
        switchLever.GetComponent<AudioSource>().Play();
        switchLeverAnimatorRef.SetBool("Activated", true);
        doorOpen = true;
        ActionDetector.instance.isActivated = false;
    }

    public void ClosePrisonDoor()
    {
        foreach (GameObject go in objects)
        {
            // Same per-door steps as opening, in reverse: the bool goes false and the collider is
            // re-enabled.
            go.GetComponent<AudioSource>().Play();
            go.GetComponent<Animator>().SetBool("Activated", false);
            go.GetComponent<BoxCollider>().enabled = true;
            
        }

        switchLever.GetComponent<AudioSource>().Play();
        switchLeverAnimatorRef.SetBool("Activated", false);
        doorOpen = false;
        ActionDetector.instance.isActivated = false;

    }




}
