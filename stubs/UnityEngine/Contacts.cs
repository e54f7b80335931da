// Stand-in for Unity's contact messages: OnTriggerEnter/Exit and OnCollisionEnter/Stay/Exit (and their 2D forms) from overlapping bounds.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    internal static class Contacts
    {
        /// <summary>Pairs touching at the last step, with "Trigger" or "Collision".</summary>
        static Dictionary<(Component, Component), string> s_touching = new Dictionary<(Component, Component), string>();

#pragma warning disable CA2255 // the hook is in place before any scene loads
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook() { Engine.AddFixedHook(Step); }
#pragma warning restore CA2255

        /// <summary>Once a frame: pairs of colliders whose bounds start, keep or stop overlapping, where a Rigidbody takes part.</summary>
        static void Step()
        {
            var now = new Dictionary<(Component, Component), string>();
            var c3 = Physics.Colliders().ToArray();
            for (int i = 0; i < c3.Length; i++)
                for (int j = i + 1; j < c3.Length; j++)
                    if (c3[i].bounds.Intersects(c3[j].bounds)) Add(now, c3[i], c3[j], c3[i].isTrigger || c3[j].isTrigger, c3[i].attachedRigidbody, c3[j].attachedRigidbody,
                        c3[i].attachedRigidbody?.isKinematic == false || c3[j].attachedRigidbody?.isKinematic == false);
            var c2 = Engine.LiveComponents().OfType<Collider2D>().Where(c => c.isActiveAndEnabled).ToArray();
            for (int i = 0; i < c2.Length; i++)
                for (int j = i + 1; j < c2.Length; j++)
                    if (Overlap2D(c2[i].bounds, c2[j].bounds)) Add(now, c2[i], c2[j], c2[i].isTrigger || c2[j].isTrigger, c2[i].attachedRigidbody, c2[j].attachedRigidbody,
                        c2[i].attachedRigidbody?.isKinematic == false || c2[j].attachedRigidbody?.isKinematic == false);
            foreach (var pair in now)
                if (!s_touching.ContainsKey(pair.Key)) Send(pair.Key, pair.Value, "Enter");
                else if (pair.Value == "Collision") Send(pair.Key, pair.Value, "Stay");
            foreach (var pair in s_touching)
                if (!now.ContainsKey(pair.Key) && pair.Key.Item1 && pair.Key.Item2) Send(pair.Key, pair.Value, "Exit");
            s_touching = now;
        }

        /// <summary>Triggers need a Rigidbody on either side; collisions need a non-kinematic one; colliders of one body don't meet.</summary>
        static void Add(Dictionary<(Component, Component), string> now, Component a, Component b, bool trigger, Component ra, Component rb, bool dynamic)
        {
            if ((!ra && !rb) || (ra && ra == rb)) return;
            if (trigger) now[(a, b)] = "Trigger";
            else if (dynamic) now[(a, b)] = "Collision";
        }

        static bool Overlap2D(Bounds a, Bounds b)
        {
            return System.Math.Abs(a.center.x - b.center.x) <= a.extents.x + b.extents.x && System.Math.Abs(a.center.y - b.center.y) <= a.extents.y + b.extents.y;
        }

        static void Send((Component a, Component b) pair, string kind, string phase)
        {
            bool flat = pair.a is Collider2D;
            string message = "On" + kind + phase + (flat ? "2D" : "");
            Deliver(pair.a, message, Argument(kind, flat, pair.a, pair.b));
            Deliver(pair.b, message, Argument(kind, flat, pair.b, pair.a));
        }

        /// <summary>What a collider's side is told: the other collider for a trigger, a Collision(2D) for a collision.</summary>
        static object Argument(string kind, bool flat, Component self, Component other)
        {
            if (kind == "Trigger") return other;
            if (flat) return new Collision2D { collider = (Collider2D)other, otherCollider = (Collider2D)self };
            var v = (((Collider)self).attachedRigidbody?.velocity ?? Vector3.zero) - (((Collider)other).attachedRigidbody?.velocity ?? Vector3.zero);
            return new Collision { collider = (Collider)other, relativeVelocity = v };
        }

        /// <summary>To the scripts on the collider's object and on its Rigidbody's object.</summary>
        static void Deliver(Component collider, string message, object argument)
        {
            var body = collider is Collider c ? (Component)c.attachedRigidbody : ((Collider2D)collider).attachedRigidbody;
            var objects = new List<GameObject> { collider.gameObject };
            if (body && body.gameObject != collider.gameObject) objects.Add(body.gameObject);
            foreach (var go in objects)
                foreach (var mb in go.m_components.OfType<MonoBehaviour>().ToArray())
                    if (mb.m_awoken && !mb.m_destroyed) Engine.SendMessageTo(mb, message, argument);
        }
    }
}
