/*
 * Stores a transform as separate position, rotation and scale, and converts it to and from a Unity
 * Matrix4x4 through the Matrix property. The property composes with TRS on every read and
 * decomposes on every write. The copy constructor and ResetToIdentity both go through that
 * property.
 */
using Assets.Scripts.Common.Utils;
using UnityEngine;

namespace Assets.Scripts.Model
{
    public class Location
    {
        public Vector3 Position { get; set; } = Vector3.zero;
        public Quaternion Rotation { get; set; } = Quaternion.identity;
        public Vector3 Scale { get; set; } = Vector3.one;
        public Location() { }

        public Location(Vector3 position, Quaternion rotation)
        {
            Position = position;
            Rotation = rotation;
        }
        public Location(Matrix4x4 matrix4X4)
        {
            Matrix = matrix4X4;
        }
        public Location(Location location)
        {
            // A null source leaves the defaults: zero position, identity rotation and unit scale.
            if (location == null) return;
            Matrix = location.Matrix;
        }

        public void ResetToIdentity()
        {
            Matrix = Matrix4x4.identity;
        }

        public Matrix4x4 Matrix
        {
            get => Matrix4x4.TRS(Position, Rotation, Scale); //Матрица рассчитывается всегда, т.к. меняется вне класса (при загрузке из XML)
            set
            {
                Rotation = value.ExtractRotationFromMatrix();
                Position = value.ExtractTranslationFromMatrix();
                Scale = value.ExtractScaleFromMatrix();
            }
        }
        /// <summary>
        /// Reads loc.Matrix, so converting a null Location throws.
        /// </summary>
        public static implicit operator Matrix4x4(Location loc) => loc.Matrix;
    }
}
