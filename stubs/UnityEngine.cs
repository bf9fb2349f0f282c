// A stand-in for the Unity engine: only the members that Player_Movement and the host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity => new Quaternion { w = 1 };

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360;
            axis = axis * (float)(Math.Sin(half) / Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z));
            return new Quaternion { x = axis.x, y = axis.y, z = axis.z, w = (float)Math.Cos(half) };
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public void Translate(Vector3 translation) => position = position + rotation * translation;

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }

    public class MonoBehaviour
    {
        public Transform transform = new Transform();

        public void SendMessage(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
    }

    public class GameObject
    {
        public string tag;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Time
    {
        /// <summary>
        /// Here the host sets this field directly. In Unity it is a read-only property that the
        /// engine measures.
        /// </summary>
        public static float deltaTime;
    }

    public enum KeyCode
    {
        A, D, LeftArrow, RightArrow, R, Escape
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = held;

        // The host calls this as a frame begins, with the keys held in that frame.
        public static void SetKeys(IEnumerable<KeyCode> keys)
        {
            last = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
        public static bool GetKeyUp(KeyCode key) => last.Contains(key) && !held.Contains(key);
    }

    /// <summary>
    /// This stub keeps the prefs as key=value lines in a file in the working directory, and
    /// DeleteAll deletes that file. Unity keeps them in platform storage instead.
    /// </summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";

        static Dictionary<string, string> load() => File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        static void set(string key, IFormattable value)
        {
            var prefs = load();
            prefs[key] = value.ToString(null, CultureInfo.InvariantCulture);
            File.WriteAllLines(file, prefs.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static int GetInt(string key) => load().TryGetValue(key, out var value) ? int.Parse(value) : 0;
        public static float GetFloat(string key) => load().TryGetValue(key, out var value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0;
        public static void SetInt(string key, int value) => set(key, value);
        public static void SetFloat(string key, float value) => set(key, value);
        public static void DeleteAll() => File.Delete(file);
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// This only raises quitting and leaves the process running, whereas Unity's player closes
        /// the application.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text
    {
        public string text;
    }
}
