// Stand-in for the COM interop types of the host CAM program's native cldimport.dll (namespace
// PritaRex.STInpCLDataCommands): parameter entities and node pointers. Only the types and members
// InpCore uses.
using PritaRex.STInpCLDataInterface;

namespace PritaRex.STInpCLDataCommands
{
    public enum TST_InpCLDParamType
    {
        cptArray,
        cptSubColl,
        cptFloat,
        cptInteger,
        cptBool,
        cptString
    }

    /// <summary> Position of a parameter node; a null file or negative index means none </summary>
    public struct TInpCLDParamPointer
    {
        public IInpCLDFile CLDFile;
        public int NodeIndex;
        public int VirtualNodeIndex;
        public IInpCLDParameterEntity Entity;
    }

    /// <summary> Position of a command node </summary>
    public struct TInpCLDCmdPointer
    {
        public IInpCLDFile CLDFile;
        public int NodeIndex;
        public IInpCLDCommandEntity Entity;
    }

    /// <summary> Command entity that gives the command's text </summary>
    public interface IInpCLDStringCommand
    {
        void FillCLDataString(IInpCLDFile CLDFile, int NodeIndex, ref string CLDataS);
    }

    /// <summary> Entity of a parameter node of a tree of named parameters </summary>
    public interface IInpCLDParameterEntity : IInpCLDNodeEntity
    {
        TInpCLDParamPointer FindChild(TInpCLDParamPointer Param, string Name);
        /// <summary> Child after Child (the first one for an empty pointer) </summary>
        TInpCLDParamPointer GetNextChild(TInpCLDParamPointer Param, TInpCLDParamPointer Child);
        TInpCLDParamPointer GetParent(TInpCLDParamPointer Param);
        string GetParameterName(TInpCLDParamPointer Param);
        TST_InpCLDParamType GetSimpleType(TInpCLDParamPointer Param);
        string GetValueAsString(TInpCLDParamPointer Param);
        int GetValueAsInteger(TInpCLDParamPointer Param);
        bool GetValueAsBoolean(TInpCLDParamPointer Param);
        double GetValueAsDouble(TInpCLDParamPointer Param);
    }

    public interface IInpCLDArrayParameterEntity : IInpCLDParameterEntity
    {
        TInpCLDParamPointer GetChildParamByIndex(TInpCLDParamPointer Param, int Index);
        int GetChildParamCount(TInpCLDParamPointer Param);
        string GetCollectionKeyField(TInpCLDParamPointer Param);
        string GetCollectionValueField(TInpCLDParamPointer Param);
    }
}
