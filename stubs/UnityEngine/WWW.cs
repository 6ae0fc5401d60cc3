// Stand-in for the engine's WWW and WWWForm: a real HTTP POST of the form's fields; a coroutine
// that yields it goes on once the answer has come.
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    public class WWW
    {
        static readonly HttpClient _client = new HttpClient();
        volatile bool _done;

        public WWW(string url, WWWForm form)
        {
            _client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ContinueWith(answer =>
            {
                if (answer.IsCompletedSuccessfully) text = answer.Result.Content.ReadAsStringAsync().Result;
                else error = answer.Exception?.GetBaseException().Message;
                _done = true;
            });
        }

        public bool isDone { get { return _done; } }
        public string text { get; private set; }
        public string error { get; private set; }
    }
}
