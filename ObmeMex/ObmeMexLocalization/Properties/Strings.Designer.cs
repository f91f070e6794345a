// The strings of the localization assembly that ObmeMex names (ObmeMexLocalization): a strongly
// typed class over Properties/Strings.resx, public so that XAML can read it through x:Static.
namespace ObmeMexLocalization.Properties {

    public class Strings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Strings() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ObmeMexLocalization.Properties.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string BtnAddFile {
            get { return ResourceManager.GetString("BtnAddFile", resourceCulture); }
        }

        public static string BtnAddMachine {
            get { return ResourceManager.GetString("BtnAddMachine", resourceCulture); }
        }

        public static string BtnCancel {
            get { return ResourceManager.GetString("BtnCancel", resourceCulture); }
        }

        public static string BtnNo {
            get { return ResourceManager.GetString("BtnNo", resourceCulture); }
        }

        public static string BtnNoChange {
            get { return ResourceManager.GetString("BtnNoChange", resourceCulture); }
        }

        public static string BtnRemove {
            get { return ResourceManager.GetString("BtnRemove", resourceCulture); }
        }

        public static string BtnSend {
            get { return ResourceManager.GetString("BtnSend", resourceCulture); }
        }

        public static string BtnView {
            get { return ResourceManager.GetString("BtnView", resourceCulture); }
        }

        public static string BtnYes {
            get { return ResourceManager.GetString("BtnYes", resourceCulture); }
        }

        public static string BtnYesSend {
            get { return ResourceManager.GetString("BtnYesSend", resourceCulture); }
        }

        public static string CbLatheCounterSpindleWatermark {
            get { return ResourceManager.GetString("CbLatheCounterSpindleWatermark", resourceCulture); }
        }

        public static string CbLatheDriveUnitsWatermark {
            get { return ResourceManager.GetString("CbLatheDriveUnitsWatermark", resourceCulture); }
        }

        public static string CbLatheRevolversInstalledWatermark {
            get { return ResourceManager.GetString("CbLatheRevolversInstalledWatermark", resourceCulture); }
        }

        public static string CbLatheYAxisWatermark {
            get { return ResourceManager.GetString("CbLatheYAxisWatermark", resourceCulture); }
        }

        public static string CbMachineTypeWatermark {
            get { return ResourceManager.GetString("CbMachineTypeWatermark", resourceCulture); }
        }

        public static string CbMillingAxesCountWatermark {
            get { return ResourceManager.GetString("CbMillingAxesCountWatermark", resourceCulture); }
        }

        public static string CbRequestTypeLabel {
            get { return ResourceManager.GetString("CbRequestTypeLabel", resourceCulture); }
        }

        public static string CbRobotAdditionalAxis1Watermark {
            get { return ResourceManager.GetString("CbRobotAdditionalAxis1Watermark", resourceCulture); }
        }

        public static string CbRobotAdditionalAxis2Watermark {
            get { return ResourceManager.GetString("CbRobotAdditionalAxis2Watermark", resourceCulture); }
        }

        public static string CbRobotLinearAxisWatermark {
            get { return ResourceManager.GetString("CbRobotLinearAxisWatermark", resourceCulture); }
        }

        public static string CbRobotRTKTaskWatermark {
            get { return ResourceManager.GetString("CbRobotRTKTaskWatermark", resourceCulture); }
        }

        public static string CbSendProject {
            get { return ResourceManager.GetString("CbSendProject", resourceCulture); }
        }

        public static string DialogAffermative {
            get { return ResourceManager.GetString("DialogAffermative", resourceCulture); }
        }

        public static string DialogErrorHeader {
            get { return ResourceManager.GetString("DialogErrorHeader", resourceCulture); }
        }

        public static string DialogSendContent {
            get { return ResourceManager.GetString("DialogSendContent", resourceCulture); }
        }

        public static string DialogSendHeader {
            get { return ResourceManager.GetString("DialogSendHeader", resourceCulture); }
        }

        public static string Feedback {
            get { return ResourceManager.GetString("Feedback", resourceCulture); }
        }

        public static string MachineTypeLathe {
            get { return ResourceManager.GetString("MachineTypeLathe", resourceCulture); }
        }

