using UnityEngine;

public class RotationTests : MonoBehaviour
{
    public GameObject PlayerTarget;
    // Start is called before the first frame update
    void Start()
    {
        PlayerTarget = GameObject.Find("target");
    }

    // Update is called once per frame
    void Update()
    {


        // Sets an absolute half turn about Y every frame, overriding other rotation.
        transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
    }
}
