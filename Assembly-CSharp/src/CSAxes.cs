/*
 * Draws a coordinate-system gizmo made of three axis cylinders, optional arrow cones, rotate
 * arrows and a name caption, and keeps it at a constant on-screen size. The axes are the first
 * three children, in X, Y, Z order. Each camera size change raised by CameraSizeHandler runs
 * CheckSize. CheckSize sets the cylinder thickness from a pixel width, then places and scales the
 * cones from those new cylinder transforms, then repositions the caption. Update also moves the
 * caption when the object moves or rotates. GetMesh bakes the axes and cones into one mesh, which
 * ImagedCS uses to build its collider.
 */
using Assets.Scripts.Helper.Camera;
using UnityEngine;
using UnityEngine.Events;

public class CSAxes : MonoBehaviour
{
    public bool AutoResizing = true;
    /// <summary>
    /// Length of each cylinder as a multiple of its width: SetCylinderThickness scales Y by this
    /// value times the world line width.
    /// </summary>
    private float axisLineLength = 50f;//Keep in sync with Prefabs//ImagedCS/Axes/X/Arrow

    //Coordinate system (axes every objects is drawn in)
    private GameObject AxisX => transform.GetChild(0).gameObject;
    private GameObject AxisY => transform.GetChild(1).gameObject;
    private GameObject AxisZ => transform.GetChild(2).gameObject;

    public GameObject ArrowX;
    public GameObject ArrowY;
    public GameObject ArrowZ;
    public GameObject ArrowConeX;
    public GameObject ArrowConeY;
    public GameObject ArrowConeZ;
    /// <summary>
    /// Cone size as a multiple of the X cylinder's width; with a width of 0.02 the cones get a
    /// uniform scale of 0.2.
    /// </summary>
    private readonly float ArrowScaleParameter = 10f;//Keep in sync with Prefabs//ImagedCS/Axes/X/ArrowCone

    /// <summary>
    /// Converted to world units on every resize, so the axes keep this screen width at any zoom.
    /// </summary>
    private static readonly float AxisLinesThickness = 1f;//in pixels

    public bool CSCaptionEnabled = false;
    public Caption CSName;
    /// <summary>
    /// Pixel gap between the origin and the caption, turned into a world offset below the origin in
    /// UpdateCaption; each UpdateCaption call overwrites it.
    /// </summary>
    private float CaptionMargin = 18f;//in pixels

