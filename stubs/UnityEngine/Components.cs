// Stand-in for the engine's built-in components and assets: renderers, audio, Animator, Camera,
// 2D bodies and colliders, and plain 2D box physics: each fixed step a body falls by gravity, slows
// by drag, moves by its velocity and stops at the edge of a solid box; overlapping colliders get the
// Enter/Stay/Exit messages. Rays test segments against colliders' boxes. Contacts of objects that
// don't move come from the start program's `touch` command or a test (Physics2D.Touch).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object { public string text = string.Empty; }
    public class Texture : Object { }
    public class Sprite : Object { }
    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
    }

    public class AnimatorControllerParameter { public string name; }

    /// <summary>Holds its parameters (the bools set so far); it plays no states.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public AnimatorControllerParameter[] parameters { get { return bools.Keys.Select(k => new AnimatorControllerParameter { name = k }).ToArray(); } }
        public static int StringToHash(string name) { return name.Aggregate(17, (h, c) => h * 31 + c); }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out var v) && v; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
    }

    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, -100), Vector3.forward); }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag, gravityScale = 1;
        public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime; }

        /// <summary>One fixed step: gravity and drag, out of any solid box it sinks in, then the move
        /// along x and y, each stopping at the edge of a solid box (the speed that way goes to 0).
        /// Resting on a box, friction takes its horizontal speed.</summary>
        internal void Step(float dt, List<Collider2D> all)
        {
            var own = all.Where(c => !c.isTrigger && c.Body == this).ToList();
            var solids = all.Where(c => !c.isTrigger && c.Body != this).ToList();
            var fall = Physics2D.gravity.y * gravityScale;
            if (own.Any(c => solids.Any(s => Physics2D.Collides(c, s) && c.Rests(s, Math.Sign(fall)))))
                velocity.x = Math.Sign(velocity.x) * Math.Max(0, Math.Abs(velocity.x) - Physics2D.friction * Math.Abs(fall) * dt);
            velocity += Physics2D.gravity * gravityScale * dt;
            velocity *= 1 / (1 + dt * drag);
            foreach (var c in own)
                foreach (var s in solids)
                    if (Physics2D.Collides(c, s)) c.PushOut(s, this);
            for (var axis = 0; axis < 2; axis++)
            {
                var d = velocity[axis] * dt;
                var free = d;
                foreach (var c in own)
                    foreach (var s in solids)
                        if (Physics2D.Collides(c, s)) free = c.Free(s, axis, free);
                if (free != d) velocity[axis] = 0;
                var p = transform.position;
                p[axis] += free;
                transform.position = p;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
    public class BoxCollider : Collider { }

    public class Collider2D : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>The box: centred on the transform, sized by its scale (and size).</summary>
        public Vector2 size = new Vector2(1, 1);
        internal bool Hits(Vector2 a, Vector2 b, out float at)
        {
            var c = (Vector2)transform.position;
            return Segment(a - c, b - c, Half.x, Half.y, out at);
        }
        Vector2 Half { get { var s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); } }
        float Min(int axis) { return transform.position[axis] - Half[axis]; }
        float Max(int axis) { return transform.position[axis] + Half[axis]; }
        /// <summary>The body it moves with: on its object or the nearest parent.</summary>
        internal Rigidbody2D Body
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.gameObject.GetComponents<Rigidbody2D>().FirstOrDefault() is Rigidbody2D b) return b;
                return null;
            }
        }
        /// <summary>The boxes overlap along the axis (gap: how far apart still counts).</summary>
        internal bool Overlaps(Collider2D o, int axis, float gap = 0) { return Min(axis) < o.Max(axis) + gap && Max(axis) > o.Min(axis) - gap; }
        internal bool Touches(Collider2D o, float gap) { return Overlaps(o, 0, gap) && Overlaps(o, 1, gap); }
        /// <summary>It lies on o (below it when down is -1, above when 1).</summary>
        internal bool Rests(Collider2D o, int down)
        {
            if (!Overlaps(o, 0) || down == 0) return false;
            var gap = down < 0 ? Min(1) - o.Max(1) : o.Min(1) - Max(1);
            return gap >= -Physics2D.skin && gap <= 2 * Physics2D.skin;
        }
        /// <summary>How far of the move d along the axis it can go before it meets o.</summary>
        internal float Free(Collider2D o, int axis, float d)
        {
            if (!Overlaps(o, 1 - axis)) return d;
            if (d > 0 && Max(axis) <= o.Min(axis) + Physics2D.skin) return Math.Max(0, Math.Min(d, o.Min(axis) - Max(axis) - Physics2D.skin));
            if (d < 0 && Min(axis) >= o.Max(axis) - Physics2D.skin) return Math.Min(0, Math.Max(d, o.Max(axis) - Min(axis) + Physics2D.skin));
            return d;
        }
        /// <summary>Out of o the shortest way, when it is sunk in it; the speed into o goes to 0.</summary>
        internal void PushOut(Collider2D o, Rigidbody2D body)
        {
            if (!Overlaps(o, 0) || !Overlaps(o, 1)) return;
            var best = Vector2.zero;
            var bestAxis = -1;
            for (var axis = 0; axis < 2; axis++)
            {
                float up = o.Max(axis) - Min(axis) + Physics2D.skin, down = o.Min(axis) - Max(axis) - Physics2D.skin;
                var move = up < -down ? up : down;
                if (bestAxis < 0 || Math.Abs(move) < Math.Abs(best[bestAxis])) { best = Vector2.zero; best[axis] = move; bestAxis = axis; }
            }
            body.transform.position += (Vector3)best;
            for (var axis = 0; axis < 2; axis++)
                if (best[axis] * body.velocity[axis] < 0) body.velocity[axis] = 0;
        }
        internal static bool Segment(Vector2 a, Vector2 b, float hx, float hy, out float at)
        {
            float t0 = 0, t1 = 1;
            var d = b - a;
            at = 0;
            if (!Clip(-d.x, a.x + hx, ref t0, ref t1) || !Clip(d.x, hx - a.x, ref t0, ref t1)
                || !Clip(-d.y, a.y + hy, ref t0, ref t1) || !Clip(d.y, hy - a.y, ref t0, ref t1)) return false;
            at = t0;
            return true;
        }
        static bool Clip(float p, float q, ref float t0, ref float t1)
        {
            if (p == 0) return q >= 0;
            var r = q / p;
            if (p < 0) { if (r > t1) return false; if (r > t0) t0 = r; }
            else { if (r < t0) return false; if (r < t1) t1 = r; }
            return true;
        }
    }
    public class BoxCollider2D : Collider2D { }
    public class EdgeCollider2D : Collider2D { }

    public class Collision2D
    {
        public Collider2D collider;
        public Rigidbody2D rigidbody;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float fraction, distance;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
    }

    /// <summary>Layer names and numbers are project settings: src/ProjectSettings/layers.txt, line
    /// number = layer number (copied beside the library as ProjectSettings/layers.txt).</summary>
    public struct LayerMask
    {
        static string[] names;
        static string[] Names
        {
            get
            {
                if (names == null)
                {
                    var file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "layers.txt");
                    names = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Trim()).ToArray() : new string[0];
                }
                return names;
            }
        }
        public static int NameToLayer(string name) { return Array.IndexOf(Names, name); }
        public static string LayerToName(int layer) { return layer >= 0 && layer < Names.Length ? Names[layer] : string.Empty; }
    }

    public static class Physics
    {
        /// <summary>3D colliders hit when the ray's origin lies in their box (x, y); what lies
        /// under a GUI panel out of view is off screen.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            foreach (var c in Engine.Objects.Where(g => g.activeInHierarchy && (layerMask >> g.layer & 1) == 1 && UIPanel.InView(g))
                         .SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled))
            {
                var p = c.transform.position;
                var s = c.transform.lossyScale;
                if (Math.Abs(ray.origin.x - p.x) <= Math.Abs(s.x) / 2 && Math.Abs(ray.origin.y - p.y) <= Math.Abs(s.y) / 2)
                {
                    hit = new RaycastHit { collider = c, point = new Vector3(ray.origin.x, ray.origin.y, p.z) };
                    return true;
                }
            }
            return false;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        /// <summary>The gap a resting box keeps, and the friction of resting boxes.</summary>
        internal const float skin = 0.01f, friction = 0.4f;
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        public static void IgnoreLayerCollision(int a, int b) { ignored.Add((a, b)); ignored.Add((b, a)); }
        /// <summary>Two colliders can meet: they move apart (one of them has a body) and their layers don't ignore each other.</summary>
        internal static bool Collides(Collider2D a, Collider2D b)
        {
            return a.Body != b.Body && !ignored.Contains((a.gameObject.layer, b.gameObject.layer));
        }
        static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();
        internal static void Clear() { contacts.Clear(); }

        /// <summary>A fixed step: the bodies move, then the colliders that meet get their messages.</summary>
        internal static void Simulate(float dt)
        {
            var all = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            foreach (var body in Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
                body.Step(dt, all);
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (var i = 0; i < all.Count; i++)
                for (var j = i + 1; j < all.Count; j++)
                {
                    var trigger = all[i].isTrigger || all[j].isTrigger;
                    if ((all[i].Body != null || all[j].Body != null) && Collides(all[i], all[j]) && all[i].Touches(all[j], trigger ? 0 : 2 * skin))
                        now[(all[i], all[j])] = trigger;
                }
            foreach (var pair in contacts)
                if (!now.TryGetValue(pair.Key, out var t) || t != pair.Value)
                    if (pair.Key.Item1 != null && pair.Key.Item2 != null) Message(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
            foreach (var pair in now)
                Message(pair.Key.Item1, pair.Key.Item2, pair.Value, contacts.TryGetValue(pair.Key, out var t) && t == pair.Value ? "Stay" : "Enter");
            contacts = now;
        }
        static void Message(Collider2D a, Collider2D b, bool trigger, string phase)
        {
            if (trigger)
            {
                Engine.Send(a.gameObject, "OnTrigger" + phase + "2D", b);
                Engine.Send(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                Engine.Send(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = b, rigidbody = b.Body });
                Engine.Send(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = a, rigidbody = a.Body });
            }
        }

        /// <summary>The nearest active collider box on the asked layers that the segment meets.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var end = origin + direction.normalized * distance;
            var best = new RaycastHit2D();
            var bestAt = float.MaxValue;
            foreach (var c in Engine.Objects.Where(g => g.activeInHierarchy && (layerMask >> g.layer & 1) == 1)
                         .SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled && !c.destroyed))
            {
                if (c.Hits(origin, end, out var at) && at < bestAt)
                {
                    bestAt = at;
                    best = new RaycastHit2D { collider = c, fraction = at, distance = at * distance, point = origin + (end - origin) * at };
                }
            }
            return best;
        }
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, ~0); }

        /// <summary>A and B come into contact: the trigger messages when either collider is a trigger,
        /// else the collision messages, on both objects (phase: Enter, Stay or Exit).</summary>
        public static void Touch(GameObject a, GameObject b, string phase = "Enter")
        {
            var ca = a.GetComponent<Collider2D>();
            var cb = b.GetComponent<Collider2D>();
            var c3a = ca == null ? a.GetComponent<Collider>() : null;
            var c3b = cb == null ? b.GetComponent<Collider>() : null;
            if (c3a != null || c3b != null)
            {
                Engine.Send(a, "OnTrigger" + phase, c3b ?? (object)cb);
                Engine.Send(b, "OnTrigger" + phase, c3a ?? (object)ca);
                return;
            }
            if (ca == null) ca = a.AddComponent<BoxCollider2D>();
            if (cb == null) cb = b.AddComponent<BoxCollider2D>();
            Message(ca, cb, ca.isTrigger || cb.isTrigger, phase);
        }
    }
}
