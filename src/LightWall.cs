using UnityEngine;

public class LightWall : MonoBehaviour
{
    Renderer rendererRef;
    Material mat;
    // Start is called before the first frame update
    void Start()
    {
        rendererRef = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.L))
        {
            // White emission at intensity 4, converted to gamma space. SetEmissive also pushes it
            // to realtime GI.
            Color finalColor = Color.white * Mathf.LinearToGammaSpace(4);
            rendererRef.material.SetColor("_EmissionColor", finalColor);
            DynamicGI.SetEmissive(rendererRef, finalColor);
            
        }
    }
}
