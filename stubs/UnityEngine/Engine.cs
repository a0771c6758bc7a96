// Stand-in for the Unity player's loop and scene loading: the host registers each scene's builder
// and plays frames; messages, deferred Destroy and trigger boxes run here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene;
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Object> Doomed = new List<Object>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        public static void LoadScene(string name)
        {
            foreach (var go in Objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                Remove(go);
            Scene = name;
            Scenes[name]();
        }

        public static void Frame()
        {
            var live = Object.FindObjectsOfType<MonoBehaviour>().ToList();
            // Awake and OnEnable come at the next Frame, not at creation or Instantiate as in
            // Unity.
            foreach (var b in live.Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
                Send(b, "OnEnable");
            }
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            live.ForEach(b => Send(b, "Update"));
            Triggers();
            live.ForEach(b => Send(b, "LateUpdate"));
            foreach (var o in Doomed.ToList())
            {
                if (o is GameObject go)
                    Remove(go);
                else if (o is Component c && c.gameObject.components.Remove(c) && c is MonoBehaviour b && b.awoken)
                    Send(b, "OnDisable");
            }
            Doomed.Clear();
        }

        static void Triggers()
        {
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            var boxes = Object.FindObjectsOfType<BoxCollider>();
            foreach (var t in boxes.Where(b => b.isTrigger))
            {
                foreach (var other in boxes)
                {
                    if (Root(other.transform) != Root(t.transform) && t.Overlaps(other))
                        now.Add((t, other));
                }
            }
            // Trigger messages here need no Rigidbody and go only to the trigger's object, while
            // Unity also sends them to the other collider's object.
            foreach (var (t, other) in now.Except(touching))
                SendAll(t.gameObject, "OnTriggerEnter", other);
            foreach (var (t, other) in touching.Except(now).Where(p => p.Item1.gameObject.activeInHierarchy))
                SendAll(t.gameObject, "OnTriggerExit", other);
            touching = now;
        }

        static Transform Root(Transform t) => t.parent == null ? t : Root(t.parent);

        static void Remove(GameObject go)
        {
            foreach (var child in go.transform.children.ToList())
                Remove(child.gameObject);
            SendAll(go, "OnDisable");
            go.active = false;
            go.transform.SetParent(null, false);
            Objects.Remove(go);
        }

        static void SendAll(GameObject go, string message, params object[] args)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken).ToList())
                Send(b, message, args);
        }

        // The most derived declaration is called, private or not; an exception is printed and the frame goes on.
        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!b.gameObject.activeInHierarchy)
                return;
            for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(message, Fields | BindingFlags.DeclaredOnly);
                if (m == null)
                    continue;
                try
                {
                    m.Invoke(b, args);
                }
                catch (TargetInvocationException e)
                {
                    Console.WriteLine(e.GetBaseException());
                }
                return;
            }
        }
    }
}
