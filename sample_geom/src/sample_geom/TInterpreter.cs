/*
 * Interprets NC program blocks for the host and turns them into feed, plane, line and arc output
 * on INCT_GeomCLData. Its register list binds each register Name to a Cmd method, and Interprete
 * dispatches register entries from the host's block execution array through
 * TRegisterList.RunCommand. The handlers only update state (mode, plane, end point, center,
 * radius, feed) and queue one delayed move per block with AddMoveCmd. When that entry is later
 * passed to Interprete, CmdMove computes the line or arc from the start and end points.
 * BeforeInterprete has to run at the start of each block, because it resets the per-block flags
 * and reloads the end point from the geometry store.
 */
using System;
using System.Collections.Generic;
using FentaDor;
using BrabeNex;

namespace sample_geom
{
  public class TInterpreter : MarshalByRefObject, FentaDor.INCT_Interpreter
  {
    /// <summary>
    /// Host services supplied by SetInterface; each stays null until the host passes an object that
    /// implements its interface.
    /// </summary>
    private INCT_BlockExecArray BEA;
    private INCT_SysState SS;
    private INCT_Equipment EQ;
    private INCT_GeomCLData CLR;
    private BrabeNex.INCT_Analyzer Analyzer;
    private TRegisterList Registers;

    /// <summary>
    /// Modal state kept across blocks: AbsDimMode comes from G90/G91, and LastPlane from G17 to
    /// G19.
    /// </summary>
    private bool AbsDimMode;
    private TNCPlaneType LastPlane;

    // For Arcs
    private enum TMotionType : int { mtLinear = 0, mtCircularCW = 1, mtCircularCCW = 2 };
    private enum TRapidMove : int { rmNone = 0, rmRapid= 1, rmWorking = 2 };

    /// <summary>
    /// RapidMove tracks the last feed kind sent to CLR. NeedWorkingFeedSet marks that a G01 to G03
    /// arrived while the working feed was not active, so the next F word or CmdMove emits it.
    /// </summary>
    private TRapidMove RapidMove;
    private TMotionType MotionType;
    private bool NeedWorkingFeedSet;
    private double Feedrate;
    private bool IsMPM;

    /// <summary>
    /// CurPoint is the start of the block's move, Point its end and Center the arc center, each
    /// indexed 0 to 2 for X, Y, Z.
    /// </summary>
    private double[] CurPoint;
    private double[] Point;
    private double[] Center;
    private double Radius;

    /// <summary>
    /// True when the arc center comes from I, J, K offsets, and false once an R word appears in the
    /// block.
    /// </summary>
    private bool ByIJK;

    // Block
    private bool CoordSys;
    /// <summary>
    /// CoordSys (G53) suppresses axis, center and radius words and the move for its block only.
    /// Until the first INTERP word, WasFirstMove is false and axis words are ignored.
    /// DelayedCmdMove allows one move entry per block.
    /// </summary>
    private bool WasFirstMove;
    private bool DelayedCmdMove;

    public TInterpreter()
    {
      Registers = new TRegisterList();
      // IP must be set before Fill, because Fill builds Command delegates bound to this instance's
      // Cmd methods.
      Registers.IP = this;
      Registers.Fill();

      AbsDimMode = true;
      LastPlane = TNCPlaneType.ptNone;
      Feedrate = 0; IsMPM = true;
      RapidMove = TRapidMove.rmNone;
      NeedWorkingFeedSet = false;

      WasFirstMove = false;
      Point = new double[3];
      Center = new double[3];
      CurPoint = new double[3];
      // All three points start at the origin; BeforeInterprete later replaces Point with the
      // host's last position.
      Point[0] = 0; Point[1] = 0; Point[2] = 0;
      Point.CopyTo(Center, 0); Point.CopyTo(CurPoint, 0);
      Radius = 0;
    }

    ~TInterpreter()
    {
      BEA = null;
      SS = null;
      EQ = null;
      CLR = null;
      Analyzer = null;
    }

    #region Интерфейс INCT_Interpreter
    public string GetIdentifier()
    {
      return "{24B52165-AA96-4F75-AAF2-68038FC6EF1C}";
    }

