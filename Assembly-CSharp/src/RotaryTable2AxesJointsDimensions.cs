/*
 * Extends the one-axis rotary-table dimensioning with a second table joint. It creates four solid
 * lines and an editable Z dimension line between the two table joints, and makes TableNode2 the
 * final node for the workpiece dimension. Update compares the tracked joint positions with the
 * Last* positions stored by the redraw methods and redraws everything on any move. Drawing is
 * skipped until Start sets Initialized.
 */
using UnityEngine;
using UnityEngine.Events;
using static Assets.Scripts.Common.Utils.MathUtils;

public class RotaryTable2AxesJointsDimensions : RotaryTable1AxisJointsDimensions
{
    public GameObject TableNode2;

    private Vector3 LastTableNode2_Pos;
    private GameObject MainSolidLineTableNode1ZDown;
    private GameObject MainSolidLineTableNode1ZUp;
    private GameObject MainSolidLineTableNode2ZLeft;
    private GameObject MainSolidLineTableNode2ZRight;
    private GameObject DimLineTableNode1_TableNode2_Z;

    /// <summary>
    /// Index 0 is the base, 1 the first table node and 2 the second; other indices are ignored, and
    /// none assigns WorkpieceNode here.
    /// </summary>
    public override void AssignJoint(GameObject joint, int idx)
    {
        switch (idx)
        {
            case 0:
                {
                    BaseNode = joint;
                }
                break;
            case 1:
                {
                    TableNode1 = joint;
                }
                break;
            case 2:
                {
                    TableNode2 = joint;
                }
                break;
            default:
                break;
        }
    }

    private new void Start()
    {
        base.Start();

        // From here on the final-node dimension measures from TableNode2 instead of TableNode1.
        FinalTableNode = TableNode2;

        MainSolidLineTableNode1ZDown = Instantiate(SolidLinePrefab, transform);
        MainSolidLineTableNode1ZUp = Instantiate(SolidLinePrefab, transform);
        MainSolidLineTableNode2ZLeft = Instantiate(SolidLinePrefab, transform);
        MainSolidLineTableNode2ZRight = Instantiate(SolidLinePrefab, transform);
        DimLineTableNode1_TableNode2_Z = Instantiate(DimensionLinePrefab, transform);

        SetNames();
        // The edited caption value is passed to ChangeDistanceSecondJoint with both table nodes
        // along SnapAxis.Z.
        DimLineTableNode1_TableNode2_Z.GetComponent<DimensionLine>().OnCaptionEdited += (float value) =>
        {
            ChangeDistanceSecondJoint(TableNode1, TableNode2, value, SnapAxis.Z);
        };

        Initialized = true;
    }

    // Update is called once per frame
    private new void Update()
    {
        // Each joint check is guarded by a null test; a move of any tracked joint triggers a full
        // redraw.
        if ((BaseNode != null && BaseNode.transform.position != LastBaseNode_Pos)
            || (TableNode1 != null && TableNode1.transform.position != LastTableNode1_Pos)
            || (TableNode1 != null && TableNode1.transform.position != LastTableNode1_Pos)
            || (TableNode2 != null && TableNode2.transform.position != LastTableNode2_Pos)
            || (FinalTableNode != null && FinalTableNode.transform.position != LastFinalTableNode_Pos)
            || (WorkpieceNode != null && WorkpieceNode.transform.position != LastWorkpieceNode_Pos))
        {
            RedrawAll();
        }
    }

    private void RedrawAll()
    {
        if (!Initialized)
        {
            return;
        }

        // The two redraw methods below read TableNode1, TableNode2, FinalTableNode and
        // WorkpieceNode without null checks, so all must be assigned once initialization is done.
        RedrawBaseNode_TableNode1();
        RedrawTableNode1_TableNode2();
        RedrawFinalTableNode_WorkpieceNode();
    }

