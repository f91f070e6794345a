/*
 * Loads a postprocessor assembly and reads its embedded Settings.xml resource. CreatePost loads
 * the assembly into the process for good, creates its Postprocessor type and attaches the parsed
 * settings. GetPostSettingsString instead loads the file into a separate load context, copies the
 * resource bytes out, unloads the context and forces collections until it is gone. Both paths take
 * the first resource whose name ends in .Settings.xml and strip a UTF-8 byte order mark before
 * decoding.
 */
using PritaRex.SCPostprocessor;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace PritaRex.InpCore
{
    internal static class PostLoader
    {
        /// <summary>
        /// Returns null for an empty string or when the settings object rejects the text, so
        /// callers only ever receive parsed settings.
        /// </summary>
        private static PostprocessorSettings? ParsePostSettings(string Settings)
        {
            if (!string.IsNullOrEmpty(Settings))
            {
                PostprocessorSettings post_settings = new PostprocessorSettings();

                if (post_settings.Parse(Settings))
                    return post_settings;
            }
            return null;
        }

        private static Assembly? LoadAssemblyFromFile(string? fileName)
        {
            Assembly? assembly = null;
            if (string.IsNullOrEmpty(fileName))
                return assembly;

            // Container paths are read into a byte array and loaded from memory; other paths are
            // loaded from disk. Either way the assembly stays loaded for the life of the process.
            if (TFileContainerExplorer.IsContainerPath(fileName))
            {
                byte[] data = TFileContainerExplorer.LoadFileBytes(fileName);
                assembly = System.Reflection.Assembly.Load(data);
            }
            else
            {
                assembly = System.Reflection.Assembly.LoadFrom(fileName);
            }
            return assembly;
        }

        public static TPostprocessor? CreatePost(string PostFileName)
        {
            Assembly? assembly = LoadAssemblyFromFile(PostFileName);
            if (assembly != null)
            {
                // The instance is created by its full type name through a parameterless
                // constructor. If the type is absent, null comes back and the method returns null
                // without logging.
                object? t = assembly.CreateInstance("PritaRex.SCPostprocessor.Postprocessor");
                if (t != null)
                {
                    // This is a direct cast, so an object of another type throws
                    // InvalidCastException here. Missing or unparsable settings leave the
                    // postprocessor's own Settings untouched.
                    TPostprocessor? post = (TPostprocessor)t;
                    if (GetPostSettingsStringRes(assembly, out string postSettings))
                    {
                        PostprocessorSettings? post_settings = ParsePostSettings(postSettings);
                        if (post_settings != null)
                        {
                            post.Settings = post_settings;
                        }
                    }
                    return post;
                }
              
            }
            else
            {
                Log.Error("Cannot load postprocessor: " + PostFileName);    
            }
            return null;
        }

        /// <summary>
        /// Combines the unloading read with parsing. Null means the file is not an assembly, has no
        /// settings resource, or its text does not parse.
        /// </summary>
        public static PostprocessorSettings? GetPostSettings(string PostFileName)
        {
            if (GetPostSettingsString(PostFileName, out string settings))
                return ParsePostSettings(settings);

            return null;
        }

        public static bool GetPostSettingsString(string PostFileName, out string settingsStr)
        {
            InpLog.Info("Start of GetPostSettingsString(\"" + PostFileName + "\")");

            bool result = false;
            settingsStr = "";
            if (!CheckFileIsAssembly(PostFileName))
                return result;

            // A fixed 512000-byte buffer that ExecuteAndUnload fills; it returns the number of
            // bytes it read.
            byte[] settingsData = new byte[512000];
            WeakReference alcWeakRef;
            int readed = ExecuteAndUnload(PostFileName, settingsData, out alcWeakRef);

            // The context can only unload once nothing refers to it. Each pass collects and runs
            // finalizers, and the loop gives up after 10 passes even if the weak reference is
            // still alive.
            for (int i = 0; alcWeakRef.IsAlive && (i < 10); i++)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }

            if (readed > 0)
            {
                InpLog.Info($"GetPostSettingsString: UTF8 encoding of settings file of size {readed}");
                // EF BB BF is the UTF-8 byte order mark. Skipping it keeps the mark out of the
                // string, so a 100-byte read that starts with a mark decodes 97 bytes.
                if ((readed >= 3) && (settingsData[0] == 0xEF) && (settingsData[1] == 0xBB) && (settingsData[2] == 0xBF))
                    settingsStr = Encoding.UTF8.GetString(settingsData, 3, readed - 3);
                else
                    settingsStr = Encoding.UTF8.GetString(settingsData, 0, readed);
                result = true;
            }
            alcWeakRef = null!;
            InpLog.Info($"GetPostSettingsString({PostFileName}) = result({result}), settings: {settingsStr}");
            return result;
        }

        public static bool CheckFileIsAssembly(string dllPath)
        {
            bool result = false;
            try
            {
                // Container paths are accepted without inspection. For disk files, GetAssemblyName
                // throws for a missing file or a non-managed image; those cases are logged and
                // give false, while other exception types propagate to the caller.
                if (!TFileContainerExplorer.IsContainerPath(dllPath))
                {
                    AssemblyName assemblyName =
                        AssemblyName.GetAssemblyName(dllPath);
                }
                result = true;
            }
            catch (FileNotFoundException ex)
            {
                Log.Exception(ex);
            }
            catch (BadImageFormatException ex)
            {
                Log.Exception(ex);
            }
            catch (FileLoadException ex)
            {
                Log.Exception(ex);
            }
            InpLog.Info($"CheckFileIsAssembly(\"{dllPath}\") = {result}");
            return result;
        }

        /// <summary>
        /// Kept out of line so the context and assembly locals die with this frame, which lets the
        /// caller's collection loop see the weak reference go dead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static private int ExecuteAndUnload(string assemblyPath, byte[] settingsData, out WeakReference alcWeakRef)
        {
            int readed = 0;
            PostLoadContext alc = new PostLoadContext(assemblyPath);
            alcWeakRef = new WeakReference(alc);

            Assembly? assembly = alc.LoadFromFile(assemblyPath);

            if (assembly != null)
            {
                InpLog.Info("ExecuteAndUnload: assembly loaded: " + assemblyPath);

                string? SettingsXmlResource = null;
                string[] resources = assembly.GetManifestResourceNames();
                for (int i = 0; i < resources.Length; i++)
                {
                    if (resources[i].EndsWith(".Settings.xml"))
                    {
                        SettingsXmlResource = resources[i];
                        break;
                    }
                }

                if (SettingsXmlResource != null)
                {
                    InpLog.Info("ExecuteAndUnload: settings file found is ok: " + SettingsXmlResource);
                    using (Stream? resStream = assembly.GetManifestResourceStream(SettingsXmlResource))
                    {
                        if (resStream != null)
                        {
                            readed = (int)resStream.Length;
                            resStream.Read(settingsData, 0, readed);
                        }
                    }
                }
                else
                {
                    InpLog.Info("ExecuteAndUnload: settings file not found");
                }
            }
            // Unload is requested on every path, including when loading returned null; the actual
            // release happens at a later collection.
            alc.Unload();
            return readed;
        }

        /// <summary>
        /// Uses the same resource search as ExecuteAndUnload, but on an assembly that stays loaded,
        /// with a buffer sized to the resource instead of a fixed one.
        /// </summary>
        private static bool GetPostSettingsStringRes(Assembly? assembly, out string SettingsStr)
        {
            bool res = false;
            SettingsStr = "";
            if (assembly != null)
            {
                string? SettingsXmlResource = null;
                string[] resources = assembly.GetManifestResourceNames();
                for (int i = 0; i < resources.Length; i++)
                {
                    if (resources[i].EndsWith(".Settings.xml"))
                    {
                        SettingsXmlResource = resources[i];
                        break;
                    }
                }

                if (SettingsXmlResource != null)
                {
                    Stream? Res = assembly.GetManifestResourceStream(SettingsXmlResource);
                    if (Res != null)
                    {
                        byte[] data = new byte[Res.Length];
                        Res.Read(data, 0, (int)Res.Length);
                        if ((Res.Length >= 3) && (data[0] == 0xEF) && (data[1] == 0xBB) && (data[2] == 0xBF))
                            SettingsStr = Encoding.UTF8.GetString(data, 3, (int)Res.Length - 3);
                        else
                            SettingsStr = Encoding.UTF8.GetString(data);
                        res = true;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// True only when the file loads as an assembly and carries a non-empty Settings.xml
        /// resource. Each call loads and unloads the file again.
        /// </summary>
        public static bool IsCorrectPostprocessorDll(string PostFileName)
        {
            InpLog.Info("Start of IsCorrectPostprocessorDll(\"" + PostFileName + "\")");
            string? settingsStr;
            return GetPostSettingsString(PostFileName, out settingsStr) && !string.IsNullOrEmpty(settingsStr);
        }
    }
}
