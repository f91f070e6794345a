/*
 * Synchronous helpers that perform one GET or JSON POST with a per-call timeout and UTF-8 encoding
 * and return the response body as a string. Each call creates and disposes its own
 * CustomWebClient.
 */
using SCStatistic.Model.Web;
using System;
using System.Text;

namespace SCStatistic.ServerConnector
{
    public class HttpUtils
    {
        public static string Get(string Url, int TimeOutSec)
        {
            var GetClient = new CustomWebClient()
            {
                Timeout = TimeSpan.FromSeconds(TimeOutSec),
                Encoding = Encoding.UTF8
            };
            var _Result= GetClient.DownloadString(Url);
            GetClient.Dispose();
            return _Result;
        }

        public static string Post(string Url, string Data, int TimeOutSec)
        {
            var PostClient = new CustomWebClient()
            {
                Timeout = TimeSpan.FromSeconds(TimeOutSec),
                Encoding = Encoding.UTF8
            };
            // UploadString sends a POST by default, and this header marks the body as JSON.
            PostClient.Headers.Add("Content-Type", "application/json");
            // Any network or HTTP error thrown here reaches the caller; AbstractExecutorConnector
            // catches it.
            var _result= PostClient.UploadString(Url, Data);
            PostClient.Dispose();
            return _result;
        }
    }
}
