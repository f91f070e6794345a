/*
 * Wraps one command node of an input CL data file as an ICLDCommand that is also the root of a
 * named-property tree. Caption, CL array, string data and parameters come from the entity resolved
 * for the node type, which is held in a static cache shared by all instances. Navigation members
 * read node records of the owning CLDFile and build fresh command objects through
 * CLDCommandFactory. FindNextCommandOfProject carries the search on into later files of the
 * project.
 */
using System;
using System.Collections.Generic;
using STLog = PritaRex.STLoggingInterface.Log;
using PritaRex.STInpCLDataInterface;
using PritaRex.STInpCLDataCommands;
using PritaRex.STDefLib;
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDCommand : ICLDCommand
  {
    //============================================
    protected TInpCLDCmdPointer           fCmd;
    private TCLDArray                     fCLD;
    //--------------------------------------------
    protected uint                        fNodeType;

    //--------------------------------------------
    protected CLDFile                     fFile;

    //============================================
    private static Dictionary<uint, IInpCLDCommandEntity> fEntities;
    /// <summary>
    /// The entity cache is static, so every CLDCommand shares it until FinalizeClass clears it.
    /// This returns the cached entity or asks the project's shell; a null file or a zero type skips
    /// both the shell and the cache, and a null result logs an error with the file ID and the code.
    /// </summary>
    protected static IInpCLDCommandEntity GetEntityOfCommandType(CLDFile ACLDFile, uint ANodeType)
    {
      IInpCLDCommandEntity result = null;
      if (fEntities == null)
        fEntities = new Dictionary<uint, IInpCLDCommandEntity>();
      if (!fEntities.TryGetValue(ANodeType, out result))
      {
        if (ACLDFile != null && ANodeType != 0)
        {
          result = ACLDFile.InpCLDFile.Project.Shell.GetEntityOfType(ANodeType) as IInpCLDCommandEntity;
          // Null results are cached too, so later lookups of that type return null without logging
          // again.
          fEntities.Add(ANodeType, result);
        }
        if (result == null)
        {
          string FCLDFileID = "";
          if (ACLDFile != null)
            FCLDFileID = ACLDFile.ID;
          Log.Error(string.Format("Cannot create CLDCommand of CLDFile[{0}], CmdCode={1}", FCLDFileID, ANodeType));
        }
      }
      return result;
    }
    public static void FinalizeClass()
    {
      if (fEntities != null)
        fEntities.Clear();
    }
    //============================================
    protected virtual void Init(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
    {
      // ACLDFile must not be null, since its InpCLDFile is read without a check; clearing fCLD
      // forces CLD to be rebuilt.
      fFile = ACLDFile;
      fCmd.CLDFile = ACLDFile.InpCLDFile;
      fCmd.NodeIndex = ANodeIndex;
      fCmd.Entity = GetEntityOfCommandType(ACLDFile, ANodeType);
      fCLD = null;
    }
    //============================================
    public CLDCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
    {
      Init(ACLDFile, ANodeType, ANodeIndex);
    }
    //============================================
    public string GetAxisID(int IntID)
    {
      // Numbers outside 0..AxesCount-1, or project info that is not ICAMProjectInfo, give an empty
      // string.
      string result = "";
      ICAMProjectInfo FProjectInfo = (fCmd.CLDFile.Project.ProjectInfo as ICAMProjectInfo);
      if (FProjectInfo != null)
        if (IntID >= 0 && IntID < FProjectInfo.Machine.AxesCount)
          result = FProjectInfo.Machine.get_AxisID(IntID);
      return result;
    }
    /// <summary>
    /// Returns the first axis number whose ID matches under STDef.SameText, else -1.
    /// </summary>
    public int GetAxisIntID(string ID)
    {
      ICAMProjectInfo FProjectInfo = (fCmd.CLDFile.Project.ProjectInfo as ICAMProjectInfo);
      if (FProjectInfo != null)
        for (int i = 0; i < FProjectInfo.Machine.AxesCount; i++)
          if (STDef.SameText(FProjectInfo.Machine.get_AxisID(i), ID))
            return i;
      return -1;
    }
    //============================================
    public CLDCmdType CmdType { get => CLDConst.CodeToCLDCmdType(fCmd.Entity.NodeType); }
    public int CmdTypeCode { get => (int)fCmd.Entity.NodeType; }
    //============================================
    public string Caption
    {
      get
      {
        if (fCmd.NodeIndex >= 0)
          return fCmd.Entity.GetCaption(fCmd.CLDFile, fCmd.NodeIndex);
        else
          return Name;
      }
    }
    //============================================
    public int Index { get => fCmd.NodeIndex - 1; }
    //============================================
    public CLDArray CLD
    {
      get
      {
        // The array is filled once on first access; without an entity or node it stays empty but
        // is still cached, and element names are filled only when the array asks for them through
        // the callback.
        if (fCLD == null)
        {
          fCLD = new TCLDArray();
          if (fCmd.Entity != null && fCmd.NodeIndex >= 0)
          {
            fCmd.Entity.FillCLD(fCmd.CLDFile, fCmd.NodeIndex, fCLD);
            fCLD.SetInitNamesProc(() => fCmd.Entity.FillCLDArrayNames(fCLD));
          }
        }
        return fCLD;
      }
    }
    public string CLDataS
    {
      get
      {
        string result = "";
        // Only IInpCLDStringCommand entities produce text; all others leave it empty.
        IInpCLDStringCommand FStringCommand = (fCmd.Entity as IInpCLDStringCommand);
        if (FStringCommand != null)
          FStringCommand.FillCLDataString(fCmd.CLDFile, fCmd.NodeIndex, ref result);
        return result;
      }
    }
    //============================================
    public ICLDFile CLDFile { get => fFile;}
    public ICLDTechOperation TechOperation
    {
      get
      {
        // This is non-null only for commands of an operation file; CLDSub applies the same rule to
        // subprogram files.
        ICLDTechOperation result = null;
        if (fFile.FileType == CLDFileType.TechOperation)
          result = fFile.Project.Operations.GetOperationByFileIndex(fFile.Index);
        return result;
      }
    }
    public ICLDSub CLDSub
    {
      get
      {
        ICLDSub result = null;
        if (fFile.FileType == CLDFileType.NCSub)
          result = fFile.Project.CLDSub.GetSubByCLDFileIndex(fFile.Index);
        return result;
      }
    }
    public ICLDCommand Next
    {
      get
      {
        // Index is the node index minus one, so from node 5 (Index 4) Next checks 5 < CmdCount and
        // asks the factory for node 6, while Prev asks for node 4.
        if (fCmd.NodeIndex >= 0)
        {
          int NewIndex = Index + 1;
          if (NewIndex >= 0 && NewIndex < fFile.CmdCount)
            return CLDCommandFactory.CreateCommand(fFile, NewIndex + 1);
        }
        return null;
      }
    }
    public ICLDCommand Prev
    {
      get
      {
        if (fCmd.NodeIndex >= 0)
        {
          int NewIndex = Index - 1;
          if (NewIndex >= 0 && NewIndex < fFile.CmdCount)
            return CLDCommandFactory.CreateCommand(fFile, NewIndex + 1);
        }
        return null;
      }
    }
    public ICLDMotionCommand NextMotion
    {
      get
      {
        if (fCmd.NodeIndex >= 0)
        {
          // The scan stops at the first node, read at StartCommandNodeIndex + NewIndex, whose type
          // IsMovement; if there is none, NewIndex reaches CmdCount and null is returned.
          int NewIndex = Index + 1;
          while (NewIndex < fFile.CmdCount)
          {
            int NodeIndex = fFile.InpCLDFile.StartCommandNodeIndex + NewIndex;
            if (((CLDCmdType)fFile.InpCLDFile.get_NodeRec(NodeIndex).NodeType).IsMovement())
            {
              break;
            }
            NewIndex++;
          }
          if (NewIndex >= 0 && NewIndex < fFile.CmdCount)
            return CLDCommandFactory.CreateCommand(fFile, NewIndex + 1) as ICLDMotionCommand;
        }
        return null;
      }
    }
    public ICLDMotionCommand PrevMotion
    {
      get
      {
        if (fCmd.NodeIndex >= 0)
        {
          // This runs the same scan backward; passing index 0 leaves NewIndex at -1 and returns
          // null.
          int NewIndex = Index - 1;
          while (NewIndex >= 0)
          {
            int NodeIndex = fFile.InpCLDFile.StartCommandNodeIndex + NewIndex;
            if (((CLDCmdType)fFile.InpCLDFile.get_NodeRec(NodeIndex).NodeType).IsMovement())
            {
              break;
            }
            NewIndex--;
          }
          if (NewIndex >= 0 && NewIndex < fFile.CmdCount)
            return CLDCommandFactory.CreateCommand(fFile, NewIndex + 1) as ICLDMotionCommand;
        }
        return null;
      }
    }
    public ICLDCommand FindNextCommand(CLDCmdType commandType, int offset, int commandCount)
    {
      // FindCommand's upper bound is inclusive, so commandCount + 1 positions are searched.
      return CLDFile.FindCommand(commandType, Index + offset, Index + offset + commandCount);
    }
    public ICLDCommand FindNextCommand(CLDCmdType commandType, int offset)
    {
      return CLDFile.FindCommand(commandType, Index + offset, CLDFile.CmdCount - 1);
    }
    public ICLDCommand FindNextCommand(CLDCmdType commandType)
    {
      return CLDFile.FindCommand(commandType, Index + 1, CLDFile.CmdCount - 1);
    }

    public ICLDCommand FindNextCommandOfProject(CLDCmdType commandType, int fileOffset, int cmdOffset, int commandCount)
    {
      // The search starts at this file's index plus fileOffset, clamped at 0, and matches raw node
      // types against the enum value cast to uint.
      CLDProject FCLDProject = (CLDProject)CLDFile.Project;
      uint NodeType = (uint)commandType;
      int Findex = CLDFile.Index + fileOffset;
      if (Findex < 0)
        Findex = 0;
      // With fileOffset 0 the command offset is relative to this command, so Index 4 with
      // cmdOffset 1 starts at command 5; otherwise it is absolute in the first file, and later
      // files start at 0.
      if (fileOffset == 0)
        cmdOffset = Index + cmdOffset;
          
      for (int i = Findex; i < FCLDProject.FileCount; i++)
      {
        CLDFile FCLDFile = (CLDFile)FCLDProject.CLDFiles[i];
        // The upper bound CmdCount is exclusive, so every command up to the last one of each file
        // is examined.
        for (int j = cmdOffset; j < FCLDFile.CmdCount; j++)
        {
          int CmdNodeIndex = FCLDFile.InpCLDFile.StartCommandNodeIndex + j;
          if (FCLDFile.InpCLDFile.get_NodeRec(CmdNodeIndex).NodeType == NodeType)
            return FCLDFile[j];
          else
          {
            // Each non-matching command uses up one unit, so with commandCount 3 the search gives
            // up at the third non-match, while Int32.MaxValue leaves it effectively unbounded.
            commandCount--;
            if (commandCount == 0)
              return null;
          }
        }
        cmdOffset = 0;
      }        
      return null;
    }
    public ICLDCommand FindNextCommandOfProject(CLDCmdType commandType, int offset, int commandCount)
    {
      return FindNextCommandOfProject(commandType, 0, offset, commandCount);
    }
    public ICLDCommand FindNextCommandOfProject(CLDCmdType commandType, int offset)
    {
      return FindNextCommandOfProject(commandType, offset, Int32.MaxValue);
    }
    public ICLDCommand FindNextCommandOfProject(CLDCmdType commandType)
    {
      return FindNextCommandOfProject(commandType, 1, Int32.MaxValue);
    }

    private INamedProperty GetCommandProperties()
    {
      // A fresh property node is built on every call; it is null without a node or when the entity
      // reports no parameter node.
      if (fCmd.NodeIndex >= 0)
      {
        TInpCLDParamPointer Param = fCmd.Entity.GetComplexParamsOfCommand(fCmd.CLDFile, fCmd.NodeIndex);        
        if (Param.CLDFile != null && Param.NodeIndex >= 0)
          return CLDNodeProperty.Create(Param.CLDFile, Param.NodeIndex, Param.VirtualNodeIndex, Param.Entity);
      }
      return null;
    }

    public INamedProperty FindChild(string Name)
    {
      INamedProperty CommandProperties = GetCommandProperties();
      if (CommandProperties == null)
        return null;  
      // Children are chained by passing the previous one, starting from null.
      INamedProperty Param = CommandProperties.GetNextChild(null);
      while (Param != null)
      {
        if (STDef.SameText(Param.Name, Name))
          return Param;
        Param = CommandProperties.GetNextChild(Param);
      }
      return null;
    }
    public INamedProperty GetNextChild(INamedProperty ChildParam)
    {
      INamedProperty CommandProperties = GetCommandProperties();
      if (CommandProperties == null)
        return null;
      return CommandProperties.GetNextChild(ChildParam);
    }

    /// <summary>
    /// A command is the root of its own property tree.
    /// </summary>
    public INamedProperty Parent { get => null; }

    public string Name { get => fCmd.Entity.TypeName; }
    public NamedParamType SimpleType
    {
      get
      {
        return NamedParamType.None;
      }
    }
    /// <summary>
    /// A command has no scalar value: getters return defaults and setters discard their input.
    /// </summary>
    public string ValueAsString { get => ""; set {} }
    public double ValueAsDouble { get => 0.0; set{} }
    public int ValueAsInteger { get => 0; set{} }
    public bool ValueAsBoolean { get => false; set{} }

    /// <summary>
    /// Paths resolve from this command through NamedPropIterator; the typed indexers fall back to
    /// empty, 0, 0.0 or false, and their setters do nothing.
    /// </summary>
    INamedProperty INamedPropertyIndexer.this[string PName] { get => NamedPropIterator.FindNode(PName, this); }
    INamedPropertiesCollection IArrayNamedPropertyIndexer.this[string PName]
    {
      get
      {
        return NamedPropIterator.FindNode(PName, this) as INamedPropertiesCollection;
      }
    }
    string IStringNamedPropertyIndexer.this[string PName] { get { return NamedPropIterator.FindNode(PName, this)?.ValueAsString ?? ""; } set { } }
    int IIntegerNamedPropertyIndexer.this[string PName] { get { return NamedPropIterator.FindNode(PName, this)?.ValueAsInteger ?? 0; } set {} }
    double IFloatNamedPropertyIndexer.this[string PName] { get { return NamedPropIterator.FindNode(PName, this)?.ValueAsDouble ?? 0.0; } set {} }
    bool IBooleanNamedPropertyIndexer.this[string PName] { get { return NamedPropIterator.FindNode(PName, this)?.ValueAsBoolean ?? false; } set { } }

    /// <summary>
    /// Each accessor returns this command seen through one indexer interface, so callers can write
    /// Str[name] without casting.
    /// </summary>
    public INamedPropertyIndexer Ptr { get => this; }
    public IArrayNamedPropertyIndexer Arr { get => this; }
    public IStringNamedPropertyIndexer Str { get => this; }
    public IIntegerNamedPropertyIndexer Int { get => this; }
    public IFloatNamedPropertyIndexer Flt { get => this; }
    public IBooleanNamedPropertyIndexer Bol { get => this; }
  }
}
