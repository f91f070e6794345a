/*
 * Sends a support request and hands the attached files to a separate uploader process. SendRequest
 * posts the JSON message and reads the created issue key from the answer. It then writes one
 * upload task per attached file, optionally skipping project archives, into a temporary JSON file,
 * starts the uploader with that file's path and the app culture, and shuts the application down.
 * Every upload target is built from the issue key, so all file work depends on the post succeeding
 * first, and AttachedFilesList must be non-null before sending.
 */
using ObmeMex.Controller;
using ObmeMex.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;

namespace ObmeMex.Model
{
    /// <summary>
    /// Запрос в поддержку
    /// </summary>
    public class SupportRequest:Request
    {
        //Минимальная длина сообщения
        public static int MessageMinLength { get; set; } = 50;

        //Признак формирования crash report
        public Boolean CrashReport { get; set; }

        //Сообщение пользователя
        public String Message { get; set; }

        //Прикрепленные файлы
        public List<AttachedFile> AttachedFilesList { get; set; }

        public void SendRequest()
        {
            // The default overload keeps project archives in the upload list.
            SendRequest(true);
        }
        public void SendRequest(Boolean sendProject)
        {
            Logger.Log("start SendRequest", LogMessageLevel.Info);
            string message = GetSupportRequestContent();

            Logger.Log("server url: " + PublicConstants.URL_API_PUBLIC, LogMessageLevel.Info);
            string answer = RequestSender.DoPost(PublicConstants.URL_API_PUBLIC, message);

            Logger.Log("server answer: " + answer, LogMessageLevel.Info);
            // An empty answer is reported as a connection error, before anything is written or
            // started.
            if (answer.Length == 0)
            {
                throw new Exception(ObmeMexLocalization.Properties.Strings.MsgConnectionError);
            }

            //"Y-1698" - номер заявки в jira, пришел с сервера
            String createdJiraissue = GetCreatedJiraIssue(answer);
            Logger.Log("issue: " + createdJiraissue, LogMessageLevel.Info);

            // Null means the server reported failure; keys of four characters or fewer are also
            // refused, so nothing is uploaded without a usable issue key.
            if (createdJiraissue == null || createdJiraissue.Length <= 4) throw new Exception(ObmeMexLocalization.Properties.Strings.MsgServerError);

            #region заполнение структуры для сериализации и передачи инструкции ValvoNia.exe

            List<OutputUploadingTask> uploadingTaskList = new List<OutputUploadingTask>();
            foreach (AttachedFile attachedFile in this.AttachedFilesList)
            {
                // With sendProject false, files whose names end in "project.zip" are left out; all
                // other attached files are kept.
                if (!sendProject && attachedFile.IsProjectFile())
                {
                    //Пропускать прожект файл
                    continue;
                }
                else
                {
                    // Each task keeps the file's path and delete flag and points at the new issue
                    // through the prefixed target string.
                    uploadingTaskList.Add(new OutputUploadingTask(attachedFile.InputUploadingTask, "jira:" + createdJiraissue));
                }
            }

            FileUploaderOutputParameters fileUploaderOutputParameters
                = new FileUploaderOutputParameters(App.ServerURL, uploadingTaskList);

            #endregion

            #region Сериализация в файл

            var fileUploaderInput = JsonConvert.SerializeObject(fileUploaderOutputParameters);
            string argumentsFilePath = Common.GetUploadingTaskTempFilePath();
            Logger.Log("argumentsFilePath: " + argumentsFilePath, LogMessageLevel.Info);
            // The uploader reads its instructions from this file, so it must be written before the
            // process is started below.
            File.WriteAllText(argumentsFilePath, fileUploaderInput, Encoding.UTF8);
            #endregion

            #region поиск папки с ValvoNia.exe

            // The uploader is looked for next to the app's own folder: for example, C:\A\App\x.exe
            // resolves to C:\A\ValvoNia\ValvoNia.exe.
            string basePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            Logger.Log("basePath: "+basePath, LogMessageLevel.Info);
            var parentDir = Directory.GetParent(basePath).FullName;
            Logger.Log("parentDir: " + parentDir, LogMessageLevel.Info);
            string fileUploaderExePath = parentDir+"\\"+ PublicConstants.VALVONIA_EXE_FILENAME;
            Logger.Log("ValvoNia.exe path: " + fileUploaderExePath, LogMessageLevel.Info);

            // Both files must exist to start the uploader; otherwise the gap is only logged and
            // the method still reaches shutdown, since the request was already created on the
            // server.
            if (File.Exists(fileUploaderExePath))
            {
                if (File.Exists(argumentsFilePath))
                {
                    // The arguments are the quoted JSON path, where the quotes keep a path with
                    // spaces intact, and the app culture's LCID, for example "/lcid=1049" for
                    // Russian.
                    Process.Start(fileUploaderExePath, "\"" + argumentsFilePath + "\" " + "/lcid=" + App.AppCultureInfo.LCID);
                }
                else
                {
                    Logger.Log("argumentsFile is not exist", LogMessageLevel.Info);
                }
            }
            else
            {
                Logger.Log("ValvoNia.exe is not exist", LogMessageLevel.Info);
            }
            
            #endregion
            App.ShutDown(false);
        }


        public Boolean IsValidMessage()
        {
            // MessageMinLength is static, so changing it affects every instance; at the default
            // 50, a 49-character message fails and a 50-character one passes.
            return this.Message != null && this.Message.Length >= MessageMinLength;
        }

        private string GetSupportRequestContent()
        {
            var jsonRootObj = new JObject
            {
                { "cmd",  "sendSupportMessagePublic_v2"},
            };

            // requestType is the enum member's name obtained through ToString, and setMailDefault
            // is always sent as false.
            var jsonObj = new JObject
            {
                { "appName", this.AppName},
                { "appVersion", this.AppVersion },
                { "distribId",  this.DistribId},
                { "revision", this.Revision},
                { "licId",  this.LicId},
                { "replyTo",  this.Email },
                { "setMailDefault",  false},
                { "message",  Message},
                { "requestType",  Type.ToString() },
                { "crashReport", CrashReport}
            };
            jsonRootObj.Add("value", jsonObj);
            return jsonRootObj.ToString();
        }

        //Получаем номер создаваемого запроса в jira. В случае ошибки null
        private string GetCreatedJiraIssue(string serverAnswer)
        {
            string issue = null;
            // JObject.Parse throws on a non-JSON answer and the exception propagates to
            // SendRequest's caller; a success of false leaves issue null.
            JObject serverAnswerObject = JObject.Parse(serverAnswer);
            if ((bool)serverAnswerObject["success"])
            {
                issue = (string)serverAnswerObject["value"];
            }
            return issue;
        }
    }
}
