/*
 * Binds a connection place from the model to its scene objects: the transform it positions, an
 * optional visual marker and, for outgoing connectors, a named entry in the owner's hierarchy
 * tree. The constructor stores the links and builds the hierarchy entry only when
 * isOutcomingConnector is set. Reload then re-syncs the transform and that entry's name from the
 * model. IsConnectionBusy pushes the busy state to the visual, and RemoveLinks tears everything
 * down, after which Owner and ConnectionPlace are null.
 */
using System;
using Assets.Scripts.Common;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Builder;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Model.Connectors;
using UnityEngine;

namespace Assets.Scripts.Model.Presenters
{
    public class ConnectionPlacePresenter
    {
        public NodePresenter Owner { get; private set; }

        public ConnectionPlace ConnectionPlace { get; set; }

        public GameObject GameObject { get; set; }

        public ConnectionPlacement VisualObject { get; set; }

        public bool IsDynamicallyCreated { get; set; }

        public GameObject HierarchyGO;
        
        public bool IsEnabledConnectionPlaceObjCS { get; set; } = true;
        
        private bool isConnectionBusy;

        public bool IsConnectionBusy
        {
            get => isConnectionBusy;
            set
            {
                // Unity's bool check on VisualObject is false when no visual was given or it has
                // been destroyed; the backing flag below is still stored in that case.
                if (VisualObject)
                {
                    VisualObject.ChangeBusyFlag(value);

                    if (VisualObject.Images.Length > 0)
                    {
                        // The busy state takes the higher render queue value, so the first image
                        // draws after idle ones; the value is set on the shared material, not on a
                        // per-renderer copy.
                        VisualObject.Images[0].GetComponent<MeshRenderer>().sharedMaterial.renderQueue = value ? 3004 : 3003;
                    }
                }

                isConnectionBusy = value;
            }
        }

        public ConnectionPlacePresenter(NodePresenter owner, ConnectionPlace connectionPlace, GameObject gameObject, bool isOutcomingConnector = false, 
            ConnectionPlacement connectionPlaceObjCS = null, bool isDynamicallyCreated = false)
        {
            Owner = owner;
            ConnectionPlace = connectionPlace;
            GameObject = gameObject;
            VisualObject = connectionPlaceObjCS;
            IsDynamicallyCreated = isDynamicallyCreated;
            
            // Owner and ConnectionPlace are assigned above because InitHierarchyGO reads the
            // caption and the owner's owner hierarchy object.
            if(isOutcomingConnector)
                InitHierarchyGO();
        }

        public void Reload()
        {
            MathUtils.SetTransformFromLocalMatrix(GameObject.transform, ConnectionPlace.Location.Matrix, true);

            if (HierarchyGO)
            {
                HierarchyGO.name = ConnectionPlace.Caption;
            }
        }

        public void InitHierarchyGO()
        {
            HierarchyGO = new GameObject(ConnectionPlace.Caption)
            {
                tag = PublicConstants.hierarchyConnector
            };
            HierarchyGO.transform.parent = Owner.Owner.HierarchyGO.transform;
        }

        public void RemoveLinks()
        {
            try
            {
                // Model links are cleared before the references are dropped and the scene objects
                // destroyed; any exception is logged rather than thrown.
                ConnectionPlace?.RemoveLinks();
            
                Owner = null;
                ConnectionPlace = null;
                UnityEngine.Object.Destroy(GameObject);
                UnityEngine.Object.Destroy(VisualObject);
                UnityEngine.Object.Destroy(HierarchyGO);
            }
            catch(Exception e)
            {
                MLogger.Error(e);
            }
        }

        public static implicit operator bool(ConnectionPlacePresenter exists)
        {
            return exists != null;
        }
        
        public ConnectionPlacement InitVisualObject(Transform parent, bool isBaseConnection)
        {
            return VisualObject = MechanismPresenterBuilder.CreateConnectionPlaceVisualObject(parent, isBaseConnection);
        }
    }
    
}
