// Plain stand-in for the Unity engine: only the members the plug-in calls, plus the GameObject,
// AddComponent and Destroy that a host uses to create and remove the plug-in's components. Nothing
// is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        protected static readonly List<Object> objects = new List<Object>();

        public static T FindObjectOfType<T>() where T : Object
        {
            return objects.OfType<T>().FirstOrDefault();
        }

        public static void Destroy(Object obj)
        {
            objects.Remove(obj);
        }
    }

    public class MonoBehaviour : Object
    {
        /// <summary>
        /// Runs the routine to its end at once, waiting for each WWW it yields.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                WWW www = routine.Current as WWW;
                if (www != null)
                {
                    SpinWait.SpinUntil(() => www.isDone);
                }
            }
        }
    }

    public class GameObject : Object
    {
        public string name;

        public GameObject(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Makes the component findable and calls its Awake, as the engine does.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            objects.Add(component);
            MethodInfo awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (awake != null)
            {
                awake.Invoke(component, null);
            }
            return component;
        }
    }

    /// <summary>
    /// Kept in memory for the life of the process.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return prefs.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// An HTTP POST made with HttpClient, which leaves the body compressed as the server sent it.
    /// </summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task request;

        public WWW(string url, byte[] postData)
        {
            responseHeaders = new Dictionary<string, string>();
            request = Task.Run(() => Post(url, postData));
        }

        public bool isDone { get { return request.IsCompleted; } }
        public string error { get; private set; }
        public string text { get; private set; }
        public Dictionary<string, string> responseHeaders { get; private set; }

        void Post(string url, byte[] postData)
        {
            try
            {
                HttpResponseMessage response = client.PostAsync(url, new ByteArrayContent(postData)).Result;
                foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers.Concat(response.Content.Headers))
                {
                    responseHeaders[header.Key] = string.Join(", ", header.Value);
                }
                text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }
}

namespace UnityEngine.Networking
{
}
