// Stand-in for Unity's scene management, XR settings and web requests (UnityEngine.SceneManagement,
// UnityEngine.XR, UnityEngine.Networking). XR stands for the Cardboard headset; a web request is
// sent for real through System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>At the end of the frame every object not kept is destroyed and the scene that
        /// the host registered under this name is built.</summary>
        public static void LoadScene(string sceneName) => Host.Load(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Host.activeScene };
    }
}

namespace UnityEngine.XR
{
    public enum XRNode { CenterEye }

    public static class XRSettings
    {
        static bool on;

        public static string loadedDeviceName { get; private set; } = "";

        public static bool enabled
        {
            get => on;
            set
            {
                on = value;
                Host.Show("XR " + (value ? "on" : "off"));
            }
        }

        public static void LoadDeviceByName(string deviceName)
        {
            loadedDeviceName = deviceName;
            Host.Show("XR device " + deviceName + " loaded");
        }

        internal static void Reset()
        {
            on = false;
            loadedDeviceName = "";
        }
    }

    public static class InputTracking
    {
        /// <summary>The headset tracks nothing here: the host turns the camera itself.</summary>
        public static Quaternion GetLocalRotation(XRNode node) => Quaternion.identity;
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] data;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler { }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        readonly string url, method;
        HttpResponseMessage response;

        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        /// <summary>Sends the request and waits for its end, since the game's frames run faster than
        /// real time here; isDone is true on return.</summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler != null)
                {
                    request.Content = new ByteArrayContent(uploadHandler.data);
                    if (headers.TryGetValue("Content-Type", out string type)) request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(type);
                }
                response = client.Send(request);
                responseCode = (long)response.StatusCode;
                isHttpError = responseCode >= 400;
                if (isHttpError) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || e is UriFormatException || e is TaskCanceledException)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        /// <summary>Releases the answer that the request received.</summary>
        public void Dispose() => response?.Dispose();
    }
}
