/*
 * Holds what every postprocessor shares: its settings, the translator the host hands over, and a
 * break flag that handlers raise and the host can poll. SetCLDTranslator clears that flag only
 * when it gets a non-null translator, so detaching the translator leaves the flag readable. All
 * handlers are virtual, so a derived postprocessor overrides just the events it needs and inherits
 * empty ones for the rest. Of the virtual members, only StopOnCLData has a body that does
 * something.
 */
using System;
using System.Diagnostics;

namespace PritaRex.SCPostprocessor
{
    // ----------------------------------------------------------------
    /// <summary>
    /// Base class of a postprocessor. A plug-in assembly holds a class
    /// PritaRex.SCPostprocessor.Postprocessor derived from it; the host creates it, sets Settings
    /// and its translator, and calls the handlers below for every CLData command in this order:
    /// OnStartProject (first command), OnBeforeCommandHandle, OnBeforeMovement (movements), the
    /// handler of the command type and its specific handler, OnAfterMovement,
    /// OnAfterCommandHandle, OnFinishProject (last command). Every handler does nothing here.
    /// </summary>
    // ----------------------------------------------------------------
    public class TPostprocessor : INCFileOwner
    {
        /// <summary>
        /// Private, so only SetCLDTranslator changes it; CLDTranslator only reads it.
        /// </summary>
        private ICLDTranslator fCLDTranslator;
        /// <summary>
        /// False after construction, set by BreakTranslation and cleared only by SetCLDTranslator
        /// with a non-null translator.
        /// </summary>
        private bool fIsBreakedTranslation;

        public TPostprocessor()
        {
            // Starts with default settings so Settings is not null before the host assigns the
            // ones it reads.
            Settings = new PostprocessorSettings();
        }

        /// <summary> Settings read from the plug-in's Settings.xml resource </summary>
        public PostprocessorSettings Settings { get; set; }

        /// <summary> Translator that calls the handlers, null outside a translation </summary>
        public ICLDTranslator CLDTranslator { get { return fCLDTranslator; } }

        /// <summary> Called by the host; a new translator starts with the break flag cleared </summary>
        public void SetCLDTranslator(ICLDTranslator translator)
        {
            fCLDTranslator = translator;
            // A null translator leaves the flag as it is, so IsBreakedTranslation still reports a
            // break requested during the last run. For example, BreakTranslation then
            // SetCLDTranslator(null) keeps true, while a later SetCLDTranslator(t) gives false.
            if (translator != null)
                fIsBreakedTranslation = false;
        }

        /// <summary>
        /// This flag belongs to the postprocessor and is set only through BreakTranslation, apart
        /// from the translator's own IsBreakedTranslation.
        /// </summary>
        public bool IsBreakedTranslation { get { return fIsBreakedTranslation; } }

        /// <summary> Asks the host to stop the translation after the current command </summary>
        public void BreakTranslation() { fIsBreakedTranslation = true; }

        /// <summary> Called at a CLData breakpoint; stops in an attached debugger </summary>
        public virtual void StopOnCLData()
        {
            // Without an attached debugger the call returns and translation goes on.
            if (Debugger.IsAttached)
                Debugger.Break();
        }

        /// <summary>
        /// The base ignores the exception; an override can pass it to Log.Exception, which logs
        /// only its Message as an error.
        /// </summary>
        public virtual void OnException(Exception exc) { }
        /// <summary>
        /// Gets the NC files manager; setting a file's OutputFileName here also renames it in the
        /// host's list, since that setter calls SetNCFileOutputName.
        /// </summary>
        public virtual void OnFinalizeNCFiles(TNCFilesManager ncFiles) { }

        /// <summary>
        /// These hooks receive the whole project, so its files, operations, subprograms and machine
        /// are reachable from them.
        /// </summary>
        public virtual void OnStartProject(ICLDProject prj) { }
        public virtual void OnFinishProject(ICLDProject prj) { }
        public virtual void OnBeforeCommandHandle(ICLDCommand cmd, CLDArray cld) { }
        public virtual void OnAfterCommandHandle(ICLDCommand cmd, CLDArray cld) { }
        public virtual void OnBeforeMovement(ICLDMotionCommand cmd, CLDArray cld) { }
        public virtual void OnAfterMovement(ICLDMotionCommand cmd, CLDArray cld) { }
        /// <summary>
        /// Operation and subprogram hooks get the PPFun command together with the ICLDTechOperation
        /// or ICLDSub it concerns.
        /// </summary>
        public virtual void OnStartTechOperation(ICLDTechOperation op, ICLDPPFunCommand cmd, CLDArray cld) { }
        public virtual void OnFinishTechOperation(ICLDTechOperation op, ICLDPPFunCommand cmd, CLDArray cld) { }
        public virtual void OnStartNCSub(ICLDSub sub, ICLDPPFunCommand cmd, CLDArray cld) { }
        public virtual void OnFinishNCSub(ICLDSub sub, ICLDPPFunCommand cmd, CLDArray cld) { }
        public virtual void OnCallNCSub(ICLDSub sub, ICLDPPFunCommand cmd, CLDArray cld) { }

