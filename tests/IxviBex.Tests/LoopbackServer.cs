/*
 * Runs an in-process HTTP server for tests. The constructor picks a free loopback port, starts an
 * HttpListener on it and leaves a background task that answers requests one at a time. Each
 * request is copied into a Request record and appended to Requests before the handler builds the
 * Reply, so a test can check afterwards exactly what the client sent. Dispose closes the listener,
 * which makes the pending wait for a request throw and ends the serving loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace IxviBex.Tests
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 (a free port) that records each request and answers it with
    /// the given handler.
    /// </summary>
    internal sealed class LoopbackServer : IDisposable
    {
        internal sealed class Request
        {
            public string Method, PathAndQuery, Authorization, Body;
        }

        internal sealed class Reply
        {
            public int Status = 200;
            public string ContentType = "application/json";
            public byte[] Body = new byte[0];
            /// <summary>
            /// Only sent when set; the redirect tests use it together with a 3xx Status.
            /// </summary>
            public string Location;

            public static Reply Json(string json) => new Reply { Body = Encoding.UTF8.GetBytes(json) };
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly Func<Request, Reply> handler;
        public readonly List<Request> Requests = new List<Request>();
        public readonly string BaseUri;

        public LoopbackServer(Func<Request, Reply> handler)
        {
            this.handler = handler;
            // FreeAddress ends with "/", which is trimmed so tests can append paths that start
            // with "/"; the listener prefix needs the slash back.
            BaseUri = FreeAddress().TrimEnd('/');
            listener.Prefixes.Add(BaseUri + "/");
            listener.Start();
            // The serving loop runs on a thread-pool task, so it runs alongside the test that
            // issues the requests.
            Task.Run(Serve);
        }

        /// <summary>
        /// "http://127.0.0.1:port/" with a port that is free now.
        /// </summary>
        public static string FreeAddress()
        {
            // Binding port 0 lets the operating system choose a free port; it is read and released
            // again before returning, so the caller can bind it afresh.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Closing the listener makes GetContextAsync throw; the loop treats any exception
                // here as the end of serving and returns quietly.
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                var request = new Request
                {
                    Method = context.Request.HttpMethod,
                    PathAndQuery = context.Request.Url.PathAndQuery,
                    Authorization = context.Request.Headers["Authorization"],
                    Body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd()
                };
                // The record is appended under a lock on the list before the handler runs, so it
                // is in Requests even if building the reply goes wrong.
                lock (Requests) Requests.Add(request);
                Reply reply = handler(request);
                context.Response.StatusCode = reply.Status;
                context.Response.ContentType = reply.ContentType;
                // Sets the Location header for redirect replies, such as the 307 in the export
                // test.
                if (reply.Location != null) context.Response.RedirectLocation = reply.Location;
                // The length is set before the body is written, so the response has a fixed
                // length; an empty Body sends zero bytes.
                context.Response.ContentLength64 = reply.Body.Length;
                context.Response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
