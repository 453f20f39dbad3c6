// Stand-in for Unity's plain value types and small services (not Unity): vectors, colours, Mathf,
// Random, Time, Input, Screen, audio, particles, camera, materials, Resources, Application,
// PlayerPrefs, ScreenCapture and the coroutine yield instructions.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public static class Mathf
    {
        public static float Round(float f) { return (float)Math.Round(f, MidpointRounding.ToEven); }
        public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
    }

    public static class Random
    {
        /// <summary>From min up to, but not including, max; seeded at each start, so runs repeat.</summary>
        public static int Range(int min, int max) { return Engine.random.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.Step; } }
        public static float fixedDeltaTime { get { return Engine.Step; } }
        public static float time { get { return Engine.time; } }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>
        /// The button number is ignored here, so every button reads the host's one mouse flag,
        /// unlike Unity, which reports each button on its own.
        /// </summary>
        public static bool GetMouseButton(int button) { return Engine.mouse; }
        public static bool GetMouseButtonDown(int button) { return Engine.mouse_down; }
        public static bool GetMouseButtonUp(int button) { return Engine.mouse_up; }
        /// <summary>
        /// Any key reads the host's escape flag here, unlike Unity, which checks the key passed in.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return Engine.escape; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool playOnAwake = true;
        public float volume = 1f;
        /// <summary>
        /// Play, Stop and PlayOneShot have empty bodies here, so nothing sounds, unlike Unity's
        /// AudioSource, which starts and stops playback.
        /// </summary>
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                var tagged = GameObject.FindGameObjectsWithTag("MainCamera");
                return tagged.Length == 0 ? null : tagged[0].GetComponent<Camera>();
            }
        }

        /// <summary>No renderer, so screen and world coordinates are the same.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        /// <summary>
        /// The property name is ignored and only mainTextureOffset is set, unlike Unity, which sets
        /// the offset of the named texture property.
        /// </summary>
        public void SetTextureOffset(string name, Vector2 value) { mainTextureOffset = value; }
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here, unlike Unity, which adds the named component when the script
        /// is added to a GameObject.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return (T)Engine.Load(path, typeof(T)); }
    }

    public static class Application
    {
        public static string identifier = "com.example.idlemining";
        public static bool isEditor { get { return false; } }
        public static string persistentDataPath { get { return PlayerPrefs.folder; } }

        /// <summary>The switch happens at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.LoadLater(name); }
        public static void Quit() { Engine.quit = true; }
        /// <summary>
        /// Only prints the address to the host output, unlike Unity, which opens it in a browser or
        /// app.
        /// </summary>
        public static void OpenURL(string url) { Engine.Out.WriteLine("open url: " + url); }
    }

    /// <summary>Kept in one file, a "key&lt;TAB&gt;value" line each, written at every change.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, string> values = new Dictionary<string, string>();
        internal static string folder;

        internal static void Open(string path)
        {
            file = Path.GetFullPath(path);
            folder = Path.GetDirectoryName(file);
            values = new Dictionary<string, string>();
            if (!File.Exists(file)) return;
            foreach (var line in File.ReadAllLines(file))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
            Save();
        }

        static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in values) lines.Add(kv.Key + "\t" + kv.Value);
            File.WriteAllLines(file, lines);
        }
    }

    public static class ScreenCapture
    {
        /// <summary>There is no renderer: the file is written as a blank placeholder.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, filename), new byte[0]);
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
    }
}
