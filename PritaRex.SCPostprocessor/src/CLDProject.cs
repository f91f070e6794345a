using System;

namespace PritaRex.SCPostprocessor
{
    // ----------------------------------------------------------------
    /// <summary> CLData project: its files, operations, subprograms and machine </summary>
    // ----------------------------------------------------------------
    public interface ICLDProject
    {
        string ProjectName { get; }
        string FilePath { get; }
        ICLDFileList CLDFiles { get; }
        ICLDTechOperationList Operations { get; }
        ICLDSubList CLDSub { get; }
        ICLDMachineInfo Machine { get; }

        /// <summary> First command of the type from startCommand of startFile on, or null </summary>
        ICLDCommand FindCommand(CLDCmdType commandType, int startFile, int startCommand);
    }

    // ----------------------------------------------------------------
    /// <summary> Technological operation of the project (one CLD file) </summary>
    // ----------------------------------------------------------------
    public interface ICLDTechOperation
    {
        ICLDPPFunCommand PPFunCommand { get; }
        string Comment { get; }
        string TypeName { get; }
        INamedProperty Props { get; }
        ICLDFile CLDFile { get; }
        bool Enabled { get; }
        string WorkpieceConnectorID { get; }
        int ToolConnectorIndex { get; }
        string ToolRevolverID { get; }
        ICLDMachiningTool Tool { get; }
        ICLDSpindleCommand SpindleCommand { get; }
        ICLDOriginCommand WorkpieceCSCommand { get; }
        ICLDOriginCommand LocalCSCommand { get; }
        ICLDPlaneCommand PlaneCommand { get; }
        ICLDTechOperation NextOp { get; }
        ICLDTechOperation PrevOp { get; }
    }

    public interface ICLDTechOperationList
    {
        int Count { get; }
        ICLDTechOperation this[int index] { get; }
        ICLDTechOperation GetOperationByFileIndex(int cldFileIndex);
    }

    // ----------------------------------------------------------------
    /// <summary> NC subprogram of the project (one CLD file) </summary>
    // ----------------------------------------------------------------
    public interface ICLDSub
    {
        string Name { get; set; }
        int SubCode { get; }
        int Tag { get; set; }
        object Data { get; set; }
        string StartCaption { get; set; }
        string EndCaption { get; set; }
        INCLabel StartLabel { get; set; }
        INCLabel EndLabel { get; set; }
        bool Translated { get; }
        ICLDFile CLDFile { get; }

        /// <summary> Translates the subprogram now and marks it translated </summary>
        void Translate();
        void Translate(bool markTranslated);
    }

    public interface ICLDSubList
    {
        int SubCount { get; }
        ICLDSub GetSubByIndex(int index);
        ICLDSub GetSubByCLDFileIndex(int cldFileIndex);

        /// <summary> Subprogram by its code, or null </summary>
        ICLDSub this[int cldSubCode] { get; }

        /// <summary> Translates every subprogram not yet translated </summary>
        void Translate();
        void Translate(int cldSubCode);
        void Translate(int cldSubCode, bool markTranslated);
    }

    // ----------------------------------------------------------------
    /// <summary> The host's translator that calls the postprocessor's handlers </summary>
    // ----------------------------------------------------------------
    public interface ICLDTranslator
    {
        ICLDProject CurrentProject { get; }
        ICLDTechOperation CurrentOperation { get; }
        ICLDFile CurrentFile { get; }
        ICLDCommand CurrentCmd { get; }
        bool IsBreakedTranslation { get; }

        /// <summary> Translates the CLD file of the project with this index </summary>
        void TranslateCLDFile(int FileIndex);
    }
}
