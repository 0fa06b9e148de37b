// Stand-in for the Unity engine (UnityEngine.Camera, Screen): an orthographic camera that maps
// screen pixels to world units.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public static Camera main
        {
            get { var g = GameObject.FindGameObjectWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); }
        }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }
        /// <summary>
        /// Rotation and the orthographic flag are ignored, so every camera maps as an unrotated
        /// orthographic one, unlike Unity.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, p.z + c.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
    }
}
