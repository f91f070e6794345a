/*
 * Connects one Mechanism model to its Unity scene objects: an optional hierarchy GameObject plus
 * one NodePresenter per node, each holding a node GameObject and an image GameObject. Hover and
 * selection are pushed to the image presenters and to an outline renderer on the base node. Some
 * methods copy model data into the scene (show/hide, reload, cloned-node setup). Others write
 * scene transforms back into the model. CreateClone builds a temporary copy of the model and its
 * scene objects, and RemoveLinks tears everything down and sets Mechanism to null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller;
using Assets.Scripts.Controller.Builder;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.Context.UI;
using Assets.Scripts.Controller.KinematicSolvers;
using Assets.Scripts.Extensions;
using Assets.Scripts.Helper.Material;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using UnityEngine;
using Context = Assets.Scripts.Controller.Context;

namespace Assets.Scripts.Model.Presenters
{
    public class MechanismPresenter
    {
        /// <summary>
        /// Named after the mechanism caption and tagged as a mechanism hierarchy object. Only the
        /// two-argument constructor creates it, so it stays null otherwise; UpdateInfo and
        /// RemoveLinks check for that.
        /// </summary>
        public GameObject HierarchyGO;
        /// <summary>
        /// Presenters for connection places held apart from node presenters; the
        /// GetConnectionPlacePresenter lookups do not search them, and RemoveLinks unlinks and
        /// clears them.
        /// </summary>
        public List<ConnectionPlacePresenter> AditionalConnectionPlaces = new List<ConnectionPlacePresenter>();
        private bool m_IsMouseOvered;

        private bool m_IsSelected;

        /// <summary>
        /// Looked up on each access by searching NodePresenters for the model's base node, so it is
        /// null until a presenter for that node has been added.
        /// </summary>
        public NodePresenter Base => GetNodePresenter(Mechanism.BaseNode);

        public NodePresenter LastNode
        {
            get
            {
                if (NodePresenters.Count == 0) return null;
                // Heavy-duty six-axis robots use the fixed index 6 (the seventh presenter) no
                // matter how many presenters follow it, so this branch needs at least seven
                // entries.
                if (Mechanism != null && Mechanism is Robot6AxesHeavyDuty) return NodePresenters[6];
                return NodePresenters[NodePresenters.Count - 1];
            }
        }

        public Mechanism Mechanism { get; private set; }

        public bool IsMouseOvered
        {
            get => m_IsMouseOvered;
            // Forwards the flag to the OSDObjectPresenter on every node image that has one. If
            // anything throws, the error is logged and the stored flag keeps its old value.
            set
            {
                try
                {
                    foreach (var nodePresenter in NodePresenters)
                        if (nodePresenter.ImageGO)
                        {
                            var osdPresenter = nodePresenter.ImageGO.GetComponent<OSDObjectPresenter>();
                            if (osdPresenter) osdPresenter.IsMouseOvered = value;
                        }

                    m_IsMouseOvered = value;
                }
                catch (Exception e)
                {
                    MLogger.Error(e);
                }
            }
        }

        public bool IsSelected
        {
            get => m_IsSelected;
            // Without a base presenter only the flag changes. Otherwise the outline renderer on
            // the base node GameObject is created on first use and refilled on every set, then
            // enabled to match the value.
            set
            {
                try
                {
                    if (Base)
                    {
                        var outlineRend = Base.NodeGO.GetComponent<OutlineRenderer>();

                        // Clears the renderer and highlights only images whose GameObject is
                        // active itself, so hidden nodes get no outline.
                        void SetImagesToRenderer(OutlineRenderer renderer)
                        {
                            renderer.ClearRenderers();
                            var images = GetImages();
                            foreach (var image in images)
                                if (image.gameObject.activeSelf)
                                    renderer.HighLightImage(image);
                        }

                        if (outlineRend)
                        {
                            // The renderer is disabled while its image list is rebuilt; the final
                            // enabled state is set once below.
                            outlineRend.enabled = false;
                            if (outlineRend.IsHaveDestroyedRenderers) outlineRend.ClearRenderers();
                            SetImagesToRenderer(outlineRend);
                        }
                        else
                        {
                            outlineRend = Base.NodeGO.AddComponent<OutlineRenderer>();
                            outlineRend.enabled = false;
                            SetImagesToRenderer(outlineRend);
                        }

                        outlineRend.enabled = value;
                    }


                    m_IsSelected = value;
                }
                catch (Exception e)
                {
                    MLogger.Error(e);
                }
            }
        }

        /// <summary>
        /// Order matters: CreateClone pairs entries with model nodes by index,
        /// CompensateClonedNodes treats index 0 as the base, and cloned-node presenters are
        /// appended at the end by InitClonedNodesPresenters.
        /// </summary>
        public List<NodePresenter> NodePresenters { get; private set; } = new List<NodePresenter>();

        /// <summary>
        /// The tag lets a parent presenter's RemoveLinks recognise this object and move it out
        /// before the parent's hierarchy object is destroyed.
        /// </summary>
        public MechanismPresenter(Mechanism mechanism, Transform hierarhyMechanismsTranform)
        {
            Mechanism = mechanism;

            // Hierarchy
            HierarchyGO = new GameObject(mechanism.Caption);
            HierarchyGO.tag = PublicConstants.hierarchyMechanism;
            HierarchyGO.transform.parent = hierarhyMechanismsTranform;
        }

        /// <summary>
        /// Null when Mechanism is null or no node presenter owns the base's incoming connection
        /// place.
        /// </summary>
        public ConnectionPlacePresenter IncomingBaseConnectionPlacePres => GetConnectionPlacePresenter(Mechanism?.IncomingBaseConnectionPlace);

        /// <summary>
        /// Builds a presenter with no hierarchy object, so HierarchyGO stays null.
        /// </summary>
        public MechanismPresenter(Mechanism mechanism)
        {
            Mechanism = mechanism;
        }

        /// <summary>
        /// Builds a model of the same runtime type and copies the donor into it, then builds
        /// matching scene objects under a TempMechanismPresenter. It awaits Task.Yield inside its
        /// loops, so callers must await it. Any exception is logged and null is returned.
        /// </summary>
        public async Task<TempMechanismPresenter> CreateClone()
        {
            try
            {
                var temporaryMech = Mechanism.CreateMechanism(Mechanism.GetType());
                temporaryMech.InitFromDonor(Mechanism);

                var sourceTempConnPlaces = new Dictionary<ConnectionPlace, ConnectionPlace>();

                // Milling machines get their node tree rebuilt by hand: node names, parent links
                // by index, connection data, and the tool and workpiece places.
                if (Mechanism is MillingMachine)
                {
                    var mill = (MillingMachine)temporaryMech;
                    mill.ToolHolderType = ((MillingMachine)Mechanism).ToolHolderType.Clone();

                    // Names of source nodes 1..Count-1 are added when the counts differ. Example:
                    // a 4-node source and a 1-node clone gives 3 added nodes, so 4 in all.
                    if (temporaryMech.Nodes.Count != Mechanism.Nodes.Count)
                        for (var i = 1; i < Mechanism.Nodes.Count; ++i)
                            temporaryMech.AddNode(Mechanism.Nodes[i].Name, null);

                    for(int i = 1; i < Mechanism.Nodes.Count; ++i)
                    {
                        var aNode = Mechanism.Nodes[i];
                        var aParent = aNode.GetParent();
                        // The parent's index in the source picks the clone parent at the same
                        // index. A parent not found in the source list (index -1) leaves the clone
                        // node as it was.
                        var idx = Mechanism.Nodes.IndexOf(aParent);
                        if (idx >= 0)
                        {
                            var tempNode = temporaryMech.Nodes[i];
                            var tempParent = temporaryMech.Nodes[idx];
                            tempNode.ConnectToNode(tempParent, aNode.GetIncomingConnectionType());
                            ConnectionUtils.SetConnectionDataFromOtherConnection(
                                tempNode.GetIncomingConnectionPlace(),
                                aNode.GetIncomingConnectionPlace()
                            );
                        }
                    }

                    var orig = (MillingMachine)Mechanism;

                    // Tool and workpiece places move to the clone node at the same index as their
                    // source owners, then take over the source matrix and caption.
                    var toolNodeIdx = Mechanism.Nodes.IndexOf(orig.ToolConnectionPlace.Owner);
                    var workNodeIdx = Mechanism.Nodes.IndexOf(orig.WorkpieceConnectionPlace.Owner);

                    mill.ToolConnectionPlace.ChangeOwner(mill.Nodes[toolNodeIdx]);
                    mill.WorkpieceConnectionPlace.ChangeOwner(mill.Nodes[workNodeIdx]);

                    mill.ToolConnectionPlace.Location.Matrix = orig.ToolConnectionPlace.Location.Matrix;
                    mill.ToolConnectionPlace.Caption = orig.ToolConnectionPlace.Caption;

                    mill.WorkpieceConnectionPlace.Location.Matrix = orig.WorkpieceConnectionPlace.Location.Matrix;
                    mill.WorkpieceConnectionPlace.Caption = orig.WorkpieceConnectionPlace.Caption;
                }
                
                
                // Copies each node by index, so the clone must have at least as many nodes as the
                // source.
                for (var i = 0; i < Mechanism.Nodes.Count; i++)
                {
                    var sourceNode = Mechanism.Nodes[i];
                    var node = temporaryMech.Nodes[i];
                    node.Name = sourceNode.Name;

                    node.Location.Matrix = sourceNode.Location.Matrix;

                    // Links of the clone's current visual model are removed before it is replaced
                    // by a clone of the source's model.
                    node.VisualModel.RemoveLinks();
                    node.VisualModel = sourceNode.VisualModel.CreateClone();

                    if (sourceNode.AxisParameters) node.AxisParameters = new AxisParameters(sourceNode.AxisParameters);

                    // A non-base node whose connection type differs is reconnected to its current
                    // parent with the source type.
                    if (!sourceNode.IsBaseNode() && sourceNode.GetIncomingConnectionType() != node.GetIncomingConnectionType()) node.ConnectToNode(node.GetParent(), sourceNode.GetIncomingConnectionType());

                    // Pads the clone's place list by the count difference; the places are then
                    // paired by index.
                    node.AddNewEmptyConnectionPlaces(sourceNode.ConnectionPlaces.Count - node.ConnectionPlaces.Count);

                    for (var j = 0; j < node.ConnectionPlaces.Count; j++)
                    {
                        var sourcePlace = sourceNode.ConnectionPlaces[j];
                        var place = node.ConnectionPlaces[j];

                        // On the last node, when exactly one side of a pair is empty, the clone
                        // gets a placeholder RotaryConnection (source has a connection) or none
                        // (source is empty), so both sides match before InitFromDonor.
                        if (node.IsLastNode() && place.IsEmpty() != sourcePlace.IsEmpty()) place.Connection = sourcePlace.Connection ? new RotaryConnection(new ConnectionPlace(node), new ConnectionPlace(node)) : null;

                        place.InitFromDonor(sourcePlace);
                        // Source-to-clone place pairs are recorded only for the last node; they
                        // reach the temporary presenter as SourceTempConnectionPlaces.
                        if (sourceNode.IsLastNode()) sourceTempConnPlaces.Add(sourcePlace, place);

                        if (sourcePlace.Connection && place.Connection)
                        {
                            // Movable pairs copy HasEngine; fixed pairs need nothing extra; a type
                            // mismatch is only logged, and InitFromDonor still runs.
                            if (sourcePlace.Connection is MovableConnection && place.Connection is MovableConnection)
                                ((MovableConnection)place.Connection).HasEngine = ((MovableConnection)sourcePlace.Connection).HasEngine;
                            else if (sourcePlace.Connection is FixedConnection && place.Connection is FixedConnection) { }
                            // ok, do nothing
                            else MLogger.Log("Error: Type of Temp and Source connection place in 'MechanismPresenter.CreateClone() ID:1' do not match");

                            place.Connection?.InitFromDonor(sourcePlace.Connection);
                        }
                    }

                    // refresh in for-cycle countdown
                    if (i % 2 == 0) await Task.Yield();
                }

                // Can be create automatically, this code inside this block is just copying of existing paramimters
                if (Mechanism is SwissType2FBMachine stm2fbDonor) ((SwissType2FBMachine)temporaryMech).InitToolsBlocksFromDonor(stm2fbDonor);

                // The base node's world matrix is captured now, and the parent presenter is found
                // through the scene helper from the model's parent mechanism.
                var temporaryMechPres = new TempMechanismPresenter(temporaryMech) { SourceTempConnectionPlaces = sourceTempConnPlaces, 
                    WorldBaseNodeMatrix = Base
                        .NodeGO
                        .transform
                        .localToWorldMatrix, Parent = Context.UI.UIContext.MainScene.Helper.FindMechanismPresenterByMechanism(Mechanism.GetParentMechanism())};

                // Maps each source node GameObject to its new copy so that children can be
                // parented under their parent's copy. This works only if parents come before
                // children in NodePresenters.
                var nodePresentersMap = new Dictionary<GameObject, GameObject>();
                for (var i = 0; i < NodePresenters.Count; i++)
                {
                    var sourceNodePres = NodePresenters[i];
                    // Presenters of cloned nodes are skipped here; InitClonedNodesPresenters
                    // rebuilds them at the end.
                    if (!sourceNodePres.Node.IsClonedNode)
                    {
                        Node clonedNode = null;
                        if (Mechanism is SwissType2FBMachine stm2fbDonor2 && temporaryMech is SwissType2FBMachine stm2fbTemp)
                        {
                            // Swiss-type machines match nodes by node type instead of by index.
                            // For Unknown types the node is compared with each named special node,
                            // and clonedNode stays null if none matches.
                            var stmNd = stm2fbDonor2.GetNodeTypeByNode(sourceNodePres.Node);
                            if (stmNd == SwissTypeMachine.STM_NodeType.Unknown)
                            {
                                {
                                    if(sourceNodePres.Node == stm2fbDonor2.SubSpindle) clonedNode = stm2fbTemp.SubSpindle;
                                    else if(sourceNodePres.Node == stm2fbDonor2.MainSpindle) clonedNode = stm2fbTemp.MainSpindle;
                                    else if (sourceNodePres.Node == stm2fbDonor2.X1DriveBlockNode) clonedNode = stm2fbTemp.X1DriveBlockNode;
                                    else if (sourceNodePres.Node == stm2fbDonor2.X1TurnBlockNode) clonedNode = stm2fbTemp.X1TurnBlockNode;
                                    else if (sourceNodePres.Node == stm2fbDonor2.BTools1BlockNode) clonedNode = stm2fbTemp.BTools1BlockNode;
                                    else if (sourceNodePres.Node == stm2fbDonor2.BTools2BlockNode) clonedNode = stm2fbTemp.BTools2BlockNode;
                                    else if (sourceNodePres.Node == stm2fbDonor2.Y2SocketsBlockNode) clonedNode = stm2fbTemp.Y2SocketsBlockNode;
                                    else if (sourceNodePres.Node == stm2fbDonor2.Z2SocketsBlockNode) clonedNode = stm2fbTemp.Z2SocketsBlockNode;
                                }
                            }
                            else
                                clonedNode = stm2fbTemp.GetNodeByNodeType(stmNd);
                        }
                        else
                            clonedNode = temporaryMech.Nodes[i];
                        
                        // Copies ignored-collision pairs that touch this node into the temporary
                        // presenter, using the same node indices in the clone. A pair is reached
                        // from both of its nodes, and the Find check keeps it from being added
                        // twice.
                        var area = Context.AssemblyContext.Assembly.IgnoreCollisionList.FindAll(col => col.FirstNode == sourceNodePres.Node || col.SecondNode == sourceNodePres.Node); 
                        foreach (var col in area)
                        {
                            var sourceFirstIdx = Mechanism.Nodes.IndexOf(col.FirstNode);
                            var sourceSecondIdx = Mechanism.Nodes.IndexOf(col.SecondNode);
                            if (sourceFirstIdx >= 0 && sourceSecondIdx >= 0 && temporaryMech.Nodes.Count >= sourceFirstIdx && temporaryMech.Nodes.Count >= sourceSecondIdx && temporaryMechPres.IgnoreCollisionList.Find(ignored => ignored.FirstNode == temporaryMech.Nodes[sourceFirstIdx] && ignored.SecondNode == temporaryMech.Nodes[sourceSecondIdx]) == null)
                                temporaryMechPres.IgnoreCollisionList.Add(
                                    new Assembly.Assembly.IgnoredCollision(temporaryMech.Nodes[sourceFirstIdx],
                                        temporaryMech.Nodes[sourceSecondIdx], col.FirstNodeWithChildren, col.SecondNodeWithChildren));
                        }
                        
                        var nodeGO = new GameObject(sourceNodePres.NodeGO.name);
                        // A node whose parent GameObject has no copy in the map stays at the scene
                        // root. The world matrix set next still places it correctly.
                        if (nodePresentersMap.TryGetValue(sourceNodePres.NodeGO.transform.parent.gameObject, out var parent)) nodeGO.transform.parent = parent?.transform;
                        MathUtils.SetTransformFromWorldMatrix(nodeGO.transform, sourceNodePres.NodeGO.transform.localToWorldMatrix);

                        var osdPresenter = sourceNodePres.ImageGO.GetComponent<OSDObjectPresenter>();
                        // The snap-point pivot is detached while the image is instantiated, so the
                        // copy does not include it. It is reattached to the source afterwards.
                        if (osdPresenter.SnapPointsPivot)
                            osdPresenter.SnapPointsPivot.transform.parent = null;
                        // Passing true keeps the world placement when the copy is parented under
                        // the new node object. Init then loads the source node's snap objects and
                        // file name.
                        var image = UnityEngine.Object.Instantiate(sourceNodePres.ImageGO, nodeGO.transform, true);
                        image.GetComponent<OSDObjectPresenter>().Init(sourceNodePres.Node.VisualModel.SnapObjects, sourceNodePres.Node.VisualModel.FileName);
                        image.SetActive(true);
                        if (osdPresenter.SnapPointsPivot)
                            osdPresenter.SnapPointsPivot.transform.parent = osdPresenter.transform;

                        temporaryMechPres.NodePresenters.Add(new NodePresenter(temporaryMechPres, clonedNode, nodeGO, image));
                        
                        nodePresentersMap.Add(sourceNodePres.NodeGO, nodeGO);

                        // refresh in for-cycle countdown
                        if (i % 2 == 0) await Task.Yield();
                    }
                }

                // Composite end effectors get the donor's number of spot-axis clones before
                // InitClonedNodesPresenters runs, which builds presenters from each node's
                // ClonedNodes.
                if (Mechanism is CompositeEndEffector compEffDonor)
                {
                    if (temporaryMech is CompositeEndEffector compEffTemp)
                    {
                        // Clone compEffDonor.SpotAxis.ClonedNodes.Count times NineDPlacer into SpotAxis - copies of functional node
                        compEffTemp.CloneSpotAxis(compEffDonor.SpotAxis.ClonedNodes.Count);
                    }
                }
                
                temporaryMechPres.InitClonedNodesPresenters();

                return temporaryMechPres;
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }

            return null;
        }

        /// <summary>
        /// Applies each node's model alpha and model visibility to its image.
        /// </summary>
        public void EnableVisualProperties()
        {
            foreach (var node in NodePresenters)
            {
                node.SetColorAlphaFromModelToImageGO();
                node.ImageGO.SetActive(node.Node.VisualModel.Visibility);
            }
        }

        /// <summary>
        /// Forces every image to be fully opaque and active without changing the model;
        /// EnableVisualProperties puts the model values back.
        /// </summary>
        public void DisableVisualProperties()
        {
            foreach (var node in NodePresenters)
            {
                node.SetImageColorAlpha(1f);
                node.ImageGO.SetActive(true);
            }
        }

        /// <summary>
        /// Copies the model caption onto the hierarchy object, if one exists.
        /// </summary>
        public void UpdateInfo()
        {
            if (HierarchyGO) HierarchyGO.name = Mechanism.Caption;
        }

        public bool IsContainsGameObject(GameObject nodeGO)
        {
            if (nodeGO == null) return false;
            // Matches on either the node GameObject or its image GameObject.
            return NodePresenters.FindIndex(n => n.NodeGO == nodeGO || n.ImageGO == nodeGO) >= 0;
        }

        public NodePresenter GetNodePresenter(GameObject gameObj)
        {
            if (gameObj == null) return null;
            return NodePresenters.Find(n => n.NodeGO == gameObj || n.ImageGO == gameObj);
        }

        /// <summary>
        /// Matches by node reference; null node gives null.
        /// </summary>
        public NodePresenter GetNodePresenter(Node node)
        {
            if (!node) return null;
            if(NodePresenters == null)
                MLogger.Log("[GetNodePresenter] NodePresenters is null");
            return NodePresenters
                .Find(n => n.Node == node);
        }

        /// <summary>
        /// The new object goes under parentGO if given, else under the base node object, else under
        /// the assembly root when no base presenter exists yet. The image is built asynchronously
        /// from the visual model and the presenter is appended to the end of the list.
        /// </summary>
        public async Task<NodePresenter> AddNewNodePresenter(Node node, GameObject parentGO = null)
        {
            var nodeGO = new GameObject(node.Name);
            nodeGO.transform.parent = parentGO ? parentGO.transform : Base ? Base.NodeGO.transform : UIContext.MainScene.AssemblyRootGO.transform;

            var image = await GraphicGameObjectMaker.CreateOSDObject(node.VisualModel);
            image.transform.parent = nodeGO.transform;

            var nodePres = new NodePresenter(this, node, nodeGO, image);
            NodePresenters.Add(nodePres);
            return nodePres;
        }
    
        /// <summary>
        /// Children of the removed node are reconnected to the base node with their old connection
        /// type, and their objects move under the base object. Outgoing connection places move to
        /// the base node even when no presenter was found. The result is false on every path.
        /// </summary>
        public bool RemoveNodePresenter(Node node, bool removeNodeVisModelLinks = true)
        {
            if (!node) return false;
            var nodePres = GetNodePresenter(node);
            if (nodePres)
            {
                foreach (var child in node.GetChilds())
                {
                    child.ConnectToNode(Mechanism.BaseNode, child.GetIncomingConnectionType());
                    var childPresenter = GetNodePresenter(child);
                    if (childPresenter) childPresenter.NodeGO.transform.parent = Base.NodeGO.transform;
                }

                nodePres.RemoveLinks(removeNodeVisModelLinks);
                NodePresenters.Remove(nodePres);
            }
            foreach (var child in node.GetOutcomingConnectionPlaces())
            {
                child.ChangeOwner(Mechanism.BaseNode);
            }
            
            return false;
        }

        public void RenameNode(Node nd, string newName)
        {
            // Nothing happens when the node is missing, either name is null, or the name is
            // unchanged.
            if (!nd || nd.Name == null || newName == null || nd.Name.Equals(newName)) return;
            nd.Name = newName;
            var ndPres = GetNodePresenter(nd);
            if (ndPres && ndPres.NodeGO) ndPres.NodeGO.name = nd.Name;
        }

        /// <summary>
        /// Searches the place presenters of every node in order and returns the first whose
        /// GameObject matches.
        /// </summary>
        public ConnectionPlacePresenter GetConnectionPlacePresenter(GameObject wanted)
        {
            if (wanted == null) return null;
            foreach (var node in NodePresenters)
            foreach (var place in node.ConnectionPlacePresenters)
                if (place.GameObject == wanted)
                    return place;

            return null;
        }

        /// <summary>
        /// Same node-by-node search as above, matching the model ConnectionPlace by reference.
        /// </summary>
        public ConnectionPlacePresenter GetConnectionPlacePresenter(ConnectionPlace wanted)
        {
            if (wanted == null) return null;
            if (wanted == null) return null;
            foreach (var node in NodePresenters)
            foreach (var place in node.ConnectionPlacePresenters)
                if (place.ConnectionPlace == wanted)
                    return place;

            return null;
        }

        /// <summary>
        /// Stores each image's local position, rotation and scale, relative to its node object, as
        /// the visual model's location matrix.
        /// </summary>
        public void Set_ImagesTransform_FromPresenterToModels()
        {
            foreach (var node in NodePresenters)
                if (node.NodeGO != null && node.ImageGO != null && node.Node.VisualModel != null)
                    node.Node.VisualModel.Location.Matrix = Matrix4x4.TRS(node.ImageGO.transform.localPosition, node.ImageGO.transform.localRotation, node.ImageGO.transform.localScale);
        }

        public void Set_BaseTransform_FromPresenterToModel()
        {
            if (!Base) return;
            // A nested mechanism stores the base's local position (rounded) and rotation, leaving
            // scale unchanged. A top-level one stores the full local-to-world matrix.
            if (Mechanism.GetParentMechanism()) {
                Base.Node.Location.Position = MathUtils.GetRoundedVector3(Base.NodeGO.transform.localPosition);
                Base.Node.Location.Rotation = Base.NodeGO.transform.localRotation; 
            }
            else
                Base.Node.Location.Matrix = Base.NodeGO.transform.localToWorldMatrix;
            // The visual model offset is written only once the model is loaded.
            if (Mechanism.BaseNode.VisualModel && Mechanism.BaseNode.VisualModel.IsLoaded())
            {
                // Nesting from in mechanism does not affect nested objects
                Mechanism.BaseNode.VisualModel.Location.Position = MathUtils.GetRoundedVector3(Base.ImageGO.transform.localPosition);
                Mechanism.BaseNode.VisualModel.Location.Rotation = Base.ImageGO.transform.localRotation;
            }
        }

        /// <summary>
        /// Images are returned in NodePresenters order, one per presenter.
        /// </summary>
        public List<GameObject> GetImages()
        {
            var images = new List<GameObject>();
            foreach (var node in NodePresenters) images.Add(node.ImageGO);

            return images;
        }

        /// <summary>
        /// Unlinks the additional places and all node presenters, clears both lists and drops the
        /// model reference, then destroys the hierarchy object.
        /// </summary>
        public void RemoveLinks()
        {
            try
            {
                foreach (var place in AditionalConnectionPlaces)
                {
                    place.RemoveLinks();
                }
                AditionalConnectionPlaces.Clear();
                
                foreach (var nodePres in NodePresenters)
                    nodePres.RemoveLinks();
                NodePresenters.Clear();
                Mechanism = null;
                
                if (HierarchyGO != null && HierarchyGO.transform.childCount > 0)
                {
                    // Runs backwards because reparenting removes a child from this transform and
                    // shifts later indices. Mechanism-tagged children, and those one level under
                    // connector-tagged children, move to the scene's mechanism root so they
                    // survive the DestroyImmediate below.
                    for (var i = HierarchyGO.transform.childCount - 1; i >= 0; --i)
                    {
                        var child = HierarchyGO.transform.GetChild(i);

                        if (child.CompareTag(PublicConstants.hierarchyMechanism))
                            child.parent = (UIContext.MainScene.HierarhyMechanismsTransform);
                        else if (child.CompareTag(PublicConstants.hierarchyConnector))
                            if (child.childCount > 0)
                                for (var j = child.childCount - 1; j >= 0; --j)
                                {
                                    var chch = child.GetChild(j);
                                    if (chch.CompareTag(PublicConstants.hierarchyMechanism))
                                        chch.parent = (UIContext.MainScene.HierarhyMechanismsTransform);
                                }
                    }
                }

                UnityEngine.Object.DestroyImmediate(HierarchyGO);
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }
        }

        public bool IsVisible()
        {
            // Reads the model flag; the scene state may differ after ShowVisual or HideVisual.
            return Mechanism.IsVisible;
        }

        public void CheckVisibility()
        {
            // Makes the scene match the model's visibility flag.
            if (Mechanism.IsVisible)
                Show();
            else
            {
                Hide();
            }
        }

        public void Show()
        {
            // Activates the images and records visibility in the model; ShowVisual and HideVisual
            // change only the images.
            ShowVisual();

            Mechanism.IsVisible = true;
        }

        public void Hide()
        {
            // Deactivates the images and records the hidden state in the model.
            HideVisual();

            Mechanism.IsVisible = false;
        }

        public void ShowVisual()
        {
            // Presenters without an image are skipped.
            foreach (var node in NodePresenters)
                if (node.ImageGO != null)
                    node.ImageGO.SetActive(true);
        }

        public void HideVisual()
        {
            foreach (var node in NodePresenters)
                if (node.ImageGO != null)
                    node.ImageGO.SetActive(false);
        }

        public void ReloadNodesLocation()
        {
            // Applies each node's model matrix to its object as a local transform; the base is
            // skipped and keeps its current transform.
            foreach (var nodePres in NodePresenters)
                if (nodePres != Base)
                    MathUtils.SetTransformFromLocalMatrix(nodePres.NodeGO.transform, nodePres.Node.Location.Matrix);
        }

        public async Task ReloadVisual()
        {
            // Nodes are handled one after another, each image rebuild awaited before the next
            // starts.
            foreach (var nodePres in NodePresenters) {
                if (nodePres != Base)
                    MathUtils.SetTransformFromLocalMatrix(nodePres.NodeGO.transform, nodePres.Node.Location.Matrix);
                await ReloadNodeVisual(nodePres.Node);
            }
        }

        public async Task ReloadNodeVisual(Node node, bool hideImageAfterReload = false)
        {
            // Nodes not in this mechanism are ignored.
            if (!Mechanism.Nodes.Contains(node)) return;
            var nodePres = GetNodePresenter(node);

            if (nodePres)
            {
                // The old image is deactivated and destroyed at once. The new one is built hidden,
                // handed to the presenter, tinted when its skin color is not the default, placed
                // from the visual model matrix, and shown unless hideImageAfterReload is set.
                nodePres.ImageGO.SetActive(false);
                UnityEngine.Object.DestroyImmediate(nodePres.ImageGO);
                var image = await GraphicGameObjectMaker.CreateOSDObject(node.VisualModel);
                image.SetActive(false);
                nodePres.SetNewImage(image);

                var osdPres = image ? image.GetComponent<OSDObjectPresenter>() : null;
                if (osdPres && node.VisualModel.SkinColor != PublicConstants.OSDDefaultColor)
                    OSDMaterialHelper.SetColorToAllMaterials(osdPres.MeshRenderer, node.VisualModel.SkinColor);

                ReloadNodeVisualModelLocation(node, node.VisualModel.Location.Matrix);

                image.SetActive(!hideImageAfterReload);
            }
        }

        public void ReloadNodeVisualModelLocation(Node node, Matrix4x4 matrix4)
        {
            // Applies only when the visual model is loaded; the matrix is stored in the model
            // first, then applied to the image as its local transform.
            if (!Mechanism.Nodes.Contains(node)) return;
            var nodePres = GetNodePresenter(node);

            if (nodePres && nodePres.Node.VisualModel && nodePres.Node.VisualModel.IsLoaded())
            {
                nodePres.Node.VisualModel.Location.Matrix = matrix4;
                MathUtils.SetTransformFromLocalMatrix(nodePres.ImageGO.transform, nodePres.Node.VisualModel.Location.Matrix);
            }
        }

        public void RemoveClonedNodesPresenters()
        {
            // Destroying the node object also destroys its image child; the presenter is removed
            // from the list without RemoveLinks being called.
            foreach (var node in Mechanism.GetAllClonedNodes())
            {
                var nodeP = GetNodePresenter(node);
                if (nodeP)
                {
                    UnityEngine.Object.DestroyImmediate(nodeP.NodeGO);
                    NodePresenters.Remove(nodeP);
                }
            }
        }

        /// <summary>
        /// This method uses when TemporaryMechanisms was instantiate
        /// </summary>
        public List<NodePresenter> InitClonedNodesPresenters()
        {
            // Returns only the presenters created here; they are also appended to NodePresenters.
            var nodePresenters = new List<NodePresenter>();

            // Loops over a copy because NodePresenters grows inside the loop, and changing a List
            // during its own foreach throws InvalidOperationException.
            var mainNodePresenters = new List<NodePresenter>();
            mainNodePresenters.AddRange(NodePresenters);

            foreach (var nodePres in mainNodePresenters)
            {
                foreach (var clonedNode in nodePres.Node.ClonedNodes)
                {
                    // Copies the source node object, image included, under the base object; the
                    // first imageTag-tagged descendant is taken as the image.
                    var NodeGO = UnityEngine.Object.Instantiate(nodePres.NodeGO, Base.NodeGO.transform);
                    var imageGOs = NodeGO.gameObject.FindObjectsByTag(PublicConstants.imageTag);
                    var ImageGO = imageGOs.Count > 0 ? imageGOs[0] : null;

                    if (ImageGO)
                    {
                        var osdPresenter = ImageGO.GetComponent<OSDObjectPresenter>();
                        if (osdPresenter)
                        {
                            // The copied OSD presenter's first child is destroyed before Init
                            // reloads snap objects and the file name from the cloned node.
                            if (osdPresenter.transform.childCount > 0) UnityEngine.Object.DestroyImmediate(osdPresenter.transform.GetChild(0).gameObject);
                            osdPresenter.Init(clonedNode.VisualModel.SnapObjects, clonedNode.VisualModel.FileName);
                        }
                    }

                    // Node and image are then placed from the cloned node's own location and its
                    // visual model location.
                    MathUtils.SetTransformFromLocalMatrix(NodeGO.transform, clonedNode.Location);
                    MathUtils.SetTransformFromLocalMatrix(ImageGO.transform, clonedNode.VisualModel.Location);

                    var nodePresClone = new NodePresenter(this, clonedNode, NodeGO, ImageGO);
                    NodePresenters.Add(nodePresClone);
                    nodePresenters.Add(nodePresClone);
                }
            }

            return nodePresenters;
        }

        public void CompensateClonedNodes(Matrix4x4 oldMatrix, Matrix4x4 newMatrix)
        {
            // Pre-multiplying by newMatrix * oldMatrix⁻¹ moves each node from the old frame to the
            // new one. Example with pure translations: old (1,0,0) and new (3,0,0) give a +2
            // shift, so a node at (5,0,0) ends at (7,0,0).
            var compensationMatrix = newMatrix * oldMatrix.inverse;
            // Index 0 is taken as the base and left alone. Each other node gets its object
            // transform updated and its home position in the kinematic solver reset.
            for (var i = 1; i < NodePresenters.Count; i++)
            {
                var presenter = NodePresenters[i];
                presenter.Node.Location.Matrix = compensationMatrix * presenter.Node.Location.Matrix;
                MathUtils.SetTransformFromLocalMatrix(presenter.NodeGO.transform, presenter.Node.Location);

                MechanismPresenterKinematicSolver.SetNodeHomePosition(presenter);
            }
        }

        /// <summary>
        /// A plain reference null check, so callers can write if (presenter) as they do with Unity
        /// objects.
        /// </summary>
        public static implicit operator bool(MechanismPresenter exists)
        {
            return exists != null;
        }
    }
}