        public static string MachineTypeMilling {
            get { return ResourceManager.GetString("MachineTypeMilling", resourceCulture); }
        }

        public static string MachineTypeOther {
            get { return ResourceManager.GetString("MachineTypeOther", resourceCulture); }
        }

        public static string MachineTypeRobot {
            get { return ResourceManager.GetString("MachineTypeRobot", resourceCulture); }
        }

        public static string MachineTypeTurnMilling {
            get { return ResourceManager.GetString("MachineTypeTurnMilling", resourceCulture); }
        }

        public static string MsgAffirmativeToDeleteAttachedLogs {
            get { return ResourceManager.GetString("MsgAffirmativeToDeleteAttachedLogs", resourceCulture); }
        }

        public static string MsgCheckAttachedMachineList {
            get { return ResourceManager.GetString("MsgCheckAttachedMachineList", resourceCulture); }
        }

        public static string MsgCheckInformation {
            get { return ResourceManager.GetString("MsgCheckInformation", resourceCulture); }
        }

        public static string MsgConnectionError {
            get { return ResourceManager.GetString("MsgConnectionError", resourceCulture); }
        }

        public static string MsgIncorrectCNCName {
            get { return ResourceManager.GetString("MsgIncorrectCNCName", resourceCulture); }
        }

        public static string MsgIncorrectEmail {
            get { return ResourceManager.GetString("MsgIncorrectEmail", resourceCulture); }
        }

        public static string MsgIncorrectMachineName {
            get { return ResourceManager.GetString("MsgIncorrectMachineName", resourceCulture); }
        }

        public static string MsgIsCorrect {
            get { return ResourceManager.GetString("MsgIsCorrect", resourceCulture); }
        }

        public static string MsgRequiredChars {
            get { return ResourceManager.GetString("MsgRequiredChars", resourceCulture); }
        }

        public static string MsgServerError {
            get { return ResourceManager.GetString("MsgServerError", resourceCulture); }
        }

        public static string MsgValueIsNotSelected {
            get { return ResourceManager.GetString("MsgValueIsNotSelected", resourceCulture); }
        }

        public static string MsgcCheckReplyToEmail {
            get { return ResourceManager.GetString("MsgcCheckReplyToEmail", resourceCulture); }
        }

        public static string RTKTaskCladding {
            get { return ResourceManager.GetString("RTKTaskCladding", resourceCulture); }
        }

        public static string RTKTaskCutting {
            get { return ResourceManager.GetString("RTKTaskCutting", resourceCulture); }
        }

        public static string RTKTaskHeatTreatment {
            get { return ResourceManager.GetString("RTKTaskHeatTreatment", resourceCulture); }
        }

        public static string RTKTaskJetCutting {
            get { return ResourceManager.GetString("RTKTaskJetCutting", resourceCulture); }
        }

        public static string RTKTaskKnifeCutting {
            get { return ResourceManager.GetString("RTKTaskKnifeCutting", resourceCulture); }
        }

        public static string RTKTaskMilling {
            get { return ResourceManager.GetString("RTKTaskMilling", resourceCulture); }
        }

        public static string RTKTaskPainting {
            get { return ResourceManager.GetString("RTKTaskPainting", resourceCulture); }
        }

        public static string RTKTaskPolishing {
            get { return ResourceManager.GetString("RTKTaskPolishing", resourceCulture); }
        }

        public static string RTKTaskSawCutting {
            get { return ResourceManager.GetString("RTKTaskSawCutting", resourceCulture); }
        }

        public static string RTKTaskWelding {
            get { return ResourceManager.GetString("RTKTaskWelding", resourceCulture); }
        }

        public static string RequestTypeBugContent {
            get { return ResourceManager.GetString("RequestTypeBugContent", resourceCulture); }
        }

        public static string RequestTypeBugHeader {
            get { return ResourceManager.GetString("RequestTypeBugHeader", resourceCulture); }
        }

        public static string RequestTypeLicIssuesContent {
            get { return ResourceManager.GetString("RequestTypeLicIssuesContent", resourceCulture); }
        }

        public static string RequestTypeLicIssuesHeader {
            get { return ResourceManager.GetString("RequestTypeLicIssuesHeader", resourceCulture); }
        }

