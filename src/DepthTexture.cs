using UnityEngine;

[ExecuteInEditMode]
public class DepthTexture : MonoBehaviour
{
    Camera cam;
    // Start is called before the first frame update
    void Start()
    {
        cam = GetComponent<Camera>();
        // Requests a camera depth texture for shaders, and ExecuteInEditMode applies it in the
        // editor too.
        cam.depthTextureMode = DepthTextureMode.Depth;
    }


}
