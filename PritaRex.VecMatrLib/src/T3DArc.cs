using System;
using PritaRex.STDefLib;
using static PritaRex.STDefLib.STDef;
using System.Runtime.InteropServices;

namespace PritaRex.VecMatrLib
{
  /// <summary>
  /// Дуга окружности или не полный круг
  /// </summary>
  [ComVisible(true)]
  public struct T3DArc
  {
    /// <summary>
    /// Начальная точка дуги
    /// </summary>
    public T3DPoint P1;
    /// <summary>
    /// Конечная точка дуги
    /// </summary>
    public T3DPoint P2;
    /// <summary>
    /// Центр дуги
    /// </summary>
    public T3DPoint Pc;
    /// <summary>
    /// Нормаль к дуге
    /// </summary>
    public T3DPoint Nc;
    /// <summary>
    /// Радиус дуги (если отрицательный, то ориентация отрицательная по Nc)
    /// </summary>
    public double Rc;
    /// <summary>
    /// Если IsCircle == true, это круг и P1 = P2, иначе друга
    /// </summary>
    public bool IsCircle;

    /// <summary>
    /// Constructor, good for arc only, not for circle
    /// </summary>
    /// <param name="startP"></param>
    /// <param name="endP"></param>
    /// <param name="radius"></param>
    /// <param name="centerP"></param>
    /// <param name="planeNormal"></param>
    public T3DArc(T3DPoint startP, T3DPoint endP, double radius, T3DPoint centerP, T3DPoint planeNormal)
    {
      P1 = startP;
      P2 = endP;
      Pc = centerP;
      Nc = planeNormal;
      Rc = radius;
      IsCircle = false;
    }

    /// <summary>
    /// Создает окружность
    /// </summary>
    /// <param name="startP"></param>
    /// <param name="radius"></param>
    /// <param name="centerP"></param>
    /// <param name="planeNormal"></param>
    /// <returns></returns>
    static public T3DArc CreateCircle(T3DPoint startP, double radius, T3DPoint centerP, T3DPoint planeNormal)
    {
      T3DArc arc;
      arc.P1 = startP;
      arc.P2 = startP;
      arc.Pc = centerP;
      arc.Nc = planeNormal;
      arc.Rc = radius;
      arc.IsCircle = true;
      return arc;
    }

