/*
 * Holds what OSDReader.Read produces from one file: the combined triangle mesh with one color per
 * submesh, the line primitives kept apart from that mesh, the snap objects, the detected format
 * version and the last matrix read from the file. The short constructor is used for empty files
 * and leaves the lists empty, OGLVersion at 1 and SavedMatrix at identity. RemoveLinks releases
 * the Unity mesh and the line primitives when the result is no longer needed.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model.SnapObjects;
using UnityEngine;
using UnityEngine.Rendering;

namespace Assets.Scripts.Model.OSD
{
    public class OSDParseResult
    {
        public string FileName { get; private set; }

        public Mesh Mesh { get; private set; }
        public List<Color> SubMeshesColors { get; private set; } = new List<Color>();
        /// <summary>
        /// Сохраненная матрица
        /// </summary>
        public Matrix4x4 SavedMatrix { get; private set; } = Matrix4x4.identity;

        /// <summary>
        /// Содержит набор линий
        /// </summary>
        public List<Primitive> Lines = new List<Primitive>();

        /// <summary>
        /// Содерижт snap-объекты
        /// </summary>
        public List<ISnapObject> SnapObjects { get; private set; } = new List<ISnapObject>();

        public int OGLVersion { get; private set; } = 1;

        public OSDParseResult(string fileName, Mesh mesh)
        {
            FileName = fileName;
            Mesh = mesh;
        }

        public OSDParseResult(string fileName, Mesh mesh, List<Color> subMeshColors, List<Primitive> lines, List<ISnapObject> snapObjects, int oglVersion, Matrix4x4 savedMatrix)
        {
            FileName = fileName;
            Mesh = mesh;
            Lines = lines;
            SnapObjects = snapObjects;
            OGLVersion = oglVersion;
            SavedMatrix = savedMatrix;
            SubMeshesColors = subMeshColors;
        }

        /// <summary>
        /// Destroys the mesh at once rather than at frame end, asks each line primitive to drop its
        /// own links, then empties Lines and sets it to null. SnapObjects and SubMeshesColors are
        /// left as they are, and any exception is logged instead of thrown.
        /// </summary>
        public void RemoveLinks()
        {
            try
            {
                UnityEngine.Object.DestroyImmediate(Mesh);
                if (Lines != null)
                {
                    foreach (var l in Lines)
                    {
                        l.RemoveLinks();
                    }
                    Lines.Clear();
                }
                Lines = null;
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }
            
        }
    }
}
