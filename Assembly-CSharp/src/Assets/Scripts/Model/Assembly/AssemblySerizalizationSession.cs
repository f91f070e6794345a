using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Model.Mechanisms;

namespace Assets.Scripts.Model.Assembly
{
    /// <summary>
    /// Сессия сериализации сборки
    /// </summary>
    public class AssemblySerizalizationSession
    {
        /// <summary>
        /// Были ли очищены данные
        /// </summary>
        private bool IsCleared = true;

        /// <summary>
        /// Возвращает или задаёт готову персистентную версию сборки
        /// </summary>
        public Assembly SerializableAssembly { get; private set; }

        /// <summary>
        /// Возвращает или задаёт машинную коллекцию
        /// </summary>
        public SCType MachineCollection { get; private set; }

        /// <summary>
        /// Возвращает или задаёт коллекцию схемы робота
        /// </summary>
        public List<SCType> TemplateSCCollection { get; } = new List<SCType>();

        /// <summary>
        /// Возвращает коллекцию схемы сборки
        /// </summary>
        public List<SCType> ResultSCCollection { get; } = new List<SCType>();

        /// <summary>
        /// Возвращает или задаёт шаблон роботизированной рабочей ячейки
        /// </summary>
        public SCType RobotTemplate { get; private set; }

        /// <summary>
        /// Возвращает или задает шаблон концевого эффектора
        /// </summary>
        public SCType ExternalToolTemplate { get; private set; }

        /// <summary>
        /// Возвращает или задаёт шаблон калибруемого узла
        /// </summary>
        public SCType CalibrableNodeTemplate { get; private set; }

        /// <summary>
        /// Возвращает или задаёт коллекцию расширений типов роботов
        /// </summary>
        public List<SCType> RobotTypeExtensions { get; private set; }

        /// <summary>
        /// Возвращает текущий идентификатор концевого эффектора
        /// </summary>
        public int CurrentExternalToolId { get; set; } = 1;

        /// <summary>
        /// Возвращает текущий идентификатор STM_MovableToolBlockAxis
        /// </summary>
        public int CurrentSTM_MovableToolBlockAxisId { get; set; } = 1;

        /// <summary>
        /// Возвращает количество роботов в сборке
        /// </summary>
        public int RobotsCountInAssembly { get; private set; }

        /// <summary>
        /// Возвращает или задаёт основного робота сборки
        /// </summary>
        public Robot MainRobot { get; private set; }

        /// <summary>
        /// Возвращает тип конфигурации робота
        /// </summary>
        public RobotType MainRobotType { get; private set; }

        /// <summary>
        /// Возвращает XML-узел схемы основного робота
        /// </summary>
        public SCType MainRobotXMLNode { get; private set; }

        /// <summary>
        /// Возвращает или задаёт основную папку схемы сборки
        /// </summary>
        public string SchemeMainFolder { get; private set; }

        /// <summary>
        /// К каким механизмам сборки в какие порты были подключены созданные динамически конектора
        /// </summary>
        public List<(SCType baseNode, List<(ConnectionPlace connectionPlace, SCType outcommingConnector)> usedConnectors)> AddedMechanismsConnectors = new List<(SCType baseNode, List<(ConnectionPlace connectionPlace, SCType outcommingConnector)> usedConnectors)>();

        private void Log(string message)
        {
            MLogger.Log("[AssemblySerizalizationSession] " + message, LogLevels.Info, true);
        }

        /// <summary>
        /// Начать новую сессию
        /// </summary>
        public void Start()
        {
            // Same reset-then-mark pattern as the deserialization session: Clear does nothing
            // unless a previous Start left data behind.
            Clear();

            Log("Start new session");

            IsCleared = false;

            // The robot count is read from the current assembly at start time and is not updated
            // if robots are added later in the session.
            RobotsCountInAssembly = AssemblyContext.Assembly.GetMechanisms<Robot>().Count;
        }

