/*
 * A MechanismPresenter for a temporary mechanism that adds a map between connection places, a
 * world-space matrix for the base node, a parent presenter and a list of ignored collisions. Its
 * RemoveLinks runs the base cleanup and then clears these extra members.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Builder;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Connectors;
using Assets.Scripts.Model.Mechanisms;
using UnityEngine;

namespace Assets.Scripts.Model.Presenters
{
    public class TempMechanismPresenter : MechanismPresenter
    {
        public Dictionary<ConnectionPlace, ConnectionPlace> SourceTempConnectionPlaces = new Dictionary<ConnectionPlace, ConnectionPlace>();

        public Matrix4x4 WorldBaseNodeMatrix { get; set; } = Matrix4x4.identity;

        public TempMechanismPresenter(Mechanism mechanism) : base(mechanism)
        {
        }

        public TempMechanismPresenter(Mechanism mechanism, Transform hierarhyMechanismsTranform) : base(mechanism, hierarhyMechanismsTranform)
        {
        }

        public MechanismPresenter Parent { get; set; }

        /// <summary>
        /// Помечает плэйсмент как None в ключе TempConnectionPlaces.
        /// Этот плейсмент нельзя использовать в сборке, по сути - он отключен.
        /// </summary>
        /// <param name="connectionPlace"></param>
        public void SetConnectionPlaceIsRemovedFlag(ConnectionPlace connectionPlace) {
            // Finds the first key whose value is the given place and sets that value to null. The
            // key stays in the map, and nothing changes if no value matches.
            ConnectionPlace key = null;
            foreach (var pair in SourceTempConnectionPlaces.Keys)
            {
                if (SourceTempConnectionPlaces[pair] == connectionPlace)
                {
                    key = pair;
                    break;
                }
            }
            if (key)
                SourceTempConnectionPlaces[key] = null;
        }

        /// <summary>
        /// Declared with new, so a call through a MechanismPresenter reference runs only the base
        /// RemoveLinks and leaves these members as they are.
        /// </summary>
        public new void RemoveLinks() {
            try {
                base.RemoveLinks();
                SourceTempConnectionPlaces.Clear();
                IgnoreCollisionList.Clear();
                Parent = null;
            }
            catch (Exception e) {
                MLogger.Error(e);
            }
        }

        public List<Assembly.Assembly.IgnoredCollision> IgnoreCollisionList = new List<Assembly.Assembly.IgnoredCollision>();
    }
}
