/*
 * Binds one row of a joint list to a Node and its scene object, covering its name, an opacity
 * percentage, visibility, removal, and a button that marks the row selected. Awake wires the
 * listeners. Init fills the controls while IsResetMode is set, so those listeners neither write
 * back to the Node nor raise anything. Opacity text is normalized to a clamped "N%" string and
 * applied as an alpha to each OSDObjectPresenter under NodeGO.
 */
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Mechanisms;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class JointFields : MonoBehaviour
{
    public Button BtnJoint;
    public GameObject SelectedJointIcon;
    public TMP_InputField InputName;
    public TMP_InputField InputOpacity;
    public Button BtnVisDisabled;
    public Button BtnVisEnabled;
    public Button BtnRemove;
    
    public UnityAction<Node> OnSelected;
    public UnityAction<Node> OnRemoved;
    public UnityAction<Node, bool> OnNodeVisibilityChanged;
    public UnityAction<string> OnNodeNameChanged;

    public bool m_interactable = false;
    /// <summary>
    /// Setting it applies the same value to all six input controls of the row.
    /// </summary>
    public bool interactable
    {
        get
        {
            return m_interactable;
        }
        set
        {
            m_interactable = value;

            InputName.interactable =
                InputOpacity.interactable =
                BtnJoint.interactable =
                BtnVisDisabled.interactable =
                BtnVisEnabled.interactable =
                BtnRemove.interactable =
                m_interactable;
        }
    }
    public bool IsFocused => InputName.isFocused || InputOpacity.isFocused;

    public Node Node { get; private set; }
    public GameObject NodeGO { get; private set; }

    private bool IsResetMode = false;

    /// <summary>
    /// IsResetMode stays set across the awaited name lookup, so clicks and edits in that time are
    /// ignored. Select(false) marks the row without raising OnSelected.
    /// </summary>
    public async void Init(Node node, GameObject nodeGO, Color nodeColor, bool isSelected = false)
    {
        IsResetMode = true;

        Node = node;
        NodeGO = nodeGO;

        // Only non-base nodes of a MillingMachine get a remove button; every other owner hides it.
        if (node.Owner is MillingMachine mm)
        {
            BtnRemove.gameObject.SetActive(!node.IsBaseNode());
        }
		else if (node.Owner is SwissType2FBMachine sm)
		{
            BtnRemove.gameObject.SetActive(false);
        }
        else
        {
            BtnRemove.gameObject.SetActive(false);
        }

        InputName.text = await Localization.GetLocalizedStringByValue(node.Name);

        ChangeColor(nodeColor);
        // Set under reset mode, so the opacity listener returns early and no alpha is pushed.
        InputOpacity.text = "100%";
        BtnVisDisabled.gameObject.SetActive(!node.VisualModel.Visibility);
        BtnVisEnabled.gameObject.SetActive(node.VisualModel.Visibility);

        if (isSelected)
        {
            Select(false);
        }

        IsResetMode = false;
    }

    public void ChangeColor(Color color)
    {
        BtnJoint.image.color = color;
    }

    /// <summary>
    /// Falls back to 100 when there is no scene object or the text without "%" does not parse:
    /// "45%" gives 45, "abc" gives 100.
    /// </summary>
    public float GetOpacityFromField()
    {
        if (!NodeGO)
        {
            return 100f;
        }

        if (!float.TryParse(InputOpacity.text.Replace("%", ""), out float res))
        {
            return 100f;
        }

        return res;
    }

    /// <summary>
    /// Not under reset mode, so the opacity listener reformats the text and applies the alpha.
    /// </summary>
    public void ChangeOpacity(float val)
    {
        InputOpacity.text = val + "%";
    }

    public void Select(bool notify = true)
    {
        SelectedJointIcon.gameObject.SetActive(true);

        if (notify)
        {
            OnSelected?.Invoke(Node);
        }
    }

    public void UnSelect()
    {
        SelectedJointIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shifts the value by the scroll axis times 100, clamped to 0..100. For example, 95 with an
    /// axis of 0.1 gives 105, which is clamped to 100. The value is written without "%", so the
    /// value-changed listener adds it and applies the alpha.
    /// </summary>
    public void ScrollColorOpacity()
    {
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        if (scroll != 0f)
        {
            string text = InputOpacity.text;
            if (text.EndsWith("%"))
            {
                text = text.Substring(0, text.Length - 1);
            }

            float step = 100f;
            float max = 100f;
            float min = 0f;

            if (MathUtils.ParseRoundStr(text, out float value))
            {
                value += scroll * step;
                if (value > max) { value = max; }
                if (value < min) { value = min; }
                InputOpacity.text = MathUtils.RoundFloat(value).ToString();
            }
        }
    }

    private void Awake()
    {
        InputName.onSelect.AddListener(delegate (string val)
        {
            Select();
        });
        InputOpacity.onSelect.AddListener(delegate (string val)
        {
            Select();
        });

        InputName.onValueChanged.AddListener(delegate (string value)
        {
            if (IsResetMode) { return; }
            Node.Name = value;
            OnNodeNameChanged?.Invoke(value);
        });
        InputOpacity.onValueChanged.AddListener(delegate (string value)
        {
            if (IsResetMode) { return; }

            string opacity = InputOpacity.text;
            // Empty input or a lone "%" becomes "100", and that assignment re-enters this
            // listener, which then yields "100%".
            if (opacity == null || opacity.Length == 0 || (opacity.Length == 1 && opacity.Equals("%")))
            {
                InputOpacity.text = "100";
                return;
            }

            if (opacity.EndsWith("%"))
            {
                opacity = opacity.Substring(0, opacity.Length - 1);
            }

            float max = 100f;
            float min = 0f;
            if (MathUtils.ParseRoundStr(opacity, out float val))
            {
                if (val > max) { val = max; }
                if (val < min) { val = min; }

                // Reset mode stops the "N%" rewrite from re-entering this listener. Example: "40"
                // becomes "40%" with alpha 0.4, and "150" clamps to "100%" with alpha 1.
                IsResetMode = true;
                InputOpacity.text = val + "%";
                IsResetMode = false;

                float colorChangeVal = (1f * val / 100f);
                var parts = NodeGO.GetImages();
                foreach (var part in parts)
                {
                    part.GetComponent<OSDObjectPresenter>()?.ChangeColorAlphaValue(colorChangeVal);
                }
            }
        });

        BtnJoint.onClick.AddListener(delegate ()
        {
            if (IsResetMode) { return; }

            Select();
        });
        // The disabled button is visible while the node is hidden, so clicking it swaps the
        // buttons and reports true; the enabled button does the reverse.
        BtnVisDisabled.onClick.AddListener(delegate ()
        {
            if (IsResetMode) { return; }

            BtnVisDisabled.gameObject.SetActive(false);
            BtnVisEnabled.gameObject.SetActive(true);
            OnNodeVisibilityChanged?.Invoke(Node, true); 
            Select();
        });
        BtnVisEnabled.onClick.AddListener(delegate ()
        {
            if (IsResetMode) { return; }

            BtnVisDisabled.gameObject.SetActive(true);
            BtnVisEnabled.gameObject.SetActive(false);
            OnNodeVisibilityChanged?.Invoke(Node, false);
            Select();
        });

        BtnRemove.onClick.AddListener(delegate ()
        {
            if (IsResetMode) { return; }

            // The row hides itself before reporting the removal.
            gameObject.SetActive(false);
            OnRemoved?.Invoke(Node);
        });
    }
}
