using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Assets.Scripts.Common.Utils
{
    /// <summary>
    /// Asynchronous HTTP GET and JSON POST; each returns the response body and throws when the server answers with an
    /// error status or does not answer within the timeout.
    /// </summary>
    public static class HttpUtils
    {
        public static async Task<string> Get(string url, int timeOutSec)
        {
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeOutSec) })
            using (var response = await client.GetAsync(url))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
        }

        public static async Task<string> Post(string url, string json, int timeOutSec)
        {
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeOutSec) })
            using (var content = new StringContent(json ?? "", Encoding.UTF8, "application/json"))
            using (var response = await client.PostAsync(url, content))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
        }
    }
}
