// Stand-in for the Unity engine's Resources, TextAsset, serialization and Instantiate: own code
// written from the game's callers. Assets are JSON files (see Resources.Load).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using LitJson;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>
        /// Reads Resources/&lt;path&gt;.json beside the program: {"scriptableObject":"Type.Name",
        /// "fields":{..}} gives that asset; an object with "name", "components" or "children" a
        /// prefab (outside the scene; Instantiate makes live copies); anything else its text. The
        /// same path gives the same object until Host.Reset; no file gives null.
        /// </summary>
        public static Object Load(string path)
        {
            Object asset;
            if (cache.TryGetValue(path, out asset))
            {
                return asset;
            }
            string text = ReadText(path);
            if (text == null)
            {
                return null;
            }
            JsonData json = JsonMapper.ToObject(text);
            if (json.IsObject && json.ContainsKey("scriptableObject"))
            {
                ScriptableObject so = ScriptableObject.CreateInstance(Serializer.FindType((string)json["scriptableObject"]));
                so.name = Path.GetFileName(path);
                cache[path] = so;
                if (json.ContainsKey("fields"))
                {
                    Serializer.Fill(so, json["fields"], null);
                }
                Serializer.FillDefaults(so, 0);
                asset = so;
            }
            else if (json.IsObject && (json.ContainsKey("name") || json.ContainsKey("components") || json.ContainsKey("children")))
            {
                asset = Serializer.BuildPrefab(json);
                cache[path] = asset;
            }
            else
            {
                asset = new TextAsset(text);
                cache[path] = asset;
            }
            return asset;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>
        /// A TextAsset is the file's raw text whatever it holds; a component type gives that
        /// component of the prefab's root.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(TextAsset))
            {
                Object text;
                if (!cache.TryGetValue("text:" + path, out text))
                {
                    string raw = ReadText(path);
                    if (raw == null)
                    {
                        return null;
                    }
                    text = new TextAsset(raw);
                    cache["text:" + path] = text;
                }
                return text;
            }
            Object asset = Load(path);
            if (asset is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return ((GameObject)asset).GetComponent(systemTypeInstance);
            }
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        private static string ReadText(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }
    }

    /// <summary>
    /// Unity's serialization rules: public instance fields not [NonSerialized] and non-public ones
    /// with [SerializeField], of serializable types (primitives, strings, enums, the math structs,
    /// UnityEngine.Object references, [Serializable] classes and structs, and arrays and Lists of
    /// these); properties, readonly fields and Dictionaries are never serialized.
    /// </summary>
    internal static class Serializer
    {
        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        /// <summary>
        /// Only these math structs count as serializable here. Unity also serializes others, such
        /// as Vector4, Bounds, Vector2Int, AnimationCurve and Gradient.
        /// </summary>
        private static readonly HashSet<Type> vectors = new HashSet<Type>
        {
            typeof(Vector2), typeof(Vector3), typeof(Quaternion), typeof(Color), typeof(Color32), typeof(Rect),
        };
        /// <summary>
        /// Art: any string gives a blank placeholder of the type, named by the string.
        /// </summary>
        private static readonly HashSet<Type> placeholders = new HashSet<Type>
        {
            typeof(Sprite), typeof(Font),
        };
        /// <summary>
        /// Nested serializable objects are filled and copied only down to this depth, and any
        /// deeper ones are left null. Unity allows such nesting to ten levels.
        /// </summary>
        private const int MaxDepth = 7;

        internal static Type FindType(string fullName)
        {
            Type type;
            if (!typeCache.TryGetValue(fullName, out type))
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = assembly.GetType(fullName);
                    if (type != null)
                    {
                        break;
                    }
                }
                if (type == null)
                {
                    throw new ArgumentException("Unknown type in asset: " + fullName);
                }
                typeCache[fullName] = type;
            }
            return type;
        }

        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] fields;
            if (!fieldCache.TryGetValue(type, out fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    int at = 0;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType))
                        {
                            list.Insert(at++, f);
                        }
                    }
                }
                fields = list.ToArray();
                fieldCache[type] = fields;
            }
            return fields;
        }

        private static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || vectors.Contains(t) || t == typeof(LayerMask) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            Type element = ElementType(t);
            if (element != null)
            {
                return ElementType(element) == null && Serializable(element);
            }
            return Composite(t);
        }

        /// <summary>
        /// A [Serializable] class or struct of the game's or the engine's own.
        /// </summary>
        private static bool Composite(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !t.IsPrimitive && !t.IsEnum && t.Assembly != typeof(object).Assembly
                && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t) && !vectors.Contains(t) && t != typeof(LayerMask);
        }

        private static Type ElementType(Type t)
        {
            if (t.IsArray)
            {
                return t.GetElementType();
            }
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        private static object New(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(t, true);
            }
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        private static IList NewCollection(Type t, int count)
        {
            return t.IsArray ? (IList)Array.CreateInstance(t.GetElementType(), count) : (IList)Activator.CreateInstance(t);
        }

        /// <summary>
        /// As Unity leaves them after loading: serialized strings, arrays, Lists and nested
        /// serializable objects are never null (strings are empty).
        /// </summary>
        internal static void FillDefaults(object target, int depth)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(target);
                if (value == null)
                {
                    if (t == typeof(string))
                    {
                        f.SetValue(target, string.Empty);
                    }
                    else if (ElementType(t) != null)
                    {
                        f.SetValue(target, NewCollection(t, 0));
                    }
                    else if (Composite(t) && depth < MaxDepth)
                    {
                        value = New(t);
                        FillDefaults(value, depth + 1);
                        f.SetValue(target, value);
                    }
                }
                else if (Composite(t) && !t.IsValueType && depth < MaxDepth)
                {
                    FillDefaults(value, depth + 1);
                }
                else if (ElementType(t) != null && Composite(ElementType(t)) && !ElementType(t).IsValueType && depth < MaxDepth)
                {
                    foreach (object item in (IList)value)
                    {
                        if (item != null)
                        {
                            FillDefaults(item, depth + 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the serialized fields named in the JSON object; root is the prefab for "@path".
        /// </summary>
        internal static void Fill(object target, JsonData fields, GameObject root)
        {
            FieldInfo[] known = Fields(target.GetType());
            foreach (string key in fields.Keys)
            {
                FieldInfo f = Array.Find(known, k => k.Name == key);
                if (f == null)
                {
                    // A key that matches no serialized field stops the load with an exception.
                    // Unity instead drops serialized data that no field matches.
                    throw new ArgumentException("No serialized field " + key + " on " + target.GetType().FullName);
                }
                f.SetValue(target, Read(fields[key], f.FieldType, root));
            }
        }

        private static object Read(JsonData json, Type t, GameObject root)
        {
            if (json == null)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            if (t == typeof(string))
            {
                return json.IsString ? (string)json : json.ToJson();
            }
            if (t == typeof(bool))
            {
                return (bool)json;
            }
            if (t.IsEnum)
            {
                return json.IsString ? Enum.Parse(t, (string)json) : Enum.ToObject(t, (long)Number(json));
            }
            if (t.IsPrimitive)
            {
                return Convert.ChangeType(Number(json), t);
            }
            if (t == typeof(LayerMask))
            {
                return (LayerMask)(int)Number(json);
            }
            if (vectors.Contains(t))
            {
                float[] v = new float[4];
                for (int i = 0; i < json.Count; i++)
                {
                    v[i] = (float)Number(json[i]);
                }
                if (t == typeof(Vector2)) return new Vector2(v[0], v[1]);
                if (t == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
                if (t == typeof(Quaternion)) return new Quaternion(v[0], v[1], v[2], v[3]);
                if (t == typeof(Rect)) return new Rect(v[0], v[1], v[2], v[3]);
                if (t == typeof(Color32)) return new Color32((byte)v[0], (byte)v[1], (byte)v[2], json.Count > 3 ? (byte)v[3] : (byte)255);
                return new Color(v[0], v[1], v[2], json.Count > 3 ? v[3] : 1);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return json.IsString ? Reference((string)json, t, root) : null;
            }
            Type element = ElementType(t);
            if (element != null)
            {
                IList list = NewCollection(t, t.IsArray ? json.Count : 0);
                for (int i = 0; i < json.Count; i++)
                {
                    object item = Read(json[i], element, root);
                    if (t.IsArray)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                return list;
            }
            object composite = New(t);
            Fill(composite, json, root);
            return composite;
        }

        private static double Number(JsonData json)
        {
            return json.IsInt ? (int)json : json.IsLong ? (long)json : (double)json;
        }

        /// <summary>
        /// "@a/b" is the object at that path under the prefab's root ("@" the root itself), "$path"
        /// the asset Resources.Load(path); either gives its GameObject, Transform or the component of
        /// the field's type.
        /// </summary>
        private static Object Reference(string value, Type t, GameObject root)
        {
            if (placeholders.Contains(t))
            {
                Object art = (Object)Activator.CreateInstance(t, true);
                art.name = value;
                return art;
            }
            Object found;
            if (value.StartsWith("@"))
            {
                Transform at = value.Length == 1 ? root.transform : root.transform.Find(value.Substring(1));
                if ((object)at == null)
                {
                    throw new ArgumentException("No object at " + value + " in prefab " + root.name);
                }
                found = at.gameObject;
            }
            else if (value.StartsWith("$"))
            {
                found = Resources.Load(value.Substring(1));
            }
            else
            {
                return null;
            }
            GameObject go = found as GameObject;
            if ((object)go != null && t != typeof(GameObject) && t != typeof(Object))
            {
                return go.GetComponent(t);
            }
            return found;
        }

        internal static GameObject BuildPrefab(JsonData json)
        {
            List<KeyValuePair<Component, JsonData>> pending = new List<KeyValuePair<Component, JsonData>>();
            Host.buildingAsset++;
            GameObject root;
            try
            {
                root = Build(json, null, pending);
            }
            finally
            {
                Host.buildingAsset--;
            }
            foreach (KeyValuePair<Component, JsonData> p in pending)
            {
                if (p.Value != null)
                {
                    Fill(p.Key, p.Value, root);
                }
                FillDefaults(p.Key, 0);
            }
            return root;
        }

        private static GameObject Build(JsonData json, Transform parent, List<KeyValuePair<Component, JsonData>> pending)
        {
            GameObject go = new GameObject(json.ContainsKey("name") ? (string)json["name"] : "GameObject");
            go.transform.SetParent(parent, false);
            if (json.ContainsKey("tag")) go.tag = (string)json["tag"];
            if (json.ContainsKey("layer")) go.layer = (int)json["layer"];
            if (json.ContainsKey("active")) go.SetActive((bool)json["active"]);
            if (json.ContainsKey("position")) go.transform.localPosition = (Vector3)Read(json["position"], typeof(Vector3), null);
            if (json.ContainsKey("scale")) go.transform.localScale = (Vector3)Read(json["scale"], typeof(Vector3), null);
            if (json.ContainsKey("rotation")) go.transform.localRotation = Quaternion.Euler((Vector3)Read(json["rotation"], typeof(Vector3), null));
            if (json.ContainsKey("components"))
            {
                foreach (JsonData entry in (IList)json["components"])
                {
                    Type type = FindType((string)entry["type"]);
                    if (type == typeof(Transform))
                    {
                        continue;
                    }
                    Component c = go.AddComponent(type);
                    if (c is Behaviour && entry.ContainsKey("enabled"))
                    {
                        ((Behaviour)c).enabledValue = (bool)entry["enabled"];
                    }
                    pending.Add(new KeyValuePair<Component, JsonData>(c, entry.ContainsKey("fields") ? entry["fields"] : null));
                }
            }
            if (json.ContainsKey("children"))
            {
                foreach (JsonData child in (IList)json["children"])
                {
                    Build(child, go.transform, pending);
                }
            }
            return go;
        }

        /// <summary>
        /// Instantiate: a deep copy of a GameObject's hierarchy (or of a component's object, giving
        /// the copied component), with serialized fields copied and references into the copied
        /// hierarchy pointing at the copies; Awake and OnEnable run once the copy is complete.
        /// </summary>
        internal static Object Clone(Object original, Transform parent, Vector3? position = null, Quaternion rotation = default(Quaternion))
        {
            // Only a GameObject or a Component can be copied here. Any other Object, such as a
            // ScriptableObject, fails this cast, while Unity's Instantiate copies it.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy;
            Host.suppress++;
            try
            {
                copy = CloneObject(source, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        CopyFields(pair.Key, pair.Value, map, 0);
                    }
                }
                copy.name = source.name + "(Clone)";
                copy.transform.SetParent(parent, false);
                if (position.HasValue)
                {
                    copy.transform.position = position.Value;
                    copy.transform.rotation = rotation;
                }
            }
            finally
            {
                Host.suppress--;
            }
            Host.RefreshTree(copy);
            return map[original];
        }

        private static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component made = copy.AddComponent(c.GetType());
                if (c is Behaviour)
                {
                    ((Behaviour)made).enabledValue = ((Behaviour)c).enabledValue;
                }
                map[c] = made;
            }
            foreach (Transform child in source.transform.children)
            {
                CloneObject(child.go, map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
            {
                f.SetValue(target, Copy(f.GetValue(source), f.FieldType, map, depth));
            }
        }

        private static object Copy(object value, Type t, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || t.IsPrimitive || t.IsEnum || t == typeof(string) || vectors.Contains(t) || t == typeof(LayerMask))
            {
                return value;
            }
            Object o = value as Object;
            if ((object)o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type element = ElementType(t);
            if (element != null)
            {
                IList source = (IList)value;
                IList list = NewCollection(t, t.IsArray ? source.Count : 0);
                for (int i = 0; i < source.Count; i++)
                {
                    object item = Copy(source[i], element, map, depth);
                    if (t.IsArray)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                return list;
            }
            if (depth >= MaxDepth)
            {
                return null;
            }
            object copy = New(t);
            CopyFields(value, copy, map, depth + 1);
            return copy;
        }
    }
}
