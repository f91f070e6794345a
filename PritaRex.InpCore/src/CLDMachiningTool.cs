/*
 * Describes the cutting tool of one technological operation by reading that operation's CLD
 * commands. The identifier comes from the operation's PPFun command. The caption comes from the
 * first comment that begins with '@'. The number comes from the first LoadTool command, or failing
 * that from the identifier. The comment and LoadTool lookups are cached only once found, and each
 * scans a bounded run of commands from the start of the operation's file.
 */
using System;

using PritaRex.STDefLib;
using PritaRex.SCPostprocessor;
using PritaRex.SCProject.STLogging;
using PritaRex.STInpCLDataInterface;
using PritaRex.STInpCLDataCommands;
using PritaRex.STInpCoreUI;

namespace PritaRex.InpCore
{
    public class CLDMachiningTool : ICLDMachiningTool
    {
        /// <summary>
        /// Owning operation; every property reads its CLD file or its neighbouring operations
        /// through it.
        /// </summary>
        private CLDTechOperation fOp;
        public CLDMachiningTool(CLDTechOperation operation)
        {
            fOp = operation;
        }

        /// <summary>
        /// Внутренний идентификатор (ID) инструмента, который формируется на базе его наименования.
        /// </summary>
        public string ID
        {
            get
            {
                string res = "";
                // Yields "" when the operation has no PPFun command, otherwise the value stored
                // under the "PPFun(TechInfo).Tool.ID" key.
                ICLDPPFunCommand ppFunCmd = fOp.GetPPFunCmd();
                if (ppFunCmd != null)
                {
                    res = ppFunCmd.Str["PPFun(TechInfo).Tool.ID"];
                }

                return res;
            }
        }

        private ICLDCommentCommand fToolCommentCmd;
        public ICLDCommentCommand GetToolCommentCmd()
        {
            // A miss leaves the field null, so an operation without a tool comment rescans on
            // every call.
            if (fToolCommentCmd == null)
            {
                ICLDFile fl = fOp.CLDFile;
                for (int i = 0; i < fl.CmdCount; i++)
                {
                    ICLDCommand cld = fl.Cmd[i];
                    if (cld.CmdType == CLDCmdType.Comment)
                    {
                        ICLDCommentCommand comment_cmd = cld as ICLDCommentCommand;
                        // The match is tested on CLDataS, while Caption strips the '@' from Text.
                        if (comment_cmd.CLDataS.StartsWith("@"))
                        {
                            fToolCommentCmd = comment_cmd;
                            break;
                        }
                    }

                    // Checked after the current command, so at most indices 0..101 (102 commands)
                    // are examined.
                    if (i > 100) break;
                }
            }

            return fToolCommentCmd;
        }

        /// <summary>
        /// Наименование инструмента.
        /// </summary>
        public string Caption
        {
            get
            {
                string s = "";

                ICLDCommentCommand comment_cmd = GetToolCommentCmd();
                if (comment_cmd != null)
                {
                    s = comment_cmd.Text;
                    // For example, Text "@Drill 8" becomes "Drill 8"; text without a leading '@'
                    // is returned unchanged.
                    if (s.StartsWith("@")) s = s.Substring(1);  //Обрезать '@'
                }

                return s;
            }
        }

        /// <summary>
        /// Номер инструмента.
        /// </summary>
        public int Number
        {
            get
            {
                int res = 0;

                // A LoadTool command takes precedence; ID is consulted only when none is found in
                // the scanned range.
                ICLDLoadToolCommand loadToolCmd = this.Command;
                if (loadToolCmd != null)
                {
                    res = loadToolCmd.Number;
                }
                else
                {
                    // res enters TryStrToInt as 0, the value returned when neither source yields a
                    // number.
                    ID.TryStrToInt(ref res);
                }

                return res;
            }
        }

        private ICLDLoadToolCommand fToolCmd;
        public ICLDLoadToolCommand Command
        {
            get
            {
                // Cached only when found; a miss repeats the scan on the next access.
                if (fToolCmd == null)
                {
                    ICLDFile fl = fOp.CLDFile;
                    for (int i = 0; i < fl.CmdCount; i++)
                    {
                        ICLDCommand cld = fl.Cmd[i];
                        if (cld.CmdType == CLDCmdType.LoadTool)
                        {
                            fToolCmd = cld as ICLDLoadToolCommand;
                            break;
                        }

                        // Limits the scan to indices 0..201, so a LoadTool command further into
                        // the file is not found.
                        if (i > 200) break;
                    }
                }
                return fToolCmd;
            }
        }

        public ICLDMachiningTool PrevTool
        {
            get
            {
                ICLDMachiningTool res = null;
                // Null at the first operation, where there is no previous one.
                ICLDTechOperation prevOp = fOp.PrevOp;
                if (prevOp != null)
                {
                    res = prevOp.Tool;
                }
                return res;
            }
        }

        public ICLDMachiningTool NextTool
        {
            get
            {
                ICLDMachiningTool res = null;
                // Null at the last operation, where there is no next one.
                ICLDTechOperation nextOp = fOp.NextOp;
                if (nextOp != null)
                {
                    res = nextOp.Tool;
                }
                return res;
            }
        }
    }
}
