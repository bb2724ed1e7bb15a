// Stands in for the Unity engine's TextMesh Pro package: a text on the screen and its colour.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
    }
}