        /// <summary>
        /// Очистить данные
        /// </summary>
        public void Clear()
        {
            if (IsCleared)
            {
                return;
            }

            Log("Start clearing");

            // The inner lists are emptied before the outer one so any other holder of those list
            // references also sees them empty.
            foreach (var mechanismConnectors in AddedMechanismsConnectors)
            {
                mechanismConnectors.usedConnectors.Clear();
            }
            AddedMechanismsConnectors.Clear();

            // Id counters restart at 1 for every session, so ids generated in one export do not
            // continue from the previous one.
            CurrentSTM_MovableToolBlockAxisId = 1;

            RobotsCountInAssembly = 0;
            MainRobot = null;
            MainRobotType = RobotType.Unknown;
            MainRobotXMLNode = null;

            SchemeMainFolder = "";

            CurrentExternalToolId = 1;

            ResultSCCollection.Clear();
            TemplateSCCollection.Clear();

            MachineCollection = null;
            RobotTemplate = null;
            ExternalToolTemplate = null;
            CalibrableNodeTemplate = null;

            // RobotTypeExtensions is not reset here and survives into the next session until
            // SetRobotTypeExtensions replaces it.
            SerializableAssembly = null;

            IsCleared = true;

            Log("End clearing");
        }

        /// <summary>
        /// Установить хранимую версию сборки
        /// </summary>
        /// <param name="assembly">Хранимая версия сборки</param>
        public void SetAssembly(Assembly assembly)
        {
            SerializableAssembly = assembly;
        }

        /// <summary>
        /// Установить XML-узел схемы основного робота
        /// </summary>
        /// <param name="mainRobotXMLNode">XML-узел схемы основного робота</param>
        public void SetMainRobotXMLNode(SCType mainRobotXMLNode)
        {
            MainRobotXMLNode = mainRobotXMLNode;
        }

        /// <summary>
        /// Установить папку, в которой находится вся схема сборки робота
        /// </summary>
        /// <param name="folder">Путь до папки со схемой сборки</param>
        public void SetSchemeMainFolder(string folder)
        {
            SchemeMainFolder = folder;
        }

        /// <summary>
        /// Установить для какого робота происходит написание схемы
        /// </summary>
        /// <param name="robot">Робот, которому создаётся схема</param>
        /// <param name="robotTemplateCollection">Шаблон робота</param>
        /// <param name="externalToolTemplate">Шаблон концевого эффектора</param>
        public void SetMainRobot(Robot robot,
                                    SCType robotTemplateCollection, 
                                    SCType externalToolTemplate)
        {
            MainRobot = robot;
            // The robot type is copied at this moment; a robot passed as null throws here before
            // any template is stored.
            MainRobotType = robot.RobotType;

            RobotTemplate = robotTemplateCollection;

            ExternalToolTemplate = externalToolTemplate;
        }

        /// <summary>
        /// Установить коллекцию шаблонных узлов схемы сборки
        /// </summary>
        /// <param name="templateSCCollection">Коллекция шаблонных узлов схемы сборки</param>
        public void SetTemplateSCCollection(List<SCType> templateSCCollection)
        {
            TemplateSCCollection.AddRange(templateSCCollection);
        }

        /// <summary>
        /// Установить к какому механизму какой коннектор был подключен
        /// </summary>
        /// <param name="baseNode">Механизм сборки</param>
        /// <param name="connectionPlace">Порт, к которому было произведено подключение соединителя</param>
        /// <param name="newConnector">Соединитель</param>
        public void SetMechanismOutcommingConnector(SCType baseNode, ConnectionPlace connectionPlace, SCType newConnector)
        {
            // Null or destroyed nodes are ignored silently, so no entry is created for them.
            if (!baseNode || !newConnector)
            {
                return;
            }

            var existingBaseNode = AddedMechanismsConnectors.Find(n => ReferenceEquals(n.baseNode, baseNode));
            // Find returns a default tuple with both parts null when no entry matches by
            // reference, which is how a missing node is detected.
            if (existingBaseNode.Item1 == null && existingBaseNode.Item2 == null)
            {
                AddedMechanismsConnectors.Add((baseNode, new List<(Connectors.ConnectionPlace connectionPlace, SCType outcommingConnector)> { (connectionPlace, newConnector) }));
            }
            else if (existingBaseNode.Item1 != null || existingBaseNode.Item2 != null)
            {
                (ConnectionPlace, SCType) existingConnector = existingBaseNode.Item2.Find(c => ReferenceEquals(c.outcommingConnector, newConnector));
                // The same connector object is registered only once per base node; a different
                // connector on the same port is still added.
                if (existingConnector.Item1 == null && existingConnector.Item2 == null)
                {
                    existingBaseNode.Item2.Add((connectionPlace, newConnector));
                }
            }
        }

