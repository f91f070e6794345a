/*
 * Converts a CAD file into a hierarchy of Unity GameObjects through a native OSDMaker helper held
 * in one static field. ConvertCADToOSD connects the helper and runs Load and then
 * ConvertToExplorer on background tasks. Meanwhile WaitTaskFinishedAsync polls the helper's
 * progress from the calling context, and ClearData then disconnects the helper. The JSON tree that
 * the conversion writes into the temp folder is read back and built into objects by LoadData.
 * ImportGeometriesByCommandFile builds the same kind of tree from a command file, and
 * GroupOSDFiles hands a merge request to the helper and reads back each resulting OSD file.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Builder;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Model.OSD;
using Assets.Scripts.Model.VisualModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using VS2Delphi;

namespace Assets.Scripts.Converters
{
    public class CADConverter
    {
        /// <summary>
        /// Null means not connected; each operation connects on demand and ends with ClearData, so
        /// the next call reconnects.
        /// </summary>
        private static OSDMaker OSDMakerHelper;

        /// <summary>
        /// Disconnects the native helper and drops the reference so the next operation reconnects;
        /// it does nothing when no helper is connected.
        /// </summary>
        public static void ClearData()
        {
            if (OSDMakerHelper != null)
            {
                OSDMaker.DisconnectDLL(OSDMakerHelper);
                OSDMakerHelper = null;
            }
        }


        /// <summary>
        /// Polls until the task completes, yielding between checks, and reports the helper's
        /// progress shifted into a sub-range; nothing is reported while the helper is disconnected.
        /// </summary>
        private static async Task WaitTaskFinishedAsync(string status, Task task, Func<int, string, bool> onProgressChanged, int offset = 0, int delimiter = 1)
        {
            while (!task.IsCompleted)
            {
                await Task.Yield();
                if (OSDMakerHelper != null)
                {
                    double progress = OSDMakerHelper.GetProgress();
                    // The reading is rounded, divided by delimiter and shifted by offset: a
                    // reading of 37.6 with offset 50 and delimiter 2 becomes 38, then 19, then 69.
                    int result = (int)Math.Round(offset + (float)(int)Math.Round(progress) / delimiter);
                    onProgressChanged?.Invoke(result, status);
                }
            }
        }

        public static async Task<(GameObject root, List<GraphicGameObject> graphicGameObj)> ConvertCADToOSD(String cadFileName, String tempCADFolder, bool simplify, Func<int, String, bool> OnProgressChanged)
        {
            GameObject rootGO = null;
            List<GraphicGameObject> objects = new List<GraphicGameObject>();
            // Vsync is turned off and the frame rate capped at 30 while the native work runs;
            // afterwards vsync is restored and the cap is reset to -1, the platform default.
            int vSyncCount = QualitySettings.vSyncCount;
            QualitySettings.vSyncCount = 0;
            Application.targetFrameRate = 30;
            if (OSDMakerHelper == null)
            {
                OSDMaker.ConnectDLL(out OSDMakerHelper, 0);
            }
            if (OSDMakerHelper != null)
                try
                {
                    bool loadResult = false;
                    // The load result is written to a captured local, which is read only after the
                    // wait has seen the task complete.
                    var load = Task.Factory.StartNew(() =>
                    {
                         loadResult = OSDMakerHelper.Load(cadFileName);
                    });
                    // Loading fills the first half of the progress range (offset 0, halved) and
                    // conversion the second half (offset 50).
                    await WaitTaskFinishedAsync(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextLoading), load, OnProgressChanged, offset: 0, delimiter: 2);
                    if (loadResult)
                    {
                        var convert = Task.Factory.StartNew(() =>
                        {
                            // Writes the converted output into tempCADFolder, which is read back
                            // below.
                            OSDMakerHelper?.ConvertToExplorer(tempCADFolder, "", false);
                        });

                        await WaitTaskFinishedAsync(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextConvert), convert, OnProgressChanged, offset: 50, delimiter: 2);
                    }
                    else
                    {
                        MLogger.Log("Failed to load " + cadFileName, LogLevels.Info);
                    }

                }
                catch (Exception ex)
                {
                    MLogger.Error(ex);
                }
                finally
                {
                    // Disconnects the helper whether loading succeeded, failed or threw.
                    ClearData();
                }

            QualitySettings.vSyncCount = vSyncCount;
            Application.targetFrameRate = -1;

            if (Directory.Exists(tempCADFolder))
            {
                string jsonStructTxt = Path.GetFileName(cadFileName) + ".JSON";
                string str = tempCADFolder + "\\" + jsonStructTxt;
                if (File.Exists(str))
                {
                    try
                    {
                        var json = File.ReadAllText(str);
                        var item = JsonConvert.DeserializeObject<STGeomItem>(json);
                        if (item != null)
                        {
                            // currentLoaded is shared static state, so it is reset before each
                            // walk, and the node total is the denominator for the percentages.
                            currentLoaded = 0;
                            rootGO = await LoadData(objects, null, item, tempCADFolder, OnProgressChanged, item.CalcTotalItems());
                        }

                    }
                    catch (Exception ex)
                    {
                        MLogger.Error(ex);
                    }
                }
            }

            return await Task.FromResult((rootGO, objects));
        }

        public static async Task<(List<GraphicGameObject>, CS[])> ImportGeometriesByCommandFile(GameObject pseudoParent, String commandFile, Func<int, String, bool> onProgressChanged)
        {
            List<GraphicGameObject> objects = new List<GraphicGameObject>();
            CS[] css = Array.Empty<CS>();
            // Model paths in the command file resolve relative to the command file's own
            // directory, and the loaded tree is attached under pseudoParent.
            String commandFileText = File.ReadAllText(commandFile);
            ImportItem importItem = JsonConvert.DeserializeObject<ImportItem>(commandFileText);
            if (importItem != null)
            {
                currentLoaded = 0;
                await LoadData(objects, pseudoParent, importItem.STGeomRoot, Path.GetDirectoryName(commandFile), onProgressChanged, importItem.STGeomRoot.CalcTotalItems());
                if (importItem.CoordinateSystems != null)
                {
                    // Without coordinate systems in the file, an empty array is returned.
                    css = importItem.CoordinateSystems;
                }

            }
            return await Task.FromResult((objects, css));
        }

        public class CS
        {
            public String Name;
            public bool IsBaseCS;
            public double[] Matrix;
        }
        private class ImportItem
        {
            public STGeomItem STGeomRoot = null;
            public CS[] CoordinateSystems = null;
        }
        private class STGeomItem
        {
            public String Name;
            public String Model;
            public List<STGeomItem> Items = null;

            /// <summary>
            /// Counts this node plus all descendants, skipping null entries; a root with two leaf
            /// children gives 3.
            /// </summary>
            public int CalcTotalItems()
            {
                int result = 1;
                if (Items != null)
                {
                    foreach (STGeomItem item in Items)
                    {
                        if (item != null)
                        {
                            result += item.CalcTotalItems();
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Nodes visited so far in the current walk; the numerator of the progress percentage.
        /// </summary>
        private static int currentLoaded = 0;
        /// <summary>
        /// Walks the tree depth-first: each existing model file becomes a GraphicGameObject added
        /// to objects, and each node with a child list becomes a folder-tagged GameObject. Returns
        /// the folder object when there is one, otherwise the model object, or null.
        /// </summary>
        private static async Task<GameObject> LoadData(List<GraphicGameObject> objects, GameObject parent, STGeomItem curItem, string osdFilesFolder, Func<int, String, bool> onProgressChanged, int total)
        {
            GameObject resultGO = null;
            // Counted for every node, with or without a model, so progress stays proportional to
            // nodes visited.
            currentLoaded++;
            if (curItem.Model != null && curItem.Model.Length > 0)
            {
                string modelPath = osdFilesFolder + "\\" + curItem.Model;
                if (File.Exists(modelPath))
                {
                    // With 3 of 12 nodes visited this reports 25, labelled with the node name cut
                    // to 15 characters.
                    onProgressChanged?.Invoke((int)Math.Round(100.0 * currentLoaded / total), curItem.Name.Length > 15 ? curItem.Name.Substring(0, 15) : curItem.Name);
                    GraphicGameObject graphicGameObject = await GraphicGameObjectMaker.MakeGraphicGameObj(modelPath);

                    resultGO = graphicGameObject.GameObject;
                    if (parent)
                    {
                        resultGO.transform.parent = parent.transform;
                    }
                    objects.Add(graphicGameObject);
                }
            }
            if (curItem.Items != null)
            {
                // When a node has both a model and children, the model object stays under parent
                // and this folder replaces it as the return value, so the two end up as siblings.
                resultGO = new GameObject(curItem.Name);
                resultGO.tag = PublicConstants.folderTag;
                if (parent)
                {
                    resultGO.transform.parent = parent.transform;
                }
                foreach (STGeomItem curChild in curItem.Items)
                {
                    // Yields before each child so a large tree is built over several steps rather
                    // than in one go.
                    await Task.Yield();
                    await LoadData(objects, resultGO, curChild, osdFilesFolder, onProgressChanged, total);
                }
            }
            return resultGO;
        }

        /// <summary>
        /// Sends the destination folder and parse data to the native merge as one JSON request
        /// keyed destinationDir and parseDatas, running it on the thread pool. It then reads each
        /// expected output file. The returned list matches parseDatas index for index, with null
        /// where no file of that name exists.
        /// </summary>
        public static async Task<List<OSDParseResult>> GroupOSDFiles(String destinationDir, List<CADParseData> parseDatas)
        {
            List<OSDParseResult> osdParseResults = new List<OSDParseResult>();
            string jsonStr = JsonConvert.SerializeObject(new { destinationDir, parseDatas });
            bool finished = false;
            await Task.Run(() =>
            {
                try
                {
                    if (OSDMakerHelper == null)
                    {
                        OSDMaker.ConnectDLL(out OSDMakerHelper, 0);
                    }
                    OSDMakerHelper?.MergeOSDFiles(jsonStr);
                }
                finally
                {
                    // Disconnects even if the merge throws; the exception then surfaces from the
                    // awaited Task.Run.
                    CADConverter.ClearData();
                    finished = true;
                }
            });

            while (!finished)
            {
                await Task.Yield();
            }

            foreach (CADParseData curCADParseData in parseDatas)
            {
                string osdPath = destinationDir + "\\" + curCADParseData.Name;
                if (File.Exists(osdPath))
                {
                    osdParseResults.Add(await OSDReader.Read(osdPath));
                }
                else
                {
                    osdParseResults.Add(null);
                }
            }

            return osdParseResults;
        }
    }
}
