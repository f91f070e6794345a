/*
 * Translates a CLD project into NC output by passing each interpreted command to a postprocessor.
 * The CLData reader creates a CLD interpreter, which is given this object as its executor;
 * TranslateCLDFile then asks it to interpret every command node of a file. RunCommandHandlers
 * builds a CLDCommand for the current position and calls the postprocessor's hooks and the handler
 * for that command type. The calls must come in this order: set Post and ProjectContext, call
 * BeginTranslateCLData, then TranslateCLData, then EndTranslateCLData. fCLD is cleared before each
 * node, exposed to the interpreter as IInpExecutor.CLDArray, and passed to every handler. Progress
 * and the current file and command are published through the InpCoreSharedData singleton, and NC
 * output is flushed through the TNCFilesManager singleton.
 */
using PritaRex.STDefLib;
using System;

#region Псевдонимы типов
using CLDArray = PritaRex.SCPostprocessor.CLDArray;
using ICLDCycleCommand = PritaRex.SCPostprocessor.ICLDCycleCommand;
using ICLDExtCycleCommand = PritaRex.SCPostprocessor.ICLDExtCycleCommand;
using ICLDOriginCommand = PritaRex.SCPostprocessor.ICLDOriginCommand;
using ICLDPlaneCommand = PritaRex.SCPostprocessor.ICLDPlaneCommand;
using ICLDProject = PritaRex.SCPostprocessor.ICLDProject;
using ICLDSpindleCommand = PritaRex.SCPostprocessor.ICLDSpindleCommand;
using ICLDStructureCommand = PritaRex.SCPostprocessor.ICLDStructureCommand;
using ICLDSub = PritaRex.SCPostprocessor.ICLDSub;
using ICLDTakeoverCommand = PritaRex.SCPostprocessor.ICLDTakeoverCommand;
using IInpCLDArrayNamesReceiver = PritaRex.STInpCLDataInterface.IInpCLDArrayNamesReceiver;
using IInpCLDCommandEntity = PritaRex.STInpCLDataInterface.IInpCLDCommandEntity;
using IInpCLDFile = PritaRex.STInpCLDataInterface.IInpCLDFile;
using IInpCLDFloatArrayReceiver = PritaRex.STInpCLDataInterface.IInpCLDFloatArrayReceiver;
using IInpCLDInterpreter = PritaRex.STInpCLDataInterface.IInpCLDInterpreter;
using IInpCLDMultiAxesArray = PritaRex.STInpCLDataInterface.IInpCLDMultiAxesArray;
using IInpCLDNodeEntity = PritaRex.STInpCLDataInterface.IInpCLDNodeEntity;
using IInpCLDProject = PritaRex.STInpCLDataInterface.IInpCLDProject;
using IInpExecutor = PritaRex.STInpCLDataInterface.IInpExecutor;
using IInpPostprocessingLog = PritaRex.STInpCLDataInterface.IInpPostprocessingLog;
using IInpPostprocessor = PritaRex.STInpCLDataInterface.IInpPostprocessor;
using TInpCLDFileType = PritaRex.STInpCLDataInterface.TST_InpCLDFileType;
using ICLDTranslator = PritaRex.SCPostprocessor.ICLDTranslator;
using ICLDTechOperation = PritaRex.SCPostprocessor.ICLDTechOperation;
using ICLDFile = PritaRex.SCPostprocessor.ICLDFile;
using ICLDCommand = PritaRex.SCPostprocessor.ICLDCommand;
using CLDCmdType = PritaRex.SCPostprocessor.CLDCmdType;
using INCFileOwner = PritaRex.SCPostprocessor.INCFileOwner;
using TPostprocessor = PritaRex.SCPostprocessor.TPostprocessor;
using ICLDMotionCommand = PritaRex.SCPostprocessor.ICLDMotionCommand;
using ICLDAxesBrakeCommand = PritaRex.SCPostprocessor.ICLDAxesBrakeCommand;
using ICLDCircleCommand = PritaRex.SCPostprocessor.ICLDCircleCommand;
using ICLDClampCommand = PritaRex.SCPostprocessor.ICLDClampCommand;
using ICLDCommentCommand = PritaRex.SCPostprocessor.ICLDCommentCommand;
using ICLDCoolantCommand = PritaRex.SCPostprocessor.ICLDCoolantCommand;
using ICLDCutComCommand = PritaRex.SCPostprocessor.ICLDCutComCommand;
using ICLDDelayCommand = PritaRex.SCPostprocessor.ICLDDelayCommand;
using ICLDEDMMoveCommand = PritaRex.SCPostprocessor.ICLDEDMMoveCommand;
using ICLDEffectorCommand = PritaRex.SCPostprocessor.ICLDEffectorCommand;
using ICLDFeedrateCommand = PritaRex.SCPostprocessor.ICLDFeedrateCommand;
using ICLDFiniCommand = PritaRex.SCPostprocessor.ICLDFiniCommand;
using ICLDFromCommand = PritaRex.SCPostprocessor.ICLDFromCommand;
using ICLDGoHomeCommand = PritaRex.SCPostprocessor.ICLDGoHomeCommand;
using ICLDGotoCommand = PritaRex.SCPostprocessor.ICLDGotoCommand;
using ICLDInsertCommand = PritaRex.SCPostprocessor.ICLDInsertCommand;
using ICLDInterpolationCommand = PritaRex.SCPostprocessor.ICLDInterpolationCommand;
using ICLDLoadToolCommand = PritaRex.SCPostprocessor.ICLDLoadToolCommand;
using ICLDMultiArcCommand = PritaRex.SCPostprocessor.ICLDMultiArcCommand;
using ICLDMultiGotoCommand = PritaRex.SCPostprocessor.ICLDMultiGotoCommand;
using ICLDOpStopCommand = PritaRex.SCPostprocessor.ICLDOpStopCommand;
using ICLDPPFunCommand = PritaRex.SCPostprocessor.ICLDPPFunCommand;
using ICLDPartNoCommand = PritaRex.SCPostprocessor.ICLDPartNoCommand;
using ICLDPhysicGotoCommand = PritaRex.SCPostprocessor.ICLDPhysicGotoCommand;
using ICLDPowerCommand = PritaRex.SCPostprocessor.ICLDPowerCommand;
using ICLDPrintCommand = PritaRex.SCPostprocessor.ICLDPrintCommand;
using ICLDSelWorkpieceCommand = PritaRex.SCPostprocessor.ICLDSelWorkpieceCommand;
using ICLDSinglePassThreadCommand = PritaRex.SCPostprocessor.ICLDSinglePassThreadCommand;
using ICLDStopCommand = PritaRex.SCPostprocessor.ICLDStopCommand;
using ICLDSyncAxesCommand = PritaRex.SCPostprocessor.ICLDSyncAxesCommand;
using ICLDSyncWaitCommand = PritaRex.SCPostprocessor.ICLDSyncWaitCommand;
using ICLDTLContactCommand = PritaRex.SCPostprocessor.ICLDTLContactCommand;
using TNCFilesManager = PritaRex.SCPostprocessor.TNCFilesManager;
using PritaRex.SCPostprocessor;
#endregion

