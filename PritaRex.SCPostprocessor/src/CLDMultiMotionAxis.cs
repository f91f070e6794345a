/*
 * Base type for one axis value in a multi-axis motion command, plus an enumerator over the axes of
 * an ICLDMultiAxisArray. The virtual members default to IntID 0, an empty ID and position 0, so
 * derived types provide the real data. The Is* checks match ID against fixed axis identifier
 * strings via STDef.SameText, and the implicit double conversion lets an entry be used directly as
 * its axis value.
 */
using System;
using System.Collections.Generic;
using PritaRex.STDefLib;

namespace PritaRex.SCPostprocessor
{
    public class CLDMultiMotionAxis
    {
        public virtual int IntID { get { return 0; } }
        public virtual String ID { get { return ""; } }

        /// <summary>
        /// 0.0f is a float literal widened to double, so the default is exactly 0.
        /// </summary>
        public virtual double Value{ get { return 0.0f; } }

        /// <summary>
        /// Reads Value without a null check, so converting a null entry throws
        /// NullReferenceException.
        /// </summary>
        public static implicit operator double(CLDMultiMotionAxis ax)
        {
            return ax.Value;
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
    /// Same zero-based protocol as BrakeAxesEnumerator: MoveNext advances first and then compares
    /// against AxesCount, so an empty command yields nothing.
    /// </summary>
    public class MultiMotionAxesEnumerator : System.Collections.IEnumerator
    {
        private ICLDMultiAxisArray fCmd;
        int position = -1;

        public MultiMotionAxesEnumerator(ICLDMultiAxisArray Cmd) 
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
        /// Valid only between a MoveNext that returned true and the next MoveNext or Reset;
        /// otherwise throws InvalidOperationException.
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
