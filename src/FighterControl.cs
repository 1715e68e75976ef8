using UnityEngine;

/// <summary>
/// Both lifecycle methods are empty, so this component adds no behaviour.
/// </summary>
public class FighterControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
