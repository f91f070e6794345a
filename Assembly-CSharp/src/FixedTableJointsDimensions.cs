using UnityEngine;

/// <summary>
/// Скрипт для 6ти осевого фиксированного стола
/// </summary>
public class FixedTableJointsDimensions : JointsDimensions
{
    // Дистанция от линии стола до линии размерности
    protected readonly float DeltaDimensionLine = 20f;

    public GameObject DimensionLinePrefab;
    public GameObject SolidLinePrefab;

    public GameObject BaseNode;
    public GameObject WorkpieceNode;

    // Последние координаты суставов
    protected Vector3 LastBaseNode_Pos;
    protected Vector3 LastWorkpieceNode_Pos;


    // Сплошные линии соединяющие суставы с линией стола
    protected GameObject MainSolidLineBaseNodeZ; // Для сустава 1
    protected GameObject MainSolidLineWorkpieceNodeZ; // Для заготовки
    protected GameObject DimLineLastTableNode_WorkpieceNode_Y; // Линия измерения растояния

    // Не обновлять гизмоны до того момента как все суставы будут созданы
    protected bool Initialized = false;

    public override void AssignJoint(GameObject joint, int idx)
    {
        // Only index 0 is taken as the base; the workpiece comes from AssignWorkPieceJoint.
        if (idx == 0)
        {
            BaseNode = joint;
        }
    }

    public void AssignWorkPieceJoint(GameObject joint)
    {
        WorkpieceNode = joint;
    }

    protected void Start()
    {
        MainSolidLineBaseNodeZ = Instantiate(SolidLinePrefab, transform);
        MainSolidLineWorkpieceNodeZ = Instantiate(SolidLinePrefab, transform);

        DimLineLastTableNode_WorkpieceNode_Y = Instantiate(DimensionLinePrefab, transform);

        SetNames();

        // An edited caption moves the workpiece along Y, keeping the base fixed.
        DimLineLastTableNode_WorkpieceNode_Y.GetComponent<DimensionLine>().OnCaptionEdited += (value) =>
        {
            ChangeDistanceSecondJoint(BaseNode, WorkpieceNode, value, SnapAxis.Y);
        };

        Initialized = true;
    }

    /// <summary>
    /// The guard does not stop RedrawAll from reading both nodes, so both must be assigned before
    /// either one moves.
    /// </summary>
    private void Update()
    {
        // Если хотя бы 1 гизмон сдвинулся - перерисовать все
        if ((BaseNode != null && BaseNode.transform.position != LastBaseNode_Pos)
            || (WorkpieceNode != null && WorkpieceNode.transform.position != LastWorkpieceNode_Pos))
        {
            RedrawAll();
        }
    }

    // Пересчитать все линии размерности суставов 1-6
    protected void RedrawAll()
    {
        if (!Initialized) return;
        RedrawBaseNode_WorkpieceNode();
    }


    protected void RedrawBaseNode_WorkpieceNode()
    {
        int ZDelta = 200;

        Vector3 ABS_BaseNode = BaseNode.transform.position;
        Vector3 ABS_WorkpieceNode = WorkpieceNode.transform.position;

        // Line heights are offset by the workpiece's z. With z = 50, the workpiece line reaches z
        // = 250 and the dimension line sits at z = 230.
        float zwdelta = ABS_WorkpieceNode.z;

        // The base line starts at workpiece.z + 200, the column of the workpiece line, and ends
        // level with the workpiece's z.
        RedrawSolidLine(MainSolidLineBaseNodeZ,
            V3_YZ_NewZ(ABS_BaseNode, zwdelta + ZDelta), V3_YZ_NewZ(ABS_BaseNode, ABS_WorkpieceNode.z));
        RedrawSolidLineConnectToJoint(MainSolidLineWorkpieceNodeZ,
            V3_YZ_NewZ(ABS_WorkpieceNode, zwdelta + ZDelta), V3_YZ(ABS_WorkpieceNode), ABS_WorkpieceNode);

        // Зеркальный отраж. всегда -  неважно знак
        DimLineLastTableNode_WorkpieceNode_Y.GetComponent<DimensionLine>().SetNewPositions(
            V3_YZ_NewZ(ABS_BaseNode, zwdelta + ZDelta - DeltaDimensionLine),
            V3_YZ_NewZ(ABS_WorkpieceNode, zwdelta + ZDelta - DeltaDimensionLine),
            ABS_WorkpieceNode.y - ABS_BaseNode.y, SnapAxis.Y);

        // Изменяем значения последних блоков
        LastBaseNode_Pos = ABS_BaseNode;
        LastWorkpieceNode_Pos = ABS_WorkpieceNode;
    }

    protected void SetNames()
    {
        MainSolidLineBaseNodeZ.name = "MainSolidLineA1Z";
        MainSolidLineWorkpieceNodeZ.name = "MainSolidLineWorkpieceNode1Z";
        DimLineLastTableNode_WorkpieceNode_Y.name = "DimLineBaseWorkPiece";
    }

    public enum DimensionsPlane { YZ, YX }
}
