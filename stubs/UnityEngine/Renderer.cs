// Stand-in for the Unity engine (UnityEngine.Renderer, SpriteRenderer, MeshRenderer, Material,
// TextMesh): what is drawn is kept, not rendered.
namespace UnityEngine
{
    /// <summary>
    /// Renderers only hold settings; material stays null until set, whereas Unity's material
    /// property instantiates a copy of the shared material.
    /// </summary>
    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { name = ""; }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text;
        public Color color = Color.white;
        public int fontSize;
    }
}
