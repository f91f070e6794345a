/*
 * Builds one row of a node collision matrix. InitHeader adds captions with the short names of the
 * non-cloned nodes. Init creates one JointsCollision cell for each non-cloned node, pairing this
 * row's node with that node. The cell for the node itself is NotAllowed, and cells for list
 * neighbours or for pairs the assembly already reports start as ignored. Clicking a cell toggles
 * its ignored flag and passes it to the synchronise delegate. Trigger enter and exit events from
 * this node's OSDObjectPresenter set a cell to Collision or NotCollision, then recolour the cell
 * and possibly the node.
 */
using System;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model.Assembly;
using Unity.VectorGraphics;
using System.Collections.Generic;
using System.IO.Compression;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Assets.Scripts.Model.Presenters;
using UnityEngine.UI;
using Assets.Scripts.Controller.Context.Localization;

public class NodeCollisionField : MonoBehaviour
{
    public TMP_Text CaptionLabel;
    public SVGImage CollisionImage;
    public GameObject CollisionImageList;
    public GameObject CaptionPrefab;

    /// <summary>
    /// NotAllowed marks the diagonal cell where a node meets itself. That cell is drawn grey and
    /// gets no click listener.
    /// </summary>
    public enum CollisionStatus
    {
        NotAllowed,
        NotCollision,
        Collision
    }

    /// <summary>
    /// Holds one entry per non-cloned node passed to Init, in list order. FindJointCollision and
    /// both FindNodePresenter overloads search it by SecondJoint.
    /// </summary>
    public List<JointsCollision> jointsCollisionList = new List<JointsCollision>();

    public NodePresenter nodePresenter;
    public delegate void SyncronizeCollisionDelegate(JointsCollision jointsCollision);
    public delegate bool IsJointInAnotherCollisionDelegate(JointsCollision jointsCollision);

    private IsJointInAnotherCollisionDelegate isJointInAnotherCollisionDelegate;

    /// <summary>
    /// Captions are created straight away, but each tooltip text is set only after its localization
    /// await finishes.
    /// </summary>
    public async void InitHeader(List<NodePresenter> nodePresenterList)
    {
        CaptionLabel.text = "";

        foreach (NodePresenter n in nodePresenterList)
        {
            if (!n.Node.IsClonedNode)
            {
                var captionNodeName = Instantiate<GameObject>(CaptionPrefab, CollisionImageList.transform).GetComponentInChildren<TextMeshProUGUI>();

                if (captionNodeName != null)
                {
                    captionNodeName.text = n.Node.GetShortName();
                    captionNodeName.color = new Color(0, 0, 0, 1);
                    captionNodeName.fontSize = 9.75f;
                    captionNodeName.fontStyle = TMPro.FontStyles.Normal;
                    captionNodeName.alignment = TMPro.TextAlignmentOptions.Center;
                    UITooltip captionToolTip = captionNodeName.gameObject.AddComponent<UITooltip>();
                    var value = await Localization.GetLocalizedStringByValue(n.Node.Name);
                    captionToolTip.Text = value;

                }
            }
        }
    }

