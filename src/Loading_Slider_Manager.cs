using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors the async loader's progress on the loading screen bar.
/// </summary>
public class Loading_Slider_Manager : MonoBehaviour
{
    public Slider slider;
    public float temp;

    void Start()
    {
      UIButtonListeners.instance.FadeFromBlack();
    }

    void Update()
    {

        // if there is no loading singleton, we are at the main menu so dont try to update the slider
        if (ASyncLoadingManager.instance != null)
        {
            // store the info to make it more readable
            temp = ASyncLoadingManager.instance._loadingProgress;

            // update the slider, convert from percent
            slider.value = temp / 100;
        }
    }

}// class
