/*
 * Draws a linear-axis limit gizmo along local x, measured from the scaled design-time value. It
 * shows an interval bar from MinValue up to an arrow cone near MaxValue, end planes at both
 * limits, and captions with RealMinValue and RealMaxValue. Update compares the main camera's
 * orthographic size and viewport rect, and the limit values, against saved copies. On a change it
 * realigns the gizmo, then sets bar thickness, cone, bar length and end planes in that order,
 * because each later step reads the scale an earlier one set.
 */
using Assets.Scripts.Common;
using static Assets.Scripts.Common.Utils.MathUtils;
using Assets.Scripts.Helper;
using Assets.Scripts.Helper.Camera;
using UnityEngine;

public class LinearLimits : Limits
{
    public GameObject IntervalObject;
    public GameObject ArrowCone;
    public GameObject MinPosPlane;
    public GameObject MaxPosPlane;
    public Caption MinCaption;
    public Caption MaxCaption;
    private float lineWidth = 2;
    private float SavedCameraOrtographicSize;
    private Rect SavedCameraRect;
    
    private Vector3 DefaultImagesScale;

    float ArrowScaleParameter = 10;     // arrow scale parameter = Interval scale x / ArrowScaleParameter

    public override void Redraw()
    {
        base.Redraw();

        if (!SelectedTransform)
        {
            return;
        }

        // Reversed limits leave the previous pose untouched.
        if (!transform || MinValue > MaxValue)
        {
            return;
        }

        // Scaling from the size captured in Awake makes ImagesScale multiply the original size
        // instead of compounding on each redraw.
        MinPosPlane.transform.localScale = MaxPosPlane.transform.localScale = DefaultImagesScale * ImagesScale;

        gameObject.transform.position = SelectedTransform.position;

        if (RotationByHomeDir)
        {
            // With RotationByHomeDir the gizmo faces HomeDirection and ignores the selected
            // transform's rotation; IsInverted switches the second look direction between +x and
            // -x.
            gameObject.transform.rotation = Quaternion.LookRotation(HomeDirection) * Quaternion.LookRotation(new Vector3(IsInverted ? -1 : 1, 0, 0));
        }
        else
        {
            // Otherwise the gizmo follows the selected transform, turned 180 degrees about z
            // unless inverted, which reverses local x.
            gameObject.transform.rotation = SelectedTransform.rotation * (IsInverted ? Quaternion.identity : Quaternion.Euler(0, 0, 180));
        }
        return;
    }

    private new void Awake()
    {
        // Captured before any redraw rescales the planes.
        DefaultImagesScale = MinPosPlane.transform.localScale;
    }

    private new void Start()
    {
        if (!SelectedTransform)
        {
            gameObject.SetActive(false);
        }

        // CachedMaxValue 1000 differs from the MaxValue default of 180, so the first Update sees a
        // change and draws.
        CachedMinValue = 0;
        CachedMaxValue = 1000;
        CachedDesignTimeValue = 0;
        CachedIsInvertedFlag = false;
    }

    // Update is called once per frame
    private new void Update()
    {
        if (!SelectedTransform)
        {
            return;
        }

        if (SavedCameraOrtographicSize != Camera.main.orthographicSize ||
            !Equals(SavedCameraRect, Camera.main.rect) || ValuesChanged())
        {
            Redraw();
            // Thickness comes from CameraHelper converting lineWidth (2) to world units for the
            // current camera, so it is recalculated whenever zoom or the viewport changes.
            SetDistanceLineThickness(CameraHelper.GetLineWidthInWorld(lineWidth));
            SetArrowConePositionsAndScale();
            SetDistanceLineLength();
            SetMinMaxLimiters();
        }
        // The block above does not refresh the value caches, so this check repeats; when values
        // changed, Redraw runs again here and then the caches are stored.
        if (ValuesChanged())
        {
            Redraw();
            CachedMinValue = MinValue;
            CachedMaxValue = MaxValue;
            CachedDesignTimeValue = DesignTimeValue;
            CachedScaleValue = Scale;
            CachedSelectedWorldMatrix = SelectedTransform.localToWorldMatrix;
            CachedIsInvertedFlag = IsInverted;
        }
    }

