/*
 * Collects diagnostics into a JSON arguments file for an external support-message tool and then
 * launches that tool. OpenSendRequestWindow makes a fresh GUID-named temp folder and hands it to
 * FillArgumentsFile. FillArgumentsFile gathers the main log and the top-level *.log files in
 * persistentDataPath as attachments. It also tries to save the current project scheme into a
 * second temp folder, and when that works it writes a zip-command JSON beside the arguments file.
 * The assembly's scheme file name is swapped only for that save and restored afterwards. Last, the
 * arguments JSON is written and StartSendSupportMessage runs the executable.
 */
using System.Collections.Generic;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Newtonsoft.Json.Linq;
using System.Diagnostics;
using System.IO;
using System.Text;
using UnityEngine;
using Convert = System.Convert;

namespace Assets.Scripts.Common.Utils
{
    public class SendSupportMessageUtils
    {
        /// <summary>
        /// File name of the arguments JSON, placed inside the GUID temp folder.
        /// </summary>
        public static readonly string ARGUMENTS_FILENAME = "SendSupportMM.txt";

        public static void OpenSendRequestWindow()
        {
            string temporaryDirectory = GetTemporaryDirectory();

            // Joined with a backslash, so the path is Windows-style.
            string argumentsFile = temporaryDirectory + @"\" + ARGUMENTS_FILENAME;
            // The fill launches the tool itself once the arguments file has been written.
            FillArgumentsFile(argumentsFile, temporaryDirectory);
        }

        /// <summary>
        /// Being async void, it returns to OpenSendRequestWindow at the first pending await; the
        /// remaining steps, including the launch, run later and cannot be awaited.
        /// </summary>
        private static async void FillArgumentsFile(string argumentsFilePath, string GeneratedTempDir)
        {
            List<object> filesToAttach = new List<object>();
            filesToAttach.Add(new
            {
                fileNameWithPath = MLogger.LogFileName,
                fileDeleteAfterAttach = false,
                fileZip = true
            });

            bool schemeSaved = false;
            string tempSchemeFn = "";
            string curSchemeFn = AssemblyContext.Assembly.XMLFileName;
            // Kept next to the arguments file; a leftover copy is deleted first, so its existence
            // later means this run wrote it.
            string zipCommandFilePath = Path.GetDirectoryName(argumentsFilePath) + "\\SendSupportMMZipCmd.txt";
            if (File.Exists(zipCommandFilePath))
            {
                File.Delete(zipCommandFilePath);
            }

            try
            {
                // GetTemporaryDirectory makes another new GUID folder, so the scheme is kept apart
                // from the arguments folder.
                string tempSchemeDirectory = GetTemporaryDirectory() + "\\ProjectScheme";
                tempSchemeFn = tempSchemeDirectory + "\\" + AssemblyContext.Assembly.Name + ".xml";
                bool exists = System.IO.Directory.Exists(tempSchemeDirectory);
                if (!exists)
                {
                    System.IO.Directory.CreateDirectory(tempSchemeDirectory);
                }

                // Creates an empty file and closes the handle so nothing holds it open during the
                // save.
                System.IO.File.Create(tempSchemeFn).Close();

                AssemblyContext.Assembly.XMLFileName = tempSchemeFn;

                schemeSaved = await UIContext.MainScene.SaveAssembly(false, false, true);
            }
            catch (System.Exception e)
            {
                MLogger.Error("[FillArgumentsFile] Save scheme error");
                MLogger.Error(e);
            }

            // Runs whether the save returned or threw, so the project keeps its real file name.
            AssemblyContext.Assembly.XMLFileName = curSchemeFn;

            // The file alone proves nothing because it was pre-created empty, so the save result
            // must also be true.
            if (schemeSaved && System.IO.File.Exists(tempSchemeFn))
            {
                MLogger.Error("[FillArgumentsFile] Saved project scheme: " + tempSchemeFn);

                string schemeDirectory = System.IO.Path.GetDirectoryName(tempSchemeFn);
                string schemeFileName = System.IO.Path.GetFileNameWithoutExtension(tempSchemeFn);

                var toZip = new
                {
                    ZipAndAttachFileList = new List<object>
                    {
                        new
                        {
                            // The zip lands in the parent GUID folder:
                            // {GUID}\ProjectScheme\Name.xml gives {GUID}\Name.zip.
                            fileNameWithPath = System.IO.Directory.GetParent(schemeDirectory)+"\\" + schemeFileName + ".zip",
                            folderList = new List<object>
                            {
                                new
                                {
                                    path= schemeDirectory,
                                    type= "folder",
                                    fileMask= ""
                                }
                            }
                        }
                    },
                    AttachFileList = new List<string>()
            };

                string json = JObject.FromObject(toZip).ToString();

                MLogger.Log("SendSupportMessageUtils - ZipParamFileContent: " + json, LogLevels.Info, true);

                File.WriteAllText(zipCommandFilePath, json, Encoding.UTF8);
            }

            // Unity's path uses forward slashes; GetFiles here reads only the top directory, not
            // subfolders.
            string[] logFiles = Directory.GetFiles(UnityEngine.Application.persistentDataPath.Replace("/", @"\"), "*.log");

            foreach (string logFile in logFiles)
            {
                filesToAttach.Add(new
                {
                    fileNameWithPath = logFile,
                    fileDeleteAfterAttach = false,
                    fileZip = true
                });
            }

            var arguments = new
            {
                GeneratedTempDir = GeneratedTempDir,
                CAMName = "MachineMaker " + PublicConstants.MachineMakerVersion,
                LicId = ApplicationContext.LicId,
                AttachedFileList = filesToAttach,
                SelectSupportRequestType = true,
                DisableMessageValidation = true,
                DisableMessageLimits = true
            };

            JObject toARG = JObject.FromObject(arguments);
            // The zip-command key is added only when this run wrote that file.
            if (File.Exists(zipCommandFilePath))
            {
                toARG.Add("ZipAndAttachFileListFileName", zipCommandFilePath);
            }
            string json1 = toARG.ToString();

            MLogger.Log("SendSupportMessageUtils - FillArgumentsFile: " + json1, LogLevels.Info, true);

            File.WriteAllText(argumentsFilePath, json1, Encoding.UTF8);

            StartSendSupportMessage(PublicConstants.SENDSUPPORTMESSAGE_EXE_FILEPATH, argumentsFilePath);
        }

        /// <summary>
        /// Gives a new folder such as %TEMP%\{UPPERCASE-GUID}, created before it is returned.
        /// </summary>
        private static string GetTemporaryDirectory()
        {
            System.Guid guid = System.Guid.NewGuid();

            string path = Path.Combine(Path.GetTempPath(), "{" + guid.ToString().ToUpper() + "}");

            Directory.CreateDirectory(path);

            return path;
        }

        private static void StartSendSupportMessage(string exeFilePath, string argumentsFilePath)
        {
            // Logs and does nothing if either the executable or the arguments file is missing.
            if (File.Exists(exeFilePath))
            {
                if (File.Exists(argumentsFilePath))
                {
                    // The arguments path is quoted so spaces survive; /lcid passes the current UI
                    // language.
                    Process.Start(exeFilePath, @"/input=""" + argumentsFilePath + @""" /lcid=" + Localization.CurrentLCID);
                }
                else
                {
                    MLogger.Log("argumentsFile is not exist", LogLevels.Info, true);
                }
            }
            else
            {
                MLogger.Log("SCSendSupportMessage.exe is not exist", LogLevels.Info, true);
            }
        }
    }
}
