using UnityEngine;

/// <summary>
/// Enemy bolt: pushed forward each physics step, explodes on scenery collisions, and damages the player
/// when the forward ray hits.
/// </summary>
public class MagicBoltManager : MonoBehaviour
{
    public GameObject magicBoltExplosionRef;
    Quaternion rotation;
    Vector3 position;
    /// <summary>
    /// Force is added per physics step, so acceleration does not depend on frame rate.
    /// </summary>
    float magicBoltForce = 25f;

    public int magicDamage = 10;

    //Collision Tags
    string playerTag = "Player";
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
            Instantiate(magicBoltExplosionRef, position, rotation);

            //Destroy Particles
            Destroy(transform.parent.gameObject);
        }
    }

    private void MagicBoltExplode()
    {
        GameObject magicBoltExplode;
        magicBoltExplode = Instantiate(magicBoltExplosionRef);
        magicBoltExplode.transform.position = position;
        magicBoltExplode.transform.rotation = rotation;
    }

    void FixedUpdate()
    {
        //Move Object Forward
        GetComponent<Rigidbody>().AddForce(transform.forward * magicBoltForce);

        // A 0.5 unit ray reaches the target before the physics contact, so player hits register
        // even without a collision.
        if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, 0.5f))
        {
            //Hit PLAYER
            if (hit.collider.CompareTag(playerTag))
            {
                // Here the effect's forward axis follows the normal, unlike the up axis used for
                // scenery.
                rotation = Quaternion.FromToRotation(Vector3.forward, hit.normal);

                //Determine relative position offset so VFX
                //is more central to player
                var relativePlayerPos = transform.TransformDirection(new Vector3(0, 0, -0.2f));
                position = hit.point + relativePlayerPos;

                //Player takes damage
                HealthManager.instance.DecrementHealth(magicDamage);
                HealthManager.instance.UpdateContactPoint(position);

                //Instantiate particles
                Instantiate(magicBoltExplosionRef, position, rotation);

                //Destroy Particles
                Destroy(transform.parent.gameObject);
            }

            //Hit GROUND
            if (hit.collider.CompareTag(groundTag) ||
                hit.collider.CompareTag(magicTag))
            {
                //Determine relative position offset so VFX
                //is more central to player

                var relativePlayerPos = transform.TransformDirection(new Vector3(0, 0, -0.2f));
                position = hit.point + relativePlayerPos;
                rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
                MagicBoltExplode();

                //Destroy Particles
                Destroy(transform.parent.gameObject);
            }
        }
    }
}
