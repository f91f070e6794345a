using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Model;
using Assets.Scripts.Model.Assembly;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Model.Presenters;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The few scene objects the scripts look up (the engine's scenes are not in the repository), built once:
/// the canvas with the view-mode panel and the message box, the thread dispatcher and the main scene controller.
/// </summary>
internal static class Host
{
    private static MainSceneController scene;
    public static readonly List<string> Errors = new List<string>();

    public static MainSceneController Scene
    {
        get
        {
            if (scene) return scene;
            Application.logMessageReceived += (m, st, t) => { if (t == LogType.Error) lock (Errors) Errors.Add(m); };
            Assets.Scripts.Controller.Context.Localization.Localization.PreloadStringsData();

            var canvas = new GameObject("Canvas").AddComponent<Canvas>();
            var panels = new GameObject("VisualPanels").AddComponent<VisualPanelsList>();
            panels.transform.SetParent(canvas.transform);
            var viewMode = new GameObject("ViewModePanel");
            viewMode.SetActive(false);
            panels.ViewModePanel = viewMode.AddComponent<ViewModePanel>();
            panels.ViewModePanel.BtnFloorVis = new GameObject("BtnFloorVis").AddComponent<Button>();
            var box = new GameObject("MessageBox");
            box.SetActive(false);
            box.transform.SetParent(canvas.transform);
            new GameObject("Content").transform.SetParent(box.transform);
            var messageBox = box.AddComponent<MessageBoxPanel>();
            messageBox.Header = new GameObject("Header").AddComponent<TMPro.TextMeshProUGUI>();
            messageBox.Label = new GameObject("Label").AddComponent<TMPro.TextMeshProUGUI>();
            messageBox.BtnLeftAddit = MessageBoxButton("BtnLeftAddit");
            messageBox.BtnLeft = MessageBoxButton("BtnLeft");
            messageBox.BtnRight = MessageBoxButton("BtnRight");
            messageBox.BtnHelp = MessageBoxButton("BtnHelp");
            messageBox.BtnClose = MessageBoxButton("BtnClose");
            new GameObject("ThreadDispatcher").AddComponent<ThreadDispatcher>();
            scene = new GameObject("MainScene").AddComponent<MainSceneController>();
            scene.Floor = new GameObject("Floor").AddComponent<Floor>();
            return scene;
        }
    }

    private static Button MessageBoxButton(string name)
    {
        var button = new GameObject(name).AddComponent<Button>();
        new GameObject("Text").AddComponent<TMPro.TextMeshProUGUI>().transform.SetParent(button.transform);
        return button;
    }

    /// <summary>
    /// The assembly-mode switch of the toolbar. Assembly.ChangeMode first asks the scene to start a new project
    /// (a UI step: the scene's callback is left out here), sets the mode, then updates the floor through
    /// UIContext.MainScene, which is found by a name PublicConstants hides (null): that last step throws here.
    /// </summary>
    public static async Task ChangeMode(Assembly.AssemblyMode mode)
    {
        var sceneStep = AssemblyContext.Assembly.CheckScenePreparedForChangingMode;
        AssemblyContext.Assembly.CheckScenePreparedForChangingMode = null;
        try
        {
            await Assert.ThrowsAsync<NullReferenceException>(() => AssemblyContext.Assembly.ChangeMode(mode, false));
        }
        finally
        {
            AssemblyContext.Assembly.CheckScenePreparedForChangingMode = sceneStep;
        }
        Assert.Equal(mode, AssemblyContext.Assembly.Mode);
    }

    /// <summary>A mechanism's presenter with one (blank) scene object per node, as the presenter builder makes them.</summary>
    public static MechanismPresenter Present(Mechanism mechanism)
    {
        var presenter = new MechanismPresenter(mechanism, new GameObject("Mechanisms").transform);
        foreach (Node node in mechanism.Nodes)
            presenter.NodePresenters.Add(new NodePresenter(presenter, node, new GameObject(node.Name), null));
        return presenter;
    }

    /// <summary>Clears the assembly and the scene's mechanism list left by an earlier test.</summary>
    public static void Reset()
    {
        foreach (var m in new List<Mechanism>(AssemblyContext.Assembly.Mechanisms))
            AssemblyContext.Assembly.RemoveMechanism(m);
        Scene.Mechanisms.Clear();
        lock (Errors) Errors.Clear();
    }

    public static string TempFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "mm-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }
}
