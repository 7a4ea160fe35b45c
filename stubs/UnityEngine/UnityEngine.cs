// Stands in for the Unity engine, which cannot run here: only what the scripts, the start and the tests
// call, under Unity's names and meaning.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();

        public string name;

        public static GameObject Instantiate(GameObject original)
        {
            var clone = new GameObject(original.name + "(Clone)");
            clone.Components.Clear();
            foreach (var component in original.Components)
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.Components.Add(copy);
            }
            clone.SendMessage("Awake");
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Removes the object from the scene at once, where Unity waits for the end of the
            // frame; a component passed here stays, where Unity would remove it.
            Scene.Remove(obj as GameObject);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Scene.SelectMany(g => g.Components.Prepend<Object>(g)).OfType<T>().ToArray();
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
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Scene.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => GetComponent<Transform>();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            Components.Add(component);
            Send(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName)
        {
            foreach (var component in Components)
            {
                Send(component, methodName);
            }
        }

        private static void Send(Component component, string methodName)
        {
            // A message that no component answers passes silently here, while Unity's SendMessage
            // by default logs an error.
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent;

        public Transform Find(string name)
        {
            return FindObjectsOfType<GameObject>().FirstOrDefault(g => g.transform.parent == this && g.name == name)?.transform;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;

        public static float Cos(float f) => MathF.Cos(f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Random
    {
        private static System.Random Generator = new System.Random();

        public static void InitState(int seed) => Generator = new System.Random(seed);
        /// <summary>
        /// Never returns max, unlike Unity, whose float Range can return either end.
        /// </summary>
        public static float Range(float min, float max) => min + (float)Generator.NextDouble() * (max - min);
        public static int Range(int min, int max) => Generator.Next(min, max);
    }

    public static class Time
    {
        // The frame step; settable here, as no engine measures it.
        public static float deltaTime = 0.02f;
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        public static Object Load(string path) => Assets.GetValueOrDefault(path);

        // Not Unity's, whose editor fills the table from Assets/Resources/. A prefab is no part of the scene.
        public static void Add(string path, Object asset)
        {
            Assets[path] = asset;
            Object.Scene.Remove(asset as GameObject);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        // Stands for the speaker.
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"{gameObject.name} plays {clip.name} at volume {volume}");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }
}
