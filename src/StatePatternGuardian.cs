/*
 * The MonoBehaviour that owns a guardian's state machine and its senses. Awake builds one object
 * per state and caches components and child objects, Start enters patrol, and Update lets the
 * current state act, then handles damage, death, flashing and the standoff check. FixedUpdate
 * casts rays from the eyes to fill the flags the states read, such as playerInFront, enemyInFront
 * and groundAhead. It also picks playerTarget and shares it with the AngleRadar and the weapon's
 * WeaponManager. States change behaviour by assigning currentState and by reading and writing the
 * public fields here, so every state shares these fields.
 */
using System.Collections;
using Pathfinding;
using UnityEngine;

public class StatePatternGuardian : MonoBehaviour 
{

    public bool isPlayerPresent;
    public bool playerAhead;
    public bool playerRear;
    public Path path;
    public bool havePath;
    public string stateName;
    public string previousStateName;
    public bool passingWaypoint;
    public bool isPaused;
    public bool groundAhead;
    public bool guardianDoubts = false;
    public bool isTakingDamage;
    public bool isTakingMagicDamage;
    public bool isFighting;
    public bool isBeginningAvoiding;
    public bool isAvoiding;
    public bool wayAheadBlocked;
    public bool wayAheadBlockedByGuardian;
    [HideInInspector] public bool isFlashing;
    public float distanceToWaypoint;
    public Vector3 newLastPosition;
    public Vector3 collisionPoint;
    public GameObject whatIAmLookingAt;
    /// <summary>
    /// Recomputed every Update; PauseStateGuardian reads it to decide whether to return to patrol.
    /// </summary>
    public bool isMexicanStandoff;

	[HideInInspector] public string currentStateName;
    public bool playerIsElevated = false;
    [HideInInspector] public bool playerIsOriented;
    public GameObject thisParticleSystem;
    public GameObject damageParticleSystem;
    public Transform eyes;

    [HideInInspector] public MeshRenderer meshRendererFlag;
    public GameObject playerTarget;
    [HideInInspector] public Vector3 playerTargetPosition;
    [HideInInspector] public float angleToPlayer;
    public GameObject weaponRef;
    public GameObject combatsparksemitpoint;

    public Transform combatDetector;
    public GameObject pointingCube;
    public AngleRadar angleRadarScriptRef;
    public Material guardianMaterial;
    public SkinnedMeshRenderer guardianMeshRenderer;

	[HideInInspector] public bool isInPosition;
    public Vector3 endPosition;
    public Vector3 startPosition;
    public Vector3 returnPosition;

    [HideInInspector] public float distanceToChaseTarget;
    public float distanceToPlayer;
    [HideInInspector] public float finalAngle;
    [HideInInspector] public bool isMoving;
    [HideInInspector] public bool isFacingWall;
    [HideInInspector] public bool isMovable;
    [HideInInspector] public bool spaceLeftIsClear;
    [HideInInspector] public bool spaceRightIsClear;
    public bool enemyInFront;
    public bool playerInFront;
    [HideInInspector] public bool doorInFront;
    public bool playerBehind;
    public bool playerToLeft;
    public bool playerToRight;
    [HideInInspector] public Vector3 newPositionToLeft;
    [HideInInspector] public Vector3 newPositionToRight;
    public Animator animator;
    public bool isReadyToChase;
    [HideInInspector] public bool isReadyToPatrol;
    [HideInInspector] public SphereCollider bodyColliderRef;
    public int currentWaypoint;
    public int currentPatrolPoint;
    public IGuardianState currentState;
    public AudioClip impactSoundEffect;
    public AudioClip blockSoundEffect;
    public AudioSource source;
    public LayerMask myLayerMask;
    public LayerMask myRadarMask;
    [HideInInspector] public ChaseStateGuardian chaseState;
    [HideInInspector] public AlertStateGuardian alertState;
    [HideInInspector] public PatrolStateGuardian patrolState;
    [HideInInspector] public FightStateGuardian fightState;
    [HideInInspector] public BackStepStateGuardian backStepState;
    [HideInInspector] public PauseStateGuardian pauseState;
	private bool smokeVFX = true;

    public bool isObstructed = true;
    public float Animation_Alert_Length = 1.0f;
    public float Animation_Attack_Length = 1.0f;
    public float Animation_Block_Length = 1.0f;
    public float Animation_Damage_Length = 1.0f;
    public float Animation_Death_Length = 1.0f;
    public float Animation_Dodge_Length = 1.0f;
    public float backStepThreshold = 0.7f;
    public float detectObjectsLength = 0.75f;
    public float avoidingTime = 2.0f;

