/*
 * Draws and keeps current the dimension annotations for a six-axis robot: extension lines and
 * editable dimension lines measuring offsets between joints 1, 2, 3, 5 and 6. Start creates every
 * line object once under this transform and wires each dimension's caption edit to
 * ChangeDistanceSecondJoint with the matching joint pair and axis. IsYX_PlaneMode and
 * SelectedPlane together choose one of two views. One view shows the vertical chain 1→2→3→5→6 plus
 * the horizontal 1→2 offset; the other shows only the horizontal 1→3 offset. Update compares joint
 * positions with the LastJ*_Pos values each redraw stores, so lines are rebuilt only after a
 * watched joint moves.
 */
using TMPro;
using UnityEngine;

public class Robot6AxesVerticalJointsDimensions : Robot6AxesJointsDimensions
{
	/// <summary>
	/// Extension lines for joints 5 and 6 and the two legs of the 1→3 view; the other lines used
	/// here are declared in the base class.
	/// </summary>
	private GameObject MainSolidLineA5Z;

	private GameObject MainSolidLineA6Z;

	private GameObject MainSolidLineA13X_1;

	private GameObject MainSolidLineA13X_2;

	/// <summary>
	/// Vertical dimensions for 3→5 and 5→6, and the horizontal 1→3 dimension that only the other
	/// view shows.
	/// </summary>
	private DimensionLine DimLineA35Y;

	private DimensionLine DimLineA56Y;

	private DimensionLine DimLineA13X;

	public override void Start()
	{
		// Every object is parented to this transform and created only here; later redraws only
		// reposition them.
		MainSolidLineA1Z = Object.Instantiate(SolidLinePrefab, base.transform);
		MainSolidLineA1Y = Object.Instantiate(SolidLinePrefab, base.transform);
		MainSolidLineA12Y = Object.Instantiate(SolidLinePrefab, base.transform);
		MainSolidLineA2Z = Object.Instantiate(SolidLinePrefab, base.transform);
		MainSolidLineA3Z = Object.Instantiate(SolidLinePrefab, base.transform);
		MainSolidLineA5Z = Object.Instantiate(SolidLinePrefab, base.transform);
		MainSolidLineA6Z = Object.Instantiate(SolidLinePrefab, base.transform);
		MainSolidLineA13X_1 = Object.Instantiate(SolidLinePrefab, base.transform);
		MainSolidLineA13X_2 = Object.Instantiate(SolidLinePrefab, base.transform);
		DimLineA12Y = Object.Instantiate(DimensionLinePrefab, base.transform);
		DimLineA12Y.DisableConeAxisChangingOnScale = true;
		DimLineA12Z = Object.Instantiate(DimensionLinePrefab, base.transform);
		DimLineA12Z.DisableConeAxisChangingOnScale = true;
		// IsYX_PlaneMode is read once here, so Init must run before Start for the mode to set this
		// flag and pick the starting plane; the handlers below read the flag on each edit instead.
		if (IsYX_PlaneMode)
		{
			DimLineA12Z.IsNegative = true;
		}
		DimLineA23Y = Object.Instantiate(DimensionLinePrefab, base.transform);
		DimLineA23Y.DisableConeAxisChangingOnScale = true;
		DimLineA35Y = Object.Instantiate(DimensionLinePrefab, base.transform);
		DimLineA35Y.DisableConeAxisChangingOnScale = true;
		DimLineA56Y = Object.Instantiate(DimensionLinePrefab, base.transform);
		DimLineA56Y.DisableConeAxisChangingOnScale = true;
		DimLineA13X = Object.Instantiate(DimensionLinePrefab, base.transform);
		DimLineA13X.DisableConeAxisChangingOnScale = true;
		// Runs after every instance exists, since it renames all of them.
		SetNames();
		// Each handler passes its joint pair, the typed value and the axis that the matching
		// redraw measures along, so the caption and the drawn length refer to one quantity.
		DimLineA12Y.GetComponent<DimensionLine>().OnCaptionEdited += delegate(float value)
		{
			ChangeDistanceSecondJoint(Joint_1, Joint_2, value, SnapAxis.Y);
		};
		DimLineA12Z.GetComponent<DimensionLine>().OnCaptionEdited += delegate(float value)
		{
			// Axis matches RedrawA12: Z when IsYX_PlaneMode is set, X otherwise.
			ChangeDistanceSecondJoint(Joint_1, Joint_2, value, IsYX_PlaneMode ? SnapAxis.Z : SnapAxis.X);
		};
		DimLineA23Y.GetComponent<DimensionLine>().OnCaptionEdited += delegate(float value)
		{
			ChangeDistanceSecondJoint(Joint_2, Joint_3, value, SnapAxis.Y);
		};
		DimLineA35Y.GetComponent<DimensionLine>().OnCaptionEdited += delegate(float value)
		{
			ChangeDistanceSecondJoint(Joint_3, Joint_5, value, SnapAxis.Y);
		};
		DimLineA56Y.GetComponent<DimensionLine>().OnCaptionEdited += delegate(float value)
		{
			ChangeDistanceSecondJoint(Joint_5, Joint_6, value, SnapAxis.Y);
		};
		DimLineA13X.GetComponent<DimensionLine>().OnCaptionEdited += delegate(float value)
		{
			// Axis matches RedrawA13_RightPlane: X when IsYX_PlaneMode is set, Z otherwise.
			ChangeDistanceSecondJoint(Joint_1, Joint_3, value, IsYX_PlaneMode ? SnapAxis.X : SnapAxis.Z);
		};
		// The 1→3 set starts hidden because the starting plane chosen below is the one showing the
		// vertical chain.
		MainSolidLineA13X_1.gameObject.SetActive(value: false);
		MainSolidLineA13X_2.gameObject.SetActive(value: false);
		DimLineA13X.gameObject.SetActive(value: false);
		IsInitialized = true;
		// Assigned directly rather than through ChangeCS, so nothing is redrawn here; drawing
		// waits until Update sees a joint differ from its stored last position.
		SelectedPlane = (IsYX_PlaneMode ? ViewModePanel.ViewModes.Front : ViewModePanel.ViewModes.Right);
	}

