// Stand-in for Unity's web requests (UnityEngine.Networking): there is no network, so a request is recorded,
// printed and fails as offline. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Net;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        /// <summary>Every URL asked for, in order.</summary>
        public static readonly List<string> Sent = new List<string>();

        private readonly string url;
        private UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        /// <summary>Spaces become '+', as in Unity.</summary>
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);

        public AsyncOperation SendWebRequest()
        {
            Sent.Add(url);
            Console.WriteLine($"[web] GET {url}: no network");
            return new AsyncOperation { isDone = true };
        }

        public void Dispose() { }
    }
}