namespace PritaRex.InpCore
{
    /// <summary>
    /// Serves as executor for the interpreter, as the translator the postprocessor queries for its
    /// current project, operation, file and command, and as the postprocessing log, which forwards
    /// to Log.
    /// </summary>
    internal class STInpCLDTranslator : IInpExecutor, ICLDTranslator, IInpPostprocessingLog
    {
        TelbeRaCLDataReader fCLDataReader;
        TelbeRaCLDProjectContext fProjectContext;
        IInpCLDInterpreter fCLDInterpreter;
        TPostprocessorInfo fPostInfo;
        /// <summary>
        /// Value array for the command being interpreted. It is cleared before each node and handed
        /// to every postprocessor handler, which reads its selectors from elements 1 and 2.
        /// </summary>
        TCLDArray fCLD;
        TGMAArray fGMA;
        string fCLDataS;
        /// <summary>
        /// Command built by AssignCmd for the current node. It is null when AssignCmd returned
        /// early, and the postprocessor can read it through ICLDTranslator.CurrentCmd.
        /// </summary>
        CLDCommand fCMD;
        /// <summary>
        /// Operation of the last technological-operation file entered. It is kept when translation
        /// moves into a file of another type, and cleared only when AssignCmd falls back to the
        /// first file.
        /// </summary>
        CLDTechOperation fCurrentOperation;
        /// <summary>
        /// Progress state. TranslateCLData adds node totals with Catch, AssignCmd counts one step
        /// per command, and GetProgress gives the percentage written to shared data.
        /// </summary>
        ProgressCounter fProgressCounter;

        /// <summary>
        /// The interpreter, postprocessor info and project context start null, so every translation
        /// entry point returns false until Post, ProjectContext and BeginTranslateCLData have been
        /// set up.
        /// </summary>
        public STInpCLDTranslator(TelbeRaCLDataReader CLDataReader)
        {
            fCLDataReader = CLDataReader;
            fProjectContext = null;
            fCLDInterpreter = null;
            fPostInfo = null;
            fCLD = new TCLDArray();
            fGMA = new TGMAArray();
            fCLDataS = "";
            fProgressCounter.Clear();
        }

        /// <summary>
        /// Drops references only; it does not detach the postprocessor or stop the interpreter.
        /// </summary>
        ~STInpCLDTranslator()
        {
            fCLDInterpreter = null;
            fProjectContext = null;
            fPostInfo = null;
            fCLD = null;
            fGMA = null;
            fCLDataS = null;
            fCLDataReader = null;
        }

