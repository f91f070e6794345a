using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using Assets.Scripts.Model;
using UnityEngine;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Model.MachineNodeType;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Common.Utils;
using static UnityEngine.UI.ScrollRect;

namespace Assets.Scripts.Controller.Context.Data
{
    /// <summary>
    /// Singleton class responsible for managing the end effectors of a STM (Swiss Type Machine).
    /// Manages the addition, removal, and visibility of end effectors and their associated UI elements.
    /// </summary>
    public class STMEndEffectorsContext
    {
        /// <summary>
        /// Private so that the static Instance below is the only context; all socket and tool
        /// bookkeeping lives in that one object.
        /// </summary>
        private STMEndEffectorsContext()
        {
            // Records only the time of day at creation, not a calendar date, so two contexts on
            // different days can show the same value.
            Date = DateTime.Now.TimeOfDay.ToString();
        }

        /// <summary>
        /// Gets the date when the context was created.
        /// </summary>
        public string Date { get; private set; }

        /// <summary>
        /// Singleton instance of the STMEndEffectorsContext.
        /// </summary>
        public static readonly STMEndEffectorsContext Instance = new STMEndEffectorsContext();

        /// <summary>
        /// Dictionary mapping SocketNodes to their active end effector MechanismPresenters.
        /// </summary>
        private readonly Dictionary<SocketNode, MechanismPresenter> SocketEndEffectors = new Dictionary<SocketNode, MechanismPresenter>();

        /// <summary>
        /// Dictionary mapping SocketNodes to their tool presenters and associated tool GameObjects.
        /// </summary>
        private readonly Dictionary<SocketNode, (MechanismPresenter endEffector, List<GameObject> tools)> AddedSocketNodeTools =
            new Dictionary<SocketNode, (MechanismPresenter endEffector, List<GameObject> tools)>();

        /// <summary>
        /// Asynchronously displays all end effectors for a given STM mechanism.
        /// </summary>
        /// <param name="STMMechanismPresenter">The presenter for the STM mechanism.</param>
        public async Task ShowSTMEndEffectors(MechanismPresenter STMMechanismPresenter)
        {
            // Returns without doing anything for a null presenter or a mechanism that is not a
            // SwissType2FBMachine.
            if (!STMMechanismPresenter || !(STMMechanismPresenter.Mechanism is SwissType2FBMachine STMMechanism))
                return;

            // The three blocks are shown one after another; each await finishes cloning its
            // holders before the next block starts.
            await ShowToolsBlockEndEffectors(STMMechanism.X1DriveBlockNode, STMMechanismPresenter);
            await ShowToolsBlockEndEffectors(STMMechanism.Y2SocketsBlockNode, STMMechanismPresenter);
            await ShowToolsBlockEndEffectors(STMMechanism.Z2SocketsBlockNode, STMMechanismPresenter);
        }

        /// <summary>
        /// Displays the end effectors for sockets within a specified ToolsBlockNode.
        /// </summary>
        /// <param name="toolsBlockNode">The ToolsBlockNode containing sockets.</param>
        /// <param name="mechanismPresenter">The presenter of the mechanism.</param>
        public async Task ShowToolsBlockEndEffectors(ToolsBlockNode toolsBlockNode, MechanismPresenter mechanismPresenter)
        {
            var cartridgeSocketNodes = GetSocketNodesFromToolBlock(toolsBlockNode);
            foreach (var socketNode in cartridgeSocketNodes)
            {
                var endEffectors = GetSocketEndEffectors(socketNode);
                foreach (var endEffector in endEffectors)
                {
                    if (endEffector.IsActiveEffector)
                    {
                        // The presenter looked up is that of the block's parent node, not of the
                        // block itself; it can be null, and then the clone is made but never
                        // parented or shown.
                        var toolsBlockNodePresenter = GetNodePresenterByNode(toolsBlockNode.GetParent(),
                            mechanismPresenter.NodePresenters);

                        // Passes outline as false, so a bulk show never highlights anything.
                        await ShowEndEffector(endEffector, toolsBlockNodePresenter, false);
                    }
                }
            }
        }

        /// <summary>
        /// Retrieves all SocketNodes from a specified ToolsBlockNode.
        /// </summary>
        /// <param name="toolBlockNode">The ToolsBlockNode to query.</param>
        /// <returns>A list of SocketNodes.</returns>
        private List<SocketNode> GetSocketNodesFromToolBlock(ToolsBlockNode toolBlockNode)
        {
            var socketNodes = new List<SocketNode>();
            // Passes true to GetChilds, unlike the socket queries below, which pass false.
            foreach (var node in toolBlockNode.GetChilds(true))
            {
                if (node is SocketNode socketNode)
                {
                    socketNodes.Add(socketNode);
                }
            }

            return socketNodes;
        }

