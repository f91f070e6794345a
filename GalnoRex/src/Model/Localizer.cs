/*
 * Translates a fixed set of interface phrases through a SOAP service and serves them by their
 * English text. loadTranslations registers every phrase and joins them with the "[@]" separator
 * into one request. It then splits the reply back onto the words in the same order. getTranslated
 * matches case-insensitively and substitutes the product name. The single instance holds the word
 * list shared by all callers, so lookups return the input unchanged until loadTranslations has
 * run.
 */
using System.Collections.Generic;
using IxviBex.ServiceReference;
using System.ServiceModel;
using System;

namespace GalnoRex.Model
{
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
            // An empty translation, for example an empty segment in the service reply, reads back
            // as the source phrase.
            get => translation.Length > 0 ? translation : word;
            set => translation = value;
        }
    }

    public sealed class Localizer
    {
        List<LocalizableWord> words = new List<LocalizableWord>();
        /// <summary>
        /// Created at type initialization, and the private constructor keeps this the only
        /// instance.
        /// </summary>
        private static readonly Localizer instance = new Localizer();

     /// <summary>
     /// These English texts serve both as the keys passed to getTranslated and as the source
     /// phrases sent for translation.
     /// </summary>
     public static readonly string rsInitializing = "Initializing";
        public static readonly string rsPreparing = "Preparing environment";
        public static readonly string rsScanning = "Scanning";
        public static readonly string rsConnecting = "Connecting";
        public static readonly string rsAnalyzing = "Analyzing";
        public static readonly string rsUpdatesFound = "Updates found";
        public static readonly string rsUpdatesNotFound = "Updates not Found";
        public static readonly string rsDownloading = "Downloading";
        public static readonly string rsTelbeRaUpdate = "TelbeRa update";
        public static readonly string rsTelbeRaReady = "TelbeRa is ready to update";
        public static readonly string rsUpdate = "Update";
        public static readonly string rsNotNow = "Not now";
        public static readonly string rsNever = "Never";
        public static readonly string rsCancel = "Cancel";
        public static readonly string rsClose = "Close TelbeRa";
        public static readonly string rsUpdating = "Updating";
        public static readonly string rsFinish = "Finish";
        public static readonly string rsClickToUpdate = "Click to update software";

        Localizer()
        {

        }

        public static Localizer Instance => instance;

        /// <summary>
        /// Appends all eighteen phrases and then makes one blocking service call. Nothing here
        /// catches, so a communication fault propagates out and leaves the words untranslated.
        /// </summary>
        public void loadTranslations(string DUID)
        {
            words.Add(new LocalizableWord(rsInitializing));
            words.Add(new LocalizableWord(rsPreparing));
            words.Add(new LocalizableWord(rsScanning));
            words.Add(new LocalizableWord(rsConnecting));
            words.Add(new LocalizableWord(rsAnalyzing));
            words.Add(new LocalizableWord(rsUpdatesFound));
            words.Add(new LocalizableWord(rsUpdatesNotFound));
            words.Add(new LocalizableWord(rsDownloading));
            words.Add(new LocalizableWord(rsTelbeRaUpdate));
            words.Add(new LocalizableWord(rsTelbeRaReady));
            words.Add(new LocalizableWord(rsUpdate));
            words.Add(new LocalizableWord(rsNotNow));
            words.Add(new LocalizableWord(rsNever));
            words.Add(new LocalizableWord(rsCancel));
            words.Add(new LocalizableWord(rsClose));
            words.Add(new LocalizableWord(rsUpdating));
            words.Add(new LocalizableWord(rsFinish));
            words.Add(new LocalizableWord(rsClickToUpdate));
            // The list order fixes the segment order in the request, and separationPhrazes relies
            // on that order to pair each reply segment with its phrase.
            string phrazes = joinPhrazes();
            // The argument names an endpoint configuration that the generated client reads from
            // the application config file.
            DornezoSOAPServicePortTypeClient client = new DornezoSOAPServicePortTypeClient("DornezoSOAPServiceSOAP12port_http");
            string resultTranslated = client.translate(phrazes, DUID);
            separationPhrazes(resultTranslated);

        }

        private string joinPhrazes()
        {
            // Builds "Initializing[@]Preparing environment[@]…" with the separator only between
            // entries. An empty list yields an empty string.
            string joinedPhrazes = string.Empty;
            foreach (LocalizableWord loc in words)
            {
                if (joinedPhrazes.Length != 0)
                {
                    joinedPhrazes += "[@]";
                }

                joinedPhrazes += loc.Word;
            }
           
            return joinedPhrazes;
        }

        private void separationPhrazes(string translatedString)
        {
          // StringSplitOptions.None keeps empty segments, so positions stay aligned. For example,
          // the reply "A[@][@]C" gives "A", "" and "C", and the middle word falls back to its
          // source text. Extra segments are ignored. A reply with fewer segments than words throws
          // IndexOutOfRangeException.
          string[] translated = translatedString.Split(new String[] { "[@]" }, StringSplitOptions.None);
            int index = 0;
            foreach (LocalizableWord loc in words)
            {
                loc.Translation = translated[index];
                index++;
            }
        }

        public string getTranslated(string wanted)
        {
            foreach (LocalizableWord loc in words)
            {
                // Both sides are lowercased, so "updating" finds rsUpdating. The first match wins.
                if (loc.Word.ToLower().Equals(wanted.ToLower()))
                {
                    return replaceName(loc.Translation);
                }
            }
            // An unknown phrase comes back as given, without the product-name replacement.
            return wanted;
        }

        /// <summary>
        /// Runs after translation, so a translated text must keep the literal "TelbeRa" for the
        /// product name to be put in.
        /// </summary>
        private string replaceName(string wanted)
        {
            // Replace swaps every occurrence, not just the first.
            if (wanted.Contains("TelbeRa"))
            {
                return wanted.Replace("TelbeRa", Program.productName);
            }
            else return wanted;
        }

     
    }
}
