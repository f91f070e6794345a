/*
 * Wraps an input CL data file and maps zero-based command indices onto its node records, with
 * command i at node StartCommandNodeIndex + i. The indexer and FindCommand build command objects
 * through CLDCommandFactory, while the IndexOf methods scan raw node types and return relative
 * indices.
 */
using System;

using PritaRex.STInpCLDataInterface;
using PritaRex.STCustomPropTypes;
using PritaRex.STDefLib;
using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  public class CLDFile : ICLDFile, ICLDFileCmdIndexer
  {
    private IInpCLDFile                 fInpCLDFile;
    private CLDProject                  fProject;
    public CLDFile(IInpCLDFile AnInpCLDFile, CLDProject project)
    {
      fInpCLDFile = AnInpCLDFile;
      fProject = project;
    }

    public IInpCLDFile InpCLDFile { get => fInpCLDFile; }

    /// <summary>
    /// A start of 3 and an end of 7 give 5 commands; a negative start means the file has none.
    /// </summary>
    public int CmdCount
    {
      get
      {
        if (fInpCLDFile.StartCommandNodeIndex >= 0)
          return (fInpCLDFile.EndCommandNodeIndex - fInpCLDFile.StartCommandNodeIndex + 1);
        return 0;
      }

    }
    /// <summary>
    /// Each access creates a new command object; out-of-range indices give null.
    /// </summary>
    public ICLDCommand this[int Index]
    {
      get
      {
        if (Index >= 0 && Index < CmdCount)
          return CLDCommandFactory.CreateCommand(this, Index + fInpCLDFile.StartCommandNodeIndex);
        return null;
      }
    }
    ICLDCommand ICLDFileCmdIndexer.this[int Index] { get => this[Index]; }

    /// <summary>
    /// Cmd exposes the same indexer through ICLDFileCmdIndexer.
    /// </summary>
    public PritaRex.SCPostprocessor.ICLDFileCmdIndexer Cmd { get => this; }

    public CLDCmdType GetCommandType(int Index)
    {
      int NodeIndex = Index + fInpCLDFile.StartCommandNodeIndex;
      // Out-of-range indices give CLDCmdType.Unknown instead of throwing.
      if (NodeIndex >= fInpCLDFile.StartCommandNodeIndex && NodeIndex <= fInpCLDFile.EndCommandNodeIndex)
        return CLDConst.CodeToCLDCmdType(fInpCLDFile.get_NodeRec(NodeIndex).NodeType);
      return CLDCmdType.Unknown;
    }
    /// <summary>
    /// SearchTo is inclusive; the result is a command index relative to the start, or -1.
    /// </summary>
    public int IndexOfCmd(CLDCmdType CommandType, int SearchFrom, int SearchTo)
    {
      uint NodeType = CLDConst.CLDCmdTypeToCode(CommandType);
      for (int i = SearchFrom + fInpCLDFile.StartCommandNodeIndex; i <= SearchTo + fInpCLDFile.StartCommandNodeIndex; i++)
        if (fInpCLDFile.get_NodeRec(i).NodeType == NodeType)
          return i - fInpCLDFile.StartCommandNodeIndex;
      return -1;
    }
    public int IndexOfCmdName(string CommandTypeName, int SearchFrom, int SearchTo)
    {
      // An unknown type name gives -1 without scanning.
      IInpCLDNodeEntity FEntity = fInpCLDFile.Shell.GetEntityOfName(CommandTypeName);
      if (FEntity != null)
        return IndexOfCmd(CLDConst.CodeToCLDCmdType(FEntity.NodeType), SearchFrom, SearchTo);
      return -1;
    }

    public ICLDCommand FindCommand(CLDCmdType commandType, int searchFrom, int searchTo)
    {
      // This combines IndexOfCmd and the indexer and returns null on no match; the two-argument
      // overload searches up to the last command.
      int index = IndexOfCmd(commandType, searchFrom, searchTo);
      if (index >= 0)
        return this[index];
      return null;
    }
    public ICLDCommand FindCommand(CLDCmdType commandType, int searchFrom)
    {
      return FindCommand(commandType, searchFrom, this.CmdCount - 1);
    }

    public string Caption { get => fInpCLDFile.Caption; }
    public string ID { get => fInpCLDFile.ID; }
    public CLDFileType FileType
    {
      get
      {
        switch (fInpCLDFile.FileType)
        {
          case TST_InpCLDFileType.fttMain:
            return CLDFileType.CAMProject;
          case TST_InpCLDFileType.fttSubprogram:
            return CLDFileType.NCSub;          
          case TST_InpCLDFileType.fttOperation:
            return CLDFileType.TechOperation;            
        }
        // File types with no mapping are reported as Unknown.
        return CLDFileType.Unknown;
      }
    }
    public ICLDProject Project { get => fProject; }
    public bool Enabled { get => fInpCLDFile.Enabled; }
    /// <summary>
    /// This is the file's position in the project's file list, which FindNextCommandOfProject uses
    /// as its starting point.
    /// </summary>
    public int Index { get => fInpCLDFile.Project.IndexOfFile(fInpCLDFile); }

  }
}
