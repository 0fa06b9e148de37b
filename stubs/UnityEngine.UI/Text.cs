// Stand-in for the Unity UI (UnityEngine.UI.Text): a label; text keeps exactly what was set.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
    }
}
