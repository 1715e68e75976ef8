using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the Player. Keeps health and mana on a 0 to maximumHealth scale, mirrors them on the
/// HUD's HealthSlider and ManaSlider, flashes the damage overlay on the side a blow came from, and
/// runs the death that ends in the lost scene.
/// </summary>
public class HealthManager : MonoBehaviour
{
    // make the health manager available to traps, weapons, pickups and the level states
    public static HealthManager instance;

    public int playerHealth = 100;
    public int manaHealth = 100;
    public int maximumHealth = 100; // mana uses the same 100 point scale

    /// <summary>
    /// True from a level load until the player dies. PlayerDeathRoutine clears it, so a death runs
    /// only once however many blows or falls report it; StateManager sets it again when it loads a
    /// level.
    /// </summary>
    public bool isHealthReset = true;

    public float deathSeconds = 2f; // the full-screen death overlay fades in over 2 s

    void Awake()
    {
        // Set here rather than in Start: the level states write health and mana straight after
        // the player is instantiated.
        instance = this;
    }

    void Update()
    {
        // The level states write playerHealth and manaHealth directly, so the HUD follows every
        // frame.
        UpdateSliders();
    }

    /// <summary>
    /// A blow from a monster, bolt or trap: the player cries out and loses the health.
    /// </summary>
    public void DecrementHealth(int amount)
    {
        AudioManager.instance.Play("painSound");
        DecrementHealthHeavy(amount);
    }

    /// <summary>
    /// Loses the health without a sound of its own; falls use this and play their own landing
    /// sounds. Health stops at 0, and reaching 0 starts the death.
    /// </summary>
    public void DecrementHealthHeavy(int amount)
    {
        playerHealth -= amount;
        if (playerHealth <= 0)
        {
            playerHealth = 0;
            StartCoroutine(PlayerDeathRoutine());
        }
        UpdateSliders();
    }

    public void IncrementHealth(int amount)
    {
        playerHealth += amount;
        if (playerHealth > maximumHealth)
        {
            playerHealth = maximumHealth;
        }
        UpdateSliders();
    }

    public void DecrementMana(int amount)
    {
        manaHealth -= amount;
        if (manaHealth < 0)
        {
            manaHealth = 0;
        }
        UpdateSliders();
    }

    public void IncrementMana(int amount)
    {
        manaHealth += amount;
        if (manaHealth > maximumHealth)
        {
            manaHealth = maximumHealth;
        }
        UpdateSliders();
    }

    /// <summary>
    /// Flashes the damage overlay on the side of the player the blow landed, judged in the player's
    /// own frame: e.g. a point mostly to the player's right shows the right-hand overlay.
    /// </summary>
    public void UpdateContactPoint(Vector3 contactPoint)
    {
        Vector3 local = transform.InverseTransformPoint(contactPoint);
        if (local.x * local.x > local.z * local.z)
        {
            if (local.x > 0)
            {
                UIButtonListeners.instance.DisplayDamageRightSide();
            }
            else
            {
                UIButtonListeners.instance.DisplayDamageLeftSide();
            }
        }
        else
        {
            if (local.z >= 0)
            {
                UIButtonListeners.instance.DisplayDamageAhead();
            }
            else
            {
                UIButtonListeners.instance.DisplayDamageBehind();
            }
        }
    }

    /// <summary>
    /// Colours the health bar's fill from green at full health to red at none.
    /// </summary>
    public void SetHealthSliderColor()
    {
        RectTransform fill = UIButtonListeners.instance.HealthSlider.fillRect;
        if (fill != null)
        {
            fill.GetComponent<Image>().color = Color.Lerp(Color.red, Color.green, (float)playerHealth / maximumHealth);
        }
    }

    void UpdateSliders()
    {
        // No HUD in this scene: nothing to show.
        if (UIButtonListeners.instance == null)
        {
            return;
        }
        UIButtonListeners.instance.HealthSlider.maxValue = maximumHealth;
        UIButtonListeners.instance.HealthSlider.value = playerHealth;
        UIButtonListeners.instance.ManaSlider.maxValue = maximumHealth;
        UIButtonListeners.instance.ManaSlider.value = manaHealth;
        SetHealthSliderColor();
    }

    /// <summary>
    /// Health drops to 0, the controls are cut and the red death overlay fades in (the HUD fades to
    /// black halfway); after deathSeconds the overlay is cleared and StateManager saves and goes to
    /// the lost scene.
    /// </summary>
    IEnumerator PlayerDeathRoutine()
    {
        if (!isHealthReset)
        {
            yield break;
        }
        isHealthReset = false;
        playerHealth = 0;
        UpdateSliders();

        StateManager.manager.DisableCanvasButtons();
        UIButtonListeners.instance.DisplayDeathDamageFullScreen();
        yield return new WaitForSeconds(deathSeconds);
        UIButtonListeners.instance.HideDeathDamageFullScreen();
        StateManager.manager.LoadLostScene();
    }
}