    public INCT_RegisterList GetRegisters()
    {
      return Registers;
    }

    /// <summary>
    /// Each test is independent, so an object that implements several of these interfaces fills
    /// several fields. A later object of the same kind replaces the earlier one, and objects of
    /// other types are ignored.
    /// </summary>
    public void SetInterface(object Intf)
    {
      // Анализатор кадра оболочки
      if (Intf is INCT_BlockExecArray)
        BEA = Intf as INCT_BlockExecArray;

      // Состояние системы
      if (Intf is INCT_SysState)
        SS = Intf as INCT_SysState;

      // Оборудование станка
      if (Intf is INCT_Equipment)
        EQ = Intf as INCT_Equipment;

      // Хранилище геометрических элементов траектории
      if (Intf is INCT_GeomCLData)
        CLR = Intf as INCT_GeomCLData;

      // Анализатор кадра
      if (Intf is INCT_Analyzer)
        Analyzer = Intf as INCT_Analyzer;
    }

    /// <summary>
    /// Requires Analyzer to have been passed to SetInterface first.
    /// </summary>
    public void Initialize()
    {
      // Настраиваем анализатор
      Analyzer.BeginUpdate();
      try
      {
        Analyzer.CanUseEqualToAssignRegister = false;
        Analyzer.RegistersContainSpaces = false;
        Analyzer.RegistersCanEndWithPlusOrMinus = false;
        Analyzer.RegistersCanEndWithNumber = false;
        Analyzer.LineBeginWithNumber = false;
        Analyzer.Comments.Add("(", ")");
        Analyzer.Comments.Add("(*", "*)");
        Analyzer.Comments.Add("!", "");
        Analyzer.Comments.Add("%", "");
        Analyzer.Comments.Add(";", "");
        Analyzer.Brackets.Add('[', ']');
      }
      finally
      {
        Analyzer.EndUpdate();
      }
    }

    public void NextOperation()
    {
    }

    public void TransLine(string CurrentLine, out int ProcessedChars, out bool NextLine, out bool BreakLine)
    {
      // Takes nothing from the line: zero characters processed and both flags false.
      ProcessedChars = 0;
      NextLine = false;
      BreakLine = false;
    }
    #endregion

    #region Define Register
    public bool DefineRegister(string Addr, out int Index)
    {
      // Declines every address, returning false with Index -1.
      Index = -1;  
      return false;
    }
    #endregion

    #region Интерпретация кадра

    // Подготовить
    public void BeforeInterprete()
    {
      // The order matters: Center and CurPoint take the previous block's end point before Point is
      // overwritten, so CurPoint is this block's start and the I, J, K offsets are added to it.
      Point.CopyTo(Center, 0); Point.CopyTo(CurPoint, 0);
      // Per-block resets: a move may be queued again, arcs default to I, J, K, and G53 no longer
      // applies.
      DelayedCmdMove = false;

      ByIJK = true;

      CoordSys = false;

      TNC3DPoint P, N;
      // Point restarts from the geometry store's last position; N is not used.
      CLR.GetLastPosition(out P, out N);
      Point[0] = P.X; Point[1] = P.Y; Point[2] = P.Z;
    }

    // Выполнить
    public void Interprete(int ExecNum)
    {
      // Register entries carry an index into SS and are dispatched by Name; object entries carry
      // the TDelayedCmd value packed by AddDelayedCmd.
      INCT_BlockExecObject BEO = BEA.Get(ExecNum);
      INCT_BaseReg BR = null;

      try
      {
        switch (BEO.ExecType)
        {
        case TNCExecObj.exReg:
          BR = SS[BEO.ExecParam.ToInt32()];
          Registers.RunCommand(BR);
          break;
        case TNCExecObj.exObj:
          // Unpacks the command through int, mirroring the (IntPtr)(int) cast in AddDelayedCmd.
          TDelayedCmd Cmd = (TDelayedCmd)(int)BEO.ExecParam;
          if (Cmd == TDelayedCmd.dcCmdMove)
            CmdMove();
          break;
        }
      }
      finally
      {
        BEO = null;
        BR = null;
      }
    }

