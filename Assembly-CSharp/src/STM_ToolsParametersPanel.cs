/*
 * Builds one numeric field for each non-empty tool block of a SwissType2FBMachine found in the
 * given list. Each field starts at the N of the block's first child, and changing it renumbers the
 * block's sockets and holders in a row. Clear destroys the fields; Apply clears them and raises
 * the assembly's data-changed event, because the values have already been written while editing.
 */
using System.Collections.Generic;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.Localization;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.MachineNodeType;
using UnityEngine;

public class STM_ToolsParametersPanel : MonoBehaviour
{
    public bool IsInitialized { get; private set; }

    public RectTransform Content;
    public NumberInputFieldAccordion NumberInputFieldAccordionTemplate;
    private List<NumberInputFieldAccordion> AddedFields = new List<NumberInputFieldAccordion>();

    public void Clear()
    {
        IsInitialized = false;
        foreach (var t in AddedFields)
        {
            Destroy(t.gameObject);
        }

        AddedFields.Clear();
    }

    public bool Init(List<Mechanism> mechanisms)
    {
        if (mechanisms == null)
        {
            return false;
        }

        // When the list has several SwissType2FBMachine entries, the loop keeps the last one.
        SwissType2FBMachine swi = null;
        foreach (var mech in mechanisms)
        {
            if (mech is SwissType2FBMachine m)
            {
                swi = m;
            }
        }

        if (!swi)
        {
            return false;
        }

        AddField(swi.X1TurnBlockNode);
        AddField(swi.X1DriveBlockNode);
        AddField(swi.BTools1BlockNode);
        AddField(swi.BTools2BlockNode);
        AddField(swi.Y2SocketsBlockNode);
        AddField(swi.Z2SocketsBlockNode);

        // Each field is created only after its localized caption has been awaited, so fields may
        // appear after Init has already returned true.
        return IsInitialized = true;
        
    }

    /// <summary>
    /// A block with no children gets no field.
    /// </summary>
    private async void AddField(ToolsBlockNode toolsBlockNode)
    {
        List<Assets.Scripts.Model.Node> tools = toolsBlockNode.GetChilds();
        if (tools.Count > 0)
        {
            // Stays -1 when the first child is neither a socket nor a tool holder.
            int startIdx = -1;
            SocketNode s;
            ToolHolderNode th;

            if ((s = tools[0] as SocketNode) != null)
            {
                startIdx = s.N;
            }
            else if ((th = tools[0] as ToolHolderNode) != null)
            {
                startIdx = th.N;
            }

            var field = Instantiate(NumberInputFieldAccordionTemplate, Content);
            field.Init(await Localization.GetLocalizedStringByValue(toolsBlockNode.Name), false, startIdx);
            // With children socket, holder, another node and socket, the value 5 sets N to 5, 6
            // and 7; other nodes are skipped and use up no offset.
            field.OnFieldValueChanged += (value) =>
            {
                int offset = 0;
                foreach (Assets.Scripts.Model.Node tool in tools)
                {
                    if (tool is SocketNode st)
                    {
                        st.N = value + offset++;
                    }
                    else if (tool is ToolHolderNode thn)
                    {
                        thn.N = value + offset++;
                    }
                }
            };

            field.gameObject.SetActive(true);
            AddedFields.Add(field);
        }
    }

    public void Apply()
    {
        Clear();

        AssemblyContext.Assembly.InvokeDataChanged();
    }

    public void ResetToCachedValues()
    {
        foreach (NumberInputFieldAccordion field in AddedFields)
        {
            field.ResetToCachedValues();
        }
    }
}
