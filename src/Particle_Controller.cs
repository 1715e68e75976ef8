using UnityEngine;

/// <summary>
/// Spawns a particle effect at the SparkEmitter child when it hits an Enemy.
/// </summary>
public class Particle_Controller : MonoBehaviour
{
    public GameObject thisParticleSystem;
    public GameObject thisSparkEmitter;

    // Start is called before the first frame update
    void Start()
    {
        // Throws if no direct child named "SparkEmitter" exists.
        thisSparkEmitter = transform.Find("SparkEmitter").gameObject;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            Instantiate(thisParticleSystem, thisSparkEmitter.transform.position, Quaternion.identity);
        }
    }
}
