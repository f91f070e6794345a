/*
 * An end effector that adds one extra rotary node, the spot axis, connected to its base node 100
 * units along Y and turned 90 degrees about X, and registers it in its node list. In Swiss-type
 * machine building mode the TCP connection place is moved onto that node. After deserialization
 * the spot axis is marked clonable again and each of its clones takes its axis parameters.
 * CloneSpotAxis spreads copies of the node around the Z axis.
 */
using System.Runtime.Serialization;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Helper.Axis;
using Assets.Scripts.Model.Assembly;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Model.Mechanisms
{
    [DataContract(IsReference = true)]
    [KnownType(typeof(CompositeEndEffector))]
    public class CompositeEndEffector : EndEffector
    {
        [DataMember]
        public Node SpotAxis { get; private set; }

        public CompositeEndEffector()
        {
            HolderType = HolderConnectorApplicationSet.GripperToolConnector.Clone();
            SpotAxis = new Node(this)

            {
                Name = Localization.GetEnglishStringValue(Localization.StringsKeys.Text.TextSpotAxis),
                IsClonable = true,
                Location = new Location(new Vector3(0, 100, 0f), MathUtils.EulerToQuaternion(90, 0, 0))
            };
            SpotAxis.ConnectToNode(BaseNode, Node.ConnectionType.Rotary);
            if (AssemblyContext.Assembly.Mode == Assembly.Assembly.AssemblyMode.SwissTypeMachineBuilding)
            {
                TCPConnectionPlace.ChangeOwner(SpotAxis);
            }
            Nodes.Add(SpotAxis);
        }
 
        public override void InitNodesAddressables()
        {
            base.InitNodesAddressables();
            AxesParametersHelper.InitExternalAxisParameter(SpotAxis);
        }


        public override void InitAfterDeserialization()
        {
            base.InitAfterDeserialization();

            SpotAxis.IsClonable = true;

            foreach (var node in GetAllClonedNodes())
            {
                // Each clone gets a new AxisParameters object built from the spot axis's values,
                // not a reference to the same one.
                node.AxisParameters = new AxisParameters(SpotAxis.AxisParameters);
            }
        }

        public void CloneSpotAxis(int count)
        {
            CloneNodeAroundAxis(SpotAxis, count, MathUtils.LeftAxisZ, Vector3.zero);
        }

    }
}
