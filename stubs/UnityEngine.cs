/*
 * A plain stand-in for the game engine, which is not rebuilt here: only what the scripts call, plus
 * setters so that a host (the example, the tests) can play the engine's part: the screen, the
 * mouse point, the touches, the platform and the debug flag. Debug.Log writes to the console.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild { get; set; }

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Touch
    {
        public Vector2 position;               //!< y는 아래에서 위로
    }

    public static class Input
    {
        public static List<Touch> touches = new List<Touch>();   //!< 호스트가 넣는다
        public static Vector3 mousePosition { get; set; }         //!< y는 아래에서 위로

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
    }

    public static class Application
    {
        public static bool isMobilePlatform { get; set; }
    }

    public class Component
    {
        public GameObject gameObject;
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject
    {
        private List<Component> m_components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            m_components.Add(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            return m_components.Find(delegate (Component c) { return type.IsInstanceOfType(c); });
        }
    }
}
