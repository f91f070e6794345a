/*
 * Shows one ignored-collision pair as a row with both owners' captions and both joint captions. A
 * remove click is relayed through OnRemoveItemClick. Joint captions are built asynchronously: a
 * node flagged with children lists itself and every later node of its owner.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Assets.Scripts.Helper.Data;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Mechanisms;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Assets.Scripts.Controller.Context.Localization.Localization;

public class IgnoredCollisionField : MonoBehaviour
{
    public TMP_Text FirstJointMechanism;
    public TMP_Text SecondJointMechanism;
    public TMP_Text FirstJoint;
    public TMP_Text SecondJoint;

    public Button BtnRemove;

    public Assembly.IgnoredCollision ignoredCollision;

    public event UnityAction OnRemoveItemClick;

    public void Init(Assembly.IgnoredCollision ignoredCollision)
    {
        this.ignoredCollision = ignoredCollision;
        UpdateCollisionField();

        // The button only raises the event, and subscribers perform the removal.
        BtnRemove.onClick.AddListener(() =>
        {
            OnRemoveItemClick?.Invoke();
        });
    }

    /// <summary>
    /// The joint texts are filled only after each awaited caption completes.
    /// </summary>
    private async void UpdateCollisionField()
    {
        if (ignoredCollision == null)
            return;

        FirstJointMechanism.text = ignoredCollision.FirstNode.Owner.Caption;
        SecondJointMechanism.text = ignoredCollision.SecondNode.Owner.Caption;

        FirstJoint.text = await GetIgnoredCollisionNodeCaption(ignoredCollision.FirstNode, ignoredCollision.FirstNodeWithChildren);
        SecondJoint.text = await GetIgnoredCollisionNodeCaption(ignoredCollision.SecondNode, ignoredCollision.SecondNodeWithChildren);
    }

    private async Task<string> GetIgnoredCollisionNodeCaption(Node node, bool withChildren)
    {
        string result = "";

        if (withChildren)
        {
            // The base node of a composite end effector with children shows the localized
            // TextAllSpotAxes text instead of a list.
            if (node.Owner is CompositeEndEffector c2 && node == c2.BaseNode)
            {
                return await GetLocalizedString(StringsKeys.Text.TextAllSpotAxes);
            }

            bool isNodesEnd = false;

            // For SwissType2FBMachine, the additional nodes are appended after the regular ones
            // and so count as later nodes.
            Mechanism parent = node.Owner;
            var checkedNodes = new List<Node>();
            checkedNodes.AddRange(parent.Nodes);
            if (parent is SwissType2FBMachine s2Machine)
                checkedNodes.AddRange(s2Machine.GetAdditionalNodes());

            // With nodes A, B, C, D and node B, the result is "B, C, D" in short names. A node not
            // in the list yields an empty string.
            foreach (var curNode in checkedNodes)
            {
                if (curNode == node)
                {
                    isNodesEnd = true;
                }

                if (isNodesEnd)
                {
                    if (result.Length > 0)
                        result += ", ";
                    result += curNode.GetShortName();
                }
            }
        }
        else
        {
            result =  node.GetShortName();
        }

        return result;
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
