using UnityEngine;

public class PlayerCube_Of_Collision : MonoBehaviour
{
    public GameObject playerRef;
    public bool hasCollided;
    public ActionDetector ActionDetectorScript;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // An object tagged Player with a CharController must exist, or this throws every frame.
        CharController PlayerController = GameObject.FindWithTag("Player").GetComponent<CharController>();
    }

    void OnTriggerEnter(Collider Col)
    {
        // Any other collider entering clears the flag, so it reflects only the most recent entry.
        if(Col.gameObject.tag == "Wall")
        {
            hasCollided = true;
            Debug.Log("Collision Cube has hit the ENEMY");

        }
        else
        {
            hasCollided = false;
        }
    }

    void FixedUpdate()
    {

    }

    
}
