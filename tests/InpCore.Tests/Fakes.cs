// Managed fakes of the host CAM program's CLData objects (the shell, project, files, node entities
// and interpreter of the native cldimport.dll), which the tests hand to InpCore in their place.
// They hold a small project in memory: each file is a list of nodes, a node is a command (type,
// CLD values, text) or a named parameter (name, type, value, child nodes).
using System.IO.MemoryMappedFiles;
using System.Reflection;
using System.Runtime.CompilerServices;
using PritaRex.InpCore;
using PritaRex.STInpCLDataCommands;
using PritaRex.STInpCLDataInterface;
using PritaRex.STLoggingInterface;

namespace InpCore.Tests
{
    /// <summary>
    /// One record serves both kinds of node: a command leaves Name null, while a parameter sets
    /// Name, which is the test get_NodeEntity uses to pick the entity. ParamsNode, Children and
    /// Parent are indices into the same file's Nodes list, with -1 meaning no node.
    /// </summary>
    class FakeNode
    {
        public uint NodeType;
        /// <summary>
        /// Defaults to an empty array, so FillCLD on a node built without values reports a count of
        /// zero.
        /// </summary>
        public double[] CLD = new double[0];
        public string Text = "";
        public int ParamsNode = -1;
        public string Name;
        public TST_InpCLDParamType ParamType;
        public object Value;
        public List<int> Children = new List<int>();
        public int Parent = -1;
    }

    /// <summary>
    /// Nodes are addressed by their position in Nodes; AddCommand and AddParam append and return
    /// that position, so indices stay valid as long as nodes are only added. get_NextIndex steps
    /// through the list in order, parameter nodes included, and returns -1 after the last node.
    /// </summary>
    class FakeFile : IInpCLDFile
    {
        public List<FakeNode> Nodes = new List<FakeNode>();
        public FakeProject Prj;
        public TST_InpCLDFileType FileType { get; set; }
        public bool Enabled { get; set; } = true;
        public int StartCommandNodeIndex { get; set; } = -1;
        public int EndCommandNodeIndex { get; set; } = -1;

        public int AddCommand(uint type, params double[] cld)
        {
            Nodes.Add(new FakeNode { NodeType = type, CLD = cld });
            return Nodes.Count - 1;
        }

        /// <summary>
        /// With parent -1 the node is a root parameter, whose index a test stores in a command's
        /// ParamsNode; otherwise the new index is also added to the parent's Children, so the child
        /// order is the call order. Example: with three nodes already present, AddParam(-1, "P",
        /// cptArray) returns 3, then AddParam(3, "A", ...) returns 4 and node 3's Children becomes
        /// [4].
        /// </summary>
        public int AddParam(int parent, string name, TST_InpCLDParamType type, object value = null)
        {
            Nodes.Add(new FakeNode { Name = name, ParamType = type, Value = value, Parent = parent });
            if (parent >= 0)
                Nodes[parent].Children.Add(Nodes.Count - 1);
            return Nodes.Count - 1;
        }

        /// <summary>
        /// Only NodeType is filled; the record's other fields keep their defaults.
        /// </summary>
        public TInpCLDNodeRec get_NodeRec(int NodeIndex) => new TInpCLDNodeRec { NodeType = Nodes[NodeIndex].NodeType };

        public IInpCLDNodeEntity get_NodeEntity(int NodeIndex)
        {
            FakeNode n = Nodes[NodeIndex];
            // A null Name marks a command, whose entity comes from the shell's per-type cache.
            if (n.Name == null)
                return Shell.GetEntityOfType(n.NodeType);
            // Parameter nodes share one of two singletons: the array entity for cptArray and the
            // plain entity for every other type.
            return n.ParamType == TST_InpCLDParamType.cptArray ? FakeArrayParamEntity.Instance : FakeParamEntity.Instance;
        }

        public int get_NextIndex(int NodeIndex) => NodeIndex + 1 < Nodes.Count ? NodeIndex + 1 : -1;
        public IInpCLDProject Project => Prj;
        public IInpCLDShell Shell => Prj.Shell;
        public string Caption => "File";
        /// <summary>
        /// The file's position in the project, e.g. "F0" for the first file added; a file missing
        /// from Prj's list gives "F-1".
        /// </summary>
        public string ID => "F" + Prj.IndexOfFile(this);
    }

