/*
 * Tests the VecMatrLib geometry helpers: arcs through three points, full circles and the collinear
 * case that gives a straight line. Also covers point, line and plane distances, projections,
 * vector angles, and the input checks of CalcVectorAngles.
 */
using System;
using PritaRex.VecMatrLib;
using Xunit;

public class ArcAndVectorTests
{
    /// <summary>
    /// Compares points by Euclidean distance with a 1e-6 tolerance, and puts the actual coordinates
    /// in the failure message.
    /// </summary>
    static void Near(T3DPoint expected, T3DPoint actual) =>
        Assert.True(T3DPoint.Distance(expected, actual) < 1e-6, $"({actual.X}, {actual.Y}, {actual.Z})");

    [Fact]
    public void QuarterArcThroughThreePoints()
    {
        // The points lie on a radius-10 circle around the origin at 0, 45 and 90 degrees
        // (7.0710678 is 10/√2). The expected length is a quarter of 2π·10, which is 5π.
        T3DArc arc = T3DArc.Create(VML.p3d(10, 0, 0), VML.p3d(7.0710678, 7.0710678, 0), VML.p3d(0, 10, 0), 1e-6);
        Near(T3DPoint.Zero, arc.Pc);
        Near(T3DPoint.UnitZ, arc.Nc);
        Assert.Equal(10, arc.Rc, 6);
        Assert.Equal(Math.PI * 5, arc.GetLength(), 6);
        // Parameter 0.5 is expected to land on the 45-degree middle point.
        Near(VML.p3d(7.0710678, 7.0710678, 0), arc.GetPoint(0.5));
        // Going counterclockwise about +Z from (10,0,0), the arc starts heading along +Y.
        Near(T3DPoint.UnitY, arc.GetUnitTangent(0.0));

        // The inverted arc starts at the old end point. From (0,10,0), heading back toward
        // (10,0,0), its start tangent is +X.
        T3DArc back = arc.GetInvertedArc();
        Near(VML.p3d(0, 10, 0), back.GetPoint(0));
        Near(VML.p3d(7.0710678, 7.0710678, 0), back.GetPoint(0.5));
        Near(T3DPoint.UnitX, back.GetUnitTangent(0.0));
        Assert.Equal(arc.GetLength(), back.GetLength(), 6);
    }

    [Fact]
    public void LongWayArcCircleAndStraightLine()
    {
        // The middle point on the far side makes a 270 degree sweep, marked by a negative radius.
        T3DArc arc = T3DArc.Create(VML.p3d(10, 0, 0), VML.p3d(0, -10, 0), VML.p3d(0, 10, 0), 1e-6);
        Assert.Equal(-10, arc.Rc, 6);
        // A 270-degree sweep of radius 10 is three quarters of 20π, which is 15π.
        Assert.Equal(Math.PI * 15, arc.GetLength(), 6);
        // The arc runs clockwise from 0° through -90°. Half of a 270° sweep is 135°, so it reaches
        // -135°, which is (-7.07,-7.07).
        Near(VML.p3d(-7.0710678, -7.0710678, 0), arc.GetPoint(0.5));

        // A circle of radius 5 about the origin, starting at (5,0,0). Its length is 10π, and its
        // halfway point is the opposite point.
        T3DArc circle = T3DArc.CreateCircle(VML.p3d(5, 0, 0), 5, T3DPoint.Zero, T3DPoint.UnitZ);
        Assert.Equal(Math.PI * 10, circle.GetLength(), 6);
        Near(VML.p3d(-5, 0, 0), circle.GetPoint(0.5));

        // Collinear points give radius 0, and GetPoint then interpolates along the straight line.
        T3DArc line = T3DArc.Create(VML.p3d(0, 0, 0), VML.p3d(1, 1, 1), VML.p3d(2, 2, 2), 1e-6);
        Assert.Equal(0, line.Rc);
        Near(VML.p3d(1, 1, 1), line.GetPoint(0.5));
    }

