/*
 * Starts the uploader from a JSON input file named by the first argument, keeping one window per
 * user and merging tasks from later launches into a shared queue file in the temp folder. Startup
 * first reads the input parameters. Then, under the per-user queue mutex, it checks whether this
 * is the first instance. The first instance empties the queue file, writes its validated tasks
 * there and opens the main window. A later instance reads the queue, appends only the tasks not
 * already queued, and exits. In this code, each read or rewrite of the queue file happens under
 * that mutex.
 */
using ValvoNia.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
// Logger and LogMessageLevel are the ones of SCStatistic, the library this program shares its code with.
using Controller = SCStatistic.Controller;

namespace ValvoNia
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Parameterless callback that ExceptError runs with any exception logged and swallowed.
        /// </summary>
        public delegate void Proc();

        // Both are per user, as the queue file in the user's temp folder is.
        private static Mutex instanceMutex;
        /// <summary>
        /// Created unowned, so no instance holds the lock until LockQueue waits on it.
        /// </summary>
        private static readonly Mutex queueMutex = new Mutex(false, "ValvoNia.Queue." + Environment.UserName);

        /// <summary>
        /// Order matters here: arguments and culture are set up, the input file is parsed, the
        /// queue lock is taken, and only then is this instance found to be first or later.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            string uploadingFileListPath = CheckArguments(e.Args);
            InputParameters inputParameters = GetInputParameters(uploadingFileListPath);

            // Null comes from a missing input file or one whose JSON is null; Shutdown only
            // requests the exit, so the return keeps the rest of startup from running.
            if (inputParameters == null)
            {
                App.Current.Shutdown();
                return;
            }

            // The queue lock is held from the instance check until this instance's tasks are
            // written, so a later instance cannot append before the first one resets the file.
            LockQueue();
            if (!AlreadyStarted())
            {
                Controller.Log.Logger.Log("Start first program instance.", Controller.Log.LogMessageLevel.Info);
                // A non-empty URL from the input replaces the default; only the first instance
                // applies it, because later ones exit.
                if(inputParameters.ServerURL != null && inputParameters.ServerURL.Length > 0)
                {
                    ServerURL = inputParameters.ServerURL;
                }
                
                // As the first instance, this creates the temp folder and empties the queue file,
                // so tasks from a previous run are dropped.
                string currentUploadingFilePath = CheckUploadingFileListPath(firstInstance: true);

                List<UploadingTask> newUploadingFileList = GetUploadTaskList(inputParameters);
                // With a null new list no merge happens, so this instance's validated tasks become
                // the whole queue.
                AddNewTaskListToCurrentTaskList(null, newUploadingFileList, currentUploadingFilePath);
                queueMutex.ReleaseMutex();

                MainWindow win = new MainWindow(newUploadingFileList);
            }
            else
            {
                Controller.Log.Logger.Log("Another program instance found.", Controller.Log.LogMessageLevel.Info);
                string currentUploadingFilePath = CheckUploadingFileListPath(firstInstance: false);
                // LockQueue inside this call takes the mutex again on the same thread; a Mutex
                // counts recursive waits, so its single release leaves the outer hold until the
                // release below.
                List<UploadingTask> currentUploadingFileList = GetUploadTaskList(currentUploadingFilePath);
                List<UploadingTask> newUploadingFileList = GetUploadTaskList(inputParameters);
                // For example, queued [A, B] plus new [B, C] gives [A, B, C] written back, since B
                // matches by EqualsUploading.
                AddNewTaskListToCurrentTaskList(newUploadingFileList, currentUploadingFileList, currentUploadingFilePath);            
                queueMutex.ReleaseMutex();

                Controller.Log.Logger.Log("Found another started copy. Close", Controller.Log.LogMessageLevel.Info);
                // This instance only hands its tasks to the running window through the queue file,
                // so it exits without showing anything.
                App.Current.Shutdown();
            }
        }

        /// <summary>
        /// The instance that shows the window holds a named mutex for its whole run, so exactly
        /// one instance of the user takes it; any other counts as a later one.
        /// </summary>
        private bool AlreadyStarted()
        {
            // The name includes the user name, so instances of different users never see each
            // other.
            instanceMutex = new Mutex(false, "ValvoNia.Instance." + Environment.UserName);
            try
            {
                // A zero timeout returns at once; true means this instance now owns the mutex and
                // is first, so the result is negated.
                return !instanceMutex.WaitOne(0);
            }
            catch (AbandonedMutexException)
            {
                // The window that held it ended without releasing it; this instance holds it now.
                return false;
            }
        }

        /// <summary>
        /// Every instance of the user takes this lock to read or rewrite the queue file.
        /// </summary>
        static void LockQueue()
        {
            try
            {
                queueMutex.WaitOne();
            }
            catch (AbandonedMutexException)
            {
                // An instance ended while holding it; this one holds it now.
            }
        }

        /// <summary>
        /// Expects the input parameters path in args[0] and an optional second argument
        /// "/lcid=&lt;number&gt;" or "/lng=&lt;culture name&gt;" that sets the thread and
        /// localization culture; returns the path, or null when there are no arguments.
        /// </summary>
        string CheckArguments(string[] args)
        {
            if(args.Length == 0)
            {
                Controller.Log.Logger.Log("Argument length is not one. Close", Controller.Log.LogMessageLevel.Info);
                App.Current.Shutdown();
                return null;
            }

            string uploadingFileListPath = args[0];

            if (!File.Exists(uploadingFileListPath))
            {
                Controller.Log.Logger.Log("File with uploading file list is not exists", Controller.Log.LogMessageLevel.Info);
                App.Current.Shutdown();
            }

            if (args.Length > 1)
            {
                // The "/lcid=" text is removed from the argument and the rest must parse as an
                // integer; otherwise the culture stays as it was.
                if (args[1].Contains("/lcid="))
                {
                    var savedCulture = Thread.CurrentThread.CurrentCulture;
                    CultureInfo ci = null;

                    try
                    {
                        string str_lcid = args[1].Replace("/lcid=", "");
                        Controller.Log.Logger.Log("selected TelbeRa LCID = " + str_lcid, Controller.Log.LogMessageLevel.Info);

                        int lcid;  
                        if (int.TryParse(str_lcid, out lcid))
                        {
                            ci = new CultureInfo(lcid);
                            // A culture whose English name contains "Unknown" is rejected, which
                            // leads to the saved culture being applied below.
                            if (ci != null && ci.EnglishName.Contains("Unknown"))
                                ci = null;
                            else
                                Controller.Log.Logger.Log("Change lang culture = " + ci.EnglishName, Controller.Log.LogMessageLevel.Info);
                        }
                    }
                    catch (Exception e)
                    {
                        Controller.Log.Logger.Error(e);
                    }


                    // The saved culture is reapplied when parsing failed, threw or was rejected,
                    // so the localization always gets a culture.
                    Thread.CurrentThread.CurrentCulture = ci ?? savedCulture;
                    Thread.CurrentThread.CurrentUICulture = ci ?? savedCulture;
                    ValvoNiaLocalization.Localization.SetLocalizationCulture(ci ?? savedCulture);
                }
                else
                if (args[1].Contains("/lng="))
                {
                    // The rest of the argument is taken as a culture name; the culture is changed
                    // only when its English name lacks "Unknown".
                    string lng = args[1].Replace("/lng=", "");
                    Controller.Log.Logger.Log("selected lng is " + lng, Controller.Log.LogMessageLevel.Info);
                    CultureInfo ci = new CultureInfo(lng);
                    if (ci != null && !ci.EnglishName.Contains("Unknown"))
                    {
                        Thread.CurrentThread.CurrentCulture = ci;
                        Thread.CurrentThread.CurrentUICulture = ci;
                        ValvoNiaLocalization.Localization.SetLocalizationCulture(ci);
                    }
                }
            }

            return uploadingFileListPath;
        }

        /// <summary>
        /// Returns null when the file does not exist, so the caller can stop startup.
        /// </summary>
        static InputParameters GetInputParameters(string inputParametersPathArg)
        {
            InputParameters inputParameters = null;
            if (File.Exists(inputParametersPathArg))
            {
                string jsonFileText = File.ReadAllText(inputParametersPathArg, Encoding.UTF8);
                inputParameters = JsonConvert.DeserializeObject<InputParameters>(jsonFileText);
            }

            return inputParameters;
        }

        public static string ServerURL { get; set; } = "https://webservices.example";

        /// <summary>
        /// Ends the process at once with exit code 0.
        /// </summary>
        public static void ShutDown()
        {
            Environment.Exit(0);
        }

        /// <summary>
        /// Runs proc and stops any exception from propagating, logging its message with proc's
        /// method name instead.
        /// </summary>
        public static void ExceptError(Proc proc)
        {
            try
            {
                proc();
            }
            catch (Exception e)
            {
                Controller.Log.Logger.Log(e.Message + " caused by" + proc.Method.Name, Controller.Log.LogMessageLevel.Info);
            }
        }

        /// <summary>
        /// Builds the queue file path under the user's temp folder. With firstInstance true, it
        /// creates the folder and resets the file to empty text. In both cases it requests shutdown
        /// when the folder or file is then missing.
        /// </summary>
        private string CheckUploadingFileListPath(bool firstInstance)
        {
            string tempFolderPath = Path.GetTempPath() + PublicConstants.UPLOADING_FILE_LIST_TEMP_FOLDER;

            if (firstInstance)
            {
                try
                {
                    Directory.CreateDirectory(tempFolderPath);
                }
                catch (Exception e)
                {
                    Controller.Log.Logger.Log("Create temp folder error", Controller.Log.LogMessageLevel.Info);
                    Controller.Log.Logger.Error(e);
                    App.Current.Shutdown();
                }
            }

            if (!Directory.Exists(tempFolderPath))
            {
                Controller.Log.Logger.Log("Temp folder is not exists", Controller.Log.LogMessageLevel.Info);
                App.Current.Shutdown();
            }

            string tempUploadingFileListPath = tempFolderPath + PublicConstants.UPLOADING_FILE_LIST_NAME;
            if (firstInstance)
            {
                try
                {
                    // An empty file, not one holding an empty JSON list, is what GetUploadTaskList
                    // reads back as an empty queue.
                    File.WriteAllText(tempUploadingFileListPath, "", Encoding.UTF8);
                }
                catch (Exception e)
                {
                    Controller.Log.Logger.Log("Copy file with uploading file list to temp folder error", Controller.Log.LogMessageLevel.Info);
                    Controller.Log.Logger.Error(e);
                    App.Current.Shutdown();
                }
            }
         
            if (!File.Exists(tempUploadingFileListPath))
            {
                Controller.Log.Logger.Log("File with uploading file list is not found. Close", Controller.Log.LogMessageLevel.Info);
                App.Current.Shutdown();
            }

            return tempUploadingFileListPath;
        }

        /// <summary>
        /// Same path that CheckUploadingFileListPath builds, without creating or checking anything.
        /// </summary>
        public static string GetTempFilePath()
        {
            return Path.GetTempPath() + PublicConstants.UPLOADING_FILE_LIST_TEMP_FOLDER + PublicConstants.UPLOADING_FILE_LIST_NAME;
        }

        /// <summary>
        /// Takes no lock, since it reads only the already parsed input object.
        /// </summary>
        public static List<UploadingTask> GetUploadTaskList(InputParameters inputParameters)
        {
            return ValidateUploadingFileList(inputParameters.UploadTaskList);
        }

        public static List<UploadingTask> GetUploadTaskList(string uploadingFileListPath)
        {
            List<UploadingTask> uploadTaskList = new List<UploadingTask>();

            // Callers may already hold the queue lock; the recursive wait and the single release
            // in finally leave their hold in place.
            LockQueue();
            try
            {
                if (File.Exists(uploadingFileListPath))
                {
                    string uploadingFileListText = File.ReadAllText(uploadingFileListPath, Encoding.UTF8);
                    // An empty queue file, as the first instance leaves it, deserializes to null and
                    // counts as an empty queue.
                    List<UploadingTask> uploadTaskListInput = JsonConvert.DeserializeObject<List<UploadingTask>>(uploadingFileListText) ?? new List<UploadingTask>();
                    uploadTaskList = ValidateUploadingFileList(uploadTaskListInput);
                }
            }
            finally
            {
                queueMutex.ReleaseMutex();
            }

            return uploadTaskList;
        }

        /// <summary>
        /// Остафляем только существующие файлы и поддерживаемы приложения и заполняем хеши
        /// </summary>
        static List<UploadingTask> ValidateUploadingFileList(List<UploadingTask> inputUploadingFileList)
        {
            List<UploadingTask> uploadTaskList = new List<UploadingTask>();
            foreach(UploadingTask uploadTask in inputUploadingFileList)
            {
                try
                {
                    if (SupportedApplications.ContainsSupportedApp(uploadTask) && File.Exists(uploadTask.FilePath))
                    {
                        // An existing non-empty Hash is kept, so tasks read back from the queue
                        // are not hashed again.
                        if (uploadTask.Hash == null || uploadTask.Hash.Length == 0)
                        {
                            uploadTask.Hash = Utils.Common.CalculateMD5(uploadTask.FilePath);
                        }
                        uploadTaskList.Add(uploadTask);
                    }
                }
                catch (Exception e)
                {
                    Controller.Log.Logger.Error(e);
                }
            }

            return uploadTaskList;
        }

        /// <summary>
        /// Returns the new tasks that have no EqualsUploading match in the current list, keeping
        /// their order; the current list is not changed.
        /// </summary>
        List<UploadingTask> CheckUploadTaskListForDuplicate(List<UploadingTask> newUploadTaskList, List<UploadingTask> currentUploadTaskList)
        {
            Controller.Log.Logger.Log("CheckUploadTaskListForDuplicate", Controller.Log.LogMessageLevel.Info);
            Controller.Log.Logger.Log("newUploadTaskList count=" + newUploadTaskList.Count.ToString(), Controller.Log.LogMessageLevel.Info);
            Controller.Log.Logger.Log("currentUploadTaskList count=" + currentUploadTaskList.Count.ToString(), Controller.Log.LogMessageLevel.Info);


            List<UploadingTask> resultTaskList = new List<UploadingTask>();
            foreach (UploadingTask newTask in newUploadTaskList)
            {
                bool foundDuplicate = false;
                foreach(UploadingTask currentTask in currentUploadTaskList)
                {
                    // The first match is enough to drop the new task, so the inner loop stops
                    // there.
                    if(currentTask.EqualsUploading(newTask))
                    {
                        foundDuplicate = true;
                        Controller.Log.Logger.Log("foundDuplicate " + newTask.ToString() + " for " + currentTask.ToString(), Controller.Log.LogMessageLevel.Info);
                        break;
                    }
                }

                if(!foundDuplicate)
                {
                    Controller.Log.Logger.Log("new unique task: " + newTask.ToString(), Controller.Log.LogMessageLevel.Info);
                    resultTaskList.Add(newTask);
                }
            }

            Controller.Log.Logger.Log("return new unique tasks count: " + resultTaskList.Count.ToString(), Controller.Log.LogMessageLevel.Info);
            return resultTaskList;
        }

        /// <summary>
        /// Appends the unique new tasks, if any, to the current list in place and writes the whole
        /// list as JSON to the queue file.
        /// </summary>
        void AddNewTaskListToCurrentTaskList(List<UploadingTask> newUploadTaskList, List<UploadingTask> currentUploadTaskList, string currentFilePath)
        {
            if (newUploadTaskList != null)
            {
                newUploadTaskList = CheckUploadTaskListForDuplicate(newUploadTaskList, currentUploadTaskList);
                currentUploadTaskList.AddRange(newUploadTaskList);
            }
            
            try
            {
                string newUploadText = JsonConvert.SerializeObject(currentUploadTaskList);
                Controller.Log.Logger.Log("write new tasks to file: " + newUploadText, Controller.Log.LogMessageLevel.Info);
                // The file is overwritten, not appended, so the list must already hold every
                // queued task.
                File.WriteAllText(currentFilePath, newUploadText, Encoding.UTF8);
            }
            catch (Exception e)
            {
                // A failed write is only logged, and the in-memory list already holds the added
                // tasks.
                Controller.Log.Logger.Error(e);
            }
        }
    }
}
