// Stand-in for the Unity engine, not Unity's code: time, input, screen, device and application
// services, answered from this machine, with only the members that the game and the host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string persistentDataPath { get; set; } =
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity3d")).FullName;
        public static event Action quitting;

        /// <summary>Takes effect at the end of the frame; an unknown name loads nothing.</summary>
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(Engine.sceneNames, name));

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitting?.Invoke();
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
        public static void ExternalEval(string script) => Debug.Log("Application.ExternalEval " + script);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>A fixed step of 1/50 second of game time, scaled.</summary>
        public static float deltaTime => 0.02f * timeScale;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        public static int width = 720, height = 1280;
    }

    public class Camera : Behaviour
    {
        float? fixedAspect;
        public float orthographicSize = 5f;
        public float aspect { get => fixedAspect ?? (float)Screen.width / Screen.height; set => fixedAspect = value; }

        public static Camera main =>
            Engine.All().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);

        /// <summary>Orthographic: the screen's height spans twice orthographicSize around the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 point) => new Vector3(
            transform.position.x + (point.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
            transform.position.y + (point.y / Screen.height * 2f - 1f) * orthographicSize,
            transform.position.z + point.z);
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; set; } =
            File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
        public static string deviceName => Environment.MachineName;
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem { get; set; } = RuntimeInformation.OSDescription;
    }

    /// <summary>A real HTTP GET (through the proxy setting, http_proxy) or a read of a file:// URL.</summary>
    public class WWW
    {
        static readonly Dictionary<string, WWW> cache = new Dictionary<string, WWW>();
        readonly Task<byte[]> fetch;

        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                fetch = uri.IsFile ? Task.FromResult(File.ReadAllBytes(uri.LocalPath)) : new HttpClient().GetByteArrayAsync(uri);
            }
            catch (Exception e) { fetch = Task.FromException<byte[]>(e); }
        }

        public bool isDone => fetch.IsCompleted;
        public string error => fetch.IsFaulted ? fetch.Exception.InnerException.Message : null;
        public AssetBundle assetBundle => fetch.IsCompletedSuccessfully ? new AssetBundle() : null;
        /// <summary>Nothing native is held here.</summary>
        public void Dispose() { }

        /// <summary>Keeps what it fetched per URL and version; a failed fetch is tried again.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            string key = version + " " + url;
            if (!cache.TryGetValue(key, out WWW www) || www.error != null) cache[key] = www = new WWW(url);
            return www;
        }
    }

    public static class Caching
    {
        public static bool ready => true;
    }

    /// <summary>Plain stand-in: no asset is read from the bundle's bytes.</summary>
    public class AssetBundle
    {
        public Object mainAsset;
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
