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
        public int anisoLevel;

        public Texture2D() : this(2, 2) { }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        /// <summary>Images are not decoded: a PNG gives its size, anything else keeps this one.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }

        /// <summary>Nothing is drawn, so pixels are not kept.</summary>
        public void SetPixel(int x, int y, Color color) { }

        public void Apply() { }

        /// <summary>Nothing is drawn, so the pixels read from the screen stay blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }
}
