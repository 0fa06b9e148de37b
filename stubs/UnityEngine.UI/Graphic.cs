// Stand-in for the Unity UI (UnityEngine.UI.Graphic, MaskableGraphic): the base of what a UI element draws.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;
        /// <summary>The object's transform when the scene gave it a RectTransform, else null.</summary>
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic { }
}
