using Assets.Scripts.Common;

namespace Assets.Scripts.Model.Assembly
{
    /// <summary>
    /// Настройки сборки
    /// </summary>
    public class AssemblySettings
    {
        /// <summary>
        /// Возвращает или задаёт значение, указывающее, следует ли привязывать базу к позиционеру
        /// </summary>
        public bool SnapBaseToPositioner { get; set; }

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, следует ли перемещать систему координат с базой робота
        /// </summary>
        public bool MoveCSWithRobotBase { get; set; } = true;

        /// <summary>
        /// Возвращает или задаёт идентификатор оси базы робота
        /// </summary>
        public string RobotBaseAxisID { get; set; } = "";

        /// <summary>
        /// Возвращает или задает значение, указывающее, параллельны ли второй и третий суставы робота в кинематике Fanuc
        /// </summary>
        public bool IsFanucParallelJoints23 { get; set; } = true;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, следует ли поменять местами системы координат инструмента и детали
        /// </summary>
        public bool SwapToolAndWorkpieceFrames { get; set; }

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, поддерживается ли дуговая интерполяция
        /// </summary>
        public bool UseArc { get; set; } = true;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, следует ли использовать дуговую интерполяцию в плоскости XY
        /// </summary>
        public bool UseArcsInXYPlane { get; set; } = true;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, следует ли использовать дуговую интерполяцию в плоскости YZ
        /// </summary>
        public bool UseArcsInYZPlane { get; set; } = false;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, следует ли использовать дуговую интерполяцию в плоскости ZX
        /// </summary>
        public bool UseArcsInZXPlane { get; set; } = false;

        /// <summary>
        /// Возвращает или задаёт способ деления окружностей при дуговой интерполяции
        /// </summary>
        public string CirclesDivision { get; set; } = "Halves";

        /// <summary>
        /// Возвращает или задаёт минимальную длину дуги для вывода в режиме дуговой интерполяции
        /// </summary>
        public float MinArcLength { get; set; } = 3.0f;

        /// <summary>
        /// Возвращает или задаёт максимальный радиус дуги для вывода в режиме дуговой интерполяции
        /// </summary>
        public float MaxArcRadius { get; set; } = 1000.0f;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, следует ли использовать дуги в пространстве
        /// </summary>
        public bool SpatialArcs { get; set; } = true;

        /// <summary>
        /// Возвращает или задаёт минимальное расстояние для контроллера
        /// </summary>
        public float MinDistance { get; set; } = 0.5f;

        /// <summary>
        /// Возвращает или задаёт метод переориентации
        /// </summary>
        public string ReorientationMode { get; set; } = "rmPath";

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, поддерживаются ли управляющие выраженияи при перестановке осей
        /// </summary>
        public bool DefaultFlips { get; set; } = true;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, следует ли переставлять первую ось
        /// </summary>
        public bool FlipA1 { get; set; } = false;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, следует ли переставлять третью ось
        /// </summary>
        public bool FlipA3 { get; set; } = false;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, следует ли переставлять пятую ось
        /// </summary>
        public bool FlipA5 { get; set; } = false;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, компенсируется ли СИ с инструментом
        /// </summary>
        public bool IsToolTipCompensated { get; set; } = true;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, компенсируется ли СИ с нулевой точкой детали
        /// </summary>
        public bool IsWorkpieceZeroCompensated { get; set; } = false;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, компенсируется ли СИ с осями координат
        /// </summary>
        public bool IsCoordinateAxesCompensated { get; set; } = false;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, компенсируется ли TCPM с СИ с инструментом
        /// </summary>
        public bool IsTCPMToolTipCompensated { get; set; } = true;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, компенсируется ли TCPM с СИ с нулевой точкой детали
        /// </summary>
        public bool IsTCPMWorkpieceZeroCompensated { get; set; } = true;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, компенсируется ли TCPM с СИ с осями координат
        /// </summary>
        public bool IsTCPMCoordinateAxesCompensated { get; set; } = true;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, доступен ли режим TCPM
        /// </summary>
        public bool TCPMAvailable { get; set; }

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, поддерживается ли полярная интерполяция
        /// </summary>
        public bool PolarAvailable { get; set; } = false;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, поддерживается ли полярная интерполяция в ЧПУ
        /// </summary>
        public bool CNCSupPolar { get; set; } = true;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, поддерживается ли цилиндрическая интерполяция
        /// </summary>
        public bool CylindAvailable { get; set; } = false;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, поддерживается ли цилиндрическая интерполяция в ЧПУ
        /// </summary>
        public bool CNCSupCylind { get; set; } = false;

