// Stand-in for the COM interop types of the host CAM program's native cldimport.dll (namespace
// PritaRex.STInpCLDataInterface): the CLData shell, the interpreter, the project and its files, and
// the interfaces InpCore implements for the interpreter (IInpExecutor and its receivers). Only the
// types and members InpCore uses; the real objects live in native code, and tests hand in managed
// fakes.
using System;
using PritaRex.STLoggingInterface;

namespace PritaRex.STInpCLDataInterface
{
    /// <summary> Kind of a file of a CLData project. Several spellings of one kind are used by InpCore </summary>
    public enum TST_InpCLDFileType
    {
        /// <summary> Info file (first file of a project): project and machine parameters </summary>
        ftProjectInfo = 0,
        CLD_FILE_INFO_TYPE_MACHCONFIG = ftProjectInfo,
        /// <summary> CLData file that is translated into NC code </summary>
        InpCLDFileType_Initial = 1,
        ifNC = InpCLDFileType_Initial,
        fttMain = InpCLDFileType_Initial,
        fttSubprogram = 2,
        fttOperation = 3
    }

    /// <summary> Process token handed to the shell </summary>
    public struct TProcessToken
    {
        public uint Part0;
        public uint Part1;
        public uint Part2;
        public uint Part3;
        public uint Part4;
        public uint Part5;
    }

    /// <summary> Record of one node of a CLData file </summary>
    public struct TInpCLDNodeRec
    {
        public uint NodeType;
    }

    /// <summary> COM stream returned for a file inside a project container </summary>
    public interface IStream
    {
    }

    /// <summary> Kind of node (a command or a parameter) </summary>
    public interface IInpCLDNodeEntity
    {
        uint NodeType { get; }
    }

    /// <summary> Entity of a command node: fills the CLD array of a node </summary>
    public interface IInpCLDCommandEntity : IInpCLDNodeEntity
    {
        string TypeName { get; }
        void FillCLD(IInpCLDFile CLDFile, int NodeIndex, IInpCLDFloatArrayReceiver Receiver);
        void FillCLDArrayNames(IInpCLDArrayNamesReceiver Receiver);
        string GetCaption(IInpCLDFile CLDFile, int NodeIndex);
        PritaRex.STInpCLDataCommands.TInpCLDParamPointer GetComplexParamsOfCommand(IInpCLDFile CLDFile, int NodeIndex);
    }

    /// <summary> Command entity whose parameters are addressed by numeric codes </summary>
    public interface IInpCLDCommandWithCodeParams
    {
        int CountOfParams(IInpCLDFile CLDFile, int NodeIndex);
        int TypeOfParamByIndex(IInpCLDFile CLDFile, int NodeIndex, int ParamIndex);
        int CodeOfParamByIndex(IInpCLDFile CLDFile, int NodeIndex, int ParamIndex);
        int IndexOfParamByCode(IInpCLDFile CLDFile, int NodeIndex, int ParamCode);
        int ParamValueAsInteger(IInpCLDFile CLDFile, int NodeIndex, int ParamIndex);
        double ParamValueAsDouble(IInpCLDFile CLDFile, int NodeIndex, int ParamIndex);
        bool ParamValueAsBoolean(IInpCLDFile CLDFile, int NodeIndex, int ParamIndex);
        string ParamValueAsString(IInpCLDFile CLDFile, int NodeIndex, int ParamIndex);
    }

    public interface IInpCLDProjectInfo
    {
    }

    public interface ICAMMachineInfo
    {
        int AxesCount { get; }
        string get_AxisID(int Index);
        string get_AxisAddress(int Index);
        bool get_AxisIsRotary(int Index);
        bool get_AxisEnabled(int Index);
        string MachineID { get; }
        string MachineName { get; }
        string Group { get; }
    }

    public interface ICAMProjectInfo : IInpCLDProjectInfo
    {
        string ProjectName { get; }
        ICAMMachineInfo Machine { get; }
    }

    public interface IInpCLDProject
    {
        int FileCount { get; }
        IInpCLDFile get_Files(int Index);
        int IndexOfFile(IInpCLDFile CLDFile);
        IInpCLDProjectInfo ProjectInfo { get; }
        IInpCLDShell Shell { get; }
    }

