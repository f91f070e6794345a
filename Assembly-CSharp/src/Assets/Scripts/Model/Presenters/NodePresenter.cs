/*
 * Links one model Node with its scene GameObject, its image GameObject and presenters for its
 * connection places, inside an owning MechanismPresenter. Transparency changes flow from here into
 * the node's visual model, into the image's OSDObjectPresenter and, recursively, into the
 * presenters of cloned nodes found through the owner. New connection places are created in the
 * Node first and then given a child GameObject and a presenter. RemoveLinks tears all of this
 * down.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Builder;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Extensions;
using Assets.Scripts.Model.Connectors;
using UnityEngine;

namespace Assets.Scripts.Model.Presenters
{
    public class NodePresenter
    {
        public Node Node { get; set; }

        public GameObject NodeGO { get; set; }
        public GameObject ImageGO { get; set; }

        public MechanismPresenter Owner { get; private set; }

        public List<ConnectionPlacePresenter> ConnectionPlacePresenters { get; set; } = new List<ConnectionPlacePresenter>();


        public NodePresenter(MechanismPresenter owner, Node node, GameObject nodeGameObject, GameObject imageGameObject) {
            Owner = owner;
            Node = node;
            NodeGO = nodeGameObject;
            ImageGO = imageGameObject;
        }

        /// <summary>
        /// Parents with worldPositionStays false, so the image keeps its local pose relative to
        /// NodeGO; the previous ImageGO is left as it is.
        /// </summary>
        public void SetNewImage(GameObject imageGO) {
            ImageGO = imageGO;
            imageGO.transform.SetParent(NodeGO.transform, false);
        }

        /// <summary>
        /// Transparence is the inverse of alpha, so a stored 0.3 gives alpha 0.7.
        /// </summary>
        public void SetColorAlphaFromModelToImageGO() {
            SetImageColorAlpha(1f - Node.VisualModel.Transparence);
        }

        /// <summary>
        /// Stores 1 − alpha in the model, updates the image, then repeats the call on each cloned
        /// node's presenter, which in turn reaches that clone's own clones. Example: alpha 0.25
        /// stores Transparence 0.75.
        /// </summary>
        public void ChangeImageColorAlphaValue(float alpha) {
            if (Node.VisualModel)
                Node.VisualModel.Transparence = 1f - alpha;
            SetImageColorAlpha(alpha);
            foreach (var clonedNode in Node.ClonedNodes) {
                var nodePresenter = Owner.GetNodePresenter(clonedNode);
                if (nodePresenter)
                    nodePresenter.ChangeImageColorAlphaValue(alpha);
            }
        }

        public void SetImageColorAlpha(float alpha) {
            // If there is no image, or the image has no OSDObjectPresenter, nothing changes.
            if (!ImageGO)
                return;
            var osdPresenter = ImageGO.GetComponent<OSDObjectPresenter>();
            if (osdPresenter)
                osdPresenter.ChangeColorAlphaValue(alpha);
        }

        public List<ConnectionPlacePresenter> AddNewEmptyConnectionPlaces(int count, bool initHierarchyGO = true) {
            var presenters = new List<ConnectionPlacePresenter>();
            // A zero or negative count returns an empty list; otherwise every place is created
            // with an empty name.
            if (count <= 0)
                return presenters;
            for (var i = 0; i < count; i++) {
                presenters.Add(AddNewEmptyConnectionPlace("", initHierarchyGO));
            }
            return presenters;
        }

        /// <summary>
        /// The model place is created first, so its caption, position and rotation can set the
        /// child GameObject's name and local pose under NodeGO. The last-node flag passed to the
        /// presenter is Node.IsLastNode() only when initHierarchyGO is true, and false otherwise.
        /// </summary>
        public ConnectionPlacePresenter AddNewEmptyConnectionPlace(string name = "", bool initHierarchyGO = true) {
            var place = Node.AddNewEmptyConnectionPlace(name);
            var placeGo = new GameObject(place.Caption);
            placeGo.transform.parent = NodeGO.transform;
            placeGo.transform.localPosition = place.Location.Position;
            placeGo.transform.localRotation = place.Location.Rotation;
            //Добавляем визуализацию плейсменов
            ConnectionPlacement placeVisObject = MechanismPresenterBuilder.CreateConnectionPlaceVisualObject(placeGo.transform, false);
            var presenter = new ConnectionPlacePresenter(this, place, placeGo, initHierarchyGO ? Node.IsLastNode() : false, placeVisObject, true);
            ConnectionPlacePresenters.Add(presenter);
            return presenter;
        }

        /// <summary>
        /// Получить плэйсмент узла, в который этот узел подключен
        /// </summary>
        public ConnectionPlacePresenter GetIncomingConnectionPlacePresenter() {
            // Returns null when the node has no incoming place or no presenter here wraps it;
            // places are matched with == on ConnectionPlace.
            var place = Node.GetIncomingConnectionPlace(true);
            if (place)
                foreach (var presenter in ConnectionPlacePresenters) {
                    if (presenter.ConnectionPlace == place)
                        return presenter;
                }
            return null;
        }

        /// <summary>
        /// Получить плейсмент этого узла, к которым подключены дочерние
        /// </summary>
        public List <ConnectionPlacePresenter> GetOutcomingConnectionPlacePresenters() {
            // Collects every presenter that wraps each outgoing place, so the result follows the
            // node's place order.
            var places = Node.GetOutcomingConnectionPlaces(false);
            var presenters = new List<ConnectionPlacePresenter>();
            foreach (var place in places) {
                foreach (var presenter in ConnectionPlacePresenters) {
                    if (presenter.ConnectionPlace == place)
                        presenters.Add(presenter);
                }
            }
            return presenters;
        }

        public bool ConnectToNode(NodePresenter nodePres, Node.ConnectionType connectionType = Node.ConnectionType.Unset) {
            // Uses the implicit bool operator below, so a null presenter returns false.
            if (!nodePres)
                return false;
            if (NodeGO && nodePres.NodeGO)
            {
                // Setting transform.parent keeps the node's world position while moving it under
                // the target node.
                NodeGO.transform.parent = nodePres.NodeGO.transform;
                
            }
            // Unset is replaced by the node's current incoming connection type.
            return Node.ConnectToNode(nodePres.Node, connectionType == Node.ConnectionType.Unset ? Node.GetIncomingConnectionType() : connectionType);
        }

        /// <summary>
        /// Releases the visual model links (unless removeNodeVisModelLinks is false), the
        /// connection place presenters and the image presenter before clearing the references.
        /// Destroy removes the GameObjects at the end of the frame, and any exception is logged
        /// rather than thrown.
        /// </summary>
        public void RemoveLinks(bool removeNodeVisModelLinks = true)
        {
            try
            {
                if(removeNodeVisModelLinks)
                    Node.VisualModel?.RemoveLinks();
                foreach (var connectionPlacePresenter in ConnectionPlacePresenters)
                {
                    connectionPlacePresenter?.RemoveLinks();
                }

                ConnectionPlacePresenters.Clear();
                if (ImageGO)
                    ImageGO.GetComponent<OSDObjectPresenter>()?.RemoveLinks();

                this.Node = null;
                this.Owner = null;
                UnityEngine.Object.Destroy(NodeGO);
                UnityEngine.Object.Destroy(ImageGO);
            }
            catch (Exception e)
            {
                MLogger.Error(e);
            }
        }

        /// <summary>
        /// Lets callers write if (presenter) as a null check.
        /// </summary>
        public static implicit operator bool(NodePresenter exists)
        {
            return exists != null;
        }
    }
}
