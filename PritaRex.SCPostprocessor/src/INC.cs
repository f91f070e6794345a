using System;

namespace PritaRex.SCPostprocessor
{
    using PritaRex.VecMatrLib;
    using PritaRex.STDefLib;

    // ----------------------------------------------------------------
    /// <summary> Interface named properties indexer </summary>
    // ----------------------------------------------------------------
    public interface INamedPropertyIndexer
    {
        /// <summary>
        /// PostSettingsProperty resolves this through NamedPropIterator.FindNode, starting from the
        /// receiving node.
        /// </summary>
        INamedProperty this[string PName] { get; }
    }

    // ----------------------------------------------------------------
    /// <summary> Interface named properties with array indexer </summary>
    // ----------------------------------------------------------------
    public interface IArrayNamedPropertyIndexer
    {
        /// <summary>
        /// PostSettingsProperty yields null when the node found is not an
        /// INamedPropertiesCollection.
        /// </summary>
        INamedPropertiesCollection this[string PName] { get; }
    }

    // ----------------------------------------------------------------
    /// <summary> Interface named properties with string indexer </summary>
    // ----------------------------------------------------------------
    public interface IStringNamedPropertyIndexer
    {
        /// <summary>
        /// PostSettingsProperty returns "" for a name it cannot find.
        /// </summary>
        string this[string PName] { get; set; }
    }

    // ----------------------------------------------------------------
    /// <summary> Interface named properties with integer indexer </summary>
    // ----------------------------------------------------------------
    public interface IIntegerNamedPropertyIndexer
    {
        /// <summary>
        /// PostSettingsProperty returns 0 for a missing name and rounds double parameters to the
        /// nearest int, ties to even.
        /// </summary>
        int this[string PName] { get; set; }
    }

    // ----------------------------------------------------------------
    /// <summary> Interface named properties with float (real) indexer </summary>
    // ----------------------------------------------------------------
    public interface IFloatNamedPropertyIndexer
    {
        /// <summary>
        /// PostSettingsProperty returns 0.0 for a missing name, and 1 or 0 for boolean parameters.
        /// </summary>
        double this[string PName] { get; set; }
    }

    // ----------------------------------------------------------------
    /// <summary> Interface named properties with boolean (logical) indexer </summary>
    // ----------------------------------------------------------------
    public interface IBooleanNamedPropertyIndexer
    {
        /// <summary>
        /// PostSettingsProperty returns false for a missing name and treats numeric parameters as
        /// true when nonzero.
        /// </summary>
        bool this[string PName] { get; set; }
    }

    // ----------------------------------------------------------------
    /// <summary> Интерфейс именованного свойства </summary>
    // ----------------------------------------------------------------
    public interface INamedProperty : INamedPropertyIndexer,
        IArrayNamedPropertyIndexer, IFloatNamedPropertyIndexer, IIntegerNamedPropertyIndexer,
        IBooleanNamedPropertyIndexer, IStringNamedPropertyIndexer
    {
        /// <summary> Имя свойства </summary>
        string Name { get; }

        /// <summary> Родитель </summary>
        INamedProperty Parent { get; }

        /// <summary> Direct child by name, or null </summary>
        INamedProperty FindChild(string Name);

        /// <summary> Child after ChildParam (the first one for null), or null at the end </summary>
        INamedProperty GetNextChild(INamedProperty ChildParam);

        /// <summary> 
        /// Упрощенный тип свойства
        /// </summary>
        NamedParamType SimpleType { get; }

        /// <summary> Содержимое свойства в формате строки </summary>
        new string ValueAsString { get; set; }

        /// <summary> Содержимое свойства в формате double </summary>
        new double ValueAsDouble { get; set; }

        /// <summary> Содержимое свойства в формате int </summary>
        new int ValueAsInteger { get; set; }

        /// <summary> Содержимое свойства в формате bool </summary>
        new bool ValueAsBoolean { get; set; }

        // Set of structured indexers
        INamedPropertyIndexer Ptr { get; }
        /// <summary>
        /// These and Ptr expose the same object under one indexer interface each. The six inherited
        /// string indexers differ only in result type, so prm["X"] on INamedProperty does not
        /// compile.
        /// </summary>
        IArrayNamedPropertyIndexer Arr { get; }
        IStringNamedPropertyIndexer Str { get; }
        IIntegerNamedPropertyIndexer Int { get; }
        IFloatNamedPropertyIndexer Flt { get; }
        IBooleanNamedPropertyIndexer Bol { get; }
    }

