// Stand-in for Cogobyte ProceduralIndicators: the ArrowObject whose path BattleMgn sets; the mesh is not built, its ends are kept.
using UnityEngine;

namespace Cogobyte.ProceduralIndicators
{
    public class ArrowPath
    {
        public Vector3 startPoint;
        public Vector3 endPoint;
    }

    public class ArrowObject : MonoBehaviour
    {
        public bool hideIndicator;
        public ArrowPath arrowPath = new ArrowPath();
        bool m_shown;
        public void updateArrowMesh() { m_shown = !hideIndicator; }
        internal override string Describe() { return m_shown ? "arrow " + arrowPath.startPoint + "->" + arrowPath.endPoint : null; }
    }
}