        /// <summary>
        /// Retrieves the end effectors associated with a specified SocketNode.
        /// </summary>
        /// <param name="socketNode">The SocketNode to query.</param>
        /// <returns>A list of EndEffectors.</returns>
        private List<EndEffector> GetSocketEndEffectors(SocketNode socketNode)
        {
            var endEffectors = new List<EndEffector>();
            foreach (var node in socketNode.GetChilds(false))
            {
                // Only children whose Owner is an EndEffector count; other children of the socket
                // are skipped.
                if (node.Owner is EndEffector effector)
                    endEffectors.Add(effector);
            }

            return endEffectors;
        }

        /// <summary>
        /// Gets the active end effector for a specified SocketNode.
        /// </summary>
        /// <param name="socketNode">The SocketNode to query.</param>
        /// <returns>The active MechanismPresenter end effector, or null if none exists.</returns>
        public MechanismPresenter GetSocketActiveEndEffector(SocketNode socketNode)
        {
            // Null means the socket currently has no displayed clone, not that it has no end
            // effector in the model.
            MechanismPresenter endEffector = null;
            if (SocketEndEffectors.ContainsKey(socketNode))
            {
                endEffector = SocketEndEffectors[socketNode];
            }

            return endEffector;
        }

        /// <summary>
        /// Retrieves the NodePresenter associated with a specified Node.
        /// </summary>
        /// <param name="node">The Node to query.</param>
        /// <param name="nodePresenters">The list of NodePresenters.</param>
        /// <returns>The NodePresenter associated with the specified Node, or null if not found.</returns>
        private NodePresenter GetNodePresenterByNode(Node node, List<NodePresenter> nodePresenters)
        {
            foreach (var presenter in nodePresenters)
            {
                if (presenter.Node == node)
                {
                    return presenter;
                }
            }

            return null;
        }

        /// <summary>
        /// Asynchronously shows an end effector on its baseNode's parent.
        /// </summary>
        /// <param name="endEffector">The end effector to show.</param>
        /// <param name="toolsBlockNodePresenter">The presenter of the tools block node.</param>
        /// <param name="outline">Indicates whether to apply an outline to the end effector.</param>
        public async Task ShowEndEffector(EndEffector endEffector, NodePresenter toolsBlockNodePresenter, bool outline)
        {
            // Only holders whose base node hangs directly under a SocketNode are shown; any other
            // parent makes this a no-op.
            var baseNodeParent = endEffector.BaseNode.GetParent();
            if (baseNodeParent is SocketNode socketNode)
            {
                if (SocketEndEffectors.TryGetValue(socketNode, out var existingEndEffectorPresenter))
                {
                    // The same holder is already shown in this socket, so it is only re-outlined
                    // and moved to the socket's current world matrix rather than cloned again.
                    if (endEffector.GUID.Equals(existingEndEffectorPresenter.Mechanism.GUID))
                    {
                        if (outline)
                        {
                            HideOutlinesExceptOne(existingEndEffectorPresenter);
                            ShowOutline(existingEndEffectorPresenter);
                        }

                        MathUtils.SetTransformFromWorldMatrix(existingEndEffectorPresenter.Base.NodeGO.transform,
                            endEffector.BaseNode.GetParent().World, true);
                    }
                    else
                    {
                        // A different holder occupies the socket: its clone is destroyed and the
                        // entry removed first, so the recursive call takes the create branch and
                        // Add cannot hit a duplicate key.
                        HideSocketNodeEndEffector(socketNode);
                        await ShowEndEffector(endEffector, toolsBlockNodePresenter, outline);
                    }
                }
                else
                {
                    // The clone is made from the scene's own presenter with this GUID; if none is
                    // found, nothing is shown.
                    var mechanismPresenter = FindMechanismPresenterByMechanismGUID(endEffector.GUID);
                    if (!mechanismPresenter)
                        return;

                    var clone = await mechanismPresenter.CreateClone();
                    // The clone is given the source GUID so the equality test above matches it on
                    // later calls.
                    clone.Mechanism.GUID = endEffector.GUID;
                    if (outline)
                    {
                        ShowOutline(clone);
                    }

                    // Registered before the await-free positioning so later calls see the socket
                    // as occupied.
                    SocketEndEffectors.Add(socketNode, clone);
                    MathUtils.SetTransformFromWorldMatrix(clone.Base.NodeGO.transform,
                        endEffector.BaseNode.GetParent().World, true);

                    if (toolsBlockNodePresenter)
                    {
                        // Parenting after setting the world transform; the true flag of
                        // SetParent's default keeps the world pose.
                        clone.Base.NodeGO.transform.SetParent(toolsBlockNodePresenter.NodeGO.transform);
                        clone.Show();
                    }
                }
            }
        }

