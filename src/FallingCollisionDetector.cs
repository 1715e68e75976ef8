using UnityEngine;

/// <summary>
/// Destroys whatever enters its trigger and records that a hit happened; collides is never reset.
/// </summary>
public class FallingCollisionDetector : MonoBehaviour
{
    public bool collides = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
        collides = true;
    }
}
