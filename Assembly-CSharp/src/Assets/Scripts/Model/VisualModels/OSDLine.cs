using System;

using System.Linq;
using System.Collections.Generic;
using Assets.Scripts.Common.Utils;
using UnityEngine;
using Assets.Scripts.Controller.Common;

namespace Assets.Scripts.Model.VisualModels
{
    /**
     * Класс OSDLine 
     * 
     * Класс OSDLine описывает линию OSD: координаты точек, их цвета
     * и нормали, и умеет преобразовывать себя в Mesh.
     */
    public class OSDLine
    {
        /**
         * Список Colors
         * 
         * Список, содержащий  информацию  о   цвете   для   каждой   точки.
         * Используется для создания интерполированных  цветов  отрисовки
         * линий.
         */
        public List<Color> Colors { get; set; } = new List<Color>();

        /**
         * Список Vertices
         * 
         * Список, содержащий  информацию  о  координатах точек.
         */
        public List<Vector3> Vertices { get; set; } = new List<Vector3>();

        /**
         * Список Normals
         * 
         * Список, содержащий  информацию  о  нормалях  к плоскости, в которой
         * залегает линия.
         */
        public List<Vector3> Normals { get; set; } = new List<Vector3>();

        public OSDLineTypes Type { get; set; }

        /**
         * ToMesh
         * 
         * Метод конвертирует объект в Mesh
         */
        public Mesh ToMesh()
        {
            Mesh mesh = new Mesh();
            mesh.subMeshCount = 1;
            mesh.SetVertices(Vertices);
            mesh.SetColors(Colors);

            // One index per vertex. LINES is drawn as Lines topology; LOOP and STRIP are drawn
            // as LineStrip, and LOOP is closed back to the first vertex.
            int[] triangles = MathUtils.GenerateSimpleTriangles(Vertices.Count);
            if (Vertices.Count >= 1)
            {
                switch (this.Type)
                {
                    case OSDLineTypes.GL_LINES:
                        mesh.SetIndices(triangles.ToArray(), MeshTopology.Lines, 0);
                        break;
                    case OSDLineTypes.GL_LINE_LOOP:
                        mesh.SetIndices(triangles.Concat(new[] { 0 }).ToArray(), MeshTopology.LineStrip, 0);
                        break;
                    case OSDLineTypes.GL_LINE_STRIP:
                        mesh.SetIndices(triangles.ToArray(), MeshTopology.LineStrip, 0);
                        break;
                }

                //Патч для синхронизации количества нормалей и вершин.
                if (Normals.Count == 0)
                {
                    mesh.RecalculateNormals();
                    MLogger.Log("OSD Error: " + this.Type + " Vertices:" + this.Vertices.Count + " Normals:" + this.Normals.Count + "", LogLevels.Warning, true);
                }
                else if (this.Vertices.Count != this.Normals.Count)
                {
                    mesh.RecalculateNormals();
                    MLogger.Log("OSD Error: " + this.Type + " Vertices:" + this.Vertices.Count + " Normals:" + this.Normals.Count + "", LogLevels.Warning, true);
                }
                else
                    mesh.SetNormals(Normals);
            }
            return mesh;
        }

        /**
          * CreateClone
          * 
          * Метод клонирует объект
          */
        public OSDLine CreateClone()
        {
            OSDLine cloneOSD = new OSDLine();
            cloneOSD.Type = this.Type;

            foreach (Color color in this.Colors)
            {
                cloneOSD.Colors.Add(new Color(color.r, color.g, color.b, color.a));
            }

            foreach (Vector3 v3 in this.Vertices)
            {
                cloneOSD.Vertices.Add(new Vector3(v3.x, v3.y, v3.z));
            }

            foreach (Vector3 v3 in this.Normals)
            {
                cloneOSD.Normals.Add(new Vector3(v3.x, v3.y, v3.z));
            }

            return cloneOSD;
        }

        /**
        * RemoveLinks
        * 
        * Метод удаляет ссылки на объекты
        */
        public void RemoveLinks()
        {
            // After this call the lists are null, so the line cannot be used or cloned again.
            try
            {
                Colors.Clear();
                Vertices.Clear();
                Normals.Clear();

                Colors = null;
                Vertices = null;
                Normals = null;
            }
            catch (Exception ex)
            {
                MLogger.Error(ex);
            }
        }
    }
}
