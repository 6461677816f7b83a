// Stand-in for Unity's objects, components and hierarchy (not Unity's code): Unity's null for
// destroyed objects, Instantiate that clones a whole hierarchy, and the lifecycle the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool killed;
        internal virtual bool dead => killed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.dead;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public static implicit operator bool(Object o) => !IsNull(o);
        public override string ToString() => name;

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>
        /// Destruction is immediate here, and only a GameObject's behaviours get OnDisable, never
        /// OnDestroy; Unity defers destruction to the end of the frame and also calls OnDisable and
        /// OnDestroy for a destroyed component.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Engine.Disable(go);
                go.transform.SetParent(null);
                Engine.roots.Remove(go);
                go.killed = true;
            }
            else
            {
                if (obj is MonoBehaviour mb && mb.enabled && mb.gameObject.activeInHierarchy) { mb.StopAllCoroutines(); }
                ((Component)obj).gameObject.components.Remove((Component)obj);
                obj.killed = true;
            }
        }

        /// <summary>Clones the hierarchy under parent; references inside the copy point into the copy.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = Clone(original, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform))
                    for (var type = c.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                        CopyFields(type, c, pair.Value, map);
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent);
            Engine.Wake(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Skip(1))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType());
                nc.go = copy;
                if (c is Behaviour b) ((Behaviour)nc).enabled = b.enabled;
                copy.components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in original.transform.children)
                Clone(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        static void CopyFields(Type type, object from, object to, Dictionary<object, object> map)
        {
            // Every instance field is copied, private ones too, except UnityEvent, delegate and
            // Coroutine fields, which keep what the new component's constructor set; Unity copies
            // only serialized fields, UnityEvents included.
            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!typeof(Events.UnityEvent).IsAssignableFrom(f.FieldType) && !typeof(Delegate).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(Coroutine))
                    f.SetValue(to, Map(f.GetValue(from), map));
        }

        /// <summary>Objects in the copied hierarchy map to their copies; [Serializable] classes and lists are copied.</summary>
        static object Map(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object) return map.TryGetValue(value, out var copy) ? copy : value;
            if (value is IList list)
            {
                var type = value.GetType();
                var items = list.Cast<object>().Select(o => Map(o, map)).ToArray();
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(type.GetElementType(), items.Length);
                    items.CopyTo(array, 0);
                    return array;
                }
                var newList = (IList)Activator.CreateInstance(type);
                foreach (var o in items) newList.Add(o);
                return newList;
            }
            if (!value.GetType().Attributes.HasFlag(TypeAttributes.Serializable)) return value;
            var clone = Activator.CreateInstance(value.GetType());
            for (var type = value.GetType(); type != typeof(object); type = type.BaseType) CopyFields(type, value, clone, map);
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, kept;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here; Unity gives a new GameObject a plain
            // Transform.
            components.Add(new RectTransform { go = this });
            Engine.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !dead && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was && !value) Engine.Disable(this);
            else if (!was) Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { go = this };
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Engine.Objects(new[] { this }).SelectMany(go => go.components.OfType<T>()).ToArray();

        public static GameObject Find(string name) => Engine.Objects(Engine.roots.ToArray()).FirstOrDefault(go => go.name == name);
    }

    public class Component : Object
    {
        internal GameObject go;
        internal override bool dead => killed || go.dead;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Coroutine { it = routine, owner = this };
            Engine.Step(r);
            return r;
        }

        public void StopAllCoroutines()
        {
            foreach (var r in Engine.routines.Where(r => ReferenceEquals(r.owner, this))) r.done = true;
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// localPosition stays as it is, as with Unity's SetParent and worldPositionStays false;
        /// Unity's default keeps the world position instead.
        /// </summary>
        public void SetParent(Transform value)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(go);
            parentTransform = value;
            if (value != null) value.children.Add(this);
            else if (!go.asset) Engine.roots.Add(go);
        }

        public void SetAsFirstSibling()
        {
            // A root is left where it is here; Unity moves it first among the scene's root
            // objects.
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }
    }

    public class RectTransform : Transform { }
}
