// Stand-in for drawing into textures: shaders are not run, but DrawTexture fills its rect on the active RenderTexture with the material's colour (through GL's pixel matrix), and ReadPixels copies real pixels back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GL
    {
        // left, right, bottom, top of the pixel space mapped onto the active target; null until LoadPixelMatrix.
        internal static float[] s_pixelMatrix;
        static readonly Stack<float[]> s_stack = new Stack<float[]>();
        public static void PushMatrix() { s_stack.Push(s_pixelMatrix); }
        public static void PopMatrix() { s_pixelMatrix = s_stack.Count > 0 ? s_stack.Pop() : null; }
        public static void LoadPixelMatrix(float left, float right, float bottom, float top) { s_pixelMatrix = new[] { left, right, bottom, top }; }
    }

    public static class Graphics
    {
        /// <summary>Makes dest the active target, as Unity does; the material's shader is not run, so the pixels stay as they are.</summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { RenderTexture.active = dest; }

        /// <summary>Copies the pixels of a RenderTexture source into dest of the same size, and makes dest the active target.</summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
            var rt = source as RenderTexture;
            if (rt != null && rt.m_pixels.Length == dest.m_pixels.Length) Array.Copy(rt.m_pixels, dest.m_pixels, dest.m_pixels.Length);
            RenderTexture.active = dest;
        }

        /// <summary>Fills the rect on the active RenderTexture with the material's colour (the texture's own pixels are not drawn).</summary>
        public static void DrawTexture(Rect screenRect, Texture texture, Material mat)
        {
            var rt = RenderTexture.active;
            if (rt == null) return;
            var m = GL.s_pixelMatrix ?? new float[] { 0, rt.width, 0, rt.height };
            float x0 = (screenRect.xMin - m[0]) / (m[1] - m[0]) * rt.width, x1 = (screenRect.xMax - m[0]) / (m[1] - m[0]) * rt.width;
            float y0 = (screenRect.yMin - m[2]) / (m[3] - m[2]) * rt.height, y1 = (screenRect.yMax - m[2]) / (m[3] - m[2]) * rt.height;
            Color32 c = mat != null ? mat.color : Color.white;
            for (int y = Math.Max(0, (int)Math.Floor(Math.Min(y0, y1))); y < Math.Min(rt.height, (int)Math.Ceiling(Math.Max(y0, y1))); y++)
                for (int x = Math.Max(0, (int)Math.Floor(Math.Min(x0, x1))); x < Math.Min(rt.width, (int)Math.Ceiling(Math.Max(x0, x1))); x++)
                    if (x + 0.5f >= Math.Min(x0, x1) && x + 0.5f < Math.Max(x0, x1) && y + 0.5f >= Math.Min(y0, y1) && y + 0.5f < Math.Max(y0, y1))
                        rt.m_pixels[y * rt.width + x] = c;
        }
    }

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
