/*
 * Builds a panel that shows one STM_CurrentToolEndEffectors entry for each socket node under a
 * tools-block node, and forwards each entry's end-effector choice to a handler supplied by the
 * caller. Select stores the node, presenter and handler, rebuilds the entries and shows the panel.
 * UpdateUI rebuilds the entries under the current title. UnSelect, which also runs on closing,
 * destroys the entries and drops the references. AddedFields keeps the entries that were created,
 * so each rebuild can destroy the previous set first.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model;
using Assets.Scripts.Model.MachineNodeType;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class STM_EditSelectedNodeToolsPanel : DynamicHeightPanel
{
    /// <summary>
    /// Owns the entry panels created by InitUI; after a rebuild, its count equals the number of
    /// entries on screen.
    /// </summary>
    private List<STM_CurrentToolEndEffectors> AddedFields = new List<STM_CurrentToolEndEffectors>();
    public STM_CurrentToolEndEffectors STM_CurrentToolEndEffectorsPrefab;
    public ToolsBlockNode ToolsBlockNode { get; private set; }
    private NodePresenter ToolsBlockNodePresenter;
    public UnityAction<SocketNode, EndEffector> EndEffectorSelectingHandle;

    public void Select(string caption, ToolsBlockNode toolsBlockNode, NodePresenter toolsBlockNodePresenter, UnityAction<SocketNode, EndEffector> endEffectorSelectingHandle)
    {
        ToolsBlockNode = toolsBlockNode;
        ToolsBlockNodePresenter = toolsBlockNodePresenter;
        EndEffectorSelectingHandle = endEffectorSelectingHandle;

        // Clearing before InitUI stops entries from a previous selection from piling up in
        // Content.
        ClearUI();
        InitUI(caption);

        Show();
    }

    public void UnSelect()
    {
        ClearUI();
        ToolsBlockNode = null;
        ToolsBlockNodePresenter = null;
        EndEffectorSelectingHandle = null;
    }

    protected override void HandleClosing()
    {
        base.HandleClosing();
        UnSelect();
    }

    public void UpdateUI()
    {
        // Does nothing until Select has set both the node and the presenter, or after UnSelect has
        // cleared them.
        if (!ToolsBlockNode || !ToolsBlockNodePresenter) return;

        ClearUI();
        // The current title text is reused as the caption, so a refresh keeps the heading.
        InitUI(Title.text);
    }

    private void InitUI(string caption)
    {
        //Инициализация элементов выбора EndEffector
        foreach (Node node in ToolsBlockNode.GetChilds(true))
        {
            // Only children that are SocketNode get an entry; any other node type is skipped.
            SocketNode socketNode = node as SocketNode;
            if (socketNode != null)
            {
                var panel = Instantiate(STM_CurrentToolEndEffectorsPrefab, Content);
                panel.Init(socketNode, ToolsBlockNodePresenter);
                // The handler's value at this moment is subscribed, so a later change to
                // EndEffectorSelectingHandle does not reach entries that already exist.
                panel.OnEndEffectorSelected += EndEffectorSelectingHandle;

                AddedFields.Add(panel);
            }
        }

        // Passes the number of entries created, e.g. 3 sockets give 3.
        UpdatePanel(caption, AddedFields.Count);
    }

    private void ClearUI()
    {
        foreach (STM_CurrentToolEndEffectors item in AddedFields)
        {
            // The list is emptied only after the loop, because removing items inside foreach would
            // throw.
            Destroy(item.gameObject);
        }

        AddedFields.Clear();
    }
}
