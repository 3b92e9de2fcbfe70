// Stands in for the engine's HTTP transport behind UnityWebRequest and WWW: real HTTP through one
// shared HttpClient. The http_proxy environment variable is read at every request (the client is
// re-made when it changes); while it is set, https URLs go to the proxy as plain http.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    internal class WebAnswer
    {
        public long code;
        public string reason;
        public byte[] data = new byte[0];
        public Dictionary<string, string> headers = new Dictionary<string, string>();
        public string failure;
    }

    internal static class WebCall
    {
        static HttpClient client;
        static string clientProxy;

        internal static Task<WebAnswer> Send(string url, string method, byte[] body, List<KeyValuePair<string, string>> headers, int timeout)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            if (client == null || proxy != clientProxy)
            {
                HttpClientHandler handler = new HttpClientHandler();
                handler.UseProxy = !string.IsNullOrEmpty(proxy);
                if (handler.UseProxy)
                {
                    handler.Proxy = new WebProxy(proxy);
                }
                client = new HttpClient(handler) { Timeout = Timeout.InfiniteTimeSpan };
                clientProxy = proxy;
            }
            if (!string.IsNullOrEmpty(proxy) && url.StartsWith("https:", StringComparison.OrdinalIgnoreCase))
            {
                url = "http:" + url.Substring(6);
            }
            HttpClient http = client;
            return Task.Run(async () =>
            {
                WebAnswer answer = new WebAnswer();
                try
                {
                    // A timeout of zero or less becomes 30 seconds here and covers both the send
                    // and the body read, whereas in UnityWebRequest a timeout of 0 means no
                    // timeout.
                    using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), url))
                    using (CancellationTokenSource cancel = new CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 30)))
                    {
                        if (body != null)
                        {
                            request.Content = new ByteArrayContent(body);
                        }
                        if (headers != null)
                        {
                            foreach (KeyValuePair<string, string> h in headers)
                            {
                                if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                                {
                                    request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                                }
                            }
                        }
                        using (HttpResponseMessage response = await http.SendAsync(request, cancel.Token))
                        {
                            answer.code = (long)response.StatusCode;
                            answer.reason = response.ReasonPhrase;
                            answer.data = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                            foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers)
                            {
                                answer.headers[h.Key] = string.Join(", ", h.Value);
                            }
                            foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers)
                            {
                                answer.headers[h.Key] = string.Join(", ", h.Value);
                            }
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    answer.failure = "Request timeout";
                }
                catch (Exception e)
                {
                    answer.failure = e.Message;
                }
                return answer;
            });
        }
    }
}
