using UnityEngine;

public class Toilet_Manager : MonoBehaviour
{
    public bool isTriggered;
    private string playerTag = "Player";
    private bool DoOnce = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag(playerTag))
        {
            isTriggered = true;
            // The player takes 30 damage once per entry rather than every physics step while
            // standing in the zone.
            if (DoOnce)
            {
                DoOnce = false;
                HealthManager.instance.DecrementHealth(30);
                //Fire off UI Health Details                
                UIButtonListeners.instance.SendMessage("DisplayDamageAhead");                
                UIButtonListeners.instance.SendMessage("DisplayDamageRightSide");
                UIButtonListeners.instance.SendMessage("DisplayDamageBehind");
                UIButtonListeners.instance.SendMessage("DisplayDamageLeftSide");
            }
        }
    }

    /// <summary>
    /// The player leaving the zone resets it, and this re-arms the damage.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag(playerTag))
        {
            isTriggered = false;
            DoOnce = true;
        }
    }
}
