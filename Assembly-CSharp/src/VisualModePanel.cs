/*
 * Three buttons that choose the display material mode of the current mechanism through
 * OSDMaterialHelper. ReInit attaches a mechanism, appends default node colours to a static list
 * and starts in Ghost. Clear hides the panel and detaches it. ChangeVisMode records the mode, dims
 * the unselected buttons, applies the material and raises OnModeChanged.
 * AdvancedModeTransparentDefault lowers the alpha of every node except one, but only in
 * TransparentDefault mode.
 */
using System.Collections.Generic;
using Assets.Scripts.Helper.Material;
using Assets.Scripts.Model.Presenters;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class VisualModePanel : MonoBehaviour
{
    public UnityEngine.UI.Button BtnGhost;
    public UnityEngine.UI.Button BtnTransparentDefault;
    public UnityEngine.UI.Button BtnOSDDefault;

    public OSDMaterialHelper.OSDMaterials CurrentVisMode { get; private set; }

    private MechanismPresenter CurrentMechanism;
    public event UnityAction<OSDMaterialHelper.OSDMaterials> OnModeChanged;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void Start()
    {
        BtnGhost.onClick.AddListener(() =>
        {
            ChangeVisMode(OSDMaterialHelper.OSDMaterials.Ghost);
        });
        BtnTransparentDefault.onClick.AddListener(() =>
        {
            ChangeVisMode(OSDMaterialHelper.OSDMaterials.TransparentDefault);
        });
        BtnOSDDefault.onClick.AddListener(() =>
        {
            ChangeVisMode(OSDMaterialHelper.OSDMaterials.OSDDefault);
        });
    }

    /// <summary>
    /// Static, so the list is shared by all panels. ReInit appends without removing duplicates, so
    /// the list grows until Clear(true) is called.
    /// </summary>
    public static List<Color> DefaultNodesColors = new List<Color>();

    public void ReInit(MechanismPresenter mechanism, Color[] defaultNodesColors = null)
    {
        if (defaultNodesColors != null && defaultNodesColors.Length != 0)
        {
            foreach (var color in defaultNodesColors)
            {
                DefaultNodesColors.Add(color);
            }
        }
        CurrentMechanism = mechanism;

        ChangeVisMode(OSDMaterialHelper.OSDMaterials.Ghost);

        Show();
    }

    public void Clear(bool clearDefaultNodesColors = false)
    {
        Hide();

        CurrentMechanism = null;
        // The mode is reset without calling OSDMaterialHelper, so only the button highlight
        // changes.
        CurrentVisMode = OSDMaterialHelper.OSDMaterials.OSDDefault;

        if (clearDefaultNodesColors)
        {
            DefaultNodesColors.Clear();
        }

        SetSelectedButton();
    }

    /// <summary>
    /// -1 marks the value as not yet captured. The first call stores the alpha of the first node's
    /// material and uses it for all nodes from then on; it is never reset.
    /// </summary>
    private float DefaultTransparentDefaultAlpha = -1f;

    public void AdvancedModeTransparentDefault(bool enabled, GameObject exclude = null, float advancedModeAlpha = 0.03f)
    {
        if (CurrentMechanism == false)
        {
            return;
        }

        if (CurrentVisMode == OSDMaterialHelper.OSDMaterials.TransparentDefault)
        {
            foreach (NodePresenter np in CurrentMechanism.NodePresenters)
            {
                MeshRenderer mr = np.ImageGO.GetComponent<MeshRenderer>();

                if (DefaultTransparentDefaultAlpha < 0)
                {
                    DefaultTransparentDefaultAlpha = mr.material.color.a;
                }

                // When enabled, the excluded object keeps the default alpha and every other node
                // gets advancedModeAlpha; when disabled, all nodes return to the default. For
                // example, with a default of 0.5 and three nodes with one excluded, the result is
                // 0.5, 0.03 and 0.03.
                float alpha = enabled ? (np.ImageGO == exclude) ? DefaultTransparentDefaultAlpha : advancedModeAlpha : DefaultTransparentDefaultAlpha;

                OSDMaterialHelper.ChangeOSDTransparentShaderColorAlpha(np.ImageGO, alpha);
            }
        }
    }

    public void ChangeVisMode(OSDMaterialHelper.OSDMaterials visMode)
    {
        // Disabled is passed to the helper and the event but is not stored, so the button
        // highlight stays on the last stored mode.
        if (visMode != OSDMaterialHelper.OSDMaterials.Disabled)
        {
            CurrentVisMode = visMode;
        }

        SetSelectedButton();

        OSDMaterialHelper.ChangeVisMode(CurrentMechanism, visMode);

        OnModeChanged?.Invoke(visMode);
    }

    /// <summary>
    /// The button for CurrentVisMode gets alpha 1 and the others 0.1; each keeps its RGB.
    /// </summary>
    private void SetSelectedButton()
    {
        Color colorGhost = BtnGhost.image.color;
        Color colorDefault = BtnTransparentDefault.image.color;
        Color colorOSD = BtnOSDDefault.image.color;
        colorGhost = new Color(colorGhost.r,
                               colorGhost.g,
                               colorGhost.b,
                               CurrentVisMode == OSDMaterialHelper.OSDMaterials.Ghost ? 1f : 0.1f);
        colorDefault = new Color(colorDefault.r,
                                 colorDefault.g,
                                 colorDefault.b,
                                 CurrentVisMode == OSDMaterialHelper.OSDMaterials.TransparentDefault ? 1f : 0.1f);
        colorOSD = new Color(colorOSD.r,
                             colorOSD.g,
                             colorOSD.b,
                             CurrentVisMode == OSDMaterialHelper.OSDMaterials.OSDDefault ? 1f : 0.1f);

        BtnGhost.image.color = colorGhost;
        BtnTransparentDefault.image.color = colorDefault;
        BtnOSDDefault.image.color = colorOSD;
    }
}
