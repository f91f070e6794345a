/*
 * Holds the update API's reply, an error text and a need-update flag, and builds it from JSON.
 * Newtonsoft creates the object through its default constructor, so properties missing from the
 * JSON keep Error "" and NeedUpdate false.
 */
using System;
using Newtonsoft.Json;


namespace GalnoRex.Model.DornezoUpdateAPI
{
    public class UpdateModulesResponse
    {
        private String error = "";

        public String Error
        {
            get { return error; }
            set { error = value;}
        }
        
        private bool needUpdate = false;

        public bool NeedUpdate
        {
            get { return needUpdate; }
            set { needUpdate = value; }
        }

        // validity of UpdateModulesResponse
        public bool isValid()
        {
            return error.Equals("");
        }

        public static UpdateModulesResponse getUpdateModulesResponseFromJson(String jsonString)
        {
            UpdateModulesResponse obj = new UpdateModulesResponse();
            // Null input gives the default object, which is valid and says no update is needed.
            if (jsonString == null) return obj;
            try {
                UpdateModulesResponse tmp = JsonConvert.DeserializeObject<UpdateModulesResponse>(jsonString);
                if (tmp != null)
                {
                    obj = tmp;
                }
            }
            catch (Exception e)
            {
                String errorString = "Deserialize response object error:" + e.Message;
                GalnoRex.Model.Logger.FileLogger.writeLog(PublicConstants.logFn, errorString);
                // Putting the message into Error makes isValid false, so the caller ignores
                // NeedUpdate.
                obj.Error = errorString;
            }
            return obj;
        }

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
