// Stand-in for the engine's scene graph: Object, GameObject, Component, Behaviour, Transform.
// Plain and generic: it holds no game knowledge. See Engine.cs for frames, messages and levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        readonly int id = ++nextId;
        string objName = string.Empty;
        internal bool destroyed;

        public virtual string name { get { return objName; } set { objName = value; } }
        public int GetInstanceID() { return id; }

        /// <summary>The engine's null: a destroyed object equals null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name; }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o) { if (!ReferenceEquals(o, null)) Engine.DestroyLater(o); }
        public static void DestroyObject(Object o) { Destroy(o); }

        /// <summary>Clones the object tree and its components ("X(Clone)").</summary>
        public static Object Instantiate(Object o)
        {
            if (o is GameObject go) return go.CloneTree();
            if (o is Component c) { var g = c.gameObject.CloneTree(); return g.GetComponent(c.GetType()); }
            // Any other object is returned as it is, not copied, unlike Unity, which makes a new
            // copy of an asset such as a material.
            return o;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        public bool activeSelf { get { return selfActive; } }
        /// <summary>A placeholder stands for a scene or prefab object that is not written: asked for a
        /// component it does not hold, it adds a blank one, as the missing scene would have held it.</summary>
        public bool placeholder;
        internal bool prefab;
        /// <summary>Made for a script's empty field (see Engine.FillFields).</summary>
        public bool blank { get; internal set; }
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            this.prefab = prefab;
            var t = new Transform();
            t.go = this;
            components.Add(t);
            if (!prefab) Engine.Objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy
        {
            get { return selfActive && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        /// <summary>
        /// Only Awake is sent here, once per script, when the object becomes active; OnEnable and
        /// OnDisable are never sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            if (value && activeInHierarchy) Engine.Activated(this);
        }

        /// <summary>The active object of that name or "a/b" path. When the level holds no object
        /// there (and does not list the name as absent), a blank placeholder is made there, as the
        /// unwritten scene would have held it: along the path, under the objects already there.</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            var last = parts[parts.Length - 1];
            // An object the level holds comes before a blank made for a script's field of that name.
            foreach (var g in Engine.Objects.Where(g => !g.destroyed && g.name == last).OrderBy(g => g.blank).ToList())
            {
                var t = g.transform;
                var ok = true;
                for (var i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && g.activeInHierarchy) return g;
                if (ok && parts.Length == 1 && !Engine.Objects.Any(o => o.name == last && o.activeInHierarchy)) return null;
            }
            if (Engine.Absent.Contains(name) || Engine.Absent.Contains(last)) return null;
            var top = Engine.Objects.Where(g => !g.destroyed && g.name == parts[0])
                .OrderBy(g => g.transform.parent == null ? 0 : 1).FirstOrDefault() ?? new GameObject(parts[0]) { placeholder = true };
            var at = top.transform;
            for (var i = 1; i < parts.Length; i++)
            {
                var child = at.Find(parts[i]);
                if (child == null)
                {
                    child = new GameObject(parts[i]) { placeholder = true }.transform;
                    child.SetParentQuiet(at);
                }
                at = child;
            }
            return at.gameObject.activeInHierarchy ? at.gameObject : null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            // Unlike Unity's AddComponent, which leaves unassigned public fields null, this fills
            // them with level objects or blanks before Awake runs.
            Engine.FillFields(c);
            if (activeInHierarchy) Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
        public Component GetComponent(Type type)
        {
            var c = components.FirstOrDefault(x => type.IsInstanceOfType(x) && !x.destroyed);
            if (c == null && placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
                c = AddComponent(type);
            return c;
        }
        /// <summary>The components it holds, adding none.</summary>
        public T[] GetComponents<T>() where T : class { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>() where T : class { return GetComponentInChildren(typeof(T)) as T; }
        public Component GetComponentInChildren(Type type)
        {
            var list = new List<Component>();
            Collect(list, prefab);
            var found = list.FirstOrDefault(type.IsInstanceOfType);
            if (found != null || !placeholder || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return found;
            // The missing prefab or scene object would have held it on a child.
            var holder = new GameObject(type.Name, prefab) { placeholder = true };
            holder.transform.SetParentQuiet(transform);
            return holder.AddComponent(type);
        }
        public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
        {
            var list = new List<T>();
            Collect(list, includeInactive);
            return list.ToArray();
        }
        void Collect<T>(List<T> list, bool includeInactive) where T : class
        {
            if (!includeInactive && !activeInHierarchy && !prefab) return;
            list.AddRange(components.Where(c => !c.destroyed).OfType<T>());
            foreach (var child in transform.children) child.gameObject.Collect(list, includeInactive);
        }
        /// <summary>
        /// A method no script defines gives no error here, whereas Unity's default option logs one
        /// when the message has no receiver.
        /// </summary>
        public void SendMessage(string method, object value = null) { Engine.Send(this, method, value); }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        /// <summary>The component whose type has that name.</summary>
        public Component GetComponent(string type)
        {
            var t = components.FirstOrDefault(c => c.GetType().Name == type)?.GetType()
                ?? typeof(GameObject).Assembly.GetTypes().FirstOrDefault(x => x.Name == type && typeof(Component).IsAssignableFrom(x));
            return t == null ? null : GetComponent(t);
        }

        internal GameObject CloneTree()
        {
            var map = new Dictionary<Object, Object>();
            var clone = CloneInto(null, map, name + "(Clone)");
            foreach (var pair in map)
                if (pair.Value is Component c && !(c is Transform)) Engine.Remap(c, map);
            if (clone.activeInHierarchy) Engine.Activated(clone);
            return clone;
        }
        GameObject CloneInto(Transform parent, Dictionary<Object, Object> map, string newName)
        {
            var g = new GameObject(newName) { placeholder = placeholder, tag = tag, layer = layer, selfActive = selfActive };
            map[this] = g;
            map[transform] = g.transform;
            g.transform.localPosition = transform.localPosition;
            g.transform.localRotation = transform.localRotation;
            g.transform.localScale = transform.localScale;
            if (parent != null) g.transform.SetParentQuiet(parent);
            foreach (var c in components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = Engine.CopyFields(c);
                copy.go = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in transform.children.ToList())
                child.gameObject.CloneInto(g.transform, map, child.name);
            return g;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return go.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string method, object value = null) { go.SendMessage(method, value); }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: setting it sends neither OnEnable nor OnDisable, which Unity sends
        /// when a script's enabled state changes.
        /// </summary>
        public bool enabled = true;
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentT;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value); }
        }
        public void SetParent(Transform p)
        {
            var pos = position;
            var rot = rotation;
            SetParentQuiet(p);
            position = pos;
            rotation = rot;
        }
        internal void SetParentQuiet(Transform p)
        {
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
        }
        public Transform root { get { return parentT == null ? this : parentT.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        /// <summary>A child by name or "a/b" path, active or not.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => !c.destroyed && c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        Vector3 lossy { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossy, localScale); } }
        public Vector3 lossyScale { get { return lossy; } }
        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossy, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(rotation) * (p - position);
            var s = lossy;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
    }
}
