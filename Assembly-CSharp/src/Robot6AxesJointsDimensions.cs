/*
 * Draws extension lines and editable dimension lines between six robot joints and keeps them in
 * step as the joints move. Start clones every line from the prefabs and hooks each dimension
 * line's caption edit to ChangeDistanceSecondJoint, so typing a value moves the second joint of
 * that pair. Update compares joint positions with the Last*_Pos snapshots and calls RedrawAll on a
 * change, and each Redraw method rewrites the snapshots it read. ChangeCS switches between a
 * per-pair line set (A12 to A56) and a single joint 1 to joint 4 set, picked by SelectedPlane
 * together with IsYX_PlaneMode.
 */
using UnityEngine;

public class Robot6AxesJointsDimensions : JointsDimensions
    {
        /// <summary>
        /// Start instantiates from both prefabs without checks, so they must be set before Start
        /// runs.
        /// </summary>
        public DimensionLine DimensionLinePrefab;
        public GameObject SolidLinePrefab;

        /// <summary>
        /// Set through AssignJoint or directly; the Redraw methods read joints without null checks,
        /// so every joint a view draws must be assigned before that view is redrawn.
        /// </summary>
        public GameObject Joint_1;
        public GameObject Joint_2;
        public GameObject Joint_3;
        public GameObject Joint_4;
        public GameObject Joint_5;
        public GameObject Joint_6;

        /// <summary>
        /// Positions as of the last redraw that read each joint; Update compares against them. They
        /// start at zero, so a joint sitting at the origin does not by itself trigger a redraw.
        /// </summary>
        protected Vector3 LastJ1_Pos;
        protected Vector3 LastJ2_Pos;
        protected Vector3 LastJ3_Pos;
        protected Vector3 LastJ4_Pos;
        protected Vector3 LastJ5_Pos;
        protected Vector3 LastJ6_Pos;

        /// <summary>
        /// True flattens drawn points onto x = 0 and measures horizontal pair offsets along z;
        /// false keeps full positions, pushes extension lines toward negative x and measures along
        /// x. Start reads it once for the IsNegative flags, so Init must come before Start for
        /// those flags to match.
        /// </summary>
        protected bool IsYX_PlaneMode = true;
        /// <summary>
        /// Together with IsYX_PlaneMode this picks the line set: in YX mode Right means the A14 set
        /// and Front the pair set; otherwise Back means A14 and Right the pairs.
        /// </summary>
        protected ViewModePanel.ViewModes SelectedPlane = ViewModePanel.ViewModes.Front;

        //VISUAL LINES
        protected GameObject MainSolidLineA1Z;
        protected GameObject MainSolidLineA1Y;
        protected GameObject MainSolidLineA12Y;

        protected GameObject MainSolidLineA2Z;

        protected GameObject MainSolidLineA3Z;

        protected GameObject MainSolidLineA4Z;
        protected GameObject MainSolidLineA34Y;

        protected GameObject MainSolidLineA5Y;

        protected GameObject MainSolidLineA6Y;

        protected GameObject MainSolidLineA14Y_1;
        protected GameObject MainSolidLineA14Y_2;

        //DIMENSION LINES
        protected DimensionLine DimLineA12Y;
        protected DimensionLine DimLineA12Z;

        protected DimensionLine DimLineA23Y;

        protected DimensionLine DimLineA34Y;

        protected DimensionLine DimLineA45Z;

        protected DimensionLine DimLineA56Z;

        protected DimensionLine DimLineA14Y;


        /// <summary>
        /// Gap in world units between an extension line's end and the dimension line drawn across
        /// it, e.g. an extension to z = 300 puts the dimension line at z = 280.
        /// </summary>
        protected readonly float DeltaDimensionLine = 20f;
        /// <summary>
        /// Set at the end of Start; RedrawAll and the visibility step of ChangeCS do nothing until
        /// then, because the line objects do not exist yet.
        /// </summary>
        protected bool IsInitialized;

        /// <summary>
        /// Every object must be created before SetNames and the event hookups dereference it, and
        /// IsInitialized is set only after both.
        /// </summary>
        public virtual void Start()
        {
            MainSolidLineA1Z = Instantiate(SolidLinePrefab, transform);
            MainSolidLineA1Y = Instantiate(SolidLinePrefab, transform);
            MainSolidLineA12Y = Instantiate(SolidLinePrefab, transform);
            MainSolidLineA2Z = Instantiate(SolidLinePrefab, transform);
            MainSolidLineA3Z = Instantiate(SolidLinePrefab, transform);
            MainSolidLineA4Z = Instantiate(SolidLinePrefab, transform);
            MainSolidLineA34Y = Instantiate(SolidLinePrefab, transform);
            MainSolidLineA5Y = Instantiate(SolidLinePrefab, transform);
            MainSolidLineA6Y = Instantiate(SolidLinePrefab, transform);
            MainSolidLineA14Y_1 = Instantiate(SolidLinePrefab, transform);
            MainSolidLineA14Y_2 = Instantiate(SolidLinePrefab, transform);

            DimLineA12Y = Instantiate(DimensionLinePrefab, transform);
            DimLineA12Y.DisableConeAxisChangingOnScale = true;
            DimLineA12Z = Instantiate(DimensionLinePrefab, transform);
            DimLineA12Z.DisableConeAxisChangingOnScale = true;
            // The negative flag is fixed here, so a later change of IsYX_PlaneMode does not update
            // it.
            if (IsYX_PlaneMode)
            {
                DimLineA12Z.IsNegative = true;
            }

            DimLineA23Y = Instantiate(DimensionLinePrefab, transform);
            DimLineA23Y.DisableConeAxisChangingOnScale = true;

            DimLineA34Y = Instantiate(DimensionLinePrefab, transform);
            DimLineA34Y.DisableConeAxisChangingOnScale = true;

            DimLineA45Z = Instantiate(DimensionLinePrefab, transform);
            DimLineA45Z.DisableConeAxisChangingOnScale = true;
            if (IsYX_PlaneMode)
            {
                DimLineA45Z.IsNegative = true;
            }

            DimLineA56Z = Instantiate(DimensionLinePrefab, transform);
            DimLineA56Z.DisableConeAxisChangingOnScale = true;
            if (IsYX_PlaneMode)
            {
                DimLineA56Z.IsNegative = true;
            }

            DimLineA14Y = Instantiate(DimensionLinePrefab, transform);
            DimLineA14Y.DisableConeAxisChangingOnScale = true;

            SetNames();

            //SUBSCRIBE TO EVENTS

            //1-2
            DimLineA12Y.GetComponent<DimensionLine>().OnCaptionEdited += value =>
            {
                // The edited caption value becomes the new offset from the first joint; only the
                // second joint moves, so editing A12Y keeps joint 1 fixed and shifts joint 2.
                ChangeDistanceSecondJoint(Joint_1, Joint_2, value, SnapAxis.Y);
            };
            DimLineA12Z.GetComponent<DimensionLine>().OnCaptionEdited += value =>
            {
                // IsYX_PlaneMode inside these handlers is read when the caption is edited, not
                // when subscribing, so the axis follows the mode in effect at that moment.
                ChangeDistanceSecondJoint(Joint_1, Joint_2, value, IsYX_PlaneMode ? SnapAxis.Z : SnapAxis.X);
            };

            //2-3
            DimLineA23Y.GetComponent<DimensionLine>().OnCaptionEdited += value =>
            {
                ChangeDistanceSecondJoint(Joint_2, Joint_3, value, SnapAxis.Y);
            };

            //3-4
            DimLineA34Y.GetComponent<DimensionLine>().OnCaptionEdited += value =>
            {
                ChangeDistanceSecondJoint(Joint_3, Joint_4, value, SnapAxis.Y);
            };

            //4-5
            DimLineA45Z.GetComponent<DimensionLine>().OnCaptionEdited += value =>
            {
                ChangeDistanceSecondJoint(Joint_4, Joint_5, value, IsYX_PlaneMode ? SnapAxis.Z : SnapAxis.X);
            };

            //5-6
            DimLineA56Z.GetComponent<DimensionLine>().OnCaptionEdited += value =>
            {
                ChangeDistanceSecondJoint(Joint_5, Joint_6, value, IsYX_PlaneMode ? SnapAxis.Z : SnapAxis.X);
            };

            //1-4
            DimLineA14Y.GetComponent<DimensionLine>().OnCaptionEdited += value =>
            {
                // The joint 1 to joint 4 line measures along X in YX mode and along Z otherwise,
                // the reverse of the pair lines' horizontal axis.
                ChangeDistanceSecondJoint(Joint_1, Joint_4, value, IsYX_PlaneMode ? SnapAxis.X : SnapAxis.Z);
            };


            // The A14 set starts hidden because the pair set is the one that starts visible.
            MainSolidLineA14Y_1.gameObject.SetActive(false);
            MainSolidLineA14Y_2.gameObject.SetActive(false);
            DimLineA14Y.gameObject.SetActive(false);

            IsInitialized = true;

            // Set after the objects are built, so the first Update uses the pair branch, which
            // matches the line set that is visible at this point.
            SelectedPlane = IsYX_PlaneMode ? ViewModePanel.ViewModes.Front : ViewModePanel.ViewModes.Right;
        }

        /// <summary>
        /// Only stores the flag; it affects the IsNegative flags only if called before Start, while
        /// the edit handlers and redraws read it live.
        /// </summary>
        public virtual void Init(bool isYZPlaneMode)
        {
            IsYX_PlaneMode = isYZPlaneMode;
        }

        /// <summary>
        /// Indices 1 to 6 store the joint; any other index, including -1, is ignored, and the base
        /// null check and log are not run.
        /// </summary>
        public override void AssignJoint(GameObject joint, int idx)
        {
            switch (idx)
            {
                case 1:
                    Joint_1 = joint;
                    break;
                case 2:
                    Joint_2 = joint;
                    break;
                case 3:
                    Joint_3 = joint;
                    break;
                case 4:
                    Joint_4 = joint;
                    break;
                case 5:
                    Joint_5 = joint;
                    break;
                case 6:
                    Joint_6 = joint;
                    break;
            }
        }

        /// <summary>
        /// In the A14 view only joints 1 and 4 are compared, in the pair view all six; a null joint
        /// is skipped in the check. Views outside both branches never redraw.
        /// </summary>
        public virtual void Update()
        {
            if ((IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Right) ||
                (!IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Back))
            {
                if ((Joint_1 != null && Joint_1.transform.position != LastJ1_Pos) ||
                    (Joint_4 != null && Joint_4.transform.position != LastJ4_Pos))
                {
                    RedrawAll();
                }
            }
            else if ((IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Front) ||
                     (!IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Right))
            {
                if ((Joint_1 != null && Joint_1.transform.position != LastJ1_Pos) ||
                    (Joint_2 != null && Joint_2.transform.position != LastJ2_Pos) ||
                    (Joint_3 != null && Joint_3.transform.position != LastJ3_Pos) ||
                    (Joint_4 != null && Joint_4.transform.position != LastJ4_Pos) ||
                    (Joint_5 != null && Joint_5.transform.position != LastJ5_Pos) ||
                    (Joint_6 != null && Joint_6.transform.position != LastJ6_Pos))
                {
                    RedrawAll();
                }
            }
        }

        /// <summary>
        /// In the pair view all five Redraw methods run, and together they refresh all six
        /// snapshots, so the next Update sees no change until a joint moves.
        /// </summary>
        private void RedrawAll()
        {
            if (!IsInitialized) return;

            if ((IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Right) ||
                (!IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Back))
            {
                RedrawA14();
            }
            else if ((IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Front) ||
                     (!IsYX_PlaneMode && SelectedPlane == ViewModePanel.ViewModes.Right))
            {
                RedrawA12();
                RedrawA23();
                RedrawA34();
                RedrawA45();
                RedrawA56();
            }
        }

        /// <summary>
        /// SelectedPlane is stored even before Start, but Start's last line overwrites it. For a
        /// view outside both branches visibility stays as it was and RedrawAll draws nothing.
        /// </summary>
        public virtual void ChangeCS(ViewModePanel.ViewModes mode)
        {
            SelectedPlane = mode;
            if (!IsInitialized) return;

            if ((IsYX_PlaneMode && mode == ViewModePanel.ViewModes.Right) ||
                (!IsYX_PlaneMode && mode == ViewModePanel.ViewModes.Back))
            {
                ChangeVisibilityA12(false);
                ChangeVisibilityA23(false);
                ChangeVisibilityA34(false);
                ChangeVisibilityA45(false);
                ChangeVisibilityA56(false);

                ChangeVisibilityA14(true);
            }
            else if ((IsYX_PlaneMode && mode == ViewModePanel.ViewModes.Front) ||
                     (!IsYX_PlaneMode && mode == ViewModePanel.ViewModes.Right))
            {
                ChangeVisibilityA12(true);
                ChangeVisibilityA23(true);
                ChangeVisibilityA34(true);
                ChangeVisibilityA45(true);
                ChangeVisibilityA56(true);

                ChangeVisibilityA14(false);
            }


            RedrawAll();
        }

        /// <summary>
        /// Extension lines reach 300 along the horizontal axis and 200 below joint 1. Example in YX
        /// mode with j1 = (0, 100, 0) and j2 = (0, 400, 50): A1Z runs from (0, 100, 300) to (0,
        /// 100, 50); DimLineA12Y runs from (0, 400, 280) to (0, 100, 280) and shows 300 on Y;
        /// DimLineA12Z runs from (0, -80, 0) to (0, -80, 50) and shows 50 on Z.
        /// </summary>
        private void RedrawA12()
        {
            int deltaL = 300;
            int deltaW = 200;

            var j1 = Joint_1.transform.position;
            var j2 = Joint_2.transform.position;


            //ВИЗУАЛ ЛИНИИ
            RedrawSolidLine(MainSolidLineA1Z,
                IsYX_PlaneMode ? V3_YZ_NewZ(j1, j1.z + deltaL) : V3_YX_NewX(j1, j1.x - deltaL),
                IsYX_PlaneMode ? V3_YZ_NewZ(j1, j2.z) : j1);
            // Outside YX mode the points keep the joint's real x and z, the extension goes to x -
            // 300, and the dimension line sits at x - 280, inside the extension end.
            RedrawSolidLineConnectToJoint(MainSolidLineA1Y,
                IsYX_PlaneMode ? V3_YZ_NewY(j1, j1.y - deltaW) : V3_YX_NewY(j1, j1.y - deltaW),
                IsYX_PlaneMode ? V3_YZ(j1) : j1, j1);

            RedrawSolidLineConnectToJoint(MainSolidLineA12Y,
                IsYX_PlaneMode ? V3_YZ_NewY(j2, j1.y - deltaW) : V3_YX_NewY(j2, j1.y - deltaW),
                IsYX_PlaneMode ? V3_YZ(j2) : j2, j2);
            RedrawSolidLineConnectToJoint(MainSolidLineA2Z,
                IsYX_PlaneMode ? V3_YZ_NewZ(j2, j1.z + deltaL) : V3_YX_NewX(j2, j1.x - deltaL),
                IsYX_PlaneMode ? V3_YZ(j2) : j2, j2);


            //ВИЗУАЛ РАЗМЕРНОЙ ЛИНИИ
            DimLineA12Y.GetComponent<DimensionLine>().SetNewPositions(
                IsYX_PlaneMode ? V3_YZ_NewZ(j2, j1.z + deltaL - DeltaDimensionLine) :
                V3_YX_NewX(j2, j1.x - deltaL + DeltaDimensionLine),
                IsYX_PlaneMode ? V3_YZ_NewZ(j1, j1.z + deltaL - DeltaDimensionLine) :
                V3_YX_NewX(j1, j1.x - deltaL + DeltaDimensionLine), (j2.y - j1.y), SnapAxis.Y);
            DimLineA12Z.GetComponent<DimensionLine>().SetNewPositions(
                IsYX_PlaneMode ? V3_YZ_NewY(j1, j1.y - deltaW + DeltaDimensionLine) :
                V3_YX_NewY(j1, j1.y - deltaW + DeltaDimensionLine),
                IsYX_PlaneMode ? V3_YZ_NewY(j2, j1.y - deltaW + DeltaDimensionLine) :
                V3_YX_NewY(j2, j1.y - deltaW + DeltaDimensionLine), IsYX_PlaneMode ? (j2.z - j1.z) : (j2.x - j1.x),
                IsYX_PlaneMode ? SnapAxis.Z : SnapAxis.X);

            LastJ1_Pos = j1;
            LastJ2_Pos = j2;
        }

        /// <summary>
        /// Uses joint 1's horizontal reference, so the A23 extension and dimension line line up
        /// with the A12 ones; the value is the rise from joint 2 to joint 3.
        /// </summary>
        private void RedrawA23()
        {
            int deltaL = 300;

            var j1 = Joint_1.transform.position;
            var j2 = Joint_2.transform.position;
            var j3 = Joint_3.transform.position;


            //ВИЗУАЛ ЛИНИИ
            RedrawSolidLineConnectToJoint(MainSolidLineA3Z,
                IsYX_PlaneMode ? V3_YZ_NewZ(j3, j1.z + deltaL) : V3_YX_NewX(j3, j1.x - deltaL),
                IsYX_PlaneMode ? V3_YZ(j3) : j3, j3);


            //ВИЗУАЛ РАЗМЕРНОЙ ЛИНИИ
            DimLineA23Y.GetComponent<DimensionLine>().SetNewPositions(
                IsYX_PlaneMode ? V3_YZ_NewZ(j3, j1.z + deltaL - DeltaDimensionLine) :
                V3_YX_NewX(j3, j1.x - deltaL + DeltaDimensionLine),
                IsYX_PlaneMode ? V3_YZ_NewZ(j2, j1.z + deltaL - DeltaDimensionLine) :
                V3_YX_NewX(j2, j1.x - deltaL + DeltaDimensionLine), (j3.y - j2.y), SnapAxis.Y);

            LastJ2_Pos = j2;
            LastJ3_Pos = j3;
        }

        /// <summary>
        /// Uses joint 3 as the horizontal reference with a 250 offset, and the A34Y extension
        /// starts 200 above joint 6's height, so this pair also needs Joint_6 assigned.
        /// </summary>
        private void RedrawA34()
        {
            int deltaL = 250;
            int deltaW = 200;

            var j6 = Joint_6.transform.position;
            var j3 = Joint_3.transform.position;
            var j4 = Joint_4.transform.position;


            //ВИЗУАЛ ЛИНИИ
            RedrawSolidLineConnectToJoint(MainSolidLineA4Z,
                IsYX_PlaneMode ? V3_YZ_NewZ(j4, j3.z + deltaL) : V3_YX_NewX(j4, j3.x - deltaL),
                IsYX_PlaneMode ? V3_YZ(j4) : j4, j4);
            RedrawSolidLine(MainSolidLineA34Y, IsYX_PlaneMode ? V3_YZ_NewY(j3, j6.y + deltaW) : V3_YX_NewY(j3, j6.y + deltaW),
                IsYX_PlaneMode ? V3_YZ(j3) : j3);

            //ВИЗУАЛ РАЗМЕРНОЙ ЛИНИИ
            DimLineA34Y.GetComponent<DimensionLine>().SetNewPositions(
                IsYX_PlaneMode ? V3_YZ_NewZ(j4, j3.z + deltaL - DeltaDimensionLine) :
                V3_YX_NewX(j4, j3.x - deltaL + DeltaDimensionLine),
                IsYX_PlaneMode ? V3_YZ_NewZ(j3, j3.z + deltaL - DeltaDimensionLine) :
                V3_YX_NewX(j3, j3.x - deltaL + DeltaDimensionLine), (j4.y - j3.y), SnapAxis.Y);

            LastJ3_Pos = j3;
            LastJ4_Pos = j4;
        }

        /// <summary>
        /// The dimension sits at joint 6's height plus 200 minus the inset. Its value is joint 5
        /// minus joint 4, along z in YX mode or x otherwise, and editing it moves joint 5 relative
        /// to joint 4.
        /// </summary>
        private void RedrawA45()
        {
            int deltaW = 200;

            var j3 = Joint_3.transform.position;
            var j4 = Joint_4.transform.position;
            var j5 = Joint_5.transform.position;
            var j6 = Joint_6.transform.position;


            //ВИЗУАЛ ЛИНИИ
            RedrawSolidLineConnectToJoint(MainSolidLineA5Y,
                IsYX_PlaneMode ? V3_YZ_NewY(j5, j6.y + deltaW) : V3_YX_NewY(j5, j6.y + deltaW),
                IsYX_PlaneMode ? V3_YZ(j5) : j5, j5);


            //ВИЗУАЛ РАЗМЕРНОЙ ЛИНИИ
            DimLineA45Z.GetComponent<DimensionLine>().SetNewPositions(
                IsYX_PlaneMode ? V3_YZ_NewY(j3, j6.y + deltaW - DeltaDimensionLine) :
                V3_YX_NewY(j3, j6.y + deltaW - DeltaDimensionLine),
                IsYX_PlaneMode ? V3_YZ_NewY(j5, j6.y + deltaW - DeltaDimensionLine) :
                V3_YX_NewY(j5, j6.y + deltaW - DeltaDimensionLine), IsYX_PlaneMode ? (j5.z - j4.z) : (j5.x - j4.x),
                IsYX_PlaneMode ? SnapAxis.Z : SnapAxis.X);

            LastJ4_Pos = j4;
            LastJ5_Pos = j5;
        }

        /// <summary>
        /// Placed at the same height as A45, so both horizontal dimensions share one row above
        /// joint 6; the value is joint 6 minus joint 5.
        /// </summary>
        private void RedrawA56()
        {
            int deltaW = 200;

            var j5 = Joint_5.transform.position;
            var j6 = Joint_6.transform.position;


            //ВИЗУАЛ ЛИНИИ
            RedrawSolidLineConnectToJoint(MainSolidLineA6Y,
                IsYX_PlaneMode ? V3_YZ_NewY(j6, j6.y + deltaW) : V3_YX_NewY(j6, j6.y + deltaW),
                IsYX_PlaneMode ? V3_YZ(j6) : j6, j6);


            //ВИЗУАЛ РАЗМЕРНОЙ ЛИНИИ
            DimLineA56Z.GetComponent<DimensionLine>().SetNewPositions(
                IsYX_PlaneMode ? V3_YZ_NewY(j5, j6.y + deltaW - DeltaDimensionLine) :
                V3_YX_NewY(j5, j6.y + deltaW - DeltaDimensionLine),
                IsYX_PlaneMode ? V3_YZ_NewY(j6, j6.y + deltaW - DeltaDimensionLine) :
                V3_YX_NewY(j6, j6.y + deltaW - DeltaDimensionLine), IsYX_PlaneMode ? (j6.z - j5.z) : (j6.x - j5.x),
                IsYX_PlaneMode ? SnapAxis.Z : SnapAxis.X);

            LastJ5_Pos = j5;
            LastJ6_Pos = j6;
        }

        /// <summary>
        /// The baseline is a fixed world y = -200, not relative to the joints, and in YX mode the
        /// two-argument Vector3 constructor leaves z at 0. Example with j1.x = 0 and j4.x = 350:
        /// the dimension runs from (0, -200, 0) to (350, -200, 0) and shows 350; entering 400 sets
        /// joint 4's x to 400.
        /// </summary>
        private void RedrawA14()
        {
            int deltaW = 200;

            var j1 = Joint_1.transform.position;
            var j4 = Joint_4.transform.position;

            RedrawSolidLineConnectToJoint(MainSolidLineA14Y_1,
                IsYX_PlaneMode ? new Vector3(j1.x, -deltaW) : new Vector3(0, -deltaW, j1.z),
                j1, j1);
            // Three points: from the baseline up to joint 4's flattened position (z set to 0 in YX
            // mode, x set to 0 otherwise), then on to joint 4 itself.
            RedrawSolidLine(MainSolidLineA14Y_2,
                new[]
                {
                    IsYX_PlaneMode ? new Vector3(j4.x, -deltaW) : new Vector3(0, -deltaW, j4.z),
                    IsYX_PlaneMode ? new Vector3(j4.x, j4.y) : new Vector3(0, j4.y, j4.z), j4
                });
            DimLineA14Y.GetComponent<DimensionLine>().SetNewPositions(
                IsYX_PlaneMode ? new Vector3(j1.x, -deltaW) : new Vector3(0, -deltaW, j1.z),
                IsYX_PlaneMode ? new Vector3(j4.x, -deltaW) : new Vector3(0, -deltaW, j4.z),
                IsYX_PlaneMode ? j4.x - j1.x : j4.z - j1.z, IsYX_PlaneMode ? SnapAxis.X : SnapAxis.Z);


            LastJ1_Pos = j1;
            LastJ4_Pos = j4;
        }

        /// <summary>
        /// Each ChangeVisibility method toggles exactly the objects that the matching Redraw method
        /// writes.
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

        private void ChangeVisibilityA34(bool visible)
        {
            MainSolidLineA4Z.SetActive(visible);
            MainSolidLineA34Y.SetActive(visible);
            DimLineA34Y.gameObject.SetActive(visible);
        }

        private void ChangeVisibilityA45(bool visible)
        {
            MainSolidLineA5Y.SetActive(visible);
            DimLineA45Z.gameObject.SetActive(visible);
        }

        private void ChangeVisibilityA56(bool visible)
        {
            MainSolidLineA6Y.SetActive(visible);
            DimLineA56Z.gameObject.SetActive(visible);
        }

        private void ChangeVisibilityA14(bool visible)
        {
            MainSolidLineA14Y_1.SetActive(visible);
            MainSolidLineA14Y_2.SetActive(visible);
            DimLineA14Y.gameObject.SetActive(visible);
        }

        /// <summary>
        /// Gives each clone a fixed hierarchy name instead of Unity's default clone name; Start
        /// calls it only after every object exists.
        /// </summary>
        private void SetNames()
        {
            MainSolidLineA1Z.name = "MainSolidLineA1Z";
            MainSolidLineA1Y.name = "MainSolidLineA1Y";
            MainSolidLineA12Y.name = "MainSolidLineA12Y";
            MainSolidLineA2Z.name = "MainSolidLineA2Z";

            MainSolidLineA3Z.name = "MainSolidLineA3Z";

            MainSolidLineA4Z.name = "MainSolidLineA4Z";
            MainSolidLineA34Y.name = "MainSolidLineA34Y";

            MainSolidLineA5Y.name = "MainSolidLineA5Y";

            MainSolidLineA6Y.name = "MainSolidLineA6Y";

            MainSolidLineA14Y_1.name = "MainSolidLineA14Y_1";
            MainSolidLineA14Y_2.name = "MainSolidLineA14Y_2";


            DimLineA12Y.name = "DimLineA12Y";
            DimLineA12Z.name = "DimLineA12Z";

            DimLineA23Y.name = "DimLineA23Y";

            DimLineA34Y.name = "DimLineA34Y";

            DimLineA45Z.name = "DimLineA45Z";

            DimLineA56Z.name = "DimLineA56Z";

            DimLineA14Y.name = "DimLineA14Y";
        }
    }