    class FakeMachine : ICAMMachineInfo
    {
        /// <summary>
        /// A fixed machine with two linear, enabled axes: index 0 is X and any other index is Y.
        /// </summary>
        public int AxesCount => 2;
        public string get_AxisID(int Index) => Index == 0 ? "AxisXPos" : "AxisYPos";
        public string get_AxisAddress(int Index) => Index == 0 ? "X" : "Y";
        public bool get_AxisIsRotary(int Index) => false;
        public bool get_AxisEnabled(int Index) => true;
        public string MachineID => "M1";
        public string MachineName => "Mill";
        public string Group => "Milling";
    }

    /// <summary>
    /// The project also serves as its own project info, since ProjectInfo returns this, and it owns
    /// the one shell its files reach through Shell.
    /// </summary>
    class FakeProject : IInpCLDProject, ICAMProjectInfo
    {
        public List<FakeFile> Files = new List<FakeFile>();
        public FakeShell FakeShell = new FakeShell();

        public FakeFile AddFile(TST_InpCLDFileType type)
        {
            FakeFile f = new FakeFile { Prj = this, FileType = type };
            Files.Add(f);
            return f;
        }

        public int FileCount => Files.Count;
        public IInpCLDFile get_Files(int Index) => Files[Index];
        /// <summary>
        /// The cast means only FakeFile instances can be looked up; any other IInpCLDFile makes it
        /// throw InvalidCastException.
        /// </summary>
        public int IndexOfFile(IInpCLDFile CLDFile) => Files.IndexOf((FakeFile)CLDFile);
        public IInpCLDProjectInfo ProjectInfo => this;
        public IInpCLDShell Shell => FakeShell;
        public string ProjectName => "Test project";
        /// <summary>
        /// A new FakeMachine is built on each access.
        /// </summary>
        public ICAMMachineInfo Machine => new FakeMachine();
    }

    /// <summary> Command entity: fills the CLD array from the node's values </summary>
    class FakeCommandEntity : IInpCLDCommandEntity, IInpCLDStringCommand
    {
        public FakeCommandEntity(uint type) { NodeType = type; }
        public uint NodeType { get; }
        public string TypeName => "Cmd" + NodeType;

        public void FillCLD(IInpCLDFile CLDFile, int NodeIndex, IInpCLDFloatArrayReceiver Receiver)
        {
            double[] cld = ((FakeFile)CLDFile).Nodes[NodeIndex].CLD;
            // The count is set before the values, which are then copied by index in array order;
            // an empty array gives SetCount(0) and no values.
            Receiver.SetCount(cld.Length);
            for (int i = 0; i < cld.Length; i++)
                Receiver.SetValue(i, cld[i]);
        }

        /// <summary>
        /// Commands have no named CLD array entries, so the count is always zero.
        /// </summary>
        public void FillCLDArrayNames(IInpCLDArrayNamesReceiver Receiver) { Receiver.SetCount(0); }
        public string GetCaption(IInpCLDFile CLDFile, int NodeIndex) => TypeName;

        public TInpCLDParamPointer GetComplexParamsOfCommand(IInpCLDFile CLDFile, int NodeIndex)
        {
            int p = ((FakeFile)CLDFile).Nodes[NodeIndex].ParamsNode;
            // With no parameters the pointer carries a null file and index -1, the same form Ptr
            // uses for no node.
            return new TInpCLDParamPointer { CLDFile = p >= 0 ? CLDFile : null, NodeIndex = p, VirtualNodeIndex = -1 };
        }

        public void FillCLDataString(IInpCLDFile CLDFile, int NodeIndex, ref string CLDataS)
        {
            CLDataS = ((FakeFile)CLDFile).Nodes[NodeIndex].Text;
        }
    }

    /// <summary> Parameter entity: walks the child lists of parameter nodes </summary>
    class FakeParamEntity : IInpCLDParameterEntity
    {
        public static readonly FakeParamEntity Instance = new FakeParamEntity();
        public uint NodeType => 0;

