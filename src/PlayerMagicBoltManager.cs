/*
 * Runs the player's magic bolt. Each physics step pushes it forward, and a 0.5-unit forward ray
 * catches Ground or MagicBoltReceiver surfaces. Trigger contact with an "Enemy"-tagged Guardian or
 * Hag still above zero health deals damage and flags magic damage. Collisions with listed scenery
 * tags, or with the named demon arch door, explode the bolt. Every explosion is loaded from
 * Resources by name, not from the magicBoltExplosionRef field. A bolt that hits nothing is removed
 * about five seconds after its first frame.
 */
using UnityEngine;

public class PlayerMagicBoltManager : MonoBehaviour
{
    public GameObject magicBoltExplosionRef;
    Quaternion rotation;
    Vector3 position;
    /// <summary>
    /// Applied every physics step, so the bolt keeps accelerating until something stops it.
    /// </summary>
    float magicBoltForce = 40f;
    /// <summary>
    /// Damage is fixed here and cannot be set from the inspector.
    /// </summary>
    int magicDamage = 50;

    //Collision Tags

    string groundTag = "Ground";
    string wallTag = "Wall";
    string portcullisTag = "Portcullis";
    string stairTag = "Stair";
    string doorTag = "Door";
    string potionTag = "Potion";
    string switchTag = "Switch";
    string chestTag = "Chest";
    string leverTag = "Lever";
    string elevatorDoorTag = "ElevatorDoor";
    string elevatorSwitchTag = "ElevatorSwitch";
    string crystalBallTag = "Crystalball";
    string oliCageTag = "OliCage";
    string keyDoorTag = "KeyDoor";
    string magicTag = "MagicBoltReceiver";


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A new five-second Invoke is queued every frame. The first one to run destroys the bolt,
        // and the rest go with it.
        Invoke("DestroyGameObject", 5);
    }

    void DestroyGameObject()
    {
        Destroy(this.gameObject);
    }

    private void OnTriggerEnter(Collider col)
    {
        //Enemy Hit Detection
        if (col.gameObject.tag == "Enemy")
        {
            //Check for Guardian
            if (col.gameObject.GetComponent<StatePatternGuardian>())
            {
                //Check the Guardians health
                if (col.gameObject.GetComponent<StatePatternGuardian>().monsterHealth > 0)
                {
                    // The health check only gates the hit, so 30 health drops to -20.
                    col.gameObject.GetComponent<StatePatternGuardian>().DecrementHealth(magicDamage);
                    col.gameObject.GetComponent<StatePatternGuardian>().isTakingMagicDamage = true;
                }
            }

            //Check for Hag
            if (col.gameObject.GetComponent<StatePatternHag>())
            {
                //Check the Hags health
                if (col.gameObject.GetComponent<StatePatternHag>().monsterHealth > 0)
                {
                    // An object carrying both a Guardian and a Hag component is damaged by each.
                    col.gameObject.GetComponent<StatePatternHag>().DecrementHealth(magicDamage);
                    col.gameObject.GetComponent<StatePatternHag>().isTakingMagicDamage = true;
                }
            }

            //Find location of collision contact point
            position = col.transform.position + new Vector3(0, 0.5f, 0);
            // The explosion sits 0.5 units above the enemy's pivot and takes the enemy's rotation,
            // not a surface normal.
            rotation = col.transform.rotation;

            //Instantiate particles
            MagicBoltExplode();

            //Destroy Particles
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The explosion's up axis is turned to match the first contact's surface normal.
    /// </summary>
    void OnCollisionEnter(Collision Col)
    {
        //Get Collision Data Contacts
        ContactPoint contact = Col.contacts[0];

        //Find rotation of collision contact point
        rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);

        //Find location of collision contact point
        position = contact.point;

        //Check for Collider Tags
        if (Col.gameObject.CompareTag(groundTag) ||
            Col.gameObject.CompareTag(wallTag) ||
            Col.gameObject.CompareTag(portcullisTag) ||
            Col.gameObject.CompareTag(doorTag) ||
            Col.gameObject.CompareTag(stairTag) ||
            Col.gameObject.CompareTag(potionTag) ||
            Col.gameObject.CompareTag(switchTag) ||
            Col.gameObject.CompareTag(chestTag) ||
            Col.gameObject.CompareTag(leverTag) ||
            Col.gameObject.CompareTag(elevatorDoorTag) ||
            Col.gameObject.CompareTag(elevatorSwitchTag) ||
            Col.gameObject.CompareTag(crystalBallTag) ||
            Col.gameObject.CompareTag(oliCageTag) ||
            Col.gameObject.CompareTag(keyDoorTag))
        {
            //Instantiate particles
            MagicBoltExplode();
            //Destroy Particles
            Destroy(this.gameObject);
        }

        //Arch Door
        if (Col.gameObject.name == "ENV_Dungeonwall_DemonArch4_Door")
        {
            // If the door also has one of the listed tags, two explosions spawn.
            MagicBoltExplode();
            Destroy(this.gameObject);
            // Destroy takes effect at end of frame, so this message is still sent after the call
            // above.
            Col.gameObject.GetComponent<Arch4_DemonDoorControl>().SendMessage("DoorDamaged");
        }
    }

    private void MagicBoltExplode()
    {
        GameObject magicBoltExplode;
        // The prefab must sit in a Resources folder under exactly this name.
        magicBoltExplode = Instantiate(Resources.Load("PR_MagicBoltExplosion", typeof(GameObject))) as GameObject;
        magicBoltExplode.transform.position = position;
        magicBoltExplode.transform.rotation = rotation;
    }

    private void MagicBoltExplodeRay()
    {

        GameObject magicBoltExplode;
        magicBoltExplode = Instantiate(Resources.Load("PR_MagicBoltExplosion", typeof(GameObject))) as GameObject;
        magicBoltExplode.transform.position = position;

    }

    void FixedUpdate()
    {
        //Move Object Forward
        GetComponent<Rigidbody>().AddForce(transform.forward * magicBoltForce);

        // The short ray has no layer mask, so any collider counts. It catches a surface just
        // before the physics contact would.
        if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, 0.5f))
        {
            //Ground and Monster Detection
            if (hit.collider.CompareTag(groundTag) ||
                hit.collider.CompareTag(magicTag))
            {
                //Determine relative position offset so VFX
                //is more central to player

                var relativePlayerPos = transform.TransformDirection(new Vector3(0, 0, -0.2f));
                // The explosion is pulled back 0.2 units toward the bolt. Rotation is not updated,
                // so it keeps the value the last collision or trigger stored.
                position = hit.point + relativePlayerPos;
                MagicBoltExplode();

                //Destroy Particles
                Destroy(this.gameObject);
            }
        }
    }
}
