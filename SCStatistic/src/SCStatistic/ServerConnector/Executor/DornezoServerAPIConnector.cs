/*
 * Talks to a public statistic API through the inherited SendRequest, posting anonymous objects
 * whose Method field names a Commands value. IsOnline and GetStatisticData both read the result
 * dynamically, catch and log any exception, and fall back to false or null. As a result, callers
 * cannot tell a failed request from an offline or empty answer.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using SCStatistic.Model;
using SCStatistic.Model.Responses;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Formatting;

namespace SCStatistic.ServerConnector.Executor
{
    public class DornezoServerAPIConnector : AbstractExecutorConnector
    {
        public class Config
        {
            public string PublicAPIUrl { get; set; }
            public string StatisticApiKey { get; set; }
        }

        public Config Configuration { get; private set; }

        public DornezoServerAPIConnector(Config config)
        {
            Configuration = config;
        }

        /// <summary>
        /// Member names are sent as text through ToString, so renaming one changes the request sent
        /// to the server.
        /// </summary>
        public enum Commands
        {
            IsOnline,
            GetStatisticData
        }

        public bool IsOnline()
        {
            var result = false;

            try
            {
                var raw = "";
                // The 1 sits in the timeout position that GetStatisticData uses. A missing or
                // non-boolean value lands in the catch and yields false.
                var response = SendRequest(Configuration.PublicAPIUrl, new { Method = Commands.IsOnline.ToString() }, 1, ref raw);

                result = response != null && (bool)response.value;
            }
            catch (Exception ex)
            {
                Controller.Log.Logger.Error(ex);
            }

            return result;
        }

        private string GetResponseMsg(dynamic response)
        {
            try
            {
                return response.message;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public List<RawModel> GetStatisticData(string licId, int timeOutSec, int startAt, int size)
        {
            List<RawModel> result = null;
            try
            {
                // The API key and the paging values travel nested under value, beside the Method
                // name.
                var param = new { Method = Commands.GetStatisticData.ToString() , value = new
                {
                    apiKey = Configuration.StatisticApiKey,
                    licId = licId,
                    startAt = startAt,
                    size = size
                } };
                var raw = "";

                var response = SendRequest(Configuration.PublicAPIUrl, param, timeOutSec, ref raw);

                // Returns null, not an empty list, when success is false, when value is null, or
                // when anything throws.
                if (response != null && (bool)response.success)
                {
                    JArray array = (JArray)response.value;
                    if (array != null)
                    {
                        result = array.ToObject<List<RawModel>>();
                    }
                }
            }
            catch (Exception ex)
            {
                Controller.Log.Logger.Error(ex);
            }

            return result;
        }
    }
}