    /// <summary>
    /// Reach of the back, side and up player sensors; the forward rays use sightRange and
    /// detectObjectsLength instead.
    /// </summary>
    readonly float playerDetectionRayLength = 1.0f;
    public float moveSpeed = 0.5f;
    public float sightRange = 20.0f;
    [HideInInspector] public float rotateSpeed = 20.0f;
    [HideInInspector] public float minTime = 0.1f;
    [HideInInspector] public float maxTime = 0.2f;

    public Vector3[] patrolPointArray = new Vector3[4];
    public float monsterHealth = 20.0f;
    public Vector3 patrolPoint0 = Vector3.zero;
    public Vector3 patrolPoint1 = Vector3.zero;
    public Vector3 patrolPoint2 = Vector3.zero;
    public Vector3 patrolPoint3 = Vector3.zero;

    /// <summary>
    /// Set to the spawn position in Awake, like startPosition; ReturnStateGuardian requests its
    /// path back to this point.
    /// </summary>
    public Vector3 originalPosition = Vector3.zero;

    [HideInInspector] public float lowPitchRange = 1.0f;
    [HideInInspector] public float highPitchRange = 1.25f;

    readonly string doorTag = "Door";
    readonly string wallTag = "Wall";
    readonly string playerTag = "Player";
    readonly string portcullisTag = "Portcullis";
    readonly string enemyTag = "Enemy";
    readonly string groundTag = "Ground";

    /// <summary>
    /// States are built first so Start can select patrolState. The child searches keep the last
    /// child named "Weapon" or "Pointing Cube", and a child named "Pointing Cube" must exist for
    /// the AngleRadar lookup; guardianMeshRenderer must be assigned before this runs.
    /// </summary>
    void Awake()
    {
        chaseState = new ChaseStateGuardian(this);
        alertState = new AlertStateGuardian(this);
        patrolState = new PatrolStateGuardian(this);
        fightState = new FightStateGuardian(this);
        backStepState = new BackStepStateGuardian(this);
        pauseState = new PauseStateGuardian(this);

		guardianMaterial = guardianMeshRenderer.material;
		animator = GetComponent<Animator>();
        RuntimeAnimatorController animatorController = animator.runtimeAnimatorController;
        source = GetComponent<AudioSource>();
        bodyColliderRef = GetComponent<SphereCollider>();
        originalPosition = transform.position;

		foreach (Transform t in GetComponentsInChildren<Transform>()) {
            if (t.gameObject.name == "Weapon") {
                weaponRef = t.gameObject;
            }
        }
        
        startPosition = transform.position;

        foreach (Transform t in GetComponentsInChildren<Transform>()) {
            if (t.gameObject.name == "Pointing Cube") {
                pointingCube = t.gameObject;
            }
        }
        angleRadarScriptRef = pointingCube.GetComponent<AngleRadar>();
		// Clip lengths are read after the animator is cached; clips that are not found keep their
		// 1-second defaults.
		UpdateAnimClipTimes();
    }

    void Start()
    {
        // currentState is null until here and Update calls into it; the state objects already
        // exist because Unity runs Awake before Start.
        currentState = patrolState;
    }

    void Update()
    {

		stateName = currentState.ToString();

		CheckPlayerElevation();
        CheckPlayerAngle();

        // Perception for this frame comes from the last FixedUpdate; the state acts before damage
        // is checked, so a magic hit moves a patrolling guardian to alert only after its patrol
        // step this frame.
        currentState.UpdateState();
        
        CheckDamage();

        // Health reaches zero either through DecrementHealth or through the up sensor in
        // FixedUpdate.
        if (monsterHealth <= 0.0f) {
            StartCoroutine(EnemyDiesRoutine());
        }

        if (isFlashing) {
            StartCoroutine(MaterialFlashWhite(0.2f));
        }

        // A standoff means two guardians' forward sensors hit each other.
        if (whatIAmLookingAt != null && whatIAmLookingAt.GetComponent<StatePatternGuardian>()) {
            if (whatIAmLookingAt.GetComponent<StatePatternGuardian>().whatIAmLookingAt == gameObject) {
                isMexicanStandoff = true;
            }
            else { isMexicanStandoff = false; }
        }
        else { isMexicanStandoff = false; }

    }

