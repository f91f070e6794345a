/*
 * Holds the serializable settings of one drive axis: identifier, address, scale, step increment,
 * channel, control mode, brake and shortest-path flags, and the linked clamp id. An instance is
 * filled in one of three ways: property by property, from a donor through the copy constructor or
 * InitFromDonor, or by the data contract serializer. The implicit bool conversion lets callers
 * write if (axis) or if (!axis) as a null test.
 */
using System.Runtime.Serialization;

namespace Assets.Scripts.Model
{
    [DataContract(IsReference = true)]
    public class AxisParameters
    {
        public enum AxisControl
        {
            Continues,
            Indexed,
            Manual
        }

        [DataMember]
        public bool IsExternalAxis { get; set; }

        /// <summary>
        /// Starts at 1 when the parameterless or copy constructor is used; the int constructor
        /// overwrites it.
        /// </summary>
        [DataMember]
        public int Id { get; set; } = 1;

        [DataMember]
        public string Address { get; set; } = "";

        [DataMember]
        public float Scale { get; set; } = 1f;

        [DataMember]
        public float Increment { get; set; } = 0.001f;

        /// <summary>
        /// Канал сервера ЧПУ/приводов?
        /// </summary>
        [DataMember]
        public int Channel { get; set; }

        [DataMember]
        public AxisControl Control { get; set; }

        /// <summary>
        /// Имеет ли ед. привода тормоз?
        /// </summary>
        [DataMember]
        public bool HasBrake { get; set; }

        /// <summary>
        /// Поддерживает ли ед. привода кратчайший путь до цели?
        /// </summary>
        [DataMember]
        public bool SupportShortestPathRotation { get; set; }

        /// <summary>
        /// Link ClampManager to axis
        /// </summary>
        [DataMember]
        public int ClampId { get; set; } = 1;

        public AxisParameters(int id)
        {
            Id = id;
        }

        public AxisParameters()
        {
        }

        public AxisParameters(AxisParameters donor)
        {
            InitFromDonor(donor);
        }

        public void InitFromDonor(AxisParameters donor)
        {
            // A null donor converts to false here, so the call returns and every current value,
            // including the defaults, is kept.
            if (!donor) return;

            IsExternalAxis = donor.IsExternalAxis;
            Id = donor.Id;
            Address = donor.Address;
            Scale = donor.Scale;
            Increment = donor.Increment;
            Channel = donor.Channel;
            Control = donor.Control;
            HasBrake = donor.HasBrake;
            SupportShortestPathRotation = donor.SupportShortestPathRotation;
            ClampId = donor.ClampId;
        }

        public static implicit operator bool(AxisParameters exists)
        {
            return exists != null;
        }
    }
}
