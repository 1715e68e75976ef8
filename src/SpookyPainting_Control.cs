/*
 * Turns the painting's eyes toward the player. FixedUpdate casts three 2-unit rays along the
 * painting's local right axis, one from each detector object, and sets the left, right and front
 * flags. OnTriggerStay records the player object. Update then turns those flags and the distance
 * to the player into Animator bools, and does nothing until the player has stayed in the trigger
 * once.
 */
using UnityEngine;

public class SpookyPainting_Control : MonoBehaviour {

    // create three points of origin that can be controlled in the inspector - left, right, front (from painting's perspective)
    public GameObject detectorObject1;
    public GameObject detectorObject2;
    public GameObject detectorObject3;

    public Animator paintingController;

    private string playerTag = "Player";

    // create three bools to decide which value (left, right, front) the player is closest to
    public bool playerRight;
    public bool playerLeft;
    public bool playerFront;

    public bool playerDistant;

    /// <summary>
    /// Measured from this object's pivot to the player's pivot. Above 2 units, the player counts as
    /// distant.
    /// </summary>
    public float distanceToPlayer;
    public GameObject playerRef;
    /// <summary>
    /// Limits which layers the three rays can hit.
    /// </summary>
    public LayerMask myLayerMask;



    void Start() {

        paintingController = GetComponent<Animator>();

    }

    void Update() {

        if (playerRef != null) { // set up when entering the trigger volume

            distanceToPlayer = Vector3.Distance(playerRef.transform.position, this.transform.position);

            // create some conditions for EyesDistant state when player is far away
            if (distanceToPlayer > 2f) {
                playerDistant = true;
            }
            else {
                playerDistant = false;
            }

            // The blocks run in order, and later ones win. The distant block clears every other
            // eye bool, so distance overrides the rays, and front clears left and right. Left and
            // right do not clear each other, so both can be set at once.
            if (playerLeft) {

                paintingController.SetBool("EyesLeft", true);
                paintingController.SetBool("EyesFront", false);
                paintingController.SetBool("EyesDistant", false);


            }

            if (playerRight) {

                paintingController.SetBool("EyesRight", true);
                paintingController.SetBool("EyesFront", false);
                paintingController.SetBool("EyesDistant", false);

            }

            if (playerFront) {

                paintingController.SetBool("EyesFront", true);
                paintingController.SetBool("EyesLeft", false);
                paintingController.SetBool("EyesRight", false);
                paintingController.SetBool("EyesDistant", false);

            }

            if (playerDistant) {

                paintingController.SetBool("EyesDistant", true);
                paintingController.SetBool("EyesFront", false);
                paintingController.SetBool("EyesLeft", false);
                paintingController.SetBool("EyesRight", false);

            }

        }
    }

    /// <summary>
    /// Nothing clears playerRef when the player leaves, so Update keeps running and the distance
    /// check is what returns the eyes to EyesDistant.
    /// </summary>
    void OnTriggerStay(Collider col) {

        if (col.CompareTag(playerTag)) {

            playerRef = col.gameObject; // set up reference to player within trigger volume

        }
    }

    //Player Collision
    void FixedUpdate() {

        Vector3 rayOrigin1 = detectorObject1.transform.position;
        Vector3 rayOrigin2 = detectorObject2.transform.position;
        Vector3 rayOrigin3 = detectorObject3.transform.position;

        // left
        RaycastHit hit;
        // Only a miss clears a flag. A hit on a non-Player collider leaves the flag as it was. All
        // three rays share one direction and differ only in origin.
        if (Physics.Raycast(rayOrigin1, transform.right, out hit, 2f, myLayerMask)) {
            if (hit.collider.tag == "Player") {
                playerLeft = true;
            }
        }
        else {
            playerLeft = false;
        }

        // right
        RaycastHit hit2;
        if (Physics.Raycast(rayOrigin2, transform.right, out hit2, 2f, myLayerMask)) {
            if (hit2.collider.tag == "Player") {
                playerRight = true;
            }
        }
        else {
            playerRight = false;
        }

        // front
        RaycastHit hit3;
        if (Physics.Raycast(rayOrigin3, transform.right, out hit3, 2f, myLayerMask)) {
            if (hit3.collider.tag == "Player") {
                playerFront = true;
            }
        }
        else {
            playerFront = false;
        }
    }

}
