/*
 * Base component for a joint's limit gizmo. It holds the selected transform, min/max, real
 * min/max, home, design-time value, scale, inversion and home direction, plus Cached* copies that
 * subclasses compare against to decide when to redraw. Select activates the object if needed and
 * stores every value. ChangeLimits updates the values but leaves the transform, activation and
 * RotationByHomeDir alone. Redraw is an empty hook for subclasses to override.
 */
using UnityEngine;


public class Limits : MonoBehaviour
{
    public Transform SelectedTransform;

    [Header("Limit params")]
    public float MinValue = -180;
    public float MaxValue = 180;
    public float RealMinValue = -180;
    public float RealMaxValue = 180;
    public float HomeValue;
    public float DesignTimeValue;
    public float Scale = 1;
    public bool IsInverted;
    public float ImagesScale = 1;
    public Vector3 HomeDirection = new Vector3(1, 0);
    protected bool CachedIsInvertedFlag;
    protected float CachedMaxValue;
    protected float CachedMinValue;
    protected float CachedRealMaxValue;
    protected float CachedRealMinValue;
    protected float CachedScaleValue;
    protected float CachedDesignTimeValue;
    protected Matrix4x4 CachedSelectedWorldMatrix;
    /// <summary>
    /// Design-time value after Scale, e.g. 30 with Scale 2 gives 60; subclasses measure limit
    /// positions from it.
    /// </summary>
    public float ScaledDesignTimeValue => DesignTimeValue * Scale;
    public bool RotationByHomeDir { get; private set; }

    public virtual void Redraw(){ }

    /// <summary>
    /// If this activates the object for the first time, Unity runs its Awake during Show, before
    /// any of the new values below are assigned.
    /// </summary>
    public void Select(Transform transform, float min, float max, float realMin, float realMax, float home, float designTimeValue, float scale, bool isInverted, Vector3 homeDirection, bool rotationByHomeDir = false)
    {
        if(!gameObject.activeSelf)
        {
            Show();
        }

        SelectedTransform = transform;
        MinValue = min;
        MaxValue = max;
        RealMinValue = realMin;
        RealMaxValue = realMax;
        HomeValue = home;
        DesignTimeValue = designTimeValue;
        Scale = scale;
        IsInverted = isInverted;
        HomeDirection = homeDirection;
        RotationByHomeDir = rotationByHomeDir;
    }

    public void ChangeLimits(float min, float max, float realMin, float realMax, float home, float designTimeValue, float scale, bool isInverted, Vector3 homeDirection)
    {
        MinValue = min;
        MaxValue = max;
        RealMinValue = realMin;
        RealMaxValue = realMax;
        HomeValue = home;
        DesignTimeValue = designTimeValue;
        Scale = scale;
        IsInverted = isInverted;
        HomeDirection = homeDirection;
    }


    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
