/*
 * Describes an origin record as a multi-axis motion. The end position, rotation, flags, time,
 * spatial flag and positioning mode come from named fields. The systems themselves come from
 * numbered CLD slots: slot 4 picks the origin type and slot 5 holds the system number. Slots 1 to
 * 3 and 6 to 8 form the MCS location, slots 9 to 14 the WCS location, slots 15 to 22 two
 * quaternions, and slot 23 the rotation convention. Axes are created through CreateAxis as
 * TCLDOriginAxis objects.
 */
using System;
using System.Collections;
using PritaRex.SCPostprocessor;
using PritaRex.VecMatrLib;

namespace PritaRex.InpCore
{
  public class CLDOriginCommand : CLDMultiMotionCommand, ICLDOriginCommand
  {
    public CLDOriginCommand(CLDFile ACLDFile, uint ANodeType, int ANodeIndex)
      : base(ACLDFile, ANodeType, ANodeIndex)
    {
    }

    protected override TCLDMultiMotionAxis CreateAxis(CLDMultiMotionCommand Cmd, int Index)
    {
      return new TCLDOriginAxis(Cmd, Index);
    }

    protected override TInp3DPoint GetEP()
    {
      return new TInp3DPoint(Flt["Pos5D.X"], Flt["Pos5D.Y"], Flt["Pos5D.Z"]);
    }

    public override TInpRotation EN
    {
      get
      {
        return new TInpRotation(Flt["Pos5D.NX"], Flt["Pos5D.NY"], Flt["Pos5D.NZ"], Flt["Pos5D.NW"]);
      }
    }

    public override BitArray MSFlags
    {
      get
      {
        return new BitArray(new int[]{Int["MachineStateFlags"]});
      }
    }

    public override double Time
    {
      get
      {
        return Flt["Time"];
      }
    }

    public CLDOriginType OriginType
    {
      get
      {
        // Zero in slot 4 means the workpiece system; any other value means a local one.
        return CLD[4] == 0 ? CLDOriginType.WorkpieceCS : CLDOriginType.LocalCS;
      }
    }

    public bool IsWorkpieceCS
    {
      get
      {
        // The four flags combine type and number. A workpiece origin with number 0 is off and
        // local, and with a nonzero number it is on and workpiece; a local origin is always on and
        // local.
        return (OriginType == CLDOriginType.WorkpieceCS) && (CLD[5] != 0);
      }
    }

    public bool IsLocalCS
    {
      get
      {
        return (OriginType == CLDOriginType.LocalCS) || (CLD[5] == 0);
      }
    }

    public bool IsOn
    {
      get
      {
        return (OriginType == CLDOriginType.LocalCS) || (CLD[5] != 0);
      }
    }

    public bool IsOff
    {
      get
      {
        return (OriginType != CLDOriginType.LocalCS) && (CLD[5] == 0);
      }
    }

    public double CSNumber
    {
      get
      {
        return CLD[5];
      }
    }

    public TInpLocation MCS
    {
      get
      {
        return new TInpLocation(
          CLD[1], CLD[2], CLD[3], 
          CLD[6], CLD[7], CLD[8],
          0);
      }
    }

    public TInpLocation WCS
    {
      get
      {
        return new TInpLocation(
          CLD[9], CLD[10], CLD[11],
          CLD[12], CLD[13], CLD[14],
          0);
      }
    }

    public TInpQuaternion QMCS
    {
      get
      {
        // QMCS reads slots 19 to 22 while QWCS reads 15 to 18, the reverse of their order in the
        // array.
        return new TInpQuaternion(CLD[19], CLD[20], CLD[21], CLD[22]);
      }
    }

    public TInpQuaternion QWCS
    {
      get
      {
        return new TInpQuaternion(CLD[15], CLD[16], CLD[17], CLD[18]);
      }
    }

    public TInpComplexRotationConvention Convention
    {
      get
      {
        // Convert.ToByte throws OverflowException when slot 23 lies outside 0 to 255.
        return new TInpComplexRotationConvention(Convert.ToByte(CLD[23]));
      }
    }

    public bool IsSpatial
    {
      get
      {
        return Bol["IsSpatial"];
      }
    }

    public CLDOriginPositionMode PositioningMode
    {
      get
      {
        return (CLDOriginPositionMode)Int["PositioningMode"];
      }
    }
  }
}