	/// <summary>
	/// Only stores the flag; Start reads it, so this call has to come first.
	/// </summary>
	public override void Init(bool isYZPlaneMode)
	{
		IsYX_PlaneMode = isYZPlaneMode;
	}

	/// <summary>
	/// Only the joints the current view uses are watched: J1 and J3 for the 1→3 view, and J1, J2,
	/// J3, J5 and J6 for the chain view. Any other plane redraws nothing. Null joints are skipped
	/// in the check, but the redraw reads every joint of the view, so all of them must be assigned.
	/// </summary>
	public override void Update()
	{
		if ((IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Right) || (!IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Back))
		{
			if ((Joint_1 != null && Joint_1.transform.position != LastJ1_Pos) || (Joint_3 != null && Joint_3.transform.position != LastJ3_Pos))
			{
				RedrawAll();
			}
		}
		else if ((IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Front) || (!IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Right))
		{
			if ((Joint_1 != null && Joint_1.transform.position != LastJ1_Pos) || (Joint_2 != null && Joint_2.transform.position != LastJ2_Pos) || (Joint_3 != null && Joint_3.transform.position != LastJ3_Pos) || (Joint_5 != null && Joint_5.transform.position != LastJ5_Pos) || (Joint_6 != null && Joint_6.transform.position != LastJ6_Pos))
			{
				RedrawAll();
			}
		}
	}

