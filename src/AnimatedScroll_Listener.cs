/*
 * Looks up GUI_Canvas at start; CharacterCreationScreenOFF sets the Animator parameter Activated
 * on that object to false.
 */
using UnityEngine;

public class AnimatedScroll_Listener: MonoBehaviour
{
    public GameObject MainMenuRef;

    void Start()
    {
        MainMenuRef = GameObject.Find("GUI_Canvas");
    }

    public void CharacterCreationScreenOFF()
    {
        MainMenuRef.GetComponent<Animator>().SetBool("Activated", false);
    }
}
