/*
 * Holds a robot calibration pose: a position, a scale, and a rotation array whose length depends
 * on the robot type. The array has four values for RobotType.Abb quaternions and three otherwise.
 * SetRotation and the Rotation getter apply the same trimming, so extra values are dropped. Clear
 * and ClearRotation restore the empty state that IsEmpty checks.
 */
using System.Runtime.Serialization;
using Assets.Scripts.Model.Mechanisms;
using UnityEngine;

namespace Assets.Scripts.Model
{
    public class CalibrationData
    {
        [DataMember] public RobotType RobotType { get; set; }

        [DataMember] public Vector3 Position { get; set; } = Vector3.zero;

        private float[] m_Rotation = new float[0];
        [DataMember]
        public float[] Rotation
        {
            get
            {
                // Trimmed results are new arrays; for example, a non-Abb array of four values
                // comes back as its first three. Arrays with fewer than three elements are
                // returned as stored.
                if (RobotType == RobotType.Abb && m_Rotation.Length > 3) return new[] {m_Rotation[0], m_Rotation[1], m_Rotation[2], m_Rotation[3]};
                if (m_Rotation.Length > 2) return new[] {m_Rotation[0], m_Rotation[1], m_Rotation[2]};
                return m_Rotation;
            }
            // A null assignment is ignored, so m_Rotation never becomes null.
            set { if (value != null) m_Rotation = value; }
        }
        [DataMember] public Vector3 Scale { get; set; } = Vector3.one;
        
        /// <summary>
        /// Only the rotation decides emptiness; position and scale are not checked.
        /// </summary>
        public bool IsEmpty() => Rotation.Length == 0;

        public void SetPosition(params float[] values)
        {
            if (values.Length < 3) return;
            Position = new Vector3(values[0], values[1], values[2]);
        }

        public void SetRotation(RobotType robotType, params float[] values)
        {
            RobotType = robotType;
            if (robotType == RobotType.Abb && values.Length > 3) // если нужно учитывать скалярную часть кватерниона
                m_Rotation = new[] {values[0], values[1], values[2], values[3]};
            else
            {
                // With fewer than three values the previous rotation is kept, even though
                // RobotType was already overwritten above.
                if (values.Length > 2)
                    m_Rotation = new[] {values[0], values[1], values[2]};
            }
        }

        public void SetData(CalibrationData donor)
        {
            RobotType = donor.RobotType;
            // The array reference is assigned, so both instances use the same array until either
            // one is reassigned.
            m_Rotation = donor.m_Rotation;
            Position = donor.Position;
            Scale = donor.Scale;
        }

        public void ClearRotation() => m_Rotation = new float[0];

        public void Clear()
        {
            m_Rotation = new float[0];
            Position = Vector3.zero;
            Scale = Vector3.one;
            RobotType = RobotType.Unknown;
        }

        /// <summary>
        /// Lets callers write if (data) or if (!data) as a null check.
        /// </summary>
        public static implicit operator bool(CalibrationData data) => data != null;
    }
}
