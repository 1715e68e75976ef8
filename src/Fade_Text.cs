/*
 * Starts the Text on this object fully transparent. On the first Update it runs a coroutine that
 * waits 4 seconds and then raises the text's alpha each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Fade_Text : MonoBehaviour {

    public Text textAsset;
    private bool fadeUp = true;


    void Start () {

        textAsset = GetComponent<Text>();

        //set text alpha to 0
        textAsset.color = new Color(255,255,255,0);

    }
	
	void Update () {

        if (fadeUp) {
            fadeUp = false;
            StartCoroutine( FadeTheText(4f));
        }
        

    }

    public IEnumerator FadeTheText(float delay) {

        // A zero delay skips the wait, so the first colour change happens in the same frame.
        if (delay != 0) { 
            yield return new WaitForSeconds(delay);
        }

        for (float i = 0f; i <= 255f; i += Time.deltaTime * 0.5f) {

            textAsset.color = new Color(255,255,255,i);
            yield return null;
        }
    }

}
