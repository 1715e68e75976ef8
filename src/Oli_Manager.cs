using UnityEngine;

/// <summary>
/// Oli, the companion on the player (CHAR_Oli). Oli_Attack casts the player's magic bolt from
/// CharController's CombatMagicEmitPoint along the player's facing. isFrightened is set by the hag's
/// tower; it stops the magic (CharController) and Oli's animation follows it (Oli_Animhelper).
/// </summary>
public class Oli_Manager : MonoBehaviour
{
    public static Oli_Manager instance;

    public bool isFrightened;
    public SkinnedMeshRenderer Oli_SkinnedMeshRenderer; // the elf actor's Oli takes its material from here
    public Transform PR_PlayerMagicBolt; // the bolt prefab, carrying PlayerMagicBoltManager

    void Awake()
    {
        instance = this;
        Oli_SkinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
    }

    // sent by CharController.ButtonPress_Magic once it has taken the mana
    void Oli_Attack()
    {
        // Oli only casts once out of the cage.
        if (!ActionDetector.instance.oliUnlocked)
        {
            return;
        }
        Instantiate(PR_PlayerMagicBolt, CharController.instance.CombatMagicEmitPoint.transform.position, CharController.instance.transform.rotation);
    }
}