    public IEnumerator EnemyDiesRoutine()
    {
        moveSpeed = 0.0f;
        animator.SetBool("isDead", true);
        // Waits for the death clip plus 0.2 seconds. Destroy takes effect at the end of the frame,
        // so the particle spawn after it still runs, and smokeVFX limits it to one spawn.
        yield return new WaitForSeconds(Animation_Death_Length + 0.2f);
        DestroyGuardian();

		if (smokeVFX == true) {
            smokeVFX = false;
            StartParticles();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        currentState.OnTriggerEnter(other);
    }

    void OnTriggerExit(Collider other)
    {
        currentState.OnTriggerExit(other);            
    }

    /// <summary>
    /// Subtracts an int amount from the float health; for example, 20 with a hit of 7 leaves 13,
    /// and a negative amount raises health.
    /// </summary>
    public void DecrementHealth(int healthAmount)
    {
        monsterHealth -= healthAmount;
    }

    public void FixedUpdate()
    {

        // distanceToPlayer and playerTargetPosition keep their last values while playerTarget is
        // null.
        if(playerTarget != null) { 
            distanceToPlayer = Vector3.Distance(playerTarget.transform.position, eyes.transform.position);
            playerTargetPosition = playerTarget.transform.position;
        }

        // Measured to endPosition, the point Move walks toward; Move stops turning once this is
        // 0.03 or less.
        distanceToWaypoint = Vector3.Distance(endPosition, transform.position);

        // Sensor 1
        RaycastHit hit;

        // Sensor 1 looks along the eyes' own forward out to sightRange and only ever sets the
        // target; it does not clear playerTarget when it sees nothing.
        if (Physics.Raycast(eyes.transform.position, eyes.transform.forward, out hit, sightRange, myLayerMask) && hit.collider.CompareTag(playerTag)) {

            playerTarget = hit.transform.gameObject;
            angleRadarScriptRef.playerTarget = playerTarget;
            angleRadarScriptRef.playerFound = true;
            playerAhead = true;
        }
        else { playerAhead = false; }

       

    //Sensor 2
        RaycastHit hit2;

        // Sensor 2 checks 3 units straight behind the eyes.
        if (Physics.Raycast(eyes.transform.position, -eyes.transform.forward, out hit2, 3.0f, myLayerMask) && hit2.collider.CompareTag(playerTag)) 
        {
            playerTarget = hit2.transform.gameObject;
            angleRadarScriptRef.playerTarget = playerTarget;
            angleRadarScriptRef.playerFound = true;
            playerRear = true;
        }
        else { playerRear = false; }

    //Sensor 3

        RaycastHit hit3;

        // Local (0, -1, 2) points forward and about 27 degrees below level (atan of 1/2), so the
        // 1.6-unit ray reaches roughly 0.7 down and 1.4 ahead; a hit not tagged Ground leaves
        // groundAhead unchanged, and only a miss clears it.
        Vector3 rayDirection = transform.TransformDirection(new Vector3(0, -1f, 2f));

        if (Physics.Raycast(eyes.transform.position,  rayDirection, out hit3, 1.6f, myLayerMask)) 
        {
            if (hit3.collider.CompareTag(groundTag)) {
                groundAhead = true;
            }
        }
        else { groundAhead = false; }

    //Sensor 4 - Forward
        RaycastHit hit4;

        // This uses the body's forward, not the eyes'. Each flag is cleared when the ray hits
        // something else or nothing.
        if (Physics.Raycast(eyes.transform.position, transform.forward, out hit4, detectObjectsLength, myLayerMask))
        {
            if (hit4.collider.CompareTag(playerTag)) {

                playerInFront = true;
                playerTarget = hit4.transform.gameObject;
                angleRadarScriptRef.playerTarget = playerTarget;
                angleRadarScriptRef.playerFound = true;
                weaponRef.GetComponent<WeaponManager>().playerRef = playerTarget;
            }
            else { playerInFront = false; }

            if (hit4.collider.CompareTag(portcullisTag)) {
                doorInFront = true;
            }
            else { doorInFront = false; }
            
            // whatIAmLookingAt set here is what Update compares between two guardians for the
            // standoff check.
            if(hit4.collider.CompareTag(enemyTag)) {
                enemyInFront = true;
                whatIAmLookingAt = hit4.collider.transform.gameObject;
            }
            else { enemyInFront = false; whatIAmLookingAt = null; }
        }
        else 
        {
            playerInFront = false;
            doorInFront = false;
            enemyInFront = false;
            whatIAmLookingAt = null;
        }

    //Sensor 5 - Behind
        RaycastHit hit5; // pointing behind

        // Sensors 5 to 7 work alike: a Player hit sets that side's flag, the target and the
        // weapon's playerRef, while any other hit or a miss clears only the flag.
        if (Physics.Raycast(eyes.transform.position, -transform.forward, out hit5, playerDetectionRayLength, myLayerMask)) {

            if (hit5.collider.CompareTag(playerTag)) {

                playerBehind = true;
                playerTarget = hit5.transform.gameObject;
                angleRadarScriptRef.playerTarget = playerTarget;
                angleRadarScriptRef.playerFound = true;
                weaponRef.GetComponent<WeaponManager>().playerRef = playerTarget;
            }
            else { playerBehind = false; }
        }
        else { playerBehind = false; }

    //Sensor 6 - Right
        RaycastHit hit6;

        if (Physics.Raycast(eyes.transform.position, transform.right, out hit6, playerDetectionRayLength, myLayerMask)) {

            if (hit6.collider.CompareTag(playerTag)) {

                playerToRight = true;
                playerTarget = hit6.transform.gameObject;
                angleRadarScriptRef.playerTarget = playerTarget;
                angleRadarScriptRef.playerFound = true;
                weaponRef.GetComponent<WeaponManager>().playerRef = playerTarget;
            }
            else { playerToRight = false; }
        }
        else { playerToRight = false; }

    //Sensor 7 - Left
        RaycastHit hit7;

        if (Physics.Raycast(eyes.transform.position, -transform.right, out hit7, playerDetectionRayLength, myLayerMask)) {

            if (hit7.collider.CompareTag(playerTag)) {

                playerToLeft = true;
                playerTarget = hit7.transform.gameObject;
                angleRadarScriptRef.playerTarget = playerTarget;
                angleRadarScriptRef.playerFound = true;
                weaponRef.GetComponent<WeaponManager>().playerRef = playerTarget;
            }
            else { playerToLeft = false; }
        }
        else { playerToLeft = false; }

        //Sensor 8 - Up
        RaycastHit hit8;

        // A player within 1 unit directly above kills the guardian at once: health goes to zero
        // and the death animation starts here, and Update's health check then also starts
        // EnemyDiesRoutine.
        if (Physics.Raycast(eyes.transform.position, transform.up, out hit8, playerDetectionRayLength, myLayerMask)) {

            if (hit8.collider.CompareTag(playerTag)) {

                playerTarget = hit8.transform.gameObject;
                monsterHealth = 0.0f;
                weaponRef.GetComponent<WeaponManager>().playerRef = playerTarget;
                animator.SetBool("isDead", true);
                
                StartCoroutine(WaitForSecondsToDie(Animation_Death_Length));
            }
        }

        // Points one unit to the left and right of the eyes, along the body's right axis.
        newPositionToLeft = eyes.transform.position - transform.right;
        newPositionToRight = eyes.transform.position + transform.right;

        // Obstruction Sensor

        RaycastHit obsHit; // pointing obstruction ahead

        // This ray has no layer mask, so any collider within 0.6 units is hit; a hit that is
        // neither door nor portcullis leaves isObstructed unchanged.
        if (Physics.Raycast(eyes.transform.position, transform.forward, out obsHit, 0.6f)) 
        {
            if (obsHit.collider.CompareTag(doorTag) || obsHit.collider.CompareTag(portcullisTag))
            {
                isObstructed = true;
            }
        }
        else { isObstructed = false; }
    }





    /// <summary>
    /// Each particle system is destroyed after its duration plus start lifetime; for example, a
    /// 2-second system with 1.5-second lifetime is removed after 3.5 seconds. The explosion prefab
    /// is placed at the guardian and is not destroyed here.
    /// </summary>
    public void StartParticles() {

        Vector3 pos = transform.position;

        ParticleSystem system = Instantiate(Resources.Load("Deathsmoke", typeof(ParticleSystem))) as ParticleSystem;
        float destroyDelay = system.main.duration + system.main.startLifetimeMultiplier;
        system.Play();
        system.transform.position = pos;
        Destroy(system.gameObject, destroyDelay);

		ParticleSystem systemTwo = Instantiate(Resources.Load("Deathblast", typeof(ParticleSystem))) as ParticleSystem;
		float destroyDelay2 = systemTwo.main.duration + systemTwo.main.startLifetimeMultiplier;
		systemTwo.Play();
		systemTwo.transform.position = pos;
		
        Destroy(systemTwo.gameObject, destroyDelay2);

        GameObject explodeSystem = Instantiate(Resources.Load("PR_SFX_Explosion")) as GameObject;
        explodeSystem.transform.position = transform.position;
        GetComponent<Transmogrify>().SendMessage("Transmogrify_GameObject", pos);
	}
    
    /// <summary>
    /// Handles each magic hit once, because the flag is cleared at once; the flash, trigger and
    /// sound then play once, with pitch drawn between 1.0 and 1.25.
    /// </summary>
    public void CheckDamage() {
        if (isTakingMagicDamage == true) {
            playerTarget = StateManager.manager.Player;
            isFlashing = true;
            isTakingMagicDamage = false;
            animator.SetTrigger("isTakingMagicDamage");
            source.pitch = Random.Range(lowPitchRange, highPitchRange);
            source.clip = impactSoundEffect;
            source.PlayOneShot(impactSoundEffect, 1.0f);

            // Only a patrolling guardian is pulled into alert; its path, waypoint index and ready
            // flags are reset, and endPosition goes back to startPosition.
            if (currentState == patrolState) {
                if (path != null) { path = null; }
                currentWaypoint = 0;
                endPosition = startPosition;
                havePath = false;
                isReadyToPatrol = false;
                currentState = alertState;
            }
        }
    }

    /// <summary>
    /// Copies AngleRadar's flags each frame so states can read them from this object.
    /// </summary>
    public void CheckPlayerElevation() {

        if (angleRadarScriptRef.isElevated) {
            playerIsElevated = true;
        }
        else { playerIsElevated = false; }  
    }

    public void CheckPlayerAngle() {
        if (angleRadarScriptRef.isOriented) {
            playerIsOriented = true;
        }
        else { playerIsOriented = false; }
    }

    /// <summary>
    /// Used by the up sensor; unlike EnemyDiesRoutine, it spawns particles before removal.
    /// </summary>
    public IEnumerator WaitForSecondsToDie(float length) {
        yield return new WaitForSeconds(length);
        StartParticles();
        DestroyGuardian();
    }

    public void DestroyGuardian() {
        Destroy(gameObject);
    }

    public void Move () {

        // Moves at most moveSpeed units per second; for example, a speed of 0.5 at 60 frames per
        // second is about 0.0083 units per frame.
        transform.position = Vector3.MoveTowards(transform.position, endPosition, Time.deltaTime * moveSpeed);
        Vector3 rotationVector = endPosition - transform.position;
        
        // The zero-vector check keeps LookRotation from getting a zero direction once the guardian
        // sits on endPosition; distanceToWaypoint comes from the last FixedUpdate, so it can lag
        // by one step.
        if (distanceToWaypoint > 0.03f && rotationVector != Vector3.zero) {
            Quaternion finalRotation = Quaternion.LookRotation(endPosition - transform.position);
            transform.rotation = Quaternion.Lerp(transform.rotation, finalRotation, Time.deltaTime * rotateSpeed);
            
        }
    }

    public IEnumerator MaterialFlashWhite(float seconds) {
        // PingPong over the given seconds yields 0 to 1: at Time.time 0.1 with 0.2 seconds, lerp
        // is 0.5, a grey emission. The colour is set once, then reset to black after the wait.
        float lerp = Mathf.PingPong(Time.time, seconds) / seconds;
        guardianMaterial.SetColor("_EmissionColor", Color.Lerp(Color.white, Color.black, lerp));
        yield return new WaitForSeconds(seconds);
        guardianMaterial.SetColor("_EmissionColor", Color.black);
        isFlashing = false;
    }

    /// <summary>
    /// Matches clips by exact name; each match overwrites the stored length, so a duplicate name
    /// keeps the last clip's length.
    /// </summary>
    public void UpdateAnimClipTimes() {
        AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
        foreach (var clip in clips) {
            switch (clip.name) {
                case "Alarmed":
                    Animation_Alert_Length = clip.length;
                    break;
                case "Attack":
                    Animation_Attack_Length = clip.length;
                    break;
                case "Block":
                    Animation_Block_Length = clip.length;
                    break;
                case "RecoilFromBlow":
                    Animation_Damage_Length = clip.length;
                    break;
                case "FallBackwards":
                    Animation_Death_Length = clip.length;
                    break;
                case "Dodge":
                    Animation_Dodge_Length = clip.length;
                    break;
            }
        }
    }

}
