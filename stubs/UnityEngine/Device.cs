// Stand-in for what the Unity engine gives the scripts of the phone (UnityEngine): camera, sound,
// animation, materials, textures from Resources, Application, SystemInfo and Debug. What the
// phone would show or play is printed through Host.Show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Material : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();

        /// <summary>The texture of Resources/&lt;path&gt;.png beside the program, or null.</summary>
        public static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out Texture2D texture) && File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")))
                loaded[path] = texture = new Texture2D { name = path };
            return texture;
        }
    }

    public class MeshRenderer : Component
    {
        Material shown;

        public Material material
        {
            get => shown;
            set
            {
                if (shown != value) Host.Show("material " + name + ": " + value?.name);
                shown = value;
            }
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Show("sound " + name);
        }

        public void Stop() => isPlaying = false;
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public bool IsName(string name) => state == name;
    }

    public class Animator : Component
    {
        string state;
        public bool applyRootMotion = true;
        public float speed = 1;

        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public class Animation : Component
    {
        public bool Play(string animation) => true;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public void ResetAspect() { }
    }

    public static class Application
    {
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "AR_Walker");

        public static string version => "1.0";

        /// <summary>The folder the phone keeps the app's files in, created when needed; the host may
        /// point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(dataPath).FullName;
            set => dataPath = value;
        }

        public static void OpenURL(string url) => Host.Show("open " + url);
    }

    public static class SystemInfo
    {
        public static string deviceModel => "stand-in phone";
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Show("log: " + message);
        public static void LogError(object message) => Host.Show("error: " + message);
        public static void DrawRay(Vector3 start, Vector3 dir) { }
    }
}
