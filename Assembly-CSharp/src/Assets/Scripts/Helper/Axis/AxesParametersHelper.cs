using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.MachineScheme;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Helper.Axis
{
    public static class AxesParametersHelper
    {
        /// <summary>
        /// Filled once on first read and shared. Callers copy it with AddRange, so removing from it
        /// directly would shrink the pool for every later call.
        /// </summary>
        private static List<int> m_DefaultExternalAxesIds = new List<int>();
        /// <summary>
        /// Возвращает пул идентификаторов внешних осей (1,... MaxExternalAxesCount)
        /// </summary>
        private static List<int> DefaultExternalAxesIds
        {
            get
            {
                if (m_DefaultExternalAxesIds.Count == 0)
                {
                    // The pool holds 1 to 100 inclusive.
                    for (int i = 1; i < MaxExternalAxesCount + 1; i++)
                    {
                        m_DefaultExternalAxesIds.Add(i);
                    }
                }
                return m_DefaultExternalAxesIds;
            }
        }
        private static readonly int MaxExternalAxesCount = 100;
        /// <summary>
        /// Может ли механизм редактировать номер / address оси. База кинематики не может, станок и манипуляторы - могут.
        /// </summary>
        public static bool CanEditAxesAddress(Mechanism mech)
        {
            if (!mech)
            {
                return false;
            }
            return mech is RotaryTable1Axis || mech is RotaryTable2Axes || mech is Rail1LinearAxis || mech is Rail2LinearAxes || mech is Rail3LinearAxes || mech is Machine || mech is CompositeEndEffector;
        }

        public static string GetSymbByOrder(int idx)
        {
            // Order 1 has no suffix. From order 2 on, this is a lowercase letter by character
            // code: 2 gives 'a' (97) and 3 gives 'b'.
            if (idx == 1)
            {
                return "";
            }
            var c = 95 + idx;
            return ((char)c).ToString();
        }

        /// <summary>
        /// Если в системе существует ось с тем же address, возвращает true со ссылкой на найденный узел. В противном случае false и найденный узел равен null
        /// </summary>
        /// <param name="address">Address</param>
        /// <param name="foundInMech">Найденный узел в мех-ме</param>
        public static bool IsAxisAddressAlreadyExists(string address, Node node, out Node foundInMech)
        {
            var result = false;
            foundInMech = null;
            foreach (var mech in AssemblyContext.Assembly.Mechanisms)
            {
                if (!CanEditAxesAddress(mech))
                {
                    continue;
                }
                // The comparison ignores case and skips mechanisms whose addresses are not
                // editable, the node itself, and nodes with an empty address. The address must not
                // be null once any other node has one.
                foreach (var curNode in mech.Nodes)
                {
                    if (curNode == node)
                    {
                        continue;
                    }
                    if (curNode.AxisParameters && curNode.AxisParameters.Address != null && curNode.AxisParameters.Address.Length > 0 && curNode.AxisParameters.Address.ToLower().Equals(address.ToLower()))
                    {
                        foundInMech = curNode;
                        return true;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Если в системе существует ось с тем же id, возвращает true со ссылкой на найденный узел. В противном случае false и найденный узел равен null
        /// </summary>
        /// <param name="id">Id в AxisParameters</param>
        /// <param name="node">Узел, у оси которого редактируется Id</param>
        /// <param name="foundInMech">Найденный узел в мех-ме</param>
        public static bool IsAxisIdAlreadyExists(int id, Node node, out Node foundInMech)
        {
            var result = false;
            foundInMech = null;
            if (node.AxisParameters)
            {
                // Unlike the address check, this scans every mechanism. Ids clash only between
                // axes with the same IsExternalAxis flag, so machine axis 1 and external axis 1
                // can coexist.
                foreach (var mech in AssemblyContext.Assembly.Mechanisms)
                {
                    foreach (var curNode in mech.Nodes)
                    {
                        if (curNode == node)
                        {
                            continue;
                        }
                        if (curNode.AxisParameters && curNode.AxisParameters.IsExternalAxis == node.AxisParameters.IsExternalAxis && curNode.AxisParameters.Id == id)
                        {
                            foundInMech = curNode;
                            return true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Функция проверяющая адрес оси на уникальность
        /// </summary>
        /// <param name="address">адрес проверяемой оси</param>
        /// <returns>адрес оси, уникальный для объекта</returns>
        public static string CheckIfAddressNotUnique(string address, Node exclude = null)
        {
            var origAddress = address;
            try
            {
                // Null or empty input is returned as is.
                if (address != null && address.Length > 0)
                {
                    var addIteration = 0;
                restartScan:
                    foreach (var mech in AssemblyContext.Assembly.Mechanisms)
                    {
                        if (!CanEditAxesAddress(mech))
                        {
                            continue;
                        }
                        foreach (var node in mech.Nodes)
                        {
                            if (node == exclude)
                            {
                                continue;
                            }
                            if (node.AxisParameters && node.AxisParameters.Address != null && node.AxisParameters.Address.Length > 0 && node.AxisParameters.Address.ToLower().Equals(address.ToLower()))
                            {
                                // A clash with any other node sets the result to the original
                                // address plus the next suffix and scans again. For example, a
                                // taken "E1" becomes "E1a", or "E1b" if "E1a" is taken too.
                                address = origAddress + GetSymbByOrder(addIteration + 2);
                                addIteration++;
                                goto restartScan;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A failure is logged, and the address reached so far is returned.
                MLogger.Error(e);
            }
            return address;
        }

        /// <summary>
        /// Возвращает наименьший уникальный адрес внешней оси
        /// </summary>
        /// <param name="order">Порядок внешней оси</param>
        public static string GetUniqueExternalAxisAddressByOrder(int order)
        {
            // The address is the external-axis prefix followed by the order number, made unique by
            // CheckIfAddressNotUnique.
            return CheckIfAddressNotUnique(PublicConstants.ExternalAxisParam + order);
        }

        /// <summary>
        /// Возвращает минимальный уникальный ID для внешней оси
        /// </summary>
        public static int GetUniqueExternalAxisParameterId(Node targetNode = null)
        {
            try
            {
                var freeExternalAxes = new List<int>();

                void CheckExternalAxes(Node curNode)
                {
                    if (curNode.AxisParameters && curNode.AxisParameters.IsExternalAxis && freeExternalAxes.Contains(curNode.AxisParameters.Id))
                    {
                        freeExternalAxes.Remove(curNode.AxisParameters.Id);
                    }
                }

                // The returned id is the smallest left after removing external ids used before
                // targetNode in its own chain and all external ids in other mechanisms. Nodes
                // after targetNode in its own mechanism are not counted, so their ids can be
                // handed out again.
                freeExternalAxes.AddRange(DefaultExternalAxesIds);
                if (targetNode)
                {
                    //Удаляем те внешние оси, что расположены раньше targetNode в кинематической цепочке
                    var nodes = targetNode.Owner.GetPreviousNodes(targetNode, targetNode.Owner.BaseNode);
                    foreach (var node in nodes)
                    {
                        CheckExternalAxes(node);
                    }
                }
                //Из оставшихся удаляем внешние оси не из механизма targetNode
                foreach (var mech in AssemblyContext.Assembly.Mechanisms)
                {
                    if (targetNode != null && mech == targetNode.Owner)
                    {
                        continue;
                    }
                    foreach (var node in mech.Nodes)
                    {
                        CheckExternalAxes(node);
                    }
                }
                // When all 100 ids are taken this throws, is logged, and 1 is returned.
                return freeExternalAxes[0];
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }
            return 1;
        }

        /// <summary>
        /// Устанавливаем адрес оси относительно направления звена node
        /// </summary>
        /// <param name="node">Узел, аддрес оси которого нужно изменить</param>
        public static void SetMachineAxisAdressByDirection(Node node)
        {
            if (node.AxisParameters)
            {
                MovableConnection incomingMovableConnection = node.GetIncomingMovableConnection();
                if ((!incomingMovableConnection))
                {
                    return;
                }
                // Unity's Vector3 equality allows a small tolerance, and the sign is ignored. A
                // direction along no main axis, or a connection that is neither linear nor rotary,
                // leaves the address unchanged.
                Vector3 direction = MathUtils.ConvertAnglesLeftCS2RightCS(incomingMovableConnection.Direction);
                var isLinear = node.GetIncomingConnectionType() == Node.ConnectionType.Linear;
                var isRotary = node.GetIncomingConnectionType() == Node.ConnectionType.Rotary;

                void SetAdress(string linAddr, string rotAddr)
                {
                    if (isLinear)
                    {
                        node.AxisParameters.Address = linAddr;
                    }
                    else if (isRotary)
                    {
                        node.AxisParameters.Address = rotAddr;
                    }
                }

                if (direction == MathUtils.AxisX || direction == MathUtils.InvAxisX)
                {
                    // A linear joint takes the axis letter, and a rotary joint the matching
                    // rotation letter.
                    SetAdress("X", "A");
                }
                else if (direction == MathUtils.AxisY || direction == MathUtils.InvAxisY)
                {
                    SetAdress("Y", "B");
                }
                else if (direction == MathUtils.AxisZ || direction == MathUtils.InvAxisZ)
                {
                    SetAdress("Z", "C");
                }
            }
        }

        /// <summary>
        /// Инициализирует параметры оси станка для узла
        /// </summary>
        /// <param name="node">Узел, для которого нужно установить оси</param>
        /// <param name="setMachineAxisAdressByDirection">Нужно ли устанавливать адрес оси по умолчанию относительно направления узла</param>
        /// <param name="address">адрес, если установки по направлениям нет</param>
        public static AxisParameters InitMachineAxisParameter(this Node node, bool setMachineAxisAdressByDirection = true, string address = "")
        {
            if (!node)
            {
                return null;
            }
            // Existing parameters are returned untouched. A non-empty address overrides the one
            // derived from the direction.
            if (!node.AxisParameters)
            {
                node.AxisParameters = new AxisParameters();
                if (setMachineAxisAdressByDirection)
                {
                    SetMachineAxisAdressByDirection(node);
                }
                if (address != null && address.Length > 0)
                {
                    node.AxisParameters.Address = address;
                }
            }
            return node.AxisParameters;
        }

        /// <summary>
        /// Инициализирует параметры внешней оси для узла
        /// </summary>
        /// <param name="node">Узел, для которого нужно установить оси</param>
        public static void InitExternalAxisParameter(Node node)
        {
            if (!node)
            {
                return;
            }
            if (!node.AxisParameters)
            {
                int id = GetUniqueExternalAxisParameterId(node);
                // The id and the address share one number. For example, id 2 gets the prefix plus
                // "2", or plus "2a" if that is taken.
                node.AxisParameters = new AxisParameters { IsExternalAxis = true, Id = id, Address = GetUniqueExternalAxisAddressByOrder(id) };
            }
        }

        /// <summary>
        /// Инициализирует параметры оси робота для узла
        /// </summary>
        /// <param name="node">Узел, для которого нужно установить оси</param>
        public static void InitRobotAxisParameter(Node node)
        {
            if (!node)
            {
                return;
            }
            // idx is the node's position in its owner's node list. The first node gets no
            // parameters, and a node not in the list gets the list count.
            int idx = 0;
            foreach (Node n in node.Owner.Nodes)
            {
                if (n == node)
                {
                    break;
                }
                idx++;
            }
            if (idx > 0)
            {
                if (!node.AxisParameters)
                {
                    node.AxisParameters = new AxisParameters(idx);
                }
                // Joint 21 or 22 with an empty address is set to "A3", and its id to its position.
                if (Robot6AxesHeavyDuty.IsJoint21_Or_Joint22(node) && node.AxisParameters.Address.Length == 0)
                {
                    node.AxisParameters.Id = idx;
                    node.AxisParameters.Address = "A3";
                }
            }
        }

        /// <summary>
        /// Возвращает тип оси для станка. Например, X для станка координатного назначения. Или A для механизма станка запилочного типа
        /// </summary>
        /// <param name="node">Узел механизма станка, для которого нужно определить ось</param>
        public static string GetMachineAxisType(this Node node)
        {
            var mech = node.Owner;
            try
            {
                // A base node gets a frame name built from the mechanism type and Id, not an axis
                // name.
                if (node.IsBaseNode())
                {
                    if (mech is Robot)
                    {
                        return "RobotFrame" + mech.Id;
                    }
                    else if (mech is MillingMachine)
                    {
                        return "Schema";
                    }
                    else
                    {
                        return PublicConstants.BaseName + mech.GetType().Name + mech.Id;
                    }
                }
                // This comes before the generic editable check, so Swiss-type machines always take
                // this path.
                if (mech is SwissType2FBMachine st2fb)
                {
                    if (node.AxisParameters)
                    {
                        return node.AxisParameters.Address.GetMachineNodeMachineAxisType(node.Owner.Nodes.IndexOf(node));
                    }
                    return st2fb.GetSTMAxisTypeName(node);
                }
                // Milling machines name the axis by address and node index, and other editable
                // mechanisms by numeric Id.
                if (CanEditAxesAddress(mech) && node.AxisParameters)
                {
                    if (mech is MillingMachine)
                    {
                        return node.AxisParameters.Address.GetMachineNodeMachineAxisType(node.Owner.Nodes.IndexOf(node));
                    }
                    else
                    {
                        return node.AxisParameters.Id.GetExternalNodeMachineAxisType();
                    }
                }
                else if (mech is Robot)
                {
                    if (node.IsAditionalNode())
                    {
                        return node.Name.Replace(" ", "");
                    }
                    else
                    {
                        return node.AxisParameters.Id.GetRobotNodeMachineAxisType();
                    }
                }
            }
            catch (Exception e)
            {
                // A failure is logged and "" is returned. "" is also returned for mechanism kinds
                // not handled above.
                MLogger.Error(e);
            }
            return "";
        }

        /// <summary>
        /// Возвращает номер оси по строке адреса. Например, из A3 получим 3
        /// </summary>
        public static int GetAxisIdByAddress(AxisParameters param)
        {
            var axIdx = -1;
            if (!param || param.Address == null || param.Address.Length == 0)
            {
                return axIdx;
            }
            // The first character is dropped and the rest must be an integer. "A3" gives 3, "X12"
            // gives 12, and "A" or "AB" gives -1.
            string address = param.Address.Substring(1);
            if (address.Length > 0 && (int.TryParse(address, out var num)))
            {
                axIdx = num;
            }
            return axIdx;
        }
    }
}
