using UnityEngine;

public class Oli_Material_Manager : MonoBehaviour
{
    public Material Oli_Material;
    public SkinnedMeshRenderer Elf_Oli_SkinnedMeshRenderer;

    // Start is called before the first frame update
    void Start()
    {
        Oli_Material = Oli_Manager.instance.Oli_SkinnedMeshRenderer.material;
        Elf_Oli_SkinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Reassigned every frame so the elf keeps using Oli's material instance and shows later
        // changes to it.
        if(Oli_Material != null)
        {
            Elf_Oli_SkinnedMeshRenderer.material = Oli_Material;
        }
    }
}
