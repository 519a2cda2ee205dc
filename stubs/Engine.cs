// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Transform,
// MonoBehaviour, coroutines): what the game's scripts use of it, driven by Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public static implicit operator bool(Object o) { return o != null; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        // Deep copy of the object with its children and components; references inside the copy
        // point into the copy.
        public static Object Instantiate(Object original)
        {
            var root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = root.CopyTree(map);
            copy.name = root.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Value is Component c) Serializer.Remap(c, map);
            }
            copy.transform.parentT = null;
            Player.roots.Add(copy);
            Player.Awaken(map.Values.OfType<MonoBehaviour>().ToList());
            return map[original];
        }

        public static void Destroy(Object obj)
        {
            if (obj != null) Player.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            var go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root.gameObject.keep = true;
        }

        public override string ToString() { return name; }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;
        internal bool prefab;

        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Player.roots.Add(this);
            foreach (var type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type)) AddComponent(type);
            }
        }

        GameObject(Transform transform)
        {
            this.transform = transform;
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !active) return false;
                var parent = transform.parentT;
                return parent == null ? !prefab && Player.roots.Contains(this) : parent.gameObject.activeInHierarchy;
            }
        }

        /// <summary>
        /// Only sets the flag. Unity's SetActive also calls OnEnable or OnDisable on the object's
        /// behaviours, and Awake on first activation; this stub does none of these.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            Serializer.ApplyDefaults(component);
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Player.behaviours.Add(behaviour);
                Player.Awaken(new List<MonoBehaviour> { behaviour });
            }
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>() { return transform.CollectInChildren<T>(); }

        // Finds an active object by name, or by path when the name holds '/'.
        public static GameObject Find(string name)
        {
            if (name.Contains('/')) return Player.Matches(name).FirstOrDefault(m => m.activeInHierarchy);
            foreach (var root in Player.roots.ToList())
            {
                var found = root.FindActive(name);
                if (found != null) return found;
            }
            return null;
        }

        GameObject FindActive(string name)
        {
            if (!activeInHierarchy) return null;
            if (this.name == name) return this;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.FindActive(name);
                if (found != null) return found;
            }
            return null;
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            var t = (Transform)transform.ShallowCopy();
            t.children = new List<Transform>();
            var copy = new GameObject(t) { name = name, active = active };
            t.gameObject = copy;
            map[this] = copy;
            map[transform] = t;
            copy.components.Add(t);
            foreach (var c in components.Skip(1))
            {
                // MemberwiseClone copies every field, private ones too, and leaves lists and class
                // instances shared with the original. Unity's Instantiate copies only serialized
                // fields and gives the copy its own lists and serializable objects.
                var cc = (Component)c.ShallowCopy();
                cc.gameObject = copy;
                if (cc is MonoBehaviour b)
                {
                    b.started = false;
                    b.coroutines = new List<Routine>();
                    Player.behaviours.Add(b);
                }
                map[c] = cc;
                copy.components.Add(cc);
            }
            foreach (var child in transform.children)
            {
                var childCopy = child.gameObject.CopyTree(map);
                childCopy.transform.parentT = t;
                t.children.Add(childCopy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // The world position is only the sum of local positions up the chain, so parent scale
            // and rotation are ignored. Unity applies both.
            get { return parentT == null ? localPosition : parentT.position + localPosition; }
            set { localPosition = parentT == null ? value : value - parentT.position; }
        }

        public Transform parent { get { return parentT; } set { SetParent(value); } }

        public Transform root { get { return parentT == null ? this : parentT.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            if (parentT != null) parentT.children.Remove(this);
            else Player.roots.Remove(gameObject);
            parentT = newParent;
            if (newParent != null) newParent.children.Add(this);
            else Player.roots.Add(gameObject);
            if (worldPositionStays) position = world;
        }

        // Finds a descendant by a '/' path, inactive ones included.
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (var part in path.Split('/'))
            {
                current = current.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
                if (current == null) return null;
            }
            return current;
        }

        public Transform FindChild(string path) { return Find(path); }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        internal T[] CollectInChildren<T>()
        {
            var list = new List<T>();
            Collect(list);
            return list.ToArray();
        }

        void Collect<T>(List<T> list)
        {
            if (!gameObject.activeInHierarchy) return;
            list.AddRange(gameObject.components.OfType<T>());
            foreach (var child in children) child.Collect(list);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Empty in this stub, so yielding one waits only one frame. Unity waits until the started
    /// coroutine has finished.
    /// </summary>
    public sealed class Coroutine : YieldInstruction { }

    internal sealed class Routine
    {
        internal IEnumerator body;
        internal int resumeFrame;
        internal float resumeAt;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<Routine> coroutines = new List<Routine>();

        // Runs the routine to its first yield; the player loop resumes it after that.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The routine starts even when the object is inactive, while Unity refuses with an
            // error. The player loop then drops it in the next frame.
            var r = new Routine { body = routine };
            coroutines.Add(r);
            Player.Step(this, r);
            return new Coroutine();
        }

        public void StopAllCoroutines() { coroutines.Clear(); }
    }

    // Unity's serializer defaults for a component that is added: serializable classes, arrays
    // and lists get instances; Instantiate remaps references into the copy.
    internal static class Serializer
    {
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    yield return f;
                }
            }
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && Serializable(t) && !t.IsAbstract && t != typeof(string) && !t.IsArray && !t.IsGenericType
                && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
                && t.GetConstructor(Type.EmptyTypes) != null;
        }

        static bool IsSerializableElement(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsClass && Serializable(t) && !typeof(Delegate).IsAssignableFrom(t));
        }

        static bool Serializable(Type t) { return Attribute.IsDefined(t, typeof(SerializableAttribute), false); }

        internal static void ApplyDefaults(object target, int depth = 0)
        {
            if (depth > 7) return;
            // Only public fields get defaults here, while Unity also fills private fields marked
            // SerializeField.
            foreach (var f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(target) != null || f.IsInitOnly) continue;
                var t = f.FieldType;
                if (t.IsArray && IsSerializableElement(t.GetElementType()))
                {
                    f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializableElement(t.GetGenericArguments()[0]))
                {
                    f.SetValue(target, Activator.CreateInstance(t));
                }
                else if (IsSerializableClass(t))
                {
                    var value = Activator.CreateInstance(t);
                    ApplyDefaults(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        internal static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(c.GetType()))
            {
                if (f.DeclaringType == typeof(Transform) || f.DeclaringType == typeof(MonoBehaviour)) continue;
                var value = f.GetValue(c);
                if (value is Object o)
                {
                    if (map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                }
                else if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                {
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++)
                    {
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                    }
                    f.SetValue(c, copy);
                }
                else if (value is Events.UnityEvent)
                {
                    // The copy gets an empty event, while Unity's Instantiate keeps the persistent
                    // listeners set in the editor and drops only those added at run time.
                    f.SetValue(c, new Events.UnityEvent());
                }
            }
        }
    }
}
