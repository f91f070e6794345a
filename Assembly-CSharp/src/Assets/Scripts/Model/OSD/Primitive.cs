/*
 * Holds one OpenGL-style primitive of an OSD file: its type and parallel per-vertex lists of
 * colours, vertices and normals. GetIndeces and ToMesh turn it into Unity index data. Line types
 * map to line topologies, and triangle strips and fans are expanded into plain triangle lists by
 * GenerateTriangles. DrawLine appends line primitives into a shared lines mesh. The normal helpers
 * either flip the last triangle once or rebuild normals from triangle faces.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Extensions;

namespace Assets.Scripts.Model.OSD
{
    public class Primitive
    {
        public PrimitiveTypes Type { get; private set; }
        public List<Color> Colors { get; set; } = new List<Color>();
        public List<Vector3> Vertices { get; set; } = new List<Vector3>();
        public List<Vector3> Normals { get; set; } = new List<Vector3>();

        /// <summary>
        /// Holds the start indices of triangles whose normals were already flipped, so that
        /// InvertLastTriangle flips each triangle at most once.
        /// </summary>
        public List<int> AlreadyInvertedNormals = new List<int>();

        public Primitive(PrimitiveTypes type)
        {
            Type = type;
        }

        public bool IsLine()
        {
            return Type == PrimitiveTypes.GL_LINES || Type == PrimitiveTypes.GL_LINE_LOOP || Type == PrimitiveTypes.GL_LINE_STRIP;
        }

        public void ChangeType(PrimitiveTypes type)
        {
            Type = type;
        }

        public void SetMainColor(Color color)
        {
            // Gives one colour per vertex that exists now; vertices added later have no matching
            // colour entry.
            Colors = Enumerable.Repeat(color, Vertices.Count).ToList();
        }

        public Color GetMainColor()
        {
            return Colors.Count > 0 ? Colors[0] : PublicConstants.OSDDefaultColor;
        }

        /// <summary>
        /// Flips the normals of the last three vertices. It returns early when there is not one
        /// normal per vertex.
        /// </summary>
        public void InvertLastTriangle()
        {
            if (Vertices.Count == 0 || Normals.Count != Vertices.Count) return;

            // Assumes at least three vertices, so that index, index + 1 and index + 2 are all
            // valid.
            var index = Vertices.Count - 3;
            if (AlreadyInvertedNormals.Contains(index)) return;
            AlreadyInvertedNormals.Add(index);

            Normals[index] *= -1;
            Normals[index + 1] *= -1;
            Normals[index + 2] *= -1;
        }

        /// <summary>
        /// Appends this primitive to a mesh that may already hold other lines. New indices start at
        /// the old vertex count: a mesh with 10 vertices and 4 new ones gets indices 10 to 13. A
        /// loop is sent here as LineStrip without the closing index; non-line types set no indices
        /// on the submesh.
        /// </summary>
        public void DrawLine(Mesh linesMesh, int subMesh)
        {
            var verticesList = new List<Vector3>();
            var colorsList = new List<Color>();

            var count = linesMesh.vertexCount;

            if (linesMesh.vertices.Length != 0) verticesList.AddRange(linesMesh.vertices);
            if (linesMesh.colors.Length != 0) colorsList.AddRange(linesMesh.colors);

            verticesList.AddRange(Vertices);
            linesMesh.SetVertices(verticesList);

            colorsList.AddRange(Colors);
            linesMesh.SetColors(colorsList);

            var indeces = new int[Vertices.Count];
            for (var i = 0; i < indeces.Length; i++) indeces[i] = count + i;
            switch (Type)
            {
                case PrimitiveTypes.GL_LINES:
                    linesMesh.SetIndices(indeces, MeshTopology.Lines, subMesh, false);
                    break;
                case PrimitiveTypes.GL_LINE_LOOP:
                    linesMesh.SetIndices(indeces, MeshTopology.LineStrip, subMesh, false);
                    break;
                case PrimitiveTypes.GL_LINE_STRIP:
                    linesMesh.SetIndices(indeces, MeshTopology.LineStrip, subMesh, false);
                    break;
            }
        }

        /// <summary>
        /// Sets count indices from start in the given array on one submesh, choosing the topology
        /// by line type; other types leave the submesh unchanged.
        /// </summary>
        public static void DrawLine(Mesh linesMesh, int subMesh, PrimitiveTypes type, int[] indeces, int start, int count)
        {
            switch (type)
            {
                case PrimitiveTypes.GL_LINES:
                    linesMesh.SetIndices(indeces, start, count, MeshTopology.Lines, subMesh, false);
                    break;
                case PrimitiveTypes.GL_LINE_LOOP:
                    linesMesh.SetIndices(indeces, start, count, MeshTopology.LineStrip, subMesh, false);
                    break;
                case PrimitiveTypes.GL_LINE_STRIP:
                    linesMesh.SetIndices(indeces, start, count, MeshTopology.LineStrip, subMesh, false);
                    break;
            }
        }

        /// <summary>
        /// Sequential indices starting at offset are used as they are for lines and plain
        /// triangles. Strips and fans become (n - 2) × 3 triangle indices, so 5 vertices give 9.
        /// Other types return an empty array, as does an empty primitive.
        /// </summary>
        public int[] GetIndeces(bool addInverted = false, int offset = 0)
        {
            var triangles = GenerateSimpleTriangles(Vertices.Count, offset);
            if (Vertices.Count < 1) return triangles;

            var res = new int[0];

            switch (Type)
            {
                case PrimitiveTypes.GL_LINES:
                    res = triangles.ToArray();
                    break;
                case PrimitiveTypes.GL_LINE_LOOP:
                    res = triangles.ToArray();
                    break;
                case PrimitiveTypes.GL_LINE_STRIP:
                    res = triangles.ToArray();
                    break;
                case PrimitiveTypes.GL_TRIANGLES:
                    res = triangles;
                    break;
                case PrimitiveTypes.GL_TRIANGLE_STRIP:
                    res = GenerateTriangles((Vertices.Count - 2) * 3, false, offset);
                    break;
                case PrimitiveTypes.GL_TRIANGLE_FAN:
                    res = GenerateTriangles((Vertices.Count - 2) * 3, true, offset);
                    break;
            }

            return addInverted ? res.InvertedItems() : res;
        }

        public Mesh ToMesh(int subMeshIdx = 0)
        {
            // subMeshCount is subMeshIdx + 1 so that the target submesh exists; any lower
            // submeshes stay empty.
            var mesh = new Mesh {name = "PrimitiveMesh" + Type, subMeshCount = subMeshIdx + 1};

            mesh.SetVertices(Vertices);
            mesh.SetColors(Colors);

            var indeces = GenerateSimpleTriangles(Vertices.Count, 0);
            if (Vertices.Count < 1) return mesh;

            switch (Type)
            {
                // Strips and loops use LineStrip; a loop repeats its first index to close.
                case PrimitiveTypes.GL_LINES:
                    mesh.SetIndices(indeces.ToArray(), MeshTopology.Lines, subMeshIdx);
                    break;
                case PrimitiveTypes.GL_LINE_LOOP:
                    mesh.SetIndices(indeces.Concat(new[] { 0 }).ToArray(), MeshTopology.LineStrip, subMeshIdx);
                    break;
                case PrimitiveTypes.GL_LINE_STRIP:
                    mesh.SetIndices(indeces.ToArray(), MeshTopology.LineStrip, subMeshIdx);
                    break;
                case PrimitiveTypes.GL_TRIANGLES:
                    mesh.SetTriangles(indeces, subMeshIdx);
                    break;
                case PrimitiveTypes.GL_TRIANGLE_STRIP:
                    mesh.SetTriangles(GenerateTriangles((Vertices.Count - 2) * 3, false), subMeshIdx);
                    break;
                case PrimitiveTypes.GL_TRIANGLE_FAN:
                    mesh.SetTriangles(GenerateTriangles((Vertices.Count - 2) * 3, true), subMeshIdx);
                    break;
                // Points, quads, quad strips and polygons keep their vertices and colours but get
                // no indices.
                case PrimitiveTypes.GL_POINTS:
                    break;
                case PrimitiveTypes.GL_QUADS:
                    break;
                case PrimitiveTypes.GL_QUAD_STRIP:
                    break;
                case PrimitiveTypes.GL_POLYGON:
                    break;
            }

            // Stored normals are used only when there is exactly one per vertex; otherwise Unity
            // recomputes them and the counts are logged.
            if (Normals.Count == 0)
            {
                mesh.RecalculateNormals();
                MLogger.Log("OSD Error: " + Type + " Vertices:" + Vertices.Count + " Normals:" + Normals.Count, LogLevels.Info, true);
            }
            else if (Vertices.Count != Normals.Count)
            {
                mesh.RecalculateNormals();
                MLogger.Log("OSD Error: " + Type + " Vertices:" + Vertices.Count + " Normals:" + Normals.Count, LogLevels.Info, true);
            }
            else
            {
                mesh.SetNormals(Normals);
            }

            return mesh;
        }


        /// <summary>
        /// The direction follows the winding of a, b, c: swapping b and c flips the normal. A
        /// degenerate triangle gives a zero vector, because Vector3.Normalize sets vectors that are
        /// too small to zero.
        /// </summary>
        public static Vector3 CalculateSurfaceNormal(Vector3 a, Vector3 b, Vector3 c)
        {
            var lineA = b - a;
            var lineB = c - a;
            var normal = Vector3.Cross(lineA, lineB);
            normal.Normalize();

            return normal;
        }

        /// <summary>
        /// Produces one normal per triangle, not per vertex, so 6 vertices give 2 normals. A later
        /// ToMesh will then see a count mismatch and recalculate the normals. The triangles array
        /// must hold an index for each vertex.
        /// </summary>
        public void RecalcFacesNormals(int[] triangles)
        {
            Normals.Clear();

            for (var i = 0; i < Vertices.Count; i += 3)
            {
                var a = Vertices[triangles[i]];
                var b = Vertices[triangles[i + 1]];
                var c = Vertices[triangles[i + 2]];

                Normals.Add(CalculateSurfaceNormal(a, b, c));
            }
        }

        /// <summary>
        /// Example: count 3 and offset 4 give 4, 5, 6.
        /// </summary>
        public static int[] GenerateSimpleTriangles(int count, int offset = 0)
        {
            var indeces = new int[count];

            for (var i = 0; i < indeces.Length; i++) indeces[i] = offset + i;

            return indeces;
        }

        /// <summary>
        /// For a fan, each triangle is (start, i+1, i+2). For a strip, it is (i, i+1, i+2), with the
        /// first two swapped on odd i to keep a consistent winding.
        /// </summary>
        public static int[] GenerateTriangles(int trianglesVertCount, bool isFan = true, int offset = 0)
        {
            // Example with 5 vertices and offset 0 (9 indices): a strip gives 0,1,2 then 2,1,3
            // then 2,3,4, and a fan gives 0,1,2 then 0,2,3 then 0,3,4.
            var triangles = new int[trianglesVertCount];

            var start = offset;
            var a = start + 1;
            var b = start + 2;

            for (var i = 0; i < trianglesVertCount / 3; i++)
            {
                var swap = !isFan && i % 2 == 1;
                triangles[0 + i * 3] = !isFan ? (swap ? a + i : offset + i) : start;
                triangles[1 + i * 3] = swap ? offset + i : a + i;
                triangles[2 + i * 3] = b + i;
            }

            return triangles;
        }

        /// <summary>
        /// Clears the three lists in place, so any other holder of these same list instances also
        /// sees them emptied.
        /// </summary>
        public void RemoveLinks()
        {
            Colors.Clear();
            Vertices.Clear();
            Normals.Clear();
        }
    }
}