        public static string RequestTypeNewFuncContent {
            get { return ResourceManager.GetString("RequestTypeNewFuncContent", resourceCulture); }
        }

        public static string RequestTypeNewFuncHeader {
            get { return ResourceManager.GetString("RequestTypeNewFuncHeader", resourceCulture); }
        }

        public static string RequestTypePostProcessorContent {
            get { return ResourceManager.GetString("RequestTypePostProcessorContent", resourceCulture); }
        }

        public static string RequestTypePostProcessorHeader {
            get { return ResourceManager.GetString("RequestTypePostProcessorHeader", resourceCulture); }
        }

        public static string RequestTypeProjectAssistanceContent {
            get { return ResourceManager.GetString("RequestTypeProjectAssistanceContent", resourceCulture); }
        }

        public static string RequestTypeProjectAssistanceHeader {
            get { return ResourceManager.GetString("RequestTypeProjectAssistanceHeader", resourceCulture); }
        }

        public static string RequestTypeSupportContent {
            get { return ResourceManager.GetString("RequestTypeSupportContent", resourceCulture); }
        }

        public static string RequestTypeSupportHeader {
            get { return ResourceManager.GetString("RequestTypeSupportHeader", resourceCulture); }
        }

        public static string RobotAdditionalAxisCommentAboutRTK {
            get { return ResourceManager.GetString("RobotAdditionalAxisCommentAboutRTK", resourceCulture); }
        }

        public static string RobotAdditionalAxisEmpty {
            get { return ResourceManager.GetString("RobotAdditionalAxisEmpty", resourceCulture); }
        }

        public static string RobotAdditionalAxisPositioner1Axis {
            get { return ResourceManager.GetString("RobotAdditionalAxisPositioner1Axis", resourceCulture); }
        }

        public static string RobotAdditionalAxisPositioner2Axes {
            get { return ResourceManager.GetString("RobotAdditionalAxisPositioner2Axes", resourceCulture); }
        }

        public static string RobotAdditionalAxisStaticTable {
            get { return ResourceManager.GetString("RobotAdditionalAxisStaticTable", resourceCulture); }
        }

        public static string TbCommentWatermark {
            get { return ResourceManager.GetString("TbCommentWatermark", resourceCulture); }
        }

        public static string TbEmailLabel {
            get { return ResourceManager.GetString("TbEmailLabel", resourceCulture); }
        }

        public static string TbMessageNotLimitsWatermark {
            get { return ResourceManager.GetString("TbMessageNotLimitsWatermark", resourceCulture); }
        }

        public static string TbMessageWatermark {
            get { return ResourceManager.GetString("TbMessageWatermark", resourceCulture); }
        }

        public static string TextBlockCAMAgentHasFoundUpdatedModulesToGetLatestVersionAgentPressUpdate {
            get { return ResourceManager.GetString("TextBlockCAMAgentHasFoundUpdatedModulesToGetLatestVersionAgentPressUpdate", resourceCulture); }
        }

        public static string TextBlockIfSendReport1ClickViewAttachedForValidation {
            get { return ResourceManager.GetString("TextBlockIfSendReport1ClickViewAttachedForValidation", resourceCulture); }
        }

        public static string TextBlockIfSendReport2ClickViewAttachedForValidation {
            get { return ResourceManager.GetString("TextBlockIfSendReport2ClickViewAttachedForValidation", resourceCulture); }
        }

        public static string TextBlockStartOrUpdateCAMAgentAgentToUpdateTheDriver1 {
            get { return ResourceManager.GetString("TextBlockStartOrUpdateCAMAgentAgentToUpdateTheDriver1", resourceCulture); }
        }

        public static string TextBlockStatuts {
            get { return ResourceManager.GetString("TextBlockStatuts", resourceCulture); }
        }

        public static string UnitInstalled {
            get { return ResourceManager.GetString("UnitInstalled", resourceCulture); }
        }

        public static string UnitIsNotInstalled {
            get { return ResourceManager.GetString("UnitIsNotInstalled", resourceCulture); }
        }

        public static string WindowTittleCrashReport {
            get { return ResourceManager.GetString("WindowTittleCrashReport", resourceCulture); }
        }
    }
}
