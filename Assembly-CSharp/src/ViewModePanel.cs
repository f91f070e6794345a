/*
 * Toolbar for the camera view direction, floor visibility, fixing the Z axis and zoom extents.
 * Start subscribes to settings events to swap the on/off icons and wires the buttons. It also
 * listens to the camera gizmo, so a view picked there maps back to a ViewModes value. Button
 * clicks go through ChangeDimensionMode, which records the mode, raises OnViewModeChanged and asks
 * the gizmo listener to turn to the matching axis. When CheckCameraProjection is set, Update
 * switches between Front and Right based on the camera's yaw.
 */
using System.Reflection;
using Assets.Scripts.Controller.Context.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ViewModePanel : MonoBehaviour
{
    public UnityEngine.UI.Button BtnModeTop;
    public UnityEngine.UI.Button BtnModeFront;
    public UnityEngine.UI.Button BtnModeRight;
    public UnityEngine.UI.Button BtnFloorVis;

    public UnityEngine.GameObject ImageFloorEnabled;
    public UnityEngine.GameObject ImageFloorDisabled;

    public UnityEngine.UI.Button BtnFixZAxis;

    public UnityEngine.GameObject ImageFixZAxisOn;
    public UnityEngine.GameObject ImageFixZAxisOff;

    public UnityEngine.UI.Button BtnZoomExtends;

    /// <summary>
    /// These map each ViewModes value to a gizmo axis. ChangePlaneMode rewrites only Front and
    /// Right.
    /// </summary>
    public RuntimeSceneGizmo.GizmoComponent TopViewMode { get; set; } = RuntimeSceneGizmo.GizmoComponent.Z;
    public RuntimeSceneGizmo.GizmoComponent FrontViewMode { get; set; } = RuntimeSceneGizmo.GizmoComponent.Y;
    public RuntimeSceneGizmo.GizmoComponent RightViewMode { get; set; } = RuntimeSceneGizmo.GizmoComponent.X;
    public RuntimeSceneGizmo.GizmoComponent LeftViewMode { get; set; } = RuntimeSceneGizmo.GizmoComponent.MinusX;
    public RuntimeSceneGizmo.GizmoComponent BottomViewMode { get; set; } = RuntimeSceneGizmo.GizmoComponent.MinusZ;
    public RuntimeSceneGizmo.GizmoComponent BackViewMode { get; set; } = RuntimeSceneGizmo.GizmoComponent.MinusY;

    public enum ViewModes
    {
        Left,
        Right,
        Top,
        Bottom,
        Front,
        Back
    }

    /// <summary>
    /// Raised for button clicks, for views picked on the gizmo and for changes that Update derives
    /// from the camera yaw.
    /// </summary>
    public event UnityAction<ViewModes> OnViewModeChanged;

    private ViewModes CurrentMode = ViewModes.Front;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ChangeVisibilityForBtnFloorVis(bool state)
    {
        // The button is shown only when state is true and the assembly is in RobotCellBuilding
        // mode.
        BtnFloorVis.gameObject.SetActive(state && Assets.Scripts.Controller.Context.AssemblyContext.Assembly.Mode == Assets.Scripts.Model.Assembly.Assembly.AssemblyMode.RobotCellBuilding);
    }

    private bool IsMainPlaneZY;
    private bool CheckCameraProjection;

    /// <summary>
    /// With ZY as the main plane, Front maps to X and Right to MinusY; otherwise Front maps to Y
    /// and Right to X. Both flags are kept for the yaw check in Update.
    /// </summary>
    public void ChangePlaneMode(bool isMainPlaneZY, bool checkCameraProjection)
    {
        if (isMainPlaneZY)
        {
            FrontViewMode = RuntimeSceneGizmo.GizmoComponent.X;
            RightViewMode = RuntimeSceneGizmo.GizmoComponent.MinusY;
        }
        else
        {
            FrontViewMode = RuntimeSceneGizmo.GizmoComponent.Y;
            RightViewMode = RuntimeSceneGizmo.GizmoComponent.X;
        }

        IsMainPlaneZY = isMainPlaneZY;
        CheckCameraProjection = checkCameraProjection;
    }

    private void Start()
    {
        Assets.Scripts.Controller.Context.SettingsContext.Instance.Settings.OnFixZAxisChanged += (state) =>
        {
            ImageFixZAxisOn.SetActive(state);
            ImageFixZAxisOff.SetActive(!state);
        };

        Assets.Scripts.Controller.Context.SettingsContext.Instance.Settings.OnFloorVisibilityChanged += (state) =>
        {
            ImageFloorEnabled.SetActive(state);
            ImageFloorDisabled.SetActive(!state);
        };

        // Called after both subscriptions, so any handlers it raises reach the icon toggles above.
        Assets.Scripts.Controller.Context.SettingsContext.Instance.Settings.TriggerHandlers();

        BtnModeTop.onClick.AddListener(() =>
        {
            ChangeDimensionMode(ViewModes.Top);
        });
        BtnModeFront.onClick.AddListener(() =>
        {
            ChangeDimensionMode(ViewModes.Front);
        });
        BtnModeRight.onClick.AddListener(() =>
        {
            ChangeDimensionMode(ViewModes.Right);
        });

        BtnFixZAxis.onClick.AddListener(() =>
        {
            // The icons are not changed here; they change only through the OnFixZAxisChanged
            // subscription above.
            Assets.Scripts.Controller.Context.SettingsContext.Instance.Settings.FixZAxis = !Assets.Scripts.Controller.Context.SettingsContext.Instance.Settings.FixZAxis;
            Assets.Scripts.Controller.Context.SettingsContext.Instance.SaveAppSettings();
        });

        BtnFloorVis.onClick.AddListener(() =>
        {
            Assets.Scripts.Controller.Context.SettingsContext.Instance.Settings.FloorVisibility = !Assets.Scripts.Controller.Context.SettingsContext.Instance.Settings.FloorVisibility;
            Assets.Scripts.Controller.Context.SettingsContext.Instance.SaveAppSettings();
        });

        BtnZoomExtends.onClick.AddListener(() =>
        {
            UIContext.CameraGizmoListener.ExternalZoomExtends();
        });

        var listener = UIContext.CameraGizmoListener;

        // Modes are matched in the order Top, Front, Right, Left, Bottom, Back, and the first
        // match wins. In ZY mode, Right and Back are both MinusY, so MinusY maps to Right. A mode
        // that matches nothing leaves CurrentMode unchanged and raises no event.
        listener.OnGizmoViewModeChanged += (mode) =>
        {
            if (mode == TopViewMode)
            {
                CurrentMode = ViewModes.Top;
                OnViewModeChanged?.Invoke(ViewModes.Top);
            }
            else if (mode == FrontViewMode)
            {
                CurrentMode = ViewModes.Front;
                OnViewModeChanged?.Invoke(ViewModes.Front);
            }
            else if (mode == RightViewMode)
            {
                CurrentMode = ViewModes.Right;
                OnViewModeChanged?.Invoke(ViewModes.Right);
            }
            else if (mode == LeftViewMode)
            {
                CurrentMode = ViewModes.Left;
                OnViewModeChanged?.Invoke(ViewModes.Left);
            }
            else if (mode == BottomViewMode)
            {
                CurrentMode = ViewModes.Bottom;
                OnViewModeChanged?.Invoke(ViewModes.Bottom);
            }
            else if (mode == BackViewMode)
            {
                CurrentMode = ViewModes.Back;
                OnViewModeChanged?.Invoke(ViewModes.Back);
            }
        };
    }


    /// <summary>
    /// Only Top, Front and Right have buttons. Other modes are recorded and raised but do not move
    /// the camera.
    /// </summary>
    private void ChangeDimensionMode(ViewModes mode)
    {
        CurrentMode = mode;

        OnViewModeChanged?.Invoke(mode);

        switch (mode)
        {
            case ViewModes.Top:
                UIContext.CameraGizmoListener.OnGizmoComponentClicked(TopViewMode);
                break;
            case ViewModes.Front:
                UIContext.CameraGizmoListener.OnGizmoComponentClicked(FrontViewMode);
                break;
            case ViewModes.Right:
                UIContext.CameraGizmoListener.OnGizmoComponentClicked(RightViewMode);
                break;
            default:
                break;
        }
    }

    void Update()
    {
        // The thresholds form a hysteresis: the view leaves Right when the yaw is more than 20
        // degrees from the target and enters Right only when within 15 degrees. Once the view has
        // switched from Right to Front, the Front check in the same frame cannot switch it back.
        if (CheckCameraProjection)
        {
            var cam = UIContext.CameraGizmoListener.mainCamera;

            if (IsMainPlaneZY)
            {
                if (CurrentMode == ViewModes.Right)
                {
                    // In ZY mode the right view is at yaw 270. A yaw of 260 gives 10 < 15 and
                    // switches to Right; 255 gives exactly 15 and stays Front; 245 gives 25 > 20
                    // and returns to Front.
                    if (Mathf.Abs(270 - cam.transform.rotation.eulerAngles.y) > 20)
                    {
                        CurrentMode = ViewModes.Front;
                        OnViewModeChanged?.Invoke(ViewModes.Front);
                    }
                }

                if (CurrentMode == ViewModes.Front)
                {
                    if (Mathf.Abs(270 - cam.transform.rotation.eulerAngles.y) < 15)
                    {
                        CurrentMode = ViewModes.Right;
                        OnViewModeChanged?.Invoke(ViewModes.Right);
                    }
                }
            }
            else
            {
                if (CurrentMode == ViewModes.Right)
                {
                    // eulerAngles.y lies in [0,360), so only yaw 0 to 15 enters Right, and a yaw
                    // such as 350 counts as greater than 20.
                    if (cam.transform.rotation.eulerAngles.y > 20)
                    {
                        CurrentMode = ViewModes.Front;
                        OnViewModeChanged?.Invoke(ViewModes.Front);
                    }
                }

                if (CurrentMode == ViewModes.Front)
                {
                    if (cam.transform.rotation.eulerAngles.y < 15)
                    {
                        CurrentMode = ViewModes.Right;
                        OnViewModeChanged?.Invoke(ViewModes.Right);
                    }
                }
            }
        }
    }
}
