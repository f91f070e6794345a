/*
 * Builds Unity game objects that display parsed OSD geometry, and keeps the ones built from files
 * in a static cache. MakeGraphicGameObj reads a file through OSDReader, converts its saved matrix
 * from right- to left-handed form, and passes the mesh, colors, lines and snap objects to
 * CreateOSDObject. CreateOSDObject instantiates the prefab and places it, gives each submesh but
 * the last its own colored material plus a final line material, and builds a separate collider
 * mesh. The visual-model overload returns a bare prefab when the model is missing or not loaded.
 * Objects made by MakeGraphicGameObj stay alive until ClearCache destroys them and removes their
 * parse results' links.
 */
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Converters;
using Assets.Scripts.Model.OSD;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Model.VisualModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using Assets.Scripts.Common;

namespace Assets.Scripts.Controller.Builder
{
    /// <summary>
    /// Pairs a created game object with the parse result it was built from, so ClearCache can
    /// release both together.
    /// </summary>
    public class GraphicGameObject
    {
        public OSDParseResult ParseResult { get; set; }
        public GameObject GameObject { get; set; }

        public GraphicGameObject(GameObject gameObj, OSDParseResult parseResult)
        {
            GameObject = gameObj;
            ParseResult = parseResult;
        }
    }

    public class GraphicGameObjectMaker
    {
        #region --------------------------------------- Properties & Members
        /// <summary>
        /// Only MakeGraphicGameObj adds to this list; objects built by calling CreateOSDObject
        /// directly are not tracked here.
        /// </summary>
        static List<GraphicGameObject> CachedGraphicGameObjects = new List<GraphicGameObject>();
        #endregion ------------------------------------ Properties & Members


        #region ------------------------------------------- Public methods

        public static void ClearCache()
        {
            try
            {
                foreach (var item in CachedGraphicGameObjects)
                {
                    // DestroyImmediate removes the object at once rather than at the end of the
                    // frame, so it is gone before the list is reset below.
                    UnityEngine.Object.DestroyImmediate(item.GameObject);
                    item.ParseResult.RemoveLinks();
                }

                // The count is logged before Clear, so it reports how many entries were released.
                MLogger.Log($"Cleared CachedGraphicGameObjects: {CachedGraphicGameObjects.Count}");
                CachedGraphicGameObjects.Clear();
                CachedGraphicGameObjects = null;
                CachedGraphicGameObjects = new List<GraphicGameObject>();
            }
            catch (Exception exc)
            {
                MLogger.Error(exc);
            }
        }


        /// <summary>
        ///  Reads the osd file by its path, creates its graphical object and adds it to the cache.
        ///  Returns a gameObject (graphical osd)
        /// </summary>
        public static async Task<GraphicGameObject> MakeGraphicGameObj(string pathToOsd)
        {
            var parsedOsdResult = await OSDReader.Read(pathToOsd);
            // The saved matrix is converted to Unity's left-handed convention before it is applied
            // to the transform.
            var matrix = MathUtils.Convert_Matrix_RightToLeft(parsedOsdResult.SavedMatrix);

            var osdGO = await CreateOSDObject(pathToOsd, parsedOsdResult.Mesh, parsedOsdResult.SubMeshesColors, matrix, OSDLineConverter.ToOSDLines(parsedOsdResult.Lines),
                parsedOsdResult.SnapObjects);
            var graphicObj = new GraphicGameObject(osdGO, parsedOsdResult);
            CachedGraphicGameObjects.Add(graphicObj);
            
            // Awaiting Task.FromResult completes immediately and just yields graphicObj.
            return await Task.FromResult(graphicObj);
        }

        #endregion ------------------------------------ Public methods

        #region -------------------------------------------  OSD

        public static async Task<GameObject> CreateOSDObject(VisualModel visualModel)
        {
            // Unity's overloaded `!` also treats a destroyed model as null; in that case, or when
            // the model is not loaded, only an unplaced prefab is returned, with no mesh,
            // materials or transform set.
            if (!visualModel || !visualModel.IsLoaded())
            {
                // A null model passes a null name, so InstantiateOSDPrefab keeps the prefab's
                // default name.
                return InstantiateOSDPrefab(visualModel?.FileName);
            }

            return await CreateOSDObject(visualModel.FileName, visualModel.Mesh, visualModel.SubMeshesColors, visualModel.Location.Matrix,
                visualModel.Lines, visualModel.SnapObjects);
        }

