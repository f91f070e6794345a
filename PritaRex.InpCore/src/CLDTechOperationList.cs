/*
 * Wraps each technological-operation file of a CLD project in an operation object and keeps these
 * objects in project file order. The list's constructor walks the project's files once and creates
 * an operation for every file of type TechOperation, storing that file's project index. Each
 * operation looks up its CLD file through the owning list's project on every access. It finds key
 * commands lazily by scanning the start of that file and caches each command it finds: tech info,
 * comment, active spindle, workpiece and local coordinate systems, and plane. Moving to the
 * previous or next operation goes back through the owner list's position lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using STDef=PritaRex.STDefLib.STDef;
using PritaRex.SCPostprocessor;
using PritaRex.STInpCLDataCommands;


namespace PritaRex.InpCore
{
  public class CLDTechOperation : ICLDTechOperation
  {

    /// <summary>
    /// Owner list, used both to reach the project and to find neighbouring operations.
    /// </summary>
    private CLDTechOperationList fOwner;
    /// <summary>
    /// Index into the project's file list, not the position in the operation list.
    /// </summary>
    private int fFileIndex;
		private ICLDCommentCommand fCommentCmd;
    private ICLDPPFunCommand fPPFunCmd;
    private CLDMachiningTool fTool;
    private ICLDSpindleCommand fSpindleCmd;
    private ICLDOriginCommand fWCSCmd;
    private ICLDOriginCommand fLCSCmd;
    private ICLDPlaneCommand fPlaneCmd;

		public CLDTechOperation(CLDTechOperationList owner, int fileIndex)
    {
      fOwner = owner;
      fFileIndex = fileIndex;
    }

    public int FileIndex => fFileIndex;

    public ICLDPPFunCommand GetPPFunCmd()
    {
      // Only a found command is cached; when none exists, every call rescans the file.
      if (fPPFunCmd == null)
      {
        var cldFile = CLDFile;
        for (int i = 0; i < cldFile.CmdCount; i++)
        {
          ICLDCommand cmd = cldFile.Cmd[i];
          if (cmd.CmdType == CLDCmdType.PPFun)
          {
            var ppFunCmd = cmd as ICLDPPFunCommand;
            // Of the PPFun commands, only one whose second CLD element equals WTechInfo is taken
            // as the tech-info command.
            if (ppFunCmd.CLD[1] == CLDConst.WTechInfo)
            {
              fPPFunCmd = ppFunCmd;
              break;
            }
          }
          // The check runs after index i has been examined, so at most 102 commands (indices 0 to
          // 101) are searched.
          if (i > 100) break;
        }
      }
      return fPPFunCmd;
    }

    public ICLDPPFunCommand PPFunCommand => GetPPFunCmd();

    public ICLDCommentCommand GetCommentCommand()
		{
			if (fCommentCmd == null)
			{
				var cldFile = CLDFile;
				
				for (int i=0; i < cldFile.CmdCount; i++)
				{
					ICLDCommand cmd = cldFile.Cmd[i];
					
					if (cmd.CmdType == CLDCmdType.Comment)
					{
						fCommentCmd = cmd as ICLDCommentCommand;
						break;
					}
					// Same limit as the tech-info search: indices 0 to 101; the first Comment
					// command found is used.
					if (i > 100) break;
				}
			}
			return fCommentCmd;
		}

		public String Comment
		{
			get
			{
				// Yields an empty string, not null, when the file has no comment command within
				// the scanned range.
				String comment = "";
				ICLDCommentCommand cmdComment = GetCommentCommand();
				if (cmdComment != null)
				{
					comment = cmdComment.Text;
				}
				return comment; 
			}
		}

		/// <summary>
		/// Empty when there is no tech-info command or the property has no name.
		/// </summary>
		public string TypeName => Props?.Name ?? "";

    public INamedProperty Props
    {
      get
      {
        INamedProperty result = null;
        var cmdPPFun = GetPPFunCmd();
        if (cmdPPFun != null)
        {
          result = cmdPPFun.Ptr["PPFun(TechInfo).Operation(0)"];
        }
        return result;
      }
    }

    /// <summary>
    /// Resolved again on each call rather than stored, so it always reflects the project's current
    /// file list at that index.
    /// </summary>
    public ICLDFile CLDFile => fOwner.Project.CLDFiles[fFileIndex];

		public bool Enabled
    {
      get
      {
        // Defaults to enabled when no tech-info command is found.
        bool result = true;
        var cmdPPFun = GetPPFunCmd();
        if (cmdPPFun != null)
        {
          result = cmdPPFun.Bol["PPFun(TechInfo).Enabled"];
        }
        return result;
      }
    }

    public string WorkpieceConnectorID
    {
      get
      {
        string result = "";
        var cmdPPFun = GetPPFunCmd();
        if (cmdPPFun != null)
        {
          result = cmdPPFun.Str["PPFun(TechInfo).Workpiece.HolderID"];
        }
        return result;
      }
    }

    public int ToolConnectorIndex
    {
      get
      {
        // Falls back to 0 when there is no tech-info command.
        int result = 0;
        var cmdPPFun = GetPPFunCmd();
        if (cmdPPFun != null)
        {
          result = cmdPPFun.Int["PPFun(TechInfo).Tool.HolderID"];
        }
        return result;
      }
    }

    public string ToolRevolverID
    {
      get
      {
        string result = "";
        var cmdPPFun = GetPPFunCmd();
        if (cmdPPFun != null)
        {
          result = cmdPPFun.Str["PPFun(TechInfo).Tool.RevolverID"];
        }
        return result;
      }
    }

    public ICLDMachiningTool Tool
    {
      get
      {
        if (fTool == null)
        {
          // Created on first access and reused afterwards; it receives this operation so it can
          // read the operation's commands.
          fTool = new CLDMachiningTool(this);
        }
        return fTool;
      }
    }

		public ICLDSpindleCommand SpindleCommand
		{
			get
			{
				if (fSpindleCmd == null)
				{
					var cldFile = CLDFile;
				
					for (int i=0; i < cldFile.CmdCount; i++)
					{
						ICLDCommand cmd = cldFile.Cmd[i];
						if (cmd.CmdType == CLDCmdType.SpindleControl)
						{
              // A spindle command that switches the spindle off is skipped, so only one that turns
              // it on can be returned.
              if (cmd is ICLDSpindleCommand spindleCmd && spindleCmd.IsOn)
							{
								fSpindleCmd = spindleCmd;
								break;
							}
						}
						// The limit is checked after each examined command, so indices 0 to 501
						// are searched.
						if (i > 500) break;
					}
				}
				return fSpindleCmd;
			}
		}

    public ICLDOriginCommand WorkpieceCSCommand
    {
      get
      {
        if (fWCSCmd == null)
        {
          var cldFile = CLDFile;

          for (int i = 0; i < cldFile.CmdCount; i++)
          {
            ICLDCommand cmd = cldFile.Cmd[i];
            if (cmd.CmdType == CLDCmdType.Origin)
            {
              if (cmd is ICLDOriginCommand originCmd && originCmd.IsWorkpieceCS)
              {
                fWCSCmd = originCmd;
                break;
              }
            }
            if (i > 500) break;
          }
        }
        return fWCSCmd;
      }
    }

    public ICLDOriginCommand LocalCSCommand
    {
      get
      {
        if (fLCSCmd == null)
        {
          var cldFile = CLDFile;

          // Unlike the other searches, this loop has no count limit and can scan the whole file.
          for (int i = 0; i < cldFile.CmdCount; i++)
          {
            ICLDCommand cmd = cldFile.Cmd[i];
            if (cmd.CmdType == CLDCmdType.Origin)
            {
              if (cmd is ICLDOriginCommand originCmd && originCmd.IsLocalCS)
              {
                fLCSCmd = originCmd;
                break;
              }
            }
          }
        }
        return fLCSCmd;
      }
    }

    public ICLDPlaneCommand PlaneCommand
    {
      get
      {
        if (fPlaneCmd == null)
        {
          var cldFile = CLDFile;

          for (int i = 0; i < cldFile.CmdCount; i++)
          {
            ICLDCommand cmd = cldFile.Cmd[i];
            if (cmd.CmdType == CLDCmdType.Plane)
            {
              fPlaneCmd = cmd as ICLDPlaneCommand;
              break;
            }
            if (i > 500)
            {
              break;
            }
          }
        }
        return fPlaneCmd;
      }
    }


    public ICLDTechOperation NextOp
    {
      get
      {
        ICLDTechOperation result = null;
        int idx = fOwner.IndexOfOp(this);
        // For example, with three operations, the last one has idx 2, and 3 < 3 fails, so the
        // result is null.
        if ((idx + 1) < fOwner.Count)
        {
          result = fOwner.GetOpByIndex(idx + 1);
        }
        return result;
      }
    }

    public ICLDTechOperation PrevOp
    {
      get
      {
        ICLDTechOperation result = null;
        int idx = fOwner.IndexOfOp(this);
        if (idx > 0)
        {
          result = fOwner.GetOpByIndex(idx - 1);
        }
        return result;
      }
    }

  }




  public class CLDTechOperationList : ICLDTechOperationList
  {
    CLDProject fProject;
    List<CLDTechOperation> fOperations; 

    public CLDTechOperationList(CLDProject project)
    {
      fProject = project;

      // Example: for project files [TechOperation, other, TechOperation], the list holds two
      // operations with FileIndex 0 and 2.
      fOperations = new List<CLDTechOperation>(){ };

      for (int i = 0; i < fProject.FileCount; i++)
      {
        if (fProject[i].FileType == CLDFileType.TechOperation)
        {
          CLDTechOperation item = new CLDTechOperation(this, i);
          fOperations.Add(item);
        }
      }
    }


    /// <summary>
    /// Indexes the list directly, so an out-of-range index throws, whereas the public indexer
    /// returns null.
    /// </summary>
    public CLDTechOperation GetOpByIndex(int index)
    {
      return fOperations[index];
    }

    /// <summary>
    /// Linear search by reference; returns -1 when the operation is not in this list.
    /// </summary>
    public int IndexOfOp(CLDTechOperation op)
    {
      return fOperations.IndexOf(op);
    }


    public CLDProject Project => fProject;

    /// <summary>
    /// Linear search over the operations; returns null when no operation wraps that project file.
    /// </summary>
    public ICLDTechOperation GetOperationByFileIndex(int cldFileIndex)
    {
      for (int i = 0; i < fOperations.Count; i++)
      {
        CLDTechOperation item = GetOpByIndex(i);
        if (item.FileIndex == cldFileIndex)
        {
          return item;
        }
      }
      return null;
    }

    public int Count => fOperations.Count;

    public ICLDTechOperation this[int index]
    {
      get
      {
        // Out-of-range indices return null rather than throwing.
        if ((index < 0) || (index >= fOperations.Count)) return null;
        return fOperations[index];
      }
    }
  }
}
