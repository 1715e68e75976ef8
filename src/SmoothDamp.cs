/*
 * Eases the object along z from 0 to 1 over duration seconds from Start, keeping x at 0 and y at
 * 0.5.
 */
using UnityEngine;

public class SmoothDamp : MonoBehaviour
{
    // Start is called before the first frame update
    //https://forum.unity.com/threads/key-lerp-for-smooth-transitions-between-points.679244/#post-4458256
    private float startTime;
    public float duration = 1.0f;

    void Start()
    {
        startTime = Time.time;
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
        {

        }
        

    }


    void FixedUpdate()
    {


        // Past duration the fraction exceeds 1, and SmoothStep clamps it, so z stays at 1.
        float vertical = (Time.time - startTime) / duration;
        transform.position = new Vector3(0, 0.5f, Mathf.SmoothStep(0, 1, vertical));
    }


}
