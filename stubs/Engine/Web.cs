// Stand-in for the engine's web request (WWW, WWWForm) over HttpClient, and JsonUtility over System.Text.Json.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }

    // The request runs in the background; a coroutine yielding it resumes once isDone.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task task;

        readonly string url;
        public string text { get; private set; } = "";
        public string error { get; private set; }

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Fetch(form);
        }

        public bool isDone
        {
            get { return task.IsCompleted; }
        }

        internal void Wait()
        {
            task.Wait();
        }

        async Task Fetch(WWWForm form)
        {
            try
            {
                HttpResponseMessage reply = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                text = await reply.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!reply.IsSuccessStatusCode)
                {
                    error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s).Replace("%20", "+");
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            // Writes public properties as well as public fields, and leaves out private fields
            // marked SerializeField; Unity's JsonUtility writes only serializable fields and skips
            // properties.
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