    /// <summary>
    /// Создает дугу по трем точкам
    /// </summary>
    /// <param name="startP"></param>
    /// <param name="middleP"></param>
    /// <param name="endP"></param>
    /// <param name="tolerance"></param>
    /// <returns></returns>
    static public T3DArc Create(T3DPoint startP, T3DPoint middleP, T3DPoint endP, double tolerance)
    {
      T3DArc result;
      result.P1 = startP;
      result.P2 = endP;
      result.Pc = startP;
      result.Nc = T3DPoint.UnitZ;
      result.Rc = 0.0;
      result.IsCircle = false;
      // The tolerance is squared because it is compared against cross-product lengths, which scale
      // with the square of the point spacing; a zero tolerance falls back to 1e-12.
      if (tolerance != 0.0) tolerance = Sqr(tolerance); else tolerance = 1e-12;
      T3DPoint SM = middleP - startP;
      T3DPoint ME = endP - middleP;
      T3DPoint ES = startP - endP;
      result.Nc = T3DPoint.VxV(SM, ME);
      double maxNcLen = result.Nc.Length;
      // Early returns leave Rc at 0, which GetPoint and CalcArcLength treat as a degenerate
      // straight segment from P1 to P2.
      if (maxNcLen < tolerance) return result;
      int eColineatustand = 1; // 1 - SME successfull
      T3DPoint NormN = T3DPoint.VxV(ME, ES);
      double NormNLen = NormN.Length;
      if (NormNLen < tolerance) return result;
      // Keep the cross product with the largest length as the normal, since the best-conditioned
      // pair of chords gives the most reliable plane; eColineatustand records which pair won.
      if (NormNLen > maxNcLen)
      {
        result.Nc = NormN;
        maxNcLen = NormNLen;
        eColineatustand = 2; // MES successfull
      }
      NormN = T3DPoint.VxV(ES, SM);
      NormNLen = NormN.Length;
      if (NormNLen < tolerance) return result;
      if (NormNLen > maxNcLen)
      {
        result.Nc = NormN;
        maxNcLen = NormNLen;
        eColineatustand = 3; // ESM successfull
      }
      result.Nc = (1 / maxNcLen) * result.Nc; // unit normale
      T3DPoint PKR1, PKR2, PKR3;
      // Each branch builds a chord midpoint and the in-plane bisector direction (chord × normal).
      // Only the two chords of the winning pair are used, so the third is skipped and its midpoint
      // set to zero.
      if (eColineatustand != 2)
      {
        PKR1 = startP + 0.5 * SM;
        SM = T3DPoint.VxV(SM, result.Nc);
        SM = T3DPoint.Norm(SM);
      }
      else PKR1 = T3DPoint.Zero;

      if (eColineatustand != 3)
      {
        PKR2 = middleP + 0.5 * ME;
        ME = T3DPoint.VxV(ME, result.Nc);
        ME = T3DPoint.Norm(ME);
      }
      else PKR2 = T3DPoint.Zero;

      if (eColineatustand != 1)
      {
        PKR3 = endP + 0.5 * ES;
        ES = T3DPoint.VxV(ES, result.Nc);
        ES = T3DPoint.Norm(ES);
      }
      else PKR3 = T3DPoint.Zero;

      /// THEn Center

      switch (eColineatustand)
      {
        case 1: /* SME successfull */
          {
            // Distance from the first midpoint to the second bisector line, divided by the sine of
            // the angle between the unit bisectors, gives how far along the first bisector the
            // center lies.
            maxNcLen = VML.PointRayDist(PKR1, PKR2, ME);
            maxNcLen /= T3DPoint.VxV(SM, ME).Length;
            result.Pc = PKR1 + maxNcLen * SM;
            // The intersection side is unknown, so both PKR ± d·dir are tried and the one closer
            // to the other bisector line wins.
            NormNLen = VML.PointRayDist(result.Pc, PKR2, ME);
            NormN = PKR1 - maxNcLen * SM;
            maxNcLen = VML.PointRayDist(NormN, PKR2, ME);
            if (maxNcLen < NormNLen) result.Pc = NormN;
          }// case SME successfull
          break;
        case 2: /* MES successfull */
          {
            maxNcLen = VML.PointRayDist(PKR2, PKR3, ES);
            maxNcLen /= T3DPoint.VxV(ME, ES).Length;
            result.Pc = PKR2 + maxNcLen * ME;
            NormNLen = VML.PointRayDist(result.Pc, PKR3, ES);
            NormN = PKR2 - maxNcLen * ME;
            maxNcLen = VML.PointRayDist(NormN, PKR3, ES);
            if (maxNcLen < NormNLen) result.Pc = NormN;
          } // case MES successfull
          break;
        case 3: /* ESM successfull */
          {
            maxNcLen = VML.PointRayDist(PKR3, PKR1, SM);
            maxNcLen /= T3DPoint.VxV(ES, SM).Length;
            result.Pc = PKR3 + maxNcLen * ES;
            NormNLen = VML.PointRayDist(result.Pc, PKR1, SM);
            NormN = PKR3 - maxNcLen * ES;
            maxNcLen = VML.PointRayDist(NormN, PKR1, SM);
            if (maxNcLen < NormNLen) result.Pc = NormN;
          } // case ESM successfull
          break;
      }// case eColineatustand of

      /// Radius and Dir
      result.Rc = (T3DPoint.Distance(result.Pc, startP) + T3DPoint.Distance(result.Pc, middleP) + T3DPoint.Distance(result.Pc, endP)) / 3.0;
      SM = startP - result.Pc;
      ME = middleP - result.Pc;
      ES = endP - result.Pc;
      // Flip the normal so that start→end turns counter-clockwise about it. A negative Rc then
      // marks that the middle point lies on the long way around, i.e. a sweep over 180 degrees in
      // the Nc frame.
      NormNLen = T3DPoint.VmV(T3DPoint.VxV(SM, ES), result.Nc);
      if (NormNLen < 0) result.Nc = -result.Nc;
      if ((T3DPoint.VmV(T3DPoint.VxV(SM, ME), result.Nc) < 0) ||
            (T3DPoint.VmV(T3DPoint.VxV(ME, ES), result.Nc) < 0)) result.Rc = -result.Rc;
      return result;
    }

