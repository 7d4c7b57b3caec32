// Stand-in for the engine's game objects and transforms: only what the scripts and example/ call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public int layer;
        public Transform transform;
        List<Component> components = new List<Component>();

        public GameObject()
        {
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Calls the named method, private or public, on every component that has one.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                // A message that no component takes is silently dropped here, while Unity's
                // default logs an error.
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);

        Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 position
        {
            // Parent scale is ignored here, while Unity scales localPosition by the parent's
            // scale.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Quaternion r = parent.rotation;
                localPosition = new Quaternion(-r.x, -r.y, -r.z, r.w) * (value - parent.position);
            }
        }

        // Degrees about the transform's own axes.
        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }
}
