using System;

namespace PritaRex.SCPostprocessor
{
    using PritaRex.VecMatrLib;
    using PritaRex.STDefLib;

    // ----------------------------------------------------------------
    /// <summary>
    /// Тип команды CLData
    /// </summary>
    // ----------------------------------------------------------------
    public enum CLDCmdType : uint
    {
        /// <summary>
        /// Each value is a fixed numeric command code, and ICLDCommand.CmdTypeCode reports the same
        /// number as an int, so values must stay as they are, while members may be reordered. Every
        /// code fits in int. Unknown (0) is also the default value of the type.
        /// </summary>
        Unknown = 0,
        /// <summary> Start and end of the project, sent by the interpreter around the commands </summary>
        FirstCommand = 1,
        LastCommand = 2,
        AxesBrake = 2012,
        /// <summary>
        /// Codes are not contiguous, so enumerate members with Enum.GetValues rather than a numeric
        /// range.
        /// </summary>
        Circle = 15000,
        Clamp = 1074,
        Comment = 1065,
        Coolnt = 1030,
        Coolant = 1030,
        CutCom = 1007,
        Cycle = 1054,
        Delay = 1010,
        EDMMove = 16001,
        ExtCycle = 1053,
        Fedrat = 1009,
        Feedrate = 1009,
        Fini = 14000,
        From = 5003,
        GoHome = 17,
        Goto = 5005,
        Insert = 1046,
        Interpolation = 1047,
        LoadTl = 1055,
        LoadTool = 1055,
        MultiArc = 9014,
        MultiGoto = 9010,
        OpStop = 2003,
        Origin = 1027,
        PPFun = 1079,
        PPrint = 1044,
        PartNo = 1045,
        PhysicGoto = 9013,
        Plane = 99,
        Power = 2018,
        Rapid = 2005,
        SelWorkpiece = 2011,
        SingleThread = 1037,
        SinglePassThread = 1037,
        Spindl = 1031,
        SpindleControl = 1031,
        Stop = 2002,
        Structure = 2015,
        TLContact = 2017,
        Takeover = 2010,
        WaitSyncPoint = 2014,
        SyncAxes = 2016,
        Effector = 2019
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Тип кодового файла
    /// </summary>
    // ----------------------------------------------------------------
    public enum CLDFileType
    {
        /// <summary> Неопределенный (ошибочный) тип </summary>
        Unknown = 0,
        /// <summary> Тех.операция проекта </summary>
        TechOperation = 1,
        /// <summary> Вложенная в проект подпрограмма </summary>
        NCSub = 2,
        /// <summary> Проект целиком </summary>
        CAMProject = 3
    };

    // ----------------------------------------------------------------
    /// <summary>
    /// Режим движения подачи
    /// </summary>
    // ----------------------------------------------------------------
    [Flags]
    public enum CLDFeedKind
    {
        /// <summary> Рабочее движение </summary>
        Working = 0,
        /// <summary> Быстрое перемещение </summary>
        Rapid = 1,
        /// <summary> Первый подход </summary>
        First = 2,
        /// <summary> Заглубление </summary>
        Engage = 4,
        /// <summary> Выход </summary>
        Retract = 8,
        /// <summary> Врезание в продольном направлении (вдоль оси резца) </summary>
        Plunge = 16,
        /// <summary> Доработка </summary>
        Finish = 32,
        /// <summary> Радиальный проход </summary>
        Next = 64,
        /// <summary> Радиальный возврат </summary>
        Return = 128,
        /// <summary> Подход с перемещением сразу по пяти координатам </summary>
        Approach = 256,
        /// <summary> Быстрое перемещение сразу по пяти координатам </summary>
        Rapid5D = 512,
        /// <summary> Переход от рабочего к безопасному участку, подача на резец не включается </summary>
        TransitionOnSafe = 1024,
        /// <summary> Подход из безопасной точки, подача не включается </summary>
        ApproachFromSafe = 2048,
        /// <summary> Возврат к безопасной точке, подача не включается </summary>
        ReturnToSafe = 4096,
        /// <summary> Продольный проход (вдоль образующей) </summary>
        LongNext = 8192,
        /// <summary> Шаг резьбы </summary>
        ThreadPitch = 16384,
        /// <summary> Overload </summary>
        Overload = 1073741824
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Единицы измерения подачи
    /// </summary>
    // ----------------------------------------------------------------
    public enum CLDFeedUnits
    {
        /// <summary> Милиметры в минуту [mm/min]</summary>
        MPM = 0,
        /// <summary> Милиметры за оборот [mm/rev]</summary>
        MPR = 1,
        /// <summary> Условный код, нуждается в трансляции [none]</summary>
        ConditionCode = 2
    };

