/*
 * Stores and loads a node's placement under a StoredLocations group of a machine-dimensions
 * SCType, as X, Y, Z translation and Rx, Ry, Rz angles. Saving converts Unity's left-handed
 * position and rotation into right-handed values. Loading converts them back and rebuilds the
 * matrix with Matrix4x4.TRS at unit scale, so any scale in the saved matrix is lost. Both
 * directions key the element by node id followed by "Location", and saving creates the group and
 * its elements on demand.
 */
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Model.MachineScheme;
using UnityEngine;

namespace Assets.Scripts.Serialization.MachineScheme.MachineSchemeData
{
    public class MachineDimensionsData
    {
        /// <summary>
        /// Id of the group that holds every stored location; it is created on the first save.
        /// </summary>
        private const string LocationsParamId = "StoredLocations";
        /// <summary>
        /// Suffix appended to a node id to form that node's location element id, for example
        /// "Axis1" gives "Axis1Location".
        /// </summary>
        private const string NodeLocationParam = "Location";
        public static SCType SaveUnityLocation(SCType machineDimensions, 
            string nodeId, string caption, Matrix4x4 location)
        {
            var xLocation = machineDimensions.GetChildById(LocationsParamId);
            if (!xLocation) //first link. Create default param
            {
                // The group is created disabled and collapsed, and only on the first save; later
                // saves find it by id.
                xLocation = machineDimensions.AddChildType(LocationsParamId, null, "ComplexType");
                xLocation.SetAttributeValue(SCTypeAttribute.Enabled, (SCTypeAttributeValue)"False");
                xLocation.SetAttributeValue(SCTypeAttribute.Expanded, (SCTypeAttributeValue)"False");
            }

            // The element id is the node id followed by "Location". Saving again reuses the
            // existing element and overwrites its values.
            var xLink = GetOrAddChild(xLocation, nodeId + NodeLocationParam, caption, "ComplexType");
            xLink.SetAttributeValue(SCTypeAttribute.Enabled, (SCTypeAttributeValue)"False");

            // Only translation and rotation are taken from the matrix; scale is not stored.
            var linkPosition = MathUtils.ExtractTranslationFromMatrix(location);
            var convertedPosition = MathUtils.ConvertPositionLH2RH(linkPosition);
            // Rotation goes from matrix to quaternion, then to Euler angles, and only then through
            // the handedness conversion, mirroring the reverse order used in
            // TryLoadNodeUnityLocation.
            var angles = MathUtils.ConvertAnglesLeftCS2RightCS(MathUtils.QuaternionToEuler(MathUtils.ExtractRotationFromMatrix(location)));

            var xMapLinkToHw = GetOrAddChild(xLink, "X", null, "Double");
            xMapLinkToHw.DefaultValue = SCTypeExtensions.FloatToStr(convertedPosition.x, true);
            var yMapLinkToHw = GetOrAddChild(xLink, "Y", null, "Double");
            yMapLinkToHw.DefaultValue = SCTypeExtensions.FloatToStr(convertedPosition.y, true);
            var zMapLinkToHw = GetOrAddChild(xLink, "Z", null, "Double");
            zMapLinkToHw.DefaultValue = SCTypeExtensions.FloatToStr(convertedPosition.z, true);
            var rxMapLinkToHw = GetOrAddChild(xLink, "Rx", null, "Double");
            rxMapLinkToHw.DefaultValue = SCTypeExtensions.FloatToStr(angles.x, true);
            var ryMapLinkToHw = GetOrAddChild(xLink, "Ry", null, "Double");
            ryMapLinkToHw.DefaultValue = SCTypeExtensions.FloatToStr(angles.y, true);
            var rzMapLinkToHw = GetOrAddChild(xLink, "Rz", null, "Double");
            rzMapLinkToHw.DefaultValue = SCTypeExtensions.FloatToStr(angles.z, true);
            return xLink;
        }

        /// <summary>
        /// Lookup is by id, so a repeated save reuses the element; the caption is applied only when
        /// the child is first created.
        /// </summary>
        private static SCType GetOrAddChild(SCType parent, string id, string caption, string type)
        {
            var child = parent.GetChildById(id);
            if (!child)
            {
                child = parent.AddChildType(id, caption, type);
            }
            return child;
        }

        /// <summary>
        /// Returns false with an identity matrix and no node when the id or the dimensions node is
        /// missing. If the element is not found, location is still rebuilt from zero position and
        /// zero angles, and the method returns false.
        /// </summary>
        public static bool TryLoadNodeUnityLocation(SCType machineDimensions, string baseNodeId, 
            out SCType locationXMLNode, out Matrix4x4 location)
        {
            bool findResult = false;
            locationXMLNode = null;
            location = Matrix4x4.identity;
            if (baseNodeId == null || !machineDimensions)
            {
                return findResult;
            }

            Vector3 position = Vector3.zero, rotation = Vector3.zero;

            // Uses the same composite id that SaveUnityLocation writes.
            locationXMLNode = machineDimensions.FindFirstNodeById(baseNodeId+NodeLocationParam);
            if (locationXMLNode)
            {
                findResult = true;
                SCType xX = locationXMLNode.GetChildById("X"); //- this is legacy code
                if (xX)
                {
                    // Any component missing from the element keeps its zero value, so a partial
                    // element still yields a matrix.
                    position.x = xX.GetFloatDefaultValue(machineDimensions);
                }
                SCType xY = locationXMLNode.GetChildById("Y"); //- this is legacy code
                if (xY)
                {
                    position.y = xY.GetFloatDefaultValue(machineDimensions);
                }
                SCType xZ = locationXMLNode.GetChildById("Z"); //- this is legacy code
                if (xZ)
                {
                    position.z = xZ.GetFloatDefaultValue(machineDimensions);
                }
                SCType xRx = locationXMLNode.GetChildById("Rx"); //- this is legacy code
                if (xRx)
                {
                    rotation.x = xRx.GetFloatDefaultValue(machineDimensions);
                }
                SCType xRy = locationXMLNode.GetChildById("Ry"); //- this is legacy code
                if (xRy)
                {
                    rotation.y = xRy.GetFloatDefaultValue(machineDimensions);
                }
                SCType xRz = locationXMLNode.GetChildById("Rz"); //- this is legacy code
                if (xRz)
                {
                    rotation.z = xRz.GetFloatDefaultValue(machineDimensions);
                }
            }
            location = Matrix4x4.TRS(MathUtils.ConvertPositionRH2LH(position),
                MathUtils.EulerToQuaternion(MathUtils.ConvertAnglesRightCS2LeftCS(rotation)), Vector3.one);
            return findResult;
        }
    }
}
