// Stand-in for UnityEngine.Networking and the engine's asset bundles. UnityWebRequest does the HTTP
// request for real, with HttpClient, when it is sent; when GAME_SERVER_URL is set (for example
// http://127.0.0.1:5080) every request goes to that base with the URL's own path and query.
// A stand-in asset bundle is a UTF-8 text file, one asset name a line; its assets are blank sprites.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly HttpRequestMessage request;

        UnityWebRequest(HttpMethod method, string url, HttpContent content = null)
        {
            Uri uri = new Uri(url);
            string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (!string.IsNullOrEmpty(server)) uri = new Uri(new Uri(server), uri.PathAndQuery);
            request = new HttpRequestMessage(method, uri) { Content = content };
        }

        public DownloadHandler downloadHandler { get; private set; } = new DownloadHandler(new byte[0]);
        public ulong downloadedBytes => (ulong)downloadHandler.data.Length;
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(HttpMethod.Get, uri);
        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields) => new UnityWebRequest(HttpMethod.Post, uri, new FormUrlEncodedContent(formFields));
        public static UnityWebRequest GetAssetBundle(string uri, uint version) => Get(uri);

        // A request that fails leaves the download empty and logs why; an answer of 400 or more is an HTTP error.
        public AsyncOperation SendWebRequest()
        {
            try
            {
                using HttpResponseMessage response = client.Send(request);
                isHttpError = (int)response.StatusCode >= 400;
                downloadHandler = new DownloadHandler(response.Content.ReadAsByteArrayAsync().Result);
            }
            catch (Exception e) when (e is HttpRequestException || e is AggregateException)
            {
                isNetworkError = true;
                Debug.LogError(request.RequestUri + ": " + e.Message);
            }
            return new AsyncOperation();
        }

        public void Dispose() => request.Dispose();
    }

    public class DownloadHandler
    {
        internal DownloadHandler(byte[] data) { this.data = data; }
        public byte[] data { get; }
        public string text => Encoding.UTF8.GetString(data);
    }

    public static class DownloadHandlerAssetBundle
    {
        public static AssetBundle GetContent(UnityWebRequest www) => new AssetBundle(www.downloadHandler.text);
    }
}

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly HashSet<string> assets;

        internal AssetBundle(string text)
        {
            assets = text.Split('\n').Select(line => line.Trim()).ToHashSet();
        }

        // Null when there is no such file, as in Unity.
        public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? new AssetBundle(File.ReadAllText(path)) : null;

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object =>
            new AssetBundleRequest { asset = assets.Contains(name) ? new Sprite { name = name } : null };

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
