/*
 * Shows and edits the limits of one node's incoming joint through a fixed checkbox, min and max
 * fields and an invert toggle. Init binds the node and fills the controls from its incoming
 * connection. A movable connection supplies min, max and inversion, while a fixed one locks those
 * controls. The Start listeners write edits back to a MovableConnection and raise OnValueChanged,
 * and the checkbox switches SwissType2FBMachine joints between fixed and movable. IsResetMode
 * silences the listeners while UpdateUIComponents writes values in.
 */
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Node = Assets.Scripts.Model.Node;

public class STM_JointLimitsFields : MonoBehaviour
{
    public Image ColoredImage;
    public TMP_Text Text;
    public Toggle CBFixed;
    public TMP_InputField FieldMin;
    public TMP_InputField FieldMax;
    public ToggleButton InvertToggleButton;

    public event UnityEngine.Events.UnityAction OnStartEdit;
    public event UnityEngine.Events.UnityAction<bool> OnActiveStateChanged;
    public event UnityEngine.Events.UnityAction OnValueChanged;


    private Node Node;
    private bool IsResetMode;

    /// <summary>
    /// Looked up from the node on every access, so reads after the checkbox reconnects the node see
    /// the new connection; null when there is no incoming place or it holds no connection.
    /// </summary>
    private Connection IncomingConnection
    {
        get
        {
            ConnectionPlace incomingPlace = Node.GetIncomingConnectionPlace(false);
            if (incomingPlace && incomingPlace.Connection)
                return incomingPlace.Connection;
            return null;
        }
    }

    /// <summary>
    /// True when the current EventSystem selection is any of the four editing controls.
    /// </summary>
    public bool IsFocused => UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == CBFixed.gameObject ||
        UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == FieldMin.gameObject ||
        UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == FieldMax.gameObject ||
        UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject == InvertToggleButton.gameObject;

    public void Clear()
    {
        Node = null;
    }

    public void Init(Node node, Color color)
    {
        Node = node;
        Text.text = node.Name;
        ColoredImage.color = color;
        UpdateUIComponents();
    }

    private void UpdateUIComponents()
    {
        IsResetMode = true;
        // All controls are re-enabled first so an earlier fixed state does not leave them locked;
        // a connection that is neither movable nor fixed leaves everything enabled with its
        // previous contents.
        CBFixed.interactable = FieldMin.interactable = FieldMax.interactable = InvertToggleButton.Button.interactable = true;
        if (IncomingConnection is MovableConnection movableConnection)
        {
            CBFixed.isOn = false;
            FieldMin.interactable = FieldMax.interactable = InvertToggleButton.Button.interactable = true;
            FieldMin.text = movableConnection.Min.ToString();
            FieldMax.text = movableConnection.Max.ToString();
            InvertToggleButton.ChangeState(movableConnection.IsInverted);
        }
        else if (IncomingConnection is FixedConnection)
        {
            CBFixed.isOn = true;
            FieldMin.interactable = FieldMax.interactable = InvertToggleButton.Button.interactable = false;
        }

        IsResetMode = false;
    }

    void Start()
    {
        CBFixed.onValueChanged.AddListener((value) =>
        {
            if (IsResetMode)
                return;
            // Only SwissType2FBMachine owners get the fixed/movable switch; for other owners the
            // refresh below puts the checkbox back to the connection's actual type.
            if (Node.Owner is SwissType2FBMachine swissType2FBMachine)
            {
                Node parentNode = Node.GetParent();
                if (IncomingConnection != null && parentNode)
                {
                    // Unchecking a fixed joint rebuilds the node from the machine's XML template,
                    // and checking a movable one reconnects it to its parent with a fixed
                    // connection; other combinations change nothing.
                    if (!value && IncomingConnection is FixedConnection)
                        swissType2FBMachine.InitNodeFromXmlTemplate(Node);
                    else if (value && IncomingConnection is MovableConnection)
                    {
                        Node.ConnectToNode(parentNode, Node.ConnectionType.Fixed);
                    }
                    OnActiveStateChanged?.Invoke(value);
                }
            }
            OnValueChanged?.Invoke();
            UpdateUIComponents();
        });

        FieldMin.onValueChanged.AddListener((value) =>
        {
            if (IsResetMode)
                return;       
            // Text that ParseRoundStr rejects, or a joint that is not movable, leaves the model
            // unchanged and raises no event.
            if (MathUtils.ParseRoundStr(value, out float parsedVal, 2) && IncomingConnection)
            {
                if (IncomingConnection is MovableConnection movableConnection)
                {
                    movableConnection.Min = parsedVal;
                    OnValueChanged?.Invoke();
                }
            }
        });

        FieldMax.onValueChanged.AddListener((value) =>
        {
            if (IsResetMode)
                return;
            if (MathUtils.ParseRoundStr(value, out float parsedVal, 2) && IncomingConnection)
            {
                if (IncomingConnection is MovableConnection movableConnection)
                {
                    movableConnection.Max = parsedVal;                   
                    OnValueChanged?.Invoke();
                }
            }
        });
        // The callback reads InvertToggleButton.State when it runs and copies it into IsInverted
        // of a movable joint.
        InvertToggleButton.SetOnClickCallback(InvertToggleButton.State, new UnityEngine.Events.UnityAction(() => {
            if (IsResetMode)
                return;            
            if (IncomingConnection)
            {
                if (IncomingConnection is MovableConnection movableConnection)
                {
                    movableConnection.IsInverted = InvertToggleButton.State;                  
                    OnValueChanged?.Invoke();
                }
            }
        }));
      
    }

    /// <summary>
    /// Both field-select handlers raise the same OnStartEdit event.
    /// </summary>
    public void OnMinFieldSelect()
    {
        OnStartEdit?.Invoke();
    }

    public void OnMaxFieldSelect()
    {
        OnStartEdit?.Invoke();
    }

}
