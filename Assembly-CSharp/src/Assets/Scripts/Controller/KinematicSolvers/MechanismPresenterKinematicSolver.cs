/*
 * Poses the scene objects of a mechanism's nodes from joint positions given in connection units. A
 * public setter first moves the target node through a private mover that reads the node's incoming
 * connection. It then passes the same position on to the node's cloned nodes by recursion, or, for
 * the heavy-duty six-axis robot, drives two fixed presenters from the fourth node's result. The
 * home setter picks the rotary or linear path from the exact type of the incoming movable
 * connection. Each move rebuilds the local transform from the node's stored location, so repeated
 * calls don't accumulate.
 */
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using UnityEngine;

namespace Assets.Scripts.Controller.KinematicSolvers
{
    public class MechanismPresenterKinematicSolver
    {
        /// <summary>
        /// The angle is (DesignTimeValue - position) * Scale, so 90, 30 and 2 give 120 degrees. It
        /// is applied about local Y after the stored base rotation and negated for inverted
        /// connections, but the returned value leaves out that sign.
        /// </summary>
        private static float MoveRotatyNode(NodePresenter targetNodePresenter, float position)
        {
            var incomingConnectionPlace = targetNodePresenter.Node.GetIncomingConnectionPlace(true);
            // With no incoming place the transform is left untouched and 0 is reported.
            if (!incomingConnectionPlace)
            {
                return 0.0f;
            }
            var incomingConnection = (Model.Connectors.MovableConnection)incomingConnectionPlace.Connection;
            var rotateInverted = incomingConnection.IsInverted
                ? -1
                : 1;
            var value = (incomingConnection.DesignTimeValue - position) * targetNodePresenter.Node.AxisParameters.Scale;
            targetNodePresenter.NodeGO.transform.localRotation = targetNodePresenter.Node.Location.Rotation * Quaternion.Euler(0f, value * rotateInverted, 0f);
            return value;
        }

        private static float MoveLinearNode(NodePresenter targetNodePresenter, float position)
        {
            var incomingConnectionPlace = targetNodePresenter.Node.GetIncomingConnectionPlace(true); 
            if (!incomingConnectionPlace)
            {
                return 0.0f;
            }
            var incomingConnection = (Model.Connectors.LinearConnection)incomingConnectionPlace.Connection;
            var inverted = incomingConnection.IsInverted
                ? -1
                : 1;
            var value = (incomingConnection.DesignTimeValue - position) * targetNodePresenter.Node.AxisParameters.Scale;
            // The offset follows the connection direction turned by the node's current local
            // rotation, so a rotary move of the same object must happen first to affect it.
            var offset = targetNodePresenter.NodeGO.transform.localRotation * incomingConnection.Direction * value * inverted;
            targetNodePresenter.NodeGO.transform.localPosition = targetNodePresenter.Node.Location.Position + offset;
            return value;
        }

        public static void SetRotaryNodePosition(NodePresenter targetNodePresenter, float position)
        {
            if (targetNodePresenter.Owner == null || targetNodePresenter.Owner.Mechanism == null)
            {
                return;
            }
            var value = MoveRotatyNode(targetNodePresenter, position);
            var mechanismPresenter = targetNodePresenter.Owner;
            var mechanism = mechanismPresenter.Mechanism;
            switch (mechanism)
            {
                case Robot6AxesHeavyDuty:
                    // Only the fourth node is coupled: presenters 7 and 8 receive the negated
                    // result as their position argument, and cloned nodes are not followed for
                    // this mechanism.
                    if (targetNodePresenter.Node == mechanism.Nodes[3])
                    {
                        var nodePresenter0 = targetNodePresenter.Owner.NodePresenters[7];
                        var nodePresenter1 = targetNodePresenter.Owner.NodePresenters[8];
                        MoveRotatyNode(nodePresenter0, -value);
                        MoveRotatyNode(nodePresenter1, -value);
                    }
                    break;
                default:
                    // Each clone gets the same raw position and, through recursion, passes it on
                    // to its own clones; nodes without a presenter are skipped.
                    foreach (var node in targetNodePresenter.Node.ClonedNodes)
                    {
                        var nodePresenter = targetNodePresenter.Owner.GetNodePresenter(node);
                        if (nodePresenter)
                        {
                            SetRotaryNodePosition(nodePresenter, position);
                        }
                    }
                    break;
            }
        }

        public static void SetLinearNodePosition(NodePresenter targetNodePresenter, float position)
        {
            if (targetNodePresenter.Owner == null || targetNodePresenter.Owner.Mechanism == null)
            {
                return;
            }
            MoveLinearNode(targetNodePresenter, position);
            foreach (var node in targetNodePresenter.Node.ClonedNodes)
            {
                var nodePresenter = targetNodePresenter.Owner.GetNodePresenter(node);
                if (nodePresenter)
                {
                    SetLinearNodePosition(nodePresenter, position);
                }
            }
        }

        public static void SetNodeHomePosition(NodePresenter targetNodePresenter)
        {
            if (!targetNodePresenter)
            {
                return;
            };
            var movableConnection = targetNodePresenter.Node.GetIncomingMovableConnection();
            // A missing connection returns early.
            if (!movableConnection)
            {
                return;
            }
            // The types are compared exactly, so a subclass of either connection type moves
            // nothing.
            if (movableConnection.GetType() == typeof(Model.Connectors.RotaryConnection))
            {
                SetRotaryNodePosition(targetNodePresenter, movableConnection.Home);
            }
            else if (movableConnection.GetType() == typeof(Model.Connectors.LinearConnection))
            {
                SetLinearNodePosition(targetNodePresenter, movableConnection.Home);
            }
        }
    }
}
