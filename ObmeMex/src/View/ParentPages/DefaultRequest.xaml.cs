/*
 * Backs a WPF page where the user fills in a support request (email, message and request type) and
 * manages a grid of attached files before sending it. The constructor copies InputParameters into
 * a SupportRequestPresenter, which becomes the page's DataContext. It then starts background tasks
 * that poll temp files written by another process: one holds the user's email, one a JSON list of
 * archives to build and files to attach, and one a count of modules that need updating. Each
 * poller retries once a second, deletes a file it has read if the file lies in the system temp
 * folder, and posts UI changes back through the Dispatcher. Zipping reports progress per row and
 * stops when a shared Cancelled flag is set by the remove button or Cancel; sending validates
 * email and message before running SendRequest under a progress dialog.
 */
using Ionic.Zip;

using MahApps.Metro.Controls.Dialogs;

using Newtonsoft.Json;

using ObmeMex.Controller;
using ObmeMex.Model;
using ObmeMex.Model.Presenters;
using ObmeMex.Utils;
using ObmeMex.View.UserControls;

using ObmeMexLocalization.Properties;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Navigation;

namespace ObmeMex.View.ParentPages
{
    /// <summary>
    /// Логика взаимодействия для DefaultRequest.xaml
    /// </summary>
    public partial class DefaultRequest : Page
    {
        /// <summary>
        /// Holds every request field and the AttachedFilesList that the grid shows; both the UI
        /// thread and background tasks add to this list.
        /// </summary>
        public SupportRequestPresenter SupportRequestPresener = new SupportRequestPresenter();
        /// <summary>
        /// Used to copy the email onto the machine request page's presenter and to focus its
        /// TbEmail box when the address is invalid.
        /// </summary>
        private readonly MainWindow MainWindow;
        /// <summary>
        /// GetBugReportBestPracticeLink picks one of these two help pages by the UI language.
        /// </summary>
        private const string BugReportBestPracticeRus = "https://kb.example/rest/scroll-versions/1.0/language/user?pageId=84226195&languageKey=ru";
        private const string BugReportBestPracticeEng = "https://kb.example/pages/viewpage.action?pageId=84226195";
        /// <summary>
        /// Reference count of Visible requests on the loading bar; the bar hides only when the
        /// count drops below 1.
        /// </summary>
        private int workingProcesses = 0;
        /// <summary>
        /// Set by GetModulesToUpdateCount when the count it reads is above zero, and read when the
        /// loading bar hides to decide whether TextUpdater appears.
        /// </summary>
        private bool updateRequired = false;
        /// <summary>
        /// One throttle timestamp shared by the progress events of all archives.
        /// </summary>
        private DateTime lastRefreshTime = DateTime.Now;

        /// <summary>
        /// Copied from the input parameters; when true, TbMessage_TextChanged never switches
        /// message validation on.
        /// </summary>
        private bool ForceDisableMsgValidation = false;

        public DefaultRequest(InputParameters inputParameters, MainWindow mainWindow)
        {            
            // Must run before FillFields, which sets AttachedFilesGrid.ItemsSource on a control
            // created here.
            InitializeComponent();

            FillFields(inputParameters);
            MainWindow = mainWindow;
            DataContext = SupportRequestPresener;

            // The email file is polled only when the parameters gave no email, so a passed-in
            // address is never overwritten.
            if ((SupportRequestPresener.Email == null || SupportRequestPresener.Email.Length == 0) && inputParameters.UserEmailFileName != null && inputParameters.UserEmailFileName.Length > 0)
            {
                App.ExceptError(() =>
                {
                    // Runs on a background task because the poll sleeps for up to five seconds.
                    TaskEx.Run(() => { GetUserEmail(inputParameters.UserEmailFileName); });
                });
            }

            if (inputParameters.ZipAndAttachFileListFileName != null && inputParameters.ZipAndAttachFileListFileName.Length > 0)
            {
                App.ExceptError(() =>
                {
                    TaskEx.Run(() => { GetZipAndAttachFileList(inputParameters.ZipAndAttachFileListFileName); });
                });
            }

            // The update check needs both file names and an existing updater executable; if any is
            // missing, nothing is read and updateRequired stays false.
            if (inputParameters.CheckUpdatesFileName != null && inputParameters.CheckUpdatesFileName.Length > 0 &&
                inputParameters.UpdaterExeFileName != null && inputParameters.UpdaterExeFileName.Length > 0)
            {
                if (File.Exists(inputParameters.UpdaterExeFileName))
                {
                    // Stored so RunUpdater_Click can start the same executable later.
                    SupportRequestPresener.UpdaterExeFileName = inputParameters.UpdaterExeFileName;

                    App.ExceptError(() =>
                    {
                        TaskEx.Run(() => { GetModulesToUpdateCount(inputParameters.CheckUpdatesFileName); });
                    });
                }
            }

            ForceDisableMsgValidation = inputParameters.DisableMessageValidation;

            // Only the watermark text depends on this flag.
            if (inputParameters.DisableMessageLimits == true) {
                MahApps.Metro.Controls.TextBoxHelper.SetWatermark(TbMessage, Strings.TbMessageNotLimitsWatermark);
            } else {
                MahApps.Metro.Controls.TextBoxHelper.SetWatermark(TbMessage, Strings.TbMessageWatermark);
            }
        }