    // ----------------------------------------------------------------
    /// <summary>
    /// Режим интерполяции
    /// </summary>
    // ----------------------------------------------------------------
    public enum CLDInterpMode
    {
        /// <summary> Неопределено </summary>
        Unknown = 0,
        /// <summary> Полярная интерполяция </summary>
        Polar = 1,
        /// <summary> Цилиндрическая интерполяция </summary>
        Cylindrical = 2,
        /// <summary> Многоосевая интерполяция </summary>
        MultiAxis = 3
    };

    // ----------------------------------------------------------------
    /// <summary>
    /// Тип точки, задаваемой командой "ORIGIN"
    /// </summary>
    // ----------------------------------------------------------------
    public enum CLDOriginType
    {
        /// <summary> База заготовки </summary>
        WorkpieceCS = 0,
        /// <summary> Локальная СК оснастки </summary>
        LocalCS = 1
    };

    // ----------------------------------------------------------------
    /// <summary>
    /// Алгоритм установки базы в новую позицию, заданную командой "ORIGIN"
    /// </summary>
    // ----------------------------------------------------------------
    public enum CLDOriginPositionMode
    {
        /// <summary> При переставовке базы угловое положение остается неизменным,
        /// т.е. оси поворотов не изменяются </summary>
        Stay = 0,
        /// <summary> При переставовке базы изменяется угловое положение,
        /// т.е. оси поворотов переходят в новую позицию </summary>
        Turn = 1,
        /// <summary> При переставовке базы оси поворотов сохраняют определенное
        /// движением технолога относительное положение </summary>
        Move = 2
    };

    // ----------------------------------------------------------------
    /// <summary>
    /// Плоскость круговой интерполяции
    /// </summary>
    // ----------------------------------------------------------------
    public enum CLDPlaneType
    {
        /// <summary> X-Y, Z - ось резца, G17 </summary>
        XY = 17,
        /// <summary> Y-Z, X - ось резца, G19 </summary>
        YZ = 19,
        /// <summary> Z-X, Y - ось резца, G18 </summary>
        ZX = 18,
        /// <summary> Y-X, Z - ось резца инвертирована </summary>
        InvXY = -17,
        /// <summary> Z-Y, X - ось резца инвертирована </summary>
        InvYZ = -19,
        /// <summary> X-Z, Y - ось резца инвертирована </summary>
        InvZX = -18
    };

    // ----------------------------------------------------------------
    /// <summary>
    /// Направление вращения шпинделя
    /// </summary>
    // ----------------------------------------------------------------
    public enum CLDRotationDir
    {
        /// <summary> Стоп </summary>
        Stopped = 0,
        /// <summary> По часовой стрелке </summary>
        CW = 1,
        /// <summary> против часовой стрелки </summary>
        CCW = 2
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Действие шпинделя
    /// </summary>
    // ----------------------------------------------------------------
    public enum CLDSpindleAction
    {
        /// <summary> Есть вращение </summary>
        On = 0,
        /// <summary> Стоп </summary>
        Off = 1,
        /// <summary> Ориентация </summary>
        Orient = 2,
        Start = On,
        Stop = Off
    };

