// Stand-in for Unity (not Unity): time, saved keys, resources, JSON, input, the device, the web and
// the debug log. Nothing here reaches a network or a real device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>Kept in memory; a missing key reads as 0 or "".</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    /// <summary>Registered prefabs and textures; text files under Resources/ beside the program.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            if (Engine.resources.TryGetValue(path, out var asset)) return asset;
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            var file = !Directory.Exists(dir) ? null : Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path));
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public static class Debug
    {
        /// <summary>
        /// Discards the message; Unity's Debug.Log writes it to the console.
        /// </summary>
        public static void Log(object message) { }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Engine.OpenedUrls.Add(url);
    }

    public class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        public void AddField(string fieldName, string value) => fields[fieldName] = value;
        public void AddField(string fieldName, int i) => fields[fieldName] = i.ToString();
    }

    /// <summary>Sends nothing: the request is kept for the host to read.</summary>
    public class WWW
    {
        public WWW(string url, WWWForm form) => Engine.Requests.Add((url, new Dictionary<string, string>(form.fields)));
    }

    public enum KeyCode { K = 'k' }

    public enum DeviceOrientation { Portrait }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 rotationRate { get; set; }
        public Vector3 rotationRateUnbiased { get; set; }
        public Vector3 userAcceleration { get; set; }
        public Vector3 gravity { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        public static Gyroscope gyro { get; internal set; } = new Gyroscope();
        public static Vector3 acceleration => Engine.Acceleration;
        /// <summary>
        /// Always Portrait here; Unity reports the device's actual orientation.
        /// </summary>
        public static DeviceOrientation deviceOrientation => DeviceOrientation.Portrait;
        /// <summary>
        /// Buttons other than 0 always read false here, unlike Unity, which also reports the right
        /// and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && Engine.mouseUp;
        public static bool GetKeyDown(string name) => Engine.keys.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(((char)key).ToString());
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope => Engine.SupportsGyroscope;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public struct WebCamDevice
    {
        public string name { get; }
        public bool isFrontFacing { get; }
        public WebCamDevice(string name, bool isFrontFacing) { this.name = name; this.isFrontFacing = isFrontFacing; }
    }

    public class WebCamTexture : Texture
    {
        public static WebCamDevice[] devices => Engine.Cameras;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Fixed at false and 0 here; Unity reports the webcam's actual mirroring and rotation.
        /// </summary>
        public bool videoVerticallyMirrored => false;
        public int videoRotationAngle => 0;
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight)
        {
            name = deviceName;
            width = requestedWidth;
            height = requestedHeight;
        }
        public void Play() => isPlaying = true;
    }
}
