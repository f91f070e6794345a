/*
 * Loads a mechanism from a zip package. The work runs on a worker thread: the package is extracted
 * into a new temporary folder, and the description entry is read with DataContractSerializer. Each
 * node's visual-model file name is then rewritten from its package-relative form to the absolute
 * path of the extracted file. The extracted folder is kept on disk and recorded in the mechanism's
 * cache folders, because the nodes now point into it. Any failure is logged, and the caller gets
 * null instead of an exception.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using System.Xml;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.OSD;
using Assets.Scripts.Model.Presenters;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Serialization.MachineScheme;
using Newtonsoft.Json;
using UnityEngine;
using Convert = System.Convert;
using Path = System.IO.Path;

namespace Assets.Scripts.Serialization.MechanismData
{
    public class MechanismDataDeserializer
    {
        public static async Task<Mechanism> DeserializeMechanism(string zipFileName)
        {
            Mechanism deserializedMechanism = null;
            try
            {
                await Task.Run(() =>
                {
                    // A null or missing package ends the worker early, so the method returns null.
                    if (zipFileName == null || !File.Exists(zipFileName)) return;
                    // A GUID folder keeps each call's extraction apart from the others. The
                    // trailing backslash lets entry names be appended directly, and it gives
                    // IsInsideFolder a prefix that cannot match a sibling folder whose name merely
                    // starts the same way.
                    string descriptionTempFileName = Path.GetTempPath() + Guid.NewGuid() + "\\";
                    ZipFile.ExtractToDirectory(zipFileName, descriptionTempFileName);
                    string descriptionFileName = descriptionTempFileName +
                                                 MechanismsLibraryContext.Instance.DescriptionEntryName;
                    FileStream stream = File.Open(descriptionFileName, FileMode.Open);
                    using (stream)
                    {
                        try
                        {
                            // MaxDepth caps element nesting at 64, so a more deeply nested
                            // description makes ReadObject throw, and that error is caught and
                            // logged below.
                            var quotas = new XmlDictionaryReaderQuotas { MaxDepth = 64 };
                            var reader = XmlDictionaryReader.CreateTextReader(stream, quotas);
                            DataContractSerializer deserializer = new DataContractSerializer(typeof(Mechanism));
                            MLogger.Log("Deserialize mechanism: " + descriptionFileName);
                            // Passing true makes the serializer check that the root element
                            // matches the Mechanism data contract name before it reads anything.
                            object deserializationResult = deserializer.ReadObject(reader, true);
                            MLogger.Log("Mechanism deserialized: " + (deserializationResult != null));
                            deserializedMechanism = (Mechanism)deserializationResult;
                            deserializedMechanism.InitAfterDeserialization();
                        }
                        catch (Exception e)
                        {
                            // A read failure is only logged. With no mechanism assigned, the node
                            // pass below is skipped and null is returned.
                            MLogger.Error(e);
                        }
                    }
                    stream.Close();
                    if (deserializedMechanism)
                    {
                        foreach (Node node in deserializedMechanism.Nodes)
                        {
                            // The stored file name is relative to the package root, for example
                            // "Images\part.osd", so it is resolved against the extraction folder.
                            string visualModelFileName = descriptionTempFileName + node.VisualModel.FileName;
                            // A name that resolves outside the extraction folder, for example one
                            // containing "..\", is skipped. That node keeps its stored name, and
                            // no file outside the folder is renamed or referenced.
                            if (!IsInsideFolder(visualModelFileName, descriptionTempFileName)) continue;
                            if (File.Exists(visualModelFileName))
                            {
                                string correctNodeFileName = Path.GetDirectoryName(visualModelFileName) + "\\" +
                                                             AssemblyContext.Assembly.CheckOSDName(
                                                                 System.IO.Path.GetFileNameWithoutExtension(
                                                                     visualModelFileName), true);
                                // The comparison ignores case, so the file is moved only when the
                                // normalised name really differs from the current one, not merely
                                // in letter case.
                                if (!visualModelFileName.Equals(correctNodeFileName, StringComparison.OrdinalIgnoreCase))
                                {
                                    File.Move(visualModelFileName, correctNodeFileName);
                                    visualModelFileName = correctNodeFileName;
                                }
                            }
                            // The existence check is repeated after a possible move. A node whose
                            // file is absent keeps its relative name.
                            if (File.Exists(visualModelFileName))
                            {
                                node.VisualModel.FileName = visualModelFileName;
                            }
                        }
                        // The extraction folder is not deleted here. It is handed over through
                        // CacheFolders, because the visual models now reference files inside it.
                        deserializedMechanism.ImportedFilesDataObject.CacheFolders.Add(descriptionTempFileName);
                        deserializedMechanism.NeedCalculateInitPosition = true;
                    }
                });
                return await Task.FromResult(deserializedMechanism);
            }
            catch (Exception exception)
            {
                MLogger.Error(exception);
                return null;
            }
        }

        /// <summary>
        /// Both paths are expanded with GetFullPath, which resolves "..", and then compared as a
        /// case-insensitive prefix. For example, folder "C:\T\g\" and path "C:\T\g\..\x.osd" expand
        /// to "C:\T\g\" and "C:\T\x.osd", so the result is false. A path that GetFullPath rejects
        /// also counts as outside.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            try
            {
                string fullFolder = Path.GetFullPath(folder);
                string fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