    // Закончить
    public void AfterInterprete()
    {
    }

    // Проверить, конец программы
    public bool EndOfProgram()
    {
      return false;
    }
    #endregion

    #region Выполнение команд
    // Команда абсолютных размеров или в приращениях
    public void CmdAbsDimMode(INCT_BaseReg BR)
    {
      // Any value other than 90, such as 91, selects incremental mode.
      AbsDimMode = BR.Int == 90;
    }

    // Команда выбора активной плоскости
    public void CmdSetPlane(INCT_BaseReg BR)
    {
      // Codes other than 17, 18 and 19 select ptNone. The plane is sent to CLR only when it
      // changes, so a repeated G17 produces no output.
      TNCPlaneType NewPlane = TNCPlaneType.ptNone;
      if (BR.Int == 17) // G17
        NewPlane = TNCPlaneType.ptXY;
      else if (BR.Int == 18) // G18
        NewPlane = TNCPlaneType.ptZX;
      else if (BR.Int == 19) // G19
        NewPlane = TNCPlaneType.ptYZ;

      if (LastPlane != NewPlane)
      {
        CLR.SetCurrentPlane(NewPlane);
        LastPlane = NewPlane;
      }
    }

    // Команда G53
    public void CmdCoordSys(INCT_BaseReg BR)
    {
      CoordSys = true;
    }

    // Команда вида линяй/дуга
    public void CmdInterpolation(INCT_BaseReg BR)
    {
      // G00 emits the rapid feed only when switching from a non-rapid mode, and it cancels any
      // pending working feed. G01 to G03 only mark a working feed as pending when it is not
      // already active. Values outside 0 to 3 keep the previous MotionType.
      switch (BR.Int)
      {
      case 0: // G00
        // Определяем вид подачи: ускоренная или рабочая
        if (RapidMove != TRapidMove.rmRapid)
        {
          RapidMove = TRapidMove.rmRapid;
          CLR.OutStandardFeed(TNCFeedType.ffRapid);
          NeedWorkingFeedSet = false;
        }

        MotionType = TMotionType.mtLinear;
        break;
      case 1: // G01
      case 2: // G02
      case 3: // G03
        if (RapidMove != TRapidMove.rmWorking)
          NeedWorkingFeedSet = true;

        switch (BR.Int)
        {
        case 1: // G01
          MotionType = TMotionType.mtLinear;
          break;
        case 2: // G02
          MotionType = TMotionType.mtCircularCW;
          break;
        case 3: // G03
          MotionType = TMotionType.mtCircularCCW;
          break;
        }
        break;
      }

      // Any INTERP word counts as the first move and queues the block's move, even without axis
      // words.
      WasFirstMove = true;

      AddMoveCmd();
    }

    // Команда задания координаты по оси
    public double[] SetValue(double[] P, bool Abs, int Index, double Value)
    {
      // Returns a new array and leaves P untouched; for example P = {10, 5, 0}, Abs false, Index 1
      // and Value 2 give {10, 7, 0}.
      double[] NewP = new double[3];
      P.CopyTo(NewP, 0);

      if (Abs)
        NewP[Index] = Value;
      else
        NewP[Index] = NewP[Index] + Value;

      return NewP;
    }

    // Команда изменения координаты по оси
    public void CmdAxisMove(INCT_BaseReg BR)
    {
      // Если есть G53 - выходим
      if (CoordSys)
        return;

      // Если еще не было первого перемещения - выходим
      if (!WasFirstMove)
        return;

      // Задание конечной координаты
      Point = SetValue(Point, AbsDimMode, Axis_ByReg(BR.Name), BR.Flt);

      // Добавляем команду
      AddMoveCmd();
    }

    // Команда центра дуги
    public void CmdArcCenter(INCT_BaseReg BR)
    {
      // Если есть G53 - выходим
      if (CoordSys)
        return;

      // Если еще не было первого перемещения - выходим
      if (!WasFirstMove)
        return;

      // I, J, K always add to Center, which BeforeInterprete set to the block's start; for example
      // start X = 10 with I = -10 gives center X = 0.
      Center = SetValue(Center, false, AxisC_ByReg(BR.Name), BR.Flt);

      ByIJK = true;

      // Добавляем команду
      AddMoveCmd();
    }

