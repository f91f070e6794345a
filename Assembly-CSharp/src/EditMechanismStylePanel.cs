/*
 * Lets the user recolor each visible node of a mechanism, either one node at a time through color
 * fields or all at once by choosing a scheme in a dropdown. Init records the starting skin colors
 * and fills the dropdown. For an end effector on a six-axis robot, it also shows that robot
 * see-through and moves it to the origin. It then creates one NodeColorField per visible,
 * non-cloned node. Every color change goes through ChangeNodeColor, which writes the model color,
 * reapplies the material and recurses into cloned nodes. IsResetMode mutes the dropdown handler
 * while ResetUIValues re-syncs the controls. Clear must run between Init calls, since
 * DefaultColors is only appended to and adding a node already in NodeColorsFields throws.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Helper.Colors;
using Assets.Scripts.Helper.Material;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using Assets.Scripts.Model.Skins;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class EditMechanismStylePanel : MonoBehaviour
{
    /// <summary>
    /// Set only for an end effector mounted on a Robot6Axes; whether it is set decides where the
    /// floor is drawn and what Clear restores.
    /// </summary>
    private MechanismPresenter ParentMechPresenter = null;
    private MechanismPresenter CurrentMechanism = null;

    public Transform ColorsParent = null;
    public Button BtnReset = null;
    public TMPro.TMP_Dropdown SkinDropdown;
    public NodeColorField NodeColorFieldPrefab;

    private readonly Dictionary<Node, NodeColorField> NodeColorsFields = new Dictionary<Node, NodeColorField>();
    private List<Color> DefaultColors = new List<Color>();
    /// <summary>
    /// True while ResetUIValues assigns SkinDropdown.value, so the onValueChanged handler returns
    /// without recoloring anything.
    /// </summary>
    private bool IsResetMode = false;

    void RedrawFloor()
    {
        // The floor goes under the parent robot's base when it is shown, otherwise under the
        // edited mechanism.
        UIContext.MainScene?.Floor.DrawFloor(ParentMechPresenter ? ParentMechPresenter.Base.NodeGO : CurrentMechanism.Base.NodeGO);
    }

    public async void Init(MechanismPresenter mechanismPresenter)
    {
        CurrentMechanism = mechanismPresenter;
        CurrentMechanism.EnableVisualProperties();

        // store initial colors from mechanism
        foreach (var node in mechanismPresenter.Mechanism.Nodes)
        {
            // DefaultColors follows the Mechanism.Nodes order; ChangeNodesColorsToDefault reads it
            // by NodePresenters index.
            DefaultColors.Add(node.VisualModel.SkinColor);
        }

        var tempOwner = mechanismPresenter as TempMechanismPresenter;
        if (tempOwner.Mechanism is EndEffector && tempOwner.Parent && tempOwner.Parent.Mechanism is Robot6Axes)
        {
            ParentMechPresenter = tempOwner.Parent;
            ParentMechPresenter.ShowVisual();
            OSDMaterialHelper.ChangeVisMode(ParentMechPresenter, OSDMaterialHelper.OSDMaterials.TransparentDefault, true, true, 0.15f);

            // The parent's world matrix is captured before the parent is moved to identity, and
            // born.inverse is applied to the tool, so the tool keeps its pose relative to the
            // robot: parent at x=2 and tool at x=3 become 0 and 1.
            var born = ParentMechPresenter.Base.NodeGO.transform.localToWorldMatrix;
            MathUtils.SetTransformFromWorldMatrix(ParentMechPresenter.Base.NodeGO.transform, Matrix4x4.identity);
            MathUtils.SetTransformFromWorldMatrix(tempOwner.Base.NodeGO.transform, born.inverse * tempOwner.WorldBaseNodeMatrix);
        }

        // Listeners are removed before the options and value are rebuilt, so a repeated Init
        // neither stacks handlers nor fires an earlier one.
        SkinDropdown.onValueChanged.RemoveAllListeners();
        SkinDropdown.options.Clear();
        SkinDropdown.options.Add(new(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextCustom)));
        SkinDropdown.options.Add(new(await Localization.GetLocalizedString(Localization.StringsKeys.Text.Text3DModelColors)));
        // Option layout: 0 custom, 1 3D model colors, then for robots one option per entry of
        // Skins in list order, else 2 is Classic; a matching skin below overrides this start
        // value, and the last match wins.
        SkinDropdown.value = MechanismSkinsContext.Instance.IsSettedDefaultSkin(mechanismPresenter.Mechanism) ? 1 : 0;
        if (mechanismPresenter.Mechanism is Robot)
        {
            foreach (var skin in MechanismSkinsContext.Instance.MechanismSkins.Skins)
            {
                var option = new TMPro.TMP_Dropdown.OptionData(await Localization.GetLocalizedStringByValue(skin.Name));
                SkinDropdown.options.Add(option);

                if (MechanismSkinsContext.Instance.IsSettedSkin(mechanismPresenter.Mechanism, skin))
                {
                    SkinDropdown.value = SkinDropdown.options.IndexOf(option);
                }
            }
        }
        else
        {
            SkinDropdown.options.Add(new(await Localization.GetLocalizedString(Localization.StringsKeys.Text.TextClassic)));
        }

        SkinDropdown.onValueChanged.AddListener(delegate (int selectedIndex)
        {
            if (IsResetMode)
            {
                return;
            }

            // Position i in this snapshot is what GetColor(i) and lastNodeIndex refer to.
            var keyValuePairs = NodeColorsFields.ToArray();
            if (selectedIndex == 0)
            {
            }
            else if (selectedIndex == 1)
            {
                for (int i = 0; i < keyValuePairs.Length; i++)
                {
                    // The field shows the most common submesh color while the node itself is set
                    // to OSDDefaultColor.
                    var newColor = ColorUtils.FindMostCommonColor(keyValuePairs[i].Key.VisualModel.SubMeshesColors.ToArray());
                    keyValuePairs[i].Value.ChangeColor(newColor, false);
                    ChangeNodeColor(keyValuePairs[i].Key, PublicConstants.OSDDefaultColor);
                }
            }
            else if (mechanismPresenter.Mechanism is Robot)
            {
                // Dropdown index minus the two fixed options gives the skin: option 3 maps to
                // Skins[1].
                var selectedSkin = MechanismSkinsContext.Instance.MechanismSkins.Skins[selectedIndex - 2];
                if (selectedSkin != null)
                {
                    var mech = CurrentMechanism.Mechanism;
                    // Stays -1 when LastNode has no field, and then no field gets the last-node
                    // color; for heavy-duty robots LastNode is read through the
                    // Robot6AxesHeavyDuty type instead.
                    int lastNodeIndex = Array.FindIndex(keyValuePairs, p => p.Key == mech.LastNode);
                    if (mech is Robot6AxesHeavyDuty)
                    {
                        var r6ahd = mech as Robot6AxesHeavyDuty;
                        lastNodeIndex = Array.FindIndex(keyValuePairs, p => p.Key == r6ahd.LastNode);
                    }

                    for (int i = 0; i < keyValuePairs.Length; i++)
                    {
                        var newColor = selectedSkin.GetColor(i);
                        // The last-node check runs after the first-node one, so with a single
                        // field (i and lastNodeIndex both 0) the last-node color wins.
                        if (i == 0) newColor = selectedSkin.GetFirstNodeColor();
                        if (i == lastNodeIndex) newColor = selectedSkin.GetLastNodeColor();
                        keyValuePairs[i].Value.Color = newColor;
                        ChangeNodeColor(keyValuePairs[i].Key, newColor);
                    }
                }
            }
            else if (mechanismPresenter.Mechanism is Machine)
            {
                // This start value is overwritten on every iteration.
                var newColor = PublicConstants.TelbeRaClassicBlackColor;

                for (int i = 0; i < keyValuePairs.Length; i++)
                {
                    if (keyValuePairs[i].Key.AxisParameters)
                    {
                        newColor = NodeColorizer.GetOptimalColorByAddress(keyValuePairs[i].Key.AxisParameters.Address);
                        // A result equal to OSDDefaultColor counts as no match for the address, so
                        // the node name is tried next.
                        if (newColor == PublicConstants.OSDDefaultColor)
                        {
                            newColor = NodeColorizer.GetOptimalColorByName(keyValuePairs[i].Key.Name);
                        }
                    }
                    else
                    {
                        newColor = NodeColorizer.GetOptimalColorByName(keyValuePairs[i].Key.Name);
                    }

                    keyValuePairs[i].Value.Color = newColor;
                    ChangeNodeColor(keyValuePairs[i].Key, newColor);
                }
            }
            else
            {
                for (int i = 0; i < keyValuePairs.Length; i++)
                {
                    var newColor = PublicConstants.TelbeRaClassicBlackColor;
                    keyValuePairs[i].Value.Color = newColor;
                    ChangeNodeColor(keyValuePairs[i].Key, newColor);
                }
            }
        });

        BtnReset.onClick.RemoveAllListeners();
        BtnReset.onClick.AddListener(delegate ()
        {
            // Restores the recorded colors, then re-syncs the dropdown and overwrites every
            // field's color.
            ChangeNodesColorsToDefault(mechanismPresenter);
            ResetUIValues(mechanismPresenter, true);
        });

        foreach (var cur in CurrentMechanism.NodePresenters)
        {
            // Cloned nodes get no field; ChangeNodeColor recolors them through their source node.
            if (cur.Node.VisualModel && !cur.Node.IsClonedNode)
            {
                var colorField = Instantiate(NodeColorFieldPrefab, ColorsParent);
                // Re-applies the node's current color so its material and image alpha are set up
                // before the field shows it.
                ChangeNodeColor(cur.Node, cur.Node.VisualModel.SkinColor);
                // The field's alpha is 1 - Transparence, so a Transparence of 0.25 shows as 0.75.
                colorField.Init(SkinDropdown.value == 1 ? ColorUtils.FindMostCommonColor(cur.Node.VisualModel.SubMeshesColors.ToArray()) : cur.Node.VisualModel.SkinColor,
                    await Localization.GetLocalizedStringByValue(cur.Node.Name), 1 - cur.Node.VisualModel.Transparence, cur.Node.VisualModel.Visibility);
                // A manual edit re-syncs only the dropdown (false), so the field being edited is
                // not overwritten.
                colorField.OnColorChanged += delegate (Color value) { ChangeNodeColor(cur.Node, value); ResetUIValues(mechanismPresenter, false); };
                colorField.OnColorAlphaChanged += cur.ChangeImageColorAlphaValue;
                colorField.OnVisChanged += delegate (bool value) { cur.Node.VisualModel.Visibility = value; cur.ImageGO.SetActive(value); };
                NodeColorsFields.Add(cur.Node, colorField);
            }
        }

        RedrawFloor();
    }

    public void ChangeNodesColorsToDefault(MechanismPresenter mechanismPresenter)
    {
        // Unity's bool conversion makes a null or destroyed presenter a no-op.
        if (!mechanismPresenter)
        {
            return;
        }

        for (int i = 0; i < mechanismPresenter.NodePresenters.Count; i++)
        {
            // Presenters beyond the recorded colors keep their current color.
            if (i < DefaultColors.Count)
            {
                ChangeNodeColor(mechanismPresenter.NodePresenters[i].Node, DefaultColors[i]);
            }
        }
    }

    public void ChangeNodeColor(Node node, Color color)
    {
        node.VisualModel.SkinColor = color;
        var nodePresenter = CurrentMechanism.GetNodePresenter(node);
        // The material is re-applied after SkinColor is written so the new color becomes visible.
        OSDMaterialHelper.ChangeMaterial(CurrentMechanism, nodePresenter, OSDMaterialHelper.OSDMaterials.OSDDefault, true);
        nodePresenter.SetColorAlphaFromModelToImageGO();

        foreach (var cloned in node.ClonedNodes)
        {
            // Clones always take their source's color, recursively through their own clones.
            ChangeNodeColor(cloned, color);
        }
    }

    public void Clear()
    {
        foreach (var node in NodeColorsFields)
        {
            // Field objects are destroyed here; the dictionary is only emptied at the end.
            Destroy(node.Value.gameObject);
        }

        if (ParentMechPresenter)
        {
            OSDMaterialHelper.ChangeVisMode(ParentMechPresenter, OSDMaterialHelper.OSDMaterials.OSDDefault);
            // The parent's transform is rebuilt from its base node's Location before it is hidden.
            MathUtils.SetTransformFromLocalMatrix(ParentMechPresenter.Base.NodeGO.transform, ParentMechPresenter.Base.Node.Location);
            ParentMechPresenter.HideVisual();
            ParentMechPresenter = null;
            if (CurrentMechanism.Mechanism is CompositeEndEffector)
            {
                // A CompositeEndEffector is also put back to an identity world transform.
                MathUtils.SetTransformFromWorldMatrix(CurrentMechanism.Base.NodeGO.transform, Matrix4x4.identity);
            }
        }

        CurrentMechanism = null;
        DefaultColors.Clear();
        NodeColorsFields.Clear();
    }

    public void Apply()
    {
    }

    private void ResetUIValues(MechanismPresenter mechanismPresenter, bool setColorToNodeColorField)
    {
        // The try/catch logs any exception and lets execution reach the line that clears the flag.
        IsResetMode = true;
        try
        {
            var skin = MechanismSkinsContext.Instance.GetSettedSkin(mechanismPresenter.Mechanism);
            if (skin != null)
            {
                var skinDropdownOptionIndex = MechanismSkinsContext.Instance.MechanismSkins.Skins.IndexOf(skin);
                if (skinDropdownOptionIndex >= 0)
                {
                    // +2 skips the two fixed options; a skin missing from the list leaves the
                    // dropdown unchanged.
                    SkinDropdown.value = skinDropdownOptionIndex + 2;
                }
            }
            else
            {
                SkinDropdown.value = MechanismSkinsContext.Instance.IsSettedDefaultSkin(mechanismPresenter.Mechanism) ? 1 : 0;
            }

            if (setColorToNodeColorField)
            {
                var keyValuePairs = NodeColorsFields.ToArray();
                for (int i = 0; i < keyValuePairs.Length; i++)
                {
                    // Each field is filled from the node it was created for.
                    if (i < mechanismPresenter.NodePresenters.Count)
                    {
                        // Mirrors Init: with option 1 the field shows the most common submesh
                        // color, otherwise the node's skin color.
                        keyValuePairs[i].Value.ChangeColor(SkinDropdown.value == 1 ? ColorUtils.FindMostCommonColor(keyValuePairs[i].Key.VisualModel.SubMeshesColors.ToArray()) :
                            keyValuePairs[i].Key.VisualModel.SkinColor, false);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            MLogger.Error(ex);
        }
        IsResetMode = false;
    }
}