        /// <summary>
        /// Tries up to 5 times, one second apart, so it gives up after about five seconds. The
        /// first read that finds the file wins, and an existing but empty file counts as found with
        /// an empty email. The value goes to both this page's presenter and the machine request
        /// page's presenter, each of which is refreshed.
        /// </summary>
        private void GetUserEmail(String fileWithUserEmail)
        {
            int retryCount = 5;
            int timeoutSecondsStep = 1;

            for (int i = 0; i < retryCount; i++)
            {
                string fileContent = ReadTempFileContent(fileWithUserEmail);

                if (fileContent != null)
                {
                    SupportRequestPresener.Email = fileContent;
                    SupportRequestPresener.RaiseRefreshed();
                    MainWindow.MachineRequestPage.PostprocessorRequestPresenter.Email = fileContent;
                    MainWindow.MachineRequestPage.PostprocessorRequestPresenter.RaiseRefreshed();
                    break;
                }

                Thread.Sleep(TimeSpan.FromSeconds(timeoutSecondsStep));
            }
        }

        /// <summary>
        /// Returns null when the file does not exist; otherwise returns its UTF-8 text trimmed and
        /// deletes the file if it is in the temp folder, so a second call then returns null.
        /// </summary>
        private string ReadTempFileContent(String tempFileName)
        {
            string fileContent = null;

            Logger.Log("Try to read content from file " + tempFileName, LogMessageLevel.Info);

            if (File.Exists(tempFileName))
            {
                fileContent = File.ReadAllText(tempFileName, Encoding.UTF8).Trim();
                DeleteFileInTempFolder(tempFileName);
            }

            return fileContent;
        }

        /// <summary>
        /// SaveProgress handler for one archive, bound by a lambda that captures the row. A set
        /// Cancelled flag makes Save stop through e.Cancel. Row refreshes are throttled to one per
        /// 500 ms, but the completed event always refreshes so the final state shows. Example: with
        /// events every 100 ms, roughly every fifth event refreshes the row.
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

            if (lastRefreshTime.AddMilliseconds(500) < DateTime.Now || attachedFile.InputUploadingTask.Completed)
            {
                lastRefreshTime = DateTime.Now;
                attachedFile.UpdateFileSizeAndStatus();
            }           
        }

        /// <summary>
        /// Marks the row as failed and refreshes it so the grid shows the error state.
        /// </summary>
        private void ZipError(object sender, ZipErrorEventArgs e, AttachedFile attachedFile)
        {
            attachedFile.InputUploadingTask.Error = true;
            attachedFile.RaiseRefreshed();

            Logger.Log("Zipping progress error: " + e.ArchiveName + ": " + e.ToString(), LogMessageLevel.Info);
        }