        /// <summary>
        /// Hides outlines for all mechanisms except one specified.
        /// </summary>
        /// <param name="exceptMechanism">The mechanism for which to keep the outline shown.</param>
        public void HideOutlinesExceptOne(MechanismPresenter exceptMechanism)
        {
            foreach (var socketEndEffector in SocketEndEffectors)
            {
                var endEffectorPresenter = socketEndEffector.Value;
                if (endEffectorPresenter && endEffectorPresenter != exceptMechanism)
                {
                    HideOutline(endEffectorPresenter);
                }
            }
        }

        /// <summary>
        /// Hides outlines for all mechanisms.
        /// </summary>
        public void HideAllOutlines()
        {
            foreach (var socketEndEffector in SocketEndEffectors)
            {
                var endEffectorPresenter = socketEndEffector.Value;
                if (endEffectorPresenter)
                {
                    HideOutline(endEffectorPresenter);
                }
            }
        }

        /// <summary>
        /// Finds a MechanismPresenter by its GUID.
        /// </summary>
        /// <param name="mechanismGUID">The GUID of the mechanism to find.</param>
        /// <returns>The MechanismPresenter with the specified GUID, or null if not found.</returns>
        private MechanismPresenter FindMechanismPresenterByMechanismGUID(string mechanismGUID)
        {
            // Linear search over every scene mechanism; the first GUID match wins.
            foreach (var presenter in UIContext.MainScene.Mechanisms)
            {
                if (presenter.Mechanism.GUID.Equals(mechanismGUID))
                {
                    return presenter;
                }
            }

            return null;
        }

        /// <summary>
        /// Hides the end effector associated with a specified SocketNode.
        /// </summary>
        /// <param name="socketNode">The SocketNode whose end effector should be hidden.</param>
        public void HideSocketNodeEndEffector(SocketNode socketNode)
        {
            if (SocketEndEffectors.TryGetValue(socketNode, out var existingEndEffectorPresenter))
            {
                // The clone is destroyed before its entry is dropped, so the map never points at a
                // live object it no longer tracks.
                HideExistingEndEffector(existingEndEffectorPresenter);
                SocketEndEffectors.Remove(socketNode);
            }
        }

        /// <summary>
        /// Hides and destroys the given end effector presenter.
        /// </summary>
        /// <param name="existingEndEffectorPresenter">The presenter of the end effector to hide and destroy.</param>
        private void HideExistingEndEffector(MechanismPresenter existingEndEffectorPresenter)
        {
            if (existingEndEffectorPresenter)
            {
                existingEndEffectorPresenter.Hide();
                // DestroyImmediate is used so the object is gone at once, before a replacement
                // clone may be made in the same call.
                UnityEngine.Object.DestroyImmediate(existingEndEffectorPresenter.Base.NodeGO.gameObject);
            }
        }

        /// <summary>
        /// Applies an outline effect to the specified mechanism's sprite.
        /// </summary>
        /// <param name="mechanismPresenter">The presenter of the mechanism to outline.</param>
        private void ShowOutline(MechanismPresenter mechanismPresenter)
        {
            if (!mechanismPresenter)
                return;

            var renderer = mechanismPresenter.Base.ImageGO.GetComponent<OutlineRenderer>();
            if (!renderer)
            {
                renderer = mechanismPresenter.Base.ImageGO.AddComponent<OutlineRenderer>();
            }

            // The ImageGO has a RectTransform component which is weird, but Unity refuses to allow
            // me remove it, so I cannot use a SpriteRenderer instead of an Image. Therefore,
            // I must address class members as ImageGO instead of SpriteGO because RectTransform
            // requires working with Image object with such weirdness.
            renderer?.HighLightImage(mechanismPresenter.Base.ImageGO);
        }

        /// <summary>
        /// Removes the outline effect from the specified mechanism's sprite.
        /// </summary>
        /// <param name="mechanismPresenter">The presenter of the mechanism to remove the outline from.</param>
        private void HideOutline(MechanismPresenter mechanismPresenter)
        {
            var renderer = mechanismPresenter.Base.ImageGO.GetComponent<OutlineRenderer>();
            if (renderer)
            {
                // The ImageGO has a RectTransform component which is weird, but Unity refuses to allow
                // me remove it, so I cannot use a SpriteRenderer instead of an Image. Therefore,
                // I must address class members as ImageGO instead of SpriteGO because RectTransform
                // requires working with Image object with such weirdness.
                renderer?.UnHighLightImage(mechanismPresenter.Base.ImageGO);
            }
        }

