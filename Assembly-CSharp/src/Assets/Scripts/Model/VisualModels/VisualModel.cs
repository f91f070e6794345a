/*
 * Holds what is needed to show one model: mesh, skin and sub-mesh colors, transparency,
 * visibility, source file name, location, snap objects and OSD lines. Only SkinColor, FileName and
 * Location are data members; the rest exists at runtime only. The model owns its Unity mesh: the
 * Mesh setter and RemoveLinks destroy it, and CreateClone deep-copies mesh, snap objects and
 * lines.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using Assets.Scripts.Common;
using Assets.Scripts.Model.SnapObjects;
using UnityEngine;

namespace Assets.Scripts.Model.VisualModels
{
    [KnownType(typeof(Location))]
    [KnownType(typeof(Vector3))]
    [KnownType(typeof(Color))]
    [DataContract(IsReference = true)]
    public class VisualModel
    {
        public VisualModel()
        {
        }

        /// <summary>
        /// Lists are stored by reference, not copied, and assigning Mesh destroys the empty mesh
        /// the field initializer created.
        /// </summary>
        public VisualModel(Color skinColor, List<Color> subMeshesColors, float transparence, bool visibility,
            string fileName, Location location, List<ISnapObject> snapObjects, List<OSDLine> lines,
             Mesh mesh)
        {
            SkinColor = skinColor;
            SubMeshesColors = subMeshesColors;
            Transparence = transparence;
            Visibility = visibility;
            FileName = fileName;
            Location = location;
            SnapObjects = snapObjects;
            Lines = lines;
            Mesh = mesh;
        }

        [DataMember]
        public Color SkinColor { get; set; } = PublicConstants.OSDDefaultColor;

        public List<Color> SubMeshesColors { get; set; } = new List<Color>();

        public float Transparence { get; set; } = 0;

        public bool Visibility { get; set; } = true;

        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public Location Location { get; set; } = new Location();

        public List<ISnapObject> SnapObjects { get; set; } = new List<ISnapObject>();

        public List<OSDLine> Lines { get; set; } = new List<OSDLine>();

        private Mesh m_Mesh = new Mesh();

        public UnityEngine.Mesh Mesh
        {
            get
            {
                // A destroyed UnityEngine.Object converts to false, so after RemoveLinks a read
                // returns a new empty mesh rather than a destroyed one.
                if (!m_Mesh)
                {
                    m_Mesh = new Mesh();
                }

                return m_Mesh;
            }
            set
            {
                // The previous mesh is destroyed at once, so it must not be in use elsewhere when
                // a new one is set.
                Object.DestroyImmediate(m_Mesh);
                m_Mesh = value;
            }
        }

        public VisualModel CreateClone()
        {
            // Null lists on the source are replaced first so the copy loops below can run.
            if (SnapObjects == null)
                SnapObjects = new List<ISnapObject>();
            if (Lines == null)
                Lines = new List<OSDLine>();
            if (SubMeshesColors == null)
                SubMeshesColors = new List<Color>();

            VisualModel cloneVisualModel = new VisualModel()
            {
                SubMeshesColors = new List<Color>(SubMeshesColors),
                SkinColor = SkinColor,
                Transparence = Transparence,
                Visibility = Visibility,
                FileName = FileName,
                Location = new Location(Location.Matrix),
                Mesh = Object.Instantiate(Mesh)
            };

            foreach (ISnapObject so in SnapObjects)
            {
                cloneVisualModel.SnapObjects.Add(so.Clone());
            }

            foreach (OSDLine line in Lines)
            {
                cloneVisualModel.Lines.Add(line.CreateClone());
            }

            return cloneVisualModel;
        }

        public bool IsLoaded()
        {
            bool isOk = (FileName != null && FileName.Length > 0);
            // Count >= 0 holds for any list, so this term only requires Lines to be non-null. A
            // destroyed mesh reads back as a new empty one and fails the vertex check.
            isOk = isOk && Lines != null && Lines.Count >= 0;
            isOk = isOk && Mesh != null && Mesh.vertices.Length > 0;
            return isOk;
        }

        public void RemoveLinks()
        {
            try
            {
                // Snap objects are kept; only the mesh and the lines are released. Lines is left
                // null, and CreateClone later replaces it with an empty list.
                Object.DestroyImmediate(m_Mesh);

                if (Lines != null)
                {
                    foreach (OSDLine line in Lines)
                    {
                        line.RemoveLinks();
                    }
                }

                Lines = null;
            }
            catch (System.Exception ex)
            {
                Assets.Scripts.Controller.Common.MLogger.Error(ex);
            }
        }

        public static implicit operator bool(VisualModel visualModel)
        {
            return visualModel != null;
        }
    }
}
