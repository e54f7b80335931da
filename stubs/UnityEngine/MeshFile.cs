// Stand-in for imported models: a Wavefront .obj file under Resources loads as a Mesh (positions, texture coordinates, triangles).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Reads .obj lines, gives each distinct face-corner token its own vertex and texture
    /// coordinate, and fans every polygon into triangles around its first corner.
    /// </summary>
    internal static class MeshFile
    {
        internal static Mesh Load(string file)
        {
            var v = new List<Vector3>(); var vt = new List<Vector2>();
            var verts = new List<Vector3>(); var uvs = new List<Vector2>(); var tris = new List<int>();
            var index = new Dictionary<string, int>();
            foreach (var raw in File.ReadAllLines(file))
            {
                var p = raw.Trim().Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                if (p.Length == 0) continue;
                if (p[0] == "v") v.Add(new Vector3(F(p[1]), F(p[2]), F(p[3])));
                else if (p[0] == "vt") vt.Add(new Vector2(F(p[1]), F(p[2])));
                else if (p[0] == "f")
                {
                    var face = new List<int>();
                    for (int i = 1; i < p.Length; i++)
                    {
                        if (!index.TryGetValue(p[i], out int k))
                        {
                            var ids = p[i].Split('/');
                            index[p[i]] = k = verts.Count;
                            verts.Add(v[int.Parse(ids[0]) - 1]);
                            uvs.Add(ids.Length > 1 && ids[1].Length > 0 ? vt[int.Parse(ids[1]) - 1] : Vector2.zero);
                        }
                        face.Add(k);
                    }
                    for (int i = 2; i < face.Count; i++) { tris.Add(face[0]); tris.Add(face[i - 1]); tris.Add(face[i]); }
                }
            }
            return new Mesh { vertices = verts.ToArray(), uv = uvs.ToArray(), triangles = tris.ToArray() };
        }
        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
    }
}
