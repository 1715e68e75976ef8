using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HagsDeath_ParticleManager : MonoBehaviour {


    public ParticleSystem hags_TentacleLightning;
    public Light tentacle_Light;
    public float lightningLength = 4f; // events last 4 seconds
    public float timeUntilFadeLight = 2f; // start fading the child light at 2 seconds - lower its value by 0.04 each iteration over about 40 iterations

	// Use this for initialization
	void Start () {

        hags_TentacleLightning.Play();
        // Light fading begins timeUntilFadeLight (2 s) after Start.
        Invoke("FadeLight", timeUntilFadeLight); // 2 seconds in
	}
	
	// Update is called once per frame
	void Update () {

        StartCoroutine(DissipateLightning(lightningLength));
    }

    public void FadeLight() {

        StartCoroutine(FadeOut());

    }

    public IEnumerator FadeOut() {


        float duration = 4f;
        float interval = 0.1f;

        // Each 0.1 s step removes 0.04, so 1.2 reaches zero after 30 steps, about 3 s. The loop
        // itself runs about 4 s.
        tentacle_Light.intensity = 1.2f; // set external decision
        while (duration >= 0) {

            tentacle_Light.intensity -= 0.04f;
            duration -= interval;
            yield return new WaitForSeconds(interval);
        }
    }

    public IEnumerator DissipateLightning(float seconds) {

        // events last 4 seconds - set up a timer to count the seconds - then turn off at the end
        yield return new WaitForSeconds(seconds);
        // Stop ends emission, and particles already emitted finish their lifetime.
        hags_TentacleLightning.Stop();

    }
}
