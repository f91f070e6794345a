using System;
using Assets.Scripts.Common.Utils;
using Assets.Scripts.Controller.Common;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Скрипт размерностей в рабочей области симулятора
/// </summary>
public class DimensionLine : MonoBehaviour
{
    /// <summary>
    /// Arrow cones are positioned and rotated by this script; both must be assigned, or Redraw logs
    /// the error and the zoom rescale skips the arrows.
    /// </summary>
    public GameObject ArrowStart;
    public GameObject ArrowEnd;

    public GameObject EditableCaptionPrefab;

    // Для зеркального отражения (отрицательных размерностей)
    public bool IsNegative = false;

    // Выключить наффект собственного масштабирования размера конуса(стрелки)
    public bool DisableConeAxisChangingOnScale = false;

    // Точки для хранения линий размерностей
    private Vector3 StartPos;
    private Vector3 EndPos;

    // Подпись
    private EditableCaption CaptionHelper;

    /// <summary>
    /// Raised with the edited caption value, negated back when IsNegative, so listeners receive the
    /// signed coordinate difference.
    /// </summary>
    public event UnityAction<float> OnCaptionEdited;

    // Даёт информацию за сколько нужно отталкиваться при отсчете
    private readonly float ArrowScaleParameter = 10f;

    // Cохранение данных о положении и масштабе камеры, чтобы эта информация не обновлялась каждый кадр
    private float SavedCameraOrtographicSize = 0;
    private Rect SavedCameraRect = new Rect();
    private SnapAxis SavedLastSnapAxis;

    void Start()
    {
        InitCaption();
        SetArrowConeScale(true);
    }

    void Update()
    {
        // Если камера сдвинулась - ОБЯЗАТЕЛЬНО изменим размер конечных частей линии
        SetArrowConeScale();
    }

    private void CaptionHelper_OnCaptionEdited(float value)
    {
        // This undoes the negation applied to the displayed caption in SetNewPositions.
        if (IsNegative) value = -value;

        OnCaptionEdited?.Invoke(value);
    }


    private void InitCaption()
    {
        // Если Subscript уже создан - просто переместим его, если нужно будет
        if (CaptionHelper != null) return;

        CaptionHelper = Instantiate(
                EditableCaptionPrefab, transform).GetComponent<EditableCaption>();

        CaptionHelper.OnCaptionEdited += CaptionHelper_OnCaptionEdited;

        // Для отображения поверх Thin_dashed_line
        CaptionHelper.SetSortingOrder(-1);
    }

    /// <summary>
    /// The caption shows distance rounded to 2 decimals, not the measured span between start and
    /// end.
    /// </summary>
    public void SetNewPositions(Vector3 start, Vector3 end, float distance, SnapAxis snapAxis)
    {
        // Для зеркального отображения отрицательных размерностей
        if (IsNegative) distance = -distance;

        StartPos = start;
        EndPos = end;
        
        // SetNewPositions may be called before this object's Start, so the caption is created on
        // demand.
        if (CaptionHelper == null) InitCaption();
        
        CaptionHelper.Caption = MathUtils.RoundFloat(distance, 2).ToString();

        SavedLastSnapAxis = snapAxis;
        Redraw(snapAxis);
    }

    public void Redraw(SnapAxis SnapAxis)
    {
        try
        {
            LineRenderer RendererA = GetComponent<LineRenderer>();

            RendererA.positionCount = 2;
            RendererA.SetPosition(0, StartPos);
            RendererA.SetPosition(1, EndPos);
            
            // Если координаты начала и конца слишком близко - не рисовать концы линий
            if (Vector3.Distance(StartPos, EndPos) < 50)
            {
                ArrowStart.SetActive(false);
                ArrowEnd.SetActive(false);
            }
            else
            {
                ArrowStart.SetActive(true);
                ArrowEnd.SetActive(true);
            }

            SetArrowConePosition(SnapAxis);

            CaptionHelper.Position = (StartPos + EndPos) / 2;
            CaptionHelper.SetOrientation(SnapAxis);
        }
        catch (Exception ex)
        {
            MLogger.Error(ex);
        }
    }

