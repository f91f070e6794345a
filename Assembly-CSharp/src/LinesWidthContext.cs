/*
 * Keeps the widths of the scene's LineRenderer lines matched to the current fixed camera view.
 * Each line kind has a base width that is passed through CameraHelper.GetLineWidthInWorld before
 * it is applied. ChangeLinesWidth runs once in Start and again on every
 * CameraSizeHandler.OnCameraSizeChanged event. It finds the floor grid by object name and the
 * other kinds by tag, then writes the same start and end width to each LineRenderer it finds.
 */
using Assets.Scripts.Common;
using Assets.Scripts.Helper.Camera;
using UnityEngine;

public class LinesWidthContext : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can read it from their own Start or later.
    /// </summary>
    public static LinesWidthContext Instance;
    /// <summary>
    /// Must be assigned before Start, which subscribes to its OnCameraSizeChanged event.
    /// </summary>
    public CameraSizeHandler CameraSizeHandler;

    /// <summary>
    /// 地面线宽度
    /// </summary>
    private readonly float FloorLineWidth = 0.5f;

    /// <summary>
    /// 标记线宽度
    /// </summary>
    private readonly float DimensionLineWidth = 1f;

    /// <summary>
    /// 主线线宽度
    /// </summary>
    private readonly float MainSolidLineWidth = 1f;

    /// <summary>
    /// 运动链线宽度
    /// </summary>
    private float KinematicLinkLineWidth = 2f;

    /// <summary>
    /// 吸附线宽度
    /// </summary>
    private readonly float SnapLineWidth = 3f;

    /// <summary>
    /// GameObject.Find matches this name against active objects only, and only the first match is
    /// resized.
    /// </summary>
    private readonly string FloorLineName = "GridLine";

    /// <summary>
    /// 根据相机固定视图大小变更后缩放线宽度(测试用)
    /// </summary>
    public float ScaledFloorLineWidth { get { return CameraHelper.GetLineWidthInWorld(this.FloorLineWidth); } }
    /// <summary>
    /// These properties convert the base widths on each read, so they follow the current view
    /// without ChangeLinesWidth being called.
    /// </summary>
    public float ScaledDimensionLineWidth { get { return CameraHelper.GetLineWidthInWorld(this.DimensionLineWidth); } }
    public float ScaledMainSolidLineWidth { get { return CameraHelper.GetLineWidthInWorld(this.MainSolidLineWidth); } }
    public float ScaledKinematicLinkLineWidth { get { return CameraHelper.GetLineWidthInWorld(this.KinematicLinkLineWidth); } }
    public float ScaledSnapLineWidth { get { return CameraHelper.GetLineWidthInWorld(this.SnapLineWidth); } }
    /// <summary>
    /// Only stores the new base width; lines already in the scene keep their old width until
    /// ChangeLinesWidth runs again.
    /// </summary>
    public void ChangeKinematicLineWidth(float width)
    {
        this.KinematicLinkLineWidth = width;
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        this.CameraSizeHandler.OnCameraSizeChanged += ChangeLinesWidth;
        // Applied once here because the event only fires on later camera size changes.
        ChangeLinesWidth();
    }

    /// <summary>
    /// 修改场景中所有线的宽度为适合当前固定视图的大小
    /// </summary>
    public void ChangeLinesWidth()
    {
        this.ChangeLineWidthByName(FloorLineName, FloorLineWidth);
        this.ChangeLineWidthByTagName(PublicConstants.dimensionLineTag, DimensionLineWidth);
        this.ChangeLineWidthByTagName(PublicConstants.mainSolidLineTag, MainSolidLineWidth);
        this.ChangeLineWidthByTagName(PublicConstants.kinematicLinkTag, KinematicLinkLineWidth);
        // Snap lines are the only kind that passes true to skip inactive objects.
        this.ChangeLineWidthByTagName(PublicConstants.snapLineTag, SnapLineWidth, true);
    }

    private void ChangeLineWidthByName(string objectName, float lineWidth, bool skipInactiveObject = false)
    {
        GameObject lineObj = GameObject.Find(objectName);
        if (lineObj != null)
        {
            if (skipInactiveObject && lineObj.activeSelf == false)
                return;

            LineRenderer lineRenderer = lineObj.GetComponent<LineRenderer>();
            if (lineRenderer != null)
            {
                // The stored base width is converted here, not ahead of time, so each call uses
                // the current camera size.
                this.SetLineWidth(lineRenderer, CameraHelper.GetLineWidthInWorld(lineWidth));
            }
        }
    }
    private void ChangeLineWidthByTagName(string tagName, float lineWidth, bool skipInactiveObject = false)
    {
        var lineObjs = GameObject.FindGameObjectsWithTag(tagName);
        foreach (var lineObj in lineObjs)
        {
            if (skipInactiveObject && lineObj.activeSelf == false)
                return;

            LineRenderer lineRenderer = lineObj.GetComponent<LineRenderer>();
            if (lineRenderer != null)
            {
                this.SetLineWidth(lineRenderer, CameraHelper.GetLineWidthInWorld(lineWidth));
            }  
        }
    }

    private void SetLineWidth(LineRenderer lineRenderer, float lineWidth)
    {
        if (lineRenderer != null)
        {
            lineRenderer.startWidth = lineWidth;
            lineRenderer.endWidth = lineWidth;
        }
    }
}
