using System;
using System.Collections.Generic;
using IxviBex.ServiceReference;

namespace IxviBex.common
{
    /// <summary>
    /// English source text paired with its translation; an empty translation reads back as the
    /// source text.
    /// </summary>
    internal class LocalizableWord
    {
        private string word = "";
        private string translation = "";
        public LocalizableWord(string wrd)
        {
            word = wrd;
        }
        public string Word
        {
            get => word;
            set => word = value;
        }

        public string Translation
        {
            get => translation.Length > 0 ? translation : word;
            set => translation = value;
        }
    }

    /// <summary>
    /// Singleton holding the interface phrases. The rs fields are both lookup keys and the English
    /// texts shown until (or unless) the installer service has translated them.
    /// </summary>
    public sealed class Localizer
    {
        List<LocalizableWord> words = new List<LocalizableWord>();
        private static readonly Localizer instance = new Localizer();

        public static readonly string rsAreSureDeleteDocument = "Are you sure you want to delete the document";
        public static readonly string rsConnectionLost = "Connection lost";
        public static readonly string rsDocIsNotLoaded = "Document is not loaded";
        public static readonly string rsDocument = "Document";
        public static readonly string rsDownloading = "Downloading";
        public static readonly string rsFailed = "Failed";
        public static readonly string rsInitializing = "Initializing";
        public static readonly string rsLoginInBrowser = "Login in browser";
        public static readonly string rsNeedUpdate = "Part studio changed";
        public static readonly string rsNotRun = "TelbeRa is not running";
        public static readonly string rsOpenBrowser = "Open Onshape in the browser";
        public static readonly string rsPrjectFound = "Project found";
        public static readonly string rsProjectDownloading = "Downloading project";
        public static readonly string rsSending = "Sending";
        public static readonly string rsTitle = "TelbeRa Onshape";
        public static readonly string rsTryingToDownload = "Trying to download";
        public static readonly string rsUnlinkedFromAccount = "You are signed out of your Onshape account";
        public static readonly string rsUpdating = "Updating";
        public static readonly string rsUploading = "Uploading";
        public static readonly string rsWarning = "Warning";

        /// <summary>
        /// Private so that Instance is the only copy.
        /// </summary>
        Localizer()
        {

        }

        public static Localizer Instance => instance;

        /// <summary>
        /// Sends every phrase to the translation service in one call, "[@]"-joined; the reply is
        /// matched back in the same order. The windows call this on a worker thread while they
        /// already read texts, so the list is swapped in whole. When the service cannot be
        /// reached the error is logged and the English texts stay.
        /// </summary>
        public void loadTranslations(string DUID)
        {
            var loaded = new List<LocalizableWord>();
            foreach (string phrase in new[] { rsAreSureDeleteDocument, rsConnectionLost, rsDocIsNotLoaded, rsDocument,
                rsDownloading, rsFailed, rsInitializing, rsLoginInBrowser, rsNeedUpdate, rsNotRun, rsOpenBrowser,
                rsPrjectFound, rsProjectDownloading, rsSending, rsTitle, rsTryingToDownload, rsUnlinkedFromAccount,
                rsUpdating, rsUploading, rsWarning })
            {
                loaded.Add(new LocalizableWord(phrase));
            }
            try
            {
                // The endpoint is configured in the program's App.config.
                DornezoSOAPServicePortTypeClient client = new DornezoSOAPServicePortTypeClient("DornezoSOAPServiceSOAP12port_http");
                string resultTranslated = client.translate(joinPhrazes(loaded), DUID);
                separationPhrazes(loaded, resultTranslated);
            }
            catch (Exception ex)
            {
                Logger.writeToLog(ex);
            }
            words = loaded;
        }

        private static string joinPhrazes(List<LocalizableWord> list)
        {
            string joinedPhrazes = string.Empty;
            foreach (LocalizableWord loc in list)
            {
                if (joinedPhrazes.Length != 0)
                {
                    joinedPhrazes += "[@]";
                }

                joinedPhrazes += loc.Word;
            }

            return joinedPhrazes;
        }

        /// <summary>
        /// The reply must hold at least as many "[@]"-separated parts as there are words, in the
        /// same order. Extra parts are ignored. An empty part keeps the English text.
        /// </summary>
        private static void separationPhrazes(List<LocalizableWord> list, string translatedString)
        {
            string[] translated = translatedString.Split(new String[] { "[@]" }, StringSplitOptions.None);
            for (int index = 0; index < list.Count; index++)
            {
                list[index].Translation = translated[index];
            }
        }

        /// <summary>
        /// Case-insensitive lookup; an unknown phrase, or any phrase before loadTranslations, comes
        /// back unchanged.
        /// </summary>
        public string getTranslated(string wanted)
        {
            foreach (LocalizableWord loc in words)
            {
                if (loc.Word.ToLower().Equals(wanted.ToLower()))
                {
                    return loc.Translation;
                }
            }
            return wanted;
        }
    }
}
