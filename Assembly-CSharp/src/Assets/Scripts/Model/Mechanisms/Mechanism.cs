/*
 * Models a serializable mechanism as an ordered chain of nodes. The first node is the base and the
 * last is the final link. Alongside the nodes it holds metadata, calibration data, free-form
 * "key=value" additional data and a registry of node clones kept per template node. The transform
 * helpers build matrices by multiplying node and connection-place locations while climbing parent
 * links. They reach parent mechanisms through the base node's connected places, and child
 * mechanisms through base nodes of other mechanisms attached to this one's nodes. After a
 * data-contract load, InitAfterDeserialization restores defaults; CreateClone builds a new
 * instance of the same runtime type and copies its data node by node.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Model.Connectors;
using UnityEngine;

namespace Assets.Scripts.Model.Mechanisms
{
    /// <summary>
    /// DataContractSerializer needs every derived or member type that can appear where a Mechanism
    /// or object is declared to be listed here. IsReference = true keeps shared references and
    /// cycles, such as nodes pointing back to their owner, as single objects.
    /// </summary>
    [KnownType(typeof(Node))]
    [KnownType(typeof(Connection))]
    [KnownType(typeof(ConnectionPlace))]
    [KnownType(typeof(Vector3))]
    [KnownType(typeof(ImportedFilesData))]
    [KnownType(typeof(Cobot6Axes))]
    [KnownType(typeof(EndEffector))]
    [KnownType(typeof(CompositeEndEffector))]
    [KnownType(typeof(FixedObject))]
    [KnownType(typeof(FixedTable))]
    [KnownType(typeof(Rail1LinearAxis))]
    [KnownType(typeof(Rail2LinearAxes))]
    [KnownType(typeof(Rail3LinearAxes))]
    [KnownType(typeof(Robot6Axes))]
    [KnownType(typeof(Robot6AxesHeavyDuty))]
    [KnownType(typeof(RotaryTable1Axis))]
    [KnownType(typeof(RotaryTable2Axes))]
    [KnownType(typeof(SwissTypeMachine))]
    [KnownType(typeof(SwissType2FBMachine))]
    [KnownType(typeof(CalibrationData))]
    [KnownType(typeof(MillingMachine))]
    [DataContract(IsReference = true)]
    public class Mechanism
    {
        /// <summary>
        /// This is not a DataMember, so it is not stored. DataContractSerializer does not run
        /// constructors or field initializers, so after loading it is false, and other non-member
        /// fields such as CachedAdditionalData are null.
        /// </summary>
        public bool IsLoadedFromScheme { get; set; }

        #region fields
        [DataMember]
        public int Id { get; set; }
        
        [DataMember]
        public string SchemeId { get; set; } = "";

        [DataMember]
        public string GUID { get; set; } = System.Guid.NewGuid().ToString();

        [DataMember]
        public string Caption { get; set; } = "";

        [DataMember]
        public List<Node> Nodes { private set; get; } = new List<Node>();

        [DataMember]
        public ConnectionPlace IncomingBaseConnectionPlace { get; protected set; }

        [DataMember]
        public Dictionary<Node, Vector3> JointsDirections { get; protected set; } = new Dictionary<Node, Vector3>();

        [DataMember]
        public bool IsVisible { get; set; } = true;

        [DataMember]
        public ImportedFilesData ImportedFilesDataObject { get; set; } = new ImportedFilesData();
        
        [DataMember]
        public CalibrationData CalibrationData { get; set; } = new CalibrationData();

        [DataMember]
        public bool NeedCalculateInitPosition { get; set; }
        
        [DataMember]
        private Dictionary<Node, List<Node>> m_ClonedNodes { get; set; } = new Dictionary<Node, List<Node>>();

        private Dictionary<Node, List<Node>> ClonedNodesDictionary
        {
            get
            {
                // The dictionary is created lazily, so a mechanism loaded without this member
                // still gets an empty registry instead of a null reference.
                if (m_ClonedNodes == null)
                    m_ClonedNodes = new Dictionary<Node, List<Node>>();

                return m_ClonedNodes;
            }
        }

        /// <summary>
        /// Есть ли клоны звеньев
        /// </summary>
        public bool IsClonedNodesExists => ClonedNodesDictionary.Count > 0;
        /// <summary>
        /// Entries are plain "key=value" strings. The Add, Get and Remove helpers parse them on
        /// every call, and no separate index is kept.
        /// </summary>
        [DataMember]
        private List<string> AdditionalData = new List<string>();
        /// <summary>
        /// This is a holding area filled by StoreAdditionalDataToCache and emptied by
        /// RestoreAdditionalDataToCache. It is not serialized and may be null after loading.
        /// </summary>
        private List<string> CachedAdditionalData = new List<string>();
        #endregion fields

        #region public properties

        /// <summary>
        /// Первое звено механизма
        /// </summary>
        public Node BaseNode
        {
            get {                
                // Returns null for an empty mechanism instead of throwing.
                if (Nodes.Count > 0) { return Nodes[0]; } else { return null;}
            }
        }

        /// <summary>
        /// Последнее звено механизма
        /// </summary>
        public Node LastNode
        {
            get
            {
                if (Nodes.Count > 0) { return Nodes[Nodes.Count - 1]; } else { return null; }
            }
        }

        /// <summary>
        /// Есть ли загруженные данные калибровочной матрицы
        /// </summary>
        public bool IsCalibrationDataValid => CalibrationData && !CalibrationData.IsEmpty();
        #endregion public properties

        /// <summary>
        /// Перегенерация уникального ключа
        /// </summary>
        public void RegenerateGUID()
        {
            GUID = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Returns the nodes that come before target in list order, leaving out exclude. When
        /// target is missing (index -1) or is the base (index 0), the list is empty. For example,
        /// with Nodes [A, B, C, D], target C and exclude A, the result is [B].
        /// </summary>
        public List<Node> GetPreviousNodes(Node target, Node exclude = null)
        {
            List<Node> previous = new List<Node>();
            int targetIndex = Nodes.FindIndex(n => n==target);
            if (targetIndex > 0)
            {
                for (int i = 0; i < targetIndex; i++)
                {
                    Node node = Nodes[i];
                    if (node != exclude)
                    {
                        previous.Add(node);
                    }
                }
            }
            return previous;
        }

        /// <summary>
        /// Получить матрицу трансформации тела, относительно везде предков. Если до звена нет - делаем идентификацию
        /// </summary>
        public Matrix4x4 MultiplyParentsHomeDesignLocation(bool consideDesign, bool consideHome, bool fromWorldPosition = false)
        {
            // The loop starts at null, so its first step asks this mechanism for its parent. It
            // then climbs until GetParentMechanism returns null, collecting each ancestor's
            // home/design offset, nearest ancestor first.
            Matrix4x4 mtx = Matrix4x4.identity;
            
            List<Matrix4x4> parentsMtx = new List<Matrix4x4>();
            var mechParent = (Mechanism)null;
            do
            {
                mechParent = mechParent ? mechParent.GetParentMechanism() : GetParentMechanism();
                if (mechParent)
                    parentsMtx.Add(mechParent.GetNodesHomeDesignTransformation(consideDesign, consideHome,fromWorldPosition));
            } while (mechParent);

            // The list is reversed so that the outermost ancestor is multiplied first. For this →
            // P1 → P2 the collected list is [T(P1), T(P2)] and the result is identity * T(P2) *
            // T(P1).
            if (parentsMtx.Count > 0)
            {
                parentsMtx.Reverse();
                foreach (var tmpmtx in parentsMtx)
                {
                    mtx = mtx * tmpmtx;
                }
            }
            return mtx;
        }

        /// <summary>
        /// Accumulates, in node order, the offset that each movable incoming joint adds for its
        /// design-time value, its home value, or both. A node is skipped when its incoming place is
        /// missing or empty, or when its connection is not movable.
        /// </summary>
        public Matrix4x4 GetNodesHomeDesignTransformation(bool consideDesign, bool consideHome, bool fromWorldPosition)
        {
            var result = Matrix4x4.identity;
            
            foreach (var node in Nodes)
            {
                var cp = node.GetIncomingConnectionPlace(true);
                if (cp == null || cp.IsEmpty())
                    continue;

                MovableConnection conn = cp.Connection as MovableConnection;
                if (conn == null)
                    continue;

                // A joint is skipped unless a requested value is nonzero. For example, with
                // consideDesign true, DesignTimeValue 0 and consideHome false, nothing is added
                // for it.
                if (!(consideDesign && conn.DesignTimeValue != 0 || consideHome && conn.Home != 0))
                    continue;

                // Only the rotation of the node's frame is used. It is taken from either the world
                // matrix or the base-relative matrix, so translations never enter the result
                // directly.
                Matrix4x4 twist = fromWorldPosition ? cp.Owner.World : GetNodeLocationFromBase(cp.Owner);
                Matrix4x4 nodeTwist = Matrix4x4.Rotate(twist.rotation);
                var mtx = nodeTwist;
                // Example: IsInverted true and Scale -2 give (-1) * |-2| = -2. When there are no
                // axis parameters the factor is ±1.
                var invertCoeff = (conn.IsInverted? -1 : 1) * (node.AxisParameters ? Mathf.Abs(node.AxisParameters.Scale) : 1f);

                if (cp.Connection is RotaryConnection)
                { 
                    // Rotary joints turn about local Y by (design - home) * coefficient degrees.
                    // With design 30, home 10, both considered and a coefficient of 1, the turn is
                    // 20 degrees.
                    mtx = mtx * Matrix4x4.Rotate(Quaternion.Euler(0f, ((consideDesign ? conn.DesignTimeValue : 0f) - (consideHome ? conn.Home : 0f)) * invertCoeff, 0f));
                }
                else if (cp.Connection is LinearConnection)
                {
                    // Linear joints move along the connection's Direction by the same signed
                    // amount instead of rotating.
                    mtx = mtx * Matrix4x4.Translate(conn.Direction * ((consideDesign ? conn.DesignTimeValue : 0f) - (consideHome ? conn.Home : 0f)) * invertCoeff);
                }
                
                // Wrapping the motion as nodeTwist * motion * nodeTwist⁻¹ expresses a joint-local
                // move in the frame the result is accumulated in.
                result = result * mtx * nodeTwist.inverse;
            }
            
            return result;
        }

        /// <summary>
        /// Входит ли connection place в состав механизма
        /// </summary>
        public bool IsIncomingBaseConnectionPlace(ConnectionPlace other) => IncomingBaseConnectionPlace == other;
        
        /// <summary>
        /// Получение координат узла от корневого(первого) узла. Излишняя
        /// трансформация подрезается.
        /// </summary>
        /// <returns>Мировые координаты узла по отношению к корневому(первому) звену (style first node)</returns>
        /// <param name="node">Звено</param>
        public Matrix4x4 GetNodeLocationFromBase(Node node)
        {
            // The base node counts as identity, so the result is relative to the base and not to
            // the world.
            bool NeedEscapeNode(Node nd) { return nd == BaseNode; }
            var mtx = !NeedEscapeNode(node) ? node.Location.Matrix : Matrix4x4.identity;
            if (!node)
                return mtx;

            // The method climbs parent nodes recursively and stops at the base or at a node
            // without a parent. For base B, A under B and C under A, the result is A.Location *
            // C.Location.
            var parentNode = node.GetParent();
            if (parentNode && !NeedEscapeNode(parentNode))
                mtx = GetNodeLocationFromBase(parentNode) * mtx;

            return mtx;
        }

        /// <summary>
        /// Получение мировых координат узла 
        /// </summary>
        /// <returns>Мировые координаты узла </returns>
        /// <param name="node">Звено</param>
        public Matrix4x4 GetNodeWorld(Node node)
        {
            // Only one level is resolved here: the world matrix of the parent place of the
            // incoming connection, times the node's local location.
            var mtx = node ? node.Location.Matrix : Matrix4x4.identity;
            if (!node)
                return mtx;

            var cp = node.GetIncomingConnectionPlace(true);
            if (cp != null && !cp.IsEmpty())
                mtx = cp.Connection.Parent.World * mtx;

            return mtx;
        }

        public Matrix4x4 GetConnectionPlaceLocationFromBase(ConnectionPlace connPlace)
        {
            // The place's own location is combined with its owner node's location unless the owner
            // is the base node, where only the place's location counts.
            Matrix4x4 result = (connPlace) ? (!connPlace.Owner.IsBaseNode() ? connPlace.Owner.Location.Matrix * connPlace.Location.Matrix : Matrix4x4.identity * connPlace.Location.Matrix) : Matrix4x4.identity;
            if (connPlace && connPlace.Owner && !connPlace.Owner.IsBaseNode())
            {
                var cp = connPlace.Owner.GetIncomingConnectionPlace(true);
                // The method recurses to the parent place of the owner's incoming connection. That
                // requires the owner to belong to this mechanism, the incoming place to be
                // connected, and the incoming place to differ from the requested place; so asking
                // for the incoming place itself does not climb further.
                if (cp && cp != connPlace && cp.Owner.Owner == this && !cp.IsEmpty() && cp.Connection.Parent)
                {
                    result = GetConnectionPlaceLocationFromBase(cp.Connection.Parent) * result;
                }
            }
            return result;
        }

        public Matrix4x4 GetConnectionPlaceWorld(ConnectionPlace connPlace)
        {
            // When the requested place is its node's incoming place, the start is owner location *
            // place location. For any other place on the node, only the place's location is used,
            // and the owner's location is added later in the branch below.
            Matrix4x4 result = (connPlace)
                ? (connPlace.Owner.GetIncomingConnectionPlace(false) == connPlace)
                    ? (connPlace.Owner.Location.Matrix * connPlace.Location.Matrix)
                    : (Matrix4x4.identity * connPlace.Location.Matrix)
                : Matrix4x4.identity;
            
            if (connPlace && connPlace.Owner)
            {
                var cp = connPlace.Owner.GetIncomingConnectionPlace(false);
                if (cp != null)
                {
                    // For the incoming place, the world of the connection's parent place is
                    // prepended when connected; an unconnected incoming place ends the chain here.
                    if (cp != null && cp == connPlace)
                    {
                        if (!cp.IsEmpty())
                        {
                            result = GetConnectionPlaceWorld(cp.Connection.Parent) * result;
                        }
                    }
                    else if (cp != null)
                    {
                        // For another place on the node, an empty incoming place contributes its
                        // own world (owner location * incoming place location). A connected one
                        // contributes the parent place's world followed by the owner's location.
                        if (cp.IsEmpty())
                            result = GetConnectionPlaceWorld(cp) * result;
                        else
                            result = GetConnectionPlaceWorld(cp.Connection.Parent) * connPlace.Owner.Location.Matrix * result;
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// Получить уровнем выше
        /// </summary>
        public Mechanism GetParentMechanism()
        {
            // Scans the base node's places in list order and returns the first connection whose
            // parent place belongs to a node of a different mechanism. The result is null when
            // none qualifies.
            foreach (var connectionPlace in BaseNode.ConnectionPlaces)
            {
                if (!connectionPlace.IsEmpty() && connectionPlace.Connection.Parent && connectionPlace.Connection.Parent.Owner && connectionPlace.Connection.Parent.Owner.Owner &&
                    connectionPlace.Connection.Parent.Owner.Owner != this)
                {
                    return connectionPlace.Connection.Parent.Owner.Owner;
                }
            }
            return null;
        }

        public Mechanism GetMainParentMechanism()
        {
            var parent = GetParentMechanism();
            // Recurses to the topmost ancestor. An ancestor with no parent of its own returns null
            // at the next level, so ?? falls back to that ancestor. The result is null when this
            // mechanism has no parent.
            return parent ? (parent.GetMainParentMechanism() ?? parent) : parent;
        }

        public Matrix4x4 GetInMechanismSpace(Matrix4x4 matrix)
        {
            // Conjugating with the base node's world rotation re-expresses a world-axis matrix in
            // the base's orientation. The base's position is ignored.
            var baseRotate = Matrix4x4.Rotate(BaseNode.World.rotation);
            return baseRotate.inverse * matrix * baseRotate;
        }

        /// <summary>
        /// Получить все дочерние механизмы заданного типа.
        /// </summary>
        /// <param name="checkSubType">Вернуть все объекты наследуемые от заданного</param>
        /// <param name="checkChilds">Проверить всех детей</param>
        public List<T> GetChildMechanismsByType<T>(bool checkSubType=false, bool checkChilds=false)
        {
            // Mechanisms whose runtime type is exactly T are always added. Derived types and
            // interface implementers are added only when checkSubType is set, and the continue
            // keeps an exact match from being added twice. The cast goes through object because T
            // has no constraint.
            List<Mechanism> mechNodes = GetChildMechanisms(checkChilds);
            List<T> results = new List<T>();
            foreach (var mechNode in mechNodes)
            {
                if (mechNode.GetType()==typeof(T))  // точное н-е типа-наследника
                {
                    results.Add((T)(object)mechNode);
                    continue;
                }
                
                if (checkSubType && mechNode is T)
                {
                    results.Add((T)(object)mechNode);
                }
            }

            return results;
        }

        /// <summary>
        /// Получить дочерние механизмы - которые сидят на выходных плейсах
        /// </summary>
        /// <param name="checkChilds">Рекурсивная проверка, если мех-м имеет детей</param>
        public List<Mechanism> GetChildMechanisms(bool checkChilds=false)
        {
            // A child mechanism is recognized as a direct child node that is the base of some
            // owner mechanism. With checkChilds, each child's own descendants are appended right
            // after it, giving depth-first order.
            List<Mechanism> childNodes = new List<Mechanism>();
            foreach (var node in Nodes)
            {
                List<Node> nodes = node.GetChilds(false);
                foreach (var childNode in nodes)
                {
                    if (childNode.IsBaseNode() && childNode.Owner)
                    {
                        childNodes.Add(childNode.Owner);
                        if (checkChilds)
                            childNodes.AddRange(childNode.Owner.GetChildMechanisms(checkChilds));
                    }
                }
            }
            return childNodes;
        }

        public bool ContainsChild(Mechanism child, bool recursive = false)
        {
            // Without recursive, only direct children are compared. The first match returns true,
            // and otherwise the result stays false.
            bool result = false;
            List<Mechanism> childNodes = GetChildMechanisms(false);
            foreach (Mechanism node in childNodes)
            {
                if (node == child)
                    return true;

                // The recursive call passes recursive on, so every deeper level is checked.
                if (recursive && node.ContainsChild(child, recursive))
                {
                    return true;
                }
            }
            return result;
        }

        /// <summary>
        /// Добавление нового звена
        /// </summary>
        /// <param name="name">Название звена</param>
        /// <param name="parent">
        /// Звено к которому подсоединяем новое.
        /// Есель не указано - подсоединяем к основанию.
        /// </param>
        public Node AddNode(string name, Node parent = null, Node.ConnectionType connectionType = Node.ConnectionType.Fixed)
        {
            // The new node is appended, so it becomes LastNode. Add happens before BaseNode is
            // read, so for the first node of an empty mechanism the argument to ConnectToNode is
            // that node itself.
            Node newNode = new Node(this)
            {
                Name = name
            };
            Nodes.Add(newNode);

            newNode.ConnectToNode(parent ?? BaseNode, connectionType);
            return newNode;
        }

        /// <summary>
        /// Удаление звена механизма
        /// </summary>
        public bool RemoveNode(Node node)
        {
            if (!node)
                return false;
            // The node is unlinked before it leaves the list. The result is false when the node is
            // null or was not in Nodes.
            node.UnLinkFromMechanism();
            return Nodes.Remove(node);
        }

        /// <summary>
        /// Добавление дополнительного значения типа bool в общий список механизма
        /// </summary>
        public void AddBoolValueToAdditionalData(string keyName, bool value) => AddStrValueToAdditionalData(keyName, value? "1" : "0");

        /// <summary>
        /// Добавление дополнительного значения типа float в общий список механизма
        /// </summary>
        public void AddFloatValueToAdditionalData(string keyName, float value) => AddStrValueToAdditionalData(keyName, value.ToString());

        /// <summary>
        /// Добавление дополнительного значения типа string в общий список механизма
        /// </summary>
        public void AddStrValueToAdditionalData(string keyName, string value) // обработка и добавление в список дополнительных данных механизма
        {   
            try
            {
                // Example: key "Speed" and value "10" give "Speed=10". An existing "speed=5" is
                // overwritten in place, so list order is kept and the key takes the new casing.
                string newValue = keyName + "=" + value;
                // The match is a case-insensitive prefix on the key followed by "=".
                var foundedIndex = AdditionalData.FindIndex(d => d.StartsWith(keyName + "=",true,null));
                if (foundedIndex>=0)
                {

                    AdditionalData[foundedIndex] = newValue;
                }
                else
                {
                    AdditionalData.Add(newValue);
                }
            }
            catch (System.Exception e)
            {
                // Errors are logged and swallowed, so callers get no signal that nothing was
                // stored.
                MLogger.Error(e);
            }
        }

        /// <summary>
        /// Получить строковое значение дополнительного параметра с наименованием - name
        /// </summary>
        public string GetStrValueFromAdditionalData(string name)       // наименование параметра передается по name
        {
            var result = "";
            try
            {

                foreach (var d in AdditionalData)
                {
                    // Returns the first entry whose key matches case-insensitively. The value is
                    // everything after the first "=", so "Mode=a=b" queried with "Mode" gives
                    // "a=b". The lowercase Contains test only filters before the exact prefix
                    // check, and entries starting with "=" are skipped.
                    int charIndex = d.IndexOf("="); // определяем разделитель "name=value" в строке   
                    if (charIndex > 0 && 
                        d.ToLower().Contains(name.ToLower())&& // оптимизация
                        d.StartsWith(name + "=", true, null))        // но ответ точный
                        return d.Substring(charIndex + 1, d.Length - charIndex - 1);   // если параметр с таким наименованием найден, то возвращаем его значение
                }
            }
            catch (System.Exception ex)
            {
                MLogger.Error(ex);
            }
            // Callers cannot tell a missing key from an empty value, because both give "".
            return result; // если параметр не найден, то возвращаем пустую строку
        }

        /// <summary>
        /// Проверить наличие ключа в дополнительных параметрах механики
        /// </summary>
        public bool ContainsKeyInAdditionalData(string keyName)
        {
            // Matching here is case-sensitive, unlike AddStrValueToAdditionalData and
            // GetStrValueFromAdditionalData, so "speed" does not find "Speed=1".
            return AdditionalData.Find(d => d.StartsWith(keyName + "=")) != null;
        }

        /// <summary>
        /// Удаляем пару ключ-значение из коллекции
        /// </summary>
        public bool RemoveValueFromAdditionalData(string keyName)
        {
            // Only the first case-sensitive match is removed.
            var foundedValue = AdditionalData.Find(d => d.StartsWith(keyName + "="));
            if (foundedValue != null && foundedValue.Length > 0)
            {
                AdditionalData.Remove(foundedValue);
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Возвращает соединители звеньев с фиксированными координатами (размещением)
        /// </summary>
        public List<(ConnectionPlace place, Matrix4x4 mtx)> GetAllConnectorsWithFixedLocation()
        {
            // Each pair holds the place and a copy of its World matrix taken at call time, across
            // every node of the mechanism.
            var result = new List<(ConnectionPlace place, Matrix4x4 mtx)>();
            foreach (var node in Nodes)
            {
                foreach (var cp in node.ConnectionPlaces)
                {
                    if (cp.IsFixedLocation)
                    {
                        result.Add((cp, cp.World));
                    }
                }
            }
            return result;
        }

        public float GetFloatValueFromAdditionalData(string name)
        {
            float result;
            // A missing key or a value the parser rejects gives 0.
            if (!MathUtils.ParseStrToFloat(GetStrValueFromAdditionalData(name),out result))
            {
                return default;
            }
            return result;
        }

        public bool GetBoolValueFromAdditionalData(string name)
        {
            float temp;
            if (!MathUtils.ParseStrToFloat(GetStrValueFromAdditionalData(name), out temp))
            {
                return default;
            }

            // The value is true only when it parses to exactly 1, matching the "1"/"0" written by
            // AddBoolValueToAdditionalData; "0", "2" or a missing key give false.
            return temp == 1;
        }

        /// <summary>
        /// Удаление дополнительных(применимых для механизма) данных
        /// </summary>
        public void ClearAdditionalData()
        {
            AdditionalData.Clear();
        }

        /// <summary>
        /// Получить количество осей.
        /// </summary>
        public int GetAxesCount()
        {
            // Example: a base plus six links gives 6. An empty mechanism gives -1.
            int axesCount = Nodes.Count - 1; //  кол-во осей = кол-во звеньев-1. основание не считаем звеном
            return axesCount;
        }

        /// <summary>
        /// Проинициализировать адресацию
        /// </summary>
        public virtual void InitNodesAddressables()
        {
        }
        
        /// <summary>
        /// Очистить адресацию
        /// </summary>
        public void ClearNodesAddressables()
        {
            foreach (var node in Nodes)
            {
                // With AxisParameters cleared, GetChannel returns 0 and
                // GetNodesHomeDesignTransformation uses a scale factor of 1.
                node.AxisParameters = null;
            }
        }

        /// <summary>
        /// Возвращает соединители последнего звена с фиксированными координатами (размещением)
        /// </summary>
        public List<ConnectionPlace> GetConnectionPlacesWithFixedLocation()
        {
            List<ConnectionPlace> result = new List<ConnectionPlace>();
            // Only the last node's places are checked, unlike GetAllConnectorsWithFixedLocation,
            // which covers all nodes.
            List<ConnectionPlace> connectionPlaces = LastNode.ConnectionPlaces; //связываем с последним звеном
            foreach (var cp in connectionPlaces)
            {
                if (cp.IsFixedLocation)
                    result.Add(cp);
            }
            return result;
        }

        /// <summary>
        /// Keeps exactly count clones of templateNode by adding or removing at the end of its list.
        /// It then copies the template's joint and visual data onto the clones and spreads template
        /// plus clones evenly around axis. A null template returns true and does nothing.
        /// </summary>
        public bool CloneNodeAroundAxis(Node templateNode, int count, Vector3 axis, Vector3 centerOffset = default)
        {
            var result = true;
            if (!templateNode)
                return result;
            try
            {
                if (!ClonedNodesDictionary.TryGetValue(templateNode, out var clonedNodesList))
                {
                    clonedNodesList = new List<Node>();
                    ClonedNodesDictionary.Add(templateNode, clonedNodesList);
                }
                int clonedNodesCount = clonedNodesList.Count;

                var incomingMovableConnection = templateNode.GetIncomingMovableConnection();

                //Если клонов меньше чем их указанное количество
                if (clonedNodesCount < count)
                {
                    for (int i = 0; i < count - clonedNodesCount; i++)
                    {
                        // Clone names are the template name plus the list size at creation, so
                        // "Spot" with two existing clones yields "Spot2".
                        var curNode = new Node(this) { Name = templateNode.Name + clonedNodesList.Count, VisualModel = templateNode.VisualModel.CreateClone() };
                        curNode.AxisParameters = new AxisParameters(templateNode.AxisParameters);

                        // Clones connect to BaseNode with the template's incoming connection type,
                        // not to the template's parent. Joint settings come from the template's
                        // movable connection when there is one.
                        var newConnection = curNode.ConnectToNode(BaseNode, templateNode.GetIncomingConnectionType());

                        if (incomingMovableConnection)
                        {
                            if (newConnection is MovableConnection newMovableConnection)
                                newMovableConnection.InitFromDonor(incomingMovableConnection);
                        }

                        clonedNodesList.Add(curNode);
                    }
                }
                else if (clonedNodesCount > count)
                {
                    var countForRemove = clonedNodesCount - count;
                    // Removal runs from the end. With 5 clones and a count of 2, indexes 4, 3 and
                    // 2 are removed from the mechanism and from the list.
                    for (int i = clonedNodesCount - 1; i >= clonedNodesCount - countForRemove; i--)
                    {
                        var curSpotAxisNode = clonedNodesList[i];
                        RemoveNode(curSpotAxisNode);
                        clonedNodesList.Remove(curSpotAxisNode);
                    }
                }

                // This also replaces the visuals of every clone, including those just created
                // above.
                UpdateClonedNodesData(templateNode);

                // The template takes slot 0, so with three clones the step is 360/4 = 90 and the
                // clones sit at 90, 180 and 270 degrees.
                var rotateAngle = 360f / (clonedNodesList.Count + 1);
                // The pivot is the template position projected onto axis, plus the offset. For
                // position (1,2,0) and axis (0,1,0) the pivot is (0,2,0) before the offset.
                Vector3 pivot = Vector3.Project(templateNode.Location.Position, axis) + centerOffset;
                for (int i = 0; i < clonedNodesList.Count; i++)
                {
                    clonedNodesList[i].Location.Matrix = MathUtils.TransformAroundPivot(templateNode.Location, Matrix4x4.Translate(pivot), Matrix4x4.Rotate(Quaternion.AngleAxis(rotateAngle * (i + 1), axis)));
                }

                result = true;
            }
            catch (System.Exception e)
            {
                // Clones created before the exception remain in the mechanism and in the registry.
                result = false;
                MLogger.Error(e);
            }

            return result;
        }

        /// <summary>
        /// Обновить данные клонов звена
        /// </summary>
        /// <param name="templateNode"></param>
        /// <param name="updateVisual">Обновить визуализацию клонов</param>
        public void UpdateClonedNodesData(Node templateNode, bool updateVisual = true)
        {
            // Does nothing for a node that has no registry entry. A joint is copied only when both
            // the template and the clone have a movable incoming connection. Old visual links are
            // removed before the new copy is assigned.
            var incomingMovableConnection = templateNode.GetIncomingMovableConnection();
            if (ClonedNodesDictionary.ContainsKey(templateNode))
            {
                foreach (var clonedNode in ClonedNodesDictionary[templateNode])
                {
                    var incomingMovableConnectionClone = clonedNode.GetIncomingMovableConnection();
                    if (incomingMovableConnectionClone && incomingMovableConnection)
                        incomingMovableConnectionClone.InitFromDonor(incomingMovableConnection);

                    if (updateVisual)
                    {
                        clonedNode.VisualModel.RemoveLinks();
                        clonedNode.VisualModel = templateNode.VisualModel.CreateClone();
                    }
                }
            }
        }

        /// <summary>
        /// Проверяет, является ли звено клоном
        /// </summary>
        public bool IsClonedNode(Node nd, out Node templateNode)
        {
            // Linear search over all clone lists. On false, templateNode is null.
            templateNode = null;
            foreach (var clonedNodesKeyValue in ClonedNodesDictionary.Keys)
            {
                if (ClonedNodesDictionary[clonedNodesKeyValue].Contains(nd))
                {
                    templateNode = clonedNodesKeyValue;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Найти клоны по шаблону звена
        /// </summary>
        /// <param name="templateNode">Шаблонное звено</param>
        public List<Node> GetClonedNodesByNode(Node templateNode)
        {
            // Returns the stored list itself, so changes made to it alter the registry. For an
            // unknown template, a new empty list is returned and nothing is registered.
            if (ClonedNodesDictionary.TryGetValue(templateNode, out var clonedNodesList))
            {
                return clonedNodesList;
            }
            return new List<Node>();
        }

        /// <summary>
        /// Удалить клоны
        /// </summary>
        public void ClearClonedNodes(Node templateNode = null)
        {
            // With a template, only its clones and its entry are removed. The break is required
            // because removing from the dictionary while enumerating its Keys would invalidate the
            // enumerator. Template nodes themselves are never removed here.
            if (templateNode)
            {
                foreach (var clonedNodesKeyValue in ClonedNodesDictionary.Keys)
                {
                    if (clonedNodesKeyValue == templateNode)
                    {
                        var clonedNodesValue = ClonedNodesDictionary[clonedNodesKeyValue];
                        foreach (var clonedNode in clonedNodesValue)
                        {
                            RemoveNode(clonedNode);
                        }
                        ClonedNodesDictionary.Remove(clonedNodesKeyValue);
                        break;
                    }
                }
            }
            else
            {
                // Without a template, every clone is removed from the mechanism before the
                // registry is cleared.
                foreach (var clonedNodesValue in ClonedNodesDictionary.Values)
                {
                    foreach (var clonedNode in clonedNodesValue)
                    {
                        RemoveNode(clonedNode);
                    }
                }
                ClonedNodesDictionary.Clear();
            }
        }

        public List<Node> GetAllClonedNodes()
        {
            var result = new List<Node>();
            foreach (var nodePair in ClonedNodesDictionary)
            {
                result.AddRange(nodePair.Value);
            }
            return result;
        }

        /// <summary>
        /// Registers an existing node as a clone without creating, connecting or positioning it.
        /// </summary>
        public void ManuallyAddClonedNode(Node template, Node cloned)
        {
            if (ClonedNodesDictionary.TryGetValue(template, out var list))
            {
                list.Add(cloned);
            }
            else
            {
                // Using m_ClonedNodes directly works here because the TryGetValue call on the line
                // above, made through ClonedNodesDictionary, has already created the dictionary if
                // it was null.
                m_ClonedNodes.Add(template, new List<Node>() { cloned });
            }
        }

        /// <summary>
        /// Run after loading. It gives the mechanism a new GUID, recreates missing calibration data
        /// and normalizes end-effector holder types. It drops calibration data for anything but end
        /// effectors and axis parameters for anything but robots and machines. It then fixes zero
        /// scales and makes node visuals visible.
        /// </summary>
        public virtual void InitAfterDeserialization()
        {
            RegenerateGUID();

            if (!CalibrationData)
                CalibrationData = new CalibrationData();

            if (this is EndEffector effector)//для совместимости с файлами от ДО90
            {
                // A missing holder type falls back to the mill tool connector.
                if (effector.HolderType == null)
                    effector.HolderType = HolderConnectorApplicationSet.MillToolConnector;
                else
                {
                    // A loaded holder type is replaced by a clone of the known connector with the
                    // same id. If no id matches, the loaded instance is kept.
                    foreach (var type in HolderConnectorApplicationSet.AwailableToolConnectors)
                    {
                        if (type.IsEqualsId(effector.HolderType.Id))
                        {
                            effector.HolderType = type.Clone();
                            break;
                        }
                    }
                }
            }

            if (!(this is EndEffector))
            {
                // Calibration data survives loading only for end effectors.
                CalibrationData?.Clear();
            }

            if (!(this is Robot) && !(this is Machine))
            {
                ClearNodesAddressables();
            }

            foreach(var node in Nodes)
            {
                    if (node.AxisParameters && node.AxisParameters.Scale == 0)
                        node.AxisParameters.Scale = 1;

                    if (node.VisualModel)
                        node.VisualModel.Visibility = true;
            }
        }
        #region static methods

        /// <summary>
        /// Создание экземпляра класса Mechanism по имени класса
        /// </summary>
        public static Mechanism CreateMechanism(string typeName)
        {
            // The name is prefixed with the mechanisms namespace constant. An unknown name gives a
            // null Type, and Activator.CreateInstance then throws ArgumentNullException;
            // TryConvertToMechanismType checks a name without throwing.
            Type type = Type.GetType(Common.PublicConstants.MechanismsNamespace + typeName);
            var result = CreateMechanism(type);
            return result;
        }

        /// <summary>
        /// Создание экземпляра класса Mechanism по типу
        /// </summary>
        public static Mechanism CreateMechanism(Type type)
        {
            // The public parameterless constructor runs, so field initializers and any nodes
            // created by a subclass constructor are in place, unlike after deserialization.
            return (Mechanism)Activator.CreateInstance(type);
        }
        
        /// <summary>
        /// Сделать копию всех данных
        /// </summary>
        public virtual void InitFromDonor(Mechanism donor)
        {
            // Copies metadata including the GUID, a clone of the imported file data and the
            // additional-data entries. Nodes, CalibrationData, the clone registry, Id and SchemeId
            // are not copied; CreateClone handles the nodes itself.
            if (!donor)
                return;

            GUID = donor.GUID;
            Caption = donor.Caption;
            ImportedFilesDataObject = donor.ImportedFilesDataObject.CreateClone();
            IsVisible = donor.IsVisible;
            NeedCalculateInitPosition = donor.NeedCalculateInitPosition;

            if (AdditionalData != null && donor.AdditionalData != null)
            {
                AdditionalData.Clear();
                AdditionalData.AddRange(donor.AdditionalData);
            }
        }

        /// <summary>
        /// Попытка преобразования механизма к типу Т(наследник Mechanism)
        /// </summary>
        /// <typeparam name="T">Тип наследник класса Mechanism</typeparam>
        /// <param name="mech">Механизм которого пробуем преобразовать</param>
        /// <param name="objectCast">Ссылка на преобразованный объект</param>
        public bool TryGetMechanismObjectCast<T>(Mechanism mech, out T objectCast)
        {
            // Tests only the mech argument; the instance this is called on is not used.
            objectCast = default;
            if (!mech || !(mech is T))
                return false;

            objectCast = (T)(object)mech;
            return true;
        }

        public void SetChannel(int channel)
        {
            // Only nodes that have axis parameters receive the channel.
            foreach (var node in Nodes)
            {
                if (node.AxisParameters)
                {
                    node.AxisParameters.Channel = channel;
                }
            }
        }

        public int GetChannel()
        {
            // Reads the first node after the base as the mechanism's channel, as set for all nodes
            // by SetChannel. Gives 0 when there are fewer than two nodes or that node has no axis
            // parameters.
            if (Nodes.Count > 1 && Nodes[1].AxisParameters)
            {
                return Nodes[1].AxisParameters.Channel;
            }
            return 0;
        }

        /// <summary>
        /// Попытка преобразовать имя механизма к классу-наследнику Mechanism
        /// </summary>
        public static bool TryConvertToMechanismType(string typeName, out Type mechType)
        {
            bool result = false;
            mechType = null;
            try
            {
                // Uses the same lookup as CreateMechanism but creates nothing. An unknown name
                // gives false, and exceptions are logged.
                mechType = Type.GetType(Common.PublicConstants.MechanismsNamespace + typeName);
                result = mechType != null;
            }
            catch (Exception e)
            {
                result = false;
                MLogger.Error(e);
            }
            return result;
        }

        #endregion static

        public void StoreAdditionalDataToCache()
        {
            if (CachedAdditionalData == null)
                CachedAdditionalData = new List<string>();

            if (AdditionalData == null)
                AdditionalData = new List<string>();

            // Entries are moved, not copied, and are appended, so repeated stores pile up in the
            // cache. Example: live [a] after a store becomes an empty live list and a cache of
            // [a].
            CachedAdditionalData.AddRange(AdditionalData);
            AdditionalData.Clear();
        }
        
        public void RestoreAdditionalDataToCache()
        {
            if (CachedAdditionalData == null)
                CachedAdditionalData = new List<string>();

            if (AdditionalData == null)
                AdditionalData = new List<string>();

            // Cached entries are appended after anything added since the store. Continuing the
            // example, adding b and then restoring gives [b, a].
            AdditionalData.AddRange(CachedAdditionalData);
            CachedAdditionalData.Clear();
        }

        /// <summary>
        /// Создать глубокую копию механизма
        /// </summary>
        public virtual Mechanism CreateClone()
        {
            // Nodes are paired by index, so the runtime type's constructor must create at least as
            // many nodes as this mechanism has.
            Mechanism newMech = CreateMechanism(GetType());
            newMech.InitFromDonor(this);

            for (int i = 0; i < Nodes.Count; i++)
            {
                var currNode = Nodes[i];
                var currNewNode = newMech.Nodes[i];

                currNewNode.Name = currNode.Name;
                currNewNode.Location.Matrix = currNode.Location.Matrix;
                // The default visual's links are removed before the copied visual replaces it.
                currNewNode.VisualModel.RemoveLinks();
                currNewNode.VisualModel = currNode.VisualModel.CreateClone();
                if (currNode.AxisParameters)
                {
                    currNewNode.AxisParameters = new AxisParameters(currNode.AxisParameters);
                }

                // Pads the copy with empty places so that place indexes line up with the source
                // node.
                currNewNode.AddNewEmptyConnectionPlaces(currNode.ConnectionPlaces.Count - currNewNode.ConnectionPlaces.Count);
                for (int j = 0; j < currNewNode.ConnectionPlaces.Count; j++)
                {
                    //инструменты
                    var currCp = currNode.ConnectionPlaces[j];
                    var currNewCp = currNewNode.ConnectionPlaces[j];
                    // On the last node, when the emptiness of the two places differs and the
                    // source does not belong to an end effector, a fresh connection of the same
                    // kind is built between two new places of the copied node. This keeps the kind
                    // of tool connection without pointing at the source's attached objects.
                    if (currNewNode.IsLastNode() && currNewCp.IsEmpty() != currCp.IsEmpty() && !(currCp.Owner.Owner is EndEffector))
                    {
                        if (currCp.Connection)
                        {
                            if (currCp.Connection is FixedConnection)
                                currNewCp.Connection = new FixedConnection(new ConnectionPlace(currNewNode), new ConnectionPlace(currNewNode));
                            else if (currCp.Connection is RotaryConnection)
                                currNewCp.Connection = new RotaryConnection(new ConnectionPlace(currNewNode), new ConnectionPlace(currNewNode), true);
                            else if (currCp.Connection is LinearConnection)
                                currNewCp.Connection = new LinearConnection(new ConnectionPlace(currNewNode), new ConnectionPlace(currNewNode), true);
                        }
                    }
                    
                    //остальное
                    currNewCp.Caption = currCp.Caption;
                    // Caption, location and flags are copied for every place, whether or not a
                    // connection was rebuilt.
                    currNewCp.Location.Matrix = currCp.Location.Matrix;
                    currNewCp.IsCalibrated = currCp.IsCalibrated;
                    currNewCp.IsFixedLocation = currCp.IsFixedLocation;

                    // Engine and limit settings are copied only when both places are connected,
                    // and limits only when both connections are of the same kind.
                    if (currCp.Connection && currNewCp.Connection)
                    {
                        if (currCp.Connection is MovableConnection)
                            ((MovableConnection)currNewCp.Connection).HasEngine = ((MovableConnection)currCp.Connection).HasEngine;
                        
                        if (currNewCp.Connection is LinearConnection connLine && currCp.Connection is LinearConnection currConnLine)
                        {
                            connLine.Direction = currConnLine.Direction;
                            connLine.Min = currConnLine.Min;
                            connLine.Max = currConnLine.Max;
                            connLine.Home = currConnLine.Home;
                            connLine.DesignTimeValue = currConnLine.DesignTimeValue;
                            connLine.IsInverted = currConnLine.IsInverted;
                            connLine.IsLimitsEnabled = currConnLine.IsLimitsEnabled;
                        }
                        else if (currNewCp.Connection is RotaryConnection connRotate && currCp.Connection is RotaryConnection currConnRotate)
                        {
                            connRotate.Min = currConnRotate.Min;
                            connRotate.Max = currConnRotate.Max;
                            connRotate.Home = currConnRotate.Home;
                            connRotate.DesignTimeValue = currConnRotate.DesignTimeValue;
                            connRotate.IsInverted = currConnRotate.IsInverted;
                            connRotate.IsLimitsEnabled = currConnRotate.IsLimitsEnabled;
                        }
                    }
                }
            }

            return newMech;
        }

        public static implicit operator bool(Mechanism exists)
        {
            // A plain null check, which lets callers write if (mech) and !mech as the rest of this
            // class does.
            return exists != null;
        }
    }
}
