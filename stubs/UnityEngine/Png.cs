// PNG codec behind Texture2D.LoadImage/EncodeToPNG (8-bit images; zlib from the BCL). Rows run bottom-up as in Unity.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    internal static class Png
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        internal static byte[] Encode(int w, int h, Color32[] px)
        {
            var raw = new MemoryStream();
            for (int y = h - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < w; x++) { var c = px[y * w + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var o = new MemoryStream();
            o.Write(Signature, 0, 8);
            var ihdr = new byte[13];
            Be(ihdr, 0, w); Be(ihdr, 4, h); ihdr[8] = 8; ihdr[9] = 6;
            Chunk(o, "IHDR", ihdr); Chunk(o, "IDAT", z.ToArray()); Chunk(o, "IEND", new byte[0]);
            return o.ToArray();
        }

        internal static bool TryDecode(byte[] data, out int w, out int h, out Color32[] px)
        {
            w = h = 0; px = null;
            if (data == null || data.Length < 8) return false;
            for (int i = 0; i < 8; i++) if (data[i] != Signature[i]) return false;
            int pos = 8, depth = 0, type = 0, interlace = 0;
            byte[] palette = null, trns = null;
            var idat = new MemoryStream();
            while (pos + 8 <= data.Length)
            {
                int len = ReadBe(data, pos); string name = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                int body = pos + 8;
                if (name == "IHDR") { w = ReadBe(data, body); h = ReadBe(data, body + 4); depth = data[body + 8]; type = data[body + 9]; interlace = data[body + 12]; }
                else if (name == "PLTE") { palette = new byte[len]; Array.Copy(data, body, palette, 0, len); }
                else if (name == "tRNS") { trns = new byte[len]; Array.Copy(data, body, trns, 0, len); }
                else if (name == "IDAT") idat.Write(data, body, len);
                else if (name == "IEND") break;
                pos = body + len + 4;
            }
            // Only 8-bit, non-interlaced images decode here. PNG also allows 1, 2, 4 and 16 bits
            // per sample and Adam7 interlacing, and such files give false.
            if (depth != 8 || interlace != 0 || w <= 0 || h <= 0) return false;
            int channels = type == 0 ? 1 : type == 2 ? 3 : type == 3 ? 1 : type == 4 ? 2 : 4;
            int stride = w * channels;
            var raw = new MemoryStream();
            idat.Position = 0;
            using (var zs = new ZLibStream(idat, CompressionMode.Decompress)) zs.CopyTo(raw);
            var src = raw.ToArray();
            var prev = new byte[stride]; var cur = new byte[stride];
            px = new Color32[w * h];
            for (int y = 0; y < h; y++)
            {
                int f = src[y * (stride + 1)];
                Array.Copy(src, y * (stride + 1) + 1, cur, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? cur[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int p = f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? Paeth(a, b, c) : 0;
                    cur[i] = (byte)(cur[i] + p);
                }
                for (int x = 0; x < w; x++)
                {
                    int i = x * channels; Color32 col;
                    switch (type)
                    {
                        case 0: col = new Color32(cur[i], cur[i], cur[i], 255); break;
                        case 2: col = new Color32(cur[i], cur[i + 1], cur[i + 2], 255); break;
                        case 3:
                            int k = cur[i] * 3;
                            col = new Color32(palette[k], palette[k + 1], palette[k + 2], trns != null && cur[i] < trns.Length ? trns[cur[i]] : (byte)255); break;
                        case 4: col = new Color32(cur[i], cur[i], cur[i], cur[i + 1]); break;
                        default: col = new Color32(cur[i], cur[i + 1], cur[i + 2], cur[i + 3]); break;
                    }
                    px[(h - 1 - y) * w + x] = col;
                }
                var t = prev; prev = cur; cur = t;
            }
            return true;
        }

        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }
        static void Be(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
        static int ReadBe(byte[] b, int o) { return b[o] << 24 | b[o + 1] << 16 | b[o + 2] << 8 | b[o + 3]; }
        static void Chunk(Stream o, string name, byte[] body)
        {
            var hdr = new byte[8]; Be(hdr, 0, body.Length);
            var n = System.Text.Encoding.ASCII.GetBytes(name); Array.Copy(n, 0, hdr, 4, 4);
            o.Write(hdr, 0, 8); o.Write(body, 0, body.Length);
            uint crc = Crc(Crc(0xffffffff, n), body) ^ 0xffffffff;
            var c = new byte[4]; Be(c, 0, (int)crc); o.Write(c, 0, 4);
        }
        static uint[] s_table;
        static uint Crc(uint crc, byte[] b)
        {
            if (s_table == null)
            {
                s_table = new uint[256];
                for (uint n = 0; n < 256; n++) { uint c = n; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1; s_table[n] = c; }
            }
            foreach (var x in b) crc = s_table[(crc ^ x) & 0xff] ^ (crc >> 8);
            return crc;
        }
    }
}
