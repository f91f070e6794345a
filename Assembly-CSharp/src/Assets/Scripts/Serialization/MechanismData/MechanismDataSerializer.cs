/*
 * Saves a mechanism into a zip package. The package holds an XML description, copies of the node
 * model files under "Images/", a JSON parameters entry and a preview image. The description is
 * written while the live mechanism is temporarily changed: node file names are rewritten to
 * package form, the base location is reset to identity, and incoming connections are detached. All
 * of these changes are undone in a finally block, so the scene keeps its state even when writing
 * fails. Each step produces a temporary file, and SaveMechanismToZip then packs the files together
 * and removes the description and copied-model temporaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.OSD;
using Assets.Scripts.Model.Presenters;
using Assets.Scripts.Serialization.MachineScheme;
using Newtonsoft.Json;
using UnityEngine;
using Path = System.IO.Path;
using MachineSchemeData = Assets.Scripts.Serialization.MachineScheme.MachineSchemeData;

namespace Assets.Scripts.Serialization.MechanismData
{
    public class MechanismDataSerializer
    {
        /// <summary>
        /// The three temporary files are produced one after another, with only the preview awaited,
        /// and are then zipped. The method returns false when zipping fails, which includes a
        /// failed earlier step whose null or empty file name makes the archive call throw.
        /// </summary>
        public static async Task<bool> SerializeMechanism(MechanismPresenter mechanismPresenter,
            string targetZipFileName)
        {
            MechanismPresenter presenterSaved = mechanismPresenter;
            string targetZipFileNameSaved = targetZipFileName;
            (string mechanismDescriptionFileName, Dictionary<Node, string> copiedFilesDictionary) =
                SaveMechanismDescriptionTempFile(mechanismPresenter);
            string mechanismMetaFileName = SaveMechanismMetaFileTempFile(mechanismPresenter);
            string mechanismPreviewTempFileName = await SaveMechanismPreviewTempFileAsync(mechanismPresenter);

            return SaveMechanismToZip(presenterSaved, targetZipFileNameSaved,
                (mechanismDescriptionFileName, copiedFilesDictionary), mechanismMetaFileName,
                mechanismPreviewTempFileName);
        }

        /// <summary>
        /// Writes the description to a temporary file and returns its name together with the
        /// node-to-copy map that SaveAndChangeNodeImagesPaths fills. On any exception the result is
        /// (null, null); the finally block has already restored the mechanism by then.
        /// </summary>
        private static (string mechanismDescriptionFileName, Dictionary<Node, string> copiedFilesDictionary) SaveMechanismDescriptionTempFile(
            MechanismPresenter mechanismPresenter)
        {
            try
            {
                Dictionary<Node, string> copiedFilesDictionary = new Dictionary<Node, string>();
                string tempFileName = Path.GetTempFileName();
                Stream descriptionStream = new FileStream(tempFileName, FileMode.Create);
                DataContractSerializer mechanismSerializer = new DataContractSerializer(typeof(Mechanism));
                using (descriptionStream)
                {
                    // Node file names are switched to their package form here, before the write.
                    // The returned old names are restored in the finally block below.
                    Dictionary<Node, string> nodesFileNames =
                        SaveAndChangeNodeImagesPaths(mechanismPresenter, copiedFilesDictionary);
                    // The base node's matrix is saved so it can be restored after ResetToIdentity,
                    // which makes the description store the mechanism at the origin.
                    Matrix4x4 mechanismLocationMatrixSaved = mechanismPresenter.Base.Node.Location.Matrix;
                    Connection mechanismBaseConnection = null;
                    Dictionary<ConnectionPlace, Connection> incomingConnectionPlacesSaved =
                        new Dictionary<ConnectionPlace, Connection>();
                    try
                    {
                    mechanismPresenter.Base.Node.Location.ResetToIdentity();
                    ConnectionPlace connectionPlace = mechanismPresenter.Mechanism.IncomingBaseConnectionPlace;
                    // The mechanism's own incoming base connection is detached for the duration of
                    // the write and reattached in the finally block.
                    if (connectionPlace.Connection)
                    {
                        mechanismBaseConnection = connectionPlace.Connection;
                        mechanismPresenter.Mechanism.IncomingBaseConnectionPlace.Connection = null;
                    }

                    // For each child mechanism attached by a connection, the parent-side
                    // connection place that holds the same connection is found, recorded and
                    // cleared. The child side is left untouched.
                    foreach (Mechanism childMechanism in mechanismPresenter.Mechanism.GetChildMechanisms())
                    {
                        ConnectionPlace incomingPlace = childMechanism.IncomingBaseConnectionPlace;
                        if (incomingPlace.Connection)
                        {
                            foreach (ConnectionPlace parentConnectionPlace in
                                incomingPlace.Connection.Parent.Owner.ConnectionPlaces)
                            {
                                if (parentConnectionPlace.Connection == incomingPlace.Connection)
                                {
                                    incomingConnectionPlacesSaved.Add(
                                        parentConnectionPlace, parentConnectionPlace.Connection);
                                    parentConnectionPlace.Connection = null;
                                    // Only the first matching parent place is cleared. One record
                                    // per place is enough for the restore pass.
                                    break;
                                }
                            }
                        }
                    }

                    if (mechanismPresenter.Mechanism is Robot)
                    {
                        // For a Robot, StoreAdditionalDataToCache runs just before the write and
                        // is paired with RestoreAdditionalDataToCache in the finally block.
                        mechanismPresenter.Mechanism.StoreAdditionalDataToCache();
                    }
                    
                    mechanismSerializer.WriteObject(descriptionStream, mechanismPresenter.Mechanism);
                    descriptionStream.Close();
                    }
                    finally
                    {
                    if (mechanismPresenter.Mechanism is Robot)
                    {
                        mechanismPresenter.Mechanism.RestoreAdditionalDataToCache();
                    }

                    // The restore runs in the reverse order of the changes: node file names, then
                    // the base matrix, then the detached connections.
                    BackupNodeImagesPaths(mechanismPresenter, nodesFileNames);
                    mechanismPresenter.Base.Node.Location.Matrix = mechanismLocationMatrixSaved;
                    if (mechanismBaseConnection)
                    {
                        mechanismPresenter.Mechanism.IncomingBaseConnectionPlace.Connection = mechanismBaseConnection;
                    }

                    // Cleared parent places are found again by walking every connection place of
                    // every node in this mechanism and matching it against the recorded keys.
                    foreach (Node node in mechanismPresenter.Mechanism.Nodes)
                    {
                        foreach (ConnectionPlace connectionPlace1 in node.ConnectionPlaces)
                        {
                            foreach (ConnectionPlace place in incomingConnectionPlacesSaved.Keys)
                            {
                                if (place == connectionPlace1)
                                {
                                    Connection connection = null;
                                    if (incomingConnectionPlacesSaved.TryGetValue(connectionPlace1, out connection))
                                    {
                                        // A recorded null connection is not written back, so that
                                        // place stays empty.
                                        if (!connection)
                                            break;
                                        connectionPlace1.Connection = connection;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    }
                }

                return (tempFileName, copiedFilesDictionary);
            }
            catch (Exception exception)
            {
                MLogger.Error(exception);
                return (null, null);
            }
        }

        /// <summary>
        /// Writes a small JSON file of mechanism parameters. The type label is the caption by
        /// default, the robot type name for a Robot, and a fixed label for a SwissTypeMachine. On
        /// failure the result is an empty string, and the later archive call then throws and the
        /// save reports false.
        /// </summary>
        private static string SaveMechanismMetaFileTempFile(MechanismPresenter mechanismPresenter)
        {
            try
            {
                string mechanismType = mechanismPresenter.Mechanism.Caption;
                if (mechanismPresenter.Mechanism is Robot)
                {
                    mechanismType = ((Robot)mechanismPresenter.Mechanism).RobotType.ToString();
                }
                else if (mechanismPresenter.Mechanism is SwissTypeMachine)
                {
                    mechanismType = "Swiss type Machine";
                }
                string tempFileName = Path.GetTempFileName();
                string mechanismMetaJsonString = JsonConvert.SerializeObject(new
                {
                    MechanismClass = mechanismPresenter.Mechanism.GetType().Name,
                    AxesCount = mechanismPresenter.Mechanism.GetAxesCount(),
                    MechanismType = mechanismType,
                    MechanismCaption = mechanismPresenter.Mechanism.Caption,
                    ProgramVersion = PublicConstants.MachineMakerVersion,
                    GUID = mechanismPresenter.Mechanism.GUID
                });
                // The JSON is written as UTF-8 into the file that GetTempFileName already created.
                File.WriteAllText(tempFileName, mechanismMetaJsonString, Encoding.UTF8);
                return tempFileName;
            }
            catch (Exception exception)
            {
                MLogger.Error(exception);
                return string.Empty;
            }
        }

        /// <summary>
        /// Asks the main thread to take a screenshot of the mechanism into a temporary file and
        /// waits for it. The screenshot has to run there, so the caller's async flow only yields
        /// until the callback sets finished.
        /// </summary>
        private static async Task<string> SaveMechanismPreviewTempFileAsync(MechanismPresenter mechanismPresenter)
        {
            try
            {
                string mechanismPreviewTempFileName = Path.GetTempFileName();
                bool finished = false;
                // The screenshot is queued with ThreadDispatcher. Its completion callback, or the
                // catch block if it throws, sets finished.
                ThreadDispatcher.Instance.InvokeInMainThread(() =>
                {
                    try
                    {
                        UIContext.MainScene.MakeMechanismScreenShoot(mechanismPresenter, mechanismPreviewTempFileName,
                            () => { finished = true; });
                    }
                    catch (Exception exception)
                    {
                        MLogger.Error(exception);
                        // When the screenshot throws, finished is still set so the wait ends. The
                        // file name is returned anyway, and it points at the zero-byte file that
                        // GetTempFileName created.
                        finished = true;
                    }
                });
                // Task.Yield gives control back on each pass, so the queued main-thread work can
                // run while this loop polls.
                while (!finished)
                {
                    await Task.Yield();
                }

                return mechanismPreviewTempFileName;
            }
            catch (Exception exception)
            {
                MLogger.Error(exception);
                return string.Empty;
            }
        }

        /// <summary>
        /// Copies each node's model file into a fresh temporary folder and rewrites its file name
        /// to the form stored in the description. It records each copy in copiedFilesDictionary and
        /// returns the node's previous names for BackupNodeImagesPaths. Cloned nodes are skipped
        /// entirely and keep their names.
        /// </summary>
        private static Dictionary<Node, string> SaveAndChangeNodeImagesPaths(MechanismPresenter mechanismPresenter,
            Dictionary<Node, string> copiedFilesDictionary)
        {
            Dictionary<Node, string> presentersOldPaths = new Dictionary<Node, string>();
            // The folder is named after a new temporary file name without its extension. For
            // example, "tmp1A2B.tmp" gives the folder "<temp>\tmp1A2B\". All copies in one save
            // share this folder.
            string tempFilesFolder = Path.GetTempPath() +
                                     Path.GetFileNameWithoutExtension(Path.GetTempFileName()) + "\\";
            if (!Directory.Exists(tempFilesFolder))
            {
                Directory.CreateDirectory(tempFilesFolder);
            }

            foreach (Node node in mechanismPresenter.Mechanism.Nodes)
            {
                if (node.IsClonedNode) continue;

                // Only an existing file is copied. A node whose file is missing still has its name
                // rewritten below, but it gets no package entry.
                if (node.VisualModel.FileName != null && File.Exists(node.VisualModel.FileName))
                {
                    string imageTempFileName = tempFilesFolder + Path.GetFileName(node.VisualModel.FileName);
                    // Each node gets a copy of its own (it receives the node's matrix): a name
                    // already taken by another node's copy is numbered, e.g. "part_1.osd".
                    for (int n = 1; File.Exists(imageTempFileName); n++)
                        imageTempFileName = tempFilesFolder + Path.GetFileNameWithoutExtension(node.VisualModel.FileName) + "_" + n + Path.GetExtension(node.VisualModel.FileName);
                    File.Copy(node.VisualModel.FileName, imageTempFileName, true);
                    copiedFilesDictionary.Add(node, imageTempFileName);
                }

                string savedFileName = node.VisualModel.FileName;
                // The description names the file as its copy is named in the package.
                string packedFileName = copiedFilesDictionary.TryGetValue(node, out var copiedFileName)
                    ? Path.Combine(Path.GetDirectoryName(savedFileName), Path.GetFileName(copiedFileName))
                    : savedFileName;
                // A file whose grandparent folder is named "temp", for example
                // "<...>\Temp\abc\part.osd", is stored as "Images\" plus the copy's name. Any
                // other file is stored through GetFileNameWithParentDir.
                node.VisualModel.FileName = savedFileName!=null && savedFileName.Length > 0 &&
                                            File.Exists(savedFileName) &&
                                            Directory.GetParent(savedFileName).Parent.Name.Equals(
                                                "temp",
                                                StringComparison.OrdinalIgnoreCase)
                    ? "Images\\" + Path.GetFileName(packedFileName)
                    : MachineSchemeData.MachineNodeData.GetFileNameWithParentDir(packedFileName);
                // The original name is recorded for every non-cloned node, including nodes without
                // a file, so the restore covers each name changed above.
                presentersOldPaths.Add(node, savedFileName);
            }

            return presentersOldPaths;
        }

        /// <summary>
        /// Puts back the file names recorded by SaveAndChangeNodeImagesPaths. Nodes that are absent
        /// from the map, which are the cloned ones, are left as they are.
        /// </summary>
        private static void BackupNodeImagesPaths(MechanismPresenter mechanismPresenter,
            Dictionary<Node, string> savesPaths)
        {
            foreach (Node node in mechanismPresenter.Mechanism.Nodes)
            {
                if (savesPaths.TryGetValue(node, out var path))
                {
                    node.VisualModel.FileName = path;
                }
            }
        }

        /// <summary>
        /// Builds the package from the temporary files and returns true once the archive is
        /// written, even if cleanup then fails.
        /// </summary>
        private static bool SaveMechanismToZip(MechanismPresenter mechanismPresenter, string targetZipFileName,
            (string mechanismDescriptionFileName, Dictionary<Node, string> copiedFilesDictionary) tempFiles,
            string mechanismMetaFileTempFileName, string mechanismPreviewTempFileName)
        {
            try
            {
                // ZipFile.Open in Create mode refuses an existing file, so the old package is
                // deleted first.
                if (File.Exists(targetZipFileName))
                {
                    File.Delete(targetZipFileName);
                }

                using (ZipArchive archive = ZipFile.Open(targetZipFileName, ZipArchiveMode.Create))
                {
                    archive.CreateEntryFromFile(tempFiles.mechanismDescriptionFileName,
                        MechanismsLibraryContext.Instance.DescriptionEntryName);
                    // An explicit "Images/" directory entry is added, so the folder exists in the
                    // package even when no node has a file.
                    archive.CreateEntry("Images/");
                    foreach (NodePresenter nodePresenter in mechanismPresenter.NodePresenters)
                    {
                        if (nodePresenter.Node.IsClonedNode) continue;
                        if (tempFiles.copiedFilesDictionary.TryGetValue(nodePresenter.Node, out var path))
                        {
                            // The node's current visual-model matrix, converted from left-handed
                            // to right-handed, is written into the temporary copy and not into the
                            // original file. This happens after the finally restore, so the matrix
                            // is the live one.
                            OSDWriter.SetMatrixToOSD(path,
                                MathUtils.Convert_Matrix_LeftToRight(nodePresenter.Node.VisualModel.Location.Matrix));
                            archive.CreateEntryFromFile(path, "Images/" + Path.GetFileName(path));
                        }
                    }

                    archive.CreateEntryFromFile(mechanismMetaFileTempFileName,
                        MechanismsLibraryContext.Instance.ParamsEntryName);
                    archive.CreateEntryFromFile(mechanismPreviewTempFileName,
                        MechanismsLibraryContext.Instance.PreviewEntryName);
                }

                try
                {
                    File.Delete(tempFiles.mechanismDescriptionFileName);
                    // Every copy lives in the same folder, so the first pass deletes it and the
                    // existence check skips the rest.
                    foreach (var copiedFile in tempFiles.copiedFilesDictionary)
                    {
                        string dirName = Path.GetDirectoryName(copiedFile.Value);
                        if (Directory.Exists(dirName))
                        {
                            Directory.Delete(dirName, true);
                        }
                    }
                }
                catch (Exception exception)
                {
                    MLogger.Error(exception);
                }

                return true;
            }
            catch (Exception exception)
            {
                MLogger.Error(exception);
                return false;
            }
        }
    }
}
