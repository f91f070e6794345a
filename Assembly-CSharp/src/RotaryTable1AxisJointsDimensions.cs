/*
 * Draws dimension annotations for a one-axis rotary table in the YZ plane: the base-to-table
 * offsets along Y and Z, and the height from the table to the workpiece. Nodes arrive through
 * AssignJoint and AssignWorkPieceJoint. Start then copies TableNode1 into FinalTableNode, creates
 * the line objects under this transform and wires each caption edit to ChangeDistanceSecondJoint.
 * Update redraws both groups whenever an assigned node has moved since the positions the last
 * redraw recorded.
 */
using TMPro;
using UnityEngine;

public class RotaryTable1AxisJointsDimensions : JointsDimensions
{
	public enum DimensionsPlane
	{
		YZ,
		YX
	}

	public GameObject DimensionLinePrefab;

	public GameObject SolidLinePrefab;

	public GameObject BaseNode;

	public GameObject TableNode1;

	/// <summary>
	/// Set from TableNode1 in Start; the workpiece dimension measures from this node.
	/// </summary>
	protected GameObject FinalTableNode;

	public GameObject WorkpieceNode;

	protected Vector3 LastBaseNode_Pos;

	protected Vector3 LastTableNode1_Pos;

	protected Vector3 LastFinalTableNode_Pos;

	protected Vector3 LastWorkpieceNode_Pos;

	protected GameObject MainSolidLineBaseNodeZ;

	protected GameObject MainSolidLineBaseNodeY;

	protected GameObject MainSolidLineTableNode1Y;

	protected GameObject MainSolidLineTableNode1Z;

	protected GameObject MainSolidLineWorkpieceNodeZ;

	protected GameObject DimLineBaseNode_TableNode_Y;

	protected GameObject DimLineBaseNode_TableNode_Z;

	protected GameObject DimLineLastTableNode_WorkpieceNode_Y;

	/// <summary>
	/// Gap in world units between the extension lines' ends and the dimension line. A column at
	/// base z + 300 puts its dimension at z + 280.
	/// </summary>
	protected readonly float DeltaDimensionLine = 20f;

	protected bool Initialized;

	/// <summary>
	/// Index 0 is the base and 1 the table; any other index is ignored.
	/// </summary>
	public override void AssignJoint(GameObject joint, int idx)
	{
		switch (idx)
		{
		case 0:
			BaseNode = joint;
			break;
		case 1:
			TableNode1 = joint;
			break;
		}
	}

	public void AssignWorkPieceJoint(GameObject joint)
	{
		WorkpieceNode = joint;
	}

	protected void Start()
	{
		// Copied once, so TableNode1 must be assigned before Start, and reassigning it later
		// leaves FinalTableNode on the old node.
		FinalTableNode = TableNode1;
		MainSolidLineBaseNodeZ = Object.Instantiate(SolidLinePrefab, base.transform);
		MainSolidLineBaseNodeY = Object.Instantiate(SolidLinePrefab, base.transform);
		MainSolidLineTableNode1Y = Object.Instantiate(SolidLinePrefab, base.transform);
		MainSolidLineTableNode1Z = Object.Instantiate(SolidLinePrefab, base.transform);
		MainSolidLineWorkpieceNodeZ = Object.Instantiate(SolidLinePrefab, base.transform);
		DimLineBaseNode_TableNode_Y = Object.Instantiate(DimensionLinePrefab, base.transform);
		DimLineBaseNode_TableNode_Z = Object.Instantiate(DimensionLinePrefab, base.transform);
		DimLineLastTableNode_WorkpieceNode_Y = Object.Instantiate(DimensionLinePrefab, base.transform);
		SetNames();
		DimLineBaseNode_TableNode_Y.GetComponent<DimensionLine>().OnCaptionEdited += delegate(float value)
		{
			ChangeDistanceSecondJoint(BaseNode, TableNode1, value, SnapAxis.Y);
		};
		DimLineBaseNode_TableNode_Z.GetComponent<DimensionLine>().OnCaptionEdited += delegate(float value)
		{
			ChangeDistanceSecondJoint(BaseNode, TableNode1, value, SnapAxis.Z);
		};
		DimLineLastTableNode_WorkpieceNode_Y.GetComponent<DimensionLine>().OnCaptionEdited += delegate(float value)
		{
			// Passes FinalTableNode and the workpiece along Y, the pair and axis
			// RedrawFinalTableNode_WorkpieceNode measures.
			ChangeDistanceSecondJoint(FinalTableNode, WorkpieceNode, value, SnapAxis.Y);
		};
		Initialized = true;
	}