    /// <summary>
    /// This method is async void. When this node's caption has a tooltip, everything after the
    /// localization await runs in a continuation: storing nodePresenter, building cells and hooking
    /// triggers. Callers cannot assume the row is ready when the call returns.
    /// </summary>
    public async void Init(NodePresenter nodePresenter, List<NodePresenter> nodePresenterList, SyncronizeCollisionDelegate syncronizeCollisionMatrixDelegate, IsJointInAnotherCollisionDelegate isJointInAnotherCollisionDelegate)
    {
        CaptionLabel.text = nodePresenter.Node.GetShortName();
        UITooltip captionToolTip = CaptionLabel.GetComponent<UITooltip>();

        if (captionToolTip)
        {
            var value  = await  Localization.GetLocalizedStringByValue(nodePresenter.Node.Name);
            captionToolTip.Text = value;
        }

        this.nodePresenter = nodePresenter;
        this.isJointInAnotherCollisionDelegate = isJointInAnotherCollisionDelegate;

        foreach (NodePresenter nP in nodePresenterList)
        {
            if (!nP.Node.IsClonedNode)
            {
                JointsCollision jointsCollision = new JointsCollision();
                jointsCollision.FirstJoint = nodePresenter;
                jointsCollision.SecondJoint = nP;
                jointsCollision.IsIgnored = false;
                jointsCollision.CollisionStatus = CollisionStatus.NotCollision;

                // Every cell stores this row's node colour as it was at Init. Clearing a collision
                // restores the node to that colour.
                jointsCollision.InitColor = nodePresenter.ImageGO.GetComponent<Renderer>().material.color;


                var collisionMatrixImage = Instantiate<SVGImage>(CollisionImage, CollisionImageList.transform);
                var collisionMatrixImageComponent = collisionMatrixImage.GetComponent<SVGImage>();

                if (collisionMatrixImageComponent)
                {
                    jointsCollision.CollisionImage = collisionMatrixImageComponent;

                    if (nodePresenter == nP)
                    {
                        jointsCollision.CollisionStatus = CollisionStatus.NotAllowed;
                    }
                    else
                    {
                        // Adjacency is judged by position in the list. For example, a row node at
                        // index 3 starts with its cells for indices 2 and 4 marked as ignored.
                        int firstNodeIndex = nodePresenterList.IndexOf(nodePresenter);
                        int secondNodeIndex = nodePresenterList.IndexOf(nP);

                        if (secondNodeIndex == firstNodeIndex + 1 || secondNodeIndex == firstNodeIndex - 1)
                        {
                            jointsCollision.IsIgnored = true;
                        }
                        else
                        {
                            if (AssemblyContext.Assembly.IsCollisionExistInAssembly(jointsCollision.FirstJoint.Node, jointsCollision.SecondJoint.Node))
                            {
                                jointsCollision.IsIgnored = true;
                            }
                            else
                            {
                                jointsCollision.IsIgnored = false;
                            }
                        }

                        // Needs an EventTrigger on the cell prefab. The new flag is synchronised
                        // before the cell and the node are recoloured, so the other-collision
                        // delegate sees the updated state.
                        collisionMatrixImageComponent.GetComponent<EventTrigger>().AddListener(EventTriggerType.PointerClick, (PointerEventData a) =>
                        {
                            jointsCollision.IsIgnored = !jointsCollision.IsIgnored;
                            syncronizeCollisionMatrixDelegate.Invoke(jointsCollision);
                            jointsCollision.UpdateCollisionMatrixImage();
                            jointsCollision.UpdateFirstJointColor(isJointInAnotherCollisionDelegate.Invoke(jointsCollision));
                        });

                    }

                    // Every cell that has an image gets its first colour here, including the
                    // diagonal cell.
                    jointsCollision.UpdateCollisionMatrixImage();
                }

                jointsCollisionList.Add(jointsCollision);
            }
        }

        // These trigger events come from this row's node object only. The handlers still check the
        // source and then map the other collider to a column.
        OSDObjectPresenter osdObject = nodePresenter.ImageGO.GetComponent<OSDObjectPresenter>();

        if (osdObject)
        {
            osdObject.onTriggerEnter.AddListener(OnTriggerEnterMethod);
            osdObject.onTriggerExit.AddListener(OnTriggerExitMethod);
        }
    }

    /// <summary>
    /// Uses the same index-adjacency rule as Init, but over the owner's NodePresenters list.
    /// Indices 5 and 6 are neighbours; 5 and 7 are not.
    /// </summary>
    private bool IsNeighbourNodes(NodePresenter firstNode, NodePresenter secondNode)
    {
        var list = firstNode.Owner.NodePresenters;
        var firstNodeIndex = list.IndexOf(firstNode);
        var secondNodeIndex = list.IndexOf(secondNode);
        if (secondNodeIndex == firstNodeIndex + 1 || secondNodeIndex == firstNodeIndex - 1)
        {
            return true;
        }

        return false;
    }

    private void OnTriggerEnterMethod(GameObject go, Collider other)
    {
        // This row's own node appears in the list as the SecondJoint of the diagonal cell, so the
        // check passes only for events raised by that node.
        if (FindNodePresenter(go) != nodePresenter)
        {
            return;
        }

        // The other collider is matched to a node by its MeshCollider. Colliders that belong to no
        // listed node are ignored.
        var firstNodePresenter = FindNodePresenter(other);

        if (firstNodePresenter)
        {
            var jointCollision = FindJointCollision(firstNodePresenter);
            if (jointCollision != null)
            {
                // The status is set even when the cell is ignored. The ignore colour still wins in
                // UpdateCollisionMatrixImage, and the node keeps InitColor.
                jointCollision.CollisionStatus = CollisionStatus.Collision;

                jointCollision.UpdateFirstJointColor(isJointInAnotherCollisionDelegate.Invoke(jointCollision));
                jointCollision.UpdateCollisionMatrixImage();
            }
        }
    }

