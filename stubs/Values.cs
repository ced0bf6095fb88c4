// Stand-in for the game engine's values and statics (vectors, colours, random numbers, time, input,
// cursor, log). It is not the engine: it holds only what the scripts in src/ call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z){
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public static float Distance(Vector3 a, Vector3 b){
            return (a - b).magnitude;
        }

        public static Vector3 ClampMagnitude(Vector3 vector, float maxLength){
            return vector.magnitude > maxLength ? vector * (maxLength / vector.magnitude) : vector;
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta){
            float left = Distance(current, target);
            return left <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / left);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a){
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // Both ends can come out.
        public static float Range(float minInclusive, float maxInclusive){
            return minInclusive + (maxInclusive - minInclusive) * random.Next(0x1000001) / 0x1000000;
        }

        // The upper end never comes out.
        public static int Range(int minInclusive, int maxExclusive){
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max){
            return Math.Clamp(value, min, max);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    // Axes and this frame's mouse buttons are set by the host.
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<int> buttonsDown = new HashSet<int>();

        public static float GetAxis(string axisName){
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetMouseButtonDown(int button){
            return buttonsDown.Contains(button);
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
    }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void Log(object message){
            Console.WriteLine(message);
        }

        public static void Log(object message, Object context){
            Log(message);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