    private void RedrawTableNode1_TableNode2()
    {
        // The leader lines get TableNode2's y plus 200 as their new y, and the dimension line sits
        // DeltaDimensionLine lower. Its value is TableNode2.z minus TableNode1.z, e.g. z 100 and
        // 350 give 250.
        int YPlus = 200;

        Vector3 TableNode1_Pos = TableNode1.transform.position;
        Vector3 TableNode2_Pos = TableNode2.transform.position;

        RedrawSolidLineConnectToJoint(MainSolidLineTableNode1ZUp, V3_YZ_NewY(TableNode1_Pos, TableNode2_Pos.y + YPlus), V3_YZ(TableNode1_Pos), TableNode1_Pos);
        RedrawSolidLineConnectToJoint(MainSolidLineTableNode2ZLeft, V3_YZ_NewY(TableNode2_Pos, TableNode2_Pos.y + YPlus), V3_YZ(TableNode2_Pos), TableNode2_Pos);

        DimLineTableNode1_TableNode2_Z.GetComponent<DimensionLine>()
            .SetNewPositions(V3_YZ_NewY(TableNode1_Pos, TableNode2_Pos.y + YPlus - DeltaDimensionLine),
                             V3_YZ_NewY(TableNode2_Pos, TableNode2_Pos.y + YPlus - DeltaDimensionLine), TableNode2_Pos.z - TableNode1_Pos.z, SnapAxis.Z);

        // Storing both positions keeps Update from redrawing again until a joint moves.
        LastTableNode1_Pos = TableNode1_Pos;
        LastTableNode2_Pos = TableNode2_Pos;
    }

    protected void RedrawFinalTableNode_WorkpieceNode()
    {
        // Here the 200 offset works on z: it is applied before the workpiece's z, with the
        // dimension line shifted by DeltaDimensionLine. The shown value is the workpiece's y minus
        // the final table node's y.
        int YPlus = 200;

        Vector3 FinalTableNode_Pos = FinalTableNode.transform.position;
        Vector3 WorkpieceNode_Pos = WorkpieceNode.transform.position;
        float WorkpieceNode_Z = WorkpieceNode_Pos.z;
        
        RedrawSolidLineConnectToJoint(MainSolidLineTableNode2ZRight, V3_YZ_NewZ(FinalTableNode_Pos, WorkpieceNode_Z - YPlus), V3_YZ(FinalTableNode_Pos), FinalTableNode_Pos);
        RedrawSolidLineConnectToJoint(MainSolidLineWorkpieceNodeZ, V3_YZ_NewZ(WorkpieceNode_Pos, WorkpieceNode_Z - YPlus), V3_YZ(WorkpieceNode_Pos), WorkpieceNode_Pos);

        DimLineLastTableNode_WorkpieceNode_Y.GetComponent<DimensionLine>()
            .SetNewPositions(V3_YZ_NewZ(FinalTableNode_Pos, WorkpieceNode_Z - YPlus + DeltaDimensionLine),
                             V3_YZ_NewZ(WorkpieceNode_Pos, WorkpieceNode_Z - YPlus + DeltaDimensionLine), WorkpieceNode_Pos.y - FinalTableNode_Pos.y, SnapAxis.Y);

        LastFinalTableNode_Pos = FinalTableNode_Pos;
        LastWorkpieceNode_Pos = WorkpieceNode_Pos;
    }

    private void SetNames()
    {
        // Base names are set first, then each solid line is named after its field so it can be
        // found in the hierarchy.
        base.SetNames();
        MainSolidLineTableNode1ZDown.name = nameof(MainSolidLineTableNode1ZDown);
        MainSolidLineTableNode1ZUp.name = nameof(MainSolidLineTableNode1ZUp);
        MainSolidLineTableNode2ZLeft.name = nameof(MainSolidLineTableNode2ZLeft);
        MainSolidLineTableNode2ZRight.name = nameof(MainSolidLineTableNode2ZRight);
    }
}
