/*
 * Draws a debug overlay of frame time, frame rate and the player's forward target distance. Update
 * smooths the frame time and copies the distance from the player's CharController, which it
 * fetches once a player exists. OnGUI then draws both values as text labels.
 */
using UnityEngine;
using Assets.Code;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime;
    public CharController CControl;
    public float distanceToTarget;
    bool hasTarget;

    void Update()
    {
        if (CControl == null && StateManager.manager.Player != null)
        {
            CControl = StateManager.manager.Player.GetComponent<CharController>();
            hasTarget = true;
        }

        if (hasTarget)
        {
            distanceToTarget = CControl.distanceToTargetIdentifiedForward;
        }

        // Exponential smoothing with weight 0.1: an average of 0.020 s and a new frame of 0.030 s
        // gives 0.021 s.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    //For Extra Debugger
    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;

        //FMS
        GUIStyle style = new GUIStyle();
        // Height and font size use integer math; on a 1080-pixel screen, 1080 * 2 / 100 gives 21.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(1f, 1f, 1f, 1f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        // Before any frame is averaged, deltaTime is 0 and 1 / 0 gives infinity, which this cap
        // shows as 1000.
        if (fps > 1000f)
        {
            fps = 1000f;
        }

        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);

        //DistanceToEnemyTarget
        GUIStyle styleText = new GUIStyle();
        Rect rectText = new Rect(0, 25, w, h * 2 / 100);
        styleText.alignment = TextAnchor.UpperLeft;
        styleText.fontSize = h * 2 / 100;
        styleText.normal.textColor = new Color(1f, 1f, 1f, 1f);
        string distanceText = "Distance to Enemy is " + distanceToTarget.ToString();
        GUI.Label(rectText, distanceText, styleText);
    }
}
