using System.Collections;
using UnityEngine;

/// <summary>
/// Owns the hag's sensors, health and death. Per-frame behaviour and trigger events are passed to
/// currentState. She stands in her lift until Hags_Elevator_Control sets arrivedAtLiftDestination.
/// instance refers to the last one to run Awake.
/// </summary>
public class StatePatternHag : MonoBehaviour
{
    public static StatePatternHag instance;

    public bool isTakingDamage; // set by the player's sword (MoonSword_Control) with collisionPoint
    public bool isTakingMagicDamage; // set by the player's bolt (PlayerMagicBoltManager), which takes the health itself
    public Vector3 collisionPoint;
    public bool arrivedAtLiftDestination;

    // The running state's class name ("FightStateHag"...), read by her claw and her magic.
    [HideInInspector] public string currentStateName;
    public GameObject combatsparksemitpoint;
    public Transform eyes;
    [HideInInspector] public MeshRenderer meshRendererFlag;
    public GameObject playerTarget;

    public Vector3 startPosition;
    public float distanceToPlayer;
    public bool playerInFront;
    public Animator animator;
    public IHagState currentState;
    public AudioClip impactSoundEffect;
    public AudioSource source;
    public LayerMask myLayerMask;
    [HideInInspector] public ChaseStateHag chaseState;
    [HideInInspector] public FightStateHag fightState;
    [HideInInspector] public StandingStateHag standingState;
    [HideInInspector] public BackStepStateHag backStepState;
    private bool isDying;

    public float Animation_Attack_Length = 1.0f;
    public float Animation_Death_Length = 1.0f;
    public float detectObjectsLength = 0.75f;
    public float moveSpeed = 0.5f;
    [HideInInspector] public float rotateSpeed = 20.0f;
    public float monsterHealth = 100.0f;
    public int swordDamage = 10;

    readonly string playerTag = "Player";

    /// <summary>
    /// States are built in Awake so they exist before Start picks standing. Each one holds a
    /// reference to this component.
    /// </summary>
    void Awake()
    {
        instance = this;

        chaseState = new ChaseStateHag(this);
        fightState = new FightStateHag(this);
        standingState = new StandingStateHag(this);
        backStepState = new BackStepStateHag(this);

        animator = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
        // The hag's body is skinned, so the only plain mesh on her is the state flag.
        meshRendererFlag = GetComponentInChildren<MeshRenderer>();
        startPosition = transform.position;
        UpdateAnimClipTimes();
    }

    void Start()
    {
        currentState = standingState;
    }

    void Update()
    {
        currentStateName = currentState.GetType().Name;

        // Claw and magic find the player the same way: the one StateManager holds.
        if (playerTarget == null)
        {
            playerTarget = StateManager.manager.Player;
        }

        currentState.UpdateState();

        CheckDamage();

        if (monsterHealth <= 0.0f && !isDying)
        {
            isDying = true;
            StartCoroutine(EnemyDiesRoutine());
        }
    }

    public IEnumerator EnemyDiesRoutine()
    {
        moveSpeed = 0.0f;
        animator.SetBool("isDead", true);
        yield return new WaitForSeconds(Animation_Death_Length + 0.2f);

        ParticleSystem system = Instantiate(Resources.Load("Deathsmoke", typeof(ParticleSystem))) as ParticleSystem;
        system.Play();
        system.transform.position = transform.position;
        Destroy(system.gameObject, system.main.duration + system.main.startLifetimeMultiplier);
        Destroy(gameObject);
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
    /// Negative amounts raise health.
    /// </summary>
    public void DecrementHealth(int healthAmount)
    {
        monsterHealth -= healthAmount;
    }

    /// <summary>
    /// One ray ahead from the eyes along her body's forward: the player within detectObjectsLength
    /// is in front, within reach of her claw.
    /// </summary>
    void FixedUpdate()
    {
        if (playerTarget != null)
        {
            distanceToPlayer = Vector3.Distance(playerTarget.transform.position, eyes.position);
        }

        RaycastHit hit;
        playerInFront = Physics.Raycast(eyes.position, transform.forward, out hit, detectObjectsLength, myLayerMask) && hit.collider.CompareTag(playerTag);
    }

    /// <summary>
    /// The sword's blow takes swordDamage; the bolt has already taken its damage. Both play the
    /// hit reaction and the impact sound.
    /// </summary>
    public void CheckDamage()
    {
        if (isTakingDamage)
        {
            isTakingDamage = false;
            DecrementHealth(swordDamage);
            animator.SetTrigger("isTakingDamage");
            source.PlayOneShot(impactSoundEffect, 1.0f);
        }
        if (isTakingMagicDamage)
        {
            isTakingMagicDamage = false;
            animator.SetTrigger("isTakingMagicDamage");
            source.PlayOneShot(impactSoundEffect, 1.0f);
        }
    }

    /// <summary>
    /// Moves toward target on her own floor and turns to face it.
    /// </summary>
    public void MoveTowards(Vector3 target)
    {
        target.y = transform.position.y;
        transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * moveSpeed);
        FacePlayer();
    }

    public void FacePlayer()
    {
        Vector3 direction = playerTarget.transform.position - transform.position;
        direction.y = 0f;
        if (direction != Vector3.zero)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * rotateSpeed);
        }
    }

    public void UpdateAnimClipTimes()
    {
        foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips)
        {
            switch (clip.name)
            {
                case "Attack":
                    Animation_Attack_Length = clip.length;
                    break;
                case "FallBackwards":
                    Animation_Death_Length = clip.length;
                    break;
            }
        }
    }
}
