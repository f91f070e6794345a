using System;
using System.Collections.Generic;
using System.IO;
using IxviBex.view;

namespace OnshapeWPF.Api.Client.Model
{
    /// <summary>
    /// An Onshape document as the documents API returns it. The base class shows or hides the
    /// document's buttons in the list.
    /// </summary>
    public class OnshapeDocument : InfoButtonHider
    {
        public string id { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public DateTime? createdAt { get; set; }
        public DateTime? modifiedAt { get; set; }
        public OnshapeThumbnailInfo thumbnail { get; set; }

        /// <summary>
        /// The thumbnail downloadDocumentsThumbnail saved, or "default" while there is none, for the
        /// tile's StringToImageConverter.
        /// </summary>
        public string cachedThumbnail => File.Exists(MainWindow.TempDir + id + ".jpg") ? MainWindow.TempDir + id + ".jpg" : "default";

        /// <summary>
        /// True when the document's thumbnail is offered in the given size, e.g. "300x170".
        /// </summary>
        public bool checkConstantSizeImage(string size)
        {
            if (thumbnail?.sizes == null)
            {
                return false;
            }
            foreach (OnshapeThumbnail thumb in thumbnail.sizes)
            {
                if (size.Equals(thumb.size))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// The thumbnail object of a document: the sizes it can be downloaded in.
    /// </summary>
    public class OnshapeThumbnailInfo
    {
        public List<OnshapeThumbnail> sizes { get; set; } = new List<OnshapeThumbnail>();
    }

    public class OnshapeThumbnail
    {
        public string size { get; set; }
    }
}
