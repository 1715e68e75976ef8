using UnityEngine;


public class LightFlash_Manager : MonoBehaviour {

    public Light Light;

    [SerializeField]
    private float Brightness;

    public Animation AnimationRef;
    public float flashTime = 1f;

	// Use this for initialization
	void Start () {

        AnimationRef = GetComponent<Animation>();

    }

    // Update is called once per frame
    void Update () {

        // Intensity is rewritten from Brightness every frame, so changes made elsewhere do not
        // last.
        Light.intensity = Brightness;
        AnimationRef.Play();


    }

    public void FlashLight() {

        AnimationRef.Play();


    }

}
