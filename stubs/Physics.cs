// Stand-in for UnityEngine's Collider and Rigidbody, triggers only: axis-aligned boxes (position + center
// ± size/2) that send OnTriggerEnter when they begin to overlap; Rigidbody.MovePosition applied at the physics step.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        // host: the box, relative to transform.position.
        public Vector3 size = Vector3.one;
        public Vector3 center;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.m_Parent)
                {
                    var rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal bool Overlaps(Collider o)
        {
            Vector3 a = transform.position + center, b = o.transform.position + o.center;
            return System.Math.Abs(a.x - b.x) * 2 < size.x + o.size.x && System.Math.Abs(a.y - b.y) * 2 < size.y + o.size.y
                && System.Math.Abs(a.z - b.z) * 2 < size.z + o.size.z;
        }
    }

    public class Rigidbody : Component
    {
        internal Vector3? m_MoveTo;
        /// <summary>
        /// Velocity, angular velocity, gravity and kinematic settings are only stored. The physics
        /// step here moves a body only through MovePosition.
        /// </summary>
        public Vector3 velocity { get; set; }
        public Vector3 angularVelocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public void MovePosition(Vector3 position) => m_MoveTo = position;
    }

    internal static class TriggerWorld
    {
        static HashSet<long> s_Touching = new HashSet<long>();

        internal static void Clear() => s_Touching.Clear();

        static bool InPlay(Component c) => !c.m_Destroyed && !c.m_GameObject.IsAsset && c.m_GameObject.activeInHierarchy;

        internal static void Step()
        {
            foreach (var rb in Engine.s_Components.OfType<Rigidbody>().ToList())
                if (rb.m_MoveTo.HasValue) { if (InPlay(rb)) rb.transform.position = rb.m_MoveTo.Value; rb.m_MoveTo = null; }

            var colliders = Engine.s_Components.OfType<Collider>().Where(c => c.enabled && InPlay(c)).ToList();
            var bodies = colliders.Select(c => c.attachedRigidbody).ToList();
            var touching = new HashSet<long>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any two overlapping enabled colliders count here, with no trigger flag and
                    // no Rigidbody needed. Unity raises OnTriggerEnter only when the pair has a
                    // trigger and a Rigidbody.
                    if (a.m_GameObject == b.m_GameObject || (bodies[i] != null && bodies[i] == bodies[j]) || !a.Overlaps(b)) continue;
                    long key = ((long)System.Math.Min(a.m_Serial, b.m_Serial) << 32) | (uint)System.Math.Max(a.m_Serial, b.m_Serial);
                    touching.Add(key);
                    if (!s_Touching.Contains(key)) entered.Add((a, b));
                }
            s_Touching = touching;
            foreach (var (a, b) in entered) { Enter(a, b); Enter(b, a); }
        }

        static void Enter(Collider self, Collider other)
        {
            if (!Object.Alive(self) || !Object.Alive(other)) return;
            var rb = self.attachedRigidbody;
            Send(self.m_GameObject, other);
            if (rb != null && rb.m_GameObject != self.m_GameObject) Send(rb.m_GameObject, other);
        }

        // Unity sends trigger messages to disabled scripts too.
        static void Send(GameObject go, Collider other)
        {
            if (!Object.Alive(go)) return;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Engine.Send(mb, "OnTriggerEnter", other, true);
        }
    }
}