    [Fact]
    public void DistancesProjectionsAndAngles()
    {
        // The point sits 5 above a line on the X axis.
        Assert.Equal(5, VML.PointLineDist(VML.p3d(0, 5, 0), VML.p3d(-1, 0, 0), VML.p3d(1, 0, 0)), 9);
        // Both line ends coincide, so the result is the plain distance to that point: a 3-4-5
        // triangle gives 5.
        Assert.Equal(5, VML.PointLineDist(VML.p3d(3, 4, 0), VML.p3d(0, 0, 0), VML.p3d(0, 0, 0)), 9);
        Assert.Equal(2, VML.PointRayDist(VML.p3d(4, 2, 0), T3DPoint.Zero, T3DPoint.UnitX), 9);
        // The distance is signed: the point lies 3 below a plane whose normal is +Z.
        Assert.Equal(-3, VML.PointPlaneDist(VML.p3d(1, 2, -3), T3DPoint.Zero, T3DPoint.UnitZ), 9);
        Near(VML.p3d(1, 2, 0), VML.ProjectPointPlane(VML.p3d(1, 2, -3), T3DPoint.Zero, T3DPoint.UnitZ));
        // Removes the component along the normal, so z drops to 0.
        Near(VML.p3d(1, 2, 0), VML.ProjectVectorOnPlane(VML.p3d(1, 2, 3), T3DPoint.UnitZ));
        Near(VML.p3d(1, 2, 7), VML.p3d(VML.p2d(1, 2), 7));
        // The angle between perpendicular vectors is π/2, whatever their lengths.
        Assert.Equal(Math.PI / 2, VML.CalcVecsAngle(VML.p3d(2, 0, 0), VML.p3d(0, 3, 0)), 9);
        // Half a turn of radius 1 rising by 2: sqrt(pi^2 + 4).
        Assert.Equal(Math.Sqrt(Math.PI * Math.PI + 4), VML.CalcArcLength(VML.p3d(1, 0, 0), VML.p3d(-1, 0, 2), T3DPoint.Zero, T3DPoint.UnitZ, 1, false), 9);
    }

    /// <summary>
    /// Each row gives two axis numbers, a vector, and the two angles expected back.
    /// </summary>
    [Theory]
    [InlineData(1, 2, 0, 0.6, 0.8, -0.6435011087932844, 0)]
    [InlineData(1, 2, 0, -1, 0, Math.PI / 2, 0)]
    [InlineData(1, 3, 0, -1, 1, Math.PI / 4, 0)]
    [InlineData(1, 3, 0, 0, -1, Math.PI, 0)]
    [InlineData(2, 1, -0.6, 0, 0.8, -0.6435011087932844, 0)]
    [InlineData(2, 1, 1, 0, 0, Math.PI / 2, 0)]
    [InlineData(2, 3, 0, 1, 1, Math.PI / 4, Math.PI / 2)]
    public void CalcVectorAnglesBranches(int axis1, int axis2, double x, double y, double z, double ang1, double ang2)
    {
        Assert.True(VML.CalcVectorAngles(VML.p3d(x, y, z), axis1, axis2, out double a1, out double a2));
        Assert.Equal(ang1, a1, 9);
        Assert.Equal(ang2, a2, 9);
    }

    [Fact]
    public void CalcVectorAnglesRejectsBadInput()
    {
        // A zero vector and a repeated axis both return false. The pair 3, 1 throws
        // EVecMatrLibError instead of returning false.
        Assert.False(VML.CalcVectorAngles(T3DPoint.Zero, 1, 2, out _, out _));
        Assert.False(VML.CalcVectorAngles(T3DPoint.UnitZ, 2, 2, out _, out _));
        Assert.Throws<EVecMatrLibError>(() => VML.CalcVectorAngles(T3DPoint.UnitZ, 3, 1, out _, out _));
    }
}
