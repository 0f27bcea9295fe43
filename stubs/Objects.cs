// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Transform):
// a scene of game objects in creation order, their components, hierarchy and active state.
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

        public virtual string name { get; set; }

        // As in the engine, an object that is destroyed compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (a is null)
            {
                return b.destroyed;
            }
            if (b is null)
            {
                return a.destroyed;
            }
            return false;
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static GameObject Instantiate(GameObject original)
        {
            return original.Clone(null);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return original.Clone(parent);
        }

        /// <summary>The first component of the type on an active object of the scene.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.ActiveObjects().SelectMany(go => go.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool inScene;

        public string tag = "Untagged";

        public Transform transform { get; private set; }

        /// <summary>Passing typeof(RectTransform) gives a UI object, as in the engine.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.Register(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            // Deactivating only clears the flag here, with no OnDisable call as in Unity.
            active = value;
            if (value)
            {
                Engine.Wake(this);
            }
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T GetComponent<T>() where T : class
        {
            foreach (var c in components)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component
        {
            var c = Activator.CreateInstance<T>();
            c.gameObject = this;
            // Like the engine's serializer, a new component holds empty lists rather than null ones.
            foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) && f.GetValue(c) == null)
                {
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
            }
            components.Add(c);
            Engine.Wake(this);
            return c;
        }

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (var child in transform.children)
            {
                foreach (var go in child.gameObject.Hierarchy())
                {
                    yield return go;
                }
            }
        }

        /// <summary>
        /// Copies the whole hierarchy. References that pointed inside the original point to the
        /// copies; lists are copied; other references stay shared, and what the serializer would
        /// not copy (delegates, events, dictionaries) keeps the new component's own value.
        /// </summary>
        internal GameObject Clone(Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var originals = Hierarchy().ToList();
            foreach (var original in originals)
            {
                var isUi = original.transform is RectTransform;
                var copy = isUi ? new GameObject(original.name, typeof(RectTransform)) : new GameObject(original.name);
                copy.active = original.active;
                copy.tag = original.tag;
                copy.transform.position = original.transform.position;
                copy.transform.rotation = original.transform.rotation;
                if (isUi)
                {
                    ((RectTransform)copy.transform).localScale = ((RectTransform)original.transform).localScale;
                }
                if (original.transform.parent != null && map.TryGetValue(original.transform.parent, out var p))
                {
                    copy.transform.parent = (Transform)p;
                }
                map[original] = copy;
                map[original.transform] = copy.transform;
                foreach (var c in original.components.Skip(1))
                {
                    var cc = (Component)Activator.CreateInstance(c.GetType());
                    cc.gameObject = copy;
                    copy.components.Add(cc);
                    map[c] = cc;
                }
            }
            foreach (var pair in map.Where(pair => pair.Key is Component && !(pair.Key is Transform)))
            {
                for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    // Private fields are copied too, where Unity copies a private field only when
                    // it is marked for serialization.
                    foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        if (Copyable(f.FieldType))
                        {
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                        }
                    }
                }
            }
            var root = (GameObject)map[this];
            root.name = name + "(Clone)";
            // The parent setter keeps the world position, so the copy stays where the original is;
            // Unity's Instantiate with a parent keeps the original's local position, placing the
            // copy relative to the new parent.
            root.transform.parent = parent;
            Engine.Wake(root);
            return root;
        }

        static bool Copyable(Type t)
        {
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out var copy) ? copy : o;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        private Vector3 offset;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>World position; a child keeps its offset from its parent, so it moves with it.</summary>
        public Vector3 position
        {
            // Neither the parent's rotation nor any scale turns or stretches the offset here, as
            // it would in Unity.
            get { return parentTransform == null ? offset : parentTransform.position + offset; }
            set { offset = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// The rotation is the object's own and does not follow its parent's, unlike Unity, where a
        /// child turns with its parent.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        /// <summary>A child by name, or a path of names such as "A/B".</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Only a UI transform has a scale here, though every Transform in Unity has localScale.
        /// </summary>
        public Vector3 localScale = Vector3.one;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }
}
