using System;
using System.Collections.Generic;
using PritaRex.VecMatrLib;
using Xunit;

public class RotationsConverterTests
{
    static TComplexRotationConvention Conv(TRotationConvention c, bool degrees, bool movable) =>
        new TComplexRotationConvention { Convention = c, AnglesInDegrees = degrees, MovableAxes = movable };

    static void SameMatrix(T3DMatrix expected, T3DMatrix actual)
    {
        Assert.True(T3DPoint.Distance(expected.vX, actual.vX) < 1e-9, "vX");
        Assert.True(T3DPoint.Distance(expected.vY, actual.vY) < 1e-9, "vY");
        Assert.True(T3DPoint.Distance(expected.vZ, actual.vZ) < 1e-9, "vZ");
        Assert.True(T3DPoint.Distance(expected.vT, actual.vT) < 1e-9, "vT");
    }

    /// <summary>
    /// Every convention in radians; the Euler orders also with movable axes (their own builders and
    /// extractors; the other forms ignore the flag); axis-angle also in degrees (its own unit scaling).
    /// </summary>
    public static IEnumerable<object[]> AllConventions()
    {
        foreach (TRotationConvention c in Enum.GetValues(typeof(TRotationConvention)))
        {
            yield return new object[] { c, false, false };
            if (c <= TRotationConvention.ZYZ)
                yield return new object[] { c, false, true };
        }
        yield return new object[] { TRotationConvention.AxisAngle, true, false };
    }

    /// <summary>
    /// Angles for the convention: A, B, C name the X, Y and Z angles of the three-axis forms;
    /// the two-angle forms use A and B; the others take a vector or a quaternion.
    /// </summary>
    static TLocation Sample(TRotationConvention c, bool degrees)
    {
        double f = degrees ? 180 / Math.PI : 1;
        switch (c)
        {
            case TRotationConvention.AxisAngle: return new TLocation(1, 2, 3, f * 0.3, f * -0.5, f * 0.7, 0);
            case TRotationConvention.QuaternionXYZW: return new TLocation(1, 2, 3, 0.1, -0.4, 0.3, 0.8);
            case TRotationConvention.NormalVector: return new TLocation(1, 2, 3, 0.3, -0.5, 0.7, 0);
            default: return new TLocation(1, 2, 3, f * -0.4, f * 0.6, f * 0.9, 0);
        }
    }

    [Theory]
    [MemberData(nameof(AllConventions))]
    public void LocationMatrixRoundTrip(TRotationConvention c, bool degrees, bool movable)
    {
        TComplexRotationConvention conv = Conv(c, degrees, movable);
        T3DMatrix m = TRotationsConverter.LocationToMatrix(Sample(c, degrees), conv);
        TLocation back = TRotationsConverter.MatrixToLocation(m, conv);
        T3DMatrix again = TRotationsConverter.LocationToMatrix(back, conv);
        // The two-angle and normal-vector forms keep only the tool axis vZ.
        if (c >= TRotationConvention.AB && c != TRotationConvention.QuaternionXYZW)
            Assert.True(T3DPoint.Distance(m.vZ, again.vZ) < 1e-9, "vZ");
        else
            SameMatrix(m, again);
        Assert.Equal(2, back.P.Y, 9);
    }

    public static IEnumerable<object[]> GimbalLocks()
    {
        for (TRotationConvention c = TRotationConvention.XYZ; c <= TRotationConvention.ZYZ; c++)
        {
            bool proper = c >= TRotationConvention.XYX;
            foreach (double middle in proper ? new[] { 0.0, Math.PI } : new[] { Math.PI / 2, -Math.PI / 2 })
                foreach (bool movable in new[] { false, true })
                    yield return new object[] { c, middle, movable };
        }
    }

    [Theory]
    [MemberData(nameof(GimbalLocks))]
    public void GimbalLockBranchesKeepTheRotation(TRotationConvention c, double middle, bool movable)
    {
        double[] angles = { 0.3, 0.5, 0.7 };
        // Tait-Bryan: the middle axis letter picks the slot (A = X, B = Y, C = Z); proper Euler: B.
        int slot = c >= TRotationConvention.XYX ? 1 : c.ToString()[1] - 'X';
        angles[slot] = middle;
        TComplexRotationConvention conv = Conv(c, false, movable);
        T3DMatrix m = TRotationsConverter.LocationToMatrix(new TLocation(0, 0, 0, angles[0], angles[1], angles[2], 0), conv);
        SameMatrix(m, TRotationsConverter.LocationToMatrix(TRotationsConverter.MatrixToLocation(m, conv), conv));
    }

    [Fact]
    public void ConventionsAgreeOnKnownRotations()
    {
        // Fixed X-Y-Z turns X first; with A = 90 degrees the Y axis becomes Z.
        T3DMatrix m = TRotationsConverter.LocationToMatrix(new TLocation(0, 0, 0, 90, 0, 0, 0), Conv(TRotationConvention.XYZ, true, false));
        SameMatrix(new T3DMatrix(T3DPoint.Zero, T3DPoint.UnitX, T3DPoint.UnitZ, -T3DPoint.UnitY), m);
        // AC: tilt by A about X, then turn by C about Z: the tool axis goes to +X.
        m = TRotationsConverter.LocationToMatrix(new TLocation(0, 0, 0, 90, 90, 0, 0), Conv(TRotationConvention.AC, true, false));
        Assert.True(T3DPoint.Distance(T3DPoint.UnitX, m.vZ) < 1e-9);

        // Rotating X-Y-Z (30, 40, 50) equals fixed Z-Y-X with the same angles, and ConvertLocation
        // turns it into Z-Y-Z and back.
        TLocation l = new TLocation(1, 2, 3, 30, 40, 50, 0);
        TComplexRotationConvention rotXYZ = Conv(TRotationConvention.XYZ, true, true);
        TLocation fixedZYX = TRotationsConverter.ConvertLocation(l, rotXYZ, Conv(TRotationConvention.ZYX, true, false));
        Assert.Equal(30, fixedZYX.N.A, 9);
        Assert.Equal(40, fixedZYX.N.B, 9);
        Assert.Equal(50, fixedZYX.N.C, 9);
        TComplexRotationConvention zyz = Conv(TRotationConvention.ZYZ, false, true);
        TLocation back = TRotationsConverter.ConvertLocation(TRotationsConverter.ConvertLocation(l, rotXYZ, zyz), zyz, rotXYZ);
        Assert.Equal(30, back.N.A, 9);
        Assert.Equal(40, back.N.B, 9);
        Assert.Equal(50, back.N.C, 9);
        Assert.Equal(3, back.P.Z, 9);
    }
}
