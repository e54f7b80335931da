// Stand-in for Unity's 2D physics parts: Collider2D (a box), BoxCollider2D, Rigidbody2D and Collision2D, for the contact messages.
namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal abstract Vector2 LocalSize { get; }
        /// <summary>The box in world space (z flat).</summary>
        public Bounds bounds
        {
            get
            {
                var m = transform.localToWorldMatrix; var e = LocalSize * 0.5f;
                var b = new Bounds(m.MultiplyPoint3x4(offset), Vector3.zero);
                for (int i = 0; i < 4; i++)
                    b.Encapsulate(m.MultiplyPoint3x4(new Vector3(offset.x + ((i & 1) == 0 ? -e.x : e.x), offset.y + ((i & 2) == 0 ? -e.y : e.y), 0)));
                return b;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize { get { return size; } }
    }

    /// <summary>
    /// Only isKinematic is kept here; unlike Unity's Rigidbody2D, there is no velocity, mass or
    /// simulation.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
    }
}