    public interface IInpCLDFile
    {
        TST_InpCLDFileType FileType { get; }
        bool Enabled { get; set; }
        /// <summary> First and last command node; a negative start means no commands </summary>
        int StartCommandNodeIndex { get; }
        int EndCommandNodeIndex { get; }
        TInpCLDNodeRec get_NodeRec(int NodeIndex);
        IInpCLDNodeEntity get_NodeEntity(int NodeIndex);
        /// <summary> Index of the node after NodeIndex, negative at the end </summary>
        int get_NextIndex(int NodeIndex);
        IInpCLDProject Project { get; }
        IInpCLDShell Shell { get; }
        string Caption { get; }
        string ID { get; }
    }

    /// <summary> Root object of cldimport.dll </summary>
    public interface IInpCLDShell
    {
        void SetExternalLogger(IST_Logger Logger);
        object CreateObject(Guid ClassID);
        void SetProcessToken(TProcessToken Token);
        void BeginDebugPostprocessors();
        void EndDebugPostprocessors();
        void SetCurrentPostprocessor(string PostFileName);
        void BeginGenerateNC();
        void EndGenerateNC();
        /// <summary> Nonzero when this kind of run is not allowed </summary>
        int GetProcessStatus();
        IInpCLDNodeEntity GetEntityOfType(uint NodeType);
        IInpCLDNodeEntity GetEntityOfName(string Name);
        IStream GetContainerFileReadStream(string FileName);
    }

    /// <summary> Receives the numbers of the CLD array of a command </summary>
    public interface IInpCLDFloatArrayReceiver
    {
        void SetCount(int Count);
        void SetValue(int Index, double Value);
    }

    /// <summary> Receives the names of the CLD array entries of a command </summary>
    public interface IInpCLDArrayNamesReceiver
    {
        void SetCount(int Count);
        void SetName(int Index, string Name);
    }

    /// <summary> Receives the values of the extra machine axes </summary>
    public interface IInpCLDMultiAxesArray
    {
        int AxesCount { get; }
        string GetAxisID(int Index);
        double GetAxisValue(int Index);
        int AddMultiAxis(string AxisID);
        void BeginInitMultiAxes();
        void EndInitMultiAxes();
        void BeginFillMultiAxesValues();
        void EndFillMultiAxesValues();
        void SetMultiAxisValue(int AxisIndex, double AxisValue);
    }

    public interface IInpPostprocessingLog
    {
        void AddInfo(string Msg);
        void AddWarning(string Msg);
        void AddError(string Msg);
    }

    /// <summary> Postprocessor settings the interpreter asks for </summary>
    public interface IInpPostprocessor
    {
        bool DivideCirclesInHalf { get; }
        bool DivideCirclesIntoQuarters { get; }
        double LinearApproxPrec { get; }
        bool LinearApproxPrecSet { get; }
        double MaxCirclesRaius { get; }
        bool SupportCircles { get; }
        bool SupportHelix { get; }
        string TranslateCommentString(string CLDataS);
    }

    /// <summary> Implemented by InpCore; the interpreter calls it for every command it interprets </summary>
    public interface IInpExecutor
    {
        IInpCLDFloatArrayReceiver CLDArray { get; }
        IInpCLDMultiAxesArray GMA { get; }
        IInpPostprocessingLog PostLog { get; }
        IInpPostprocessor Postprocessor { get; }
        string CLDataS { get; set; }
        void RunCommandHandlers(uint CommandType);
        void StartNCSub(int NCSubID);
        void EndNCSub(int NCSubID);
        int FlagIn();
        int Cross();
        int NextToolNum(bool getFirstToolAtFinish);
        int ToolChange();
    }

    /// <summary> Created by the shell; walks a project and calls the executor </summary>
    public interface IInpCLDInterpreter
    {
        void LoadProject(IInpCLDProject Project);
        void StartInterpretation(IInpCLDProject Project, IInpExecutor Executor);
        void StopInterpretation();
        bool CalcIntersectionMode(out int Mode);
        int GetNextToolNum(int Flag);
        int GetToolChangeState();
        int CurFileIndex { get; }
        int CurCmd { get; }
        /// <summary> Interprets one node; calls Executor.RunCommandHandlers for it </summary>
        void InterpretCmd(int FileIndex, int NodeIndex);
    }
}