    // Если осьу должна меняться в размерности (как для всех суставов кроме J1) - необходимо установить
    // DisableConeAxisChangingOnScale в true
    private void SetArrowConeScale(bool forceRedraw = false)
    {
        // Если координаты не будут изменяться - необходимо масштабировать размеры линий относительно оси зума
        // Фактически - скрипт будет вызываться только если камера была перемещена
        if (forceRedraw || SavedCameraOrtographicSize != Camera.main.orthographicSize || SavedCameraRect != Camera.main.rect)
        {
            // Если камера сдвинулась - пересчитать размеры стрелок
            if (ArrowStart != null && ArrowEnd != null)
            {
                LineRenderer CaptionRenderer = gameObject.GetComponent<LineRenderer>();

                // Необходимы для вычисления собственной размерности конусов
                float kx = CaptionRenderer.startWidth * ArrowScaleParameter;
                float ky = CaptionRenderer.startWidth * ArrowScaleParameter;
                float kz = CaptionRenderer.startWidth * ArrowScaleParameter;

                ArrowStart.transform.localScale = new Vector3(kx, ky, kz);
                ArrowEnd.transform.localScale = new Vector3(kx, ky, kz);

                // Изменилась ли ось в размерности (если отсутствие движения было по X-Y - указать вместо оси Z)
                SnapAxis axis = SnapAxis.X;
                // Axis is inferred from which coordinates match: equal x and y means a Z line, and
                // equal x and z means a Y line. Otherwise it falls back to X.
                if (StartPos.x == EndPos.x && StartPos.y == EndPos.y) axis = SnapAxis.Z;
                else if (StartPos.x == EndPos.x && StartPos.z == EndPos.z) axis = SnapAxis.Y;

                SetArrowConePosition(DisableConeAxisChangingOnScale ? SavedLastSnapAxis : axis);

                SavedCameraOrtographicSize = Camera.main.orthographicSize;
                SavedCameraRect = Camera.main.rect;
            }
        }
    }


    private void SetArrowConePosition(SnapAxis SnapAxis)
    {
        // Направление стрелочек и отклонение относительно исходной стрелочки
        int dirda = 1;
        int gr = 0;

        // Значение отклонения от точек начала и конца линии
        float delta = ArrowStart.transform.localScale.x;

        switch (SnapAxis)
        {
            case SnapAxis.X:
                // For reversed lines both cones flip 180 degrees and the inset changes sign, so
                // the arrows still point outward.
                if (StartPos.x > EndPos.x) { dirda = -1; gr = 180; }

                ArrowStart.transform.rotation =
                    Quaternion.Euler(0, -90 + gr, 0);

                ArrowEnd.transform.rotation =
                    Quaternion.Euler(0, 90 - gr, 0);

                ArrowStart.transform.position =
                    new Vector3(StartPos.x + delta * dirda, StartPos.y, StartPos.z);

                ArrowEnd.transform.position =
                    new Vector3(EndPos.x - delta * dirda, EndPos.y, EndPos.z);

                break;

            case SnapAxis.Y:
                if (StartPos.y < EndPos.y) { dirda = -1; gr = 180; }

                ArrowStart.transform.rotation =
                    Quaternion.Euler(-90 + gr, 0, 0);

                ArrowEnd.transform.rotation =
                    Quaternion.Euler(90 - gr, 0, 0);

                ArrowStart.transform.position =
                    new Vector3(StartPos.x, StartPos.y - delta * dirda, StartPos.z);

                ArrowEnd.transform.position =
                    new Vector3(EndPos.x, EndPos.y + delta * dirda, EndPos.z);

                break;

            case SnapAxis.Z:
                if (StartPos.z < EndPos.z) { dirda = -1; gr = 180; }

                ArrowStart.transform.rotation =
                    Quaternion.Euler(-0 - gr, 0, 0);

                ArrowEnd.transform.rotation =
                    Quaternion.Euler(-180 + gr, 0, 0);

                ArrowStart.transform.position =
                    new Vector3(StartPos.x, StartPos.y, StartPos.z - delta * dirda);

                ArrowEnd.transform.position =
                    new Vector3(EndPos.x, EndPos.y, EndPos.z + delta * dirda);
                break;
        }
    }

}
