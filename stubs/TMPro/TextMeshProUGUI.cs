// Stand-in for TextMesh Pro (TMPro.TMP_Text, TextMeshProUGUI): a UI label; text keeps exactly what was set.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        public string text = "";
        public float fontSize = 36f;
        public Material fontSharedMaterial;
        public Material fontMaterial { get { return fontSharedMaterial; } set { fontSharedMaterial = value; } }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