    /// <summary>
    /// Cycle codes
    /// </summary>
    // ----------------------------------------------------------------
    public static class CLDCycle
    {
        /// <summary>
        /// Turning finishing cycle
        /// </summary>
        public const uint LatheFinishing = 400;
        /// <summary>
        /// Turning roughing cycle
        /// </summary>
        public const uint LatheRoughing = 401;
        /// <summary>
        /// Grooving cycle
        /// </summary>
        public const uint LatheGrooving = 402;
        /// <summary>
        /// Threading cycle G76
        /// </summary>
        public const uint LatheThreadingG76 = 403;
        /// <summary>
        /// Threading cycle G92
        /// </summary>
        public const uint LatheThreadingG92 = 404;
        /// <summary>
        /// Drilling cycle
        /// </summary>
        public const uint Drill = 481;
        /// <summary>
        /// Facing cycle
        /// </summary>
        public const uint Face = 482;
        /// <summary>
        /// Chip removing cycle
        /// </summary>
        public const uint ChipRemoving = 483;
        /// <summary>
        /// Chip breaking cycle
        /// </summary>
        public const uint ChipBreaking = 473;
        /// <summary>
        /// Tapping cycle
        /// </summary>
        public const uint Tap = 484;
        /// <summary>
        /// Bore boring cycle
        /// </summary>
        public const uint Bore5 = 485;
        /// <summary>
        /// Bore boring cycle
        /// </summary>
        public const uint Bore6 = 486;
        /// <summary>
        /// Bore boring cycle
        /// </summary>
        public const uint Bore7 = 487;
        /// <summary>
        /// Bore boring cycle
        /// </summary>
        public const uint Bore8 = 488;
        /// <summary>
        /// Bore boring cycle
        /// </summary>
        public const uint Bore9 = 489;
        /// <summary>
        /// ThreadMill cycle
        /// </summary>
        public const uint ThreadMill = 490;
        /// <summary>
        /// Hole / Pocketing cycle
        /// </summary>
        public const uint HolePocketing = 491;
        /// <summary>
        /// Groove boring cycle
        /// </summary>
        public const uint GrooveBoring = 492;
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Формат кода оту
    /// </summary>
    // ----------------------------------------------------------------
    public enum CodeParamType
    {
        /// <summary> Вещественное число </summary>
        Flt,
        /// <summary> Целое число </summary>
        Int,
        /// <summary> Логическая переменная </summary>
        Bol,
        /// <summary> Строковая переменная </summary>
        Str
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Режим движения электроэрозионного станка
    /// </summary>
    // ----------------------------------------------------------------
    public enum CLDEDMMotionMode
    {
        /// <summary> Ускоренные перемещения </summary>
        Rapid,
        /// <summary> Plain 2D </summary>
        Plain2D,
        /// <summary> Taper 2D </summary>
        Taper2D,
        /// <summary> Multi profile 4D </summary>
        MultiProf4D,
        /// <summary> Cuts only 4D </summary>
        CutsOnly4D,
        RapidTraverse = Rapid,
        Plain2DMove = Plain2D,
        Taper2DMove = Taper2D,
        MultiProf4DMove = MultiProf4D,
        CutsOnly4DMove = CutsOnly4D
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Направление режущей кромки относительно резьбы
    /// </summary>
    // ----------------------------------------------------------------
    public enum CLDThreadOrient
    {
        /// <summary> Нарезание наружной резьбы </summary>
        OD,
        /// <summary> Нарезание внутренней резьбы </summary>
        ID,
        /// <summary> Нарезание торцовой резьбы </summary>
        Face,
        OutsideDiameter = OD,
        InsideDiameter = ID
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Режим задания шага резьбы
    /// </summary>
    // ----------------------------------------------------------------
    public enum CLDThreadUnits
    {
        /// <summary> Шаг в единицах длины </summary>
        Distance,
        /// <summary> Число ниток резьбы, приходящихся на единицу длины </summary>
        ThreadsPerUnit
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Режим управления скорости шпинделя
    /// </summary>
    // ----------------------------------------------------------------
    public enum CLDSpindleSpeedMode
    {
        /// <summary> Неопределено </summary>
        Unknown = 0,
        /// <summary> Обороты [об/мин] </summary>
        RPM = 1,
        /// <summary> Постоянная скорость резания </summary>
        CSS = 2
    }

    /// <summary>
    /// RollMode
    /// </summary>
    // ----------------------------------------------------------------
    public enum EDMRollMode
    {
        /// <summary> Off </summary>
        Off,
        /// <summary> Sharp </summary>
        Sharp,
        /// <summary> Коническая поверхность </summary>
        Conical,
        /// <summary> Цилиндрическая поверхность</summary>
        Cylindrical,
        /// <summary> Fixed </summary>
        Fixed
    }
} // namespace PritaRex.SCPostprocessor