        /// <summary>
        /// Установить коллекцию расширений типа робота
        /// </summary>
        /// <param name="robotTypeExtensions">Расширения типа робота</param>
        public void SetRobotTypeExtensions(List<SCType> robotTypeExtensions)
        {
            RobotTypeExtensions = robotTypeExtensions;

            foreach (SCType item in robotTypeExtensions)
            {
                // The loop stops at the first calibration node, so an external tool template
                // listed after it is not picked up; among external tools the last one before that
                // point wins.
                if (item.Id != null && item.Id.EndsWith("CalibrationSupportMachineNode", StringComparison.CurrentCultureIgnoreCase))
                {
                    CalibrableNodeTemplate = item;
                    break;
                }
                if (item.Id != null && item.Id.EndsWith("ExternalTool", StringComparison.CurrentCultureIgnoreCase))
                {
                    // This can overwrite the external tool template passed to SetMainRobot,
                    // depending on call order.
                    ExternalToolTemplate = item;
                }
            }
        }

        /// <summary>
        /// Получить какой новый коннектор подключён к порту
        /// </summary>
        /// <param name="baseNode">Механизм сборки</param>
        /// <param name="connectionPlace">Подключённый порт</param>
        public SCType GetMechanismConnector(SCType baseNode, Connectors.ConnectionPlace connectionPlace)
        {
            // Ports and nodes are matched by reference, not by value, so an equal but different
            // object finds nothing.
            if (baseNode && connectionPlace)
            {
                var existingBaseNode = AddedMechanismsConnectors.Find(n => ReferenceEquals(n.baseNode, baseNode));
                if (existingBaseNode.Item1 != null || existingBaseNode.Item2 != null)
                {
                    (ConnectionPlace, SCType) existingConnector = existingBaseNode.Item2.Find(c => ReferenceEquals(c.connectionPlace, connectionPlace));
                    if (existingConnector.Item1 == null && existingConnector.Item2 == null)
                    {
                        return null;
                    }
                    // When several connectors were recorded on the same port, the first one added
                    // is returned.
                    return existingConnector.Item2;
                }
            }
            return null;
        }

        /// <summary>
        /// Установить машинную коллекцию
        /// </summary>
        /// <param name="machineCollectionItem">Машинная коллекция</param>
        public void SetMachineCollection(SCType machineCollectionItem)
        {
            // The machine collection is added only once; a second, different item also becomes
            // MachineCollection and is appended at the end.
            if (!machineCollectionItem || ResultSCCollection.Contains(machineCollectionItem))
            {
                return;
            }

            MachineCollection = machineCollectionItem;

            ResultSCCollection.Add(machineCollectionItem);
        }

        /// <summary>
        /// Установить пользовательскую коллекцию
        /// </summary>
        /// <param name="collectionItem">Кастомная коллекция</param>
        public void SetCustomCollectionItem(SCType collectionItem)
        {
            if (!collectionItem || ResultSCCollection.Contains(collectionItem))
            {
                return;
            }

            // Custom items are inserted before the last element so the item added most recently
            // (normally the machine collection) stays last, e.g. [M] plus C gives [C, M].
            if (ResultSCCollection.Count == 0)
            {
                ResultSCCollection.Add(collectionItem);
            }
            else
            {
                ResultSCCollection.Insert(ResultSCCollection.Count - 1, collectionItem);
            }
        }
    }
}
