// Stand-in for the Unity engine: objects, components and the messages the engine sends them by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Components live in their GameObject's list and reach the engine by name through Engine.Send.
    /// A new GameObject joins the engine's scene at once, and once marked gone it and its
    /// components test false and equal null.
    /// </summary>
    public class Object
    {
        public string name;
        internal virtual bool Alive => true;

        // Like the engine's, an object that is null or destroyed tests false and compares equal to null.
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && obj.Alive;
        public static bool operator ==(Object a, Object b) => (bool)a || (bool)b ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.scene.Where(obj => obj).SelectMany(obj => obj.components).OfType<T>().ToArray();

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

        public static void DontDestroyOnLoad(Object target) =>
            ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        /// <summary>
        /// Unlike Unity, the rotation is ignored and each component is a shallow field copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject prefab = (GameObject)original, copy = new GameObject(prefab.name + "(Clone)");
            copy.transform.position = position;
            foreach (Component part in prefab.components.Where(part => !(part is Transform)))
                copy.Attach((Component)part.MemberwiseClone());
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool gone, kept;
        internal override bool Alive => !gone;
        public Transform transform;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        internal T Attach<T>(T part) where T : Component
        {
            part.gameObject = this;
            if (part is Transform replacement)
            {
                components.Remove(transform);
                transform = replacement;
            }
            components.Add(part);
            Engine.Send(part, "Awake");
            return part;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool Alive => gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs to its first yield now, like the engine's.
        public void StartCoroutine(string methodName) =>
            Engine.Resume(this, (IEnumerator)GetType().GetMethod(methodName, Engine.AnyMethod).Invoke(this, null));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
    }

    public class RectTransform : Transform
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    // The host adds the required parts itself.
    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type first, Type second)
        {
        }
    }
}
