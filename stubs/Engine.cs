// Stand-in for the engine's player loop: it holds the scene, sends the lifecycle messages by
// name (Awake, Start, Update, LateUpdate, OnApplicationFocus, OnMouseDown, OnCollisionEnter2D,
// OnDisable, OnDestroy) and gives the host and the tests their calls: load, step a frame, focus,
// tap, quit and clear.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60;

        internal static List<GameObject> objects = new List<GameObject>();
        static bool loaded;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        /// <summary>Takes an object and its children out of the scene, to be used as a prefab.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var o in go.Hierarchy())
            {
                o.inScene = false;
                objects.Remove(o);
            }
            return go;
        }

        /// <summary>Sends Awake to every component of the scene, in creation order.</summary>
        public static void Load()
        {
            loaded = true;
            foreach (var go in objects.ToList())
            {
                Wake(go);
            }
        }

        /// <summary>Awakes the components of an active scene object and its children, once each.</summary>
        internal static void Wake(GameObject go)
        {
            if (!loaded || !go.inScene || !go.activeInHierarchy)
            {
                return;
            }
            foreach (var o in go.Hierarchy().ToList())
            {
                if (!o.activeInHierarchy)
                {
                    continue;
                }
                foreach (var c in o.components.ToList())
                {
                    if (!c.awoken)
                    {
                        c.awoken = true;
                        Send(c, "Awake");
                    }
                }
            }
        }

        static List<Component> Active()
        {
            return ActiveObjects().SelectMany(go => go.components).Where(c => c.awoken).ToList();
        }

        /// <summary>
        /// One frame: pending Starts, then physics, then Update and LateUpdate of every active
        /// component.
        /// </summary>
        public static void Step()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            List<Component> pending;
            while ((pending = Active().Where(c => !c.started).ToList()).Count > 0)
            {
                foreach (var c in pending)
                {
                    if (!c.started && c.gameObject.activeInHierarchy)
                    {
                        c.started = true;
                        Send(c, "Start");
                    }
                }
            }
            Physics2D.Simulate(Time.deltaTime);
            foreach (var c in Active().Where(c => c.started))
            {
                Send(c, "Update");
            }
            foreach (var c in Active().Where(c => c.started))
            {
                Send(c, "LateUpdate");
            }
        }

        public static void Focus(bool focus)
        {
            SendToAll("OnApplicationFocus", focus);
        }

        /// <summary>
        /// A frame in which a world object is touched: the pointer goes to its screen point and it
        /// gets OnMouseDown before the frame's updates.
        /// </summary>
        public static void Tap(GameObject go)
        {
            Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
            if (go.activeInHierarchy)
            {
                foreach (var c in go.components.ToList())
                {
                    Send(c, "OnMouseDown");
                }
            }
            Step();
        }

        /// <summary>The app quits: OnDisable, then OnDestroy, then the scene is gone.</summary>
        public static void Quit()
        {
            SendToAll("OnDisable");
            foreach (var c in objects.SelectMany(go => go.components).Where(c => c.awoken).ToList())
            {
                Send(c, "OnDestroy");
            }
            Clear();
        }

        /// <summary>Drops the scene and the player's state, for a fresh start.</summary>
        public static void Clear()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
            }
            objects = new List<GameObject>();
            loaded = false;
            Physics2D.Clear();
            Time.timeScale = 1;
            Input.mousePosition = Vector3.zero;
            PlayerPrefs.Reload();
        }

        /// <summary>The first scene object of that name, active or not.</summary>
        public static GameObject Find(string name)
        {
            return objects.FirstOrDefault(go => go.name == name);
        }

        /// <summary>Every active object of the scene, in creation order.</summary>
        public static IEnumerable<GameObject> ActiveObjects()
        {
            return objects.Where(go => go.activeInHierarchy).ToList();
        }

        static void SendToAll(string message, params object[] args)
        {
            foreach (var c in Active())
            {
                Send(c, message, args);
            }
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            if (!(c is MonoBehaviour))
            {
                return;
            }
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                }
                methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(c, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }
}
