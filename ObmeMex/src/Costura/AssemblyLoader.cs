/*
 * Serves assemblies that the runtime cannot find from compressed resources embedded in the
 * executing assembly. Attach subscribes ResolveAssembly to AppDomain.AssemblyResolve once. Each
 * request is handled in this order: the cache of names that already failed, then an already-loaded
 * assembly with the same simple name and culture, then the embedded copy. For the embedded copy,
 * the lookup key is mapped through assemblyNames to a resource name, inflated, and loaded from
 * bytes, with symbols from symbolNames when an entry exists. The static constructor fills both
 * maps before any of this can run. The failure cache is shared across callbacks and is only
 * touched under nullCacheLock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;

namespace Costura
{
    internal static class AssemblyLoader
    {
        /// <summary>
        /// Guards every read and write of nullCache, since resolve callbacks may run concurrently.
        /// </summary>
        private static object nullCacheLock;

        /// <summary>
        /// Keyed by the full requested display name (e.Name), so different versions of one simple
        /// name are cached separately; only key presence is used.
        /// </summary>
        private static Dictionary<string, bool> nullCache;

        /// <summary>
        /// Maps a lookup key to a manifest resource name; every name added ends in ".compressed",
        /// which makes LoadStream inflate it.
        /// </summary>
        private static Dictionary<string, string> assemblyNames;

        /// <summary>
        /// Same keys as assemblyNames, but only for assemblies embedded with a pdb; a missing key
        /// means the assembly loads without symbols.
        /// </summary>
        private static Dictionary<string, string> symbolNames;

        /// <summary>
        /// 0 until Attach first runs, then 1; written only through Interlocked.Exchange.
        /// </summary>
        private static int isAttached;

        /// <summary>
        /// Maps null to "", the same name the invariant culture has, so a null culture and the
        /// invariant culture compare as equal.
        /// </summary>
        private static string CultureToString(CultureInfo culture)
        {
            if (culture == null)
            {
                return "";
            }
            return culture.Name;
        }

        /// <summary>
        /// Matches on simple name and culture name only, both ignoring case, so a request for any
        /// version or public key token gets whichever loaded assembly GetAssemblies lists first
        /// with that name.
        /// </summary>
        private static Assembly ReadExistingAssembly(AssemblyName name)
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            Assembly[] assemblies = currentDomain.GetAssemblies();
            AssemblyName assemblyName;
            foreach (Assembly assembly in assemblies)
            {
                assemblyName = assembly.GetName();
                if (string.Equals(assemblyName.Name, name.Name, StringComparison.OrdinalIgnoreCase) && string.Equals(CultureToString(assemblyName.CultureInfo), CultureToString(name.CultureInfo), StringComparison.OrdinalIgnoreCase))
                {
                    return assembly;
                }
            }
            return null;
        }

        /// <summary>
        /// Read can return fewer bytes than the buffer holds, so only count bytes are written each
        /// pass; a return of 0 marks the end of the source.
        /// </summary>
        private static void CopyTo(Stream source, Stream destination)
        {
            byte[] array = new byte[81920];
            int count;
            while ((count = source.Read(array, 0, array.Length)) != 0)
            {
                destination.Write(array, 0, count);
            }
        }

        /// <summary>
        /// A ".compressed" resource is fully inflated into memory, so the returned stream has a
        /// Length for ReadStream and the resource and deflate streams can be disposed here. Any
        /// other name is returned as the raw resource stream.
        /// </summary>
        private static Stream LoadStream(string fullName)
        {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            if (fullName.EndsWith(".compressed"))
            {
                using (Stream stream = executingAssembly.GetManifestResourceStream(fullName))
                {
                    using (DeflateStream source = new DeflateStream(stream, CompressionMode.Decompress))
                    {
                        MemoryStream memoryStream = new MemoryStream();
                        CopyTo(source, memoryStream);
                        // CopyTo leaves the position at the end; without the reset the caller
                        // would read nothing.
                        memoryStream.Position = 0L;
                        return memoryStream;
                    }
                }
            }
            return executingAssembly.GetManifestResourceStream(fullName);
        }

        /// <summary>
        /// A null return means the name is not embedded; both callers in ReadFromEmbeddedResources
        /// rely on that.
        /// </summary>
        private static Stream LoadStream(Dictionary<string, string> resourceNames, string name)
        {
            string fullName;
            if (resourceNames.TryGetValue(name, out fullName))
            {
                return LoadStream(fullName);
            }
            return null;
        }

        /// <summary>
        /// Sizes the buffer from stream.Length, so the stream must support Length, as the
        /// MemoryStream from a compressed resource does.
        /// </summary>
        private static byte[] ReadStream(Stream stream)
        {
            byte[] array = new byte[stream.Length];
            stream.Read(array, 0, array.Length);
            return array;
        }

        /// <summary>
        /// The lookup key is the lower-cased simple name, with the culture name prefixed unchanged
        /// for satellites. For example, culture de-DE and name ObmeMexLocalization.resources give
        /// "de-DE.obmemexlocalization.resources".
        /// </summary>
        private static Assembly ReadFromEmbeddedResources(Dictionary<string, string> assemblyNames, Dictionary<string, string> symbolNames, AssemblyName requestedAssemblyName)
        {
            string assemblyName = requestedAssemblyName.Name.ToLowerInvariant();
            if (requestedAssemblyName.CultureInfo != null && !string.IsNullOrEmpty(requestedAssemblyName.CultureInfo.Name))
            {
                assemblyName = requestedAssemblyName.CultureInfo.Name + "." + assemblyName;
            }
            byte[] rawAssembly;
            // No assemblyNames entry yields null here, and ResolveAssembly then records the name
            // as failed.
            using (Stream stream = LoadStream(assemblyNames, assemblyName))
            {
                if (stream == null)
                {
                    return null;
                }
                rawAssembly = ReadStream(stream);
            }
            // A using block accepts a null stream, so assemblies without a symbolNames entry fall
            // through to the plain load below.
            using (Stream symbolStream = LoadStream(symbolNames, assemblyName))
            {
                if (symbolStream != null)
                {
                    byte[] rawSymbolStore = ReadStream(symbolStream);
                    return Assembly.Load(rawAssembly, rawSymbolStore);
                }
            }
            return Assembly.Load(rawAssembly);
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static Assembly ResolveAssembly(object sender, ResolveEventArgs e)
        {
            // Names that already failed return at once, without parsing the name, scanning loaded
            // assemblies or opening resources.
            lock (nullCacheLock)
            {
                if (nullCache.ContainsKey(e.Name))
                {
                    return null;
                }
            }
            // Parsing the display name gives the simple name, culture and flags that the lookups
            // and the retargetable check use.
            AssemblyName assemblyName = new AssemblyName(e.Name);
            // Reusing a loaded copy keeps one instance per simple name and culture in the domain
            // instead of loading the bytes again.
            Assembly assembly = ReadExistingAssembly(assemblyName);
            if (assembly != null)
            {
                return assembly;
            }
            assembly = ReadFromEmbeddedResources(assemblyNames, symbolNames, assemblyName);
            if (assembly == null)
            {
                // The name is cached before the retargetable fallback runs, so a repeat request
                // for it returns null even if Assembly.Load succeeds below.
                lock (nullCacheLock)
                {
                    nullCache[e.Name] = true;
                }
                if ((assemblyName.Flags & AssemblyNameFlags.Retargetable) != 0)
                {
                    assembly = Assembly.Load(assemblyName);
                }
            }
            // Returning null tells the runtime that this handler could not supply the assembly.
            return assembly;
        }

        /// <summary>
        /// Runs before the first use of the class, so both maps are complete before Attach can
        /// subscribe. Example: "Newtonsoft.Json, Culture=neutral" gives key "newtonsoft.json" and
        /// resource "costura.newtonsoft.json.dll.compressed"; that key has no symbolNames entry, so
        /// the assembly loads without symbols.
        /// </summary>
        static AssemblyLoader()
        {
            nullCacheLock = new object();
            nullCache = new Dictionary<string, bool>();
            assemblyNames = new Dictionary<string, string>();
            symbolNames = new Dictionary<string, string>();
            assemblyNames.Add("ca.obmemexlocalization.resources", "costura.ca.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("controlzex", "costura.controlzex.dll.compressed");
            symbolNames.Add("controlzex", "costura.controlzex.pdb.compressed");
            assemblyNames.Add("costura", "costura.costura.dll.compressed");
            assemblyNames.Add("cs.obmemexlocalization.resources", "costura.cs.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("de-CH.obmemexlocalization.resources", "costura.de-CH.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("de-DE.obmemexlocalization.resources", "costura.de-DE.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("dotnetzip", "costura.dotnetzip.dll.compressed");
            symbolNames.Add("dotnetzip", "costura.dotnetzip.pdb.compressed");
            assemblyNames.Add("es.obmemexlocalization.resources", "costura.es.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("fr.obmemexlocalization.resources", "costura.fr.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("hu.obmemexlocalization.resources", "costura.hu.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("it.obmemexlocalization.resources", "costura.it.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("ja.obmemexlocalization.resources", "costura.ja.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("mahapps.metro", "costura.mahapps.metro.dll.compressed");
            assemblyNames.Add("mahapps.metro.iconpacks", "costura.mahapps.metro.iconpacks.dll.compressed");
            symbolNames.Add("mahapps.metro.iconpacks", "costura.mahapps.metro.iconpacks.pdb.compressed");
            symbolNames.Add("mahapps.metro", "costura.mahapps.metro.pdb.compressed");
            assemblyNames.Add("microsoft.threading.tasks", "costura.microsoft.threading.tasks.dll.compressed");
            assemblyNames.Add("microsoft.threading.tasks.extensions.desktop", "costura.microsoft.threading.tasks.extensions.desktop.dll.compressed");
            assemblyNames.Add("microsoft.threading.tasks.extensions", "costura.microsoft.threading.tasks.extensions.dll.compressed");
            assemblyNames.Add("newtonsoft.json", "costura.newtonsoft.json.dll.compressed");
            assemblyNames.Add("pl.obmemexlocalization.resources", "costura.pl.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("pt-BR.obmemexlocalization.resources", "costura.pt-BR.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("pt-PT.obmemexlocalization.resources", "costura.pt-PT.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("ru.obmemexlocalization.resources", "costura.ru.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("obmemexlocalization", "costura.obmemexlocalization.dll.compressed");
            assemblyNames.Add("sharpvectors.converters.wpf", "costura.sharpvectors.converters.wpf.dll.compressed");
            assemblyNames.Add("sharpvectors.core", "costura.sharpvectors.core.dll.compressed");
            assemblyNames.Add("sharpvectors.css", "costura.sharpvectors.css.dll.compressed");
            assemblyNames.Add("sharpvectors.dom", "costura.sharpvectors.dom.dll.compressed");
            assemblyNames.Add("sharpvectors.model", "costura.sharpvectors.model.dll.compressed");
            assemblyNames.Add("sharpvectors.rendering.gdi", "costura.sharpvectors.rendering.gdi.dll.compressed");
            assemblyNames.Add("sharpvectors.rendering.wpf", "costura.sharpvectors.rendering.wpf.dll.compressed");
            assemblyNames.Add("sharpvectors.runtime.wpf", "costura.sharpvectors.runtime.wpf.dll.compressed");
            assemblyNames.Add("sk.obmemexlocalization.resources", "costura.sk.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("system.io", "costura.system.io.dll.compressed");
            assemblyNames.Add("system.runtime", "costura.system.runtime.dll.compressed");
            assemblyNames.Add("system.threading.tasks", "costura.system.threading.tasks.dll.compressed");
            assemblyNames.Add("system.windows.interactivity", "costura.system.windows.interactivity.dll.compressed");
            assemblyNames.Add("tr.obmemexlocalization.resources", "costura.tr.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("zh-Hans.obmemexlocalization.resources", "costura.zh-Hans.obmemexlocalization.resources.dll.compressed");
            assemblyNames.Add("zh-Hant.obmemexlocalization.resources", "costura.zh-Hant.obmemexlocalization.resources.dll.compressed");
        }

        /// <summary>
        /// Exchange returns the previous value, so only the first caller sees 0 and subscribes;
        /// repeated or concurrent calls add the handler once.
        /// </summary>
        public static void Attach()
        {
            if (Interlocked.Exchange(ref isAttached, 1) != 1)
            {
                AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
            }
        }
    }
}
