// Stand-in for PolygonArsenal's projectile script: the projectile flies on its Rigidbody and goes once it reaches endPos.
using UnityEngine;

namespace PolygonArsenal
{
    public class PolygonProjectileScript : MonoBehaviour
    {
        public Vector3 endPos;
        void Update() { if (Vector3.Dot(endPos - transform.position, transform.forward) <= 0) Destroy(gameObject); }
    }
}
