// Stand-in for the engine's built-in components and assets: renderers, audio, Animator, Camera,
// 2D bodies and colliders, and the plain physics queries (no simulation: a body moves by its
// velocity each fixed step; rays test segments against colliders' boxes; contacts come from the
// start program's `touch` command or a test, see Physics2D.Touch).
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

    /// <summary>Holds its parameters; it plays no states.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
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
        internal void Step(float dt) { transform.position += (Vector3)(velocity * dt); }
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
            var s = transform.lossyScale;
            float hx = Math.Abs(size.x * s.x) / 2, hy = Math.Abs(size.y * s.y) / 2;
            return Segment(a - c, b - c, hx, hy, out at);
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
        /// <summary>3D colliders hit when the ray's origin lies in their box (x, y).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            foreach (var c in Engine.Objects.Where(g => g.activeInHierarchy && (layerMask >> g.layer & 1) == 1)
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
        static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();
        public static void IgnoreLayerCollision(int a, int b) { ignored.Add((a, b)); ignored.Add((b, a)); }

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
            if (ca.isTrigger || cb.isTrigger)
            {
                Engine.Send(a, "OnTrigger" + phase + "2D", cb);
                Engine.Send(b, "OnTrigger" + phase + "2D", ca);
            }
            else
            {
                Engine.Send(a, "OnCollision" + phase + "2D", new Collision2D { collider = cb, rigidbody = cb.rigidbody2D });
                Engine.Send(b, "OnCollision" + phase + "2D", new Collision2D { collider = ca, rigidbody = ca.rigidbody2D });
            }
        }
    }
}