        /// <summary>
        /// Возвращает или задаёт значение, указывающее, допускаются ли ускоренные перемещения внутри интерполяции ЧПУ
        /// </summary>
        public bool AllowRapidInsideCNCInterpolation { get; set; } = true;

        /// <summary>
        /// Возвращает или задаёт способ вывода команды смены инструмента. 
        /// Вывод осуществляется либо в интервале между двумя последовательными перемещениями, либо в начале следующего перемещения
        /// </summary>
        public string ToolChangeOutputMode { get; set; } = "Machine";

        /// <summary>
        /// Возвращает или задаёт разрешение визуализации сборки
        /// </summary>
        public string SimulationResolution { get; set; } = "srHigh";

        /// <summary>
        /// Возвращает или задаёт список опорных точек
        /// </summary>
        public string ApproachRefPoints { get; set; } = "";

        /// <summary>
        /// Возвращает или задаёт список возвращающихся опорных точек
        /// </summary>
        public string ReturnRefPoints { get; set; } = "";

        /// <summary>
        /// Возвращает или задаёт допуск обнаружения зарезов
        /// </summary>
        public ConvertableUnitsValue GougeDetectionTolerance { get; set; } = new ConvertableUnitsValue(Assembly.Units.MilliMeter, 0.5f);

        /// <summary>
        /// Сбрасывает настройки сборки
        /// </summary>
        public void Reset()
        {
            // "Измерения и калибровка"

            SnapBaseToPositioner = false;

            // Reset restores the same values as the property initializers; keep both in step when
            // a default changes.
            MoveCSWithRobotBase = true;
            RobotBaseAxisID = "";

            IsFanucParallelJoints23 = true;

            // TCPMAvailable, the compensation flags, reference point lists and
            // SwapToolAndWorkpieceFrames are restored to their defaults here as well.
            SwapToolAndWorkpieceFrames = false;

            IsToolTipCompensated = true;
            IsWorkpieceZeroCompensated = false;
            IsCoordinateAxesCompensated = false;
            IsTCPMToolTipCompensated = true;
            IsTCPMWorkpieceZeroCompensated = true;
            IsTCPMCoordinateAxesCompensated = true;
            TCPMAvailable = false;

            ApproachRefPoints = "";
            ReturnRefPoints = "";

            // "Интерполяции"

            UseArc = true;

            UseArcsInXYPlane = true;
            UseArcsInYZPlane = false;
            UseArcsInZXPlane = false;

            CirclesDivision = "Halves";

            MinArcLength = 3.0f;
            MaxArcRadius = 1000.0f;
            SpatialArcs = true;
            MinDistance = 0.5f;

            // "Управление ориентацией"

            ReorientationMode = "rmPath";
            DefaultFlips = true;
            FlipA1 = false;
            FlipA3 = false;
            FlipA5 = false;

            // A new object is created instead of resetting the old one, so anyone holding the
            // previous tolerance keeps its old units and value.
            GougeDetectionTolerance = new ConvertableUnitsValue(Assembly.Units.MilliMeter, 0.5f);

            SimulationResolution = "srHigh";

            // "Функциональные возможности ЧПУ"

            PolarAvailable = false;
            CNCSupPolar = true;
            CylindAvailable = false;
            CNCSupCylind = false;
            AllowRapidInsideCNCInterpolation = true;
            ToolChangeOutputMode = "Machine";
        }

