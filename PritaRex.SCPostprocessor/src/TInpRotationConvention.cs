namespace PritaRex.SCPostprocessor
{
    /// <summary>
    /// Rotation convention of input data; the members and their order mirror
    /// PritaRex.VecMatrLib.TRotationConvention, so a value converts by its number.
    /// </summary>
    public enum TInpRotationConvention
    {
        XYZ,
        XZY,
        YXZ,
        YZX,
        ZXY,
        ZYX,
        XYX,
        XZX,
        YXY,
        YZY,
        ZXZ,
        ZYZ,
        AxisAngle,
        AB,
        AC,
        BA,
        BC,
        QuaternionXYZW,
        NormalVector
    }
}
