/*
 * Keeps the state of one CLD project session: the input project and its file name, the translator,
 * the breakpoints, and the current file and command position. The CLDProject wrapper is built on
 * first access from Project and whatever CLDTranslator holds at that moment, so the translator
 * must be assigned before DotNetProjectWrapper is first read. Breakpoints are keys in a
 * ConcurrentDictionary used as a set; HasBreakpointAtCurrentPos tests CurrentFile and CurrentCmd
 * against it.
 */
using System;
using System.Collections.Generic;
using PritaRex.STInpCLDataInterface;
using PritaRex.SCPostprocessor;
using System.Collections.Concurrent;

namespace PritaRex.InpCore
{
  class TelbeRaCLDProjectContext
	{
		ConcurrentDictionary<CLDataBreakpoint, bool> fBreakpoints;

    public TelbeRaCLDProjectContext(IInpCLDProject Project, String FileName)
    {
      this.Project = Project;
      this.FileName = FileName;
      fBreakpoints = new ConcurrentDictionary<CLDataBreakpoint, bool>();
    }

    ~TelbeRaCLDProjectContext()
    {
      fDotNetProjectWrapper = null;
    }

    public IInpCLDProject Project { get; }

    private CLDProject fDotNetProjectWrapper;
    
    public CLDProject DotNetProjectWrapper 
    {
      get
      {
        if (fDotNetProjectWrapper == null)
        {
					fDotNetProjectWrapper = new CLDProject(Project, CLDTranslator);
        }

        return fDotNetProjectWrapper;
      }
    }

    public string FileName { get; }

    public ICLDTranslator CLDTranslator { get; set; }

    public void AddBreakpoint(int cldFile, int cldCommand)
    {
      CLDataBreakpoint breakpoint;
      breakpoint.cldFile = cldFile;
      breakpoint.cldCommand = cldCommand;
      // A duplicate breakpoint is ignored by TryAdd; only the keys are consulted, and the bool
      // value is never read.
      fBreakpoints.TryAdd(breakpoint, false);
    }

    public void DeleteBreakpoint(int cldFile, int cldCommand)
    {
      CLDataBreakpoint breakpoint;
      breakpoint.cldFile = cldFile;
      breakpoint.cldCommand = cldCommand;
      // Deleting a breakpoint that is not present has no effect.
      fBreakpoints.TryRemove(breakpoint, out bool removed);
    }

    public void ClearBreakpoints()
    {
      fBreakpoints.Clear();
    }

    private bool HasBreakpointAt(int cldFile, int cldCommand)
    {
      CLDataBreakpoint breakpoint;
      breakpoint.cldFile = cldFile;
      breakpoint.cldCommand = cldCommand;
      return fBreakpoints.ContainsKey(breakpoint);
    }

    public bool HasBreakpointAtCurrentPos()
    {
      return HasBreakpointAt(CurrentFile, CurrentCmd);
    }

    public int CurrentFile { get; set; }
    public int CurrentCmd { get; set; }
  } // TelbeRaCLDProjectContext
}
