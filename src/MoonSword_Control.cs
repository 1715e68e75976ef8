using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player sword: one swing at a time, damage is flagged on the detected enemy when the sword point
/// comes close.
/// </summary>
public class MoonSword_Control : MonoBehaviour
{

    public GameObject xWeaponTrail;
    public Animator animatorRef;
    public GameObject MoonswordArmsRef;

    public AudioClip moonSwordSound;
    AudioSource source;

    public GameObject SwordPoint;
    public float distanceToMonster;

    GameObject enemyRef;

    public bool hitSomething;
    public bool isAttacking;

    private float volLowRange = 0.3f;
    private float volHighRange = 1.0f;

    public float swordSwingAnimationLength = 1f;

    // Use this for initialization
    void Start()
    {
        //Find Parent MoonSwordWeapon With (TAG) 
        FindParentWithTag(gameObject, "Moonsword_Arms");

        //Setup Animator
        animatorRef = MoonswordArmsRef.GetComponent<Animator>();
        // Overrides the default 1 second with the SwordSwing clip length when such a clip exists.
        UpdateAnimClipTimes();

        //Setup Sound
        source = GetComponent<AudioSource>();

        //Deactivate Weapon Trail
        xWeaponTrail.GetComponent<XftWeapon.XWeaponTrail>().Deactivate();
    }

    // Update is called once per frame
    void Update()
    {
        //Check Action Detector is activated
        if (ActionDetector.instance.isDetectingAMonster)
        {

            enemyRef = ActionDetector.instance.currentEnemy;

            //Check if the enemy is not empty - stops null errors
            if (enemyRef != null)
            {
                //Measure Distance to Monster++
                distanceToMonster = Vector3.Distance(enemyRef.transform.position, SwordPoint.transform.position);
                // One hit per swing: hitSomething stays set until the swing timer expires.
                if (distanceToMonster < 0.8f && !hitSomething && isAttacking)
                {
                    hitSomething = true;
    
                    // The enemy may have either state pattern; each present one receives the
                    // damage flag and hit point.
                    if (enemyRef.GetComponent<StatePatternGuardian>())
                    {
                        enemyRef.GetComponent<StatePatternGuardian>().isTakingDamage = true;
                        enemyRef.GetComponent<StatePatternGuardian>().collisionPoint = SwordPoint.transform.position;
                    }
                    if (enemyRef.GetComponent<StatePatternHag>())
                    {
                        enemyRef.GetComponent<StatePatternHag>().isTakingDamage = true;
                        enemyRef.GetComponent<StatePatternHag>().collisionPoint = SwordPoint.transform.position;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts a swing, locks the action button for the swing length, and starts the sound and
    /// trail.
    /// </summary>
    public void SwingAway()
    {
        //Set attacking state
        isAttacking = true;

        //Prevent triggering during animation
        ActionDetector.instance.PressableButton = false;

        //Allow Detector to re-enable button press after set time
        StartCoroutine(ReactivateActionButton(swordSwingAnimationLength));

        //Play sword sound with set delay
        StartCoroutine(PlaySoundAfterDelay(source, 0.3f));

        //Play attack animation
        animatorRef.SetTrigger("isSwingNormal");

        // Clears the detector's trigger so this swing is not started again.
        ActionDetector.instance.isActivated = false;

        //Show weapon trail
        xWeaponTrail.GetComponent<XftWeapon.XWeaponTrail>().Activate();       
    }

    public IEnumerator PlaySoundAfterDelay(AudioSource audioSource, float delay)
    {
        // If there is no audio source then do nothing  
        if (audioSource == null) yield break;

        // Wait for 'delay' time  
        yield return new WaitForSeconds(delay);

        // Volume varies between 0.3 and 1.0 and pitch between 0.8 and 1.2 per swing.
        float vol = Random.Range(volLowRange, volHighRange);
        float randomePitch = Random.Range(0.8f, 1.2f);

        //Play Sound
        audioSource.pitch = randomePitch;
        audioSource.PlayOneShot(moonSwordSound, vol);

        //Turn OFF Sword Weapon Trail
        xWeaponTrail.GetComponent<XftWeapon.XWeaponTrail>().StopSmoothly(0.5f);
    }

    /// <summary>
    /// Ends the swing: re-arms damage and the action button together.
    /// </summary>
    public IEnumerator ReactivateActionButton(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        hitSomething = false;
        ActionDetector.instance.PressableButton = true;
        ActionDetector.instance.isActivated = false;
        isAttacking = false;
    }

    /// <summary>
    /// Walks up to the root and keeps the last match, so the outermost parent tagged "Moonsword"
    /// wins. The tag argument is not used.
    /// </summary>
    private void FindParentWithTag(GameObject parentObject, string tag)
    {
        Transform parentTransform = parentObject.transform;
        while (parentTransform.parent != null)
        {            
            //Check if the parent has the Tag
            if (parentTransform.parent.tag == "Moonsword")
            {
                MoonswordArmsRef = parentTransform.parent.gameObject;
            }
            parentTransform = parentTransform.parent.transform;
        }
    }

    //Get Animation Lengths
    public void UpdateAnimClipTimes()
    {
        // If several clips are named SwordSwing, the last one listed sets the length.
        AnimationClip[] clips = animatorRef.runtimeAnimatorController.animationClips;
        foreach (var clip in clips)
        {
            
            switch (clip.name)
            {
                case "SwordSwing":
                    swordSwingAnimationLength = clip.length;
                    break;
            }
        }
    }
}
