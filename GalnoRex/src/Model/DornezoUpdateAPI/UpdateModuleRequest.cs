/*
 * Wraps one LocalModule for the update API and serializes itself, so the JSON body is an object
 * with a single LocalModule property holding that module's public properties.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GalnoRex.Model.Local;

namespace GalnoRex.Model.DornezoUpdateAPI
{
    public class UpdateModuleRequest
    {
        private LocalModule localModule = new LocalModule();

        public UpdateModuleRequest(LocalModule localModule)
        {
            this.localModule = localModule;
        }

        public LocalModule LocalModule
        {
            get { return localModule; }
            set { localModule = value; }
        }

        /// <summary>
        /// Gives an empty string instead of null when serialization yields null, and the caller
        /// treats empty as "do not send".
        /// </summary>
        public String getJsonString()
        {
            string json = JsonConvert.SerializeObject(this);
            if (json != null)
            {
                return json;
            }
            return "";
        }
    }
}
