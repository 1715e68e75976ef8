/*
 * Runs the tower room's fight. Each frame it recounts live guardians, and when none remain it
 * reveals the hag's elevator switch with a fade, a sound and a short switch-camera cutscene. It
 * mirrors the gallery triggers into playerIs* flags, polls the hag's health, and marks Oli as
 * frightened while the hag is loose and the player is not in a gallery. The lighting darkens once
 * when the hag gets loose and brightens once after she dies. Hags_Elevator_Control supplies the
 * switch objects, the sound and the hagIsOntheLoose flag, and Oli_Manager receives the fright
 * flag.
 */
using System.Collections;
using UnityEngine;

public class HagsTower3_RoomManager : MonoBehaviour

{
    public static HagsTower3_RoomManager instance;

    public LayerMask layerMask;

    public bool allEnemiesKilled;
    public bool hagIsKilled;
    public int monsterCount;
    public int enemyCount;

    bool activatedHagsLift;
    public GameObject hagsLiftRef;

    GameObject externalSwitch;
    GameObject externalCylinder;

    Color eSwitchColor;
    Color eCylinderColor;
    public GameObject SwitchCamera;
    public GameObject DirectionalLight;
    public Light DirectionalLightRef;

    public GameObject hagRef;
    public GameObject playerRef;
    public GameObject elevatorPlus;

    Vector3 playerStartPosition;
    public GameObject GalleryWest1;
    public GameObject GalleryWest2;
    public GameObject GalleryWest3;
    public GameObject GalleryEast1;
    public GameObject GalleryEast2;
    public GameObject GalleryEast3;
    public GameObject GalleryNorth;

    public bool playerIsWest1;
    public bool playerIsEast1;

    public bool playerIsWest2;
    public bool playerIsEast2;

    public bool playerIsWest3;
    public bool playerIsEast3;

    public bool playerIsNorth;

    public bool playerIsInGallery;
    public bool isDetectingPlayer;

    public Transform AttackPosition1;
    public Transform AttackPosition2;
    public Transform AttackPosition3;
    public Transform AttackPosition4;
    public Transform AttackPosition5;
    public Transform AttackPosition6;
    public Transform AttackPosition7;

    bool switchIsAlpha = true;
    bool activatedLighting = true;
    bool DoOnce = true;
    /// <summary>
    /// Target ambient colour for the dark room. Only its red and green are lerped; blue stays 1.
    /// </summary>
    Color newColorAmbient = new Color(0.529f, 0.883f, 1f, 1f);

    /// <summary>
    /// Each entry's Monster is counted while it exists with an active, enabled
    /// StatePatternGuardian.
    /// </summary>
    public MonsterGroup[] EnemyGroup = new MonsterGroup[5];

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // Seeding with the array length keeps Update's monsterCount == 0 test from firing before
        // the first count. With an empty array, the reveal runs on the first frame.
        monsterCount = EnemyGroup.Length;
        DirectionalLightRef = DirectionalLight.GetComponent<Light>();

        externalSwitch = hagsLiftRef.GetComponent<Hags_Elevator_Control>().external_Switch_Handle;
        externalCylinder = hagsLiftRef.GetComponent<Hags_Elevator_Control>().external_Switch_Cylinder;

        // eSwitchColor and eCylinderColor are not assigned anywhere else, so they stay black with
        // alpha 0. FadeTo also starts from this alpha.
        eCylinderColor.a = 0f;
        eSwitchColor.a = 0f;

        externalSwitch.GetComponent<MeshRenderer>().material.color = eSwitchColor;
        externalCylinder.GetComponent<MeshRenderer>().material.color = eCylinderColor;

