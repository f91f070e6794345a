/*
 * Loads assemblies the runtime cannot find from this assembly's embedded, deflate-compressed
 * manifest resources. Attach subscribes ResolveAssembly to the current AppDomain's AssemblyResolve
 * event once. A request is first checked against a cache of names already known to be missing,
 * then against assemblies already loaded, and only then read from the resource tables filled by
 * the static constructor. A matching symbol resource is loaded with the assembly when the table
 * has one.
 */
#pragma warning disable 1591

namespace Costura
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;
    using System.Threading;

    static class AssemblyLoader
    {
        /// <summary>
        /// Guards nullCache, because AssemblyResolve can be raised on several threads at once.
        /// </summary>
        static object nullCacheLock = new object();
        /// <summary>
        /// Holds full requested names (e.Name) for which no resource was found; only the presence
        /// of a key matters, never its value.
        /// </summary>
        static Dictionary<string, bool> nullCache = new Dictionary<string, bool>();
        /// <summary>
        /// Maps a lower-case simple name, prefixed with "culture." for satellite assemblies, to the
        /// resource that holds it.
        /// </summary>
        static Dictionary<string, string> assemblyNames = new Dictionary<string, string>();
        /// <summary>
        /// Same keys as assemblyNames but for symbol resources; here only "costura" has one.
        /// </summary>
        static Dictionary<string, string> symbolNames = new Dictionary<string, string>();
        /// <summary>
        /// Keys must match those built in ReadFromEmbeddedResources, e.g. a request for
        /// "SCStatisticLocalization.resources" with culture de-CH becomes
        /// "de-ch.scstatisticlocalization.resources". Dictionary.Add throws on a repeated key, so
        /// each key appears once.
        /// </summary>
        [DebuggerStepThrough]
        static AssemblyLoader()
        {
            assemblyNames.Add("ca.scstatisticlocalization.resources", "costura.ca.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("costura", "costura.costura.dll.compressed");
            symbolNames.Add("costura", "costura.costura.pdb.compressed");
            assemblyNames.Add("cs.scstatisticlocalization.resources", "costura.cs.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("de-ch.scstatisticlocalization.resources", "costura.de-ch.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("es.scstatisticlocalization.resources", "costura.es.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("fr.scstatisticlocalization.resources", "costura.fr.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("hu.scstatisticlocalization.resources", "costura.hu.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("it.scstatisticlocalization.resources", "costura.it.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("ja.scstatisticlocalization.resources", "costura.ja.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("microsoft.threading.tasks", "costura.microsoft.threading.tasks.dll.compressed");
            assemblyNames.Add("microsoft.threading.tasks.extensions.desktop", "costura.microsoft.threading.tasks.extensions.desktop.dll.compressed");
            assemblyNames.Add("microsoft.threading.tasks.extensions", "costura.microsoft.threading.tasks.extensions.dll.compressed");
            assemblyNames.Add("newtonsoft.json", "costura.newtonsoft.json.dll.compressed");
            assemblyNames.Add("pl.scstatisticlocalization.resources", "costura.pl.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("pt-br.scstatisticlocalization.resources", "costura.pt-br.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("pt-pt.scstatisticlocalization.resources", "costura.pt-pt.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("ru.scstatisticlocalization.resources", "costura.ru.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("scstatisticlocalization", "costura.scstatisticlocalization.dll.compressed");
            assemblyNames.Add("sk.scstatisticlocalization.resources", "costura.sk.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("system.net.http.formatting", "costura.system.net.http.formatting.dll.compressed");
            assemblyNames.Add("system.runtime.interopservices.runtimeinformation", "costura.system.runtime.interopservices.runtimeinformation.dll.compressed");
            assemblyNames.Add("system.valuetuple", "costura.system.valuetuple.dll.compressed");
            assemblyNames.Add("tr.scstatisticlocalization.resources", "costura.tr.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("zh-hans.scstatisticlocalization.resources", "costura.zh-hans.scstatisticlocalization.resources.dll.compressed");
            assemblyNames.Add("zh-hant.scstatisticlocalization.resources", "costura.zh-hant.scstatisticlocalization.resources.dll.compressed");
        }

        /// <summary>
        /// Maps a null culture to "" so a name without culture and one with the invariant culture
        /// (Name "") compare as equal.
        /// </summary>
        static string CultureToString(CultureInfo culture)
        {
            if (culture == null)
            {
                return "";
            }
            return culture.Name;
        }


        /// <summary>
        /// Returns the first loaded assembly whose simple name and culture match
        /// case-insensitively, ignoring version and public key, so an assembly already in the
        /// domain is reused rather than loaded a second time.
        /// </summary>
        static Assembly ReadExistingAssembly(AssemblyName name)
        {
            var currentDomain = AppDomain.CurrentDomain;
            var assemblies = currentDomain.GetAssemblies();

            foreach (var assembly in assemblies)
            {
                var assemblyName = assembly.GetName();
                if (String.Equals(assemblyName.Name, name.Name, StringComparison.OrdinalIgnoreCase) && String.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.OrdinalIgnoreCase))
                {
                    return assembly;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies in 81920-byte chunks until Read returns 0, the end of the source.
        /// </summary>
        static void CopyTo(Stream source, Stream destination)
        {
            var array = new byte[81920];
            int count;
            while ((count = source.Read(array, 0, array.Length)) != 0)
            {
                destination.Write(array, 0, count);
            }
        }

        /// <summary>
        /// A ".compressed" suffix marks deflate data. It is unpacked into a MemoryStream so the
        /// resource and deflate streams can be disposed while the returned stream stays usable. Any
        /// other name returns the raw resource stream.
        /// </summary>
        static Stream LoadStream(string fullName)
        {
            var thisAssembly = Assembly.GetExecutingAssembly();

            if (fullName.EndsWith(".compressed"))
            {
                using (var compressedStream = thisAssembly.GetManifestResourceStream(fullName))
                using (var deflateStream = new DeflateStream(compressedStream, CompressionMode.Decompress))
                {
                    var memStream = new MemoryStream();
                    CopyTo(deflateStream, memStream);
                    // Rewinds after the copy; without this the caller would read from the end and
                    // get no bytes.
                    memStream.Position = 0;

                    return memStream;
                }
            }

            return thisAssembly.GetManifestResourceStream(fullName);
        }

        /// <summary>
        /// Returns null when the name is not in the table, which callers take as "not embedded".
        /// </summary>
        static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string resourceName;
            if (resourceNames.TryGetValue(name, out resourceName))
            {
                return LoadStream(resourceName);
            }

            return null;
        }

        static byte[] ReadStream(Stream stream)
        {
            // The buffer is sized from stream.Length, so the stream must report its length.
            var buffer = new byte[stream.Length];
            stream.Read(buffer, 0, buffer.Length);
            return buffer;
        }

        static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            // Builds the table key: lower-case name, prefixed with the lower-case culture name
            // when there is one, e.g. "pt-br.scstatisticlocalization.resources".
            var assemblyName = requestedAssemblyName.Name.ToLowerInvariant();
            if (requestedAssemblyName.CultureInfo != null && !String.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
            {
                assemblyName = requestedAssemblyName.CultureInfo.Name.ToLowerInvariant() + "." + assemblyName;
            }

            byte[] assemblyData;
            using (var stream = LoadStream(assemblyNames, assemblyName))
            {
                // No resource for this key means this loader cannot supply the assembly.
                if (stream == null)
                {
                    return null;
                }

                assemblyData = ReadStream(stream);
            }

            // Symbols are optional; when found they are passed with the image so the loaded
            // assembly has debug information.
            using (var stream = LoadStream(symbolNames, assemblyName))
            {
                if (stream != null)
                {
                    var symbolData = ReadStream(stream);
                    return Assembly.Load(assemblyData, symbolData);
                }
            }

            return Assembly.Load(assemblyData);
        }

        /// <summary>
        /// Order matters: the cheap miss cache first, then already-loaded assemblies, then
        /// decompression from resources.
        /// </summary>
        public static Assembly ResolveAssembly(object sender, ResolveEventArgs e)
        {
            // The lock is held only for the lookup, so two threads can both search for the same
            // missing name; the later write below uses the indexer rather than Add, so it does not
            // throw.
            lock (nullCacheLock)
            {
                if (nullCache.ContainsKey(e.Name))
                {
                    return null;
                }
            }

            var requestedAssemblyName = new AssemblyName(e.Name);

            var existing = ReadExistingAssembly(requestedAssemblyName);
            if (existing != null)
            {
                return existing;
            }

            var assembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, requestedAssemblyName);
            if (assembly == null)
            {
                lock (nullCacheLock)
                {
                    // Later requests for this exact name return null at once without searching
                    // again.
                    nullCache[e.Name] = true;
                }

                // For a retargetable name, falls back to a normal load by name. Other misses
                // return null so the runtime reports the failure.
                if ((requestedAssemblyName.Flags & AssemblyNameFlags.Retargetable) != 0)
                {
                    return Assembly.Load(requestedAssemblyName);
                }
            }
            return assembly;
        }

        /// <summary>
        /// 0 until the first Attach, then 1.
        /// </summary>
        static int isAttached;
        [DebuggerStepThrough]
        public static void Attach()
        {
            // Exchange returns the previous value, so only the first caller sees 0 and subscribes;
            // repeat calls return early and the handler is never added twice.
            var num = Interlocked.Exchange(ref isAttached, 1);
            if (num == 1)
            {
                return;
            }
            var currentDomain = AppDomain.CurrentDomain;
            currentDomain.AssemblyResolve += ResolveAssembly;
        }
    }
}
#pragma warning restore 1591