        #region ICLDTranslator
        ICLDProject ICLDTranslator.CurrentProject
        {
            // Reads fProjectContext without a check, so reading this before ProjectContext is
            // assigned throws a NullReferenceException.
            get { return fProjectContext.DotNetProjectWrapper; }
        }

        ICLDTechOperation ICLDTranslator.CurrentOperation
        {
            get { return fCurrentOperation; }
        }

        ICLDFile ICLDTranslator.CurrentFile
        {
            get
            {
                // A negative current-file index falls back to the first file when the project has
                // any, and gives null otherwise. For example, index -1 with three files returns
                // file 0, and index -1 with no files returns null.
                int index = ProjectContext.CurrentFile;
                CLDFile file = null;
                if (index >= 0)
                    file = ProjectContext.DotNetProjectWrapper.GetCLDFile(index);
                else
                    if (this.Project.FileCount > 0)
                    file = ProjectContext.DotNetProjectWrapper.GetCLDFile(0);
                return file;
            }
        }

        ICLDCommand ICLDTranslator.CurrentCmd
        {
            get { return fCMD; }
        }
        #endregion

        public TPostprocessor Post
        {
            // Returns null when no postprocessor is set, because fPostInfo is then null. So the
            // null checks on Post elsewhere return false.
            get { return fPostInfo?.Post; }
            set
            {
                // Detaches the previous postprocessor from this translator before it is replaced,
                // so it stops pointing back here.
                if (fPostInfo != null)
                    fPostInfo.Post.SetCLDTranslator(null);

                if (value != null)
                {
                    // Wraps the new postprocessor and registers this object as its translator. It
                    // also becomes the default owner of NC files created through the files
                    // manager.
                    fPostInfo = new TPostprocessorInfo(value);
                    fPostInfo.Post.SetCLDTranslator(this);
                    TNCFilesManager.Singletone.DefaultNCFilesOwner = value;
                }
                else
                {
                    fPostInfo = null;
                    // Clearing the postprocessor also clears the default NC files owner, because
                    // value is null in this branch.
                    TNCFilesManager.Singletone.DefaultNCFilesOwner = value;
                }

            }
        }

        public TelbeRaCLDProjectContext ProjectContext
        {
            get { return fProjectContext; }
            set
            {
                fProjectContext = value;
                // When interpretation is already running, the interpreter reloads the new project
                // at once. Before BeginTranslateCLData the value is only stored.
                if (fCLDInterpreter != null)
                    fCLDInterpreter.LoadProject(fProjectContext.Project);
            }
        }

        /// <summary>
        /// Requires the reader, project context and postprocessor. A new interpreter is created and
        /// started with this object as executor on every call. Returns false when the postprocessor
        /// has already been told to break.
        /// </summary>
        public bool BeginTranslateCLData()
        {
            bool retval = false;
            if (fCLDataReader == null || fProjectContext == null || Post == null)
                return retval;

            fProgressCounter.SetStage(PritaRex.InpCore.TProgressStage.StartProject);
            InpCoreSharedData.Singletone.CLDProjectFile = fProjectContext.FileName;
            // Incremented on every started translation, so each run gets its own project index in
            // shared data.
            InpCoreSharedData.Singletone.CLDProjectIndex++;
            fCLDInterpreter = fCLDataReader.CreateCLDInterpreter();
            fCLDInterpreter.StartInterpretation(ProjectContext.Project, this);

            retval = !Post.IsBreakedTranslation;
            return retval;
        }

        /// <summary>
        /// Stops and releases the interpreter. TranslateCLData and a second EndTranslateCLData then
        /// return false until BeginTranslateCLData runs again.
        /// </summary>
        public bool EndTranslateCLData()
        {
            bool retval = false;
            if (fCLDataReader == null || fProjectContext == null || Post == null || fCLDInterpreter == null)
                return retval;

            fProgressCounter.SetStage(PritaRex.InpCore.TProgressStage.FinishProject);
            fCLDInterpreter.StopInterpretation();
            fCLDInterpreter = null;
            retval = !Post.IsBreakedTranslation;
            return retval;
        }

        /// <summary>
        /// Hands the NC files manager to the postprocessor. Exceptions are logged and not rethrown,
        /// and nothing happens without a postprocessor.
        /// </summary>
        public void OnFinalizeNCFiles()
        {
            if (Post != null)
                try
                {
                    Post.OnFinalizeNCFiles(TNCFilesManager.Singletone);
                }
                catch (Exception exc)
                {
                    Log.Exception(exc);
                }
        }

