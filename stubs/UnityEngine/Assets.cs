// Stand-in for Unity's engine: textures and audio clips. Nothing is drawn or played: they are
// blank placeholders that keep their size and settings.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        public Texture2D() : this(2, 2) { }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }
}
