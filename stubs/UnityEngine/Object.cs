// Stand-in for Unity's objects: GameObject, its components and its transform tree.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Object, this class does not overload ==, so an object passed to Destroy still
    /// compares unequal to null.
    /// </summary>
    public class Object
    {
        public string name { get; set; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // The clone keeps the original's name, unlike Unity, which appends (Clone) to it.
            var copy = (original as GameObject ?? (original as Component).gameObject).Clone(map);
            // A field that points into the original's tree points into the clone's.
            foreach (var c in map.Values.OfType<MonoBehaviour>())
            {
                foreach (var f in c.GetType().GetFields(Engine.Fields))
                {
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped))
                        f.SetValue(c, mapped);
                }
            }
            copy.transform.SetParent(parent, false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // The clone is always made active here, while Unity keeps the active state of the
            // original.
            copy.active = true;
            return (T)map[original];
        }

        public static void Destroy(Object obj) => Engine.Doomed.Add(obj);

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? (target as Component).gameObject).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        internal Object Copy() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        public int layer;
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value) => active = value;

        internal GameObject Clone(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { layer = layer, active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (var c in components.Skip(1))
            {
                var k = (Component)c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
            }
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (var child in transform.children)
                child.gameObject.Clone(map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        // Every caller keeps the local position and rotation.
        public void SetParent(Transform p, bool worldPositionStays)
        {
            // worldPositionStays is ignored, so local position and rotation are kept even when it
            // is true, unlike Unity, which then changes them to keep the world pose.
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : parent.rotation.Inverse * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : parent.rotation.Inverse * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Vector3 forward => rotation * Vector3.forward;

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            if (relativeTo == Space.Self)
                localRotation = localRotation * q;
            else
                rotation = q * rotation;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
        }
    }
}