        /// <summary>
        /// Needs an interpreter, so BeginTranslateCLData must have succeeded first. Returns false
        /// if the translation was broken at any point.
        /// </summary>
        public bool TranslateCLData()
        {
            bool retval = false;
            if (fCLDataReader == null || fProjectContext == null || Post == null || fCLDInterpreter == null)
                return retval;

            InpCoreSharedData.Singletone.CLDProjectFile = fProjectContext.FileName;
            IInpCLDProject prj = ProjectContext.Project;
            fProgressCounter.SetStage(PritaRex.InpCore.TProgressStage.Translation);
            // Builds the progress total before translating. Each file adds its end index minus its
            // start index; for example, nodes 10 to 19 add 9. Every file of the project is
            // counted, whichever files the next loop translates.
            for (int i = 0; i < prj.FileCount; i++)
            {
                IInpCLDFile file = ProjectContext.Project.get_Files(i);
                fProgressCounter.Catch(file.EndCommandNodeIndex - file.StartCommandNodeIndex);
            }

            for (int i = 0; i < prj.FileCount; i++)
            {
                // Only enabled files of the initial type are translated. The break flag is checked
                // after each file, so a break stops the remaining files.
                if (prj.get_Files(i).Enabled && prj.get_Files(i).FileType == TInpCLDFileType.InpCLDFileType_Initial)
                    TranslateCLDFile(i);
                if (Post.IsBreakedTranslation)
                    break;
            }

            retval = !Post.IsBreakedTranslation;
            // Resets the progress counter so the next run starts from zero.
            fProgressCounter.Clear();
            return retval;
        }

        public bool IsBreakedTranslation
        {
            get { return Post.IsBreakedTranslation; }
        }

        public void BreakTranslation()
        {
            Post.BreakTranslation();
        }

        #region ICLDTechWrapper

        /// <summary>
        /// Returns the interpreter's intersection mode with its sign. It returns -1 when there is
        /// no interpreter or the interpreter cannot compute a mode.
        /// </summary>
        public int FlagIn()
        {
            int value;
            if (fCLDInterpreter != null && fCLDInterpreter.CalcIntersectionMode(out value))
                return value;
            else
                return -1;
        }

        /// <summary>
        /// Same mode as FlagIn without the sign: a computed -2 gives FlagIn -2 and Cross 2. The -1
        /// fallback is returned as is.
        /// </summary>
        public int Cross()
        {
            int value;
            if (fCLDInterpreter != null && fCLDInterpreter.CalcIntersectionMode(out value))
                return STDef.Abs(value);
            else
                return -1;
        }

        /// <summary>
        /// Tells the interpreter, as 1 or 0, whether the first tool should be returned when the end
        /// of the program is reached.
        /// </summary>
        public int NextToolNum(bool getFirstToolAtFinish)
        {
            if (getFirstToolAtFinish)
                return fCLDInterpreter.GetNextToolNum(1);
            else
                return fCLDInterpreter.GetNextToolNum(0);
        }

        /// <summary>
        /// Returns the interpreter's tool change state directly.
        /// </summary>
        public int ToolChange()
        {
            return fCLDInterpreter.GetToolChangeState();
        }
        #endregion

        IInpCLDProject Project
        {
            get { return ProjectContext.Project; }
        }

        /// <summary>
        /// The three log methods forward to the matching Log level, so PostLog messages land in the
        /// same log as translator errors.
        /// </summary>
        void IInpPostprocessingLog.AddInfo(string msg)
        {
            Log.Info(msg);
        }

        void IInpPostprocessingLog.AddWarning(string msg)
        {
            Log.Warning(msg);
        }

        void IInpPostprocessingLog.AddError(string msg)
        {
            Log.Error(msg);
        }

        public string CLDataS
        {
            get { return fCLDataS; }
            set { fCLDataS = value; }
        }

        /// <summary>
        /// Gives the interpreter the same array that is cleared per node and passed to the
        /// handlers, so values the interpreter writes reach the postprocessor.
        /// </summary>
        IInpCLDFloatArrayReceiver IInpExecutor.CLDArray
        {
            get { return fCLD; }
        }

        public IInpCLDMultiAxesArray GMA
        {
            get { return fGMA; }
        }

        /// <summary>
        /// Returns this object, whose explicit IInpPostprocessingLog methods write to Log.
        /// </summary>
        public IInpPostprocessingLog PostLog
        {
            get { return this; }
        }

        /// <summary>
        /// Returns the wrapper created by the Post setter, or null when no postprocessor is set.
        /// </summary>
        IInpPostprocessor IInpExecutor.Postprocessor
        {
            get { return fPostInfo; }
        }

        /// <summary>
        /// Has no body. Subroutine start and end reach the postprocessor through the PPFun branch
        /// of RunCommandHandlers.
        /// </summary>
        public void StartNCSub(int NCSubID)
        {
        }

        public void EndNCSub(int NCSubID)
        {
        }

        /// <summary>
        /// Used when the project context reports a breakpoint at the current command; it runs
        /// before any handler of that command.
        /// </summary>
        private void DoStopOnCLData()
        {
            Post.StopOnCLData();
        }

