using UnityEngine;

public class TargetFrameRate : MonoBehaviour
{
    public int target = 30;

    // Use this for initialization
    void Start()
    {
        // vSync has to be off, otherwise Unity ignores targetFrameRate.
        QualitySettings.vSyncCount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied whenever it differs, so changes to target at runtime take effect.
        if (target != Application.targetFrameRate)
            Application.targetFrameRate = target;
    }
}
