// Stand-in for Unity's core values and services: Vector3, Color, Time, Debug, Application, Screen,
// and Input with Camera and Physics.Raycast as a plain stand-in for touching the scene.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && v == this; }
        public override int GetHashCode() { return (x, y, z).GetHashCode(); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get { return 1f / 60f; } }
        public static float realtimeSinceStartup { get { return time; } }
        public static float unscaledTime { get { return time; } }
        internal static void Advance() { time += deltaTime; }
    }

    public static class Debug
    {
        public static void Log(object message, Object context = null) { Console.WriteLine(message); }
        public static void LogWarning(object message, Object context = null) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message, Object context = null) { Console.Error.WriteLine("Error: " + message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static int targetFrameRate;
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>The StreamingAssets folder beside the running program.</summary>
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        /// <summary>The FENDEZA_DATA folder when set, else the player's folder in the user's local data.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("FENDEZA_DATA");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "FENDEZA");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    /// <summary>Input. Press is the stand-in's own way to press the mouse for one frame; Unity has none.</summary>
    public static class Input
    {
        static bool down;
        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static void Press(Vector3 screenPosition) { mousePosition = screenPosition; down = true; }
        internal static void EndFrame() { down = false; }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Ray(Vector3 origin) { this.origin = origin; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        internal virtual bool Contains(Vector3 p) { return false; }
    }

    /// <summary>A box of the given size around its object's position, seen along z.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override bool Contains(Vector3 p)
        {
            Vector3 c = transform.position;
            return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2;
        }
    }

    public static class Physics
    {
        /// <summary>Hits the enabled collider, active in the scene, whose box holds the ray's x and y; the nearest in z.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            Collider c = Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.GetComponents<Collider>()).Where(x => x.enabled && x.Contains(ray.origin))
                .OrderBy(x => x.transform.position.z).FirstOrDefault();
            hit = new RaycastHit { collider = c };
            return c != null;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy && g.tag == "MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        /// <summary>A ray straight ahead from the screen point: screen and world share x and y here.</summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(position); }
    }
}
