// Stands in for the engine's legacy WWW download (UnityEngine.WWW): a GET through WebCall whose
// results are filled on the main thread through Host.Track. responseHeaders keys are upper case,
// as the engine gives them. isDone polled twice in one frame means a busy-wait loop: then it waits
// for the answer, as the engine's download thread would end such a loop.
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, System.IDisposable
    {
        readonly string url;
        readonly Task<WebAnswer> task;
        bool done;
        int polledFrame = -1;
        byte[] data = new byte[0];
        Dictionary<string, string> headers = new Dictionary<string, string>();

        public WWW(string url)
        {
            this.url = url;
            task = WebCall.Send(url, "GET", null, null, 0);
            Host.Track(task, Finish);
        }

        public bool isDone
        {
            get
            {
                if (!done && polledFrame == Time.frameCount)
                {
                    Finish();
                }
                polledFrame = Time.frameCount;
                return done;
            }
        }

        public string error { get; private set; }
        public float progress { get { return done ? 1f : 0f; } }
        public byte[] bytes { get { return data; } }
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public Dictionary<string, string> responseHeaders { get { return headers; } }

        public override bool keepWaiting
        {
            get { return !done; }
        }

        /// <summary>Releases the answer; a request still in flight is dropped when it ends.</summary>
        public void Dispose()
        {
            done = true;
            data = new byte[0];
            headers.Clear();
        }

        void Finish()
        {
            if (done)
            {
                return;
            }
            WebAnswer answer = task.Result;
            if (answer.failure != null)
            {
                error = answer.failure;
            }
            else if (answer.code < 200 || answer.code > 299)
            {
                error = answer.code + " " + answer.reason;
            }
            if (error != null)
            {
                Debug.LogWarning("WWW " + url + ": " + error);
            }
            data = answer.data;
            foreach (KeyValuePair<string, string> h in answer.headers)
            {
                headers[h.Key.ToUpperInvariant()] = h.Value;
            }
            done = true;
        }
    }
}
