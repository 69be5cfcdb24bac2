// Stand-in of the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour). Nothing is rendered; Instantiate, Destroy, Find and messages keep Unity's
// semantics for the game's scripts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null and is false as a bool, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !Gone(o); }

        static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, Quaternion.identity); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, position, rotation);
        }

        // Removes the object at the end of the frame, or t seconds of game time later.
        public static void Destroy(Object obj, float t = 0)
        {
            if (obj != null)
            {
                Player.Destroy(obj, t);
            }
        }

        // Clones the whole hierarchy; references into it are pointed at the clone's own objects,
        // the others (prefabs, scene objects) stay. The clone joins the scene and is awakened.
        static Object Clone(Object original, Vector3? position, Quaternion rotation)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(source.transform, null, map).gameObject;
            root.name = source.name + "(Clone)";
            foreach (Object copy in map.Values)
            {
                if (copy is Component component && !(copy is Transform))
                {
                    Repoint(component, map);
                }
            }
            if (position.HasValue)
            {
                root.transform.position = position.Value;
                root.transform.rotation = rotation;
            }
            Player.Join(root);
            return map[original];
        }

        static Transform CopyTree(Transform source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.gameObject.name, false) { tag = source.gameObject.tag };
            Transform t = go.transform;
            map[source.gameObject] = go;
            map[source] = t;
            t.localPosition = source.localPosition;
            t.localRotation = source.localRotation;
            t.localScale = source.localScale;
            t.Attach(parent);
            foreach (Component component in source.gameObject.components)
            {
                if (!(component is Transform))
                {
                    var copy = (Component)component.MemberwiseClone();
                    copy.gameObject = go;
                    go.components.Add(copy);
                    map[component] = copy;
                }
            }
            foreach (Transform child in source.children)
            {
                CopyTree(child, t, map);
            }
            return t;
        }

        static void Repoint(Component component, Dictionary<Object, Object> map)
        {
            for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object o && map.TryGetValue(o, out Object mine))
                    {
                        field.SetValue(component, mine);
                    }
                    else if (value is Array array)
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m))
                            {
                                copy.SetValue(m, i);
                            }
                        }
                        field.SetValue(component, copy);
                    }
                }
            }
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool live;
        public string tag = "Untagged";

        public Transform transform { get; }

        public GameObject gameObject { get { return this; } }

        // Made while the player builds prefabs, the object stays outside the scene.
        public GameObject(string name) : this(name, !Player.makingPrefabs) { }

        internal GameObject(string name, bool join)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (join)
            {
                Player.Join(this);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)(object)c).ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (live)
            {
                Player.Register(c);
            }
            return c;
        }

        // Calls the method on every script of the object, with the value where it takes one.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed)
                {
                    Player.Send(b, methodName, value);
                }
            }
        }

        /// <summary>
        /// Matches the whole name only, among live objects. Unity also reads a name containing '/'
        /// as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Player.Live().Find(go => go.name == name); }

        /// <summary>
        /// An unknown tag simply finds nothing here, unlike Unity, which throws for a tag not
        /// defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Player.Live().Find(go => go.tag == tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return Player.Live().FindAll(go => go.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        /// <summary>
        /// Only the getter is overridden. Setting name on a component stores the inherited value
        /// that this getter ignores, so the object keeps its name; in Unity that assignment renames
        /// the GameObject.
        /// </summary>
        public override string name { get { return gameObject.name; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }
    }
}
