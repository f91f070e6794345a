/*
 * Edits the assembly's list of node pairs whose collisions are ignored. Init fills two parallel
 * dropdowns with the same option objects in the same order: a mechanism caption followed by its
 * nodes, plus an "all spot axes" entry for composite end effectors. MechanismNodeOptions maps each
 * option back to its node. The add button resolves both selections to nodes and adds a row to
 * IgnoredCollisionFieldList, and Apply rewrites the assembly's ignore list from those rows,
 * skipping neighbouring nodes. Clear then empties everything, so Init must run again before
 * further use.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Controller;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Context = Assets.Scripts.Controller.Context;

public class CollisionPanel : MonoBehaviour
{
    public RectTransform Content;
    public TMP_Dropdown DropDownFirstNode;
    public TMP_Dropdown DropDownSecondNode;
    public Toggle WithChildrenFirstNode;
    public Toggle WithChildrenSecondNode;
    public Button AddCollisionButton;
    public IgnoredCollisionField IgnoredCollisionFieldPrefab;
    public RectTransform Header;
    public RectTransform IgnoredCollisionsPanelRectTransform;

    /// <summary>
    /// Keyed by OptionData reference; caption options are never added, so selecting a caption
    /// cannot resolve to a node.
    /// </summary>
    private readonly List<(Node node, TMP_Dropdown.OptionData option)> MechanismNodeOptions = new();
    private List<IgnoredCollisionField> IgnoredCollisionFieldList = new List<IgnoredCollisionField>();

    public bool IsInitialized { get; private set; }
    
    
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Dropdown indices of "all spot axes" entries; because both dropdowns receive the same options
    /// in order, one index means the same entry in either.
    /// </summary>
    private List<int> SpotAxesOptionsIds = new();
    /// <summary>
    /// Index of the spot-axes entry chosen most recently in either dropdown, or -1 when the last
    /// change picked anything else.
    /// </summary>
    private int CurSpotAxesId = -1;
    
    public async Task<bool> Init(List<MechanismPresenter> mechanisms)
    {
        foreach (var mechanism in mechanisms)
        {
            // In Swiss-type building mode, mechanisms whose exact type is EndEffector are left
            // out; subclasses still pass.
            if (Context.AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding && mechanism.Mechanism.GetType() == typeof(EndEffector))
                continue;
            
            // Skips mechanisms without nodes or whose base node's visual model is missing or not
            // loaded.
            if (mechanism.Mechanism.Nodes.Count <= 0 || mechanism.Mechanism.BaseNode.VisualModel == null || !mechanism.Mechanism.BaseNode.VisualModel.IsLoaded())
                continue;

            var newOption = new TMP_Dropdown.OptionData(mechanism.Mechanism.Caption);
            DropDownFirstNode.options.Add(newOption);
            DropDownSecondNode.options.Add(newOption);

            foreach (var node in mechanism.NodePresenters)
            {
                if (node.Node.IsClonable || node.Node.IsClonedNode)
                    continue;
                
                // Cloneable and cloned nodes get no entry.
                MechanismNodeOptions.Add((node.Node, await CreateAndAddToDropdowns(node.Node.Name)));
            }

            if(mechanism.Mechanism is CompositeEndEffector composite)
            {
                var allId = await Context.Localization.Localization.GetLocalizedString(Context.Localization.Localization.StringsKeys.Text.TextAllSpotAxes); 
                var spotAxesCompositeOption = await CreateAndAddToDropdowns(allId);
                // The index is taken from the first dropdown and holds for the second because both
                // received this same object.
                SpotAxesOptionsIds.Add(DropDownFirstNode.options.IndexOf(spotAxesCompositeOption));
                // The spot-axes entry maps to the composite's base node; adding it forces that
                // side's with-children flag on.
                MechanismNodeOptions.Add((composite.BaseNode, spotAxesCompositeOption));
            }

            if (Context.AssemblyContext.Assembly.Mode == Assembly.AssemblyMode.SwissTypeMachineBuilding)
            {
                if (mechanism.Mechanism is SwissType2FBMachine stm)
                    await AddAdditionalSTMNodes(stm);
            }
        }

        foreach (var ignoredCollision in Context.AssemblyContext.Assembly.IgnoreCollisionList)
        {
            AddNewIgnoreCollision(ignoredCollision);
        }

        DropDownFirstNode.onValueChanged.AddListener(a =>
        {
            // Selecting a spot-axes entry records it and locks the with-children toggle off; any
            // other choice unlocks it and resets CurSpotAxesId to -1.
            if (SpotAxesOptionsIds.Contains(DropDownFirstNode.value))
            {
                CurSpotAxesId = DropDownFirstNode.value;
                WithChildrenFirstNode.isOn = false;
                WithChildrenFirstNode.interactable = false;
            }
            else
            {
                CurSpotAxesId = -1;
                WithChildrenFirstNode.isOn = false;
                WithChildrenFirstNode.interactable = true;
            }

            // Index 0 never enables the button, so the first entry is not selectable for adding.
            AddCollisionButton.interactable = DropDownFirstNode.value > 0 && DropDownSecondNode.value > 0;
        });
        
        DropDownSecondNode.onValueChanged.AddListener(a =>
        {
            if (SpotAxesOptionsIds.Contains(DropDownSecondNode.value))
            {
                CurSpotAxesId = DropDownSecondNode.value;
                WithChildrenSecondNode.isOn = false;
                WithChildrenSecondNode.interactable = false;
            }
            else
            {
                CurSpotAxesId = -1;
                WithChildrenSecondNode.isOn = false;
                WithChildrenSecondNode.interactable = true;
            }

            AddCollisionButton.interactable = DropDownFirstNode.value > 0 && DropDownSecondNode.value > 0;
        });
        
        AddCollisionButton.onClick.AddListener( () =>
        {
            // Both lookups use the current selections; if either is a caption, GetNodeByOption
            // fails and nothing happens, and the selection is kept.
            var firstNodeOptionData = DropDownFirstNode.options[DropDownFirstNode.value];
            var secondNodeOptionData = DropDownSecondNode.options[DropDownSecondNode.value];

            if (GetNodeByOption(MechanismNodeOptions, firstNodeOptionData, out var firstNode) 
                && GetNodeByOption(MechanismNodeOptions, secondNodeOptionData, out var secondNode))
            {
                // A pair already listed in either order is not added again, whatever its
                // with-children flags; the selection is still cleared.
                if (IsCollisionExists(firstNode, secondNode) == false)
                {
                    var firstNodeWithChildren = WithChildrenFirstNode.isOn;
                    var secondNodeWithChildren = WithChildrenSecondNode.isOn;
                    
                    // Only one side is forced: if the first dropdown holds a spot-axes entry, the
                    // second dropdown's spot-axes choice is ignored.
                    if(SpotAxesOptionsIds.Contains(DropDownFirstNode.value))
                        firstNodeWithChildren = true;
                    else if(SpotAxesOptionsIds.Contains(DropDownSecondNode.value))
                        secondNodeWithChildren = true;
                    
                    AddNewIgnoreCollision(new Assembly.IgnoredCollision(firstNode, secondNode, firstNodeWithChildren, secondNodeWithChildren));
                }
                    
                ClearDropDownSelection();
            }
        });
        
        ClearDropDownSelection();
        
        IsInitialized = true;
        
        return true;
    }

    private async Task AddAdditionalSTMNodes(SwissType2FBMachine stm)
    {
        var additionalNodes = stm.GetAdditionalNodes();

        foreach (var additionalNode in additionalNodes)
            MechanismNodeOptions.Add((additionalNode, await CreateAndAddToDropdowns(additionalNode.Name)));
    }

    /// <summary>
    /// Localizes the name, prefixes it, and adds one shared OptionData to both dropdowns; the
    /// returned object is the key stored in MechanismNodeOptions.
    /// </summary>
    async Task<TMP_Dropdown.OptionData> CreateAndAddToDropdowns(string name)
    {
        var localizedNodeName = await Context.Localization.Localization.GetLocalizedStringByValue(name);
        var newData2 = new TMP_Dropdown.OptionData(PublicConstants.DropDownNodePrefix + localizedNodeName);
        
        DropDownFirstNode.options.Add(newData2);
        DropDownSecondNode.options.Add(newData2);

        return newData2;
    }

    /// <summary>
    /// Matches node pairs regardless of order, so A–B counts as existing when B–A is listed.
    /// </summary>
    public bool IsCollisionExists(Node firstNode, Node secondNode)
    {
        foreach (var field in IgnoredCollisionFieldList)
        {
            if((field.ignoredCollision.FirstNode == firstNode && field.ignoredCollision.SecondNode == secondNode)
               || (field.ignoredCollision.FirstNode == secondNode && field.ignoredCollision.SecondNode == firstNode))
                return true;
        }

        return false;
    }
    
    /// <summary>
    /// Each row removes and destroys itself when its remove action fires, and the panel height is
    /// recomputed after every add and remove.
    /// </summary>
    private void AddNewIgnoreCollision(Assembly.IgnoredCollision ignoredCollision)
    {
        var field = Instantiate(IgnoredCollisionFieldPrefab, IgnoredCollisionsPanelRectTransform);
        field.Init(ignoredCollision);

        field.OnRemoveItemClick += () =>
        {
            IgnoredCollisionFieldList.Remove(field);
            Destroy(field.gameObject);
            ResizePanel();
        };

        IgnoredCollisionFieldList.Add(field);
        ResizePanel();
    }
    

    /// <summary>
    /// Async void: the "Select..." captions are written after the awaited lookups finish, replacing
    /// the text of option 0 while the values stay 0.
    /// </summary>
    public async void  ClearDropDownSelection()
    {
        DropDownFirstNode.value = 0;
        DropDownSecondNode.value = 0;

        DropDownFirstNode.captionText.text =  await Context.Localization.Localization.GetLocalizedString(Context.Localization.Localization.StringsKeys.Text.TextSelect) + "...";
        DropDownSecondNode.captionText.text = await Context.Localization.Localization.GetLocalizedString(Context.Localization.Localization.StringsKeys.Text.TextSelect) + "...";

        WithChildrenFirstNode.isOn = false;
        WithChildrenSecondNode.isOn = false;
    }

    /// <summary>
    /// Linear search by OptionData reference; returns the first match, or false with a null node.
    /// </summary>
    private bool GetNodeByOption(List<(Node, TMP_Dropdown.OptionData)> options, TMP_Dropdown.OptionData optionData, out Node finded)
    {
        bool result = false;
        finded = null;

        foreach (var variable in options)
        {
            if (variable.Item2 == optionData)
            {
                result = true;
                finded = variable.Item1;
                break;
            }
        }
        
        return result;
    }
    
    public void Apply()
    {
        if(!IsInitialized)
            return;
        
        // The assembly list is rebuilt from the rows rather than merged, so rows removed in the UI
        // disappear from the assembly.
        Context.AssemblyContext.Assembly.IgnoreCollisionList.Clear();
        
        foreach (var field in IgnoredCollisionFieldList)
        {
            var node1 = field.ignoredCollision.FirstNode;
            var node2 = field.ignoredCollision.SecondNode;

            // Pairs of neighbouring nodes are dropped here even though they appear as rows.
            if (node1.IsNeighbourNode(node2) == false)
            {
                Context.AssemblyContext.Assembly.AddIgnoreCollision(node1, node2, field.ignoredCollision.FirstNodeWithChildren, field.ignoredCollision.SecondNodeWithChildren);
            }
        }
        
        Clear();
        
        Context.AssemblyContext.Assembly.InvokeDataChanged();
    }

    public void Clear()
    {
        IsInitialized = false;
        
        SpotAxesOptionsIds.Clear();
        CurSpotAxesId = -1;

        MechanismNodeOptions.Clear();

        foreach (var field in IgnoredCollisionFieldList)
            Destroy(field.gameObject);
        
        IgnoredCollisionFieldList.Clear();

        DropDownFirstNode.options.Clear();
        DropDownSecondNode.options.Clear();
    }

    /// <summary>
    /// Reports whether an item in one dropdown conflicts with the other dropdown's selection: the
    /// same index, or an index one above or below when something is selected. For example, with the
    /// other value 5, items 4, 5 and 6 give true and 7 gives false.
    /// </summary>
    public bool IsSelectedOrIsNeighbourAtAnotherDropDown(TMP_Dropdown dropdown, int itemIndex)
    {
        
        if (dropdown == DropDownFirstNode)
        {
            // A spot-axes entry conflicts only when the other dropdown has a selection that is not
            // the entry right before it; e.g. at index 9, other value 8 or 0 gives false, and 5
            // gives true.
            if (SpotAxesOptionsIds.Contains(itemIndex))
                return  DropDownSecondNode.value != 0 && DropDownSecondNode.value != itemIndex - 1;
            
            // While a spot-axes entry is current, the item just before it is allowed unless it is
            // the other dropdown's selection, and every item conflicts when the other dropdown
            // holds that spot-axes entry.
            if (CurSpotAxesId > 0 && itemIndex != DropDownSecondNode.value && itemIndex == CurSpotAxesId - 1)
                return false;
            if (CurSpotAxesId > 0 && DropDownSecondNode.value == CurSpotAxesId)
                return true;

            return DropDownSecondNode.value == itemIndex || (DropDownSecondNode.value != 0 && (DropDownSecondNode.value == itemIndex + 1 || DropDownSecondNode.value == itemIndex - 1));
        }
        else if (dropdown == DropDownSecondNode)
        {
            if (SpotAxesOptionsIds.Contains(itemIndex))
                return  DropDownFirstNode.value != 0 && DropDownFirstNode.value != itemIndex - 1;
            
            if (CurSpotAxesId > 0 && itemIndex != DropDownFirstNode.value && itemIndex == CurSpotAxesId - 1)
                return false;
            if (CurSpotAxesId > 0 && DropDownFirstNode.value == CurSpotAxesId)
                return true;
            
            return DropDownFirstNode.value == itemIndex || (DropDownFirstNode.value != 0 && (DropDownFirstNode.value == itemIndex + 1 || DropDownFirstNode.value == itemIndex - 1));
        }
            
        return false;
    }

    /// <summary>
    /// Height equals the header height plus one prefab row per field; e.g. header 40 and row 30
    /// with 3 rows gives 130. The width is kept.
    /// </summary>
    private void ResizePanel() 
    {
        var ignoredCollisionFieldRect = IgnoredCollisionFieldPrefab.GetComponent<RectTransform>();
        IgnoredCollisionsPanelRectTransform.sizeDelta = new Vector2(IgnoredCollisionsPanelRectTransform.sizeDelta.x,
            Header.rect.height + ignoredCollisionFieldRect.rect.height * IgnoredCollisionFieldList.Count);
    }
}
