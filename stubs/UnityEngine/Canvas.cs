// Stand-in for the Unity engine (UnityEngine.Canvas, RectTransform, RectTransformUtility): UI layout values are kept, not computed.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
    }

    public static class RectTransformUtility
    {
        /// <summary>As for a screen-space overlay canvas: the transform's world units are screen pixels.</summary>
        public static bool RectangleContainsScreenPoint(RectTransform rt, Vector2 screenPoint)
        {
            Rect r = rt.rect;
            Vector3 p = rt.InverseTransformPoint(new Vector3(screenPoint.x, screenPoint.y, rt.position.z));
            return p.x >= r.x && p.x <= r.x + r.width && p.y >= r.y && p.y <= r.y + r.height;
        }
    }
}