        /// <summary>
        /// Handles one interpreted command. It builds fCMD, honours a breakpoint, then calls in
        /// order: OnStartProject for the first command, OnBeforeCommandHandle, OnBeforeMovement for
        /// movements, the handler for the type, OnAfterMovement, OnAfterCommandHandle, and
        /// OnFinishProject for the last command. Without a postprocessor it does nothing.
        /// </summary>
        public void RunCommandHandlers(uint CommandType)
        {
            if (Post == null)
                return;

            // Must run before the handlers, because all of them receive fCMD. The file and command
            // indexes come from the interpreter's current position.
            AssignCmd(CommandType,
                fCLDInterpreter.CurFileIndex,
                fCLDInterpreter.CurCmd);

            CLDCmdType cmdType = (CLDCmdType)CommandType;

            if (fProjectContext.HasBreakpointAtCurrentPos())
                DoStopOnCLData();

            // An exception anywhere in the handler chain ends only this command. Later hooks for
            // it are skipped, and the next command is handled normally.
            try
            {
                if (cmdType == CLDCmdType.FirstCommand)
                    Post.OnStartProject(fProjectContext.DotNetProjectWrapper);

                Post.OnBeforeCommandHandle(fCMD, fCLD);

                // The before- and after-movement hooks bracket the type handler only when the
                // command type counts as a movement.
                bool isMovement = cmdType.IsMovement();

                if (isMovement)
                    Post.OnBeforeMovement(fCMD as ICLDMotionCommand, fCLD);

                switch (cmdType)
                {
                    case CLDCmdType.AxesBrake:
                        Post.OnAxesBrake(fCMD as ICLDAxesBrakeCommand, fCLD);
                        break;
                    case CLDCmdType.Circle:
                        Post.OnCircle(fCMD as ICLDCircleCommand, fCLD);
                        break;
                    case CLDCmdType.Clamp:
                        Post.OnClamp(fCMD as ICLDClampCommand, fCLD);
                        break;
                    case CLDCmdType.Comment:
                        Post.OnComment(fCMD as ICLDCommentCommand, fCLD);
                        break;
                    case CLDCmdType.Coolant:
                        Post.OnCoolant(fCMD as ICLDCoolantCommand, fCLD);
                        break;
                    case CLDCmdType.CutCom:
                        Post.OnCutCom(fCMD as ICLDCutComCommand, fCLD);
                        // After the general handler, element 2 picks an extra handler:
                        // compensation by workpiece adds the length handler, compensation by
                        // surface adds the radius handler. Other values get only OnCutCom.
                        if ((int)fCLD[2] == (int)CutComOperation.CutComOperation_CompensationByWorkpiece)
                            Post.OnLengthCompensation(fCMD as ICLDCutComCommand, fCLD);
                        else if ((int)fCLD[2] == (int)CutComOperation.CutComOperation_CompensationBySurface)
                            Post.OnRadiusCompensation(fCMD as ICLDCutComCommand, fCLD);
                        break;
                    case CLDCmdType.Cycle:
                        Post.OnCycle(fCMD as ICLDCycleCommand, fCLD);
                        break;
                    case CLDCmdType.Delay:
                        Post.OnDelay(fCMD as ICLDDelayCommand, fCLD);
                        break;
                    case CLDCmdType.EDMMove:
                        Post.OnEDMMove(fCMD as ICLDEDMMoveCommand, fCLD);
                        break;
                    case CLDCmdType.Effector:
                        Post.OnEffector(fCMD as ICLDEffectorCommand, fCLD);
                        break;
                    case CLDCmdType.ExtCycle:
                        Post.OnExtCycle(fCMD as ICLDExtCycleCommand, fCLD);
                        // Element 2, read as an integer, selects a family handler after
                        // OnExtCycle. Turning, hole, probing, welding and pick-and-place types
                        // each get one extra call; unlisted types get none.
                        switch ((TCLDExtCycleUniversalType)(int)fCLD[2])
                        {
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_Rough:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_Finishing:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_RoughDig:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_FinishingDig:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_Grooving:
                                Post.OnTurnExtCycle(fCMD as ICLDExtCycleCommand, fCLD);
                                break;
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_Drilling:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_HighSpeedDrilling:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_Reaming:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_AlternatingTapping:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_Tapping_1:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_Tapping_2:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_ThreadMilling:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_PeckDrilling:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_PeckDrillingIncreasingStep:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_BreakChip:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_Reboring:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_FullRoundThreadMilling:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_Mirroring5x:
                                Post.OnHoleExtCycle(fCMD as ICLDExtCycleCommand, fCLD);
                                break;
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_Probing:
                                Post.OnProbeExtCycle(fCMD as ICLDExtCycleCommand, fCLD);
                                break;
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_Welding:
                                Post.OnWeldingExtCycle(fCMD as ICLDExtCycleCommand, fCLD);
                                break;
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_PickingUp:
                            case TCLDExtCycleUniversalType.ExtCycleUniversal_Releasing:
                                Post.OnPickAndPlaceExtCycle(fCMD as ICLDExtCycleCommand, fCLD);
                                break;
                        }
                        break;
                    case CLDCmdType.Feedrate:
                        // Feedrate, like Rapid below, first goes through the shared move-velocity
                        // handler and then through its own handler.
                        Post.OnMoveVelocity(fCMD as ICLDMoveVelocityCommand, fCLD);
                        Post.OnFeedrate(fCMD as ICLDFeedrateCommand, fCLD);
                        break;
                    case CLDCmdType.Fini:
                        Post.OnFini(fCMD as ICLDFiniCommand, fCLD);
                        break;
                    case CLDCmdType.From:
                        Post.OnFrom(fCMD as ICLDFromCommand, fCLD);
                        break;
                    case CLDCmdType.GoHome:
                        Post.OnGoHome(fCMD as ICLDGoHomeCommand, fCLD);
                        break;
                    case CLDCmdType.Goto:
                        Post.OnGoto(fCMD as ICLDGotoCommand, fCLD);
                        break;
                    case CLDCmdType.Insert:
                        Post.OnInsert(fCMD as ICLDInsertCommand, fCLD);
                        break;
                    case CLDCmdType.Interpolation:
                        Post.OnInterpolation(fCMD as ICLDInterpolationCommand, fCLD);
                        // Element 2 selects polar, cylindrical or 5-axis interpolation. Any other
                        // value is handled by OnInterpolation alone.
                        switch ((TCLDiInterpolationType)(int)fCLD[2])
                        {
                            case TCLDiInterpolationType.iInterpolationType_Polar:
                                Post.OnInterpPolar(fCMD as ICLDInterpolationCommand, fCLD);
                                break;
                            case TCLDiInterpolationType.iInterpolationType_Cylindrical:
                                Post.OnInterpCylindrical(fCMD as ICLDInterpolationCommand, fCLD);
                                break;
                            case TCLDiInterpolationType.iInterpolationType_MilMove:
                                Post.OnInterp5x(fCMD as ICLDInterpolationCommand, fCLD);
                                break;
                        }
                        break;
                    case CLDCmdType.LoadTool:
                        Post.OnLoadTool(fCMD as ICLDLoadToolCommand, fCLD);
                        break;
                    case CLDCmdType.MultiArc:
                        Post.OnMultiArc(fCMD as ICLDMultiArcCommand, fCLD);
                        break;
                    case CLDCmdType.MultiGoto:
                        Post.OnMultiGoto(fCMD as ICLDMultiGotoCommand, fCLD);
                        break;
                    case CLDCmdType.OpStop:
                        Post.OnOpStop(fCMD as ICLDOpStopCommand, fCLD);
                        break;
                    case CLDCmdType.Origin:
                        ICLDOriginCommand oricmd = fCMD as ICLDOriginCommand;
                        Post.OnOrigin(oricmd, fCLD);
                        // After OnOrigin, exactly one of the workpiece or local coordinate-system
                        // handlers follows, depending on the command's IsWorkpieceCS.
                        if (oricmd.IsWorkpieceCS)
                            Post.OnWorkpieceCS(oricmd, fCLD);
                        else
                            Post.OnLocalCS(oricmd, fCLD);
                        break;
                    case CLDCmdType.PPFun:
                        Post.OnPPFun(fCMD as ICLDPPFunCommand, fCLD);
                        // PPFun reads its subtype from element 1, not element 2 as the other
                        // branches do. Subtypes not listed get only OnPPFun.
                        switch ((CLDPPFun)(int)fCLD[1])
                        {
                            case CLDPPFun.StartTechOp:
                                // The operation is looked up by the interpreter's current file
                                // index, not taken from fCurrentOperation.
                                ICLDTechOperation opStart = fProjectContext.DotNetProjectWrapper.Operations.GetOperationByFileIndex(fCLDInterpreter.CurFileIndex);
                                Post.OnStartTechOperation(opStart, fCMD as ICLDPPFunCommand, fCLD);
                                break;
                            case CLDPPFun.FinishTechOp:
                                ICLDTechOperation opFinish = fProjectContext.DotNetProjectWrapper.Operations.GetOperationByFileIndex(fCLDInterpreter.CurFileIndex);
                                Post.OnFinishTechOperation(opFinish, fCMD as ICLDPPFunCommand, fCLD);
                                break;
                            case CLDPPFun.NCSubStart:
                                // For the subroutine subtypes, element 2 holds the index of the
                                // subroutine in the project's CLDSub list. Start, end and call all
                                // use it the same way.
                                ICLDSub sub1 = fProjectContext.DotNetProjectWrapper.CLDSub[(int)fCLD[2]];
                                Post.OnStartNCSub(sub1, fCMD as ICLDPPFunCommand, fCLD);
                                break;
                            case CLDPPFun.NCSubEnd:
                                ICLDSub sub2 = fProjectContext.DotNetProjectWrapper.CLDSub[(int)fCLD[2]];
                                Post.OnFinishNCSub(sub2, fCMD as ICLDPPFunCommand, fCLD);
                                break;
                            case CLDPPFun.NCSubCall:
                                ICLDSub sub3 = fProjectContext.DotNetProjectWrapper.CLDSub[(int)fCLD[2]];
                                Post.OnCallNCSub(sub3, fCMD as ICLDPPFunCommand, fCLD);
                                break;
                        }
                        break;
                    case CLDCmdType.PPrint:
                        Post.OnPrint(fCMD as ICLDPrintCommand, fCLD);
                        break;
                    case CLDCmdType.PartNo:
                        Post.OnPartNo(fCMD as ICLDPartNoCommand, fCLD);
                        break;
                    case CLDCmdType.PhysicGoto:
                        Post.OnPhysicGoto(fCMD as ICLDPhysicGotoCommand, fCLD);
                        break;
                    case CLDCmdType.Plane:
                        Post.OnPlane(fCMD as ICLDPlaneCommand, fCLD);
                        break;
                    case CLDCmdType.Power:
                        Post.OnPower(fCMD as ICLDPowerCommand, fCLD);
                        break;
                    case CLDCmdType.Rapid:
                        Post.OnMoveVelocity(fCMD as ICLDMoveVelocityCommand, fCLD);
                        Post.OnRapid(fCMD as ICLDRapidCommand, fCLD);
                        break;
                    case CLDCmdType.SelWorkpiece:
                        Post.OnSelWorkpiece(fCMD as ICLDSelWorkpieceCommand, fCLD);
                        break;
                    case CLDCmdType.SinglePassThread:
                        Post.OnSinglePassThread(fCMD as ICLDSinglePassThreadCommand, fCLD);
                        break;
                    case CLDCmdType.SpindleControl:
                        Post.OnSpindle(fCMD as ICLDSpindleCommand, fCLD);
                        break;
                    case CLDCmdType.Stop:
                        Post.OnStop(fCMD as ICLDStopCommand, fCLD);
                        break;
                    case CLDCmdType.Structure:
                        Post.OnStructure(fCMD as ICLDStructureCommand, fCLD);
                        break;
                    case CLDCmdType.TLContact:
                        Post.OnTLContact(fCMD as ICLDTLContactCommand, fCLD);
                        break;
                    case CLDCmdType.Takeover:
                        Post.OnTakeover(fCMD as ICLDTakeoverCommand, fCLD);
                        break;
                    case CLDCmdType.WaitSyncPoint:
                        Post.OnSyncWait(fCMD as ICLDSyncWaitCommand, fCLD);
                        break;
                    case CLDCmdType.SyncAxes:
                        Post.OnSyncAxes(fCMD as ICLDSyncAxesCommand, fCLD);
                        break;
                    default:
                        // An unknown type is logged, but the before- and after-command hooks
                        // around this switch still run for it.
                        Log.Error(string.Format("Unknown CLD command type {0}", CommandType));
                        break;
                }
                if (isMovement)
                    Post.OnAfterMovement(fCMD as ICLDMotionCommand, fCLD);

                Post.OnAfterCommandHandle(fCMD, fCLD);

                // Finish-project runs after the last command's own hooks, mirroring start-project,
                // which runs before the first command's hooks.
                if (cmdType == CLDCmdType.LastCommand)
                    Post.OnFinishProject(fProjectContext.DotNetProjectWrapper);
            }
            catch (Exception exc)
            {
                // Logs the exception, then the file index, command index, type and caption of the
                // failing command. It then hands the exception to the postprocessor instead of
                // rethrowing it.
                Log.Exception(exc);
                Log.Error($"CLD command whith problem - CLDFile {fCMD.CLDFile.Index}, Cmd {fCMD.Index}, CmdType {cmdType} - {fCMD.Caption}");
                Post.OnException(exc);
            }
        }

