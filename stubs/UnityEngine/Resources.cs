// Stand-in for the Unity engine: Resources.Load and the assets it returns (prefab layouts, ScriptableObject, Sprite).
// Assets are read from the Resources folder beside the program: <path>.json (a layout or a ScriptableObject), <path>.png.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Type> componentTypes = new Dictionary<string, Type>();
        private static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowReadingFromString,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true
        };

        internal static void Clear()
        {
            loaded.Clear();
        }

        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).FullName + ":" + path;
            if (loaded.TryGetValue(key, out Object asset))
            {
                return (T)asset;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (typeof(T) == typeof(GameObject) && File.Exists(file + ".json"))
            {
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file + ".json"), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
                {
                    asset = Build(doc.RootElement, null, name);
                }
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)) && File.Exists(file + ".json"))
            {
                // Only public fields and properties are read from the JSON, so private
                // [SerializeField] fields keep their defaults, where Unity's serialiser fills them
                // too.
                asset = (Object)JsonSerializer.Deserialize(File.ReadAllText(file + ".json"), typeof(T), jsonOptions);
                Normalize(asset, 0);
                asset.name = name;
            }
            else if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png"))
            {
                // Only the file's existence is checked; the image is never read, so the Sprite has
                // no texture or size, unlike Unity.
                asset = new Sprite { name = name };
            }
            if (asset != null)
            {
                loaded[key] = asset;
            }
            return (T)asset;
        }

        // A layout node: { "name", "components": [type names], "active": true, "children": [nodes] }.
        private static GameObject Build(JsonElement node, Transform parent, string defaultName)
        {
            JsonElement value;
            var go = new GameObject(node.TryGetProperty("name", out value) ? value.GetString() : defaultName, true);
            if (node.TryGetProperty("active", out value))
            {
                go.activeSelfField = value.GetBoolean();
            }
            if (parent != null)
            {
                Transform.Link(go.transform, parent);
            }
            if (node.TryGetProperty("components", out value))
            {
                foreach (JsonElement c in value.EnumerateArray())
                {
                    Type type = ComponentType(c.GetString());
                    if (type == null)
                    {
                        Debug.LogError("Resources layout: no component type named '" + c.GetString() + "' (object '" + go.name + "')");
                    }
                    else if (!typeof(Transform).IsAssignableFrom(type))
                    {
                        // The component gets only its constructor defaults, since a layout names
                        // types but holds no field values, where a Unity prefab restores every
                        // serialised field; Transform types are skipped because the object already
                        // has its RectTransform.
                        go.Attach((Component)Activator.CreateInstance(type, true));
                    }
                }
            }
            if (node.TryGetProperty("children", out value))
            {
                foreach (JsonElement child in value.EnumerateArray())
                {
                    Build(child, go.transform, "GameObject");
                }
            }
            return go;
        }

        // A Component subclass by simple (or full) name among the loaded assemblies: UnityEngine first, then UnityEngine.UI, then any.
        private static Type ComponentType(string name)
        {
            if (componentTypes.TryGetValue(name, out Type found))
            {
                return found;
            }
            var candidates = new List<Type>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                candidates.AddRange(types.Where(t => (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters));
            }
            found = candidates.OrderBy(t => t.Namespace == "UnityEngine" ? 0 : t.Namespace == "UnityEngine.UI" ? 1 : 2).FirstOrDefault();
            componentTypes[name] = found;
            return found;
        }

        private static readonly Dictionary<Type, FieldInfo[]> serializedFields = new Dictionary<Type, FieldInfo[]>();

        // As Unity serialises: null arrays and lists become empty, null strings "", null row objects new rows.
        private static void Normalize(object obj, int depth)
        {
            if (obj == null || depth > 10)
            {
                return;
            }
            Type type = obj.GetType();
            if (!serializedFields.TryGetValue(type, out FieldInfo[] fields))
            {
                fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly).ToArray();
                serializedFields[type] = fields;
            }
            foreach (FieldInfo f in fields)
            {
                Type ft = f.FieldType;
                object value = f.GetValue(obj);
                if (ft == typeof(string))
                {
                    if (value == null)
                    {
                        f.SetValue(obj, "");
                    }
                }
                else if (ft.IsArray || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    Type element = ft.IsArray ? ft.GetElementType() : ft.GetGenericArguments()[0];
                    if (value == null)
                    {
                        f.SetValue(obj, ft.IsArray ? Array.CreateInstance(element, 0) : Activator.CreateInstance(ft));
                    }
                    else if (IsRow(element))
                    {
                        foreach (object item in (IEnumerable)value)
                        {
                            Normalize(item, depth + 1);
                        }
                    }
                }
                else if (IsRow(ft))
                {
                    if (value == null && ft.GetConstructor(Type.EmptyTypes) != null)
                    {
                        value = Activator.CreateInstance(ft);
                        f.SetValue(obj, value);
                    }
                    Normalize(value, depth + 1);
                }
            }
        }

        private static bool IsRow(Type t)
        {
            return t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }
    }
}
