using UnityEngine;
using UnityEngine.UI;

public class FadeCanvas : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Every Awake runs before any Start, so instance is set whenever UIButtonListeners is in
        // the scene.
        if (UIButtonListeners.instance != null)
            UIButtonListeners.instance.FadeFromBlack();

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
