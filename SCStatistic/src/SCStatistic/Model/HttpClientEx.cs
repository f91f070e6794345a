/*
 * Wraps HttpClient and passes handler ownership straight through to the base constructors.
 */
using System.Net.Http;
using System.Net.Http.Headers;

namespace SCStatistic.Model
{
    class HttpClientEx : HttpClient
    {

        public HttpClientEx(HttpMessageHandler handler, bool disposeHandler) : base(handler, disposeHandler)
        {
        }

        public HttpClientEx(HttpMessageHandler handler) : base(handler)
        {
        }

        /// <summary>
        /// Clears the default headers before releasing the client through the base Dispose(bool).
        /// </summary>
        public new void Dispose()
        {
            DefaultRequestHeaders.Clear();
            base.Dispose(true);
        }
    }
}
