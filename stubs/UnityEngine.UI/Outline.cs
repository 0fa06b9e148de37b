// Stand-in for the Unity UI (UnityEngine.UI.Shadow, Outline): a text effect; values kept, not drawn.
namespace UnityEngine.UI
{
    public class Shadow : MonoBehaviour
    {
        public Color effectColor = new Color(0, 0, 0, 0.5f);
    }

    public class Outline : Shadow { }
}
