// Stand-in for Unity's value types, Mathf and Debug, and the UnityEngine.Rendering and
// UnityEngine.Events names that the project uses. Unity is the host and is not rebuilt.
using System;

namespace UnityEngine
{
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

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output in this stub, where Unity's Debug.Log writes to the editor
        /// console and the player log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.Rendering
{
    public enum StencilOp
    {
        Replace = 2,
    }

    public enum CompareFunction
    {
        Always = 8,
    }

    public enum ColorWriteMask
    {
        All = 15,
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
