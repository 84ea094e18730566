// Stand-in for Unity's engine services that the scripts call: Application, Debug, Camera,
// Random, Mathf, Vector2/Vector3, the inspector attributes, PlayerPrefs (kept in a file),
// WWW (over HttpClient), audio placeholders and Animation with placeholder clips.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>Reachable, unless the setting UNITY_OFFLINE=1 says offline.</summary>
        public static NetworkReachability internetReachability =
            Environment.GetEnvironmentVariable("UNITY_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// This only prints the URL, unlike Unity, which opens it with the system's handler for
        /// that URL.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("[Error] " + message); }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class Camera
    {
        public static Camera main = new Camera();
        /// <summary>
        /// The rectangle is fixed at 1080 by 1920, unlike Unity, where pixelRect follows the
        /// camera's actual area on the screen.
        /// </summary>
        public Rect pixelRect = new Rect(0, 0, 1080, 1920);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) { return random.Next(min, max); }

        /// <summary>
        /// NextDouble stays below 1, so max is reached only through float rounding, while Unity's
        /// float Range includes max as an ordinary result.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static int Clamp(int value, int min, int max) { return Math.Max(min, Math.Min(max, value)); }

        public static float Clamp01(float value) { return Math.Max(0f, Math.Min(1f, value)); }

        public static int Abs(int value) { return Math.Abs(value); }

        public static float Max(float a, float b) { return Math.Max(a, b); }

        public static float Cos(float f) { return (float)Math.Cos(f); }

        public static float Sin(float f) { return (float)Math.Sin(f); }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }

        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

        public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).x * (a - b).x + (a - b).y * (a - b).y < 1e-10f; }

        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta || distance == 0) return target;
            return current + new Vector2((target.x - current.x) / distance * maxDistanceDelta, (target.y - current.y) / distance * maxDistanceDelta);
        }

        public override bool Equals(object other) { return other is Vector2 v && x == v.x && y == v.y; }

        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }

        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }

        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, unlike Unity, which adds the required component when the script is
        /// added to an object.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    /// <summary>
    /// Kept in a plain JSON file, written on each Set, so what one launch saved is there at the
    /// next. Its path is the setting PLAYERPREFS_FILE, by default playerprefs.json in the working folder.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path;
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value;
                values = File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                    : new Dictionary<string, JsonElement>();
            }
        }

        static PlayerPrefs()
        {
            FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.json");
        }

        static void Set(string key, object value)
        {
            values[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(path, JsonSerializer.Serialize(values, new JsonSerializerOptions { WriteIndented = true }));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static void SetFloat(string key, float value) { Set(key, value); }

        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int i) ? i : 0;
        }

        public static float GetFloat(string key)
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : 0f;
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : string.Empty;
        }
    }

    /// <summary>A GET over HttpClient, which honours the standard http_proxy setting; text is empty when it fails or when offline.</summary>
    public sealed class WWW
    {
        readonly Task<string> task;

        public WWW(string url)
        {
            // Offline, a request fails as on a device without network.
            task = Application.internetReachability == NetworkReachability.NotReachable ? Task.FromResult(string.Empty) : Fetch(url);
            Host.downloads.Add(task);
        }

        static async Task<string> Fetch(string url)
        {
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
                using (HttpResponseMessage response = await client.GetAsync(url))
                    return response.IsSuccessStatusCode ? await response.Content.ReadAsStringAsync() : string.Empty;
            }
            catch (Exception e)
            {
                Console.WriteLine("[WWW] " + url + ": " + e.Message);
                return string.Empty;
            }
        }

        public bool isDone { get { return task.IsCompleted; } }

        public string text { get { return task.IsCompleted ? task.Result : string.Empty; } }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>Art: a blank placeholder.</summary>
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// This plays nothing, unlike Unity, which plays the clip once on this source.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public class CanvasRenderer : Component { }

    public sealed class AnimationState
    {
        /// <summary>Clips are placeholders of one fixed length.</summary>
        public const float Length = 0.5f;
        public float time;
        public float speed = 1;
        internal string endEvent;

        public float normalizedTime { get { return time / Length; } set { time = value * Length; } }
    }

    /// <summary>
    /// Plays placeholder clips; a negative speed plays from the end back. The layout may name a clip
    /// to play when the object is activated, and per clip a method sent to the object when it ends.
    /// </summary>
    public sealed class Animation : Behaviour
    {
        internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        internal string autoplay;
        AnimationState playing;

        public AnimationState this[string name] { get { return states[name]; } }

        public bool isPlaying { get { return playing != null; } }

        public bool Play(string name)
        {
            // An unknown name throws KeyNotFoundException here, unlike Unity, whose Play returns
            // false when there is no such clip.
            AnimationState state = states[name];
            if (state.speed >= 0 && state.time >= AnimationState.Length) state.time = 0;
            if (state.speed < 0 && state.time <= 0) state.time = AnimationState.Length;
            playing = state;
            return true;
        }

        public void Stop()
        {
            playing = null;
            foreach (AnimationState state in states.Values) state.time = 0;
        }

        internal void OnActivated()
        {
            if (autoplay == null) return;
            Stop();
            Play(autoplay);
        }

        internal void Tick(float deltaTime)
        {
            if (playing == null) return;
            AnimationState state = playing;
            state.time += deltaTime * state.speed;
            // A speed of 0 leaves time unchanged. A clip sitting at time 0 therefore ends and
            // sends its end method on the first tick, unlike Unity, where speed 0 holds the clip
            // paused.
            if (state.time > 0 && state.time < AnimationState.Length) return;
            state.time = Math.Max(0, Math.Min(AnimationState.Length, state.time));
            playing = null;
            if (state.endEvent != null) gameObject.SendMessage(state.endEvent);
        }

        internal override void CopyFrom(Component source, Func<object, object> remap)
        {
            var from = (Animation)source;
            autoplay = from.autoplay;
            foreach (var pair in from.states) states[pair.Key] = new AnimationState { speed = pair.Value.speed, time = pair.Value.time, endEvent = pair.Value.endEvent };
        }
    }
}