    /// <summary>
    /// Interface <see cref="IBinaryNCStorage"/> represents a Binary NC program. 
    /// </summary>
    // ----------------------------------------------------------------
    public interface IBinaryNCStorage : INCStorage
    {
        /// <summary>
        /// Adds the specified bytes to the end of the NC program. 
        /// </summary>
        void AppendBytes(byte[] b);

        /// <summary> 
        /// Returns the specified number of bytes from the given position. 
        /// </summary>
        byte[] ReadBytes(INCLabel pos, int byteCount);

        /// <summary>
        /// Inserts the specified bytes at the given position. 
        /// </summary>
        void PasteBytes(INCLabel pos, byte[] b);

        /// <summary> 
        /// Returns the specified number of bytes and then removes them. 
        /// </summary>
        byte[] CutBytes(INCLabel pos, int byteCount);
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDCommand"/> represents a options of a CLD command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDCommand : INamedProperty
    {
        /// <summary>
        /// Gets the command type as enumerated constant
        /// </summary>
        CLDCmdType CmdType { get; }

        /// <summary>
        /// Gets the command type as integer
        /// </summary>
        int CmdTypeCode { get; }

        /// <summary>
        /// Gets the command type caption
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// String command representation.
        /// </summary>
        string CLDataS { get; }

        /// <summary>
        /// Index of the command in the file
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Gets the CLD array of the command.
        /// </summary>
        CLDArray CLD { get; }

        /// <summary>
        /// CLD file object
        /// </summary>
        ICLDFile CLDFile { get; }

        /// <summary>
        /// Returns TechOperation object for commands within TechOperation file
        /// </summary>
        ICLDTechOperation TechOperation { get; }

        /// <summary>
        /// Returns CLDSub object for commands within CLDSub file
        /// </summary>
        ICLDSub CLDSub { get; }

        /// <summary>
        /// The next command object
        /// </summary>
        ICLDCommand Next { get; }

        /// <summary>
        /// The previous command object
        /// </summary>
        ICLDCommand Prev { get; }

        /// <summary>
        /// The next motion command object
        /// </summary>
        ICLDMotionCommand NextMotion { get; }

        /// <summary>
        /// The previous motion command object
        /// </summary>
        ICLDMotionCommand PrevMotion { get; }

        /// <summary>
        /// Finds the next command of the specific type after this command within the file.
        /// </summary>
        /// <param name="commandType">Command type</param>
        /// <param name="offset">Command offset to search from</param>
        /// <param name="commandCount">Maximum count of commands to search</param>
        ICLDCommand FindNextCommand(CLDCmdType commandType, int offset, int commandCount);

        /// <summary>
        /// Finds the next command of the specific type after this command within the file.
        /// </summary>
        /// <param name="commandType">Command type</param>
        /// <param name="offset">Command offset to search from</param>
        ICLDCommand FindNextCommand(CLDCmdType commandType, int offset);

        /// <summary>
        /// Finds the next command of the specific type after this command within the file
        /// </summary>
        /// <param name="commandType">Command type</param>
        ICLDCommand FindNextCommand(CLDCmdType commandType);

        /// <summary>
        /// Finds the next command of the specific type after this fileOffset-th file of the project and cmdOffset-th command of the file.
        /// </summary>
        /// <param name="commandType">Command type</param>
        /// <param name="fileOffset">Offset of file where to search withing the project. 
        /// 0 is the file of this command.</param>
        /// <param name="cmdOffset">Command offset to search from</param>
        /// <param name="commandCount">Maximum count of commands to search</param>
        ICLDCommand FindNextCommandOfProject(CLDCmdType commandType, int fileOffset, int cmdOffset, int commandCount);

        /// <summary>
        /// Finds the next command of the specific type within the project.
        /// </summary>
        /// <param name="commandType">Command type</param>
        /// <param name="offset">Command offset to search from</param>
        /// <param name="commandCount">Maximum count of commands to search</param>
        ICLDCommand FindNextCommandOfProject(CLDCmdType commandType, int offset, int commandCount);

        /// <summary>
        /// Finds the next command of the specific type within the project.
        /// </summary>
        /// <param name="commandType">Command type</param>
        /// <param name="offset">Command offset to search from</param>
        ICLDCommand FindNextCommandOfProject(CLDCmdType commandType, int offset);

        /// <summary>
        /// Finds the next command of the specific type within the project.
        /// </summary>
        /// <param name="commandType">Command type</param>
        ICLDCommand FindNextCommandOfProject(CLDCmdType commandType);

    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDAxesBrakeCommand"/> represents a options of a CLD command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDAxesBrakeCommand : ICLDCommand
    {
        /// <summary> Количество осей </summary>
        int AxesCount { get; }

        /// <summary>
        /// Оси команды
        /// </summary>
        // ----------------------------------------------------------------
        ICLDBrakeAxesIndexer Axis { get; }

        /// <summary>
        /// Перечислитель осей
        /// </summary>
        System.Collections.IEnumerable Axes { get; }

        /// <summary>
        /// Проверяет наличие среди команд команды для оси с описанным ID
        /// </summary>
        /// <param name="ID">ID оси</param>
        bool HasAxis(string ID);
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Индексер осей команды торможения
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDBrakeAxesIndexer
    {
        /// <summary>
        /// Доступ к оси по её индексу в плоском массиве
        /// </summary>
        // ----------------------------------------------------------------
        CLDAxisBrake this[int Index] { get; }

        /// <summary>
        /// Доступ к оси по её id
        /// </summary>
        // ----------------------------------------------------------------
        CLDAxisBrake this[string ID] { get; }

        /// <summary>Axis </summary>
        CLDAxisBrake A { get; }
        /// <summary>Axis </summary>
        CLDAxisBrake B { get; }
        /// <summary>Axis </summary>
        CLDAxisBrake C { get; }
        /// <summary>Axis </summary>
        CLDAxisBrake C1 { get; }
        /// <summary>Axis </summary>
        CLDAxisBrake C2 { get; }
        /// <summary>Axis </summary>
        CLDAxisBrake E1 { get; }
        /// <summary>Axis </summary>
        CLDAxisBrake E2 { get; }
        /// <summary>Axis </summary>
        CLDAxisBrake E3 { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDCircleCommand"/> 
    /// represents a options of a CLD "circle (arc) motion" command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDCircleCommand : ICLDMotionCommand, ICLDCommand
    {
        // Свойства команды на круговое перемещение инструмента --------
        TInp3DPoint SP { get; }         // Круговое – точка старта
        TInp3DPoint Center { get; }     // Круговое – абсолютные координаты центра дуги
        TInp3DPoint IncCenter { get; }  // Круговое – инкрементальное положение центра дуги
        double R { get; }               // Круговое – радиус дуги
        double RAbs { get; }            // Круговое – абсолютный радиус дуги
        double RIso { get; }            // Круговое – радиус дуги в плоскости интерполяции
        int Dir { get; }                // Круговое – направление дуги 
        int Plane { get; }              // Круговое – плоскость интерполяции 
        double Length { get; }          // Круговое – длина дуги
        double Ang { get; }             // Круговое – центральный угол.
        double SAng { get; }            // Круговое – начальный угол дуги в плоскости интерполяции
        double EAng { get; }            // Круговое – конечный угол дуги
        double HelixAng { get; }        // Круговое – угол подъема при винтовой интерполяции
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDClampCommand"/> represents 
    /// a options of a CLD "clamp" command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDClampCommand : ICLDCommand
    {
        /// <summary>
        /// Идентификатор механизма зажима
        /// </summary>
        int ClampID { get; }
        /// <summary>
        /// Включить ?
        /// </summary>
        bool IsOn { get; }
        /// <summary>
        /// Выключить ?
        /// </summary>
        bool IsOff { get; }
        /// <summary>
        /// Направление перемещения
        /// </summary>
        int Direction { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDCommentCommand"/> represents 
    /// a options of a CLD "comment" command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDCommentCommand : ICLDCommand
    {
        string Text { get; }
        string UpperCaseText { get; }
        bool IsOperationName { get; }
        bool IsToolName { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDCoolantCommand"/> 
    /// represents a options of a CLD "coolant" command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDCoolantCommand : ICLDCommand
    {
        /// <summary>
        /// Включить ?
        /// </summary>
        bool IsOn { get; }
        /// <summary>
        /// Выключить ?
        /// </summary>
        bool IsOff { get; }
        /// <summary>
        /// Количество трубок
        /// </summary>
        int TubeCount { get; }
        /// <summary>
        /// Включенные трубки
        /// </summary>
        ICLDCoolantTubeIndexer TubeIsOn { get; }
        /// <summary>
        /// Первая включенная трубка
        /// </summary>
        int FirstEnabledTube { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Индексер включенных трубок охлаждения
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDCoolantTubeIndexer
    {
        bool this[int Index] { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDCutComCommand"/> represents 
    /// a options of a CLD "Cutter Compensation" command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDCutComCommand : ICLDCommand
    {
        /// <summary>
        /// Включить компенсацию ?
        /// </summary>
        bool IsOn { get; }
        /// <summary>
        /// Выключить компенсацию ?
        /// </summary>
        bool IsOff { get; }
        /// <summary>
        /// Компенсацию длины ?
        /// </summary>
        bool IsLength { get; }
        /// <summary>
        /// Компенсацию радиуса ?
        /// </summary>
        bool IsRadius { get; }
        /// <summary>
        /// Коррекция вправо ?
        /// </summary>
        bool IsRightDirection { get; }
        /// <summary>
        /// Коррекция влево ?
        /// </summary>
        bool IsLeftDirection { get; }
        /// <summary>
        /// Номер корректора
        /// </summary>
        int CorrectorNumber { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDCycleCommand"/> represents 
    /// a options of a CLD "machining cycle" command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDCycleCommand : ICLDCommand
    {
        /// <summary>
        /// CLDCycle constants are uint. Comparing one with this int converts both sides to long, so
        /// no cast is needed.
        /// </summary>
        int CycleType { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDDelayCommand"/> represents 
    /// a options of a CLD "delay" command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDDelayCommand : ICLDCommand
    {
        /// <summary>
        /// Величина задержки
        /// </summary>
        double TimeSpan { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDEDMMoveCommand"/>
    /// represents a options of a CLD "EDM move" command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDEDMMoveCommand : ICLDMotionCommand
    {
        /// <summary>
        /// CLDEDMMotionMode has no explicit values, so Rapid is 0 and is the type's default value.
        /// </summary>
        CLDEDMMotionMode MotionMode { get; }

        bool IsRapidMove { get; }
        bool IsPlain2DMove { get; }
        bool IsTaper2DMove { get; }
        bool IsMultiProf4DMove { get; }
        bool IsCutsOnly4DMove { get; }
        ICLDEDMMoveSpan Lower { get; }
        ICLDEDMMoveSpan Upper { get; }
        double TaperAngle { get; }
        /// <summary>
        /// EDMRollMode has no explicit values either, so Off is 0 and the default.
        /// </summary>
        EDMRollMode RollMode { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Компонента перемещения команды CLDEDMMove
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDEDMMoveSpan
    {
        /// <summary>
        /// Резать
        /// </summary>
        bool IsCut { get; }
        /// <summary>
        /// Дугу
        /// </summary>
        bool IsArc { get; }
        /// <summary>
        /// Конечная точка
        /// </summary>
        TInp3DPoint EP { get; }
        /// <summary>
        /// Центр дуги
        /// </summary>
        TInp2DPoint Center { get; }
        /// <summary>
        /// Радиус дуги
        /// </summary>
        double ArcR { get; }
        /// <summary>
        /// RollR
        /// </summary>
        double RollR { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDEffectorCommand"/> represents a options of a CLD command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDEffectorCommand : ICLDCommand
    {
        /// <summary>
        /// Включить ?
        /// </summary>
        bool IsOn { get; }

        /// <summary>
        /// Выключить ?
        /// </summary>
        bool IsOff { get; }

        /// <summary>
        /// Идентификатор исполнительного устройства
        /// </summary>
        int EffectorID { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDExtCycleCommand"/> represents a options of a CLD "call extended cycle" command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDExtCycleCommand : ICLDCommand
    {
        /// <summary>
        /// Включить
        /// </summary>
        bool IsOn { get; }
        /// <summary>
        /// Выключить
        /// </summary>
        bool IsOff { get; }
        /// <summary>
        /// Вызвать цикл
        /// </summary>
        bool IsCall { get; }

        /// <summary>
        /// Тип цикла
        /// </summary>
        int CycleType { get; }


        /// <summary>
        /// Параметры цикла
        /// </summary>
        ICodeParametersOfCLDCommand Prm { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDFile"/> represents a CLD file options 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDFile
    {
        /// <summary>
        /// Команд в файле
        /// </summary>
        int CmdCount { get; }

        /// <summary>
        /// Команда по индексу
        /// </summary>
        // ----------------------------------------------------------------
        ICLDCommand this[int Index] { get; }

        /// <summary>
        /// Набор команд файла
        /// </summary>
        ICLDFileCmdIndexer Cmd { get; }

        /// <summary>
        /// Тип команды по индексу
        /// </summary>
        CLDCmdType GetCommandType(int Index);

        /// <summary>
        /// Индекс команды указанного типа
        /// </summary>
        /// <param name="CommandType">Тип команды</param>
        /// <param name="SearchFrom">С какого индекса начинать поиск</param>
        /// <param name="SearchTo">По какой индекс вести поиск</param>
        /// <returns>Найденный индекс команды</returns>
        int IndexOfCmd(CLDCmdType CommandType, int SearchFrom, int SearchTo);

        /// <summary>
        /// Индекс команды с указанным именем
        /// </summary>
        /// <param name="CommandTypeName">Пример: "Fedrat"</param>
        /// <param name="SearchFrom">С какого индекса начинать поиск</param>
        /// <param name="SearchTo">По какой индекс вести поиск</param>
        /// <returns>Найденный индекс команды</returns>
        int IndexOfCmdName(string CommandTypeName, int SearchFrom, int SearchTo);

        /// <summary> Поиск команды заданного типа. </summary>
        ICLDCommand FindCommand(CLDCmdType commandType, int searchFrom, int searchTo);

        /// <summary> Поиск команды заданного типа. </summary>
        ICLDCommand FindCommand(CLDCmdType commandType, int searchFrom);

        /// <summary> Заголовок файла </summary>
        string Caption { get; }

        /// <summary> ID for a sub-NC or an operation </summary>
        string ID { get; }

        /// <summary> Тип файла </summary>
        CLDFileType FileType { get; }

        /// <summary> Объект проекта </summary>
        ICLDProject Project { get; }

        /// <summary> Включен (не выключен) </summary>
        bool Enabled { get; }

        /// <summary> Порядковый номер файла в проекте </summary>
        int Index { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Индексер команд файла
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDFileCmdIndexer
    {
        /// <summary>
        /// Доступ к командам по индексу
        /// </summary>
        // ----------------------------------------------------------------
        ICLDCommand this[int Index] { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDFileList"/> represents list of CLD files 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDFileList
    {
        /// <summary>
        /// Count of files in the list
        /// </summary>
        int FileCount { get; }
        /// <summary>
        /// File by index
        /// </summary>
        ICLDFile this[int Index] { get; }

    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDInsertCommand"/> represents 
    /// a options of a CLD "insert operator" command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDInsertCommand : ICLDCommand
    {
        /// <summary> Встроенная команда в символьном виде </summary>
        string Text { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDInterpolationCommand"/> represents
    /// a options of a CLD "interpolation" command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDInterpolationCommand : ICLDCommand
    {
        /// <summary>
        /// IsOn and IsOff are separate getters, and this interface does not define one as the
        /// negation of the other.
        /// </summary>
        bool IsOn { get; }          // Интерполяция включена?
        bool IsOff { get; }
        /// <summary>
        /// CLDInterpMode.Unknown is 0, the type's default value.
        /// </summary>
        CLDInterpMode InterpMode { // Вид интерполяции 
            get;
        }
        int InterpType { get; }        // Код интерполяции
        double CylRadius { get; }         // Радиус цилиндра для цилиндрической интерполяции
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Interface <see cref="ICLDLoadToolCommand"/> represents 
    /// a options of a CLD "tool loading" command 
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDLoadToolCommand : ICLDCommand
    {
        int Number { get; }        // Номер инструмента.
        int LCorNum { get; }       // Номер левого корректора
        int RCorNum { get; }       // Номер правого корректора
        int ConnectorIndex { get; }// Индекс коннектора
        string RevolverID { get; } // ID револьвера, на котором установлен инструмент.
        /// <summary>
        /// A CLDPlaneType value is the plane code, negative when the tool axis is inverted.
        /// Math.Abs((int)Plane) gives 17, 18 or 19, and the sign gives the direction. ZX is 18 and
        /// YZ is 19, so member order differs from numeric order.
        /// </summary>
        CLDPlaneType Plane { get; }// Плоскость резания.
        double Durability { get; } // Ресурс инструмента.

        /// <summary>
        /// Вылет инструмента.
        /// </summary>
        TInpLocation Overhang { get; }

        /// <summary> Объект геометрии и матриц инструмента </summary>
        IToolGeometry Geom { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Индексер осей
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDMachineAxesIndexer : System.Collections.IEnumerable
    {
        /// <summary>
        /// Доступ к оси по её индексу в плоском массиве
        /// </summary>
        ICLDMachineAxisInfo this[int index] { get; }

        /// <summary>
        /// Доступ к оси по её имени
        /// </summary>
        ICLDMachineAxisInfo this[string axisID] { get; }
    }

    // ----------------------------------------------------------------
    /// <summary>
    /// Machining tool and its tool offsets
    /// </summary>
    // ----------------------------------------------------------------
    public interface ICLDMachiningTool
    {
        /// <summary>
        /// ID обьекта
        /// </summary>
        string ID { get; }

        /// <summary>
        /// Описание объекта, не обязательное поле
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// Номер корректора
        /// </summary>
        int Number { get; }
        /// <summary>
        /// Команда LoadTool, которой был присвоен данный инструмент
        /// </summary>
        ICLDLoadToolCommand Command { get; }

        ICLDMachiningTool PrevTool { get; }
        ICLDMachiningTool NextTool { get; }
    }


    // ----------------------------------------------------------------
}
