/*
 * Turns mesh data into the app's Primitive blocks and back into Unity meshes.
 * ConvertToPrimitivesArray walks the first submesh of a mesh triangle by triangle and splits it
 * into Primitive blocks by how each triangle's indices relate to the previous triangle's.
 * ConvertUnityGO_Primitive runs a Unity built-in shape through that, turns each block into a Mesh
 * and joins the results with MergeMeshes. SetOptimizedMeshData builds one mesh from grouped
 * triangle index lists plus line primitives: it shares vertices that have the same position and
 * normal, gives each group its own triangle submesh and puts the lines in the last submesh.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Controller;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.Data;
using Assets.Scripts.Converters;
using Assets.Scripts.Helper.Material;
using Assets.Scripts.Model.OSD;
using Assets.Scripts.Model.VisualModels;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Extensions
{
    public static class MeshExtensions
    {
        /// <summary>
        /// Gates every diagnostic log call in ConvertToPrimitivesArray; while it is false, strip
        /// and fan detection runs without output.
        /// </summary>
        private static readonly bool IsLoggingEnabled = false;

        /// <summary>
        /// Combines the meshes in list order with identity transforms, so each keeps its own
        /// coordinates, then sets the concatenated vertex colors. These colors line up with the
        /// combined vertices only when every source mesh has one color per vertex. The source
        /// meshes are destroyed at the end, so callers must not use them afterwards.
        /// </summary>
        private static void MergeMeshes(this Mesh general, List<Mesh> meshes, bool mergeSubMeshes = true)
        {
            CombineInstance[] combine = new CombineInstance[meshes.Count];
            List<Color> colors = new List<Color>();
            for (int i = 0; i < meshes.Count; i++)
            {
                combine[i].mesh = meshes[i];
                combine[i].transform = Matrix4x4.identity;
                colors.AddRange(meshes[i].colors);
            }
            // With mergeSubMeshes true all sources end up in a single submesh; false keeps one
            // submesh per source mesh.
            general.CombineMeshes(combine, mergeSubMeshes);
            general.SetColors(colors);
            foreach (var mesh in meshes)
            {
                Object.Destroy(mesh);
            }
        }
        /// <summary>
        /// True only when both meshes have at least one vertex and their position arrays match
        /// element by element under exact Vector3 equality; normals, colors and indices are not
        /// compared. Two empty meshes count as different, and any exception, such as one from a
        /// null mesh, is logged and gives false.
        /// </summary>
        public static bool IsEqualMeshByVert(this Mesh mesh, Mesh otherMesh)
        {
            bool isEqual = false;
            try
            {
                if (mesh.vertices.Length > 0 && otherMesh.vertices.Length > 0 && mesh.vertices.Length == otherMesh.vertices.Length && mesh.vertices.SequenceEqual(otherMesh.vertices))
                {
                    isEqual = true;
                }
            }
            catch (System.Exception ex)
            {
                MLogger.Error(ex);
            }

            return isEqual;
        }

        //--|.| Método Otimizando a manipulação dos índices.
        public static void SetOptimizedMeshData(this Mesh mesh, List<(Color, List<int>)> groupedTriangleIndices, MeshData triangleMeshData, List<Primitive> linesPrim)
        {
            // Novas listas para armazenar os pontos originais
            List<Vector3> originalVertices = new List<Vector3>();
            List<Vector3> originalNormals = new List<Vector3>();
            List<Color> originalColors = new List<Color>();

            // The three lists are read directly by the original triangle indices, so Vertices,
            // Normals and Colors must be parallel and must cover every index used in the groups.
            originalVertices.AddRange(triangleMeshData.Vertices);
            originalNormals.AddRange(triangleMeshData.Normals);
            originalColors.AddRange(triangleMeshData.Colors);

            // These lists receive one entry per distinct position-and-normal pair, in first-seen
            // order across all groups. uniqueIndicesMap maps a position to its normals and each
            // normal to the new index.
            List<Vector3> optimizedVertices = new List<Vector3>();
            List<Vector3> optimizedNormals = new List<Vector3>();
            List<Color> optimizedColors = new List<Color>();

            // Dicionário para manter o rastreamento dos índices únicos
            Dictionary<Vector3, Dictionary<Vector3, int>> uniqueIndicesMap = new Dictionary<Vector3, Dictionary<Vector3, int>>();

            // Reconstruindo os conjuntos de índices triangulares 
            for (int gTI = 0; gTI < groupedTriangleIndices.Count; gTI++)
                {
                var group = groupedTriangleIndices[gTI];
                var tempIndices = new List<int>();
                tempIndices.AddRange(group.Item2);

                // Each group's list is cleared and refilled in place with new indices, so the
                // caller's groupedTriangleIndices come back remapped; the loop reads from the copy
                // in tempIndices.
                group.Item2.Clear();

                for (int i = 0; i < tempIndices.Count; i++)
                {
                    int originalIndex = tempIndices[i];

                    Vector3 currentVert = originalVertices[originalIndex];
                    Vector3 currentNormal = originalNormals[originalIndex];

                    // A vertex is reused only when both its position and its normal match, so hard
                    // edges keep separate normals. Example: two triangles that share position P
                    // with normal N use one index; if the second has normal M, P is added again.
                    // Only the first occurrence's color is kept.
                    if (uniqueIndicesMap.ContainsKey(currentVert))
                    {
                        if (uniqueIndicesMap.TryGetValue(currentVert, out Dictionary<Vector3, int> normalList))
                        {
                            if (normalList.ContainsKey(currentNormal))
                            {
                                if (normalList.TryGetValue(currentNormal, out int newIndex))
                                {
                                    group.Item2.Add(newIndex);
                                }
                            }
                            else
                            {
                                optimizedVertices.Add(currentVert);
                                optimizedNormals.Add(originalNormals[originalIndex]);
                                optimizedColors.Add(originalColors[originalIndex]);

                                int novoIndice = optimizedVertices.Count - 1;
                                group.Item2.Add(novoIndice);

                                normalList.Add(currentNormal, novoIndice);
                            }
                        }
                    }
                    else
                    {
                        optimizedVertices.Add(currentVert);
                        optimizedNormals.Add(originalNormals[originalIndex]);
                        optimizedColors.Add(originalColors[originalIndex]);

                        int novoIndice = optimizedVertices.Count - 1;
                        group.Item2.Add(novoIndice);

                        Dictionary<Vector3, int> mapped = new Dictionary<Vector3, int>();
                        mapped.Add(currentNormal, novoIndice);

                        uniqueIndicesMap.Add(currentVert, mapped);
                    }
                }
            }


            //--|. Setando os vértice otimizados , normals e cores(temporariamente de triangulos)
            List<Vector3> totalVertices = new List<Vector3>();
            // Triangle vertices come first and line vertices are appended after them, so the
            // triangle indices computed above stay valid.
            totalVertices.AddRange(optimizedVertices);

            List<Vector3> totalNormals = new List<Vector3>();
            totalNormals.AddRange(optimizedNormals);

            List<Color> totalColors = new List<Color>();
            totalColors.AddRange(optimizedColors);


            // Convertendo primitivas de linhas.
            List<Vector3> allLineVertices = new List<Vector3>();
            List<Vector3> allLineNormals = new List<Vector3>();
            List<Color> allLineColors = new List<Color>();
            List<int> allLinesIndices = new List<int>();

            // Every line vertex gets this black color and this upward normal; neither value is
            // taken from the line primitives.
            Color lineColor = UnityEngine.Color.black;
            Vector3 normal = Vector3.up;
            List<OSDLine> convertedLines = linesPrim.ToOSDLines();

            foreach (OSDLine line in convertedLines)
            {
                if (line.Vertices.Count == 0) continue;

                List<Vector3> tempVertices = new List<Vector3>();

                if (line.Type == OSDLineTypes.GL_LINES)
                {
                    tempVertices.AddRange(line.Vertices);
                    // Vertices are read as independent pairs. endIndex + i is the position of
                    // tempVertices[i] in allLineVertices because each pair is appended together.
                    // With an odd count the last vertex is dropped: 5 vertices give the segments
                    // 0-1 and 2-3.
                    int endIndex = allLineVertices.Count;

                    // LINES
                    for (int i = 0; i < tempVertices.Count - 1; i += 2) // Mesh Lines
                    {
                        allLineVertices.Add(tempVertices[i]);
                        allLineVertices.Add(tempVertices[i + 1]);

                        allLineNormals.Add(normal);
                        allLineNormals.Add(normal);

                        allLineColors.Add(lineColor);
                        allLineColors.Add(lineColor);

                        allLinesIndices.Add(endIndex + i);
                        allLinesIndices.Add(endIndex + i + 1);
                    }
                }
                else
                {
                    // All other line types are handled as strips. A tolerance of zero or more
                    // simplifies the polyline, then the original second-to-last point is inserted
                    // before the final point, so the final original segment survives: a simplified
                    // [P0, P5] from six points becomes [P0, P4, P5].
                    if (PublicConstants.LinesTolerance >= 0 && line.Vertices.Count > 1)
                    {
                        LineUtility.Simplify(line.Vertices, PublicConstants.LinesTolerance, tempVertices);

                        // Garantindo as linhas de controle e subdividindo em strip linhas.
                        tempVertices.Insert(tempVertices.Count - 1, line.Vertices[line.Vertices.Count - 2]);
                    }
                    else
                    {
                        tempVertices.AddRange(line.Vertices);
                    }

                    // LINE_STRIP
                    if (tempVertices.Count > 0)
                    {
                        // The strip is turned into separate segments by emitting every interior
                        // point twice in the index list. Example: [A, B, C] at startIndex s gives
                        // the indices s, s+1, s+1, s+2, which are the segments A-B and B-C. A
                        // one-point line yields a zero-length segment.
                        int startIndex = allLineVertices.Count;

                        allLineVertices.Add(tempVertices[0]);
                        allLineNormals.Add(normal);
                        allLineColors.Add(lineColor);

                        allLinesIndices.Add(startIndex + 0);

                        for (int i = 1; i < tempVertices.Count - 1; i++)
                        {
                            allLineVertices.Add(tempVertices[i]);
                            allLineNormals.Add(normal);
                            allLineColors.Add(lineColor);

                            allLinesIndices.Add(startIndex + i);
                            allLinesIndices.Add(startIndex + i);
                        }

                        int endIndex = tempVertices.Count - 1;

                        allLineVertices.Add(tempVertices[endIndex]);
                        allLineNormals.Add(normal);
                        allLineColors.Add(lineColor);

                        allLinesIndices.Add(startIndex + endIndex);
                    }
                }
            }

            List<Vector3> testingVerts = new List<Vector3>();
            List<int> testingIndices = new List<int>();

            // Line vertices are merged by position only. A position already used by a triangle
            // vertex or an earlier line point reuses that index, taken from the first entry of its
            // normal map, so the lines attach to the triangle geometry. New positions get indices
            // after all optimized triangle vertices, which matches where testingVerts is appended.
            for (int iLinesIndexes = 0; iLinesIndexes < allLinesIndices.Count; iLinesIndexes++)
            {
                int currRawIndex = allLinesIndices[iLinesIndexes];
                Vector3 currVert = allLineVertices[currRawIndex];

                if (uniqueIndicesMap.ContainsKey(currVert))
                {

                    if (uniqueIndicesMap.TryGetValue(currVert, out Dictionary<Vector3, int> normalList))
                    {
                        int trueIndex = normalList.First().Value;
                        testingIndices.Add(trueIndex);
                    }
                }
                else
                {
                    testingVerts.Add(currVert);

                    // Example: with 100 triangle vertices, the first new line vertex gets 100 + 1
                    // - 1 = 100.
                    int newIndex = optimizedVertices.Count + testingVerts.Count - 1;
                    testingIndices.Add(newIndex);

                    Dictionary<Vector3, int> mapped = new Dictionary<Vector3, int>();
                    // Stored under the upward normal, so later line points at the same position
                    // reuse this index.
                    mapped.Add(normal, newIndex);

                    uniqueIndicesMap.Add(currVert, mapped);
                }
            }

            List<Vector3> linesNormals = new List<Vector3>();
            List<Color> linesColors = new List<Color>();

            for (int i = 0; i < testingVerts.Count; i++)
            {
                linesNormals.Add(normal);
                linesColors.Add(lineColor);
            }

            // Section Line Finalize.

            totalVertices.AddRange(testingVerts);
            totalNormals.AddRange(linesNormals);
            totalColors.AddRange(linesColors);

            // Finalize mesh.
            mesh.SetVertices(totalVertices);
            // Colors and normals are set after the vertices because Unity requires their counts to
            // match the vertex count already on the mesh.
            mesh.SetColors(totalColors);
            mesh.SetNormals(totalNormals);

            // Define os índices para cada subgrupo de Material/Cor no Mesh
            for (int gTI = 0; gTI < groupedTriangleIndices.Count; gTI++)
            {
                var group = groupedTriangleIndices[gTI];
                // Group gTI becomes submesh gTI, so the mesh's subMeshCount must already be at
                // least the number of groups.
                mesh.SetIndices(group.Item2.ToArray(), MeshTopology.Triangles, gTI);
            }

            if (testingIndices.Count > 0)
            {
                // Lines go into the last existing submesh. They get a submesh of their own only
                // when subMeshCount was set beforehand to the group count plus one; otherwise
                // their indices take the place of the last group's triangles.
                mesh.SetIndices(testingIndices.ToArray(), MeshTopology.Lines, mesh.subMeshCount - 1);
            }
        }

        /// <summary>
        /// Creates a Unity built-in shape and converts its shared mesh into Primitive blocks, using
        /// the renderer's material color as the fallback vertex color. Each block becomes a mesh,
        /// and the merged result is placed on a new GameObject with the default OSD material,
        /// scaled by 100 on every axis.
        /// </summary>
        public static GameObject ConvertUnityGO_Primitive(PrimitiveType primitiveType)
        {
            GameObject cube = GameObject.CreatePrimitive(primitiveType);

            MeshFilter meshFilter = cube.GetComponent<MeshFilter>();
            MeshRenderer meshRenderer = cube.GetComponent<MeshRenderer>();

            Mesh newMesh = new Mesh();
            List<Mesh> meshes = new List<Mesh>();
            foreach (Primitive pr in meshFilter.sharedMesh.ConvertToPrimitivesArray(meshRenderer.material.color))
            {
                meshes.Add(pr.ToMesh());
            }
            newMesh.MergeMeshes(meshes);

            //---|Instancing Single Object.
            GameObject mergedGo = new GameObject();
            MeshFilter mergedMeshFilter = mergedGo.AddComponent<MeshFilter>();
            MeshRenderer mergedMeshRenderer = mergedGo.AddComponent<MeshRenderer>();

            mergedMeshFilter.sharedMesh = newMesh;
            mergedMeshRenderer.sharedMaterial = ResourcesLoader.LoadMaterial(OSDMaterialHelper.OSDMaterials.OSDDefault.ToString());

            mergedGo.transform.localScale = new Vector3(100, 100, 100);

            return mergedGo;
        }

        /// <summary>
        /// Reads only submesh 0. Each triangle's three indices are compared with the previous
        /// triangle's. If all three are one lower, the block becomes an inverted strip; if all
        /// three are one higher, a strip. If the first index is the same and the other two are one
        /// lower, the block becomes an inverted fan; if they are one higher, a fan. A match changes
        /// the open block's type and keeps the previous triangle in it. Anything else closes the
        /// block and starts a new GL_TRIANGLES one. Example: (0,1,2) then (1,2,3) gives a strip;
        /// (0,1,2) then (0,2,3) gives a fan.
        /// </summary>
        public static List<Primitive> ConvertToPrimitivesArray(this Mesh mesh, Color defaultColor)
        {
            List<Primitive> outPrimitives = new List<Primitive>();

            // A null or destroyed mesh gives an empty list.
            if (!mesh)
            {
                return outPrimitives;
            }

            var trianglesIndices = mesh.GetTriangles(0);

            // Atributos temporarios de comparação utilizado para as identificações dos vértices.
            int lastVert = 0, lastNorm = 0, lastColor = 0;

            // Criando um novo Bloco de vértice.
            Primitive newPrimitive = new Primitive(PrimitiveTypes.GL_TRIANGLES);

            for (int iPoint = 0; iPoint < trianglesIndices.Length; iPoint += 3)
            {
                int currVert = trianglesIndices[iPoint],
                    currNorm = trianglesIndices[iPoint + 1],
                    currColor = trianglesIndices[iPoint + 2];

                bool isInverted = false;

                // Verificar o tipo de linha que essa nova subfamilia de vértices pertence.
                if (iPoint != 0)
                {
                    if (lastVert - 1 == currVert && lastNorm - 1 == currNorm && lastColor - 1 == currColor)
                    {
                        newPrimitive.ChangeType(PrimitiveTypes.GL_TRIANGLE_STRIP); isInverted = true;
                        if(IsLoggingEnabled) MLogger.Log($"GL_Triangle_Strip");

                    }
                    else if (lastVert == currVert - 1 && lastNorm == currNorm - 1 && lastColor == currColor - 1)
                    {
                        newPrimitive.ChangeType(PrimitiveTypes.GL_TRIANGLE_STRIP);
                        if (IsLoggingEnabled) MLogger.Log($"GL_Triangle_Strip - inverted");
                    }
                    else if (currVert == lastVert && lastNorm - 1 == currNorm && lastColor - 1 == currColor)
                    {
                        newPrimitive.ChangeType(PrimitiveTypes.GL_TRIANGLE_FAN); isInverted = true;
                        if (IsLoggingEnabled) MLogger.Log($"GL_Triangle_Fan");
                    }
                    else if (currVert == lastVert && lastNorm == currNorm - 1 && lastColor == currColor - 1)
                    {
                        newPrimitive.ChangeType(PrimitiveTypes.GL_TRIANGLE_FAN);
                        if (IsLoggingEnabled) MLogger.Log($"GL_Triangle_Fan - inverted");
                    }
                    else
                    {
                        // These branches only log; the index order test leaves the data unchanged.
                        if (newPrimitive.Type == PrimitiveTypes.GL_TRIANGLES)
                        {
                            if (currVert < currNorm && currNorm < currColor)
                            {
                                if (IsLoggingEnabled) MLogger.Log($"GL_Triangle");
                            }
                            else
                            {
                                if (IsLoggingEnabled) MLogger.Log($"GL_Triangle - inverted");
                            }
                        }

                        // Adiciona o bloco de vértices subdividido.
                        outPrimitives.Add(newPrimitive);

                        // Cria um novo bloco limpo para manusear e guardar um novo conjunto de informações de vértice.
                        newPrimitive = new Primitive(PrimitiveTypes.GL_TRIANGLES);
                    }
                }

                // Uses mesh and defaultColor from the enclosing method. For an inverted triangle
                // in a strip or fan, the previous triangle is inverted first and this triangle's
                // normals are negated. The index of this triangle's first normal is added to
                // AlreadyInvertedNormals for every triangle, inverted or not.
                void SetPrimitive_VertNormColors(Primitive curPrim, int v1, int v2, int v3, bool isInverted)
                {
                    if (isInverted && curPrim.Type != PrimitiveTypes.GL_TRIANGLES)
                    {
                        curPrim.InvertLastTriangle();
                    }
                    curPrim.Vertices.Add(mesh.vertices[v1]);
                    curPrim.Vertices.Add(mesh.vertices[v2]);
                    curPrim.Vertices.Add(mesh.vertices[v3]);

                    int normalMlt = isInverted ? -1 : 1;
                    curPrim.Normals.Add(normalMlt * mesh.normals[v1]);
                    curPrim.Normals.Add(normalMlt * mesh.normals[v2]);
                    curPrim.Normals.Add(normalMlt * mesh.normals[v3]);

                    curPrim.AlreadyInvertedNormals.Add(curPrim.Normals.Count - 3);

                    // An index past the end of the color array falls back to defaultColor, so a
                    // mesh without colors gets defaultColor everywhere.
                    Color c1 = mesh.colors.Length > v1 ? mesh.colors[v1] : defaultColor,
                        c2 = mesh.colors.Length > v2 ? mesh.colors[v2] : defaultColor,
                        c3 = mesh.colors.Length > v3 ? mesh.colors[v3] : defaultColor;

                    curPrim.Colors.Add(c1);
                    curPrim.Colors.Add(c2);
                    curPrim.Colors.Add(c3);

                }

                SetPrimitive_VertNormColors(newPrimitive, currVert, currNorm, currColor, isInverted);

                //---|Define a variavel de verificação caso seja adicionado um novo vértice.
                lastVert = currVert;
                lastNorm = currNorm;
                lastColor = currColor;
            }

            // Adds the block still open after the loop; an empty triangle list therefore yields
            // one empty GL_TRIANGLES block.
            if (!outPrimitives.Contains(newPrimitive))
            {
                outPrimitives.Add(newPrimitive);
            }

            return outPrimitives;
        }
    }
}
