/*
 * Sets the length of a lightning effect by where its beam lands. Each physics step casts an
 * unbounded ray forward through layerMask. A Player or Ground hit records the distance. On the
 * next Update, the particle renderer's lengthScale is set to 0.75 of that distance, the effect
 * plays, and the object is destroyed 1.5 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightningBolt_Manager : MonoBehaviour
{

    public LayerMask layerMask;
    Vector3 relativePos;

    //References
    public ParticleSystem VFX_Lightning;
    public ParticleSystemRenderer psr;

    public GameObject PlayerRef;
    public float distanceToCollider;
    public bool isHitting;
    private float lengthScale;
    bool DoOnce = true;


    // Use this for initialization
    void Awake()
    {
        PlayerRef = GameObject.FindWithTag("Player");
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // DoOnce fixes the length from the first recorded hit; later raycast distances no longer
        // change the effect.
        if (isHitting && DoOnce)
        {
            DoOnce = false;
            // For example, a hit 8 units away gives a lengthScale of 6.
            lengthScale = distanceToCollider * 0.75f;
            psr.lengthScale = lengthScale;
            VFX_Lightning.Play(true);
            StartCoroutine(DestroyMeAfterTime(1.5f));
        }
       
    }

    public IEnumerator DestroyMeAfterTime(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Destroy(this.gameObject);
    }

    void FixedUpdate()
    {

        if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, Mathf.Infinity, layerMask))
        {

            Debug.DrawRay(transform.position, transform.forward * hit.distance, Color.red);
            if (hit.collider.tag == "Player" || hit.collider.tag == "Ground")
            {
                distanceToCollider = hit.distance;
                isHitting = true;
            }
        }
    }

}
