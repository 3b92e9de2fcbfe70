// Stands in for the engine's UnityWebRequest family (UnityEngine.Networking): UnityWebRequest,
// UnityWebRequestAsyncOperation, UploadHandlerRaw, DownloadHandlerBuffer, DownloadHandlerTexture.
// The request runs on WebCall; its results are filled on the main thread through Host.Track.
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : System.IDisposable
    {
        readonly string url;
        readonly string method;
        readonly List<KeyValuePair<string, string>> requestHeaders = new List<KeyValuePair<string, string>>();
        Dictionary<string, string> responseHeaders;

        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public int timeout { get; set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }

        public UnityWebRequest(string url) : this(url, "GET")
        {
        }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public void SetRequestHeader(string name, string value)
        {
            requestHeaders.Add(new KeyValuePair<string, string>(name, value));
        }

        public Dictionary<string, string> GetResponseHeaders()
        {
            return responseHeaders;
        }

        /// <summary>Lets go of the handlers and their data, as the engine frees them.</summary>
        public void Dispose()
        {
            uploadHandler = null;
            downloadHandler = null;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation operation = new UnityWebRequestAsyncOperation(this);
            Task<WebAnswer> task = WebCall.Send(url, method, uploadHandler?.data, requestHeaders, timeout);
            Host.Track(task, () =>
            {
                WebAnswer answer = task.Result;
                responseHeaders = answer.headers;
                if (answer.failure != null)
                {
                    error = answer.failure;
                }
                else if (answer.code < 200 || answer.code > 299)
                {
                    error = "HTTP/1.1 " + answer.code + " " + answer.reason;
                }
                if (error != null)
                {
                    // Failures are logged here as a warning. Unity's UnityWebRequest logs nothing
                    // itself and only sets error.
                    Debug.LogWarning(method + " " + url + ": " + error);
                }
                if (downloadHandler != null)
                {
                    downloadHandler.data = answer.data;
                }
                isDone = true;
                operation.Complete();
            });
            return operation;
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; private set; }

        internal UnityWebRequestAsyncOperation(UnityWebRequest webRequest)
        {
            this.webRequest = webRequest;
        }
    }

    public abstract class UploadHandler
    {
        internal byte[] data;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data)
        {
            this.data = data;
        }
    }

    public abstract class DownloadHandler
    {
        internal byte[] data;

        public string text
        {
            get { return data == null ? null : Encoding.UTF8.GetString(data); }
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D made;

        // Made from the downloaded bytes the first time it is asked for.
        public Texture2D texture
        {
            get
            {
                if (made == null && data != null)
                {
                    made = new Texture2D(2, 2);
                    made.LoadImage(data);
                }
                return made;
            }
        }
    }
}
