// Stand-in for Unity's physics (Collider, BoxCollider, SphereCollider, Rigidbody, Physics, RaycastHit, Collision,
// ContactPoint): colliders are oriented boxes and spheres placed by their transform; Physics.Raycast finds the nearest
// one; each fixed step moves non-kinematic Rigidbodies by velocity and gravity and sends OnTriggerEnter/Stay/Exit and
// OnCollisionEnter for overlapping colliders. No collision response.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                // The box is computed even when the collider is disabled or its object is
                // inactive, whereas Unity returns an empty bounding box in those cases.
                Physics.Shape s = GetShape();
                if (s.sphere) return new Bounds(s.c, new Vector3(2 * s.r, 2 * s.r, 2 * s.r));
                float ex = 0, ey = 0, ez = 0;
                for (int i = 0; i < 3; i++)
                {
                    ex += MathF.Abs(s.ax[i].x) * s.e[i];
                    ey += MathF.Abs(s.ax[i].y) * s.e[i];
                    ez += MathF.Abs(s.ax[i].z) * s.e[i];
                }
                return new Bounds(s.c, new Vector3(2 * ex, 2 * ey, 2 * ez));
            }
        }

        internal abstract Physics.Shape GetShape();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Physics.Shape GetShape()
        {
            Quaternion q = transform.rotation;
            Vector3 s = transform.lossyScale;
            return new Physics.Shape
            {
                c = transform.TransformPoint(center),
                ax = new[] { q * Vector3.right, q * Vector3.up, q * Vector3.forward },
                e = new[] { MathF.Abs(size.x * s.x) / 2, MathF.Abs(size.y * s.y) / 2, MathF.Abs(size.z * s.z) / 2 },
            };
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override Physics.Shape GetShape()
        {
            Vector3 s = transform.lossyScale;
            float k = MathF.Max(MathF.Abs(s.x), MathF.Max(MathF.Abs(s.y), MathF.Abs(s.z)));
            return new Physics.Shape { sphere = true, c = transform.TransformPoint(center), r = MathF.Abs(radius) * k };
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; } = Vector3.zero;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;
        internal Vector3 pendingForce = Vector3.zero;

        // ForceMode.Force: summed until the next fixed step, then velocity += force / mass * fixedDeltaTime.
        public void AddForce(Vector3 force) { pendingForce = pendingForce + force; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider != null ? collider.gameObject : null;
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        static readonly Vector3 DefaultGravity = new Vector3(0, -9.81f, 0);
        public static Vector3 gravity { get; set; } = DefaultGravity;

        const float Eps = 1e-4f;

        // World shape of a collider: a sphere (c, r) or an oriented box (c, unit axes ax, half extents e).
        internal struct Shape
        {
            public bool sphere;
            public Vector3 c;
            public float r;
            public Vector3[] ax;
            public float[] e;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
            float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            float len = MathF.Sqrt(Dot(direction, direction));
            if (len < 1e-12f) return false;
            Vector3 dir = direction * (1f / len);
            bool found = false;
            float best = float.PositiveInfinity;
            foreach (Collider col in LiveColliders())
            {
                if (((1 << col.gameObject.layer) & layerMask) == 0) continue;
                if (!RayShape(origin, dir, col.GetShape(), out float t, out Vector3 n)) continue;
                if (t > maxDistance || t >= best) continue;
                best = t;
                found = true;
                hitInfo = new RaycastHit { collider = col, point = origin + dir * t, normal = n, distance = t };
            }
            return found;
        }

        // ---- fixed step ----

        sealed class PairComparer : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) p, (Collider, Collider) q) =>
                (ReferenceEquals(p.Item1, q.Item1) && ReferenceEquals(p.Item2, q.Item2)) ||
                (ReferenceEquals(p.Item1, q.Item2) && ReferenceEquals(p.Item2, q.Item1));
            public int GetHashCode((Collider, Collider) p) =>
                RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
        }

        static HashSet<(Collider, Collider)> triggerPairs = new HashSet<(Collider, Collider)>(new PairComparer());
        static HashSet<(Collider, Collider)> collisionPairs = new HashSet<(Collider, Collider)>(new PairComparer());

        internal static void ResetState()
        {
            triggerPairs = new HashSet<(Collider, Collider)>(new PairComparer());
            collisionPairs = new HashSet<(Collider, Collider)>(new PairComparer());
            gravity = DefaultGravity;
        }

        internal static void FixedStep()
        {
            float dt = Time.fixedDeltaTime;
            foreach (GameObject go in StandIn.AllGameObjects)
            {
                if (go == null || !go.activeInHierarchy) continue;
                foreach (Rigidbody rb in go.GetComponents<Rigidbody>())
                {
                    if (rb.isKinematic) { rb.pendingForce = Vector3.zero; continue; }
                    Vector3 v = rb.velocity + rb.pendingForce * (dt / (rb.mass > 0 ? rb.mass : 1f));
                    if (rb.useGravity) v = v + gravity * dt;
                    rb.pendingForce = Vector3.zero;
                    rb.velocity = v;
                    rb.transform.position = rb.transform.position + v * dt;
                }
            }

            List<Collider> cols = LiveColliders().ToList();
            var shapes = cols.Select(c => c.GetShape()).ToList();
            var rbs = cols.Select(c => c.attachedRigidbody).ToList();
            var nowTrigger = new HashSet<(Collider, Collider)>(new PairComparer());
            var nowCollision = new HashSet<(Collider, Collider)>(new PairComparer());
            var messages = new List<(Collider self, string name, object arg)>();

            for (int i = 0; i < cols.Count; i++)
            for (int j = i + 1; j < cols.Count; j++)
            {
                Collider a = cols[i], b = cols[j];
                Rigidbody ra = rbs[i], rb = rbs[j];
                if (ra == null && rb == null) continue;
                if (ra != null && ReferenceEquals(ra, rb)) continue;
                bool trigger = a.isTrigger || b.isTrigger;
                if (!trigger && !((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic))) continue;
                if (!Overlap(shapes[i], shapes[j])) continue;
                var key = (a, b);
                if (trigger)
                {
                    nowTrigger.Add(key);
                    string name = triggerPairs.Contains(key) ? "OnTriggerStay" : "OnTriggerEnter";
                    messages.Add((a, name, b));
                    messages.Add((b, name, a));
                }
                else
                {
                    nowCollision.Add(key);
                    // Only OnCollisionEnter is ever sent for a solid pair, whereas Unity also
                    // sends OnCollisionStay on each step of contact and OnCollisionExit when the
                    // contact ends.
                    if (collisionPairs.Contains(key)) continue;
                    // One contact point, on the struck collider's surface nearest the moving body's centre;
                    // each side's normal points towards itself.
                    bool aMoves = ra != null && !ra.isKinematic;
                    ClosestOnSurface(aMoves ? shapes[j] : shapes[i], aMoves ? shapes[i].c : shapes[j].c,
                        out Vector3 p, out Vector3 n);
                    if (!aMoves) n = -n;
                    messages.Add((a, "OnCollisionEnter", new Collision
                        { collider = b, contacts = new[] { new ContactPoint { point = p, normal = n } } }));
                    messages.Add((b, "OnCollisionEnter", new Collision
                        { collider = a, contacts = new[] { new ContactPoint { point = p, normal = -n } } }));
                }
            }
            foreach (var key in triggerPairs)
            {
                if (nowTrigger.Contains(key)) continue;
                messages.Add((key.Item1, "OnTriggerExit", key.Item2));
                messages.Add((key.Item2, "OnTriggerExit", key.Item1));
            }
            triggerPairs = nowTrigger;
            collisionPairs = nowCollision;

            foreach (var m in messages)
            {
                if (m.self == null) continue; // destroyed: nothing to tell
                GameObject go = m.self.gameObject;
                if (go == null || !go.activeInHierarchy) continue;
                go.SendEngineMessage(m.name, m.arg);
                Rigidbody body = m.self.attachedRigidbody;
                if (body != null && !ReferenceEquals(body.gameObject, go) && body.gameObject.activeInHierarchy)
                    body.gameObject.SendEngineMessage(m.name, m.arg);
            }
        }

        static IEnumerable<Collider> LiveColliders()
        {
            foreach (GameObject go in StandIn.AllGameObjects)
            {
                if (go == null || !go.activeInHierarchy) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                    if (c != null && c.enabled) yield return c;
            }
        }

        // ---- geometry ----

        static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        // Entry distance of a ray (unit dir) into a shape; false if missed or the origin is inside.
        static bool RayShape(Vector3 o, Vector3 d, Shape s, out float t, out Vector3 normal)
        {
            t = 0; normal = Vector3.zero;
            Vector3 oc = o - s.c;
            if (s.sphere)
            {
                float c = Dot(oc, oc) - s.r * s.r;
                if (c <= 0) return false; // inside
                float bb = Dot(oc, d);
                float disc = bb * bb - c;
                if (disc < 0) return false;
                t = -bb - MathF.Sqrt(disc);
                if (t < 0) return false;
                Vector3 p = o + d * t - s.c;
                normal = p * (1f / MathF.Max(s.r, 1e-12f));
                return true;
            }
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1; float sign = 0;
            for (int i = 0; i < 3; i++)
            {
                float po = Dot(oc, s.ax[i]), pd = Dot(d, s.ax[i]), e = s.e[i];
                if (MathF.Abs(pd) < 1e-12f)
                {
                    if (po < -e || po > e) return false;
                    continue;
                }
                float t1 = (-e - po) / pd, t2 = (e - po) / pd;
                float sg = -1; // entering through the -e face
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; sg = 1; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = sg; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (axis < 0 || tmin < 0) return false; // origin inside (or box behind)
            t = tmin;
            normal = s.ax[axis] * sign;
            return true;
        }

        static Vector3 ClosestInBox(Shape s, Vector3 p)
        {
            Vector3 d = p - s.c, q = s.c;
            for (int i = 0; i < 3; i++)
                q = q + s.ax[i] * Math.Clamp(Dot(d, s.ax[i]), -s.e[i], s.e[i]);
            return q;
        }

        // Point on the shape's surface nearest p, and the outward normal there.
        static void ClosestOnSurface(Shape s, Vector3 p, out Vector3 point, out Vector3 normal)
        {
            Vector3 d = p - s.c;
            if (s.sphere)
            {
                float len = MathF.Sqrt(Dot(d, d));
                normal = len > 1e-6f ? d * (1f / len) : Vector3.up;
                point = s.c + normal * s.r;
                return;
            }
            Vector3 q = ClosestInBox(s, p);
            Vector3 outward = p - q;
            float outwardLength = MathF.Sqrt(Dot(outward, outward));
            if (outwardLength > 1e-6f) { point = q; normal = outward * (1f / outwardLength); return; }
            // p inside the box: push out through the nearest face.
            int best = 0; float bestGap = float.PositiveInfinity, bestSign = 1;
            for (int i = 0; i < 3; i++)
            {
                float l = Dot(d, s.ax[i]);
                float gap = s.e[i] - MathF.Abs(l);
                if (gap < bestGap) { bestGap = gap; best = i; bestSign = l >= 0 ? 1 : -1; }
            }
            normal = s.ax[best] * bestSign;
            point = p + normal * bestGap;
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.sphere && b.sphere)
            {
                Vector3 d = a.c - b.c;
                float r = a.r + b.r - Eps;
                return r > 0 && Dot(d, d) < r * r;
            }
            if (a.sphere || b.sphere)
            {
                Shape sp = a.sphere ? a : b, bx = a.sphere ? b : a;
                Vector3 d = sp.c - ClosestInBox(bx, sp.c);
                float r = sp.r - Eps;
                return Dot(d, d) == 0 || (r > 0 && Dot(d, d) < r * r);
            }
            // Oriented boxes: separating axis test over the 3 + 3 face axes and the 9 edge cross products.
            Vector3 t = b.c - a.c;
            var axes = new List<Vector3>(15);
            axes.AddRange(a.ax);
            axes.AddRange(b.ax);
            for (int i = 0; i < 3; i++)
            for (int j = 0; j < 3; j++)
            {
                Vector3 c = Cross(a.ax[i], b.ax[j]);
                float l = MathF.Sqrt(Dot(c, c));
                if (l > 1e-5f) axes.Add(c * (1f / l));
            }
            foreach (Vector3 L in axes)
            {
                float ra = 0, rb = 0;
                for (int i = 0; i < 3; i++)
                {
                    ra += a.e[i] * MathF.Abs(Dot(a.ax[i], L));
                    rb += b.e[i] * MathF.Abs(Dot(b.ax[i], L));
                }
                if (MathF.Abs(Dot(t, L)) >= ra + rb - Eps) return false;
            }
            return true;
        }
    }
}