        /// <summary>
        /// Same five-attempt, one-second poll as GetUserEmail; the file content is processed on
        /// this same background thread.
        /// </summary>
        private void GetZipAndAttachFileList(String zipAndAttachFileListFileName)
        {
            Logger.Log("GetZipAndAttachFileList: start", LogMessageLevel.Info);

            int retryCount = 5;
            int timeoutSecondsStep = 1;

            for (int i = 0; i < retryCount; i++)
            {
                Logger.Log("Try to read attachment file list from file " + zipAndAttachFileListFileName, LogMessageLevel.Info);

                string fileContent = ReadTempFileContent(zipAndAttachFileListFileName);

                if (fileContent != null)
                {
                    ReadZipAndAttachFileList(fileContent);
                    break;
                }

                Thread.Sleep(TimeSpan.FromSeconds(timeoutSecondsStep));
            }
        }

        /// <summary>
        /// Send stays disabled for the whole build. The unlock at the end runs even when the JSON
        /// cannot be parsed, because it sits outside the null check.
        /// </summary>
        private void ReadZipAndAttachFileList(string fileContent)
        {
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                BlockBtnSend();
            }));

            // Null when the content is not valid JSON for this type.
            InputZipAndAttachFileList inputZipAndAttachFileList = GetInputZipAndAttachFileList(fileContent);
            if (inputZipAndAttachFileList != null)
            {
                foreach (ZipAndAttachFile zipAndAttachFile in inputZipAndAttachFileList.ZipAndAttachFileList)
                {
                    // Archive entries and plain files get different bool pairs; plain files use
                    // the same (false, true) pair as HandleFileOpen.
                    InputUploadingTask inputUploadingTask = new InputUploadingTask(zipAndAttachFile, true, false);
                    AttachedFile attachedFile = new AttachedFile(inputUploadingTask);
                    SupportRequestPresener.AttachedFilesList.Add(attachedFile);
                }

                foreach (String fileName in inputZipAndAttachFileList.AttachFileList)
                {
                    InputUploadingTask inputUploadingTask = new InputUploadingTask(fileName, false, true);
                    AttachedFile attachedFile = new AttachedFile(inputUploadingTask);
                    SupportRequestPresener.AttachedFilesList.Add(attachedFile);
                }

                Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    AttachedFilesGrid.Items.Refresh();
                }));

                // Iterates a ToList snapshot so that rows added or removed on the UI thread during
                // long zipping do not break the loop. Rows without a ZipAndAttachFile, such as
                // plain files, are skipped, and archives are built one after another.
                foreach (AttachedFile fileToZipPresenter in SupportRequestPresener.AttachedFilesList.ToList())
                {                    
                    using (ZipFile zipFile = new ZipFile(Encoding.UTF8))
                    {
                        ZipAndAttachFile zipAndAttachFile = fileToZipPresenter.InputUploadingTask.ZipAndAttachFile;
                        if (zipAndAttachFile != null)
                        {
                            try
                            {
                                // The lambdas capture this row so each archive's events update
                                // only its own grid row.
                                zipFile.SaveProgress += (s, e) => this.ZipProgress(s, e, fileToZipPresenter);
                                zipFile.ZipError += (s, e) => this.ZipError(s, e, fileToZipPresenter);

                                // A "file" entry goes to the archive root. A "folder" entry with
                                // ExtFilter adds matching files recursively, and without one adds
                                // the whole directory; other types are ignored, and the type match
                                // is case-insensitive. Example: type "Folder", ExtFilter "log" and
                                // folder C:\x adds every *.log under C:\x. A failing item is
                                // logged and skipped while the rest are still zipped.
                                foreach (ZipContent content in zipAndAttachFile.content)
                                {
                                    try
                                    {
                                        if (content.Type.ToLower().Equals("file")) {
                                            zipFile.AddFile(content.Filename, "");
                                        } else if (content.Type.ToLower().Equals("folder")) {
                                            if (content.ExtFilter != null && content.ExtFilter.Length > 0) {
                                                zipFile.AddSelectedFiles("*." + content.ExtFilter, content.Filename, "", true);
                                            } else {
                                                zipFile.AddDirectory(content.Filename);
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.Log("GetZipAndAttachFileList: zip '" + zipAndAttachFile.ZipFilePath + "' error: " + ex.Message, LogMessageLevel.Info);
                                    }
                                }

                                // File.Create overwrites an archive already at ZipFilePath.
                                using (FileStream fileStream = System.IO.File.Create(zipAndAttachFile.ZipFilePath))
                                {
                                    zipFile.Save(fileStream);
                                }

                                if (zipAndAttachFile.Cancelled) // Если архивация была отменена в момент работы, то удалим не полностью заархивированный файл.
                                {
                                    DeleteFileInTempFolder(zipAndAttachFile.ZipFilePath);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed save is logged and the loop moves on to the next
                                // archive.
                                Logger.Log("GetZipAndAttachFileList: zipFile.Save '" + zipAndAttachFile.ZipFilePath + "' error: " + ex.Message, LogMessageLevel.Info);
                            }
                        }
                    }
                }
            }

            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                UnlockBtnSend();
            }));
        }

        /// <summary>
        /// Polls up to 5 times, one second apart, for the JSON list and merges it into the grid. If
        /// the list says it is not complete, waits a second and then keeps polling through
        /// UpdateUploadingTaskList. Once found, the file is deleted. Send stays disabled
        /// throughout.
        /// </summary>
        private void GetUploadingTaskList(String attachmentFileListFileName)
        {
            Logger.Log("GetUploadingTaskList: start", LogMessageLevel.Info);

            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                BlockBtnSend();
            }));

            for (int i = 0; i < 5; i++)
            {
                InputAttachmentFileList inputAttachmentFileList = ReadInputAttachmentFileList(attachmentFileListFileName);

                if (inputAttachmentFileList != null)
                {
                    UpdateAttachedFilesInSupportRequestPresener(inputAttachmentFileList.AttachedFileList);

                    if (inputAttachmentFileList.Completed == false)
                    {
                        Logger.Log("GetUploadingTaskList: waiting 1 second", LogMessageLevel.Info);
                        Thread.Sleep(TimeSpan.FromSeconds(1));
                        UpdateUploadingTaskList(attachmentFileListFileName);
                    }

                    DeleteFileInTempFolder(attachmentFileListFileName);
                    break;
                }

                Thread.Sleep(TimeSpan.FromSeconds(1));
            }

            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                UnlockBtnSend();
            }));
        }

        /// <summary>
        /// Polls up to 300 times, one second apart (about five minutes), merging each snapshot and
        /// stopping as soon as it reports Completed. A missing file just means another wait.
        /// </summary>
        private void UpdateUploadingTaskList(string attachmentFileListFileName)
        {
            Logger.Log("UpdateUploadingTaskList: start", LogMessageLevel.Info);

            for (int i = 0; i < 300; i++)
            {
                InputAttachmentFileList inputAttachmentFileList = ReadInputAttachmentFileList(attachmentFileListFileName);

                if (inputAttachmentFileList != null)
                {
                    UpdateAttachedFilesInSupportRequestPresener(inputAttachmentFileList.AttachedFileList);

                    if (inputAttachmentFileList.Completed)
                    {
                        break;
                    }
                }

                Thread.Sleep(TimeSpan.FromSeconds(1));
            }
        }

        /// <summary>
        /// Matches tasks to rows by FilePath. A matched row refreshes while its task is incomplete,
        /// and once more when the task first reports completion while the row does not; rows that
        /// are already complete are left alone. Unmatched tasks become new rows, and the grid
        /// refreshes once on the UI thread at the end.
        /// </summary>
        private void UpdateAttachedFilesInSupportRequestPresener(List<InputUploadingTask> uploadingTaskList)
        {
            Logger.Log("UpdateAttachedFilesInSupportRequestPresener: start", LogMessageLevel.Info);

            bool needUpdateView = false;

            foreach (InputUploadingTask uploadingTask in uploadingTaskList)
            {
                bool uploadingTaskFound = false;
                foreach (AttachedFile attachedFilePresenter in SupportRequestPresener.AttachedFilesList)
                {
                    if (attachedFilePresenter.FilePath.Equals(uploadingTask.FilePath))
                    {
                        uploadingTaskFound = true;
                        if (!uploadingTask.Completed || (uploadingTask.Completed && !attachedFilePresenter.Completed))
                        {
                            attachedFilePresenter.UpdateFileSizeAndStatus();
                            SupportRequestPresener.RaiseRefreshed();
                        }
                        break;
                    }
                }

                if (!uploadingTaskFound)
                {
                    Logger.Log("UpdateAttachedFilesInSupportRequestPresener: AttachedFilesList.Add " + uploadingTask.FilePath, LogMessageLevel.Info);
                    SupportRequestPresener.AttachedFilesList.Add(new AttachedFile(uploadingTask));
                    needUpdateView = true;
                }
            }

            if (needUpdateView)
            {
                Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    AttachedFilesGrid.Items.Refresh();
                }));
            }
        }

        /// <summary>
        /// Reference-counted visibility that must run on the UI thread. Visible increments the
        /// count and Hidden decrements it; other values are ignored. Example: two Visible calls
        /// then one Hidden leave the count at 1 and the bar shown. A second Hidden brings it to 0,
        /// hides the bar, and shows TextUpdater if an update is required.
        /// </summary>
        private void SetLoadingProgressBarVisibility(Visibility newVisibility)
        {
            if (newVisibility == Visibility.Visible)
            {
                workingProcesses++;
                LoadingProgressBar.Visibility = newVisibility;
            }
            else if (newVisibility == Visibility.Hidden)
            {
                workingProcesses--;
                if (workingProcesses < 1)
                {
                    LoadingProgressBar.Visibility = newVisibility;

                    if (updateRequired)
                    {
                        TextUpdater.Visibility = Visibility.Visible;
                    }
                }
            }
        }

        /// <summary>
        /// Each call must be matched by ReleaseAttachmentListDataTableFrame so the loading counter
        /// returns to zero.
        /// </summary>
        public void BlockAttachmentListDataTableFrame()
        {
            Logger.Log("BlockAttachmentListDataTableFrame", LogMessageLevel.Info);
            AttachedFilesGrid.IsEnabled = false;
            BtnSend.IsEnabled = false;
            SetLoadingProgressBarVisibility(Visibility.Visible);
        }

        public void ReleaseAttachmentListDataTableFrame()
        {
            Logger.Log("ReleaseAttachmentListDataTableFrame", LogMessageLevel.Info);
            AttachedFilesGrid.IsEnabled = true;
            BtnSend.IsEnabled = true;
            SetLoadingProgressBarVisibility(Visibility.Hidden);
        }

        /// <summary>
        /// Unlike the frame block, this does not touch the loading counter.
        /// </summary>
        public void BlockBtnSend()
        {
            BtnSend.IsEnabled = false;
        }

        public void UnlockBtnSend()
        {
            BtnSend.IsEnabled = true;
        }

        /// <summary>
        /// Logs the error and returns null on malformed JSON.
        /// </summary>
        private InputZipAndAttachFileList GetInputZipAndAttachFileList(string fileContent)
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
        /// Returns null when the file is absent; unlike ReadTempFileContent, it does not delete the
        /// file.
        /// </summary>
        private InputAttachmentFileList ReadInputAttachmentFileList(string attachmentFileListFileName)
        {
            InputAttachmentFileList inputAttachmentFileList = null;

            Logger.Log("Try to read attachment file list from file " + attachmentFileListFileName, LogMessageLevel.Info);

            if (File.Exists(attachmentFileListFileName))
            {
                string fileContent = File.ReadAllText(attachmentFileListFileName, Encoding.UTF8);
                inputAttachmentFileList = JsonConvert.DeserializeObject<InputAttachmentFileList>(fileContent);
            }

            return inputAttachmentFileList;
        }

        /// <summary>
        /// Deletes only paths that start with Path.GetTempPath, compared case-insensitively; other
        /// paths are logged and left alone. Example: a file under the user's Temp folder is
        /// deleted, while D:\data\a.txt is not. Delete failures are logged, not thrown.
        /// </summary>
        private void DeleteFileInTempFolder(String tempFilePath)
        {
            Logger.Log("DeleteFileInTempFolder " + tempFilePath, LogMessageLevel.Info);

            string tempFolder = System.IO.Path.GetTempPath();

            if (tempFilePath.StartsWith(tempFolder, StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    System.IO.File.Delete(tempFilePath);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
            }
        }

        /// <summary>
        /// Shows the loading bar at the start and hides it at the end, both through the Dispatcher,
        /// so the counter stays balanced. Tries up to 10 times, one second apart. Example: "3" sets
        /// updateRequired, while "0" or text that fails to parse leaves it false.
        /// </summary>
        private void GetModulesToUpdateCount(String fileWithModulesToUpdateCount)
        {
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                SetLoadingProgressBarVisibility(Visibility.Visible);
            }));

            int retryCount = 10;
            int timeoutSecondsStep = 1;

            for (int i = 0; i < retryCount; i++)
            {
                string fileContent = ReadTempFileContent(fileWithModulesToUpdateCount);

                if (fileContent != null)
                {
                    int intNumber = 0;
                    if (!Int32.TryParse(fileContent, out intNumber))
                    {
                        Logger.Log("GetModulesToUpdateCount: Unable to parse string: '" + fileContent + "'", LogMessageLevel.Info);
                    }

                    if (intNumber > 0)
                    {
                        updateRequired = true;
                    }

                    break;
                }

                Thread.Sleep(TimeSpan.FromSeconds(timeoutSecondsStep));
            }

            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                SetLoadingProgressBarVisibility(Visibility.Hidden);
            }));
        }

        /// <summary>
        /// Replaces AttachedFilesList with a new list and binds the grid to that same instance, so
        /// later Add calls show up after Items.Refresh.
        /// </summary>
        private void FillFields(InputParameters inputParameters)
        {
            SupportRequestPresener.AppName = inputParameters.CAMName;
            SupportRequestPresener.AppVersion = inputParameters.AppVersion;            
            SupportRequestPresener.DistribId = inputParameters.DistribID;
            SupportRequestPresener.Revision = inputParameters.Revision;
            SupportRequestPresener.Email = inputParameters.Email;
            SupportRequestPresener.LicId = inputParameters.LicId;
            

            SupportRequestPresener.AttachedFilesList = new List<AttachedFile>();
            foreach (InputUploadingTask inputUploadingTask in inputParameters.AttachedFileList)
                SupportRequestPresener.AttachedFilesList.Add(new AttachedFile(inputUploadingTask));

            AttachedFilesGrid.ItemsSource = SupportRequestPresener.AttachedFilesList;
        }

        /// <summary>
        /// Builds one presenter per RequestType value, in the enum's declaration order.
        /// </summary>
        private List<RequestTypePresenter> LoadRequestTypeItems()
        {
            List<RequestTypePresenter> requestTypes = new List<RequestTypePresenter>();

            App.ExceptError(() =>
            {
                foreach (RequestType type in Enum.GetValues(typeof(RequestType)).Cast<RequestType>())
                {
                    requestTypes.Add(new RequestTypePresenter(type));
                }
            });

            return requestTypes;
        }

        /// <summary>
        /// Stores a 1-based row number on the item, so the first row gets 1.
        /// </summary>
        private void AttachedFilesGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            if (e.Row.Item != null && e.Row.Item is AttachedFile)
                (e.Row.Item as AttachedFile).RowIndex = e.Row.GetIndex() + 1;
        }

        /// <summary>
        /// Walks up the visual tree from the clicked button to its DataGridRow. Removing logs.zip
        /// (name compared case-insensitively) needs the user's confirmation. For an archive row,
        /// setting Cancelled makes a running save stop and its partial file be deleted.
        /// </summary>
        private async void BtnRemove_Click(object sender, RoutedEventArgs e)
        {
            Visual targetVisual = sender as Visual;

            while (targetVisual != null)
            {
                if (targetVisual is DataGridRow)
                {
                    DataGridRow targetElement = targetVisual as DataGridRow;
                    AttachedFile attachedFile = (AttachedFile)targetElement.Item;

                    if (attachedFile.Name.ToLower().Equals("logs.zip"))
                    {
                        var metroWindowResult = await App.ShowMetroMessageBox(Strings.MsgCheckInformation, Strings.MsgAffirmativeToDeleteAttachedLogs, MessageDialogStyle.AffirmativeAndNegative, Strings.BtnYes, Strings.BtnNo);
                        if (metroWindowResult == MessageDialogResult.Negative)
                        {
                            return;
                        }
                    }

                    if (attachedFile.InputUploadingTask.ZipAndAttachFile != null)
                    {
                        attachedFile.InputUploadingTask.ZipAndAttachFile.Cancelled = true;
                    }

                    SupportRequestPresener.AttachedFilesList.Remove(attachedFile);

                    AttachedFilesGrid.Items.Refresh(); ;
                }

                targetVisual = VisualTreeHelper.GetParent(targetVisual) as Visual;
            }
        }

        /// <summary>
        /// Opens Explorer with the row's file selected; does nothing if the file no longer exists.
        /// </summary>
        private void BtnView_Click(object sender, RoutedEventArgs e)
        {
            Visual targetVisual = sender as Visual;

            while (targetVisual != null)
            {
                if (targetVisual is DataGridRow)
                {
                    DataGridRow targetElement = targetVisual as DataGridRow;
                    AttachedFile attachedFile = (AttachedFile)targetElement.Item;
                    String path = attachedFile.FilePath;

                    if (!File.Exists(path))
                        return;


                    string argument = "/select, \"" + path + "\"";
                    System.Diagnostics.Process.Start("explorer.exe", argument);
                }

                targetVisual = VisualTreeHelper.GetParent(targetVisual) as Visual;
            }
        }
        /// <summary>
        /// Each chosen file goes through HandleFileOpen's duplicate check, and the grid refreshes
        /// once after all of them.
        /// </summary>
        private void AddAttachmentFile_Click(object sender, RoutedEventArgs e)
        {
            App.ExceptError(() =>
            {
                Logger.Log("AddAttachmentFile_Click", LogMessageLevel.Info);                

                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog()
                {
                    Multiselect = true,
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                    Filter = "All files (*.*)|*.*"
                };

                bool? result = openFileDialog.ShowDialog();
                if (result == true)
                {
                    foreach (string filename in openFileDialog.FileNames)
                    {
                        HandleFileOpen(filename);
                    }

                    AttachedFilesGrid.Items.Refresh(); 
                }
            });
        }

        /// <summary>
        /// Only file drops are handled; each file gets the same duplicate check and a single grid
        /// refresh.
        /// </summary>
        private void DataGrid_Drop(object sender, DragEventArgs e)
        {
            App.ExceptError(() =>
            {
                Logger.Log("DataGrid_Drop", LogMessageLevel.Info);

                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    string[] filesFullName = (string[])e.Data.GetData(DataFormats.FileDrop);
                    foreach (string filename in filesFullName)
                    {
                        HandleFileOpen(filename);
                    }

                    AttachedFilesGrid.Items.Refresh(); 
                }
            });
        }

        /// <summary>
        /// Because of short-circuit evaluation, the MD5 is computed only for listed files whose
        /// name and size both match. A file with the same name but a different size is added as a
        /// new row.
        /// </summary>
        private void HandleFileOpen(string filename)
        {
            bool alreadyAdded = false;
            foreach (AttachedFile fileAlreadyAttached in SupportRequestPresener.AttachedFilesList)
            {
                // Если к данное время мы уже загружаем эти файлы, такие файлы не добавляем набор заново до конца загрузки/отмены
                // Признаками того, что эти файлы уже загружаются являются: 
                // *.Name.Equals()
                // Common.GetSizeInBytes(*.FilePath) == Common.GetSizeInBytes(filename)
                // Common.CalculateMD5(*.FilePath) == Common.CalculateMD5(filename)
                if (fileAlreadyAttached.Name.Equals(Common.GetFileName(filename)) &&
                    Common.GetSizeInBytes(fileAlreadyAttached.FilePath) == Common.GetSizeInBytes(filename) &&
                    Common.CalculateMD5(fileAlreadyAttached.FilePath).Equals(Common.CalculateMD5(filename)))
                {
                    alreadyAdded = true;
                    break;
                }                
            }

            if (!alreadyAdded)
                SupportRequestPresener.AttachedFilesList.Add(new AttachedFile(new InputUploadingTask(filename, false, true)));
        }

        /// <summary>
        /// Starts the updater stored by the constructor with a fixed argument.
        /// </summary>
        private void RunUpdater_Click(object sender, RoutedEventArgs e)
        {
            Common.RunProcessAsync(SupportRequestPresener.UpdaterExeFileName, "updateupdaterfirstshowui");
        }

        /// <summary>
        /// Cancellation flags are set before shutdown so running saves can stop.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            StopCurrentArchiving();
            App.ShutDown(true);
        }

        /// <summary>
        /// Sets Cancelled on every archive row and pauses 100 ms after each one on the calling
        /// thread. Example: three archive rows take about 300 ms.
        /// </summary>
        public void StopCurrentArchiving()
        {
            foreach (AttachedFile attachedFile in SupportRequestPresener.AttachedFilesList)
            {
                if (attachedFile.InputUploadingTask.ZipAndAttachFile != null)
                {
                    attachedFile.InputUploadingTask.ZipAndAttachFile.Cancelled = true;
                    Thread.Sleep(TimeSpan.FromMilliseconds(100));
                }
            }
        }

        private async void SendSupportMessage_Click(object sender, RoutedEventArgs e)
        {
            Logger.Log("SendSupportMessage_Click", LogMessageLevel.Info);

            // Turns on error display first so bound fields show their errors if the checks below
            // fail.
            SupportRequestPresener.EnableErrorValidation();

            // An invalid address only stops sending outright when IsTelberaDomain is false. When
            // it is true, the user can confirm the address and send anyway.
            if (!SupportRequestPresener.SupportRequest.IsValidEmail())
            {
                MainWindow.TbEmail.Focus();

                if (SupportRequestPresener.SupportRequest.IsTelberaDomain())
                {
                    var metroWindowResult = await App.ShowMetroMessageBox(Strings.MsgCheckInformation, Strings.MsgcCheckReplyToEmail + " " + SupportRequestPresener.Email + ". " + Strings.MsgIsCorrect, MessageDialogStyle.AffirmativeAndNegative, Strings.BtnYesSend, Strings.BtnNoChange);
                    if (metroWindowResult == MessageDialogResult.Negative)
                    {
                        return;
                    }
                } else {
                    return;
                }
            }

            // An invalid message only focuses the box; nothing is sent.
            if (!SupportRequestPresener.SupportRequest.IsValidMessage())
            {
                TbMessage.Focus();
                return;
            }

            try
            {
                // Failures from SendRequest are logged and shown to the user in a message box.
                await App.RunLongTaskShowDialog(SupportRequestPresener.SupportRequest.SendRequest, Strings.DialogSendHeader, Strings.DialogSendContent);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                await App.ShowMetroMessageBox(Strings.DialogErrorHeader, ex.Message, MessageDialogStyle.Affirmative, Strings.DialogAffermative);
            }
        }

        /// <summary>
        /// Only a RequestTypePresenter selection changes the request type.
        /// </summary>
        private void CbRequestType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0 && e.AddedItems[0] != null && e.AddedItems[0] is RequestTypePresenter)
                SupportRequestPresener.SupportRequest.Type = (e.AddedItems[0] as RequestTypePresenter).Value;
        }

        /// <summary>
        /// Email validation switches on at the first edit, so an untouched empty field shows no
        /// error.
        /// </summary>
        private void TbEmail_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!SupportRequestPresener.EmailValidationEnabled)
                SupportRequestPresener.EnableMailValidation();
        }

        /// <summary>
        /// Message validation switches on at the first edit unless it was forced off by the
        /// parameters.
        /// </summary>
        private void TbMessage_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (ForceDisableMsgValidation) return;

            if (!SupportRequestPresener.MessageValidationEnabled)
                SupportRequestPresener.EnableMsgValidation();
        }

        /// <summary>
        /// Opens the chosen link through the shell and marks the event handled so the Hyperlink
        /// does not navigate itself.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(GetBugReportBestPracticeLink()));
            e.Handled = true;
        }

        /// <summary>
        /// The Russian page is used only when IsRussianLangPassed returns true; every other case
        /// gets the English page.
        /// </summary>
        public string GetBugReportBestPracticeLink()
        {
            if ((Application.Current as App).IsRussianLangPassed())
            {
                return BugReportBestPracticeRus;
            } 
            else 
            {
                return BugReportBestPracticeEng;
            }
        }
    }
}
