// Stand-in for the Unity UI (UnityEngine.UI.VerticalLayoutGroup, AspectRatioFitter): layout is not computed.
namespace UnityEngine.UI
{
    public class VerticalLayoutGroup : MonoBehaviour { }
    public class AspectRatioFitter : MonoBehaviour
    {
        public float aspectRatio = 1f;
    }
}
