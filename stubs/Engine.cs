// Stand-in for the Unity engine's player loop, the host's part of the engine stand-in: it holds
// the scene's objects, loads a scene by name from the builders the host registers, and runs one
// frame at a time (Start once, Update, coroutines, Destroy, then a level asked for in the frame).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static string next;
        internal static int frame;
        public static bool quit;

        // Drops the old objects and builds the new scene.
        public static void Load(string name)
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            Application.loadedLevelName = name;
            scenes[name]();
        }

        // Keeps a template out of the scene, for Instantiate to clone into it.
        public static GameObject Prefab(GameObject template)
        {
            objects.Remove(template);
            foreach (Transform child in template.transform.children) Prefab(child.gameObject);
            return template;
        }

        public static void Step()
        {
            frame++;
            Time.deltaTime = 1f / 30;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
                if (Running(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in live)
                if (Running(b)) Call(b, "Update");
            foreach (MonoBehaviour b in Behaviours())
            {
                int count = b.routines.Count;
                for (int i = 0; i < count; i++)
                    if (b.routines[i].Ready) b.routines[i].Advance();
                b.routines.RemoveAll(r => r.done);
            }
            foreach (Object o in destroying) Drop(o);
            destroying.Clear();
            Input.keys.Clear();
            Input.mouse = false;
            Input.touches = new Touch[0];
            if (next != null)
            {
                string level = next;
                next = null;
                Load(level);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static bool Running(MonoBehaviour b)
        {
            return b.enabled && b != null && b.gameObject.activeInHierarchy;
        }

        // Unity calls Start and Update though they are private.
        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, Members, null, Type.EmptyTypes, null);
            if (m != null) m.Invoke(b, null);
        }

        // The game destroys whole objects only, with their children.
        static void Drop(Object o)
        {
            GameObject go = (GameObject)o;
            go.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Drop(child.gameObject);
        }
    }
}
