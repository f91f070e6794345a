/*
 * Value types and a growable list used for script input and output, with conversions to and from
 * the geometry types of PritaRex.VecMatrLib. InpArray grows on demand when indexed past its end,
 * the point types expose 1-based coordinate indexers, TInpComplexRotationConvention unpacks a
 * rotation convention and two flags from one byte, and InpNumber wraps a double with conversions
 * so script values mix with int and double.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using PritaRex.VecMatrLib;

namespace PritaRex.SCPostprocessor
{
    /// <summary>
    /// The new members hide List&lt;T&gt;'s indexer and Count, so growth happens only through an
    /// InpArray&lt;T&gt; reference; through List&lt;T&gt; or IList&lt;T&gt; the base members apply
    /// and out-of-range indexes throw.
    /// </summary>
    public class InpArray<T> : List<T>
    {
        /// <summary>
        /// Reading or writing past the end first grows the list: on an empty array, a[3] = x sets
        /// Count to 4, with slots 0 to 2 holding default(T). A negative index is not expanded and
        /// the base indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public new T this[int index]
        {
            get
            {
                ExpandIfNeeded(index);
                return base[index];
            }
            set
            {
                ExpandIfNeeded(index);
                base[index] = value;
            }
        }

        public new int Count
        {
            get
            {
                return base.Count;
            }
            // Raising Count appends default(T) items and lowering it drops the tail; for example,
            // setting Count from 5 to 2 removes items 2 to 4. A negative value reaches RemoveRange
            // and throws.
            set
            {
                int oldSize = base.Count;
                if (value > oldSize)
                {
                    base.AddRange(new T[value - oldSize]);
                }
                else if (value < oldSize)
                {
                    base.RemoveRange(value, oldSize - value);
                }
            }
        }

        /// <summary>
        /// Sets Count to index + 1 only when needed, so indexing inside the current range never
        /// changes the size.
        /// </summary>
        void ExpandIfNeeded(int index)
        {
            if (index >= base.Count)
            {
                Count = index + 1;
            }
        }

        public InpArray()
            : base()
        { }

        public InpArray(IEnumerable<T> collection)
            : base(collection)
        { }

        public InpArray(int capacity)
            : base(capacity)
        { }

    }


    public struct TInp2DPoint
    {
        public double X { get; set; }
        public double Y { get; set; }

        public TInp2DPoint(double X, double Y)
        {
            this.X = X;
            this.Y = Y;
        }
        /// <summary>
        /// Coordinates are numbered from 1: index 1 is X and 2 is Y; any other index reads as 0 and
        /// is ignored on write.
        /// </summary>
        public double this[int index]
        {
            get
            {
                switch (index)
                {
                    case 1:
                        return X;
                    case 2:
                        return Y;
                    default:
                        return 0;
                }
            }
            set
            {
                switch (index)
                {
                    case 1: X = value;
                        break;
                    case 2: Y = value;
                        break;
                }

            }
        }

        /// <summary>
        /// Conversions copy X and Y in both directions, so TInp2DPoint and T2DPoint can be assigned
        /// to each other directly.
        /// </summary>
        public static implicit operator TInp2DPoint(T2DPoint p) { return new TInp2DPoint(p.X, p.Y); }
        public static implicit operator T2DPoint(TInp2DPoint p) { return new T2DPoint(p.X, p.Y); }


    }

    public struct TInp3DPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public TInp3DPoint(double X, double Y, double Z)
        {
            this.X = X;
            this.Y = Y;
            this.Z = Z;
        }
        /// <summary>
        /// 1-based like TInp2DPoint: 1, 2 and 3 select X, Y and Z; other indexes read 0 and writes
        /// to them are dropped.
        /// </summary>
        public double this[int index]
        {
            get
            {
                switch (index)
                {
                    case 1:
                        return X;
                    case 2:
                        return Y;
                    case 3:
                        return Z;
                    default:
                        return 0;
                }
            }
            set
            {
                switch (index)
                {
                    case 1:
                        X = value;
                        break;
                    case 2:
                        Y = value;
                        break;
                    case 3:
                        Z = value;
                        break;
                }

            }
        }

        public static implicit operator TInp3DPoint(T3DPoint p) { return new TInp3DPoint(p.X, p.Y, p.Z); }
        public static implicit operator T3DPoint(TInp3DPoint p) { return new T3DPoint(p.X, p.Y, p.Z); }


    }

    public struct TInp5DPoint
    {
        public TInp3DPoint P { get; set; }
        public TInp3DPoint N { get; set; }

        public TInp5DPoint(TInp3DPoint P, TInp3DPoint N)
        {
            this.P = P;
            this.N = N;
        }

        public TInp5DPoint(double X, double Y, double Z, double NX, double NY, double NZ)
        {
            this.P = new TInp3DPoint(X, Y, Z);
            this.N = new TInp3DPoint(NX, NY, NZ);
        }

        /// <summary>
        /// Each direction converts P and N through the TInp3DPoint conversions, so a 5D point is
        /// carried over component by component.
        /// </summary>
        public static implicit operator TInp5DPoint(T5DPoint p) { return new TInp5DPoint(p.P, p.N); }
        public static implicit operator T5DPoint(TInp5DPoint p) { return new T5DPoint(p.P, p.N); }

    }

    public struct TInpQuaternion
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double W { get; set; }

        public TInpQuaternion(double X, double Y, double Z, double W)
        {
            this.X = X;
            this.Y = Y;
            this.Z = Z;
            this.W = W;
        }

        public static implicit operator TInpQuaternion(TQuaternion q) { return new TInpQuaternion(q.X, q.Y, q.Z, q.W); }
        public static implicit operator TQuaternion(TInpQuaternion q) { return new TQuaternion(q.X, q.Y, q.Z, q.W); }
    }

    public struct TInpRotation
    {
        public double A { get; set; }
        public double B { get; set; }
        public double C { get; set; }
        public double D { get; set; }

        public TInpRotation(double A, double B, double C, double D)
        {
            this.A = A;
            this.B = B;
            this.C = C;
            this.D = D;
        }

        public static implicit operator TInpRotation(TRotation r) { return new TInpRotation(r.A, r.B, r.C, r.D); }
        public static implicit operator TRotation(TInpRotation r) { return new TRotation(r.A, r.B, r.C, r.D); }

    }

    public struct TInpLocation
    {
        public TInp3DPoint P { get; set; }
        public TInpRotation N { get; set; }

        public TInpLocation(double X, double Y, double Z, double A, double B, double C, double D)
        {
            this.P = new TInp3DPoint(X, Y, Z);
            this.N = new TInpRotation(A, B, C, D);
        }

        public TInpLocation(TInp3DPoint P, TInpRotation N)
        {
            this.P = P;
            this.N = N;
        }

        /// <summary>
        /// P and N go through the TInp3DPoint and TInpRotation conversions respectively.
        /// </summary>
        public static implicit operator TInpLocation(TLocation lc) { return new TInpLocation(lc.P, lc.N); }
        public static implicit operator TLocation(TInpLocation lc) { return new TLocation(lc.P, lc.N); }

    }

    public struct TInpComplexRotationConvention
    {
        public TInpRotationConvention Convention;
        public bool AnglesInDegrees;
        public bool MovableAxes;

        public TInpComplexRotationConvention(TInpRotationConvention Convention, bool AnglesInDegrees, bool MovableAxes)
        {
            this.Convention = Convention;
            this.AnglesInDegrees = AnglesInDegrees;
            this.MovableAxes = MovableAxes;
        }

        /// <summary>
        /// Two layouts, chosen by bit 7. With bit 7 clear, bit 5 clear means degrees, bit 4 clear
        /// means movable axes, and the low four bits are cast to the convention. With bit 7 set,
        /// the flags move to bits 6 and 5, the low five bits give the convention, and any value
        /// above 17 becomes XYZ. Example: 0x23 gives angles not in degrees, movable axes,
        /// convention 3; 0x92 has index 18 and yields XYZ with degrees and movable axes.
        /// </summary>
        public TInpComplexRotationConvention(byte EncodingByte)
        {
            if ((EncodingByte & 0x80) == 0)
            {
                AnglesInDegrees = (EncodingByte & 32) == 0;
                MovableAxes = (EncodingByte & 16) == 0;
                int ind = EncodingByte & 15;
                Convention = ((TInpRotationConvention)ind);
            }
            else
            {
                AnglesInDegrees = (EncodingByte & 64) == 0;
                MovableAxes = (EncodingByte & 32) == 0;
                int ind = EncodingByte & 31;
                if (ind <= 17)
                { Convention = ((TInpRotationConvention)ind); }
                else
                { Convention = TInpRotationConvention.XYZ; }
            }
        }
    }

    /// <summary>
    /// Immutable wrapper over a double; every constructor and incoming conversion stores a double,
    /// and int and float inputs keep their exact value when widened.
    /// </summary>
    public readonly struct InpNumber
    {
        private readonly double value;
        public InpNumber(double value) { this.value = value; }
        public InpNumber(float value) { this.value = value; }
        public InpNumber(int value) { this.value = value; }
        /// <summary>
        /// Uses double's default formatting in the current culture, so the decimal separator
        /// depends on regional settings.
        /// </summary>
        public override string ToString() { return value.ToString(); }

        public static implicit operator double(InpNumber n) { return n.value; }
        public static implicit operator InpNumber(double n) { return new InpNumber(n); }
        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer with halves going to the even neighbour,
        /// so 2.5 gives 2 and 3.5 gives 4, and it throws OverflowException outside int range;
        /// because this conversion is implicit, such a throw can come from a plain assignment.
        /// </summary>
        public static implicit operator int(InpNumber n) { return Convert.ToInt32(n.value); }
        public static implicit operator InpNumber(int n) { return new InpNumber(n); }
        public static explicit operator float(InpNumber n) { return Convert.ToSingle(n.value); }
        public static explicit operator InpNumber(float n) { return new InpNumber(n); }
        /// <summary>
        /// The byte, short and uint conversions round the same way and throw OverflowException
        /// outside their range, e.g. 300 to byte or -1 to uint.
        /// </summary>
        public static explicit operator byte(InpNumber n) { return Convert.ToByte(n.value); }
        public static explicit operator InpNumber(byte n) { return new InpNumber(n); }
        public static explicit operator short(InpNumber n) { return Convert.ToInt16(n.value); }
        public static explicit operator InpNumber(short n) { return new InpNumber(n); }
        public static explicit operator uint(InpNumber n) { return Convert.ToUInt32(n.value); }
        public static explicit operator InpNumber(uint n) { return new InpNumber((int)n); }
        public static InpNumber operator +(InpNumber a) { return a; }
        public static InpNumber operator -(InpNumber a) { return new InpNumber(-a.value); }
        public static InpNumber operator +(InpNumber a, InpNumber b) { return new InpNumber(a.value + b.value); }
        public static InpNumber operator -(InpNumber a, InpNumber b) { return new InpNumber(a.value - b.value); }
        public static InpNumber operator *(InpNumber a, InpNumber b) { return new InpNumber(a.value * b.value); }
        /// <summary>
        /// Arithmetic is plain double arithmetic, so dividing by zero gives infinity or NaN instead
        /// of an exception.
        /// </summary>
        public static InpNumber operator /(InpNumber a, InpNumber b) { return new InpNumber(a.value / b.value); }
    }
}
