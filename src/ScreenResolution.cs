using UnityEngine;

public class ScreenResolution : MonoBehaviour {

    public bool isFullScreen;
    public int width = 512; 
    public int height = 512;
    public int desiredFPS = 30;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

}
