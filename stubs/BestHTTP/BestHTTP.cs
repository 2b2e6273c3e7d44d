// Replacement of the BestHTTP plug-in's HTTPRequest/HTTPResponse (the plug-in is not on this machine): the members
// that the scripts call, working over HttpClient (through http_proxy like the engine's WWW), with streamed fragments,
// the range header and the state callback, which runs on the frame loop's thread as the plug-in's does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPRequestStates { Initial, Queued, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPResponse
    {
        internal readonly List<byte[]> fragments = new List<byte[]>();
        public int StatusCode { get; internal set; }
        public string Message { get; internal set; }
        public bool IsSuccess { get; internal set; }
        public bool IsStreamed { get; internal set; }
        public bool IsStreamingFinished { get; internal set; }
        /// <summary>The whole body; null for a streamed response, whose body arrives as fragments.</summary>
        public byte[] Data { get; internal set; }
        public string DataAsText { get { return Data == null ? "" : Encoding.UTF8.GetString(Data); } }

        /// <summary>The fragments received since the last call.</summary>
        public List<byte[]> GetStreamedFragments()
        {
            lock (fragments)
            {
                List<byte[]> r = new List<byte[]>(fragments);
                fragments.Clear();
                return r;
            }
        }
    }

    public class HTTPRequest
    {
        readonly Uri uri;
        readonly OnRequestFinishedDelegate callback;
        long? rangeFrom;

        public bool UseStreaming;
        public int StreamFragmentSize = 4096;
        public bool DisableCache;
        public HTTPRequestStates State { get; private set; }
        public Exception Exception { get; private set; }
        public HTTPResponse Response { get; private set; }

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback)
        {
            this.uri = uri;
            this.callback = callback;
        }

        public void SetRangeHeader(int firstBytePos) { rangeFrom = firstBytePos; }

        void Report(HTTPRequestStates s)
        {
            Engine.Post(() =>
            {
                State = s;
                callback?.Invoke(this, Response);
            });
        }

        public HTTPRequest Send()
        {
            State = HTTPRequestStates.Queued;
            Run();
            return this;
        }

        async void Run()
        {
            HTTPResponse resp = new HTTPResponse();
            try
            {
                HttpRequestMessage msg = new HttpRequestMessage(HttpMethod.Get, uri);
                if (rangeFrom.HasValue) msg.Headers.Range = new System.Net.Http.Headers.RangeHeaderValue(rangeFrom, null);
                // DisableCache here only adds a Cache-Control: no-cache header to the outgoing
                // request, while BestHTTP uses the flag to bypass its own local response cache and
                // sends no such header.
                if (DisableCache) msg.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue { NoCache = true };
                using (HttpResponseMessage r = await WWW.client.SendAsync(msg, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false))
                {
                    resp.StatusCode = (int)r.StatusCode;
                    resp.Message = r.ReasonPhrase;
                    resp.IsSuccess = r.IsSuccessStatusCode;
                    resp.IsStreamed = UseStreaming && resp.IsSuccess;
                    Response = resp;
                    Stream body = await r.Content.ReadAsStreamAsync().ConfigureAwait(false);
                    if (resp.IsStreamed)
                    {
                        byte[] buf = new byte[Math.Max(1, StreamFragmentSize)];
                        int n;
                        while ((n = await body.ReadAsync(buf, 0, buf.Length).ConfigureAwait(false)) > 0)
                        {
                            byte[] f = new byte[n];
                            Array.Copy(buf, f, n);
                            lock (resp.fragments) resp.fragments.Add(f);
                            Report(HTTPRequestStates.Processing);
                        }
                        resp.IsStreamingFinished = true;
                    }
                    else
                    {
                        MemoryStream ms = new MemoryStream();
                        await body.CopyToAsync(ms).ConfigureAwait(false);
                        resp.Data = ms.ToArray();
                    }
                }
                Report(HTTPRequestStates.Finished);
            }
            catch (System.Threading.Tasks.TaskCanceledException e)
            {
                Exception = e;
                Report(HTTPRequestStates.TimedOut);
            }
            catch (Exception e)
            {
                Exception = e;
                Report(HTTPRequestStates.Error);
            }
        }
    }
}
