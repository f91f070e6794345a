/*
 * Models one node of a mechanism and the links around it. A single ConnectionPlaces list holds
 * both sides of its links. A connected place is incoming when this node owns the child side and
 * outgoing when it owns the parent side. Unconnected places show up as outgoing, and also as
 * incoming when this node owns them. Parent, children, sibling index and connection type come from
 * scanning that list, while world pose, clone lookups and base or last checks go through the
 * owning Mechanism, so most members need Owner set.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.VisualModels;
using UnityEngine;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Common.Utils;

namespace Assets.Scripts.Model
{
    [KnownType(typeof(MachineNodeType.ToolHolderNode))]
    [KnownType(typeof(MachineNodeType.ToolsBlockNode))]
    [KnownType(typeof(MachineNodeType.ToolWorkpieceSocket))]
    [KnownType(typeof(MachineNodeType.WorkpieceHolderNode))]
    [KnownType(typeof(AxisParameters))]
    [KnownType(typeof(ConnectionPlace))]
    [KnownType(typeof(Location))]
    [KnownType(typeof(Mechanism))]
    [KnownType(typeof(VisualModel))]
    [DataContract(IsReference = true)]
    public class Node
    {
        public enum ConnectionType
        {
            Fixed,
            Linear,
            Rotary,
            Unset
        }

        /// <summary>
        /// Within this class Owner is set here and otherwise only cleared by UnLinkFromMechanism.
        /// </summary>
        public Node(Mechanism owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Not a data member, so it is not saved with the node; each node built by this constructor
        /// gets a fresh random identifier.
        /// </summary>
        public string GUID { get; private set; } = Guid.NewGuid().ToString();

        [DataMember]
        public string Name { get; set; } = "";

        [DataMember]
        public Location Location { get; set; } = new Location();

        [DataMember]
        public List<ConnectionPlace> ConnectionPlaces { get; private set; } = new List<ConnectionPlace>();

        [DataMember]
        public VisualModel VisualModel { get; set; } = new VisualModel();

        [DataMember]
        public bool IsClonable { get; set; } = false;

        /// <summary>
        /// Позиция и ориентация в мировом пространстве
        /// </summary>
        public Matrix4x4 World
        {
            get
            {
                // Worked out by the owning mechanism on every read, so Owner must be set.
                return Owner.GetNodeWorld(this);
            }
        }

        /// <summary>
        /// Узел клонирован или нет
        /// </summary>
        public bool IsClonedNode
        {
            get
            {
                Node rNode;

                // The clone source passed back through the out argument is discarded; only the
                // flag is returned.
                return Owner.IsClonedNode(this, out rNode);
            }
        }

        /// <summary>
        /// Клоны этого узла (все, вне зависимости от механизма)
        /// </summary>
        public List<Node> ClonedNodes
        {
            get
            {
                return Owner.GetClonedNodesByNode(this);
            }
        }

        [DataMember]
        public AxisParameters AxisParameters { get; set; }

        [DataMember]
        public Mechanism Owner { get; private set; }

        /// <summary>
        /// Копирует имя и положение из узла-донора.
        /// </summary>
        public virtual void InitFromDonor(Node nd)
        {
            if (!nd) return;

            Name = nd.Name;
            Location = nd.Location;
        }

        public bool IsBaseNode()
        {
            // Both checks compare references with the owner's BaseNode or LastNode, and both give
            // false for a node without an owner.
            if (!Owner) return false;

            return (Owner.BaseNode == this);
        }

        public bool IsLastNode()
        {
            if (!Owner) return false;

            return (Owner.LastNode == this);
        }

        public bool IsAditionalNode()
        {
            // True only for a Robot6AxesHeavyDuty owner with an axis Id above 6, for example 7 or
            // 8. The && skips reading AxisParameters for other owners, but for that robot
            // AxisParameters must be set.
            if (Owner is Robot6AxesHeavyDuty && AxisParameters.Id>6)
                return true;

            return false;
        }

        /// <summary>
        /// Метод отсоединяет узел от механизма.
        /// </summary>
        public void UnLinkFromMechanism()
        {
            // Only the parent's side is detached: the parent-owned place of the incoming link
            // leaves the parent's list, while this node's own places stay as they are.
            var parent = GetParent();
            if (parent)
            {
                var inCoPlace = GetIncomingConnectionPlace(true);
                if (inCoPlace)
                {
                    parent.ConnectionPlaces.Remove(inCoPlace.Connection.Parent);
                }
            }

            // Cleared even when there was no parent; IsBaseNode and IsLastNode then return false.
            Owner = null;
        }

        /// <summary>
        /// Получить список дочерних узлов из одного механизма
        /// </summary>
        public List<Node> GetChilds(bool onlyThisMechanism = true)
        {
            // Walks ConnectionPlaces in list order and collects the child-side owner of each
            // outgoing link, skipping null and empty places and places whose child is this node.
            var child = new List<Node>();
            if (ConnectionPlaces.Count == 0)
            {
                return child;
            }

            foreach (var connectionPlace in ConnectionPlaces)
            {
                if (connectionPlace == null)
                    continue;

                if (connectionPlace.IsEmpty())
                    continue;

                if (connectionPlace.Connection.Child.Owner == this)
                    continue;

                // Compares the child node's mechanism with this node's, so with the default true a
                // link into another mechanism is left out.
                if (onlyThisMechanism && connectionPlace.Connection.Child.Owner.Owner != Owner)
                    continue;

                child.Add(connectionPlace.Connection.Child.Owner);
            }

            return child;
        }

        public List<ConnectionPlace> GetEmptyConnectionPlaces()
        {
            List<ConnectionPlace> newConnectionPlace = new List<ConnectionPlace>();
            // Filters the outgoing places, so Owner must be set, and their list order is kept.
            foreach (var cp in GetOutcomingConnectionPlaces(false))
            {
                if (cp == null)
                    continue;

                if (cp.IsEmpty())
                    newConnectionPlace.Add(cp);
            }

            return newConnectionPlace;
        }

        public ConnectionPlace GetLastEmptyConnectionPlace()
        {
            ConnectionPlace cp = null;
            var cps = GetEmptyConnectionPlaces();
            if (cps.Count > 0)
                cp = cps[cps.Count - 1];

            return cp;
        }

        /// <summary>
        /// Получить последний коннектор у списка коннекторов, т.е. тот который был добавлен последним
        /// </summary>
        public ConnectionPlace GetLastConnectionPlace()
        {
            ConnectionPlace connection = null;

            if (ConnectionPlaces.Count > 0)
            {
                connection = ConnectionPlaces[ConnectionPlaces.Count - 1];
            }

            return connection;
        }

        /// <summary>
        /// Получить родительский узел.
        /// Если возвращает null, то узел является базовым.
        /// Если вернул узел не из текущего механизма, значит узел является начальным (от 0 до N) в механизме.
        /// </summary>
        public Node GetParent()
        {
            Node parent = null;
            if (ConnectionPlaces.Count == 0)
            {
                return parent;
            }

            // Returns the parent-side owner of the first connected place whose parent is not this
            // node; outgoing links, where this node is the parent, are passed over.
            foreach (var connectionPlace in ConnectionPlaces)
            {
                if (connectionPlace == null || connectionPlace.Connection == null)
                    continue;

                if (connectionPlace.Connection.Parent.Owner != this)
                {
                    return connectionPlace.Connection.Parent.Owner;
                }
            }

            return parent;
        }

        public int GetSiblingIndex()
        {
            var parent = GetParent();
            if (parent)
            {
                // Index among the parent's same-mechanism children in the parent's list order. It
                // is -1 with no parent, and also when this node lies in another mechanism than its
                // parent, because GetChilds(true) filters it out.
                return parent.GetChilds(true).FindIndex(c => c == this);
            }

            return -1;
        }

        /// <summary>
        /// Получить соединение от родительского узла к данному
        /// </summary>
        public MovableConnection GetIncomingMovableConnection()
        {
            // Null when there is no connected incoming place, and also when the incoming link is
            // not a MovableConnection.
            var incomingConnectorPlace = GetIncomingConnectionPlace(true);
            if (!incomingConnectorPlace) return null;

            var connection = incomingConnectorPlace.Connection as MovableConnection;

            return connection;
        }

        /// <summary>
        /// Получить тип соединения от родительского узла к данному
        /// </summary>
        public ConnectionType GetIncomingConnectionType()
        {
            // Stays Unset when there is no connected incoming place or its connection is none of
            // the three tested types.
            var conType = ConnectionType.Unset;

            var incomingConnectorPlace = GetIncomingConnectionPlace(true);
            if (incomingConnectorPlace && incomingConnectorPlace.Connection)
            {
                if (incomingConnectorPlace.Connection is RotaryConnection)
                {
                    conType = ConnectionType.Rotary;
                }
                else if (incomingConnectorPlace.Connection is LinearConnection)
                {
                    conType = ConnectionType.Linear;
                }
                else if (incomingConnectorPlace.Connection is FixedConnection)
                {
                    conType = ConnectionType.Fixed;
                }
            }

            return conType;
        }

        /// <summary>
        /// Получить первую входную точку подключения
        /// </summary>
        /// <param name="onlyWithConnection">пропускать пустые точки подключения</param>
        public ConnectionPlace GetIncomingConnectionPlace(bool onlyWithConnection = false)
        {
            // Takes the first non-null incoming place in list order; with onlyWithConnection true,
            // empty places are skipped, so an unconnected place this node owns does not hide the
            // parent link.
            var incomingConnectorPlaces = GetIncomingConnectionPlaces();
            foreach (var cp in incomingConnectorPlaces)
            {
                if (cp)
                {
                    if (onlyWithConnection && cp.IsEmpty()) continue;

                    return cp;
                }
            }

            return null;
        }

        /// <summary>
        /// Получить список входных точек подключения
        /// </summary>
        public List<ConnectionPlace> GetIncomingConnectionPlaces()
        {
            var cps = new List<ConnectionPlace>();
            foreach (var cp in ConnectionPlaces)
            {
                // A connected place counts only when this node owns its child side; an unconnected
                // place counts when this node owns it. A fresh place from
                // AddNewEmptyConnectionPlace therefore appears here as well as among the outgoing
                // places.
                if (cp.Connection)
                {
                    if (cp.Connection.Child.Owner != this) continue;

                    cps.Add(cp);
                }
                else if (cp.Owner == this)
                {
                    cps.Add(cp);//пустые
                }
            }

            return cps;
        }

        /// <summary>
        /// Получить список выходных точек подключения
        /// </summary>
        /// <param name="onlyEmpty">Получить только пустые</param>
        public List<ConnectionPlace> GetOutcomingConnectionPlaces(bool onlyEmpty = false)
        {
            var cps = new List<ConnectionPlace>();
            // Read from the owner, so Owner must be set; this place is left out even while it
            // holds no connection.
            var baseConnector = Owner.IncomingBaseConnectionPlace;
            foreach (var cp in ConnectionPlaces)
            {
                if (cp == baseConnector) continue;//входной не должны быть в этом списке ни когда!
                // A connected place stays only when this node owns its parent side; with onlyEmpty
                // true, places that are not empty are dropped too.
                if (cp.Connection && cp.Connection.Parent.Owner != this) continue;
                if (onlyEmpty && !cp.IsEmpty()) continue;

                cps.Add(cp);
            }

            return cps;
        }

        /// <summary>
        /// Добавляет новую связь.
        /// Коннектор может быть занят соединением, если это возможно для такого типа соединения.
        /// </summary>
        /// <param name="name">Имя соединения</param>
        public ConnectionPlace AddNewEmptyConnectionPlace(string name = "")
        {
            // The suffix is the list count before adding, not a running counter: the first place
            // gets none, and a node already holding 2 places gets "2". A null or empty name
            // selects the default caption, which joins the English strings for ToolBar.MItemNew
            // and Text.TextConnector with a space.
            var postfix = ConnectionPlaces.Count > 0 ? ConnectionPlaces.Count.ToString() : "";

            var cp = new ConnectionPlace(this)
            {
                Caption = (name != null && name.Length > 0) ?
                name :
                Localization.GetEnglishStringValue(Localization.StringsKeys.ToolBar.MItemNew) +
                " " + Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextConnector) + postfix,
            };

            ConnectionPlaces.Add(cp);
            return cp;
        }

        /// <summary>
        /// Создает необходимое число соединений
        /// Коннектор может быть занят соединением, если это возможно для такого типа соединения.
        /// </summary>
        public List<ConnectionPlace> AddNewEmptyConnectionPlaces(int count)
        {
            List<ConnectionPlace> connectorPlaces = new List<ConnectionPlace>();
            // Zero or a negative count adds nothing and returns an empty list; otherwise each new
            // place gets the default numbered caption.
            if (count <= 0)
                return connectorPlaces;

            for (int i = 0; i < count; i++)
            {
                connectorPlaces.Add(AddNewEmptyConnectionPlace());
            }

            return connectorPlaces;
        }

        /// <summary>
        /// Соединяет данный узел с другим по заданному типу 
        /// </summary>
        public Connection ConnectToNode(Node newParent, ConnectionType connectionType)
        {
            // Builds a link from newParent to this node through ConnectionUtils; Unset or any
            // other value gives null.
            Connection CreateConnection(ConnectionType connType)
            {
                switch (connType)
                {
                    case ConnectionType.Fixed:
                        return ConnectionUtils.MakeFixedConnection(newParent, this);
                    case ConnectionType.Rotary:
                        return ConnectionUtils.MakeRotaryConnection(newParent, this);
                    case ConnectionType.Linear:
                        return ConnectionUtils.MakeLinearConnection(newParent, this);
                    default:
                        return null;
                }
            }

            // Takes the child-side place out of this node's list and the parent-side place out of
            // the old parent's list; the connection object is only read.
            void RemoveOldConnectionPlaces(ConnectionPlace oldIncConnPlace)
            {
                var oldParentConnPlace = oldIncConnPlace.Connection.Parent;
                var oldChildConnPlace = oldIncConnPlace.Connection.Child;

                ConnectionPlaces.Remove(oldChildConnPlace);

                oldParentConnPlace.Owner.ConnectionPlaces.Remove(oldParentConnPlace);
            }

            // A node with a parent has its incoming link replaced. The new connection is created
            // before the old places are removed, so when creation yields null the old link stays
            // and null is returned. Null is also returned when no connected incoming place exists.
            if (GetParent())
            {
                //переделываем существующее соединение на новое
                var incConnPlace = GetIncomingConnectionPlace(true);
                if (incConnPlace && incConnPlace.Connection)
                {
                    var connection = CreateConnection(connectionType);
                    if (connection)
                    {
                        RemoveOldConnectionPlaces(incConnPlace);

                        //копируем информацию от старого соединения в случае наличия параметров
                        if (connection is MovableConnection newConnection)
                        {
                            // incConnPlace was only taken out of the lists, so it still holds the
                            // old connection. Movable settings carry over only when both old and
                            // new links are movable.
                            if (incConnPlace.Connection is MovableConnection oldConnection)
                            {
                                newConnection.InitFromDonor(oldConnection);
                            }

                            return newConnection;
                        }
                        else if (connection is FixedConnection fix)
                        {
                            return fix;
                        }

                    }
                }

                return null;
            }
            else if (Owner.GetType() == typeof(EndEffector))
            {
                //добавляем новое фиксированое подключение
                var newConnPlace = new ConnectionPlace(newParent)
                {
                    Caption = newParent.Name
                };

                // Reached only with no parent and an Owner whose exact type is EndEffector. In
                // that case connectionType is ignored and a fixed link goes from a new place on
                // newParent, captioned with its name, to the effector's incoming base place. With
                // no parent and any other owner, the requested type is created directly.
                newParent.ConnectionPlaces.Add(newConnPlace);
                return new FixedConnection(newConnPlace, ((EndEffector)Owner).IncomingBaseConnectionPlace);
            }

            //Просто создаем новое соединение
            return CreateConnection(connectionType);
        }

        /// <summary>
        /// Является ли указанный узел соседним
        /// </summary>
        public bool IsNeighbourNode(Node anotherNode)
        {
            // anotherNode is a neighbour when its index in the owner's Nodes list is one above or
            // one below this node's; a node missing from the list gives false.
            var nodes = Owner.Nodes;
            int indexCur = nodes.IndexOf(this);
            int indexAnother = nodes.IndexOf(anotherNode);

            if (indexAnother >= 0)
            {
                if (indexAnother == (indexCur + 1) || indexAnother == (indexCur - 1))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Возвращает короткое имя для узела вида J0...N или B для базового
        /// </summary>
        public string GetShortName()
        {
            // Checks run in this order: the base node gives B, and nodes of a Machine keep their
            // Name. Axis Ids 7 and 8 of the heavy-duty robot give J2_1 and J2_2. Anything else,
            // including another additional axis, gives J plus its index in Owner.Nodes, so index 3
            // yields J3.
            if (IsBaseNode()) return "B";

            if (Owner is Machine)
                return Name;

            if (IsAditionalNode())
            {
                if (AxisParameters.Id == 7) return "J2_1";
                if (AxisParameters.Id == 8) return "J2_2";
            }

            return $"J{Owner.Nodes.IndexOf(this)}";
        }

        public static implicit operator bool(Node exists)
        {
            return exists != null;
        }
    }
}
