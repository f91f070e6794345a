using System.Drawing;
using System.Reflection;

namespace IxviBex.Properties
{
    /// <summary>
    /// The program's resources. defaultPic is the blank picture shown for a document or element
    /// that has no cached thumbnail (embedded file defaultPic.png).
    /// </summary>
    internal class Resources
    {
        internal static Bitmap defaultPic
        {
            get
            {
                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("IxviBex.Properties.defaultPic.png"))
                using (var image = new Bitmap(stream))
                {
                    // A copy, because a Bitmap read from a stream needs that stream while it lives.
                    return new Bitmap(image);
                }
            }
        }
    }
}
