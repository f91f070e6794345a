/*
 * Builds a six-axis robot by letting the base constructor run first and then overwriting each
 * joint's placement with fixed offsets and rotations.
 */
using System.Runtime.Serialization;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Model.Connectors;
using UnityEngine;

namespace Assets.Scripts.Model.Mechanisms
{
    /// <summary>
    /// IsReference makes the serializer write each shared object once and refer back to it. The
    /// KnownType entries let these types be read back where a base type is declared.
    /// </summary>
    [DataContract(IsReference = true)]
    [KnownType(typeof(Node))]
    [KnownType(typeof(Connection))]
    [KnownType(typeof(ConnectionPlace))]
    [KnownType(typeof(Cobot6Axes))]
    public class Cobot6Axes : Robot6Axes
    {
        /// <summary>
        /// Joint locations are in millimetres, each relative to its parent joint.
        /// </summary>
        public Cobot6Axes() : base()
        {
            // Joint1 sits at its parent's origin and adds only a rotation.
            Joint1.Location = new Location(new Vector3(0f, 0f, 0f),
                MathUtils.EulerToQuaternion(0f, 180f, 0f));
            Joint2.Location = new Location(new Vector3(200f, 200f, 0),
                MathUtils.EulerToQuaternion(0f, 0f, 90f));
            // Joint3 lies 600 mm from Joint2 and keeps Joint2's orientation.
            Joint3.Location = new Location(new Vector3(600f, 0f, 0f),
                MathUtils.EulerToQuaternion(0f, 0f, 0f));
            Joint4.Location = new Location(new Vector3(600f, 150f, 0),
                MathUtils.EulerToQuaternion(0, 0f, 0f));
            Joint5.Location = new Location(new Vector3(0f, -150, 0f),
                MathUtils.EulerToQuaternion(0f, 0f, -90f));
            Joint6.Location = new Location(new Vector3(120f, 120, 0f),
                MathUtils.EulerToQuaternion(90, 0f, 90f));
            // Called after the joints are placed.
            SetRobotType(RobotType.Universal, true);
        }
    }
}
