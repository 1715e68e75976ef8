/*
 * Opens and closes a portcullis and its switch. Awake finds the children named
 * PortCullis_Grill_Animate and Switch_Handle, and Start caches their Animators. OpenPortcullisDoor
 * and ClosePortcullisDoor fire animation triggers, play both sounds and toggle this object's
 * BoxCollider, and each call locks out further calls for one second through isTransitioning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Portcullis_DoorControl : MonoBehaviour
{


    private bool isColliding;
    public MessageCollision_Switch MessageCollision_Switch_ScriptRef;
    public bool doorOpen;

    public GameObject portcullis_Grill_AnimateRef;
    public GameObject switch_AnimateRef;

    Animator portcullis_Animator_ControllerRef;
    Animator switch_Animator_ControllerRef;

    public AudioSource SFX_SWITCH_source;
    public AudioSource SFX_PORTCULLIS_source;

    bool isTransitioning;


    private void Awake()
    {
        // Looking for animated portion of the portcullis.

        Transform[] transformArray = GetComponentsInChildren<Transform>();
        // Searches all descendants, this object included; if several share the name the last one
        // found is kept, and if none matches, Start fails on the null reference.
        foreach(Transform child in transformArray)
        {
            if(child.gameObject.name == "PortCullis_Grill_Animate")
            {
                portcullis_Grill_AnimateRef = child.gameObject;
            }
        }

        // Looking for animated portion of the switch.

        {
            Transform[] transformArray2 = GetComponentsInChildren<Transform>();
            foreach (Transform child in transformArray2)
            {
                if (child.gameObject.name == "Switch_Handle")
                {
                    switch_AnimateRef = child.gameObject;
                }
            }
        }

    }

    // Start is called before the first frame update
    void Start()
    {
        portcullis_Animator_ControllerRef = portcullis_Grill_AnimateRef.GetComponent<Animator>();
        switch_Animator_ControllerRef = switch_AnimateRef.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OpenPortcullisDoor()
    {
        // A second open or close within 1.0 s of the last one is ignored, which lets the current
        // animation finish.
        if(isTransitioning == false)
        {
            switch_Animator_ControllerRef.SetTrigger("OpenSwitch");
            SFX_SWITCH_source.Play();
            SFX_PORTCULLIS_source.Play();
            portcullis_Animator_ControllerRef.SetTrigger("OpenPortcullis");
            // Resets ActionDetector's activation flag, so the press is used up here.
            ActionDetector.instance.isActivated = false;
            doorOpen = true;

            // The collider is off while doorOpen is true, and ClosePortcullisDoor turns it back
            // on.
            GetComponent<BoxCollider>().enabled = false;
            StartCoroutine(LockStateForSeconds(1.0f));
        }
    }

    public void ClosePortcullisDoor()
    {
        if (isTransitioning == false)
        {
            switch_Animator_ControllerRef.SetTrigger("CloseSwitch");
            SFX_SWITCH_source.Play();
            SFX_PORTCULLIS_source.Play();


            portcullis_Animator_ControllerRef.SetTrigger("ClosePortcullis");
            ActionDetector.instance.isActivated = false;
            doorOpen = false;

            GetComponent<BoxCollider>().enabled = true; 
            StartCoroutine(LockStateForSeconds(1.0f));
        }
    }
    /// <summary>
    /// The flag is set before the wait and cleared after it, so the lock lasts the given seconds
    /// from the call.
    /// </summary>
    public IEnumerator LockStateForSeconds(float seconds)
    {
        isTransitioning = true;
        yield return new WaitForSeconds(seconds);
        isTransitioning = false;
    }
}
