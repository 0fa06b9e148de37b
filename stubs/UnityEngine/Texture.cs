// Stand-in for the Unity engine (UnityEngine.Texture, Texture2D, Sprite): sizes and calls recorded,
// nothing rendered; EncodeToPNG gives a small placeholder PNG.
namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; private set; }
        /// <summary>Recorded: how often ReadPixels and Apply were called, and the last rect read.</summary>
        public int readPixelsCount, applyCount;
        public Rect readPixelsSource;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height; this.format = format; name = "";
        }
        public void ReadPixels(Rect source, int destX, int destY) { readPixelsCount++; readPixelsSource = source; }
        public void Apply() { applyCount++; }
        public byte[] EncodeToPNG()
        {
            return new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
        }
    }

    public class Sprite : Object
    {
        internal Sprite() { }
        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
        }
    }
}
