/*
 * Blends the elf between idle and a fidget pose on a random timer, and shows the Oli child once
 * ActionDetector reports it unlocked. Start finds the Oli_MASTER and Moonsword Elf children by
 * name. Update adds up time, eases Blend, and starts the fidget coroutine when the interval runs
 * out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Elf_Behaviour : MonoBehaviour
{
    private Animator _animator;
    public GameObject _oli;
    public GameObject _oliPolyMesh;
    public GameObject _sword;
    public bool isFidgeting;
    public float time;
    public float minTime = 2f;
    public float maxTime = 6f;
    public float timeBetweenFidgets = 4f;
    public float animLength = 2.3f;
    // Start is called before the first frame update
    void Start()
    {
        _animator = GetComponent<Animator>();

        // The first wait is a random value between minTime and maxTime, which is 2 to 6 seconds
        // with the defaults.
        timeBetweenFidgets = Random.Range(minTime, maxTime);

        Transform[] allChildren = GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren)
        {

            if (child.gameObject.name == "Oli_MASTER")
                _oli = child.gameObject;
            if(child.gameObject.name == "Moonsword Elf")
            	_sword = child.gameObject;

        }

        // Oli is shown or hidden here only when a player exists; otherwise _oli keeps its scene
        // state.
        if (StateManager.manager.Player != null)
        {
        	if (!ActionDetector.instance.oliUnlocked){
        		_oli.SetActive(false);
        	}
        	else{
        		_oli.SetActive(true);
        	}
        }
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (isFidgeting)
        {
            // With a damp time of 0.5, Blend moves toward its target over about half a second
            // instead of jumping.
            _animator.SetFloat("Blend", 1f, 0.5f, Time.deltaTime);
        }

        if (!isFidgeting)
        {
            _animator.SetFloat("Blend", 0f, 0.5f, Time.deltaTime);

        }

        // Time keeps growing until the coroutine resets it, so the isFidgeting check is what stops
        // a second coroutine from starting during a fidget.
        if (!isFidgeting && timeBetweenFidgets < time)
        {

            StartCoroutine(IsFidgeting(animLength));
        }

         if (StateManager.manager.Player != null)
        {
        	CheckOliState();
        }

    }

    public IEnumerator IsFidgeting(float seconds)
    {
        isFidgeting = true;
        yield return new WaitForSeconds(seconds);
        time = 0;
        timeBetweenFidgets = Random.Range(minTime, maxTime);
        isFidgeting = false;
    }

    public void Make_Elf_Oli_Invisible(){

        _oliPolyMesh.SetActive(false);
    }


    /// <summary>
    /// Only ever turns Oli on; a locked state leaves it as it is.
    /// </summary>
    public void CheckOliState()
    {
    	if (ActionDetector.instance.oliUnlocked){
            _oli.SetActive(true);
        }
    	else{
    		return;
    	}

    }

}