    private void SetDistanceLineLength()
    {
        if (IntervalObject == null)
        {
            return;
        }
        var arrowConeScaleX = ArrowCone.transform.localScale.x;

        // Worked example: Min 0, Max 1000, scaled design value 0 and cone scale 20 give a begin of
        // 0 and a length of 980. The bar is centred at 490 with a y scale of 490, so it ends where
        // the cone sits.
        var beginPos = MinValue - ScaledDesignTimeValue;
        float multiplier = System.Math.Abs(MaxValue - ScaledDesignTimeValue - arrowConeScaleX - beginPos);

        IntervalObject.transform.localPosition = new Vector3(beginPos + multiplier / 2, 0, 0);
        IntervalObject.transform.localScale = new Vector3(IntervalObject.transform.localScale.x, multiplier / 2, IntervalObject.transform.localScale.z);
    }

    private void SetDistanceLineThickness(float lineWidth)
    {
        // Sets x and z to the width; y is copied from the gizmo's own scale and replaced by
        // SetDistanceLineLength right after.
        IntervalObject.transform.localScale = new Vector3(lineWidth, gameObject.transform.localScale.y, lineWidth);
    }

    private void SetArrowConePositionsAndScale()
    {
        if (ArrowCone == null)
        {
            return;
        }

        // The cone is ten times the bar thickness and is pulled back from MaxValue by that size,
        // e.g. thickness 2 gives a 20-unit cone at Max minus 20.
        var scaleCoeff = IntervalObject.transform.localScale.x * ArrowScaleParameter;
        ArrowCone.transform.localScale = new Vector3(scaleCoeff, scaleCoeff, scaleCoeff);

        float coneOffset = scaleCoeff;
        ArrowCone.transform.localPosition = new Vector3(MaxValue - ScaledDesignTimeValue - coneOffset, ArrowCone.transform.localPosition.y, ArrowCone.transform.localPosition.z);

        // The camera snapshot is saved here, so Update's camera comparison settles only after this
        // method has run.
        SavedCameraOrtographicSize = Camera.main.orthographicSize;
        SavedCameraRect = Camera.main.rect;
    }

    private void SetMinMaxLimiters()
    {
        MinPosPlane.transform.localPosition = new Vector3(MinValue - ScaledDesignTimeValue, 0, 0);
        MaxPosPlane.transform.localPosition = new Vector3(MaxValue - ScaledDesignTimeValue, 0, 0);

        // With RotationByHomeDir the captions snap to the axis from GetSnapAxisByHomeDir and get
        // 185 as the last argument; otherwise they snap to X and get 50.
        MinCaption.ShowCaption(RealMinValue.ToString(), MinPosPlane.transform.position,
                               RotationByHomeDir ? GetSnapAxisByHomeDir() : SnapAxis.X, RotationByHomeDir ? 185 : 50);
        MaxCaption.ShowCaption(RealMaxValue.ToString(), MaxPosPlane.transform.position, RotationByHomeDir ? GetSnapAxisByHomeDir() : SnapAxis.X, RotationByHomeDir ? 185 : 50);
    }

    private SnapAxis GetSnapAxisByHomeDir()
    {
        // HomeDirection equal to LeftAxisX or LeftAxisY snaps to X, and any other direction to Y;
        // Vector3 == compares approximately, so tiny float differences still match.
        if (HomeDirection == LeftAxisX || HomeDirection == LeftAxisY)
        {
            return SnapAxis.X;
        }

        return SnapAxis.Y;
    }

    private bool ValuesChanged()
    {
        return CachedMinValue != MinValue ||
            CachedMaxValue != MaxValue ||
            CachedRealMinValue != RealMinValue ||
            CachedRealMaxValue != RealMaxValue ||
            CachedDesignTimeValue != DesignTimeValue ||
            CachedScaleValue != Scale ||
            CachedIsInvertedFlag != IsInverted ||
            CachedSelectedWorldMatrix != SelectedTransform.localToWorldMatrix;
    }
}