    /// <summary>
    /// All arrows are hidden first so only the requested ones stay visible; any other SnapAxis
    /// value, such as None, leaves all three hidden.
    /// </summary>
    public void ShowRotateArrow(SnapAxis type)
    {
        HideAllArrows();

        switch (type)
        {
            case SnapAxis.X:
                ArrowX.SetActive(true);
                break;
            case SnapAxis.Y:
                ArrowY.SetActive(true);
                break;
            case SnapAxis.Z:
                ArrowZ.SetActive(true);
                break;
            case SnapAxis.All:
                ArrowX.SetActive(true);
                ArrowY.SetActive(true);
                ArrowZ.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Builds a new mesh in this object's local space: each part's matrix maps its local vertices
    /// to world space and back into this transform. Vertex colours are appended in the same order
    /// as the combine entries, so they line up with the vertices CombineMeshes appends. The caller
    /// owns the returned mesh.
    /// </summary>
    public Mesh GetMesh()
    {
        Mesh finalMesh = new Mesh();
        CombineInstance[] combine = new CombineInstance[3];

        System.Collections.Generic.List<Color> meshVertexColorsList = new System.Collections.Generic.List<Color>();

        Mesh subMeshX = AxisX.GetComponent<MeshFilter>().sharedMesh;
        Mesh subMeshY = AxisY.GetComponent<MeshFilter>().sharedMesh;
        Mesh subMeshZ = AxisZ.GetComponent<MeshFilter>().sharedMesh;

        combine[0].mesh = subMeshX;
        combine[0].transform = transform.worldToLocalMatrix * AxisX.transform.localToWorldMatrix;
        meshVertexColorsList.AddRange(subMeshX.colors);

        combine[1].mesh = subMeshY;
        combine[1].transform = transform.worldToLocalMatrix * AxisY.transform.localToWorldMatrix;
        meshVertexColorsList.AddRange(subMeshY.colors);

        combine[2].mesh = subMeshZ;
        combine[2].transform = transform.worldToLocalMatrix * AxisZ.transform.localToWorldMatrix;
        meshVertexColorsList.AddRange(subMeshZ.colors);

        // Cones are included only when all three are assigned; the array grows from three to six
        // entries, so indices 3 to 5 hold X, Y and Z.
        if (ArrowConeX && ArrowConeY && ArrowConeZ)
        {
            System.Array.Resize(ref combine, combine.Length + 3);

            combine[3].mesh = ArrowConeX.GetComponent<MeshFilter>().sharedMesh;
            combine[3].transform = transform.worldToLocalMatrix * ArrowConeX.transform.localToWorldMatrix;
            meshVertexColorsList.AddRange(combine[3].mesh.colors);

            combine[4].mesh = ArrowConeY.GetComponent<MeshFilter>().sharedMesh;
            combine[4].transform = transform.worldToLocalMatrix * ArrowConeY.transform.localToWorldMatrix;
            meshVertexColorsList.AddRange(combine[4].mesh.colors);

            combine[5].mesh = ArrowConeZ.GetComponent<MeshFilter>().sharedMesh;
            combine[5].transform = transform.worldToLocalMatrix * ArrowConeZ.transform.localToWorldMatrix;
            meshVertexColorsList.AddRange(combine[5].mesh.colors);
        }

        finalMesh.CombineMeshes(combine);
        finalMesh.SetColors(meshVertexColorsList);
        return finalMesh;
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void HideAllArrows()
    {
        ArrowX.SetActive(false);
        ArrowY.SetActive(false);
        ArrowZ.SetActive(false);
    }

    public void HideCaption()
    {
        CSName?.gameObject.SetActive(false);
    }

    /// <summary>
    /// The caption sits straight below the origin along world Y, by the margin converted from
    /// pixels to world units. When captions are disabled, the caption object is only deactivated
    /// and name is ignored.
    /// </summary>
    public void UpdateCaption(string name, float captionMargin = 18f)
    {
        if (CSName)
        {
            CaptionMargin = captionMargin;
            CSName.gameObject.SetActive(CSCaptionEnabled);
            if (CSCaptionEnabled)
            {
                CSName.ShowCaption(name , transform.position - new Vector3(0, CameraHelper.GetLineWidthInWorld(CaptionMargin), 0), SnapAxis.None);
            }
        }
    }

    private void Start()
    {
        // CheckSize runs on every camera size change; this requires a CameraSizeHandler on the
        // same object.
        GetComponent<CameraSizeHandler>().OnCameraSizeChanged += CheckSize;
    }

    /// <summary>
    /// Last transform seen by Update, used to reposition the caption only after the object moves or
    /// rotates.
    /// </summary>
    private Vector3 LastPosition;
    private Quaternion LastRotation;

    private void Update()
    {
        if (CSCaptionEnabled && CSName)
        {
            if (LastPosition != transform.position || LastRotation != transform.rotation)
            {
                LastPosition = transform.position;
                LastRotation = transform.rotation;
                // Passing 18 restores CaptionMargin to 18 pixels, overriding any custom margin
                // from an earlier call.
                UpdateCaption(CSName.CaptionString, 18);
            }
        }
    }

    /// <summary>
    /// Thickness is set before the cones, because cone placement reads the axis positions and scale
    /// that SetCylinderThickness just wrote. The caption is refreshed even when AutoResizing is
    /// off.
    /// </summary>
    public void CheckSize()
    {
        if (AutoResizing)
        {
            ChangeCylinderThickness(AxisLinesThickness);
            SetArrowConePositionsAndScale();
        }
        if (CSCaptionEnabled && CSName)
        {
            UpdateCaption(CSName.CaptionString);
        }
    }

    /// <summary>
    /// Change axis lines thickness
    /// </summary>
    /// <param name="lineWidth">line width in pixels</param>
    private void ChangeCylinderThickness(float lineWidth)
    {
        SetCylinderThickness(AxisX, CameraHelper.GetLineWidthInWorld(lineWidth));
        SetCylinderThickness(AxisY, CameraHelper.GetLineWidthInWorld(lineWidth));
        SetCylinderThickness(AxisZ, CameraHelper.GetLineWidthInWorld(lineWidth));
    }

    /// <summary>
    /// Set cylinder thickness
    /// </summary>
    /// <param name="gameObject">cylinder gameObject</param>
    /// <param name="lineWidth">desired diameter</param>
    private void SetCylinderThickness(GameObject gameObject, float lineWidth)
    {
        if (gameObject != null)
        {
            MeshFilter cylinder = gameObject.GetComponent<MeshFilter>();

            if (cylinder != null)
            {
                // Example: a world width of 0.02 gives a scale of (0.02, 1, 0.02), a length of 50
                // times the width.
                cylinder.transform.localScale = new Vector3(lineWidth, axisLineLength * lineWidth, lineWidth);
                Vector3 tmpPos = cylinder.transform.localPosition;
                // Only the component along which the cylinder is already offset moves. A non-zero
                // x or y becomes the Y scale, a non-zero z becomes its negative, and zero
                // components stay zero, so in the example an X offset becomes 1.
                tmpPos.x = tmpPos.x != 0 ? cylinder.transform.localScale.y : 0;
                tmpPos.y = tmpPos.y != 0 ? cylinder.transform.localScale.y : 0;
                tmpPos.z = tmpPos.z != 0 ? -cylinder.transform.localScale.y : 0;

                cylinder.transform.localPosition = tmpPos;
            }
        }
    }

    private void SetArrowConePositionsAndScale()
    {
        // Each cone goes to twice one component of its axis object's local position: z for X, x
        // for Y, y for Z. All three cones share one uniform scale taken from the X cylinder's
        // width.
        if (ArrowConeX != null && ArrowConeY != null && ArrowConeZ != null)
        {
            Vector3 posX = AxisX.transform.localPosition;
            Vector3 posY = AxisY.transform.localPosition;
            Vector3 posZ = AxisZ.transform.localPosition;

            ArrowConeX.transform.localPosition = new Vector3(posX.x, posX.y, 2f * posX.z);
            ArrowConeY.transform.localPosition = new Vector3(2f * posY.x, posY.y, posY.z);
            ArrowConeZ.transform.localPosition = new Vector3(posZ.x, 2f * posZ.y, posZ.z);

            float scale = AxisX.transform.localScale.x * ArrowScaleParameter;
            ArrowConeX.transform.localScale = new Vector3(scale, scale, scale);
            ArrowConeY.transform.localScale = new Vector3(scale, scale, scale);
            ArrowConeZ.transform.localScale = new Vector3(scale, scale, scale);
        }
    }
}