    private void OnTriggerExitMethod(GameObject go, Collider other)
    {
        if (FindNodePresenter(go) != nodePresenter)
        {
            return;
        }

        var firstNodePresenter = FindNodePresenter(other);
        if (firstNodePresenter)
        {
            var jointCollision = FindJointCollision(firstNodePresenter);
            if (jointCollision != null)
            {
                jointCollision.CollisionStatus = CollisionStatus.NotCollision;

                jointCollision.UpdateFirstJointColor(isJointInAnotherCollisionDelegate.Invoke(jointCollision));
                jointCollision.UpdateCollisionMatrixImage();
            }
        }
    }

    /// <summary>
    /// Returns the first cell whose column node matches, or null if there is none.
    /// </summary>
    private JointsCollision FindJointCollision(NodePresenter nodePresenter)
    {
        foreach (var item in jointsCollisionList)
        {
            if (item.SecondJoint == nodePresenter)
            {
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// Compares the GameObject against the one holding each column node's OSDObjectPresenter, and
    /// returns that column node.
    /// </summary>
    private NodePresenter FindNodePresenter(GameObject go)
    {
        foreach (var item in jointsCollisionList)
        {
            var osdObject = item.SecondJoint.ImageGO.GetComponent<OSDObjectPresenter>();
            if (go == osdObject.gameObject)
            {
                return item.SecondJoint;
            }
        }

        return null;
    }

    private NodePresenter FindNodePresenter(Collider collider)
    {
        foreach (var item in jointsCollisionList)
        {
            var osdObject = item.SecondJoint.ImageGO.GetComponent<OSDObjectPresenter>();

            if (osdObject)
            {
                var collider1 = osdObject.GetComponent<MeshCollider>();
                if (collider1 && collider1 == collider)
                {
                    return item.SecondJoint;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// One matrix cell. FirstJoint is the row's node and SecondJoint is the column's node.
    /// IsIgnored is the user-togglable flag, and CollisionStatus is driven by trigger events.
    /// </summary>
    public class JointsCollision
    {
        public bool IsIgnored { get; set; }

        public CollisionStatus CollisionStatus { get; set; }

        public NodePresenter FirstJoint { get; set; }
        public NodePresenter SecondJoint { get; set; }
        public SVGImage CollisionImage { get; set; }
        public Color InitColor { get; set; }

        Color undefinedColor = new Color(0.639215708f, 0.639215708f, 0.639215708f, 1);
        Color ignoreColor = new Color(0.8862745f, 0.8862745f, 0.8862745f, 1);
        Color notCollisionColor = new Color(0, 0.827451f, 0.827451f, 1);
        Color collisionColor = new Color(0.8862745f, 0, 0, 1);

        /// <summary>
        /// Colour order is: NotAllowed is dark grey, then any ignored cell is light grey, then
        /// Collision is red and NotCollision is cyan.
        /// </summary>
        public void UpdateCollisionMatrixImage()
        {
            if (CollisionStatus == CollisionStatus.NotAllowed)
            {
                CollisionImage.color = undefinedColor;
            }
            else
            {
                if (IsIgnored == false)
                {
                    if (CollisionStatus == CollisionStatus.Collision)
                    {
                        CollisionImage.color = collisionColor;
                    }
                    else if (CollisionStatus == CollisionStatus.NotCollision)
                    {
                        CollisionImage.color = notCollisionColor;
                    }
                }
                else
                {
                    CollisionImage.color = ignoreColor;
                }
            }
        }

        /// <summary>
        /// If the caller's delegate reports true, the node's material is left unchanged. Otherwise
        /// the node turns red only for a non-ignored Collision and returns to InitColor in every
        /// other case. Nothing happens if the node has no Renderer.
        /// </summary>
        public void UpdateFirstJointColor(bool anotherCollisionExist)
        {
            if (anotherCollisionExist)
            {
                return;
            }

            var firstNodeRenderer = FirstJoint.ImageGO.GetComponent<Renderer>();

            if (firstNodeRenderer != null)
            {
                if (IsIgnored)
                {
                    firstNodeRenderer.material.color = InitColor;
                }
                else
                {
                    if (CollisionStatus == CollisionStatus.Collision)
                    {
                        firstNodeRenderer.material.color = Color.red;
                    }
                    else if (CollisionStatus == CollisionStatus.NotCollision || CollisionStatus == CollisionStatus.NotAllowed)
                    {
                        firstNodeRenderer.material.color = InitColor;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for the transposed cell. For example, row A, column B mirrors row B, column
        /// A, but not row A, column C.
        /// </summary>
        public bool IsMirrorCollision(JointsCollision anotherCollision)
        {
            if (FirstJoint == anotherCollision.SecondJoint && SecondJoint == anotherCollision.FirstJoint)
            {
                return true;
            }

            return false;
        }
    }
}
