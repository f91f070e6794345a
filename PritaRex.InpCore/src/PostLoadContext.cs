using System.Reflection;
using System.Runtime.Loader;

namespace PritaRex.InpCore
{
    /// <summary>
    /// Collectible load context for looking into a postprocessor plug-in. Its references are
    /// resolved in the default context, so the plug-in sees the same SCPostprocessor assembly as
    /// the application, and the context can be unloaded once the plug-in is no longer referenced.
    /// </summary>
    internal class PostLoadContext : AssemblyLoadContext
    {
        public PostLoadContext(string PostFileName)
            : base("PostLoadContext: " + PostFileName, isCollectible: true)
        {
        }

        protected override Assembly? Load(AssemblyName assemblyName)
        {
            return null;
        }

        /// <summary>
        /// The bytes are read into memory, so the file stays free while the context lives.
        /// </summary>
        public Assembly LoadFromFile(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                return LoadFromStream(fs);
        }
    }
}
