/*
 * Draws a rotary-axis limit gizmo. A shaded sector spans MinValue to MaxValue, and markers for
 * home, design-time value, min and max are placed by rotating their parents about local y. Two
 * LineRenderers run from the centre to the min and max markers. Update redraws whenever the
 * limits, design-time value, scale, inversion or the selected transform's world matrix differ from
 * the cached copies, and stores the new values before calling Redraw.
 */
using UnityEngine;
using Assets.Scripts.Common;

public class RotationLimits : Limits
{
    public GameObject SectorObject;
    public LineRenderer MinLine;
    public LineRenderer MaxLine;
    public LineRenderer DesignTimeValueLine;

    public GameObject HomePoint;
    public GameObject DesignTimeValuePoint;
    public GameObject MinPoint;
    public GameObject MaxPoint;


    public override void Redraw()
    {
        base.Redraw();

        // Reversed limits leave the last drawn pose; SelectedTransform is read without a null
        // check here, so it must be set before Redraw is called.
        if (!transform || MinValue > MaxValue)
        {
            return;
        }

        gameObject.transform.position = SelectedTransform.position;
        
        if (RotationByHomeDir)
        {
            gameObject.transform.rotation = Quaternion.LookRotation(-HomeDirection) * Quaternion.LookRotation(new Vector3(0, IsInverted ? -1 : 1, 0));
        }
        else
        {
            gameObject.transform.rotation = SelectedTransform.rotation * (IsInverted ? Quaternion.identity : Quaternion.Euler(0, 0, 180));
        }

        // Устанавливаем позиции точек, и линий - какая точку куда смотрит
        DesignTimeValuePoint.transform.parent.localRotation = Quaternion.Euler(0, -ScaledDesignTimeValue, 0);
        HomePoint.transform.parent.localRotation = Quaternion.Euler(0, HomeValue, 0);
        // Min and max are measured from the design-time direction: design value 30 with Scale 1
        // puts that marker at -30 degrees, and min -90 puts the min marker at -120 degrees about
        // y.
        MinPoint.transform.parent.localRotation = Quaternion.Euler(0, MinValue, 0) * DesignTimeValuePoint.transform.parent.localRotation;
        MaxPoint.transform.parent.localRotation = Quaternion.Euler(0, MaxValue, 0) * DesignTimeValuePoint.transform.parent.localRotation;

        // The sector starts at the min marker's yaw, and its shader angle is the limit span, e.g.
        // -90..90 gives 180.
        SectorObject.transform.localRotation = Quaternion.Euler(0, MinPoint.transform.parent.localEulerAngles.y, 0);
        // Writing to sharedMaterial changes the angle for every renderer that uses that material.
        SectorObject.GetComponent<MeshRenderer>().sharedMaterial.SetFloat(PublicConstants.SectorShaderAngle, System.Math.Abs(MaxValue - MinValue));

        // whole canvas scale
        transform.localScale = new Vector3(ImagesScale, ImagesScale, ImagesScale);

        // Endpoints are read after rescaling, so they follow the markers' final world positions.
        MinLine.positionCount = 2;
        MinLine.SetPosition(0, transform.position);
        MinLine.SetPosition(1, MinPoint.transform.position);

        MaxLine.positionCount = 2;
        MaxLine.SetPosition(0, transform.position);
        MaxLine.SetPosition(1, MaxPoint.transform.position);

        return;
    }

    // Start is called before the first frame update
    private new void Start()
    {
        if (!SelectedTransform)
        {
            gameObject.SetActive(false);
        }

        // These seeds equal the field defaults, so the first redraw comes from the other caches,
        // e.g. the zero matrix differing from any real transform matrix.
        CachedMinValue = -180;
        CachedMaxValue = 180;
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

        if (CachedMinValue != MinValue ||
            CachedMaxValue != MaxValue ||
            CachedDesignTimeValue != DesignTimeValue ||
            CachedScaleValue != Scale ||
            CachedIsInvertedFlag != IsInverted ||
            CachedSelectedWorldMatrix != SelectedTransform.localToWorldMatrix)
        {
            // Caches are stored before Redraw, so a redraw that returns early for reversed limits
            // is not retried until a value changes again.
            CachedMinValue = MinValue;
            CachedMaxValue = MaxValue;
            CachedDesignTimeValue = DesignTimeValue;
            CachedScaleValue = Scale;
            CachedSelectedWorldMatrix = SelectedTransform.localToWorldMatrix;
            CachedIsInvertedFlag = IsInverted;
            Redraw();
        }
    }
}
