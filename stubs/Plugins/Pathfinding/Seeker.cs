// Stand-in for the A* Pathfinding Project's Pathfinding.Seeker, Path and OnPathDelegate.
// StartPath really searches: A* over a grid of 1-unit cells at the start's height (cell centres at start plus
// whole-unit offsets on X and Z), 8 neighbours without cutting corners. A cell is blocked where an enabled,
// non-trigger collider of an active object tagged "Wall" or "Door" covers its centre, and a step is blocked
// where it passes through such a collider's bounds. The search stays within SearchMargin cells around the
// start and end cells. As in the package, the answer comes back later: the seeker hands it to the callback
// in its next Update.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public class Path
    {
        public List<Vector3> vectorPath = new List<Vector3>();
        public bool error;
    }

    public class Seeker : MonoBehaviour
    {
        public const int SearchMargin = 50;
        public const int MaxNodes = 40000;

        private Path pendingPath;
        private OnPathDelegate pendingCallback;

        // A new request replaces one whose answer has not been delivered yet.
        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            Path p = Search(start, end);
            pendingPath = p;
            pendingCallback = callback;
            return p;
        }

        void Update()
        {
            if (pendingPath == null) return;
            Path p = pendingPath;
            OnPathDelegate cb = pendingCallback;
            pendingPath = null;
            pendingCallback = null;
            if (cb != null) cb(p);
        }

        struct Box { public Vector3 min, max; }

        static List<Box> Blockers()
        {
            var list = new List<Box>();
            foreach (Collider c in FindObjectsOfType<Collider>())
            {
                if (!c.enabled || c.isTrigger || !c.gameObject.activeInHierarchy) continue;
                if (!c.CompareTag("Wall") && !c.CompareTag("Door")) continue;
                Bounds b = c.bounds;
                list.Add(new Box { min = b.min, max = b.max });
            }
            return list;
        }

        static bool Inside(Box b, Vector3 p)
        {
            return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y && p.z >= b.min.z && p.z <= b.max.z;
        }

        // Whether the segment from start to end passes through the box (slab test); a segment that starts inside may leave it.
        static bool Crosses(Box b, Vector3 start, Vector3 end)
        {
            if (Inside(b, start)) return false;
            float t0 = 0f, t1 = 1f;
            float[] from = { start.x, start.y, start.z }, d = { end.x - start.x, end.y - start.y, end.z - start.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (from[i] < lo[i] || from[i] > hi[i]) return false;
                    continue;
                }
                float ta = (lo[i] - from[i]) / d[i], tb = (hi[i] - from[i]) / d[i];
                if (ta > tb) { float s = ta; ta = tb; tb = s; }
                t0 = Math.Max(t0, ta);
                t1 = Math.Min(t1, tb);
                if (t0 > t1) return false;
            }
            return true;
        }

        static Path Search(Vector3 start, Vector3 end)
        {
            var path = new Path();
            int ex = (int)Math.Round(end.x - start.x), ez = (int)Math.Round(end.z - start.z);
            int minX = Math.Min(0, ex) - SearchMargin, maxX = Math.Max(0, ex) + SearchMargin;
            int minZ = Math.Min(0, ez) - SearchMargin, maxZ = Math.Max(0, ez) + SearchMargin;
            Func<int, int, Vector3> centre = (x, z) => new Vector3(start.x + x, start.y, start.z + z);

            // Every point of the search lies at the start's height: only colliders spanning it matter. Each one
            // is filed under the grid points its X-Z extent reaches, so a step between neighbouring cells only
            // needs the colliders filed under the corners of the square it spans.
            var buckets = new Dictionary<(int, int), List<Box>>();
            foreach (Box b in Blockers())
            {
                if (start.y < b.min.y || start.y > b.max.y) continue;
                int x0 = Math.Max(minX - 1, (int)Math.Floor(b.min.x - start.x)), x1 = Math.Min(maxX + 1, (int)Math.Ceiling(b.max.x - start.x));
                int z0 = Math.Max(minZ - 1, (int)Math.Floor(b.min.z - start.z)), z1 = Math.Min(maxZ + 1, (int)Math.Ceiling(b.max.z - start.z));
                if (x0 > x1 || z0 > z1) continue;
                for (int x = x0; x <= x1; x++)
                    for (int z = z0; z <= z1; z++)
                    {
                        if (!buckets.TryGetValue((x, z), out List<Box> l)) buckets[(x, z)] = l = new List<Box>();
                        l.Add(b);
                    }
            }
            var none = new List<Box>();
            Func<int, int, List<Box>> near = (x, z) => buckets.TryGetValue((x, z), out List<Box> l) ? l : none;

            var blockedCache = new Dictionary<(int, int), bool>();
            Func<int, int, bool> blocked = (x, z) =>
            {
                if (x == 0 && z == 0) return false;
                if (x < minX || x > maxX || z < minZ || z > maxZ) return true;
                if (blockedCache.TryGetValue((x, z), out bool v)) return v;
                Vector3 c = centre(x, z);
                v = false;
                foreach (Box b in near(x, z)) if (Inside(b, c)) { v = true; break; }
                blockedCache[(x, z)] = v;
                return v;
            };
            Func<int, int, int, int, bool> stepBlocked = (x0, z0, x1, z1) =>
            {
                Vector3 a = centre(x0, z0), b = centre(x1, z1);
                foreach (var corner in new[] { (x0, z0), (x1, z1), (x0, z1), (x1, z0) })
                    foreach (Box box in near(corner.Item1, corner.Item2)) if (Crosses(box, a, b)) return true;
                return false;
            };
            Func<int, int, float> heuristic = (x, z) =>
            {
                int dx = Math.Abs(x - ex), dz = Math.Abs(z - ez);
                return Math.Max(dx, dz) + 0.41421356f * Math.Min(dx, dz);
            };

            if (blocked(ex, ez))
            {
                path.error = true;
                return path;
            }

            var g = new Dictionary<(int, int), float> { [(0, 0)] = 0f };
            var parent = new Dictionary<(int, int), (int, int)>();
            var closed = new HashSet<(int, int)>();
            var open = new PriorityQueue<(int, int), float>();
            open.Enqueue((0, 0), heuristic(0, 0));
            bool found = false;
            while (open.Count > 0 && closed.Count < MaxNodes)
            {
                var cur = open.Dequeue();
                if (!closed.Add(cur)) continue;
                if (cur == (ex, ez)) { found = true; break; }
                for (int dx = -1; dx <= 1; dx++)
                    for (int dz = -1; dz <= 1; dz++)
                    {
                        if (dx == 0 && dz == 0) continue;
                        int nx = cur.Item1 + dx, nz = cur.Item2 + dz;
                        if (closed.Contains((nx, nz)) || blocked(nx, nz)) continue;
                        if (dx != 0 && dz != 0)
                        {
                            // No corner cutting: both side cells must be open too.
                            if (blocked(cur.Item1 + dx, cur.Item2) || blocked(cur.Item1, cur.Item2 + dz)) continue;
                            if (stepBlocked(cur.Item1, cur.Item2, cur.Item1 + dx, cur.Item2)
                                || stepBlocked(cur.Item1, cur.Item2, cur.Item1, cur.Item2 + dz)) continue;
                        }
                        if (stepBlocked(cur.Item1, cur.Item2, nx, nz)) continue;
                        float ng = g[cur] + (dx != 0 && dz != 0 ? 1.41421356f : 1f);
                        if (g.TryGetValue((nx, nz), out float old) && old <= ng) continue;
                        g[(nx, nz)] = ng;
                        parent[(nx, nz)] = cur;
                        open.Enqueue((nx, nz), ng + heuristic(nx, nz));
                    }
            }
            if (!found)
            {
                path.error = true;
                return path;
            }

            var cells = new List<(int, int)>();
            for (var c = (ex, ez); c != (0, 0); c = parent[c]) cells.Add(c);
            cells.Reverse();
            path.vectorPath.Add(start);
            for (int i = 0; i < cells.Count - 1; i++) path.vectorPath.Add(centre(cells[i].Item1, cells[i].Item2));
            path.vectorPath.Add(end);
            return path;
        }
    }
}
