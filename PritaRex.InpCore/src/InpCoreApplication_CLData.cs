/*
 * Runs CLData project translation against the postprocessor held by the same class, in three
 * steps: Init, Run and Finalize. Each step guards on the open project context, the translator and
 * the postprocessor. It sets the shared state to Running while it works and to IntermediateIdle
 * when done, and it stores its result in the shared IsTranslationSuccess flag. The async variants
 * run a step on a task and always return true, so callers, including the IPC server, learn the
 * outcome only from the shared state. FullTranslateCLDataAsync chains the three steps and polls
 * that state between them.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace PritaRex.InpCore
{
    public partial class InpCoreApplication
    {
        #region CLData
        TelbeRaCLDataReader fCLDataReader;

        /// <summary>
        /// Lazily created reader. When Attach fails the field stays null, so every later read tries
        /// again and logs the error again.
        /// </summary>
        internal TelbeRaCLDataReader CLDataReader
        {
            get
            {
                if (fCLDataReader == null)
                {
                    fCLDataReader = new TelbeRaCLDataReader();
                    if (!fCLDataReader.Attach())
                    {
                        InpLog.Error("Cannot create TelbeRaCLDataReader");
                        fCLDataReader = null;
                    }
                }
                return fCLDataReader;
            }
            // Detaches the current reader before replacing it, so assigning null releases the
            // attachment.
            set
            {
                fCLDataReader?.Detach();
                fCLDataReader = value;
            }
        }

        public bool OpenCLDataProjectFile(string CLDataProjectFileName, bool[] CheckedFiles)
        {
            bool res = false;

            // Logs are enabled only when the reader could be attached.
            if (CLDataReader != null)
                CLDataReader.EnableLogs = true;

            // Only one project can be open at a time; a second open returns false until
            // CloseCLDataProjectFile runs.
            if ((CLDataReader == null) || (fProjectContext != null))
                return res;
            // A missing file only logs an error; BeginReadProject is still tried, and its null
            // result decides the return value.
            if (!File.Exists(CLDataProjectFileName))
            {
                SCPostprocessor.Log.Error("The project CLData file is not exists");
            }
            STInpCLDataInterface.IInpCLDProject inpProject = CLDataReader.BeginReadProject(CLDataProjectFileName);
            res = (inpProject != null);
            if (res)
            {
                InpLog.Info("TelbeRa project opened: " + CLDataProjectFileName);
                // Flags are matched to project files by index, and only NC-type files have Enabled
                // changed. With 5 files and 3 flags, only files 0 to 2 are considered.
                if (CheckedFiles != null)
                {
                    int maxCount = Math.Min(inpProject.FileCount, CheckedFiles.Length);
                    for (int i = 0; i < maxCount; i++)
                    {
                        STInpCLDataInterface.IInpCLDFile projectFile = inpProject.get_Files(i);
                        if (projectFile.FileType == STInpCLDataInterface.TST_InpCLDFileType.ifNC)
                            projectFile.Enabled = CheckedFiles[i];
                    }
                }
                fProjectContext = new TelbeRaCLDProjectContext(inpProject, CLDataProjectFileName);
            }
            else
            {
                SCPostprocessor.Log.Error("Cannot open TelbeRa project: " + CLDataProjectFileName);
            }
            return res;
        }

        public void CloseCLDataProjectFile()
        {
            if (fProjectContext == null)
                return;
            // Clears the context before ending the read, so a failing EndReadProject still leaves
            // the application able to open another project.
            STInpCLDataInterface.IInpCLDProject inpProject = fProjectContext.Project;
            fProjectContext = null;
            CLDataReader.EndReadProject(ref inpProject);
            InpLog.Info("TelbeRa project closed");
        }

        public bool InitCLDProjectTranslation()
        {
            bool res = false;
            // Refuses when a translator already exists or there is no project or postprocessor.
            // The state still goes to IntermediateIdle with success false, so a caller polling the
            // state stops waiting.
            if ((fCLDTranslator != null) ||
                (fProjectContext == null) ||
                (fPost == null))
            {
                InpCoreSharedData.Singletone.IsTranslationSuccess = false;
                InpCoreSharedData.Singletone.State = InpCoreState.IntermediateIdle;
                return res;
            }

            InpCoreSharedData.Singletone.State = InpCoreState.Running;
            try
            {
                InpLog.Info("CLDProject translation initialization");
                InpCoreSharedData.Singletone.IsTranslationSuccess = false;
                // Links the translator and the project context in both directions; Finalize and
                // FullTranslateCLData undo both links.
                fCLDTranslator = new STInpCLDTranslator(CLDataReader);
                fCLDTranslator.Post = fPost;
                fCLDTranslator.ProjectContext = fProjectContext;
                fProjectContext.CLDTranslator = fCLDTranslator;
                res = fCLDTranslator.BeginTranslateCLData();
            }
            finally
            {
                // The finally publishes the result and IntermediateIdle even when an exception
                // escapes, so pollers see the step as finished with success false.
                InpCoreSharedData.Singletone.IsTranslationSuccess = res;
                InpCoreSharedData.Singletone.State = InpCoreState.IntermediateIdle;
            }
            return res;
        }

        public bool RunCLDProjectTranslation()
        {
            bool res = false;
            // Unlike Init, this guard returns without touching the shared state, so the state
            // stays as the previous step left it.
            if ((fCLDTranslator == null) ||
                (fProjectContext == null) ||
                (fPost == null))
                return res;

            InpCoreSharedData.Singletone.State = InpCoreState.Running;
            try
            {
                InpCoreSharedData.Singletone.IsTranslationSuccess = false;
                InpLog.Info("CLDProject translation");
                res = fCLDTranslator.TranslateCLData();
            }
            finally
            {
                InpCoreSharedData.Singletone.IsTranslationSuccess = res;
                InpCoreSharedData.Singletone.State = InpCoreState.IntermediateIdle;
            }
            return res;
        }

        public bool FinalizeCLDProjectTranslation()
        {
            bool res = false;
            if ((fCLDTranslator == null) ||
                (fProjectContext == null) ||
                (fPost == null))
                return res;

            InpCoreSharedData.Singletone.State = InpCoreState.Running;
            try
            {
                InpLog.Info("CLDProject translation finalization");
                InpCoreSharedData.Singletone.IsTranslationSuccess = false;
                res = fCLDTranslator.EndTranslateCLData();
                // Output files are saved and the translator's NC file finalization runs whatever
                // EndTranslateCLData returned; only an exception skips them.
                SCPostprocessor.TNCFilesManager.Singletone.SaveOuputFiles();
                fCLDTranslator.OnFinalizeNCFiles();

                // Unlinking the translator is what allows a later InitCLDProjectTranslation to
                // pass its guard.
                fProjectContext.CLDTranslator = null;
                fCLDTranslator = null;
            }
            finally
            {
                InpCoreSharedData.Singletone.IsTranslationSuccess = res;
                InpCoreSharedData.Singletone.State = InpCoreState.IntermediateIdle;
            }
            return res;
        }

        /// <summary>
        /// Returns true as soon as the task is queued. The step's own result goes to
        /// IsTranslationSuccess, and the task is recorded so the main loop can wait for it.
        /// </summary>
        public bool InitCLDProjectTranslationAsync()
        {
            Task<bool> newTask = Task.Factory.StartNew(() => InitCLDProjectTranslation());
            fStartedTasks.Add(newTask);
            return true;
        }

        public bool RunCLDProjectTranslationAsync()
        {
            Task<bool> newTask = Task.Factory.StartNew(() => RunCLDProjectTranslation());
            fStartedTasks.Add(newTask);
            return true;
        }

        public bool FinalizeCLDProjectTranslationAsync()
        {
            Task<bool> newTask = Task.Factory.StartNew(() => FinalizeCLDProjectTranslation());
            fStartedTasks.Add(newTask);
            return true;
        }

        /// <summary>
        /// Synchronous chain in which each step runs only if the previous one succeeded. The
        /// finally always clears the translator links and closes the project, even after a failed
        /// step.
        /// </summary>
        public void FullTranslateCLData(string CLDFileName)
        {
            bool success = false;
            success = OpenCLDataProjectFile(CLDFileName, null);
            if (!success)
                return;
            try
            {
                success = InitCLDProjectTranslation();
                if (success)
                    success = RunCLDProjectTranslation();
                if (success)
                    success = FinalizeCLDProjectTranslation();
            }
            finally
            {
                fProjectContext.CLDTranslator = null;
                fCLDTranslator = null;
                CloseCLDataProjectFile();
            }
        }

        /// <summary>
        /// Polls once per second, logging progress, until the state is Idle, IntermediateIdle or
        /// Terminated, and then takes success from the shared flag. It returns at once when the
        /// step was never started.
        /// </summary>
        private void WaitForAsyncTranslation(ref bool success)
        {
            if (!success)
                return;
            InpCoreState state;
            do
            {
                Thread.Sleep(1000);
                InpLog.Info($"    Progress: {(int)InpCoreSharedData.Singletone.ProgressPercent}%");
                state = InpCoreSharedData.Singletone.State;
            }
            while ((state != InpCoreState.Idle) && (state != InpCoreState.IntermediateIdle) && (state != InpCoreState.Terminated));
            success = InpCoreSharedData.Singletone.IsTranslationSuccess;
        }

        public void FullTranslateCLDataAsync(string CLDFileName)
        {
            bool success = false;
            // Initializing is set before opening, so the first wait does not end until Init
            // publishes IntermediateIdle.
            InpCoreSharedData.Singletone.State = InpCoreState.Initializing;
            success = OpenCLDataProjectFile(CLDFileName, null);
            if (!success)
            {
                InpCoreSharedData.Singletone.State = InpCoreState.Idle;
                return;
            }
            try
            {
                success = InitCLDProjectTranslationAsync();
                WaitForAsyncTranslation(ref success);
                if (success)
                {
                    success = RunCLDProjectTranslationAsync();
                    WaitForAsyncTranslation(ref success);
                }
                if (success)
                {
                    success = FinalizeCLDProjectTranslationAsync();
                    WaitForAsyncTranslation(ref success);
                }
                // The message list logger is disposed after the last step, before the state moves
                // to Finalizing.
                fLogger.Dispose();
                InpCoreSharedData.Singletone.State = InpCoreState.Finalizing;
            }
            finally
            {
                // Whatever path is taken, the project is closed and the state ends as Idle.
                CloseCLDataProjectFile();
                InpCoreSharedData.Singletone.State = InpCoreState.Idle;
            }
        }

        /// <summary>
        /// Breakpoint calls are forwarded only while a project is open; without one they are logged
        /// and otherwise ignored.
        /// </summary>
        public void AddCLDataBreakpoint(int CLDFile, int CLDCommand)
        {
            InpLog.Info("CLData breakpoint added");
            fProjectContext?.AddBreakpoint(CLDFile, CLDCommand);
        }

        public void DeleteCLDataBreakpoint(int CLDFile, int CLDCommand)
        {
            InpLog.Info("CLData breakpoint removed");
            fProjectContext?.DeleteBreakpoint(CLDFile, CLDCommand);
        }

        public void ClearCLDataBreakpoints()
        {
            InpLog.Info("CLData breakpoints cleared");
            fProjectContext?.ClearBreakpoints();
        }
        #endregion
    }
}
