/*
 * Read-only interfaces describing a machine and its axes. Both rely on default interface members:
 * ICLDMachineAxisInfo derives its Is* checks by comparing AxisID against fixed identifier strings
 * with STDef.SameText, and ICLDMachineInfo derives each Has*Axis flag by looking the identifier up
 * through the Axes indexer. Implementers supply only the plain members, and the derived properties
 * follow from AxisID and Axes.
 */
using System;

using PritaRex.STDefLib;

namespace PritaRex.SCPostprocessor
{
    public interface ICLDMachineAxisInfo
    {
        int Index { get; }
        string AxisID { get; }
        string Address { get; }
        bool IsRotary { get; }
        bool Enabled { get; }

        /// <summary>
        /// Default interface members are reachable only through an ICLDMachineAxisInfo reference,
        /// not through a variable typed as the implementing class.
        /// </summary>
        public bool IsX { get { return STDef.SameText(AxisID, "AxisXPos"); } }
        public bool IsY { get { return STDef.SameText(AxisID, "AxisYPos"); } }
        public bool IsZ { get { return STDef.SameText(AxisID, "AxisZPos"); } }
        public bool IsA { get { return STDef.SameText(AxisID, "AxisAPos"); } }
        public bool IsB { get { return STDef.SameText(AxisID, "AxisBPos"); } }
        public bool IsC { get { return STDef.SameText(AxisID, "AxisCPos"); } }
        public bool IsC1 { get { return STDef.SameText(AxisID, "AxisC1Pos"); } }
        public bool IsC2 { get { return STDef.SameText(AxisID, "AxisC2Pos"); } }
        public bool IsA1 { get { return STDef.SameText(AxisID, "AxisA1Pos"); } }
        public bool IsA2 { get { return STDef.SameText(AxisID, "AxisA2Pos"); } }
        public bool IsA3 { get { return STDef.SameText(AxisID, "AxisA3Pos"); } }
        public bool IsA4 { get { return STDef.SameText(AxisID, "AxisA4Pos"); } }
        public bool IsA5 { get { return STDef.SameText(AxisID, "AxisA5Pos"); } }
        public bool IsA6 { get { return STDef.SameText(AxisID, "AxisA6Pos"); } }
        public bool IsE1 { get { return STDef.SameText(AxisID, "ExtAxis1Pos"); } }
        public bool IsE2 { get { return STDef.SameText(AxisID, "ExtAxis2Pos"); } }
        public bool IsE3 { get { return STDef.SameText(AxisID, "ExtAxis3Pos"); } }
    }

    public interface ICLDMachineInfo
    {
        string MachineID { get; }
        string MachineName { get; }
        string Group { get; }
        int AxesCount { get; }
        ICLDMachineAxesIndexer Axes { get; }
        int IndexOfAxis(string axisID);

        INamedProperty Equipment { get; }

        /// <summary>
        /// Presence means only that the indexer returns non-null; these checks do not read the
        /// axis's Enabled flag.
        /// </summary>
        public bool HasXAxis { get { return Axes["AxisXPos"] != null; } }
        public bool HasYAxis { get { return Axes["AxisYPos"] != null; } }
        public bool HasZAxis { get { return Axes["AxisZPos"] != null; } }
        public bool HasAAxis { get { return Axes["AxisAPos"] != null; } }
        public bool HasBAxis { get { return Axes["AxisBPos"] != null; } }
        public bool HasCAxis { get { return Axes["AxisCPos"] != null; } }
        public bool HasC1Axis { get { return Axes["AxisC1Pos"] != null; } }
        public bool HasC2Axis { get { return Axes["AxisC2Pos"] != null; } }
        public bool HasA1Axis { get { return Axes["AxisA1Pos"] != null; } }
        public bool HasA2Axis { get { return Axes["AxisA2Pos"] != null; } }
        public bool HasA3Axis { get { return Axes["AxisA3Pos"] != null; } }
        public bool HasA4Axis { get { return Axes["AxisA4Pos"] != null; } }
        public bool HasA5Axis { get { return Axes["AxisA5Pos"] != null; } }
        public bool HasA6Axis { get { return Axes["AxisA6Pos"] != null; } }
        public bool HasE1Axis { get { return Axes["ExtAxis1Pos"] != null; } }
        public bool HasE2Axis { get { return Axes["ExtAxis2Pos"] != null; } }
        public bool HasE3Axis { get { return Axes["ExtAxis3Pos"] != null; } }
  }
}
