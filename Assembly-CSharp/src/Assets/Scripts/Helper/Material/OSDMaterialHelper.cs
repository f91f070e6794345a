/*
 * Switches the meshes of mechanism nodes between display modes: an opaque look with an outline
 * material in the last slot, a see-through look, a darkened ghost look, or hidden. ChangeVisMode
 * on a mechanism calls the node version for each presenter, which sets visibility and layer and
 * then calls ChangeMaterial. ChangeMaterial fills every submesh slot with the material named after
 * the mode. For OSDDefault it rebuilds the slots with InitMaterials and recolors them from the
 * node's visual model.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context.Data;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using UnityEngine;
using Assets.Scripts.Common.Utils;

namespace Assets.Scripts.Helper.Material
{
    public static class OSDMaterialHelper
    {
        public enum OSDMaterials
        {
            TransparentDefault,
            Ghost,
            OSDDefault,
            Disabled
        }

        /// <summary>
        /// With changeLastColor false the last slot keeps its color; InitMaterials puts the outline
        /// material in that slot.
        /// </summary>
        public static void SetColorToAllMaterials(MeshRenderer meshRenderer, Color color, bool sprutifyColor = true, bool changeLastColor = true)
        {
            for (int i = 0; i < meshRenderer.materials.Length - (changeLastColor ? 0 : 1); i++)
            {
                meshRenderer.materials[i].color = sprutifyColor ? ColorUtils.SprutifyColor(color) : color;
            }
        }

        /// <summary>
        /// Colors are applied by slot index, and colors beyond the material count are skipped. When
        /// there is more than one material, the last slot is then forced to black, even if a color
        /// was given for it.
        /// </summary>
        public static void SetColorsToMaterials(MeshRenderer meshRenderer, List<Color> colors, bool setBlackColorForLastMaterial = true)
        {
            if (!meshRenderer || colors == null)
            {
                return;
            }
            for (int i = 0; i < colors.Count; i++)
            {
                if (i < meshRenderer.materials.Length && i < colors.Count)
                {
                    meshRenderer.materials[i].color = ColorUtils.SprutifyColor(colors[i]);
                }
            }
            if (setBlackColorForLastMaterial && meshRenderer.materials.Length > 1)
            {
                meshRenderer.materials[meshRenderer.materials.Length - 1].color = Color.black;
            }
        }

        public static void InitMaterials(MeshFilter meshFilter, MeshRenderer meshRenderer)
        {
            var osdLine = Object.Instantiate(PrefabsContext.Instance.OSDLineMaterialPrefab);
            // Enumerable.Repeat repeats one instantiated material, so every slot but the last
            // shares the same instance. With three submeshes the slots become [osd, osd, line];
            // with one submesh the only slot holds the line material.
            var materialsList = Enumerable.Repeat(Object.Instantiate(PrefabsContext.Instance.OSDMaterialPrefab), meshFilter.mesh.subMeshCount).ToList();
            materialsList[materialsList.Count - 1] = osdLine;
            meshRenderer.materials = materialsList.ToArray();
        }

        public static UnityEngine.Material GrabDefaultMaterial(MechanismPresenter mechanism)
        {
            // Returns the material of the first node presenter whose node has a visual model, or
            // null if none has one.
            foreach (NodePresenter nodePresenter in mechanism.NodePresenters)
            {
                if (nodePresenter.Node.VisualModel)
                {
                    return nodePresenter.ImageGO.GetComponent<Renderer>().material;
                }
            }
            return null;
        }


        /// <summary>
        /// Меняет визуальный материал у всех 3д моделей
        /// </summary>
        /// <param name="currentMechanism">Текущий механизм</param>
        /// <param name="visMode">Тип материала</param>
        /// <param name="ignoreRaycast">Если true, то объект проходит сквозь raycast</param>
        public static void ChangeVisMode(this MechanismPresenter currentMechanism, OSDMaterials visMode, bool ignoreRaycast = false, bool defaultColor = false, float intensity = 0.3f)
        {
            if (!currentMechanism)
            {
                return;
            }
            foreach (var nodePresenter in currentMechanism.NodePresenters)
            {
                ChangeVisMode(nodePresenter, visMode, ignoreRaycast, defaultColor, intensity);
            }
        }

        public static void ChangeVisMode(this NodePresenter nodePresenter, OSDMaterials visMode, bool ignoreRaycast = false, bool defaultColor = false, float intensity = 0.3f)
        {
            if (!nodePresenter)
            {
                return;
            }
            // Shadows are cast and received only in the opaque OSDDefault mode. Disabled just
            // hides the image object. Other modes move it to the Ignore Raycast layer only when
            // ignoreRaycast is set; otherwise its layer stays as it was.
            var shadows = visMode == OSDMaterials.OSDDefault;

            if (nodePresenter.ImageGO)
            {
                if (visMode == OSDMaterials.Disabled)
                {
                    if (nodePresenter.ImageGO)
                    {
                        nodePresenter.ImageGO.SetActive(false);
                    }
                }
                else
                {
                    if (nodePresenter.ImageGO)
                    {
                        nodePresenter.ImageGO.SetActive(nodePresenter.Node.VisualModel.Visibility);
                    }
                    if (visMode == OSDMaterials.OSDDefault)
                    {
                        nodePresenter.ImageGO.layer = LayerMask.NameToLayer("Default");
                    }
                    else
                    {
                        if (ignoreRaycast)
                        {
                            nodePresenter.ImageGO.layer = LayerMask.NameToLayer("Ignore Raycast");
                        }
                    }
                    ChangeMaterial(nodePresenter.Owner, nodePresenter, visMode, shadows, defaultColor, intensity);
                }
            }
        }

        public static void ChangeMaterial(MechanismPresenter currentMechanism, NodePresenter nodePresenter, OSDMaterials material, bool shadows, bool defaultColor = false, float intensity = 0.3f)
        {
            var imageGO = nodePresenter.ImageGO;
            var meshIdx = currentMechanism.NodePresenters.IndexOf(nodePresenter);
            var filter = imageGO.GetComponent<OSDObjectPresenter>();
            // The current color must be read here, before the swap below replaces the renderer's
            // material. Without defaultColor the color comes from the VisualModePanel palette by
            // presenter index, or from ConstantsContext once the index passes the palette length.
            var mCol = defaultColor ? filter.MeshRenderer.material.color : meshIdx < VisualModePanel.DefaultNodesColors.Count ? VisualModePanel.DefaultNodesColors[meshIdx] : ConstantsContext.Instance.GetNodeColor(meshIdx);
            // The material is loaded by the enum member's name, so the resource names must match
            // the OSDMaterials members.
            filter.MeshRenderer.material = ResourcesLoader.LoadOSDMaterial(material.ToString());
            filter.MeshRenderer.materials = Enumerable.Repeat(filter.MeshRenderer.material, filter.MeshFilter.mesh.subMeshCount).ToArray();

            if (material == OSDMaterials.OSDDefault)
            {
                filter.MeshRenderer.material = ResourcesLoader.LoadOSDMaterial(OSDMaterials.OSDDefault.ToString());
                InitMaterials(filter.MeshFilter, filter.MeshRenderer);
                Node node = null;
                if (currentMechanism.Mechanism is CompositeEndEffector compositeMech)
                {
                    // For a composite end effector, presenters 0 and 1 map to the mechanism's own
                    // nodes and later ones to the spot axis clones, so presenter 3 uses
                    // ClonedNodes[1].
                    node = meshIdx > 1 ? compositeMech.SpotAxis.ClonedNodes[meshIdx - 2] : currentMechanism.Mechanism.Nodes[meshIdx];
                }
                else
                {
                    // A presenter with no matching node returns early, which also skips the shadow
                    // settings at the end.
                    if (meshIdx >= currentMechanism.Mechanism.Nodes.Count)
                    {
                        return;
                    }
                    node = currentMechanism.Mechanism.Nodes[meshIdx];
                }
                if (node)
                {
                    // A skin color other than the default tints every slot but the outline.
                    // Otherwise the per-submesh colors are used, and the last slot turns black
                    // when there are several.
                    if (node.VisualModel.SkinColor != PublicConstants.OSDDefaultColor)
                    {
                        SetColorToAllMaterials(filter.MeshRenderer, node.VisualModel.SkinColor, true, false);
                    }
                    else if (node.VisualModel.SubMeshesColors.Count > 0)
                    {
                        SetColorsToMaterials(filter.MeshRenderer, node.VisualModel.SubMeshesColors);
                    }
                }
            }
            else if (material == OSDMaterials.TransparentDefault)
            {
                // The see-through mode drops the last slot, so three submeshes leave two
                // materials, and paints the rest with alpha equal to intensity, 0.3 by default.
                mCol.a = intensity;
                var materials = filter.MeshRenderer.materials;
                System.Array.Resize(ref materials, filter.MeshRenderer.materials.Length - 1);
                filter.MeshRenderer.materials = materials;
                SetColorToAllMaterials(filter.MeshRenderer, mCol, false);
            }
            else if (material == OSDMaterials.Ghost)
            {
                mCol.a = 1;
                // The first node keeps its color and later nodes are divided by 1.75 at full
                // opacity, so a red channel of 0.7 becomes 0.4.
                var darkeningCoeff = meshIdx == 0 ? 1f : 1.75f;
                SetColorToAllMaterials(filter.MeshRenderer, new Color(mCol.r / darkeningCoeff, mCol.g / darkeningCoeff, mCol.b / darkeningCoeff, mCol.a), false);
            }

            if (shadows)
            {
                filter.MeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else
            {
                filter.MeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
            filter.MeshRenderer.receiveShadows = shadows;
        }

        public static void ChangeOSDTransparentShaderColorAlpha(GameObject gameObject, float alpha)
        {
            if (!gameObject)
            {
                return;
            }

            var meshRenderer = gameObject.GetComponent<MeshRenderer>();
            if (meshRenderer && meshRenderer.material)
            {
                // Sets the shader float named by PublicConstants.ColorAlpha on the renderer's
                // material; objects without a MeshRenderer are left unchanged.
                meshRenderer.material.SetFloat(PublicConstants.ColorAlpha, alpha);
            }
        }
    }
}
