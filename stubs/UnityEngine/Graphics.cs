// Stand-in for drawing into textures: Texture2D.ReadPixels copies real pixels from the active RenderTexture (a blank black screen when none is active).
namespace UnityEngine
{
    public static class TextureReadback
    {
        public static void ReadPixels(this Texture2D tex, Rect source, int destX, int destY)
        {
            var rt = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                {
                    int sx = (int)source.x + x, sy = (int)source.y + y, dx = destX + x, dy = destY + y;
                    if (dx < 0 || dy < 0 || dx >= tex.width || dy >= tex.height) continue;
                    bool inside = rt != null && sx >= 0 && sy >= 0 && sx < rt.width && sy < rt.height;
                    tex.m_pixels[dy * tex.width + dx] = inside ? rt.m_pixels[sy * rt.width + sx] : new Color32(0, 0, 0, 255);
                }
        }
    }
}