        /// <summary>
        /// Removes all STM end effectors from the scene.
        /// </summary>
        public void RemoveSTMEndEffectors()
        {
            // Only the node objects of each clone are destroyed here, with deferred Destroy, and
            // the socket map is cleared afterwards.
            foreach (var socketEndEffector in SocketEndEffectors)
            {
                foreach (var nodePresenter in socketEndEffector.Value.NodePresenters)
                {
                    UnityEngine.Object.Destroy(nodePresenter.NodeGO.gameObject);
                }
            }

            SocketEndEffectors.Clear();
            // Tool objects are tracked separately and must be cleared too, or they stay in the
            // scene.
            ClearAllEndEffectorTools();
        }

        /// <summary>
        /// Finds how many times an end effector is used.
        /// </summary>
        /// <param name="endEffectorGuid">The GUID of the end effector.</param>
        /// <returns>The number of usages found.</returns>
        public int FindEndEffectorUsageCount(string endEffectorGuid)
        {
            var usageCount = 0;
            foreach (var socketEndEffectorPresenter in SocketEndEffectors)
            {
                var endEffectorPresenter = socketEndEffectorPresenter.Value;
                if (endEffectorPresenter && endEffectorPresenter.Mechanism.GUID.Equals(endEffectorGuid))
                {
                    usageCount++;
                }
            }

            return usageCount;
        }

        /// <summary>
        /// Finds all usages of an end effector by its GUID.
        /// </summary>
        /// <param name="endEffectorGuid">The GUID of the end effector to find usages of.</param>
        /// <returns>A dictionary of SocketNodes and their associated end effector presenters.</returns>
        private Dictionary<SocketNode, MechanismPresenter> FindEndEffectorUsage(string endEffectorGuid)
        {
            var usages = new Dictionary<SocketNode, MechanismPresenter>();
            foreach (var socketEndEffectorPresenter in SocketEndEffectors)
            {
                var endEffectorPresenter = socketEndEffectorPresenter.Value;
                // Null presenters are skipped, so a destroyed clone is never counted or returned.
                if (endEffectorPresenter && endEffectorPresenter.Mechanism.GUID.Equals(endEffectorGuid))
                {
                    usages.Add(socketEndEffectorPresenter.Key, socketEndEffectorPresenter.Value);
                }
            }

            return usages;
        }

        /// <summary>
        /// Removes all usages of a specified end effector by its GUID.
        /// </summary>
        /// <param name="endEffectorGuid">The GUID of the end effector to remove all usages of.</param>
        public void RemoveEndEffectorUsages(string endEffectorGuid)
        {
            var endEffectorUsageDictionary = FindEndEffectorUsage(endEffectorGuid);
            foreach (var endEffectorUsage in endEffectorUsageDictionary)
            {
                var socketNode = endEffectorUsage.Key;
                // The cast throws if the stored mechanism is not an EndEffector.
                var endEffector = (EndEffector)endEffectorUsage.Value.Mechanism;

                RemoveEndEffector(socketNode, endEffector);
            }
        }

        /// <summary>
        /// Removes an end effector from a specified SocketNode.
        /// </summary>
        /// <param name="socketNode">The SocketNode to remove the end effector from.</param>
        /// <param name="endEffectorForRemoving">The end effector to be removed.</param>
        public bool RemoveEndEffector(SocketNode socketNode, EndEffector endEffectorForRemoving)
        {
            var isRemoved = false;
            foreach (var node in socketNode.GetChilds(false))
            {
                // Stops at the first match; a socket holding the same GUID twice loses only one
                // node per call.
                if (node.Owner is EndEffector && endEffectorForRemoving.GUID.Equals(node.Owner.GUID))
                {
                    // Removes the node from the model through the socket's owner; the displayed
                    // clone is not touched here.
                    socketNode.Owner.RemoveNode(node);
                    isRemoved = true;
                    break;
                }
            }

            return isRemoved;
        }

        /// <summary>
        /// Clears all end effector tools.
        /// </summary>
        public void ClearAllEndEffectorTools()
        {
            foreach (var item in AddedSocketNodeTools)
            {
                foreach (var tool in item.Value.tools)
                {
                    UnityEngine.Object.Destroy(tool);
                }
            }

            AddedSocketNodeTools.Clear();
        }

