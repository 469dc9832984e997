// Stand-in for the Unity engine, which does not run here: only the members that src/ and the
// start program in example/ use. It keeps the scene's live GameObjects and calls scripts by name
// as Unity does; it draws nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Clones a GameObject with its components and children.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)((GameObject)(Object)original).Clone(original.name + "(Clone)");
        }
    }

    public class GameObject : Object
    {
        /// <summary>The live objects of the scene, in the order they were made.</summary>
        public static readonly List<GameObject> All = new List<GameObject>();

        private readonly List<Component> components = new List<Component>();
        private readonly List<GameObject> children = new List<GameObject>();

        public GameObject(string name)
        {
            this.name = name;
            All.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public GameObject parent { get; private set; }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public void AddChild(GameObject child)
        {
            children.Add(child);
            child.parent = this;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < children.Count; i++)
            {
                found = children[i].GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>Calls the named method, public or private, on each script of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                if (component is MonoBehaviour)
                {
                    MethodInfo method = component.GetType().GetMethod(methodName,
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                    method?.Invoke(component, null);
                }
            }
        }

        internal GameObject Clone(string cloneName)
        {
            GameObject clone = new GameObject(cloneName) { activeSelf = activeSelf };
            foreach (Component component in components)
            {
                clone.components.Add(component.CloneFor(clone));
            }
            foreach (GameObject child in children)
            {
                clone.AddChild(child.Clone(child.name));
            }
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CloneFor(GameObject owner)
        {
            Component clone = (Component)MemberwiseClone();
            clone.gameObject = owner;
            return clone;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    /// <summary>Plays nothing: there is no renderer here.</summary>
    public class Animation : Component
    {
        public void Play(string animation)
        {
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity = new Quaternion();
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>A float from min to max, both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * (random.Next(0x1000001) / (float)0x1000000);
        }

        /// <summary>An int from min up to, but not including, max.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Time
    {
        /// <summary>Seconds of the current frame, set by the program that runs the frames.</summary>
        public static float deltaTime;
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("open URL " + url);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public bool interactable = true;
    }
}
