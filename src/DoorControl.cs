/*
 * Opens a door when the player stands on either pressure pad while the ActionDetector activation
 * flag is set, polling both every frame. Opening fires the Open trigger, disables the collider so
 * the doorway can be passed, and clears the flag. The Monster variants do the same without
 * touching the flag.
 */
using UnityEngine;

public class DoorControl : MonoBehaviour {

	Animator animator;
	public MessageCollision PressurePadOuter;
	public MessageCollision PressurePadInner;
	public ActionDetector ActionDetectorScript;				
	bool colliding;
	public bool isOpen=false;

	// Use this for initialization
	void Start () 
		{
		// Lookups by tag and name need a Player-tagged object with ActionDetector and objects
		// named PressurePadOuter and PressurePadInner in the scene.
		ActionDetectorScript = GameObject.FindWithTag("Player").GetComponent<ActionDetector>();
		PressurePadOuter = GameObject.Find("PressurePadOuter").GetComponent<MessageCollision>();
		PressurePadInner = GameObject.Find("PressurePadInner").GetComponent<MessageCollision>();
		animator = GetComponent<Animator>();
		}
	
	// Update is called once per frame
	void Update () 
		{
		if ( PressurePadOuter.isColliding == true && ActionDetectorScript.isActivated==true)
			
			{
			OpenTheDoor();
			}

		// If the outer pad already opened the door this frame, the flag is now false, so this
		// check cannot open it a second time.
		if ( PressurePadInner.isColliding == true && ActionDetectorScript.isActivated==true)
			
			{
			OpenTheDoor();
			}
		}

	void OnTriggerEnter()
		{
			
		}
	
	void OpenTheDoor()
		{
		animator.SetTrigger ("Open");
		gameObject.GetComponent<Collider>().enabled = false;
		ActionDetectorScript.isActivated = false;
		isOpen = true;
		}

    public void CloseTheDoor()
    {
        animator.SetTrigger("Close");
        gameObject.GetComponent<Collider>().enabled = true;
        isOpen = false;
    }

    public void MonsterOpenTheDoor()
    {
        animator.SetTrigger("Open");
        gameObject.GetComponent<Collider>().enabled = false;
        isOpen = true;
    }

    public void MonsterCloseTheDoor()
    {
        animator.SetTrigger("Close");
        gameObject.GetComponent<Collider>().enabled = true;
        isOpen = false;
    }
}