        /// <summary>
        /// Устанавливает значение, указывающее, как будут делиться окружности при дуговой интерполяции
        /// </summary>
        /// <param name="val">Значение, указывающее, как будут делиться окружности:
        /// 0 - Halves,
        /// 1 - Quadrants,
        /// 2 - DoNotBreak</param>
        public void SetCirclesDivision(int val)
        {
            // Values outside 0 to 2 leave the current setting unchanged rather than failing.
            switch (val)
            {
                case 0:
                    CirclesDivision = "Halves"; 
                    break;
                case 1:
                    CirclesDivision = "Quadrants";
                    break;
                case 2:
                    CirclesDivision = "DoNotBreak";
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Возвращает значение, указывающее, как будут делиться окружности при дуговой интерполяции
        /// </summary>
        /// <returns>Значение, указывающее, как будут делиться окружности:
        /// 0 - Halves,
        /// 1 - Quadrants,
        /// 2 - DoNotBreak</returns>
        public int GetCirclesDivision()
        {
            int temp = 0;
            // An unknown string maps to 0, the same code as "Halves", so the getter cannot tell
            // them apart.
            switch (CirclesDivision)
            {
                case "Halves":
                    temp = 0;
                    break;
                case "Quadrants":
                    temp = 1;
                    break;
                case "DoNotBreak":
                    temp = 2;
                    break;
                default: break;
            }

            return temp;
        }

        /// <summary>
        /// Устанавливает значение, указывающее, как будет производиться визуализация сборки
        /// </summary>
        /// <param name="val">Значение, указывающее, как будет производиться визуализация сборки:
        /// 0 - высоким разрешением, 
        /// 1 - оптимальным разрешением, 
        /// 2 - низким разрешением</param>
        public void SetSimulationResolution(int val)
        {
            // Values outside 0 to 2 keep the current resolution.
            switch (val)
            {
                case 0:
                    SimulationResolution = "srHigh";
                    break;
                case 1:
                    SimulationResolution = "srStandard";
                    break;
                case 2:
                    SimulationResolution = "srLow";
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Возвращает значение, указывающее, как будет производиться визуализация сборки
        /// </summary>
        /// <returns> Значение, указывающее, как будет производиться визуализация сборки:
        /// 0 - высоким разрешением, 
        /// 1 - оптимальным разрешением, 
        /// 2 - низким разрешением</returns>
        public int GetSimulationResolution()
        {
            int temp = 0;
            // An unknown string reads back as 0, as for "srHigh".
            switch (SimulationResolution)
            {
                case "srHigh":
                    temp = 0;
                    break;
                case "srStandard":
                    temp = 1;
                    break;
                case "srLow":
                    temp = 2;
                    break;
                default: break;
            }

            return temp;
        }

        /// <summary>
        /// Устанавливает метод переориентации
        /// </summary>
        /// <param name="val">Метод переориентации:
        /// 0 - путь, 
        /// 1 - базовая система координат</param>
        public void SetReorientationMode(int val)
        {
            // Only 0 and 1 are accepted; other values keep the current mode.
            switch (val)
            {
                case 0:
                    ReorientationMode = "rmPath";
                    break;
                case 1:
                    ReorientationMode = "rmBaseCS";
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Возвращает метод переориентации
        /// </summary>
        /// <returns>Метод переориентации:
        /// 0 - путь, 
        /// 1 - базовая система координат</returns>
        public int GetReorientationMode()
        {
            int temp = 0;
            // An unknown mode reads back as 0, as for "rmPath".
            switch (ReorientationMode)
            {
                case "rmPath":
                    temp = 0;
                    break;
                case "rmBaseCS":
                    temp = 1;
                    break;
                default: break;
            }

            return temp;
        }

        /// <summary>
        /// Возвращает способ вывода команды смены инструмента
        /// </summary>
        /// <returns>Способ вывода команды смены инструмента:
        /// 0 - Tooltip,
        /// 1 - RefPoint,
        /// 2 - Machine</returns>
        public int GetToolChangeOutputMode()
        {
            int temp = 0;
            // The numeric order here is Tooltip, RefPoint, Machine, so the default "Machine" reads
            // back as 2 while an unknown string reads back as 0.
            switch (ToolChangeOutputMode)
            {
                case "Tooltip":
                    temp = 0;
                    break;
                case "RefPoint":
                    temp = 1;
                    break;
                case "Machine":
                    temp = 2;
                    break;
                default: break;
            }

            return temp;
        }

        /// <summary>
        /// Устанавливает способ вывода команды смены инструмента
        /// </summary>
        /// <param name="val">Способ вывода команды смены инструмента:
        /// 0 - Tooltip,
        /// 1 - RefPoint,
        /// 2 - Machine</param>
        public void SetToolChangeOutputMode(int val)
        {
            // Values outside 0 to 2 leave the mode unchanged.
            switch (val)
            {
                case 0:
                    ToolChangeOutputMode = "Tooltip";
                    break;
                case 1:
                    ToolChangeOutputMode = "RefPoint";
                    break;
                case 2:
                    ToolChangeOutputMode = "Machine";
                    break;
                default: break;
            }
        }
    }
}
