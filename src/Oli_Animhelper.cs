/*
 * Copies Oli_Manager.instance.isFrightened into this object's Animator isFrightened bool every
 * frame, so the animation follows the shared flag.
 */
using UnityEngine;

public class Oli_Animhelper : MonoBehaviour {

    public Animator _oli_AnimatorController;

    void Start () {

        _oli_AnimatorController = GetComponent<Animator>();

	}

    void Update() {

        if (Oli_Manager.instance.isFrightened) {

            _oli_AnimatorController.SetBool("isFrightened", true);

        }

        if (!Oli_Manager.instance.isFrightened) {

            _oli_AnimatorController.SetBool("isFrightened", false);

        }

    }


}
