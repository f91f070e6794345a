using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace LicenseManagerLib.Controller.ServerConnector
{
    public class HttpUtils
    {
        /// <summary>
        /// Posts Data as a UTF-8 JSON body and returns the reply text, also for an HTTP error
        /// status that carries a body; network and timeout errors propagate. Cancelling the token
        /// aborts the request.
        /// </summary>
        public static string Post(string Url, string Data, int TimeOutSec, CancellationToken token = default(CancellationToken))
        {
            var request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "POST";
            request.ContentType = "application/json";
            request.Timeout = request.ReadWriteTimeout = TimeOutSec * 1000;
            byte[] body = Encoding.UTF8.GetBytes(Data);
            using (token.Register(request.Abort))
            {
                token.ThrowIfCancellationRequested();
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
                try
                {
                    using (var response = request.GetResponse())
                        return Read(response);
                }
                catch (WebException e) when (e.Response != null)
                {
                    using (e.Response)
                        return Read(e.Response);
                }
            }
        }

        private static string Read(WebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return reader.ReadToEnd();
        }
    }
}
