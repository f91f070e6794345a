/*
 * A WebClient that applies one configurable Timeout to every request it creates.
 */
using System;
using System.Net;

namespace SCStatistic.Model.Web
{
    public class CustomWebClient : WebClient
    {
        public TimeSpan Timeout { get; set; }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            var request = base.GetWebRequest(uri);

            if (request == null)
            {
                return null;
            }

            // The total timeout and, for HTTP, the read/write timeout share this value; a Timeout
            // of 30 seconds becomes 30000 ms.
            var timeout = (int)Timeout.TotalMilliseconds;
            request.Timeout = timeout;

            if (request is HttpWebRequest)
            {
                ((HttpWebRequest)request).ReadWriteTimeout = timeout;
            }

            return request;
        }
    }
}