        /// <summary>
        /// Builds fCMD for a command node and publishes the current position. A negative file index
        /// falls back to file 0, and a negative command index builds a command without a stored
        /// node. It also updates the current file, command, operation and progress.
        /// </summary>
        private void AssignCmd(uint NodeType,
            int CLDFileIndex,
            int CmdIndex)
        {
            // Cleared first, so every early return below leaves null rather than the previous
            // command.
            fCMD = null;
            CLDFile aCLDFile;
            if (CLDFileIndex >= 0)
                aCLDFile = ProjectContext.DotNetProjectWrapper.GetCLDFile(CLDFileIndex);
            else
            if (this.Project.FileCount > 0)
            {
                // The fallback to the first file also drops the current operation.
                aCLDFile = ProjectContext.DotNetProjectWrapper.GetCLDFile(0);
                fCurrentOperation = null;
            }
            else
            {
                // With no files there is nothing to bind to. fCMD stays null, and shared data and
                // progress are not updated.
                Log.Error("Project has no CLD files");
                return;
            }


            // The node type is checked against the reader's shell; a type it does not know stops
            // the method with fCMD still null.
            IInpCLDNodeEntity aCLDEntity = fCLDataReader.Shell.GetEntityOfType(NodeType);

            if (aCLDEntity == null)
            {
                Log.Error(string.Format("Unknown CLD command type {0}", NodeType));
                return;
            }

            IInpCLDCommandEntity aCLDCmdEntity = aCLDEntity as IInpCLDCommandEntity;
            // For command entities, fCLD gets a callback that fills its element names from this
            // entity; the names are not written here.
            if (aCLDCmdEntity != null)
                fCLD.SetInitNamesProc(() =>
                    {
                        aCLDCmdEntity.FillCLDArrayNames(fCLD);
                    });

            // A non-negative CmdIndex whose stored node type differs from the reported NodeType
            // gets a command built with index -1. It then has no link to the stored node, and its
            // type is the reported NodeType. Otherwise the command is bound to
            // CmdIndex itself.
            uint realCLDType = NodeType;
            if (CmdIndex >= 0)
            {
                realCLDType = aCLDFile.InpCLDFile.get_NodeRec(CmdIndex).NodeType;
                if (realCLDType != NodeType)
                    fCMD = CLDCommandFactory.CreateCmd(NodeType, aCLDFile, -1);
            }
            if (fCMD == null)
                fCMD = CLDCommandFactory.CreateCmd(realCLDType, aCLDFile, CmdIndex);

            InpCoreSharedData sharedData = InpCoreSharedData.Singletone;
            // Every shared-data change below is batched between BeginUpdate and EndUpdate. The
            // finally block makes sure EndUpdate runs even if an assignment throws.
            sharedData.BeginUpdate();
            try
            {
                // The file switch runs only when the index changes. A switch into a
                // technological-operation file loads that file's operation. A switch into any
                // other file keeps the previous one, so after file 2 (an operation) and then file
                // 3 (not one), the operation of file 2 remains current.
                if (ProjectContext.CurrentFile != CLDFileIndex)
                {
                    ProjectContext.CurrentFile = CLDFileIndex;
                    sharedData.TranslatingCLDFile = CLDFileIndex;
                    if (aCLDFile != null && aCLDFile.FileType == CLDFileType.TechOperation)
                        fCurrentOperation = (CLDTechOperation)ProjectContext.DotNetProjectWrapper.Operations.GetOperationByFileIndex(aCLDFile.Index);
                }
                ProjectContext.CurrentCmd = CmdIndex;
                // Progress advances once for each command assigned, and the percentage is
                // published together with the command index.
                fProgressCounter.Count();
                sharedData.TranslatingCLDCommand = CmdIndex;
                sharedData.ProgressPercent = fProgressCounter.GetProgress();
            }
            finally
            {
                sharedData.EndUpdate();
            }
        }

