// Stand-in for the Unity UI (UnityEngine.UI.LayoutGroup, VerticalLayoutGroup, AspectRatioFitter): layout is not computed.
namespace UnityEngine.UI
{
    public class LayoutGroup : MonoBehaviour { }
    public class VerticalLayoutGroup : LayoutGroup
    {
        public float spacing;
    }
    public class AspectRatioFitter : MonoBehaviour
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }
        public AspectMode aspectMode;
        public float aspectRatio = 1f;
    }
}
