using PritaRex.SCPostprocessor;

namespace PritaRex.InpCore
{
  /// <summary>
  /// Comment; its text is the command's string payload. A text starting with "@" names the tool
  /// (as CLDMachiningTool looks for it), and the first other comment of an operation file names
  /// the operation (as CLDTechOperation takes it).
  /// </summary>
  public class CLDCommentCommand : CLDCommand, ICLDCommentCommand
  {
    public CLDCommentCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    public string Text { get => CLDataS; }

    public string UpperCaseText { get => Text.ToUpper(); }

    public bool IsToolName { get => Text.StartsWith("@"); }

    public bool IsOperationName
    {
      get
      {
        if (IsToolName || fFile.FileType != CLDFileType.TechOperation)
          return false;
        return fFile.IndexOfCmd(CLDCmdType.Comment, 0, fFile.CmdCount - 1) == Index;
      }
    }
  }
}