	protected void Update()
	{
		// Null nodes are skipped in the check, but RedrawAll reads every node, so all four must be
		// set once any of them moves.
		if ((BaseNode != null && BaseNode.transform.position != LastBaseNode_Pos) || (TableNode1 != null && TableNode1.transform.position != LastTableNode1_Pos) || (FinalTableNode != null && FinalTableNode.transform.position != LastFinalTableNode_Pos) || (WorkpieceNode != null && WorkpieceNode.transform.position != LastWorkpieceNode_Pos))
		{
			RedrawAll();
		}
	}

	protected void RedrawAll()
	{
		// The line objects exist only after Start, which sets this flag last.
		if (Initialized)
		{
			RedrawBaseNode_TableNode1();
			RedrawFinalTableNode_WorkpieceNode();
		}
	}

	protected void RedrawFinalTableNode_WorkpieceNode()
	{
		// The column sits 200 beside the workpiece, not the base. Workpiece z 50 puts the
		// extension line at 250 and the dimension at 230.
		int sideOffset = 200;
		Vector3 tablePos = FinalTableNode.transform.position;
		Vector3 workpiecePos = WorkpieceNode.transform.position;
		float workpieceZ = workpiecePos.z;
		RedrawSolidLineConnectToJoint(MainSolidLineWorkpieceNodeZ, V3_YZ_NewZ(workpiecePos, workpieceZ + sideOffset), V3_YZ(workpiecePos), workpiecePos);
		// Signed height is workpiece y minus table y, so 120 and 80 give 40.
		DimLineLastTableNode_WorkpieceNode_Y.GetComponent<DimensionLine>().SetNewPositions(V3_YZ_NewZ(tablePos, workpieceZ + sideOffset - DeltaDimensionLine), V3_YZ_NewZ(workpiecePos, workpieceZ + sideOffset - DeltaDimensionLine), workpiecePos.y - tablePos.y, SnapAxis.Y);
		LastFinalTableNode_Pos = tablePos;
		LastWorkpieceNode_Pos = workpiecePos;
	}

	protected void RedrawBaseNode_TableNode1()
	{
		// Both offsets are taken from the base: the column is at base z + 300 and the baseline at
		// base y - 200.
		int sideOffset = 300;
		int bottomOffset = 200;
		Vector3 basePos = BaseNode.transform.position;
		Vector3 tablePos = TableNode1.transform.position;
		// The column Z is basePos.z + 300, so it stays beside the base. For example,
		// base z 100 and table z 50 put it at 400.
		RedrawSolidLine(MainSolidLineBaseNodeZ, V3_YZ_NewZ(basePos, basePos.z + sideOffset), V3_YZ_NewZ(basePos, tablePos.z));
		RedrawSolidLineConnectToJoint(MainSolidLineBaseNodeY, V3_YZ_NewY(basePos, basePos.y - bottomOffset), V3_YZ(basePos), basePos);
		RedrawSolidLineConnectToJoint(MainSolidLineTableNode1Y, V3_YZ_NewY(tablePos, basePos.y - bottomOffset), V3_YZ(tablePos), tablePos);
		RedrawSolidLineConnectToJoint(MainSolidLineTableNode1Z, V3_YZ_NewZ(tablePos, basePos.z + sideOffset), V3_YZ(tablePos), tablePos);
		// Base y 0 and table y 500 give 500, drawn at base z + 280.
		DimLineBaseNode_TableNode_Y.GetComponent<DimensionLine>().SetNewPositions(V3_YZ_NewZ(tablePos, basePos.z + sideOffset - DeltaDimensionLine), V3_YZ_NewZ(basePos, basePos.z + sideOffset - DeltaDimensionLine), tablePos.y - basePos.y, SnapAxis.Y);
		// Drawn at base y - 180; base z 100 and table z 50 give -50.
		DimLineBaseNode_TableNode_Z.GetComponent<DimensionLine>().SetNewPositions(V3_YZ_NewY(basePos, basePos.y - bottomOffset + DeltaDimensionLine), V3_YZ_NewY(tablePos, basePos.y - bottomOffset + DeltaDimensionLine), tablePos.z - basePos.z, SnapAxis.Z);
		LastBaseNode_Pos = basePos;
		LastTableNode1_Pos = tablePos;
	}

	protected void SetNames()
	{
		// Reuses the robot's naming scheme; of the objects Start creates, only the extension lines
		// are renamed.
		MainSolidLineBaseNodeZ.name = "MainSolidLineA1Z";
		MainSolidLineBaseNodeY.name = "MainSolidLineA1Y";
		MainSolidLineTableNode1Y.name = "MainSolidLineA12Y";
		MainSolidLineTableNode1Z.name = "MainSolidLineA2Z";
		MainSolidLineWorkpieceNodeZ.name = "MainSolidLineWorkpieceNode1Z";
	}
}
