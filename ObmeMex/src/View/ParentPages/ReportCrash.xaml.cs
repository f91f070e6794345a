/*
 * Runs the crash-report page. The constructor copies input parameters into a
 * SupportRequestPresenter, flags the request as a crash report, and may start two background jobs:
 * one polls a temp file for the user's email, the other polls a temp file for a JSON list of
 * archives to build and files to attach. The archive job zips each set with DotNetZip and reports
 * progress through its AttachedFile. The flags sendClicked and readyToSend, shared by the UI
 * thread and that job, decide which side sends. Cancel flags every archive as cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Ionic.Zip;
using MahApps.Metro.Controls;
using ObmeMex.Controller;
using ObmeMex.Model.Presenters;
using Newtonsoft.Json;
using System.Threading;
using System.Threading.Tasks;
using ObmeMex.Model;

namespace ObmeMex.View.ParentPages
{
    /// <summary>
    /// Логика взаимодействия для ReportCrash.xaml
    /// </summary>
    public partial class ReportCrash : Page
    {
        /// <summary>
        /// Holds the request data and is the page's DataContext. The background jobs change its
        /// email and attachment list while the page is shown.
        /// </summary>
        public SupportRequestPresenter SupportRequestPresener = new SupportRequestPresenter();
        /// <summary>
        /// The window is hidden and removed from the taskbar once Send is clicked.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// One timestamp for all archives, so progress refreshes are throttled across them together
        /// rather than per file.
        /// </summary>
        private DateTime lastRefreshTime = DateTime.Now;

        /// <summary>
        /// Send can be clicked before archiving ends; whichever of the click and the end of
        /// the list handling comes second does the send.
        /// </summary>
        private bool sendClicked = false;
        /// <summary>
        /// True from the start only when no list file name is given; otherwise only MarkReadyToSend
        /// sets it true.
        /// </summary>
        private bool readyToSend = false;

        public ReportCrash(InputParameters inputParameters, MainWindow mainWindow)
        {
            this.mainWindow = mainWindow;
            InitializeComponent();
            FillFields(inputParameters);
            // Set before the presenter becomes the DataContext, so the request is already a crash
            // report when bindings first read it.
            SupportRequestPresener.SupportRequest.CrashReport = true;
            DataContext = SupportRequestPresener;

            // Polls for an email only when the parameters gave none and a file name to read it
            // from exists.
            if ((this.SupportRequestPresener.Email == null || this.SupportRequestPresener.Email.Length == 0) && inputParameters.UserEmailFileName != null && inputParameters.UserEmailFileName.Length > 0)
            {
                App.ExceptError(() =>
                {
                    // Runs off the UI thread because the poll can sleep for up to five seconds.
                    TaskEx.Run(() =>
                    {
                        this.GetUserEmail(inputParameters.UserEmailFileName);
                    });
                });
            }

            if (inputParameters.ZipAndAttachFileListFileName != null && inputParameters.ZipAndAttachFileListFileName.Length > 0)
            {
                App.ExceptError(() =>
                {
                    TaskEx.Run(() =>
                    {
                        this.GetZipAndAttachFileList(inputParameters.ZipAndAttachFileListFileName);
                    });
                });
            }
            else
            {
                // With no archive list to wait for, a Send click can send at once.
                readyToSend = true;
            }
        }

        private void GetUserEmail(String fileWithUserEmail)
        {
            // Five tries one second apart: a file that appears after about five seconds is never
            // read, and Email keeps its earlier value.
            int waitTimeOutSec = 5;
            int iterationWaitTimeSec = 1;
            for (int i = 0; i < waitTimeOutSec; i++)
            {
                string email = this.ReadTempFileContent(fileWithUserEmail);
                // An existing but empty file gives an empty string, not null, so it still ends the
                // loop and replaces Email.
                if (email != null)
                {
                    this.SupportRequestPresener.Email = email;
                    this.SupportRequestPresener.RaiseRefreshed();
                    return;
                }
                else
                {
                    Thread.Sleep(TimeSpan.FromSeconds(iterationWaitTimeSec));
                }
            }
        }

        /// <summary>
        /// Returns null when the file is missing. Otherwise it returns the trimmed text and deletes
        /// the file, but only if it lies in the temp folder.
        /// </summary>
        private string ReadTempFileContent(String tempFileName)
        {
            string tempFileContent = null;
            Logger.Log("Try to read content from file " + tempFileName, LogMessageLevel.Info);
            if (File.Exists(tempFileName))
            {
                tempFileContent = File.ReadAllText(tempFileName, Encoding.UTF8).Trim();
                this.DeleteFileInTempFolder(tempFileName);
            }
            return tempFileContent;
        }


        /// <summary>
        /// Called for each save event with the AttachedFile that the lambda captured. Setting
        /// e.Cancel stops DotNetZip's save once Cancel has flagged the archive.
        /// </summary>
        private void ZipProgress(object sender, SaveProgressEventArgs e, AttachedFile attachedFile)
        {
            if (attachedFile.InputUploadingTask.ZipAndAttachFile.Cancelled)
            {
                e.Cancel = true;
            }
            if (e.EventType == ZipProgressEventType.Saving_Completed)
            {
                attachedFile.InputUploadingTask.Completed = true;
            }
            // Refreshes at most every 500 ms, but always on completion so the final state is
            // shown. Example: after a refresh at time 0, events at 0.2 s and 0.4 s are skipped and
            // one at 0.6 s refreshes.
            if (this.lastRefreshTime.AddMilliseconds(500) < DateTime.Now || attachedFile.InputUploadingTask.Completed)
            {
                this.lastRefreshTime = DateTime.Now;
                attachedFile.UpdateFileSizeAndStatus();
            }
        }

        /// <summary>
        /// Marks the entry as failed and refreshes it at once, bypassing the 500 ms throttle.
        /// </summary>
        private void ZipError(object sender, ZipErrorEventArgs e, AttachedFile attachedFile)
        {
            attachedFile.InputUploadingTask.Error = true;
            attachedFile.RaiseRefreshed();
            Logger.Log("Zipping progress error: " + e.ArchiveName + ": " + e.ToString(), LogMessageLevel.Info);
        }

        /// <summary>
        /// Same five-try, one-second polling as GetUserEmail; if nothing appears, sending goes ahead
        /// without the archives.
        /// </summary>
        private void GetZipAndAttachFileList(String zipAndAttachFileListFileName)
        {
            Logger.Log("GetZipAndAttachFileList: start", LogMessageLevel.Info);
            int waitTimeOutSec = 5;
            int iterationWaitTimeSec = 1;
            for (int i = 0; i < waitTimeOutSec; i++)
            {
                Logger.Log("Try to read attachment file list from file " + zipAndAttachFileListFileName, LogMessageLevel.Info);
                string zipAndAttachFileList = null;
                // A read failure is logged and counts as one of the five tries.
                try
                {
                    zipAndAttachFileList = this.ReadTempFileContent(zipAndAttachFileListFileName);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
                if (zipAndAttachFileList != null)
                {
                    // ReadZipAndAttachFileList ends by calling MarkReadyToSend itself, so this
                    // path returns before the call below.
                    this.ReadZipAndAttachFileList(zipAndAttachFileList);
                    return;
                }
                else
                {
                    Thread.Sleep(TimeSpan.FromSeconds(iterationWaitTimeSec));
                }
            }
            // Reached after five misses, so a Send click already made is not left waiting forever.
            this.MarkReadyToSend();
        }

        private void ReadZipAndAttachFileList(String fileContent)
        {
            // Keeps Send from going out while the archives are being built.
            readyToSend = false;
            InputZipAndAttachFileList inputZipAndAttachFileList = this.GetInputZipAndAttachFileList(fileContent);
            // Null means the JSON could not be parsed. Nothing is added, and the method goes
            // straight to MarkReadyToSend.
            if (inputZipAndAttachFileList != null)
            {
                foreach (ZipAndAttachFile zipAndAttachFile in inputZipAndAttachFileList.ZipAndAttachFileList)
                {
                    InputUploadingTask inputUploadingTask = new InputUploadingTask(zipAndAttachFile, true, false, false);
                    AttachedFile attachedFile = new AttachedFile(inputUploadingTask);
                    this.SupportRequestPresener.AttachedFilesList.Add(attachedFile);
                }
                foreach (String filePath in inputZipAndAttachFileList.AttachFileList)
                {
                    InputUploadingTask inputUploadingTask = new InputUploadingTask(filePath, false, true, false);
                    AttachedFile attachedFile = new AttachedFile(inputUploadingTask);
                    this.SupportRequestPresener.AttachedFilesList.Add(attachedFile);
                }
                // Iterates a copy of the list, so additions to the presenter's list during
                // archiving do not disturb this loop. Entries without a ZipAndAttachFile, such as
                // those from FillFields or the attach-only ones above, are skipped.
                foreach (AttachedFile fileToZipPresenter in this.SupportRequestPresener.AttachedFilesList.ToList())
                {

                    // A new archive per entry, with UTF-8 entry names, so one archive's content or
                    // handlers never leak into the next.
                    using (ZipFile zipFile = new ZipFile(Encoding.UTF8))
                    {
                        ZipAndAttachFile zipAndAttachFile = fileToZipPresenter.InputUploadingTask.ZipAndAttachFile;
                        if (zipAndAttachFile != null)
                        {
                            try
                            {

                                zipFile.SaveProgress += (s, e) => this.ZipProgress(s, e, fileToZipPresenter);
                                zipFile.ZipError += (s, e) => this.ZipError(s, e, fileToZipPresenter);
                                foreach (ZipContent zipContent in zipAndAttachFile.content)
                                {
                                    try
                                    {
                                        // Type is matched case-insensitively. A "file" goes to the
                                        // archive root, and any type other than "file" or "folder"
                                        // is ignored.
                                        if (zipContent.Type.ToLower().Equals("file"))
                                        {                                            
                                            zipFile.AddFile(zipContent.Filename, "");
                                            
                                        } else if (zipContent.Type.ToLower().Equals("folder"))
                                        {                                            
                                            if (zipContent.ExtFilter != null && zipContent.ExtFilter.Length > 0)
                                            {
                                                // With ExtFilter "log" the selection becomes
                                                // "*.log". Matching files are taken recursively from
                                                // the folder and stored under the archive root.
                                                zipFile.AddSelectedFiles("*." + zipContent.ExtFilter, zipContent.Filename, "", true);
                                            }else
                                            {
                                                // With no filter, the whole folder is added.
                                                zipFile.AddDirectory(zipContent.Filename);
                                            }                                            
                                        }
                                    }
                                    catch (Exception contentException)
                                    {
                                        // A bad path is logged and skipped, so the rest of the
                                        // archive is still built.
                                        Logger.Log("GetZipAndAttachFileList: zip '"+ zipAndAttachFile.ZipFilePath + "' error: " + contentException.Message, LogMessageLevel.Info);
                                    }
                                }

                                using (FileStream fileStream = File.Create(zipAndAttachFile.ZipFilePath))
                                {
                                    zipFile.Save(fileStream);
                                }
                                // A save that was cancelled still leaves a file, which is removed
                                // here if it lies in the temp folder.
                                if (zipAndAttachFile.Cancelled)
                                {
                                    this.DeleteFileInTempFolder(zipAndAttachFile.ZipFilePath);
                                }
                            }catch (Exception saveException)
                            {
                                // A failed save is logged and the loop moves on to the next
                                // archive.
                                Logger.Log("GetZipAndAttachFileList: zipFile.Save '" + zipAndAttachFile.ZipFilePath + "' error: " + saveException.Message, LogMessageLevel.Info);
                            }
                        }
                    }

                }
            }
            this.MarkReadyToSend();
        }

        /// <summary>
        /// Sends with the checkbox value, read on the UI thread, when Send was already clicked.
        /// </summary>
        private void MarkReadyToSend()
        {
            // Set before sendClicked is read, so whichever of this call and the click comes second
            // sees both flags true.
            readyToSend = true;
            if (sendClicked)
            {
                // Runs on the background job's thread, so the checkbox is read through the
                // Dispatcher. SendRequest then runs on this worker thread.
                bool sendProject = this.Dispatcher.Invoke(new Func<bool>(() => cbSendProject.IsChecked.Value));
                this.SupportRequestPresener.SupportRequest.SendRequest(sendProject);
            }
        }

        /// <summary>
        /// Polls up to 300 times, one second apart, which is about five minutes. This file is not
        /// deleted after reading, so each pass reads its latest content and the loop ends once the
        /// list reports Completed.
        /// </summary>
        private void UpdateUploadingTaskList(String attachmentFileListFileName)
        {
            Logger.Log("UpdateUploadingTaskList: start", LogMessageLevel.Info);
            int waitTimeOutSec = 300;
            for (int i = 0; i < waitTimeOutSec; i++)
            {
                InputAttachmentFileList inputAttachmentFileList = this.ReadInputAttachmentFileList(attachmentFileListFileName);
                if (inputAttachmentFileList != null)
                {
                    this.UpdateAttachedFilesInSupportRequestPresener(inputAttachmentFileList.AttachedFileList);
                    if (inputAttachmentFileList.Completed)
                    {
                        return;
                    }
                }
                Thread.Sleep(TimeSpan.FromSeconds(1));
            }

        }

        private void UpdateAttachedFilesInSupportRequestPresener(List<InputUploadingTask> uploadingTaskList)
        {
            Logger.Log("UpdateAttachedFilesInSupportRequestPresener: start", LogMessageLevel.Info);
            foreach (InputUploadingTask inputUploadingTask in uploadingTaskList)
            {
                Boolean found = false;
                foreach (AttachedFile attachedFile in this.SupportRequestPresener.AttachedFilesList)
                {
                    // Matches by exact, case-sensitive path text.
                    if (attachedFile.FilePath.Equals(inputUploadingTask.FilePath))
                    {
                        found = true;
                        // Refreshes while the task is still running, and once more when it
                        // finishes if the entry is not yet marked complete. After that, finished
                        // entries are left alone.
                        if (!inputUploadingTask.Completed || (inputUploadingTask.Completed && !attachedFile.Completed))
                        {
                            attachedFile.UpdateFileSizeAndStatus();
                            this.SupportRequestPresener.RaiseRefreshed();
                        }
                        break;
                    }
                }
                // A task with an unknown path is added as a new entry.
                if (!found)
                {
                    Logger.Log("UpdateAttachedFilesInSupportRequestPresener: AttachedFilesList.Add " + inputUploadingTask.FilePath, LogMessageLevel.Info);
                    this.SupportRequestPresener.AttachedFilesList.Add(new AttachedFile(inputUploadingTask));
                }
            }
        }

        public void BlockBtnSend()
        {
            this.BtnSend.IsEnabled = false;
        }

        public void UnlockBtnSend()
        {
            this.BtnSend.IsEnabled = true;
        }

        /// <summary>
        /// Returns null instead of throwing when the JSON is invalid, and logs the message.
        /// </summary>
        private InputZipAndAttachFileList GetInputZipAndAttachFileList(String fileContent)
        {
            InputZipAndAttachFileList inputZipAndAttachFileList = null;
            try
            {
                inputZipAndAttachFileList = JsonConvert.DeserializeObject<InputZipAndAttachFileList>(fileContent);
            }
            catch (Exception e)
            {
                Logger.Log("GetInputZipAndAttachFileList error: " + e.Message, LogMessageLevel.Info);
            }
            return inputZipAndAttachFileList;
        }

        /// <summary>
        /// Any exception from reading or parsing reaches the caller.
        /// </summary>
        private InputAttachmentFileList ReadInputAttachmentFileList(string attachmentFileListFileName)
        {
            InputAttachmentFileList inputAttachmentFileList = null;
            Logger.Log("Try to read attachment file list from file " + attachmentFileListFileName, LogMessageLevel.Info);
            if (File.Exists(attachmentFileListFileName))
            {
                String fileContent = File.ReadAllText(attachmentFileListFileName, Encoding.UTF8);
                inputAttachmentFileList = JsonConvert.DeserializeObject<InputAttachmentFileList>(fileContent);
            }
            return inputAttachmentFileList;
        }

        /// <summary>
        /// Deletes only paths under Path.GetTempPath(), compared case-insensitively. A path such as
        /// D:\out\a.zip is only logged, and a failed delete is logged too.
        /// </summary>
        private void DeleteFileInTempFolder(String tempFilePath)
        {
            Logger.Log("DeleteFileInTempFolder " + tempFilePath, LogMessageLevel.Info);
            String tempFolderPath = Path.GetTempPath();
            if (tempFilePath.StartsWith(tempFolderPath, StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    File.Delete(tempFilePath);
                }catch(Exception e)
                {
                    Logger.Error(e);
                }
            }
        }

        private void FillFields(InputParameters inputParameters)
        {
            this.SupportRequestPresener.AppName = inputParameters.CAMName;
            this.SupportRequestPresener.AppVersion = inputParameters.AppVersion;
            this.SupportRequestPresener.DistribId = inputParameters.DistribID;
            this.SupportRequestPresener.Revision = inputParameters.Revision;
            this.SupportRequestPresener.Email = inputParameters.Email;
            this.SupportRequestPresener.LicId = inputParameters.LicId;
            // Replaces any earlier list, then adds one AttachedFile per task passed in.
            this.SupportRequestPresener.AttachedFilesList = new List<AttachedFile>();
            foreach (InputUploadingTask inputUploadingTask in inputParameters.AttachedFileList) this.SupportRequestPresener.AttachedFilesList.Add(new AttachedFile(inputUploadingTask));
        }

        private async void SendSupportMessage_Click(object sender, RoutedEventArgs e)
        {
            Logger.Log("SendSupportMessage_Click", LogMessageLevel.Info);
            // Set before readyToSend is checked, so if archiving ends after this click,
            // MarkReadyToSend does the sending.
            this.sendClicked = true;

            this.mainWindow.Visibility = Visibility.Collapsed;
            mainWindow.ShowInTaskbar = false;
            // Sends now on the UI thread when nothing is pending; otherwise the window stays
            // hidden until the background job sends.
            if (readyToSend)
            {
                this.SupportRequestPresener.SupportRequest.SendRequest(cbSendProject.IsChecked.Value);
            }
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Flags must be set before shutdown so that a running save sees Cancelled on its next
            // progress event.
            StopCurrentArchiving();
            App.ShutDown(true);
        }

        public void StopCurrentArchiving()
        {
            foreach (AttachedFile attachedFile in this.SupportRequestPresener.AttachedFilesList)
            {
                if (attachedFile.InputUploadingTask.ZipAndAttachFile != null)
                {
                    attachedFile.InputUploadingTask.ZipAndAttachFile.Cancelled = true;
                    // Blocks the caller for 100 ms per archive entry, so three archives delay the
                    // return by about 300 ms.
                    Thread.Sleep(TimeSpan.FromMilliseconds(100));
                }
            }
        }
    }
}
