// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, ScriptableObject) and its inspector attributes: own code written from the game's
// callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object compares equal to null and converts to false, as in Unity.
    /// </summary>
    public class Object
    {
        private static int nextId;
        internal readonly int instanceId = ++nextId;
        internal bool destroyed;
        private string objectName;

        public string name
        {
            get
            {
                Component c = this as Component;
                return (object)c != null ? c.gameObject.name : objectName;
            }
            set
            {
                Component c = this as Component;
                if ((object)c != null)
                {
                    c.gameObject.name = value;
                }
                else
                {
                    objectName = value;
                }
            }
        }

        public int GetInstanceID() { return instanceId; }

        internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a), bNull = IsNull(b);
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return (other == null || other is Object) && this == (Object)other; }

        public override int GetHashCode() { return instanceId; }

        /// <summary>
        /// Takes effect at the end of the frame (after t seconds of game time when given); outside a
        /// frame (a click between frames), at the end of the next one.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f) { Host.Destroy(obj, t); }

        public static void DestroyImmediate(Object obj) { Host.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.dontDestroy = true;
        }

        public static Object Instantiate(Object original) { return Serializer.Clone(original, null); }

        /// <summary>
        /// The copy keeps the original's local position, rotation and scale under the parent.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent) { return Serializer.Clone(original, parent); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Serializer.Clone(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        /// <summary>
        /// A prefab loaded by Resources: outside the scene, never sent messages.
        /// </summary>
        internal readonly bool isAsset;
        internal bool dontDestroy;
        private bool active = true;
        private readonly Transform transformValue;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Host.buildingAsset > 0;
            transformValue = new Transform();
            transformValue.go = this;
            components.Add(transformValue);
            if (!isAsset)
            {
                Host.objects.Add(this);
            }
        }

        public Transform transform { get { return transformValue; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy { get { return !isAsset && !destroyed && InTree; } }

        /// <summary>
        /// Active itself and under active parents, whether or not in the scene.
        /// </summary>
        internal bool InTree { get { return active && ((object)transformValue.parentT == null || transformValue.parentT.go.InTree); } }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            Host.RefreshTree(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// Awake and OnEnable run at once on an active object; Start before its first Update.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            Serializer.FillDefaults(c, 0);
            Host.Register(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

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

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            List<T> found = Collect<T>(includeInactive);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Collect<T>(includeInactive).ToArray(); }

        public T GetComponentInParent<T>()
        {
            for (Transform p = transformValue; (object)p != null; p = p.parentT)
            {
                Component c = p.go.GetComponent(typeof(T));
                if ((object)c != null)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        private List<T> Collect<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found;
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !InTree)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in transformValue.children)
            {
                child.go.Collect(found, includeInactive);
            }
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Host.objects)
            {
                if (go.tag == tag && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go.transform; } }

        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public Component GetComponent(Type type) { return go.GetComponent(type); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledValue = true;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                MonoBehaviour m = this as MonoBehaviour;
                if ((object)m != null)
                {
                    Host.Refresh(m);
                }
            }
        }
    }

    /// <summary>
    /// Messages (Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy,
    /// OnTriggerEnter2D) are found by name, private ones and those of base classes included.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        /// <summary>
        /// OnEnable has run and OnDisable not since: enabled on an active object.
        /// </summary>
        internal bool live;

        /// <summary>
        /// Runs the routine to its first yield at once; null (with an error) on an inactive object.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }

        public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, routine); }

        public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(this, routine); }

        public void StopAllCoroutines() { Host.StopCoroutines(this, null); }

        /// <summary>
        /// Calls the named method after time seconds of game time, even if the object is disabled
        /// meanwhile; destroying the behaviour cancels it.
        /// </summary>
        public void Invoke(string methodName, float time) { Host.AddTimer(this, methodName, time); }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = string.Empty;
            Serializer.FillDefaults(so, 0);
            return so;
        }
    }

    public abstract class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute(float height) { }
    }

    public class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }

    /// <summary>
    /// Makes a non-public field serialized: filled from asset JSON and copied by Instantiate.
    /// </summary>
    public class SerializeField : Attribute { }

    public class DisallowMultipleComponent : Attribute { }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
