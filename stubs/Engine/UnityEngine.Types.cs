// Stand-in for the Unity engine, written for this project: values (Vector2/3, Color, Color32, Mathf),
// Debug, Application, Time, SystemInfo, WWW, yield instructions, Resources and the plain components
// (Animator, renderers, Sprite, CanvasGroup) the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => $"({x:F1}, {y:F1})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0f) { }
        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public struct Color : IEquatable<Color>
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1f, 0f, 0f);
        public static Color green => new Color(0f, 1f, 0f);
        public static Color blue => new Color(0f, 0f, 1f);
        public static Color black => new Color(0f, 0f, 0f);
        public static Color white => new Color(1f, 1f, 1f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);
        /// <summary>
        /// Compares the four floats exactly, where Unity's Color == allows a small difference, so
        /// colours that differ only by float rounding count as unequal here.
        /// </summary>
        public static bool operator ==(Color x, Color y) => x.Equals(y);
        public static bool operator !=(Color x, Color y) => !x.Equals(y);
        public bool Equals(Color o) => r == o.r && g == o.g && b == o.b && a == o.a;
        public override bool Equals(object o) => o is Color c && Equals(c);
        public override int GetHashCode() => HashCode.Combine(r, g, b, a);
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android, IPhonePlayer }
    public enum SystemLanguage { Chinese, English, ChineseSimplified, ChineseTraditional }

    public static class Debug
    {
        public static void Log(object message) => Write(LogType.Log, message, "");
        public static void LogWarning(object message) => Write(LogType.Warning, message, "");
        public static void LogError(object message) => Write(LogType.Error, message, "");
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args), "");
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args), "");
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args), "");
        public static void LogException(Exception exception) =>
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");

        static void Write(LogType type, object message, string stackTrace)
        {
            string text = message?.ToString() ?? "Null";
            Console.Out.WriteLine(type == LogType.Log ? text : type + ": " + text);
            if (type == LogType.Exception && stackTrace != "") Console.Out.WriteLine(stackTrace);
            Application.Raise(text, stackTrace, type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Raise(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
        internal static void ResetLog() => logMessageReceived = null;

        static string _persistentDataPath = Path.Combine(Path.GetTempPath(), "GameStandIn", "persistent");
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(_persistentDataPath); return _persistentDataPath; }
            set => _persistentDataPath = value;
        }
        public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>
        /// Settable here so a test can choose a language; in Unity systemLanguage is read-only and
        /// comes from the operating system.
        /// </summary>
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.Chinese;
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; } = Convert.ToHexString(
            System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public static class Resources
    {
        /// <summary>
        /// Only assets handed in with EngineHost.AddResource under this exact key are found;
        /// nothing is read from Resources folders as it is in Unity.
        /// </summary>
        public static Object Load(string path) => EngineHost.resources.TryGetValue(path, out var o) && o ? o : null;
        public static Object Load(string path, Type systemTypeInstance)
        {
            var o = Load(path);
            return o is not null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }
    }

    // Reads a local file, given as a plain path or a file:// URL, at once.
    public class WWW
    {
        public WWW(string url)
        {
            // A web URL is not fetched: it fails as a file path, which puts the exception message
            // in error and leaves bytes as an empty array, where Unity would download it.
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
            try { bytes = File.ReadAllBytes(path); }
            catch (Exception e) { error = e.Message; bytes = new byte[0]; }
        }
        public bool isDone => true;
        public byte[] bytes { get; }
        public string text => Encoding.UTF8.GetString(bytes);
        public string error { get; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) => playedState = stateName;
        // The state last asked for with Play (not a Unity member: lets a test see the effect).
        public string playedState { get; private set; }
        internal override void OnCopied() => floats = new Dictionary<string, float>(floats);
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    // Blank placeholder: the game's art is not here.
    public class Sprite : Object { }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
