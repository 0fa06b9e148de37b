// Stand-in for the Unity engine (UnityEngine.QualitySettings): settings kept, no effect.
namespace UnityEngine
{
    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }
}
