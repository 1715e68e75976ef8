/*
 * Fades the child named Dungeonwall_Arch2DoorBrace while this object's Animator has the Activated
 * bool set, the same bool name DungeonDoor_Lock_Control sets.
 */
using UnityEngine;

public class FadeAlphaScript : MonoBehaviour 
{
    public Animator animatorRef;
    public Transform Dungeonwall_Arch2DoorBraceRef;
    [SerializeField]
    private float fadePerSecond = 1.0f;

    // Use this for initialization
    void Start ()
    {
        animatorRef = GetComponent<Animator>();
        Dungeonwall_Arch2DoorBraceRef = transform.Find("Dungeonwall_Arch2DoorBrace");
    }
    private void FixedUpdate()
    {
        if (animatorRef.GetBool("Activated"))
        {
            Material material = Dungeonwall_Arch2DoorBraceRef.GetComponent<Renderer>().material;
            Color color = material.color;
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so alpha drops by
            // fadePerSecond each second; at 1.0 with a 0.02 s step, each call removes 0.02.
            material.color = new Color(color.r, color.g, color.b, color.a - fadePerSecond * Time.deltaTime);
        }
    }
}