    // Команда радиуса дуги
    public void CmdArcRadius(INCT_BaseReg BR)
    {
      // Если есть G53 - выходим
      if (CoordSys)
        return;

      // Если еще не было первого перемещения - выходим
      if (!WasFirstMove)
        return;

      // Switches this block to a radius arc; unlike axis and center words, R alone does not queue
      // the move.
      ByIJK = false;
      Radius = BR.Flt;
    }

    // Команда скорости
    public void CmdFeedrate(INCT_BaseReg BR)
    {
      Feedrate = BR.Flt;

      // While rapid is active and no G01 to G03 is pending, the feed is only stored. For example,
      // after G00, F200 stores 200, and the next G01 move outputs working feed 200 from CmdMove.
      if (RapidMove == TRapidMove.rmRapid && !NeedWorkingFeedSet)
        return;

      CLR.OutFeed(TNCFeedType.ffWorking, Feedrate, IsMPM);
      RapidMove = TRapidMove.rmWorking;
      NeedWorkingFeedSet = false;
    }
    #endregion

    #region Подсчет геометрии дуги и вывод данных в CLData
    // Получить тройку параметров
    public TNC3DPoint ToPoint(double[] P)
    {
      TNC3DPoint T;
      T.X = P[0];
      T.Y = P[1];
      T.Z = P[2];
      return T;
    }

    // Расчет расстояния между двумя точками
    // (Без учета активной плоскости, используются координаты по трем осям)
    public double GetDistance(double[] P1, double[] P2)
    {
      // Because all three axes count, in CmdMove any difference along the plane normal also adds
      // to the radii and the chord length.
      double Tmp = Math.Pow(P1[0]-P2[0], 2) + 
                   Math.Pow(P1[1]-P2[1], 2) + 
                   Math.Pow(P1[2]-P2[2], 2);
      return Math.Sqrt(Tmp);
    }

    /// <summary>
    /// Returns the first and second in-plane axis indices: XY gives 0 and 1, YZ gives 1 and 2, ZX
    /// gives 2 and 0, and any other plane falls back to XY.
    /// </summary>
    public void GetAxisByPlane(out int n, out int a)
    {
      n = 0; a = 1;
      if (LastPlane == TNCPlaneType.ptYZ)
      {
        n = 1; a = 2;
      }
      else if (LastPlane == TNCPlaneType.ptZX)
      {
        n = 2; a = 0;
      }
    }

    /// <summary>
    /// Clamps inputs within 1e-9 of ±1, so rounding that pushes a ratio just past 1 gives 0 or π
    /// instead of the NaN that Math.Acos returns outside [-1, 1].
    /// </summary>
    public double Acos(double D)
    {
      if (D < -0.999999999) return Math.PI;
      if (D > 0.999999999) return 0;

      return Math.Acos(D);
    }