	/// <summary>
	/// Guarded by IsInitialized because the line objects exist only after Start; the plane tests
	/// are the same pairs used in Update and ChangeCS.
	/// </summary>
	private void RedrawAll()
	{
		if (IsInitialized)
		{
			if ((IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Right) || (!IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Back))
			{
				RedrawA13_RightPlane();
			}
			else if ((IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Front) || (!IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Right))
			{
				// Each redraw refreshes the stored positions of the joints it measures, so the
				// next Update compares against this frame. Of these four, only RedrawA12 records
				// LastJ1_Pos.
				RedrawA12();
				RedrawA23();
				RedrawA35();
				RedrawA56();
			}
		}
	}

	public override void ChangeCS(ViewModePanel.ViewModes mode)
	{
		// The mode is stored even before initialization, but Start then overwrites SelectedPlane,
		// so a call made before Start has no lasting effect.
		SelectedPlane = mode;
		if (!IsInitialized) return;
		// Showing one set hides the other. A plane in neither group leaves visibility as it was
		// and draws nothing.
		if ((IsYX_PlaneMode && mode == ViewModePanel.ViewModes.Right) || (!IsYX_PlaneMode && mode == ViewModePanel.ViewModes.Back))
		{
			ChangeVisibilityA12(visible: false);
			ChangeVisibilityA23(visible: false);
			ChangeVisibilityA35(visible: false);
			ChangeVisibilityA56(visible: false);
			ChangeVisibilityA23_RightPlane(visible: true);
		}
		else if ((IsYX_PlaneMode && mode == ViewModePanel.ViewModes.Front) || (!IsYX_PlaneMode && mode == ViewModePanel.ViewModes.Right))
		{
			ChangeVisibilityA12(visible: true);
			ChangeVisibilityA23(visible: true);
			ChangeVisibilityA35(visible: true);
			ChangeVisibilityA56(visible: true);
			ChangeVisibilityA23_RightPlane(visible: false);
		}
		// Redraws at once so newly shown lines match current joint positions instead of waiting
		// for a joint to move.
		RedrawAll();
	}

	private void RedrawA12()
	{
		// Offsets are in world units. Extension lines run to a column 300 beside joint 1 (z + 300
		// in IsYX_PlaneMode, x - 300 otherwise) and to a baseline 200 below joint 1.
		int sideOffset = 300;
		int bottomOffset = 200;
		Vector3 joint1Pos = Joint_1.transform.position;
		Vector3 joint2Pos = Joint_2.transform.position;
		RedrawSolidLine(MainSolidLineA1Z, IsYX_PlaneMode ? V3_YZ_NewZ(joint1Pos, joint1Pos.z + sideOffset) : V3_YX_NewX(joint1Pos, joint1Pos.x - sideOffset), IsYX_PlaneMode ? V3_YZ_NewZ(joint1Pos, joint2Pos.z) : joint1Pos);
		RedrawSolidLineConnectToJoint(MainSolidLineA1Y, IsYX_PlaneMode ? V3_YZ_NewY(joint1Pos, joint1Pos.y - bottomOffset) : V3_YX_NewY(joint1Pos, joint1Pos.y - bottomOffset), IsYX_PlaneMode ? V3_YZ(joint1Pos) : joint1Pos, joint1Pos);
		RedrawSolidLineConnectToJoint(MainSolidLineA12Y, IsYX_PlaneMode ? V3_YZ_NewY(joint2Pos, joint1Pos.y - bottomOffset) : V3_YX_NewY(joint2Pos, joint1Pos.y - bottomOffset), IsYX_PlaneMode ? V3_YZ(joint2Pos) : joint2Pos, joint2Pos);
		RedrawSolidLineConnectToJoint(MainSolidLineA2Z, IsYX_PlaneMode ? V3_YZ_NewZ(joint2Pos, joint1Pos.z + sideOffset) : V3_YX_NewX(joint2Pos, joint1Pos.x - sideOffset), IsYX_PlaneMode ? V3_YZ(joint2Pos) : joint2Pos, joint2Pos);
		// Signed length: joint 1 at y 0 and joint 2 at y 450 give 450, and a joint 2 below joint 1
		// gives a negative value.
		float axisLength = joint2Pos.y - joint1Pos.y;
		// The dimension sits DeltaDimensionLine inside the extension column, toward the joints.
		// The delta is subtracted from z in one mode and added to x in the other because the
		// column lies on opposite sides (+300 vs -300).
		DimLineA12Y.GetComponent<DimensionLine>().SetNewPositions(IsYX_PlaneMode ? V3_YZ_NewZ(joint2Pos, joint1Pos.z + sideOffset - DeltaDimensionLine) : V3_YX_NewX(joint2Pos, joint1Pos.x - sideOffset + DeltaDimensionLine), IsYX_PlaneMode ? V3_YZ_NewZ(joint1Pos, joint1Pos.z + sideOffset - DeltaDimensionLine) : V3_YX_NewX(joint1Pos, joint1Pos.x - sideOffset + DeltaDimensionLine), axisLength, SnapAxis.Y);
		// The horizontal 1→2 offset is drawn just above the baseline at joint1.y - 200 +
		// DeltaDimensionLine, measured along Z in IsYX_PlaneMode and along X otherwise.
		DimLineA12Z.GetComponent<DimensionLine>().SetNewPositions(IsYX_PlaneMode ? V3_YZ_NewY(joint1Pos, joint1Pos.y - bottomOffset + DeltaDimensionLine) : V3_YX_NewY(joint1Pos, joint1Pos.y - bottomOffset + DeltaDimensionLine), IsYX_PlaneMode ? V3_YZ_NewY(joint2Pos, joint1Pos.y - bottomOffset + DeltaDimensionLine) : V3_YX_NewY(joint2Pos, joint1Pos.y - bottomOffset + DeltaDimensionLine), IsYX_PlaneMode ? (joint2Pos.z - joint1Pos.z) : (joint2Pos.x - joint1Pos.x), IsYX_PlaneMode ? SnapAxis.Z : SnapAxis.X);
		LastJ1_Pos = joint1Pos;
		LastJ2_Pos = joint2Pos;
	}

