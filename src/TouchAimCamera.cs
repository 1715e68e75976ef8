using UnityEngine;

/// <summary>
/// The look-around camera on Camera_RotatingVersion, switched on with its Camera by
/// StateManager.ButtonCameraPan. While enabled the arrow keys turn it left and right and tilt it up
/// and down from its resting aim, the tilt held within pitchLimit; ResetTouchAimCamera puts it back.
/// </summary>
public class TouchAimCamera : MonoBehaviour
{
    public float turnSpeed = 90f; // degrees per second
    public float pitchLimit = 60f; // degrees up or down

    float yaw;
    float pitch;
    Quaternion restingRotation;

    void Awake()
    {
        restingRotation = transform.localRotation;
    }

    void Update()
    {
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            yaw -= turnSpeed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            yaw += turnSpeed * Time.deltaTime;
        }
        // a negative pitch looks up
        if (Input.GetKey(KeyCode.UpArrow))
        {
            pitch -= turnSpeed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            pitch += turnSpeed * Time.deltaTime;
        }
        if (pitch > pitchLimit)
        {
            pitch = pitchLimit;
        }
        if (pitch < -pitchLimit)
        {
            pitch = -pitchLimit;
        }

        // Turning is about the resting up axis, tilting about the turned right axis.
        transform.localRotation = restingRotation * Quaternion.Euler(pitch, yaw, 0f);
    }

    // sent by StateManager.ButtonCameraPanReturn, so the next pan starts from the resting aim
    public void ResetTouchAimCamera()
    {
        yaw = 0f;
        pitch = 0f;
        transform.localRotation = restingRotation;
    }
}