        public virtual void OnAxesBrake(ICLDAxesBrakeCommand cmd, CLDArray cld) { }
        public virtual void OnCircle(ICLDCircleCommand cmd, CLDArray cld) { }
        public virtual void OnClamp(ICLDClampCommand cmd, CLDArray cld) { }
        public virtual void OnComment(ICLDCommentCommand cmd, CLDArray cld) { }
        public virtual void OnCoolant(ICLDCoolantCommand cmd, CLDArray cld) { }
        public virtual void OnCutCom(ICLDCutComCommand cmd, CLDArray cld) { }
        /// <summary>
        /// These share OnCutCom's command type, each covering one kind of compensation.
        /// </summary>
        public virtual void OnLengthCompensation(ICLDCutComCommand cmd, CLDArray cld) { }
        public virtual void OnRadiusCompensation(ICLDCutComCommand cmd, CLDArray cld) { }
        public virtual void OnCycle(ICLDCycleCommand cmd, CLDArray cld) { }
        public virtual void OnDelay(ICLDDelayCommand cmd, CLDArray cld) { }
        public virtual void OnEDMMove(ICLDEDMMoveCommand cmd, CLDArray cld) { }
        public virtual void OnEffector(ICLDEffectorCommand cmd, CLDArray cld) { }
        public virtual void OnExtCycle(ICLDExtCycleCommand cmd, CLDArray cld) { }
        /// <summary>
        /// These variants take the same ICLDExtCycleCommand as OnExtCycle; an override picks the
        /// one for its kind of cycle.
        /// </summary>
        public virtual void OnTurnExtCycle(ICLDExtCycleCommand cmd, CLDArray cld) { }
        public virtual void OnHoleExtCycle(ICLDExtCycleCommand cmd, CLDArray cld) { }
        public virtual void OnProbeExtCycle(ICLDExtCycleCommand cmd, CLDArray cld) { }
        public virtual void OnWeldingExtCycle(ICLDExtCycleCommand cmd, CLDArray cld) { }
        public virtual void OnPickAndPlaceExtCycle(ICLDExtCycleCommand cmd, CLDArray cld) { }
        public virtual void OnMoveVelocity(ICLDMoveVelocityCommand cmd, CLDArray cld) { }
        public virtual void OnFeedrate(ICLDFeedrateCommand cmd, CLDArray cld) { }
        public virtual void OnRapid(ICLDRapidCommand cmd, CLDArray cld) { }
        public virtual void OnFini(ICLDFiniCommand cmd, CLDArray cld) { }
        public virtual void OnFrom(ICLDFromCommand cmd, CLDArray cld) { }
        public virtual void OnGoHome(ICLDGoHomeCommand cmd, CLDArray cld) { }
        public virtual void OnGoto(ICLDGotoCommand cmd, CLDArray cld) { }
        public virtual void OnInsert(ICLDInsertCommand cmd, CLDArray cld) { }
        public virtual void OnInterpolation(ICLDInterpolationCommand cmd, CLDArray cld) { }
        /// <summary>
        /// These take the same ICLDInterpolationCommand as OnInterpolation, one per interpolation
        /// mode.
        /// </summary>
        public virtual void OnInterpPolar(ICLDInterpolationCommand cmd, CLDArray cld) { }
        public virtual void OnInterpCylindrical(ICLDInterpolationCommand cmd, CLDArray cld) { }
        public virtual void OnInterp5x(ICLDInterpolationCommand cmd, CLDArray cld) { }
        public virtual void OnLoadTool(ICLDLoadToolCommand cmd, CLDArray cld) { }
        public virtual void OnMultiArc(ICLDMultiArcCommand cmd, CLDArray cld) { }
        public virtual void OnMultiGoto(ICLDMultiGotoCommand cmd, CLDArray cld) { }
        public virtual void OnOpStop(ICLDOpStopCommand cmd, CLDArray cld) { }
        public virtual void OnOrigin(ICLDOriginCommand cmd, CLDArray cld) { }
        /// <summary>
        /// OnOrigin, OnWorkpieceCS and OnLocalCS all take ICLDOriginCommand, the type
        /// ICLDTechOperation returns from WorkpieceCSCommand and LocalCSCommand.
        /// </summary>
        public virtual void OnWorkpieceCS(ICLDOriginCommand cmd, CLDArray cld) { }
        public virtual void OnLocalCS(ICLDOriginCommand cmd, CLDArray cld) { }
        public virtual void OnPPFun(ICLDPPFunCommand cmd, CLDArray cld) { }
        public virtual void OnPrint(ICLDPrintCommand cmd, CLDArray cld) { }
        public virtual void OnPartNo(ICLDPartNoCommand cmd, CLDArray cld) { }
        public virtual void OnPhysicGoto(ICLDPhysicGotoCommand cmd, CLDArray cld) { }
        public virtual void OnPlane(ICLDPlaneCommand cmd, CLDArray cld) { }
        public virtual void OnPower(ICLDPowerCommand cmd, CLDArray cld) { }
        public virtual void OnSelWorkpiece(ICLDSelWorkpieceCommand cmd, CLDArray cld) { }
        public virtual void OnSinglePassThread(ICLDSinglePassThreadCommand cmd, CLDArray cld) { }
        /// <summary>
        /// ICLDTechOperation.SpindleCommand returns this same command type, so an operation's
        /// spindle settings can also be read from the operation itself.
        /// </summary>
        public virtual void OnSpindle(ICLDSpindleCommand cmd, CLDArray cld) { }
        public virtual void OnStop(ICLDStopCommand cmd, CLDArray cld) { }
        public virtual void OnStructure(ICLDStructureCommand cmd, CLDArray cld) { }
        public virtual void OnTLContact(ICLDTLContactCommand cmd, CLDArray cld) { }
        public virtual void OnTakeover(ICLDTakeoverCommand cmd, CLDArray cld) { }
        public virtual void OnSyncWait(ICLDSyncWaitCommand cmd, CLDArray cld) { }
        public virtual void OnSyncAxes(ICLDSyncAxesCommand cmd, CLDArray cld) { }
    }
}
