using UnityEngine;

public class SetSunLight : MonoBehaviour
{
    private bool lighton;
    public Renderer water;
    public Transform stars;
    public Transform worldProbe;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The stars copy this object's rotation each frame.
        stars.transform.rotation = this.transform.rotation;
        if (Input.GetKeyDown(KeyCode.T))
        {
            lighton = !lighton;
        }

        // Offsets grow with time, so the main texture scrolls one unit per 100 s and the detail
        // texture one unit per 80 s.
        water.material.mainTextureOffset = new Vector2((Time.time / 100), 0);
        water.material.SetTextureOffset("_DetailAlbedoMap", new Vector2(0, Time.time / 80));

    }
}
