// Stand-in for the Unity UI (UnityEngine.UI.Image): a sprite shown on the UI, with its fill.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public Type type;
        public float fillAmount = 1f;
    }
}
