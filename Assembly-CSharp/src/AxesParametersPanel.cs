/*
 * Builds an accordion of axis-parameter editors, grouped by mechanism, inside Content. Init
 * rebuilds it from a list of mechanisms. Each qualifying node gets an indented title that owns one
 * AxisParametersFields instance, and the mechanism's title collects those node titles. Apply and
 * ResetToCachedValues pass through every field and then tear the UI down with Clear, so Init must
 * run again before the panel shows anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using UnityEngine;


public class AxesParametersPanel : MonoBehaviour 
{
    public RectTransform Content;
    public Accordion AccordionComponentPanelPrefab;
    public AxisParametersFields AxisParametersFieldsPrefab;

    public bool IsInitialized { get; private set; }

    /// <summary>
    /// Holds both the mechanism titles and the node titles, so Clear destroys every accordion
    /// object created by Init.
    /// </summary>
    private List<Accordion> AccordionTitles = new List<Accordion>();
    private List<AxisParametersFields> Fields = new List<AxisParametersFields>();


    /// <summary>
    /// Destroys every spawned title and field object and empties both lists, leaving the panel
    /// uninitialized.
    /// </summary>
    public void Clear()
    {
        IsInitialized = false;
        
        foreach (var data in AccordionTitles)
            Destroy(data.gameObject);

        foreach (var field in Fields)
            Destroy(field.gameObject);
        
        AccordionTitles.Clear();
        Fields.Clear();
    }

    /// <summary>
    /// Logs any exception and still returns true, so a failure partway through leaves whatever
    /// titles were created before it in place.
    /// </summary>
    public bool Init(List<Mechanism> mechanisms)
    {
        try
        {
            Clear();
            var robots = UIContext.AssemblyParametersPanel.AssemblyRobots;
            // Orders robots by ascending GetChannel(); the comparer returns -1, 0 or 1, e.g.
            // channels 3 and 1 compare as 1, so channel 1 comes first. The sorted list is shared
            // with every axis field.
            robots.Sort((itm1, itm2) => itm1.GetChannel() <= itm2.GetChannel() ? itm1.GetChannel() < itm2.GetChannel() ? -1 : 0 : 1);
            
            foreach (var mechanism in mechanisms)
            {
                if (mechanism.Nodes.Count == 1) // (только базовая нода, без осей)
                    continue;
                
                var axes = new List<GameObject>(); 
                // The mechanism title is created before its nodes are filtered, so it is added
                // even if no node qualifies, and then has an empty child array.
                var mechanismTitle = Instantiate(AccordionComponentPanelPrefab, Content);
                AccordionTitles.Add(mechanismTitle);
                
                //ноды
                foreach (var node in mechanism.Nodes)
                {
                    if (node.IsBaseNode() || node.IsAditionalNode())
                        continue;

                    // Only nodes reached through a movable incoming connection are treated as
                    // axes.
                    if (!node.GetIncomingMovableConnection())
                        continue;
                    
                    var nodeTitle = Instantiate(AccordionComponentPanelPrefab, Content);
                    AccordionTitles.Add(nodeTitle);
                    axes.Add(nodeTitle.gameObject);

                    var nodeData = Instantiate(AxisParametersFieldsPrefab, Content);
                    // The panel passes itself in, so a field can call back into this panel, for
                    // example UpdateNodeFields.
                    nodeData.Init(node, this, robots);
                    Fields.Add(nodeData); 

                    nodeTitle.TextStyleBold = false;
                    nodeTitle.LeftPadding = 22.5f;

                    // Each node title collapses over exactly one child, its own parameter fields.
                    nodeTitle.Init(node.Name, false, new[] { nodeData.gameObject });
                }

                mechanismTitle.Init(mechanism.Caption, mechanism is not Robot, axes.ToArray());
            }
        }
        catch (Exception e)
        {
            MLogger.Error(e);
        }

        return true;
    }

    /// <summary>
    /// Commits every field, destroys the UI, then raises the assembly's data-changed notification.
    /// </summary>
    public void Apply()
    {
        foreach (var data in Fields)
        {
            data.Apply();
        }
        
        Clear();
        AssemblyContext.Assembly.InvokeDataChanged();
    }

    /// <summary>
    /// Restores cached values in each field before destroying them, discarding unapplied edits.
    /// </summary>
    public void ResetToCachedValues()
    {
        foreach (var data in Fields)
        {
            data.ResetFromCache();
        }

        Clear();
    }

    /// <summary>
    /// Refreshes the address and axis-id text of every field whose Node equals the given node; if
    /// none matches, nothing happens.
    /// </summary>
    public void UpdateNodeFields(Node node)
    {
        foreach (var axisParam in Fields)
        {
            if (axisParam.Node == node)
            {
                axisParam.UpdateAddressText();
                axisParam.UpdateAxisIdText();
            }
        }
    }

    /// <summary>
    /// Always completes with true; nothing here can block closing.
    /// </summary>
    public async Task<bool?> CanClosePanel()
    {
        var result = await Task.FromResult(true);
        return result;
    }
}