        /// <summary>
        /// Batch - таблица поверхностей <br/>
        /// COLOR - таблица цветов<br/>
        /// </summary>
        /// <param name="mesh">Модель</param>
        /// <param name="colors">Цвета. Цвет номер меньше, чем кол-во потомков, присваивается материалу по индексу в таблице цвета</param>
        /// <param name="matrix">matrix</param>
        public static async Task<GameObject> CreateOSDObject(string fileName, Mesh mesh, List<Color> colors, Matrix4x4 matrix, List<OSDLine> lines, List<Model.SnapObjects.ISnapObject>snapObjects)
        {
            // The prefab is created, initialized and placed before the mesh check, so a null mesh
            // still yields a named, positioned object.
            var osdGO = InstantiateOSDPrefab(fileName);
            var osdPresenter = osdGO.GetComponent<OSDObjectPresenter>();
            osdPresenter.Init(snapObjects, fileName);

            MathUtils.SetTransformFromLocalMatrix(osdGO.transform, matrix, true);
            try
            {
                // With no mesh, the object is returned without materials or a collider.
                if (!mesh)
                {
                    return await Task.FromResult(osdGO);
                }

                var materials = new List<Material>();
                var mats = new List<Material>();

                // The last submesh gets no colored material; for 4 submeshes this loop makes 3
                // materials from colors[0..2], using the default color wherever the list is null
                // or too short, and the line material then takes index 3.
                for (var i = 0; i < mesh.subMeshCount - 1; i++)
                {
                    var mat = UnityEngine.Object.Instantiate(PrefabsContext.Instance.OSDMaterialPrefab);
                    mats.Add(mat);
                    mat.color = ((colors != null && colors.Count > i) ? colors[i] : PublicConstants.OSDDefaultColor)
                        .SprutifyColor();
                }

                materials.AddRange(mats);

                // Линия
                var rulerMaterial = UnityEngine.Object.Instantiate(PrefabsContext.Instance.OSDLineMaterialPrefab);
                // The line material is added last so that its index matches the final submesh.
                materials.Add(rulerMaterial);


                // The collider gets its own mesh, which merges the submeshes into one and leaves
                // out the last submesh, the one drawn with the line material.
                var mesh2 = new Mesh();

                mesh.name = $"ColliderMesh-{Path.GetFileNameWithoutExtension(fileName)}";
                // 32-bit indices let the merged mesh address more than the 65,535 vertices that
                // 16-bit indices allow.
                mesh2.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
                mesh2.vertices = mesh.vertices;
                mesh2.normals = mesh.normals;
                var ints = new List<int>();
                // Every submesh shares the same vertex array, so their indices stay valid when
                // concatenated into one list.
                for (int i = 0; i < mesh.subMeshCount - 1; i++)
                {
                    ints.AddRange(mesh.GetIndices(i));
                }

                // The final true recalculates bounds for the collider mesh, and all merged indices
                // are read as triangles.
                mesh2.SetIndices(ints, MeshTopology.Triangles, 0, true);

                osdPresenter.MeshCollider.sharedMesh = mesh2;

                osdPresenter.MeshRenderer.materials = materials.ToArray();
                // The renderer keeps the original mesh with all of its submeshes, matched
                // one-to-one with the materials array.
                osdPresenter.MeshFilter.sharedMesh = mesh;
            }
            catch (Exception exc)
            {
                MLogger.Error(exc);
            }

            return osdGO;
        }

        /// <summary>
        /// A null or empty name keeps the prefab's default name; otherwise the object takes the
        /// file name with its extension but without directories.
        /// </summary>
        private static GameObject InstantiateOSDPrefab(string name)
        {
            var gameObject = UnityEngine.Object.Instantiate(PrefabsContext.Instance.OSDObjectPrefab).gameObject;
            if (name != null && name.Length > 0)
                gameObject.name = Path.GetFileName(name);

            return gameObject;
        }

        #endregion ----------------------------------------  OSD
    }
}