        /// <summary>
        /// Dereferences the pointer's file and index directly, so it must not be given the
        /// null-file, -1 pointer that means no node.
        /// </summary>
        protected static FakeNode Node(TInpCLDParamPointer p) => ((FakeFile)p.CLDFile).Nodes[p.NodeIndex];
        /// <summary>
        /// Encodes no node as index -1 with a null file; it is returned for a missing child, the
        /// end of child iteration and a root parameter's parent.
        /// </summary>
        protected static TInpCLDParamPointer Ptr(IInpCLDFile f, int i) =>
            new TInpCLDParamPointer { CLDFile = i >= 0 ? f : null, NodeIndex = i, VirtualNodeIndex = -1 };

        /// <summary>
        /// Scans only the direct children, comparing names by ordinal text while ignoring case, and
        /// returns the first match, so with duplicate names the earlier child wins.
        /// </summary>
        public TInpCLDParamPointer FindChild(TInpCLDParamPointer Param, string Name)
        {
            FakeFile f = (FakeFile)Param.CLDFile;
            foreach (int c in Node(Param).Children)
                if (string.Equals(f.Nodes[c].Name, Name, StringComparison.OrdinalIgnoreCase))
                    return Ptr(f, c);
            return Ptr(f, -1);
        }

        public TInpCLDParamPointer GetNextChild(TInpCLDParamPointer Param, TInpCLDParamPointer Child)
        {
            List<int> ch = Node(Param).Children;
            // A negative Child index starts the iteration at the first child; otherwise the child
            // after the given one is returned. Example with Children [4, 7, 9]: -1 gives 4, 7
            // gives 9, and 9 gives position 3, past the end, so -1. A child not in the list gives
            // IndexOf -1 plus 1, which restarts at the first child.
            int k = Child.NodeIndex < 0 ? 0 : ch.IndexOf(Child.NodeIndex) + 1;
            return Ptr(Param.CLDFile, k < ch.Count ? ch[k] : -1);
        }

        /// <summary>
        /// A root parameter has Parent -1, so it gets the no-node pointer.
        /// </summary>
        public TInpCLDParamPointer GetParent(TInpCLDParamPointer Param) => Ptr(Param.CLDFile, Node(Param).Parent);
        public string GetParameterName(TInpCLDParamPointer Param) => Node(Param).Name;
        public TST_InpCLDParamType GetSimpleType(TInpCLDParamPointer Param) => Node(Param).ParamType;
        /// <summary>
        /// The getters convert the stored object with Convert: a null Value gives "", 0, false or
        /// 0.0, and a value that cannot be converted makes Convert throw.
        /// </summary>
        public string GetValueAsString(TInpCLDParamPointer Param) => Convert.ToString(Node(Param).Value);
        public int GetValueAsInteger(TInpCLDParamPointer Param) => Convert.ToInt32(Node(Param).Value);
        public bool GetValueAsBoolean(TInpCLDParamPointer Param) => Convert.ToBoolean(Node(Param).Value);
        public double GetValueAsDouble(TInpCLDParamPointer Param) => Convert.ToDouble(Node(Param).Value);
    }

    class FakeArrayParamEntity : FakeParamEntity, IInpCLDArrayParameterEntity
    {
        /// <summary>
        /// Hides the base Instance, so this field has the array type; get_NodeEntity hands it out
        /// for cptArray nodes.
        /// </summary>
        public static new readonly FakeArrayParamEntity Instance = new FakeArrayParamEntity();
        /// <summary>
        /// Children are addressed by position in the Children list; an index outside it gives the
        /// no-node pointer.
        /// </summary>
        public TInpCLDParamPointer GetChildParamByIndex(TInpCLDParamPointer Param, int Index) =>
            Ptr(Param.CLDFile, Index >= 0 && Index < Node(Param).Children.Count ? Node(Param).Children[Index] : -1);
        public int GetChildParamCount(TInpCLDParamPointer Param) => Node(Param).Children.Count;
        public string GetCollectionKeyField(TInpCLDParamPointer Param) => "";
        public string GetCollectionValueField(TInpCLDParamPointer Param) => "";
    }

    class FakeShell : IInpCLDShell
    {
        /// <summary>
        /// One command entity per node type, created on first request and returned again
        /// afterwards, so every command of one type shares the same entity.
        /// </summary>
        private Dictionary<uint, FakeCommandEntity> fEntities = new Dictionary<uint, FakeCommandEntity>();

        public IInpCLDNodeEntity GetEntityOfType(uint NodeType)
        {
            if (!fEntities.TryGetValue(NodeType, out FakeCommandEntity e))
                fEntities[NodeType] = e = new FakeCommandEntity(NodeType);
            return e;
        }