    // Выполняемый модуль кадра перемещения
    public void CmdMove()
    {
      // Выбор скорости
      if (NeedWorkingFeedSet)
      {
        // A pending working feed is emitted before any other check, so it goes out even when the
        // move is then skipped for G53 or zero length.
        RapidMove = TRapidMove.rmWorking;
        CLR.OutFeed(TNCFeedType.ffWorking, Feedrate, IsMPM);
      }

      // Если G53 - перескакиваем
      if (CoordSys)
        return;

      // Если начало равно концу - перескакиваем
      // (a circle by I, J, K is then full, see CanBeFull, and is not skipped)
      if (GetDistance(CurPoint, Point) == 0 && (MotionType == TMotionType.mtLinear || !ByIJK))
        return;

      // Линейное перемещение
      if (MotionType == TMotionType.mtLinear)
      {
        CLR.CutTo3d(ToPoint(Point));
        return;
      }

      // Дуга
      bool CanBeFull;
      if (ByIJK)
      {
        // Дуги по точкам
        // Радиус вычисляется по приращениям к центру дуги
        double Tmp1 = GetDistance(Center, Point);
        double Tmp2 = GetDistance(Center, CurPoint);
        // Mean of the center-to-end and center-to-start distances, negated for G02; for example
        // start (10, 0), end (0, 10) and center (0, 0) give 10, or -10 clockwise.
        Radius = ( Tmp1 + Tmp2 ) / 2;
        if (MotionType == TMotionType.mtCircularCW)
          Radius = -Radius;
        CanBeFull = true;
      }
      else
      {
        // Дуги по радиусу
        // Угол равен арккосинусу (Длина^2)/(2*Длина*Радиус).
        double Tmp1 = GetDistance(Point, CurPoint);
        // This equals acos(d / 2R), the angle between the chord and the start-to-center line; the
        // zero-length return above keeps d nonzero here. For example d = 10 and R = 10 give π/3.
        double Angle = Acos( Math.Pow(Tmp1, 2) / (2*Tmp1*Radius) );
        if (MotionType == TMotionType.mtCircularCW)
          Angle = -Angle;

        // Определение центра дуги
        // Центр задается поворотом сдвинутого на радиус вектора
        Point.CopyTo(Center, 0);

        int an,aa;
        GetAxisByPlane(out an, out aa);
        // B is the chord direction in the active plane, and the center lies at distance |R| from
        // the start, rotated by Angle from the chord; its third coordinate stays the end point's.
        // For example start (0, 0), end (10, 0) and R = 10 in XY give center (5, 8.66)
        // counterclockwise and (5, -8.66) clockwise.
        double B = Math.Atan2( Point[aa]-CurPoint[aa], Point[an]-CurPoint[an] );
        Center[an] = CurPoint[an] + Radius * Math.Cos(B + Angle);
        Center[aa] = CurPoint[aa] + Radius * Math.Sin(B + Angle);

        // Makes the host get a negative radius for clockwise arcs in both branches.
        if (MotionType == TMotionType.mtCircularCW)
          Radius = -Math.Abs(Radius);

        CanBeFull = false;
      }

      // GetLastPlane substitutes ptXY for any plane outside the range from ptXY to ptZX.
      CLR.ArcTo2d(ToPoint(Point), ToPoint(Center), GetLastPlane(), Radius, CanBeFull);
    }

    public TNCPlaneType GetLastPlane()
    {
      if ((LastPlane >= TNCPlaneType.ptXY) && (LastPlane <= TNCPlaneType.ptZX))
        return LastPlane;
      else
        return TNCPlaneType.ptXY;
    }
    #endregion

    #region Работа с командами
    public void AddDelayedCmd(TDelayedCmd Cmd)
    {
      // Packs the command's integer value into the pointer-sized parameter; Interprete unpacks it
      // the same way.
      BEA.Add(TNCExecObj.exObj, (IntPtr)(int)Cmd);
    }

    public void AddMoveCmd()
    {
      // Because BeforeInterprete clears the flag, several axis or center words in one block still
      // produce a single CmdMove.
      if (DelayedCmdMove)
        return;

      // Добавляем задержанную команду
      AddDelayedCmd(TDelayedCmd.dcCmdMove);
      DelayedCmdMove = true;
    }
    #endregion

    #region Работа с регистрами
    public int Axis_ByReg(string Reg)
    {
      // Unknown names map to 0 (X); the names are those of the axis registers in
      // TRegisterList.Fill.
      int Index = 0;
      if (Reg == "X")
        Index = 0;
      else if (Reg == "Y")
        Index = 1;
      else if (Reg == "Z")
        Index = 2;

      return Index;
    }

    public int AxisC_ByReg(string Reg)
    {
      // Same mapping for XC, YC, ZC, the names of the I, J, K registers; unknown names also map to
      // X.
      int Index = 0;
      if (Reg == "XC")
        Index = 0;
      else if (Reg == "YC")
        Index = 1;
      else if (Reg == "ZC")
        Index = 2;

      return Index;
    }
    #endregion
  }
}