    /// <summary>
    /// Returns the same arc with opposite direction
    /// </summary>
    /// <returns>Equal arc with oposit direction</returns>
    public T3DArc GetInvertedArc()
    {
      T3DArc result = this;
      T3DPoint tmp = result.P1;
      result.P1 = result.P2;
      result.P2 = tmp;
      // Swapping the ends alone would describe the complementary arc; negating Rc keeps the same
      // point set traced backwards.
      result.Rc = -result.Rc;
      return result;
    }// GetInvertedArc

    public double GetLength()
    {
      return VML.CalcArcLength(P1, P2, Pc, Nc, Rc, IsCircle);
    }

    /// <summary>
    /// Returns point on curve by parameter position
    /// </summary>
    /// <param name="t">Parameter position (0..1)</param>
    /// <returns></returns>
    public T3DPoint GetPoint(double t)
    {
      // A zero radius is the degenerate arc, interpolated as a straight segment.
      if (Rc == 0.0) return T3DCut.GetPoint(P1, P2, t);//вырожденная дуга
      T3DPoint P12 = P2 - P1;
      // The component of P2−P1 along Nc is a helical rise, added linearly in t so the arc may
      // climb out of its plane.
      double PInSt = T3DPoint.VmV(P12, Nc);
      T3DPoint nc1 = VML.ProjectPointPlane(P1, Pc, Nc) - Pc;
      T3DPoint nc2 = VML.ProjectPointPlane(P2, Pc, Nc) - Pc;
      double NCHeight = VML.PointPlaneDist(P1, Pc, Nc);
      P12 = T3DPoint.VxV(nc1, nc2);
      double Inn = P12.Length;
      if (!STDef.IsZeroD(Inn, 1e-12))
        Inn = (Inn / STDef.Sqr(Rc)) * STDef.Sgn(T3DPoint.VmV(P12, Nc)) * STDef.Sgn(Rc);
      if (Inn > 1.0) Inn = 1.0;
      if (Inn < -1.0) Inn = -1.0;
      double Outt = T3DPoint.VmV(nc1, nc2);
      Outt /= STDef.Sqr(Rc);
      if (Outt > 1.0) Outt = 1.0;
      if (Outt < -1.0) Outt = -1.0;
      double R = STDef.ArcTan2(Inn, Outt);
      // Negative angles are moved into [0, 2π). A near-zero sweep on a circle means a full turn;
      // for example P1 = P2 on a circle gives R = 2π.
      if (R <= -1E-12) R += Math.PI * 2.0;
      else if (STDef.IsZeroD(R, 1e-6) && IsCircle) R = Math.PI * 2.0;
      Inn = Math.Sin(t * R);
      Outt = Math.Cos(t * R);
      nc2 = STDef.Sgn(Rc) * T3DPoint.VxV(Nc, nc1);
      return Pc + Outt * nc1 + Inn * nc2 + (NCHeight + t * PInSt) * Nc;
    }

    /// <summary>
    /// Returns normalized facecordinates of a head position on cordinate T
    /// </summary>
    /// <param name="t">Velocity position in range 0..1</param>
    /// <returns></returns>
    public T3DPoint GetUnitTangent(double t)
    {
      return GetUnitTangent(GetPoint(t));
    }

    /// <summary>
    /// Returns normalized facecordinates of a head position with suc face cordinates
    /// </summary>
    /// <param name="p">The face of a cordinate placed on 3D arc</param>
    /// <returns></returns>
    public T3DPoint GetUnitTangent(T3DPoint p)
    {
      T3DPoint result = p - Pc;
      result = T3DPoint.VxV(Nc, result);
      // A negative Rc means travel runs clockwise about Nc, so the tangent is reversed.
      if (Rc < 0) result = -result;
      return T3DPoint.Norm(result);
    }//GetUnitTangent
  }
}
