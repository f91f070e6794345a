/*
 * Base type for one axis entry of an axes-brake command, plus an enumerator that walks the
 * command's axes. The base reports IntID 0, an empty ID and brake off; the members are virtual, so
 * derived types supply the real values. The Is* checks compare ID against fixed axis identifier
 * strings through STDef.SameText, and the implicit bool conversion lets an entry be tested
 * directly for its on state.
 */
using System;
using System.Collections.Generic;
using PritaRex.STDefLib;

namespace PritaRex.SCPostprocessor
{
    public class CLDAxisBrake
    {
        public virtual int IntID { get { return 0; } }
        public virtual String ID { get { return ""; } }

        public virtual bool StateIsOn { get { return false; } }

        /// <summary>
        /// StateIsOn is read without a null check, so converting a null entry throws
        /// NullReferenceException.
        /// </summary>
        public static implicit operator bool(CLDAxisBrake ax)
        {
            return ax.StateIsOn;
        }

        public bool IsX { get { return STDef.SameText(ID, "AxisXPos"); } }
        public bool IsY { get { return STDef.SameText(ID, "AxisYPos"); } }
        public bool IsZ { get { return STDef.SameText(ID, "AxisZPos"); } }
        public bool IsA { get { return STDef.SameText(ID, "AxisAPos"); } }
        public bool IsB { get { return STDef.SameText(ID, "AxisBPos"); } }
        public bool IsC { get { return STDef.SameText(ID, "AxisCPos"); } }
        public bool IsC1 { get { return STDef.SameText(ID, "AxisC1Pos"); } }
        public bool IsC2 { get { return STDef.SameText(ID, "AxisC2Pos"); } }
        public bool IsA1 { get { return STDef.SameText(ID, "AxisA1Pos"); } }
        public bool IsA2 { get { return STDef.SameText(ID, "AxisA2Pos"); } }
        public bool IsA3 { get { return STDef.SameText(ID, "AxisA3Pos"); } }
        public bool IsA4 { get { return STDef.SameText(ID, "AxisA4Pos"); } }
        public bool IsA5 { get { return STDef.SameText(ID, "AxisA5Pos"); } }
        public bool IsA6 { get { return STDef.SameText(ID, "AxisA6Pos"); } }
        public bool IsE1 { get { return STDef.SameText(ID, "ExtAxis1Pos"); } }
        public bool IsE2 { get { return STDef.SameText(ID, "ExtAxis2Pos"); } }
        public bool IsE3 { get { return STDef.SameText(ID, "ExtAxis3Pos"); } }
    }

    /// <summary>
    /// Zero-based walk over Cmd.Axis: position starts at -1, so the first MoveNext moves to 0 and
    /// returns false at once when AxesCount is 0.
    /// </summary>
    public class BrakeAxesEnumerator : System.Collections.IEnumerator
    {
        private ICLDAxesBrakeCommand fCmd;
        int position = -1;

        public BrakeAxesEnumerator(ICLDAxesBrakeCommand Cmd) 
        { 
            this.fCmd = Cmd;
        }

        public bool MoveNext() 
        {
            this.position++;
            return (position < fCmd.AxesCount);
        }

        public void Reset() 
        { 
            this.position = -1;
        }
        
        /// <summary>
        /// Throws before the first MoveNext, after the last one, and after Reset; AxesCount is
        /// re-read on each call.
        /// </summary>
        object System.Collections.IEnumerator.Current
        {
            get
            {
                if ((position < 0) || (position >= fCmd.AxesCount))
                    throw new InvalidOperationException();
                return fCmd.Axis[position];
            }
        }
    }
}