        /// <summary>
        /// Interprets every command node of one file; EndCommandNodeIndex is included, so nodes 10
        /// to 19 give 10 calls. A negative start index means the file has no commands and nothing
        /// is done.
        /// </summary>
        public void TranslateCLDFile(int FileIndex)
        {
            IInpCLDFile aCLDFile = ProjectContext.Project.get_Files(FileIndex);
            if (aCLDFile.StartCommandNodeIndex < 0)
                return;
            long lastTimeCheckAbort = System.Environment.TickCount64;
            InpCoreSharedData sharedData = InpCoreSharedData.Singletone;
            // In batch mode the shared-data lock is held for the whole file and released in the
            // finally block.
            if (sharedData.IsBatchMode)
                sharedData.Lock();
            try
            {
                for (int nodeIndex = aCLDFile.StartCommandNodeIndex; nodeIndex <= aCLDFile.EndCommandNodeIndex; nodeIndex++)
                {
                    // Cleared before each node, so values from the previous command do not leak
                    // into the next one's handlers.
                    fCLD.Clear();
                    fCLDInterpreter.InterpretCmd(FileIndex, nodeIndex);
                    // Checked after each node, so a break requested by a handler stops the file
                    // before the next node.
                    if (Post.IsBreakedTranslation)
                        break;
                    if (sharedData.IsBatchMode)
                    {
                        long timeNow = System.Environment.TickCount64;
                        // TickCount64 counts milliseconds. When more than 300 ms have passed since
                        // the last check, NC output is flushed and the lock is released and taken
                        // again, letting other users of the shared data in between.
                        if (timeNow - lastTimeCheckAbort > 300)
                        {
                            lastTimeCheckAbort = timeNow;
                            TNCFilesManager.Singletone.Flush();
                            sharedData.Unlock();
                            sharedData.Lock();
                        }
                    }
                }
                // Flushes whatever output the postprocessor wrote for this file, also after a
                // break.
                TNCFilesManager.Singletone.Flush();
            }
            finally
            {
                if (sharedData.IsBatchMode)
                    sharedData.Unlock();
            }
        }
    }

}