        /// <summary>
        /// Lookup by name finds nothing, and the remaining shell members below do nothing or return
        /// fixed values.
        /// </summary>
        public IInpCLDNodeEntity GetEntityOfName(string Name) => null;
        public void SetExternalLogger(IST_Logger Logger) { }
        public object CreateObject(Guid ClassID) => null;
        public void SetProcessToken(TProcessToken Token) { }
        public void BeginDebugPostprocessors() { }
        public void EndDebugPostprocessors() { }
        public void SetCurrentPostprocessor(string PostFileName) { }
        public void BeginGenerateNC() { }
        public void EndGenerateNC() { }
        public int GetProcessStatus() => 1; // the host's licence status: always a refusal
        public PritaRex.STInpCLDataInterface.IStream GetContainerFileReadStream(string FileName) => null;
    }

    /// <summary> Interpreter: interprets each node by calling the executor with its type </summary>
    class FakeInterpreter : IInpCLDInterpreter
    {
        private FakeProject fPrj;
        private IInpExecutor fExecutor;

        /// <summary>
        /// The executor given here is replaced if StartInterpretation is called.
        /// </summary>
        public FakeInterpreter(FakeProject prj, IInpExecutor executor) { fPrj = prj; fExecutor = executor; }

        public int CurFileIndex { get; private set; } = -1;
        public int CurCmd { get; private set; } = -1;

        public void InterpretCmd(int FileIndex, int NodeIndex)
        {
            // The current file and node are updated before the executor runs, so anything reading
            // CurFileIndex or CurCmd during the handlers sees the command being run.
            CurFileIndex = FileIndex;
            CurCmd = NodeIndex;
            // The executor receives only the node's type; the file index is used directly on
            // fPrj.Files, so it must be in range.
            fExecutor.RunCommandHandlers(fPrj.Files[FileIndex].Nodes[NodeIndex].NodeType);
        }

        public void LoadProject(IInpCLDProject Project) { }
        public void StartInterpretation(IInpCLDProject Project, IInpExecutor Executor) { fExecutor = Executor; }
        public void StopInterpretation() { }
        /// <summary>
        /// Always reports no intersection mode, with Mode set to 0.
        /// </summary>
        public bool CalcIntersectionMode(out int Mode) { Mode = 0; return false; }
        public int GetNextToolNum(int Flag) => 0;
        public int GetToolChangeState() => 0;
    }

    static class Host
    {
        /// <summary>
        /// The shared state the way InpCoreSharedData builds it, over a map without a name: .NET
        /// on Linux has no named maps, which the program's own constructor asks for.
        /// </summary>
        public static InpCoreSharedData SharedData()
        {
            // GetUninitializedObject skips the constructor entirely, so every field the code under
            // test uses has to be set here by reflection. The names must match InpCoreSharedData's
            // private fields: for a name that does not exist GetField returns null and the
            // SetValue call throws.
            Type t = typeof(InpCoreSharedData);
            var sd = (InpCoreSharedData)RuntimeHelpers.GetUninitializedObject(t);
            BindingFlags f = BindingFlags.NonPublic | BindingFlags.Instance;
            // A null name creates an unnamed map of 1024000 bytes.
            MemoryMappedFile map = MemoryMappedFile.CreateNew(null, 1024000);
            t.GetField("fSharedFile", f).SetValue(sd, map);
            // The view starts at offset 0 and spans the whole map.
            t.GetField("fAccessor", f).SetValue(sd, map.CreateViewAccessor(0, 1024000));
            t.GetField("fLockMutex", f).SetValue(sd, new Mutex());
            // The static fSingletone field is set to this object, with null as the target since
            // the field is static.
            t.GetField("fSingletone", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, sd);
            return sd;
        }

        /// <summary> A CLData reader attached to a fake shell instead of cldimport.dll </summary>
        public static TelbeRaCLDataReader Reader(IInpCLDShell shell)
        {
            var reader = new TelbeRaCLDataReader();
            typeof(TelbeRaCLDataReader).GetProperty("Shell").SetValue(reader, shell);
            return reader;
        }

        public static string TempDir()
        {
            // Each call gets its own randomly named subfolder under the temp path's InpCoreTests
            // folder; CreateDirectory also creates that parent when it is missing, and nothing
            // here deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "InpCoreTests", Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