	private void RedrawA23()
	{
		int sideOffset = 300;
		// Joint 1 is read only to place the shared column, so the A23, A35 and A56 dimensions
		// stack in the same column as A12Y.
		Vector3 joint1Pos = Joint_1.transform.position;
		Vector3 joint2Pos = Joint_2.transform.position;
		Vector3 joint3Pos = Joint_3.transform.position;
		RedrawSolidLineConnectToJoint(MainSolidLineA3Z, IsYX_PlaneMode ? V3_YZ_NewZ(joint3Pos, joint1Pos.z + sideOffset) : V3_YX_NewX(joint3Pos, joint1Pos.x - sideOffset), IsYX_PlaneMode ? V3_YZ(joint3Pos) : joint3Pos, joint3Pos);
		// Joint 2 at y 400 and joint 3 at y 1000 give 600; the joint 3 end is passed first, as in
		// the other vertical dimensions.
		float axisLength = joint3Pos.y - joint2Pos.y;
		DimLineA23Y.GetComponent<DimensionLine>().SetNewPositions(IsYX_PlaneMode ? V3_YZ_NewZ(joint3Pos, joint1Pos.z + sideOffset - DeltaDimensionLine) : V3_YX_NewX(joint3Pos, joint1Pos.x - sideOffset + DeltaDimensionLine), IsYX_PlaneMode ? V3_YZ_NewZ(joint2Pos, joint1Pos.z + sideOffset - DeltaDimensionLine) : V3_YX_NewX(joint2Pos, joint1Pos.x - sideOffset + DeltaDimensionLine), axisLength, SnapAxis.Y);
		LastJ2_Pos = joint2Pos;
		LastJ3_Pos = joint3Pos;
	}