        // The switch stays inactive until the guardian count reaches zero.
        hagsLiftRef.GetComponent<Hags_Elevator_Control>().external_Elevator_SwitchRef.SetActive(false);
    }

    void Update()
    {
        // switchIsAlpha makes the reveal run once. The 3-second fade runs alongside the 4-second
        // cutscene, so the fade finishes while the switch camera is still on.
        if (monsterCount == 0 && switchIsAlpha == true)
        {
            switchIsAlpha = false;
            hagsLiftRef.GetComponent<Hags_Elevator_Control>().external_Elevator_SwitchRef.SetActive(true);
            StartCoroutine(FadeTo(1f, 3f));
            hagsLiftRef.GetComponent<Hags_Elevator_Control>().source.Play();
            StartCoroutine(SwitchCutscene(4f));
        }

        Check_Galleries();

        // Recounting stops once the count reaches zero, so monsterCount then stays 0.
        if (monsterCount != 0)
        {
            Count_Enemies();
        }

        if (hagIsKilled == false)
        {
            CheckHagHealth();
        }

        // playerIsInGallery is set by this object's own trigger: true after the player leaves it,
        // false while the player is inside.
        if (playerIsInGallery == false && Hags_Elevator_Control.instance.hagIsOntheLoose == true)
        {
            Oli_Manager.instance.isFrightened = true;
        }

        if (playerIsInGallery == true)
        {
            Oli_Manager.instance.isFrightened = false;
        }

        if (activatedLighting == true && Hags_Elevator_Control.instance.hagIsOntheLoose == true)
        {
            activatedLighting = false;
            DarkenLighting();
        }

        // DoOnce keeps the brighten coroutine from restarting every frame after the kill.
        if (hagIsKilled == true && DoOnce == true)
        {
            DoOnce = false;
            Brighten();
        }
    }

    public IEnumerator FadeTo(float aValue, float seconds)
    {
        float alphaSwitch = eSwitchColor.a;
        float alphaCylinder = eCylinderColor.a;
        // t grows by the frame's share of seconds. For example, 3 seconds at 60 fps adds about
        // 0.0056 per frame, so the fade takes roughly 180 frames. The colour is forced to white,
        // with only alpha changing.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / seconds)
        {
            Color newColorSwitch = new Color(1, 1, 1, Mathf.Lerp(alphaSwitch, aValue, t));
            Color newColorCylinder = new Color(1, 1, 1, Mathf.Lerp(alphaCylinder, aValue, t));
            // .material gives each renderer its own material instance, so only these two objects
            // change.
            externalSwitch.GetComponent<MeshRenderer>().material.color = newColorSwitch;
            externalCylinder.GetComponent<MeshRenderer>().material.color = newColorCylinder;
            yield return null;
        }
    }

    public IEnumerator SwitchCutscene(float seconds)
    {
        // Hides the HUD and both player cameras, shows SwitchCamera for the given seconds, then
        // restores them.
        UIButtonListeners.instance.HideTheCanvas();
        ActionDetector.instance.Camera_PlayerView.SetActive(false);
        ActionDetector.instance.Camera_RotatingVersion.SetActive(false);
        SwitchCamera.SetActive(true);
        yield return new WaitForSeconds(seconds);
        UIButtonListeners.instance.ShowTheCanvas();
        ActionDetector.instance.Camera_PlayerView.SetActive(true);
        ActionDetector.instance.Camera_RotatingVersion.SetActive(true);
        SwitchCamera.SetActive(false);
    }

    void ActivateLift()
    {
        // Guarded so the lift is sent to the first floor at most once.
        if (activatedHagsLift == false)
        {
            activatedHagsLift = true;
            hagsLiftRef.GetComponent<Hags_Elevator_Control>().MoveToFirstFloor();
        }
    }

    void Count_Enemies()
    {
        enemyCount = 0;
        for (int i = 0; i < EnemyGroup.Length; ++i)
        {
            // A destroyed Monster compares equal to null through Unity's overloaded ==, so it
            // drops out of the count.
            if (EnemyGroup[i].Monster != null && EnemyGroup[i].Monster.GetComponent<StatePatternGuardian>().isActiveAndEnabled)
            {
                enemyCount++;
            }
        }
        monsterCount = enemyCount;
    }

    void Check_Galleries()
    {
        // Each flag copies the matching gallery trigger's current state every frame, so a flag
        // clears as soon as that trigger reports the player gone.
        if (GalleryWest1.GetComponent<Player_MessageCollision>().isDetectingPlayer == true)
        {
            playerIsWest1 = true;
        }
        else
        {
            playerIsWest1 = false;
        }

        if (GalleryWest2.GetComponent<Player_MessageCollision>().isDetectingPlayer == true)
        {
            playerIsWest2 = true;
        }
        else
        {
            playerIsWest2 = false;
        }

        if (GalleryWest3.GetComponent<Player_MessageCollision>().isDetectingPlayer == true)
        {
            playerIsWest3 = true;
        }
        else
        {
            playerIsWest3 = false;
        }

        if (GalleryEast1.GetComponent<Player_MessageCollision>().isDetectingPlayer == true)
        {
            playerIsEast1 = true;
        }
        else
        {
            playerIsEast1 = false;
        }

        if (GalleryEast2.GetComponent<Player_MessageCollision>().isDetectingPlayer == true)
        {
            playerIsEast2 = true;
        }
        else
        {
            playerIsEast2 = false;
        }

        if (GalleryEast3.GetComponent<Player_MessageCollision>().isDetectingPlayer == true)
        {
            playerIsEast3 = true;
        }
        else
        {
            playerIsEast3 = false;
        }

        if (GalleryNorth.GetComponent<Player_MessageCollision>().isDetectingPlayer == true)
        {
            playerIsNorth = true;
        }
        else
        {
            playerIsNorth = false;
        }
    }

    void CheckHagHealth()
    {
        // Polled only until the first kill. A kill also ends the hag's loose state and Oli's
        // fright, so Update's fright check no longer sets it while hagIsOntheLoose stays false.
        if (hagRef.GetComponent<StatePatternHag>().monsterHealth <= 0)
        {
            hagIsKilled = true;

            Hags_Elevator_Control.instance.hagIsOntheLoose = false;
            Oli_Manager.instance.isFrightened = false;
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Being inside the room trigger counts as not being in a gallery; leaving it counts as
            // being in one.
            isDetectingPlayer = true;
            playerIsInGallery = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            isDetectingPlayer = false;
            playerIsInGallery = true;
        }
    }

    void DarkenLighting()
    {
        StartCoroutine(DarkenTheRoom(2f));
    }

    void Brighten()
    {
        StartCoroutine(BrightenTheRoom(4f));
    }

    public IEnumerator DarkenTheRoom(float seconds)
    {
        // Start and end values are fixed rather than read from the light. Intensity goes from 1 to
        // 0, ambient red from 1 to 0.529 and green from 1 to 0.883; at t = 0.5, red is about 0.765
        // and green about 0.942.
        float darkIntensity = 0f;
        float currentIntensity = 1f;

        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / seconds)
        {
            DirectionalLightRef.intensity = Mathf.Lerp(currentIntensity, darkIntensity, t);
            RenderSettings.ambientLight = new Color(Mathf.Lerp(1f, newColorAmbient.r, t), Mathf.Lerp(1f, newColorAmbient.g, t), 1f, 1f);
            yield return null;
        }
    }

    public IEnumerator BrightenTheRoom(float seconds)
    {
        float lightIntensity = 1f;
        float currentIntensity = 0f;

        // Reverses DarkenTheRoom over the given seconds, going from intensity 0 and the dark
        // ambient back to 1 and white.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / seconds)
        {
            DirectionalLightRef.intensity = Mathf.Lerp(currentIntensity, lightIntensity, t);
            RenderSettings.ambientLight = new Color(Mathf.Lerp(newColorAmbient.r, 1f, t), Mathf.Lerp(newColorAmbient.g, 1f, t), 1f, 1f);

            yield return null;
        }
    }
}