        /// <summary>
        /// Changes the visibility of tools for a specified SocketNode.
        /// </summary>
        /// <param name="socketNode">The SocketNode whose tools visibility should change.</param>
        /// <param name="visibility">The new visibility state.</param>
        public void ChangeActiveEndEffectorToolsVisibility(SocketNode socketNode, bool visibility)
        {
            // Destroys this socket's tools and drops its entry; a default tuple from a failed
            // lookup has both fields null and is left alone.
            void RemoveTools((MechanismPresenter endEffector, List<GameObject> tools) item)
            {
                if (item.endEffector == null && item.tools == null)
                    return;

                foreach (var tool in item.tools)
                {
                    UnityEngine.Object.Destroy(tool);
                }

                item.tools.Clear();
                AddedSocketNodeTools.Remove(socketNode);
            }

            if (!socketNode)
                return;

            var endEffectorForSocketNode = GetSocketActiveEndEffector(socketNode);
            // On a miss endEffectorTools is the default tuple, which the null checks below rely
            // on.
            AddedSocketNodeTools.TryGetValue(socketNode, out var endEffectorTools);

            if (!endEffectorForSocketNode)
            {
                if (endEffectorTools.endEffector != null || endEffectorTools.tools != null)
                {
                    RemoveTools(endEffectorTools);
                }
            }


            if (endEffectorForSocketNode)
            {
                // A different or missing record means old tools belong to another holder; they are
                // removed and a fresh empty list is stored, which is why Add cannot see a
                // duplicate key.
                if (endEffectorTools.endEffector != endEffectorForSocketNode)
                {
                    if (endEffectorTools.endEffector != null || endEffectorTools.tools != null)
                    {
                        RemoveTools(endEffectorTools);
                    }

                    endEffectorTools = (endEffectorForSocketNode, new List<GameObject>());
                    AddedSocketNodeTools.Add(socketNode, endEffectorTools);
                }

                if (visibility)
                {
                    // find tools
                    CompositeEndEffector compositeEndEffector =
                        endEffectorForSocketNode.Mechanism is CompositeEndEffector
                            ? (CompositeEndEffector)endEffectorForSocketNode.Mechanism
                            : null;

                    // For a composite holder the connections come from its SpotAxis, otherwise
                    // from the base node; each connection gets one tool.
                    var spotAxisOutcomeConnections =
                        (compositeEndEffector ? compositeEndEffector.SpotAxis : endEffectorForSocketNode.Mechanism
                            .BaseNode).GetOutcomingConnectionPlaces(true);

                    // spot axis outcome - connections from spotaxis - on end effectors

                    if (spotAxisOutcomeConnections.Count != endEffectorTools.tools.Count)
                    {
                        // I create number of models what spotAxisOutcomeConnections says
                        foreach (var obj in endEffectorTools.tools)
                        {
                            UnityEngine.Object.Destroy(obj);
                        }

                        endEffectorTools.tools.Clear();
                        foreach (var spotAxisOutcome in spotAxisOutcomeConnections)
                        {
                            var tool = UnityEngine.Object.Instantiate(PrefabsContext.Instance.MillToolPrefab,
                                endEffectorForSocketNode.Base.NodeGO.transform);
                            MathUtils.SetProportionalScale(endEffectorForSocketNode.Base.NodeGO, tool, 1f, false);
                            endEffectorTools.tools.Add(tool);
                        }
                    }

                    for (int i = 0; i < spotAxisOutcomeConnections.Count; i++)
                    {
                        if (i < endEffectorTools.tools.Count)
                        {
                            var tool = endEffectorTools.tools[i];
                            tool.SetActive(true);
                            // For a composite holder the SpotAxis matrix is applied before the
                            // connection matrix, so tools sit relative to the spot axis; otherwise
                            // only the connection matrix counts.
                            MathUtils.SetTransformFromLocalMatrix(tool.transform,
                                ((compositeEndEffector
                                    ? compositeEndEffector.SpotAxis.Location.Matrix
                                    : Matrix4x4.identity) * spotAxisOutcomeConnections[i].Location.Matrix), false);
                            // Flips each tool by 180 degrees about X after positioning.
                            tool.transform.localRotation *= Quaternion.Euler(new Vector3(180, 0));
                        }
                    }
                }
                else
                {
                    // Hiding only deactivates the tools; they stay tracked and are reused when
                    // shown again.
                    foreach (var tool in endEffectorTools.tools)
                    {
                        tool.SetActive(false);
                    }
                }
            }
        }
    }
}