	private void RedrawA35()
	{
		int sideOffset = 300;
		Vector3 joint1Pos = Joint_1.transform.position;
		Vector3 joint3Pos = Joint_3.transform.position;
		Vector3 joint5Pos = Joint_5.transform.position;
		// Only joint 5 gets a new extension line here; joint 3's comes from RedrawA23, which runs
		// just before this in RedrawAll.
		RedrawSolidLineConnectToJoint(MainSolidLineA5Z, IsYX_PlaneMode ? V3_YZ_NewZ(joint5Pos, joint1Pos.z + sideOffset) : V3_YX_NewX(joint5Pos, joint1Pos.x - sideOffset), IsYX_PlaneMode ? V3_YZ(joint5Pos) : joint5Pos, joint5Pos);
		float axisLength = joint5Pos.y - joint3Pos.y;
		DimLineA35Y.GetComponent<DimensionLine>().SetNewPositions(IsYX_PlaneMode ? V3_YZ_NewZ(joint5Pos, joint1Pos.z + sideOffset - DeltaDimensionLine) : V3_YX_NewX(joint5Pos, joint1Pos.x - sideOffset + DeltaDimensionLine), IsYX_PlaneMode ? V3_YZ_NewZ(joint3Pos, joint1Pos.z + sideOffset - DeltaDimensionLine) : V3_YX_NewX(joint3Pos, joint1Pos.x - sideOffset + DeltaDimensionLine), axisLength, SnapAxis.Y);
		LastJ3_Pos = joint3Pos;
		LastJ5_Pos = joint5Pos;
	}

	private void RedrawA56()
	{
		int sideOffset = 300;
		Vector3 joint1Pos = Joint_1.transform.position;
		Vector3 joint5Pos = Joint_5.transform.position;
		Vector3 joint6Pos = Joint_6.transform.position;
		// Only joint 6 gets a new extension line; joint 5's comes from RedrawA35.
		RedrawSolidLineConnectToJoint(MainSolidLineA6Z, IsYX_PlaneMode ? V3_YZ_NewZ(joint6Pos, joint1Pos.z + sideOffset) : V3_YX_NewX(joint6Pos, joint1Pos.x - sideOffset), IsYX_PlaneMode ? V3_YZ(joint6Pos) : joint6Pos, joint6Pos);
		float axisLength = joint6Pos.y - joint5Pos.y;
		DimLineA56Y.GetComponent<DimensionLine>().SetNewPositions(IsYX_PlaneMode ? V3_YZ_NewZ(joint6Pos, joint1Pos.z + sideOffset - DeltaDimensionLine) : V3_YX_NewX(joint6Pos, joint1Pos.x - sideOffset + DeltaDimensionLine), IsYX_PlaneMode ? V3_YZ_NewZ(joint5Pos, joint1Pos.z + sideOffset - DeltaDimensionLine) : V3_YX_NewX(joint5Pos, joint1Pos.x - sideOffset + DeltaDimensionLine), axisLength, SnapAxis.Y);
		LastJ5_Pos = joint5Pos;
		LastJ6_Pos = joint6Pos;
	}

