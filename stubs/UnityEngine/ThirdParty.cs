// Stand-ins for the third-party Unity assets the scripts use and the repo does not hold: StandaloneFileBrowser (SFB),
// Unity.VectorGraphics (SVGImage), RuntimeSceneGizmo with CameraGizmoListenerEx, SSSAO, ColorWheelControl, TaskManager,
// LocalizeDropdown and UnityDragAndDropHook (with its POINT). They keep their state and raise their events; nothing is drawn,
// no window hook is installed and no dialog opens.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;

namespace SFB
{
    public struct ExtensionFilter
    {
        public string Name;
        public string[] Extensions;
        public ExtensionFilter(string filterName, params string[] filterExtensions) { Name = filterName; Extensions = filterExtensions; }
    }

    // No dialog opens here: a panel answers with the next path list queued in Answers (what the user would pick), else with none.
    public static class StandaloneFileBrowser
    {
        public static readonly Queue<string[]> Answers = new Queue<string[]>();
        private static string[] Next() => Answers.Count > 0 ? Answers.Dequeue() : new string[0];
        public static string[] OpenFilePanel(string title, string directory, ExtensionFilter[] extensions, bool multiselect) => Next();
        public static string[] OpenFilePanel(string title, string directory, string extension, bool multiselect) => Next();
        public static string[] OpenFolderPanel(string title, string directory, bool multiselect) => Next();
    }
}

namespace Unity.VectorGraphics
{
    public class SVGImage : MaskableGraphic { public Sprite sprite { get; set; } }
}

namespace RuntimeSceneGizmo
{
    public enum GizmoComponent { X, Y, Z, MinusX, MinusY, MinusZ }
    public class SceneGizmoRenderer : MonoBehaviour { }
}

// Turns the main camera to the view a scene-gizmo axis stands for, and zooms it to the scene.
public class CameraGizmoListenerEx : MonoBehaviour
{
    public Camera mainCamera;
    public event Action<RuntimeSceneGizmo.GizmoComponent> OnGizmoViewModeChanged;
    public void OnGizmoComponentClicked(RuntimeSceneGizmo.GizmoComponent component)
    {
        var cam = mainCamera != null ? mainCamera : Camera.main;
        if (cam != null)
        {
            Vector3 dir;
            switch (component)
            {
                case RuntimeSceneGizmo.GizmoComponent.X: dir = Vector3.right; break;
                case RuntimeSceneGizmo.GizmoComponent.MinusX: dir = Vector3.left; break;
                case RuntimeSceneGizmo.GizmoComponent.Y: dir = Vector3.up; break;
                case RuntimeSceneGizmo.GizmoComponent.MinusY: dir = Vector3.down; break;
                case RuntimeSceneGizmo.GizmoComponent.Z: dir = Vector3.forward; break;
                case RuntimeSceneGizmo.GizmoComponent.MinusZ: dir = Vector3.back; break;
                default: dir = Vector3.back; break;
            }
            cam.transform.rotation = Quaternion.LookRotation(-dir, Mathf.Abs(dir.y) > 0.9f ? Vector3.forward : Vector3.up);
        }
        OnGizmoViewModeChanged?.Invoke(component);
    }
    public void ExternalZoomExtends() { }
}

namespace SSSAO
{
    public class SimpleScreenSpaceAmbientOcclusion : MonoBehaviour { }
}

public class ColorWheelControl : MonoBehaviour
{
    public Color Color { get; private set; } = Color.white;
    public bool IsDragging { get; set; }
    public bool IsMouseOver { get; set; }
    public event Action<Color32> OnColorChanged;
    public void PickColor(Color color) { Color = color; OnColorChanged?.Invoke(color); }
}

// Runs coroutines as tasks that can be paused and stopped. With no frame loop here, Start runs the routine through at once.
public static class TaskManager
{
    public class TaskState
    {
        public delegate void FinishedHandler(bool manual);
        public event FinishedHandler Finished;
        private readonly IEnumerator m_Routine;
        private bool m_Stopped;
        public TaskState(IEnumerator routine) { m_Routine = routine; }
        public bool Running { get; private set; }
        public bool Paused { get; private set; }
        public void Start()
        {
            Running = true;
            while (Running && !Paused && Step(m_Routine)) { }
            if (Running && !Paused) { Running = false; Finished?.Invoke(m_Stopped); }
        }
        private static bool Step(IEnumerator e) { if (!e.MoveNext()) return false; if (e.Current is IEnumerator inner) while (Step(inner)) { } return true; }
        public void Stop() { m_Stopped = true; if (Running) { Running = false; Finished?.Invoke(true); } }
        public void Pause() => Paused = true;
        public void Unpause() { Paused = false; if (Running) Start(); }
    }
    public static TaskState CreateTask(IEnumerator coroutine) => new TaskState(coroutine);
}

// Fills a TMP_Dropdown with localized option texts: each entry of Options is a string-table key.
public class LocalizeDropdown : MonoBehaviour
{
    public List<LocalizedString> Options = new List<LocalizedString>();
    public int selectedOptionIndex;
    public IEnumerator PopulateDropdown()
    {
        yield return LocalizationSettings.InitializationOperation;
        UpdateDropdownOptions(LocalizationSettings.SelectedLocale);
    }
    public void UpdateDropdownOptions(Locale locale)
    {
        var dropdown = GetComponent<TMP_Dropdown>();
        if (dropdown == null) return;
        dropdown.options = Options.Select(o => new TMP_Dropdown.OptionData(o.GetLocalizedString().Result)).ToList();
        dropdown.SetValueWithoutNotify(selectedOptionIndex);
    }
}

public struct POINT
{
    public int x, y;
    public POINT(int x, int y) { this.x = x; this.y = y; }
}

// Hooks the player window's file drop (Windows only). Nothing is hooked here, so no drop arrives.
public static class UnityDragAndDropHook
{
    public delegate void DroppedFilesEvent(List<string> aPathNames, POINT aDropPoint);
    public static event DroppedFilesEvent OnDroppedFiles;
    public static void InstallHook() { }
    public static void UninstallHook() { }
}
