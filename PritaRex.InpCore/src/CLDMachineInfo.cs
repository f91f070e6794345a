/*
 * Wraps the project's CAM machine description so that its axes can be looked up by position or by
 * ID, or enumerated, and finds the Equipment parameter of the machine configuration.
 * CLDMachineInfo reads the machine once when it is constructed and builds one CLDMachineAxisInfo
 * per axis. Each axis object stores only its owner and index, and reads its values through the
 * owner's ICAMMachineInfo. The enumerator and both indexers return objects from that same array,
 * while Equipment scans the first CLD file again on each read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PritaRex.STDefLib;
using PritaRex.SCPostprocessor;
using PritaRex.STInpCLDataCommands;
using PritaRex.STInpCLDataInterface;

namespace PritaRex.InpCore
{
  /// <summary>
  /// Holds no axis data of its own: every property calls the owner's ICAMMachineInfo getter with
  /// this index each time it is read.
  /// </summary>
  public class CLDMachineAxisInfo : ICLDMachineAxisInfo
  {
    CLDMachineInfo fMachine;
    int fAxisIndex;

    public CLDMachineAxisInfo(CLDMachineInfo machine, int axisIndex)
    {
      fMachine = machine;
      fAxisIndex = axisIndex;
    }


    public int Index => fAxisIndex;

		public string AxisID => fMachine.MachineInfo.get_AxisID(fAxisIndex);

    public string Address => fMachine.MachineInfo.get_AxisAddress(fAxisIndex);
    
    public bool IsRotary => fMachine.MachineInfo.get_AxisIsRotary(fAxisIndex);

		public bool Enabled => fMachine.MachineInfo.get_AxisEnabled(fAxisIndex);

	}


  /// <summary>
  /// Position starts at -1, so the first MoveNext moves to axis 0; with three axes MoveNext returns
  /// true for 0, 1 and 2, then false at 3.
  /// </summary>
  public class MachineAxesEnumerator : IEnumerator
  {
    CLDMachineInfo fMachine;
    int position = -1;

    public MachineAxesEnumerator(CLDMachineInfo machine)
    {
      fMachine = machine;
    }

    public bool MoveNext()
    {
      position++;
      return (position < fMachine.AxesCount);
    }

    public void Reset()
    {
      position = -1;
    }

    object IEnumerator.Current
    {
      get
      {
        // Reading Current before the first MoveNext, or after MoveNext has returned false, throws.
        if (position < 0 || position >= fMachine.AxesCount)
          throw new InvalidOperationException();

        return fMachine.Axes[position];
      }
    }

  } // MachineAxesEnumerator


  public class CLDMachineInfo : ICLDMachineInfo, ICLDMachineAxesIndexer, IEnumerable
  {
    CLDProject fProject; 
    ICAMMachineInfo fMachine;
    CLDMachineAxisInfo[] fAxes;

    /// <summary>
    /// The axis array length comes from the machine's AxesCount at this moment, and one wrapper is
    /// created per index.
    /// </summary>
    public CLDMachineInfo(CLDProject project)
    {
      fProject = project;
      fMachine = fProject.CAMProjectInfo.Machine;
      fAxes = new CLDMachineAxisInfo[fMachine.AxesCount];
      for (int i = 0; i < fMachine.AxesCount; i++)
      {
        fAxes[i] = new CLDMachineAxisInfo(this, i);
      }
    }

		public ICAMMachineInfo MachineInfo => fMachine;

		public string MachineID => fMachine.MachineID;

    public string MachineName => fMachine.MachineName;

		public string Group => fMachine.Group;

		public int AxesCount => fMachine.AxesCount;

    /// <summary>
    /// Returns this same object, so Axes[i] and Axes["id"] go to the explicit indexers below.
    /// </summary>
    public ICLDMachineAxesIndexer Axes => this;

    /// <summary>
    /// Linear search in axis order using SameText; the first match wins, so duplicate IDs resolve
    /// to the lower index, and no match gives -1.
    /// </summary>
    public int IndexOfAxis(string axisID)
    {
      for (int i = 0; i < fAxes.Length; i++)
      {
        if (fAxes[i].AxisID.SameText(axisID)) return i;
      }
      return -1;
    }

		/// <summary>
		/// An out-of-range index throws from the array access instead of returning null.
		/// </summary>
		ICLDMachineAxisInfo ICLDMachineAxesIndexer.this[int index] => fAxes[index];

		ICLDMachineAxisInfo ICLDMachineAxesIndexer.this[string axisID]
		{
			get
			{
				int index = IndexOfAxis(axisID);
				if (index >= 0) return fAxes[index];
				return null;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new MachineAxesEnumerator(this);
		}

		/// <summary>
		/// Only the first file of the input CLD project is examined, and only when it is a
		/// machine-configuration file; otherwise the result is null.
		/// </summary>
		private INamedProperty GetEquipmentProperties()
		{
			INamedProperty result = null;
			if (fProject.InpCLDProject.FileCount > 0)
			{
				IInpCLDFile cldFile = fProject.InpCLDProject.get_Files(0);
				if ((cldFile != null) && (cldFile.FileType == TST_InpCLDFileType.CLD_FILE_INFO_TYPE_MACHCONFIG))
				{
					TInpCLDParamPointer pointer;
					pointer.CLDFile = cldFile;
					pointer.NodeIndex = 0;                                                                        
					pointer.VirtualNodeIndex = -1;
					pointer.Entity = null;
					
					// Nodes are walked from index 0 through get_NextIndex until a negative index
					// ends the chain; nodes that are not parameter entities are skipped, and the
					// walk stops at the first parameter named Equipment.
					while (pointer.NodeIndex >= 0) 
					{
						if (cldFile.get_NodeEntity(pointer.NodeIndex) is IInpCLDParameterEntity item) 
						{
							// Определяем имя параметра. 
							string paramName = item.GetParameterName(pointer);
							if (paramName.SameText("Equipment"))
							{
								result = CLDNodeProperty.Create(cldFile, pointer.NodeIndex, pointer.VirtualNodeIndex, item);
								break;
							}
						}
						
						pointer.NodeIndex = cldFile.get_NextIndex(pointer.NodeIndex);
					} // while
				}
				
				return result;
			}
			
			return result;
		}

    /// <summary>
    /// Not cached: each read repeats the scan and returns a new property object or null.
    /// </summary>
    public INamedProperty Equipment => GetEquipmentProperties();
  }
}