	private void RedrawA13_RightPlane()
	{
		// This baseline is at absolute y -200, not relative to joint 1 as in RedrawA12. Points are
		// flattened onto a plane through the origin: z 0 in IsYX_PlaneMode, x 0 otherwise.
		int bottomOffset = 200;
		Vector3 joint1Pos = Joint_1.transform.position;
		Vector3 joint3Pos = Joint_3.transform.position;
		RedrawSolidLineConnectToJoint(MainSolidLineA13X_1, IsYX_PlaneMode ? new Vector3(joint1Pos.x, -bottomOffset, 0f) : new Vector3(0f, -bottomOffset, joint1Pos.z), IsYX_PlaneMode ? joint1Pos : joint1Pos, joint1Pos);
		// Three points run from the baseline foot under joint 3, up to the flattened point at
		// joint 3's height, then to joint 3 itself.
		RedrawSolidLine(MainSolidLineA13X_2, new Vector3[3]
		{
			IsYX_PlaneMode ? new Vector3(joint3Pos.x, -bottomOffset, 0f) : new Vector3(0f, -bottomOffset, joint3Pos.z),
			IsYX_PlaneMode ? new Vector3(joint3Pos.x, joint3Pos.y, 0f) : new Vector3(0f, joint3Pos.y, joint3Pos.z),
			joint3Pos
		});
		// Length is joint 3 minus joint 1 along X in IsYX_PlaneMode and along Z otherwise; x 0 and
		// 350 give 350.
		DimLineA13X.GetComponent<DimensionLine>().SetNewPositions(IsYX_PlaneMode ? new Vector3(joint1Pos.x, -bottomOffset, 0f) : new Vector3(0f, -bottomOffset, joint1Pos.z), IsYX_PlaneMode ? new Vector3(joint3Pos.x, -bottomOffset, 0f) : new Vector3(0f, -bottomOffset, joint3Pos.z), IsYX_PlaneMode ? (joint3Pos.x - joint1Pos.x) : (joint3Pos.z - joint1Pos.z), IsYX_PlaneMode ? SnapAxis.X : SnapAxis.Z);
		LastJ1_Pos = joint1Pos;
		LastJ3_Pos = joint3Pos;
	}

	/// <summary>
	/// Each toggle covers both the extension lines and the dimensions of one group, so a group is
	/// shown or hidden as a whole.
	/// </summary>
	private void ChangeVisibilityA12(bool visible)
	{
		MainSolidLineA1Z.SetActive(visible);
		MainSolidLineA1Y.SetActive(visible);
		MainSolidLineA12Y.SetActive(visible);
		MainSolidLineA2Z.SetActive(visible);
		DimLineA12Y.gameObject.SetActive(visible);
		DimLineA12Z.gameObject.SetActive(visible);
	}

	private void ChangeVisibilityA23(bool visible)
	{
		MainSolidLineA3Z.SetActive(visible);
		DimLineA23Y.gameObject.SetActive(visible);
	}

	private void ChangeVisibilityA35(bool visible)
	{
		MainSolidLineA5Z.SetActive(visible);
		DimLineA35Y.gameObject.SetActive(visible);
	}

	private void ChangeVisibilityA56(bool visible)
	{
		MainSolidLineA6Z.SetActive(visible);
		DimLineA56Y.gameObject.SetActive(visible);
	}

	/// <summary>
	/// Toggles the 1→3 set that RedrawA13_RightPlane positions.
	/// </summary>
	private void ChangeVisibilityA23_RightPlane(bool visible)
	{
		MainSolidLineA13X_1.SetActive(visible);
		MainSolidLineA13X_2.SetActive(visible);
		DimLineA13X.gameObject.SetActive(visible);
	}

	/// <summary>
	/// Names the instances in the scene hierarchy; it needs the objects Start has just created.
	/// </summary>
	private void SetNames()
	{
		MainSolidLineA1Z.name = "MainSolidLineA1Z";
		MainSolidLineA1Y.name = "MainSolidLineA1Y";
		MainSolidLineA12Y.name = "MainSolidLineA12Y";
		MainSolidLineA2Z.name = "MainSolidLineA2Z";
		MainSolidLineA3Z.name = "MainSolidLineA3Z";
		MainSolidLineA5Z.name = "MainSolidLineA5Z";
		MainSolidLineA6Z.name = "MainSolidLineA6Z";
		MainSolidLineA13X_1.name = "MainSolidLineA13X_1";
		MainSolidLineA13X_2.name = "MainSolidLineA13X_2";
		DimLineA12Y.name = "DimLineA12Y";
		DimLineA12Z.name = "DimLineA12Z";
		DimLineA23Y.name = "DimLineA23Y";
		DimLineA35Y.name = "DimLineA35Y";
		DimLineA56Y.name = "DimLineA56Y";
		DimLineA13X.name = "DimLineA23X";
	}
}
