// Stand-in for TextMeshPro's TMPro.TextMeshPro (3D text component): keeps its text and colour; draws nothing.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }
}
