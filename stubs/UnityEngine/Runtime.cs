// Stand-in for the Unity engine's services: log, application, input, stored preferences, sound,
// gizmos, box-collider physics and the Social API. No sound is made and nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>Set by the host when it plays the editor.</summary>
        public static bool isEditor;

        public static void Quit() { Engine.quit = true; }

        /// <summary>Stands in for the device's browser and store: the address is printed.</summary>
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
    }

    public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

    /// <summary>The host sets the held keys, the keys pressed this frame and the tilt.</summary>
    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector3 acceleration;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    /// <summary>Kept in memory; Save writes them to a file in the working folder, read at the next start.</summary>
    public static class PlayerPrefs
    {
        const string FILE = "playerprefs.txt";
        static readonly Dictionary<string, int> prefs = File.Exists(FILE)
            ? File.ReadAllLines(FILE).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) { int v; return prefs.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
        public static void Save() { File.WriteAllLines(FILE, prefs.Select(p => p.Key + "=" + p.Value)); }
    }

    public class Camera : Component { }
    public class Light : Component { }
    public class AudioClip : Object { }

    /// <summary>Keeps what it plays, for the host to show; makes no sound.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1f;
        public bool loop, isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name); }
    }

    /// <summary>Keeps the lines drawn in this frame's OnDrawGizmos (editor only).</summary>
    public static class Gizmos
    {
        public static Color color;
        public static readonly List<Vector3[]> lines = new List<Vector3[]>();

        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { lines.Add(new[] { from, to }); }
    }

    /// <summary>A box of the given size, centred on its transform, not rotated.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        /// <summary>The box's lowest and highest corners, from one read of the transform.</summary>
        internal Vector3[] Bounds()
        {
            Vector3 p = transform.position, half = size * 0.5f;
            return new[] { p - half, p + half };
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        /// <summary>The nearest active collider along the ray, leaving out one that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Engine.Active<Collider>())
            {
                Vector3[] box = c.Bounds();
                if (Enumerable.Range(0, 3).All(i => box[0][i] <= origin[i] && origin[i] <= box[1][i])) continue;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3; i++)
                {
                    float a = (box[0][i] - origin[i]) / direction[i], b = (box[1][i] - origin[i]) / direction[i];
                    if (float.IsNaN(a) || float.IsNaN(b)) { near = far + 1; break; }
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (near <= far && near < hit.distance) hit = new RaycastHit { collider = c, distance = near };
            }
            return hit.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius)
        {
            foreach (Collider c in Engine.Active<Collider>())
            {
                Vector3[] box = c.Bounds();
                float d = 0;
                for (int i = 0; i < 3; i++)
                {
                    float e = Math.Max(0, Math.Max(box[0][i] - position[i], position[i] - box[1][i]));
                    d += e * e;
                }
                if (d <= radius * radius) return true;
            }
            return false;
        }

        /// <summary>Sends OnTriggerEnter to both objects when two active colliders begin to overlap.</summary>
        internal static void SendTriggers()
        {
            List<Collider> all = Engine.Active<Collider>().ToList();
            List<Vector3[]> boxes = all.Select(c => c.Bounds()).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (Enumerable.Range(0, 3).All(k => boxes[i][0][k] < boxes[j][1][k] && boxes[j][0][k] < boxes[i][1][k]))
                        now.Add((all[i], all[j]));
            foreach ((Collider a, Collider b) in now.Except(touching).ToList())
            {
                Enter(a, b);
                Enter(b, a);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Enter(Collider self, Collider other)
        {
            if (!self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                b.SendMessage("OnTriggerEnter", other);
        }
    }

    /// <summary>Answered by the platform that is made the active one (PlayGamesPlatform.Activate).</summary>
    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}
