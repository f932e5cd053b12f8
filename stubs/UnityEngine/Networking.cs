/*
 * Stand-in for Unity's web requests: UnityWebRequest.Post sends a real form POST and WWW a real
 * GET, both over HttpClient. A coroutine that yields one waits until it is done.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AsyncOperation : IWaitable
    {
        internal Task task;

        void IWaitable.Wait() => task.Wait();
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    // Unity's WWW: the text of the reply, empty when the request failed.
    public class WWW : IWaitable
    {
        readonly Task<string> request;

        public WWW(string url)
        {
            request = Task.Run(async () =>
            {
                try
                {
                    return await Networking.UnityWebRequest.client.GetStringAsync(url);
                }
                catch (Exception)
                {
                    return "";
                }
            });
        }

        public string text => request.Result;

        void IWaitable.Wait() => request.Wait();
    }
}

namespace UnityEngine.Networking
{
    public interface IMultipartFormSection { }

    public class MultipartFormDataSection : IMultipartFormSection
    {
        /// <summary>
        /// The name and data are ignored here, so the section holds nothing. Unity's section keeps
        /// both and sends them as one part of a multipart form.
        /// </summary>
        public MultipartFormDataSection(string name, string data) { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest
    {
        internal static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        string url;
        WWWForm form;

        /// <summary>
        /// Nothing reads this property here, so setting it has no effect on the request. In Unity
        /// it decides whether the body is sent with chunked transfer encoding.
        /// </summary>
        public bool chunkedTransfer { get; set; } = true;
        public bool useHttpContinue { get; set; } = true;
        public long responseCode { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;
        public string error { get; private set; }

        public static UnityWebRequest Post(string uri, WWWForm postData) => new UnityWebRequest { url = uri, form = postData };

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var message = new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) };
            message.Headers.ExpectContinue = useHttpContinue;
            return new UnityWebRequestAsyncOperation { task = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage reply = await client.SendAsync(message);
                    responseCode = (long)reply.StatusCode;
                    if (isHttpError) error = $"HTTP/1.1 {responseCode} {reply.ReasonPhrase}";
                }
                catch (Exception e)
                {
                    isNetworkError = true;
                    error = e.InnerException?.Message ?? e.Message;
                }
            }) };
        }
    }
}
