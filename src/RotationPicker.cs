/*
 * Measures the signed horizontal angle from this object's facing to the object named target each
 * frame. It adds that angle to the current yaw and snaps the sum to a multiple of 90 in
 * finalAngle, without rotating the object.
 */
using UnityEngine;

public class RotationPicker : MonoBehaviour
{

    public GameObject PlayerTarget;
    public float targetAngle;
    public float currentAngle;
    public float finalAngle;
    // Start is called before the first frame update
    void Start()
    {
        PlayerTarget = GameObject.Find("target");
    }

    // Update is called once per frame
    void Update()
    {
        currentAngle = transform.rotation.eulerAngles.y;
        AngleToTarget();
        MyRotation();
        if (Input.GetKeyDown(KeyCode.Space))
        {
        }
    }

    private void AngleToTarget()
    {
        Vector3 dir = transform.InverseTransformPoint(PlayerTarget.transform.position);
        // Atan2 of local x and z gives -180 to 180 degrees, so a target directly to the right
        // gives 90.
        targetAngle = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
        targetAngle = (Mathf.Round(targetAngle));
        
        //math from here : https://forum.unity.com/threads/solved-finding-a-vector3-angle-between-2-objects.978266/
    }
    private void setAlignmentRot()
    {
        Vector3 rotation = transform.eulerAngles;
        rotation.x = Mathf.Round(rotation.x / 90) * 90;
        rotation.y = Mathf.Round(rotation.y / 90) * 90;
        rotation.z = Mathf.Round(rotation.z / 90) * 90;
        transform.eulerAngles = rotation;
    }
    private void MyRotation()
    {

        finalAngle = targetAngle + currentAngle;
        // For example, yaw 10 plus 95 is 105; 105 / 90 rounds to 1, giving 90.
        finalAngle = (Mathf.Round(finalAngle / 90) * 90);
        currentAngle = (Mathf.Round(currentAngle));
    }
}
