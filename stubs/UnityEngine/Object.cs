// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour, Transform, RectTransform).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] private string objectName = "";
        [NonSerialized] internal bool destroying;
        [NonSerialized] internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            return xNull || yNull ? xNull == yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other == null && destroyed);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || obj.destroying)
            {
                return;
            }
            if (obj is GameObject go)
            {
                SceneState.DestroyGameObject(go);
            }
            else if (obj is Component c)
            {
                SceneState.DestroyComponent(c);
            }
            else
            {
                // Any other object is marked destroyed at once, so it compares equal to null
                // straight away, whereas Unity delays destruction until after the current Update
                // loop.
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Any GameObject is flagged, child or root; Unity keeps only root GameObjects, or
            // components on them, across scene loads and warns for the others.
            if (go != null)
            {
                go.dontDestroyOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>(false);
            return found.Length > 0 ? found[0] : null;
        }

        // Scene objects only (never Resources prefabs), in the order they were made.
        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in SceneState.objects)
            {
                if (go.destroyed || !(includeInactive || go.activeInHierarchy))
                {
                    continue;
                }
                if (go is T g)
                {
                    found.Add(g);
                }
                foreach (Component c in go.components)
                {
                    if (c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // A shallow copy of every field, private and non-serialised ones included, with
                // referenced objects shared, where Unity copies only serialised data.
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            root.name = source.name + "(Clone)";
            SceneState.Refresh(root);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, false);
            go.activeSelfField = source.activeSelf;
            map[source] = go;
            foreach (Component c in source.components)
            {
                map[c] = c is Transform ? go.transform : go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }
            foreach (Transform child in source.transform.children)
            {
                Transform.Link(CopyTree(child.gameObject, map).transform, go.transform);
            }
            return go;
        }

        private static readonly Dictionary<Type, List<FieldInfo>> copiedFields = new Dictionary<Type, List<FieldInfo>>();

        // Public or [SerializeField] fields of plain types (the engine's own components: all their plain fields);
        // references to objects of the copied hierarchy point to their copies, as in Unity.
        private static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (!copiedFields.TryGetValue(from.GetType(), out List<FieldInfo> fields))
            {
                fields = new List<FieldInfo>();
                for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    bool engine = t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Type ft = f.FieldType;
                        // Arrays, lists and serialisable classes are left out, so the copy keeps
                        // the values its constructor gave them, whereas Unity copies these too.
                        bool plain = ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft);
                        if (plain && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        {
                            fields.Add(f);
                        }
                    }
                }
                copiedFields[from.GetType()] = fields;
            }
            foreach (FieldInfo f in fields)
            {
                object value = f.GetValue(from);
                if (value is Object o && map.TryGetValue(o, out Object mapped))
                {
                    value = mapped;
                }
                f.SetValue(to, value);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool isAsset;
        internal bool activeSelfField = true;
        internal bool dontDestroyOnLoad;
        private readonly Transform transformField;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
        }

        // asset: a Resources prefab, kept out of the scene (no lifecycle, not found by FindObjectOfType).
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            // Every object gets a RectTransform here, where Unity gives a new GameObject a plain
            // Transform.
            transformField = (Transform)Attach(new RectTransform());
            if (!asset)
            {
                SceneState.objects.Add(this);
            }
        }

        public Transform transform
        {
            get { return transformField; }
        }

        public bool activeSelf
        {
            get { return activeSelfField; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelfField && (transformField.parent == null || transformField.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelfField != value)
            {
                activeSelfField = value;
                SceneState.Refresh(this);
            }
        }

        internal Component Attach(Component c)
        {
            c.gameObjectField = this;
            components.Add(c);
            if (!isAsset && c is MonoBehaviour b)
            {
                SceneState.behaviours.Add(b);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = Attach((Component)Activator.CreateInstance(componentType, true));
            if (c is MonoBehaviour b)
            {
                SceneState.Sync(b);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        // Components of the object and its children, depth first; those of inactive objects only with includeInactive.
        internal T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject gameObjectField;

        public GameObject gameObject
        {
            get { return gameObjectField; }
        }

        public Transform transform
        {
            get { return gameObjectField.transform; }
        }

        public override string name
        {
            get { return gameObjectField.name; }
            set { gameObjectField.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObjectField.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObjectField.GetComponent(type);
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = gameObjectField.GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObjectField.GetComponentsInChildren<T>(false);
        }
    }

    public class Behaviour : Component
    {
        private bool enabledField = true;

        public bool enabled
        {
            get { return enabledField; }
            set
            {
                if (enabledField != value)
                {
                    enabledField = value;
                    if (this is MonoBehaviour b)
                    {
                        SceneState.Sync(b);
                    }
                }
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        [NonSerialized] private Transform parentField;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // Rotation and scale are not applied: the world position is the sum of the local
            // positions up the chain, where Unity transforms through each parent's rotation and
            // scale.
            get { return parentField == null ? localPosition : parentField.position + localPosition; }
            set { localPosition = parentField == null ? value : value - parentField.position; }
        }

        public Transform parent
        {
            get { return parentField; }
            set { SetParent(value); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform parent)
        {
            // The local position is kept, so the world position may change, whereas Unity's
            // SetParent(parent) and its parent setter keep the world position.
            Link(this, parent);
            SceneState.Refresh(gameObject);
        }

        // Moves child under parent (null: to the root) without any lifecycle call.
        internal static void Link(Transform child, Transform parent)
        {
            if (child.parentField != null)
            {
                child.parentField.children.Remove(child);
            }
            child.parentField = IsNull(parent) ? null : parent;
            if (child.parentField != null)
            {
                child.parentField.children.Add(child);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                current = current.children.Find(c => c.name == part);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
    }
}
