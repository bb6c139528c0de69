// Stand-in for the game engine: the scene's objects, components and scripts, as the scripts use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything a scene holds.
    /// </summary>
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies original with its components, their field values and its children, and places the
        /// active copy at position and rotation under parent.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = Copy(original, parent, position - original.transform.position);
            copy.name += "(Clone)";
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            return copy;
        }

        // The copy and its children stand shifted by shift from the original's places.
        static GameObject Copy(GameObject original, Transform parent, Vector3 shift)
        {
            var copy = new GameObject(original.name) { layer = original.layer, activeSelf = original.activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.position = original.transform.position + shift;
            copy.transform.rotation = original.transform.rotation;
            foreach (var component in original.components)
            {
                Component clone = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(clone, field.GetValue(component));
                }
            }
            foreach (var child in original.transform.children.ToList())
                Copy(child.gameObject, copy.transform, shift);
            return copy;
        }

        /// <summary>
        /// Takes the object and its children out of the scene at the end of the frame.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Engine.destroyed.Add(obj);
        }
    }

    /// <summary>
    /// An object of the scene, holding a transform and components.
    /// </summary>
    public class GameObject : Object
    {
        public int layer;
        public readonly Transform transform;
        internal bool activeSelf = true;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        internal bool live => activeSelf && Engine.objects.Contains(this) && (transform.parent == null || transform.parent.gameObject.live);

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        /// <summary>
        /// The object's own components of type T, then its children's.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            return GetComponents<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Position and rotation in world space, and the children that are destroyed with the object;
    /// a child does not follow its parent's moves.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal Transform parent;
        internal readonly List<Transform> children = new();

        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        internal void SetParent(Transform value)
        {
            parent?.children.Remove(this);
            parent = value;
            parent?.children.Add(this);
        }
    }

    /// <summary>
    /// A component that can be switched off.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// A script: the engine sends its private methods Start, FixedUpdate, Update and the contact
    /// messages by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }

    /// <summary>
    /// What a coroutine yields to wait.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
