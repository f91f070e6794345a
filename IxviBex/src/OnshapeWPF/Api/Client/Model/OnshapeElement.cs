using System.IO;
using Newtonsoft.Json;

namespace OnshapeWPF.Api.Client.Model
{
    /// <summary>
    /// One tab of a document workspace: a part studio, an assembly, or an uploaded file (blob).
    /// documentId and documentName are filled in by the windows.
    /// </summary>
    public class OnshapeElement
    {
        public string id { get; set; }
        public string name { get; set; }
        public string elementType { get; set; }
        public string documentId { get; set; }
        public string documentName { get; set; }

        /// <summary>
        /// A TelbeRa project is an uploaded file (blob) whose name ends in ".stc".
        /// </summary>
        [JsonIgnore]
        public bool isTelbeRaProject =>
            "BLOB".Equals(elementType) && name != null && name.ToLower().EndsWith(".stc");

        /// <summary>
        /// The thumbnail downloadElementsThumbnail saved, or "default" while there is none, for the
        /// grid's StringToImageConverter.
        /// </summary>
        [JsonIgnore]
        public string cachedThumbnail => File.Exists(MainWindow.TempDir + id + ".jpg") ? MainWindow.TempDir + id + ".jpg" : "default";
    }
}
